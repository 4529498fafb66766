using System;

namespace Quavito.Hematology.HostClient
{
    /// <summary>
    /// 本机与主机的通讯协议版本跟主机版本的差异
    /// </summary>
    [CLSCompliant(true)]
    public enum CommVerState
    {
        /// <summary>
        /// Comm协议版本与主机版本相等
        /// </summary>
        Equal = 0,

        /// <summary>
        /// Comm协议版本范围高于主机版本
        /// </summary>
        High,

        /// <summary>
        /// Comm协议版本范围低于主机版本
        /// </summary>
        Low
    }
}
