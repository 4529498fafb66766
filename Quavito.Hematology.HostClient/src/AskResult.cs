using System;
using System.Security.Policy;

namespace Quavito.Hematology.HostClient
{
    /// <summary>
    /// 公告结果，有7种选项。注意本枚举类型标记为FLAG，相关的枚举类型都必须使用该类型为标记类型
    /// </summary>
    [Flags]
    public enum AskResult
    {
        /// <summary>
        /// OK
        /// </summary>
        OK = 1 << 0,

        /// <summary>
        /// Cancel
        /// </summary>
        Cancel = 1 << 1,

        /// <summary>
        /// Yes
        /// </summary>
        Yes = 1 << 2,

        /// <summary>
        /// No
        /// </summary>
        No = 1 << 3,

        /// <summary>
        /// Retry
        /// </summary>
        Retry = 1 << 4,

        /// <summary>
        /// Ignore
        /// </summary>
        Ignore = 1 << 5,

        /// <summary>
        /// Abort
        /// </summary>
        Abort = 1 << 6

    } // End enum
}
