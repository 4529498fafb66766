using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 质控品来源
    /// </summary>
    [DataContract(Namespace = "http://hematology.example/")]
    public enum QCMaterialSource
    {
        /// <summary>
        /// 其他品牌
        /// </summary>
        [EnumMember]
        Other_BR60,

        /// <summary>
        /// Quavito-BC-6D
        /// </summary>
        [EnumMember]
        Quavito_BC_6D,

        /// <summary>
        /// Quavito-BC-RET
        /// </summary>
        [EnumMember]
        Quavito_BC_RET
    }
}
