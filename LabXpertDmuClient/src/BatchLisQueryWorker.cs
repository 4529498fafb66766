/*
 * Runs LIS queries for a batch of samples on a background thread, one service call per dictionary
 * entry, and returns a map from each key to its OperateResult through e.Result. Each entry's key
 * and value are passed to RunLisQuery as its two arguments. Progress calls are posted to the
 * invoker control's thread with BeginInvoke. The bar is prepared and begun only once the loop has
 * run for more than three seconds. Its cancel button calls back into CancelWorker, which stops the
 * loop after the query in progress.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Quavito.Hematology.Logger;
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.Utility;
using Quavito.Hematology.CommonTypes;

namespace LabXpertDmuClient
{
    /// <summary>
    /// 批量 LIS 查询
    /// </summary>
    internal class BatchLisQueryWorker : MRBackgroundWorker
    {
        private readonly Dictionary<string, string> idsToLisQuery;
        private readonly ISampleCollectionViewModel model;
        private readonly Control invoker;

        public BatchLisQueryWorker(Control srcInvoker, Dictionary<string, string> srcIdsToLisQuery, ISampleCollectionViewModel srcModel)
        {
            if (srcInvoker == null)
            {
                throw new ArgumentNullException("srcInvoker");
            }
            if (srcIdsToLisQuery == null)
            {
                throw new ArgumentNullException("srcIdsToLisQuery");
            }
            if (srcModel == null)
            {
                throw new ArgumentNullException("srcModel");
            }

            // Required for CancelWorker, which requests cancellation only when this flag is set.
            this.WorkerSupportsCancellation = true;

            this.invoker = srcInvoker;
            this.idsToLisQuery = srcIdsToLisQuery;
            this.model = srcModel;
        }

        protected override void OnDoWork(DoWorkEventArgs e)
        {
            base.OnDoWork(e);

            int failCount = 0;
            int lisQueryCount = 0;

            bool succeed = false;
            // Every key starts as False, so entries not reached before a cancel stay False in the
            // returned map.
            Dictionary<string, OperateResult> lisQueryResult = new Dictionary<string, OperateResult>();
            foreach (var idToLisQuery in idsToLisQuery)
            {
                lisQueryResult[idToLisQuery.Key] = OperateResult.False;
            }

            try
            {
                int sTick = Environment.TickCount;
                int cTick = sTick;
                bool beginShow = false;

                foreach (var idToLisQuery in idsToLisQuery)
                {
                    cTick = Environment.TickCount;
                    // Progress UI appears only for slow batches: the check runs before each query,
                    // so the bar begins at the first query that starts more than 3000 ms after the
                    // loop began.
                    if (!beginShow && Math.Abs(cTick - sTick) > 3*1000)
                    {
                        beginShow = true;
                        PrepareProgress();
                        BeginProgress();
                    }

                    lisQueryResult[idToLisQuery.Key] = ClientServiceOP.Instance.SampleManagerService.RunLisQuery(idToLisQuery.Key, idToLisQuery.Value);
                    // Any result other than OperateResult.True counts as a failure.
                    failCount += (OperateResult.True == lisQueryResult[idToLisQuery.Key] ? 0 : 1);
                    ++lisQueryCount;
                    this.Report(lisQueryCount);

                    // 响应用户取消
                    if (base.CancellationPending)
                    {
                        // Cancellation is checked after the query and its report, so a cancel
                        // takes effect only once the running query has returned.
                        break;
                    }

                    // Spaces consecutive queries 100 ms apart; after a cancel the pause is skipped
                    // because the break comes first.
                    Thread.Sleep(100); // wait for 0.1s
                }

                this.EndProgress();

                // True only if every key holds True, including keys not reached before a cancel;
                // an empty dictionary gives true.
                succeed = lisQueryResult.Values.All(c => c == OperateResult.True);
                e.Result = lisQueryResult;
            }
            finally
            {
                // Logs only when succeed is false, which also covers an exception from the loop,
                // since succeed is set only after the loop completes.
                GenericLogger<TraceLogger>.RecordInfoIf(!succeed, "BatchLisQueryWorker.OnDoWork:fail, e is {0}, failCount is {1}, lisQueryCount is {2}, totalCount is {3}.", e, failCount, lisQueryCount, idsToLisQuery.Count);
            }
        }

        private void PrepareProgress()
        {
            Action notify = delegate()
            {
                ProgressShowController.PrepareProgress(this, new PrepareWorkEventArgs(CustormType.Default));
            };

            // Each progress helper posts its delegate with BeginInvoke, so the worker thread does
            // not wait for the UI thread.
            invoker.BeginInvoke(notify);
        }

        private void BeginProgress()
        {
            Action notify = delegate()
            {
                // Passes the batch size as the progress total and CancelWorker as the cancel
                // callback.
                ProgressShowController.BeginProgress(
                    this.invoker,
                    this,
                    new BeginWorkEventArgs(ResManager.GetStrOrId("IDS_CMD_REQUERY_LIS"), this.idsToLisQuery.Count, false, CancelWorker));
            };

            invoker.BeginInvoke(notify);
        }

        private void Report(int progress)
        {
            Action notify = delegate()
            {
                // Example: after the third of ten queries the text is the resource string followed
                // by ": 3/10".
                string txt = ResManager.GetStrOrId("IDS_CMD_REQUERY_LIS")
                              + String.Format(": {0}/{1}", progress, idsToLisQuery.Count);

                ProgressShowController.ReportProgress(this, new WorkReportEventArgs(progress, txt));
            };

            invoker.BeginInvoke(notify);
        }

        private void EndProgress()
        {
            Action notify = delegate()
            {
                ProgressShowController.EndProgress(this, new WorkEndEventArgs(string.Empty, false));
            };

            invoker.BeginInvoke(notify);
        }       

        /// <summary>
        /// Cancel callback from the progress UI; it only requests cancellation, which OnDoWork sees
        /// after its current query.
        /// </summary>
        private void CancelWorker(object sender, EventArgs args)
        {
            if (base.WorkerSupportsCancellation)
            {
                base.CancelAsync();
            }
        }
    }
}
