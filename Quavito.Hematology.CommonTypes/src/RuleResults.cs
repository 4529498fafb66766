/*
 * Pairs a rule ID with its run result; both are set only by the constructor, through private
 * setters.
 */
using System;

namespace Quavito.Hematology.CommonTypes
{
    public class RuleResults
    {
        #region ctor

        public RuleResults(String id, RunResult r)
        {
            RuleId = id;
            Result = r;
        }

        #endregion

        #region Parameter

        public String RuleId { get; private set; }

        public RunResult Result { get; private set; }

        #endregion
    }
}
