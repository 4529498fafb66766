/*
 * Keeps the current work day's statistics up to date and saved. Init subscribes to rule route
 * graph upgrades and starts a non-reentrant timer. Every ten minutes the timer asks
 * WorkDayHistoryStatisticsService to refresh the current work day history from the active LIS and
 * the work day sample querier, and saves it through the repository when the service reports a
 * change. Each rule route graph upgrade counts one edit of auto-audit rules on the current work
 * day and saves it. Uninit removes the subscription and disposes the timer, and only critical
 * exceptions escape either handler.
 */
using System;
using System.Security;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 工作日统计
    /// </summary>
    public class WorkDayStatisticsApp : DisposableObjectBase, IWorkDayStatisticsApp
    {
        /// <summary>
        /// In milliseconds: 600000 ms is 10 minutes, used as both the first delay and the period.
        /// </summary>
        private const int StatisticsTimerInterval = 600000;

        /// <summary>
        /// Singleton实例
        /// </summary>
        public static WorkDayStatisticsApp Instance
        {
            get
            {
                if (null == instance)
                {
                    instance = new WorkDayStatisticsApp();
                }
                return instance;
            }
        }

        private WorkDayStatisticsApp()
        {
            // The repository is looked up once by the IWorkDayHistory type and cast. The timer and
            // the event handler both use it.
            this.repository = (IWorkDayHistoryRepository)RepositoryFactory.GetRepository(typeof(IWorkDayHistory));
        }

        #region IWorkDayStatisticsApp 成员

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            // Events are registered before the timer starts.
            this.RegisterEvents();

            this.statisticsTimer = new MRNoreentrancyTimer(this.OnStatisticsTimer, null, WorkDayStatisticsApp.StatisticsTimerInterval, WorkDayStatisticsApp.StatisticsTimerInterval);
        }

        /// <summary>
        /// 反初始化
        /// </summary>
        public void Uninit()
        {
            MRNoreentrancyTimer currentStatisticsTimer = null;
            var hasError = false;

            try
            {
                this.UnregisterEvents();

                currentStatisticsTimer = this.statisticsTimer;
                // Calling Uninit with no timer present, for example without a prior Init, counts
                // as an error in the trace line.
                hasError = hasError || null == currentStatisticsTimer;
                if (null != currentStatisticsTimer)
                {
                    currentStatisticsTimer.Dispose();
                }
                // Cleared so that a later Uninit finds no timer to dispose.
                this.statisticsTimer = null;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("WorkDayStatisticsApp.Uninitialize:finished, currentStatisticsTimer is {0}, hasError is {1}.", currentStatisticsTimer, hasError);
            }
        }

        #endregion

        private void OnStatisticsTimer(object state)
        {
            var hasError = false;
            ILis activedLis = null;
            IWorkDaySamplesQuerier workDaySamplesQuerier = null;
            IWorkDayHistory workingWorkDayHistory = null;
            var updateRes = true;

            try
            {
                activedLis = LisActivateService.Instance.ActiveLis;
                workDaySamplesQuerier = WorkDaySamplesQuerier.Instance;
                workingWorkDayHistory = WorkDayService.Instance.CurrentWorkDayHistory;
                // Missing inputs are noted for the log, but the update is still attempted with
                // them.
                hasError = null == activedLis || null == workDaySamplesQuerier || null == workingWorkDayHistory;

                // Saves only when the service returns true. Otherwise updateRes stays true and
                // nothing is written.
                if (WorkDayHistoryStatisticsService.Instance.UpdateWorkDayHistory(workDaySamplesQuerier, activedLis, workingWorkDayHistory))
                {
                    updateRes = this.repository.Update(workingWorkDayHistory);
                }
                hasError = hasError || !updateRes;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                // Critical exceptions leave the timer callback. Any other exception is logged and
                // ends the tick.
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return;
            }
            finally
            {
				// The trace line is written only on failure.
				GenericLogger<TraceLogger>.RecordInfoIf(hasError, "WorkDayStatisticsApp.OnStatisticsTimer:fail, updateRes is {0}", updateRes);
            }
        }

        private void RegisterEvents()
        {
            // Removing the handler first means that registering again still leaves a single
            // subscription.
            this.UnregisterEvents();

            SpecialistEventsListener.Instance.RuleRouteGraphUpgraded += this.OnRuleRouteGraphUpgraded;
        }

        private void UnregisterEvents()
        {
            SpecialistEventsListener.Instance.RuleRouteGraphUpgraded -= this.OnRuleRouteGraphUpgraded;
        }

        private void OnRuleRouteGraphUpgraded(object sender, EventArgs e)
        {
            IWorkDayHistory workingWorkday = null;
            var hasError = false;

            try
            {
                workingWorkday = WorkDayService.Instance.CurrentWorkDayHistory;
                hasError = hasError || null == workingWorkday;

                // 更新人工干预统计信息
                workingWorkday.UpdateWorkDayHistoryEditAutoAuditRuleCount();
                // A failed save is reported only through the trace line; the count in memory has
                // already been raised.
                hasError = hasError || !this.repository.Update(workingWorkday);
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return;
            }
            finally
            {
				GenericLogger<TraceLogger>.RecordInfoIf(hasError, "WorkDayStatisticsApp.OnSpecialistRuleRouteGraphUpgraded:fail, workDayHistory is {0}", workingWorkday);
            }
        }

        private MRNoreentrancyTimer statisticsTimer;

        private IWorkDayHistoryRepository repository;

        /// <summary>
        /// Created by the static initializer, which runs the constructor and so fetches the
        /// repository. Instance therefore normally returns this object and creates a new one only
        /// when the field is null.
        /// </summary>
        private static WorkDayStatisticsApp instance = new WorkDayStatisticsApp();
    }
}
