/*
 * Event data for a rule run: the data accessor, the run's target info and a recheck flag. All
 * three are set once by the constructor and read-only afterwards.
 */
using System;
using System.Globalization;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// RunRule 执行消息。
    /// </summary>
    public class RuleRunnedEventArgs : EventArgs
    {
        IRuleProcessDataAccessor accessor;
        bool isReexamCheck;
        /// <summary>
        /// The initializer is replaced by the constructor, so TargetInfo is whatever the caller
        /// passed, including null.
        /// </summary>
        RuleTargetInfo ruleTargetInfo = new RuleTargetInfo();


        public RuleRunnedEventArgs(IRuleProcessDataAccessor srcAccessor, RuleTargetInfo srcRuleTargetInfo, bool isReexamCheck)
        {
            accessor = srcAccessor;
            // The parameter has the same name as the field, so this. is needed to assign the field
            // rather than the parameter.
            this.isReexamCheck = isReexamCheck;
            ruleTargetInfo = srcRuleTargetInfo;
        }

        /// <summary>
        /// Gets 当前数据。
        /// </summary>
        public IRuleProcessDataAccessor Accessor { get { return accessor; } }

        /// <summary>
        /// Gets 当前触发目标。
        /// </summary>
        public bool IsReexamCheck { get { return isReexamCheck; } }


        /// <summary>
        /// Gets 当前信息目标。
        /// </summary>
        public RuleTargetInfo TargetInfo { get { return ruleTargetInfo; } }

        /// <inheritdoc />
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "RuleCalculateResolvedStateEventArgs(Accessor={0}， IsReeaxmCheck={1}， TargetInfo={2}.)", accessor, isReexamCheck, ruleTargetInfo );
        }

    }

}
