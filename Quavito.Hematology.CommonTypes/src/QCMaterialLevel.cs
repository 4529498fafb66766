using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 质控品水平
    /// </summary>
    [DataContract(Namespace = "http://hematology.example/")]
    public enum QCMaterialLevel
    {
        /// <summary>
        /// 未知
        /// </summary>
        [EnumMember]
        None,

        /// <summary>
        /// 高值
        /// </summary>
        [QCMaterialLevel(Ids = "IDS_SETUP_ALARM_LEVEL3")]
        [EnumMember]
        High,

        /// <summary>
        /// 中值
        /// </summary>
        [QCMaterialLevel(Ids = "IDS_SETUP_ALARM_LEVEL2")]
        [EnumMember]
        Middle,

        /// <summary>
        /// 低值
        /// </summary>
        [QCMaterialLevel(Ids = "IDS_SETUP_ALARM_LEVEL1")]
        [EnumMember]
        Low,

        /// <summary>
        /// 正常值
        /// </summary>
        [QCMaterialLevel(Ids = "IDS_STAT_NORMAL_RESULT")]
        [EnumMember]
        Normal,

        /// <summary>
        /// 病理学值
        /// </summary>
        [QCMaterialLevel(Ids = "IDS_QC_CRP_PATHOLOGY")]
        [EnumMember]
        Abnormal,

        /// <summary>
        /// 标准校准品
        /// </summary>
        [QCMaterialLevel(Ids = "IDS_QC_LEVEL_CRL1")]
        [EnumMember]
        Crl1,

        /// <summary>
        /// 补充校准品
        /// </summary>
        [QCMaterialLevel(Ids = "IDS_QC_LEVEL_CRL2")]
        [EnumMember]
        Crl2
    }
}
