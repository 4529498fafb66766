/*
 * Carries a node's ID, group name and run result, fixed at construction through private setters.
 * It also holds a list of RuleResults that starts empty and that callers fill through the getter.
 */
using System;
using System.Collections.Generic;

namespace Quavito.Hematology.CommonTypes
{
    public class NodeResults
    {
        #region ctor

        public NodeResults(String id, String group, RunResult r)
        {
            NodeId = id;
            CfgGroupName = group;
            Result = r;
            IncludeRuleResults = new List<RuleResults>();
        }

        #endregion

        #region Parameter

        public String NodeId { get; private set; }

        public String CfgGroupName { get; private set; }

        public RunResult Result { get; private set; }

        public List<RuleResults> IncludeRuleResults { get; private set; }

        #endregion
    }
}
