/*
 * Runs a recurring timer that re-checks TAT state for each sample the work-day querier reports as
 * under TAT checking. Each sample whose CheckTATState returns true is saved. Instance creates the
 * single object on first access, Init starts the timer and Uninit disposes it. Failures are
 * counted on each tick and traced only when something failed.
 */
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.Logger;
using Quavito.Hematology.ServiceObservation;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Applications
{
    public class SampleAlarmManageApp
    {
        private SampleAlarmManageApp()
        {
            
        }

        private static SampleAlarmManageApp instance;

        public static SampleAlarmManageApp Instance
        {
            get 
            {
                if (instance == null)
                {
                    instance = new SampleAlarmManageApp();
                }

                return instance; 
            }
        }

        private MRNoreentrancyTimer tatCheckTimer;
        public void Init()
        {
            tatCheckTimer = new MRNoreentrancyTimer(OnTATCheckTick, null, 10000, 10000);
        }

        public void Uninit()
        {
            // The field is cleared after disposal, so a second Uninit, or one before Init, does
            // nothing.
            if (tatCheckTimer != null)
            {
                tatCheckTimer.Dispose();
                tatCheckTimer = null;
            }
        }

        /// <summary>
        /// Returns true when CheckTATState returns false, because there is nothing to save, or when
        /// the save succeeds. Returns false for a null sample or a failed save, and only the false
        /// cases are traced.
        /// </summary>
        private static bool CheckTAT(ISample sample, TATInfo cfg)
        {
            bool checkTATRes = false;
            bool updateRes = false;
            bool isSuccess = false;
            try
            {
                if (sample == null)
                {
                    return false;
                }

                checkTATRes = sample.CheckTATState(cfg);
                updateRes = checkTATRes ? ApplicationsHelper.UpdateSample(sample, OperateType.Default) : true;

                return isSuccess = updateRes;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "SampleAlarmManageApp.CheckTAT:fail, sample is {0}, cfg is {1}, checkTATRes is {2}, updateRes is {3}, isSuccess is {4}.",
                    sample, cfg, checkTATRes, updateRes, isSuccess);
            }            
        }

        private void OnTATCheckTick(object state)
        {
            CheckAlarmSamples();
        }

        private void CheckAlarmSamples()
        {
            TATInfo cfg = null;
            IList<ISampleSummary> checkingSamples = null;
            int getSampleFailCount = 0;
            int checkTatFailCount = 0;
            bool isSuccess = false;
            try
            {
                IWorkDaySamplesQuerier querier = WorkDaySamplesQuerier.Instance;
                cfg = ConfigProvider.ReadConfig<TATInfo>();
                checkingSamples = querier.FindTatCheckingSamples();
                // A missing config or query result ends the tick early with isSuccess still false,
                // so that case is traced as a failure.
                if (cfg == null || checkingSamples == null)
                {
                    return;
                }

                foreach (ISampleSummary checkingSample in checkingSamples)
                {
                    ISample sample = querier.GetSample(checkingSample);

                    // A null sample skips CheckTAT and counts in both counters. For example, three
                    // samples with one null and one failed save give getSampleFailCount 1 and
                    // checkTatFailCount 2.
                    bool checkTatRes = sample != null && CheckTAT(sample, cfg);
                    getSampleFailCount += (sample == null ? 1 : 0);
                    checkTatFailCount += (checkTatRes ? 0 : 1);
                }

                // An empty sample list leaves both counters at zero, so the tick counts as a
                // success and nothing is traced.
                isSuccess = getSampleFailCount <= 0 && checkTatFailCount <= 0;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "SampleAlarmManageApp.CheckAlarmSamples:fail, cfg is {0}, checkingSamples is {1}, getSampleFailCount is {2}, checkTatFailCount is {3}, isSuccess is {4}.",
                    cfg, checkingSamples, getSampleFailCount, checkTatFailCount, isSuccess);
            }            
        }
    }
}
