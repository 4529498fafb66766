using System;

namespace Quavito.Hematology.HostClient
{
    /// <summary>
    /// 状态码
    /// </summary>
    [CLSCompliant(true)]
    public enum HCErrorCode
    {
        /// <summary>
        /// 未知错误
        /// </summary>
        UnknownErrorCode = -1,

        /// <summary>
        /// 成功
        /// </summary>
        SuccessErrorCode = 0,

        /// <summary>
        /// 断网
        /// </summary>
        NetBreakErrorCode = 1,

        /// <summary>
        /// 通讯异常
        /// </summary>
        CommErrorCode = 2
    }
}
