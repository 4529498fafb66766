/*
 * Holds one node's first-time rule hit records under a required, non-empty node ID, together with
 * a static check that says whether a rule has not yet passed in such a record.
 * IsFirstTimeNoHistoryPass finds the first RuleFirstTimeHitResult whose RuleID matches and reports
 * a rule as passed only when that entry's Result is Pass.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// 节点首次命中结果。
    /// </summary>
    public class NodeFirstTimeHitResult
    {
        /// <summary>
        /// 首次命中历史效验通过。
        /// </summary>
        /// <param name="nodeHistoryHit"> 规则首次使用历史。</param>
        /// <param name="ruleID"> 规则 ID。</param>
        /// <returns>如果通过返回真，否则返回假。</returns>
        internal static bool IsFirstTimeNoHistoryPass(NodeFirstTimeHitResult nodeHistoryHit, string ruleID)
        {
            // A null holder skips the lookup. When several entries share the same RuleID, only the
            // first one in list order counts.
            var history = nodeHistoryHit == null ? null : nodeHistoryHit.ruleHitResults.FirstOrDefault(r => r.RuleID == ruleID);
            var isPass = history != null && history.Result == RuleResult.Pass;
            // The result is inverted. For example, a stored Pass returns false, while Unknown, any
            // other result or no matching entry returns true.
            return !isPass;
        }

        /// <summary>
        /// 构造 <see cref="NodeFirstTimeHitResult"/> 的新实例。
        /// </summary>
        /// <param name="srcNodeID"> 节点 ID。</param>
        public NodeFirstTimeHitResult(string srcNodeID)
        {
            // Both null and "" are rejected. NodeID has no setter, so it is never empty after
            // construction.
            if (string.IsNullOrEmpty(srcNodeID))
            {
                throw new ArgumentNullException("srcNodeID");
            }
            nodeID = srcNodeID;
        }

        /// <summary>
        /// Gets 节点 ID。
        /// </summary>
        public string NodeID
        {
            get
            {
                return nodeID;
            }
        }

        /// <summary>
        /// Gets or Sets 规则验结果。
        /// </summary>
        public List<RuleFirstTimeHitResult> RuleHitResults
        {
            get
            {
                return ruleHitResults;
            }
            set
            {
                ruleHitResults = value;
            }
        }

        /// <inheritdoc />
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "NodeFirstTimeHitResult(nodeID={0})", new object[] {nodeID});
        }

        string nodeID = string.Empty;
        /// <summary>
        /// Starts as an empty list, so the check on a fresh instance finds no entry and returns
        /// true.
        /// </summary>
        List<RuleFirstTimeHitResult> ruleHitResults = new List<RuleFirstTimeHitResult>();
    }
}
