using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 自动通讯时机
    /// </summary>
    [DataContract(Name = "AutoCommOccasion", Namespace = "http://hemalab.example/")]
    public enum AutoCommOccasion
    {
        /// <summary>
        /// 样本完成后通讯
        /// </summary>
        [EnumMember]
        CommAfterSampleComplete = 0,

        /// <summary>
        /// 报告完成后通讯
        /// </summary>
        [EnumMember]
        CommAfterReportComplete = 1,

        /// <summary>
        /// 测试完成后通讯
        /// </summary>
        [EnumMember]
        CommAtferTestComplete = 2
    }
}
