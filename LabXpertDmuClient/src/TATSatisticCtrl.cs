/*
 * Runs a turnaround-time statistic over a chosen date range and shows the result in the chart
 * control. The run button asks the statistic service to begin, starts a background worker with the
 * returned value, and shows its progress. Clicking again while running requests cancellation. When
 * the worker completes, the control detaches its handlers, returns to idle, raises RunningChanged
 * and loads the result from EndTATStatistic into the chart. The isRunning flag ties the click
 * handler, the completion handler and CanLeave together, and a failed handler is logged in its
 * finally block rather than caught.
 */
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    using Quavito.Hematology.Logger;
    using Quavito.Hematology.PublicControls;
    using Quavito.Hematology.Utility;
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Globalization;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    /// <summary>
    /// Carries one flag; here it reports the new running state through RunningChanged.
    /// </summary>
    public class BoolEventArgs : EventArgs
    {
        public BoolEventArgs(bool info)
        {
            this.Info = info;
        }

        public bool Info { get; private set; }
    }

    public partial class TATSatisticCtrl : ModulePanel
    {
        /// <summary>
        /// True from a successful start until OnWorkerFinished runs; while it is set, a click
        /// cancels instead of starting and CanLeave refuses to leave.
        /// </summary>
        private bool isRunning;
        /// <summary>
        /// Non-null only during a run; it is cleared on completion, which the progress handler
        /// checks.
        /// </summary>
        private TATStatisticWorker worker;
        private EventHandler<BoolEventArgs> runningChanged;

        public TATSatisticCtrl()
        {
            this.InitializeComponent();
            // Set after InitializeComponent, so it overrides the Font scaling chosen in the
            // designer code.
            this.AutoScaleMode = AutoScaleMode.None;
            lblProgress.Visible = false;
            tatStatisticDraw.Data = null;
            this.lblTitle.Font = LabXpertThemeManager.GetLanguageFont(10F, FontStyle.Bold, GraphicsUnit.Point);
        }

        public string Title
        {
            set { lblTitle.Text = value; }
            get { return lblTitle.Text; }
        }

        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();

            this.lblTimeRange.Text = ResManager.GetStrOrId("IDS_SET_DEBUG_TIME_RANGE");
            this.btnRun.Text = ResManager.GetStrOrId("IDS_STATISTIC_BEGIN");
        }

        public override bool CanLeave()
        {
            return !this.isRunning;
        }

        /// <summary>
        /// Only the date parts are kept, so both pickers show midnight.
        /// </summary>
        public void SetRegionTime(DateTime begin, DateTime end)
        {
            this.dtpBegin.Value = begin.Date;
            this.dtpEnd.Value = end.Date;
        }

        public void SetEnable(bool enable)
        {
            this.btnRun.Enabled = enable;
        }

        /// <summary>
        /// Each accessor reads the field, builds a combined or reduced delegate and swaps it in
        /// only if the field is unchanged, retrying otherwise, so concurrent subscribers do not
        /// overwrite each other.
        /// </summary>
        public event EventHandler<BoolEventArgs> RunningChanged
        {
            add
            {
                EventHandler<BoolEventArgs> oldHandler;
                EventHandler<BoolEventArgs> newHandler;

                do
                {
                    oldHandler = this.runningChanged;
                    newHandler = (EventHandler<BoolEventArgs>)System.Delegate.Combine(oldHandler, value);
                }
                while (System.Threading.Interlocked.CompareExchange(ref this.runningChanged, newHandler, oldHandler) != oldHandler);
            }

            remove
            {
                EventHandler<BoolEventArgs> oldHandler;
                EventHandler<BoolEventArgs> newHandler;

                do
                {
                    oldHandler = this.runningChanged;
                    newHandler = (EventHandler<BoolEventArgs>)System.Delegate.Remove(oldHandler, value);
                }
                while (System.Threading.Interlocked.CompareExchange(ref this.runningChanged, newHandler, oldHandler) != oldHandler);
            }
        }    

        private void OnbtnRun_Click(object sender, EventArgs e)
        {
            // Starts at -1 so a failure logged before the service call shows that no begin result
            // was received.
            int? beginRes = -1;
            bool isSuccess = false;
            try
            {
                //set stop status
                if (this.isRunning)
                {
                    this.worker.CancelAsync();
                    isSuccess = true;
                    return;
                }
                // The check compares full picker values including time of day, while the service
                // receives only their dates.
                if (this.dtpBegin.Value > this.dtpEnd.Value)
                {
                    MRMsgTipsHelp.Instance.ShowTips(this.dtpEnd, "IDS_INVALID_INPUT");
                    return;
                }
                beginRes = ClientServiceOP.Instance.StatisticService.BeginTATStatistic(this.dtpBegin.Value.Date, this.dtpEnd.Value.Date);
                // A negative begin result leaves the UI idle; isSuccess stays false, so the
                // attempt is logged.
                if (beginRes < 0)
                {
                    return;
                }
                this.btnRun.Text = ResManager.GetStrOrId("IDS_STATISTIC_STOP");
                this.lblProgress.Visible = true;
                // The worker gets the clicked control (null if the sender is not a Control) and
                // the begin result.
                this.worker = new TATStatisticWorker(sender as Control, (int)beginRes);
                this.worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.OnWorkerFinished);
                this.worker.ProgressChanged += new ProgressChangedEventHandler(this.OnWorkerReportProgressChanged);
                this.worker.RunWorkerAsync();

                // The flag is set only after the worker has started, so a failure earlier in this
                // method leaves the control idle.
                this.isRunning = true;
                DelegateHelper.RaiseEvent<BoolEventArgs>(this.runningChanged, this, new BoolEventArgs(this.isRunning));
                isSuccess = true;
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("TATSatisticCtrl.OnbtnRun_Click:fail, sender is {0}, e is {1}, beginRes is {2}, isSuccess is {3}.",
                                                                                                                       sender, e, beginRes, isSuccess);
                }
            }
        }

        /// <summary>
        /// Runs when the worker finishes, whether normally or after cancellation. The UI is reset
        /// before EndTATStatistic is called, so if that call throws, the control is already idle
        /// and the failure is logged.
        /// </summary>
        private void OnWorkerFinished(object sender, RunWorkerCompletedEventArgs e)
        {
            bool isSuccess = false;
            try
            {
                // Removing a freshly created delegate works because delegates compare equal when
                // target and method match.
                this.worker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(this.OnWorkerFinished);
                this.worker.ProgressChanged -= new ProgressChangedEventHandler(this.OnWorkerReportProgressChanged);
                this.worker = null;
                this.isRunning = false;
                DelegateHelper.RaiseEvent<BoolEventArgs>(this.runningChanged, this, new BoolEventArgs(this.isRunning));
                this.btnRun.Text = ResManager.GetStrOrId("IDS_STATISTIC_BEGIN");
                this.lblProgress.Text = string.Empty;
                this.lblProgress.Visible = false;
                
                this.tatStatisticDraw.Data = ClientServiceOP.Instance.StatisticService.EndTATStatistic();
                isSuccess = true;
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("TATSatisticCtrl.OnDryrunWorkerFinished fail, sender is {0}, e is {1}, isSuccess is {2}.",
                                                                                                                                sender, e, isSuccess);
                }
            }
        }

        private void OnWorkerReportProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            int count = 0;
            bool isSuccess = false;
            try
            {
                // Guards against a progress report handled after OnWorkerFinished has cleared the
                // worker.
                if (this.worker == null)
                {
                    return;
                }
                count = this.worker.Count;
                // The shown value is one more than the reported one: a report of 4 with a Count of
                // 10 formats 5 and 10 into the processing text.
                int progress = e.ProgressPercentage + 1;
                this.lblProgress.Text = string.Format(CultureInfo.CurrentCulture, ResManager.GetStrOrId("IDS_STATISTIC_PROCESSING"),
                                                                                                                     progress, count);
                isSuccess = true;
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("TATSatisticCtrl.OnDryrunWorkerProgressChanged:failed, sender is {0}, e is {1}, count is {2}, isSuccess is {3}.",
                                                                                                                           sender, e, count, isSuccess);
                }
            }
        }
    }
}
