using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 质控失控规则类型
    /// </summary>
    [DataContract(Namespace = "http://hematology.example/")]
    public enum QCLostRuleType
    {
        /// <summary>
        /// 12S
        /// </summary>
        [EnumMember]
        [QCLostRuleTypeAttribute(QCLostRuleCode.TwoS1)]
        TwoS1,

        /// <summary>
        /// 13S
        /// </summary>
        [EnumMember]
        [QCLostRuleTypeAttribute(QCLostRuleCode.ThreeS1)]
        ThreeS1,

        /// <summary>
        /// 22S
        /// </summary>
        [EnumMember]
        [QCLostRuleTypeAttribute(QCLostRuleCode.TwoS2)]
        TwoS2,

        /// <summary>
        /// 13S
        /// </summary>
        [EnumMember]
        [QCLostRuleTypeAttribute(QCLostRuleCode.OneS3)]
        OneS3,

        /// <summary>
        /// 14S
        /// </summary>
        [EnumMember]
        [QCLostRuleTypeAttribute(QCLostRuleCode.OneS4)]
        OneS4,

        /// <summary>
        /// 7T
        /// </summary>
        [EnumMember]
        [QCLostRuleTypeAttribute(QCLostRuleCode.SevenT)]
        SevenT,

        /// <summary>
        /// 8X
        /// </summary>
        [EnumMember]
        [QCLostRuleTypeAttribute(QCLostRuleCode.EightX)]
        EightX,

        /// <summary>
        /// 10X
        /// </summary>
        [EnumMember]
        [QCLostRuleTypeAttribute(QCLostRuleCode.TenX)]
        TenX,

        /// <summary>
        /// 12X
        /// </summary>
        [EnumMember]
        [QCLostRuleTypeAttribute(QCLostRuleCode.TwelveX)]
        TwelveX,

        /// <summary>
        /// R4S
        /// </summary>
        [EnumMember]
        [QCLostRuleTypeAttribute(QCLostRuleCode.R4S)]
        R4S
    }
}
