namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// Storage of Levey-Jennings QC batches.
    /// </summary>
    public interface ILJQCBatchRepository : IQCBatchRepositoryBase<ILJQCBatch>
    {
    }
}
