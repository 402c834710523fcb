using System;
using DG.Environment;
using static DG.Common.Diagnostics.EventLog;
using System.Collections.Generic;
using DG.Exceptions;
using System.Diagnostics;

namespace DG.Utils
{
	/// <summary>
	/// Process-wide static hub that routes errors, messages and questions to whatever handlers the
	/// host has attached. Every handler and stored value is shared by all callers.
	/// </summary>
	public class ErrMod
	{
		private const string ME_NAME = "ErrMod";

		  // The error event
        public static event DGErrorEventHandler Error;

        /// <summary>
        /// Raises Error for the attached handlers and then writes to the activity relay. When no
        /// Error handler is attached, it logs and throws instead, so an error is never silently
        /// dropped.
        /// </summary>
        protected static void OnError(DGErrorEventArgs args)
        {
            if (Error != null)
            {
                // A user-requested report goes to the log only when the user typed notes, and it
                // is flagged verbose. Every other exception is always logged.
                if ((args.e as UserRequestedInputException) != null)
                {
                    Error(args);

                    if (!string.IsNullOrEmpty(args.UserNotes))
                    {
                        OnActivityLogRelay(true, EventLogEntryType.Error, "User issue report.", args.UserNotes);
                    }

                    return;
                }
                else
                {
                    Error(args);
                    // The log description is the exception message. The additional data is the
                    // full exception text, with " User notes: ..." appended only when notes exist.
                    OnActivityLogRelay(false, EventLogEntryType.Error, args.e.Message, string.Format("{0}{1}", args.e.ToString(), !string.IsNullOrEmpty(args.UserNotes) ? " User notes: " + args.UserNotes : ""));
                    return;
                }
            }
            // This is reached only when no Error handler is attached, and the throw escapes to the
            // caller of DisplayError.
            Exception newe = new ApplicationException("An error has occured but no error handler was specified.  The application you are using may shut down.  Additional Information: " + args.e.Message + "\n" + args.FormattedMessage);
            // The entry is logged before the throw, because nothing after the throw runs.
            OnActivityLogRelay(false, EventLogEntryType.Error, newe.Message, "");

            throw newe;
        }

		[Obsolete("Method is obsolete, use the other overload")]
        public static void Init(string sClientSystemInfo, DateTime dtReferenceTime)
        {
            // This overload turns the info string into the SQL-connected flag by a substring test.
            // It ignores the reference time and clears the extra info to null.
            Init(sClientSystemInfo.Contains("Company"), null);
        }

        // Custom event arguments passed to the error event.
        public class DGErrorEventArgs : EventArgs
        {
            public Exception e;
            public string FormattedMessage;
            public string UserNotes = null;
        }

		public enum DGDialogButton 
		{
			Ok,
			Cancel,
			Yes,
			No
		}

        public delegate DGDialogButton BLMessageRelayEvent(string sPrompt);
        public static event BLMessageRelayEvent MessageRelay;

        /// <summary>
        /// Returns the button chosen by the relay. Throws when no relay is attached, so the message
        /// is never lost without notice.
        /// </summary>
        public static DGDialogButton DisplayInfo(string sPrompt)
        {
            if (MessageRelay != null)
                return MessageRelay(sPrompt);
            else
                throw new System.ApplicationException("No message relay handler was attached to relay the message: " + sPrompt);
        }

        public delegate DGDialogButton BLQuestionRelayEvent(string sPrompt);
        public static event BLQuestionRelayEvent QuestionRelay;

        /// <summary>
        /// Same contract as DisplayInfo, but through the question relay.
        /// </summary>
        public static DGDialogButton DisplayQuestion(string sPrompt)
        {
            if (QuestionRelay != null)
                return QuestionRelay(sPrompt);
            else
                throw new System.ApplicationException("No question relay handler was attached to relay the question: " + sPrompt);
        }
        // define an error event handler.
        public delegate void DGErrorEventHandler(
            DGErrorEventArgs args);

        private static Dictionary<string, string> _dctExtraInfo;
        private static bool _bSQLConnected;

        /// <summary>
        /// Created on first read, so this property never returns null, even after Init was given
        /// null.
        /// </summary>
        public static Dictionary<string, string> ExtraInfo
        {
            get
            {
                if (_dctExtraInfo == null)
                    _dctExtraInfo = new Dictionary<string, string>();

                return _dctExtraInfo;
            }
        }

        /// <summary>
        /// Initializes the client system info passed to the error handler.
        /// Allows access to other industry-specific data
        /// 
        /// </summary>
        /// <param name="bSQLConnected">Whether a SQL connection is available</param>
        /// <param name="dctExtraInfo">The dict of additional data</param>
        public static void Init(bool bSQLConnected, Dictionary<string, string> dctExtraInfo)
        {
            // Keeps the caller's dictionary reference, not a copy, so later changes by the caller
            // show up in GetClientInfo().
            _dctExtraInfo = dctExtraInfo;
            _bSQLConnected = bSQLConnected;
            
        }

        // Adds an error event handler if none is attached.  Insures that we never attach twice.
        public static void DefaultErrorHandlerAttach(DGErrorEventHandler handler)
        {
            // Attaches only when no handler at all is attached. A different second handler is also
            // ignored.
            if (Error == null)
            {
                Error += handler;
            }
        }

        // Removes an error event handler
        public static void DefaultErrorHandlerClear(DGErrorEventHandler handler)
        {
            // Removes only the given handler and leaves any others attached.
            if (Error != null)
            {
                Error -= handler;
            }
        }

        // Removes all error event handlers.
        public static void ClearHandlers()
        {
            // Assigning null inside the declaring class clears the whole invocation list, so each
            // loop body runs at most once.
            while (Error != null)
            {
                Error = null;
            }

            // Clear the event relaying
            while (MessageRelay != null)
            {
                MessageRelay = null;
            }

            while (QuestionRelay != null)
            {
                QuestionRelay = null;
            }
        }

        /// <summary>
        /// Gets the client Info that will be used when displaying and logging error messages to users
        /// </summary>
        /// <returns></returns>
        public static String GetClientInfo(bool bSqlConnected)
        {
            return GetClientInfo(bSqlConnected, false);
        }

        /// <summary>
        /// Gets the client Info that will be used when displaying and logging error messages to users
        /// </summary>
        /// <returns></returns>
        public static String GetClientInfo(bool bSqlConnected, bool bIncludeAssemblyList)
        {
            // <summary>Build the client info string to display and log</summary>
            string strClientInfo = string.Empty;

            string strFileDescription = "";

            try
            {
                // Any failure reading the top assembly's version info leaves the description
                // empty. The catch lets the client info still be built.
                System.Diagnostics.FileVersionInfo dgClientFileInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(DG.Environment.Common.GetTopMostAssembly().Location);
                strFileDescription = dgClientFileInfo.FileDescription;
            }
            catch { };

            DateTime dateTimeLinkerTimestamp;
            // The file description is used as the build date when it parses as a date. Otherwise
            // the linker timestamp is used.
            if (!DateTime.TryParse(strFileDescription, out dateTimeLinkerTimestamp))
                dateTimeLinkerTimestamp = DG.Environment.Common.LinkerTimestamp;
             
            // If we are logged in then add the username and company to the client info
            strClientInfo = Resources.Strings.StringGet(ME_NAME, "Application", Resources.Ops.Capitalize) + " " + Environment.Common.ExecutingAppName + ", "
                + Resources.Strings.StringGet(ME_NAME, "Version", Resources.Ops.Capitalize) + " " + Environment.Common.ExecutingAppVersionString(4)
                + "\r\n"
                + (Environment.Common.SqlServerName.Length > 0 ? Resources.Strings.StringGet(ME_NAME, "Server", Resources.Ops.Capitalize) + " " + Environment.Common.SqlServerName + " (Version " + Environment.Common.SqlVersionString + ")\r\n" : "")
                + (Environment.Common.CompanyDatabase.Length > 0 ? Resources.Strings.StringGet(ME_NAME, "Database", Resources.Ops.Capitalize | Resources.Ops.Plural) + " " + Environment.Common.CompanyDatabase + " (Version " + Environment.Common.DBVersionString + "." + Environment.Common.DBVersionScriptMinor + ")\r\n" : "")
                + Resources.Strings.StringGet(ME_NAME, "OSUser", Resources.Ops.Capitalize) + " " + System.Environment.UserName + ", "
                + Resources.Strings.StringGet(ME_NAME, "Workstation", Resources.Ops.Capitalize) + " " + System.Environment.MachineName + ", "
                + Resources.Strings.StringGet(ME_NAME, "OSDomain", Resources.Ops.Capitalize) + " " + System.Environment.UserDomainName +
				"\r\n"
                + Resources.Strings.StringGet(ME_NAME, "OS", Resources.Ops.Capitalize) + " " + System.Environment.OSVersion.VersionString
				+ "\r\n"
				+ Resources.Strings.StringGet(ME_NAME, "ProcessBitness", Resources.Ops.Capitalize) + " " + Environment.Common.ExecutingProcessBitness.ToString() + ", "
				+ Resources.Strings.StringGet(ME_NAME, "OSBitness", Resources.Ops.Capitalize) + " " + Environment.Common.OSBitness.ToString() + ", "
                + Resources.Strings.FormatString("ProcessID", Resources.Ops.Capitalize) + " " + Process.GetCurrentProcess().Id.ToString()
                + "\r\n"
                + Resources.Strings.StringGet(ME_NAME, "BuildDate", Resources.Ops.Capitalize) + " " + dateTimeLinkerTimestamp.ToShortDateString()
				+ "\r\n"
				+ System.Threading.Thread.CurrentThread.CurrentCulture.Name + ",  " + System.Threading.Thread.CurrentThread.CurrentUICulture.Name
                +"\r\n";

            // We can add the following information if it has been passed in
            if (bSqlConnected)
            {
                // User and company are added only when the caller reports a SQL connection.
                strClientInfo += Resources.Strings.StringGet(ME_NAME, "User", Resources.Ops.Capitalize ) + " " + Environment.Common.AppUserName + ", "
                    + Resources.Strings.StringGet(ME_NAME, "Company", Resources.Ops.Capitalize) + " " + Environment.Common.Company + "\r\n";
            }

            if (bIncludeAssemblyList)
            {
                strClientInfo += Resources.Strings.StringGet(ME_NAME, "LoadedAssemblies", Resources.Ops.Capitalize) 
                    + "\n" + Environment.Common.GetLoadedAssemblyList();
            }

            return strClientInfo;
        }

        /// <summary>
        /// Gets the client Info that will be used when displaying and logging error messages to users
        /// </summary>
        /// <returns></returns>
        public static String GetClientInfo()
        {
            // Unlike the plain-text overloads, this one returns XML built from the values stored
            // by Init. FormatError uses it.
            return Environment.Common.GetClientInfoXML(_bSQLConnected, _dctExtraInfo);
        }

        // Load an error report into the logfile
        public static void LogError(String strAdditionalInfo)
        {
            LogError(null, strAdditionalInfo);
        }

        public static void LogError(Exception e)
        {
            LogError(e, string.Empty);
        }

        public static void LogError(Exception e, string strAdditionalInfo)
        {
			string strMessage = FormatError(e, strAdditionalInfo);
			System.Diagnostics.EventLog.WriteEntry(Environment.Common.ExecutingAppName, strMessage, System.Diagnostics.EventLogEntryType.Error);

			// With a null exception, the relay description falls back to the additional info and
			// the data is empty.
			OnActivityLogRelay(false, EventLogEntryType.Error, e != null ? e.Message : strAdditionalInfo, e != null ? e.ToString() : string.Empty);
		}
		public static event ActivityLogRelayHandler ActivityLogRelay;

		public static bool ActivityLogRelayAttached { get { return ActivityLogRelay != null; } }

		/// <summary>
		/// Does nothing when no relay is attached. The verbose flag is passed through unchanged.
		/// </summary>
		protected static void OnActivityLogRelay( bool bVerbose, System.Diagnostics.EventLogEntryType enEventClass, 
			string sDescription, string sAdditionalData )
		{
			if( ActivityLogRelay != null )
				ActivityLogRelay( bVerbose, enEventClass, sDescription, sAdditionalData );

		}
		/// <summary>
		/// This code handles a specific exception.
		/// </summary>
		public static void DisplayError(System.Exception e)
		{
			DisplayError(e, string.Empty);
		}

		/// <summary>
		/// This code handles a specific exception.
		/// </summary>
		public static void DisplayError(System.Exception e, string strAdditionalInfo)
		{
			// <summary>assign our error to our error class so we can access it</summary>
			DGErrorEventArgs args = new DGErrorEventArgs();
			args.e = e;
			// Built before the handlers run, so the client info reflects the moment of the error.
			args.FormattedMessage = FormatError(e, strAdditionalInfo);

			OnError(args);
		}

		/// <summary>
		/// The additional info, when given, comes first. After it comes the client info XML,
		/// wrapped between two rule lines, and then the exception text when there is one.
		/// </summary>
		private static string FormatError(System.Exception e, string strAdditionalInfo)
		{
			string strOutMessage = "\r\n[-------------------------------------------------------]\r\n" 
                    + GetClientInfo()
					+ "\r\n[-------------------------------------------------------]\r\n";

			if (!string.IsNullOrEmpty(strAdditionalInfo))
			{
				strOutMessage = "\r\n" + strAdditionalInfo    + strOutMessage;
			}

			if (e != null)
			{
				strOutMessage += e.ToString() + "\r\n";
			}

			return strOutMessage;
		}

    }
}
