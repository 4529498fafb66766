/*
 * Adds to the batch event data a value saying which parts of the batch changed. The batch is
 * null-checked by the base constructor, while the parts value is stored as given.
 */
namespace Quavito.Hematology.CoreDomains
{
    public class QCBatchRepositoryUpdateEventArgs<TBatch> : QCBatchRepositoryEventArgs<TBatch>
        where TBatch : IQCBatchBase
    {
        public QCBatchRepositoryUpdateEventArgs(TBatch srcBatch, QCBatchRepositoryUpdateParts srcUpdateParts)
            : base(srcBatch)
        {
            this.updatedParts = srcUpdateParts;
        }

        public QCBatchRepositoryUpdateParts UpdateParts
        {
            get
            {
                return this.updatedParts;
            }
        }

        private QCBatchRepositoryUpdateParts updatedParts;
    }
}
