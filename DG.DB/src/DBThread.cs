using DG.Common.Utils;
using System.Threading;


namespace DG.DB
{
    /// <summary>
    /// DB layer wrapper for Thread creation functions
    /// </summary>
    public static class DBThread
    {
        /// <summary>
        /// DB worker thread that returns a TrackedThread object that knows about our DB connection process and application thread tracking
        /// Use this method instead of creating Threads with ThreadStart directly if you want to do DB work
        /// </summary>
        /// <param name="sThreadName"></param>
        /// <param name="workProcedure"></param>
        /// <param name="stateArgs"></param>
        /// <returns></returns>
        public static TrackedThreads.TrackedThread CreateWorkerThread(string sThreadName, ThreadStart workProcedure, params object[] stateArgs)
        {
            // Connection.CloseConnection is passed as the shutdown procedure, so this thread's DB
            // connection is released when the tracked thread shuts down.
            return TrackedThreads.CreateWorkerThread(sThreadName, workProcedure, new TrackedThreads.TrackedThread.ShutdownProcedure(Connection.CloseConnection), stateArgs);
        }
    }
}
