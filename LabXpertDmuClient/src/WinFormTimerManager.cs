using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LabXpertDmuClient
{
    /// <summary>
    /// Runs a list of actions on the UI thread at a fixed interval. A manager made with no
    /// actions does nothing when started.
    /// </summary>
    public class WinFormTimerManager
    {
        private readonly Timer timer = new Timer();
        private readonly List<Action> actions;

        public WinFormTimerManager()
            : this(1000, new List<Action>())
        {
        }

        public WinFormTimerManager(int interval, List<Action> srcActions)
        {
            actions = srcActions ?? new List<Action>();
            timer.Interval = interval;
            timer.Tick += OnTimerTick;
        }

        public void TimerStart()
        {
            if (actions.Count > 0)
            {
                timer.Start();
            }
        }

        public void TimerStop()
        {
            timer.Stop();
        }

        private void OnTimerTick(object sender, EventArgs e)
        {
            foreach (Action action in actions)
            {
                action();
            }
        }
    }
}
