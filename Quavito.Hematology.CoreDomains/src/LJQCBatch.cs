namespace Quavito.Hematology.CoreDomains
{
    using Quavito.Hematology.CommonTypes;

    /// <summary>
    /// Implement the interface ILJQCBatch.
    /// </summary>
    internal class LJQCBatch : QCBatchBase, ILJQCBatch
    {
        /// <summary>
        /// Initializes a new instance of the LJQCBatch class.
        /// </summary>
        /// <param name="srcIdentifier">identifier</param>
        /// <param name="srcRevision">revision</param>
        public LJQCBatch(string srcIdentifier, string srcRevision) 
            : base(srcIdentifier, srcRevision)
        {
        }

        #region override members
        /// <summary>
        /// Gets max point count of the batch.
        /// </summary>
        internal override int MaxPointCount
        {
            get
            {
                // Evaluates to 372. The base class is given this as the maximum number of points
                // for an LJ batch.
                return (4 * 31) * 3;
            }
        }
        #endregion
    }
}
