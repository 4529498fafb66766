using System.Runtime.Serialization;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// Faild is the zero default, so an unset value reads as failed. Names are serialized, so keep
    /// their spelling.
    /// </summary>
    [DataContract(Namespace = "http://quavito.labxpert.com/")]
    public enum StreamResultType
    {
        /// <summary>
        /// 传输失败
        /// </summary>
        [EnumMember]
        Faild,

        /// <summary>
        /// 传输成功
        /// </summary>
        [EnumMember]
        Succeed,

        /// <summary>
        /// 传输完成
        /// </summary>
        [EnumMember]
        End,
    }
}
