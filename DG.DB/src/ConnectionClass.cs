using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Reflection;
using System.Security.Cryptography;
using DG.DB.Utils;
using DG.Exceptions;

namespace DG.DB
{
    public class ConnectionClass : IDisposable
    {
        #region Connection Recovery
        /// <summary>
        /// A return value for CheckConnectionState, used to determine when
        /// the caller should retry its operation.
        /// </summary>
        private enum ConnectionCheckResult
        {
            /// <summary>
            /// Preconnection test showed the connection is in a valid state.
            /// </summary>
            ConnectionNormal = 0,

            /// <summary>
            /// The database connection was reestablished.
            /// </summary>
            ConnectionWasClosedButIsFixed = 1
        } // ConnectionCheckResult


        /// <summary>
        /// Procedure that can be used in an application to give the user an
        /// opportunity to make corrections to the connection string or
        /// repair the connection to the SQL server.
        /// The return value may force the caller to retry its operation upon
        /// a successfuly call to the prompt (i.e., the user made
        /// corrections, and we assume the same operation may be retried).
        /// </summary>
        public delegate bool PromptProcedure();

        /// <summary>
        /// The ConnectionClass instance is not thread safe. MultiThreading should use
        /// multiple instances.
        /// </summary>
        private PromptProcedure _procAskUser;

        /// <summary>
        /// This is a one way toggle that is opt-in from an application.
        /// Turning on reconnect recovery with a "_procAskUser".
        /// </summary>
        private bool _bEnableReconnectPrompting;

        /// <summary>
        /// Should be called only once, ideally before the connection is
        /// estabilished. Setting this toggle will cause the user to receive 
        /// prompts when communication issues happen. The caller is responsible
        /// for implementing a _procAskUser procedure, or the failures and
        /// generated exceptions will be more severe.
        /// </summary>
        internal void EnableReconnectPrompting(PromptProcedure procAskUser)
        {
            _procAskUser = procAskUser;
            _bEnableReconnectPrompting = true;
        } // EnableReconnectPrompting
        #endregion

        #region Variables
        private SqlConnection  _sqlCon;
        private SqlTransaction _sqlTrans;
        private string         _sqlConnectionString;
        private string         _sServer;
        private string         _sDatabase;
        private string         _sUser;
        private string         _sPassword;
        private string         _sAppName;
        private int            _iCommandTimeout = Basic.DEFAULT_COMMAND_TIMEOUT;
        private List<string>   _stTrans = new List<string>(50);
        #endregion

        #region Constructors
        public ConnectionClass()
        {
        } // ConnectionClass
        #endregion

        #region Destructor
		~ConnectionClass()
		{
		} // ~ConnectionClass
		#endregion

        /// <summary>
        /// Gets the database connected to.  The database can be changed by the USE command.
        /// </summary>
        public string Database
        {
            get { return _sDatabase; }
        } // Database

        #region Connection CRUD

        /// <summary>
        /// Creates a new SQL connection.
        /// </summary>
        /// <returns></returns>
        private bool CreateConnection(bool bThrowOnFailure)
        {
            // To be safe, remove the connection.
            if (_sqlCon != null)
            {
                if (_sqlCon.State != ConnectionState.Closed) _sqlCon.Close();
                _sqlCon.Dispose();
                _sqlCon = null;
            } // if

            _sqlCon = new SqlConnection();
            _sqlCon.ConnectionString = _sqlConnectionString;
            try
            {
                _sqlCon.Open();
            }
            catch (SqlException ex)
            {
                // Throw the exact exception while we attempt to create the 
                // connection in order to handle the error.
                if (bThrowOnFailure)
                {
                    throw new InformationalException(ex.Message, ex);
                } // if

                return false; // indicate the connection did not succeed
            } // catch

            // Return back the indication of the connection successfully being opened.
            return true;
        } // CreateConnection

        /// <summary>
        /// Handles clean up of the SQL connection.
        /// </summary>
        public void Dispose()
        {
            CloseConnection();

            GC.SuppressFinalize(this);
        } // Dispose
        #endregion

        #region Script Execution
        /// <summary>
        /// This function takes a stream reader and sends it's content to the
        /// server as SQL units for processing. 
        /// </summary>
        /// <param name="sr"></param>
        /// <param name="sErr"></param>
        /// <returns></returns>
        private bool RunScriptFromStreamReader(StreamReader sr, out string sErr)
        {
            bool bReturn = true;

            bool bFirstOccurrence = false;

            StringBuilder sbSQL = new StringBuilder();

            try
            {
                while (sr.Peek() != -1)
                {
                    char c = (char)sr.Read();

                    if (c == '/')
                    {
                        bFirstOccurrence = false;

                        if ((char)sr.Peek() == '*')
                        {
                            // this is a /* */ comment - go till closing...
                            if (bReturn) sbSQL.Append(c);

                            c = (char)sr.Read();
                            do
                            {
                                while (c != '*' && c != 65535)
                                {
                                    if (bReturn) sbSQL.Append(c);
                                    c = (char)sr.Read();
                                }

                                if (bReturn) sbSQL.Append(c);
                                c = (char)sr.Read();
                            } while (c != '/' && c != 65535);

                            if (bReturn) sbSQL.Append(c);
                        }
                        else
                        {
                            sbSQL.Append(c);
                        }
                    }
                    else if (c == '-')
                    {
                        bFirstOccurrence = false;

                        if ((char)sr.Peek() == '-')
                        {
                            if (bReturn) sbSQL.Append(c);

                            // this is an end of line comment - go till a cr...
                            c = (char)sr.Read();
                            if (bReturn) sbSQL.Append(c);

                            while (c != 0 && c != '\n' && c != '\r' && c != 65535)
                            {
                                c = (char)sr.Read();
                                if (bReturn) sbSQL.Append(c);
                            }

                            c = (char)sr.Peek();
                            if (c == '\n' || c == '\r')
                            {
                                if (bReturn) sbSQL.Append((char)sr.Read());
                                else sr.Read();

                                bFirstOccurrence = true;
                            }
                        }
                        else
                        {
                            sbSQL.Append(c);
                        }
                    }
                    else if (c == '\'')
                    {
                        // this is a string constant - go till closing...
                        bFirstOccurrence = false;

                        sbSQL.Append(c);
                        while ((char)sr.Peek() != '\'' && (char)sr.Peek() != 65535)
                        {
                            sbSQL.Append((char)sr.Read());
                        }

                        sbSQL.Append((char)sr.Read());
                    }
                    else if (c == 'g' || c == 'G')
                    {
                        if (bFirstOccurrence)
                        {
                            // potentially is a "GO" statement - looking for [white space] go[new-line]
                            char c_save = c;
                            bFirstOccurrence = false;

                            c = (char)sr.Read();
                            if (c == 'o' || c == 'O')
                            {
                                char c_save2 = c;

                                c = (char)sr.Read();
                                if (c == '\n' || c == '\t' ||
                                    c == ' ' || c == '\r' || c == 0 || c == 65535)
                                {
                                    // Execute the SQL we have now.
                                    Execute(sbSQL.ToString());
                                    sbSQL = new StringBuilder();
                                }
                                else
                                {
                                    sbSQL.Append(c_save);
                                    sbSQL.Append(c_save2);
                                    sbSQL.Append(c);
                                }
                            }
                            else
                            {
                                sbSQL.Append(c_save);
                                sbSQL.Append(c);
                            }
                        }
                        else
                        {
                            bFirstOccurrence = false;
                            sbSQL.Append(c);
                        }
                    }
                    else if (c == '\n' || c == '\t' || c == ' ' || c == '\r')
                    {
                        bFirstOccurrence = true;
                        sbSQL.Append(c);
                    }
                    else
                    {
                        bFirstOccurrence = false;
                        sbSQL.Append(c);
                    }
                } // while

                if (sbSQL.Length > 0)
                {
                    // Run the last statement although it didn't end with a GO.
                    Execute(sbSQL.ToString());
                } // if
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                return false;
            }

            sErr = "";
            return true;
        } // RunScriptFromStreamReader

        public bool RunScriptFromString(String sScript, out string sErr)
        {
            MemoryStream stm = new MemoryStream(Encoding.UTF8.GetBytes(sScript));
            StreamReader sr = new StreamReader(stm);
            return RunScriptFromStreamReader(sr, out sErr);
        } // RunScriptFromString
        #endregion

        #region Connection Helper Methods
        /// <summary>
        /// This function, upon failure of a database operation, ensures the
        /// database connection is in the opened state. This function will
        /// throw a InformationalException or DeveloperException or return that
        /// a still (or new) dropped connecting state to try to continue. 
        /// </summary>
        /// <returns></returns>
        private ConnectionCheckResult CheckConnectionState(Exception ex)
        {
            // Perform using the server information - otherwise fail.
            if (_sqlCon == null)
            {
                throw new AssertionFailedException("The sql server connection is not set (value is null).", ex);
            }

            // Perform a rough retry on the next connection in case the SQL server is simply unavailable.
            if (_sqlCon.State == ConnectionState.Closed)
            {
                // Attempt a silent (though slower) reestablish of the connection.
                if (OpenConnection(false))
                {
                    return ConnectionCheckResult.ConnectionWasClosedButIsFixed;
                }
                else
                {
                    if (_bEnableReconnectPrompting)
                    {
                        if ((_procAskUser != null) && (_procAskUser()) && (OpenConnection(false)))
                        {
                            return ConnectionCheckResult.ConnectionWasClosedButIsFixed;
                        }
                        else
                        {
                            throw new GeneralException(
                                "The sql server connection is closed and couldn't be reopened(1).", ex);
                        }
                    }
                    else
                    {
                        throw new GeneralException("The sql server connection is closed and couldn't be reopened(2).", ex);
                    }
                }
            }

            // A FlowState failure, reasonably risky failure 
            // but basically only happens in some odd circumstances, and assume still failing.
            if (_sqlCon.State == ConnectionState.Broken)
            {
                throw new GeneralException("The sql server connection is broken.", ex);
            }

            if (ex != null)
            {
                throw DG.Exceptions.Utils.ReissuedException(ex);
            }

            // Not closed and not broken, good to go!
            return ConnectionCheckResult.ConnectionNormal;
        } // CheckConnectionState

        /// <summary>
        /// Returns the version of the targeted SQL server.
        /// SQL 2000: 8.*
        /// SQL 2005: 9.*
        /// SQL 2008: 10.*
        /// </summary>
        /// <param name="nVerMajor"></param>
        /// <param name="nVerMinor"></param>
        /// <param name="nVerBuild"></param>
        public string GetSQLVersion(ref int nVerMajor, ref int nVerMinor, ref int nVerBuild)
        {
            string sSQLVer = string.Empty;

            // Get the SQL version number.
            Results rs = null;
            Command cmd = new Command();
            cmd.SetProcedure("Master..xp_msver", 1);
            cmd.AddString("@optname", "ProductVersion", 16);
            if (ExecuteCommandWithRs(cmd, out rs))
            {
                sSQLVer = rs.FieldValueString("Character_Value");
            }
            else
            {
                sSQLVer = "Unknown";
            }
            CloseResults(rs);

            string sParsed = string.Empty;
            string sSubString = "";
            int nIndexer = 0;
            int nParsed = 0;

            if (sSQLVer != "Unknown")
            {
                sParsed = sSQLVer;
                nIndexer = sParsed.IndexOf('.');
                if (nIndexer > 0)
                {
                    sParsed = sParsed.Substring(0, nIndexer);
                    if (Int32.TryParse(sParsed, out nParsed) == true)
                    {
                        nVerMajor = nParsed;
                    }
                    else
                    {
                        nVerMajor = 0;
                    }
                    sSubString = sSQLVer.Substring(nIndexer + 1, sSQLVer.Length - (nIndexer + 1));
                }
                sParsed = sSubString;
                nIndexer = sParsed.IndexOf('.');
                if (nIndexer > 0)
                {
                    sParsed = sParsed.Substring(0, nIndexer);
                    if (Int32.TryParse(sParsed, out nParsed) == true)
                    {
                        nVerMinor = nParsed;
                    }
                    else
                    {
                        nVerMinor = 0;
                    }
                    sSubString = sSubString.Substring(nIndexer + 1, sSubString.Length - (nIndexer + 1));
                }
                sParsed = sSubString;
                if (Int32.TryParse(sParsed, out nParsed) == true)
                {
                    nVerBuild = nParsed;
                }
                else
                {
                    nVerBuild = 0;
                }
            }

            // Check for MSDE.  SQLDMO does not perform queries against MSDE, must use Execute functions with error checking.
            SQLString str = new SQLString();
            str.Append("SELECT @@Version AS VersionData");
            if (ExecuteSQLStringWithRs(str, out rs))
            {
                sSQLVer += (rs.FieldValueString("VersionData").ToUpper().IndexOf("Desktop Engine".ToUpper()) >= 0) ? " MSDE" : "";
            }
            CloseResults(rs);

            return sSQLVer;
        } // GetSQLVersion

        public void CheckAdminSQLRights()
        {
            Results rs = null;
            string sql = "if (IS_SRVROLEMEMBER('sysadmin') = 1 AND IS_SRVROLEMEMBER('dbcreator') = 1 AND IS_SRVROLEMEMBER('serveradmin') = 1 AND IS_SRVROLEMEMBER('securityadmin') = 1) (SELECT 1 AS ServerRole) ELSE (SELECT 0 AS ServerRole)";
            if (GetResults(sql, out rs) && (rs.FieldValueInt("ServerRole") != 1)) //The account used to connect does not have admin privileges on the SQL server.
            {
                throw new InsufficientRightsException("You don't have sufficient rights to the SQL server for e-admin to operate.  Please log in as the windows administrator.");
            } // if
            CloseResults(rs);
        } // CheckAdminSQLRights
        #endregion

        /// <summary>
        /// Returns an ADO.NET connection string derived from the current settings.
        /// </summary>
        /// <returns></returns>
        public string GetConnectionString(string server = null, string database = null, string user = null, string password = null, string appName = null)
        {
            server = (server ?? _sServer).ToUpper();
            database = (database ?? _sDatabase).ToUpper();
            user = user ?? _sUser;
            password = password ?? _sPassword;
            appName = (appName ?? _sAppName).ToUpper();

            // Construct an ADO.NET connection string.
            if (user == "UseWA")
                return
                    "Persist Security Info=False;" +
                        "Application Name=" + appName + ";" +
                        "Trusted_Connection=yes;Integrated Security=SSPI;" +
                        "database=" + database + ";server=" + server;
            else
                return
                    "Persist Security Info=False;" +
                        "Application Name=" + appName + ";" +
                        "User ID=" + user.ToLower() + ";Password=" + password + ";" +
                        "database=" + database + ";server=" + server;
        } // GetConnectionString

        /// <summary>
        /// This is an internal convenience function that gets called from within ConnectionClass class to form a full
        /// connection string from the initialization parameters. 
        /// </summary>
        private void UpdateConnectionString()
        {
            if (_sUser == "UseWA")
                _sqlConnectionString =
                    "Persist Security Info=False;" +
                        "Application Name=" + _sAppName.ToUpper() + ";" +
                        "Trusted_Connection=yes;Integrated Security=SSPI;" +
                        "database=" + _sDatabase.ToUpper() + ";server=" + _sServer.ToUpper();
            else
                _sqlConnectionString =
                    "Persist Security Info=False;" +
                        "Application Name=" + _sAppName.ToUpper() + ";" +
                        "User ID=" + _sUser.ToLower() + ";Password=" + _sPassword + ";" +
                        "database=" + _sDatabase.ToUpper() + ";server=" + _sServer.ToUpper();
        } // UpdateConnectionString

        /// <summary>
        /// Change the database used with the connection.
        /// Returns the old database if it has changed, and the new one if it was already the active one.
        /// </summary>
        /// <param name="sDatabase"></param>
        /// <returns></returns>
        public string ChangeDatabase(string sDatabase)
        {
            if (_sDatabase != sDatabase)
            {
                // Alter the database using the connection (quote the identifier).
                Execute("USE [" + sDatabase.Replace("]", "]]") + "]");

                string sDBOld = _sDatabase;
                _sDatabase = sDatabase;
                UpdateConnectionString();
                return sDBOld;
            } // if
            return sDatabase;
        } // ChangeDatabase

        /// <summary>
        /// Prepare the connection using the supplied parameters.
        /// </summary>
        /// <param name="sServer"></param>
        /// <param name="sDatabase"></param>
        /// <param name="sUser"></param>
        /// <param name="sPassword"></param>
        /// <param name="sAppName"></param>
        public void PrepConnection(string sServer, string sDatabase, string sUser, string sPassword, string sAppName)
        {
            PrepConnection(sServer, sDatabase, sUser, sPassword, sAppName, Basic.DEFAULT_COMMAND_TIMEOUT);
        } // PrepConnection

        public void PrepConnection(string sServer, string sDatabase, string sUser, string sPassword, string sAppName, int iCommandTimeout)
        {
            _sServer = sServer;
            _sDatabase = sDatabase;
            _sUser = sUser;
            _sPassword = sPassword;
            _sAppName = sAppName;
            UpdateConnectionString();

            _iCommandTimeout = iCommandTimeout;
        } // PrepConnection

        /// <summary>
        /// Opens a connection (use a prior prep command to set up the connection parameters, else will fail)
        /// Returns whether it succeeds or not.
        /// </summary>
        /// <returns></returns>
        public bool OpenConnection()
        {
            return OpenConnection(true);
        } // OpenConnection

        private bool OpenConnection(bool bThrowOnFailure)
        {
            return CreateConnection(bThrowOnFailure);
        } // OpenConnection

        /// <summary>
        /// Opens a connection using the provided parameters.
        /// Returns whether it succeeds or not.
        /// </summary>
        public bool OpenConnection(string sServer, string sDatabase, string sUser, string sPassword, string sAppName)
        {
            _sServer = sServer;
            _sDatabase = sDatabase;
            _sUser = sUser;
            _sPassword = sPassword;
            _sAppName = sAppName;
            UpdateConnectionString();

            return CreateConnection(true);
        } // OpenConnection

        /// <summary>
        /// Returns the connection string as encrypted with the provided key.
        /// </summary>
        /// <param name="key">A cryptographic key to encrypt the connection string.</param>
        /// <returns></returns>
        public String GetEncryptedConnectionString(string key)
        {
            DG.Common.Utils.Encryption.RijndaelHelper rh =
                new DG.Common.Utils.Encryption.RijndaelHelper(key);

            // Return the encrypted connection string.
            return rh.Encrypt(_sqlConnectionString);
        } // GetEncryptedConnectionString

        /// <summary>
        /// Accesses the underlying connection.  Normally this should not be accessed, but may be required.
        /// </summary>
        /// <returns></returns>
        [Obsolete("Avoid using this method to maintain abstraction from data provider.", false)]
        public SqlConnection InternalConnection()
        {
            return _sqlCon;
        }

        [Obsolete("Use with care; be certain to reset after use.", false)]
        public int SetCommandTimeout(int iVal)
        {
            int iValOld = _iCommandTimeout;
            _iCommandTimeout = iVal;
            return iValOld;
        } // SetCommandTimeout

        /// <summary>
        /// Loads results in a convenient hex string format, can be stored in a text field.
        /// Not for use with large sets.
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        [Obsolete("Do not use in new code, as there is a risk of SQL Injection.", false)]
        public string LoadBinaryToHex(string sql)
        {
            string sReturn = string.Empty;
            Results rs = null;
            // Execute the query expecting a single returned value.
            if (GetResults(sql, out rs))
            {
                sReturn = rs.FieldValueBinaryToHexString(0);
            }
            CloseResults(rs);

            return sReturn;
        } // LoadBinaryToHex

        [Obsolete("Do not use in new code, as there is a risk of SQL Injection.", false)]
        public void Execute(string sql)
        {
            // Loop until complete or a failed retry.
            while (true)
            {
                bool bRetry = false;

                SqlCommand cmd = new SqlCommand();
                CheckConnectionState(null);
                try
                {
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = sql;
                    cmd.Connection = _sqlCon;
                    cmd.Transaction = _sqlTrans;
                    if (0 < _iCommandTimeout) cmd.CommandTimeout = _iCommandTimeout;
                    cmd.ExecuteNonQuery();
                    break;
                }
                catch (Exception ex)
                {
                    // Check the connection state and throw.
                    if (ConnectionCheckResult.ConnectionWasClosedButIsFixed ==
                        CheckConnectionState(new ApplicationException(ex.Message + " sql: " + sql, ex)))
                    {
                        // Retry now that the connection has been reestablished.
                        bRetry = true;
                    }
                    else
                    {
                        break;      // break out of the loop using a standard escape plan.
                    }
                }
                finally
                {
                    if (!bRetry)
                    {
                        cmd.Connection = null;
                        cmd.Dispose();
                        cmd = null;
                    }
                }
            } // while
        } // Execute

        [Obsolete("Do not use in new code, as there is a risk of SQL Injection.", false)]
        public bool GetNestedResults(string sql, out Results rs)
        {
            return GetResults(sql, out rs);
        }

        [Obsolete("Do not use in new code, as there is a risk of SQL Injection.", false)]
        public bool GetResults(string sql, out Results rs)
        {
            bool bMoreResults = false;
            SqlCommand cmd = new SqlCommand();
            rs = new Results();
            try
            {
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = sql;
                cmd.Connection = _sqlCon;
                cmd.Transaction = _sqlTrans;
                if (0 < _iCommandTimeout) cmd.CommandTimeout = _iCommandTimeout;

                SqlDataAdapter sda = new SqlDataAdapter(cmd);
                rs._InternalRs = new DataSet();
                sda.Fill(rs._InternalRs);

                if (rs.HasMoreRecords())
                {
                    bMoreResults = true;
                }
            }
            catch (Exception ex)
            {
                if (rs != null) { rs._InternalRs = null; rs = null; }

                throw new ApplicationException(ex.Message + " sql: " + sql, ex);
            }
            finally
            {
                cmd.Connection = null;
                cmd.Dispose();
                cmd = null;
            }

            return bMoreResults;
        } // GetResults

        [Obsolete("Avoid using this due to the tightly bound nature.", false)]
        public bool ExecuteSQLStringWithSchema(SQLString sq, out Results rs)
        {
            // Loop until complete or a failed retry.
            bool bRetry;
            bool bMoreResults;
            while (true)
            {
                bRetry = false;
                bMoreResults = false;

                SqlCommand cmd = new SqlCommand();
                rs = new Results();
                string sql = sq.getSQLString();
                CheckConnectionState(null);
                try
                {
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = sql;
                    cmd.Connection = _sqlCon;
                    cmd.Transaction = _sqlTrans;
                    if (0 < _iCommandTimeout) cmd.CommandTimeout = _iCommandTimeout;

                    SqlDataAdapter sda = new SqlDataAdapter(cmd);
                    rs._InternalRs = new DataSet();
                    sda.Fill(rs._InternalRs);
                    sda.FillSchema(rs._InternalRs, SchemaType.Source);

                    // Get the column constraint information.
                    SqlDataReader rdr = cmd.ExecuteReader(CommandBehavior.KeyInfo);
                    DataTable schema = rdr.GetSchemaTable();
                    schema.TableName = "SchemaTable";
                    rs._InternalRs.Tables.Add(schema);
                    rdr.Close();
                    rdr = null;

                    if (rs.HasMoreRecords())
                    {
                        bMoreResults = true;
                    }
                    break;
                }
                catch (Exception ex)
                {
                    if (rs != null) { rs._InternalRs = null; rs = null; }

                    // Check the connection state and throw.
                    if (ConnectionCheckResult.ConnectionWasClosedButIsFixed ==
                        CheckConnectionState(new ApplicationException(ex.Message + " sql: " + sql, ex)))
                    {
                        // Retry now that the connection has been reestablished.
                        bRetry = true;
                    }
                    else
                    {
                        break; // break out of the loop using a standard escape plan.
                    }
                }
                finally
                {
                    if (!bRetry)
                    {
                        cmd.Connection = null;
                        cmd.Dispose();
                        cmd = null;
                    }
                }
            } // while

            return bMoreResults;
        } // ExecuteSQLStringWithSchema

        [Obsolete("Do not use in new code, as there is a risk of SQL Injection.", false)]
        public bool AppendResults(string sql, ref Results rs)
        {
            return AppendResults(sql, ref rs, "");
        } // AppendResults

        [Obsolete("Do not use in new code, as there is a risk of SQL Injection.", false)]
        public bool AppendResults(string sql, ref Results rs, string name)
        {
            bool bMoreResults = false;
            SqlCommand cmd = new SqlCommand();
            try
            {
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = sql;
                cmd.Connection = _sqlCon;
                cmd.Transaction = _sqlTrans;

                SqlDataAdapter sda = new SqlDataAdapter(cmd);
                DataTable dt = new DataTable();
                sda.Fill(dt);
                if (name.Length > 0) dt.TableName = name;
                rs._InternalRs.Tables.Add(dt);

                // Initialize.
                if (rs.HasMoreRecords())
                {
                    bMoreResults = true;
                }
            }
            catch (Exception ex)
            {
                if (rs != null) { rs._InternalRs = null; rs = null; }

                throw new ApplicationException(ex.Message + " sql: " + sql, ex);
            }
            finally
            {
                cmd.Connection = null;
                cmd.Dispose();
                cmd = null;
            }

            return bMoreResults;
        } // AppendResults

        /// <summary>
        /// determines whether the current connection is open or not.
        /// </summary>
        /// <returns></returns>
        public bool IsOpen()
        {
            // Ignore null connection.
            if (_sqlCon == null) return false;

            if (_sqlCon.State == ConnectionState.Open)
                return true;

            return false; // Everything else pretty much means not opened
        } // IsOpen

        /// <summary>
        /// Closes an open connection. Will only close the top-most connection in a chain of objects.
        /// </summary>
        /// <returns></returns>
        public int CloseConnection()
        {
            if (_sqlCon != null)
            {
                if (_sqlCon.State != ConnectionState.Closed) _sqlCon.Close();

                _sqlCon.Dispose();
                _sqlCon = null;
            }

            return 0;
        }

        public void BeginTrans(string sTransName)
        {
            bool bTrans = false;
            BeginTrans(sTransName, ref bTrans);
        } // BeginTrans

        /// <summary>
        /// Begins a transaction in a safe manner; nested calls are tracked as virtual transactions.
        /// Sets bTrans to true once the transaction has begun.
        /// </summary>
        /// <returns></returns>
        public void BeginTrans(string sTransName, ref bool bTrans)
        {
            bTrans = false;

            _stTrans.Insert(0, sTransName);

            // Only seems to work to recover on the FIRST entry into the transaction
            // So. Only do it and only track the FIRST transaction!
            if (_stTrans.Count == 1)
            {
                try
                {
                    _sqlTrans = _sqlCon.BeginTransaction();
                }
                catch
                {
                    _stTrans.RemoveAt(0);
                    throw;
                }

                Common.Diagnostics.EventLog.ActivityLogEntry(true, EventLogEntryType.Information,
                    "DB Transaction begin", String.Format("Transaction: {0}", sTransName));
            }
            else
            {
                Common.Diagnostics.EventLog.ActivityLogEntry(true, EventLogEntryType.Information,
                    "DB Transaction (nested/virtual) begin",
                    string.Format("Transaction: {0}, Level: {1}", sTransName, _stTrans.Count));
            }

            bTrans = true;
        } // BeginTrans

        /// <summary>
        /// Rolls back a transaction.
        /// </summary>
        public void RollbackTrans(string sTransName)
        {
            RollbackTrans(sTransName, true);
        } // RollbackTrans

        /// <summary>
        /// Roll back a partial transaction if a full one was not possible.
        /// </summary>
        /// <param name="sTransName"></param>
        /// <param name="bTrans"></param>
        public void RollbackTrans(string sTransName, bool bTrans)
        {
            if (bTrans) // ...and
            {
                if (_stTrans.Count > 0) // ...and
                {
                    // ...and if this is the top transaction...
                    if (sTransName == _stTrans[0])
                    {
                        // Only seems to work to recover on the FIRST entry into the transaction, so only do it and only
                        // recover it on the FIRST transaction! - the _sqlTrans object will only be created when the stack
                        // count is 1 (see BeginTrans), so we don't need the _sqlTrans.Connection != null check below...
                        if (_stTrans.Count == 1)
                        {
                            Common.Diagnostics.EventLog.ActivityLogEntry(true, EventLogEntryType.Information,
                                "DB Transaction rollback",
                                string.Format("Transaction: {0}, Active: {1}", sTransName, bTrans.ToString()));

                            if (_sqlTrans.Connection != null) _sqlTrans.Rollback();
                            try
                            {
                                _sqlTrans.Dispose();
                            }
                            catch
                            {
                                // Ignore this.
                            }
                            _sqlTrans = null;

                            EventHandler ehAfterRollback = AfterRollback;
                            if (ehAfterRollback != null)
                            {
                                AfterRollback = null;
                                AfterCommit = null;

                                try
                                {
                                    ehAfterRollback(this, new EventArgs());
                                }
                                catch (Exception ex)
                                {
                                    // Output the issue.
                                    System.Diagnostics.Trace.WriteLine(ex.ToString());
                                }
                            }
                        }
                        else
                        {
                            Common.Diagnostics.EventLog.ActivityLogEntry(true, EventLogEntryType.Information,
                                "DB Transaction (nested/virtual) rollback",
                                string.Format("Transaction: {0}, Level: {1}, Active: {2}", sTransName,
                                    _stTrans.Count, bTrans.ToString()));
                        }

                        // And remove this trans item from the list.
                        _stTrans.RemoveAt(0);
                    }
                    else
                    {
                        // Can only remove...
                        throw new ApplicationException("Transaction " + sTransName + " rolled back out of order.");
                    }
                } // if
            } // if
        } // RollbackTrans

        public event EventHandler AfterRollback;

        /// <summary>
        /// An event that can be subscribed to get called AFTER the commit is applied.
        /// </summary>
        public event EventHandler AfterCommit;

        public void CommitTrans(string sTransName)
        {
            bool bTrans = false;
            CommitTrans(sTransName, ref bTrans);
        } // CommitTrans

        public void CommitTrans(string sTransName, ref bool bTrans)
        {
            if (_stTrans.Count > 0) // ...and
            {
                // ...and if this is the top transaction...
                if (sTransName == _stTrans[0])
                {
                    // Only do it and only recover it on the FIRST transaction!
                    if (_stTrans.Count == 1)
                    {
                        Common.Diagnostics.EventLog.ActivityLogEntry(true, EventLogEntryType.Information,
                            "DB Transaction commit", String.Format("Transaction: {0}", sTransName));
                        _sqlTrans.Commit();
                        try // proper disposal is soft
                        {
                            _sqlTrans.Dispose();
                        }
                        catch
                        {
                            // Ignore this.
                        }
                        _sqlTrans = null;

                        EventHandler ehAfterCommit = AfterCommit;
                        if (ehAfterCommit != null)
                        {
                            AfterCommit = null;
                            AfterRollback = null;

                            try
                            {
                                ehAfterCommit(this, new EventArgs());
                            }
                            catch (Exception ex)
                            {
                                // Output the issue.
                                System.Diagnostics.Trace.WriteLine(ex.ToString());

                                // Note the issue in the event log.
                                // Report the post action failure but don't fail the operation.
                                Common.Diagnostics.EventLog.ActivityLogEntry(
                                    EventLogEntryType.Error,
                                    "There was an error while processing a post-commit action.",
                                    ex.ToString());
                            }
                        }
                    }
                    else
                    {
                        Common.Diagnostics.EventLog.ActivityLogEntry(true, EventLogEntryType.Information,
                            "DB Transaction (nested/virtual) commit",
                            string.Format("Transaction: {0}, Level: {1}", sTransName, _stTrans.Count));
                    }

                    // And remove this trans item from the list.
                    _stTrans.RemoveAt(0);
                }
                else
                {
                    // Can only remove...
                    throw new ApplicationException("Transaction " + sTransName + " committed out of order.");
                }
            } // if

            bTrans = false;
        } // CommitTrans

        public int ExecuteStatement(SQLStatement stmt, SQLStatement.StatementType type)
        {
            return ExecuteStatement(stmt, type, true);
        }

        /// <summary>
        /// Executes a statement not in esoteric (not enough time) clause.
        /// </summary>
        /// <param name="st"></param>
        public int ExecuteStatement(SQLStatement st, SQLStatement.StatementType type, bool bInsertReturnsIdent)
        {
            // Loop until complete or a failed retry.
            bool bRetry;
            int nReturn = Basic.IDNull;
            while (true)
            {
                bRetry = false;
                nReturn = Basic.IDNull;

                SqlCommand cmd = new SqlCommand();

                string sql;
                if (type == SQLStatement.StatementType.INSERT)
                {
                    sql = st.getInsertStatement();
                }
                else if (type == SQLStatement.StatementType.UPDATE)
                {
                    sql = st.getUpdateStatement(false);
                }
                else if (type == SQLStatement.StatementType.DELETE)
                {
                    sql = st.getDeleteStatement(false);
                }
                else
                {
                    throw new System.ApplicationException(
                        "Unsupported Statement Type requested in " +
                        "ConnectionClass.ExecuteStatement().");
                }

                CheckConnectionState(null);
                try
                {
                    // Insert can return the identity value.
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = sql;
                    cmd.Connection = _sqlCon;
                    cmd.Transaction = _sqlTrans;
                    if (0 < _iCommandTimeout) cmd.CommandTimeout = _iCommandTimeout;
                    if ((type != SQLStatement.StatementType.INSERT) | (bInsertReturnsIdent == false)) cmd.ExecuteNonQuery();

                    if ((type == SQLStatement.StatementType.INSERT) & (bInsertReturnsIdent == true))
                    {
                        // Insert and get the current identity that was inserted, in the same batch.
                        cmd.CommandText = sql + "\r\nSELECT SCOPE_IDENTITY() AS 'IDENTITY'";

                        DataSet dsRes = new DataSet();
                        SqlDataAdapter dao = new SqlDataAdapter(cmd);
                        dao.Fill(dsRes);

                        nReturn = Convert.ToInt32(dsRes.Tables[0].Rows[0][0]);
                        dao.Dispose();
                        dsRes.Clear();
                    }

                    break;
                }
                catch (Exception ex)
                {
                    // Check the connection state and throw.
                    if (ConnectionCheckResult.ConnectionWasClosedButIsFixed ==
                        CheckConnectionState(new ApplicationException(ex.Message + " sql: " + sql, ex)))
                    {
                        // Retry now that the connection has been reestablished.
                        bRetry = true;
                    }
                    else
                    {
                        break; // break out of the loop using a standard escape plan.
                    }
                }
                finally
                {
                    if (!bRetry)
                    {
                        cmd.Connection = null;
                        cmd.Dispose();
                        cmd = null;
                    }
                }
            } // while

            return nReturn;
        }

        /// <summary>
        /// Executes a statement not in esoteric (not enough time) clause, ignoring where conditions.
        /// </summary>
        /// <param name="st"></param>
        public void ExecuteStatementIgnoreWhere(SQLStatement st, SQLStatement.StatementType type)
        {
            // Loop until complete or a failed retry.
            while (true)
            {
                bool bRetry = false;

                SqlCommand cmd = new SqlCommand();

                string sql;
                if (type == SQLStatement.StatementType.UPDATE)
                {
                    sql = st.getUpdateStatement(true);
                }
                else if (type == SQLStatement.StatementType.DELETE)
                {
                    sql = st.getDeleteStatement(true);
                }
                else
                {
                    throw new System.ApplicationException(
                        "Unsupported Statement Type requested in " +
                        "ConnectionClass.ExecuteStatement().");
                }

                CheckConnectionState(null);
                try
                {
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = sql;
                    cmd.Connection = _sqlCon;
                    cmd.Transaction = _sqlTrans;
                    if (0 < _iCommandTimeout) cmd.CommandTimeout = _iCommandTimeout;
                    cmd.ExecuteNonQuery();

                    break;
                }
                catch (Exception ex)
                {
                    // Check the connection state and throw.
                    if (ConnectionCheckResult.ConnectionWasClosedButIsFixed ==
                        CheckConnectionState(new ApplicationException(ex.Message + " sql: " + sql, ex)))
                    {
                        // Retry now that the connection has been reestablished.
                        bRetry = true;
                    }
                    else
                    {
                        break; // break out of the loop using a standard escape plan.
                    }
                }
                finally
                {
                    if (!bRetry)
                    {
                        cmd.Connection = null;
                        cmd.Dispose();
                        cmd = null;
                    }
                }
            } // while
        }

        /// <summary>
        /// This is an internal function that executes a query and returns a single scalar result
        /// in the native form (object).
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        [Obsolete("Do not use in new code, as there is a risk of SQL Injection.", false)]
        public Object GetSingleDBValueObject(string sql)
        {
            // Loop until complete or a failed retry.
            bool bRetry;
            object objReturn = null;
            while (true)
            {
                bRetry = false;
                objReturn = null;

                SqlCommand cmd = new SqlCommand();
                CheckConnectionState(null);
                try
                {
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = sql;
                    cmd.Connection = _sqlCon;
                    cmd.Transaction = _sqlTrans;
                    if (0 < _iCommandTimeout) cmd.CommandTimeout = _iCommandTimeout;

                    DataSet dsRes = new DataSet();
                    SqlDataAdapter dao = new SqlDataAdapter(cmd);
                    dao.Fill(dsRes);
                    if (dsRes.Tables[0].Rows.Count > 0)
                        objReturn = dsRes.Tables[0].Rows[0][0];
                    else
                        objReturn = DBNull.Value;

                    dao.Dispose();
                    dsRes.Clear();
                    cmd.Dispose();

                    break;
                }
                catch (Exception ex)
                {
                    // Check the connection state and throw.
                    if (ConnectionCheckResult.ConnectionWasClosedButIsFixed ==
                        CheckConnectionState(new ApplicationException(ex.Message + " sql: " + sql, ex)))
                    {
                        // Retry now that the connection has been reestablished.
                        bRetry = true;
                    }
                    else
                    {
                        break; // break out of the loop using a standard escape plan.
                    }
                }
                finally
                {
                    if (!bRetry)
                    {
                        cmd.Connection = null;
                        cmd.Dispose();
                        cmd = null;
                    }
                }
            } // while

            return objReturn;
        } // GetSingleDBValueObject

        /// <summary>
        /// Returns a single scalar result as an int.
        /// </summary>
        /// <param name="sSQL"></param>
        /// <returns></returns>
        [Obsolete("Do not use in new code, as there is a risk of SQL Injection.", false)]
        public int GetSingleDBValueInt(string sSQL)
        {
            return Convert.ToInt32(GetSingleDBValueObject(sSQL));
        }

        /// <summary>
        /// Returns a single scalar result as a string.
        /// </summary>
        /// <param name="sSQL"></param>
        /// <returns></returns>
        [Obsolete("Do not use in new code, as there is a risk of SQL Injection.", false)]
        public string GetSingleDBValueString(string sSQL)
        {
            return GetSingleDBValueObject(sSQL).ToString();
        }

        /// <summary>
        /// Returns a single scalar result as a bool.
        /// </summary>
        [Obsolete("Do not use in new code, as there is a risk of SQL Injection.", false)]
        public bool GetSingleDBValueBool(string sSQL)
        {
            return (bool)GetSingleDBValueObject(sSQL);
        }

        /// <summary>
        /// Returns a single scalar result as a DateTime.
        /// </summary>
        [Obsolete("Do not use in new code, as there is a risk of SQL Injection.", false)]
        public DateTime GetSingleDBValueDateTime(string sSQL)
        {
            return (DateTime)GetSingleDBValueObject(sSQL);
        }

        /// <summary>
        /// Returns a single scalar result as a double.
        /// </summary>
        [Obsolete("Do not use in new code, as there is a risk of SQL Injection.", false)]
        public double GetSingleDBValueDouble(string sSQL)
        {
            return Convert.ToDouble(GetSingleDBValueObject(sSQL));
        }

        /// <summary>
        /// Returns a single scalar result as a currency (limited precision double).
        /// </summary>
        [Obsolete("Do not use in new code, as there is a risk of SQL Injection.", false)]
        public currency GetSingleDBValueCurrency(string sSQL)
        {
            return (currency)Convert.ToDouble(GetSingleDBValueObject(sSQL));
        }

        /// <summary>
        /// Returns a single scalar result as an int, or 0 if it is NULL.
        /// </summary>
        /// <param name="sSQL"></param>
        /// <returns></returns>
        [Obsolete("Do not use in new code, as there is a risk of SQL Injection.", false)]
        public int GetSingleDBValueNZInt(string sSQL)
        {
            Object objVal = GetSingleDBValueObject(sSQL);
            if (objVal == DBNull.Value)
                return 0;
            else
                return (int)objVal;
        }

        /// <summary>
        /// Returns a single scalar result as a string, or a blank string if it is NULL.
        /// </summary>
        /// <param name="sSQL"></param>
        /// <returns></returns>        
        [Obsolete("Do not use in new code, as there is a risk of SQL Injection.", false)]
        public string GetSingleDBValueNZString(string sSQL)
        {
            Object objVal = GetSingleDBValueObject(sSQL);
            if (objVal == DBNull.Value)
                return "";
            else
                return objVal.ToString();
        }

        /// <summary>
        /// Returns a single scalar result as a bool, or false if it is NULL.
        /// </summary>
        [Obsolete("Do not use in new code, as there is a risk of SQL Injection.", false)]
        public bool GetSingleDBValueNZBool(string sSQL)
        {
            Object objVal = GetSingleDBValueObject(sSQL);
            if (objVal == DBNull.Value)
                return false;
            else
                return (bool)objVal;
        }

        /// <summary>
        /// Returns a single scalar result as a DateTime, or a chronological nadir (using Utils) if it is NULL.
        /// </summary>
        [Obsolete("Do not use in new code, as there is a risk of SQL Injection.", false)]
        public DateTime GetSingleDBValueNZDateTime(string sSQL)
        {
            Object objVal = GetSingleDBValueObject(sSQL);
            if (objVal == DBNull.Value)
                return Basic.DateNull;
            else
                return (DateTime)objVal;
        }

        /// <summary>
        /// Returns a single scalar result as a double, or 0 if it is NULL.
        /// </summary>
        [Obsolete("Do not use in new code, as there is a risk of SQL Injection.", false)]
        public double GetSingleDBValueNZDouble(string sSQL)
        {
            Object objVal = GetSingleDBValueObject(sSQL);
            if (objVal == DBNull.Value)
                return 0;
            else
                return Convert.ToDouble(objVal);
        }

        /// <summary>
        /// Returns a single scalar result as a currency (limited precision double), or 0 if it is NULL.
        /// </summary>
        [Obsolete("Do not use in new code, as there is a risk of SQL Injection.", false)]
        public currency GetSingleDBValueNZCurrency(string sSQL)
        {
            Object objVal = GetSingleDBValueObject(sSQL);
            if (objVal == DBNull.Value)
                return (currency)0d;
            else
                return (currency)Convert.ToDouble(objVal);
        }

        [Obsolete("Do not use in new code, as there is a risk of SQL Injection.", false)]
        public bool GetSingleDBValueIsNull(string sSQL)
        {
            Object objVal = GetSingleDBValueObject(sSQL);
            if (objVal == DBNull.Value)
                return true;
            else
                return false;
        }

        private string DLookupToSQL(string sColumn, string sSource, string sCriteria)
        {
            string sSQL = "";
            sSQL = "SELECT " + sColumn + " AS Expr FROM " + sSource;
            if (sCriteria.Trim().Length != 0)
            {
                sSQL = sSQL + " WHERE (" + sCriteria + ")";
            }
            return sSQL;
        }

        /// <summary>
        /// Version of GetSingleDBValueObject() that accepts column, table, criteria
        /// </summary>
        public Object GetSingleDBValueObject(string sColumn, string sSource, string sCriteria)
        {
            return GetSingleDBValueObject(DLookupToSQL(sColumn, sSource, sCriteria));
        }

        /// <summary>
        /// Version of GetSingleDBValueInt() that accepts column, table, criteria
        /// </summary>
        public int GetSingleDBValueInt(string strColumn, string strSource, string strCriteria)
        {
            return GetSingleDBValueInt(DLookupToSQL(strColumn, strSource, strCriteria));
        }

        /// <summary>
        /// Version of GetSingleDBValueString() that accepts column, table, criteria
        /// </summary>
        public string GetSingleDBValueString(string strColumn, string strSource, string strCriteria)
        {
            return GetSingleDBValueString(DLookupToSQL(strColumn, strSource, strCriteria));
        }

        /// <summary>
        /// Version of GetSingleDBValueBool() that accepts column, table, criteria
        /// </summary>
        public Boolean GetSingleDBValueBool(string strColumn, string strSource, string strCriteria)
        {
            return GetSingleDBValueBool(DLookupToSQL(strColumn, strSource, strCriteria));
        }

        /// <summary>
        /// Version of GetSingleDBValueDateTime() that accepts column, table, criteria
        /// </summary>
        public DateTime GetSingleDBValueDateTime(string strColumn, string strSource, string strCriteria)
        {
            return GetSingleDBValueDateTime(DLookupToSQL(strColumn, strSource, strCriteria));
        }

        /// <summary>
        /// Version of GetSingleDBValueDouble() that accepts column, table, criteria
        /// </summary>
        public double GetSingleDBValueDouble(string strColumn, string strSource, string strCriteria)
        {
            return GetSingleDBValueDouble(DLookupToSQL(strColumn, strSource, strCriteria));
        }

        /// <summary>
        /// Version of GetSingleDBValueCurrency() that accepts column, table, criteria
        /// </summary>
        public currency GetSingleDBValueCurrency(string strColumn, string strSource, string strCriteria)
        {
            return GetSingleDBValueCurrency(DLookupToSQL(strColumn, strSource, strCriteria));
        }

        /// <summary>
        /// Version of GetSingleDBValueNZInt() that accepts column, table, criteria
        /// </summary>
        public int GetSingleDBValueNZInt(string strColumn, string strSource, string strCriteria)
        {
            return GetSingleDBValueNZInt(DLookupToSQL(strColumn, strSource, strCriteria));
        }

        /// <summary>
        /// Version of GetSingleDBValueNZString() that accepts column, table, criteria
        /// </summary>
        public string GetSingleDBValueNZString(string strColumn, string strSource, string strCriteria)
        {
            return GetSingleDBValueNZString(DLookupToSQL(strColumn, strSource, strCriteria));
        }

        /// <summary>
        /// Version of GetSingleDBValueNZBool() that accepts column, table, criteria
        /// </summary>
        public Boolean GetSingleDBValueNZBool(string strColumn, string strSource, string strCriteria)
        {
            return GetSingleDBValueNZBool(DLookupToSQL(strColumn, strSource, strCriteria));
        }

        /// <summary>
        /// Version of GetSingleDBValueNZDateTime() that accepts column, table, criteria
        /// </summary>
        public DateTime GetSingleDBValueNZDateTime(string strColumn, string strSource, string strCriteria)
        {
            return GetSingleDBValueNZDateTime(DLookupToSQL(strColumn, strSource, strCriteria));
        }

        /// <summary>
        /// Version of GetSingleDBValueNZDouble() that accepts column, table, criteria
        /// </summary>
        public double GetSingleDBValueNZDouble(string strColumn, string strSource, string strCriteria)
        {
            return GetSingleDBValueNZDouble(DLookupToSQL(strColumn, strSource, strCriteria));
        }

        /// <summary>
        /// Version of GetSingleDBValueNZCurrency() that accepts column, table, criteria
        /// </summary>
        public currency GetSingleDBValueNZCurrency(string strColumn, string strSource, string strCriteria)
        {
            return GetSingleDBValueNZCurrency(DLookupToSQL(strColumn, strSource, strCriteria));
        }

        /// <summary>
        /// Version of GetSingleDBValueIsNull() that accepts column, table, criteria
        /// </summary>
        public Boolean GetSingleDBValueIsNull(string strColumn, string strSource, string strCriteria)
        {
            return GetSingleDBValueIsNull(DLookupToSQL(strColumn, strSource, strCriteria));
        }

        public void ExecuteCommand(Command cmd)
        {
            // Loop until complete or a failed retry.
            while (true)
            {
                bool bRetry = false;

                CheckConnectionState(null);
                try
                {
                    cmd._InternalCmd.Connection = _sqlCon;
                    cmd._InternalCmd.CommandTimeout = _iCommandTimeout;
                    cmd._InternalCmd.Transaction = _sqlTrans;
                    cmd._InternalCmd.ExecuteNonQuery();
                    break;
                }
                catch (Exception ex)
                {
                    string sCmd = cmd._InternalCmd.CommandText;
                    try { sCmd = cmd.getSQLString(); }
                    catch { } // ignore possible separate exception, which isn't important, we have one.

                    if (ConnectionCheckResult.ConnectionWasClosedButIsFixed ==
                        CheckConnectionState(new ApplicationException(ex.Message + " sql: " + sCmd, ex)))
                    {
                        // Retry now that the connection has been reestablished.
                        bRetry = true;
                    }
                    else
                    {
                        break; // break out of the loop using a standard escape plan.
                    }
                }
                finally
                {
                    if (!bRetry)
                    {
                        cmd._InternalCmd.Connection = null;
                        cmd = null;
                    }
                }
            } // while
        } // ExecuteCommand

        public void ExecuteSQLString(SQLString sq)
        {
            Execute(sq.getSQLString());
        }

        public bool ExecuteNestedSQLStringWithRs(SQLString sq, out Results rs)
        {
            return ExecuteSQLStringWithRs(sq, out rs);
        } // ExecuteNestedSQLStringWithRs

        public bool ExecuteSQLStringWithRs(SQLString sq, out Results rs)
        {
            // Loop until complete or a failed retry.
            bool bRetry;
            bool bMoreResults;
            while (true)
            {
                bRetry = false;
                bMoreResults = false;

                SqlCommand cmd = new SqlCommand();
                rs = new Results();
                string sql = sq.getSQLString();
                CheckConnectionState(null);
                try
                {
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = sql;
                    cmd.Connection = _sqlCon;
                    cmd.Transaction = _sqlTrans;
                    if (0 < _iCommandTimeout) cmd.CommandTimeout = _iCommandTimeout;

                    SqlDataAdapter sda = new SqlDataAdapter(cmd);
                    rs._InternalRs = new DataSet();
                    sda.Fill(rs._InternalRs);

                    if (rs.HasMoreRecords())
                    {
                        bMoreResults = true;
                    }
                    break;
                }
                catch (Exception ex)
                {
                    if (rs != null) { rs._InternalRs = null; rs = null; }

                    // Check the connection state and throw.
                    if (ConnectionCheckResult.ConnectionWasClosedButIsFixed ==
                        CheckConnectionState(new ApplicationException(ex.Message + " sql: " + sql, ex)))
                    {
                        // Retry now that the connection has been reestablished.
                        bRetry = true;
                    }
                    else
                    {
                        break; // break out of the loop using a standard escape plan.
                    }
                }
                finally
                {
                    if (!bRetry)
                    {
                        cmd.Connection = null;
                        cmd.Dispose();
                        cmd = null;
                    }
                }
            } // while

            return bMoreResults;
        } // ExecuteSQLStringWithRs

        public bool ExecuteNestedCommandWithRs(Command cmd, out Results rs)
        {
            return ExecuteCommandWithRs(cmd, out rs);
        } // ExecuteNestedCommandWithRs

        public bool ExecuteCommandWithRs(Command cmd, out Results rs)
        {
            // Loop until complete or a failed retry.
            bool bRetry;
            bool bMoreResults;
            while (true)
            {
                bRetry = false;
                bMoreResults = false;

                rs = new Results();

                CheckConnectionState(null);
                try
                {
                    cmd._InternalCmd.Connection = _sqlCon;
                    cmd._InternalCmd.CommandTimeout = _iCommandTimeout;
                    cmd._InternalCmd.Transaction = _sqlTrans;

                    SqlDataAdapter sda = new SqlDataAdapter(cmd._InternalCmd);
                    rs._InternalRs = new DataSet();
                    sda.Fill(rs._InternalRs);

                    // Determine if we had any results.
                    if (rs.DoAnyRemainingResultsHaveRecords() == true)
                    {
                        bMoreResults = true;
                    }
                    break;
                }
                catch (Exception ex)
                {
                    if (rs != null) rs._InternalRs = null;
                    string sCmd = cmd._InternalCmd.CommandText;
                    try { sCmd = cmd.getSQLString(); }
                    catch { } // ignore possible separate exception, which isn't important, we have one.

                    // Check the connection state and throw.
                    if (ConnectionCheckResult.ConnectionWasClosedButIsFixed ==
                        CheckConnectionState(new ApplicationException(ex.Message + " sql: " + sCmd, ex)))
                    {
                        // Retry now that the connection has been reestablished.
                        bRetry = true;
                    }
                    else
                    {
                        break; // break out of the loop using a standard escape plan.
                    }
                }
                finally
                {
                    if (!bRetry)
                    {
                        cmd._InternalCmd.Connection = null;
                        cmd = null;
                    }
                }
            } // while

            return bMoreResults;
        } // ExecuteCommandWithRs

        public void CloseResults(Results rs)
        {
            // I am unsure why this exists when Results is IDisposable, that Close functions would be stray, 
            // expecting simply a Dispose as used else-where.
            if (rs != null)
            {
                rs.Dispose();
                rs = null;
            }
        }

        public Boolean RunScriptFromFile(String sFilePath, out string sErr)
        {
            bool bReturn = false;

            //use the next three lines to read from a local file
            FileStream fs = File.OpenRead(sFilePath);
            StreamReader sr = new StreamReader(fs);

            if (sr != null)
            {
                bReturn = RunScriptFromStreamReader(sr, out sErr);
                sr.Close();
            }
            else
            {
                sErr = "File Could not be opened.";
            }

            if (fs != null)
            {
                fs.Close();
            }

            return bReturn;
        } // RunScriptFromFile

        /// <summary>
        /// Checks to see if the script in the resource has already executed, and if not runs it.
        /// Returns true if it has run, false if not, so that it can then run any data introductions.
        /// </summary>
        public bool RunScriptCheckFromResource(Assembly asm, String sFullResourceName)
        {
            Stream stmScriptSource = asm.GetManifestResourceStream(sFullResourceName);

            if (stmScriptSource == null)
            {
                return false;
            }

            //use the next two lines to read from a resource
            StreamReader sr = new StreamReader(stmScriptSource);

            if (sr != null)
            {
                string sErr = "";
                // Check the first 20 lines.
                for (int i = 0; i < 20; i++)
                {
                    sErr = sr.ReadLine();
                    if (sErr == null) break;
                    if (sErr.Contains("Co_SQLScriptVersion"))
                    {
                        try
                        {
                            Connection.Execute(sErr);
                            return true;
                        }
                        catch (Exception e)
                        {
                            if (e.Message.Contains("database has already had this script executed"))
                            {
                                return false;
                            }
                            else
                            {
                                throw;
                            }
                        }
                    }
                }

                throw new ApplicationException("Co_SQLScriptVersion not found in script.");
            }
            else
            {
                throw new ApplicationException("Resource could not be opened.");
            }
        } // RunScriptCheckFromResource

        public bool RunScriptFromResource(Assembly asm, String sFullResourceName, out string sErr)
        {
            Stream stmScriptSource = asm.GetManifestResourceStream(sFullResourceName);

            //use the next two lines to read from a resource
            StreamReader sr = new StreamReader(stmScriptSource);

            if (sr != null)
            {
                return RunScriptFromStreamReader(sr, out sErr);
            }
            else
            {
                sErr = "Resource could not be opened.";
                return false;
            }
        } // RunScriptFromResource
    }
}
