/*
 * Converts a sample tab specification to and from a ConfigStoreDictionary tree and back, with
 * helper classes for the nested filter machine, rack info and rack range values.
 * CustomSampleTab.ToStoreObject writes each specification property under a key taken by position
 * from a static fieldmap array. Nested values are wrapped in FilterMachineConfig, RackInfoConfig
 * or RackRangeConfig, which emit their own dictionaries as embedded or array nodes. ToConfigObject
 * reads the same keys in the same positions and writes the parsed values back into the held
 * specification. Both directions must agree on each fieldmap index, since the position is the only
 * link between a property and its key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.Utility;
using ItemType = Quavito.Hematology.CommonTypes.ItemType;
using ReexamState = Quavito.Hematology.CommonTypes.ReexamState;
using ReportType = Quavito.Hematology.CommonTypes.ReportType;
using SampleMode = Quavito.Hematology.CommonTypes.SampleMode;
using SampleScanState = Quavito.Hematology.CommonTypes.SampleScanState;
using SampleTabCommunicationState = Quavito.Hematology.CommonTypes.SampleTabCommunicationState;
using SampleTabDangerState = Quavito.Hematology.CommonTypes.SampleTabDangerState;
using SampleTabEmergencyState = Quavito.Hematology.CommonTypes.SampleTabEmergencyState;
using SampleTabPrintState = Quavito.Hematology.CommonTypes.SampleTabPrintState;
using SampleTabSampleState = Quavito.Hematology.CommonTypes.SampleTabSampleState;
using SampleTabTATState = Quavito.Hematology.CommonTypes.SampleTabTATState;
using SampleTabType = Quavito.Hematology.CommonTypes.SampleTabType;

namespace LabXpertDmuClient
{
    /// <summary>
    /// 样本备注
    /// </summary>
    public class CustomSampleTab : IConfigData, IEquatable<CustomSampleTab>
    {
        #region Constructors
        /// <summary>
        /// The field initializer has already created an empty SampleTabSpecification, so an
        /// instance built this way can be filled directly by ToConfigObject.
        /// </summary>
        public CustomSampleTab()
        {
            // 用于序列化
        }

        /// <summary>
        /// Creates a new CustomSampleTab object whose contents came from a SampleTabSpecification object.
        /// </summary>
        /// <param name="srcSampleTabSpecification">A SampleTabSpecification object containing the values to use for this object.</param>
        public CustomSampleTab(SampleTabSpecification srcSampleTabSpecification)
        {
            // A null source is rejected here because ToStoreObject needs a specification to read
            // from.
            if (null == srcSampleTabSpecification)
            {
                throw new ArgumentNullException("srcSampleTabSpecification");
            }
            // The given instance is kept as is, so ToConfigObject later writes its properties in
            // place on the caller's specification.
            sampleTabSpecification = srcSampleTabSpecification;
        }
        #endregion Constructors

        #region Properties

        public string TemplateName
        {
            get { return this.templateName; }
        }

        /// <summary>
        /// Assigning null here makes the next ToStoreObject call throw ArgumentNullException.
        /// </summary>
        public SampleTabSpecification SampleTabSpecification
        {
            get {
                return this.sampleTabSpecification;
            }
            set {
                this.sampleTabSpecification = value;
            }
        }
        #endregion Properties

        #region Operators
        /// <summary>
        /// Both operators go through ObjectHelper.Equals instead of comparing the operands
        /// directly.
        /// </summary>
        public static bool operator ==(CustomSampleTab obj1, CustomSampleTab obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(CustomSampleTab obj1, CustomSampleTab obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }
        #endregion Operators

        #region Converter
        /// <summary>
        /// Update Array Type ConfigNodes values with specified type items.
        /// </summary>
        private void UpdateArrayNodes<T>(T[] nodeValue, string fieldKey, ConfigStoreDictionary ret)
        {
            // The array node and its empty describe node are written before the null check, so the
            // key is present even when the source array is null, and it then has no elements.
            ret[fieldKey] = new ConfigNode(ConfigNodeStyle.ArrayStyle);
            ret[fieldKey].ArrayDescribeNode = new ConfigNode(string.Empty);

            if (nodeValue == null)
            {
                return;
            }

            foreach (var item in nodeValue)
            {
                // Each element is stored as its ToString text; for enum elements this is the
                // member name, which Enum.Parse in the readers turns back into the value.
                ret[fieldKey].ArrayNode.Add(new ConfigNode(item.ToString()));
            }
        }

        /// <summary>
        /// Update Single Type ConfigNodes values with specified type item.
        /// </summary>
        private void UpdateSingleNodes<T>(T nodeValue, string fieldKey, ConfigStoreDictionary ret)
        {
            // The cast to object lets an unconstrained T be compared with null; a boxed value type
            // is never null, so only reference types or null nullables take the empty-string
            // branch.
            if (null == (object)nodeValue)
            {
                ret[fieldKey] = new ConfigNode(string.Empty);
            }
            else
            {
                ret[fieldKey] = new ConfigNode(nodeValue.ToString());
            }
        }

        /// <summary>
        /// Update RackRange Type ConfigNodes values with specified type item.
        /// </summary>
        private void UpdateRackRangeNode(RackInfo nodeValue, string fieldKey, ConfigStoreDictionary ret)
        {
            if (null == nodeValue)
            {
                // A null RackInfo is replaced with a new default one, so an embedded rack
                // dictionary is still written and the reader always finds one under this key.
                nodeValue = new RackInfo();
            }

            ret[fieldKey] = new ConfigNode(ConfigNodeStyle.EmbedStyle);
            // This assignment replaces the node set just above; the key ends up holding the
            // dictionary produced by RackInfoConfig.ToStoreObject.
            ret[fieldKey] = new ConfigNode(new RackInfoConfig(nodeValue).ToStoreObject());
        }

        /// <summary>
        /// Update FilterMachine Type ConfigNodes values with specified type item.
        /// </summary>
        private void UpdateFilterMachineNode(FilterMachine[] nodeValue, string fieldKey, ConfigStoreDictionary ret)
        {
            ret[fieldKey] = new ConfigNode(ConfigNodeStyle.ArrayStyle);
            // The describe node holds the dictionary of an empty FilterMachineConfig, giving the
            // array the shape its elements use.
            ret[fieldKey].ArrayDescribeNode = new ConfigNode(new FilterMachineConfig().ToStoreObject());

            if (nodeValue == null)
            {
                return;
            }
            foreach (var item in nodeValue)
            {
                // Each machine is copied into a FilterMachineConfig so that it can emit its own
                // Analyzer and FilterIVD entries as an embedded dictionary.
                ret[fieldKey].ArrayNode.Add(new ConfigNode(new FilterMachineConfig(item).ToStoreObject()));
            }
        }

        /// <summary>
        /// Converter config object(String type) to ConfigType 
        /// </summary>
        private string[] UpdateStringConfigObject(ConfigStoreDictionary storeObject, string fieldKey)
        {
            // Reads the raw text of each array element without any parsing.
            List<string> retList = new List<string>();
            foreach (var item in storeObject[fieldKey].ArrayNode)
            {
                retList.Add(item.ValueNode);
            }

            // An empty array node gives null, so an array written as null or as empty reads back
            // as null.
            if (retList.Count == 0)
                return null;

            return retList.ToArray();
        }

        /// <summary>
        /// Converter config object(Collection of Enum) to ConfigType 
        /// </summary>
        private T[] UpdateArrayEnumConfigObject<T>(ConfigStoreDictionary storeObject, string fieldKey)
        {
            List<T> retList = new List<T>();
            foreach (var item in storeObject[fieldKey].ArrayNode)
            {
                // Enum.Parse throws for text that names no member of T, so one bad element stops
                // the whole read with an exception.
                retList.Add((T)Enum.Parse(typeof(T), item.ValueNode));
            }

            if (retList.Count == 0)
                return null;

            return retList.ToArray();
        }
        /// <summary>
        /// Converter config object(Enum type) to ConfigType 
        /// </summary>
        private T UpdateSingleEnumConfigObject<T>(ConfigStoreDictionary storeObject, string fieldKey)
            where T : struct
        {
            // A value that does not parse, such as an empty string written for a null, falls back
            // to default(T), the enum's zero value.
            T ret = new T();
            if (!Enum.TryParse<T>(storeObject[fieldKey].ValueNode, out ret))
            {
                return default(T);
            }
            return ret;
        }

        /// <summary>
        /// Converter config object(Bool type) to ConfigType
        /// </summary>
        private bool? UpdateBoolConfigObject(ConfigStoreDictionary storeObject, string fieldKey)
        {
            // The nullable return tells a value that cannot be parsed apart from a stored false;
            // bool.TryParse accepts "True" or "False" in any letter case.
            bool ret = false;
            if (!bool.TryParse(storeObject[fieldKey].ValueNode, out ret))
            {
                return null;
            }
            return ret;
        }

        /// <summary>
        /// Converter config object(RackInfo) to ConfigType 
        /// </summary>
        private RackInfo UpdateRackRangeConfigObject(ConfigStoreDictionary storeObject, string fieldKey)
        {
            // If the embedded node cannot be read, a default RackInfo is returned instead of null.
            RackInfo retRange = new RackInfo();

            RackInfoConfig item = new RackInfoConfig();
            if (!item.ToConfigObject(storeObject[fieldKey].EmbedNode))
                return retRange;

            retRange.IsOpenRack = item.IsOpenRack;
            retRange.RackRanges = item.RackRanges;

            // A closed rack with no ranges counts as no rack setting at all; for example, stored
            // IsOpenRack "False" with an empty RackRange array gives null ranges here and so a
            // null result.
            if (retRange.IsOpenRack == false && retRange.RackRanges == null)
                retRange = null;

            return retRange;
        }

        /// <summary>
        /// Converter config object(Collection of FilterMachine) to ConfigType 
        /// </summary>
        private FilterMachine[] UpdateFilterMachineConfigObject(ConfigStoreDictionary storeObject, string fieldKey)
        {
            List<FilterMachine> nets = new List<FilterMachine>();

            foreach (var node in storeObject[fieldKey].ArrayNode)
            {
                FilterMachineConfig filterIvd = new FilterMachineConfig();
                if (!filterIvd.ToConfigObject(node.EmbedNode))
                {
                    // A single element that fails to convert discards the elements already read
                    // and returns an empty array, which callers can tell apart from the null
                    // returned when there are no elements at all.
                    return new FilterMachine[0];
                }

                // Only the two base fields are copied, so the result is a plain FilterMachine and
                // not the config wrapper.
                FilterMachine tmp = new FilterMachine()
                {
                    AnalyzerIdentifier = filterIvd.AnalyzerIdentifier,
                    FilterIVD = filterIvd.FilterIVD
                };

                nets.Add(tmp);
            }

            if (nets.Count == 0)
                return null;

            return nets.ToArray();
        }
        #endregion Converter

        #region IConfigData 成员

        /// <summary>
        /// Writes all 18 fieldmap keys, in index order, whatever the property values are, so a
        /// reader can rely on every key being present.
        /// </summary>
        public ConfigStoreDictionary ToStoreObject()
        {
            if (null == sampleTabSpecification)
            {
                throw new ArgumentNullException("sampleTabSpecification");
            }

            ConfigStoreDictionary ret = new ConfigStoreDictionary();

            // Single values go through ToString; a null tab name is stored as an empty value node.
            UpdateSingleNodes(sampleTabSpecification.CusSampleTabType, fieldmap[0], ret);
            UpdateSingleNodes(sampleTabSpecification.SampleTabName, fieldmap[1], ret);
            UpdateArrayNodes(sampleTabSpecification.ReportTypes, fieldmap[2], ret);
            UpdateFilterMachineNode(sampleTabSpecification.FilterMachines, fieldmap[3], ret);
            // The rack helper substitutes a default RackInfo for null, so this key always holds an
            // embedded dictionary.
            UpdateRackRangeNode(sampleTabSpecification.RackInfo, fieldmap[4], ret);

            UpdateArrayNodes(sampleTabSpecification.ProjectTypes, fieldmap[5], ret);
            UpdateArrayNodes(sampleTabSpecification.ReexamTypes, fieldmap[6], ret);
            UpdateArrayNodes(sampleTabSpecification.SampleTabSampleState, fieldmap[7], ret);
            UpdateSingleNodes(sampleTabSpecification.SampleScanState, fieldmap[8], ret);
            UpdateSingleNodes(sampleTabSpecification.PrintState, fieldmap[9], ret);
            UpdateArrayNodes(sampleTabSpecification.TransmitState, fieldmap[10], ret);
            UpdateArrayNodes(sampleTabSpecification.SampleAlertFlags, fieldmap[11], ret);
            UpdateArrayNodes(sampleTabSpecification.BloodModes, fieldmap[12], ret);
            UpdateArrayNodes(sampleTabSpecification.SamleModes, fieldmap[13], ret);
            UpdateArrayNodes(sampleTabSpecification.AnalyzeModes, fieldmap[14], ret);
            UpdateSingleNodes(sampleTabSpecification.SampleTabDangerState, fieldmap[15], ret);
            UpdateArrayNodes(sampleTabSpecification.SampleTabTATStates, fieldmap[16], ret);
            UpdateArrayNodes(sampleTabSpecification.SampleTabEmergencyStates, fieldmap[17], ret);

            return ret;
        }


        /// <summary>
        /// Each property is overwritten from the store; array readers that meet an unknown enum
        /// name throw, otherwise the method returns true.
        /// </summary>
        public bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (null == storeObject)
            {
                throw new ArgumentNullException("storeObject");
            }

            sampleTabSpecification.CusSampleTabType = UpdateSingleEnumConfigObject<SampleTabType>(storeObject, fieldmap[0]);
            // The name is taken as raw text with no conversion, so a name that was null when
            // written comes back as the empty value it was stored as.
            sampleTabSpecification.SampleTabName = storeObject[fieldmap[1]].ValueNode;
            // Unlike the other enum arrays, report types are parsed inline, so an empty array node
            // yields an empty array rather than null.
            sampleTabSpecification.ReportTypes = storeObject[fieldmap[2]].ArrayNode.Select(
                   (ConfigNode node) => { return (ReportType)Enum.Parse(typeof(ReportType), node.ValueNode); }).ToArray();
            sampleTabSpecification.FilterMachines = UpdateFilterMachineConfigObject(storeObject, fieldmap[3]);
            sampleTabSpecification.RackInfo = UpdateRackRangeConfigObject(storeObject, fieldmap[4]);

            sampleTabSpecification.ProjectTypes = UpdateArrayEnumConfigObject<ItemType>(storeObject, fieldmap[5]);
            sampleTabSpecification.ReexamTypes = UpdateArrayEnumConfigObject<ReexamState>(storeObject, fieldmap[6]);
            sampleTabSpecification.SampleTabSampleState = UpdateArrayEnumConfigObject<SampleTabSampleState>(storeObject, fieldmap[7]);
            sampleTabSpecification.SampleScanState = UpdateSingleEnumConfigObject<SampleScanState>(storeObject, fieldmap[8]);
            sampleTabSpecification.PrintState = UpdateSingleEnumConfigObject<SampleTabPrintState>(storeObject, fieldmap[9]);
            sampleTabSpecification.TransmitState = UpdateArrayEnumConfigObject<SampleTabCommunicationState>(storeObject, fieldmap[10]);

            sampleTabSpecification.SampleAlertFlags = UpdateArrayEnumConfigObject<AbnormalAlertType>(storeObject, fieldmap[11]);
            sampleTabSpecification.BloodModes = UpdateArrayEnumConfigObject<BloodMode>(storeObject, fieldmap[12]);
            sampleTabSpecification.SamleModes = UpdateArrayEnumConfigObject<SampleMode>(storeObject, fieldmap[13]);
            // Analyze modes are kept as strings, matching how ToStoreObject writes them with
            // ToString.
            sampleTabSpecification.AnalyzeModes = UpdateStringConfigObject(storeObject, fieldmap[14]);
            sampleTabSpecification.SampleTabDangerState = UpdateSingleEnumConfigObject<SampleTabDangerState>(storeObject, fieldmap[15]);
            sampleTabSpecification.SampleTabTATStates = UpdateArrayEnumConfigObject<SampleTabTATState>(storeObject, fieldmap[16]);
            sampleTabSpecification.SampleTabEmergencyStates = UpdateArrayEnumConfigObject<SampleTabEmergencyState>(storeObject, fieldmap[17]);

            return true;
        }
        #endregion IConfigData 成员

        #region IEquatable<CustomSampleTab> 成员
        public bool Equals(CustomSampleTab other)
        {
            if (Object.ReferenceEquals(other, null))
            {
                return false;
            }

            // Equality depends only on the wrapped specification, compared with its == operator.
            return (sampleTabSpecification == other.sampleTabSpecification);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as CustomSampleTab);
        }

        public override int GetHashCode()
        {
            // The hash comes from the same specification that Equals compares, so equal tabs give
            // equal hashes.
            return sampleTabSpecification.GetHashCode();
        }
        #endregion IEquatable<CustomSampleTab> 成员

        #region Fields
        /// <summary>
        /// Keys are looked up by position; index N in both ToStoreObject and ToConfigObject must
        /// refer to the same property, and renaming a string changes the key under which that
        /// property is stored and looked for.
        /// </summary>
        static string[] fieldmap = new string[] {
        "SampleTabType",
        "SampleTabName",       
        "ReportTypes",
        "FilterMachine",
        "RackInfo",
        
        "ProjectType",
        "ReexamState",
        "SampleState",
        "SampleScanState",
        "SamplePrintState",

        "TransmitState",
        "AbnormalAlertType",
        "BloodMode",
        "SampleMode",
        "AnalyzeMode",

        "SampleDangerState",
        "SampleTATState",
        "SampleEmergencyState"
            
        };
        readonly string templateName = "SampleTabConditionCollection";

        /// <summary>
        /// Starting with an empty specification lets the parameterless constructor be followed
        /// directly by ToConfigObject.
        /// </summary>
        private SampleTabSpecification sampleTabSpecification = new SampleTabSpecification();
        #endregion Fields
    }

    /// <summary>
    /// FilterMachine config object 
    /// </summary>
    public class FilterMachineConfig : FilterMachine, IConfigData, IEquatable<FilterMachineConfig>
    {
        #region Constructors
        public FilterMachineConfig()
        {
        }

        /// <summary>
        /// Creates a new FilterMachineConfig object whose contents came from a FilterMachine object.
        /// </summary>
        /// <param name="srcFilterMachine">A FilterMachine object containing the values to copy to this object.</param>
        public FilterMachineConfig(FilterMachine srcFilterMachine)
        {
            // Only the two base properties are copied, giving a config wrapper that can serialize
            // a plain FilterMachine.
            this.AnalyzerIdentifier = srcFilterMachine.AnalyzerIdentifier;
            this.FilterIVD = srcFilterMachine.FilterIVD;
        }
        #endregion Constructors

        #region Properties
        public string TemplateName
        {
            get { return this.templateName; }
        }
        #endregion Properties

        #region Operators
        public static bool operator ==(FilterMachineConfig obj1, FilterMachineConfig obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(FilterMachineConfig obj1, FilterMachineConfig obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }
        #endregion Operators

        #region IConfigData 成员

        public ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary ret = new ConfigStoreDictionary();

            // A null identifier is stored as an empty string so the key is always present.
            ret[fieldmap[0]] = new ConfigNode(AnalyzerIdentifier == null ? string.Empty : AnalyzerIdentifier.ToString());

            ret[fieldmap[1]] = new ConfigNode(ConfigNodeStyle.ArrayStyle);
            // The FilterIVD array node is written before the null check, so a null list still
            // produces the key with no elements.
            ret[fieldmap[1]].ArrayDescribeNode = new ConfigNode(string.Empty);
            
            if (FilterIVD == null)
            {
                return ret;
            }

            foreach (var item in FilterIVD)
            {
                ret[fieldmap[1]].ArrayNode.Add(new ConfigNode(item.ToString()));
            }

            return ret;
        }


        public bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (null == storeObject)
            {
                throw new ArgumentNullException("storeObject");
            }
            // The identifier is read back as the raw text, so one written as null returns as the
            // stored empty value.
            AnalyzerIdentifier = storeObject[fieldmap[0]].ValueNode;

            List<string> nets = new List<string>();
            foreach (var item in storeObject[fieldmap[1]].ArrayNode)
            {
                nets.Add(item.ValueNode);
            }

            // No elements gives null, so null and empty FilterIVD lists both read back as null.
            FilterIVD = nets.Count == 0 ? null : nets.ToArray();

            return true;
        }
        #endregion IConfigData 成员

        #region IEquatable<FilterMachineConfig> 成员
        public bool Equals(FilterMachineConfig other)
        {
            if (Object.ReferenceEquals(other, null))
            {
                return false;
            }

            // Identifiers are compared with == and the FilterIVD lists through
            // CollectionAdditory.UniqueCollectionEqualsIncludingNull.
            return (this.AnalyzerIdentifier == other.AnalyzerIdentifier) &&
                (CollectionAdditory.UniqueCollectionEqualsIncludingNull(this.FilterIVD, other.FilterIVD));
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as FilterMachineConfig);
        }

        public override int GetHashCode()
        {
            // Only the identifier feeds the hash; objects equal under Equals share an identifier,
            // so they share a hash.
            return this.AnalyzerIdentifier.GetHashCode();
        }
        #endregion IEquatable<FilterMachineConfig> 成员

        #region Fields
        /// <summary>
        /// Position 0 is the analyzer key and position 1 the FilterIVD key, used the same way when
        /// writing and reading.
        /// </summary>
        static string[] fieldmap = new string[] { "Analyzer", "FilterIVD" };
        readonly string templateName = "FilterMachine";
        #endregion Fields
    }

    /// <summary>
    /// RackInfo config object 
    /// </summary>
    public class RackInfoConfig : IConfigData, IEquatable<RackInfoConfig>
    {
        #region Constructors
        public RackInfoConfig()
        {
        }

        /// <summary>
        /// Creates a new RackInfoConfig object whose contents came from a RackInfo object.
        /// </summary>
        /// <param name="src">A RackInfo object containing the values to copy to this object.</param>
        public RackInfoConfig(RackInfo src)
        {
            // A null source is rejected; CustomSampleTab replaces a null RackInfo with a default
            // one before calling this constructor.
            if (null == src)
            {
                throw new ArgumentNullException("src");
            }
            // The array reference is kept, not its elements copied, so this object and the source
            // share one array.
            rackRanges = src.RackRanges;
            isOpenRack = src.IsOpenRack;
        }
        #endregion Constructors

        #region Properties
        public string TemplateName
        {
            get { return this.templateName; }
        }

        public RackRange[] RackRanges
        {
            get
            {
                return this.rackRanges;
            }
            set
            {
                this.rackRanges = value;
            }
        }

        public bool IsOpenRack
        {
            get
            {
                return this.isOpenRack;
            }
            set
            {
                this.isOpenRack = value;
            }
        }
        #endregion Properties

        #region Operators
        public static bool operator ==(RackInfoConfig obj1, RackInfoConfig obj2) {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(RackInfoConfig obj1, RackInfoConfig obj2) {
            return !ObjectHelper.Equals(obj1, obj2);
        }
        #endregion Operators

        #region Converter
        /// <summary>
        /// Update Single Type ConfigNodes values with specified type item.
        /// </summary>
        private void UpdateSingleNodes<T>(T nodeValue, string fieldKey, ConfigStoreDictionary ret) {
            if (null == (object)nodeValue) {
                ret[fieldKey] = new ConfigNode(string.Empty);
            } else {
                ret[fieldKey] = new ConfigNode(nodeValue.ToString());
            }
        }

        /// <summary>
        /// Update RackRange Type ConfigNodes values with specified type item.
        /// </summary>
        private void UpdateRackRangeNode(RackRange[] nodeValue, string fieldKey, ConfigStoreDictionary ret) {
            ret[fieldKey] = new ConfigNode(ConfigNodeStyle.ArrayStyle);
            // The describe node holds the dictionary of an empty RackRangeConfig, whose null
            // bounds become empty strings through Nullable ToString.
            ret[fieldKey].ArrayDescribeNode = new ConfigNode(new RackRangeConfig().ToStoreObject());

            if (nodeValue == null) {
                return;
            }
            foreach (var item in nodeValue) {
                ret[fieldKey].ArrayNode.Add(new ConfigNode(new RackRangeConfig(item).ToStoreObject()));
            }
        }

        /// <summary>
        /// Converter config object(Bool type) to ConfigType
        /// </summary>
        private bool UpdateBoolConfigObject(ConfigStoreDictionary storeObject, string fieldKey) {
            // Returns a plain bool because isOpenRack is not nullable; text that does not parse
            // reads as false.
            bool ret = false;

            if (!bool.TryParse(storeObject[fieldKey].ValueNode, out ret)) {
                return false;
            }

            return ret;
        }

        /// <summary>
        /// Converter config object(Collection of RackRange) to ConfigType 
        /// </summary>
        private RackRange[] UpdateRackRangeConfigObject(ConfigStoreDictionary storeObject, string fieldKey) {
            List<RackRange> nets = new List<RackRange>();

            foreach (var node in storeObject[fieldKey].ArrayNode) {
                RackRangeConfig range = new RackRangeConfig();
                if (!range.ToConfigObject(node.EmbedNode)) {
                    // One element that fails to convert discards the others and gives an empty
                    // array rather than null.
                    return new RackRange[0];
                }

                RackRange tmp = new RackRange() {
                    StartRange = range.StartRange,
                    EndRange = range.EndRange                
                };

                nets.Add(tmp);
            }

            // No elements give null, so ranges written as null or empty both read back as null.
            if (nets.Count == 0)
                return null;

            return nets.ToArray();
        }       
        #endregion Converter

        #region IConfigData 成员

        public ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary ret = new ConfigStoreDictionary();

            // The flag is written with bool.ToString, "True" or "False", which bool.TryParse reads
            // back.
            UpdateSingleNodes(isOpenRack, fieldmap[0], ret);
            // LINQ ToArray passes a new array, and the helper only reads from it while wrapping
            // each range in RackRangeConfig.
            UpdateRackRangeNode(this.rackRanges == null ? null : this.rackRanges.ToArray(), fieldmap[1], ret);
            
            return ret;
        }

        public bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (null == storeObject)
            {
                throw new ArgumentNullException("storeObject");
            }

            // Both fields are replaced from the store, and the method always returns true once the
            // store is not null.
            isOpenRack = UpdateBoolConfigObject(storeObject, fieldmap[0]);
            rackRanges = UpdateRackRangeConfigObject(storeObject, fieldmap[1]);

            return true;
        }
        #endregion IConfigData 成员

        #region IEquatable<RackInfoConfig> 成员
        public bool Equals(RackInfoConfig other) {
            if (Object.ReferenceEquals(other, null)) {
                return false;
            }

            // Ranges are compared in order through CollectionAdditory.OrderEqualsIncludingNull,
            // together with the open-rack flag.
            return CollectionAdditory.OrderEqualsIncludingNull(rackRanges, other.rackRanges)
                && isOpenRack == other.isOpenRack;
        }

        public override bool Equals(object obj) {
            return Equals(obj as RackInfoConfig);
        }

        public override int GetHashCode() {
            // The hash uses only the flag, which Equals also compares, so equal objects always
            // share a hash.
            return this.isOpenRack.GetHashCode();
        }
        #endregion IEquatable<RackInfoConfig> 成员

        #region Fields
        static string[] fieldmap = new string[] {
        "IsOpenRack",
        "RackRange"     
        };
        readonly string templateName = "RackInfoConfig";
        RackRange[] rackRanges;
        bool isOpenRack;
        #endregion Fields
    }

    /// <summary>
    /// RackRange config object 
    /// </summary>
    public class RackRangeConfig : RackRange, IConfigData, IEquatable<RackRangeConfig>
    {
        #region Constructors
        public RackRangeConfig()
        {
        }

        /// <summary>
        /// Creates a new RackRangeConfig object whose contents came from a RackRange object.
        /// </summary>
        /// <param name="srcRackRange">A RackRange object containing the values to copy to this object.</param>
        public RackRangeConfig(RackRange srcRackRange)
        {
            // Copies the two nullable bounds so a plain RackRange can be serialized through this
            // wrapper.
            this.StartRange = srcRackRange.StartRange;
            this.EndRange = srcRackRange.EndRange;
        }
        #endregion Constructors

        #region Properties
        public string TemplateName
        {
            get { return this.templateName; }
        }
        #endregion Properties

        #region Operators
        public static bool operator ==(RackRangeConfig obj1, RackRangeConfig obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(RackRangeConfig obj1, RackRangeConfig obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }
        #endregion Operators

        #region IConfigData 成员

        public ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary ret = new ConfigStoreDictionary();

            // A null bound becomes an empty string through Nullable ToString; for example, start 3
            // and no end store "3" and "".
            ret[fieldmap[0]] = new ConfigNode(StartRange.ToString());
            ret[fieldmap[1]] = new ConfigNode(EndRange.ToString());

            return ret;
        }


        public bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (null == storeObject)
            {
                throw new ArgumentNullException("storeObject");
            }

            int start;
            // Text that is not an integer, including the empty string written for null, reads back
            // as null, so a null bound survives a round trip.
            if (int.TryParse(storeObject[fieldmap[0]].ValueNode, out start))
            {
                StartRange = start;
            }
            else
            {
                StartRange = null;
            }

            int end;
            if (int.TryParse(storeObject[fieldmap[1]].ValueNode, out end))
            {
                EndRange = end;
            }
            else
            {
                EndRange = null;
            }

            return true;
        }
        #endregion IConfigData 成员

        #region IEquatable<RackRangeConfig> 成员
        public bool Equals(RackRangeConfig other)
        {
            if (Object.ReferenceEquals(other, null))
            {
                return false;
            }

            // The == on nullable ints treats two nulls as equal and a null as unequal to any
            // number.
            return (this.StartRange == other.StartRange) &&
                (this.EndRange == other.EndRange);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as RackRangeConfig);
        }

        public override int GetHashCode()
        {
            // Only StartRange feeds the hash, and a null start hashes to 0; equal objects share a
            // start, so they share a hash.
            return this.StartRange.GetHashCode();
        }
        #endregion IEquatable<RackRangeConfig> 成员

        #region Fields
        /// <summary>
        /// Position 0 holds the start key and position 1 the end key for both writing and reading.
        /// </summary>
        static string[] fieldmap = new string[] { "StartRange", "EndRange" };
        readonly string templateName = "RackRange";
        #endregion Fields
    }
}
