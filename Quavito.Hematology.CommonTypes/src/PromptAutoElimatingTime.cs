using System;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 提示信息相关时间清除(二进制标识)
    /// </summary>
    [Flags]
    public enum PromptAutoElimatingTime
    {
        /// <summary>
        /// Each value is a single bit because PromptType attributes combine DeleteSample |
        /// LoadTube.
        /// </summary>
        None = 0,

        /// <summary>
        /// 删除样本时(?)
        /// </summary>
        DeleteSample = 0x01,

        /// <summary>
        /// 上传架子时(?)
        /// </summary>
        LoadTube = 0x02


    }
}
