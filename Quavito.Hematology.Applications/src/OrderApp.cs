/*
 * Watches for the work day to roll over and then removes tube orders that no longer belong to it.
 * A single lazily created instance owns a one-second timer: Init hooks and starts it, and Uninit
 * unhooks and stops it. Each tick recomputes the work day. When the start time differs from the
 * cached curDay, every activated analyzer is asked to drop its orders for the new day and is saved
 * through the repository, and only then is the new day cached.
 */
using System;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Applications
{
    public class OrderApp : DisposableObjectBase
    {
        private static OrderApp instance;
        private System.Timers.Timer timer = new System.Timers.Timer();
        private WorkDay curDay;
        private readonly object tickLock = new object();
        
        private OrderApp()
        {
            this.curDay = WorkDayHelper.ComputeWorkDay();
            timer.Interval = 1000;
        }

        public static OrderApp Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new OrderApp();
                }

                return instance;
            }
        }

        public void Init()
        {
            this.timer.Elapsed += OnTimerTick;
            this.timer.Start();
        }

        public void Uninit()
        {
            this.timer.Elapsed -= OnTimerTick;
            this.timer.Stop();
        }

        private void OnTimerTick(object sender, System.EventArgs eventArgs)
        {
            // Elapsed runs on pool threads, so a tick that arrives while a previous one is still
            // running is dropped rather than queued. This keeps two deletion passes from
            // overlapping.
            if (!System.Threading.Monitor.TryEnter(this.tickLock))
            {
                return;
            }

            try
            {
                WorkDay dayInfo = WorkDayHelper.ComputeWorkDay();
                if (this.curDay.StartTime != dayInfo.StartTime)
                {
                    DeleteNoWorkDayTubeOrder(dayInfo);
                    // curDay moves only after the deletion pass returns, so a pass that throws
                    // leaves the old day cached.
                    this.curDay = dayInfo;
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this.tickLock);
            }
        }

        private void DeleteNoWorkDayTubeOrder(WorkDay day)
        {
            IAnalyzerRepository analyzerRepository = null;
            int faildeleteOrder = 0;
            int failUpdateOrder = 0;
            bool isOperationSucceed = false;
            try
            {
                analyzerRepository = (IAnalyzerRepository)RepositoryFactory.GetRepository(typeof(IAnalyzer));
                if (analyzerRepository == null)
                {
                    return;
                }

                var analyzers = AnalyzerActivateService.Instance.Analyzers;
                foreach (var analyzer in analyzers)
                {
                    bool isDeleteOrderSucceed = analyzer.DeleteNoWorkDayTubeOrder(day);
                    // The analyzer is saved even when its deletion failed, and each result is
                    // counted separately. For example, three analyzers with one failed delete end
                    // with counts 1 and 0.
                    bool isUpdateOrderSucceed = analyzerRepository.Update(analyzer);

                    faildeleteOrder += (isDeleteOrderSucceed ? 0 : 1);
                    failUpdateOrder += (isUpdateOrderSucceed ? 0 : 1);
                }

                isOperationSucceed = faildeleteOrder <= 0 && failUpdateOrder <= 0;
            }
            finally
            {
                // This logs only on failure. The early return on a null repository also lands here
                // with isOperationSucceed false, so it logs counts of 0 and 0.
                TraceLogger.RecordInfoIf(
                !isOperationSucceed,
                "OrderApp.DeleteNoWorkDayTubeOrder:fail, deleteOrderFailCount is {0}, updateFailCount is {1}.",
                faildeleteOrder, failUpdateOrder);
            }
        }
    }
}
