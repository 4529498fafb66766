using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 参数计算结果分区范围类型
    /// </summary>
    [DataContract(Namespace = "http://hematology.example/")]
    public enum ParamComputeResultSectionRangeType
    {
        /// <summary>
        /// 未知
        /// </summary>
        [EnumMember]
        None,

        /// <summary>
        /// 正常
        /// </summary>
        [EnumMember]
        OK,

        /// <summary>
        /// 超限
        /// </summary>
        [EnumMember]
        OutOfSection
    }
}
