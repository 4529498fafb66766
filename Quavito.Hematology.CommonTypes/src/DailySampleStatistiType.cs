using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{

    /// <summary>
    /// 每日样本统计类型
    /// </summary>
    [DataContract(Name = "DailySampleStatistiType", Namespace = "http://hemalab.example/")]
    public enum DailySampleStatistiType
    {
        /// <summary>
        /// None
        /// </summary>
        [EnumMember]
        None = 0,

        /// <summary>
        /// 月统计
        /// </summary>
        [EnumMember]
        Monthly = 1,

        /// <summary>
        /// 自定义统计
        /// </summary>
        [EnumMember]
        Custom = 2
    }
}
