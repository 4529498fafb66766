namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// Storage of X-B QC batches.
    /// </summary>
    public interface IXBQCBatchRepository : IQCBatchRepositoryBase<IXBQCBatch>
    {
    }
}
