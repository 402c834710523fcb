using System;
using System.Threading;

namespace DG.Common.Bases
{
    /// <summary>
    /// A background thread that runs RunThreadCycle over and over, sleeping between cycles for
    /// the milliseconds each cycle returns, until Stop is called.
    /// </summary>
    public abstract class DGSleeperBase
    {
        private Thread _thread;
        private volatile bool _bStop;
        private readonly AutoResetEvent _wake = new AutoResetEvent(false);
        private DateTime _dtNextCycleDue = DateTime.MaxValue;

        /// <summary>
        /// One unit of work; returns the milliseconds to sleep before the next cycle.
        /// </summary>
        protected abstract int RunThreadCycle();

        public void Start()
        {
            if (Running())
                return;
            _bStop = false;
            _dtNextCycleDue = DateTime.MaxValue;
            _thread = new Thread(Run);
            _thread.IsBackground = true;
            _thread.Start();
        }

        /// <summary>
        /// Ends the thread after its current cycle; a sleeping thread wakes at once.
        /// </summary>
        public void Stop()
        {
            _bStop = true;
            _wake.Set();
        }

        public bool Running()
        {
            return _thread != null && _thread.IsAlive && !_bStop;
        }

        /// <summary>
        /// True when the thread is not running, or its next cycle is more than iGraceMilliseconds
        /// overdue. A cycle that is under way counts as alive.
        /// </summary>
        public bool IsDead(int iGraceMilliseconds)
        {
            return !Running() || DateTime.Now > _dtNextCycleDue.AddMilliseconds(iGraceMilliseconds);
        }

        private void Run()
        {
            while (!_bStop)
            {
                _dtNextCycleDue = DateTime.MaxValue;
                int iSleep = RunThreadCycle();
                _dtNextCycleDue = DateTime.Now.AddMilliseconds(iSleep);
                if (!_bStop && iSleep > 0)
                    _wake.WaitOne(iSleep);
            }
        }
    }
}
