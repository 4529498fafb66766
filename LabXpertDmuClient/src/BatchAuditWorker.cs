/*
 * Runs a batch audit of samples on a background thread. It opens a batch on the view model with
 * all sample ids, polls each sample in turn, optionally prints the reports that were audited, and
 * then closes the batch. Progress UI calls are posted to the invoker control with BeginInvoke, so
 * the worker thread never touches the UI directly. The progress bar appears only once the batch
 * has run longer than three seconds. The progress dialog's cancel callback maps to CancelAsync,
 * which the loop checks after each sample, and the finally block closes the batch and progress
 * display when an exception leaves the batch open.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Quavito.Hematology.ConfigService;
using Strings = Quavito.Hematology.Utility.ResManager;
using Quavito.Hematology.Logger;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    internal class BatchAuditWorker : BackgroundWorker
    {
        /// <summary>
        /// Keys are the sample ids handed to BeginBatchAudit and to the sample lookup; each value
        /// is passed unchanged to PollBatchAudit alongside its key.
        /// </summary>
        private readonly Dictionary<string, string> idsToAudit;
        private readonly ISampleCollectionViewModel model;
        private readonly Control invoker;
        private List<ReportType> reportTypes;

        public BatchAuditWorker(Control srcInvoker, Dictionary<string, string> srcIdsToAudit, ISampleCollectionViewModel srcModel, List<ReportType> reportTypes)
        {
            if (srcInvoker == null)
            {
                throw new ArgumentNullException("srcInvoker");
            }

            if (srcIdsToAudit == null)
            {
                throw new ArgumentNullException("srcIdsToAudit");
            }

            if (srcModel == null)
            {
                throw new ArgumentNullException("srcModel");
            }
            if (reportTypes == null)
            {
                throw new ArgumentNullException("reportTypes");
            }

            // Enables CancelAsync, which CancelWorker only calls while this flag is set.
            WorkerSupportsCancellation = true;
            invoker = srcInvoker;
            idsToAudit = srcIdsToAudit;
            model = srcModel;
            this.reportTypes = reportTypes;
        }

        protected override void OnDoWork(DoWorkEventArgs e)
        {
            // The base call raises any DoWork handlers before the batch work below runs.
            base.OnDoWork(e);
            int failCount = 0;
            bool isSuccess = false;
            bool usersetPrintReport=false;
            SampleModelDto smodel = null;
            // Tracks whether the batch is open so the finally block can close it after an
            // exception; it is cleared just before the normal EndBatchAudit call so the batch is
            // not ended twice.
            bool batchOpen = false;
            try
            {
                int prepareTime = Environment.TickCount;
                int currentTime = prepareTime;
                bool isBtProgressStart = false;
                int progress = 0;
                model.BeginBatchAudit(idsToAudit.Keys.ToList());
                batchOpen = true;
                PrintConfig pConfig = ConfigProvider.New<PrintConfig>();
                // Read once per batch from the print configuration; when set, each successfully
                // audited sample has its reports printed inside the loop.
                usersetPrintReport = pConfig.IsAutoSampleAudited ? true : false;
                foreach (var iterator in idsToAudit)
                {
                    currentTime = Environment.TickCount;
                    // The bar is started only once the time since the batch opened exceeds 3000
                    // ms, so a batch polled in 1.2 s never shows it; the flag keeps it from being
                    // started twice.
                    if (!isBtProgressStart && Math.Abs(currentTime - prepareTime) > 3000)
                    {
                        isBtProgressStart = true;
                        PrepareProgress();
                        BeginProgress();
                    }

                    ReportOperateResult operResult=model.PollBatchAudit(iterator.Key, iterator.Value, reportTypes.ToArray());
                    // A sample counts as failed when polling gives no result or no report type
                    // succeeded; failed samples are never printed.
                    if (operResult == null || operResult.OperateSuccessReportTypes.Count() <= 0)
                    {
                        failCount++;
                    }
                    else if (usersetPrintReport)
                    {
                        // Reloads the sample from the service so that only tests whose report type
                        // succeeded in this poll are printed, one report per test.
                        smodel = ClientServiceOP.Instance.SampleManagerService.GetSampleModelDtoWithoutHistoryResult(iterator.Key, default(ReportType), null);
                        TestModel[] tms = smodel.GetCurrentPrintTests(operResult.OperateSuccessReportTypes.ToList());
                        foreach (TestModel tm in tms)
                        {
                            SamplePrint.PrintUsingSampleModelDto(smodel, tm.ModelReportType, PrintContentType.Report);
                        }                     
                    }

                    progress++;
                    Report(progress);

                    // Checked after reporting, so the current sample is always finished and
                    // counted before a cancel stops the loop; the batch is still ended and its
                    // result returned.
                    if (CancellationPending)
                    {
                        break;
                    }
                }

                batchOpen = false;
                EndProgress();

                var batchAuditResult = model.EndBatchAudit();
                // Success requires every entry in the end result to have at least one successful
                // report type; an empty result counts as success, a null one as failure.
                isSuccess = batchAuditResult != null && batchAuditResult.Values.All(c => c.OperateSuccessReportTypes.Count() > 0);
                e.Result = batchAuditResult;
            }
            finally
            {
                // isSuccess is still false after an exception, so that path is logged too.
                if (!isSuccess)
                {
                    TraceLogger.RecordInfo("AuditWorker.OnDoWork:fail, e is {0}, failCount is {1}, isSuccess is {2}.", e, failCount, isSuccess);
                }

                if (batchOpen)
                {
                    EndProgress();
                    model.EndBatchAudit();
                }
            }
        }

        private void PrepareProgress()
        {
            Action act = () =>
            {
                ProgressShowController.PrepareProgress(this, new PrepareWorkEventArgs(CustormType.Default));
            };
            invoker.BeginInvoke(act);
        }

        private void BeginProgress()
        {
            Action act = () =>
            {
                ProgressShowController.BeginProgress(invoker,
                                                     this,
                                                     new BeginWorkEventArgs(Strings.GetStrOrId("IDS_CMD_VALIDATION"),
                                                                            idsToAudit.Count, false,
                                                                            CancelWorker));
            };
            invoker.BeginInvoke(act);
        }

        private void Report(int progress)
        {
            Action act = () =>
            {
                string progressText = Strings.GetStrOrId("IDS_MENU_AUDITED_SAMPLES") + string.Format(": {0}/{1}", progress, idsToAudit.Count);
                ProgressShowController.ReportProgress(this, new WorkReportEventArgs(progress, progressText));
            };
            invoker.BeginInvoke(act);
        }

        private void EndProgress()
        {
            Action act = () =>
            {
                ProgressShowController.EndProgress(this, new WorkEndEventArgs(String.Empty, false));
            };
            invoker.BeginInvoke(act);
        }

        /// <summary>
        /// Cancel callback handed to the progress dialog; it sets CancellationPending, which
        /// OnDoWork reads after each sample.
        /// </summary>
        private void CancelWorker(object sender, EventArgs args)
        {
            if (WorkerSupportsCancellation)
            {
                CancelAsync();
            }
        }
    }
}
