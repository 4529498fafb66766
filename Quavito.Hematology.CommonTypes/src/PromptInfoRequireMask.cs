using System;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 提示信息中包含必须包含的参数信息,如质控品(?)信息
    /// </summary>
    [Flags]
    public enum PromptInfoRequireMask
    {
        /// <summary>
        /// Single-bit values. PromptType attributes pass None where nothing is required.
        /// </summary>
        None = 0,
        /// <summary>
        /// 包含质控品信息
        /// </summary>
        Qos = 0x01,

        /// <summary>
        /// 包含不需要显示的参数
        /// </summary>
        Msg = 0x02
    }
}
