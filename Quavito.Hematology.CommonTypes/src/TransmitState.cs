using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 传输状态
    /// </summary>
    [DataContract(Namespace = "http://labxpert.example/")]
    public enum TransmitState
    {
        /// <summary>
        /// 无传输
        /// </summary>
        [EnumMember]
        None = 0,
        /// <summary>
        /// 传输成功
        /// </summary>
        [EnumMember]
        OK,
        /// <summary>
        /// 传输失败
        /// </summary>
        [EnumMember]
        Failed,
        /// <summary>
        /// LIS未连接
        /// </summary>
        [EnumMember]
        NoCommunication,

        /// <summary>
        /// 替代结果
        /// </summary>
        [EnumMember]
        Alternative,

        /// <summary>
        /// 替代结果传输正常
        /// </summary>
        [EnumMember]
        AlternativeOK,

        /// <summary>
        /// 替代结果传输失败
        /// </summary>
        [EnumMember]
        AlternativeFailed
    }
}
