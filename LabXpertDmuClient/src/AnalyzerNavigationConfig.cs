/*
 * Models the analyzer navigation bar's configuration and converts it to and from
 * ConfigStoreDictionary entries. AnalyzerNavigationNode is one tree entry whose level (category,
 * instrument type or single instrument) follows from which string fields are non-empty, and it
 * writes only the keys that level needs. AnalyzerNavigationConfig holds two node lists, extended
 * instrument types and selected analyzers. It serializes each list as an array of embedded node
 * dictionaries, with a template entry describing the element shape. AnalyzerNavigationNodeComparer
 * provides the same node equality wherever an IEqualityComparer is required.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.ConfigService;
using System.Collections;
using Quavito.Hematology.Utility;

namespace LabXpertDmuClient
{
    /// <summary>
    /// 导航链表项目
    /// </summary>
    public class AnalyzerNavigationNode : IEquatable<AnalyzerNavigationNode>, ICloneable, IConfigData
    {
        /// <summary>
        /// The names are written as text under the NodeType key and parsed back by Enum.Parse, so
        /// renaming a member stops stored entries from loading.
        /// </summary>
        public enum AnalyzerNodeType
        {
            Category,
            Type,
            Instrument
        }

        public InstrumentCategory InstrumentCategory { get; set; }
        public string InstrummentType { get; set; }
        public string AnalyzerName { get; set; }
        public string AnalyzerIdentifier { get; set; }

        /// <summary>
        /// Derived, not stored. A non-empty AnalyzerIdentifier means Instrument even if the type is
        /// empty; otherwise a non-empty InstrummentType means Type; otherwise Category. Example:
        /// type "T" with identifier "" gives Type.
        /// </summary>
        public AnalyzerNodeType NodeType
        {
            get
            {
                if (this.AnalyzerIdentifier != string.Empty)
                {
                    return AnalyzerNodeType.Instrument;
                }
                if (this.InstrummentType != string.Empty)
                {
                    return AnalyzerNodeType.Type;
                }
                return AnalyzerNodeType.Category;
            }
        }

        /// <summary>
        /// Key names in the store dictionary. Index 0 is NodeType and the rest match the property
        /// names; the methods below address entries by index, so the order must stay as it is.
        /// </summary>
        static string[] fieldmaps =
        {
            "NodeType",
            "InstrumentCategory",
            "InstrummentType",
            "AnalyzerName",
            "AnalyzerIdentifier"
        };

        private readonly string templateName = "AnalyzerNavigationNode";

        /// <summary>
        /// 因为要被序列化，所以没有自定义构造函数
        /// </summary>
        public AnalyzerNavigationNode()
        {
            // Every string property starts empty rather than null; NodeType compares against
            // string.Empty, and the comparer's hash calls GetHashCode on these strings.
            InstrumentCategory = InstrumentCategory.UnKnown;
            InstrummentType = string.Empty;
            AnalyzerName = string.Empty;
            AnalyzerIdentifier = string.Empty;
        }

        /// <summary>
        /// Copies the four stored fields; NodeType needs no copying because it is computed from
        /// them.
        /// </summary>
        public AnalyzerNavigationNode(AnalyzerNavigationNode node)
        {
            InstrumentCategory = node.InstrumentCategory;
            InstrummentType = node.InstrummentType;
            this.AnalyzerIdentifier = node.AnalyzerIdentifier;
            this.AnalyzerName = node.AnalyzerName;
        }

        /// <summary>
        /// Only the category is set and every string stays empty, so the returned node's NodeType
        /// is Category.
        /// </summary>
        public AnalyzerNavigationNode CloneInstrumentCategoryNode()
        {
            return new AnalyzerNavigationNode()
            {
                InstrumentCategory = this.InstrumentCategory
            };
        }

        public override string ToString()
        {
            // Category nodes show a localized resource string looked up from the category's ids;
            // type and instrument nodes show their raw type or analyzer name.
            switch (NodeType)
            {
                case AnalyzerNodeType.Category:
                    return ResManager.GetStrOrId(AnalyzerHelper.GetInstrumentCategoryIds((Quavito.Hematology.CommonTypes.InstrumentCategory)InstrumentCategory));
                case AnalyzerNodeType.Type:
                    return InstrummentType;
                case AnalyzerNodeType.Instrument:
                    return AnalyzerName;
                default:
                    return AnalyzerName;
            }
        }

        #region IEquatable<AnalyzerNodeInstrumentCategory> 成员

        /// <summary>
        /// Compares all four stored fields with ordinal string equality; GetHashCode hashes the
        /// same four fields, which keeps the two consistent.
        /// </summary>
        public bool Equals(AnalyzerNavigationNode other)
        {
            if (InstrumentCategory == other.InstrumentCategory
                && InstrummentType == other.InstrummentType
                && AnalyzerName == other.AnalyzerName
                && AnalyzerIdentifier == other.AnalyzerIdentifier)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Any object that is not a node, including null, is unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            AnalyzerNavigationNode temp = obj as AnalyzerNavigationNode;
            if (temp == null)
                return false;

            return Equals(temp);
        }

        #endregion

        #region ICloneable 成员

        public object Clone()
        {
            return new AnalyzerNavigationNode(this);
        }

        #endregion

        public override int GetHashCode()
        {
            // Joins the fields with separators and hashes the result, so nodes that are equal
            // under Equals always produce the same hash.
            return (InstrumentCategory.ToString() + ";"
                + InstrummentType + ";"
                + AnalyzerName + ";"
                + AnalyzerIdentifier).GetHashCode();
        }

        #region IConfigData 成员

        public string TemplateName
        {
            get { return templateName; }
        }

        public bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new System.ArgumentNullException("AnalyzerNavigationConfig.ToConfigObject.storeObject");
            }

            // Fields are reset first so that keys absent from the store leave defaults rather than
            // values from an earlier load.
            InstrumentCategory = InstrumentCategory.UnKnown;
            InstrummentType = string.Empty;
            AnalyzerName = string.Empty;
            AnalyzerIdentifier = string.Empty;

            // Without the NodeType key the entry is rejected and the node keeps its defaults;
            // AnalyzerNavigationConfig then skips it.
            if (!storeObject.Keys.Contains(fieldmaps[0]))
            {
                return false;
            }

            // Enum.Parse throws ArgumentException on text that is not an AnalyzerNodeType name, so
            // a malformed entry throws here rather than returning false.
            AnalyzerNodeType nodeType = (AnalyzerNodeType)Enum.Parse(typeof(AnalyzerNodeType), storeObject[fieldmaps[0]].ValueNode);

            if (storeObject.Keys.Contains(fieldmaps[1]))
            {
                InstrumentCategory = (InstrumentCategory)Enum.Parse(typeof(InstrumentCategory), storeObject[fieldmaps[1]].ValueNode);
            }

            // When a type is present, the category is derived from it and replaces any stored
            // category. Instrument entries carry no category key, so their category comes from
            // this step.
            if (storeObject.Keys.Contains(fieldmaps[2]))
            {
                InstrummentType = storeObject[fieldmaps[2]].ValueNode;
                InstrumentCategory = (Quavito.Hematology.LabXpertServices.InstrumentCategory)AnalyzerHelper.GetInstrumentCategoryFromInstrumentType(AnalyzerHelper.GetInstrumentTypeFromStr(InstrummentType));
            }

            if (storeObject.Keys.Contains(fieldmaps[3]))
            {
                AnalyzerName = storeObject[fieldmaps[3]].ValueNode;
            }

            if (storeObject.Keys.Contains(fieldmaps[4]))
            {
                AnalyzerIdentifier = storeObject[fieldmaps[4]].ValueNode;
            }

            return true;
        }

        /// <summary>
        /// Writes only the keys the node's level needs. A Category node gives NodeType and
        /// InstrumentCategory; a Type node gives NodeType and InstrummentType; an Instrument node
        /// gives NodeType, InstrummentType, AnalyzerName and AnalyzerIdentifier. Example: type "T",
        /// name "N" and identifier "A1" write four keys and no category, and ToConfigObject
        /// restores the category from "T".
        /// </summary>
        public ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary configStore = new ConfigStoreDictionary();

            configStore.Add(fieldmaps[0], new ConfigNode(this.NodeType.ToString()));
            if (this.NodeType == AnalyzerNodeType.Category)
            {
                configStore.Add(fieldmaps[1], new ConfigNode(this.InstrumentCategory.ToString()));
            }
            else if(this.NodeType == AnalyzerNodeType.Type)
            {
                configStore.Add(fieldmaps[2], new ConfigNode(this.InstrummentType));
            }
            else
            {
                configStore.Add(fieldmaps[2], new ConfigNode(this.InstrummentType));
                configStore.Add(fieldmaps[3], new ConfigNode(this.AnalyzerName));
                configStore.Add(fieldmaps[4], new ConfigNode(this.AnalyzerIdentifier));
            }

            return configStore;
        }

        #endregion
    }

    /// <summary>
    /// 导航条配置
    /// </summary>
    public class AnalyzerNavigationConfig : BaseConfigDataWithFile
    {
        /// <summary>
        /// Top-level keys of the two arrays; ToConfigObject requires both of them to be present.
        /// </summary>
        static string[] fieldmaps = new string[]
        {
            "ExtendInstrumentTypes",
            "SelectAnalyzers"
        };

        /// <summary>
        /// Passed to the base class together with the file name.
        /// </summary>
        public const string ConfigTemplateName = "NavigationBar";

        /// <summary>
        /// 扩展仪器类型
        /// </summary>
        private List<AnalyzerNavigationNode> extendInstrumentNodes = new List<AnalyzerNavigationNode>();
        public List<AnalyzerNavigationNode> ExtendInstrumentNodes
        {
            // Returns a new list holding the same node objects, so adding or removing items leaves
            // the config alone but editing a node does not. The setter copies the same way and
            // throws on null.
            get { return new List<AnalyzerNavigationNode>(extendInstrumentNodes.ToArray()); }
            set { extendInstrumentNodes = new List<AnalyzerNavigationNode>(value.ToArray()); }
        }

        /// <summary>
        /// 已选择的导航链表
        /// </summary>
        private List<AnalyzerNavigationNode> selectedAnalyzerNodes = new List<AnalyzerNavigationNode>();
        public List<AnalyzerNavigationNode> SelectedAnalyzerNodes
        {
            // Unlike ExtendInstrumentNodes, both directions clone each node, so callers never
            // share node objects with the config.
            get { return new List<AnalyzerNavigationNode>(selectedAnalyzerNodes.Select(t => (AnalyzerNavigationNode)t.Clone())); }
            set { selectedAnalyzerNodes = new List<AnalyzerNavigationNode>(value.Select(t=>(AnalyzerNavigationNode)t.Clone())); }
        }

        public AnalyzerNavigationConfig()
            : base(ConfigTemplateName, "AnalyzerNavigationConfig.xml")
        {
        }

        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary configStore = new ConfigStoreDictionary();

            // Each array gets an ArrayDescribeNode describing the element shape; here it is a
            // Category node, because the clone has only a category set.
            configStore.Add(fieldmaps[0], new ConfigNode(ConfigNodeStyle.ArrayStyle));
            configStore[fieldmaps[0]].ArrayDescribeNode = new ConfigNode((new AnalyzerNavigationNode().CloneInstrumentCategoryNode()).ToStoreObject());
            foreach (AnalyzerNavigationNode node in extendInstrumentNodes)
            {
                configStore[fieldmaps[0]].ArrayNode.Add(new ConfigNode(node.ToStoreObject()));
            }

            configStore.Add(fieldmaps[1], new ConfigNode(ConfigNodeStyle.ArrayStyle));
            // The non-empty identifier makes this template an Instrument node, so it lists the
            // type, name and identifier keys.
            configStore[fieldmaps[1]].ArrayDescribeNode = new ConfigNode(new AnalyzerNavigationNode() { AnalyzerIdentifier = "identifier" }.ToStoreObject());
            foreach (AnalyzerNavigationNode node in selectedAnalyzerNodes)
            {
                configStore[fieldmaps[1]].ArrayNode.Add(new ConfigNode(node.ToStoreObject()));
            }

            return configStore;
        }

        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new System.ArgumentNullException("AnalyzerNavigationConfig.ToConfigObject.storeObject");
            }

            // If the key check fails, returns false and leaves both lists unchanged.
            if (!ContainKeys(fieldmaps, storeObject))
            {
                return false;
            }

            // Lists are cleared before refilling so that a reload replaces entries rather than
            // appending. Elements that are not embedded dictionaries, or that lack NodeType, are
            // skipped.
            extendInstrumentNodes.Clear();
            foreach (ConfigNode node in storeObject[fieldmaps[0]].ArrayNode)
            {
                if (node.NodeStye == ConfigNodeStyle.EmbedStyle)
                {
                    AnalyzerNavigationNode analyzer = new AnalyzerNavigationNode();
                    if (analyzer.ToConfigObject(node.EmbedNode))
                    {
                        extendInstrumentNodes.Add(analyzer);
                    }
                }
            }

            selectedAnalyzerNodes.Clear();
            foreach (ConfigNode node in storeObject[fieldmaps[1]].ArrayNode)
            {
                if (node.NodeStye == ConfigNodeStyle.EmbedStyle)
                {
                    AnalyzerNavigationNode analyzer = new AnalyzerNavigationNode();
                    if (analyzer.ToConfigObject(node.EmbedNode))
                    {
                        selectedAnalyzerNodes.Add(analyzer);
                    }
                }
            }

            return true;
        }

        #region IEquatable<AnalyzerNavigationConfig> 成员

        /// <summary>
        /// Null gives false. Compares the extended types first and returns early on a mismatch; the
        /// other config's lists are read through its properties, which hand back copies.
        /// </summary>
        public bool Equals(AnalyzerNavigationConfig other)
        {
            if (other == null)
            {
                return false;
            }

            //扩展仪器
            bool bRes = CollectionAdditory.UniqueCollectionEquals<AnalyzerNavigationNode>(this.extendInstrumentNodes, other.ExtendInstrumentNodes);
            if (!bRes)
                return bRes;

            return CollectionAdditory.UniqueCollectionEquals<AnalyzerNavigationNode>(this.SelectedAnalyzerNodes, other.SelectedAnalyzerNodes);
        }

        #endregion

        public override int GetHashCode()
        {
            // Delegates to the base hash and does not look at the node lists.
            return base.GetHashCode();
        }
    }

    /// <summary>
    /// 导航业节点比较器
    /// </summary>
    public class AnalyzerNavigationNodeComparer : IEqualityComparer<AnalyzerNavigationNode>
    {
        /// <summary>
        /// One shared instance serves every caller, since the comparer holds no state.
        /// </summary>
        public static AnalyzerNavigationNodeComparer Instance
        {
            get { return instance; }
        }
        private static AnalyzerNavigationNodeComparer instance = new AnalyzerNavigationNodeComparer();

        #region IEqualityComparer<AnalyzerNavigationNode> 成员

        /// <summary>
        /// Handles nulls itself: two nulls are equal, a single null is not, and otherwise node
        /// Equals decides.
        /// </summary>
        public bool Equals(AnalyzerNavigationNode obj1, AnalyzerNavigationNode obj2)
        {
            if (object.ReferenceEquals(obj1, obj2))
                return true;

            if (object.ReferenceEquals(obj1, null) || object.ReferenceEquals(obj2, null))
                return false;

            return obj1.Equals(obj2);
        }

        /// <summary>
        /// Sums the hashes of category, type and name. AnalyzerIdentifier is left out, yet equal
        /// nodes still get equal hashes, because Equals also requires these three to match. Null
        /// gives 0.
        /// </summary>
        public int GetHashCode(AnalyzerNavigationNode obj)
        {
            if (obj != null)
            {
                return ((obj.InstrumentCategory.GetHashCode())
                    + (obj.InstrummentType.GetHashCode())
                    + (obj.AnalyzerName.GetHashCode()));
            }
            return 0;
        }

        #endregion
    }
}
