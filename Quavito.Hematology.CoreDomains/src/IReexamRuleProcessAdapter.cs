namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// Data a reexamination check runs on.
    /// </summary>
    public interface IReexamRuleProcessAdapter : IRuleProcessDataAccessor
    {
    }
}
