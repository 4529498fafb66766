using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// Lis 标识号使用情况
    /// </summary>
    [DataContract(Namespace = "http://hematology.example/")]
    public enum LisSerialNoUsage
    {
        /// <summary>
        /// 未知,或者认为
        /// </summary>
        [EnumMember]
        Unknown,

        /// <summary>
        /// 启用,表示应该使用此标识号,没有就构造一个
        /// </summary>
        [EnumMember]
        Use,

        /// <summary>
        /// 为了兼容性或其他原因，不需要使用此标识号
        /// </summary>
        [EnumMember]
        NoUse
    }
}
