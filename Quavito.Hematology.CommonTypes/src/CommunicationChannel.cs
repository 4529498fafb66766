using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 通讯通道
    /// </summary>
    [DataContract(Name = "CommunicationChannel", Namespace = "http://hemalab.example/")]
    public enum CommunicationChannel
    {
        /// <summary>
        /// 无
        /// </summary>
        [EnumMember]
        None = 0,

        /// <summary>
        /// TCP服务端
        /// </summary>
        [EnumMember]
        [CommunicationChannelAttribute(true)]
        TcpServer = 1,

        /// <summary>
        /// TCP客户端
        /// </summary>
        [EnumMember]
        [CommunicationChannelAttribute(true)]
        TcpClient = 2,

        /// <summary>
        /// 文件
        /// </summary>
        [EnumMember]
        [CommunicationChannelAttribute(false)]
        Files = 3
    }
}
