using System;

namespace Quavito.Hematology.HostClient
{
    /// <summary>
    /// 日志报告器
    /// </summary>
    public interface IMsgReporter
    {
        /// <summary>
        /// 公告事件
        /// </summary>
        event EventHandler<AskResultEventArgs> AskEvent;

        /// <summary>
        /// 消息事件
        /// </summary>
        event EventHandler<SingleEventArgs<string>> MsgEvent;

        #region Work Event - 进度的相关事件

        /// <summary>
        /// Announces that a progress section has entered the preparing stage, the only stage in
        /// which it can be cancelled. CancelWork and IsCanceled identify the section by the same
        /// ProgressIDType.
        /// </summary>
        event EventHandler<PrepareWorkEventArgs> WorkPrepare;

        /// <summary>
        /// Starts the visible progress of a section. Each begin method comes as a Send form for
        /// calls from a non-GUI thread and as a Post form for calls within the GUI thread; both
        /// take the same arguments.
        /// </summary>
        event EventHandler<BeginWorkEventArgs> WorkBegin;

        event EventHandler<WorkReportEventArgs> WorkReport;

        /// <summary>
        /// Ends a section. The SendEndWork and PostEndWork overloads with isPrepareFail set to true
        /// end a section that failed while still preparing.
        /// </summary>
        event EventHandler<WorkEndEventArgs> WorkEnd;

        /// <summary>
        /// WorkPause and WorkResume share one argument type. PauseGroupWork and ResumeGroupWork act
        /// on a whole group. Sections in ProgressGroup.Host are related and pause and resume
        /// together, while ProgressGroup.Default sections are not meant to be paused, resumed or
        /// cancelled.
        /// </summary>
        event EventHandler<WorkProgressEventArgs> WorkPause;

        event EventHandler<WorkProgressEventArgs> WorkResume;
        #endregion

        /// <summary>
        /// 公告
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="content">内容</param>
        /// <param name="optional">提供的选择集合</param>
        /// <returns>选择结果</returns>
        AskResult Ask(object sender, string content, AskResult optional);

        /// <summary>
        /// 采用超时控制的Ask方式访问（异步方式），若超时则自动操作。操作过程独立与主过程之外
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="content"></param>
        /// <param name="optional"></param>
        /// <param name="defopt">默认的选项</param>
        /// <param name="timeout">超时时限，以秒为单位</param>
        /// <returns></returns>
        AskResult Ask(object sender, string content, AskResult optional, AskResult defopt, Int32 timeout);

        /// <summary>
        /// 报告、公告
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="content">内容</param>
        void Report(object sender, string content);

        #region Work Method - 进度的相关方法

        /// <summary>
        /// 准备工作
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="progressID">进度段标识ID</param>
        /// <param name="group">小组ID</param>
        /// <param name="style">风格ID</param>
        /// <param name="canCancel">是否能被取消</param>
        void PrepareWork(object sender, ProgressIDType progressID, ProgressGroup group, CustormType style, bool canCancel);

        /// <summary>
        /// 取消
        /// </summary>
        /// <param name="progressID"></param>
        void CancelWork(ProgressIDType progressID);

        /// <summary>
        /// 若在准备中可取消情况下是否已被取消
        /// </summary>
        /// <param name="progressID"></param>
        /// <returns>若还未取消，返回false，否则为true</returns>
        bool IsCanceled(ProgressIDType progressID);

        /// <summary>
        /// 获得当前工作的相关数据
        /// </summary>
        /// <param name="progressID">工作段落ID</param>
        /// <returns></returns>
        ProgressData GetCurrentWorkData(ProgressIDType progressID);

        #region Custrom Work

        /// <summary>
        /// 发送-开始进度信息
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="args">相关参数</param>
        /// <remarks>通常在非GUI线程与GUI线程间传递数据</remarks>
        void SendBeginCustomWork(object sender, ReportInfo args);

        /// <summary>
        /// 发送 - 开始进度信息
        /// </summary>        
        /// <param name="args"></param>
        /// <param name="sender">发送者</param>
        /// <remarks>通常在GUI线程间传递数据</remarks>
        void PostBeginCustomWork(object sender, ReportInfo args);

        #endregion

        #region Default Work

        /// <summary>
        /// 发送 -  开始进度信息
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="progressID">进度段标识ID</param>
        /// <param name="caption">标题文字</param>
        /// <param name="range">总范围</param>
        /// <param name="isAuto">是否以自动方式递增进度</param>
        /// <remarks>通常在非GUI线程与GUI线程间传递数据</remarks>
        void SendBeginWork(object sender, ProgressIDType progressID, string caption, int range, bool isAuto);

        /// <summary>
        /// 发送 - 开始进度信息
        /// </summary>        
        /// <param name="sender">发送者</param>
        /// <param name="progressID">进度段标识ID</param>
        /// <param name="caption">标题文字</param>
        /// <param name="range">总范围</param>
        /// <param name="isAuto">是否以自动方式递增进度</param>
        /// <remarks>通常在GUI线程间传递数据</remarks>
        void PostBeginWork(object sender, ProgressIDType progressID, string caption, int range, bool isAuto);

        #endregion

        #region 

        /// <summary>
        /// 发送 -  开始进度信息
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="progressID">进度段标识ID</param>
        /// <param name="style">风格ID</param>
        /// <param name="caption">标题文字</param>
        /// <param name="range">总范围</param>
        /// <param name="isAuto">是否以自动方式递增进度</param>
        /// <remarks>通常在非GUI线程与GUI线程间传递数据</remarks>
        void SendBeginWork(object sender, ProgressIDType progressID, CustormType style, string caption, int range, bool isAuto);

        /// <summary>
        /// 发送 - 开始进度信息
        /// </summary>        
        /// <param name="sender">发送者</param>
        /// <param name="progressID">进度段标识ID</param>
        /// <param name="style">风格ID</param>
        /// <param name="caption">标题文字</param>
        /// <param name="range">总范围</param>
        /// <param name="isAuto">是否以自动方式递增进度</param>
        /// <remarks>通常在GUI线程间传递数据</remarks>
        void PostBeginWork(object sender, ProgressIDType progressID, CustormType style, string caption, int range, bool isAuto);

        #endregion

        /// <summary>
        /// 发送 - 报告进度信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="progressID"></param>
        /// <param name="step">报告进度值</param>
        /// <param name="content">报告内容</param>
        /// <remarks>通常在非GUI线程与GUI线程间传递数据</remarks>
        void SendReportWork(object sender, ProgressIDType progressID, int step, string content);

        /// <summary>
        /// 发送 - 报告进度信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="progressID"></param>
        /// <param name="step">报告进度值</param>
        /// <param name="content">报告内容</param>
        /// <remarks>通常在GUI线程间传递数据</remarks>
        void PostReportWork(object sender, ProgressIDType progressID, int step, string content);

        /// <summary>
        /// 发送 - 结束进度信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="progressID">进度段标识ID</param>
        /// <remarks>通常在非GUI线程与GUI线程间传递数据</remarks>
        void SendEndWork(object sender, ProgressIDType progressID);

        /// <summary>
        /// 发送 - 结束进度信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="progressID">进度段标识ID</param>
        /// <remarks>通常在GUI线程间传递数据</remarks>
        void PostEndWork(object sender, ProgressIDType progressID);

        /// <summary>
        /// 发送 - 暂停进度信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="progressID">进度段标识ID</param>
        /// <remarks>通常在GUI线程间传递数据</remarks>
        void PauseWork(object sender, ProgressIDType progressID);

        /// <summary>
        /// 暂停组内工作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="progGroup"></param>
        void PauseGroupWork(object sender, ProgressGroup progGroup);

        /// <summary>
        /// 恢复组内工作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="progGroup"></param>
        void ResumeGroupWork(object sender, ProgressGroup progGroup);

        /// <summary>
        /// 发送 - 恢复工作进度信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="progressID">进度段标识ID</param>
        /// <remarks>通常在GUI线程与非GUI线程间传递数据</remarks>
        void ResumeWork(object sender, ProgressIDType progressID);

        /// <summary>
        /// 发送 - 结束进度信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="progressID">进度段标识ID</param>
        /// <param name="isPrepareFail">是否准备失败</param>
        /// <remarks>通常在非GUI线程与GUI线程间传递数据</remarks>
        void SendEndWork(object sender, ProgressIDType progressID, bool isPrepareFail);

        /// <summary>
        /// 发送 - 结束进度信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="progressID">进度段标识ID</param>
        /// <param name="isPrepareFail">是否准备失败</param>
        /// <remarks>通常在GUI线程间传递数据</remarks>
        void PostEndWork(object sender, ProgressIDType progressID, bool isPrepareFail);
        #endregion
    } // End interface
}
