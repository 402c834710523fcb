/*
 * Runs named background worker threads that register in one shared, locked list while they run, so
 * Shutdown can join them all. CreateWorkerThread only builds the thread; Start adds it to the list
 * and starts it. Run then calls the work procedure on the worker, raises ThreadExit with any
 * exception, calls the shutdown procedure and removes the entry.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace DG.Common.Utils
{
    /// <summary>
    /// Worker threads the application keeps track of, so each one runs its shutdown procedure
    /// when it ends and Shutdown can wait for all of them.
    /// </summary>
    public static class TrackedThreads
    {
        /// <summary>
        /// Locked on itself. It holds only threads between Start and the end of Run, so a thread
        /// that is never started is not waited for.
        /// </summary>
        private static readonly List<TrackedThread> _lstThreads = new List<TrackedThread>();

        public static TrackedThread CreateWorkerThread(string sThreadName, ThreadStart workProcedure, TrackedThread.ShutdownProcedure shutdownProcedure, params object[] stateArgs)
        {
            return new TrackedThread(sThreadName, workProcedure, shutdownProcedure, stateArgs);
        }

        /// <summary>
        /// Waits for every started tracked thread to end.
        /// </summary>
        public static void Shutdown()
        {
            TrackedThread[] arThreads;
            // Copies the list under the lock and joins outside it, because each finishing thread
            // must take the same lock to remove itself; joining while holding the lock would block
            // forever.
            lock (_lstThreads)
                arThreads = _lstThreads.ToArray();
            foreach (TrackedThread thread in arThreads)
                thread.Join();
        }

        public class TrackedThread
        {
            public delegate void ShutdownProcedure(TrackedThread thread, object[] args);
            public delegate void ThreadExitHandler(TrackedThread thread, Exception ex, object[] args);

            /// <summary>
            /// Raised on the worker thread after the work ends, with the exception it threw or null.
            /// </summary>
            public event ThreadExitHandler ThreadExit;

            private readonly Thread _thread;
            private readonly ThreadStart _workProcedure;
            private readonly ShutdownProcedure _shutdownProcedure;
            private readonly object[] _stateArgs;

            internal TrackedThread(string sThreadName, ThreadStart workProcedure, ShutdownProcedure shutdownProcedure, object[] stateArgs)
            {
                _workProcedure = workProcedure;
                _shutdownProcedure = shutdownProcedure;
                _stateArgs = stateArgs;
                _thread = new Thread(Run);
                _thread.Name = sThreadName;
                // Background threads do not keep the process alive, so Shutdown is how the process
                // waits for their shutdown procedures.
                _thread.IsBackground = true;
            }

            public int ManagedThreadId
            {
                get { return _thread.ManagedThreadId; }
            }

            public void Start()
            {
                // Added before the thread starts, so a Shutdown that runs at the same time as
                // Start still finds it.
                lock (_lstThreads)
                    _lstThreads.Add(this);
                _thread.Start();
            }

            internal void Join()
            {
                _thread.Join();
            }

            private void Run()
            {
                Exception exWork = null;
                try
                {
                    _workProcedure();
                }
                catch (Exception ex)
                {
                    // The exception is kept and handed to ThreadExit instead of being rethrown, so
                    // a failing work procedure still reaches the shutdown steps.
                    exWork = ex;
                }
                try
                {
                    ThreadExitHandler handler = ThreadExit;
                    if (handler != null)
                        handler(this, exWork, _stateArgs);
                }
                finally
                {
                    if (_shutdownProcedure != null)
                        _shutdownProcedure(this, _stateArgs);
                    lock (_lstThreads)
                        _lstThreads.Remove(this);
                }
            }
        }
    }
}
