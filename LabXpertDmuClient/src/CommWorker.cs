/*
 * Sends the communication state for a set of samples through the view model on a background thread
 * and tallies the failures. ProgressBackgroundWorker supplies the progress display, titled with
 * the send-to-LIS string, and Count tells it how many steps to expect, one per sample. Each
 * sample's per-report results are folded into a dictionary that counts every non-Ok result kind,
 * and that dictionary becomes e.Result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Strings = Quavito.Hematology.Utility.ResManager;
using System.Linq;
using Quavito.Hematology.Logger;

using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Applications;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    internal class CommWorker : ProgressBackgroundWorker
    {
        /// <summary>
        /// Keys are sample ids; each value is passed as the third argument of SetCommState.
        /// </summary>
        private Dictionary<string, string> idsToComm;
        private ISampleCollectionViewModel model;
        private Control invoker;
        private List<ReportType> reportTypes;
        private CommunicationContentType commType;

        public CommWorker(Control srcInvoker, Dictionary<string, string> srcIdsToComm, ISampleCollectionViewModel srcModel, List<ReportType> srcReportTypes, CommunicationContentType srcType)
            : base(srcInvoker, Strings.GetStrOrId("IDS_CMD_SEND_TO_LIS"))
        {
            if (srcInvoker == null)
            {
                throw new ArgumentNullException("srcInvoker");
            }

            if (srcIdsToComm == null)
            {
                throw new ArgumentNullException("srcIdsToComm");
            }

            if (srcModel == null)
            {
                throw new ArgumentNullException("srcModel");
            }

            if (srcReportTypes == null)
            {
                throw new ArgumentNullException("srcReportTypes");
            }

            invoker = srcInvoker;
            idsToComm = srcIdsToComm;
            model = srcModel;
            reportTypes = srcReportTypes;
            commType = srcType;
        }


        /// <summary>
        /// One progress step per sample, matching the Report calls in OnDoWork.
        /// </summary>
        protected override int Count
        {
            get
            {
                return idsToComm.Count;
            }
        }

        protected override void OnDoWork(DoWorkEventArgs e)
        {
            base.OnDoWork(e);
            int progress = 0;
            int failCount = 0;
            bool isSuccess = false;
            try
            {
                // Maps each non-Ok result kind to how often it occurred across all samples; it
                // stays empty when everything succeeded.
                Dictionary<SampleCommResult, int> results = new Dictionary<SampleCommResult, int>();
                foreach (var iterator in idsToComm)
                {
                    var opResults = model.SetCommState(iterator.Key, reportTypes, iterator.Value, commType);

                    //存在报告发送LIS失败
                    if (opResults.Any(p=> p != SampleCommResult.Ok))
                    {
                        // Every non-Ok entry counts separately, so a sample returning Ok, X, X
                        // adds 2 to results[X] and 2 to failCount.
                        foreach (var opResult in opResults)
                        {
                            if (opResult != SampleCommResult.Ok)
                            {
                                if (!results.ContainsKey(opResult))
                                {
                                    results.Add(opResult, 0);
                                }
                                results[opResult] = results[opResult] + 1;
                                failCount++;
                            }
                        }
                    }
                    // Reported after each sample whether or not it failed, so the bar reaches
                    // Count, e.g. 3 after the third of three samples.
                    Report(progress + 1);
                    progress++;
                }

                EndProgress();
                e.Result = results;
                // Success only when no report of any sample failed; otherwise, or after an
                // exception, the finally block logs.
                isSuccess = failCount <= 0;
            }
            finally
            {
                if (!isSuccess)
                {
                    TraceLogger.RecordInfo("CommWorker.OnDoWork:fail, e is {0}, failCount is {1}, isSuccess is {2}.", e, failCount, isSuccess);
                }
            }
        }
    }
}
