/*
 * Static helpers for a symmetric XOR stream cipher keyed by a string, a cached machine identifier
 * built from SQL Server catalog creation dates plus the server name, a builder for an EXEC
 * statement that stores a company setting, and an event log writer. GetSID and GetServerName keep
 * their results in static fields, so the first successful lookup fixes them for the life of the
 * process. Their database errors are shown in a message box and become an empty string instead of
 * an exception.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Diagnostics;
using System.Data.SqlClient;
using System.Text;

namespace CCPInterface
{
    class Utils
    {
        internal const string Keyencrypt = "ENCRYPTION_KEY_PLACEHOLDER";
        private static string _sTempSID;
        private static string _sServer;
        #region SimpleCrypt
        // Encryption Rules:
        //
        //  1) Do not take size larger than integer.MaxValue 2147483647
        //  2) Use the same sKeyValue for Decrypting that you used for Encrypting
        /// <summary>
        /// Encrypts and dycrypts strings
        /// </summary>
        internal static string SimpleCrypt(Int32 iEncType, string sTextValue, string sKeyValue, bool bEncrypting)
        {
            Int32 iCntr;
            float lSeed;
            Int16 iX;
            Int16 iY;
            Int16 iKByte;
            Int16 iKLen;
            Int16 iKPos;

            byte[] bufKeyvalue = System.Text.Encoding.UTF8.GetBytes(sKeyValue);
            //Initialize Bytes
            byte[] bufTextvalue = null;

            // When iEncType is nonzero, decryption reads Base64 input and encryption (below)
            // writes Base64 output. When it is zero, both directions use raw UTF-8 text.
            if ((iEncType != 0) && (bEncrypting == false))
            {
                bufTextvalue = Convert.FromBase64String(sTextValue);
            }
            else
            {
                bufTextvalue = System.Text.Encoding.UTF8.GetBytes(sTextValue);
            }

            byte[] bufTmp = new byte[Math.Max(sTextValue.Length, bufTextvalue.Length)];

            // The feedback byte starts at 42 and then carries the previous plaintext byte.
            // Encryption takes it from the input and decryption from the output, so both
            // directions chain on the same value.
            iX = 42;
            iKPos = 0;
            iKLen = (Int16)sKeyValue.Length;
            for (iCntr = 0; iCntr < bufTextvalue.Length; iCntr++)
            {
                iY = bufTextvalue[iCntr];
                iKByte = bufKeyvalue[iKPos];
                lSeed = iCntr + 1;
                // The position term is Math.Round((iCntr+1)/3): index 0 gives 0, index 1 gives
                // round(0.667)=1, and index 4 gives round(1.667)=2.
                iY = (Int16)(iY ^ iKByte ^ iX ^ (Int16)(Math.Round(lSeed / 3) % 255));

                bufTmp[iCntr] = (byte)iY;
                if (bEncrypting == true)
                {
                    iX = bufTextvalue[iCntr];
                }
                else
                {
                    iX = iY;
                }

                // The key index wraps at iKLen, so the key bytes repeat cyclically over the text.
                iKPos = (Int16)(iKPos + 1);
                if (iKPos == iKLen) iKPos = 0;

            }

            string szTextValue;
            if ((iEncType != 0) & (bEncrypting == true))
            {
                szTextValue = Convert.ToBase64String(bufTmp);
            }
            else
            {
                szTextValue = System.Text.Encoding.UTF8.GetString(bufTmp);
                // bufTmp is sized to the larger of the character count and the byte count, so
                // unused trailing slots stay NUL. Any byte that XORs to zero is dropped here as
                // well.
                szTextValue = szTextValue.Replace("\0", ""); //This will replace missing chars that could be converted to string
            }

            return szTextValue;
        }
        #endregion
        #region GetSID
        internal static string GetSID(SqlConnection con)
        {
            SqlDataReader dr = null;
            SqlCommand cmd = new SqlCommand();
            try
            {
                // The SID is built once. Later calls return the cached value whatever connection
                // is passed. A failed query leaves it null, so the next call retries.
                if (_sTempSID == null)
                {

                    // Adds the integer-converted creation dates of master's sysobjects row and the
                    // CoSystem database row.
                    cmd.CommandText = "SELECT SUM(CONVERT(INTEGER,m.crdate)) + \r\n\t\t                               (SELECT SUM(CONVERT(INTEGER, d.crdate)) FROM Master.dbo.SysDatabases AS d WHERE d.name = 'CoSystem') as GUID \r\n                                       FROM Master.dbo.SysObjects AS m \r\n                                       WHERE m.name='sysobjects'";
                    cmd.CommandType = CommandType.Text;
                    cmd.Connection = con;
                    dr = cmd.ExecuteReader();

                    if (dr.Read())
                    {
                        int iGUID = (int)dr["GUID"];
                        // The sum is multiplied by 43 (42x plus x). For example, 1000 gives
                        // "<%GETSERVERNAME%>-00043000" before the placeholder is replaced.
                        _sTempSID = "<%GETSERVERNAME%>-000" + (((iGUID * 42) + iGUID).ToString());
                    }
                    else
                    {
                        _sTempSID = "ERR_NO_SERVER";
                    }
                    dr.Close();
                    dr = null;

                    // The name is substituted only after the reader is closed. GetServerName runs
                    // its own command on the same connection, and that connection cannot have
                    // another reader open.
                    _sTempSID = _sTempSID.Replace("<%GETSERVERNAME%>", GetServerName(con));
                }

                return _sTempSID;
            }
            catch (Exception e)
            {
                MessageBox.Show("Error getting SID.  Error: " + e.Message);
            }
            finally
            {
                if (dr != null)
                    if (!dr.IsClosed)
                    {
                        dr.Close();
                    }
            }
            return "";
        }
        #endregion
        #region GetServerName
        private static string GetServerName(SqlConnection con)
        {
            SqlDataReader dr = null;
            SqlCommand cmd = new SqlCommand();
            try
            {
                if (_sServer == null)
                {
                    cmd.CommandText = "SELECT svr=@@SERVERNAME";
                    cmd.CommandType = CommandType.Text;
                    cmd.Connection = con;
                    dr = cmd.ExecuteReader();

                    if (dr.Read())
                    {
                        // The name is upper-cased and cached. An empty result is cached too, so it
                        // is never queried again.
                        _sServer = dr["Svr"].ToString().ToUpper();
                    }
                    else
                    {
                        _sServer = "";
                    }
                    dr.Close();
                    dr = null;
                }
                return _sServer;
            }
            catch (Exception e)
            {
                MessageBox.Show("Error getting server name.  Error: " + e.Message);
            }
            finally
            {
                if (dr != null)
                    if (!dr.IsClosed)
                    {
                        dr.Close();
                    }
            }
            return "";
        }
        #endregion
        #region SetRegValue
        internal static string SetRegValue(string sName, string sValue, string sCompanyID)
        {
            // Returns SQL text for the caller to run rather than executing it. The arguments are
            // placed in the order name, company, value.
            return "EXEC CoSystem.dbo.Co_SetCompanyRegValue '" + EscapeSqlLiteral(sName) + "','" + EscapeSqlLiteral(sCompanyID) + "', '" + EscapeSqlLiteral(sValue) + "'";
        }

        private static string EscapeSqlLiteral(string sValue)
        {
            // A null value passes through, and the concatenation above then turns it into an empty
            // literal ''.
            if (sValue == null) return null;
            return sValue.Replace("'", "''");
        }
        #endregion
        #region EventLogRecord
        internal static void WriteToEventLog(string sMessage)
        {
            try
            {
                string eventSource = "Application";
                string eventLog = "CCPInterface";

                // The source is registered on first use, which needs administrative rights. Any
                // failure here or in WriteEntry is swallowed by the catch below.
                if (!EventLog.SourceExists(eventLog))
                {
                    EventLog.CreateEventSource(eventLog, eventSource);
                }
                EventLog.WriteEntry(eventLog, sMessage, EventLogEntryType.Information);
            }
            catch
            {
             //do nothing - just don't want to raise error
            }

        }
        #endregion
    }
}
