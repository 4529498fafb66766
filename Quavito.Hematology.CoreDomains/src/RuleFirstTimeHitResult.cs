/*
 * Pairs a rule ID with its recorded RuleResult. NodeFirstTimeHitResult matches these entries by
 * RuleID, and its check treats only a Result of Pass as passed.
 */
using System.Globalization;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// 规则首次命中结果。
    /// </summary>
    public class RuleFirstTimeHitResult
    {
        /// <summary>
        /// Gets or Sets 规则 ID。
        /// </summary>
        public string RuleID
        {
            get
            {
                return ruleID;
            }
            set
            {
                ruleID = value;
            }
        }

        /// <summary>
        /// Gets or Sets 规则结果。
        /// </summary>
        public RuleResult Result
        {
            get
            {
                return result;
            }
            set
            {
                result = value;
            }
        }

        /// <inheritdoc />
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "RuleFirstTimeHitResult(ruleID={0}, result={1})",
                new object[] {ruleID, result});
        }

        /// <summary>
        /// Defaults are an empty ID and Unknown. An entry whose Result is never set therefore
        /// counts as not passed in that check.
        /// </summary>
        string ruleID = string.Empty;
        RuleResult result = RuleResult.Unknown;

    }

}
