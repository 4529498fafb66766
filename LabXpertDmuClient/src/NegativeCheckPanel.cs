namespace LabXpertDmuClient
{
    /// <summary>
    /// Rule node panel of the force-negative rules. Its editor has no delta check and no recheck
    /// instruction.
    /// </summary>
    public class NegativeCheckPanel : PositiveCheckPanel
    {
        protected override RuleControl CreateRuleControl()
        {
            return new RuleControlNegative();
        }
    }
}
