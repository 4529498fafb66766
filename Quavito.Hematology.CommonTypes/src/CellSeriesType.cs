using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 细胞类型族类型
    /// </summary>
    [DataContract(Name = "CellSeriesType", Namespace = "http://hemalab.example/")]
    public enum CellSeriesType
    {
        /// <summary>
        /// None
        /// </summary>
        [EnumMember]
        None,

        /// <summary>
        /// 白细胞
        /// </summary>
        [CellSeriesTypeAttribute]
        [EnumMember]
        WBC,

        /// <summary>
        /// 红细胞
        /// </summary>
        [EnumMember]
        [CellSeriesTypeAttribute]
        RBC,

        /// <summary>
        /// 血小板
        /// </summary>
        [EnumMember]
        [CellSeriesTypeAttribute]
        PLT,

        /// <summary>
        /// 网织红细胞
        /// </summary>
        [EnumMember]
        [CellSeriesTypeAttribute]
        RET,

        /// <summary>
        /// 有核红细胞
        /// </summary>
        [EnumMember]
        [CellSeriesTypeAttribute]
        NRBC,
    }
}
