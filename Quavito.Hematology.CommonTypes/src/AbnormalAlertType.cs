using System;
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{

    /// <summary>
    /// 异常结果标识类型
    /// </summary>
    [Flags]
    [DataContract(Name = "AbnormalAlertType", Namespace = "http://hemalab.example/")]
    public enum AbnormalAlertType
    {
        /// <summary>
        /// None
        /// </summary>
        [EnumMember]
        None = 0x00,

        /// <summary>
        /// 错误报警
        /// </summary>
        [AbnormalAlertTypeStr("E")]
        [EnumMember()]
        Error = 0x01,

        /// <summary>
        /// 形态报警
        /// </summary>
        [AbnormalAlertTypeStr("M")]
        [EnumMember]
        Morphology = 0x02,

        /// <summary>
        /// 计数报警
        /// </summary>
        [AbnormalAlertTypeStr("C")]
        [EnumMember]
        Couting = 0x04,

        /// <summary>
        /// 分类报警
        /// </summary>
        [AbnormalAlertTypeStr("D")]
        [EnumMember]
        Diff = 0x08
    }
}
