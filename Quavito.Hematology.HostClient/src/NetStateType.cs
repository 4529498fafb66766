using System;

namespace Quavito.Hematology.HostClient
{
    /// <summary>
    /// 网络连接状态的几种状态
    /// </summary>
    [CLSCompliant(true)]
    public enum NetStateType
    {
        /// <summary>
        /// 已连接状态
        /// </summary>
        Connect = 0,

        /// <summary>
        /// 断开连接状态
        /// </summary>
        Disconnect,

        /// <summary>
        /// IP与配制不匹配
        /// </summary>
        Unmatched
    }
}
