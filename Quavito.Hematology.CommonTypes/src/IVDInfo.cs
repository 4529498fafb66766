/*
 * Carries the identity and connection details of one IVD instrument as a serializable data
 * contract: name, serial number, address, port, protocol, type, network and version status, and
 * two Mqi directories. Clone builds a new instance with the same values.
 */
using System;
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// IVD信息
    /// </summary>
    [DataContract(Namespace = "http://contracts.example/")]
    public class IVDInfo : ICloneable
    {
        /// <summary>
        /// 仪器IP
        /// </summary>
        [DataMember]
        public string IP { get; set; }

        /// <summary>
        /// 仪器名称
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// 序列号
        /// </summary>
        [DataMember]
        public string SerialNo { get; set; }

        /// <summary>
        /// IVD设备类型
        /// </summary>
        [DataMember]
        public IVDType IVDType { get; set; }

        /// <summary>
        /// 网络状态
        /// </summary>
        [DataMember]
        public NetState NetState { get; set; }

        /// <summary>
        /// 协议类型
        /// </summary>
        [DataMember]
        public string ProtocolType { get; set; }

        /// <summary>
        /// 端口
        /// </summary>
        [DataMember]
        public int Port { get; set; }

        /// <summary>
        /// IVD设备类型
        /// </summary>
        [DataMember]
        public InstrumentType InstrumentType { get; set; }

        /// <summary>
        /// 版本状态
        /// </summary>
        [DataMember]
        public VersionStatus VersionStatus { get; set; }

        /// <summary>
        /// Mqi接收配置目录
        /// </summary>
        [DataMember]
        public string ReceiveDir { get; set; }

        /// <summary>
        /// Mqi发送配置目录
        /// </summary>
        [DataMember]
        public string SendDir { get; set; }

        #region ICloneable Members

        /// <summary>
        /// Clone对象
        /// </summary>
        public object Clone()
        {
            // All eleven properties are copied by plain assignment, so strings and the port become
            // independent, while any reference-type property would be shared. A property added to
            // the class must be added here too, or clones will leave it at its default.
            return new IVDInfo()
            {
                InstrumentType = this.InstrumentType,
                IP = this.IP,
                IVDType = this.IVDType,
                Name = this.Name,
                Port = this.Port,
                NetState = this.NetState,
                SerialNo = this.SerialNo,
                VersionStatus = this.VersionStatus,
                ReceiveDir = this.ReceiveDir,
                SendDir = this.SendDir,
                ProtocolType = this.ProtocolType
            };
        }

        #endregion
    }
}
