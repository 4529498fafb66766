/*
 * Starts and stops the application's singleton services as one unit. Init initializes each event
 * listener first, then each application service, in a fixed order. Uninit calls the matching
 * teardown on the same set in nearly the same order, not reversed. If any Init call throws, the
 * failure is logged, Uninit runs over every service (including ones never initialized), and the
 * original exception is rethrown to the caller.
 */
namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 应用程序管理
    /// </summary>
    public static class MainAppManager
    {
        #region Public Method Section

        /// <summary>
        /// 所有相关的Application初始化
        /// </summary>
        public static void Init()
        {
            try
            {
                // The four event listeners are initialized before any application service, so they
                // are already in place when the services below start.
                SpecialistEventsListener.Instance.Initialize();
                AnalyzerEventsListener.Instance.Initialize();
                WorkDayPromptsEventsListener.Instance.Initialize();
                WorkDayOperateHistoriesEventsListener.Instance.Initialize();

                // Licence starts first among the services; a throw here skips every later Init
                // call and goes straight to the catch.
                Licence.Instance.Init();
                WorkDayManageApp.Instance.Initialize();
                UserLogRecordApplication.Instance.Initialize();
                ReexamApp.Instance.Init();
                ServerEnvironmentApp.Instance.Init();
                AutoOrderApp.Instance.Init();
                AutoAnalyzeApp.Instance.Init();
                OrderApp.Instance.Init();
                WbcCounterConfigApp.Instance.Init();
                DisplayConfigApp.Instance.Init();
                SampleAlarmManageApp.Instance.Init();
                AutoBackUpApp.Instance.Init();
                LisCommunicationApp.Instance.Init();
                HCPCommunicationApp.Instance.Init();
                AutoAuthorizeApp.Instance.Init();
                DataMaintainApp.Instance.Init();
                PromptManageApp.Instance.Init();
                OperateHistoriesManageApp.Instance.Initialize();
                SpecialistStatApp.Instance.Init();
                TimeSyncApp.Instance.Init();
                WorkDayStatisticsApp.Instance.Init();
                UnitConfigApp.Instance.Init();
                DiskCheckManage.Instance.Init();
                LisOrderConfigApp.Instance.Init();
                AutoQCApp.Instance.Init();
            }
            catch
            {
                // Logged at info level with no exception detail; the bare rethrow below keeps the
                // original exception and stack trace for the caller.
                Logger.GenericLogger<Logger.TraceLogger>.RecordInfo("MainApp init failed");
                // Every teardown is called unconditionally, so services whose Init never ran are
                // also reached; an exception thrown inside Uninit would propagate instead of the
                // original one.
                Uninit();
                throw;
            }
        }

        /// <summary>
        /// 所有相关的Application反初始化
        /// </summary>
        public static void Uninit()
        {
            //系统关闭时停止
            SpecialistEventsListener.Instance.Uninitialize();
            // Teardown has no try/catch, so an exception from any call stops all the calls after
            // it.
            AnalyzerEventsListener.Instance.Uninitialize();
            WorkDayPromptsEventsListener.Instance.Uninitialize();
            WorkDayOperateHistoriesEventsListener.Instance.Uninitialize();

            Licence.Instance.Uninit();
            WorkDayManageApp.Instance.Uninitialize();

            // ReexamApp is torn down before UserLogRecordApplication, the one pair whose order
            // differs from Init.
            ReexamApp.Instance.Uninit();
            UserLogRecordApplication.Instance.Uninitialize();
            ServerEnvironmentApp.Instance.Uninit();
            AutoOrderApp.Instance.Uninit();
            AutoAnalyzeApp.Instance.Uninit();
            OrderApp.Instance.Uninit();
            WbcCounterConfigApp.Instance.Uninit();
            DisplayConfigApp.Instance.Uninit();
            SampleAlarmManageApp.Instance.Uninit();
            AutoBackUpApp.Instance.Uninit();
            LisCommunicationApp.Instance.Uninit();
            HCPCommunicationApp.Instance.Uninit();
            AutoAuthorizeApp.Instance.Uninit();
            DataMaintainApp.Instance.Uninit();
            PromptManageApp.Instance.Uninit();
            OperateHistoriesManageApp.Instance.Uninitialize();
            SpecialistStatApp.Instance.Uninit();
            TimeSyncApp.Instance.Uninit();
            WorkDayStatisticsApp.Instance.Uninit();
            UnitConfigApp.Instance.Uninit();
            DiskCheckManage.Instance.Uninit();
            LisOrderConfigApp.Instance.Uninit();
            AutoQCApp.Instance.Uninit();
        }

        #endregion Public Method Section
    }
}
