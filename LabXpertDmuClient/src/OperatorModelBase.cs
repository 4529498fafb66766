/*
 * Base for models that do periodic work on a WinForms timer. Init creates and starts the timer
 * with the chosen interval, and each tick calls the virtual OnCountTimerTick. Uninit detaches the
 * handler and disposes the timer. The interval is 3000 ms unless a positive value is passed to the
 * constructor.
 */
using System;
using System.Windows.Forms;

namespace LabXpertDmuClient
{
    public class OperatorModelBase
    {
        private Timer countTimer = null;
        private int interval = 3000;

        public OperatorModelBase(int srcInterval)
        {
            // Zero or a negative value leaves the 3000 ms default.
            if (srcInterval > 0)
            {
                interval = srcInterval;
            }
        }

        public OperatorModelBase()
        {

        }

        public virtual bool Init()
        {
            countTimer = new Timer();
            countTimer.Interval = interval;
            countTimer.Tick += new EventHandler(HandleCountTimerTick);
            countTimer.Start();

            return true;
        }

        public virtual bool Uninit()
        {
            if (null == countTimer)
            {
                // Calling Uninit before Init, or calling it twice, does nothing and returns true.
                return true;
            }

            // A new delegate for the same target and method compares equal, so this removes the
            // handler that Init added.
            countTimer.Tick -= new EventHandler(HandleCountTimerTick);
            countTimer.Dispose();
            countTimer = null;
            return true;
        }

        protected virtual void OnCountTimerTick(object state)
        {

        }

        private void HandleCountTimerTick(object sender, EventArgs e)
        {
            // The state argument is always null on this path.
            OnCountTimerTick(null);
        }
    }
    
}
