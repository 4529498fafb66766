using System;

namespace Quavito.Hematology.HostClient
{
    /// <summary>
    /// 事件类型
    /// </summary>
    [CLSCompliant(true)]
    public enum HCGeneralEventType
    {
        /// <summary>
        /// 无效事件
        /// </summary>
        Invalid = 0x00,

        /// <summary>
        /// 主机信息改变
        /// </summary>
        HostInfoChanged = 0x01
    }
}
