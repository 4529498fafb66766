using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 校准品量值类型.绝对值或百分比
    /// </summary>
    [DataContract(Namespace = "http://hematology.example/")]
    public enum OffsetType
    {
        /// <summary>
        /// 未知,或者不进行校准
        /// </summary>
        [EnumMember]
        None,

        /// <summary>
        /// 绝对量值
        /// </summary>
        [EnumMember]
        AbsoluteVal,

        /// <summary>
        /// 相对量值
        /// </summary>
        [EnumMember]
        PercentVal
    }
}
