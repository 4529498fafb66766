/*
 * Extends the generic QC batch repository for XB batches, which also carry a list of ParamRange
 * conditions stored in the XBQCBatchConditions table and keyed by batch identifier. The Add,
 * UpdateBatchRow and QueryBatch overrides first let the base handle the batch row, then write or
 * read the condition rows through the same DBOptHandle. An update replaces the conditions by
 * deleting every row for the batch and inserting the current list. Each method keeps a res flag
 * and logs through TraceLogger in a finally block when it is false, which also covers exceptions
 * that escape.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.DataBaseService;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Repositories
{
    class XBQCBatchRepository
        : QCBatchRepositoryBase<
            IXBQCBatch, XBQCBatch
        >
        , IXBQCBatchRepository
    {
        #region internal constructors
        /// <summary>
        /// Copies only the connection string and data path from src; the cache is new at cacheSize
        /// and the table settings are re-initialized.
        /// </summary>
        internal XBQCBatchRepository(int cacheSize, XBQCBatchRepository src)
            : base(cacheSize, src.ConStr, src.DataPath)
        {
            InitializeRepositoryVariables();
        }
        #endregion

        #region public constructors
        public XBQCBatchRepository(int cacheSize, string connStr, string dataPath)
            : base(cacheSize, connStr, dataPath)
        {
            InitializeRepositoryVariables();
        }
        #endregion

        #region protected methods
        #region QCBatchRepositoryBase<XBQCBatch> members
        protected override XBQCBatch CreateBatch(string identifier, string revision)
        {
            return new XBQCBatch(identifier, revision);
        }

        #region Add

        /// <summary>
        /// Succeeds only when both the base batch insert and every condition insert succeed.
        /// </summary>
        protected override bool Add(DBOptHandle handle, XBQCBatch batch)
        {
            bool addRes = false;
            bool addConditionsRes = false;

            bool res = false;
            try
            {
                addRes = base.Add(handle, batch);
                // Conditions are inserted only after the base insert succeeds, so a failed batch
                // row leaves no orphan condition rows from this call.
                addConditionsRes = addRes ? AddConditionRows(handle, batch) : false;
                return res = (addRes && addConditionsRes); //return value
            }
            finally
            {
                TraceLogger.RecordInfoIf(!res
                    , "XBQCBatchRepository.Add:fail, batch is {0}, addRes is {1}, addConditionsRes is {2}.", batch, addRes, addConditionsRes);
            }
        }
        #endregion

        /// <summary>
        /// Rewrites the batch row, then replaces its condition rows; the delete result is logged
        /// but the return value follows only the base update and the re-insert.
        /// </summary>
        protected override bool UpdateBatchRow(DBOptHandle handle, XBQCBatch batch)
        {
            bool updateRes = false;
            bool deleteConditionRowsRes = false;
            bool addConditionRowsRes = false;

            bool res = false;
            try
            {
                updateRes = base.UpdateBatchRow(handle, batch);
                // On a failed base update the conditions are left untouched and the finally block
                // logs the failure.
                if (!updateRes)
                {
                    return false;
                }

                // Deleting first keeps conditions removed from the batch from lingering next to
                // the newly inserted ones.
                deleteConditionRowsRes = DeleteConditionRows(handle, batch);
                addConditionRowsRes = AddConditionRows(handle, batch);
                return res = addConditionRowsRes; //return value
            }
            finally
            {
                TraceLogger.RecordInfoIf(!res
                    , "XBQCBatchRespository.UpdateBatchRow:fail, batch is {0}, updateRes is {1}, deleteConditionRowsRes is {2}, addConditionRowsRes is {3}."
                    , batch, updateRes, deleteConditionRowsRes, addConditionRowsRes);
            }
        }

        #region QueryBatch

        /// <summary>
        /// Loads the batch through the base, then attaches its conditions and resets its instrument
        /// info; a missing batch yields null.
        /// </summary>
        protected override XBQCBatch QueryBatch(DBOptHandle handle, string identifier)
        {
            XBQCBatch result = null;
            List<ParamRange> conditions = null;

            bool res = false;
            try
            {
                result = base.QueryBatch(handle, identifier);
                if (result == null) return null;

                conditions = QueryConditions(handle, result);
                // A failed condition query still returns the batch, with an empty list, but res
                // stays false so the failure is logged.
                result.Conditions = conditions == null ? new List<ParamRange>() : conditions;
                // Keeps only the serial number from the base-loaded instrument info and fixes the
                // channel type to BloodRoutine.
                QCInstrumentInfo instInfo = new QCInstrumentInfo(result.InstrumentInfo.SerialNo, InstrumentQCChannelType.BloodRoutine);
                result.InstrumentInfo = instInfo;
                res = conditions != null;
                return result; // return value
            }
            finally
            {
                TraceLogger.RecordInfoIf(!res
                    , "XBQCBatchRepository.QueryBatch:fail, queryRes is {0}, conditions is {1}."
                    , result, conditions);
            }
        }
        #endregion
        #endregion
        #endregion

        #region private methods
        #region InitializeRepositoryVariables
        private void InitializeRepositoryVariables()
        {
            batchTableName = "XBQCBatch";
            channelRefLimitTableName = "XBQCBatchChannelRefLimit";
            // XB batches use no predefined-value table but do use the point final-result table
            // below.
            channelPredefineValueTableName = string.Empty;
            channelTableName = "XBQCBatchChannel";
            pointTableName = "XBQCBatchPoint";
            pointFinalResultTableName = "XBQCBatchPointFinalResult";
            testTableName = "XBQCBatchTest";
            resultsTableName = "XBQCBatchTestResults";

            // unused for XBQCBatchRepository
            channelLimitTableName = string.Empty;
            channelOutOfControlConclusionTableName = string.Empty;
            channelMonthlyLimitTableName = string.Empty;
            // These four flags are switched off for XB batches, the opposite of the LJ repository.
            saveUserIdentifier = false;
            saveMaterialInfo = false;
            saveCountInfo = false;
            saveInstrumentQCChannelType = false;
        }
        #endregion

        /// <summary>
        /// Maps each column name to a parameter named '@' plus that column, so the dictionary keys
        /// match the insert columns.
        /// </summary>
        private Dictionary<string, DbParameter> CreateParameters(ParamRange range)
        {
            return CollectionAdditory.CreateDictionary<string, DbParameter>(
                        "ParamName", DataAccess.CreateParameter("@ParamName", DbType.String, range.ParamName)
                        , "LowValue", DataAccess.CreateParameter("@LowValue", DbType.Double, range.LowValue)
                        , "HighValue", DataAccess.CreateParameter("@HighValue", DbType.Double, range.HighValue)
                        , "Unit", DataAccess.CreateParameter("@Unit", DbType.String, range.Unit)
                    );
        }

        /// <summary>
        /// Nullable bounds map DBNull to null; a row with LowValue DBNull and HighValue 5.0 gives
        /// LowValue null and HighValue 5.0.
        /// </summary>
        private void SetObjectValues(ParamRange range, DataRow row)
        {
            object lowValue = row["LowValue"];
            object highValue = row["HighValue"];
            range.ParamName = (string)row["ParamName"];
            range.LowValue = lowValue != DBNull.Value ? (double?)lowValue : null;
            range.HighValue = highValue != DBNull.Value ? (double?)highValue : null;
            range.Unit = (string)row["Unit"];
        }

        #region delete & add condition rows

        /// <summary>
        /// Removes every condition row whose BatchKey equals the batch identifier.
        /// </summary>
        private bool DeleteConditionRows(DBOptHandle handle, XBQCBatch batch)
        {
            bool deleteRes = false;

            bool res = false;
            try
            {
                QuerySentence find = new QuerySentence();
                deleteRes = DBOptService.Delete(handle, find, conditionsTableName
                    , find.AddCondition(
                        LogicOptType.And, DBCompareOpt.Equal
                        , new DBFieldInfo {Table = conditionsTableName, Column = conditionsBatchKey, DataType = DbType.String}
                        , batch.Identifier
                    ) 
                );

                // Set before returning deleteRes, so this method logs only when an exception
                // escapes, not when the delete itself reports false.
                res = true;
                return deleteRes; //return value
            }
            finally
            {
                TraceLogger.RecordInfoIf(!res
                    , "XBQCBatchRepository.DeleteConditionRows:fail, batch is {0}, deleteRes is {1}."
                    , batch, deleteRes);
            }
        }

        /// <summary>
        /// Inserts one row per condition, each tagged with the batch identifier under
        /// conditionsBatchKey, and keeps going after a failed insert so all failures are counted.
        /// </summary>
        private bool AddConditionRows(DBOptHandle handle, XBQCBatch batch)
        {
            int addFailCount = 0;
            bool isSuccess = false;

            bool res = false;
            try
            {
                string identifier = batch.Identifier;
                IList<ParamRange> conditions = batch.Conditions;
                foreach (ParamRange condition in conditions)
                {
                    Dictionary<string, DbParameter> parameters = CreateParameters(condition);
                    // Adds the BatchKey column to the four value parameters from CreateParameters,
                    // linking the row to its batch.
                    parameters.Add(conditionsBatchKey
                        , DataAccess.CreateParameter('@' + conditionsBatchKey, DbType.String, identifier));

                    bool insertRes = DBOptService.Insert(handle, parameters, conditionsTableName);
                    addFailCount += insertRes ? 0 : 1;
                }

                // With three conditions and one failed insert, addFailCount is 1 and the result is
                // false; an empty list leaves the count at 0 and returns true.
                isSuccess = addFailCount <= 0;
                return res = isSuccess;
            }
            finally
            {
                TraceLogger.RecordInfoIf(!res
                    , "XBQCRepository.AddConditionRows:fail, batch is {0}, addFailCount is {1}, isSuccess is {2}."
                    , batch, addFailCount, isSuccess);
            }
        }

        #endregion

        #region queryConditions

        /// <summary>
        /// Reads every condition row for the batch into new ParamRange objects, in the order the
        /// table returns them.
        /// </summary>
        private List<ParamRange> QueryConditions(DBOptHandle handle, XBQCBatch batch)
        {
            DataTable conditions = null;

            bool res = false;
            try
            {
                string identifier = batch.Identifier;
                QuerySentence find = new QuerySentence("*", conditionsTableName);
                conditions = DBOptService.Find(handle, find
                    , find.AddCondition(LogicOptType.And, DBCompareOpt.Equal
                        , new DBFieldInfo{Table = conditionsTableName, DataType = DbType.String, Column = conditionsBatchKey}
                        , identifier
                    )
                );
                // A null table is passed on as null, which QueryBatch turns into an empty list
                // plus a log entry; an empty table gives an empty list.
                if (conditions == null) return null;

                List<ParamRange> list = new List<ParamRange>();
                foreach (DataRow row in conditions.Rows)
                {
                    ParamRange confition = new ParamRange();
                    SetObjectValues(confition, row);
                    list.Add(confition);
                }

                res = true;
                return list;
            }
            finally
            {
                TraceLogger.RecordInfoIf(!res
                    , "XBQCBatchRepository.QueryConditions:fail, batch is {0}, table is {1}."
                    , batch, conditions);
            }
        }
        #endregion
        #endregion
        ///////////////////////
        #region const names
        private string conditionsTableName = ("XBQCBatchConditions");
        /// <summary>
        /// Column name used both in the delete and find conditions and as the insert parameter key,
        /// so all three must use the same name.
        /// </summary>
        private string conditionsBatchKey = ("BatchKey");
        #endregion
    }
}
