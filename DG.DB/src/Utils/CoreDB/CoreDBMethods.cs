/*
 * Reads and writes typed configuration values held in database registry tables. Per-parent values
 * go through the Co_GetRegValue and Co_SetRegValue procedures, optionally in the database named by
 * sDB. These values can be served from a cache that the caller supplies as read and write
 * delegates. System-wide and per-company values use the CoSystem database directly. Typed values
 * travel as a type code plus a string: GetObjectStringType picks 'S', 'I4' or 'F8' when writing,
 * and GetRegValue and GetCoSystemRegValue parse the string back by that code.
 */
using System;
using System.Web;
using System.Data;
using DG.DB;

namespace DG.DB.Utils.CoreDB
{
    /// <summary>
    /// Cache entry returned through a ReadCacheMethod. GetRegValue uses a returned object only if
    /// it is of this type, and it compares dtCachedDate with the time limit to expire the entry.
    /// </summary>
    public class CoRegValue
    {
        public string sType = string.Empty;
        public string sValue = string.Empty;
        public DateTime dtCachedDate = Basic.DateNull;
    }

	public class Methods
	{
        /// <summary>
        /// Caller-supplied cache hooks. The read side must return a CoRegValue; anything else is
        /// treated as a miss.
        /// </summary>
        public delegate object ReadCacheMethod(string key);
        public delegate void WriteCacheMethod(string key, string sType, string sValue);

        /// <summary>
        /// Joins the four parts with ':'. For database "Sales", parent 7, sub key "Print" and name
        /// "Copies", the key is "Sales:7:Print:Copies".
        /// </summary>
        static string GetCoRegValueKey(string context, string parent, string subKey, string name)
        {
            return context + ":" + parent + ":" + subKey + ":" + name;
        }

        public static object GetRegValue(string sDB, int lParentID, string strSubKey, string strName)
        {
            // Each shorter overload passes a null cache, a zero time limit and, where no
            // connection is given, Connection.GetInstance() down to the full version.
            return GetRegValue(sDB, lParentID, strSubKey, strName, null, null, 0, Connection.GetInstance());
        }

		public static object GetRegValue ( string sDB, int lParentID, string strSubKey, string strName, ConnectionClass con)
        {
            return GetRegValue(sDB, lParentID, strSubKey, strName, null, null, 0, con);
		}

        public static object GetRegValue(string sDB, int lParentID, string strSubKey, string strName, ReadCacheMethod readCache, WriteCacheMethod writeCache, int iCachedTimeLimit)
        {
            return GetRegValue(sDB, lParentID, strSubKey, strName, readCache, writeCache, iCachedTimeLimit, Connection.GetInstance());
        }

        /// <summary>
        /// Returns the value as a string, int or double according to its type code. The result is
        /// null when the code is not recognised or when any step throws, including a parse failure
        /// or a database error, because the catch swallows every exception.
        /// </summary>
        public static object GetRegValue(string sDB, int lParentID, string strSubKey, string strName, ReadCacheMethod readCache, WriteCacheMethod writeCache, int iCachedTimeLimit, ConnectionClass con)
        {
            object oRetVal = null;
            Command Comm = null;
            try
            {
                string sType = string.Empty;
                string sValue = string.Empty;

                CoRegValue cachedValue = null;

                if (readCache != null)
                {
                    // Search for it...
                    string searchKey = GetCoRegValueKey(sDB, lParentID.ToString(), strSubKey, strName);

                    cachedValue = readCache(searchKey) as CoRegValue;

                    // A limit of zero or less keeps cached entries forever. Otherwise, an entry
                    // cached at 10:00 with a 15-minute limit is discarded after 10:15.
                    if (iCachedTimeLimit > 0 && cachedValue != null && cachedValue.dtCachedDate.AddMinutes(iCachedTimeLimit) < DateTime.Now)
                    {
                        // We've exceeded the time window for a cached value, so that
                        // means we have to go to the database and get the latest and greatest!
                        cachedValue = null;
                    }

                }
                
                // If we didn't get anything from the cache - search for it directly!
                if ( cachedValue == null) 
                {
                    string sPrefix = "";
                    // With a database name, the procedure is called as that name, then "..", then
                    // the procedure name, so it resolves in that database. Without a name, no
                    // separator is added.
                    if ( !string.IsNullOrEmpty (sDB ) )
                    {
                        sPrefix = "..";
                    }

                    Comm = new Command();
                    Comm.SetProcedure(string.Format("{0}{1}Co_GetRegValue", Basic.PrepareStringSQL(sDB), sPrefix), 5);
                    Comm.AddID("@vi_ParentID", lParentID);
                    Comm.AddString("@vs_SubKey", strSubKey, 255);
                    Comm.AddString("@vs_Name", strName, 50);
                    // Type and value come back through output parameters, and only the type is
                    // trimmed before matching.
                    Comm.AddString("@rs_Type", "", 2, Command.ParameterDirection.OUT);
                    Comm.AddString("@rs_Value", "", 255, Command.ParameterDirection.OUT);

                    

                    con.ExecuteCommand(Comm);

                    sType = Comm.NZParameterString("@rs_Type").Trim();
                    sValue = Comm.NZParameterString("@rs_Value");

                    // Only values with a type code this method can parse are written to the cache.
                    // The key passed here is parent, sub key and name joined with ':'.
                    if (writeCache != null && (sType == "S" || sType == "I4" || sType == "F8"))
                    {
                        writeCache(lParentID.ToString() + ":" + strSubKey + ":" + strName, sType, sValue);
                    }
                }
                else
                {
                    sType = cachedValue.sType;
                    sValue = cachedValue.sValue;
                }

                // An empty or unknown type code leaves the result null.
                switch (sType)
                {
                    case "S":
                        oRetVal = sValue;
                        break;

                    case "I4":
                        oRetVal = int.Parse(sValue);
                        break;

                    case "F8":
                        oRetVal = double.Parse(sValue);
                        break;

                    default:
                        break;
                }
            }
            catch (Exception)
            {
            	    
            }
            finally
            {
                Comm = null;
            }

            return oRetVal;
        }

        public static void SetRegValue(string sDB, int lParentID, string strSubKey, string strName, object oValue)
        {
            SetRegValue(sDB, lParentID, strSubKey, strName, oValue, null, DG.DB.Connection.GetInstance());
        }

		public static void SetRegValue ( string sDB, int lParentID, string strSubKey, string strName, object oValue, ConnectionClass con)
        {
            SetRegValue(sDB, lParentID, strSubKey, strName, oValue, null, con);
		}
        
        public static void SetRegValue(string sDB, int lParentID, string strSubKey, string strName, object oValue, WriteCacheMethod writeCache)
        {
            SetRegValue(sDB, lParentID, strSubKey, strName, oValue, writeCache, DG.DB.Connection.GetInstance());
        }
        
        /// <summary>
        /// Stores oValue under the parent, sub key and name, tagged with
        /// DG.Environment.Common.AppUserName. oValue must be non-null and of a type
        /// GetObjectStringType accepts; otherwise an exception reaches the caller before the
        /// command runs.
        /// </summary>
        public static void SetRegValue(string sDB, int lParentID, string strSubKey, string strName, object oValue, WriteCacheMethod writeCache, ConnectionClass con)
        {
            Command Comm = null;

            string sPrefix = "";
            if ( !string.IsNullOrEmpty (sDB ) )
            {
                sPrefix = "..";
            }

            try
            {
                Comm = new Command();
                Comm.SetProcedure(string.Format("{0}{1}Co_SetRegValue", Basic.PrepareStringSQL(sDB), sPrefix), 6);
                Comm.AddString("@vs_UserID", DG.Environment.Common.AppUserName, 8);
                Comm.AddID("@vi_ParentID", lParentID);
                Comm.AddString("@vs_SubKey", strSubKey, 255);
                Comm.AddString("@vs_Name", strName, 50);

                CoRegValue regValue = new CoRegValue();

                // Throws for unsupported types; the exception is passed on to the caller.
                string sType = GetObjectStringType(oValue);

                regValue.sType = sType;
                Comm.AddString("@vs_Type", regValue.sType, 2);

                // A DateTime carries type 'S' but is sent as a date parameter. The cache receives
                // Basic.GetSQLDateString's text, so a later cached read returns a string, not a
                // DateTime.
                if (oValue.GetType() == typeof ( DateTime ) )
                {
                    // Lets send it as a date time instead of a string...seems as good a place as any as removing time and weird formats sometimes.
                    regValue.sValue = Basic.GetSQLDateString((DateTime)oValue);
                    Comm.AddDateTime("@vs_Value", (DateTime)oValue);
                }
                else if (oValue.GetType() == typeof(bool))
                {
                    // Booleans carry type 'I4' and are stored as "1" or "0", so reading back true
                    // gives the int 1.
                    regValue.sValue = ((bool)oValue) ? "1" : "0";
                    Comm.AddString("@vs_Value", regValue.sValue);
                }
                else
                {
                    regValue.sValue = oValue.ToString();
                    Comm.AddString("@vs_Value", regValue.sValue, 255);
                }

                con.ExecuteCommand(Comm);

                // The cache is written only after the command ran without throwing, so a failed
                // save never leaves a cached value behind.
                if (writeCache != null)
                {
                    writeCache(GetCoRegValueKey(sDB, lParentID.ToString(), strSubKey, strName), regValue.sType, regValue.sValue);
                }


                regValue = null;
                return;

            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                Comm = null;
            }
        }

        

        public static Object GetCoSystemRegValue(string strKey, Object oDefaultValue)
        {
            return GetCoSystemRegValue(strKey, oDefaultValue, DG.DB.Connection.GetInstance());
        }

        /// <summary>
        /// Looks the name up in CoSystem..SysRegValues and converts the value by its type code.
        /// With no row, an unknown code or any exception, oDefaultValue is returned unchanged.
        /// </summary>
        public static Object GetCoSystemRegValue(string strKey, Object oDefaultValue, ConnectionClass con)
        {
            Object oRetVal = oDefaultValue;
            Results ors = null;

            try
            {
                DG.DB.SQLString strSQL = new SQLString("SELECT Type,Value FROM CoSystem..SysRegValues WHERE Name = [@Key]");
                strSQL.addString("@Key", strKey);

                string sType = null;
                string sValue = null;

                if (con.ExecuteSQLStringWithRs(strSQL, out ors))
                {
                    sType = ors.NZFieldValueString("Type").Trim();
                    sValue = ors.NZFieldValueString("Value");
                }

                // When no row was read, sType stays null; that reaches the default case and keeps
                // the default value.
                switch (sType)
                {
                    case "S":
                        oRetVal = sValue;
                        break;

                    case "I4":
                        oRetVal = int.Parse(sValue);
                        break;

                    case "F8":
                        oRetVal = double.Parse(sValue);
                        break;

                    default:
                        break;
                }

            }
            catch (Exception)
            {
            }
            finally
            {
                // The result set is closed whether or not the query or the parse threw.
                con.CloseResults ( ors );
            }

            return oRetVal;
        }

        public static void SetCoSystemRegValue(string strName, Object oValue)
        {
            SetCoSystemRegValue(strName, oValue, DG.DB.Connection.GetInstance());
        }

        /// <summary>
        /// Writes a named system-wide value through CoSystem..Co_SetSysRegValue, using the same
        /// type codes as SetRegValue. Exceptions, including those for unsupported or null values,
        /// reach the caller.
        /// </summary>
        public static void SetCoSystemRegValue(string strName, Object oValue, ConnectionClass con)
        {
            Command Comm = null;

            try
            {
                Comm = new Command();
                Comm.SetProcedure("CoSystem..Co_SetSysRegValue", 3);
                Comm.AddString("@vs_Name", strName, 50);
                string sType = GetObjectStringType ( oValue );
                Comm.AddString("@vs_Type", sType , 2);

                // Dates go as text taken from Basic.SQLQuotedDateString, not as a date parameter
                // as in SetRegValue.
                if (oValue.GetType() == typeof ( DateTime) )
                {
                    // Package up those dates nicely, please!
                    string sDate = Basic.SQLQuotedDateString((DateTime)oValue);
                    sDate = sDate.Substring(1, sDate.Length - 2); // Strip the quotes..
                    Comm.AddString("@vs_Value", sDate, 255);
                }
                else if (oValue.GetType() == typeof(bool))
                {
                    // Booleans need to be stored fancy in SQL!
                    Comm.AddString("@vs_Value", ((bool)oValue) ? "1" : "0", 255);
                }
                else
                {
                    Comm.AddString("@vs_Value", oValue.ToString(), 255);
                }

                con.ExecuteCommand(Comm);

            }
            catch (Exception)
            {
                throw;
            }
        }

        public static String GetCoSystemCompanyRegValue(String sCompanyID, String strKey)
        {
            return GetCoSystemCompanyRegValue(sCompanyID, strKey, "", Connection.GetInstance());
        }

        public static String GetCoSystemCompanyRegValue(String sCompanyID, String strKey, ConnectionClass con)
        {
            return GetCoSystemCompanyRegValue(sCompanyID, strKey, "", con);
        }


        /// <summary>
        /// Returns the Value column of the matching company row, or DefaultValue when no row is
        /// found; the two shorter overloads use an empty string as the default. Database errors are
        /// not caught, but the result set is closed in every case.
        /// </summary>
        public static String GetCoSystemCompanyRegValue(String sCompanyID, String strKey, String DefaultValue, ConnectionClass con )
        {
            Results ors = null;
            SQLString strSQL = null;

            String sRetValue = String.Empty;

            try
            {
                strSQL = new SQLString();
                strSQL.Append("SELECT Value FROM CoSystem..CoCompanyRegValues WHERE Name = [@Name] AND CompanyID = [@Company] ");
                strSQL.addString("@Name", strKey);
                strSQL.addString("@Company", sCompanyID);

                if (con.ExecuteSQLStringWithRs(strSQL, out ors))
                {
                    sRetValue = ors.NZFieldValueString("Value");
                }
                else
                {
                    sRetValue = DefaultValue;
                }

                return  sRetValue;
            }
            finally
            {
                Connection.CloseResults(ors);
            }


        }

        public static void SetCoSystemCompanyRegValue ( String sCompanyID, String strName, String sValue )
        {
            SetCoSystemCompanyRegValue(sCompanyID, strName, sValue, DG.DB.Connection.GetInstance());
        }

        /// <summary>
        /// Stores a plain string for a company, with no type code and no cache.
        /// </summary>
        public static void SetCoSystemCompanyRegValue ( String sCompanyID, String strName, String sValue, ConnectionClass con )
        {
            Command Comm = null;

            Comm = new Command ();
            Comm.SetProcedure ( "CoSystem..Co_SetCompanyRegValue", 3 );
            Comm.AddString ( "@vs_Name", strName, 50 );
            Comm.AddString ( "@vs_CompanyID", sCompanyID, 25 );
            Comm.AddString ( "@vs_Value", sValue , 255 );

            con.ExecuteCommand ( Comm );

            Comm = null;
        }


		/// <summary>
		/// Checks run in the order S, I4, F8. String and DateTime give 'S'; Int16, Int32, Boolean
		/// and Byte give 'I4'; Single, Double and Decimal give 'F8'. Any other type, such as Int64,
		/// throws ApplicationException, and a null value throws from GetType.
		/// </summary>
		public static string GetObjectStringType ( object oValue )
        {
            
            if ( TypeIsS ( oValue ) )
            {
                return "S";
            }

            if ( TypeIsI4 ( oValue ) )
            {
                return "I4";
            }

            if ( TypeIsF8 ( oValue ) )
            {
                return "F8";
            }

            throw new System.ApplicationException("Unable to store value of type " + oValue.GetType() + " to the registry.");
		}

        
        private static bool TypeIsI4 ( object oValue )
        {
            Type t = oValue.GetType();

            return (t == typeof(System.Int16) || t == typeof(System.Int32) || t == typeof(System.Boolean) || t == typeof(System.Byte));
        }

        private static bool TypeIsS ( object oValue )
        {
            Type t = oValue.GetType();
            return (t == typeof ( System.String) || t == typeof ( System.DateTime ) );
        }

        private static bool TypeIsF8 ( object oValue )
        {
            Type t = oValue.GetType();
            return (t == typeof(System.Single) || t == typeof ( System.Double ) || t == typeof ( System.Decimal ) );
        }

	}
}
