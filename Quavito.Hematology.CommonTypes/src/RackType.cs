using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 试管架类型
    /// </summary>
    [DataContract(Namespace = "http://hematology.example/")]
    public enum RackType
    {
        /// <summary>
        /// 自动量产型
        /// </summary>
        [EnumMember]
        Default,
        /// <summary>
        /// 手动量产型
        /// </summary>
        [EnumMember]
        Manual,
        /// <summary>
        /// 工厂型
        /// </summary>
        [EnumMember]
        Factory
    }
}
