using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 复检模式类型
    /// </summary>
    [DataContract(Namespace = "http://hematology.example/")]
    public enum MultipleType
    {
        /// <summary>
        /// 无复检
        /// </summary>
        [EnumMember]
        None,

        /// <summary>
        /// 三管复检
        /// </summary>
        [EnumMember]
        Three,

        /// <summary>
        /// 八管复检
        /// </summary>
        [EnumMember]
        Eight
    }
}
