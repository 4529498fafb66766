using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 通讯编码
    /// </summary>
    [DataContract(Name = "CommunicationEncoding", Namespace = "http://hemalab.example/")]
    public enum CommunicationEncoding
    {
        /// <summary>
        /// 默认编码
        /// </summary>
        [EnumMember]
        Default = 0,

        /// <summary>
        /// UTF-8
        /// </summary>
        [EnumMember]
        Utf8 = 1
    }
}
