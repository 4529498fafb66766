/*
 * Background worker that dry-runs samples 0 to Count-1 through the specialist model on a worker
 * thread and appends each successful formatted result to a temp file. Progress is reported once
 * per sample, and the number of failed samples becomes the work result. A run with failures or an
 * exception is logged.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.Logger;
using Quavito.Hematology.DryrunRuleStatistics;
using SpecialistDryRunResult = Quavito.Hematology.CommonTypes.SpecialistDryRunResult;

namespace LabXpertDmuClient
{
    class DryrunWorker : BackgroundWorker
    {
        #region Fields

        /// <summary>
        /// Number of samples to run. The constructor rejects negatives, and zero runs nothing and
        /// yields a result of 0.
        /// </summary>
        private int count;
        private ISpecialistViewModel model;
        private Control invoker;
        private readonly TempFileManager dryRunSampleTempFileManager;
        #endregion

        #region Constructors

        public DryrunWorker(Control srcInvoker, int srcCount, ISpecialistViewModel srcModel, TempFileManager tempFileManager)
        {
            if (srcInvoker == null)
            {
                throw new ArgumentNullException("srcInvoker");
            }

            if (srcCount < 0)
            {
                throw new ArgumentOutOfRangeException("srcCount");
            }

            if (srcModel == null)
            {
                throw new ArgumentNullException("srcModel");
            }

            this.WorkerReportsProgress = true;
            this.WorkerSupportsCancellation = true;

            this.invoker = srcInvoker;
            this.count = srcCount;
            this.model = srcModel;
            this.dryRunSampleTempFileManager = tempFileManager;
        }

        #endregion

        #region Properties

        public int Count
        {
            get
            {
                return this.count;
            }
        }

        #endregion

        #region Override Methods

        protected override void OnDoWork(DoWorkEventArgs e)
        {
            base.OnDoWork(e);

            int failCount = 0;

            bool isSuccess = false;
            try
            {
                // Cancellation is checked before each sample, so a cancel takes effect after the
                // current one finishes. The result then counts only the failures seen so far.
                for (int index = 0; index < this.count && !this.CancellationPending; ++index)
                {
                    SpecialistDryRunResult dryRunResult = this.model.DryRunReturnFormattedSample(index);
                    // A null result or any non-success status counts as a failure and writes
                    // nothing to the temp file.
                    if (dryRunResult != null && dryRunResult.Result == Quavito.Hematology.CommonTypes.DryRunResult.Success)
                    {
                        this.dryRunSampleTempFileManager.WriteLine(dryRunResult.FormattedResult);
                    }
                    else
                    {
                        failCount++;
                    }

                    // The progress value is the zero-based sample index, not a percentage; for 250
                    // samples it goes up to 249.
                    this.ReportProgress(index);
                }

                e.Result = failCount;
                // This stays false if the loop throws, so the finally block logs both failures and
                // exceptions. The exception still propagates to the worker's completion.
                isSuccess = failCount <= 0;
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("DryrunWorker.OnDoWork:fail, e is {0}, failCount is {1}, isSuccess is {2}.", e, failCount, isSuccess);
                }
            }

        }
        #endregion
    }
}
