/*
 * Synchronises quality-control set definitions to the instrument on a background thread. It
 * queries the set summaries from the QC management service, then sends them one at a time,
 * reporting progress after each and stopping at the first failure. e.Result carries a
 * SyncQCSetResult: Fail when the query returns null or a sync fails, Empty when there is nothing
 * to sync, and Success when every set was sent.
 */
using System;
using System.ComponentModel;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;
using System.Windows.Forms;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// 同步质控项目工作类
    /// </summary>
    internal class SyncQCSetWorker : ProgressBackgroundWorker
    {
        private Control srcInvoker;
        private SyncQCSetSummary[] summaries;

        public SyncQCSetWorker(Control srcInvoker)
            : base(srcInvoker, ResManager.GetStrOrId("IDS_DOING_SYNC_QC_SET"))
        {
            if (srcInvoker == null)
            {
                throw new ArgumentNullException("srcInvoker");
            }

            this.srcInvoker = srcInvoker;
        }

        /// <summary>
        /// Derived from the queried summaries, so it is 0 until OnDoWork has stored them; with 5
        /// summaries it is 5.
        /// </summary>
        protected override int Count
        {
            get
            {
                int count = 0;
                if (null == summaries || 0 >= summaries.Length)
                {
                    return count;
                }
                count = summaries.Length;
                return count;
            }
        }

        protected override void OnDoWork(DoWorkEventArgs e)
        {
            base.OnDoWork(e);
            bool res = false;
            string msg = string.Empty;
            ReasonResult result = new ReasonResult();
            try
            {
                // Stored in the field so that Count can report how many steps the progress covers.
                summaries = ClientServiceOP.Instance.QCManagementService.QuerySyncLJSetSummaries();
                if (null == summaries)
                {
                    EndProgress();
                    msg = "QuerySyncQCSet Failed";
                    e.Result = SyncQCSetResult.Fail;
                    res = false;
                    return;
                }
                // Having no sets to sync is not an error: res stays true, so nothing is logged.
                if (0 >= summaries.Length)
                {
                    EndProgress();
                    msg = "Empty SyncQCSetSummary";
                    e.Result = SyncQCSetResult.Empty;
                    res = true;
                    return;
                }

                int count = summaries.Length;
                int reportProgress = 0;
                for (int i = 0; i < count; i++)
                {
                    // Stops at the first failed set without trying the rest; with 3 sets and the
                    // second failing, only progress 1 is reported and the result is Fail.
                    result = SyncSingleQCSet(summaries[i]);
                    if (!result.Result)
                    {
                        EndProgress();
                        msg = "Sync Failed";
                        res = false;
                        e.Result = SyncQCSetResult.Fail;
                        return;
                    }
                    reportProgress = i + 1;
                    Report(reportProgress);
                }
                res = true;
                e.Result = SyncQCSetResult.Success;
                EndProgress();
            }
            finally
            {
                // After an exception msg is still empty, so the log line carries no message.
                if (!res)
                {
                    TraceLogger.RecordInfo("SyncQCSetWorker.OnDoWork:fail, message is {0}.", msg);
                }
            }
            
        }

        private ReasonResult SyncSingleQCSet(SyncQCSetSummary summary)
        {
            return ClientServiceOP.Instance.QCManagementService.SyncSingleLJSetToInstrument(summary);
        }
    }
}
