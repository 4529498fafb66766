using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// One test to run through the reexamination rules: the test, its type, whether the whole
    /// rule tree runs from NodeId or only that node.
    /// </summary>
    public class RunReexamCheckInfo
    {
        public RunReexamCheckInfo(IReexamRuleProcessAdapter adapter, TestType testType, bool needRunAllRules, string nodeId)
        {
            this.Adapter = adapter;
            this.TestType = testType;
            this.NeedRunAllRules = needRunAllRules;
            this.NodeId = nodeId;
        }

        public IReexamRuleProcessAdapter Adapter { get; private set; }

        public TestType TestType { get; private set; }

        public bool NeedRunAllRules { get; private set; }

        public string NodeId { get; private set; }
    }
}
