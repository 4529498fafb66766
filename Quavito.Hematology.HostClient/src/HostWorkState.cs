using System;

namespace Quavito.Hematology.HostClient
{
    /// <summary>
    /// 主机连接工作状态
    /// </summary>
    [CLSCompliant(true)]
    public enum HostWorkState
    {
        /// <summary>
        /// 稳定状态
        /// </summary>
        None = 0x00,

        /// <summary>
        /// 等待主机
        /// </summary>
        WaitHost = 0x01,

        /// <summary>
        /// 正在准备工作
        /// </summary>
        PrepareHost = 0x02,

        /// <summary>
        /// 工作中
        /// </summary>
        Working = 0x03,

        /// <summary>
        /// 异常
        /// </summary>
        Exception = 0x04
    }
}
