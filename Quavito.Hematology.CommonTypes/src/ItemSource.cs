using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 参数来源类型
    /// </summary>
    [DataContract(Namespace = "http://hematology.example/")]
    public enum ItemSource
    {
        /// <summary>
        /// 默认参数
        /// </summary>
        [EnumMember]
        Default,

        /// <summary>
        /// 额外参数
        /// </summary>
        [EnumMember]
        Extra
    }
}
