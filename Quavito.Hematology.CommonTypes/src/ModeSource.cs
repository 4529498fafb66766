using System.Runtime.Serialization;
using Quavito.Hematology.Libcommport;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 提取模式来源,对应于C数据传输库的参数配置里的取样模式
    /// </summary>
    [DataContract(Namespace = "http://hematology.example/")]
    public enum ModeSource
    {
        /// <summary>
        /// 未知
        /// </summary>
        [EnumMember]
        None,

        /// <summary>
        /// 试管架模式
        /// </summary>
        [EnumMember]
        RackOrder,

        /// <summary>
        /// 试管架特有模式
        /// </summary>
        [EnumMember]
        SpecialRackOrder,

        /// <summary>
        /// 试管模式
        /// </summary>
        [EnumMember]
        TubeOrder,

        /// <summary>
        /// Lis模式
        /// </summary>
        [EnumMember]
        Lis,
    }
}
