/*
 * Describes an LIS protocol for data contract transfer. The constructor requires a non-empty name,
 * message type ids, version and product, stores them, and derives three capabilities from the name
 * alone through LisProtocolWords.GetsProtocolType. HL7 loses the Binary graph, Brief loses the
 * file channel, and protocols whose flow control type is ConstraintFlowControl lose send
 * interrupt. The capabilities are computed once at construction, and the public setters can change
 * them or the name later without recomputing anything.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.LisServicePlatform;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// LIS协议描述
    /// </summary>
    [DataContractAttribute(Namespace = ApplicationsNameSpace.ClientServiceBasicNameSpace)]
    public class LisProtocolDescription
    {
        /// <summary>
        /// These initializers apply only to constructed instances; DataContractSerializer creates
        /// instances without running constructors or field initializers, so deserialized values
        /// come from the data alone.
        /// </summary>
        private string name = String.Empty;

        private string typeIds = String.Empty;

        private string version = String.Empty;

        private string product = string.Empty;

        private CommunicationGraphData[] supportedGraphs = new CommunicationGraphData[0];

        private bool supoortFileChannel;

        private bool supportSendInterrupt;

        /// <summary>
        /// 初始化LIS协议描述类的实例
        /// </summary>
        /// <param name="srcName">协议名称</param>
        /// <param name="srcTypeIds">支持的消息类型组</param>
        /// <param name="srcVersion">版本</param>
        /// <param name="srcProduct">仪器类别</param>
        public LisProtocolDescription(string srcName, string srcTypeIds, string srcVersion,
            string srcProduct)
        {
            // IsNullOrEmpty makes an empty string fail just like null, and both throw
            // ArgumentNullException naming the argument; the checks run in parameter order, so the
            // first bad argument is the one reported.
            if (String.IsNullOrEmpty(srcName))
            {
                throw new ArgumentNullException("srcName");
            }

            if (String.IsNullOrEmpty(srcTypeIds))
            {
                throw new ArgumentNullException("srcTypeIds");
            }

            if (String.IsNullOrEmpty(srcVersion))
            {
                throw new ArgumentNullException("srcVersion");
            }

            if (String.IsNullOrEmpty(srcProduct))
            {
                throw new ArgumentNullException("srcProduct");
            }

            this.name = srcName;
            this.typeIds = srcTypeIds;
            this.version = srcVersion;
            // Goes through the Product setter, which only assigns the field, so the effect matches
            // the three direct field assignments above.
            this.Product = srcProduct;

            // Only srcName drives the three capabilities; version and product play no part, and
            // each helper maps the name to a protocol type on its own.
            this.supportedGraphs = GetSupportedGraphs(srcName);
            this.supoortFileChannel = GetSupportFileChannel(srcName);
            this.supportSendInterrupt = GetSupportSendInterrupt(srcName);
        }

        /// <summary>
        /// 获取或设置LIS协议名称
        /// </summary>
        [DataMember]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// 获取或设置LIS支持的消息类型组IDs
        /// </summary>
        [DataMember]
        public string TypeIds
        {
            get { return typeIds; }
            set { typeIds = value; }
        }

        /// <summary>
        /// 获取或设置LIS协议版本
        /// </summary>
        [DataMember]
        public string Version
        {
            get { return version; }
            set { version = value; }
        }

        /// <summary>
        /// 获取或设置仪器类别
        /// </summary>
        [DataMember]
        public string Product
        {
            get { return product; }
            set { product = value; }
        }

        /// <summary>
        /// 获取或设置支持的数据图形
        /// </summary>
        [DataMember]
        public CommunicationGraphData[] SupportedGraphs
        {
            get
            {
                return supportedGraphs;
            }
            set
            {
                supportedGraphs = value;
            }
        }

        /// <summary>
        /// 获取或设置是否支持文件传输
        /// </summary>
        [DataMember]
        public bool SupportFileChannel
        {
            get { return supoortFileChannel; }
            set { supoortFileChannel = value; }
        }

        /// <summary>
        /// 获取或设置是否支持发送中断业务
        /// </summary>
        [DataMember]
        public bool SupportSendInterrupt
        {
            get { return supportSendInterrupt; }
            set { supportSendInterrupt = value; }
        }

        /// <summary>
        /// 获得协议支持的数据图形。
        /// </summary>
        /// <param name="protocol">协议名称。</param>
        /// <returns>数据图形数组。</returns>
        private static CommunicationGraphData[] GetSupportedGraphs(string protocol)
        {
            // For HL7 the result is a new array built by Except, which also drops any repeated
            // entries of AllGraphs; every other protocol gets AllGraphs exactly as the catalog
            // returns it.
            LisProtocol pro = LisProtocolWords.GetsProtocolType(protocol);
            if (pro == LisProtocol.HL7)
            {
                //HL7协议不支持散点图。
                return CommunicationCatalogs.Instance.AllGraphs
                    .Except(new CommunicationGraphData[] { CommunicationGraphData.Binary })
                    .ToArray();
            }
            else
            {
                return CommunicationCatalogs.Instance.AllGraphs;
            }
        }

        /// <summary>
        /// 获得协议是否支持文件传输。
        /// </summary>
        /// <param name="protocol">协议名称。</param>
        /// <returns>是否支持。</returns>
        private static bool GetSupportFileChannel(string protocol)
        {
            LisProtocol pro = LisProtocolWords.GetsProtocolType(protocol);
            // Every protocol type except Brief supports the file channel.
            return (pro != LisProtocol.Brief);
        }

        /// <summary>
        /// 获取指定协议是否支持发送中断业务
        /// </summary>
        /// <param name="protocol">协议名称</param>
        /// <returns>是否支持</returns>
        private static bool GetSupportSendInterrupt(string protocol)
        {
            LisProtocol pro = LisProtocolWords.GetsProtocolType(protocol);
            // Send interrupt is supported unless LisProtocolHelper reports ConstraintFlowControl
            // for the protocol type.
            return LisProtocolHelper.JudgeFlowControlType(pro) != LisFlowControlType.ConstraintFlowControl;
        }
    }
}
