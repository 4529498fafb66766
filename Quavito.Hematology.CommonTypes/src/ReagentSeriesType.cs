using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 试剂型号类型枚举
    /// </summary>
    public enum ReagentSeriesType
    {
        /// <summary>
        /// 未知
        /// </summary>
        [EnumMember]
        None,

        /// <summary>
        /// M60系列试剂
        /// </summary>
        [EnumMember]
        M60ReagentTypes,

        /// <summary>
        /// M6系列试剂
        /// </summary>
        M6ReagentTypes,

        /// <summary>
        /// 短保存试剂
        /// </summary>
        [EnumMember]
        SFAReagentTypes
    }
}
