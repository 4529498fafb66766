using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 参数系数使用分区设置标识
    /// </summary>
    [DataContract(Namespace = "http://hematology.example/")]
    public enum ParamUseType
    {
        /// <summary>
        /// 未知
        /// </summary>
        [EnumMember]
        None,

        /// <summary>
        /// 报告值
        /// </summary>
        [EnumMember]
        RePort,

        /// <summary>
        /// 研究值
        /// </summary>
        [EnumMember]
        Research,

        /// <summary>
        /// 显微镜检查值
        /// </summary>
        [EnumMember]
        Micro,

        /// <summary>
        /// 用户自定义参数
        /// </summary>
        [EnumMember]
        Custom
    }
}
