/*
 * Supplies the LJ QC batch repository by plugging LJQCBatch creation into QCBatchRepositoryBase
 * and, from either constructor, setting the LJQCBatch* table names and enabling the user,
 * material, count and instrument channel-type save flags.
 */
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Repositories
{
    class LJQCBatchRepository
        : QCBatchRepositoryBase<ILJQCBatch, LJQCBatch>
        , ILJQCBatchRepository
    {
        #region internal constructors
        /// <summary>
        /// Builds a repository with its own cache size that reuses the connection string and data
        /// path of an existing one; table names and flags are set afresh, not copied from the
        /// source.
        /// </summary>
        internal LJQCBatchRepository(int cacheSize, LJQCBatchRepository src)
            : base(cacheSize, src.ConStr, src.DataPath)
        {
            InitializeRepositoryVariables();
        }
        #endregion

        #region public constructors
        public LJQCBatchRepository(int cacheSize, string connStr, string dataPath)
            : base(cacheSize, connStr, dataPath)
        {
            InitializeRepositoryVariables();
        }
        #endregion

        #region protected methods
        #region QCBatchRepositoryBase<LJQCBatch> members
        /// <summary>
        /// Factory hook that yields an empty LJQCBatch for the given identifier and revision.
        /// </summary>
        protected override LJQCBatch CreateBatch(string identifier, string revision)
        {
            return new LJQCBatch(identifier, revision);
        }


        #endregion
        #endregion

        #region private methods
        #region InitializeRepositoryVariables
        /// <summary>
        /// Must run in every constructor, after the base constructor, because these table names and
        /// flags are assigned nowhere else in this class.
        /// </summary>
        private void InitializeRepositoryVariables()
        {
            batchTableName = "LJQCBatch";
            channelRefLimitTableName = "LJQCBatchChannelRefLimit";
            channelPredefineValueTableName = "LJQCBatchChannelPredefineValue";
            channelTableName = "LJQCBatchChannel";
            pointTableName = "LJQCBatchPoint";
            // Left empty because LJ batches have no point final-result table, while the XB
            // repository names one.
            pointFinalResultTableName = string.Empty;
            testTableName = "LJQCBatchTest";
            resultsTableName = "LJQCBatchTestResults";
            channelLimitTableName = "LJQCBatchChannelLimit";
            channelOutOfControlConclusionTableName = "LJQCBatchChannelOutOfControlConclusion"; //bussiness related
            channelMonthlyLimitTableName = "LJQCBatchChannelMonthlyLimit"; //bussiness related

            saveUserIdentifier = true;
            saveMaterialInfo = true;
            saveCountInfo = true;

            saveInstrumentQCChannelType = true;
        }
        #endregion

        #endregion
    }
}
