using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// PLT聚集等级
    /// </summary>
    [DataContract(Namespace = "http://hematology.example/")]
    public enum PLTConcentrationLevelType
    {
        /// <summary>
        /// 没有聚集
        /// </summary>
        [EnumMember]
        None,

        /// <summary>
        /// 正常
        /// </summary>
        [EnumMember]
        Normal,

        /// <summary>
        /// 显著减少
        /// </summary>
        [EnumMember]
        SignificantlyDecreased,

        /// <summary>
        /// 减少
        /// </summary>
        [EnumMember]
        Decreased,

        /// <summary>
        /// 增加
        /// </summary>
        [EnumMember]
        Increased
    }
}
