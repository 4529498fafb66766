using System;
using System.Collections.Generic;
using System.Linq;

using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// Describe the rule route node.
    /// </summary>
    public class RuleRouteNode : ICloneable, IEquatable<RuleRouteNode>, IConfigData
    {
        /// <summary>
        /// Used for specific config data value converting.
        /// </summary>
        private static string[] fieldmaps = new string[]
        {
            "ID",
            "Entries",
            "NextNodeIDS",
        };

        /// <summary>
        /// Used for specific config data value converting.
        /// </summary>
        private static string[] nextNodeFieldmaps = new string[]
        {
            "Result",
            "NodeID",
        };

        /// <summary>
        /// Used for identifying the IConfigData is RuleRouteNode or descendant object, this is the name C++ program known.
        /// </summary>
        private string templateName = "RuleRouteNode";

        #region Properties

        // The statement entry list
        private List<RuleRouteNodeStatementEntry> entries = new List<RuleRouteNodeStatementEntry>();

        // The node ID
        private string id = string.Empty;

        // The next node IDS, the mapping relationship between result and next nodeID
        private Dictionary<RuleRouteStatementResult, string> nextNodeIDS = new Dictionary<RuleRouteStatementResult, string>();

        #endregion Properties

        #region Construct

        /// <summary>
        /// Constructed the RuleRouteNode the empty instance.
        /// </summary>
        public RuleRouteNode()
        {
        }

        /// <summary>
        /// Constructed the RuleRouteNode by the specific argument.
        /// </summary>
        /// <param name="srcID">The ID.</param>
        /// <param name="srcEntries">The enteries list.</param>
        /// <param name="srcNextNodeIDS">The next node id list when the route statement excute.</param>
        public RuleRouteNode(string srcID, IList<RuleRouteNodeStatementEntry> srcEntries, Dictionary<RuleRouteStatementResult, string> srcNextNodeIDS)
        {
            // A null or empty ID is rejected here. The ID setter and ToConfigObject do not run
            // this check, so an empty ID can still reach a node that way.
            if (string.IsNullOrEmpty(srcID))
            {
                throw new ArgumentNullException("srcID");
            }

            if (srcEntries == null)
            {
                throw new ArgumentNullException("srcEntries");
            }

            this.id = srcID;
            // Each entry is cloned, so later edits to the caller's list or its entries do not
            // reach this node.
            this.entries.AddRange(srcEntries.Select<RuleRouteNodeStatementEntry, RuleRouteNodeStatementEntry>(e => (RuleRouteNodeStatementEntry)e.Clone()));
            // The pairs are copied into a new dictionary, so adding or removing routes on the
            // caller's dictionary does not change this node.
            this.nextNodeIDS = srcNextNodeIDS.ToDictionary(p => p.Key, p => p.Value);
        }

        /// <summary>
        /// Constructed the RuleRouteNode by the specific argument.
        /// </summary>
        /// <param name="srcID">The ID.</param>
        /// <param name="srcEntries">The enteries list.</param>
        /// <param name="srcNextNodeIDWhenPass">The next node id when the RuleRouteStatementResult is pass.</param>
        /// <param name="srcNextNodeIDWhenFail">The next node id when the RuleRouteStatementResult is fail.</param>
        public RuleRouteNode(string srcID, IList<RuleRouteNodeStatementEntry> srcEntries, 
            string srcNextNodeIDWhenPass, string srcNextNodeIDWhenFail)
            : this(srcID, srcEntries, CollectionAdditory.CreateDictionary<RuleRouteStatementResult, string>(new object[]
            {
                RuleRouteStatementResult.Pass, srcNextNodeIDWhenPass,
                RuleRouteStatementResult.Fail, srcNextNodeIDWhenFail
            }))
        {
        }

        /// <summary>
        /// Copy constructor: construct the RuleRouteNode object by a specific one.
        /// </summary>
        /// <param name="src">The RuleRouteNode object to clone.</param>
        public RuleRouteNode(RuleRouteNode src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            // The copy is as deep as the other constructors: entries are cloned one by one and the
            // route map gets a new dictionary.
            this.id = src.id;
            this.entries.AddRange(src.entries.Select<RuleRouteNodeStatementEntry, RuleRouteNodeStatementEntry>(e => (RuleRouteNodeStatementEntry)e.Clone()));
            this.nextNodeIDS = src.nextNodeIDS.ToDictionary(p => p.Key, p => p.Value);
        }

        #endregion Construct

        #region Other Methods

        /// <summary>
        /// Get the property templateName value.
        /// </summary>
        public string TemplateName
        {
            get { return this.templateName; }
        }

        /// <summary>
        /// Gets or sets the node ID.
        /// </summary>
        public string ID
        {
            get { return this.id; }
            set { this.id = value; }
        }

        /// <summary>
        /// Get the property Entries reference.It's a readonly property.
        /// </summary>
        public List<RuleRouteNodeStatementEntry> Entries
        {
            // This returns the live list, so callers add or remove entries on the node itself.
            get { return this.entries; }
        }

        /// <summary>
        /// Gets or sets the mapping relationship between result and next nodeID.
        /// </summary>
        public Dictionary<RuleRouteStatementResult, string> NextNodeIDS
        {
            get { return this.nextNodeIDS; }
            // The setter keeps the given dictionary by reference without copying it, so the caller
            // and this node share it from then on.
            set { this.nextNodeIDS = value; }
        }

        #region Equality Operator Overloading

        public static bool operator ==(RuleRouteNode obj1, RuleRouteNode obj2)
        {
            return ObjectHelper.Equals<RuleRouteNode>(obj1, obj2);
        }

        public static bool operator !=(RuleRouteNode obj1, RuleRouteNode obj2)
        {
            return !ObjectHelper.Equals<RuleRouteNode>(obj1, obj2);
        }

        #endregion Equality Operator Overloading

        #region IConfigData Members

        /// <summary>
        /// Convert emed config object to store config object.
        /// </summary>
        /// <returns>return RuleRouteNode store object.</returns>
        public ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary obj = new ConfigStoreDictionary();

            // Keys come from fieldmaps by index. ToConfigObject reads the same indexes, so
            // reordering that array changes which key each value is saved under.
            obj.Add(fieldmaps[0], new ConfigNode(this.id));
            obj.Add(fieldmaps[1], new ConfigNode(ConfigNodeStyle.ArrayStyle));
            // The describe node is built from an empty entry and is written even when the entry
            // list is empty.
            obj[fieldmaps[1]].ArrayDescribeNode = new ConfigNode(new RuleRouteNodeStatementEntry().ToStoreObject());
            this.entries.ForEach(e => obj[fieldmaps[1]].ArrayNode.Add(new ConfigNode(e.ToStoreObject())));

            obj[fieldmaps[2]] = new ConfigNode(ConfigNodeStyle.ArrayStyle);
            // The describe node for the route array is a pair of Unknown and an empty ID. It is
            // not one of the node's routes.
            obj[fieldmaps[2]].ArrayDescribeNode = new ConfigNode(ToNextNodeStoreObject(RuleRouteStatementResult.Unknown, string.Empty));
            // Each result and its next node ID become one array element holding "Result" and
            // "NodeID". Element order follows dictionary enumeration.
            foreach (KeyValuePair<RuleRouteStatementResult, string> kv in this.nextNodeIDS)
            {
                obj[fieldmaps[2]].ArrayNode.Add(new ConfigNode(ToNextNodeStoreObject(kv.Key, kv.Value)));
            }

            return obj;
        }

        /// <summary>
        /// Convert the store config object to the emed one.
        /// </summary>
        /// <param name="storeObj">The StoreObject.</param>
        /// <returns>return whether succeed to convert.</returns>
        public bool ToConfigObject(ConfigStoreDictionary storeObj)
        {
            if (storeObj == null)
            {
                throw new ArgumentNullException("storeObj");
            }

            this.id = storeObj[fieldmaps[0]].ValueNode;

            // Fields are replaced in order: ID, then entries, then routes. On a false return the
            // node keeps whatever was loaded before the failure, such as a new ID with partial
            // entries.
            this.entries.Clear();
            foreach (var obj in storeObj[fieldmaps[1]].ArrayNode)
            {
                var entry = new RuleRouteNodeStatementEntry();
                if (!entry.ToConfigObject(obj.EmbedNode))
                {
                    return false;
                }

                this.entries.Add(entry);
            }

            // Dictionary.Add throws ArgumentException when the stored array repeats a result. It
            // does not return false in that case.
            this.nextNodeIDS.Clear();
            foreach (var obj in storeObj[fieldmaps[2]].ArrayNode)
            {
                RuleRouteStatementResult result = RuleRouteStatementResult.Unknown;
                string nextNodeID = string.Empty;
                if (!ToNextNodeConfigObject(obj.EmbedNode, out result, out nextNodeID))
                {
                    return false;
                }

                this.nextNodeIDS.Add(result, nextNodeID);
            }

            return true;
        }

        #endregion IConfigData Members

        #region ICloneable Members

        /// <summary>
        /// Clone the RuleRouteNode deeply.
        /// </summary>
        /// <returns>return a object that same to current instance.</returns>
        public object Clone()
        {
            return new RuleRouteNode(this);
        }

        #endregion ICloneable Members

        #region IEquatable<RuleRouteNode> Members

        /// <summary>
        /// Compare current instance with the other RuleRouteNode object.
        /// </summary>
        /// <param name="other">The object to compare with
        /// current instance.</param>
        /// <returns>return whether the current instance is equal to the
        /// specifiled value.</returns>
        public bool Equals(RuleRouteNode other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // Entries must match in the same order. The route maps are compared as dictionaries.
            return this.id == other.id
                && this.entries.SequenceEqual(other.entries)
                && CollectionAdditory.DictionaryEquals(this.nextNodeIDS, other.nextNodeIDS);
        }

        #endregion IEquatable<RuleRouteNode> Members

        #region Overridding Methods

        /// <summary>
        /// Compare current instance with the other object.
        /// </summary>
        /// <param name="obj">The object to compare with
        /// current instance.</param>
        /// <returns>return whether the current instance is equal to the
        /// specifiled object.</returns>
        public override bool Equals(object obj)
        {
            return Equals(obj as RuleRouteNode);
        }

        /// <summary>
        /// Calculate the hash code of current instance. It's necessary to override the method when override operator Equals.
        /// </summary>
        /// <returns>The hash code of current instance.</returns>
        public override int GetHashCode()
        {
            // Only the ID feeds the hash. This agrees with Equals, because equal nodes always have
            // equal IDs.
            return this.id.GetHashCode();
        }

        /// <summary>
        /// Returns a System.String that represents the current RuleRouteNode.
        /// </summary>
        /// <returns>return the string that describe the RuleRouteNode.</returns>
        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.CurrentCulture,
                "RuleRouteNode(id={0}, enteries={1}, nextNodeIDS={2})",
                this.id, this.entries, this.nextNodeIDS);
        }

        #endregion Overridding Methods

        #region Private Help Methods

        /// <summary>
        /// Convert the result and nextNodeID to nextNode store object.
        /// </summary>
        /// <param name="result">The RuleRouteStatementResult value.</param>
        /// <param name="nextNodeID">The next node ID.</param>
        /// <returns>The nextNode store object.</returns>
        private static ConfigStoreDictionary ToNextNodeStoreObject(RuleRouteStatementResult result, string nextNodeID)
        {
            var obj = new ConfigStoreDictionary();

            // The result is saved as its underlying integer in invariant culture. For example, an
            // underlying value of 2 is written as "2", whatever the UI culture is.
            obj[nextNodeFieldmaps[0]] = 
                new ConfigNode(((int)result).ToString(System.Globalization.CultureInfo.InvariantCulture));
            obj[nextNodeFieldmaps[1]] = new ConfigNode(nextNodeID);

            return obj;
        }

        /// <summary>
        /// Convert nextNode store object to the  result and nextNodeID.
        /// </summary>
        /// <param name="storeObj">The nextNode store object.</param>
        /// <param name="result">The RuleRouteStatementResult value.</param>
        /// <param name="nextNodeID">The next node ID.</param>
        /// <returns>return whether conversion is succeed.</returns>
        private static bool ToNextNodeConfigObject(ConfigStoreDictionary storeObj, 
            out RuleRouteStatementResult result, out string nextNodeID)
        {
            result = RuleRouteStatementResult.Unknown;
            nextNodeID = string.Empty;

            int intValue = -1;
            // NumberStyles.Any also accepts surrounding whitespace, a sign and group separators.
            // On failure the outputs stay Unknown and empty.
            if (!int.TryParse(storeObj[nextNodeFieldmaps[0]].ValueNode, 
                System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out intValue))
            {
                return false;
            }

            // The cast accepts any integer, whether or not it names a defined member.
            result = (RuleRouteStatementResult)intValue;
            nextNodeID = storeObj[nextNodeFieldmaps[1]].ValueNode;

            return true;
        }

        #endregion Private Help Methods

        #endregion Other Methods
    }
}
