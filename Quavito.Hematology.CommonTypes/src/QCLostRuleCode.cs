using System;
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 质控失控规则编码
    /// </summary>
    [DataContract(Namespace = "http://hematology.example/")]
    [Flags]
    public enum QCLostRuleCode
    {
        /// <summary>
        /// 没有
        /// </summary>
        [EnumMember]
        None = 0x00,

        /// <summary>
        /// 12S
        /// </summary>
        [EnumMember]
        TwoS1 = 0x01,

        /// <summary>
        /// 13S
        /// </summary>
        [EnumMember]
        ThreeS1 = 0x02,

        /// <summary>
        /// 22S
        /// </summary>
        [EnumMember]
        TwoS2 = 0x04,

        /// <summary>
        /// 13S
        /// </summary>
        [EnumMember]
        OneS3 = 0x08,

        /// <summary>
        /// 14S
        /// </summary>
        [EnumMember]
        OneS4 = 0x10,

        /// <summary>
        /// 7T
        /// </summary>
        [EnumMember]
        SevenT = 0x20,

        /// <summary>
        /// 8X
        /// </summary>
        [EnumMember]
        EightX = 0x40,

        /// <summary>
        /// 10X
        /// </summary>
        [EnumMember]
        TenX = 0x80,

        /// <summary>
        /// 12X
        /// </summary>
        [EnumMember]
        TwelveX = 0x100,

        /// <summary>
        /// R4S
        /// </summary>
        [EnumMember]
        R4S = 0x200
    }
}
