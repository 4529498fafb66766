using System;
using System.Threading;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// Implements a lightweight, thread safe, reentrancy safe Timer utility class.
    /// </summary>
    public class MRNoreentrancyTimer : IDisposable
    {
        #region Constructors (1)

        /// <summary>
        /// CTor
        /// </summary>
        /// <param name="srcCallback">The timer callback</param>
        /// <param name="state">A state variable or null</param>
        /// <param name="dueTime">The amount of time to delay before callback is invoked, in milliseconds. 
        /// Specify Timeout.Infinite to prevent the timer from starting. Specify zero (0) to start the timer immediately.</param>
        /// <param name="period">The time interval between invocations of callback, in milliseconds. 
        /// Specify Timeout.Infinite to disable periodic signaling.</param>
        public MRNoreentrancyTimer(TimerCallback srcCallback, object state, int dueTime, int period)
        {
            if (srcCallback == null) { throw new ArgumentNullException("srcCallback"); }

            callback = srcCallback;
            // System.Threading.Timer calls back on pool threads, so a tick can arrive while the
            // previous one is still running.
            internalTimer = new Timer(InternalTimerCallback, state, dueTime, period);
        }

        /// <summary>
        /// 对象生存期标记
        /// <seealso name="http://msdn.microsoft.com/en-us/library/b1yfkh5e.aspx"/>
        /// </summary>
        ~MRNoreentrancyTimer()
        {
            // Lets an undisposed instance still release the inner timer on finalization.
            Dispose(false);
        }

        #endregion Constructors

        #region Properties (1)

        /// <summary>
        /// Gets a value indicating whether [is disposed].
        /// </summary>
        /// <value><c>true</c> if [is disposed]; otherwise, <c>false</c>.</value>
        public bool IsDisposed
        {
            get { return isDisposed; }
        }

        #endregion Properties

        #region Methods (5)

        // Public Methods (1) 

        /// <summary>
        /// 资源释放
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // Protected Methods (2) 

        /// <summary>
        /// 资源释放
        /// </summary>
        /// <param name="isDisposing">指示是否必需马上释放</param>
        protected virtual void Dispose(bool isDisposing)
        {
            // A second call finds internalTimer null and only sets the flag.
            if (internalTimer != null)
            {
                internalTimer.Dispose();
                internalTimer = null;
            }
            isDisposed = true;
        }

        /// <summary>
        /// Called the timer is due.
        /// </summary>
        /// <param name="state">The state.</param>
        protected virtual void OnTimerTick(object state)
        {
            callback(state);
        }

        /// <summary>
        /// 内部的定时器回调
        /// </summary>
        /// <param name="state">The state.</param>
        void InternalTimerCallback(object state)
        {
            try
            {
                // Protect against re-entrant calls
                int entryCount = Interlocked.Increment(ref reentryCounter);
                // Only the call that raises the counter from 0 to 1 runs the callback. Overlapping
                // ticks return at once and are dropped, not queued.
                if (entryCount != 1)
                {
                    return;
                }
                OnTimerTick(state);
            }
            finally
            {
                // Runs for skipped calls too, balancing their increment, and also when the
                // callback throws.
                Interlocked.Decrement(ref reentryCounter);
            }
        }
        #endregion Methods

        #region Fields (4)

        private bool isDisposed;
        private int reentryCounter;
        Timer internalTimer;
        TimerCallback callback;

        #endregion Fields
    }
}
