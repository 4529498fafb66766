/*
 * Event data carrying a data accessor and a resolved flag. Both are fixed by the constructor and
 * exposed read-only; ToString prints them using the current culture.
 */
using System;
using System.Globalization;

namespace Quavito.Hematology.CoreDomains
{

    /// <summary>
    /// RunRule 执行消息。
    /// </summary>
    public class RuleCalculateResolvedStateEventArgs : EventArgs
    {
        IRuleProcessDataAccessor accessor;
        bool isResolved;
        
        /// <summary>
        /// Neither argument is validated, so Accessor is whatever the raiser passed, including
        /// null.
        /// </summary>
        public RuleCalculateResolvedStateEventArgs(IRuleProcessDataAccessor srcAccessor, bool srcIsResolved)
        {
            accessor = srcAccessor;
            isResolved = srcIsResolved;
        }

        /// <summary>
        /// Gets 变更状态后数据。
        /// </summary>
        public IRuleProcessDataAccessor Accessor { get { return accessor; } }

        /// <summary>
        /// Gets 当前状态。
        /// </summary>
        public bool IsResolved { get { return isResolved; } }

        /// <inheritdoc />
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "RuleCalculateResolvedStateEventArgs(IsResolved={0},Accessor={1})", new object[] { IsResolved, Accessor });
        }

    }

}
