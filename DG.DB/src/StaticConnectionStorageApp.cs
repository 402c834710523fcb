using System;
using System.Collections.Generic;
using System.Threading;
using System.Data.Common;
using DG.Exceptions;
using DG.Common.Utils;

namespace DG.DB
{
    /// <summary>
    /// This is the wrapper for ConnectionClass, the ConnectionClass opbects inside here are thread static variables used for actually making DB connections.
    /// DB layer methods use this class to retrieve reference to ConnectionClass, using ConnectionClass reference they can make DB calls.
    /// This new way of making DB connections is called thread connections.
    /// Used in clients like Checker DB calls must be made in their worker threads.  This allows for more consistant credentials management
    /// and more stable connection management.
    /// </summary>
    public class StaticConnectionStorageApp
    {
        // This hash is called ThreadLocal, and each thread's connection object is reached with thread.ID
        private static Dictionary<int, ConnectionClass> _ThreadLocalDBCons = new Dictionary<int, ConnectionClass>();
        /// <summary>
        /// One credential set is shared by all threads. PushCredentials and PopCredentials swap the
        /// whole set.
        /// </summary>
        private static Dictionary<string, string> _dctCredentials = new Dictionary<string, string>();
        private static Stack<Dictionary<string, string>> _stCredentials = new Stack<Dictionary<string, string>>();

        /// <summary>
        /// Returns true when a new ConnectionClass was created and registered for this thread, and
        /// false when the existing one is returned.
        /// </summary>
        public static bool getDBCon(out ConnectionClass retVal)
        {
            int threadKey = Thread.CurrentThread.ManagedThreadId;
            // The dictionary is shared across threads, so every access to it takes this lock.
            lock (_ThreadLocalDBCons)
            {
                if (_ThreadLocalDBCons.ContainsKey(threadKey))
                {
                    retVal = _ThreadLocalDBCons[threadKey];
                    return false;
                }
                retVal = new ConnectionClass();
                _ThreadLocalDBCons.Add(threadKey, retVal);
                return true;
            }
        }

        internal static bool HaveDBCon()
        {
            int threadKey = Thread.CurrentThread.ManagedThreadId;
            lock (_ThreadLocalDBCons)
            {
                return _ThreadLocalDBCons.ContainsKey(threadKey);
            }
        }

        /// <summary>
        /// Disconnects all DB connections
        /// NOTE:  You will have to reopen all connections and set their common credentials
        /// </summary>
        public static void CloseConnections()
        {
            lock (_ThreadLocalDBCons)
            {
                // Entries are only used inside the loop. The dictionary is cleared after
                // enumeration, because changing it during foreach would throw.
                foreach (int k in _ThreadLocalDBCons.Keys)
                {
                    _ThreadLocalDBCons[k].CloseConnection();
                } 
                _ThreadLocalDBCons.Clear();
            }
        }

        /// <summary>
        /// Garbage-collect a thread that has finished doing DB work
        /// Mainly useful for UI clients that have seperate Gui, Background seperate of its own
        /// Call this at the end of the thread's useful life span.
        /// </summary>
        /// <returns></returns>
        public static int CloseConnection()
        {
            return CloseConnection(Thread.CurrentThread.ManagedThreadId);
        }

        /// <summary>
        /// Returns how many threads still hold a connection. An unknown key changes nothing and
        /// still reports the count.
        /// </summary>
        public static int CloseConnection(int iThreadKey)
        {
            int iNumRemainingConnections;
            lock (_ThreadLocalDBCons)
            {
                if (_ThreadLocalDBCons.ContainsKey(iThreadKey))
                {
                    _ThreadLocalDBCons[iThreadKey].CloseConnection();
                    _ThreadLocalDBCons.Remove(iThreadKey);
                }
                iNumRemainingConnections = _ThreadLocalDBCons.Count;
            }
            return iNumRemainingConnections;
        }

        /// <summary>
        /// args is not used. The connection is found by the thread's ManagedThreadId.
        /// </summary>
        public static void CloseConnection(TrackedThreads.TrackedThread thread, object[] args)
        {
            CloseConnection(thread.ManagedThreadId);
        }

        /// <summary>
        /// Closes every registered connection. When resuming, each one is reopened at once;
        /// otherwise they stay registered but closed.
        /// </summary>
        internal static void PrepForPowerStateChange(bool bResuming)
        {
            lock (_ThreadLocalDBCons)
            {
                foreach (int i in _ThreadLocalDBCons.Keys)
                {
                    _ThreadLocalDBCons[i].CloseConnection();
                    if (bResuming)
                    {
                        _ThreadLocalDBCons[i].OpenConnection();
                    }
                }
            }
        }

        internal static void SetCred(string sName, string sValue)
        {
            lock (_stCredentials)
            {
                if (_dctCredentials.ContainsKey(sName))
                {
                    _dctCredentials[sName] = sValue;
                }
                else
                {
                    _dctCredentials.Add(sName, sValue);
                }
            }
        }

        /// <summary>
        /// An unknown name gives "" rather than an exception.
        /// </summary>
        internal static string GetCred(string sName)
        {
            lock (_stCredentials)
            {
                if (_dctCredentials.ContainsKey(sName))
                {
                    return _dctCredentials[sName];
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Push the current credentials onto the credential stack
        /// DB server should use this at the beginning of a thread to save the parent threads credentials
        /// </summary>
        public static void PushCredentials()
        {
            // The current set is saved and replaced by an empty one, so the new context starts
            // with no credentials.
            lock (_stCredentials)
            {
                _stCredentials.Push(_dctCredentials);
                _dctCredentials = new Dictionary<string, string>();
            }
        }

        /// <summary>
        /// Pop stored credenials from the credential stack
        /// DB server should use this at the end of a thread to restore the parent threads credentials
        /// </summary>
        /// <param name="bOpen"></param>
        /// <returns></returns>
        public static bool PopCredentials(bool bOpen)
        {
            // With an empty stack nothing changes. bOpen true restores the saved set; false
            // discards it and keeps the current set.
            lock (_stCredentials)
            {
                if (_stCredentials.Count > 0)
                {
                    if (bOpen)
                    {
                        _dctCredentials.Clear();
                        _dctCredentials = _stCredentials.Pop();
                    }
                    else
                    {
                        _stCredentials.Pop();
                    }
                }
            }

            return false;
        }

        public static void StaticInit(Dictionary<string, object> dict)
        {
            try
            {
                // The handler is read from the "PowerModeChanged" key. A missing key or wrong type
                // is swallowed and no power handler is attached.
                Microsoft.Win32.SystemEvents.PowerModeChanged += (Microsoft.Win32.PowerModeChangedEventHandler)dict["PowerModeChanged"];
            }
            catch(Exception) { }
        }
    }
}
