/*
 * Keeps one shared LisOrderKeepDay for the process. The value is computed lazily on first read and
 * recomputed whenever WorkDayService reports a new work day or a caller asks for a refresh. Reads
 * and recomputation take the same lock, so a reader never sees a half-replaced value, and
 * WorkDayChanged is raised only after that lock is released.
 */
namespace Quavito.Hematology.Applications
{
    using System;
    using Quavito.Hematology.CommonTypes;
    using Quavito.Hematology.CoreDomains;

    /// <summary>
    /// Holds the span of days whose LIS orders are kept. It is computed again when the work day
    /// changes or the order settings change, and WorkDayChanged is raised after each computation.
    /// </summary>
    internal sealed class LisOrderKeepDayService
    {
        private static readonly LisOrderKeepDayService instance = new LisOrderKeepDayService();

        private readonly object syncObj = new object();

        private LisOrderKeepDay currentLisOrderKeepDay;

        private LisOrderKeepDayService()
        {
            // Subscribes once, when the static instance is built, and the shown code never removes
            // the handler.
            WorkDayService.Instance.WorkDayChanged += this.OnWorkDayChanged;
        }

        public event EventHandler WorkDayChanged;

        public static LisOrderKeepDayService Instance
        {
            get { return instance; }
        }

        public LisOrderKeepDay CurrentLisOrderKeepDay
        {
            get
            {
                lock (this.syncObj)
                {
                    if (this.currentLisOrderKeepDay == null)
                    {
                        this.currentLisOrderKeepDay = LisOrderKeepDayFactory.ComputeLisOrderKeepDay();
                    }

                    return this.currentLisOrderKeepDay;
                }
            }
        }

        public void RefreshLisOrderKeepDay()
        {
            lock (this.syncObj)
            {
                this.currentLisOrderKeepDay = LisOrderKeepDayFactory.ComputeLisOrderKeepDay();
            }

            // Copying the delegate first means a handler removed on another thread after the null
            // check cannot turn the call into a null call.
            EventHandler handler = this.WorkDayChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void OnWorkDayChanged(object sender, EventArgs e)
        {
            this.RefreshLisOrderKeepDay();
        }
    }
}
