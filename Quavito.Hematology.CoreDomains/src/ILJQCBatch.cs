namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// A Levey-Jennings QC batch; it adds nothing to the common batch members.
    /// </summary>
    public interface ILJQCBatch : IQCBatchBase, IRevisableEntityObjectRoot<string>, IEntityObjectRoot<string>
    {
    }
}
