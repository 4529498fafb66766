using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 用户图形类型
    /// </summary>
    [DataContract(Namespace = "http://labxpert.example/")]
    public enum UserGraphClass
    {
        /// <summary>
        /// 3D直方图
        /// </summary>
        [EnumMember]
        Hist = 0,
        /// <summary>
        /// 报表散点图
        /// </summary>
        [EnumMember]
        ReportScatter,

        /// <summary>
        /// 研究室散点图
        /// </summary>
        [EnumMember]
        ResearchScatter,

        /// <summary>
        /// 色谱图
        /// </summary>
        [EnumMember]
        Chromato
    }
}
