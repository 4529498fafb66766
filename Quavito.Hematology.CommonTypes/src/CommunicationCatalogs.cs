/*
 * Builds lookup tables from attributes on the CommunicationGraphData and CommunicationChannel enum
 * fields. For each graph they give an ID string and whether it is binary, an image, a print image
 * or a PNG; for each channel they give whether it is networked. CommunicationCatalogs reads the
 * graph attributes once in its constructor, derives the ID and print-image tables from them, and
 * fills the channel table through the IsNetwork extension, so channel data passes through
 * CommunicationChannelHelper. The derived tables are data members so serialized copies carry them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.Utility;
using System.Globalization;
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    [DataContract(Namespace = @"http://labxpert.example/")]
    public class CommunicationCatalogs
    {
        // 所有图形数据类型
        private Dictionary<CommunicationGraphData, CommunicationGraphDataAttribute> communicationGraphAttributes;
        private Dictionary<CommunicationGraphData, string> communicationGraphIDS;
        // 打印机是否为图片
        private Dictionary<CommunicationGraphData, bool> communcationGraphIsPrintImage;
        // 所有通讯通道
        private Dictionary<CommunicationChannel, bool> channelIsNetwork;

        public CommunicationCatalogs()
        {
            // Keyed by enum value; any value with no entry here is treated as false by the lookups
            // below.
            communicationGraphAttributes = ReflectionHelper.ReadStaticAttributes<CommunicationGraphData, CommunicationGraphDataAttribute>(typeof(CommunicationGraphData));
            // Projected into plain string and bool tables so the serialized form carries
            // primitives rather than the internal attribute type.
            communicationGraphIDS = communicationGraphAttributes.ToDictionary(p => p.Key, p => p.Value.IDS);
            communcationGraphIsPrintImage = communicationGraphAttributes.ToDictionary(p => p.Key, p => p.Value.IsPrintImage);

            // Lists every declared channel value, so a channel without an attribute still appears,
            // mapped to false.
            channelIsNetwork = Enum.GetValues(typeof(CommunicationChannel)).Cast<CommunicationChannel>().ToDictionary(c => c, c => c.IsNetwork());
        }

        /// <summary>
        /// Created during type initialization, so the shared instance does its reflection reads
        /// once.
        /// </summary>
        private static CommunicationCatalogs instance = new CommunicationCatalogs();
        public static CommunicationCatalogs Instance { get { return instance; } }

        // 所有可用的图形数据
        public CommunicationGraphData[] AllGraphs
        {
            // Returns a new array on each call, so callers can change it without touching the
            // table.
            get { return communicationGraphAttributes.Keys.ToArray(); }
        }

        // All graph and Data Id
        [DataMember]
        public Dictionary<CommunicationGraphData, string> CommunicationGraphIDS
        {
            // DataContractSerializer creates a client's copy without running the constructor, so
            // the setter stores the table it receives.
            set
            {
                communicationGraphIDS = value;
            }
            get
            {
                return communicationGraphIDS;
            }
        }

        // All graph whether is print image
        [DataMember]
        public Dictionary<CommunicationGraphData, bool> CommunicationIsPrintImage
        {
            // The setter stores the table a deserialized copy receives.
            set
            {
                communcationGraphIsPrintImage = value;
            }
            get
            {
                return communcationGraphIsPrintImage;
            }
        }

        // All channel whether is network
        // 所有通讯通道
        [DataMember]
        public Dictionary<CommunicationChannel, bool> ChannelIsNetwork
        {
            // The setter stores the table a deserialized copy receives.
            set
            {
                channelIsNetwork = value;
            }
            get
            {
                return channelIsNetwork;
            }
        }

        public bool IsPrintImage(CommunicationGraphData graph)
        {
            // Reads the attribute table, not the serialized CommunicationIsPrintImage table;
            // unknown graphs give false.
            return communicationGraphAttributes.ContainsKey(graph) && communicationGraphAttributes[graph].IsPrintImage;
        }

        public bool IsPngImage(CommunicationGraphData graph)
        {
            // PNG status has no serialized table and is available only through this method.
            return communicationGraphAttributes.ContainsKey(graph) && communicationGraphAttributes[graph].IsPngImage;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    class CommunicationGraphDataAttribute : Attribute
    {
        /// <summary>
        /// Internal, so only this assembly can construct it; each flag is stored as given.
        /// </summary>
        internal CommunicationGraphDataAttribute(string srcIDS, bool srcIsBinary, bool srcIsImage, bool srcIsPrintImage, bool srcIsPngImage)
        {
            // Rejecting null keeps every value in the catalog's ID table non-null.
            if(srcIDS == null)
                throw new ArgumentNullException("srcIDS");

            ids = srcIDS;
            isBinary = srcIsBinary;
            isImage = srcIsImage;
            isPrintImage = srcIsPrintImage;
            isPngImage = srcIsPngImage;
        }

        /// <summary>
        /// The empty default is always overwritten, since the only constructor assigns ids.
        /// </summary>
        private String ids = string.Empty;
        private Boolean isBinary;
        private Boolean isImage;
        private Boolean isPrintImage;
        private Boolean isPngImage;

        public string IDS { get { return ids; } }
        public bool IsBinary { get { return isBinary; } }
        public bool IsImage { get { return isImage; } }
        public bool IsPrintImage { get { return isPrintImage; } }
        public bool IsPngImage { get { return isPngImage; } }

        public override string ToString()
        {
            // Shows only the ID and the print and PNG flags; the binary and image flags are left
            // out.
            return string.Format(CultureInfo.CurrentCulture, "CommunicationGraphDataAtribute(ids={0}, isPrintImage={1}, isPngImage={2})", ids, isPrintImage, isPngImage);
        }
    }

    public static class CommunicationGraphDataHelper
    {
        /// <summary>
        /// Built separately from CommunicationCatalogs, so this class does its own reflection read
        /// on first use.
        /// </summary>
        private static Dictionary<CommunicationGraphData, CommunicationGraphDataAttribute> attributes = ReflectionHelper.ReadStaticAttributes<CommunicationGraphData, CommunicationGraphDataAttribute>(typeof(CommunicationGraphData));

        public static Boolean IsBinary(this CommunicationGraphData graph)
        {
            // A graph whose field has srcIsBinary true returns true; a value with no entry returns
            // false.
            return attributes.ContainsKey(graph) && attributes[graph].IsBinary;
        }

        public static Boolean IsImage(this CommunicationGraphData graph)
        {
            return attributes.ContainsKey(graph) && attributes[graph].IsImage;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    class CommunicationChannelAttribute : Attribute
    {
        private Boolean isNetwork;

        public CommunicationChannelAttribute(Boolean srcIsNetwork)
        {
            isNetwork = srcIsNetwork;
        }

        public Boolean IsNetwork { get { return isNetwork; } }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "CommunicationChannelAttribute(isNetwork={0})", isNetwork);
        }
    }

    public static class CommunicationChannelHelper
    {
        /// <summary>
        /// Filled on first use, which happens at the latest when the catalog constructor calls
        /// IsNetwork for each channel.
        /// </summary>
        private static Dictionary<CommunicationChannel, CommunicationChannelAttribute> attribute = ReflectionHelper.ReadStaticAttributes<CommunicationChannel, CommunicationChannelAttribute>(typeof(CommunicationChannel));

        public static Boolean IsNetwork(this CommunicationChannel channel)
        {
            // Channels without an attribute count as not networked.
            return attribute.ContainsKey(channel) && attribute[channel].IsNetwork;
        }
    }
}
