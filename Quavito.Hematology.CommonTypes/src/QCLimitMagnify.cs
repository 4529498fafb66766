using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 质控限放大倍数
    /// </summary>
    [DataContract(Namespace = "http://hematology.example/")]
    public enum QCLimitMagnify
    {
        /// <summary>
        /// 无
        /// </summary>
        [EnumMember]
        None,

        /// <summary>
        /// 2SD
        /// </summary>
        [EnumMember]
        [QCLimitMagnifyAttibute(2)]
        TwoSD,

        /// <summary>
        /// 3SD
        /// </summary>
        [EnumMember]
        [QCLimitMagnifyAttibute(3)]
        ThreeSD,

        /// <summary>
        /// 2CV
        /// </summary>
        [EnumMember]
        [QCLimitMagnifyAttibute(2)]
        TwoCV,

        /// <summary>
        /// 3CV
        /// </summary>
        [EnumMember]
        [QCLimitMagnifyAttibute(3)]
        ThreeCV
    }
}
