/*
 * Declares the coordinator between callers and an IMsgReportView, attached by Init and detached by
 * Uninit. Callers ask questions or show tips, or obtain a progress model from PrepareWork and
 * drive it through BeginWork or SyncBeginWork, ReportWork, pause and resume, then EndWork or
 * ExceptionEndWork with a message. Group variants take an integer group type in place of a single
 * model.
 */
namespace Quavito.Hematology.Utility
{
    public interface IMsgReporter
    {
        bool IsInitialized { get; }
        object SyncObj { get; }
        IMsgReportView View { get; }

        bool Init(IMsgReportView uiview);
        void Uninit();

        void Clear();
        IMsgReportModel GetMsgModel(int identity);
        AskResult Ask(int identity, MsgAskArgs args);
        void ShowTipMsg(string content);
        IMsgProgressModel PrepareWork(int identity, MsgPgrsArgs args);
        void CancelWork(IMsgProgressModel model);
        bool IsWorkCanceled(IMsgProgressModel model);
        void SyncBeginWork(IMsgProgressModel model, MsgStartArgs args);
        void BeginWork(IMsgProgressModel model, MsgStartArgs args);
        void ReportWork(IMsgProgressModel model, int curValue);
        void ReportWork(IMsgProgressModel model, int curValue, string content);
        void PauseWork(IMsgProgressModel model);
        void PauseGroup(int groupType);
        void ResumeWork(IMsgProgressModel model);
        void ResumeGroup(int groupType);
        void EndWork(IMsgReportModel model);
        void ExceptionEndWork(IMsgReportModel model, string exceptionMsg);
        void EndWorks(int groupType, string exceptionMsg);
    }
}
