/*
 * Collects counts from recorded rule-graph routes, turns them into percentage statistics, and
 * converts them to and from the config store format. RuleGraphAbsoluteStat takes one HistoryRoute
 * per Add call. It counts every route in total, passes each route node to a per-node stat found by
 * node id, and counts a final state when the route exit matches that state's masks. ToStat divides
 * every count by the route total through HistoryManagementHelper.CalcRate.
 * RuleGraphCfggroupAbsoluteStat does the same one level down: it counts its own uses and keeps
 * per-rule stats from lists of HistoryRule. Both write themselves out with ToStoreObject under the
 * keys in their fieldmap arrays, and ToConfigObject reads those keys back, returning false at the
 * first value it cannot parse.
 */
namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Quavito.Hematology.ConfigService;

    /// <summary>
    /// Absolute statistical data of rule graph.
    /// </summary>
    public class RuleGraphAbsoluteStat : ICloneable, IConfigData
    {
        /// <summary>
        /// Keys are used by position: 0 is the route total, 1 the node stat array, 2 the final
        /// state array. ToStoreObject and ToConfigObject must use the same index for each key, and
        /// ToConfigObject finds stored data only under these exact strings.
        /// </summary>
        private static string[] fieldmap =
        {
            "total",
            "nodeStats",
            "finalSats"
        };

        /// <summary>
        /// Keys for one final state entry: the enum value stored as an integer, and its count.
        /// </summary>
        private static string[] fieldFinalsatsmap =
        {
            "RouteFinalStatType",
            "RouteFinalStat"
        };

        /// <summary>
        /// total number.
        /// </summary>
        private int total;

        /// <summary>
        /// Nodes absolute statistical data.
        /// </summary>
        private List<RuleGraphNodeAbsoluteStat> nodeStats = new List<RuleGraphNodeAbsoluteStat>();

        /// <summary>
        /// Final state absolute statistical data.
        /// </summary>
        private Dictionary<RouteFinalStat, int> finalSats = EmptyFinalStats;

        /// <summary>
        /// readonly templateName.
        /// </summary>
        private readonly string templateName = "RuleGraphAbsoluteStat";

        /// <summary>
        /// Initializes a new instance of the <see cref="RuleGraphAbsoluteStat" /> class.
        /// </summary>
        public RuleGraphAbsoluteStat()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RuleGraphAbsoluteStat" /> class.
        /// </summary>
        /// <param name="src">src RuleGraphAbsoluteStat.</param>
        public RuleGraphAbsoluteStat(RuleGraphAbsoluteStat src)
        {
            // Deep copy: node stats are cloned one by one and the dictionary is rebuilt, so
            // counting into the copy leaves the source unchanged.
            this.total = src.total;
            this.nodeStats = src.nodeStats.Select(n => (RuleGraphNodeAbsoluteStat)n.Clone()).ToList();
            this.finalSats = src.finalSats.ToDictionary(n => n.Key, n => n.Value);
        }

        /// <summary>
        /// Gets empty final result stat.
        /// </summary>
        private static Dictionary<RouteFinalStat, int> EmptyFinalStats
        {
            get
            {
                // Builds a fresh dictionary on every read, with one zero count per RouteFinalStat
                // value except the default. For example, an enum with a default and two other
                // values yields two entries, both 0. Because each read returns a new instance, no
                // two objects share one dictionary.
                return Enum.GetValues(typeof(RouteFinalStat)).Cast<RouteFinalStat>().Except(new[] { default(RouteFinalStat) }).ToDictionary(r => r, r => 0);
            }
        }

        /// <summary>
        /// Gets template name.
        /// </summary>
        public string TemplateName
        {
            get { return this.templateName; }
        }

        /// <summary>
        /// Conver to store object.
        /// </summary>
        /// <returns>store object.</returns>
        public ConfigStoreDictionary ToStoreObject()
        {
            var storeObject = new ConfigStoreDictionary();

            storeObject[fieldmap[0]] = new ConfigNode(CfgConverter.ToString(this.total));

            // Builds a fresh, empty node stat only so its store form can serve as the array's
            // describe node, the template for the shape of each element.
            var node = new RuleGraphNodeAbsoluteStat("RuleGraphNodeAbsoluteStat");
            storeObject[fieldmap[1]] = new ConfigNode(ConfigNodeStyle.ArrayStyle);
            storeObject[fieldmap[1]].ArrayDescribeNode = new ConfigNode(node.ToStoreObject());
            foreach (var obj in this.nodeStats)
            {
                storeObject[fieldmap[1]].ArrayNode.Add(new ConfigNode(obj.ToStoreObject()));
            }

            storeObject[fieldmap[2]] = new ConfigNode(ConfigNodeStyle.ArrayStyle);
            // The describe node for final states uses a placeholder pair, None and int.MaxValue,
            // only to give the shape of one entry.
            storeObject[fieldmap[2]].ArrayDescribeNode =
                new ConfigNode(ToStoreObject(new KeyValuePair<RouteFinalStat, int>(RouteFinalStat.None, int.MaxValue)));
            foreach (var final in this.finalSats)
            {
                storeObject[fieldmap[2]].ArrayNode.Add(new ConfigNode(ToStoreObject(final)));
            }

            return storeObject;
        }

        /// <summary>
        /// Convert to config object.
        /// </summary>
        /// <param name="storeObject">store object.</param>
        /// <returns>success or failed.</returns>
        public bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("storeObject");
            }

            // The starting value is overwritten by TryTo, which assigns its out parameter.
            var nodeTotal = int.MaxValue;
            if (!CfgConverter.TryTo(storeObject[fieldmap[0]].ValueNode, out nodeTotal))
            {
                return false;
            }

            // total is assigned before the arrays are parsed, so a later failure returns false
            // with the new total already in place.
            this.total = nodeTotal;

            var nodeStatsTemp = new List<RuleGraphNodeAbsoluteStat>();
            foreach (var s in storeObject[fieldmap[1]].ArrayNode)
            {
                var nodeStat = new RuleGraphNodeAbsoluteStat("RuleGraphNodeAbsoluteStat");
                if (!nodeStat.ToConfigObject(s.EmbedNode))
                {
                    return false;
                }

                nodeStatsTemp.Add(nodeStat);
            }

            this.nodeStats.Clear();
            // The field is replaced only after every node entry has parsed, so a failed node entry
            // keeps the previous node stats.
            this.nodeStats = new List<RuleGraphNodeAbsoluteStat>(nodeStatsTemp);

            // Cleared in place instead of being reset to EmptyFinalStats, so after a load only the
            // stored states are present. A failure partway through leaves it partly filled.
            this.finalSats.Clear();
            foreach (var final in storeObject[fieldmap[2]].ArrayNode)
            {
                KeyValuePair<RouteFinalStat, int> item;
                if (!ToConfigObject(final.EmbedNode, out item))
                {
                    return false;
                }
                else
                {
                    // Dictionary.Add throws if the stored array repeats a final state.
                    finalSats.Add(item.Key, item.Value);
                }
            }

            return true;
        }

        /// <summary>
        /// Clone.
        /// </summary>
        /// <returns>Copy object.</returns>
        public object Clone()
        {
            return new RuleGraphAbsoluteStat(this);
        }

        /// <summary>
        /// Convert to StatistData.
        /// </summary>
        /// <returns>StatistData.</returns>
        public StatistData ToStat()
        {
            // Every rate uses the route total as its base. For example, with total 4 and a final
            // state count of 1, the rate is 25.0.
            return new StatistData(
                this.nodeStats.Select(s => s.ToStat(this.total)).ToList(),
                this.finalSats.ToDictionary(p => p.Key, p => HistoryManagementHelper.CalcRate(p.Value, this.total)));
        }

        /// <summary>
        /// Add route stat.
        /// </summary>
        /// <param name="route">route result.</param>
        public void Add(HistoryRoute route)
        {
            if (route == null)
            {
                throw new ArgumentNullException("route");
            }

            // Each node of the route is counted in the stat for its node id, which is created on
            // first sight.
            route.Nodes.ForEach(n => this.AddNodeStat(n));

            foreach (var key in StatistData.RouteFinalStatConditions.Keys)
            {
                var val = StatistData.RouteFinalStatConditions[key];
                // A state is counted when the exit shares at least one bit with IncludeMask and no
                // bit with ExcludeMask. With IncludeMask 0b011 and ExcludeMask 0b100, an exit of
                // 0b001 counts, but 0b101 does not.
                var containExit = (route.RouteExit & val.IncludeMask) != 0;
                var containAbort = (route.RouteExit & val.ExcludeMask) != 0;
                if (containExit && !containAbort)
                {
                    this.finalSats[key]++;
                }
            }

            // total counts every route, including routes that match no final state, so the final
            // state rates need not sum to 100.
            this.total++;
        }

        /// <summary>
        /// Clear.
        /// </summary>
        public void Clear()
        {
            this.nodeStats.Clear();
            // Gets a new zero-filled dictionary, which restores every state key, including any
            // dropped by an earlier load.
            this.finalSats = EmptyFinalStats;
            this.total = 0;
        }

        private void AddNodeStat(HistoryNode node)
        {
            var nodeStat = this.GetNodeStat(node.NodeId);

            nodeStat.Add(node);
        }

        private RuleGraphNodeAbsoluteStat GetNodeStat(string nodeID)
        {
            // Linear search by ID. A new stat is appended on first sight, so the list keeps the
            // order in which nodes first appeared.
            var nodeStat = this.nodeStats.FirstOrDefault(s => s.ID == nodeID);

            if (nodeStat == null)
            {
                nodeStat = new RuleGraphNodeAbsoluteStat(nodeID);
                this.nodeStats.Add(nodeStat);
            }

            return nodeStat;
        }

        private static ConfigStoreDictionary ToStoreObject(KeyValuePair<RouteFinalStat, int> item)
        {
            var storeObject = new ConfigStoreDictionary();

            // The key is written as its underlying integer. Enum.TryParse in the reader accepts
            // that numeric form.
            storeObject[fieldFinalsatsmap[0]] = new ConfigNode(CfgConverter.ToString((int)item.Key));
            storeObject[fieldFinalsatsmap[1]] = new ConfigNode(CfgConverter.ToString(item.Value));

            return storeObject;
        }

        private static bool ToConfigObject(ConfigStoreDictionary storeObject, out KeyValuePair<RouteFinalStat, int> item)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("storeObject");
            }

            // Preset so the out parameter has a value on every return-false path.
            item = new KeyValuePair<RouteFinalStat, int>(RouteFinalStat.None, int.MaxValue);

            var key = RouteFinalStat.None;
            // Enum.TryParse also succeeds for integers that match no named RouteFinalStat value,
            // so such keys pass through unchanged.
            if (!Enum.TryParse(storeObject[fieldFinalsatsmap[0]].ValueNode, out key))
            {
                return false;
            }

            var val = int.MinValue;
            if (!CfgConverter.TryTo(storeObject[fieldFinalsatsmap[1]].ValueNode, out val))
            {
                return false;
            }

            item = new KeyValuePair<RouteFinalStat, int>(key, val);

            return true;
        }
    }

    /// <summary>
    /// Helper for history statistics.
    /// </summary>
    internal class HistoryManagementHelper
    {
        /// <summary>
        /// Calculate rate.
        /// </summary>
        /// <param name="a">value.</param>
        /// <param name="b">total.</param>
        /// <returns>rate.</returns>
        public static double CalcRate(long a, long b)
        {
            // A zero total yields a rate of 0 instead of a floating division by zero.
            if (b == 0)
            {
                return 0;
            }

            // Multiplying by 1.0 forces floating division before scaling to percent. For example,
            // a = 1 and b = 3 gives about 33.33.
            double p = a * 1.0 / b;
            return p * 100;
        }
    }

    /// <summary>
    /// Absolute statistical data of rule graph.
    /// </summary>
    public class RuleGraphCfggroupAbsoluteStat : ICloneable, IConfigData
    {
        private static string[] fieldmap =
        {
            "name",
            "usedCount",
            "ruleStats"
        };

        /// <summary>
        /// usedCount.
        /// </summary>
        private int usedCount;

        /// <summary>
        /// name.
        /// </summary>
        private string name = string.Empty;

        /// <summary>
        /// Rules absolute statistical data.
        /// </summary>
        private List<RuleGraphRuleAbsoluteStat> ruleStats = new List<RuleGraphRuleAbsoluteStat>();

        /// <summary>
        /// readonly templateName.
        /// </summary>
        private readonly string templateName = "RuleGraphCfggroupAbsoluteStat";

        /// <summary>
        /// Initializes a new instance of the <see cref="RuleGraphCfggroupAbsoluteStat" /> class.
        /// </summary>
        /// <param name="srcName"> name.</param>
        public RuleGraphCfggroupAbsoluteStat(string srcName)
        {
            // An empty name is rejected too, with ArgumentNullException.
            if (string.IsNullOrEmpty(srcName))
            {
                throw new ArgumentNullException("srcName");
            }

            this.name = srcName;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RuleGraphCfggroupAbsoluteStat" /> class.
        /// </summary>
        /// <param name="src">src RuleGraphAbsoluteStat.</param>
        public RuleGraphCfggroupAbsoluteStat(RuleGraphCfggroupAbsoluteStat src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            this.name = src.name;
            this.usedCount = src.usedCount;
            this.ruleStats = src.ruleStats.Select(n => (RuleGraphRuleAbsoluteStat)n.Clone()).ToList();
        }

        /// <summary>
        /// Gets template name.
        /// </summary>
        public string TemplateName
        {
            get
            {
                return this.templateName;
            }
        }

        /// <summary>
        /// Gets name.
        /// </summary>
        public string Name
        {
            get
            {
                return this.name;
            }
        }

        /// <summary>
        /// Convert to StatistData.
        /// </summary>
        /// <param name="total">total.</param>
        /// <returns> StatistData.</returns>
        public CfgGroupStatist ToStat(int total)
        {
            // The use rate and every rule rate are taken against the total passed in by the
            // caller, not against this group's own counts.
            var usedRate = HistoryManagementHelper.CalcRate(this.usedCount, total);
            return new CfgGroupStatist(
                this.name,
                usedRate,
                this.ruleStats.Select(s => s.ToStat(total)).ToList());
        }

        /// <summary>
        /// Add Cfggroup stat.
        /// </summary>
        /// <param name="rules">rules.</param>
        public void Add(List<HistoryRule> rules)
        {
            if (rules == null)
            {
                throw new ArgumentNullException("rules");
            }

            // Rules are counted before the use. usedCount goes up once per call whatever the list
            // length, so an empty list still counts as one use.
            rules.ForEach(r => this.AddRuleStat(r));

            this.usedCount++;
        }

        /// <summary>
        /// Clone.
        /// </summary>
        /// <returns>Copy object.</returns>
        public object Clone()
        {
            return new RuleGraphCfggroupAbsoluteStat(this);
        }

        /// <summary>
        /// Conver to store object.
        /// </summary>
        /// <returns>store object.</returns>
        public ConfigStoreDictionary ToStoreObject()
        {
            var storeObject = new ConfigStoreDictionary();

            storeObject[fieldmap[0]] = new ConfigNode(this.name);
            storeObject[fieldmap[1]] = new ConfigNode(CfgConverter.ToString(this.usedCount));

            // A throwaway rule stat supplies the describe node, the template for each element of
            // the rule array.
            var rule = new RuleGraphRuleAbsoluteStat("RuleGraphRuleAbsoluteStat");
            storeObject[fieldmap[2]] = new ConfigNode(ConfigNodeStyle.ArrayStyle);
            storeObject[fieldmap[2]].ArrayDescribeNode = new ConfigNode(rule.ToStoreObject());
            foreach (var obj in this.ruleStats)
            {
                storeObject[fieldmap[2]].ArrayNode.Add(new ConfigNode(obj.ToStoreObject()));
            }

            return storeObject;
        }

        /// <summary>
        /// Convert to config object.
        /// </summary>
        /// <param name="storeObject">store object.</param>
        /// <returns>success or failed.</returns>
        public bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("storeObject");
            }

            // A null or empty stored name becomes string.Empty. Unlike the constructor, loading
            // accepts an empty name.
            var cfggroupName = string.IsNullOrEmpty(storeObject[fieldmap[0]].ValueNode) ? string.Empty : storeObject[fieldmap[0]].ValueNode;

            // The name is set before usedCount is parsed, so a failure after this point keeps the
            // loaded name.
            this.name = cfggroupName;

            var usedCnt = int.MaxValue;
            if (!CfgConverter.TryTo(storeObject[fieldmap[1]].ValueNode, out usedCnt))
            {
                return false;
            }

            this.usedCount = usedCnt;

            var ruleTemp = new List<RuleGraphRuleAbsoluteStat>();
            foreach (var s in storeObject[fieldmap[2]].ArrayNode)
            {
                var rule = new RuleGraphRuleAbsoluteStat("RuleGraphRuleAbsoluteStat");
                if (!rule.ToConfigObject(s.EmbedNode))
                {
                    return false;
                }

                ruleTemp.Add(rule);
            }

            this.ruleStats.Clear();
            // Replaced only after every rule entry has parsed, so a failed entry keeps the
            // previous rule stats.
            this.ruleStats = new List<RuleGraphRuleAbsoluteStat>(ruleTemp);

            return true;
        }

        private void AddRuleStat(HistoryRule rule)
        {
            var ruleStat = this.GetRuleStat(rule.RuleId);

            ruleStat.Add(rule);
        }

        private RuleGraphRuleAbsoluteStat GetRuleStat(string id)
        {
            // A rule stat is created and appended when an id is first seen. Later rules with the
            // same id add to that same entry.
            var ruleStat = this.ruleStats.FirstOrDefault(s => s.ID == id);

            if (ruleStat == null)
            {
                ruleStat = new RuleGraphRuleAbsoluteStat(id);
                this.ruleStats.Add(ruleStat);
            }

            return ruleStat;
        }
    }
}
