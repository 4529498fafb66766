using System;

namespace Quavito.Hematology.HostClient
{
    /// <summary>
    /// 主机视图模型对象接口
    /// </summary>
    public interface IHostViewModel
    {
        /// <summary>
        /// 能否被应用使用
        /// </summary>
        bool CanAppUsed { get; }

        /// <summary>
        /// 显示名称，一般情况下和主机名一致，否则为其他名称
        /// </summary>
        string ShowName { get; }

        /// <summary>
        /// 基本信息
        /// </summary>
        HostBaseInfo BaseInfo { get; }

        /// <summary>
        /// 工作信息
        /// </summary>
        HostWorkInfo WorkInfo { get; }

        /// <summary>
        /// 下个样本信息
        /// </summary>
        NextSampleInfo NextSampleInfo { get; }

        /// <summary>
        /// 故障提示
        /// </summary>
        string FaultTips { get; }

        /// <summary>
        /// 是否“最小化”显示模式
        /// </summary>
        bool IsMinShowModel { get; }

        /// <summary>
        /// 能否被应用使用，改变事件
        /// </summary>
        event EventHandler CanAppUsedChanged;

        /// <summary>
        /// 下个样本改变事件
        /// </summary>
        event EventHandler NextSampleChanged;

        /// <summary>
        /// 故障提示改变事件
        /// </summary>
        event EventHandler FaultTipsChanged;

        /// <summary>
        /// 主机信息改变事件
        /// </summary>
        event EventHandler HostInfoChanged;

        /// <summary>
        /// 显示模式改变事件
        /// </summary>
        event EventHandler MinShowModelChanged;
    }
}
