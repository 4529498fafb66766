/*
 * Keeps the connected analyzers' clocks synchronized. Init starts a periodic timer, syncs once
 * straight away and subscribes to the system time-change event; Uninit disposes the timer and
 * removes the subscription. The timer tick and the time-change event both go through SyncTime,
 * which uses lastSyncTime to skip calls that arrive within two seconds of the previous sync.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 同步时间应用
    /// </summary>
    public class TimeSyncApp
    {
        /// <summary>
        /// Null before Init and after Uninit.
        /// </summary>
        private MRNoreentrancyTimer syncTimer;
        /// <summary>
        /// MinValue makes the first SyncTime call always pass the two-second check.
        /// </summary>
        private DateTime lastSyncTime = DateTime.MinValue;

        private static TimeSyncApp instance;
        private TimeSyncApp()
        {
        }
        /// <summary>
        /// 单例
        /// </summary>
        public static TimeSyncApp Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new TimeSyncApp();
                }
                return instance;
            }
        }

        /// <summary>
        /// 初始化管理
        /// </summary>
        public bool Init()
        {
            try
            {
                // OnSyncTimerTick is the callback, and 3600000 is passed for both timing
                // arguments, which is one hour when counted in milliseconds.
                this.syncTimer = new MRNoreentrancyTimer(OnSyncTimerTick, null, 3600000, 3600000);
                SyncTime();
                RegisterEvent();
                return true;
            }
            finally
            {
                // The finished trace is written even when an exception leaves the method; the
                // exception still reaches the caller.
                TraceLogger.RecordInfo("TimeSyncApp.Init:finished.");
            }
        }
        /// <summary>
        /// 反初始化管理
        /// </summary>
        public bool Uninit()
        {
            try
            {
                if (this.syncTimer != null)
                {
                    // The field is cleared after Dispose so that a second Uninit skips the timer.
                    syncTimer.Dispose();
                    syncTimer = null;
                }
                UnRegisterEvent();
                return true;
            }
            finally
            {
                TraceLogger.RecordInfo("TimeSyncApp.Uninit:finished.");
            }
        }

        private void RegisterEvent()
        {
            MRTimeEvent.Instance.TimeChanged += OnTimeChanged;
        }
        private void UnRegisterEvent()
        {
            MRTimeEvent.Instance.TimeChanged -= OnTimeChanged;
        }
        private void SyncTime()
        {
            DateTime now = DateTimeHelper.Now;
            const double SAFE_INTERVAL = 2;//s,小于这个间隔就不处理
            // Math.Abs makes the check work when the clock has moved backwards too; with the last
            // sync at 10:00:00.0, a call at 10:00:01.5 or at 09:59:59.0 is skipped, while one at
            // 10:00:02.0 proceeds.
            if (Math.Abs(now.Subtract(lastSyncTime).TotalSeconds) < SAFE_INTERVAL)
            {
                return;
            }
            List<IAnalyzer> analyzers = AnalyzerActivateService.Instance.Analyzers;
            // With no analyzers, lastSyncTime is left unchanged, so the next call is not
            // throttled.
            if (null == analyzers || analyzers.Count == 0)
            {
                return;
            }
            lastSyncTime = now;
            // The analyzers sync one after another; an exception from one stops the loop for the
            // rest and propagates to the timer or event handler.
            analyzers.ForEach(a => a.SynchronizeTime());
        }

        private void OnTimeChanged(object sender, EventArgs e)
        {
            try
            {
                SyncTime();
            }
            finally
            {
                TraceLogger.RecordInfo("TimeSyncApp.OnTimeChanged:finished.");
            }
        }
        private void OnSyncTimerTick(object state)
        {
            try
            {
                SyncTime();
            }
            finally
            {
                TraceLogger.RecordInfo("TimeSyncApp.OnSyncTimerTick:finished.");
            }
        }
    }
}
