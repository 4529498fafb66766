using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 自动打印类型
    /// </summary>
    [DataContract(Name = "AutoPrintType", Namespace = "http://hemalab.example/")]
    public enum AutoPrintType
    {
        /// <summary>
        /// 不自动打印
        /// </summary>
        [EnumMember]
        None = 0,
        /// <summary>
        /// xpert - 自动打印类型        仪器有新的仪器样本描述时
        /// </summary>
        [EnumMember]
        SampleArrived = 1,
        /// <summary>
        /// xpert - 自动打印类型    审核时
        /// </summary>
        [EnumMember]
        SampleAudited = 2,
        /// <summary>
        /// xpert - 自动打印类型    等待推片时 (非重要样本才会触发，重要样本不会触发）
        /// </summary>
        [EnumMember]
        SampleWaitingMicro = 3
    }
}
