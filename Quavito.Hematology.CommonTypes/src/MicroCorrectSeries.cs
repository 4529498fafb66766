using System;
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 显微镜检查项目范围
    /// </summary>
    [DataContract(Namespace = "http://hematology.example/")]
    [Flags]
    public enum MicroCorrectSeries
    {
        /// <summary>
        /// 无项目
        /// </summary>
        [EnumMember]
        None = 0x00,

        /// <summary>
        /// 血象
        /// </summary>
        [EnumMember]
        Diff = 0x01,

        /// <summary>
        /// IMG
        /// </summary>
        [EnumMember]
        Img = 0x02,

        /// <summary>
        /// 有核红
        /// </summary>
        [EnumMember]
        Nrbc = 0x04,

        /// <summary>
        /// 形态异常
        /// </summary>
        [EnumMember]
        Abnormal = 0x08
    }
}
