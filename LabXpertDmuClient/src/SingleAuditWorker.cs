/*
 * Audits one sample version on a background thread and shows a progress bar only when the audit is
 * slow. When the server's automatic communication is enabled, BeginProgress starts a task that
 * waits 2000 ms and then, under a lock on this worker, shows the bar unless IsCompleted is already
 * set. OnDoWork sets IsCompleted through the same lock as soon as the audit returns. Either the
 * bar is flagged as shown before completion is recorded, or it is never shown. Report and
 * EndProgress post only when HasProgressBarShow is set, so they act only on a bar that was begun.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Strings = Quavito.Hematology.Utility.ResManager;
using Quavito.Hematology.Logger;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    internal class SingleAuditWorker : BackgroundWorker
    {
        private readonly ISampleCollectionViewModel model;
        /// <summary>
        /// Fixed at construction: a bar is only considered when the server's sample
        /// auto-communication type is not closed.
        /// </summary>
        private readonly bool isNeedProgressBar;
        private bool hasProgressBarShow;
        private bool isCompleted;
        /// <summary>
        /// The empty default is replaced by the report types given to the constructor.
        /// </summary>
        private readonly ReportType[] reportTypes = new ReportType[] { };
        private readonly Control invoker;
        private readonly string id;
        private readonly string version;

        public SingleAuditWorker(Control srcInvoker, string id,
            string version, ReportType[] srcReportTypes, ISampleCollectionViewModel srcModel)
        {
            if (srcInvoker == null)
            {
                throw new ArgumentNullException("srcInvoker");
            }

            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentNullException("id");
            }

            if (string.IsNullOrEmpty(version))
            {
                throw new ArgumentNullException("version");
            }

            if (srcModel == null)
            {
                throw new ArgumentNullException("srcModel");
            }

            this.id = id;
            this.version = version;
            reportTypes = srcReportTypes;
            invoker = srcInvoker;
            model = srcModel;
            isCompleted = false;
            isNeedProgressBar = ClientServiceOP.Instance.ServerConfigService.QuerySampleAutoCommType()
                                != AutoCommType.AutoCommClosed;
        }

        /// <summary>
        /// Locks on this, the same monitor held by the delayed task in BeginProgress, so setting it
        /// waits while that task decides whether to show the bar.
        /// </summary>
        public bool IsCompleted
        {
            get
            {
                bool lockTaken = false;
                bool res;
                try
                {
                    Monitor.Enter(this, ref  lockTaken);
                    res = isCompleted;
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(this);
                    }
                }
                return res;
            }
            set
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref  lockTaken);
                    isCompleted = value;
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(this);
                    }
                }
            }
        }

        /// <summary>
        /// Set by the delayed task while it holds the lock, and read by Report and EndProgress to
        /// decide whether there is a bar to update.
        /// </summary>
        public bool HasProgressBarShow
        {
            get
            {
                bool lockTaken = false;
                bool res;
                try
                {
                    Monitor.Enter(this, ref  lockTaken);
                    res = hasProgressBarShow;
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(this);
                    }
                }
                return res;
            }
            set
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref  lockTaken);
                    hasProgressBarShow = value;
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(this);
                    }
                }
            }
        }

        protected override void OnDoWork(DoWorkEventArgs e)
        {
            base.OnDoWork(e);
            bool isSuccess = false;
            try
            {
                
                // Both return at once when no bar is needed; BeginProgress only schedules the
                // delayed task and does not block the audit.
                PrepareProgress();
                BeginProgress();
                var ret = model.SetCommonAuditState(id, true, version, reportTypes);
                // Recorded right after the audit returns and before Report. An audit of 500 ms
                // finishes before the 2000 ms wait ends, so no bar appears; an audit of 5 s shows
                // the bar at 2 s, then reports and ends it.
                IsCompleted = true;
                Report(1);
                EndProgress();
                e.Result = ret;
                // Success means at least one report type was audited; otherwise, or on exception,
                // the finally block logs.
                isSuccess = ret.OperateSuccessReportTypes.Count()>0;
            }
            finally
            {
                if (!isSuccess)
                {
                    TraceLogger.RecordInfo("AuditWorker.OnDoWork:fail, e is {0}, isSuccess is {1}, id is {2}.", e, isSuccess, id);
                }
            }
        }

        private void PrepareProgress()
        {
            if (!isNeedProgressBar)
            {
                return;
            }

            Action act = () =>
            {
                ProgressShowController.PrepareProgress(this, new PrepareWorkEventArgs(CustormType.Default));
            };
            invoker.BeginInvoke(act);
        }

        private void BeginProgress()
        {
            if (!isNeedProgressBar)
            {
                return;
            }

            // Runs off the worker thread so the 2000 ms delay does not hold up the audit.
            Task.Factory.StartNew(() =>
            {
                Thread.Sleep(2000);
                bool lockTaken = false;
                try
                {
                    // Monitor is re-entrant, so the IsCompleted and HasProgressBarShow accessors
                    // inside this block can take the same lock again.
                    Monitor.Enter(this, ref  lockTaken);


                    if (!IsCompleted)
                    {
                        Action act = delegate
                                     {
                                         // The total of 1 matches the single Report(1) call from
                                         // OnDoWork.
                                         ProgressShowController.BeginProgress(invoker,
                                                                              this,
                                                                              new BeginWorkEventArgs(
                                                                                  Strings.GetStrOrId("IDS_CMD_VALIDATION"),
                                                                                  1,
                                                                                  false));
                                     };
                        invoker.BeginInvoke(act);
                        // Set while the lock is still held, so once OnDoWork is past its
                        // IsCompleted update it sees the bar as shown.
                        HasProgressBarShow = true;
                    }
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(this);
                    }
                }
            });
        }

        private void Report(int progress)
        {
            // There is nothing to update when the delayed task never showed the bar.
            if (!HasProgressBarShow)
            {
                return;
            }

            Action act = () =>
            {
                ProgressShowController.ReportProgress(this, new WorkReportEventArgs(progress, ""));
            };
            invoker.BeginInvoke(act);
        }

        private void EndProgress()
        {
            if (!HasProgressBarShow)
            {
                return;
            }

            Action act = () =>
            {
                ProgressShowController.EndProgress(this, new WorkEndEventArgs(String.Empty, false));
            };
            invoker.BeginInvoke(act);
        }
    }
}
