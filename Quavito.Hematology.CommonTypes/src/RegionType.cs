using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 要与Performance.Model.cs里的RegionType类型保持一致
    /// </summary>
    [DataContract(Namespace = "http://labdata.example/")]
    public enum RegionType
    {
        /// <summary>
        /// TOTAL表示表图
        /// </summary>
        [EnumMember]
        Total,
        /// <summary>
        /// SIGN表示单步检测中的头部
        /// </summary>
        [EnumMember]
        Sign,
        /// <summary>
        /// ANALYZE表示单步检测中的中部
        /// </summary>
        [EnumMember]
        Analyze,
        /// <summary>
        /// 自动审核
        /// </summary>
        [EnumMember]
        AutoAudit,
        /// <summary>
        /// auditor审核
        /// </summary>
        [EnumMember]
        ManualAudit,
        /// <summary>
        ///   microCheck审核
        /// </summary>
        [EnumMember]
        MicroCheckAudit,
        /// <summary>
        /// 报告
        /// </summary>
        [EnumMember]
        Reporte
    }
}
