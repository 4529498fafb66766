/*
 * Prints a list of samples by id on a background thread and reports progress through the base
 * class, with one progress step per id. In summary mode, a single ResultSummaryPrint document
 * handles every id; its ProgressChanged events are relayed to the progress display through
 * OnProgressChanged. Otherwise each sample is loaded in turn. Valid samples are printed once per
 * test for the chosen report types, and invalid ones are skipped and collected in InvalidIds,
 * which callers can read after the work ends. Any run that does not end successfully is logged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    internal class PrintSampleWorker : ProgressBackgroundWorker
    {
        private Control srcInvoker;
        private ISampleCollectionViewModel model;
        /// <summary>
        /// Never null after construction; its count is the progress total.
        /// </summary>
        private List<string> ids;
        /// <summary>
        /// Null until OnDoWork runs, then a new list on each run.
        /// </summary>
        private List<string> invalidIds;
        private bool isSummaryPrint;
        /// <summary>
        /// Running step count used only by the summary path.
        /// </summary>
        private int progress;
        private List<ReportType> reportTypes;
        private PrintContentType printType;

        /// <summary>
        /// reportTypes and printType are stored unchecked; only the invoker, ids and model must be
        /// non-null.
        /// </summary>
        public PrintSampleWorker(Control srcInvoker, List<string> ids, bool isSummaryPrint,ISampleCollectionViewModel srcModel,List<ReportType> reportTypes,PrintContentType printType)
            : base(srcInvoker, ResManager.GetStrOrId("IDS_DOING_PRINT_SAMPLE"))
        {
            if (srcInvoker == null)
            {
                throw new ArgumentNullException("srcInvoker");
            }

            if (ids == null)
            {
                throw new ArgumentNullException("ids");
            }

            if (srcModel == null)
            {
                throw new ArgumentNullException("srcModel");
            }
            this.srcInvoker = srcInvoker;
            this.ids = ids;
            this.isSummaryPrint = isSummaryPrint;
            this.model = srcModel;
            this.reportTypes = reportTypes;
            this.printType = printType;
        }

        /// <summary>
        /// Holds the ids of samples found invalid in the per-sample path. In summary mode, the same
        /// list is handed to ResultSummaryPrint.
        /// </summary>
        public List<string> InvalidIds
        {
            get
            {
                return invalidIds;
            }
        }

        /// <summary>
        /// Pre-increments, so the first event reports 1 and the tenth reports 10.
        /// </summary>
        public void OnProgressChanged(object sender, EventArgs e)
        {
            Report(++progress);
        }


        protected override int Count
        {
            get
            {
                // ids is non-null after the constructor, so this returns ids.Count, with 0 for an
                // empty list.
                if (ids == null || 0 >= ids.Count)
                {
                    return 0;
                }

                return ids.Count;
            }
        }

        protected override void OnDoWork(DoWorkEventArgs e)
        {
            base.OnDoWork(e);

            bool isOK = false;
            int failCount = 0;
            int successCount = 0;

            // Created before the early return, so InvalidIds is an empty list rather than null
            // after a run with no ids.
            invalidIds = new List<string>();

            if (0 >= this.Count)
            {
                return;
            }

            SampleModelDto sampleModelDto = null;

            try
            {
                if (isSummaryPrint)
                {
                    ResultSummaryPrint resultSummaryPrint = new ResultSummaryPrint(ids, invalidIds, model, reportTypes);
                    resultSummaryPrint.ProgressChanged +=new EventHandler(OnProgressChanged);
                    PrintHelper.Print(resultSummaryPrint, false);
                    isOK = true;
                    // Closes the progress display once the whole summary document has been
                    // printed.
                    EndProgress();
                    resultSummaryPrint.ProgressChanged -= new EventHandler(OnProgressChanged);
                }
                else
                {
                    foreach (string id in ids)
                    {
                        // Loads the sample without its history results, passing the default report
                        // type and no extra argument.
                        sampleModelDto = ClientServiceOP.Instance.SampleManagerService.GetSampleModelDtoWithoutHistoryResult(id, default(ReportType), null);

                        // A missing sample counts as a failure but still advances progress, since
                        // successCount counts processed ids rather than successes. Example: with 3
                        // ids and the second one missing, the reports are 1, 2, 3, failCount is 1
                        // and isOK ends false.
                        if (sampleModelDto == null)
                        {
                            failCount++;
                            Report(++successCount);
                            TraceLogger.RecordInfo("PrintSampleWorker.OnDoWork, sampleModelDto is null, e is {0}, id is {1}. ", e, id);
                            continue;
                        }

                        if (!sampleModelDto.IsInvalid)
                        {
                            // One print is sent for each test returned, using that test's own
                            // report type.
                            TestModel[] tests = sampleModelDto.GetCurrentPrintTests(reportTypes);
                            foreach (TestModel test in tests)
                            {
                                SamplePrint.PrintUsingSampleModelDto(sampleModelDto ,test.ModelReportType, printType);
                            }
                        }
                        else
                        {
                            invalidIds.Add(id);
                        }

                        Report(++successCount);
                    }

                    EndProgress();
                    // Succeeds only when no sample was missing; invalid samples do not count as
                    // failures.
                    isOK = (0 >= failCount);
                }
            }
            finally
            {
                // Also reached when an exception is thrown, so the log records it before the
                // exception propagates.
                if (!isOK)
                {
                    TraceLogger.RecordInfo("PrintSampleWorker.OnDoWork:fail, e is {0}, failCount is {1}, isSuccess is {2}, count is {3}. ",
                        e, failCount, isOK, this.Count);
                }
            }


        }

    }
}
