/*
 * Runs a timer every timeEsp milliseconds that compares how far the wall clock moved
 * (DateTimeHelper.Now) with how far Environment.TickCount moved since the previous tick, and
 * raises TimeChanged when the two disagree by at least timeEsp. The single instance is created
 * lazily through Instance, and the constructor records the starting tick count and time before the
 * timer starts.
 */
using System;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// time change event
    /// </summary>
    public sealed class MRTimeEvent
    {
        private MRNoreentrancyTimer timer;

        private static MRTimeEvent instance;

        /// <summary>
        /// Serves as both the timer period and the mismatch threshold, in milliseconds.
        /// </summary>
        private int timeEsp = 1000;

        private int lastTicks = -1;

        private DateTime lastTime = DateTime.MinValue;

        #region Event
        /// <summary>
        /// Raised when the system time jumps compared to the elapsed tick count.
        /// </summary>
        public event EventHandler TimeChanged;
        #endregion

        #region Constructors
        /// <summary>
        /// Prvent a defalut instance of the <see cref="MRTimeEvent"/> class from being created.
        /// </summary>
        private MRTimeEvent()
        {
            lastTicks = Environment.TickCount;
            lastTime = DateTimeHelper.Now;

            timer = new MRNoreentrancyTimer(OnTimerTick, 
                                            null,
                                            0,
                                            timeEsp);
        }
        #endregion

        #region Singleton
        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public static MRTimeEvent Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new MRTimeEvent();
                }
                return instance;
            }
        }
        #endregion

        #region Methods
        private void OnTimerTick(object state)
        {
            int ticks = Environment.TickCount;
            DateTime time = DateTimeHelper.Now;

            double gap1 = time.Subtract(lastTime).TotalMilliseconds;
            int gap2 = ticks - lastTicks;
            // A positive-to-negative transition means TickCount wrapped past int.MaxValue.
            // Example: lastTicks = int.MaxValue - 100 and ticks = int.MinValue + 399 give 100 +
            // 400 = 500.
            if (lastTicks > 0 && ticks < 0)
            {
                gap2 = int.MaxValue - lastTicks + (ticks - int.MinValue + 1);
            }

            lastTicks = ticks;
            lastTime = time;

            // gap2 is promoted to double here. Example: if the clock is set forward one hour
            // between ticks, gap1 ≈ 3,601,000 and gap2 ≈ 1000, so the event fires with a null
            // sender.
            if(Math.Abs(gap2 - gap1) >= timeEsp && TimeChanged != null)
            {
                TimeChanged(null, EventArgs.Empty);
            }
        }
        #endregion
    }
}
