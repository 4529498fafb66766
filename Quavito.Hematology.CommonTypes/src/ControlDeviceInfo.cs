using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 质控设备信息
    /// </summary>
    [DataContract(Namespace = "http://contracts.example/")]
    public class ControlDeviceInfo
    {
        /// <summary>
        /// 质控设备标识符
        /// </summary>
        [DataMember]
        public string Identifier { get; set; }

        /// <summary>
        /// IP地址。
        /// </summary>
        [DataMember]
        public string IP { get; set; }

        /// <summary>
        /// 序列号
        /// </summary>
        [DataMember]
        public string SerialNo { get; set; }

        /// <summary>
        /// 网络状态
        /// </summary>
        [DataMember]
        public NetState NetState { get; set; }

        /// <summary>
        /// 版本状态
        /// </summary>
        [DataMember]
        public VersionStatus VersionStatus { get; set; }

        /// <summary>
        /// 质控设备类型
        /// </summary>
        [DataMember]
        public ControlDeviceType ControlDeviceType { get; set; }
    }
}
