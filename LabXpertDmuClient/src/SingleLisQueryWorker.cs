/*
 * Runs one LIS query for a single sample id and version on a background thread and returns its
 * OperateResult in e.Result. Showing progress is delayed: BeginProgress starts a task that sleeps
 * for ShowProcessTimeOut before beginning the bar, so fast queries show none. That task and the
 * finally block in OnDoWork both lock on this worker. Because isWorkDone is set under the lock
 * before EndProgress, the bar can be begun only while the query is still running. Report and
 * EndProgress do nothing unless the delayed task has shown the bar.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using Quavito.Hematology.Logger;
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.Utility;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    internal class SingleLisQueryWorker : MRBackgroundWorker
    {
        readonly ISampleCollectionViewModel model;
        readonly Control invoker;
        readonly string id;
        readonly string version;
        /// <summary>
        /// Set by the delayed task once the bar is begun; gates Report and EndProgress.
        /// </summary>
        bool hasProgressBarShow = false;
        /// <summary>
        /// Set under the lock on this worker once the query has returned or thrown.
        /// </summary>
        bool isWorkDone = false;

        public SingleLisQueryWorker(Control srcInvoker, string id, string version, ISampleCollectionViewModel srcModel)
        {
            if (srcInvoker == null)
            {
                throw new ArgumentNullException("srcInvoker");
            }
            // Empty strings are rejected like null for both id and version.
            if (String.IsNullOrEmpty(id))
            {
                throw new ArgumentNullException("id");
            }
            if (String.IsNullOrEmpty(version))
            {
                throw new ArgumentNullException("version");
            }
            if (srcModel == null)
            {
                throw new ArgumentNullException("srcModel");
            }

            this.id = id;
            this.version = version;
            this.invoker = srcInvoker;
            this.model = srcModel;
        }

        public string SampleID
        {
            get { return this.id; }
        }

        protected override void OnDoWork(DoWorkEventArgs e)
        {
            base.OnDoWork(e);
            bool succeed = false;
            OperateResult result = OperateResult.False;
            try
            {
                // BeginProgress returns at once; the bar itself is begun on a separate task after
                // the delay.
                PrepareProgress();
                BeginProgress();

                result = ClientServiceOP.Instance.SampleManagerService.RunLisQuery(this.id, this.version);

                // Reports 1 of a total of 1 once the query returns; skipped if the bar was never
                // shown.
                Report(1);

                succeed = result==OperateResult.True;
                e.Result = result;
            }  
            finally
            {
                // Setting the flag under the lock before EndProgress means the delayed task has
                // either already begun the bar, which EndProgress then closes, or will find
                // isWorkDone set and skip it.
                lock (this)
                {
                    isWorkDone = true;
                }
                EndProgress();
                if (!succeed)
                {
                    // Also logs when the query throws, since succeed stays false unless the call
                    // returned True.
                    GenericLogger<TraceLogger>.RecordInfoIf(!succeed, "SingleLisQueryWorker.OnDoWork:fail, e is {0}, result is {1}.", e, result);
                }
            }
        }

        private void PrepareProgress()
        {
            Action notify = delegate()
            {
                ProgressShowController.PrepareProgress(this, new PrepareWorkEventArgs(CustormType.Default));
            };

            invoker.BeginInvoke(notify);
        }

        private void BeginProgress()
        {
            Task.Factory.StartNew(delegate
            {
                // Waits before showing anything, so a query that finishes within the timeout never
                // displays a bar.
                Thread.Sleep(LabXpertThemeManager.ShowProcessTimeOut);

                bool lockTaken = false;
                SingleLisQueryWorker worker = this;
                Action notify = null;
                try
                {
                    Monitor.Enter(worker, ref lockTaken);
                    // isWorkDone is set under this lock once the query has returned, so the bar is
                    // never begun after the query is done.
                    if (base.IsBusy && !isWorkDone)
                    {
                        notify = delegate()
                        {
                            // Total of 1 and a null cancel callback; this worker does not enable
                            // cancellation.
                            ProgressShowController.BeginProgress(
                                invoker,
                                this,
                                new BeginWorkEventArgs(ResManager.GetStrOrId("IDS_CMD_REQUERY_LIS"), 1, false, null));
                        };

                        invoker.BeginInvoke(notify);
                        // Set while the lock is still held, so OnDoWork's finally block sees it
                        // after taking the same lock.
                        hasProgressBarShow = true;
                    }
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(worker);
                    }
                }
            });
        }

        private void Report(int progress)
        {
            if (!hasProgressBarShow)
            {
                return;
            }

            Action notify = delegate()
            {
                ProgressShowController.ReportProgress(this, new WorkReportEventArgs(progress, ""));
            };

            invoker.BeginInvoke(notify);
        }

        private void EndProgress()
        {
            if (!hasProgressBarShow)
            {
                return;
            }

            Action notify = delegate()
            {
                ProgressShowController.EndProgress(this, new WorkEndEventArgs(string.Empty, false));
            };

            invoker.BeginInvoke(notify);
        }       
    }
}
