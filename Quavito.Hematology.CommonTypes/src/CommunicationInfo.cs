namespace Quavito.Hematology.CommonTypes
{
    using Quavito.Hematology.ConfigService;
    using Quavito.Hematology.Utility;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Text;

    /// <summary>
    /// CommunicationInfo
    /// </summary>
    [DataContract(Namespace = "http://analyzer.example/")]
    public class CommunicationInfo : IConfigData, ICloneable, IEquatable<CommunicationInfo>
    {
        /// <summary>
        /// fileds map
        /// </summary>
        private static string[] fieldmaps =
        {
            "ChannelType",
            "ProtocolVersion",
            "Encoding",
            "IPAddress",
            "Port",
            "NeedAck",
            "AckTimeout",
            "HistGraph",
            "ScatterGraph",
            "IsPrintbitimgTrans",
            "QualityCodes",
            "LisIsTwoWay",
            "LJAsSample",
            "ReviewedPostfix",
            "WithCrp",
            "CalAge",
            "ResultDirectory",
            "WorksheetDirectory",
            "SendInterrupt",
            "ResultPort",
            "ChromatoGraph",
            "EnableLisOrder",
            "QueryInvalid",
            "OrderSerialNoSpecification",
        };

        /// <summary>
        /// template name.
        /// </summary>
        private const string templateName = "CommunicationInfo";

        /// <summary>
        /// channel type.
        /// </summary>
        private CommunicationChannel channelType;

        /// <summary>
        /// protocol version.
        /// </summary>
        private string protocolVersion = string.Empty;

        /// <summary>
        /// communication encoding.
        /// </summary>
        private CommunicationEncoding encoding;

        /// <summary>
        /// ip address.
        /// </summary>
        private string ipaddress = string.Empty;

        /// <summary>
        /// port.
        /// </summary>
        private int port;

        /// <summary>
        /// whether to need ack.
        /// </summary>
        private bool needAck;

        /// <summary>
        /// ack timeout.
        /// </summary>
        private int acktimeout;

        /// <summary>
        /// histogram.
        /// </summary>
        private CommunicationGraphData histGraph;

        /// <summary>
        /// scatter plot.
        /// </summary>
        private CommunicationGraphData scatterGraph;

        /// <summary>
        /// chromato.
        /// </summary>
        private CommunicationGraphData chromatoGraph;

        /// <summary>
        /// Is print bitimg trans.
        /// </summary>
        private bool isPrintbitimgTrans;

        /// <summary>
        /// Quality codes list.
        /// </summary>
        private List<string> qualityCodes = new List<string>();

        /// <summary>
        /// Lisis two way
        /// </summary>
        private bool lisIsTwoWay;

        /// <summary>
        /// Calculate age
        /// </summary>
        private bool calAge;

        /// <summary>
        /// LJ takes a sample
        /// </summary>
        private bool lJAsSample;

        /// <summary>
        /// Postfix label after confirmation
        /// </summary>
        private string reviewedPostfix = string.Empty;

        /// <summary>
        /// Whether crp is included
        /// </summary>
        private bool withCrp;

        /// <summary>
        /// The result path
        /// </summary>
        private string resultDirectory = string.Empty;

        /// <summary>
        /// Work list path
        /// </summary>
        private string worksheetDirectory = string.Empty;

        /// <summary>
        /// Send interrupt
        /// </summary>
        private int sendInterrupt;

        /// <summary>
        /// Result port
        /// </summary>
        private int resultPort = 5002;

        /// <summary>
        /// Enable Lis Order
        /// </summary>
        private bool enableLisOrder;

        /// <summary>
        /// Invalid barcode mapping
        /// </summary>
        private bool queryInvalid;

        /// <summary>
        /// List of order sample serial number rules
        /// </summary>
        private List<LisOrderSerialNoPartSpecification> orderSerialNoSpecification = new List<LisOrderSerialNoPartSpecification> { LisOrderSerialNoPartSpecification.DefaultRackTubeSum };
        #region ctr
        /// <summary>
        ///  Initializes a new instance of the CommunicationInfo class.
        /// </summary>
        public CommunicationInfo()
        {
        }

        /// <summary>
        /// Initializes a new instance of the CommunicationInfo class.
        /// </summary>
        /// <param name="srcChannelType">
        /// communication channel
        /// </param>
        /// <param name="srcProtocolVersion">
        /// protocol version
        /// </param>
        /// <param name="srcEncoding">
        /// communication encoding
        /// </param>
        /// <param name="srcIPAddress">
        /// ip address
        /// </param>
        /// <param name="srcPort">
        /// port
        /// </param>
        /// <param name="srcNeedAck">
        /// whether to ack
        /// </param>
        /// <param name="srcAckTimeout">
        /// ack timeout
        /// </param>
        /// <param name="srcHistGraph">
        /// hist graph
        /// </param>
        /// <param name="srcScatterGraph">
        /// scatter graph
        /// </param>
        /// <param name="srcResultPort">
        /// result port
        /// </param>
        public CommunicationInfo(
            CommunicationChannel srcChannelType,
            string srcProtocolVersion,
            CommunicationEncoding srcEncoding,
            string srcIPAddress,
            int srcPort,
            bool srcNeedAck,
            int srcAckTimeout,
            CommunicationGraphData srcHistGraph,
            CommunicationGraphData srcScatterGraph,
            int srcResultPort)
        {
            // Only null is rejected for the address, so an empty address passes. The protocol
            // version rejects both null and empty, and both cases are reported as
            // ArgumentNullException. Fields not passed here keep their initializer values: an
            // empty quality code list, the single DefaultRackTubeSum rule, empty directories and
            // postfix, and the default chromato graph value.
            if (srcIPAddress == null)
            {
                throw new System.ArgumentNullException("srcIPAddress");
            }

            if (String.IsNullOrEmpty(srcProtocolVersion))
            {
                throw new System.ArgumentNullException("srcProtocolVersion");
            }

            this.channelType = srcChannelType;
            this.protocolVersion = srcProtocolVersion;
            this.encoding = srcEncoding;
            this.ipaddress = srcIPAddress;
            this.port = srcPort;
            this.needAck = srcNeedAck;
            this.acktimeout = srcAckTimeout;
            this.histGraph = srcHistGraph;
            this.scatterGraph = srcScatterGraph;
            this.resultPort = srcResultPort;
        }

        /// <summary>
        /// Initializes a new instance of the CommunicationInfo class.
        /// </summary>
        /// <param name="src">
        /// object to copy from
        /// </param>
        public CommunicationInfo(CommunicationInfo src)
        {
            if (src == null)
            {
                throw new System.ArgumentNullException("src");
            }

            // Every field is carried over, including those the long constructor leaves at their
            // initializer values.
            this.channelType = src.channelType;
            this.protocolVersion = src.protocolVersion;
            this.encoding = src.encoding;
            this.ipaddress = src.ipaddress;
            this.port = src.port;
            this.needAck = src.needAck;
            this.acktimeout = src.acktimeout;
            this.histGraph = src.histGraph;
            this.scatterGraph = src.scatterGraph;
            this.isPrintbitimgTrans = src.isPrintbitimgTrans;
            this.qualityCodes = src.qualityCodes == null ? null : new List<string>(src.qualityCodes);
            this.lisIsTwoWay = src.lisIsTwoWay;
            this.lJAsSample = src.lJAsSample;
            this.reviewedPostfix = src.reviewedPostfix;
            this.withCrp = src.withCrp;
            this.calAge = src.calAge;
            this.resultDirectory = src.resultDirectory;
            this.worksheetDirectory = src.worksheetDirectory;
            this.sendInterrupt = src.sendInterrupt;
            this.resultPort = src.resultPort;
            this.chromatoGraph = src.chromatoGraph;
            this.enableLisOrder = src.enableLisOrder;
            this.queryInvalid = src.queryInvalid;
            // The order serial rules are cloned one by one, so the copy's rule list and its
            // elements are separate objects from the source's. The quality codes are copied into a
            // new list, and the other fields above are assigned as they stand. A null rule list on
            // the source makes Select throw
            // ArgumentNullException.
            this.orderSerialNoSpecification = src.orderSerialNoSpecification.Select((s) => (LisOrderSerialNoPartSpecification)s.Clone()).ToList();
        }
        #endregion

        #region IConfigData Properties
        /// <summary>
        /// Gets the template name.
        /// </summary>
        public string TemplateName
        {
            get
            {
                // Every instance reports the same template name, the class name, to the
                // configuration store.
                return templateName;
            }
        }

        /// <summary>
        /// Gets or sets the value channel type.
        /// </summary>
        [DataMember]
        public CommunicationChannel ChannelType
        {
            get
            {
                return this.channelType;
            }

            set
            {
                this.channelType = value;
            }
        }

        /// <summary>
        /// Gets or sets the protocol version.
        /// </summary>
        [DataMember]
        public string ProtocolVersion
        {
            get
            {
                return this.protocolVersion;
            }

            set
            {
                this.protocolVersion = value;
            }
        }

        /// <summary>
        /// Gets or sets the encoding.
        /// </summary>
        [DataMember]
        public CommunicationEncoding Encoding
        {
            get
            {
                return this.encoding;
            }

            set
            {
                this.encoding = value;
            }
        }

        /// <summary>
        /// Gets or sets the ip address.
        /// </summary>
        [DataMember]
        public string IPAddress
        {
            get
            {
                return this.ipaddress;
            }

            set
            {
                this.ipaddress = value;
            }
        }

        /// <summary>
        /// Gets or sets the port.
        /// </summary>
        [DataMember]
        public int Port
        {
            get
            {
                return this.port;
            }

            set
            {
                this.port = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to need ack.
        /// </summary>
        [DataMember]
        public bool NeeAck
        {
            get
            {
                return this.needAck;
            }

            set
            {
                this.needAck = value;
            }
        }

        /// <summary>
        /// Gets or sets the ack timeout.
        /// </summary>
        [DataMember]
        public int AckTimeout
        {
            get
            {
                return this.acktimeout;
            }

            set
            {
                this.acktimeout = value;
            }
        }

        /// <summary>
        /// Gets or sets the hist graph.
        /// </summary>
        [DataMember]
        public CommunicationGraphData HistGraph
        {
            get
            {
                return this.histGraph;
            }

            set
            {
                this.histGraph = value;
            }
        }

        /// <summary>
        /// Gets or sets the scatter graph.
        /// </summary>
        [DataMember]
        public CommunicationGraphData ScatterGraph
        {
            get
            {
                return this.scatterGraph;
            }

            set
            {
                this.scatterGraph = value;
            }
        }

        /// <summary>
        /// Gets or sets the chromato graph.
        /// </summary>
        [DataMember]
        public CommunicationGraphData ChromatoGraph
        {
            get
            {
                return this.chromatoGraph;
            }

            set
            {
                this.chromatoGraph = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether whether to print bitimg whtrans.
        /// </summary>
        [DataMember]
        public bool IsPrintbitimgTrans
        {
            get
            {
                return this.isPrintbitimgTrans;
            }

            set
            {
                this.isPrintbitimgTrans = value;
            }
        }

        /// <summary>
        /// Gets or sets the quality codes list.
        /// </summary>
        [DataMember]
        public List<string> QualityCodes
        {
            get
            {
                return this.qualityCodes;
            }

            set
            {
                this.qualityCodes = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether lis two way.
        /// </summary>
        [DataMember]
        public bool LisIsTwoWay
        {
            get
            {
                return this.lisIsTwoWay;
            }

            set
            {
                this.lisIsTwoWay = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether  To calculate age.
        /// </summary>
        [DataMember]
        public bool CalAge
        {
            get
            {
                return this.calAge;
            }

            set
            {
                this.calAge = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether l j as sample.
        /// </summary>
        [DataMember]
        public bool LJAsSample
        {
            get
            {
                return this.lJAsSample;
            }

            set
            {
                this.lJAsSample = value;
            }
        }

        /// <summary>
        /// Gets or sets the reviewed postfix.
        /// </summary>
        [DataMember]
        public string ReviewedPostfix
        {
            get
            {
                return this.reviewedPostfix;
            }

            set
            {
                this.reviewedPostfix = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether crp is included.
        /// </summary>
        [DataMember]
        public bool WithCrp
        {
            get
            {
                return this.withCrp;
            }

            set
            {
                this.withCrp = value;
            }
        }

        /// <summary>
        /// Gets or sets the result directory.
        /// </summary>
        [DataMember]
        public string ResultDirectory
        {
            get
            {
                return this.resultDirectory;
            }

            set
            {
                this.resultDirectory = value;
            }
        }

        /// <summary>
        /// Gets or sets the work list directory.
        /// </summary>
        [DataMember]
        public string WorksheetDirectory
        {
            get
            {
                return this.worksheetDirectory;
            }

            set
            {
                this.worksheetDirectory = value;
            }
        }

        /// <summary>
        /// Gets or sets the send interrupt.
        /// </summary>
        [DataMember]
        public int SendInterrupt
        {
            get
            {
                return this.sendInterrupt;
            }

            set
            {
                this.sendInterrupt = value;
            }
        }

        /// <summary>
        /// Gets or sets the Result port
        /// </summary>
        [DataMember]
        public int ResultPort
        {
            get
            {
                return this.resultPort;
            }

            set
            {
                this.resultPort = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to enable lis order
        /// </summary>
        [DataMember]
        public bool EnableLisOrder
        {
            get
            {
                return this.enableLisOrder;
            }

            set
            {
                this.enableLisOrder = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to query invalid
        /// </summary>
        [DataMember]
        public bool QueryInvalid
        {
            get
            {
                return this.queryInvalid;
            }

            set
            {
                this.queryInvalid = value;
            }
        }

        /// <summary>
        /// Gets or sets the Order sample serial number rule list
        /// </summary>
        [DataMember]
        public List<LisOrderSerialNoPartSpecification> OrderSerialNoSpecification
        {
            get
            {
                return this.orderSerialNoSpecification;
            }

            set
            {
                this.orderSerialNoSpecification = value;
            }
        }
        #endregion

        /// <summary>
        /// operator ==
        /// whether obj1 is equal obj2
        /// </summary>
        /// <param name="obj1">
        /// first obj
        /// </param>
        /// <param name="obj2">
        /// second obj
        /// </param>
        /// <returns>
        /// If obj1 is equal obj2, return ture,else return false
        /// </returns>
        public static bool operator ==(CommunicationInfo obj1, CommunicationInfo obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// operator !=
        /// whether obj1 is not equal obj2
        /// </summary>
        /// <param name="obj1">
        /// first obj
        /// </param>
        /// <param name="obj2">
        /// second obj
        /// </param>
        /// <returns>
        /// If obj1 is not equal obj2, return ture,else return false
        /// </returns>
        public static bool operator !=(CommunicationInfo obj1, CommunicationInfo obj2)
        {
            // Kept as the exact negation of ==, so both operators must change together.
            return !ObjectHelper.Equals(obj1, obj2);
        }

        #region IConfigData Methods
        /// <summary>
        /// format this instance to store object
        /// </summary>
        /// <returns>
        /// stroe object
        /// </returns>
        public ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary storeObj = new ConfigStoreDictionary();
            // Each fieldmaps index is tied to one field, both here and in ToConfigObject, and the
            // string is the key used in the store. Reordering the array or renaming an entry moves
            // values between fields or leaves saved data unreadable. Entry 5 stays "NeedAck"
            // although the property is NeeAck.
            storeObj.Add(CommunicationInfo.fieldmaps[0], new ConfigNode(this.channelType.ToString()));
            storeObj.Add(CommunicationInfo.fieldmaps[1], new ConfigNode(this.protocolVersion));
            storeObj.Add(CommunicationInfo.fieldmaps[2], new ConfigNode(this.encoding.ToString()));
            storeObj.Add(CommunicationInfo.fieldmaps[3], new ConfigNode(this.ipaddress));
            // Integers use the invariant culture so the stored text does not depend on the
            // machine's regional settings. Booleans are written as "True" or "False".
            storeObj.Add(CommunicationInfo.fieldmaps[4], new ConfigNode(this.port.ToString(CultureInfo.InvariantCulture)));
            storeObj.Add(CommunicationInfo.fieldmaps[5], new ConfigNode(this.needAck.ToString()));
            storeObj.Add(CommunicationInfo.fieldmaps[6], new ConfigNode(this.acktimeout.ToString(CultureInfo.InvariantCulture)));
            // Enums are written by name through ToString, or as a number when the value has no
            // defined name. Enum.TryParse in ToConfigObject reads both forms back.
            storeObj.Add(CommunicationInfo.fieldmaps[7], new ConfigNode(this.histGraph.ToString()));
            storeObj.Add(CommunicationInfo.fieldmaps[8], new ConfigNode(this.scatterGraph.ToString()));
            storeObj.Add(CommunicationInfo.fieldmaps[9], new ConfigNode(this.isPrintbitimgTrans.ToString()));
            // The array node gets an empty describe node and one child per code, in list order. An
            // empty list still writes the key, with no children.
            storeObj.Add(CommunicationInfo.fieldmaps[10], new ConfigNode(ConfigNodeStyle.ArrayStyle));
            storeObj[CommunicationInfo.fieldmaps[10]].ArrayDescribeNode = new ConfigNode(string.Empty);
            foreach (var item in this.qualityCodes)
            {
                storeObj[CommunicationInfo.fieldmaps[10]].ArrayNode.Add(new ConfigNode(item));
            }
            storeObj.Add(CommunicationInfo.fieldmaps[11], new ConfigNode(this.lisIsTwoWay.ToString()));
            storeObj.Add(CommunicationInfo.fieldmaps[12], new ConfigNode(this.lJAsSample.ToString()));
            storeObj.Add(CommunicationInfo.fieldmaps[13], new ConfigNode(this.reviewedPostfix));
            storeObj.Add(CommunicationInfo.fieldmaps[14], new ConfigNode(this.withCrp.ToString()));
            storeObj.Add(CommunicationInfo.fieldmaps[15], new ConfigNode(this.calAge.ToString()));
            storeObj.Add(CommunicationInfo.fieldmaps[16], new ConfigNode(this.resultDirectory));
            storeObj.Add(CommunicationInfo.fieldmaps[17], new ConfigNode(this.worksheetDirectory));
            storeObj.Add(CommunicationInfo.fieldmaps[18], new ConfigNode(this.sendInterrupt.ToString(CultureInfo.InvariantCulture)));
            storeObj.Add(CommunicationInfo.fieldmaps[19], new ConfigNode(this.resultPort.ToString(CultureInfo.InvariantCulture)));
            storeObj.Add(CommunicationInfo.fieldmaps[20], new ConfigNode(this.chromatoGraph.ToString()));
            storeObj.Add(CommunicationInfo.fieldmaps[21], new ConfigNode(this.enableLisOrder.ToString()));
            storeObj.Add(CommunicationInfo.fieldmaps[22], new ConfigNode(this.queryInvalid.ToString()));
            // The rule list is written by CfgConverter.ToNode and read back by
            // CfgConverter.ToCollection in ToConfigObject, so the two must keep the same node
            // shape.
            storeObj.Add(CommunicationInfo.fieldmaps[23], CfgConverter.ToNode(this.orderSerialNoSpecification));
            return storeObj;
        }

        /// <summary>
        /// format store object to this instance
        /// </summary>
        /// <param name="storeObj">
        /// store object
        /// </param>
        /// <returns>
        /// true is success
        /// </returns>
        /// <exception cref="System.ArgumentNullException">
        /// the exception is thrown when storeObj is null
        /// </exception>
        public bool ToConfigObject(ConfigStoreDictionary storeObj)
        {
            if (storeObj == null)
            {
                throw new ArgumentNullException("storeObj");
            }

            // Any failed parse returns false at once and nothing is rolled back. Fields read
            // before the failing key already hold the stored values, and later fields keep what
            // they had. Enum.TryParse here is case-sensitive and also accepts a numeric string,
            // even one that matches no defined member.
            if (!Enum.TryParse<CommunicationChannel>(storeObj[CommunicationInfo.fieldmaps[0]].ValueNode, out this.channelType))
            {
                return false;
            }

            // Text values are taken as stored, without any check.
            this.protocolVersion = storeObj[CommunicationInfo.fieldmaps[1]].ValueNode;

            if (!Enum.TryParse<CommunicationEncoding>(storeObj[CommunicationInfo.fieldmaps[2]].ValueNode, out this.encoding))
            {
                return false;
            }

            this.ipaddress = storeObj[CommunicationInfo.fieldmaps[3]].ValueNode;
            // NumberStyles.Any with the invariant culture admits surrounding spaces, a sign,
            // thousands separators and a decimal part made of zeros. So "5,002" reads as 5002,
            // while "5002.5" fails.
            if (!int.TryParse(storeObj[CommunicationInfo.fieldmaps[4]].ValueNode, NumberStyles.Any, CultureInfo.InvariantCulture, out this.port))
            {
                return false;
            }

            // bool.TryParse accepts "True" or "False" in any letter case and with surrounding
            // spaces, which covers what bool.ToString wrote in ToStoreObject.
            if (!bool.TryParse(storeObj[CommunicationInfo.fieldmaps[5]].ValueNode, out this.needAck))
            {
                return false;
            }

            if (!int.TryParse(storeObj[CommunicationInfo.fieldmaps[6]].ValueNode, NumberStyles.Any, CultureInfo.InvariantCulture, out this.acktimeout))
            {
                return false;
            }

            if (!Enum.TryParse<CommunicationGraphData>(storeObj[CommunicationInfo.fieldmaps[7]].ValueNode, out this.histGraph))
            {
                return false;
            }

            if (!Enum.TryParse<CommunicationGraphData>(storeObj[CommunicationInfo.fieldmaps[8]].ValueNode, out this.scatterGraph))
            {
                return false;
            }

            if (!bool.TryParse(storeObj[CommunicationInfo.fieldmaps[9]].ValueNode, out this.isPrintbitimgTrans))
            {
                return false;
            }
            // Quality codes are replaced, not merged, and are taken in stored order with no
            // parsing, so this step cannot cause a false return.
            this.qualityCodes.Clear();
            foreach (var item in storeObj[CommunicationInfo.fieldmaps[10]].ArrayNode)
            {
                this.qualityCodes.Add(item.ValueNode);
            }
            if (!bool.TryParse(storeObj[CommunicationInfo.fieldmaps[11]].ValueNode, out this.lisIsTwoWay))
            {
                return false;
            }
            if (!bool.TryParse(storeObj[CommunicationInfo.fieldmaps[12]].ValueNode, out this.lJAsSample))
            {
                return false;
            }
            this.reviewedPostfix = storeObj[CommunicationInfo.fieldmaps[13]].ValueNode;
            if (!bool.TryParse(storeObj[CommunicationInfo.fieldmaps[14]].ValueNode, out this.withCrp))
            {
                return false;
            }
            if (!bool.TryParse(storeObj[CommunicationInfo.fieldmaps[15]].ValueNode, out this.calAge))
            {
                return false;
            }
            this.resultDirectory = storeObj[CommunicationInfo.fieldmaps[16]].ValueNode;
            this.worksheetDirectory = storeObj[CommunicationInfo.fieldmaps[17]].ValueNode;
            if (!int.TryParse(storeObj[CommunicationInfo.fieldmaps[18]].ValueNode, NumberStyles.Any, CultureInfo.InvariantCulture, out this.sendInterrupt))
            {
                return false;
            }
            if (!int.TryParse(storeObj[CommunicationInfo.fieldmaps[19]].ValueNode, out this.resultPort))
            {
                return false;
            }
            if (!Enum.TryParse<CommunicationGraphData>(storeObj[CommunicationInfo.fieldmaps[20]].ValueNode, out this.chromatoGraph))
            {
                return false;
            }
            // These two flags go through CfgConverter.To with false as the fallback argument and
            // have no failure branch, so neither ever makes this method return false.
            this.enableLisOrder = CfgConverter.To(storeObj[CommunicationInfo.fieldmaps[21]].ValueNode, false);
            this.queryInvalid = CfgConverter.To(storeObj[CommunicationInfo.fieldmaps[22]].ValueNode, false);
            // Clearing first means the stored rules replace the list rather than being appended to
            // it. That includes the single DefaultRackTubeSum rule set by the field initializer.
            this.orderSerialNoSpecification.Clear();
            if (!CfgConverter.ToCollection(this.orderSerialNoSpecification, storeObj[CommunicationInfo.fieldmaps[23]]))
            {
                return false;
            }
            return true;
        }
        #endregion

        #region ICloneable Methods
        /// <summary>
        /// clone from current instance
        /// </summary>
        /// <returns>
        /// The clone instance
        /// </returns>
        public object Clone()
        {
            // The clone goes through the copy constructor, so it carries over exactly what that
            // constructor copies.
            return new CommunicationInfo(this);
        }
        #endregion

        #region IEquatable<CommunicationInfo> Methods
        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">
        /// An object to compare with this object.
        /// </param>
        /// <returns>
        /// Returns true if the current object is equal to the other parameter; otherwise,false
        /// </returns>
        public bool Equals(CommunicationInfo other)
        {
            // Reference equality is used for the null test so that no overloaded == is invoked
            // from inside equality.
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // Quality codes are compared ignoring order but counting duplicates, because HasChange
            // is called without isOrder. String fields compare ordinally and case-sensitively.
            return this.channelType == other.channelType
                && this.protocolVersion == other.protocolVersion
                && this.encoding == other.encoding
                && this.ipaddress == other.ipaddress
                && this.port == other.port
                && this.needAck == other.needAck
                && this.acktimeout == other.acktimeout
                && this.histGraph == other.histGraph
                && this.scatterGraph == other.scatterGraph
                && this.isPrintbitimgTrans == other.isPrintbitimgTrans
                && !this.HasChange(this.qualityCodes, other.qualityCodes)
                && this.lisIsTwoWay == other.lisIsTwoWay
                && this.lJAsSample == other.lJAsSample
                && this.reviewedPostfix == other.reviewedPostfix
                && this.withCrp == other.withCrp
                && this.calAge == other.calAge
                && this.resultDirectory == other.resultDirectory
                && this.worksheetDirectory == other.worksheetDirectory
                && this.sendInterrupt == other.sendInterrupt
                && this.resultPort == other.resultPort
                && this.chromatoGraph == other.chromatoGraph
                && this.enableLisOrder == other.enableLisOrder
                && this.queryInvalid == other.queryInvalid
                && CollectionAdditory.OrderEqualsIncludingNull(this.orderSerialNoSpecification, other.orderSerialNoSpecification)
                ;
        }
        #endregion

        #region object methods
        /// <summary>
        /// determines whether the specified object is equals the instance
        /// </summary>
        /// <param name="obj">
        /// source object
        /// </param>
        /// <returns>
        /// boolean value
        /// </returns>
        public override bool Equals(object obj)
        {
            // A null argument, or one of another type, becomes null through the as cast, so the
            // result is false.
            return this.Equals(obj as CommunicationInfo);
        }

        /// <summary>
        /// Serves as a hash function
        /// </summary>
        /// <returns>
        /// hash code
        /// </returns>
        public override int GetHashCode()
        {
            // Hashing only the address stays consistent with Equals, which requires equal
            // addresses. Instances that differ only in other settings simply share a hash.
            return this.ipaddress.GetHashCode();
        }

        /// <summary>
        /// Returns a string describing this instance
        /// </summary>
        /// <returns>
        /// The description of this instance
        /// </returns>
        public override string ToString()
        {
            // Formatted with the current culture, so numbers may show regional separators. Quality
            // codes are joined by commas with no spaces.
            return string.Format(CultureInfo.CurrentCulture, "CommunicationInfo(channelType={0}, protocolVersion={1}, encoding={2}, ipaddress={3}, port={4}, needAck={5}, acktimeout={6}, histGraph={7}, scatterGraph={8},isPrintbitimgTrans={9},qualityCodes=[{10}],lisIsTwoWay={11},lJAsSample={12},reviewedPostfix={13},withCrp={14},calAge={15},resultDirectory={16},worksheetDirectory={17}, sendInterrupt={18}, resultPort={19}, chromatoGraph={20})",
                this.channelType, this.protocolVersion, this.encoding, this.ipaddress, this.port, this.needAck, this.acktimeout, this.histGraph, this.scatterGraph, this.isPrintbitimgTrans, this.GetListToString(qualityCodes), this.lisIsTwoWay, this.lJAsSample, this.reviewedPostfix, this.withCrp, this.calAge, this.resultDirectory, this.worksheetDirectory, this.sendInterrupt, this.resultPort, this.chromatoGraph);
        }

        /// <summary>
        /// Get string from List<string> 
        /// </summary>
        /// <param name="list">
        /// the source 
        /// </param>
        /// <returns>
        /// string is success
        /// </returns>
        public string GetListToString(List<string> list)
        {
            StringBuilder sb = new StringBuilder();
            // ["A","B","C"] gives "A,B,C", and an empty list gives an empty string. A null list
            // throws NullReferenceException on Count.
            for (int i = 0; i < list.Count; i++)
            {
                if (i > 0)
                {
                    sb.Append("," + list[i]);
                }
                else
                {
                    sb.Append(list[i]);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// HasChange
        /// </summary>
        /// <param name="srcList">
        /// srcList
        /// </param>
        /// <param name="newList">
        /// newList
        /// </param>
        /// <param name="isOrder">
        /// isOrder
        /// </param>
        /// <returns>
        /// true is success
        /// </returns>
        public bool HasChange(List<string> srcList, List<string> newList, bool isOrder = false)
        {
            // A null list on either side, or lists of different length, always counts as a change.
            // So two instances whose quality code lists are both null are never equal.
            if (srcList != null && newList != null && srcList.Count == newList.Count)
            {
                if (isOrder)
                {
                    // With isOrder, strings are compared position by position, ordinally and
                    // case-sensitively, and the first mismatch counts as a change.
                    for (int i = 0; i < srcList.Count; i++)
                    {
                        if (srcList[i] != newList[i])
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    // Without ordering, two lists match when every distinct code appears equally
                    // often in both. ["A","B","A"] and ["A","A","B"] match. ["A","A","B"] and
                    // ["A","B","B"] do not, because A counts 2 against 1.
                    var srcDic = this.GetDicFromList(srcList);
                    var newDic = this.GetDicFromList(newList);
                    // Once the distinct counts agree, checking only the source keys is enough.
                    // Every source key found with the same count accounts for all entries of the
                    // equally long new list.
                    if (srcDic.Count != newDic.Count)
                    {
                        return true;
                    }
                    foreach (var key in srcDic.Keys)
                    {
                        if (!newDic.ContainsKey(key) || srcDic[key] != newDic[key])
                        {
                            return true;
                        }
                    }
                }
                // Reached only when both lists are non-null, have equal length, and no difference
                // was found.
                return false;
            }
            return true;
        }

        /// <summary>
        /// GetDicFromList
        /// </summary>
        /// <param name="list">
        /// list
        /// </param>
        /// <returns>
        /// Dictionary By List<string>
        /// </returns>
        private Dictionary<string, int> GetDicFromList(List<string> list)
        {
            Dictionary<string, int> result = new Dictionary<string, int>();
            foreach (var item in list)
            {
                // A null entry cannot be a Dictionary key, so a list holding null throws
                // ArgumentNullException here.
                if (result.ContainsKey(item))
                {
                    result[item]++;
                }
                else
                {
                    result.Add(item, 1);
                }
            }
            return result;
        }
        #endregion
    }
}
