/*
 * Runs the TAT statistic call once for each index from zero up to the count fixed at construction,
 * on a background thread, and reports each finished index as progress. The number of failed calls
 * becomes the work result, and a log entry is written when any call fails or an exception escapes.
 */
using System;
using System.Windows.Forms;
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.Logger;
using System.ComponentModel;

namespace LabXpertDmuClient
{
    //TAT统计连续操作在此异步执行
    public class TATStatisticWorker : BackgroundWorker
    {
        public TATStatisticWorker(Control srcInvoker, int srcCount)
        {
            if (srcInvoker == null)
            {
                throw new ArgumentNullException("srcInvoker");
            }
            // Zero is accepted, so no calls are made and the result is 0.
            if (srcCount<0)
            {
                throw new ArgumentOutOfRangeException("srcCount");
            }
            WorkerReportsProgress = true;
            WorkerSupportsCancellation = true;

            invoker = srcInvoker;
            count = srcCount;
        }

        public int Count
        {
            get { return count; }
        }

        protected override void OnDoWork(DoWorkEventArgs e)
        {
            base.OnDoWork(e);
            int failCount = 0;
            bool isSuccess = false;
            try
            {
                // Cancellation is checked only between calls, so a call that is already running
                // always finishes.
                for (int i = 0; i < count && ! CancellationPending ; ++i)
                {
                    var result = ClientServiceOP.Instance.StatisticService.TATStatistic(i);
                    failCount += (result ? 0 : 1);
                    // The progress value is the raw index, not a percentage; with a count of 10
                    // the last report is 9.
                    ReportProgress(i);
                }

                // If the loop was cancelled early, this holds only the failures counted so far.
                e.Result = failCount;
                // If an exception is thrown, this flag stays false, so the finally block logs it
                // before the exception propagates.
                isSuccess = (failCount <= 0);
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("TATStatisticWorker.OnDoWork:fail, e is {0}, failCount is {1}, isSuccess is {2}.",e,failCount,isSuccess);
                }
            }
        }

        private int count;
        private Control invoker;
    }
}
