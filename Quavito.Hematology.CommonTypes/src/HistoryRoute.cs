using Quavito.Hematology.Utility;
namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// HistoryRoute.
    /// </summary>
    public class HistoryRoute : ICloneable, IEquatable<HistoryRoute>
    {
        /// <summary>
        /// Initializes a new instance of the HistoryRoute class.
        /// </summary>
        /// <param name="key">key.</param>
        public HistoryRoute(string key)
        {
            // The defaults describe a route with no nodes, no expert, no exit and order 0.
            // GraphVersion -1 is used when no graph version is given, and the record time is taken
            // at creation.
            this.Identifier = key;
            this.Nodes = new List<HistoryNode>();
            this.BRRuleModelDetails = new BloodRoutineRuleModelDetails();
            this.ExpertId = string.Empty;
            this.RecordTime = DateTimeHelper.Now;
            this.RouteExit = RouteResult.None;
            this.GraphVersion = -1;
            this.OrderNum = 0;
        }

        /// <summary>
        /// Initializes a new instance of the HistoryRoute class.
        /// </summary>
        /// <param name="src">src history route;.</param>
        public HistoryRoute(HistoryRoute src)
        {
            // This is a copy constructor. A null src throws NullReferenceException here.
            this.Identifier = src.Identifier;
            // Nodes and rule model details are cloned, so changing the copy leaves src unchanged.
            this.Nodes = new List<HistoryNode>();
            foreach (HistoryNode his in src.Nodes)
            {
                this.Nodes.Add((HistoryNode)his.Clone());
            }

            this.BRRuleModelDetails = (BloodRoutineRuleModelDetails)src.BRRuleModelDetails.Clone();
            this.ExpertId = src.ExpertId;
            // RecordTime is copied, not taken again, so a clone still compares equal to its source
            // under Equals.
            this.RecordTime = src.RecordTime;
            this.RouteExit = src.RouteExit;
            this.GraphVersion = src.GraphVersion;
            this.OrderNum = src.OrderNum;
        }

        /// <summary>
        /// Initializes a new instance of the class HistoryRoute.
        /// </summary>
        /// <param name="key">key.</param>
        /// <param name="expertId">expertId.</param>
        /// <param name="graphVersion">graphVersion.</param>
        /// <param name="routeExit">routeExit.</param>
        /// <param name="ruleModels">ruleSetterValuesAndRBCAbnormals.</param>
        /// <param name="nodeResults">node results.</param>
        /// <param name="order">old stat order.</param>
        public HistoryRoute(string key, string expertId, int graphVersion, RouteResult routeExit, BloodRoutineRuleModelDetails ruleModels, List<NodeResults> nodeResults, int order)
        {
            this.Identifier = key;
            this.ExpertId = expertId;
            // RecordTime is taken now. Two routes built from the same results at different moments
            // are therefore not equal.
            this.RecordTime = DateTimeHelper.Now;
            this.RouteExit = routeExit;
            this.GraphVersion = graphVersion;
            this.OrderNum = order;
            this.Nodes = new List<HistoryNode>();
            // ruleModels is kept by reference, not cloned, so later changes made through the
            // caller's object show in this route.
            this.BRRuleModelDetails = ruleModels;

            // nodeResults must not be null. Each result becomes a HistoryNode, and its rule list
            // is rebuilt from IncludeRuleResults in their order.
            foreach (var node in nodeResults)
            {
                var n = new HistoryNode(node.NodeId, node.CfgGroupName);
                n.Result = node.Result;
                n.Rules = new List<HistoryRule>();
                foreach (var rule in node.IncludeRuleResults)
                {
                    // Each rule takes its node's configuration group name.
                    var r = new HistoryRule(rule.RuleId, n.CfgGroupName);
                    r.Result = rule.Result;
                    n.Rules.Add(r);
                }

                this.Nodes.Add(n);
            }
        }

        /// <summary>
        /// Gets identifier.
        /// </summary>
        public string Identifier { get; private set; }

        /// <summary>
        /// Gets or sets record time.
        /// </summary>
        public DateTime RecordTime { get; set; }

        /// <summary>
        /// Gets graph version.
        /// </summary>
        public int GraphVersion { get; private set; }

        /// <summary>
        /// Gets expert identifier.
        /// </summary>
        public string ExpertId { get; private set; }

        /// <summary>
        /// Gets the route exit.
        /// </summary>
        public RouteResult RouteExit { get; private set; }

        /// <summary>
        /// Gets order number.
        /// </summary>
        public int OrderNum { get; private set; }

        /// <summary>
        /// Gets blood Routine RuleModels.
        /// </summary>
        public BloodRoutineRuleModelDetails BRRuleModelDetails { get; set; }

        /// <summary>
        /// Gets a collection of nodes.
        /// </summary>
        public List<HistoryNode> Nodes { get; private set; }

        /// <summary>
        /// Overload operator==.
        /// </summary>
        /// <param name="obj1">object 1.</param>
        /// <param name="obj2">object 2.</param>
        /// <returns>True or false.</returns>
        public static bool operator ==(HistoryRoute obj1, HistoryRoute obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Overload operator ！=.
        /// </summary>
        /// <param name="obj1">object 1.</param>
        /// <param name="obj2">object 2.</param>
        /// <returns>True or false.</returns>
        public static bool operator !=(HistoryRoute obj1, HistoryRoute obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Clone.
        /// </summary>
        /// <returns>Clone object.</returns>
        public object Clone()
        {
            return new HistoryRoute(this);
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">A object to compare with this object..</param>
        /// <returns>True if the current object is equal to the other parameter; otherwise, false.</returns>
        public bool Equals(HistoryRoute other)
        {
            if (ReferenceEquals(other, null)) return false;

            // Nodes are compared in order, so the same nodes in another order make the routes
            // unequal. BRRuleModelDetails must not be null on this instance.
            return (this.Identifier == other.Identifier) &&
                    (this.RecordTime == other.RecordTime) &&
                    (this.GraphVersion == other.GraphVersion) &&
                   (this.ExpertId == other.ExpertId) &&
                    (this.RouteExit == other.RouteExit) &&
                    (this.OrderNum == other.OrderNum) &&
                    (this.Nodes.SequenceEqual(other.Nodes)) &&
                    (this.BRRuleModelDetails.Equals(other.BRRuleModelDetails));
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the Object.
        /// </summary>
        /// <param name="obj">A object to compare with this object.</param>
        /// <returns>True if the current object is equal to the other parameter; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as HistoryRoute);
        }

        /// <summary>
        /// A hash code for the current System.Object..
        /// </summary>
        /// <returns>A hash code for the current System.Object.</returns>
        public override int GetHashCode()
        {
            // Only Identifier is hashed. Routes that are equal under Equals share an Identifier,
            // so their hashes agree. Changing RecordTime or BRRuleModelDetails does not change the
            // hash. Identifier must not be null.
            return this.Identifier.GetHashCode();
        }

        /// <summary>
        /// Culture specified string representation of current object.
        /// </summary>
        /// <returns>object as string.</returns>
        public override string ToString()
        {
            return string.Format(
                System.Globalization.CultureInfo.CurrentCulture,
                "HistoryRoute(Identifier={0}, RecordTime={1}, GraphVersion={2}, ExpertId={3}, RouteExit={4}, Nodes={5}, OrderNum={6})",
                this.Identifier,
                this.RecordTime,
                this.GraphVersion,
                this.ExpertId,
                this.RouteExit,
                this.Nodes,
                this.OrderNum);
        }
    }
}
