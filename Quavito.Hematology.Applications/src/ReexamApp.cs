/*
 * Reacts to two analysis-service events about sample testing by recording a reexam user-log entry
 * and, for fault errors, refreshing the sample's prompt. A single eagerly created instance is
 * reached through Instance. Init subscribes both handlers and Uninit removes them, so the two
 * calls must be paired. Both handlers route into CheckAndProductReexamPrompt and differ only in
 * the user passed and whether the action counts as manual. Every method writes a trace line on
 * exit, including when an exception escapes.
 */
using System.ServiceModel;
using System.Xml.Serialization;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.DataBaseService;
using Quavito.Hematology.Libcommport;
using Quavito.Hematology.Logger;
using Quavito.Hematology.ServiceObservation;
using Quavito.Hematology.UserLogService;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Applications
{
    /// <summary> 
    /// 负责建立/关闭该程序集与Repository，DA访问相关的服务 
    /// 负责响应复检相关的事件 
    /// </summary> 
    public class ReexamApp
    {
        private static readonly ReexamApp instance = new ReexamApp();

        private ISampleRepository repository;

        /// <summary>
        /// The repository is fetched once, when the static instance field is initialized.
        /// </summary>
        private ReexamApp()
        {
            // 服务
            repository = (ISampleRepository)RepositoryFactory.GetRepository(typeof(ISample));
        }

        public static ReexamApp Instance
        {
            get { return instance; }
        }

        public bool Init()
        {
            // Returns true unless subscribing throws; in that case the exception propagates after
            // the finished line is logged. Each call adds another subscription, so a second Init
            // without Uninit makes each event handled twice.
            try
            {
                RegisterEvent();
                return true;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("ReexamAp.Init:finished.");
            }            
        }

        public bool Uninit()
        {
            try
            {
                UnRegisterEvent();
                return true;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("ReexamAp.Uninit:finished.");
            }
        }

        // 订阅复检相关的事件 
        private void RegisterEvent()
        {
            AnalyzeService.Instance.SyncTubeModeWhenRelateSample += OnSyncTubeModeWhenRelateSample;
            AnalyzeService.Instance.SampleTestingInfoUpdated += OnSampleTestingInfoUpdated;
        }

        // 取消订阅复检相关的事件 
        private void UnRegisterEvent()
        {
            AnalyzeService.Instance.SyncTubeModeWhenRelateSample -= OnSyncTubeModeWhenRelateSample;
            AnalyzeService.Instance.SampleTestingInfoUpdated -= OnSampleTestingInfoUpdated; 
        }

        // 关联样本时，产生机械错误时触发事件 
        private void OnSyncTubeModeWhenRelateSample(object sender, SyncTubeModeWhenRelateSampleEventArgs e)
        {
            try
            {
                // This path passes no user and always treats the action as manual, so the log
                // entry uses the manual reexam text.
                CheckAndProductReexamPrompt(e.Sample, e.Analyzer, e.Tube, null, e.TestItems, e.Error, true);
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("ReexamApp.OnSyncTubeModeWhenRelateSample:finished, e is {0}.", e);
            }
        }

        // 触发自动复检 
        private void OnSampleTestingInfoUpdated(object sender, SampleUpdateTestingInfoEventArgs e)
        {
            try
            {
                // System-confirmed updates produce no user-log entry and no prompt, but the
                // finally block still traces the event.
                if (e.IsSystemConfirm)
                {
                    return;
                }

                CheckAndProductReexamPrompt(e.Sample, e.Analyzer, e.Tube, e.User, e.TestItems, e.Error, e.IsManualTriggered);
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("ReexamApp.OnSampleTestingInfoUpdated:finished, e is {0}.", e);
            }                
        }

        private void CheckAndProductReexamPrompt(ISample sample, IAnalyzer analyzer, ITube tube, UserInfo user, TestItems testItems,
            AutoExamChannelNativeMethods.OperateError? error, bool isManualTriggered)
        {
            try
            {
                // 提示复检，只针对机械方面的错误提示在本地重新调一遍，
                SampleInfo sampleInfo = sample.SampleInfo;
                // A missing tube yields a default TubePosition so the log text can still be built.
                // The sample itself is dereferenced without a check, so it must be non-null.
                TubePosition pos = tube == null ? new TubePosition() : tube.Position;

                bool isSuccess = ReviseTestItemsResultHelper.IsSuccess(error);
                bool isAutoTriggered = !isManualTriggered;
                // The user-log entry is written for every call that reaches this point, whatever
                // the error. An absent user gives an empty operator string, and the event text is
                // the auto or manual reexam resource string.
                UserLogger.RecordEvent(string.Empty,
                                       user == null ? string.Empty : LogHelper.GetOperatorStr(user),
                                       LogType.OtherLog,
                                       isAutoTriggered ? ResManager.GetStrOrId("IDS_REEXAM_AUTO") : ResManager.GetStrOrId("IDS_FLOW_LINE_MANUAL_REEXAM_CMD"),
                                       LogHelper.GetReexamCmdString(testItems, sampleInfo, pos),
                                       LogHelper.GetAccessLevel(user));
                // The prompt is refreshed only when both conditions hold: the helper reports the
                // error as success, and the error is exactly OPERATEERROR_FAULT. A null error
                // never equals FAULT, so it never triggers a prompt.
                bool needShowPrompt = error == AutoExamChannelNativeMethods.OperateError.OPERATEERROR_FAULT;
                if (isSuccess)
                {
                    if (needShowPrompt)
                    {
                        ApplicationsHelper.UpdatePromptByReviseItem(sample, tube);
                    }
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("ReexamApp.CheckAndProductReexamPrompt:finished, sample is {0}, analyzer is {1}, tube is {2}, user is {3}, testItems is {4}, error is {5}, isManualTriggered is {6}.",
                                                 sample, analyzer, tube, user, testItems, error, isManualTriggered);
            }                                                 
        }
    }
}
