using System;
using System.Collections.Generic;
using System.Linq;

using System.Reflection;

using DG.DB;
using DG.Common.Utils;
using static DG.Common.Utils.TrackedThreads;

namespace DG.DB
{
    public class StaticConnectionStorageWeb
    {
        #region | Local variables |

        private const string _conKey = "MyContextConnection";

        #endregion

        #region | Static methods |

        /// <summary>
        /// Returns true only when a new ConnectionClass was created and stored for this request,
        /// and false when an existing one is reused. The caller prepares and opens a connection
        /// only when this returns true, so a reused connection is never prepared twice.
        /// </summary>
        public static bool getDBCon(out ConnectionClass retVal)
        {
            // Reuse the connection if it's there
            if (System.Web.HttpContext.Current.Items.Contains(_conKey))
            {
                // If the key is present but holds null, it is removed so the Add further down does
                // not throw on a duplicate key.
                if (System.Web.HttpContext.Current.Items[_conKey] != null)
                {
                    retVal = (ConnectionClass)System.Web.HttpContext.Current.Items[_conKey];
                    return false;
                }
                else
                {
                    //Remove the ket in case its null
                    System.Web.HttpContext.Current.Items.Remove(_conKey);
                }
            }

            // Connection should be added even if its open is not successful.
            // This caters for disconnections in case of faulty database connections
            retVal = new ConnectionClass();
            // The new connection is stored before anyone tries to open it. A failed open still
            // leaves an entry that CloseConnection can find and close at the end of the request.
            System.Web.HttpContext.Current.Items.Add(_conKey, retVal);

            return true;
        }

        /// <summary>
        /// Reports whether this request already holds a connection, without creating one. A key
        /// that holds null counts as no connection.
        /// </summary>
        internal static bool HaveDBCon()
        {
            if (System.Web.HttpContext.Current.Items.Contains(_conKey) && System.Web.HttpContext.Current.Items[_conKey] != null)
                return true;
            return false;
        }

        /// <summary>
        /// Closes the request's connection and removes its key, so the next use within the same
        /// request creates a fresh connection.
        /// </summary>
        public static void CloseConnection()
        {
            // Remove the connection from the HTTP context:
            if (System.Web.HttpContext.Current.Items.Contains(_conKey))
            {
                ((ConnectionClass)System.Web.HttpContext.Current.Items[_conKey]).CloseConnection();
                System.Web.HttpContext.Current.Items.Remove(_conKey);
            }
        }

        /// <summary>
        /// Credentials are kept in HttpContext.Items, so they last for one request only. Every
        /// request must set them again before a connection is prepared.
        /// </summary>
        internal static void SetCred(string sName, string sValue)
        {
            if (System.Web.HttpContext.Current.Items.Contains(sName))
                System.Web.HttpContext.Current.Items[sName] = sValue;
            else
                System.Web.HttpContext.Current.Items.Add(sName, sValue);
        }

        internal static string GetCred(string sName)
        {
            // A missing key gives an empty string, not null. Callers that parse this value fall
            // back to their defaults, for example 0 for the timeout and false for the flags.
            if (System.Web.HttpContext.Current.Items.Contains(sName))
                return (string)System.Web.HttpContext.Current.Items[sName];
            else
                return "";
        }

        #endregion
    }

    /// <summary>
    /// Summary description for Connection
    /// </summary>
    /// 
    /// <example>
    /// Connection.OpenConnection("MACHINE\SQLSERVER", "dbname", "uname", "pword", "MyApp");
    /// if (Connection.GetSingleDBValueInt("SELECT count(*) FROM orders"))
    /// {
    ///     Connection.ExecuteSQLString(new SQLString("DELETE FROM orders"));
    ///     Connection.Execute("DELETE FROM myothertable");
    /// }
    /// </example>
    public class Connection
    {
        /// <summary>
        /// The callback receives the same dictionary that was passed to
        /// BeginExecuteSQLStringWithRS. It may hold "rs", "dbthreadex" and "callback".
        /// </summary>
        public delegate void ExecuteSQLStringWithRSCallback(Dictionary<string, object> stateObject);

        /// <summary>
        /// Flags of the database actions an operation asks rights for.
        /// </summary>
        [Flags]
        public enum DatabaseActions { eSelect = 1, eUpdate = 2, eInsert = 4 }

        public static void CloseConnections()
        {
            // New connections stop opening on their own before the existing ones are closed.
            // Threads that ask for a connection afterwards get one that is prepared but not
            // opened.
            _bOpenNewConnections = false;
            if (IsWeb)
            {
                throw new NotSupportedException("This method signature is not supported from a web context.");
            }
            else
            {
                StaticConnectionStorageApp.CloseConnections();
            }
        }

        /// <summary>
        /// Always returns 0, even though the storage returns a count. Open-on-demand is switched
        /// off once the last thread connection is closed, which is when the count becomes 0.
        /// </summary>
        public static int CloseConnection(int iThreadKey)
        {
            if (IsWeb)
            {
                throw new NotSupportedException("This method signature is not supported from a web context.");
            }
            else
            {
                int count = StaticConnectionStorageApp.CloseConnection(iThreadKey);
                _bOpenNewConnections = (count > 0);
            }

            return 0;
        }

        /// <summary>
        /// This is the second half of internal thread handling for connection classes.  It should be called at the
        /// end of each connection use thread by an event handler.  The second half is needed because context handlers
        /// will be gone by the time the database threads exit.  If you are managing the thread yourself, you don't need
        /// to use this.  Just call CloseConnection before exiting the thread like normal.
        /// </summary>
        /// <param name="thread"></param>
        /// <param name="args"></param>
        public static void CloseConnection(DG.Common.Utils.TrackedThreads.TrackedThread thread, object[] args)
        {
            // Worker threads exist only in client apps, so this thread-exit overload is refused in
            // a web context.
            if (IsWeb)
            {
                throw new NotSupportedException("This method signature is not supported from a web context.");
            }

            StaticConnectionStorageApp.CloseConnection(thread, args);
        }

        /// <summary>
        /// Run SQLString with ExecuteSQLStringWithRs asynchronously.  This method will return before results are
        /// available.  Instead of dealing with the results directly, provide a callback object to be invoked when
        /// database query is complete.
        /// </summary>
        /// <param name="callback"></param>
        /// <param name="stateObject"></param>
        /// <param name="sq"></param>
        /// <returns></returns>
        public static DG.Common.Utils.TrackedThreads.TrackedThread BeginExecuteSQLStringWithRS(ExecuteSQLStringWithRSCallback callback, Dictionary<string, object> stateObject, SQLString sq)
        {
            // The callback is kept in the state dictionary so the exit handler can find it through
            // args[0]. If the dictionary already holds a "callback" key, Add throws before any
            // thread starts.
            stateObject.Add("callback", callback);

            DG.Common.Utils.TrackedThreads.TrackedThread thread = DBThread.CreateWorkerThread("BeginExecuteSQLStringWithRS",
                delegate()
                {
                    //Invoke database command and save results in callback state object
                    Results rs = null;
                    // This runs on the worker thread, so _DBCon gives that thread's own
                    // connection. It is prepared and opened from the stored credentials only when
                    // prepping is enabled.
                    _DBCon.ExecuteSQLStringWithRs(sq, out rs);
                    // "rs" is added only if the query did not throw. EndExecuteSQLStringWithRS
                    // relies on the missing key to tell that no results exist.
                    stateObject.Add("rs", rs);
                }, new object[] { stateObject }
                );

            //Invoke the callback when the thread exits
            thread.ThreadExit += new DG.Common.Utils.TrackedThreads.TrackedThread.ThreadExitHandler(BeginExecuteSQLStringWithRS_dbThreadExit);

            //Start command on worker thread
            thread.Start();

            return thread;
        }

        //Records any error from the worker thread and invokes the callback.
        private static void BeginExecuteSQLStringWithRS_dbThreadExit(TrackedThread thread, Exception ex, object[] args)
        {
            // The handler detaches itself so the callback runs only once for this thread.
            thread.ThreadExit -= BeginExecuteSQLStringWithRS_dbThreadExit;

            Dictionary<string, object> stateObject = (Dictionary<string, object>)args[0];

            // Any exception from the worker is stored rather than thrown here, because the exit
            // handler runs outside the caller's stack. EndExecuteSQLStringWithRS throws it again.
            if (ex != null)
                stateObject.Add("dbthreadex", ex);

            // The callback runs on whatever thread raises ThreadExit, not on the thread that
            // called BeginExecuteSQLStringWithRS.
            ExecuteSQLStringWithRSCallback callback = (ExecuteSQLStringWithRSCallback)stateObject["callback"];
            callback(stateObject);
        }

        /// <summary>
        /// Returns true only when results exist and have at least one record. When the worker
        /// thread failed, the stored exception is thrown again instead.
        /// </summary>
        public static bool EndExecuteSQLStringWithRS(Dictionary<string, object> stateObjects, out Results rs)
        {
            // Return false if execution failed
            rs = null;
            bool bHasRecords = false;
            if (stateObjects.ContainsKey("rs"))
            {
                rs = (Results)stateObjects["rs"];
                // Records are checked before the exception. When both exist, rs is already
                // assigned when the throw happens.
                bHasRecords = rs.HasMoreRecords();
            }

            // Check for an exception on DB thread by asking for a rethrow
            if (stateObjects.ContainsKey("dbthreadex"))
            {
                throw DG.Exceptions.Utils.ReissuedException((Exception)stateObjects["dbthreadex"]);
            }

            return bHasRecords;
        }

        public static void EnableReconnectPrompting(ConnectionClass.PromptProcedure procAskUser)
        {
            _DBCon.EnableReconnectPrompting(procAskUser);
        }

        //Class delay loading static initializer for connections.  Should already be done, but it's safe to
        //put it here for now.  Must not be accessing objects in the DB namespace from the static initializer.
        static Connection()
        {
            //Configure namespace level stuff and setup as needed.  Static constuctor is called for us.
            if (!_bInitialized)
            {
                // These defaults stay in effect until PrepConnections or OpenConnection runs: no
                // prepping, no automatic open, and a command timeout of 240 seconds.
                _bPrepConnections = false;
                _bOpenNewConnections = false;
                // 240 seconds is a 4 minute timeout, the same default that GetPrivateConnection
                // uses.
                _iCommandTimeout = DG.DB.Utils.Basic.DEFAULT_COMMAND_TIMEOUT;

                // The flags are stored through GetCred and SetCred. In a web context they land in
                // the current request's Items, so later requests read them as unset.
                _bInitialized = true;
            }

            //For non-web apps, register the power mode handler with the app connection storage
            if (!IsWeb)
            {
                // The power handler is handed over through a settings dictionary. The storage
                // class takes care of hooking the system event.
                Dictionary<string, object> diSettings = new Dictionary<string, object>();
                diSettings.Add("PowerModeChanged", new Microsoft.Win32.PowerModeChangedEventHandler(PowerModeChanged));
                StaticConnectionStorageApp.StaticInit(diSettings);
            }
        }

        public static event EventHandler ConnectionSuspending;
        public static event EventHandler ConnectionRefreshed;

        private static void PowerModeChanged(object sender, Microsoft.Win32.PowerModeChangedEventArgs e)
        {
            if (e.Mode == Microsoft.Win32.PowerModes.Suspend)
            {
                //Close open contexts before the jump to sleep
                if (ConnectionSuspending != null)
                {
                    // Subscribers are told before connections are closed, so they can finish their
                    // work while the connection is still usable.
                    ConnectionSuspending(sender, new EventArgs());
                }

                PrepForPowerStateChange(false);
            }

            if (e.Mode == Microsoft.Win32.PowerModes.Resume)
            {
                // On resume, connections are restored first and ConnectionRefreshed is raised
                // after that. Subscribers can then rely on a working connection.
                PrepForPowerStateChange(true);

                if (ConnectionRefreshed != null)
                {
                    ConnectionRefreshed(sender, new EventArgs());
                }
            }
        }

        private static void PrepForPowerStateChange(bool bResuming)
        {
            //This works on windows client apps only, asp.net app domain gets detroyed on sleep, and new app domain is created after resume if there is a reason to.
            if (!IsWeb)
            {
                //Impersonation is lost on power state change so exisitng credentials probably won't work.
                StaticConnectionStorageApp.PrepForPowerStateChange(bResuming);
            }
        }

        /// <summary>
        /// Push or pop up a credentials set on a stack.  Use this when you want to invoke app logins in a throw away context.
        /// </summary>
        public static void PushCredentials()
        {
            if (IsWeb)
            {
                throw new NotSupportedException("This method signature is not supported from a web context.");
            }
            else
            {
                StaticConnectionStorageApp.PushCredentials();
            }

            // After the credentials are pushed, existing connections are closed so that no
            // connection opened with the old credentials is reused. This also turns off
            // open-on-demand.
            CloseConnections();
        }

        public static bool PopCredentials(bool bOpen)
        {

            if (IsWeb)
            {
                throw new NotSupportedException("This method signature is not supported from a web context.");
            }

            // The credentials are restored from the stack first. The open that follows reads the
            // properties, which now return the popped values.
            bool bPopped = StaticConnectionStorageApp.PopCredentials(bOpen);

            if (bPopped && bOpen)
            {
                CloseConnections();
                // The popped credentials are always prepped again before the connection is
                // reopened, even when prepping was off before.
                return OpenConnection(_sServer, _sDatabase, _sUser, _sPassword, _sAppName, _bPrepConnections);
            }

            return bPopped;
        }

        public static string Database
        {
            get
            {
                return _DBCon.Database;
            }
        }

        private static void SetCred(string sName, string sValue)
        {
            if (IsWeb)
            {
                StaticConnectionStorageWeb.SetCred(sName, sValue);
            }
            else
            {
                StaticConnectionStorageApp.SetCred(sName, sValue);
            }
        }

        private static string GetCred(string sName)
        {
            if (IsWeb)
            {
                return StaticConnectionStorageWeb.GetCred(sName);
            }
            else
            {
                return StaticConnectionStorageApp.GetCred(sName);
            }
        }

        /// <summary>
        /// Use by connection to see if it's in or out of a web context.
        /// </summary>
        private static bool IsWeb
        {
            get
            {
                try
                {
                    // Reading HttpContext can throw outside ASP.NET. The catch below treats any
                    // such failure as a non-web context.
                    return HasContext();
                }
                catch
                {
                    //Window apps don't have context, so fail safe returns the right thing.
                    return false;
                }
            }
        }

        private static bool HasContext()
        {
            return System.Web.HttpContext.Current != null;
        }

        //Reconition of just how annoying this has become.
        private static string _sServer
        {
            get
            {
                // Each of these properties is stored as a string in the current context's
                // credential store, either the request Items or the app storage. Typed values are
                // converted to and from text.
                return GetCred("_sServer");
            }
            set
            {
                SetCred("_sServer", value);
            }
        }

        private static string _sDatabase
        {
            get
            {
                return GetCred("_sDatabase");
            }
            set
            {
                SetCred("_sDatabase", value);
            }
        }

        private static string _sUser
        {
            get
            {
                return GetCred("_sUser");
            }
            set
            {
                SetCred("_sUser", value);
            }
        }

        private static string _sPassword
        {
            get
            {
                return GetCred("_sPassword");
            }
            set
            {
                SetCred("_sPassword", value);
            }
        }

        private static string _sAppName
        {
            get
            {
                return GetCred("_sAppName");
            }
            set
            {
                SetCred("_sAppName", value);
            }
        }

        private static int _iCommandTimeout
        {
            get
            {
                int iTimeout = 0;
                // If the stored value is missing or not a number, the timeout reads as 0.
                int.TryParse(GetCred("_iCommandTimeout"), out iTimeout);
                return iTimeout;
            }
            set
            {
                SetCred("_iCommandTimeout", value.ToString());
            }
        }

        private static bool _bPrepConnections
        {
            get
            {
                bool bPrep = false;
                // If the value is missing or cannot be parsed, it reads as false. Prepping
                // therefore stays off until PrepConnections sets it.
                bool.TryParse(GetCred("_bPrepConnections"), out bPrep);
                return bPrep;
            }
            set
            {
                SetCred("_bPrepConnections", value.ToString());
            }
        }

        private static bool _bOpenNewConnections
        {
            get
            {
                bool bOpen = false;
                bool.TryParse(GetCred("_bOpenNewConnections"), out bOpen);
                return bOpen;
            }
            set
            {
                SetCred("_bOpenNewConnections", value.ToString());
            }
        }

        private static bool _bInitialized
        {
            get
            {
                bool bInitialized = false;
                bool.TryParse(GetCred("_bInitialized"), out bInitialized);
                return bInitialized;
            }
            set
            {
                SetCred("_bInitialized", value.ToString());
            }
        }

        /// <summary>
        /// This property stores connections in either the TLS for App, or a HttpContext key for web apps.
        /// </summary>
        private static ConnectionClass _DBCon
        {
            // Generic method for grabbing our database connection from the http context or the thread tls if a regular app
            get
            {
                // Every read of this property may create a connection. In a web request or on a
                // new thread, the first access makes one.
                ConnectionClass retVal = null;
                bool bNew = false;

                if (IsWeb)
                {
                    bNew = StaticConnectionStorageWeb.getDBCon(out retVal);
                }
                else
                {
                    bNew = StaticConnectionStorageApp.getDBCon(out retVal);
                }

                // If our connection is new
                if (bNew && _bPrepConnections)
                {
                    // The credentials are read again on every new connection. In a web context
                    // they come from this request, so they must be set before the first database
                    // call.
                    retVal.PrepConnection(_sServer, _sDatabase, _sUser, _sPassword, _sAppName, _iCommandTimeout);

                    //Open it if we're supposed to
                    if (_bOpenNewConnections)
                    {
                        retVal.OpenConnection();
                    }
                }

                return retVal;
            }
        }

        private static bool _HaveDBCon
        {
            get
            {
                if (IsWeb)
                {
                    return StaticConnectionStorageWeb.HaveDBCon();
                }
                else
                {
                    return StaticConnectionStorageApp.HaveDBCon();
                }
            }
        }

        /// <summary>
        /// In a web context this returns 0. In an app context it returns the count reported by the
        /// storage.
        /// </summary>
        public static int CloseConnection()
        {
            // Close and remove our connection
            if (IsWeb)
            {
                StaticConnectionStorageWeb.CloseConnection();
            }
            else
            {
                return StaticConnectionStorageApp.CloseConnection();
            }

            return 0;
        }

        public static void BeginTrans(string sTransName, ref bool bTrans)
        {
            _DBCon.BeginTrans(sTransName, ref bTrans);
        }

        public static void BeginTrans(string sTransName)
        {
            _DBCon.BeginTrans(sTransName);
        }

        public static void RollbackTrans(string sTransName, bool bTrans)
        {
            _DBCon.RollbackTrans(sTransName, bTrans);
        }

        public static void RollbackTrans(string sTransName)
        {
            _DBCon.RollbackTrans(sTransName);
        }

        public static void CommitTrans(string sTransName, ref bool bTrans)
        {
            _DBCon.CommitTrans(sTransName, ref bTrans);
        }

        public static void CommitTrans(string sTransName)
        {
            _DBCon.CommitTrans(sTransName);
        }

        public static void AfterCommit_HandlerAdd(EventHandler handler)
        {
            _DBCon.AfterCommit += handler;
        }

        public static void AfterRollback_HandlerAdd(EventHandler handler)
        {
            _DBCon.AfterRollback += handler;
        }

        public static string GetSQLVersion(ref int iVerMajor, ref int iVerMinor,
                                       ref int iVerBuild)
        {
            return _DBCon.GetSQLVersion(ref iVerMajor, ref iVerMinor, ref iVerBuild);
        }

        public static void CheckAdminSQLRights()
        {
            _DBCon.CheckAdminSQLRights();
        }

        public static string LoadBinaryToHex(string sql)
        {
            return _DBCon.LoadBinaryToHex(sql);
        }

        public static void Execute(string sql)
        {
            _DBCon.Execute(sql);
        }

        public static int ExecuteStatement(SQLStatement st, SQLStatement.StatementType type)
        {
            return _DBCon.ExecuteStatement(st, type);
        }

        public static int ExecuteStatement(SQLStatement st, SQLStatement.StatementType type, bool bInsertReturnsIdent)
        {
            return _DBCon.ExecuteStatement(st, type, bInsertReturnsIdent);
        }

        public static void ExecuteStatementIgnoreWhere(SQLStatement st, SQLStatement.StatementType type)
        {
            _DBCon.ExecuteStatementIgnoreWhere(st, type);
        }

        public static void ExecuteCommand(Command cmd)
        {
            _DBCon.ExecuteCommand(cmd);
        }

        public static bool ExecuteNestedCommandWithRs(Command cmd, out Results rs)
        {
            return _DBCon.ExecuteNestedCommandWithRs(cmd, out rs);
        }

        public static bool ExecuteCommandWithRs(Command cmd, out Results rs)
        {
            return _DBCon.ExecuteCommandWithRs(cmd, out rs);
        }

        public static bool GetNestedResults(string sql, out Results rs)
        {
            return _DBCon.GetNestedResults(sql, out rs);
        }

        public static bool GetResults(string sql, ref Results rs)
        {
            return _DBCon.GetResults(sql, out rs);
        }

        public static bool ExecuteSQLStringWithSchema(SQLString sql, out Results rs)
        {
            return _DBCon.ExecuteSQLStringWithSchema(sql, out rs);
        }

        public static void ExecuteSQLString(SQLString sq)
        {
            _DBCon.ExecuteSQLString(sq);
        }

        public static bool ExecuteNestedSQLStringWithRs(SQLString sq, out Results rs)
        {
            return _DBCon.ExecuteNestedSQLStringWithRs(sq, out rs);
        }

        public static bool ExecuteSQLStringWithRs(SQLString sq, out Results rs)
        {
            return _DBCon.ExecuteSQLStringWithRs(sq, out rs);
        }

        public static bool AppendResults(string sql, ref Results rs)
        {
            return _DBCon.AppendResults(sql, ref rs);
        }

        public static bool AppendResults(string sql, ref Results rs, string name)
        {
            return _DBCon.AppendResults(sql, ref rs, name);
        }

        public static void CloseResults(Results rs)
        {
            if (rs != null)
            {
                rs.Dispose();
                // Setting rs to null clears only the local parameter. The caller's reference still
                // points to the disposed Results.
                rs = null;
            }
        }

        public static object GetSingleDBValueObject(string sql)
        {
            return _DBCon.GetSingleDBValueObject(sql);
        }

        public static bool GetSingleDBValueIsNull(string sql)
        {
            return _DBCon.GetSingleDBValueIsNull(sql);
        }

        public static double GetSingleDBValueDouble(string sql)
        {
            return _DBCon.GetSingleDBValueDouble(sql);
        }

        public static currency GetSingleDBValueCurrency(string sql)
        {
            return _DBCon.GetSingleDBValueCurrency(sql);
        }

        public static string GetSingleDBValueString(string sql)
        {
            return _DBCon.GetSingleDBValueString(sql);
        }

        public static int GetSingleDBValueInt(string sql)
        {
            return _DBCon.GetSingleDBValueInt(sql);
        }

        public static bool GetSingleDBValueBool(string sql)
        {
            return _DBCon.GetSingleDBValueBool(sql);
        }

        public static System.DateTime GetSingleDBValueDateTime(string sql)
        {
            return _DBCon.GetSingleDBValueDateTime(sql);
        }

        public static double GetSingleDBValueNZDouble(string sql)
        {
            return _DBCon.GetSingleDBValueNZDouble(sql);
        }

        public static currency GetSingleDBValueNZCurrency(string sql)
        {
            return _DBCon.GetSingleDBValueNZCurrency(sql);
        }

        public static string GetSingleDBValueNZString(string sql)
        {
            return _DBCon.GetSingleDBValueNZString(sql);
        }

        public static int GetSingleDBValueNZInt(string sql)
        {
            return _DBCon.GetSingleDBValueNZInt(sql);
        }

        public static bool GetSingleDBValueNZBool(string sql)
        {
            return _DBCon.GetSingleDBValueNZBool(sql);
        }

        public static System.DateTime GetSingleDBValueNZDateTime(string sql)
        {
            return _DBCon.GetSingleDBValueNZDateTime(sql);
        }

        public static object GetSingleDBValueObject(string sColumn, string sSource,
                                                     string sCriteria)
        {
            return _DBCon.GetSingleDBValueObject(sColumn, sSource, sCriteria);
        }

        public static bool GetSingleDBValueIsNull(string sColumn, string sSource,
                                                       string sCriteria)
        {
            return _DBCon.GetSingleDBValueIsNull(sColumn, sSource, sCriteria);
        }

        public static double GetSingleDBValueDouble(string sColumn, string sSource,
                                                       string sCriteria)
        {
            return _DBCon.GetSingleDBValueDouble(sColumn, sSource, sCriteria);
        }

        public static currency GetSingleDBValueCurrency(string sColumn, string sSource,
                                                             string sCriteria)
        {
            return _DBCon.GetSingleDBValueCurrency(sColumn, sSource, sCriteria);
        }

        public static string GetSingleDBValueString(string sColumn, string sSource,
                                                     string sCriteria)
        {
            return _DBCon.GetSingleDBValueString(sColumn, sSource, sCriteria);
        }

        public static int GetSingleDBValueInt(string sColumn, string sSource,
                                               string sCriteria)
        {
            return _DBCon.GetSingleDBValueInt(sColumn, sSource, sCriteria);
        }

        public static bool GetSingleDBValueBool(string sColumn, string sSource,
                                                     string sCriteria)
        {
            return _DBCon.GetSingleDBValueBool(sColumn, sSource, sCriteria);
        }

        public static System.DateTime GetSingleDBValueDateTime(string sColumn, string sSource,
                                                                string sCriteria)
        {
            return _DBCon.GetSingleDBValueDateTime(sColumn, sSource, sCriteria);
        }

        public static double GetSingleDBValueNZDouble(string sColumn, string sSource,
                                                           string sCriteria)
        {
            return _DBCon.GetSingleDBValueNZDouble(sColumn, sSource, sCriteria);
        }

        public static currency GetSingleDBValueNZCurrency(string sColumn, string sSource,
                                                               string sCriteria)
        {
            return _DBCon.GetSingleDBValueNZCurrency(sColumn, sSource, sCriteria);
        }

        public static string GetSingleDBValueNZString(string sColumn, string sSource,
                                                       string sCriteria)
        {
            return _DBCon.GetSingleDBValueNZString(sColumn, sSource, sCriteria);
        }

        public static int GetSingleDBValueNZInt(string sColumn, string sSource,
                                                 string sCriteria)
        {
            return _DBCon.GetSingleDBValueNZInt(sColumn, sSource, sCriteria);
        }

        public static bool GetSingleDBValueNZBool(string sColumn, string sSource,
                                                       string sCriteria)
        {
            return _DBCon.GetSingleDBValueNZBool(sColumn, sSource, sCriteria);
        }

        public static System.DateTime GetSingleDBValueNZDateTime(string sColumn, string sSource,
                                                                  string sCriteria)
        {
            return _DBCon.GetSingleDBValueNZDateTime(sColumn, sSource, sCriteria);
        }

        public static bool RunScriptFromFile(string sScriptPath, out string sErr)
        {
            return _DBCon.RunScriptFromFile(sScriptPath, out sErr);
        }

        public static bool RunScriptFromResource(System.Reflection.Assembly asm, string sFullResourceName, ref string sErr)
        {
            return _DBCon.RunScriptFromResource(asm, sFullResourceName, out sErr);
        }

        public static bool RunScriptFromString(string sScript, out string sErr)
        {
            return _DBCon.RunScriptFromString(sScript, out sErr);
        }

        public static bool RunScriptCheckFromResource(System.Reflection.Assembly asm, string sFullResourceName)
        {
            return _DBCon.RunScriptCheckFromResource(asm, sFullResourceName);
        }

        [ObsoleteAttribute("Avoiding using this method to retain abstraction from data provider.", false)]
        public static System.Data.SqlClient.SqlConnection InternalConnection()
        {
            return _DBCon.InternalConnection();
        }

        public static int SetCommandTimeout(int iVal)
        {
            int retVal = _DBCon.SetCommandTimeout(iVal);

            // The new timeout is also stored, so connections prepared later in the same context
            // use it.
            _iCommandTimeout = iVal;

            return retVal;
        }

        public static bool IsOpen()
        {
            // _HaveDBCon is checked first so that a status query does not create, prepare or open
            // a connection as a side effect.
            return _HaveDBCon && _DBCon.IsOpen();
        }

        /// <summary>
        /// This method does not initialize the connection string, use after initialization with the PrepConnections method, or call one of the other two
        /// Open methods where prep will be called in addition to opening the connection.
        /// </summary>
        public static bool OpenConnection()
        {
            // Opening new connections is switched on, so reading _DBCon opens a new connection.
            // An existing connection that is not open is prepared and opened here.
            if (_bPrepConnections)
            {
                _bOpenNewConnections = true;
                ConnectionClass con = _DBCon;
                if (!con.IsOpen())
                {
                    con.PrepConnection(_sServer, _sDatabase, _sUser, _sPassword, _sAppName, _iCommandTimeout);
                    con.OpenConnection();
                }
                _bOpenNewConnections = con.IsOpen();
                return _bOpenNewConnections;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Pass in connection string details to connect to and open an app level connection at the same time.
        /// </summary>
        /// <param name="sServer"></param>
        /// <param name="sDatabase"></param>
        /// <param name="sUser"></param>
        /// <param name="sPassword"></param>
        /// <param name="sAppName"></param>
        /// <returns></returns>
        public static bool OpenConnection(string sServer, string sDatabase, string sUser, string sPassword, string sAppName)
        {
            // This overload always preps, so the credentials stay stored for connections made
            // later in the same context.
            return OpenConnection(sServer, sDatabase, sUser, sPassword, sAppName, true);
        }

        /// <summary>
        /// Pass in connection string details to connect to and open an app level connection at the same time.  Optionally specify not to prep the connection, to make it a little faster.
        /// </summary>
        /// <param name="sServer"></param>
        /// <param name="sDatabase"></param>
        /// <param name="sUser"></param>
        /// <param name="sPassword"></param>
        /// <param name="sAppName"></param>
        /// <param name="bPrepConnections"></param>
        /// <returns></returns>
        public static bool OpenConnection(string sServer, string sDatabase, string sUser, string sPassword, string sAppName, bool bPrepConnections)
        {
            // Prepping comes before the _DBCon read below. When the connection is created by that
            // read, it is prepared from the new credentials.
            if (bPrepConnections)
            {
                PrepConnections(sServer, sDatabase, sUser, sPassword, sAppName);
            }

            // A failed open turns off automatic opening of new connections in this context.
            _bOpenNewConnections = _DBCon.OpenConnection(sServer, sDatabase, sUser, sPassword, sAppName);
            return _bOpenNewConnections;
        }

        /// <summary>
        /// This will setup an app level connection string for fast connections once the start up time has passed.
        /// </summary>
        /// <param name="sServer"></param>
        /// <param name="sDatabase"></param>
        /// <param name="sUser"></param>
        /// <param name="sPassword"></param>
        /// <param name="sAppName"></param>
        public static void PrepConnections(string sServer, string sDatabase, string sUser, string sPassword, string sAppName)
        {
            PrepConnections(sServer, sDatabase, sUser, sPassword, sAppName, _iCommandTimeout);
        }

        public static void PrepConnections(string sServer, string sDatabase, string sUser, string sPassword, string sAppName, int iCommandTimeout)
        {
            _sServer = sServer;
            _sDatabase = sDatabase;
            _sUser = sUser;
            _sPassword = sPassword;
            _sAppName = sAppName;
            _iCommandTimeout = iCommandTimeout;
            // This flag is set last, so a connection created during the assignments above is not
            // prepared from credentials that are only half updated.
            _bPrepConnections = true;
        }

        /// <summary>
        /// Inherently change the database, but don't update the connection string, so next app level connect call will change prepped database
        /// </summary>
        /// <param name="sDatabase"></param>
        /// <returns></returns>
        public static string ChangeDatabase(string sDatabase)
        {
            return ChangeDatabase(sDatabase, false);
        }

        public static string ChangeDatabase(string sDatabase, bool bRePrepConnections)
        {
            // The live connection always switches databases. The stored database name changes only
            // when asked to and when prepping is on.
            string sCurrentDatabase = _DBCon.ChangeDatabase(sDatabase);

            if (bRePrepConnections && _bPrepConnections)
            {
                _sDatabase = sDatabase;
            }

            return sCurrentDatabase;
        }

        /// <summary>
        /// Get a private connection, using current context prepped connection information.
        /// </summary>
        /// <returns></returns>
        public static ConnectionClass GetPrivateConnection()
        {
            return GetPrivateConnection(_sServer, _sDatabase, _sUser, _sPassword, _sAppName);
        }

        public static ConnectionClass GetPrivateConnection(string sServer, string sDatabase, string sUser, string sPassword, string sAppName)
        {
            // 240 seconds is a 4 minute timeout, the same default as the class initializer.
            return GetPrivateConnection(sServer, sDatabase, sUser, sPassword, sAppName, DG.DB.Utils.Basic.DEFAULT_COMMAND_TIMEOUT);  //4 minute timeout default
        }

        public static ConnectionClass GetPrivateConnection(string sServer, string sDatabase, string sUser, string sPassword, string sAppName, int iCommandTimeout)
        {
            // A private connection is never stored in a context. The caller owns it and must close
            // it.
            ConnectionClass retVal = new ConnectionClass();
            retVal.PrepConnection(sServer, sDatabase, sUser, sPassword, sAppName, iCommandTimeout);
            retVal.OpenConnection();
            return retVal;
        }

        public static string GetEncryptedConnectionString(string key)
        {
            return _DBCon.GetEncryptedConnectionString(key);
        }

        [Obsolete("Warning, using this method can be dangerous.  Avoid if possible.")]
        public static ConnectionClass GetInstance()
        {
            return _DBCon;
        }

        [Obsolete("Don't use this.  It doesn't even work!!!")]
        public static object ADOConnection
        {
            get
            {
                return null;
            }
        }

    }    
}
