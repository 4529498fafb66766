using System;

namespace Quavito.Hematology.HostClient
{
    /// <summary>
    /// 工作定制,不需要应答
    /// </summary>
    [CLSCompliant(true)]
    public enum GeneralCmdType
    {
        /// <summary>
        /// 获取主机信息
        /// </summary>
        GetHostInfo = 0x01,
    }
}
