/*
 * Opens a connection to a company's own database, authenticates the caller and checks per-object
 * rights for API calls. ValidateRights and ValidateRightsNoError first call CreateConnection. That
 * reads server credentials through GetDBAuthInfo (app settings first, then the registry), opens
 * CoSystem, looks up the company's DBName and switches to it. Authorize then checks the database
 * version, the password and the active flag, and records the user and company in Common. Rights
 * come from the Co_GetRights procedure as a bit mask tested against CO_RIGHTS_ENUM flags. All
 * queries go through the shared Connection, so CreateConnection must run before Authorize and the
 * other helpers, and CloseConnection releases it.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Security.Cryptography;

using DG.DB;
using DG.DB.Utils;
using DG.Environment;
using DG.Utils.Registry;

using QuaroVik;

using Microsoft.Win32;

namespace SolmeNo
{
    public class DBUtils
    {
        /// <summary>
        /// Context passed to every RijndaelHelper built here, so DecryptPassword and the config
        /// password in GetDBAuthInfo decrypt the same way.
        /// </summary>
        private const string RijndaelHelperContextId = "enmParameterType.passwordenc";
        /// <summary>
        /// Passed through Tools.UnMangle and used as the key that decodes all three registry values
        /// in GetDBAuthInfo.
        /// </summary>
        private const string RegistryDecodeKey = "<registry-decode-key>";

        /// <summary>
        /// Distinct bits so flags combine and can be tested with AND against the Co_GetRights mask,
        /// e.g. rInsert | rUpdate = 6.
        /// </summary>
        public enum CO_RIGHTS_ENUM : int
        {
            rSelect = 1,
            rInsert = 2,
            rUpdate = 4,
            rDelete = 8
        }

        // Permission flags handed to ValidateRights: each bit is looked up by EAPermissions.LookupFor.
        public enum RightsCode : int
        {
            ViewRights = 1
        }

        public enum AccessType : int
        {
            ReadWrite = 3
        }
        
		/// <summary>
		/// Connects and authorizes, then checks every permission listed for the API name and throws
		/// from CheckRights at the first missing right. Names starting with INTERNAL skip the
		/// lookup and the rights checks but still connect and authorize.
		/// </summary>
		public static void ValidateRights(AuthInfo Auth, String APIName, int permissionsFlags, bool bSkipRightsIfAdmin)
        {
            // Connect to the database
            DBUtils.CreateConnection(Auth.CompanyID);
            DBUtils.Authorize(Auth);
			// Prefix test is case-insensitive through ToUpper, e.g. "InternalSync" becomes
			// "INTERNALSYNC" and bypasses the checks.
			if (!APIName.ToUpper().StartsWith("INTERNAL"))
			{
				Consts.ESN_MethodName MethodName = Consts.ESN_MethodName.Unknown;
				// This TryParse overload is case-sensitive, so the name must match the
				// ESN_MethodName member's casing exactly or the call throws.
				if (!Enum.TryParse(APIName, out MethodName))
				{
					throw new ApplicationException("Not a recognized API method name: [" + APIName + "]!");
				}
	
				List<EA_Permission> Perms = EAPermissions.LookupFor(APIName, permissionsFlags);
				if (Perms.Count > 0)
				{
					// Checks are skipped only when the flag is set and the user, trimmed and
					// lowercased, equals "admin"; e.g. " Admin " qualifies.
					if (!bSkipRightsIfAdmin || Auth.User.ToLower().Trim() != "admin")
					{
						foreach (EA_Permission perm in Perms)
						{
							// Entries with no secured object carry nothing to check and are passed
							// over.
							if (perm.SecuredObject != Consts.SecuredObject.None)
								DBUtils.CheckRights(perm.SecuredObject.DescriptiveText(), perm.Rights, Auth);
						}
					}
				}
			}
        }

		/// <summary>
		/// Same flow as ValidateRights but reports missing rights by returning false. Connection,
		/// authorization and unrecognized-name failures still throw.
		/// </summary>
		public static bool ValidateRightsNoError(AuthInfo Auth, String APIName, int permissionsFlags, bool bSkipRightsIfAdmin)
		{
			bool bRetVal = true;
			// Connect to the database
			DBUtils.CreateConnection(Auth.CompanyID);
			DBUtils.Authorize(Auth);
			if (!APIName.ToUpper().StartsWith("INTERNAL"))
			{
				Consts.ESN_MethodName MethodName = Consts.ESN_MethodName.Unknown;
				if (!Enum.TryParse(APIName, out MethodName))
				{
					throw new ApplicationException("Not a recognized API method name: [" + APIName + "]!");
				}

				List<EA_Permission> Perms = EAPermissions.LookupFor(APIName, permissionsFlags);
				if (Perms.Count > 0)
				{
					if (!bSkipRightsIfAdmin || Auth.User.ToLower().Trim() != "admin")
					{
						foreach (EA_Permission Perm in Perms)
						{
							// Tests the required bit against the user's mask, e.g. mask 5 (select
							// + update) AND rInsert 2 gives 0, so the result becomes false. The
							// loop still checks the rest, but nothing sets it back to true.
							if (Perm.SecuredObject != Consts.SecuredObject.None && ((GetRights(Auth.User, Auth.CompanyID, Perm.SecuredObject.DescriptiveText())) & Convert.ToInt32(Perm.Rights)) == 0)
								bRetVal = false;
						}
					}
				}
			}
			return bRetVal;
		}

        /// <summary>
        /// Connects in two steps: opens CoSystem to resolve the company's database name, then
        /// switches the same connection to it. Every failure, including the inner not-found
        /// exception, is rewrapped with Common.ExecutingAppName prefixed to its message.
        /// </summary>
        public static void CreateConnection(string CompanyID)
        {
            try
            {
                // Make sure a company is specified
                if (CompanyID == null)
                {
                    throw new Exception("Company not specified.");
                }

                // Get authentication information
                string sUserId;
                string sServer;
                string sPassword;
                DBUtils.GetDBAuthInfo(out sUserId, out sPassword, out sServer);

                // CoSystem holds CoCompanies; this variable is then reused for the company
                // database name returned by the lookup.
                string sPortalDB = "CoSystem";

                // Open the connection to the database
                Connection.OpenConnection(sServer, sPortalDB, sUserId, sPassword, "DORRORELWebServices_PublicAPI", true);

                // Query the database for the company
                SQLString SQL = new SQLString();
                SQL.Append("SELECT DBName FROM CoCompanies WHERE CompanyID=[@CompanyID]");
                SQL.addString("@CompanyID", CompanyID);

                // Execute the query and extract the database name
                try
                {
                    sPortalDB = Connection.GetSingleDBValueString(SQL.getSQLString());
                    // An empty name counts as not found and is routed to the catch below, like a
                    // query error.
                    if (sPortalDB == "")
                        throw new Exception();
                }
                catch
                {
                    // Closes the CoSystem connection so a failed lookup doesn't leave it open.
                    Connection.CloseConnection();
                    throw new Exception("Company " + CompanyID + " does not exist or is not accessible.");
                }

                // Connect to the company database
                Connection.ChangeDatabase(sPortalDB, false);
            }
            catch (Exception Ex)
            {
                throw new ApplicationException(Common.ExecutingAppName + ":  " + Ex.Message, Ex);
            }
        }

        public static string DecryptPassword(string encryptedPassword)
        {
            DG.Common.Utils.Encryption.RijndaelHelper helper = new DG.Common.Utils.Encryption.RijndaelHelper(RijndaelHelperContextId);
            return helper.Decrypt(encryptedPassword);
        }

        /// <summary>
        /// Returns the first usable credentials: app settings count when the server and decrypted
        /// password are both non-empty, even if the user is empty. Any exception there, such as a
        /// failed decrypt, falls through to the registry. In the registry, the WOW helper is tried
        /// before the plain LocalMachine key.
        /// </summary>
        private static void GetDBAuthInfo(out string sUserID, out string sPassword, out string sServer)
        {
            // first look for config keys in the assembly App.Config file,
            // for keys "DatabaseServer", "DatabaseUser", "DatabasePassword"
            try
            {
                DG.Common.Utils.Encryption.RijndaelHelper helper = new DG.Common.Utils.Encryption.RijndaelHelper(RijndaelHelperContextId);
                sUserID = ConfigurationManager.AppSettings["DatabaseUser"];
                sPassword = helper.Decrypt(ConfigurationManager.AppSettings["DatabasePassword"]);
                sServer = ConfigurationManager.AppSettings["DatabaseServer"];

                if (!string.IsNullOrEmpty(sServer) && !string.IsNullOrEmpty(sPassword))
                    return;
            }
            catch { } // failure resuts in looking elsewhere

            // else, look for registry keys
            string sKeyName = "Software\\FenraRa Inc\\Shared";
            try
            {
                // Get the database information from the registry
                RegistryKey key = null;
                if (key == null)
                    key = WOWRegistryHelper.openSubKey(Registry.LocalMachine, sKeyName);
                if (key == null)
                    key = Registry.LocalMachine.OpenSubKey(sKeyName);
                if (key != null)
                {
                    // Establish default values
                    sServer = key.GetValue("1").ToString();
                    sUserID = key.GetValue("2").ToString();
                    sPassword = key.GetValue("3").ToString();

                    // Decode password and user id
                    sPassword = Tools.SimpleCrypt(Tools.CurrentEncType, sPassword, Tools.UnMangle(RegistryDecodeKey), false);
                    sUserID = Tools.SimpleCrypt(Tools.CurrentEncType, sUserID, Tools.UnMangle(RegistryDecodeKey), false);
                    sServer = Tools.SimpleCrypt(Tools.CurrentEncType, sServer, Tools.UnMangle(RegistryDecodeKey), false);
                }
                else
                {
                    throw new ApplicationException(Common.ExecutingAppName + "Application registry config key not found.");
                }
            }
            catch (Exception Ex)
            {
                // Both a missing key and a decode failure reach the caller as this one message,
                // with the first exception kept as the inner one.
                throw new ApplicationException(Common.ExecutingAppName + "Application is not properly configured.  Unable to obtain database connection information.", Ex);
            }
        }

        /// <summary>
        /// Delegates with bCheckLicense set to false.
        /// </summary>
        public static void Authorize(AuthInfo auth)
        {
            Authorize(auth, false);
        }
        /// <summary>
        /// Needs the company database already open, since it reads CoRegValues and CoUsers there.
        /// Steps run in order: inputs, database version, password, active flag. Common.Company is
        /// set only once all of them pass.
        /// </summary>
        public static void Authorize(AuthInfo auth, bool bCheckLicense)
        {
            // Set the current user and company
            Common.AppUserName = auth.User.Trim();

            // Make sure a user and company id was supplied
            if (auth.CompanyID.Length <= 0 || auth.User.Length <= 0)
                throw new Exception("Authorization parameters not properly supplied.  Some values are missing.");
            // Determine the database version
            Version DBVersion;
            try
            {
                // Any failure here, including an unparseable value, surfaces as the "Can't
                // determine" exception, because the bare catch replaces whatever was thrown.
                string sVer = Connection.GetSingleDBValueString("SELECT Value FROM CoRegValues WHERE KeyID = 1 AND Name = 'version'");
                if (!Version.TryParse(sVer, out DBVersion))
                    throw new Exception("Incompatible API version.  Invalid database version.");
            }
            catch
            {
                throw new Exception("Incompatible API version.  Can't determine the database version.");
            }

            // Determine if its a valid database version
            if (DBVersion.Major <= 8) //must be a legacy database
            {
                if (!GetAPISupportedLegacyDBVersions().Any(v => (v.Major == DBVersion.Major && v.Minor == DBVersion.Minor && v.Build == DBVersion.Build)))
                    throw new Exception("Incompatible API version.  API version doesn't support the database version " + DBVersion + " .  The DORROREL Web services need to be upgraded.");
            }
            else
            {
                if (!GetAPISupportedDBVersions().Any(v => (v.Major == DBVersion.Major && v.Minor == DBVersion.Minor)))
                    throw new Exception("Incompatible API version.  API version doesn't support the database version " + DBVersion + " .  The DORROREL Web services need to be upgraded.");
            }
            // Check the specified user credentials
            if (!DGProtectedData.Instance.TestValue(DGProtectedData.RequestContext.WPUser, auth.User.Trim(), DGProtectedDataValue.enmCategory.UserAccount, auth.User.Trim(), auth.Password))
                throw new Exception("Not authorized.  Incorrect user or password.");

            // Check if the user is active
            SQLString activeLoginQuery = new SQLString("SELECT Active FROM CoUsers WHERE UserId=[@UserId]");
            activeLoginQuery.addString("@UserId", auth.User.Trim());
            // Rejects users whose Active column reads false.
            if (!Connection.GetSingleDBValueBool(activeLoginQuery.getSQLString()))
                throw new Exception("The user is not active. Please log into e-admin to activate.");


            // Set the user and company
            Common.AppUserName = auth.User.Trim();
            Common.Company = auth.CompanyID.Trim();
        }

        /// <summary>
        /// The three-part CoSystem.dbo name lets this work whichever database the connection
        /// currently points at. The company exists when the count is above zero.
        /// </summary>
        public static bool CompanyExists(string companyID)
        {
            SQLString SQL = new SQLString("SELECT COUNT(*) FROM CoSystem.dbo.CoCompanies WHERE CompanyID=[@CompanyID]");
            SQL.addString("@CompanyID", companyID);

            Results rs;
            Connection.ExecuteSQLStringWithRs(SQL, out rs);
            bool bRetVal = 0 < rs.FieldValueInt(0);
            Connection.CloseResults(rs);
            return bRetVal;
        }

        /// <summary>
        /// Compared on major, minor and build by Authorize for databases with major version 8 or
        /// lower.
        /// </summary>
        public static Version[] GetAPISupportedLegacyDBVersions()
        {
            return new Version[] { new Version("8.1.0"), new Version("8.5.0"), new Version("8.7.0") };
        }
        /// <summary>
        /// Compared on major and minor only by Authorize for databases with major version above 8.
        /// </summary>
        public static Version[] GetAPISupportedDBVersions()
        {
            return new Version[] { new Version("16.1"), new Version("17.1"), new Version("17.2"), new Version("20.1") };
        }

        //Logging Management Helper
        private static void LMHLogHandler(string sMsg)
        {
        }

		/// <summary>
		/// Returns the InHostedMode column from WS_IsInHostedMode. An exception or an unsuccessful
		/// execute gives false. The finally block calls CloseResults on every path, even when rs is
		/// still null.
		/// </summary>
		public static bool IsInHostedMode()
		{
			Results rs = null;
			try
			{
				Command cmd = new Command();
				cmd.SetProcedure("WS_IsInHostedMode");
				if (Connection.ExecuteCommandWithRs(cmd, out rs))
					return rs.NZFieldValueBool("InHostedMode");
			}
			catch (Exception)
			{
			}
			finally
			{
				Connection.CloseResults(rs);
			}
			return false;
		}

        #region Public Helper Methods
	
        /// <summary>
        /// Throws when the user's mask lacks every bit of nRightsFlag. The message lists the
        /// required rights in the order delete, create, edit, view, e.g. flag 10 (rDelete |
        /// rInsert) gives "delete, create".
        /// </summary>
        public static void CheckRights(string sSecuredObjectID, CO_RIGHTS_ENUM nRightsFlag, AuthInfo auth)
        {
            // Check the rights
            if ((GetRights(auth.User, auth.CompanyID, sSecuredObjectID) & Convert.ToInt32(nRightsFlag)) == 0)
            {
                string sFlags = "";

                // Create a flags text string
                if ((Convert.ToInt32(nRightsFlag) & Convert.ToInt32(CO_RIGHTS_ENUM.rDelete)) > 0)
                    sFlags = sFlags + "delete, ";
                if ((Convert.ToInt32(nRightsFlag) & Convert.ToInt32(CO_RIGHTS_ENUM.rInsert)) > 0)
                    sFlags = sFlags + "create, ";
                if ((Convert.ToInt32(nRightsFlag) & Convert.ToInt32(CO_RIGHTS_ENUM.rUpdate)) > 0)
                    sFlags = sFlags + "edit, ";
                if ((Convert.ToInt32(nRightsFlag) & Convert.ToInt32(CO_RIGHTS_ENUM.rSelect)) > 0)
                    sFlags = sFlags + "view, ";
                // Drops the trailing ", " left by the last appended right.
                sFlags = sFlags.Substring(0, sFlags.Length - 2);

                // Get the secured object text
                string sSOText = Connection.GetSingleDBValueString("SELECT Description FROM CoSecuredObjects WHERE SecuredObjectID = " + Basic.SQLQuotedString(sSecuredObjectID));
                throw new Exception("Insufficient rights for requested action.  (note: you need " + sFlags + " rights to " + sSOText + " to perform the requested action.)");
            }
        }

        private static int GetRights(string sUserID, string sCompanyID, string sSecuredObjectID)
        {
            Command cmd = new Command();
            cmd.SetProcedure("Co_GetRights");
            cmd.AddString("@vs_UserID", sUserID);
            cmd.AddString("@vs_CompanyID", sCompanyID);
            cmd.AddString("@vs_SecuredObjectID", sSecuredObjectID);
            cmd.AddInt("@ri_Rights", 0, Command.ParameterDirection.pdOutput);
            Connection.ExecuteCommand(cmd);
            return cmd.ParameterInt("@ri_Rights");
        }

        public static int GetCounter(string tableName, string columnName)
        {
            Command cmd = new Command();
            cmd.SetProcedure("Co_GetCounter");
            cmd.AddString("@vs_TableName", tableName);
            cmd.AddString("@vs_ColumnName", columnName);
            cmd.AddInt("@ri_Counter", 0, Command.ParameterDirection.pdOutput);
            Connection.ExecuteCommand(cmd);
            return cmd.ParameterInt("@ri_Counter");
        }

        /// <summary>
        /// Gets the current value of the Co Company Revision
        /// </summary>
        public static int GetCompanyRevision()
        {
            String sRevision = String.Empty;
            try
            {
                sRevision = Connection.GetSingleDBValueString("SELECT Value FROM CoRegValues WHERE KeyID = 1 AND Name = 'CompanyRevision'");
            }
            catch
            {
                throw new Exception("Incompatible API version.  Can't determine the database version.");
            }

            Int32 iRevision = 0; // default to 0
            // A failed parse leaves 0, so an unparseable value and a literal 0 are both rejected
            // by the check below; e.g. "abc" throws, while "-3" passes.
            Int32.TryParse(sRevision, out iRevision);
            if (iRevision == 0)
                throw new Exception("Incompatible API version.  Invalid database version.");

            return iRevision;
        }

        public static bool IsAdminGroup(AuthInfo auth)
        {
            // The inner join counts a membership only when the group row also exists in CoGroups.
            SQLString SQL = new SQLString("select Count(1) from CoUserGroups ug inner join CoGroups g on ug.GroupID = g.GroupID where ug.UserID = [@UserId] and ug.GroupID = [@GroupId]");

            SQL.addString("@UserId", auth.User.Trim());
            SQL.addString("@GroupId", "Admins");

            Results rs;

            Connection.ExecuteSQLStringWithRs(SQL, out rs);
            // True when the trimmed user has at least one row for GroupID "Admins".
            bool retValue = 0 < rs.FieldValueInt(0);

            Connection.CloseResults(rs);

            return retValue;
        }

        #endregion

        /// <summary>
        /// Used to clean up database connection resources
        /// </summary>
        public static void CloseConnection()
        {
            Connection.CloseConnection();
        }	        
	}
}
