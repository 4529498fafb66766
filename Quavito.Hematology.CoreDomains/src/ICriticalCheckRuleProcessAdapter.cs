namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// Data a critical value check runs on.
    /// </summary>
    public interface ICriticalCheckRuleProcessAdapter : IRuleProcessDataAccessor
    {
    }
}
