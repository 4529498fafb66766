using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// Result Rule route map.
    /// </summary>
    public class RuleRouteGraph : ICloneable, IEquatable<RuleRouteGraph>,IConfigData
    {
        #region Member Variables
        /// <summary>
        /// Stays empty until set by the store, by the setter, or by the validating constructor,
        /// which rejects null or empty.
        /// </summary>
        private string startNodeID = string.Empty;
        private List<RuleRouteNode> nodes;
        private RuleRouteStatementCollection statements;
        private RuleCollection rules;
        private List<ParameterUnit> parameterUnits;
        private RuleGraphModelMap ruleGraphModelMap;

        private readonly string templateName = "RuleRouteGraph";

        /// <summary>
        /// Store keys by index: 0 is the start ID, 1 the nodes, 2 the statements, 3 the rules and 4
        /// the parameter units. Save and load both address fields by these indices, so the order
        /// must not change. The model map has no key and is neither saved nor loaded.
        /// </summary>
        static string[] fieldmaps = new string[]
        {
            "StartNodeID",
            "Nodes",
            "Statements",
            "Rules",
            "ParameterUnits"         
        };
        #endregion

        #region Constructor and Destructor
        /// <summary>
        /// Initializes a new instance of the RuleRouteGraph class.
        /// </summary>
        public RuleRouteGraph(Func<RuleRouteGraph, RuleGraphModelMap> ruleGraphModelMapFunc)
        {
            this.nodes = new List<RuleRouteNode>();
            this.statements = new RuleRouteStatementCollection();
            this.rules = new RuleCollection();
            this.parameterUnits = new List<ParameterUnit>();
            // The map is built from the supplied function. It is the only member here not filled
            // from a source object.
            this.ruleGraphModelMap = new RuleGraphModelMap(ruleGraphModelMapFunc);
        }

        /// <summary>
        /// Initializes a new instance of the RuleRouteGraph class.
        /// </summary>
        /// <param name="srcStartNodeID">Source start node ID</param>
        /// <param name="srcNodes">Source nodes list</param>
        /// <param name="srcStatements">Source statement collection</param>
        /// <param name="srcRules">Source rule collection</param>
        /// <param name="srcParameterUnits">Source parameter data unit list</param>
        /// <param name="srcRuleGraphModelMap">Source rule graph model map to update</param>
        public RuleRouteGraph(string srcStartNodeID,
            IList<RuleRouteNode> srcNodes,
            RuleRouteStatementCollection srcStatements,
            RuleCollection srcRules,
            IList<ParameterUnit> srcParameterUnits,
            RuleGraphModelMap srcRuleGraphModelMap)
        {
            // An empty start ID is rejected too, with ArgumentNullException.
            if (string.IsNullOrEmpty(srcStartNodeID))
            {
                throw new ArgumentNullException("srcStartNodeID");
            }
            if (srcNodes == null)
            {
                throw new ArgumentNullException("srcNodes");
            }
            if (srcStatements == null)
            {
                throw new ArgumentNullException("srcStatements");
            }
            if (srcRules == null)
            {
                throw new ArgumentNullException("srcRules");
            }
            if (srcParameterUnits == null)
            {
                throw new ArgumentNullException("srcParameterUnits");
            }
            if (srcRuleGraphModelMap == null)
            {
                throw new ArgumentNullException("srcRuleGraphModelMap");
            }
            this.startNodeID = srcStartNodeID;
            // Every source member is copied through Clone, so the new graph shares no list or
            // collection instance with the caller's arguments.
            this.nodes = srcNodes.Select(n => (RuleRouteNode)n.Clone()).ToList();
            this.statements = (RuleRouteStatementCollection)srcStatements.Clone();
            this.rules = (RuleCollection)srcRules.Clone();
            this.parameterUnits = srcParameterUnits.Select(u => (ParameterUnit)u.Clone()).ToList();
            this.ruleGraphModelMap = (RuleGraphModelMap)srcRuleGraphModelMap.Clone();
        }

        /// <summary>
        /// Initializes a new instance of the RuleRouteGraph class.
        /// </summary>
        /// <param name="src">Source RuleRouteGraph object</param>
        public RuleRouteGraph(RuleRouteGraph src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            this.startNodeID = src.startNodeID;
            this.nodes = src.nodes.Select(n => (RuleRouteNode)n.Clone()).ToList();
            this.statements = (RuleRouteStatementCollection)src.statements.Clone();
            this.rules = (RuleCollection)src.rules.Clone();
            this.parameterUnits = src.parameterUnits.Select(u => (ParameterUnit)u.Clone()).ToList();
            this.ruleGraphModelMap = (RuleGraphModelMap)src.ruleGraphModelMap.Clone();
        }
        #endregion

        #region Properties
        public string TemplateName
        {
            get { return this.templateName; }
        }
        /// <summary>
        /// Gets or sets the ID of start node. 
        /// </summary>
        public string StartNodeID
        {
            get { return this.startNodeID; }
            set { this.startNodeID = value; }
        }

        /// <summary>
        /// Gets nodes collection. 
        /// </summary>
        public List<RuleRouteNode> Nodes
        {
            get { return this.nodes; }
        }

        /// <summary>
        /// Gets Logical statement collection.
        /// </summary>
        public RuleRouteStatementCollection Statements
        {
            get { return this.statements; }
        }

        /// <summary>
        /// Gets rule collection.
        /// </summary>
        public RuleCollection Rules
        {
            get { return this.rules; }
        }

        /// <summary>
        /// Gets parameter data units
        /// </summary>
        public IList<ParameterUnit> ParameterUnits
        {
            get { return this.parameterUnits; }
        }

        /// <summary>
        /// Gets rule graph model map
        /// </summary>
        public RuleGraphModelMap RuleGraphModelMap
        {
            get
            {
                // The field is checked for null before the refresh below is called on it.
                if (this.ruleGraphModelMap == null)
                {
                    return null;
                }
                // Each read refreshes the map from this graph before returning it, so reading the
                // property can change the map's state. Equals uses the field directly and skips
                // this refresh.
                this.ruleGraphModelMap.UpdateRuleGraphModelMap(this);
                return this.ruleGraphModelMap;
            }
        }
        #endregion

        #region Operators Overload
        /// <summary>
        /// RuleRouteGraph instances "Equals" comparison operator.
        /// </summary>
        /// <param name="obj1">First RuleRouteGraph instance</param>
        /// <param name="obj2">Second RuleRouteGraph instance</param>
        /// <returns>Returns true if they are equal, otherwise returns false.</returns>
        public static bool operator ==(RuleRouteGraph obj1, RuleRouteGraph obj2)
        {
            return ObjectHelper.Equals<RuleRouteGraph>(obj1, obj2);
        }

        /// <summary>
        /// RuleRouteGraph instances "NotEquals" comparison operator.
        /// </summary>
        /// <param name="obj1">First RuleRouteGraph instance</param>
        /// <param name="obj2">Second RuleRouteGraph instance</param>
        /// <returns>Returns true if they are not equal, otherwise returns false.</returns>
        public static bool operator !=(RuleRouteGraph obj1, RuleRouteGraph obj2)
        {
            return !ObjectHelper.Equals<RuleRouteGraph>(obj1, obj2);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Fills the related statements to the specified node within rule route graph.
        /// </summary>
        /// <param name="graph">Rule route graph</param>
        /// <param name="nodeID">Specified node ID</param>
        /// <returns>Returns the related statements to specified node</returns>
        public static List<RuleRouteStatement> FillRelatedStatements(RuleRouteGraph graph, string nodeID)
        {
            if (graph == null)
            {
                throw new ArgumentNullException("graph");
            }
            if (string.IsNullOrEmpty(nodeID))
            {
                throw new ArgumentNullException("nodeID");
            }
            // Only the first node with a matching ID is used.
            RuleRouteNode targetNode = graph.Nodes.FirstOrDefault(n => n.ID == nodeID);
            if (targetNode == null)
            {
                throw new InvalidOperationException("No match node");
            }

            List<RuleRouteStatement> relatedStatements = new List<RuleRouteStatement>();
            // Each entry contributes the statements under its root statement, and the results from
            // all entries go into one list.
            targetNode.Entries.ForEach(e => FillRelatedStatements(graph, e.RootStatementID, relatedStatements));

            // For example, an entry roots compound A with children B (simple) and C (compound,
            // child B). The walk adds B, B, C, A. Distinct uses the statement type's equality and
            // keeps the first of each, giving B, C, A.
            return relatedStatements.Distinct().ToList();
        }

        /// <summary>
        /// Fills the related statements to the specified statement within rule route graph.
        /// </summary>
        /// <param name="graph">Rule route graph</param>
        /// <param name="statementID">Specified statement ID</param>
        /// <param name="relatedStatements">The container of related statements</param>
        public static void FillRelatedStatements(RuleRouteGraph graph, 
            string statementID, 
            List<RuleRouteStatement> relatedStatements)
        {
            if (graph == null)
            {
                throw new ArgumentNullException("graph");
            }
            if (string.IsNullOrEmpty(statementID))
            {
                throw new ArgumentNullException("statementID");
            }
            if (relatedStatements == null)
            {
                throw new ArgumentNullException("relatedStatements");
            }

            RuleRouteStatementCollection statements = graph.Statements;
            RuleRouteStatement targetStatement =
                statements.Statements.FirstOrDefault(s => s.ID == statementID);
            if (targetStatement == null)
            {
                throw new InvalidOperationException("No match statement");
            }
            // Simple statements are leaves: they are added and the recursion stops.
            if (targetStatement.Type == RuleRouteStatementType.Simple)
            {
                relatedStatements.Add(targetStatement);
                return;
            }
            // A compound statement's children are found through the relations list, not on the
            // statement itself. Relations must not form a cycle. No statement is marked as
            // visited, so a loop would recurse until the stack overflows.
            IEnumerable<string> childStatementIds = statements.Relations
                .Where(r => r.StatementID == statementID)
                .Select(r => r.ChildStatementID);
            foreach (string childStatementId in childStatementIds)
            {
                FillRelatedStatements(graph, childStatementId, relatedStatements);
            }
            // The statement is added after its children, so every compound statement appears later
            // in the list than the statements it depends on. This overload does not remove
            // duplicates.
            relatedStatements.Add(targetStatement);
        }
        public ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary RuleRouteGraph_node = new ConfigStoreDictionary();
            // The start ID is stored as a plain value. Statements and rules are embedded
            // dictionaries produced by their own ToStoreObject.
            RuleRouteGraph_node.Add(fieldmaps[0], new ConfigNode(startNodeID));
            RuleRouteGraph_node.Add(fieldmaps[1], new ConfigNode(ConfigNodeStyle.ArrayStyle));
            RuleRouteGraph_node.Add(fieldmaps[2], new ConfigNode(statements.ToStoreObject()));
            RuleRouteGraph_node.Add(fieldmaps[3], new ConfigNode(rules.ToStoreObject()));
            RuleRouteGraph_node.Add(fieldmaps[4], new ConfigNode(ConfigNodeStyle.ArrayStyle));

            {
                // Describe nodes come from default-constructed items and are written even when the
                // arrays are empty.
                RuleRouteGraph_node[fieldmaps[1]].ArrayDescribeNode = new ConfigNode(new RuleRouteNode().ToStoreObject());
            }
            {
                foreach (var item in nodes)
                {
                    RuleRouteGraph_node[fieldmaps[1]].ArrayNode.Add(new ConfigNode(item.ToStoreObject()));
                }
            }
            {
                RuleRouteGraph_node[fieldmaps[4]].ArrayDescribeNode = new ConfigNode(new ParameterUnit().ToStoreObject());
            }
            {
                foreach (var item in parameterUnits)
                {
                    RuleRouteGraph_node[fieldmaps[4]].ArrayNode.Add(new ConfigNode(item.ToStoreObject()));
                }
            }

            return RuleRouteGraph_node;
        }

        public bool ToConfigObject(ConfigStoreDictionary storeObj)
        {
            if (null == storeObj)
            {
                throw new ArgumentNullException("storeObj");
            }
            // Fields are loaded in key order. On a false return, the members read before the
            // failing one already hold new data and the rest keep their old data. Nodes and
            // parameter units are cleared before being refilled.
            this.startNodeID = storeObj[fieldmaps[0]].ValueNode;
            this.nodes.Clear();
            {
                foreach (var item in storeObj[fieldmaps[1]].ArrayNode)
                {
                    RuleRouteNode node = new RuleRouteNode();
                    if (!node.ToConfigObject(item.EmbedNode))
                    {
                        return false;
                    }
                    this.nodes.Add(node);
                }
            }
            // Statements and rules load into the existing instances rather than new ones.
            if(!statements.ToConfigObject(storeObj[fieldmaps[2]].EmbedNode))
            { return false; }
            if (!rules.ToConfigObject(storeObj[fieldmaps[3]].EmbedNode))
            { return false; }
            this.parameterUnits.Clear();
            {
                foreach (var item in storeObj[fieldmaps[4]].ArrayNode)
                {
                    ParameterUnit unit = new ParameterUnit();
                    if (!unit.ToConfigObject(item.EmbedNode))
                    {
                        return false;
                    }
                    this.parameterUnits.Add(unit);
                }
            }
            return true;
        }
        #endregion

        #region ICloneable Members
        /// <summary>
        /// Creates a cloned object of the current RuleRouteGraph object.
        /// </summary>
        /// <returns>Returns the cloned object of the current RuleRouteGraph object.</returns>
        public object Clone()
        {
            return new RuleRouteGraph(this);
        }
        #endregion

        #region IEquatable<RuleRouteGraph> Members

        /// <summary>
        /// Determines whether the current RuleRouteGraph object is equal to the specified RuleRouteGraph object.
        /// </summary>
        /// <param name="other">Specified RuleRouteGraph object to compares.
        /// If null, method just returns false.</param>
        /// <returns>Returns true if the current RuleRouteGraph object is equal to the
        /// specified RuleRouteGraph object; otherwise returns false.</returns>
        public bool Equals(RuleRouteGraph other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // Statements and rules compare through their == operators. The model map compares by
            // its Equals on the stored field.
            return (this.startNodeID == other.startNodeID &&
                CollectionAdditory.UniqueCollectionEquals(this.nodes, other.nodes) &&
                this.statements == other.statements &&
                this.rules == other.rules &&
                CollectionAdditory.UniqueCollectionEquals(this.parameterUnits, other.parameterUnits) &&
                this.ruleGraphModelMap.Equals(other.ruleGraphModelMap));
        }
        #endregion

        #region Object Members
        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">Specified object to compares.
        /// If null, method just returns false.</param>
        /// <returns>Returns true if the specified object is equal to the current object;
        ///  otherwise returns false. </returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as RuleRouteGraph);
        }

        /// <summary>
        /// Gets hash code for this RuleRouteGraph object. Overridden from System.Object type. 
        /// </summary>
        /// <returns>Returns hash code for this RuleRouteGraph object.</returns>
        public override int GetHashCode()
        {
            // Only the start ID feeds the hash. Changing StartNodeID while the graph sits in a
            // hashed container makes it unfindable there.
            return startNodeID.GetHashCode();
        }

        /// <summary>
        /// Returns a string that represents the current RuleRouteGraph.
        /// </summary>
        /// <returns>A string that represents the current RuleRouteGraph.</returns>
        public override string ToString()
        {
            // Lists are formatted by their own ToString, which for List<T> gives the type name,
            // not the items.
            return string.Format(CultureInfo.CurrentCulture, 
                "RuleRouteGraph(startNodeID={0}, nodes={1}, statements={2}, rules={3}, parameterUnits={4})",
                startNodeID,
                nodes,
                statements,
                rules,
                parameterUnits);
        }
        #endregion
    }
}
