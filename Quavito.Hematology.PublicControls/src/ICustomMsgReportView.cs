using System;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// 自定义消息报告视图
    /// </summary>
    public interface ICustomMsgReportView : IMsgReportView
    {
        /// <summary>
        /// 非阻塞开始时
        /// </summary>
        event EventHandler<MsgProgressEventArgs> NoBlockStarted;

        /// <summary>
        /// 用户自定义开始时
        /// </summary>
        event EventHandler<MsgProgressEventArgs> UserCustomStarted;
    }
}
