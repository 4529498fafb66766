/*
 * Carries the QC batch that a repository event concerns. The constructor rejects a null batch, so
 * Batch is never null.
 */
using System;

namespace Quavito.Hematology.CoreDomains
{
    public class QCBatchRepositoryEventArgs<TBatch> : EventArgs
        where TBatch : IQCBatchBase
    {
        internal QCBatchRepositoryEventArgs(TBatch srcBatch)
        {
            // The cast to object allows the null comparison for any TBatch allowed by the
            // constraint.
            if ((object)srcBatch == null)
            {
                throw new ArgumentNullException("srcBatch");
            }
            this.batch = srcBatch;
        }

        public TBatch Batch
        {
            get
            {
                return this.batch;
            }
        }

        private TBatch batch;
    }
}
