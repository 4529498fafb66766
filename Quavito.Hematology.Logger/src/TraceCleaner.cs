namespace Quavito.Hematology.Logger
{
    using System;
    using System.Collections.Generic;
    using System.Threading;

    /// <summary>
    /// This class is used to clean the tracer from inside by using a
    /// timer to invoke the Clean method that defined in <see cref="ITracer"/>
    /// </summary>
    public class TraceCleaner
    {
        #region Singlton Instance

        /// <summary>
        /// The singlton instance
        /// </summary>
        private static TraceCleaner instance = new TraceCleaner();
        
        /// <summary>
        /// Singlton mode to garantee that no more than one TraceCleaner at anytime.
        /// </summary>
        private TraceCleaner()
        {
        }
        
        /// <summary>
        /// Gets the instance of TraceCleaner.
        /// </summary>
        /// <value>The instance.</value>
        public static TraceCleaner Instance 
        {
            get
            {
                return TraceCleaner.instance;
            }
        }

        #endregion

        #region Inner Initialize

        /// <summary>
        /// The reenter counter, prevent the clean method re-entrance.
        /// </summary>
        private int reentryCounter;

        /// <summary>
        /// The internal timer
        /// </summary>
        private Timer internalTimer;

        /// <summary>
        /// A timespan between calling the Clean method.
        /// </summary>
        private int cleanInterval = 180 * 60 * 1000;
        
        /// <summary>
        /// Initialize the TraceCleaner with the timespan.
        /// </summary>
        /// <param name="interval">The interval in millisecond. When the interva is invalid,
        /// the default interval which equals 3 hours is used.</param>
        public void Initialize(int interval)
        {
            // Serializes Initialize and Uninitialize so the timer is created or disposed by one
            // caller at a time.
            lock (this)
            {
                // Set interval
                if (interval > 0)
                {
                    cleanInterval = interval;
                }
                else
                {
                    // A zero or negative interval keeps the current value, by default 180 * 60 *
                    // 1000 = 10,800,000 ms, or 3 hours.
                    TracerHelper.RecordEventLog(string.Format("Tracer clean interval error, value is {0}.", interval));
                }

                // Start timer
                if (internalTimer == null)
                {
                    // Only the first call since Uninitialize starts the timer. A later Initialize
                    // updates cleanInterval but leaves the running timer's period unchanged.
                    internalTimer = new Timer(new TimerCallback(OnTimerTick), null, cleanInterval, cleanInterval);
                }
            }
        }

        /// <summary>
        /// Uninitializes the tracer cleaner.
        /// </summary>
        public void Uninitialize()
        {
            lock (this)
            {
                Timer disposeTimer = null;

                disposeTimer = internalTimer;
                if (disposeTimer != null)
                {
                    // Dispose does not wait for a callback already in progress, so one Clean pass
                    // may still finish after this returns.
                    disposeTimer.Dispose();
                }

                internalTimer = null;
            }
        }

        #endregion

        #region Clean tracer

        /// <summary>
        /// The callback method when the internal timer tick.
        /// </summary>
        /// <param name="state">The state object.</param>
        private void OnTimerTick(object state)
        {
            try
            {
                // Increase for a re-entrance check, if someone else is currently reading/writing the queue, skip this time.
                int counter = System.Threading.Interlocked.Increment(ref reentryCounter);
                // Only the first concurrent tick runs Clean; overlapping ticks return at once. The
                // finally block still decrements for them, so the counter drops back to zero when
                // the running pass ends.
                if (counter != 1)
                {
                    return;
                }

                Clean();
            }
            finally
            {
                // Reset the counter
                System.Threading.Interlocked.Decrement(ref reentryCounter);
            }
        }

        /// <summary>
        /// Cleans all the <see cref="ICleanTracer"/> objects.
        /// </summary>
        private void Clean()
        {
            List<ICleanTracer> tracers = Tracers.Instance.GetCleanTracers();
            if (tracers == null || tracers.Count <= 0)
            {
                return;
            }

            try
            {
                // An exception from one tracer ends this pass; the remaining tracers are cleaned
                // on the next tick.
                foreach (ICleanTracer tracer in tracers)
                {
                    tracer.Clean();
                }
            }
            catch (Exception err)
            {
                TracerHelper.RecordEventLog(err.Message);

                if (TracerHelper.IsCritialException(err))
                {
                    // Critical exceptions propagate out of the timer callback instead of being
                    // only logged.
                    throw;
                }
            }
        }

        #endregion
    }
}
