/*
 * Holds the state of a client's database session and the operations built on it. EALogin works out
 * the DGServer and SQL Server addresses, gets a lease and SQL passwords from DGServer, opens the
 * system connection and moves to the company database. It then checks the database version, the
 * user and the branch before storing everything in Environment.Common; EAShutDown and
 * CloseConnections undo this. Rights checks, record check-outs tied to the current LeaseID, and
 * registry-style settings cached through the nested Cache class all read that shared environment.
 * The activity log is reached through the synActivityLogEvents synonym and is gated by two static
 * fields, while nested classes handle GL account protection and database administration.
 */
using System;
using System.IO;
using DG.Common;
using DG.DB.Utils.CoreDB;
using DG.Utils;
using DG.Exceptions;
using ApplicationCompliance;
using System.Data;
using System.Collections.Generic;


using DG;
using DG.DB;






namespace DG.DB.Utils
{

	public class Core
	{
		/// <summary>
		/// Resource section name passed to StringGet and MessageStringGet for the login and
		/// password messages.
		/// </summary>
		private const string ME_NAME = "DB.DB.Utils.Core";

		/// <summary>
		/// Lease number returned by DGServer during the last EALogin that opened a new SQL
		/// connection, exposed through the LeaseID property; the check-out queries read the copy
		/// kept in Environment.Common.LeaseID.
		/// </summary>
		private static int _lLeaseID = 0;
		/// <summary>
		/// Gate for ActivityLogEntry: while false, only forced entries are written.
		/// SetActivityLogLevel and ActivityLogInitSession set it, and turning logging off clears
		/// it.
		/// </summary>
		private static bool _bActivityLogSessionIsInitialized = false;
		/// <summary>
		/// Cached activity log level; -1 means not read yet, and ActivityLogLevel loads it from the
		/// cfgSys ActivityLogLevel setting on first use. While it is still -1 the relay in the
		/// static constructor drops verbose entries, because -1 is not above LOGGING_BASIC.
		/// </summary>
		private static int _iCurrentActivityLogLevel = -1;

		/// <summary>
		/// The DG framework's activity entries (tax engines, DG.DB transactions) come to this log;
		/// verbose ones only at the verbose level.
		/// </summary>
		static Core()
		{
			// Non-verbose relayed entries always go on to ActivityLogEntry. Verbose ones go on
			// only when the cached level is above LOGGING_BASIC (1), which means VERBOSE (2).
			// ActivityLogEntry then still applies its own session gate.
			DG.Common.Diagnostics.EventLog.ActivityLogRelay += (bVerbose, enEventClass, sDescription, sAdditionalData) =>
			{
				if (!bVerbose || _iCurrentActivityLogLevel > (int)enmActivityLogLevel.LOGGING_BASIC)
					ActivityLogEntry(enEventClass, sDescription, sAdditionalData);
			};
		}

		/// <summary>
		/// Tears the session down in reverse order: SQL connections close first, then the DGServer
		/// connection instance is killed while ApplicationID still names it, then tracked threads
		/// stop. ApplicationID is cleared only after that, since KillConnectionInstance is keyed by
		/// it.
		/// </summary>
		public static void EAShutDown()
		{
			Connection.CloseConnections();
			DG.Utils.Net.DGClient.Instance.KillConnectionInstance(DG.Environment.Common.ApplicationID);
			DG.Common.Utils.TrackedThreads.Shutdown();

			// Clears credentials, server addresses, lease and company details so nothing from the
			// ended session carries over; the server reference date falls back to the local clock.
			Environment.Common.ApplicationID = 0;
			Environment.Common.SqlPassword = "";
			Environment.Common.SqlReadPassword = "";
			Environment.Common.SqlServerName = "";
			Environment.Common.DGServer = "";
			Environment.Common.DGServerPort = 0;
			Environment.Common.LeaseID =0;
			Environment.Common.SqlVersionString = "";
			Environment.Common.AppUserName = "";
			Environment.Common.AppFullUserName = "";
			Environment.Common.AppPassword = "";
			Environment.Common.DBVersionString = "";
			Environment.Common.DBVersionScriptMinor = "";
			Environment.Common.Company = "";
			Environment.Common.CompanyDatabase = "";
			Environment.Common.CompanyDatabaseTypeID = 0;
			Environment.Common.CompanyDatabaseType = "";
			Environment.Common.CompanyName = "";
			Environment.Common.SetServerReferenceDate(DateTime.Now);
		}
		/// <summary>
		/// Logs a user into a company and either returns true or throws. It splits the combined
		/// server text, resets any earlier session, opens the DGServer client and fetches the lease
		/// and SQL passwords. It opens the system database if needed, moves to the company
		/// database, and checks the version, the password and the branch. Only then does it publish
		/// the user details and session settings. A positive lForcedUserLeaseID takes over that
		/// existing lease instead of asking for a new one.
		/// </summary>
		public static bool EALogin(string sSQLServer, string sCompanyID, string sAppUserID, string sAppUserPassword, int iApplicationID, int lForcedUserLeaseID, string sDGServer, int iDGServerPort, int lBranchID)
		{
			string sLProtectedExecPwd = string.Empty;
			string sLProtectedReadOnlyPwd = string.Empty;
			int lLeaseID = 0;
			string sLFullName = string.Empty;
			bool bLUseCompanyBranches = false;
			string sLBranchName = string.Empty;
			
			// Set first, because CloseConnections and CreateConnectionInstance below key the
			// DGServer client connection by ApplicationID.
			Environment.Common.ApplicationID = iApplicationID;

			try
			{
				int iLCutPos = 0;
				string sLTemp = string.Empty;

				// When no DGServer is given, it is parsed out of sSQLServer. "hostA:5000" gives
				// DGServer hostA, port 5000 and SQL server hostA. "hostA:5000:hostB" gives hostA,
				// 5000 and SQL server hostB. "hostA:hostB" gives DGServer hostA and SQL server
				// hostB and keeps the port passed in. "hostA\inst" gives DGServer hostA, and a
				// bare name is used for both.
				if (sDGServer.Length == 0)
				{
					iLCutPos = sSQLServer.IndexOf(':') + 1;
					if(iLCutPos > 0)
					{
						sLTemp = sSQLServer;
						sDGServer = sLTemp.Substring(0, System.Math.Min(sLTemp.Length, iLCutPos - 1));
						// Takes everything after the first colon: for "hostA:5000", the length is
						// 10 and iLCutPos is 6, so this is Substring(10 - 4), starting at index 6,
						// which gives "5000".
						sLTemp = sLTemp.Substring(sLTemp.Length - System.Math.Min(sLTemp.Length, sLTemp.Length - iLCutPos));
						// A numeric remainder means the text was server:port, so the SQL server is
						// the DGServer host itself. Otherwise the remainder is either
						// port:sqlserver or just the SQL server name.
						if(Double.TryParse(sLTemp, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out double d))
						{
							iDGServerPort = int.Parse(sLTemp);
							sSQLServer = sDGServer;
						}
						else
						{
							iLCutPos = sLTemp.IndexOf(':') + 1;
							if(iLCutPos > 0)
							{
								// int.Parse throws on a non-numeric port; the outer catch then
								// closes connections and rethrows.
								iDGServerPort = int.Parse(sLTemp.Substring(0, System.Math.Min(sLTemp.Length, iLCutPos - 1)));
								sSQLServer = sLTemp.Substring(sLTemp.Length - System.Math.Min(sLTemp.Length, sLTemp.Length - iLCutPos));
							}
							else
							{
								sSQLServer = sLTemp;
							}
						}
					}
					else
					{
						// With no colon, the DGServer host is the SQL text before any backslash
						// instance suffix, and the port keeps the value passed in.
						iLCutPos = sSQLServer.IndexOf('\\') + 1;
						if(iLCutPos > 0)
							sDGServer = sSQLServer.Substring(0, System.Math.Min(sSQLServer.Length, iLCutPos - 1));
						else
							sDGServer = sSQLServer;
					}
				}
			
				// These trimmed values are the ones sent to DGServer, used for the SQL login and
				// checked against CoUsers below.
				sCompanyID = sCompanyID.Trim();
				sSQLServer = sSQLServer.Trim();
				sAppUserID = sAppUserID.Trim();
				sAppUserPassword = sAppUserPassword.Trim();

				// close the previous connection, if any
				CloseConnections();
	
				// Open new connection
				DG.Utils.Net.DGClient.Instance.CreateConnectionInstance(DG.Environment.Common.ApplicationID, DG.Environment.Common.ExecutingAppClientRef(SyncUpdateRevision), sDGServer, iDGServerPort, sSQLServer, sAppUserID, sCompanyID);

				//Check SQL' passwords since DGServer can be booted up after clients connected to it
				sLProtectedExecPwd = string.Empty;
				sLProtectedReadOnlyPwd = string.Empty;
				lLeaseID = 0;
	
				// ConnectToDGServer greets DGServer, then either takes over lForcedUserLeaseID or
				// requests a new lease for this application version. It fills in the exec and
				// read-only SQL passwords and the lease number, and raises DGServer's last error
				// on refusal.
				ConnectToDGServer(DG.Environment.Common.ApplicationID, lForcedUserLeaseID, ref sLProtectedExecPwd, ref sLProtectedReadOnlyPwd, ref lLeaseID);

				//If the apps are separate, then the db still needs to be setup
				if (!Connection.IsOpen())
				{
					// Credentials and the lease are stored and the system database is opened only
					// when no SQL connection is open at this point. An already open connection is
					// reused as is, and the lease values below are then not stored.
					Environment.Common.SqlUserName = Environment.Common.DEFAULTSQLEXECUSERNAME;
					Environment.Common.SqlPassword = sLProtectedExecPwd;

					Environment.Common.SqlReadUserName = Environment.Common.DEFAULTSQLREADUSERNAME;
					Environment.Common.SqlReadPassword = sLProtectedReadOnlyPwd;
					Environment.Common.SqlServerName = sSQLServer;
					Environment.Common.DGServer = sDGServer;
					Environment.Common.DGServerPort = iDGServerPort;
					Environment.Common.LeaseID = lLeaseID;
					_lLeaseID = lLeaseID;

					// Opens the system database with the exec login. The password passed to
					// OpenConnection is the DGServer-supplied one put through Legacy.SimpleCrypt
					// with the current encryption type and the UnMangle'd key. SetActivityLogLevel
					// uses the same transformation when it reconnects.
					Connection.OpenConnection(sSQLServer
						, Environment.Common.SystemDatabaseName
						, Environment.Common.SqlUserName
						, DG.Common.Utils.Encryption.Legacy.SimpleCrypt(Environment.Common.CurrentEncType, sLProtectedExecPwd, DG.Common.Utils.Encryption.Legacy.UnMangle("ÅäòÞòt\u00A0ÆáÜ§è\u00A0ÞðÊî@ôÐå@óàåÆéÌéÊä@æÒìÊ."), false)
						, Environment.Common.ExecutingAppName);
					// GetSQLVersion also fills three numeric parts through ref arguments; only the
					// version string is kept in the environment.
					int iA = 0;
					int iB = 0;
					int iC = 0;
					Environment.Common.SqlVersionString = Connection.GetSQLVersion(ref iA, ref iB, ref iC);
				}
				
				//Change the database
				try
				{
                    // SetCompanyEnvironmentInformation loads CompanyDatabase, which ChangeDatabase
                    // then uses. A failure in either, including an unknown company ID, surfaces as
                    // InvalidCompanyException with the cause as its inner exception.
                    SetCompanyEnvironmentInformation(sCompanyID);
					Connection.ChangeDatabase(Environment.Common.CompanyDatabase, true);
				}
				catch (Exception e)
				{
					throw new Exceptions.InvalidCompanyException(DG.Resources.Strings.StringGet(ME_NAME,"InvalidCompany"), e);
				}
				
				// Read after switching to the company database, because registry-style settings
				// are resolved against Environment.Common.CompanyDatabase.
				bLUseCompanyBranches = GetRegValueEZBool(REG_SUBKEY_ENUM.cfg, "UseBranches");
			
				// The version check runs before the password check, so an incompatible database
				// rejects every login with InvalidVersionException.
				if (!ValidateDatabaseVersion())
				{
					throw new Exceptions.InvalidVersionException("Software version does not match database version! \r\nThe current software version is " + Environment.Common.ExecutingAppVersionString(3) + " the database version is " + Environment.Common.DBVersionString + ".");
				}
			
				// ValidateUserLogin returns false for an unknown, inactive or wrong-password user.
				// For a valid user who must change the password it throws
				// UserPasswordChangeRequiredException, which has its own catch below.
				if (!ValidateUserLogin(sAppUserID, sAppUserPassword, ref sLFullName))
				{
					throw new Exceptions.InvalidUserException(DG.Resources.Strings.StringGet(ME_NAME,"InvalidUserOrPassword"));
				}

				//Get Branch Data
				try
				{
					sLBranchName = string.Empty;
					// With branches off, every session uses branch 1. With branches on, the
					// requested branch is used, and it is checked against the user's branch rights
					// only when FilterBranchData is also set.
					if (bLUseCompanyBranches)
					{
						if (GetRegValueEZBool(REG_SUBKEY_ENUM.cfg, "FilterBranchData") && !ValidateUserBranch(sAppUserID, lBranchID, ref sLBranchName))
						{
							// This plain exception only carries control to the catch below, which
							// wraps it in InvalidBranchException.
							throw new Exception("InValidBranch");
						}
						Environment.Common.BranchID = lBranchID;
					}
					else
					{
						Environment.Common.BranchID = 1;
					}
				}
				catch (Exception e)
				{
					throw new Exceptions.InvalidBranchException(DG.Resources.Strings.StringGet(ME_NAME,"InvalidBranch"), e);
				}

				// Session identity is published only after all checks pass. InsertRegKey reads
				// AppUserName, so the Users\<id> key it creates must come after this assignment.
				Environment.Common.AppUserName = sAppUserID;
				Environment.Common.AppFullUserName = sLFullName;
				Environment.Common.AppPassword = sAppUserPassword;
				InsertRegKey(0, "Users\\" + sAppUserID);

				int iLLockOutPeriod = 0;
				// A positive LockOutTimeOutPeriod becomes SET LOCK_TIMEOUT on this connection;
				// zero leaves the server default in place.
				iLLockOutPeriod = GetRegValueEZInt(REG_SUBKEY_ENUM.cfg, "LockOutTimeOutPeriod");
				if (iLLockOutPeriod > 0)
				{
					Connection.Execute("SET LOCK_TIMEOUT " + Convert.ToString(iLLockOutPeriod));
				}

				//Error handling initialization
				Dictionary<string, string> dict = new Dictionary<string, string>();
				// Error reporting is initialised with the company identifier DGServer reports,
				// after the server date has been recorded.
				dict.Add("IDNumber", DG.Utils.Net.DGClient.Instance.Connection.GetCompany());
				Environment.Common.SetServerReferenceDate(General.GetServerDate());
				DG.Utils.ErrMod.Init(true, dict);

				// Optional notice to DGServer that a login took place, controlled by the
				// system-level EnableLoginNotify setting.
				if (NZGetRegValueEZBool(REG_SUBKEY_ENUM.cfgSys, "EnableLoginNotify"))
				{
					DG.Utils.Net.DGClient.Instance.Connection.DORRORELLoginNotify();
				}

				return true;
			}
			catch (Exceptions.UserPasswordChangeRequiredException e) { throw Exceptions.Utils.ReissuedException(e); }
			catch (Exception e)
			{
				// Any other failure closes both the DGServer instance and the SQL connections
				// before rethrowing, so a failed login leaves no half-open session. A required
				// password change goes through the catch above and keeps the connections open.
				CloseConnections();
				throw Exceptions.Utils.ReissuedException(e);
			}
		}
		/// <summary>
		/// Kills the DGServer client instance for the current ApplicationID, then closes SQL
		/// connections only if one is open. EALogin calls it before connecting and again after a
		/// failed login.
		/// </summary>
		public static void CloseConnections()
		{
			DG.Utils.Net.DGClient.Instance.KillConnectionInstance(DG.Environment.Common.ApplicationID);

			if (Connection.IsOpen())
			{
				Connection.CloseConnections();
			}
		}
		/// <summary>
		/// Forwards lForcedUserLeaseID by value and throws away the lease number written into the
		/// local variable.
		/// </summary>
		private static bool ConnectToDGServer(int iApplicationID, ref int lForcedUserLeaseID, ref string sExecPwd, ref string sReadOnlyPwd)
		{
			int lLeaseID = -1;
			return ConnectToDGServer(iApplicationID, lForcedUserLeaseID, ref sExecPwd, ref sReadOnlyPwd, ref lLeaseID);
		}
		/// <summary>
		/// Returns true when DGServer grants the connection, and calls ThrowLastError on both
		/// refusal paths. A positive lForcedUserLeaseID takes control of that existing lease
		/// through ControlLease. Otherwise Connect asks for a new lease and sends the executing
		/// application's major and minor version. The SQL passwords and lease ID are read back only
		/// after success.
		/// </summary>
		private static bool ConnectToDGServer(int iApplicationID, int lForcedUserLeaseID, ref string sExecPwd, ref string sReadOnlyPwd, ref int lLeaseID)
		{
			bool bHello;
			bool bIsOnPremise = false;
			bool conOK = false;

			// Hello must succeed before any lease is requested.
			bHello = DG.Utils.Net.DGClient.Instance.Connection.Hello(ref bIsOnPremise);
			if (bHello)
			{
				int lMajor = DG.Environment.Common.ExecutingAppVersion.Major;
				int lMinor = DG.Environment.Common.ExecutingAppVersion.Minor;

				if (lForcedUserLeaseID > 0)
				{
					conOK = DG.Utils.Net.DGClient.Instance.Connection.ControlLease(iApplicationID, lForcedUserLeaseID);
				}
				else
				{
					conOK = DG.Utils.Net.DGClient.Instance.Connection.Connect(iApplicationID, lMajor, lMinor);
				}

				if (conOK)
				{
					DG.Utils.Net.DGClient.Instance.Connection.GetInfo(ref sExecPwd, ref sReadOnlyPwd);
					lLeaseID = DG.Utils.Net.DGClient.Instance.Connection.GetLeaseID();
				}
				else
				{
					DG.Utils.Net.DGClient.Instance.Connection.ThrowLastError();
				}
			}
			else
			{
				DG.Utils.Net.DGClient.Instance.Connection.ThrowLastError();
			}
			return conOK;
		}
		/// <summary>
		/// Reads lines until one contains the LastChangedRevision keyword marker, then returns the
		/// text after it with dollar signs, spaces and single quotes trimmed from both ends. For
		/// example, "-- $LastChangedRevision: 1234 $" gives "1234". Returns "" when no line has the
		/// marker. Reading starts at the reader's current position.
		/// </summary>
		public static string GetScriptRevision(StreamReader rd)
		{
			string revision = "";
			string line = rd.ReadLine();
			while (line != null && !line.Contains("$LastChangedRevision: "))
			{
				line = rd.ReadLine();
			}
			if(line != null && line.Contains("$LastChangedRevision: "))
			{
				//$LastChangedRevision: 100857 $
				string[] split = line.Split(new string[] { "$LastChangedRevision: " }, StringSplitOptions.None);
				revision = split[1].Trim('$', ' ', '\'');
			}

			return revision;
		}
		/// <summary>
		/// Revision of the embedded sync script, looked up by its exact manifest resource name in
		/// this assembly; "" when the resource is not found. EALogin passes this value to
		/// ExecutingAppClientRef when creating the DGServer connection.
		/// </summary>
		public static string SyncUpdateRevision
		{
			get
			{
				System.IO.Stream oStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(_sEmbeddedSyncScript);
				if (oStream == null)
				{
					return "";
				}
				else
				{
					return GetScriptRevision(new StreamReader(oStream));
				}
			}
		}
		/// <summary>
		/// Asks Connection whether the embedded sync script still needs to run against the current
		/// database.
		/// </summary>
		public static bool SyncUpdateNeeded()
		{
			return Connection.RunScriptCheckFromResource(System.Reflection.Assembly.GetExecutingAssembly(), _sEmbeddedSyncScript);
		}
		public static void SyncUpdateRun()
		{
			try
			{
			}
			catch (Exception e) { throw Exceptions.Utils.ReissuedException(e); }
		}
		/// <summary>
		/// Runs sp_refreshview on every non-schema-bound view owned by dbo and keeps going past
		/// failures. Each failure appends the view name, a tab-indented error message and a newline
		/// to FailedViews, which is appended to rather than cleared, and makes the result false.
		/// When the query finds no views, the result is true.
		/// </summary>
		public static bool ResetSQLViews(ref string FailedViews)
		{
			String sViewSQL;
			bool bGood;
			DG.DB.Results oCurRs = null;
			DG.DB.SQLString sqlGetViews = new DG.DB.SQLString();
			
			bGood = true;
														
			//Get all SQL views and reset them
			sqlGetViews.Append(@"
SELECT DISTINCT object_name(o.ID) [ViewName]
FROM sysObjects o
INNER JOIN sysusers u ON o.uid = u.uid
WHERE o.xtype = 'V' 
AND OBJECTPROPERTY(o.ID, 'IsSchemaBound') = 0 
AND u.name = 'dbo' ");
				
			if (Connection.ExecuteSQLStringWithRs(sqlGetViews, out oCurRs))
			{
				while (oCurRs.HasMoreRecords())
				{
					try
					{
						// The view name is quoted with SQLQuotedString so sp_refreshview receives
						// it as a string literal.
						sViewSQL = "EXEC sp_refreshview " + Basic.SQLQuotedString(oCurRs.FieldValueString("ViewName"));
						Connection.Execute(sViewSQL);
					}
					catch (Exception ExC)
					{
						FailedViews = FailedViews + oCurRs.FieldValueString("ViewName") + "\n\t" + ExC.Message + "\n";
						bGood = false;
					}
					oCurRs.MoveNext();
				}
			}
			
			return bGood;
		}
		/// <summary>
		/// Runs the embedded system sync script against the system database when a script name is
		/// set. A failure whose message says the script already ran counts as success; any other
		/// failure becomes InvalidVersionException. The previous database is restored in finally
		/// either way.
		/// </summary>
		public static void RunCoSystemSyncUpdate()
		{
			if (!(string.IsNullOrEmpty(_sEmbeddedSystemSyncScript)))
			{
				string lDB = Connection.ChangeDatabase(Environment.Common.SystemDatabaseName);
				try
				{
					string sErrMsg = "";
					if (!Connection.RunScriptFromResource(System.Reflection.Assembly.GetExecutingAssembly(), _sEmbeddedSystemSyncScript, ref sErrMsg) && !sErrMsg.Contains("This database has already had this script executed against it"))
					{
						throw new Exceptions.InvalidVersionException(sErrMsg);
					}
				}
				catch (Exception e)
				{
					throw Exceptions.Utils.ReissuedException(e);
				}
				finally
				{
					Connection.ChangeDatabase(lDB);
				}
			}
		}

		/// <Summary>Determines whether the system requires users to have strong passwords</Summary>
		/// <Returns>True or False</Returns>
		public static bool SystemRequiresStrongPassword
		{
			// The stored setting is AllowWeakPassword, so this property is its negation in both
			// directions: setting true stores false.
			get { return !GetRegValueEZBool(REG_SUBKEY_ENUM.cfg, "AllowWeakPassword"); }
			set { SetRegValueEZBool(REG_SUBKEY_ENUM.cfg, "AllowWeakPassword", !(value)); }
		}

		/// <summary>
		/// Compatibility is decided by ApplicationVersionCheck, given the executing application
		/// version and the current connection string.
		/// </summary>
		public static bool ValidateDatabaseVersion()
		{
			ApplicationVersionCheck vCheck = new ApplicationVersionCheck();
			string strServerName = Connection.GetInstance().GetConnectionString();
			CheckResult vResult = vCheck.CheckCompatibility(ApplicationVersionCheck.AppNames.eAutomateDQL, Environment.Common.ExecutingAppVersion, strServerName);
			return vResult.IsCompatible;
		}
		/// <summary>
		/// Overload for callers that do not need the user's display name.
		/// </summary>
		public static bool ValidateUserLogin(string sUserID, string sPassword)
		{
			string sUserName = "";
			return ValidateUserLogin(sUserID, sPassword, ref sUserName);
		}
		/// <summary>
		/// Returns true when an active CoUsers row exists for the trimmed ID and the password
		/// matches the protected login value; sUserName is then set to the trimmed UserName. After
		/// a match it throws UserPasswordChangeRequiredException if the row demands a change or the
		/// expiration date has passed. It also throws if a strong password is required, per user or
		/// system-wide, and PasswordUtils.ValidatePwd rejects the password. Every other exception
		/// is swallowed and reported as false.
		/// </summary>
		public static bool ValidateUserLogin(string sUserID, string sPassword, ref string sUserName)
		{
			bool bResult = false;

			try
			{
	
				DG.DB.Results oUserRs = null;
				bool bRequireLoginPasswordChange = false;
				DateTime dtLPasswordExpirationDate = Basic.DateNull;
				// Replaced by the server's GETDATE() from the query, so expiry is judged by the
				// database clock, not the workstation's.
				DateTime dtLNow = DateTime.Now;

				SQLString oSQL = new SQLString();
				oSQL.Append(@"
                    SELECT 
                    UserID, 
                    UserName, 
                    RequireStrongPassword,     
                    RequireLoginPasswordChange, 
                    PasswordExpirationDate,
                    GETDATE() AS Now,
                    Active 
                    FROM CoUsers 
                    WHERE Active=1 AND UserID = [@UserID]");
				oSQL.addString("@UserID", sUserID.Trim());
				if (Connection.ExecuteSQLStringWithRs(oSQL, out oUserRs))
				{
					// The password is tested against the value DGProtectedData keeps for this user
					// in the login category, not against a CoUsers column. The executing
					// application name supplies the request context.
					DGProtectedDataValue oValue = DGProtectedData.Instance.Get(DGProtectedDataValue.enmCategory.EautomateLogin, sUserID);
					// password hash is not encrypted, so just pull the value
					DGProtectedData.RequestContext context = DGProtectedData.ParseContext(Environment.Common.ExecutingAppName);

					if (DGProtectedData.Instance.TestValue(context, sUserID, oValue, sPassword))
					{
						sUserName = oUserRs.FieldValueString("UserName").Trim();
						bResult = true;
						bRequireLoginPasswordChange = oUserRs.NZFieldValueBool("RequireLoginPasswordChange");
						dtLPasswordExpirationDate = oUserRs.NZFieldValueDateTime("PasswordExpirationDate");
						dtLNow = oUserRs.NZFieldValueDateTime("Now");

						// A user with no forced change and no expiry date passes when both the row
						// and the system allow weak passwords. The admin user with an empty
						// password is exempt from the strength test only, because ("admin" !=
						// "admin") || (0 != 0) is false. An expiration date equal to the server's
						// current time already counts as expired.
						if (bRequireLoginPasswordChange || ((!Basic.IsDateNull(dtLPasswordExpirationDate)) && (dtLPasswordExpirationDate <= dtLNow)) || ((oUserRs.NZFieldValueBool("RequireStrongPassword") || SystemRequiresStrongPassword) && ((sUserID.ToLower() != "admin") || (sPassword.Length != 0)) && (!PasswordUtils.ValidatePwd(sPassword))))
						{
							throw new Exceptions.UserPasswordChangeRequiredException(DG.Resources.Strings.MessageStringGet(ME_NAME, "PasswordChangeRequired"));
						}
					}
				}
				Connection.CloseResults(oUserRs);

				return bResult;
			}

			catch (Exceptions.UserPasswordChangeRequiredException e) { throw Exceptions.Utils.ReissuedException(e); }
			catch { return false;}
		}
		/// <summary>
		/// Re-checks a user's password during a session. With no open connection it returns false
		/// without querying, and it can still throw UserPasswordChangeRequiredException.
		/// </summary>
		public static bool CheckPassword(string sUserID, string sPassword)
		{
			bool bLValidPassword = false;
			if (Connection.IsOpen())
			{
				bLValidPassword = ValidateUserLogin(sUserID, sPassword);
			}
			return bLValidPassword;
		}
		/// <summary>
		/// A negative branch ID or the ADMIN user, in any letter case, is accepted without a query.
		/// Otherwise one row is read for the branch: HasRights is 1 only when CoUserBranches links
		/// the user to that branch, and sBranchName is filled in. A branch with no row, or any
		/// exception, gives false.
		/// </summary>
		private static bool ValidateUserBranch(string sAppUserID, int lBranchID, ref string sBranchName)
		{
			bool bSuccess = false;

			try
			{
				bSuccess = false;

				DG.DB.Results oBranchesRs = null;

				if ((lBranchID < 0) || (sAppUserID.ToUpper() == "ADMIN"))
				{
					bSuccess = true;
				}
				else
				{
					DG.DB.SQLString sSQL = new SQLString();
					sSQL.Append(@"SELECT CAST((CASE WHEN u.BranchID IS NULL THEN 0 ELSE 1 END) AS BIT) [HasRights], b.BranchName FROM GLBranches b LEFT JOIN (
    SELECT BranchID
    FROM CoUserBranches
    WHERE UserID = [@UserID] AND BranchID = [@BranchID]
) u ON b.BranchID = u.BranchID WHERE b.BranchID = [@BranchID] ");
					sSQL.addString("@UserID", sAppUserID);
					sSQL.addInt("@BranchID", lBranchID);

					if (Connection.ExecuteSQLStringWithRs(sSQL, out oBranchesRs))
					{
						bSuccess = oBranchesRs.FieldValueBool("HasRights");
						sBranchName = oBranchesRs.FieldValueString("BranchName");
					}

					Connection.CloseResults(oBranchesRs);
					oBranchesRs = null;
				}
			}
			catch
			{
				bSuccess = false;
			}

			return bSuccess;
		}

		/// <summary>
		/// Cache reader passed as a delegate to Methods.GetRegValue, backed by
		/// Cache._regValuesCache.
		/// </summary>
		private static object readCache(string key)
		{
			return Cache._regValuesCache.ReadValue(key);
		}
		/// <summary>
		/// Cache writer passed to Methods.GetRegValue and SetRegValue. It wraps the value with its
		/// type tag and the local time of caching before writing it to Cache._regValuesCache.
		/// </summary>
		private static void writeCache(string key, string strType, string strValue)
		{
			CoRegValue oValue = new CoRegValue();

			oValue.sType = strType;
			oValue.sValue = strValue;
			oValue.dtCachedDate = DateTime.Now;

			Cache._regValuesCache.WriteValue(key, oValue, true);
		}

		/// <summary>
		/// True only for non-ADMIN users when both UseBranches and FilterBranchData are set; each
		/// read goes through the registry value cache.
		/// </summary>
		public static bool FilterByBranches
		{
			get
			{
				return Environment.Common.AppUserName.ToUpper() != "ADMIN" &&
					   GetRegValueEZBool(REG_SUBKEY_ENUM.cfg, "UseBranches") &&
					   GetRegValueEZBool(REG_SUBKEY_ENUM.cfg, "FilterBranchData");
			}
		}
		/// <summary>
		/// Chooses the branch to store for a record. Without branch filtering, or when
		/// bShowInAllBranches is false, lBranchID is returned unchanged. With filtering and
		/// bShowInAllBranches, it is kept if it is the session branch or appears in the user's
		/// branch list, and is replaced by the session branch otherwise.
		/// </summary>
		public static int ResolveBranchID(int lBranchID, bool bShowInAllBranches)
		{
			if (FilterByBranches)
			{
				if (bShowInAllBranches)
				{
					// Add the current branch in just in case
					if (lBranchID == Environment.Common.BranchID)
					{
						return Environment.Common.BranchID;
					}
					else
					{
						string s = "";
						// BranchIDList looks like "(2, 4, 1)". After the replacements it becomes
						// ",2,4,1,", so searching for ",4," matches 4 exactly and cannot match 14
						// or 41.
						s = Cache.BranchIDList;
						s = s.Replace("(", ",");
						s = s.Replace(")", ",");
						s = s.Replace(" ", "");
						if (s.IndexOf("," + lBranchID.ToString() + ",") >= 0)
						{
							return lBranchID;
						}
						else
						{
							return Environment.Common.BranchID;
						}
					}
				}
				else
				{
					return lBranchID;
				}
			}
			else
			{
				return lBranchID;
			}

		}


		/// <summary>
		/// Asks Co_GetItemSerialCounter for the next serial text of the item under the session
		/// user; ConvertNull.Zns converts a null output.
		/// </summary>
		public static string GetItemSerialCounter(int lItemID)
		{
			Command oCmd = new Command();
			oCmd.SetProcedure("Co_GetItemSerialCounter", 3);
			oCmd.AddString("@vs_UserID",Environment.Common.AppUserName, 8);
			oCmd.AddID("@vi_ItemID", lItemID);
			oCmd.AddString("@rs_Counter", "", 255, Command.ParameterDirection.Output );
			Connection.ExecuteCommand(oCmd);
			return DG.Utils.Obsolete.Conversion.ConvertNull.Zns(oCmd.ParameterString("@rs_Counter"));			
		}

		/// <summary>
		/// Checks the session user's rights, since GetRights resolves an empty user ID to
		/// AppUserName.
		/// </summary>
		public static void CheckRights(string strSecuredObjectID, CO_RIGHTS_ENUM nRightsFlag)
		{
			CheckRights(strSecuredObjectID, nRightsFlag, "");
		}public static void CheckRights(string strSecuredObjectID, CO_RIGHTS_ENUM nRightsFlag, string strUserID)
		{
			// The DGServer heartbeat is checked only for connections whose LeaseType is 1; with no
			// DGServer connection the heartbeat check is off.
			bool bCheckHeart = false;
			if ((DG.Utils.Net.DGClient.Instance.Connection != null) && (DG.Utils.Net.DGClient.Instance.Connection.LeaseType == 1))
			{
				bCheckHeart = true;
			}
			CheckRights(strSecuredObjectID, nRightsFlag, strUserID, bCheckHeart);
		}

		/// <summary>
		/// Throws instead of returning a result. It throws ApplicationException when a requested
		/// heartbeat check fails or no DGServer connection exists. It throws
		/// InsufficientRightsException when none of the requested right bits are held. On success,
		/// if the activity log exists at a level above BASIC, it writes an entry recording the
		/// grant and naming the calling method.
		/// </summary>
		public static void CheckRights(string strSecuredObjectID, CO_RIGHTS_ENUM nRightsFlag, string strUserID, bool bCheckHeart)
		{
			string lStr = string.Empty;
			string lSecObjDesc = string.Empty;

			if (bCheckHeart)
			{
				if (DG.Utils.Net.DGClient.Instance.Connection == null)
				{
					throw new ApplicationException("You have never established a connection to the DGServer.");
				}
			}

			if ((!bCheckHeart) || (DG.Utils.Net.DGClient.Instance.Connection.CheckHeartBeat()))
			{
				// Any overlap passes: asking for rSelect|rUpdate (5) while holding 1 gives 1 & 5 =
				// 1, so the check succeeds.
				if ((GetRights(strSecuredObjectID, strUserID) & ((int) nRightsFlag)) == 0)
				{
					if ((nRightsFlag & CO_RIGHTS_ENUM.rDelete) != 0)
					{
						lStr = "delete, ";
					}
					if ((nRightsFlag & CO_RIGHTS_ENUM.rInsert) != 0)
					{
						lStr = lStr + "create, ";
					}
					if ((nRightsFlag & CO_RIGHTS_ENUM.rUpdate) != 0)
					{
						lStr = lStr + "edit, ";
					}
					if ((nRightsFlag & CO_RIGHTS_ENUM.rSelect) != 0)
					{
						lStr = lStr + "view, ";
					}
					// Drops the trailing ", ". For rDelete|rSelect the text goes from "delete,
					// view, " to "delete, view"; the order is always delete, create, edit, view.
					lStr = lStr.Substring(0, lStr.Length - 2);
					lSecObjDesc = GetSecuredObjectDescription(strSecuredObjectID);
					throw new Exceptions.InsufficientRightsException("You have insufficient security rights to perform the requested operation.\r\n(note: you need " + lStr + " rights to " + lSecObjDesc + " to perform the requested operation.)");
				}
				else if (ActivityLogExists && (ActivityLogLevel > enmActivityLogLevel.LOGGING_BASIC))
				{
					if ((nRightsFlag & CO_RIGHTS_ENUM.rDelete) != 0)
					{
						lStr = "delete, ";
					}
					if ((nRightsFlag & CO_RIGHTS_ENUM.rInsert) != 0)
					{
						lStr = lStr + "create, ";
					}
					if ((nRightsFlag & CO_RIGHTS_ENUM.rUpdate) != 0)
					{
						lStr = lStr + "edit, ";
					}
					if ((nRightsFlag & CO_RIGHTS_ENUM.rSelect) != 0)
					{
						lStr = lStr + "view, ";
					}
					lStr = lStr.Substring(0, lStr.Length - 2);
					
					lSecObjDesc = GetSecuredObjectDescription(strSecuredObjectID);

					//Get original method name
					string lMethod = "";
					// Walks the stack from the innermost frame and takes the first method not
					// named CheckRights. This skips this method and the overloads that called it,
					// so the log entry names the real caller.
					System.Diagnostics.StackTrace lSTrace = new System.Diagnostics.StackTrace();
					for (int i = 0; i < lSTrace.FrameCount; i++)
					{
						System.Diagnostics.StackFrame lFrame = lSTrace.GetFrame(i);
						if (lFrame.GetMethod().Name != "CheckRights")
						{
							lMethod = lFrame.GetMethod().Name;
							break;
						}
					}

					ActivityLogEntry(System.Diagnostics.EventLogEntryType.Information, "User granted " + lStr + " access to " + lSecObjDesc + ".", lMethod);
				}
			}
			else
			{
				throw new ApplicationException("You have lost your connection with the DGServer.");
			}
		}

		public static string SetEmailDelimiters(string email)
		{
			string sValidDelimiters = "";
			string sReturnString = "";
			sValidDelimiters = GetRegValueEZString(REG_SUBKEY_ENUM.cfg, "DefaultEmailDelimiter");

			foreach (string item in email.Split(new char[] { '\n', '\t', '\r', ' ', ',', ';' },StringSplitOptions.RemoveEmptyEntries))
			{
				sReturnString += item + sValidDelimiters;
			}
			
			sReturnString = sReturnString.TrimEnd(sValidDelimiters.ToCharArray()); 

			return sReturnString;
		}
		/// <summary>
		/// Returns the DBName registered for the company in CoSystem, or "" when no row matches.
		/// Because of the inner join with CoDBTypes, a company whose type has no row also gives "".
		/// </summary>
		public static string GetCompanyDatabase(string sCompanyID)
		{
			string sLDatabase = "";

			SQLString sqlGetCompanyDatabase = new SQLString("SELECT c.DBName FROM CoSystem..CoCompanies c INNER JOIN CoSystem..CoDBTypes t ON t.DBTypeID = c.DBTypeID WHERE c.CompanyID = [@CompanyID]");
			sqlGetCompanyDatabase.addString("@CompanyID", sCompanyID);

			Results oCoRs;

			if (Connection.ExecuteSQLStringWithRs(sqlGetCompanyDatabase, out oCoRs))
			{
				sLDatabase =oCoRs.FieldValueString("DBName");
			}

			Connection.CloseResults(oCoRs);

			return sLDatabase;
		}
		/// <summary>
		/// Fills Company, CompanyDatabase and the database type from CoSystem..CoCompanies, then
		/// CompanyName from the main branch's external name. The second query names the company
		/// database explicitly, so it works before the connection has switched to it, which is how
		/// EALogin calls it.
		/// </summary>
		public static void SetCompanyEnvironmentInformation(string sCompanyID)
		{
			Results oCoRs = null;

			if (Connection.GetResults("SELECT c.DBName, c.DBTypeID, t.DBType FROM CoSystem..CoCompanies c INNER JOIN CoSystem..CoDBTypes t ON t.DBTypeID = c.DBTypeID WHERE c.CompanyID = " + Basic.SQLQuotedString(sCompanyID), ref oCoRs))
			{
				Environment.Common.Company = sCompanyID;
				Environment.Common.CompanyDatabase = oCoRs.FieldValueString("DBName");
				Environment.Common.CompanyDatabaseTypeID = oCoRs.FieldValueInt("DBTypeID");
				Environment.Common.CompanyDatabaseType = oCoRs.FieldValueString("DBType");
			}
			Connection.CloseResults(oCoRs);

			if (Connection.GetResults("SELECT BranchNameExternal FROM " + Basic.PrepareStringSQL(Environment.Common.CompanyDatabase) + "..GLBranches WHERE MainBranch = 1", ref oCoRs))
			{
				Environment.Common.CompanyName = oCoRs.FieldValueString("BranchNameExternal");
			}
			DG.DB.Connection.CloseResults(oCoRs);
		}
		/// <summary>
		/// Overloads that test whether another lease holds the record, discarding the holder's name
		/// and/or check-out date as needed.
		/// </summary>
		public static bool IsCheckedOut(int iModule, int lRecordID, ref string sUser, ref DateTime dtCheckOutDate)
		{
			return IsCheckedOut(iModule, lRecordID, ref sUser, ref dtCheckOutDate, false);
		}

		public static bool IsCheckedOut(int iModule, int lRecordID, ref string sUser)
		{
			DateTime lCheckOutDate = DateTime.MinValue;
			return IsCheckedOut(iModule, lRecordID, ref sUser, ref lCheckOutDate, false);
		}

        public static bool IsCheckedOut(int iModule, int lRecordID)
        {
            System.String _sUser = "";
            DateTime _dtCheckOutDate = DateTime.MinValue;
            return IsCheckedOut(iModule, lRecordID, ref _sUser, ref _dtCheckOutDate, false);
        }

		/// <summary>
		/// Returns true when a live check-out exists for this module and record in the current
		/// company, and fills in the holder and check-out time. The holder is the user's name, or
		/// the user ID when no CoUsers row exists. Live means neither the lease's ExpireTime nor
		/// the check-out's ExpDate has passed, and a NULL ExpDate is treated as far in the future.
		/// ByMe true looks for the current lease's own check-out; false looks for other leases'.
		/// IDs below 1 return false without a query.
		/// </summary>
		public static bool IsCheckedOut(int iModule, int lRecordID, ref string sUser, ref DateTime dtCheckOutDate, bool ByMe)
		{
			bool bResult = false;
			bResult = false;

			if (lRecordID < 1)
			{
				return bResult;
			}

			Results oCheckOutRs = null; 
			SQLString sqlCo = null;

			sqlCo = new SQLString();

			sqlCo.Reset();
			// CoCheckOuts and LMLS are read from CoSystem, while CoUsers is resolved in the
			// database the connection is currently using.
			sqlCo.Append("SELECT ISNULL(u.UserName, l.UserID) [UserName], c.CreateDate FROM CoSystem..CoCheckOuts c INNER JOIN CoSystem..LMLS l ON c.LeaseID = l.LeaseID LEFT JOIN CoUsers u ON l.UserID = u.UserID WHERE l.ExpireTime >= GetDate() AND ISNULL(c.ExpDate, '1-1-2999') >= GetDate() AND Module = [@Module] AND RecordID = [@RecordID] AND l.CompanyID = [@CompanyID] ");
			if (ByMe == true)
			{
				sqlCo.Append("AND c.LeaseID = [@LeaseID] ");
			}
			else
			{
				sqlCo.Append("AND c.LeaseID <> [@LeaseID] ");
			}

			sqlCo.addInt("@Module", iModule);
			sqlCo.addInt("@RecordID", lRecordID);
			sqlCo.addInt("@LeaseID", Environment.Common.LeaseID);
			sqlCo.addString("@CompanyID", Environment.Common.Company);

			if (Connection.ExecuteSQLStringWithRs(sqlCo, out oCheckOutRs))
			{			
				sUser = oCheckOutRs.FieldValueString("UserName");
				dtCheckOutDate = oCheckOutRs.FieldValueDateTime("CreateDate");
				bResult = true;
			}
			Connection.CloseResults(oCheckOutRs);

			oCheckOutRs = null;
			sqlCo = null;
			return bResult;
		}
		/// <summary>
		/// Returns whether scan rows exist for the record: SOQOrderDetails for module 1,
		/// POQReceiptDetails for module 2, and ICQTransfers joined with ICQTransferSources for
		/// module 7. Only whether a row comes back is used.
		/// </summary>
		public static bool DBCCheckedOut(int iModule, int lRecordID)
		{
			Results oCheckOutRS = null;
			SQLString sqlCo = new SQLString();

			if (iModule == 1)
			{
				sqlCo.Append("SELECT SOQID FROM SOQOrderDetails WHERE SOID = [@RecordID]");
			}
			else if (iModule == 2)
			{
				sqlCo.Append("SELECT POID FROM POQReceiptDetails WHERE POID = [@RecordID]");
			}
			else if (iModule == 7)
			{
				sqlCo.Append("SELECT t.QTransferID FROM ICQTransfers t INNER JOIN ICQTransferSources ts ON t.QTransferID = ts.QTransferID WHERE t.TOID = [@RecordID]");
			}
			sqlCo.addInt("@RecordID" , lRecordID);

			bool bResult = Connection.ExecuteSQLStringWithRs(sqlCo, out oCheckOutRS);

			Connection.CloseResults(oCheckOutRS);
			oCheckOutRS = null;
			sqlCo = null;

			return bResult;
		}
		/// <summary>
		/// Deletes the queued scan rows for a record from the same module tables DBCCheckedOut
		/// reads. For module 7 the QTransferID is read first, because all three deletes are keyed
		/// by it and the ICQTransfers row that holds it is deleted last.
		/// </summary>
		public static void DeleteDBCScans(int iModule, int lRecordID)
		{
			SQLStatement sqlCoStatement = null;

			sqlCoStatement = new SQLStatement();

			int lQID = 0;

			switch(iModule)
			{
				case 1: // SOQOrderDetails
					sqlCoStatement.Reset("SOQOrderDetails");
					sqlCoStatement.Where.Append("SOID = [@RecordID]");
					sqlCoStatement.Where.addInt("@RecordID", lRecordID);
					Connection.ExecuteStatement(sqlCoStatement, SQLStatement.StatementType.Delete, false);
					break; 
				case 2: // POQReceiptDetails
					sqlCoStatement.Reset("POQReceiptDetails");
					sqlCoStatement.Where.Append("POID = [@RecordID]");
					sqlCoStatement.Where.addInt("@RecordID", lRecordID);
					Connection.ExecuteStatement(sqlCoStatement, SQLStatement.StatementType.Delete, false);
					break; 
				case 7: // ICQTransfers
					lQID = Connection.GetSingleDBValueInt("QTransferID", "ICQTransfers", "TOID = " + lRecordID.ToString());

					sqlCoStatement.Reset("ICQTransferDestinations");
					sqlCoStatement.Where.Append("QTransferID = [@QID]");
					sqlCoStatement.Where.addInt("@QID", lQID);
					Connection.ExecuteStatement(sqlCoStatement, SQLStatement.StatementType.Delete, false);

					sqlCoStatement.Reset("ICQTransferSources");
					sqlCoStatement.Where.Append("QTransferID = [@QID]");
					sqlCoStatement.Where.addInt("@QID", lQID);
					Connection.ExecuteStatement(sqlCoStatement, SQLStatement.StatementType.Delete, false);

					sqlCoStatement.Reset("ICQTransfers");
					sqlCoStatement.Where.Append("QTransferID = [@QID]");
					sqlCoStatement.Where.addInt("@QID", lQID);
					Connection.ExecuteStatement(sqlCoStatement, SQLStatement.StatementType.Delete, false);

					break; 
			}

			sqlCoStatement = null;
		}
		/// <summary>
		/// Clears SCCalls.CheckOutTime for the call by writing the null date; neither the lease nor
		/// CoCheckOuts is involved.
		/// </summary>
		public static void ReleaseRTCheckOut(int lCallID)
		{
			SQLStatement sqlCoStatement = new SQLStatement();

			sqlCoStatement.Reset("SCCalls");
			sqlCoStatement.addZNDateTime("CheckOutTime", Basic.DateNull);
			sqlCoStatement.Where.Append("CallID = [@CallID]");
			sqlCoStatement.Where.addInt("@CallID", lCallID);

			Connection.ExecuteStatement(sqlCoStatement, SQLStatement.StatementType.Update, false);
		}
		/// <param name="iModule">The Module</param>
		/// <param name="lRecordID">The ID of the record in question</param>
		/// <param name="sUser">The user who checked the record out</param>
		/// <remarks>Please use IsCheckedOut when you are trying to see if something is already checked out - you should not be calling this method.</remarks>
		public static bool CheckOut(int iModule, int lRecordID, ref string sUser)
		{
			// The discarded date is not needed; sUser still reports who holds the record when the
			// result is false.
			System.DateTime _dtCheckOutDate = DateTime.MinValue;
			return CheckOut(iModule, lRecordID, ref sUser, ref _dtCheckOutDate);
		}

        /// <summary>
        /// Overload that discards both the holder and the date.
        /// </summary>
        public static bool CheckOut(int iModule, int lRecordID)
        {
            System.String _sUser = "";
            DateTime _dtCheckOutDate = DateTime.MinValue;
            return CheckOut(iModule, lRecordID, ref _sUser, ref _dtCheckOutDate);
        }

		/// <param name="iModule">The Module</param>
		/// <param name="lRecordID">The ID of the record in question</param>
		/// <param name="sUser">The user who checked the record out</param>
		/// <remarks>Please use IsCheckedOut when you are trying to see if something is already checked out - you should not be calling this method.</remarks>
		public static bool CheckOut(int iModule, int lRecordID, ref string sUser, ref DateTime dtCheckOutDate)
		{	
			// Returns false for IDs below 1, or when another lease holds a live check-out; sUser
			// and dtCheckOutDate then describe that holder. Otherwise it inserts a CoCheckOuts row
			// for the current lease and returns true. A check-out already held by this same lease
			// is not detected, because IsCheckedOut is asked only about other leases.
			bool bResult = false;
			bResult = false;

			if (lRecordID < 1)
			{
				return bResult;
			}

			SQLStatement sqlCoStatement = null;

			// Check if already checked out by somebody else
			if (IsCheckedOut(iModule, lRecordID, ref sUser, ref dtCheckOutDate))
			{
				return false;
			}

			sqlCoStatement = new SQLStatement();

			// Add the check out to the system
			sqlCoStatement.Reset("CoSystem..CoCheckOuts");
			sqlCoStatement.addInt("Module", iModule);
			sqlCoStatement.addInt("RecordID", lRecordID);
			sqlCoStatement.addInt("LeaseID", Environment.Common.LeaseID);
			Connection.ExecuteStatement(sqlCoStatement, SQLStatement.StatementType.Insert, false);

			// Module 3 also stamps SCWorkOrders with the user, lease and server time of the latest
			// check-out.
			if (iModule == 3)
			{
				sqlCoStatement.Reset("SCWorkOrders");
				sqlCoStatement.addString("LastCheckOutUser",Environment.Common.AppUserName);
				sqlCoStatement.addInt("LastCheckOutLeaseID" , Environment.Common.LeaseID);
				sqlCoStatement.addPreparedString("LastCheckOutDate", "GETDATE()");
				sqlCoStatement.Where.Append("WorkOrderID = [@RecordID]");
				sqlCoStatement.Where.addInt("@RecordID", lRecordID);
				Connection.ExecuteStatement(sqlCoStatement, SQLStatement.StatementType.Update, false);
			}

			sqlCoStatement = null;

			bResult = true;

			return bResult;
		}

		public static void CheckIn(int iModule, int lRecordID)
		{
			CheckIn(iModule, lRecordID, false);
		}

		/// <summary>
		/// Deletes the check-out rows for the module and record, normally only those of the current
		/// lease. bIgnoreLease removes every lease's rows, which releases check-outs held by other
		/// users. IDs below 1 are ignored.
		/// </summary>
		public static void CheckIn(int iModule, int lRecordID, bool bIgnoreLease)
		{
			if (lRecordID <  1)
			{
				return ;
			}

			SQLStatement sqlCoStatement = null;
			sqlCoStatement = new SQLStatement();
			sqlCoStatement.Reset("CoSystem..CoCheckOuts");

			sqlCoStatement.Where.Append("Module = [@Module] AND RecordID = [@RecordID]" + ((bIgnoreLease ? "" : " AND LeaseID = [@LeaseID]")));
			sqlCoStatement.Where.addInt("@Module", iModule);
			sqlCoStatement.Where.addInt("@RecordID", lRecordID);
			if (!bIgnoreLease)
			{
				sqlCoStatement.Where.addInt("@LeaseID", Environment.Common.LeaseID);
			}

			Connection.ExecuteStatement(sqlCoStatement, SQLStatement.StatementType.Delete, false);
			sqlCoStatement = null;
		}

		/// <summary>
		/// Changes the activity log level and, for BASIC or VERBOSE, makes sure the log database
		/// and its synonym exist. Nothing happens when the stored level already equals the
		/// requested one. The new level is saved to the cfgSys setting and the cached field before
		/// the switch.
		/// </summary>
		public static void SetActivityLogLevel(enmActivityLogLevel enLogLevel)
		{
			_iCurrentActivityLogLevel = Core.GetRegValueEZInt(REG_SUBKEY_ENUM.cfgSys, "ActivityLogLevel");

			if ((int)enLogLevel != _iCurrentActivityLogLevel)
			{
				// Update local registry value for activity log level
				Core.SetRegValueEZInt(REG_SUBKEY_ENUM.cfgSys, "ActivityLogLevel", (int)enLogLevel);
				_iCurrentActivityLogLevel = (int)enLogLevel;

				SQLString oString = new SQLString();

				switch (enLogLevel)
				{
					// Turning logging off writes two forced entries while the log still exists,
					// then clears the session flag so later unforced entries are dropped. No
					// database work follows.
					case enmActivityLogLevel.LOGGING_OFF:

						// Logging off
						ActivityLogEntry(System.Diagnostics.EventLogEntryType.Information, "Log level set to " + enLogLevel.ToString(), "", true);
						ActivityLogEntry(System.Diagnostics.EventLogEntryType.Information, "Disabling activity log.  Some existing sessions may continue logging until the user logs out.", "", true);

						_bActivityLogSessionIsInitialized = false;

						return;
					// BASIC and VERBOSE both go on to set up the log database. The difference
					// between them only matters to the relay in the static constructor and to the
					// grant logging in CheckRights.
					case enmActivityLogLevel.LOGGING_BASIC:
					case enmActivityLogLevel.LOGGING_VERBOSE:

						// Logging turned on
						break;
					// Any other value returns here, after it has already been stored above.
					default:
						return;
				}

				string sActivityLogDatabase;

				// Without a configured name, the log database is the company database name plus
				// "Logs"; a company database CO1 gives CO1Logs.
				sActivityLogDatabase = Core.NZGetRegValueEZString(REG_SUBKEY_ENUM.cfgSys, "ActivityLogDatabase");
				if(String.IsNullOrEmpty(sActivityLogDatabase))
					sActivityLogDatabase = Environment.Common.CompanyDatabase + "Logs";

				// Creation happens only when the log database does not exist; an existing one is
				// reused unchanged.
				if (!General.DatabaseExists(sActivityLogDatabase))
				{
					// Keeps the database name ChangeDatabase returns, which is used both to come
					// back after the creation steps and to reopen the connection in the outer
					// finally.
					string sLDatabase = Connection.ChangeDatabase("Master");
					try
					{
						// Creating the log database needs a Windows-authenticated connection, so
						// only the application named eadmin may continue. Others get
						// AssertionFailedException, and the outer finally still reconnects them.
						if (DG.Environment.Common.ExecutingAppName != "eadmin")
						{
							throw new Exceptions.AssertionFailedException("Activity log database doesn't exist.  This function is intended to be called only from e-admin under windows auth.  You may try using e-admin to create the log database before retrying if you are not already doing that.");
						}

						// Reconnect to master under windows auth
						DG.DB.Connection.CloseConnection();
						// UseWA as the user name selects Windows authentication, the same marker
						// CreateDBExecUser checks for.
						DG.DB.Connection.OpenConnection(DG.Environment.Common.SqlServerName, "Master", "UseWA", "", DG.Environment.Common.ExecutingAppName);

						// Create the database
						General.CreateDatabase(sActivityLogDatabase);

						// Connect to the database
						Connection.ChangeDatabase(sActivityLogDatabase);

						try
						{
							#region Create login and user
							oString.Reset();
							// The exec login gets a user and db_owner membership in the new
							// database, because normal sessions connect as that login and must be
							// able to insert entries.
							oString.Append("CREATE USER [@Exec] FOR LOGIN [@Exec]");
							oString.addPreparedString("@Exec", DG.Environment.Common.DEFAULTSQLEXECUSERNAME);
							Connection.ExecuteSQLString(oString);

							oString.Reset();
							oString.Append("EXEC sp_addrolemember N'db_owner', N[@Exec]");
							oString.addString("@Exec", DG.Environment.Common.DEFAULTSQLEXECUSERNAME);
							Connection.ExecuteSQLString(oString);
							#endregion
							#region Create Events table
							oString.Reset();
							// Column widths match the lengths ActivityLogEntry passes for each
							// field; EventID is the identity key that ActivityLogEntryLoad looks
							// up.
							oString.Append(@"
            CREATE TABLE dbo.Events (
                EventID INTEGER NOT NULL PRIMARY KEY IDENTITY,
                EntryDate DATETIME NOT NULL CONSTRAINT DF_ENTRYDATE DEFAULT GETDATE(),
                EventClass VARCHAR(32) NOT NULL,
                Description VARCHAR(1024) NOT NULL,                
                [User] VARCHAR(128) NULL,
                Workstation VARCHAR(255) NULL,
                Application VARCHAR(255) NULL,
                AdditionalData VARCHAR(MAX) NULL                
                )");
							Connection.ExecuteSQLString(oString);
							#endregion

							// Switch back to company db
							Connection.ChangeDatabase(sLDatabase);

							#region Create synonym

							// The synonym is created in the company database and points at
							// <logdb>..Events, for example CO1Logs..Events. Logging code only
							// needs the synonym name, and ActivityLogExists detects the log by it.
							string sActivityLogPath = @"[@LogDB]..Events";
							sActivityLogPath = sActivityLogPath.Replace("[@LogDB]", sActivityLogDatabase);

							oString.Reset();
							oString.Append(@"
IF  NOT EXISTS (SELECT * FROM sys.synonyms WHERE name = N'synActivityLogEvents')
BEGIN
	CREATE SYNONYM dbo.synActivityLogEvents FOR [@LogDBAndTable]
END
");
							oString.addPreparedString("@LogDBAndTable", sActivityLogPath);
							Connection.ExecuteSQLString(oString);

							#endregion

							_bActivityLogSessionIsInitialized = true;
							ActivityLogEntry(System.Diagnostics.EventLogEntryType.Information, "Log database created.", "", true);
						}
						catch (Exception e)
						{
							// don't leave orphan database if it has failed (i.e. user doesn't have permission to create database)
							if (General.DatabaseExists(sActivityLogDatabase))
							{
								// Switch back to company db
								Connection.ChangeDatabase(sLDatabase);
								// The company database is selected first because SQL Server will
								// not drop a database the connection is currently using.
								General.DropDatabase(sActivityLogDatabase);
							}

							throw Exceptions.Utils.ReissuedException(e);
						}
						finally
						{
							// Make sure we switch back to company db
							Connection.ChangeDatabase(sLDatabase);
						}
					}
					finally
					{
						// Make sure we restore all connections
						DG.DB.Connection.CloseConnection();
						// Whatever happened, the Windows-auth connection is replaced by one using
						// the session's SQL exec credentials on the previous database, with the
						// same password transformation EALogin uses.
						DG.DB.Connection.OpenConnection(DG.Environment.Common.SqlServerName, sLDatabase, DG.Environment.Common.SqlUserName, DG.Common.Utils.Encryption.Legacy.SimpleCrypt(Environment.Common.CurrentEncType, Environment.Common.SqlPassword, DG.Common.Utils.Encryption.Legacy.UnMangle("ÅäòÞòt\u00A0ÆáÜ§è\u00A0ÞðÊî@ôÐå@óàåÆéÌéÊä@æÒìÊ."), false), Environment.Common.ExecutingAppName);
					}

					// The log database name is written to the settings only after creation
					// succeeded, because a failure rethrows before reaching this line.
					Core.SetRegValueEZString(REG_SUBKEY_ENUM.cfgSys, "ActivityLogDatabase", sActivityLogDatabase);                            
				}
				// From here, unforced entries are written for this session.
				_bActivityLogSessionIsInitialized = true;

				// Do this after the region so that these always log
				ActivityLogEntry(System.Diagnostics.EventLogEntryType.Information, "Log level set to " + enLogLevel.ToString(), "", true);

				// Wire up initial values about the current session
				if (Environment.Common.ExecutingAppName != "eadmin")
				{
					// Applications other than eadmin also record the start of their own session.
					ActivityLogInitSession();
				}
			}
		}
		/// <summary>
		/// Turns on unforced logging for this session only if the synonym exists in the current
		/// database, and returns that state; the first entry written notes the session start.
		/// </summary>
		public static bool ActivityLogInitSession()
		{
			// Assume failure
			_bActivityLogSessionIsInitialized = false;

			if (ActivityLogExists)
			{
				_bActivityLogSessionIsInitialized = true;
				ActivityLogEntry(System.Diagnostics.EventLogEntryType.Information, "Initializing activity log for user session");
			}

			return _bActivityLogSessionIsInitialized;
		}
		/// <summary>
		/// Looks for the synActivityLogEvents synonym in whichever database the connection
		/// currently uses, so the answer depends on the selected database. Returns false when no
		/// connection is open or when any error occurs.
		/// </summary>
		public static bool ActivityLogExists
		{
			get
			{
				bool lExists = false;

				try
				{
					if (Connection.IsOpen())
					{
						SQLString oCmd = new SQLString();
						oCmd.Append("SELECT (CASE WHEN EXISTS (SELECT * FROM sys.synonyms WHERE name = N'synActivityLogEvents') THEN 1 ELSE 0 END) AS LogExists");

						Results oRs;
						if (Connection.ExecuteSQLStringWithRs(oCmd, out oRs))
						{
							lExists = oRs.FieldValueInt("LogExists") == 1;
						}

						Connection.CloseResults(oRs);
					}
				}
				catch (Exception)
				{
					// avoid error dialog since this is called pretty frequently
				}

				return lExists;
			}
		}
		/// <summary>
		/// Read once from the cfgSys setting and then served from the static field;
		/// SetActivityLogLevel and ActivityLogPurge refresh the field.
		/// </summary>
		public static enmActivityLogLevel ActivityLogLevel
		{
			get
			{
				if (_iCurrentActivityLogLevel == -1)
				{
					_iCurrentActivityLogLevel = Core.GetRegValueEZInt(REG_SUBKEY_ENUM.cfgSys, "ActivityLogLevel");
				}
				return (enmActivityLogLevel)_iCurrentActivityLogLevel;
			}
		}
		/// <summary>
		/// Unforced entries, which are dropped until the session has been initialised.
		/// </summary>
		public static void ActivityLogEntry(System.Diagnostics.EventLogEntryType enEventClass, string sDescription)
		{
			ActivityLogEntry(enEventClass, sDescription, "");
		}
		public static void ActivityLogEntry(System.Diagnostics.EventLogEntryType enEventClass, string sDescription, string sAdditionalData)
		{
			// normal entry (not forced)
			ActivityLogEntry(enEventClass, sDescription, sAdditionalData, false);
		}
		private static void ActivityLogEntry(System.Diagnostics.EventLogEntryType enEventClass, string sDescription, string sAdditionalData, bool bForceEntry)
		{
			if (_bActivityLogSessionIsInitialized | bForceEntry)	// Forced logging bypasses session checks
			{
				if (Connection.IsOpen())
				{
					string sAppAndVersion = "(v" + Environment.Common.ExecutingAppVersionString(4) + ") ";

					SQLStatement sSQL = new SQLStatement("synActivityLogEvents");
					sSQL.addString("EventClass", enEventClass.ToString(), 32);
					sSQL.addString("Description", sDescription, 1024);
					sSQL.addString("AdditionalData", sAppAndVersion + sAdditionalData);
					sSQL.addString("Application", Environment.Common.ExecutingAppName, 255);
					sSQL.addString("Workstation", System.Environment.MachineName, 255);
					sSQL.addString("[User]", Environment.Common.AppUserName + " (" + System.Environment.UserDomainName + "\\" + System.Environment.UserName + ")", 128);
					sSQL.addPreparedString("EntryDate", "GETDATE()");

					Connection.ExecuteStatement(sSQL, SQLStatement.StatementType.Insert, false);
				}
				else
				{
					System.Diagnostics.Trace.WriteLine("Activity log entry can't be made (no db connection): " + enEventClass.ToString() + ", " + sDescription + ", " + sAdditionalData);
				}
			}
		}

		/// <summary>
		/// Returns the Results for the entry with that EventID without closing them; the caller
		/// closes them with Connection.CloseResults.
		/// </summary>
		public static Results ActivityLogEntryLoad(int iEventID)
		{
			SQLString sCmd = new SQLString(@"
SELECT * FROM synActivityLogEvents WHERE EventID = [@EventID]
");
			sCmd.addInt("@EventID", iEventID);

			Results rs;
			Connection.ExecuteSQLStringWithRs(sCmd, out rs);

			return rs;
		}
		/// <summary>
		/// Deletes every row behind the synonym, since the 1=1 filter matches all rows. It then
		/// writes two forced entries, so the emptied log starts with a record of the purge and the
		/// current level. Does nothing when the synonym does not exist.
		/// </summary>
		public static void ActivityLogPurge()
		{
			if (ActivityLogExists)
			{
				SQLStatement sSQL = new SQLStatement("synActivityLogEvents");
				sSQL.Where.Append("1=1");
				Connection.ExecuteStatement(sSQL, SQLStatement.StatementType.Delete);
	            
				ActivityLogEntry(System.Diagnostics.EventLogEntryType.Information, "Data was cleared from activity log.", "", true);
				_iCurrentActivityLogLevel = Core.GetRegValueEZInt(REG_SUBKEY_ENUM.cfgSys, "ActivityLogLevel");
				Core.enmActivityLogLevel enLogLevel = (enmActivityLogLevel)_iCurrentActivityLogLevel;
				ActivityLogEntry(System.Diagnostics.EventLogEntryType.Information, "Log level currently set to " + enLogLevel.ToString(), "", true);
			}
		}

		/// <summary>
		/// Remember which company database the XML probe last ran against and what it found, so the
		/// probe runs again only after CompanyDatabase changes.
		/// </summary>
		private static string _sCompanyDBXMLTested = "";
		private static bool _bCompanyDBSupportsXML = false;
		/// <summary>
		/// Probes by selecting FilterState from ListDialogFilters: if the query runs, the column
		/// exists, and any exception means it does not. An empty table still lets the query run.
		/// </summary>
		public static bool ListDialogSupportsXML
		{
			get
			{
				//Cache multiple calls
				if (Environment.Common.CompanyDatabase != _sCompanyDBXMLTested)
				{
					try
					{
						// if the filter state column even exists (no data assumes NULLs)
						Connection.GetSingleDBValueNZString("SELECT Top 1 FilterState FROM " + Basic.PrepareStringSQL(Environment.Common.CompanyDatabase) + "..ListDialogFilters ");
						_bCompanyDBSupportsXML = true;
					}
					catch
					{
						_bCompanyDBSupportsXML = false;
					}
					_sCompanyDBXMLTested = Environment.Common.CompanyDatabase;
				}
				return _bCompanyDBSupportsXML;
			}
		}

		/// <summary>
		/// Removes the saved filter identified by dialog type and filter name.
		/// </summary>
		public static void DeleteListFilter(string ListType, string FilterName)
		{
			SQLString sSqlCommand = new SQLString();

			sSqlCommand.Append("DELETE ListDialogFilters WHERE DialogType = [@ListType] AND FilterName = [@FilterName]");
			sSqlCommand.addString("@ListType", ListType);
			sSqlCommand.addString("@FilterName", FilterName);

			Connection.ExecuteSQLString(sSqlCommand);
		}
		/// <summary>
		/// Inserts a saved filter. An XML state is stored only when the database has the
		/// FilterState column, and a state given without that support throws instead of being
		/// dropped. A null or empty state simply leaves the column out.
		/// </summary>
		public static void AddListFilter(string ListType, string FilterName, string sFilterWhere, string sXMLState, bool isComplex)
		{
			SQLStatement sSqlStmnt = new SQLStatement("ListDialogFilters");

			sSqlStmnt.addString("DialogType", ListType);
			sSqlStmnt.addString("FilterName", FilterName);
			sSqlStmnt.addString("FilterString", sFilterWhere);
			if (!string.IsNullOrEmpty(sXMLState))
			{
				if (ListDialogSupportsXML)
				{
					sSqlStmnt.addString("FilterState", sXMLState);
				}
				else
				{
					throw new Exception(@"Sorry, can't save filter parameters because the database version you are using does not support the new XML filter state, please contact support to resolve this issue.");
				}
			}
			sSqlStmnt.addBool("Complex", isComplex);

			Connection.ExecuteStatement(sSqlStmnt, SQLStatement.StatementType.Insert, false);
		}
		public static void AddListFilter(string ListType, string FilterName, string sFilterWhere, string sXMLState)
		{
			AddListFilter(ListType, FilterName, sFilterWhere, sXMLState, false);
		}
		/// <summary>
		/// Updates the filter text, and the XML state under the same rule as AddListFilter, for the
		/// row matching dialog type and name.
		/// </summary>
		public static void UpdateListFilter(string ListType, string FilterName, string sFilterWhere, string sXMLState)
		{
			SQLStatement sSqlStmnt = new SQLStatement("ListDialogFilters");

			sSqlStmnt.addString("FilterString", sFilterWhere);
			if (!string.IsNullOrEmpty(sXMLState))
			{
				if (ListDialogSupportsXML)
				{
					sSqlStmnt.addString("FilterState", sXMLState);
				}
				else
				{
					throw new Exception(@"Sorry, can't save filter parameters because the database version you are using does not support the new XML filter state, please contact support to resolve this issue.");
				}
			}

			sSqlStmnt.Where.Append("DialogType = [@DialogType] AND FilterName = [@FilterName]");
			sSqlStmnt.Where.addString("@DialogType", ListType);
			sSqlStmnt.Where.addString("@FilterName", FilterName);

			Connection.ExecuteStatement(sSqlStmnt, SQLStatement.StatementType.Update);
		}
		public static void UpdateFilterName(string ListType, string OldFilterName, string NewFilterName)
		{
			UpdateFilterName(ListType, OldFilterName, NewFilterName, "", "");
		}
		/// <summary>
		/// Renames a filter. The filter text and XML state are replaced only when a state is
		/// supplied and the database supports it; otherwise both stay unchanged. Unlike
		/// AddListFilter, this does not throw when XML is unsupported.
		/// </summary>
		public static void UpdateFilterName(string ListType, string OldFilterName, string NewFilterName, string sFilterWhere, string sXMLState)
		{
			SQLStatement sSqlStmnt = new SQLStatement("ListDialogFilters");

			sSqlStmnt.addString("FilterName", NewFilterName);
			if (!string.IsNullOrEmpty(sXMLState) && ListDialogSupportsXML)
			{
				sSqlStmnt.addString("FilterState", sXMLState);
				sSqlStmnt.addString("FilterString", sFilterWhere);
			}
			sSqlStmnt.Where.Append("DialogType = [@DialogType] AND FilterName = [@OldFilterName]");
			sSqlStmnt.Where.addString("@DialogType", ListType);
			sSqlStmnt.Where.addString("@OldFilterName", OldFilterName);

			Connection.ExecuteStatement(sSqlStmnt, SQLStatement.StatementType.Update);
		}

		/// <summary>
		/// Builds the parameterised WHERE text with SQLString and reads the object's Description,
		/// which the rights messages use to name the object.
		/// </summary>
		public static string GetSecuredObjectDescription(string sSecuredObjectID)
		{
			SQLString oSQL = new SQLString();
			oSQL.Append("SecuredObjectID = [@SecuredObjectID]");
			oSQL.addString("@SecuredObjectID", sSecuredObjectID);
			return Connection.GetSingleDBValueNZString("Description", "CoSecuredObjects", oSQL.getSQLString());
		}
		/// <summary>
		/// Returns the rights bitmask. A blank user ID means the session user, and ADMIN in any
		/// letter case gets all four bits (15). Any other user gets the Co_GetRights output for the
		/// current company.
		/// </summary>
		public static int GetRights(string strSecuredObjectID, string strUserID)
		{
			int lRights = 0;

			if (strUserID.Trim() == "")
			{
				strUserID = Environment.Common.AppUserName;
			}

			if (strUserID.ToUpper() == "ADMIN")
			{
				lRights = (int)(CO_RIGHTS_ENUM.rSelect | CO_RIGHTS_ENUM.rInsert | CO_RIGHTS_ENUM.rUpdate | CO_RIGHTS_ENUM.rDelete);
			}
			else
			{
				Command oCmd = new Command();
				oCmd.SetProcedure("Co_GetRights", 4);
				oCmd.AddString("@vs_UserID", strUserID, 8);
				oCmd.AddString("@vs_CompanyID", Environment.Common.Company, 15);
				oCmd.AddString("@vs_SecuredObjectID", strSecuredObjectID, 30);
				oCmd.AddInt("@ri_Rights", 0, Command.ParameterDirection.Output);
				Connection.ExecuteCommand(oCmd);
				lRights = oCmd.ParameterInt("@ri_Rights");          
				CoCompositeRights oRights = new CoCompositeRights();
				oRights.Rights = lRights;
			}

			return lRights;
		}
		public static int GetRights(string strSecuredObjectID)
		{
			return GetRights(strSecuredObjectID, "");
		}
		/// <summary>
		/// True when the user holds at least one of the requested bits. This is the same test
		/// CheckRights makes, but with no heartbeat check, exception or log entry.
		/// </summary>
		public static bool HasRights(string strSecuredObjectID, CO_RIGHTS_ENUM nRightsFlag, string strUserID)
		{
			bool result = false;
			if ((GetRights(strSecuredObjectID, strUserID) & (int)nRightsFlag) == 0)
			{
				result = false;
			}
			else
			{
				result = true;
			}
			return result;
		}
		public static bool HasRights(string strSecuredObjectID, CO_RIGHTS_ENUM nRightsFlag)
		{
			return HasRights(strSecuredObjectID, nRightsFlag, "");
		}
		/// <summary>
		/// Non-throwing form of the rights test. On failure, strMessage gets the text CheckRights
		/// would throw and the result is false; on success, strMessage is left untouched.
		/// </summary>
		public static bool HasRightsWithMessage(string strSecuredObjectID, CO_RIGHTS_ENUM nRightsFlag, ref string strMessage, string strUserID)
		{
			string lStr = string.Empty;
			string lSecObjDesc = string.Empty;

			if ((GetRights(strSecuredObjectID, strUserID) & (int)nRightsFlag) == 0)
			{
				if ((nRightsFlag & CO_RIGHTS_ENUM.rDelete) != 0)
				{
					lStr = "delete, ";
				}
				if ((nRightsFlag & CO_RIGHTS_ENUM.rInsert) != 0)
				{
					lStr = lStr + "create, ";
				}
				if ((nRightsFlag & CO_RIGHTS_ENUM.rUpdate) != 0)
				{
					lStr = lStr + "edit, ";
				}
				if ((nRightsFlag & CO_RIGHTS_ENUM.rSelect) != 0)
				{
					lStr = lStr + "view, ";
				}
				lStr = lStr.Substring(0, lStr.Length - 2);
				lSecObjDesc = GetSecuredObjectDescription(strSecuredObjectID);
				strMessage = "You have insufficient security rights to perform the requested operation.\r\n(note: you need " + lStr + " rights to " + lSecObjDesc + " to perform the requested operation.)";

				return false;
			}

			return true;
		}
		/// <summary>
		/// Checks a list of secured-object and right pairs and reports every missing right in one
		/// InsufficientRightsException. Each Value is parsed with Enum.Parse, so it can be a member
		/// name such as rSelect, a comma-separated list of names, or a number. A pair with FALSE on
		/// both sides ends the list, while FALSE on one side only throws a usage exception.
		/// Failures from CheckRights that arrive as ApplicationException are collected; other
		/// exceptions propagate at once.
		/// </summary>
		public static void CheckRightsMultiple(List<KeyValuePair<string, string>> oSecuredObjects, string strUserID)
		{
			string strLMessage = string.Empty;
			string strSecuredObect = string.Empty;
			string strRight = string.Empty;
			string strSecObjDesc = string.Empty;
			bool bErrorOccured = false;
			CO_RIGHTS_ENUM nRightsFlag = CO_RIGHTS_ENUM.rNone;

			if (oSecuredObjects == null)
			{
				throw new System.Exception("No secured objects provided to check.");
			}

			for (int i = 0; (i <= (oSecuredObjects.Count - 1)); i++)
			{
				try
				{
					strSecuredObect = oSecuredObjects[i].Key;
					strRight = oSecuredObjects[i].Value;
					if ((strSecuredObect.ToUpper() == "FALSE") | (strRight.ToUpper() == "FALSE"))
					{
						if ((strSecuredObect.ToUpper() != strRight.ToUpper()) | (strRight == "0"))
						{
							throw new System.Exception("CheckRightsMultiple was not called correctly.  The number of rights does not match the number of secured objects");
						}

						// At the terminator, any collected messages stop the loop and are thrown
						// below; if no check failed, the method returns immediately.
						if (strLMessage.Length > 0)
						{
							break;
						}
						else if (!bErrorOccured) 
						{
							return ;
						}
					}

					nRightsFlag = (CO_RIGHTS_ENUM)Enum.Parse(typeof(CO_RIGHTS_ENUM), strRight);

					CheckRights(strSecuredObect, nRightsFlag, strUserID);

				}
				catch (ApplicationException)
				{
					bErrorOccured = true;
					strRight = "";

					if ((nRightsFlag & CO_RIGHTS_ENUM.rDelete) != 0)
					{
						strRight = "Delete, ";
					}
					if ((nRightsFlag & CO_RIGHTS_ENUM.rInsert) != 0)
					{
						strRight = strRight + "Create, ";
					}
					if ((nRightsFlag & CO_RIGHTS_ENUM.rUpdate) != 0)
					{
						strRight = strRight + "Edit, ";
					}
					if ((nRightsFlag & CO_RIGHTS_ENUM.rSelect) != 0)
					{
						strRight = strRight + "View, ";
					}
					strRight = strRight.Substring(0, strRight.Length - 2);
					strSecObjDesc = GetSecuredObjectDescription(strSecuredObect);
					strLMessage = strLMessage + strRight + " rights to " + strSecObjDesc + "\r\n";
				}
			}

			if (!string.IsNullOrEmpty(strLMessage))
			{
				throw new Exceptions.InsufficientRightsException("You have insufficient security rights to perform the requested operation.\r\n" + DG.Resources.Strings.StringGet("CoreDBUtilsShared", "TheFollowingRightsAreRequiredRNRN") + strLMessage);
			}
		}

        public static void CheckRightsMultiple(List<KeyValuePair<string, string>> oSecuredObjects)
		{
			CheckRightsMultiple(oSecuredObjects, "");
		}
		/// <summary>
		/// Returns the counter value Co_GetCounter reports for the given table and column.
		/// </summary>
		public static int GetCounter(string strTable, string strColumn)
		{
			Command oCmd = new Command();
			oCmd.SetProcedure("Co_GetCounter", 3);
			oCmd.AddString("@vs_TableName", strTable, 50);
			oCmd.AddString("@vs_ColumnName", strColumn, 30);
			oCmd.AddInt("@ri_Counter", 0,Command.ParameterDirection.Output);
			Connection.ExecuteCommand(oCmd);
			return oCmd.ParameterInt("@ri_Counter");
		}

		/// <summary>
		/// Returns the counter text Co_DecrementCounter derives from strValue. Its output parameter
		/// is declared 200 characters wide, while the increment's is 255.
		/// </summary>
		public static string DecrementCounter(string strValue)
		{
			Command oCmd = new Command();
			oCmd.SetProcedure("Co_DecrementCounter", 2);
			oCmd.AddString("@vs_Counter", strValue, 255);
			oCmd.AddString("@rs_NewCounter", "", 200, Command.ParameterDirection.Output);
			Connection.ExecuteCommand(oCmd);
			return oCmd.ParameterString("@rs_NewCounter");
		}

		public static string IncrementCounter(string strValue)
		{
			Command oCmd = new Command();
			oCmd.SetProcedure("Co_IncrementCounter", 2);
			oCmd.AddString("@vs_Counter", strValue, 255);
			oCmd.AddString("@rs_NewCounter", "", 255, Command.ParameterDirection.Output);
			Connection.ExecuteCommand(oCmd);
			return oCmd.ParameterString("@rs_NewCounter");
		}

		/// <summary>
		/// Reads a counter kept under a registry key, for the session user unless another user is
		/// given.
		/// </summary>
		public static string GetRegCounter(int lParentID, string strSubKey, string strName)
		{
			return GetRegCounter(lParentID, strSubKey, strName, Environment.Common.AppUserName);
		}
		public static string GetRegCounter(int lParentID, string strSubKey, string strName, string sAppUser)
		{
			Command oCmd = new Command();
			oCmd.SetProcedure("Co_GetRegCounter", 5);
			oCmd.AddString("@vs_UserID", sAppUser, 8);
			oCmd.AddID("@vi_ParentID", lParentID);
			oCmd.AddString("@vs_SubKey", strSubKey, 255);
			oCmd.AddString("@vs_Name", strName, 50);
			oCmd.AddString("@rs_Counter", "", 255, Command.ParameterDirection.Output);
			Connection.ExecuteCommand(oCmd);
			return oCmd.ParameterString("@rs_Counter");
		}
	
		/// <summary>
		/// Reads a registry-style value from the current company database through
		/// Methods.GetRegValue, using this class's cache delegates; the overload below passes 0 as
		/// iCachedTimeLimit.
		/// </summary>
		public static object GetRegValue(int lParentID, string strSubKey, string strName, int iCachedTimeLimit)
		{
			return Methods.GetRegValue(Environment.Common.CompanyDatabase, lParentID, strSubKey, strName, new DB.Utils.CoreDB.Methods.ReadCacheMethod(readCache), new DB.Utils.CoreDB.Methods.WriteCacheMethod(writeCache), iCachedTimeLimit);
		}
		public static object GetRegValue(int lParentID, string strSubKey, string strName)
		{
			return Methods.GetRegValue(Environment.Common.CompanyDatabase, lParentID, strSubKey, strName, new DB.Utils.CoreDB.Methods.ReadCacheMethod(readCache), new DB.Utils.CoreDB.Methods.WriteCacheMethod(writeCache), 0);
		}
		/// <summary>
		/// Writes through Methods.SetRegValue in the company database and gives it writeCache to
		/// update the cache.
		/// </summary>
		public static void SetRegValue(int lParentID, string strSubKey, string strName, object oValue)
		{
			Methods.SetRegValue(Environment.Common.CompanyDatabase, lParentID, strSubKey, strName, oValue, new Methods.WriteCacheMethod(writeCache));
		}
		/// <summary>
		/// Maps each subkey member to its key path, for example cfgAR to Config\A/R and cfgSys to
		/// System; a value outside the switch gives "". The alias members share these numeric
		/// values, so they map to the same paths.
		/// </summary>
		public static string GetRegSubKeyText(REG_SUBKEY_ENUM nSubKey)
		{
			string sResult = string.Empty;

			switch (nSubKey)
			{
				case REG_SUBKEY_ENUM.cfgSys:
					sResult = "System";
					break;
				case REG_SUBKEY_ENUM.cfgGL:
					sResult = @"Config\G/L";
					break;
				case REG_SUBKEY_ENUM.cfgAR:
					sResult = @"Config\A/R";
					break;
				case REG_SUBKEY_ENUM.cfgAP:
					sResult = @"Config\A/P";
					break;
				case REG_SUBKEY_ENUM.cfgCB:
					sResult = @"Config\C/B";
					break;
				case REG_SUBKEY_ENUM.cfgIC:
					sResult = @"Config\I/C";
					break;
				case REG_SUBKEY_ENUM.cfgPR:
					sResult = @"Config\P/R";
					break;
				case REG_SUBKEY_ENUM.cfgSC:
					sResult = @"Config\S/C";
					break;
				case REG_SUBKEY_ENUM.cfgSH:
					sResult = @"Config\S/H";
					break;
				case REG_SUBKEY_ENUM.cfgCM:
					sResult = @"Config\C/M";
					break;
				case REG_SUBKEY_ENUM.cfgPO:
					sResult = @"Config\P/O";
					break;
				case REG_SUBKEY_ENUM.cfgPS:
					sResult = @"Config\P/S";
					break;
				case REG_SUBKEY_ENUM.cfgSO:
					sResult = @"Config\S/O";
					break;
				case REG_SUBKEY_ENUM.cfg:
					sResult = @"Config";
					break;
				case REG_SUBKEY_ENUM.cfgeInfo:
					sResult = @"Config\e-info";
					break;
				case REG_SUBKEY_ENUM.cfgeAgent:
					sResult = @"Config\e-agent";
					break;
			}

			return sResult;
		}

		/// <summary>
		/// The EZ getters all read with parent 0 under the mapped subkey. This one uses
		/// Convert.ToInt32, so a null value gives 0.
		/// </summary>
		public static int GetRegValueEZInt(REG_SUBKEY_ENUM nSubKey, string strName)
		{
			return Convert.ToInt32(GetRegValue(0, GetRegSubKeyText(nSubKey), strName));
		}
		public static currency GetRegValueEZCurrency(REG_SUBKEY_ENUM nSubKey, string strName)
		{
			return currency.ConvertTo(GetRegValue(0, GetRegSubKeyText(nSubKey), strName));
		}
		public static double GetRegValueEZDouble(REG_SUBKEY_ENUM nSubKey, string strName)
		{
			return Convert.ToDouble(GetRegValue(0, GetRegSubKeyText(nSubKey), strName));
		}
		/// <summary>
		/// Single quotes are stripped before parsing in the en-US culture, so the month is read
		/// before the day.
		/// </summary>
		public static System.DateTime GetRegValueEZDateTime(REG_SUBKEY_ENUM nSubKey, string strName)
		{
			return System.DateTime.Parse(GetRegValue(0, GetRegSubKeyText(nSubKey), strName).ToString().Replace("'", ""), DG.Utils.Conversion.General.enUSCulture);
		}
		/// <summary>
		/// Null, empty text and "0" read as false; any other stored text reads as true.
		/// </summary>
		public static bool GetRegValueEZBool(REG_SUBKEY_ENUM nSubKey, string strName)
		{
			object setting = GetRegValue(0, Core.GetRegSubKeyText(nSubKey), strName);
			return (setting != null && !String.IsNullOrEmpty(setting.ToString()) && setting.ToString() != "0");
		}
		public static string GetRegValueEZString(REG_SUBKEY_ENUM nSubKey, string strName)
		{
			object setting = GetRegValue(0, Core.GetRegSubKeyText(nSubKey), strName);
			return (setting != null) ? setting.ToString() : "";
		}
		/// <summary>
		/// The NZ variants turn null and DBNull into 0, an empty string or the null date, where the
		/// plain variants would convert DBNull directly.
		/// </summary>
		public static int NZGetRegValueEZInt(REG_SUBKEY_ENUM nSubKey, string strName)
		{
			object setting = GetRegValue(0, Core.GetRegSubKeyText(nSubKey), strName);
			return (setting == DBNull.Value || setting == null) ? 0 : Convert.ToInt32(setting);
		}
		public static currency NZGetRegValueEZCurrency(REG_SUBKEY_ENUM nSubKey, string strName)
		{
			object setting = GetRegValue(0, Core.GetRegSubKeyText(nSubKey), strName);
			return (setting == DBNull.Value || setting == null) ? (currency)0d : (currency)Convert.ToDouble(setting); 
		}
		public static double NZGetRegValueEZDouble(REG_SUBKEY_ENUM nSubKey, string strName)
		{
			object setting = GetRegValue(0, Core.GetRegSubKeyText(nSubKey), strName);
			return (setting == DBNull.Value || setting == null) ? 0 : Convert.ToDouble(setting);
		}
		public static System.DateTime NZGetRegValueEZDateTime(REG_SUBKEY_ENUM nSubKey, string strName)
		{
			object setting = GetRegValue(0, Core.GetRegSubKeyText(nSubKey), strName);
			return (setting == DBNull.Value || setting == null) ? Basic.DateNull : System.DateTime.Parse(setting.ToString().Replace("'", ""), DG.Utils.Conversion.General.enUSCulture);
		}
		/// <summary>
		/// Same as GetRegValueEZBool, which already reads a null value as false.
		/// </summary>
		public static bool NZGetRegValueEZBool(REG_SUBKEY_ENUM nSubKey, string strName)
		{
			return GetRegValueEZBool(nSubKey, strName);
		}
		public static string NZGetRegValueEZString(REG_SUBKEY_ENUM nSubKey, string strName)
		{
			object setting = GetRegValue(0, Core.GetRegSubKeyText(nSubKey), strName);
			return (setting == DBNull.Value || setting == null) ? string.Empty : setting.ToString();
		}
		/// <summary>
		/// Queries the tables directly and does not use the cache. The mapped path is split at the
		/// backslash: Config\A/R gives key A/R under parent Config, while System gives key System
		/// with no parent. A key matches when it has that name and is either top-level or under the
		/// named parent. Name is compared with LIKE, so % and _ in sName act as wildcards.
		/// </summary>
		public static bool RegValueExistsEZ(Core.REG_SUBKEY_ENUM nSubKey, string sName)
		{
			SQLString sqlToExecute = new SQLString(@"
IF EXISTS (
    SELECT r.Name
	FROM CoRegValues r
		INNER JOIN CoRegKeys k ON k.KeyID = r.KeyID
		LEFT JOIN CoRegKeys p ON k.ParentID = p.KeyID
	WHERE r.Name LIKE [@Name] 
		AND k.Name = [@Key]
		AND (k.ParentID IS NULL OR p.Name = [@ParentKey])
    )
BEGIN
	SELECT 1 AS SettingExists
END
ELSE
BEGIN
	SELECT 0 AS SettingExists
END");

			string[] RegSubKeys = Core.GetRegSubKeyText(nSubKey).Split('\\');
			string sParentKey = "";
			string sSubKey = "";
			if (RegSubKeys.Length > 1)
			{
				sSubKey = RegSubKeys[1];
				sParentKey = RegSubKeys[0];
			}
			else if (RegSubKeys.Length > 0)
			{
				sSubKey = RegSubKeys[0];
			}

			sqlToExecute.addString("@Name", sName);
			sqlToExecute.addString("@Key", sSubKey);
			sqlToExecute.addString("@ParentKey", sParentKey);

			int iSet = Connection.GetSingleDBValueNZInt(sqlToExecute.getSQLString());

			return (iSet == 1);
		}
		public static object GetRegValueEZ(REG_SUBKEY_ENUM nSubKey, string strName)
		{
			return GetRegValue(0, GetRegSubKeyText(nSubKey), strName);
		}

		public static string GetCoSystemRegValueString(string strKey)
		{
			return (string)GetCoSystemRegValues(strKey, "");
		}
		public static string GetCoSystemRegValueString(string strKey, string sDefaultValue)
		{
			return (string)GetCoSystemRegValues(strKey, sDefaultValue);
		}
		/// <summary>
		/// The stored value is converted to an integer first, and any nonzero number counts as
		/// true.
		/// </summary>
		public static bool GetCoSystemRegValueBool(string strKey)
		{
			return Convert.ToBoolean(Convert.ToInt32(GetCoSystemRegValues(strKey, false)));
		}
		public static bool GetCoSystemRegValueBool(string strKey, bool bDefaultValue)
		{
			return Convert.ToBoolean(Convert.ToInt32(GetCoSystemRegValues(strKey, bDefaultValue)));
		}
		/// <summary>
		/// System-wide settings come from Methods.GetCoSystemRegValue, which is passed the default
		/// value from the caller.
		/// </summary>
		private static object GetCoSystemRegValues(string strKey, object oDefaultValue)
		{
			return Methods.GetCoSystemRegValue(strKey, oDefaultValue);
		}

		public static void SetRegValueEZString(REG_SUBKEY_ENUM nSubKey, string strName, string sValue)
		{
			SetRegValueEZ(nSubKey, strName, sValue);
		}
		public static void SetRegValueEZDateTime(REG_SUBKEY_ENUM nSubKey, string strName, DateTime dtValue)
		{
			SetRegValueEZ(nSubKey, strName, dtValue);
		}
		public static void SetRegValueEZDouble(REG_SUBKEY_ENUM nSubKey, string strName, double dValue)
		{
			SetRegValueEZ(nSubKey, strName, dValue);
		}
		/// <summary>
		/// All typed EZ setters go through here and write with parent 0 under the mapped subkey.
		/// </summary>
		private static void SetRegValueEZ(REG_SUBKEY_ENUM nSubKey, string strName, object oValue)
		{
			SetRegValue(0, GetRegSubKeyText(nSubKey), strName, oValue);
		}
		public static void SetRegValueEZInt(REG_SUBKEY_ENUM nSubKey, string strName, int iValue)
		{
			SetRegValueEZ(nSubKey, strName, iValue);
		}
		public static void SetRegValueEZCurrency(REG_SUBKEY_ENUM nSubKey, string strName, currency cValue)
		{
			SetRegValueEZ(nSubKey, strName, cValue);
		}
		public static void SetRegValueEZBool(REG_SUBKEY_ENUM nSubKey, string strName, bool bValue)
		{
			SetRegValueEZ(nSubKey, strName, bValue);
		}
		public static void SetRegValueString(int lParentID, string strSubKey, string strName, string sValue)
		{
			SetRegValue(lParentID, strSubKey , strName, sValue);
		}
		public static void SetRegValueInt(int lParentID, string strSubKey, string strName, int iValue)
		{
			SetRegValue(lParentID, strSubKey, strName, iValue);
		}
		public static void SetCoSystemRegValueString(string sName, string sValue)
		{
			Methods.SetCoSystemRegValue(sName, sValue);
		}
		public static void SetCoSystemRegValueBool(string sName, bool bValue)
		{
			Methods.SetCoSystemRegValue(sName, bValue);
		}

		public static string GetRegCounterEZ(REG_SUBKEY_ENUM nSubKey, string strName)
		{
			return GetRegCounter(0, GetRegSubKeyText(nSubKey), strName);
		}
		/// <summary>
		/// Returns 0 when the counter text is empty or is not an integer, such as "A100".
		/// </summary>
		public static int GetRegCounterEZInt(REG_SUBKEY_ENUM nSubKey, string strName)
		{
			string sCounterVal = GetRegCounter(0, GetRegSubKeyText(nSubKey), strName);
			int iReturnVal = 0;
			if (!string.IsNullOrEmpty(sCounterVal) && int.TryParse(sCounterVal, out iReturnVal))
			{
				return iReturnVal;
			}
			return 0;
		}
		/// <summary>
		/// Creates a registry key under the parent for the session user and returns the KeyID from
		/// Co_InsertRegKey. EALogin calls it with Users\&lt;user ID&gt; after AppUserName is set.
		/// </summary>
		public static int InsertRegKey(int lParentID, string strSubKey)
		{
			Command oCmd = new Command();
			oCmd.SetProcedure("Co_InsertRegKey", 4);
			oCmd.AddString("@vs_UserID", Environment.Common.AppUserName, 8);
			oCmd.AddZNID("@vi_ParentID", lParentID);
			oCmd.AddString("@vs_SubKey", strSubKey , 255);
			oCmd.AddInt("@ri_KeyID", 0, Command.ParameterDirection.Output);
			Connection.ExecuteCommand(oCmd);
			return oCmd.ParameterInt("@ri_KeyID");
		}
		public static void DeleteRegValue(int lParentID, string strSubKey, string strName)
		{
			Command oCmd = new Command();
			oCmd.SetProcedure("Co_DeleteRegValue", 3);
			oCmd.AddZNID("@vi_ParentID", lParentID);
			oCmd.AddString("@vs_SubKey", strSubKey, 255);
			oCmd.AddString("@vs_Name", strName, 50);
			Connection.ExecuteCommand(oCmd);
		}
		/// <summary>
		/// Returns the KeyID from Co_GetRegKeyID, or -1 when the call throws.
		/// </summary>
		public static int GetRegKeyID(int lParentID, string strSubKey)
		{
			int lResult = 0;

			try
			{
				Command oCmd = new Command();
				oCmd.SetProcedure("Co_GetRegKeyID", 3);
				oCmd.AddZNID("@vi_ParentID", lParentID);
				oCmd.AddString("@vs_SubKey", strSubKey, 255);
				oCmd.AddID("@ri_KeyID", 0, Command.ParameterDirection.Output);
				Connection.ExecuteCommand(oCmd);

				return oCmd.ParameterInt("@ri_KeyID");
			}
			catch
			{
				lResult = -1;
			}

			return lResult;
		}

		/// <summary>
		/// Describes the GL account protection expected where an account is entered, and checks
		/// accounts against it. Load fills the public fields from GLAcctProtections, and
		/// AccountTypes lists the account types tied to that protection. Validate compares an
		/// account's own protection type and account type with these and produces a message and a
		/// severity.
		/// </summary>
		[System.Runtime.InteropServices.ProgId("CoGLAcctProtection_NET.CoGLAcctProtection")]
		public class CoGLAcctProtection
		{
			public string AcctProtection = string.Empty;
			public string Description = string.Empty;
			public int AcctProtectionTypeID;
			/// <summary>
			/// The loaded AcctProtectionID, or 0 when nothing was found; AccountTypes loads its
			/// list by this ID.
			/// </summary>
			private int _lngID;
			public bool NonProtectedAcctsExpected;
			private CoGLAcctProtectionAccountTypes _objAccountTypes;
			/// <summary>
			/// Resource section for the protection messages; inside this class it hides Core's
			/// ME_NAME.
			/// </summary>
			private string ME_NAME = "CoGLAcctProtection";

			/// <summary>
			/// Finds the protection in one of two ways: by the table, column and transaction type
			/// where the account is used, or, when strAcctProtection is given, by that protection
			/// name. A transaction type of 0 or less matches rows with no transaction type. When no
			/// row is found every field is reset, so the object expects no protection.
			/// </summary>
			public void Load(string strTableName, string strColumnName, int lTransActionTypeID, string strAcctProtection)
			{
				Results oRs = null;
				string strSQL = string.Empty;
			
				if (strAcctProtection == "") 
				{
					strSQL = "SELECT p.AcctProtectionID, p.AcctProtection, p.Description, p.AcctProtectionTypeID, p.NonProtectedAcctsExpected FROM GLAcctProtections p ";
					strSQL += " INNER JOIN GLAcctDBInstanceProtections ip ON ip.AcctProtectionID = p.AcctProtectionID ";
					strSQL += " INNER JOIN GLAcctDBInstances i ON i.AcctDBInstanceID = ip.AcctDBInstanceID ";
					strSQL +=  " WHERE i.TableName = " + Basic.SQLQuotedString(strTableName) + " AND i.ColumnName = " + Basic.SQLQuotedString(strColumnName);
				
					if (lTransActionTypeID > 0)
					{
						strSQL +=  " AND TransactionTypeID =  " + lTransActionTypeID;
					}
					else
					{
						strSQL +=  " AND TransactionTypeID IS NULL";
					}
				}
				else
				{
					strSQL = "SELECT p.AcctProtectionID, p.AcctProtection, p.Description, p.AcctProtectionTypeID, p.NonProtectedAcctsExpected FROM GLAcctProtections p ";
					strSQL +=  " WHERE p.AcctProtection = " + Basic.SQLQuotedString(strAcctProtection);
				}

				if (Connection.GetResults(strSQL, ref oRs))
				{
					_lngID = oRs.FieldValueInt("AcctProtectionID");
					AcctProtection = oRs.FieldValueString("AcctProtection");
					Description = oRs.FieldValueString("Description");
					AcctProtectionTypeID = oRs.NZFieldValueInt("AcctProtectionTypeID");
					NonProtectedAcctsExpected = oRs.FieldValueBool("NonProtectedAcctsExpected");
				}
				else
				{
					_lngID = 0;
					AcctProtection = "";
					Description = "";
					AcctProtectionTypeID = 0;
					NonProtectedAcctsExpected = false;
				}
				Connection.CloseResults(oRs);
			}
			public void Load(string strTableName, string strColumnName, int lTransActionTypeID)
			{
				Load(strTableName, strColumnName, lTransActionTypeID, "");
			}
			public void Load(string strTableName, string strColumnName)
			{
				Load(strTableName, strColumnName, 0, "");
			}
			public int ID
			{
				get { return _lngID; }
			}
			/// <summary>
			/// Loaded on first access for the current _lngID and reused after that.
			/// </summary>
			public CoGLAcctProtectionAccountTypes AccountTypes
			{
				get
				{
					if (_objAccountTypes == null)
					{
						_objAccountTypes = new CoGLAcctProtectionAccountTypes();
						_objAccountTypes.Load(_lngID);						
					}
					return _objAccountTypes;
				}
			}
			/// <summary>
			/// Looks up the protection type's name on every access; Validate and GetMessage read it
			/// several times per call.
			/// </summary>
			public string AcctProtectionType
			{
				get { return Connection.GetSingleDBValueNZString("AcctProtectionType", "GLAcctProtectionTypes", "AcctProtectionTypeID = " + AcctProtectionTypeID); }
			}
			/// <summary>
			/// Checks the account and reports through strErrorMessage and iErrorSeverity. If the
			/// account has a protection type other than the expected one, use is prevented, except
			/// that GL journal edit forms with GLOverrideProtection rights only warn. An
			/// unprotected account where protection is expected warns and offers to protect it when
			/// its account type fits, and is prevented otherwise. With no protection involved, a
			/// poor type fit warns. An account already of the expected protection type gets no
			/// message.
			/// </summary>
			public bool Validate(int lngAccountID, ref string strErrorMessage, ref int iErrorSeverity, int lFormID)
			{
				bool bResult = false;
				int lLAcctProtectionTypeID = 0;
				string strSelectedAcctProtection = string.Empty;
				string strPotentialErrorMessage = string.Empty;
				string strProtectedAccounts = string.Empty;
				int lLAccountTypeID = 0;
				string strLAccountType = string.Empty ;
				string strAccount = string.Empty;
				Results oRs = null ;
				string strExpectedAccountTypes = string.Empty;
				bool bMoreThanOne = false;
				bool bRightsToOverride = false;
			
				// An account ID with no row leaves both message and severity as the caller passed
				// them.
				if (Connection.GetResults("SELECT AccountNumber, AccountName, AcctProtectionTypeID, g.AccountTypeID, AccountType FROM GLAccounts g INNER JOIN GLAccountTypes gt ON g.AccountTypeID = gt.AccountTypeID WHERE AccountID = " + lngAccountID, ref oRs))
				{
					lLAcctProtectionTypeID = oRs.NZFieldValueInt("AcctProtectionTypeID");
					strAccount = oRs.FieldValueString("AccountNumber") + " - " + oRs.FieldValueString("AccountName");
					lLAccountTypeID = oRs.FieldValueInt("AccountTypeID");
					strLAccountType = oRs.FieldValueString ("AccountType");

					if (lLAcctProtectionTypeID > 0)
					{
						if (AcctProtectionTypeID != lLAcctProtectionTypeID)
						{
							strSelectedAcctProtection = Connection.GetSingleDBValueNZString("AcctProtectionType", "GLAcctProtectionTypes", "AcctProtectionTypeID = " + lLAcctProtectionTypeID);
							if (AcctProtectionTypeID > 0 && !NonProtectedAcctsExpected)
							{
								GetProtectedAccounts(ref strProtectedAccounts);
							}

							bool bAccountTypeExpected = IsAccountTypeExpected(lLAccountTypeID, ref strExpectedAccountTypes, bMoreThanOne);

							// The message is built in layers: the base text, then an account-type
							// clause when the type does not fit and the protection is not ALL,
							// then GetMessage's recommendation, then the list of existing
							// protected accounts.
							strErrorMessage = Resources.Strings.MessageStringGet(ME_NAME, "StraccountnumbernameIsAnoraStrselectedaccountprotectiontypePROTECTEDAccountandCannotBeUsedInThisContext", new object[]{  strAccount , AnOrA(strSelectedAcctProtection), strSelectedAcctProtection });
							if (AcctProtection != "ALL" && !bAccountTypeExpected)
							{
								strErrorMessage = Resources.Strings.MessageStringGet(ME_NAME, "StrerrormessageStraccountnumbernameIsAnoraStrselectedaccounttypeAccountType", new object[]{  strErrorMessage, strAccount, AnOrA(strLAccountType), strLAccountType });
							}
							if (bAccountTypeExpected && AcctProtection != "ALL")
							{
								strExpectedAccountTypes = "";
							}
							GetMessage(bMoreThanOne, ref strErrorMessage, strExpectedAccountTypes, strLAccountType, lLAcctProtectionTypeID);
					
							if (strProtectedAccounts.Length > 0)
							{
								strErrorMessage = strErrorMessage + "\r\n\r\n" + strProtectedAccounts;
							}

							// Allow Balance Sheet penetrate to override the protection, otherwise don't allow and send an error message.
							if((lFormID == Consts.SH_IO_frmGLJournalEdit || lFormID == Consts.SH_IO_frmGLJournalDetailEdit) && Core.GetRights("GLOverrideProtection") > 0 )
							{
								strErrorMessage = Resources.Strings.MessageStringGet(ME_NAME, "StrerrormessageDoYouWantToOverrideNOTEThisCouldCauseYourBalanceSheetToNoLongerReconcileWithOtherSupportingDetailReports", new object[]{  strErrorMessage });
								iErrorSeverity = Consts.GL_Protection_ErrMsg_Warn;
							}
							else 
							{
								iErrorSeverity = Consts.GL_Protection_ErrMsg_Prevent;
							}
							
							bResult = false;
							
						}
					}
					else if (AcctProtectionTypeID > 0 && !NonProtectedAcctsExpected)
					{
						// The account has no protection of its own, so the name comes from this
						// context's protection type.
						strSelectedAcctProtection = Connection.GetSingleDBValueNZString("AcctProtectionType", "GLAcctProtectionTypes", "AcctProtectionTypeID = " + AcctProtectionTypeID);
						GetProtectedAccounts(ref strProtectedAccounts);

						bool bAccountTypeExpected = IsAccountTypeExpected(lLAccountTypeID, ref strExpectedAccountTypes, bMoreThanOne);

						if (!bAccountTypeExpected)
						{
							strErrorMessage = Resources.Strings.MessageStringGet(ME_NAME, "StraccountnumbernameIsAnoraStrselectedaccounttypeAccountType", new object[]{  strAccount, AnOrA(strLAccountType), strLAccountType });
						}
						GetMessage(bMoreThanOne, ref strErrorMessage, strExpectedAccountTypes, strLAccountType, lLAcctProtectionTypeID);

						if (strProtectedAccounts.Length > 0)
						{
							strErrorMessage = strErrorMessage + "\r\n\r\n" + strProtectedAccounts;
						}
						
						if (bAccountTypeExpected)
						{
							strErrorMessage = Resources.Strings.MessageStringGet(ME_NAME, "StrerrormessageDoYouWantToProtectTheStraccountnumbernameAccountAsAnStrlkupaccountprotectiontypePROTECTEDAccount", new object[]{  strErrorMessage, strAccount, strSelectedAcctProtection });
							iErrorSeverity = Consts.GL_Protection_ErrMsg_Warn;
						}
						else
						{
							iErrorSeverity = Consts.GL_Protection_ErrMsg_Prevent;
						}

						bResult = false;
					}
					else if (!Core.HasRights("GLHideAccountTypeWarning", CO_RIGHTS_ENUM.rSelect) && (!IsAccountTypeExpected(lLAccountTypeID, ref strExpectedAccountTypes, bMoreThanOne)))
					{
						// Reached for unprotected accounts where the context does not insist on
						// protection. Only a poor account type fit gives a warning, and users
						// holding select rights on GLHideAccountTypeWarning never see it.
						strErrorMessage = Resources.Strings.MessageStringGet(ME_NAME, "StraccountnumbernameIsAnoraStrselectedaccounttypeAccountTypeStrexpectedaccounttypes", new object[]{  strAccount, AnOrA(strLAccountType), strLAccountType, strExpectedAccountTypes }); 
						strErrorMessage = Resources.Strings.MessageStringGet(ME_NAME, "StrerrormessageAreYouSureYouWantToUseThisAccount", new object[]{  strErrorMessage }); 
						iErrorSeverity = Consts.GL_Protection_ErrMsg_Warn;
						bResult = false;
					}

				}

				Connection.CloseResults(oRs);
				return bResult;
			}

			/// <summary>
			/// Describes accounts that already carry this protection type. With more than one, it
			/// writes a header and one tab-indented line per account; otherwise it writes a single
			/// sentence naming the first row. If the list query returns nothing, the text is set to
			/// empty.
			/// </summary>
			private void GetProtectedAccounts(ref string strProtectedAccounts)
			{
				Results oRs = null ;
				Results oRs2 = null ;
			
				// The count query decides between the list form and the single-account sentence.
				if (Connection.GetResults("SELECT AccountNumber, AccountName FROM GLAccounts WHERE AcctProtectionTypeID = " + AcctProtectionTypeID, ref oRs))
				{
					if (Connection.GetResults("SELECT Count= Count(AccountNumber) FROM GLAccounts WHERE AcctProtectionTypeID = " + AcctProtectionTypeID, ref oRs2))
					{
						if (Convert.ToDouble(oRs2.FieldValue("Count")) > 1)
						{
							strProtectedAccounts = "Note:  The following are existing '" + AcctProtectionType + "' PROTECTED accounts: \r\n";
							while (oRs.HasMoreRecords())
							{
								strProtectedAccounts = strProtectedAccounts + "\r\n\t" + oRs.FieldValueString("AccountNumber") + " - " + oRs.FieldValueString("AccountName");
								oRs.MoveNext();
							}
						}
						else
						{
							strProtectedAccounts = "Note:  " + oRs.FieldValueString("AccountNumber") + " - " + oRs.FieldValueString("AccountName") + "' is an existing '" + AcctProtectionType + "' PROTECTED account. ";
						}
					}
				}
				else
				{
					strProtectedAccounts = "";
				}
			
				Connection.CloseResults(oRs);
				Connection.CloseResults(oRs2);
			}
			
			/// <summary>
			/// Adds the protection recommendation when this context expects a protected account. It
			/// is appended to an existing message or becomes the message, with or without the
			/// expected-types text. When the context expects no protection but the account itself
			/// is protected, only the expected-types note is appended.
			/// </summary>
			private void GetMessage(bool bMoreThanOne, ref string strErrorMessage, string strExpectedAccountTypes, string strSelectedAccountType, int iSelectedAccountProtectionTypeID)
			{
				if (AcctProtectionTypeID > 0 && !NonProtectedAcctsExpected)
				{
					if (strErrorMessage.Length > 0)
					{
						if (strExpectedAccountTypes.Length > 0)
						{
							// In this branch AcctProtectionTypeID is positive, so the article
							// stays lower case because it follows earlier text.
							strErrorMessage = Resources.Strings.MessageStringGet(ME_NAME, "StrerrormessageStrexpectedaccounttypesAnoraAcctprotectiontypePROTECTEDAccountIsRecommended", new object[]{  strErrorMessage, strExpectedAccountTypes, AnOrA(AcctProtectionType, (AcctProtectionTypeID <= 0)), AcctProtectionType }); 
						}
						else
						{
							strErrorMessage = Resources.Strings.MessageStringGet(ME_NAME, "StrerrormessageAnoraAcctprotectiontypePROTECTEDAccountIsRecommended", new object[]{  strErrorMessage, AnOrA(AcctProtectionType, true), AcctProtectionType });
						}
					}
					else
					{
						if (strExpectedAccountTypes.Length > 0)
						{
							strErrorMessage = Resources.Strings.MessageStringGet(ME_NAME, "StrexpectedaccounttypesAnoraAcctprotectiontypePROTECTEDAccountIsRecommended", new object[]{  strExpectedAccountTypes, AnOrA(AcctProtectionType, true), AcctProtectionType });
						}
						else
						{
							strErrorMessage = Resources.Strings.MessageStringGet(ME_NAME, "AnoraAcctprotectiontypePROTECTEDAccountIsRecommended", new object[]{  AnOrA(AcctProtectionType, true), AcctProtectionType });
						}
					}
				}
				else if (iSelectedAccountProtectionTypeID > 0)
				{
					strErrorMessage = DG.Resources.Strings.MessageStringGet(ME_NAME, "StrerrormessageNoteStrexpectedaccounttypes", new object[]{  strErrorMessage, strExpectedAccountTypes });
				}
			}

			/// <summary>
			/// Returns "a" or "an" depending on whether the trimmed text starts with a, e, i, o or
			/// u in either case, upper-casing the article when asked. "Expense" gives "an" and
			/// "Revenue" gives "a"; with bUCaseFirstChar they give "An" and "A". Empty text gives
			/// "a".
			/// </summary>
			private string AnOrA(string strValue, bool bUCaseFirstChar)
			{
				strValue = strValue.Trim();
				string strLCheckChar = strValue.Substring(0, System.Math.Min(strValue.Length, 1)).ToLower();

				string strResult = "a";

				if (bUCaseFirstChar)
				{
					strResult = strResult.ToUpper();
				}

				if ((strLCheckChar == "a") | (strLCheckChar == "e") | (strLCheckChar == "i") | (strLCheckChar == "o") | (strLCheckChar == "u"))
				{
					strResult +=  "n";
				}

				return strResult;
			}
			private string AnOrA(string strValue)
			{
				return AnOrA(strValue, false);
			}

			/// <summary>
			/// Returns whether the account type fits this protection and sets
			/// strExpectedAccountTypes to guidance text. With exactly one allowed type, the text
			/// says it is required in a protected context or recommended otherwise, and is empty on
			/// a match. With several types, an ALL protection accepts any type; otherwise each
			/// allowed type is listed on a tab-indented line. With no types loaded, a non-ALL
			/// protection gives only the list header and false. A mismatch in a protected context
			/// appends " however, ".
			/// </summary>
			private bool IsAccountTypeExpected(int lAccountTypeID, ref string strExpectedAccountTypes, bool bMoreThanOne)
			{
				bool bReturn = false;

				if (AccountTypes.Count == 1)
				{
					if (lAccountTypeID == AccountTypes[0].AccountTypeID)
					{
						bReturn = true;
					}

					if (AcctProtectionTypeID > 0 && !NonProtectedAcctsExpected && !bReturn)
					{
						// _objAccountTypes already exists here, because the AccountTypes getter
						// ran in the condition above.
						strExpectedAccountTypes = AnOrA(_objAccountTypes[0].AccountType, true) + " '" + _objAccountTypes[0].AccountType + "' account type is required; ";
					}
					else if (bReturn)
					{
						strExpectedAccountTypes = "";
					}
					else 
					{
						strExpectedAccountTypes = AnOrA(_objAccountTypes[0].AccountType, true) + " '" + _objAccountTypes[0].AccountType + "' account type is recommended. ";
					}
				}
				else
				{
					if (AcctProtection == "ALL")
					{
						strExpectedAccountTypes = "Any unprotected account is allowed. ";
						bReturn = true;
					}
					else 
					{
						strExpectedAccountTypes = "The following is a list of recommended account types: \r\n\r\n";

						for (int i = 0; i < AccountTypes.Count; i++)
						{
							if (lAccountTypeID == AccountTypes[i].AccountTypeID)
							{
								bReturn = true;
							}
							strExpectedAccountTypes +=  "\t" + AccountTypes[i].AccountType + "\r\n";
						}
					}
				}

				if (AcctProtectionTypeID > 0 && !NonProtectedAcctsExpected && !bReturn)
				{
					strExpectedAccountTypes +=  " however, \r\n";
				}

				return bReturn;
			}

			/// <summary>
			/// The finalizer and Dispose both release the lazily loaded account type list; Dispose
			/// nulls the field so a second call does nothing.
			/// </summary>
			~CoGLAcctProtection()
			{
				Dispose();
			}
			public void Dispose()
			{
				if (_objAccountTypes != null)
				{
					_objAccountTypes.Dispose();
					_objAccountTypes = null;
				}
			}
		}

		/// <summary>
		/// One allowed account type of a protection, filled by Load from the current row of a
		/// result set.
		/// </summary>
		[System.Runtime.InteropServices.ProgId("CoGLAcctProtectionAccountType_NET.CoGLAcctProtectionAccountType")]
		public class CoGLAcctProtectionAccountType : DG.Utils.ICoCollectable
		{
			public string AccountType = string.Empty;
			public int AccountTypeID;

			internal void Load(Results rs)
			{
				AccountTypeID = rs.FieldValueInt("AccountTypeID");
				AccountType = rs.FieldValueString("AccountType");
			}
		}

		/// <summary>
		/// The account types allowed for one protection, kept in a lazily created CoCollection.
		/// Load appends one entry per row for the given AcctProtectionID to whatever the collection
		/// already holds.
		/// </summary>
		[System.Runtime.InteropServices.ProgId("CoGLAcctProtectionAccountTypes_NET.CoGLAcctProtectionAccountTypes")]
		public class CoGLAcctProtectionAccountTypes
		{
			private DG.Utils.CoCollection<Core.CoGLAcctProtectionAccountType> _m_col = null;
			private DG.Utils.CoCollection<Core.CoGLAcctProtectionAccountType> _col
			{
				get
				{
					if (_m_col == null)
					{
						_m_col = new CoCollection<CoGLAcctProtectionAccountType>();
					}
					return _m_col;
				}
				set { _m_col = value; }
			}

			internal void Load(int lAcctProtectionID)
			{
				CoGLAcctProtectionAccountType oAcctProtectionAccountType = null;
				Results oRs = null;

				if (Connection.GetResults("SELECT gat.AccountTypeID, gat.AccountType FROM GLAccountTypes gat INNER JOIN GLAcctProtectionAccountTypes pat ON pat.AccountTypeID = gat.AccountTypeID WHERE pat.AcctProtectionID = " + lAcctProtectionID, ref oRs))
				{
					while (oRs.HasMoreRecords())
					{
						oAcctProtectionAccountType = new CoGLAcctProtectionAccountType();
						oAcctProtectionAccountType.Load(oRs);
						oRs.MoveNext();
						_col.Add(oAcctProtectionAccountType);
					}
				}

				Connection.CloseResults(oRs);
			}

			public int Count
			{
				get { return _col.Count; }
			}
			public CoGLAcctProtectionAccountType this[int i]
			{
				get { return _col[i]; }
			}
			public void Clear()
			{
				_col.Clear();
			}
			~CoGLAcctProtectionAccountTypes()
			{
				Dispose();
			}
			public void Dispose()
			{
				Clear();
			}
		}

		#region Enums
		/// <summary>
		/// Fixed setting names for the registry-style accessors; each constant's value equals its
		/// own name.
		/// </summary>
		public struct REG_NAME
		{
			public const string AllowAnyVoidingDate = "AllowAnyVoidingDate";
			public const string AllowAnyVoidWhenEditingDate = "AllowAnyVoidWhenEditingDate";
			public const string AllowUserToChooseVoidingDate = "AllowUserToChooseVoidingDate";
			public const string AllowUserToChooseVoidWhenEditingDate = "AllowUserToChooseVoidWhenEditingDate";
			public const string APCashDisbGLID = "APCashDisbGLID";
			public const string ARCashGLID = "ARCashGLID";
			public const string APDueDate = "APDueDate";
			public const string APTermDiscountGLID = "APTermDiscountGLID";
			public const string APTermDiscountDeptID = "APTermDiscountDeptID";
			public const string APTermsDiscountDate = "APTermsDiscountDate";
			public const string APUnappliedGLID = "APUnappliedGLID";
			public const string ConsumptionTaxType = "ConsumptionTaxType";
			public const string DefaultTaxFlagStandard = "DefaultTaxFlagStandard";
			public const string DefaultVoidingDateToToday = "DefaultVoidingDateToToday";
			public const string DefaultVoidWhenEditDateToNew = "DefaultVoidWhenEditDateToNew";
			public const string DuplicateCheckNumberHandling = "DuplicateCheckNumberHandling";
			public const string EnableAutoApplyOnAPPayments = "EnableAutoApplyOnAPPayments";
			public const string EnableEFT = "EnableEFT";
			public const string EnableTaxExemptions = "EnableTaxExemptions";
			public const string EnforceUniqueAPInvoicebyVendor = "EnforceUniqueAPInvoicebyVendor";
			public const string PayVendorsNextCheckRunDate = "PayVendorsNextCheckRunDate";
			public const string RequireNotesWhenVoid = "RequireNotesWhenVoid";
			public const string RequireRemarksWhenVoid = "RequireRemarksWhenVoid";
			public const string RequireTaxCodesVendors = "RequireTaxCodesVendors";
			public const string RequireTaxExemptCodeWhenNotTaxable = "RequireTaxExemptCodeWhenNotTaxable";
		}

		/// <summary>
		/// Members are numbered implicitly, from cfgSys (0) to cfgeAgent (15). Each alias below is
		/// a second name for one of these values, so GetRegSubKeyText gives it the same path.
		/// </summary>
		public enum REG_SUBKEY_ENUM
		{
			cfgSys,
			cfgGL,
			cfgAR,
			cfgAP,
			cfgCB,
			cfgIC,
			cfgPR,
			cfgSC,
			cfgSH,
			cfgCM,
			cfgPO,
			cfgPS,
			cfgSO,
			cfg,
			cfgeInfo,
			cfgeAgent,
			// Names newer callers use for the keys above: the company's general settings, and
			// the module whose settings they read (AR*, AP*, CB*, S/H tax engine).
			ProgramSettings = cfg, ConfigCompany = cfg, CompanyID = cfg, Ins2_DefaultTaxFlags = cfg,
			USR_TAX = cfg, USR_TAX_CONSUMPTION = cfg, USR_TAX_RECONCILE = cfg,
			Connection = cfgAR, AP_KEY_ENUM = cfgAP, CSHDSB_KEY_ENUM = cfgAP, Banking = cfgCB, coshDB = cfgSH
		}
		/// <summary>
		/// Subkey for site parameters: the company-wide Config key.
		/// </summary>
		public const REG_SUBKEY_ENUM SITE_PARAMS_SUBKEY = REG_SUBKEY_ENUM.cfg;

		/// <summary>
		/// Bits that combine into one mask; all four rights together make 15, the value GetRights
		/// gives ADMIN.
		/// </summary>
		[Flags]
		public enum CO_RIGHTS_ENUM
		{
			rNone = 0,
			rSelect = 1,
			rInsert = 2,
			rUpdate = 4,
			rDelete = 8
		}

		/// <summary>
		/// Chooses CompanyDb or SystemDb in the script path helpers of CompanyDBUtils.
		/// </summary>
		public enum DatabaseType
		{
			Company = 1,
			System = 2
		}

		/// <summary>
		/// Stored as its integer in the cfgSys ActivityLogLevel setting; the code treats any level
		/// above LOGGING_BASIC as verbose.
		/// </summary>
		public enum enmActivityLogLevel
		{
			LOGGING_OFF = 0,
			LOGGING_BASIC = 1,
			LOGGING_VERBOSE = 2
		}
		
		/// <summary>
		/// Lease number from the last EALogin that opened a new SQL connection, or 0 before any
		/// such login.
		/// </summary>
		public static int LeaseID
		{
			get { return _lLeaseID; } 
		}

		#endregion

		#region Constants

		private const string _sScriptNamespace = "coshDBUTL";
		/// <summary>
		/// Manifest resource names in this assembly; GetManifestResourceStream needs the full name,
		/// including the namespace prefix.
		/// </summary>
		private const string _sEmbeddedSyncScript = "coshDBUTL.Sync87.sql";
		private const string _sEmbeddedSystemSyncScript = "";

		#endregion

		/// <summary>
		/// Process-wide caches. Each one is created on first access, and setters allow an instance
		/// to be replaced. Clear empties them all and forgets the branch list, so BranchIDList is
		/// rebuilt on next use.
		/// </summary>
		public class Cache
		{
		
			/// <summary>
			/// Cached parenthesised list of the user's branch IDs; "" means it has not been built
			/// yet.
			/// </summary>
			private static string _sBranchIDs = "";

			// Fields for singleton method
			private static DG.Utils.CoCache _m_regValuesCache = null;
			private static DG.Utils.CoCache _m_rightsCache = null;
			private static DG.Utils.CoCache _oCachedLookupFilters = null;
			private static DG.Utils.CoCache _oCachedLookupCtrlTypes = null;
			private static DG.Utils.CoCache _oCachedListDialogs = null;
			private static DG.Utils.CoCache _oCachedAddInDLLs = null;
			private static DG.Utils.CoCache _oCachedAddIns = null;

            internal static DG.Utils.CoCache _regValuesCache
            {
				get
				{
					if (_m_regValuesCache == null)
						_m_regValuesCache = new DG.Utils.CoCache();

					return _m_regValuesCache;
				}
				set { _m_regValuesCache = value; }
			}
		        
            internal static DG.Utils.CoCache _rightsCache
            {
				get
				{
					if (_m_rightsCache == null)
						_m_rightsCache = new DG.Utils.CoCache();

					return _m_rightsCache;
				}
				set { _m_rightsCache = value; }
			}
		    
            /// <summary>
            /// How many reads the rights cache has served, as counted by CoCache.TotalReadCount.
            /// </summary>
            public static int RightsCheckCount
            {
				get { return _rightsCache.TotalReadCount; }
			}
		     
            public static DG.Utils.CoCache LookupFilters
            {
				get
				{
					if (_oCachedLookupFilters == null)
					{
						_oCachedLookupFilters = new DG.Utils.CoCache ();
					}
					return _oCachedLookupFilters;
				}
				set
				{
					_oCachedLookupFilters = value;
				}
			}

            public static DG.Utils.CoCache LookupCtrlTypes
            {
				get
				{
					if (_oCachedLookupCtrlTypes == null)
					{
						_oCachedLookupCtrlTypes = new DG.Utils.CoCache ();
					}
					return _oCachedLookupCtrlTypes;
				}
				set
				{
					_oCachedLookupCtrlTypes = value;
				}
			}

            public static DG.Utils.CoCache Addins
            {
				get
				{
					if (_oCachedAddIns == null)
					{
						_oCachedAddIns = new DG.Utils.CoCache ();
					}
					return _oCachedAddIns;
				}
				set
				{
					_oCachedAddIns = value;
				}
			}
		
            public static DG.Utils.CoCache ListDialogs
            {
				get
				{
					if (_oCachedListDialogs == null)
					{
						_oCachedListDialogs = new DG.Utils.CoCache ();
					}
					return _oCachedListDialogs;
				}
				set
				{
					_oCachedListDialogs = value;
				}
			}
		    
            public static DG.Utils.CoCache AddInDLLs
            {
				get
				{
					if (_oCachedAddInDLLs == null)
					{
						_oCachedAddInDLLs = new DG.Utils.CoCache ();
					}
					return _oCachedAddInDLLs;
				}
				set
				{
					_oCachedAddInDLLs = value;
				}
			}

			public static void Clear()
			{
				ClearRegValues();
				ClearRights();
				ClearLookupFilters ();
				ClearLookupCtrlTypes ();
				ClearAddIns ();
				ClearListDialogs ();
				ClearAddInDLLs ();
				_sBranchIDs = "";
			}
			/// <summary>
			/// These two clear through the lazy properties, which create the cache if needed; the
			/// clear methods below skip caches that were never created.
			/// </summary>
			public static void ClearRights()
			{
				_rightsCache.Clear();
			}
			public static void ClearRegValues()
			{
				_regValuesCache.Clear();
			}
			public static void ClearLookupFilters ()
			{
				if(_oCachedLookupFilters != null)
				{
                    _oCachedLookupFilters.Clear();
				}
			}
			public static void ClearLookupCtrlTypes ()
			{
				if(_oCachedLookupCtrlTypes != null)
				{
					_oCachedLookupCtrlTypes.Clear ();
				}
			}
			public static void ClearAddIns ()
			{
				if(_oCachedAddIns != null)
				{
					_oCachedAddIns.Clear ();
				}
			}
			public static void ClearListDialogs ()
			{
				if(_oCachedListDialogs != null)
				{
					_oCachedListDialogs.Clear ();
				}
			}
			public static void ClearAddInDLLs ()
			{
				if(_oCachedAddInDLLs != null)
				{
					_oCachedAddInDLLs.Clear ();
				}
			}	

			/// <summary>
			/// Builds the parenthesised list once and keeps it until Cache.Clear. With
			/// ShowOnlyLoggedInBranch it holds only the session branch, such as "(1)". Otherwise it
			/// holds the user's CoUserBranches IDs followed by the session branch: branches 2 and 4
			/// with session branch 1 give "(2, 4, 1)". When the query returns nothing, the list
			/// holds the session branch alone.
			/// </summary>
			public static string BranchIDList
			{
				get
				{
					Results oBranchRs = null;

					if (_sBranchIDs == "")
					{
						if (Environment.Common.ShowOnlyLoggedInBranch)
						{
							_sBranchIDs = Environment.Common.BranchID.ToString();
						}
						else
						{
							SQLString sSQL = new SQLString();
							sSQL.Append("SELECT BranchID FROM CoUserBranches WHERE UserID = [@UserID]");
							sSQL.addString("@UserID", Environment.Common.AppUserName);

							if (Connection.ExecuteSQLStringWithRs(sSQL, out oBranchRs))
							{
								while (oBranchRs.HasMoreRecords())
								{
									_sBranchIDs += oBranchRs.FieldValueInt("BranchID").ToString() + ", ";
									oBranchRs.MoveNext();
								}

								_sBranchIDs += Environment.Common.BranchID.ToString();
							}
							else
							{
								_sBranchIDs = Environment.Common.BranchID.ToString();
							}

							Connection.CloseResults(oBranchRs);
							oBranchRs = null;
						}

						_sBranchIDs = "(" + _sBranchIDs + ")";
					}
					return _sBranchIDs;
				}
			}

		}
		public class CoCompositeRights
		{
			public int Rights;
		}
		/// <summary>
		/// Database administration helpers: script paths, read and exec user setup, consistency
		/// check, backup and restore, listing and killing connections, compatibility level, and the
		/// stored backup folder. Methods that switch databases keep the name ChangeDatabase returns
		/// and switch back in finally.
		/// </summary>
		public class CompanyDBUtils
		{
			/// <summary>
			/// -1 means not yet asked; after IsAppExecutingOnDBServer runs it holds 1 or 0.
			/// </summary>
			private static int _iIsAppExecutingOnDBServer = -1;
			/// <summary>
			/// The values equal SQL Server's numeric compatibility levels, so the get and set
			/// methods convert directly; the Description attributes name each release.
			/// </summary>
			public enum enmDQLDBCompatibilityLevel
			{
				[System.ComponentModel.Description("unknown SQL level")]
				SQL_NOTKNOWN = 0,
				[System.ComponentModel.Description("SQL 7.0")]
				SQL_70 = 70,
				[System.ComponentModel.Description("SQL 2000")]
				SQL_2000 = 80,
				[System.ComponentModel.Description("SQL 2005")]
				SQL_2005 = 90,
				[System.ComponentModel.Description("SQL 2008")]
				SQL_2008 = 100,
				[System.ComponentModel.Description("SQL 2012")]
				SQL_2012 = 110,
				[System.ComponentModel.Description("SQL 2014")]
				SQL_2014 = 120,
			}
			/// <summary>
			/// One server process using a database: the client host name and its session ID (spid).
			/// </summary>
			public class SQLConnectionInfo
			{
				public string HostName;
				public int SPID;
			}

			/// <summary>
			/// For a company database, GetDDLPath gives &lt;app
			/// folder&gt;\sql\CompanyDb\_classic\DDL\, and this form omits the final backslash.
			/// </summary>
			public static string GetDDLPathNoTrailingSlash(DatabaseType enmType)
			{
				return GetUpdateScriptPath(enmType) + "DDL";
			}

			public static string GetDDLPath(DatabaseType enmType)
			{
				return GetDDLPathNoTrailingSlash(enmType) + "\\";
			}

			public static string GetUpdateScriptPath(DatabaseType enmType)
			{
				return GetSqlRoot() + ((enmType == DatabaseType.Company) ? "CompanyDb" : "SystemDb") + "\\_classic\\";
			}

			public static string GetSqlRoot()
			{
				return Environment.Common.ExecutingAppPath + "\\sql\\";
			}

			/// <summary>
			/// Drop *ReadOnly* users and re-add them
			/// </summary>
			public static void DropAndAddSQLUsers(string sDatabase)
			{
                // Switches into the target database so the role and user procedures act there, and
                // switches back in finally.
                string currentDB = Connection.ChangeDatabase(sDatabase);
                try
                {
                    Results oRs = null;
                    SQLString sQLString = new SQLString();
                    SQLString sqlToExecute = new SQLString();

                    //Drop any SQL users with "ReadOnly in the name
                    sQLString.Append("SELECT name FROM [@Database]..sysusers WHERE issqluser=1 AND name LIKE '%readon%'");
                    // Every SQL user whose name matches '%readon%' is dropped and created again
                    // below. [@Database] is spliced in as prepared text, while [@User] is passed
                    // as a quoted string.
                    sQLString.addPreparedString("@Database", sDatabase);
                    
					if (Connection.ExecuteSQLStringWithRs(sQLString, out oRs))
                    {
                        sqlToExecute.Reset();
                        sqlToExecute.Append("EXEC [@Database]..sp_dropuser [@User]");
                        while (oRs.HasMoreRecords())
                        {
                            //Drop them
                            String strUserName = oRs.FieldValueString("Name");
                            
                            sqlToExecute.ResetParams();
                            sqlToExecute.addPreparedString("@Database", sDatabase);
                            sqlToExecute.addString("@User", strUserName);

                            Connection.ExecuteSQLString(sqlToExecute);
                            oRs.MoveNext();
                        }
                    }

                    Connection.CloseResults(oRs);

                    //Re-add the Read only SQL users
                    CreateDBReadRole(sDatabase);
                    // Recreates the coreader role, then read users for the configured read login
                    // and for a login named readonly; the exec user is rebuilt last.
                    CreateDBReadUser(sDatabase, Environment.Common.SqlReadUserName);
                    CreateDBReadUser(sDatabase, "readonly");

                    //Drop any SQL users padded with DGExec or SchemaExec
                    DropAndAddCoExecUsers(sDatabase);
                }
                finally
                {
                    Connection.ChangeDatabase(currentDB);
                }
			}

            /// <summary>
            /// Rebuilds the exec user in four steps. The first batch drops exec-schema copies of
            /// procedures that also exist in dbo and moves every other exec-schema object to dbo.
            /// Schemas owned by the exec user but named differently are handed to the principal
            /// with their own name. Users or aliases whose names contain coexecu are removed.
            /// Finally, CreateDBExecUser adds the exec user back as db_owner.
            /// </summary>
            private static void DropAndAddCoExecUsers(string sDatabase)
            {
                SQLString sqlToExecute = new SQLString();
                SQLString sqlAuthSchema = new SQLString();
                //Because schemas have a dbo schema as their principal/owner, you can not have the users as the schema owner as well. That is - to simply the relationship, chances are the "dbo" schema will broke now.
                sqlToExecute.Append(@"
DECLARE @ObjectsWithDualOwners TABLE(objectname varchar(512))
INSERT INTO @ObjectsWithDualOwners
SELECT o.name
FROM [@Database].sys.objects o
   INNER JOIN [@Database].sys.schemas s ON o.schema_id = s.schema_id 
WHERE s.name IN ('dbo','[@ExecUser]') AND o.type ='P'
GROUP BY o.name
HAVING COUNT(s.name) > 1

DECLARE @Statements VARCHAR(8000)
SELECT @Statements = ''

SELECT @Statements = @Statements + 'EXEC [@Database]..sp_executesql N''DROP PROCEDURE [@ExecUser].' + o.objectname + '''; '
FROM @ObjectsWithDualOwners o

EXECUTE(@Statements)

SELECT @Statements = ''

DECLARE @ObjectsWithWrongOwner TABLE(objectname varchar(512))
INSERT INTO @ObjectsWithWrongOwner
SELECT o.name
FROM [@Database].sys.objects o
   INNER JOIN [@Database].sys.schemas s ON o.schema_id = s.schema_id 
WHERE s.name LIKE '[@ExecUser]'

SELECT @Statements = @Statements + 'EXEC [@Database]..sp_changeobjectowner ''[@ExecUser].' + o.objectname + ''', ''dbo''; '
FROM @ObjectsWithWrongOwner o

EXECUTE(@Statements) ");
				
                // Both tokens are prepared text spliced into the batch and into the dynamic
                // strings it builds, so the names appear literally in the generated DROP PROCEDURE
                // and sp_changeobjectowner calls.
                sqlToExecute.addPreparedString("@ExecUser", Environment.Common.DEFAULTSQLEXECUSERNAME);
                sqlToExecute.addPreparedString("@Database", Basic.PrepareStringSQL(sDatabase));
                Connection.ExecuteSQLString(sqlToExecute);

				Results oRs = null;
				// The schema hand-over is best effort: the empty catch lets the remaining steps
				// run even if it fails.
				try
				{
					sqlToExecute.Reset();
					sqlToExecute.Append("SELECT s.name FROM [@Database].sys.schemas s INNER JOIN [@Database].sys.database_principals p ON p.principal_id = s.principal_id AND p.name = '[@ExecUser]' and s.name <> '[@ExecUser]'");
					sqlToExecute.addPreparedString("@ExecUser", Environment.Common.DEFAULTSQLEXECUSERNAME);
					sqlToExecute.addPreparedString("@Database", sDatabase);

					if(Connection.ExecuteSQLStringWithRs(sqlToExecute, out oRs))
					{
						sqlAuthSchema.Reset();
						sqlAuthSchema.Append(@"ALTER AUTHORIZATION ON SCHEMA::[@Name] TO [@Name]");
						
						// ALTER AUTHORIZATION has no database prefix, so the connection switches
						// into sDatabase for the loop.
						string lDB = Connection.ChangeDatabase(sDatabase);
						try
						{
							while(oRs.HasMoreRecords())
							{
								sqlAuthSchema.ResetParams();
								sqlAuthSchema.addPreparedString("@Name", oRs.FieldValueString("name"));
								Connection.ExecuteSQLString(sqlAuthSchema);
								oRs.MoveNext();
							}
						}
						finally
						{
							Connection.ChangeDatabase(lDB);
						}
					}
					Connection.CloseResults(oRs);
				}
				catch(Exception){}
				//Drop any SQL users & all logins with DGExec in the name aka remove Coexec and any SQL logins that represent past versions of us
				sqlToExecute.Reset();
				sqlToExecute.Append("SELECT name FROM [@Database]..sysusers WHERE (issqluser=1 OR isaliased=1) AND name LIKE '%coexecu%'");
				sqlToExecute.addPreparedString("@Database", sDatabase);

				if (Connection.ExecuteSQLStringWithRs(sqlToExecute, out oRs))
				{
					sqlAuthSchema.Reset();
					sqlAuthSchema.Append("EXEC [@Database]..sp_dropuser [@User]");
					while (oRs.HasMoreRecords())
					{
						//Drop them
						String strUserName = oRs.FieldValueString(0);
						// An entry named as a backslash followed by the exec user name is removed
						// with sp_dropalias; every other match is removed with sp_dropuser.
						if (strUserName == "\\" + Environment.Common.DEFAULTSQLEXECUSERNAME)
						{
							SQLString sqlToExecute2 = new SQLString();
							sqlToExecute2.Append(@"EXEC [@Database]..sp_dropalias " + Basic.SQLQuotedString(Environment.Common.DEFAULTSQLEXECUSERNAME));
							sqlToExecute2.addPreparedString("@Database", sDatabase);

							Connection.ExecuteSQLString(sqlToExecute2);
						}
						else
						{
							sqlAuthSchema.ResetParams();
							sqlAuthSchema.addPreparedString("@Database", sDatabase);
							sqlAuthSchema.addString("@User", strUserName);

							Connection.ExecuteSQLString(sqlAuthSchema);
						}
						
						oRs.MoveNext();
					}
				}
				Connection.CloseResults(oRs);
				
				//Add COExec Back
				CreateDBExecUser(sDatabase);
			}

            /// <summary>
            /// Adds the login as a database user of the same name, then makes it a member of
            /// db_datareader and coreader. Each step swallows its own error, so an existing user or
            /// membership does not stop the later steps.
            /// </summary>
            public static void CreateDBReadUser(string sDatabase, string sUserName)
            {
                SQLString sQLString = new SQLString();

                try
                {
                    sQLString.Reset();
                    sQLString.Append("EXEC [@Database]..sp_adduser [@Login], [@User]");
                    sQLString.addPreparedString("@Database", sDatabase);
                    sQLString.addString("@Login", sUserName);
                    sQLString.addString("@User", sUserName);
                    Connection.ExecuteSQLString(sQLString);
                }
                catch (System.Exception)
                { }
				try
				{
					sQLString.Reset();
                    sQLString.Append("EXEC [@Database]..sp_addrolemember N'db_datareader', [@User]");
                    sQLString.addString("@User", sUserName);
                    sQLString.addPreparedString("@Database", sDatabase);
					Connection.ExecuteSQLString(sQLString);
				}
				catch (System.Exception)
				{ }
                try
                {
                    sQLString.Reset();
					sQLString.Append("EXEC [@Database]..sp_addrolemember N'coreader', [@User]");
                    sQLString.addString("@User", sUserName);
					sQLString.addPreparedString("@Database", sDatabase);
                    Connection.ExecuteSQLString(sQLString);
                }
                catch (System.Exception)
                { }
            }

            /// <summary>
            /// Creates the coreader role, ignoring an error if that fails, then grants it EXECUTE
            /// on a fixed set of procedures in one batch run from inside sDatabase.
            /// </summary>
            public static void CreateDBReadRole(string sDatabase)
            {
                SQLString sQLString = new SQLString();

                try
                {
                    sQLString.Reset();
                    sQLString.Append("EXEC [@Database]..sp_addrole @rolename = N'coreader'");
                    sQLString.addPreparedString("@Database", sDatabase);
                    Connection.ExecuteSQLString(sQLString);
                }
                catch (System.Exception)
                { }

                String lDB = Connection.ChangeDatabase(sDatabase);
                try
                {
                    sQLString.Reset();
                    sQLString.Append("GRANT EXECUTE ON [@Database]..[IC_InvLocationByWarehouse] TO [coreader]; ");
                    sQLString.Append("GRANT EXECUTE ON [@Database]..[SC_ContractRenew] TO [coreader]; ");
                    sQLString.Append("GRANT EXECUTE ON [@Database]..[AP_Console_Details] TO [coreader]; ");
                    sQLString.Append("GRANT EXECUTE ON [@Database]..[AP_Console_Main] TO [coreader]; ");
                    sQLString.Append("GRANT EXECUTE ON [@Database]..[AR_Console_Details] TO [coreader]; ");
                    sQLString.Append("GRANT EXECUTE ON [@Database]..[AR_Console_Main] TO [coreader]; ");
                    sQLString.Append("GRANT EXECUTE ON [@Database]..[AR_PriceLevelCustomers] TO [coreader]; ");
                    sQLString.Append("GRANT EXECUTE ON [@Database]..[AR_PriceLevelItems] TO [coreader]; ");
                    sQLString.addPreparedString("@Database", sDatabase);
                    Connection.ExecuteSQLString(sQLString);
                }
                catch (System.Exception)
                { }
                finally
                {
                    Connection.ChangeDatabase(lDB);
                }
            }

            /// <summary>
            /// Adds the exec user to sDatabase, sets its default database to the system database,
            /// and makes it db_owner. The session's SQL user name is used, unless it is the UseWA
            /// Windows-auth marker, in which case the default exec name is used. Unlike the read
            /// helpers, errors here propagate.
            /// </summary>
            public static void CreateDBExecUser(string sDatabase)
            {
                //Use the account that we are logged in with if we are under Windows Authentication instead...
                string sExecUser = Environment.Common.SqlUserName;
                if (sExecUser == "UseWA")
                {
                    // Create user dgexec with the db_owner role
					sExecUser = Environment.Common.DEFAULTSQLEXECUSERNAME;
                }

                SQLString sQLString = new SQLString();
                sQLString.Append("EXEC [@Database]..sp_adduser [@User]");
                sQLString.addPreparedString("@Database", sDatabase);
                sQLString.addString("@User", sExecUser);
                Connection.ExecuteSQLString(sQLString);

                sQLString.Reset();
                sQLString.Append("EXEC [@Database]..sp_defaultdb [@User], [@DefDB]");
                sQLString.addPreparedString("@Database", sDatabase);
                sQLString.addPreparedString("@DefDB", Environment.Common.SystemDatabaseName);
                sQLString.addString("@User", sExecUser);
                Connection.ExecuteSQLString(sQLString);

                sQLString.Reset();
				sQLString.Append("EXEC [@Database]..sp_addrolemember N'db_owner', N[@User]");
                sQLString.addPreparedString("@Database", sDatabase);
                sQLString.addString("@User", sExecUser);
                Connection.ExecuteSQLString(sQLString);
            }

            /// <summary>
            /// Runs Co_DBCCCheckDB from the system database for the named database and returns its
            /// Passed output; the previous database is restored even when the procedure throws.
            /// </summary>
            public static bool DataConsistencyCheck(string sDatabase)
            {
                String lDB = Connection.ChangeDatabase(Environment.Common.SystemDatabaseName);
                try
                {
                    Command lCmd = new Command();
                    lCmd.SetProcedure("Co_DBCCCheckDB");
                    lCmd.AddString("@vs_DBName", sDatabase);
                    lCmd.AddBool("@rb_Passed", false, Command.ParameterDirection.Output);
                    Connection.ExecuteCommand(lCmd);
                    return lCmd.ParameterBool("@rb_Passed");
                }
                finally
                {
                    Connection.ChangeDatabase(lDB);
                }
            }

            /// <summary>
            /// Restores a backup over sDatabase in place. It keeps the path and name of the
            /// database's current primary data file and reads the logical data and log names from
            /// the backup. It then restores WITH REPLACE, moving both files onto that path,
            /// rebuilds the database users, and repairs a dangling activity log synonym. Empty
            /// arguments make it return without doing anything.
            /// </summary>
            public static void Restore(string sBackupPath, string sDatabase)
            {
                SQLString lCmd = new SQLString();
                Results lRs = null;

                // Work runs from master, because SQL Server cannot restore a database the
                // connection is currently using.
                String lDB = Connection.ChangeDatabase(Environment.Common.MasterDatabaseName);
                try
                {
                    //Get database path, and strip db and file extensions            
                    if (String.IsNullOrEmpty(sBackupPath) || String.IsNullOrEmpty(sDatabase))
                        return;
                    // File 1 is the primary data file, and its physical path becomes the base for
                    // both restored files.
                    lCmd.Append("SELECT [filename] FROM [@Database]..sysfiles where fileid =1");
                    lCmd.addPreparedString("@Database", Basic.PrepareStringSQL(sDatabase));

                    String lPhysicalName = "";
                    if (Connection.ExecuteSQLStringWithRs(lCmd, out lRs))
                    {
                        lPhysicalName = lRs.FieldValueString("FileName");
                    }
                    Connection.CloseResults(lRs);

                    //Get the actual names from the backup
                    lCmd.Reset();
                    lCmd.Append("RESTORE filelistonly FROM disk = [@Path]");
                    lCmd.addString("@Path", sBackupPath);
                    String aDBName = "", aLogName = "";
                    try
                    {
                        if (Connection.ExecuteSQLStringWithRs(lCmd, out lRs))
                        {
                            // The file list is read by position: the first column of the first row
                            // is taken as the data file's logical name, and that of the second row
                            // as the log file's.
                            aDBName = lRs.FieldValueString(0);
                            lRs.MoveNext();
                            aLogName = lRs.FieldValueString(0);
                        }
                        Connection.CloseResults(lRs);
                    }
                    catch (Exception e)
                    {
                        throw new Exceptions.InformationalException(e.Message, e);
                    }

                    //Trim physical database name
                    int pos = lPhysicalName.LastIndexOf("/") + 1;
                    if (pos > 0) lPhysicalName = lPhysicalName.Substring(0, System.Math.Min(lPhysicalName.Length, pos - 1));
                    if (lPhysicalName.EndsWith(".mdf")) lPhysicalName = lPhysicalName.Substring(0, lPhysicalName.Length - 4);

                    // Actually do the restore
                    lCmd.Reset();
                    lCmd.Append("RESTORE DATABASE [@Database] From Disk = [@Path] WITH REPLACE, MOVE [@BackupDBName] TO '[@BackupPhysicalName].mdf', MOVE [@BackupLogName] TO '[@BackupPhysicalName]_log.LDF'");
                    lCmd.addPreparedString("@Database", Basic.PrepareStringSQL(sDatabase));
                    lCmd.addString("@BackupDBName", aDBName);
                    lCmd.addString("@BackupLogName", aLogName);
                    lCmd.addString("@Path", sBackupPath);
                    lCmd.addPreparedString("@BackupPhysicalName", Basic.PrepareStringSQL(lPhysicalName));

                    // The command timeout is raised to 7200 for the restore, and the previous
                    // value is put back in finally.
                    int lTimeoutDefault = Connection.SetCommandTimeout(7200);
                    try
                    {
                        Connection.ExecuteSQLString(lCmd);
                    }
                    catch (Exception e)
                    {
                        throw new Exceptions.InformationalException(e.Message, e);
                    }
                    finally
                    {
                        Connection.SetCommandTimeout(lTimeoutDefault);
                    }

                    if (sDatabase != Environment.Common.SystemDatabaseName)
                    {
                        try
                        {
                            // Users are rebuilt for every database except the system one. If the
                            // first attempt throws, it is retried once after a one-second pause,
                            // and a second failure propagates.
                            DropAndAddSQLUsers(sDatabase);
                        }
                        catch (Exception) // Exception type is undetermined for this operation
                        {
                            // Wait for awhile, maybe processes will free up allowing us to do this command
                            System.Threading.Thread.Sleep(1000);
                            DropAndAddSQLUsers(sDatabase);
                        }
                    }

					// Clean up broken activity log data associated to the company being restored
					Connection.ChangeDatabase(sDatabase);
					string sActivityLogDatabase;

					sActivityLogDatabase = Convert.ToString(Methods.GetRegValue(sDatabase, 0, Core.GetRegSubKeyText(REG_SUBKEY_ENUM.cfgSys), "ActivityLogDatabase"));
					if (string.IsNullOrEmpty(sActivityLogDatabase))
						sActivityLogDatabase = sDatabase + "Logs";

					if (Core.ActivityLogExists)
					{
						if (!General.DatabaseExists(sActivityLogDatabase))
						{
							// Remove the synonym
							lCmd.Reset();
							lCmd.Append(@"
IF EXISTS (SELECT * FROM sys.synonyms WHERE name = N'synActivityLogEvents')
BEGIN
	DROP SYNONYM dbo.synActivityLogEvents
END
");

							Connection.ExecuteSQLString(lCmd);

							// Set log level to off
							Methods.SetRegValue(sDatabase, 0, Core.GetRegSubKeyText(REG_SUBKEY_ENUM.cfgSys), "ActivityLogLevel", 0, new Methods.WriteCacheMethod(writeCache));
						}
					}
                }
                finally
                {
                    Connection.ChangeDatabase(lDB);
                }
            }
            /// <summary>
            /// True if msdb's backup history has a media entry with exactly this path, or if
            /// File.Exists finds the path. File.Exists checks from the application's machine, so it
            /// sees only paths reachable from there.
            /// </summary>
            public static bool BackupExists(string sBackupPath)
            {
                // Check msdb sysbackupmediafamily table at least as a start... not sure about alternate backup device cases though
                SQLString lCmd = new SQLString();
                lCmd.Append("SELECT 1 FROM msdb..backupmediafamily where physical_device_name=[@Path]");
                lCmd.addString("@Path", sBackupPath);

                Results lRs = null;
                bool retVal = Connection.ExecuteSQLStringWithRs(lCmd, out lRs) || System.IO.File.Exists(sBackupPath);

                Connection.CloseResults(lRs);
                return retVal;
            }

            public static void Backup(string sDatabase, string sBackupPath)
            {
                Backup(sDatabase, sBackupPath, true);
            }
            /// <summary>
            /// Any database other than CoSystem must exist and must not be one of the listed system
            /// or sample databases. When CoSystem exists, the database must also be listed in
            /// CoSystem..CoCompanies; no matching row throws ApplicationException. bOverwrite adds
            /// WITH INIT, so the backup replaces existing backup sets in the file instead of
            /// appending to them.
            /// </summary>
            public static void Backup(string sDatabase, string sBackupPath, bool bOverwrite)
            {
                //Validate the database is one of our clients
                if (sDatabase != "CoSystem")
                {
                    SQLString lCmd = new SQLString();
					lCmd.Append("IF EXISTS(SELECT 1 FROM master..sysdatabases WHERE DB_NAME(dbid) = 'CoSystem') SELECT dbid, DB_NAME(dbid) AS DB_NAME FROM master..sysdatabases WHERE DB_NAME(dbid) IN ( SELECT DBName FROM cosystem..cocompanies)  AND DB_NAME(dbid) NOT IN ('CoSystem' ,'tempdb','Northwind','AdventureWorks','pubs','Master','Model','msdb') AND NAME = [@Database] ORDER BY DB_NAME ELSE SELECT dbid, DB_NAME(dbid) AS DB_NAME FROM master..sysdatabases WHERE DB_NAME(dbid) NOT IN ('CoSystem' ,'tempdb','Northwind','AdventureWorks','pubs','Master','Model','msdb') AND NAME = [@Database] ORDER BY DB_NAME");
                    lCmd.addString("@Database", sDatabase);
                    Results lRs = null;
                    if (!Connection.ExecuteSQLStringWithRs(lCmd, out lRs))
                        throw new ApplicationException("Database " + sDatabase + " doesn't exist or is not an e-automate company database.  The database must exist to create a backup.");
                    Connection.CloseResults(lRs);
                }

                //Optionally overwrite the previous backup with new option..
                String lOption = "";
                if (bOverwrite)
                    lOption = "WITH INIT";

                SQLString lCmd2 = new SQLString();
                // [@Options] is spliced in as text, so an empty option leaves a plain BACKUP
                // DATABASE ... TO DISK statement.
                lCmd2.Append("BACKUP DATABASE [@Database] to Disk = [@Path] [@Options]");
                lCmd2.addPreparedString("@Database", sDatabase);
                lCmd2.addString("@Path", sBackupPath);
                lCmd2.addPreparedString("@Options", lOption);

                int lTimeoutDefault = Connection.SetCommandTimeout(7200);
                try
                {
                    Connection.ExecuteSQLString(lCmd2);
                }
                catch (Exception e)
                {
                    throw new Exceptions.InformationalException(e.Message, e);
                }
                finally
                {
                    Connection.SetCommandTimeout(lTimeoutDefault);
                }
            }

            public static SQLConnectionInfo[] GetCurrentConnections(string sDatabase)
            {
                return GetCurrentConnections(sDatabase, true);
            }
            /// <summary>
            /// Lists server processes using the database, skipping CHECKPOINT and any process whose
            /// host process ID equals this process's ID. With bDistinctHostName, rows are ordered
            /// by host and only the first of each run of equal host names is kept. For example,
            /// A/51, A/52 and B/60 give A/51 and B/60.
            /// </summary>
            public static SQLConnectionInfo[] GetCurrentConnections(string sDatabase, bool bDistinctHostName)
            {
                Results lRs = null;
                SQLString lCmd = new SQLString();
                List<SQLConnectionInfo> lOut = new List<SQLConnectionInfo>();

                lCmd.Append("SELECT hostname, spid FROM master..sysprocesses WHERE cmd <> 'CHECKPOINT' AND dbid = db_id ([@Database]) AND hostprocess <> [@HostProcessID] ORDER BY hostname");
                lCmd.addString("@Database", sDatabase);
                lCmd.addInt("@HostProcessID", System.Diagnostics.Process.GetCurrentProcess().Id);
                if (Connection.ExecuteSQLStringWithRs(lCmd, out lRs))
                {
                    SQLConnectionInfo lCurr;
                    string lPrevHost = "";
                    while (lRs.HasMoreRecords())
                    {
                        if (!bDistinctHostName || !(lPrevHost == lRs.FieldValueString("hostname").Trim()))
                        {
                            lCurr = new SQLConnectionInfo();
                            lPrevHost = lRs.FieldValueString("hostname").Trim();
                            lCurr.HostName = lPrevHost;
                            lCurr.SPID = lRs.FieldValueForceInt("spid");
                            lOut.Add(lCurr);
                        }
                        lRs.MoveNext();
                    }
                }
                Connection.CloseResults(lRs);
                return lOut.ToArray();
            }

            /// <summary>
            /// Returns: Whether e-automate application is executing on the same machine as the SQL Server
            /// </summary>
            public static bool IsAppExecutingOnDBServer
            {
                // Computed once per process by comparing the server's physical NetBIOS name with
                // this machine's name, using a case-sensitive string comparison.
                get
                {
                    if (_iIsAppExecutingOnDBServer == -1)
                    {
                        _iIsAppExecutingOnDBServer = (Connection.GetSingleDBValueNZString("SELECT SERVERPROPERTY('ComputerNamePhysicalNetBIOS') AS MachineName") == System.Environment.MachineName) ? 1 : 0;
                    }

                    return (_iIsAppExecutingOnDBServer == 1);
                }
            }

            /// <summary>
            /// Reads cmptlevel from master's sysdatabases and maps it to the enum; an unlisted
            /// level or an unknown database gives SQL_NOTKNOWN.
            /// </summary>
            public static enmDQLDBCompatibilityLevel GetDBCompatibilityLevel(string sDatabase)
            {
                enmDQLDBCompatibilityLevel enReturn = enmDQLDBCompatibilityLevel.SQL_NOTKNOWN;
                Results lRs = null;

                SQLString lSQL = new SQLString();
                lSQL.Append("SELECT Status, cmptlevel FROM Master.dbo.sysdatabases  WHERE name = [@DBName]");
                lSQL.addString("@DBName", sDatabase, 0 );

                if (Connection.ExecuteSQLStringWithRs(lSQL, out lRs))
                {
                    switch (lRs.FieldValueForceInt("cmptlevel").ToString())
                    {
                        case "70":
                            enReturn = CompanyDBUtils.enmDQLDBCompatibilityLevel.SQL_70;
                            break;
                        case "80":
                            enReturn = CompanyDBUtils.enmDQLDBCompatibilityLevel.SQL_2000;
                            break;
                        case "90":
                            enReturn = CompanyDBUtils.enmDQLDBCompatibilityLevel.SQL_2005;
                            break;
                        case "100":
                            enReturn = CompanyDBUtils.enmDQLDBCompatibilityLevel.SQL_2008;
                            break;
						case "110":
							enReturn = CompanyDBUtils.enmDQLDBCompatibilityLevel.SQL_2012;
							break;
						case "120":
							enReturn = CompanyDBUtils.enmDQLDBCompatibilityLevel.SQL_2014;
							break;
						default:
                            enReturn = CompanyDBUtils.enmDQLDBCompatibilityLevel.SQL_NOTKNOWN;
                            break;
                    }

                    Connection.CloseResults(lRs);
                }

                return enReturn;
            }

            /// <summary>
            /// Passes the enum's integer to sp_dbcmptlevel; for example, SQL_2008 is sent as 100.
            /// </summary>
            public static void SetDBCompatibilityLevel(string sDatabase, enmDQLDBCompatibilityLevel enDBCompatibility)
            {
                int iDBCompatibility = (int)enDBCompatibility;

                Command lCmd = new Command();
                lCmd.SetProcedure("sp_dbcmptlevel", 2);
                lCmd.AddString("@dbname", sDatabase, 128);
                lCmd.AddInt("@new_cmptlevel", iDBCompatibility);

                Connection.ExecuteCommand(lCmd);
            }

            /// <summary>
            /// Lists every process on the database without host de-duplication and kills each by
            /// spid. KillProcess only traces a failure, so one failed kill does not stop the rest.
            /// </summary>
            public static void KillAllConnectionsToDatabase(string sDatabase)
            {
                SQLConnectionInfo[] lSpids = GetCurrentConnections(sDatabase, false);
                if (lSpids.Length != 0)
                {
                    for (int i = 0; (i <= (lSpids.Length - 1)); i++)
                    {
                        KillProcess(lSpids[i].SPID);
                    }
                }
            }

            private static void KillProcess(int iProcessID)
            {
                string strSql = "kill " + iProcessID;

                try
                {
                    Connection.Execute(strSql);
                }
                catch (System.Exception Ex)
                {
                    System.Diagnostics.Trace.WriteLine(Ex.Message);
                }
            }
            /// <summary>
            /// Stores the backup folder as the BackupDir string value in CoSystem..SysRegValues,
            /// updating the existing row or inserting one with Type S.
            /// </summary>
            public static void SaveBackupPath(string sServerName, string sPath)
            {
                Results oResults = null;
                SQLStatement oSQL = new SQLStatement();
                oSQL.Reset("CoSystem..SysRegValues");
                oSQL.addString("Value", sPath);

                if (Connection.GetResults("SELECT 1 FROM CoSystem..SysRegValues WHERE [Name] = 'BackupDir'", ref oResults))
                {
                    Connection.CloseResults(oResults);
                    oSQL.Where.Append("Name = 'BackupDir' AND Type = 'S'");
                    Connection.ExecuteStatement(oSQL, SQLStatement.StatementType.Update);
                }
                else
                {
                    Connection.CloseResults(oResults);
                    oSQL.addString("Name", "BackupDir");
                    oSQL.addString("Type", "S");
                    Connection.ExecuteStatement(oSQL, SQLStatement.StatementType.Insert, false);
                }
            }
            public static string GetBackupPath(string sServerName)
            {
                return GetBackupPath(sServerName, false);
            }
            /// <summary>
            /// Returns the saved BackupDir unless bRestoreSQLDefault is set or nothing is saved;
            /// otherwise it reads SQL Server's registry through xp_regread. For a named instance
            /// such as HOST\INST, the instance's registry folder is looked up first and its
            /// BackupDirectory read. A default instance, or a failed lookup, reads the default
            /// MSSQLServer key instead. A path from the registry gets a trailing backslash; a saved
            /// path is returned as stored.
            /// </summary>
            public static string GetBackupPath(string sServerName, bool bRestoreSQLDefault)
            {
                Results oResults = null;
                SQLString oSQL = new SQLString();
                string sPath = "";

                if (!bRestoreSQLDefault)
                {
                    oSQL.Reset();
                    oSQL.Append("SELECT Value FROM CoSystem..SysRegValues WHERE Name = 'BackupDir' AND Type = 'S'");
                    if (Connection.ExecuteSQLStringWithRs(oSQL, out oResults))
                    {
                        sPath = oResults.FieldValueString("Value");
                    }
                    Connection.CloseResults(oResults);
                }

                if (sPath == "")
                {
                    string sInstanceName = "";
                    string sVersion = "";

                    bool bNamedInstance = (sServerName.IndexOf('\\') > 0);
                    oSQL.Reset();
                    if (bNamedInstance)
                    {
                        sInstanceName = sServerName.Substring(sServerName.IndexOf('\\') + 1);
                        oSQL.Append("EXEC Master..xp_regread N'HKEY_LOCAL_MACHINE', N'SOFTWARE\\Microsoft\\Microsoft SQL Server\\Instance Names\\SQL\\', N" + Basic.SQLQuotedString(sInstanceName));
                        if (Connection.ExecuteSQLStringWithRs(oSQL, out oResults))
                        {
                            // xp_regread returns the value name and its data, and column 1 holds
                            // the data.
                            sVersion = oResults.FieldValueString(1);
                        }
                        Connection.CloseResults(oResults);

                        oSQL.Reset();
                        if (sVersion.Length > 0)
                        {
                            oSQL.Append("EXEC Master..xp_regread N'HKEY_LOCAL_MACHINE', N'SOFTWARE\\Microsoft\\Microsoft SQL Server\\" + Basic.PrepareStringSQL(sVersion) + "\\MSSQLServer\\', N'BackupDirectory'");
                        }
                        else
                        {
                            oSQL.Append("EXEC Master..xp_regread N'HKEY_LOCAL_MACHINE', N'SOFTWARE\\Microsoft\\MSSQLServer\\MSSQLServer\\', N'BackupDirectory'");
                        }
                    }
                    else
                    {
                        oSQL.Reset();
                        oSQL.Append("EXEC Master..xp_regread N'HKEY_LOCAL_MACHINE', N'SOFTWARE\\Microsoft\\MSSQLServer\\MSSQLServer\\', N'BackupDirectory'");
                    }
                    if (Connection.ExecuteSQLStringWithRs(oSQL, out oResults))
                    {
                        sPath = oResults.FieldValueString(1) + "\\";
                    }
                    Connection.CloseResults(oResults);
                }
                return sPath;
            }
		}
	}
}
