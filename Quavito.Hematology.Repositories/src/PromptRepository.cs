/*
 * Stores and loads hematology sample prompts in one database table, with a cache in front of reads
 * and events raised after successful writes. Each prompt is flattened into one parameter set for a
 * single row: the Prompt and PromptInfo property maps, the flow-line identifiers joined into one
 * string, and four tube-position columns. Reads reverse this in FillSamplePrompt, from a single
 * row. Writes open a write handle, then either finish it on success or pass it to
 * ProcessException, and a failed attempt is logged in detail. Update and delete go through the
 * base class's serial routines, which reach back into DoUpdateSerial and DoDeleteSerial.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Linq;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.DataBaseService;
using Quavito.Hematology.Logger;
using Quavito.Hematology.OrmMaping;
using Quavito.Hematology.Utility;
using Quavito.Hematology.UserLogService;

namespace Quavito.Hematology.Repositories
{
    /// <summary>
    /// Prompt repository built on ARBaseRepository; the Prompt and PromptInfo parts of each prompt
    /// are both mapped against the table that holds the prompt's Identifier column.
    /// </summary>
    internal class PromptRepository : ARBaseRepository<IPrompt, DiffBase>, IPromptRepository
    {
        public PromptRepository(int cacheSize, string conStr, string dataPath)
            : base(conStr, dataPath)
        {
            // The cache receives cacheSize for both of its constructor arguments.
            this.BufferPool = new LruCache(cacheSize, cacheSize);
        }

        #region IPromptRepository 成员

        /// <summary>
        /// Raised synchronously by Add, only after the insert has been committed and the prompt
        /// cached.
        /// </summary>
        public event EventHandler<PromptEventArgs> PromptAdded;

        public event EventHandler<PromptEventArgs> PromptDeleted;

        public event EventHandler<PromptEventArgs> PromptUpdated;

        /// <summary>
        /// Inserts only when no row with the same Identifier exists; a duplicate returns false
        /// without writing, and that handle also goes through ProcessException.
        /// </summary>
        public bool Add(IPrompt samplePrompt)
        {
            if (samplePrompt == null)
            {
                throw new ArgumentNullException("samplePrompt");
            }

            DBOptHandle handle = null;
            DataTable table = null;
            int existCount = 0;
            bool needInsert = false;
            bool insertRes = false;
            bool retFlag = false;

            try
            {              
                handle = DBOptService.BeginOperating(DBOptType.OnlyWrite, this.ConStr);
                table = GetPromptData(handle, samplePrompt.Identifier);
                existCount = table == null ? 0 : table.Rows.Count;
                needInsert = existCount <= 0;
                if (needInsert)
                {
                    DBFieldInfo promptIdInfo = OrmMapService.GetDBfieldInfo(promptFullClassName, dbIdColumn);
                    // The PromptInfo map below is read against this same table, so both parts of
                    // the prompt land in one row.
                    Dictionary<string, DBFieldInfo> fieldsInfos = OrmMapService.GetPropertyMapInfo(promptFullClassName, promptIdInfo.Table);
                    Dictionary<string, DbParameter> promptDic = OrmMapService.GetUpdateParams(typeof(Prompt), fieldsInfos, samplePrompt);

                    fieldsInfos = OrmMapService.GetPropertyMapInfo(promptInfoFullClassName, promptIdInfo.Table);
                    Dictionary<string, DbParameter> infoDic = OrmMapService.GetUpdateParams(typeof(PromptInfo), fieldsInfos, samplePrompt.Info);
                    promptDic = UniteDic(promptDic, infoDic);
                    // The flow-line list has no direct column mapping, so it is stored as one
                    // joined string; a null list is stored as an empty string.
                    promptDic.Add(dbFlowLineColumn, DataAccess.CreateParameter("@" + dbFlowLineColumn, DbType.String, MergeAnalyzerIdentifers(samplePrompt.Info.FlowLineIdentifiers)));
                    var positionDic = CreateParameters(samplePrompt.TubePostion);
                    promptDic = UniteDic(promptDic, positionDic);

                    insertRes = DBOptService.Insert(handle, promptDic, promptIdInfo.Table);
                }

                // Both flags are needed because insertRes stays false when no insert was
                // attempted.
                retFlag = needInsert && insertRes;
                if (retFlag)
                {
                    DBOptService.FinishOperated(handle);
                    // The cache is filled only after the commit, so a rolled-back insert never
                    // leaves a cached prompt behind.
                    this.BufferPool.AddObject(samplePrompt.Identifier, samplePrompt);
                    OnSamplePromptOperated(samplePrompt.Identifier, this.PromptAdded);
                }
                else
                {
                    DBOptService.ProcessException(handle);
                }

                return retFlag;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                DBOptService.ProcessException(handle);
                // Exceptions judged critical are rethrown after logging and cleanup; all others
                // become a false result.
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return false;
            }
            finally
            {
                if (!retFlag)
                {
                    // Runs for the duplicate case as well as for exceptions, since retFlag is
                    // false in both.
                    GenericLogger<TraceLogger>.RecordInfo("SamplePromptRepository.Add:fail, handle is {0}, table is {1}, existCount is {2}, needInsert is {3}, insertRes is {4}.", handle, table, existCount, needInsert, insertRes);
                }
            }
        }

        /// <summary>
        /// Both bounds are inclusive (&gt;= startTime and &lt;= endTime on CreateTime); only
        /// identifiers are selected. The container gets the id list along with GetSamplePrompt,
        /// which can load each prompt by id.
        /// </summary>
        public ARContainer<IPrompt> Query(DateTime startTime, DateTime endTime)
        {
            var sw = new Stopwatch();
            DataTable table = null;
            bool retFlag = false;
            try
            {
                sw.Start();
                DBFieldInfo createTimeIdInfo = OrmMapService.GetDBfieldInfo(promptInfoFullClassName, dbCreateTimeColumn);
                QuerySentence qs = new QuerySentence(dbIdColumn, createTimeIdInfo.Table);
                table = DBOptService.SingleFind(this.ConStr, qs
                    , qs.AddCondition(LogicOptType.And, DBCompareOpt.BiggerOrEqual, createTimeIdInfo, startTime)
                    , qs.AddCondition(LogicOptType.And, DBCompareOpt.LessOrEqual, createTimeIdInfo, endTime)
                    );
                // A null table means the find failed; an empty match still yields an empty
                // container rather than null.
                if (table == null)
                {
                    return null;
                }
                retFlag = true;
                return new ARContainer<IPrompt>(table.Select().Select(p => p[dbIdColumn].ToString()).ToList(), GetSamplePrompt);
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return null;
            }
            finally
            {
                sw.Stop();
                // A slow query is logged even when it succeeds, using the base class's
                // LongOptTimeThreshold.
                var sqlTimeout = sw.ElapsedMilliseconds >= LongOptTimeThreshold;
                GenericLogger<TraceLogger>.RecordInfoIf(!retFlag || sqlTimeout, "SamplePromptRepository.Query:fail or unexpected, startTime is {0}, endTime is {1}, sw.ElapsedMilliseconds is {2}, table is {3}.", startTime, endTime, sw.ElapsedMilliseconds, table);
            }
        }

        public IPrompt Query(string id)
        {
            // Goes through the cache, with GetSamplePrompt as the loader for the id; the result is
            // cast with "as", so a non-Prompt value comes back as null.
            Prompt prompt = this.BufferPool.GetObject(id, GetSamplePrompt) as Prompt;
            return prompt;
        }

        /// <summary>
        /// Finds the single prompt with both this sample id and this prompt type, then loads it by
        /// id so the cache is used.
        /// </summary>
        public IPrompt Query(string sampleId, PromptType promptType)
        {
            if (string.IsNullOrEmpty(sampleId))
            {
                return null;
            }
            DataTable table = null;
            DBFieldInfo infoField = OrmMapService.GetDBfieldInfo(promptInfoFullClassName, dbSampleIdColumn);
            DBFieldInfo promptField = OrmMapService.GetDBfieldInfo(promptFullClassName, dbPromptTypeColumn);
            QuerySentence qs = new QuerySentence("*", infoField.Table);

            DbParameter[] parms = new[] {qs.AddCondition(LogicOptType.And, DBCompareOpt.Equal, infoField, sampleId),
                                            qs.AddCondition(LogicOptType.And, DBCompareOpt.Equal, promptField, (int)promptType) };
            {
                table = Query(qs, parms);
                // Zero matches and more than one match both give null, so duplicate prompts of the
                // same type for one sample cannot be resolved here.
                if (table == null || table.Rows.Count != 1)
                {
                    return null;
                }
            }
            string promptId = table.Rows[0][dbIdColumn].ToString();
            return Query(promptId);
        }

        /// <summary>
        /// Events fire only when the base class's serial update reports success.
        /// </summary>
        public bool Update(IPrompt samplePrompt)
        {
            if (samplePrompt == null)
            {
                throw new ArgumentNullException("samplePrompt");
            }
            bool succ = UpdateSerial(samplePrompt);
            if (succ)
            {
                OnSamplePromptOperated(samplePrompt.Identifier, this.PromptUpdated);
            }
            return succ;
        }

        /// <summary>
        /// Events fire only when the base class's serial delete reports success.
        /// </summary>
        public bool Delete(IPrompt samplePrompt)
        {
            if (samplePrompt == null)
            {
                throw new ArgumentNullException("samplePrompt");
            }
            bool succ = DeleteSerial(samplePrompt);
            if (succ)
            {
                OnSamplePromptOperated(samplePrompt.Identifier, this.PromptDeleted);
            }
            return succ;
        }

        /// <summary>
        /// Removes every row whose CreateTime is at or before time, in a single statement, and
        /// raises no events.
        /// </summary>
        public bool Delete(DateTime time)
        {
            DBOptHandle handle = null;
            bool res = false;

            try
            {
                DBFieldInfo createTimeInfo = OrmMapService.GetDBfieldInfo(promptInfoFullClassName, dbCreateTimeColumn);
                QuerySentence qs = new QuerySentence();
                DbParameter[] parameters = { qs.AddCondition(LogicOptType.And, DBCompareOpt.LessOrEqual, createTimeInfo, time) };

                handle = DBOptService.BeginOperating(DBOptType.OnlyWrite, this.ConStr);
                res = DBOptService.Delete(handle, qs, createTimeInfo.Table, parameters);
                // The handle is finished even when Delete reports false; only an exception takes
                // the ProcessException path.
                DBOptService.FinishOperated(handle);
                return res;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                DBOptService.ProcessException(handle);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return false;
            }
        }


        #endregion

        #region Function

        /// <summary>
        /// Builds the same parameter set as Add, then drops the key column so Identifier is not
        /// part of the SET list. It is used only in the WHERE condition.
        /// </summary>
        protected override bool DoUpdateSerial(IPrompt samplePrompt, DBOptHandle handle)
        {
            if (samplePrompt == null)
            {
                throw new ArgumentNullException("samplePrompt");
            }

            DBFieldInfo promptIdInfo = OrmMapService.GetDBfieldInfo(promptFullClassName, dbIdColumn);
            Dictionary<string, DBFieldInfo> fieldsInfos = OrmMapService.GetPropertyMapInfo(promptFullClassName, promptIdInfo.Table);
            Dictionary<string, DbParameter> promptDic = OrmMapService.GetUpdateParams(typeof(Prompt), fieldsInfos, samplePrompt);

            fieldsInfos = OrmMapService.GetPropertyMapInfo(promptInfoFullClassName, promptIdInfo.Table);
            Dictionary<string, DbParameter> infoDic = OrmMapService.GetUpdateParams(typeof(PromptInfo), fieldsInfos, samplePrompt.Info);
            promptDic = UniteDic(promptDic, infoDic);

            promptDic.Add(dbFlowLineColumn, DataAccess.CreateParameter("@" + dbFlowLineColumn, DbType.String, MergeAnalyzerIdentifers(samplePrompt.Info.FlowLineIdentifiers)));
            var positionDic = CreateParameters(samplePrompt.TubePostion);
            promptDic = UniteDic(promptDic, positionDic);
            // The dictionary is keyed by column name, so promptIdInfo.Column removes the
            // Identifier parameter added by the Prompt map.
            promptDic.Remove(promptIdInfo.Column);

            //Update sample prompt
            QuerySentence qs = new QuerySentence();
            DbParameter[] parms = { qs.AddCondition(LogicOptType.And, DBCompareOpt.Equal, promptIdInfo, samplePrompt.Identifier) };
            return DBOptService.Update(handle, promptDic, qs, promptIdInfo.Table, parms);
        }

        /// <summary>
        /// Deletes the row by Identifier and evicts the cached copy whatever the delete result.
        /// </summary>
        protected override bool DoDeleteSerial(IPrompt samplePrompt, DBOptHandle handle)
        {
            if (samplePrompt == null)
            {
                throw new ArgumentNullException("samplePrompt");
            }
            bool res = false;

            //Delete SamplePrompt
            DBFieldInfo promptIDinfo = OrmMapService.GetDBfieldInfo(promptFullClassName, dbIdColumn);
            QuerySentence qs = new QuerySentence();
            DbParameter[] promptParms = { qs.AddCondition(LogicOptType.And, DBCompareOpt.Equal, promptIDinfo, samplePrompt.Identifier) };

            res = DBOptService.Delete(handle, qs, promptIDinfo.Table, promptParms);
            this.BufferPool.RemoveObject(samplePrompt.Identifier);
            return res;
        }

        private static Dictionary<string, DbParameter> CreateParameters(TubePosition position)
        {
            return CollectionAdditory.CreateDictionary<string, DbParameter>(
                      "TubePosition_RackID", DataAccess.CreateParameter("@TubePosition_RackID", DbType.Int32, position.RackID.HasValue ? position.RackID.Value : (object)null)
                    , "TubePosition_TubeID", DataAccess.CreateParameter("@TubePosition_TubeID", DbType.Int32, position.TubeID.HasValue ? position.TubeID.Value : (object)null)
                    , "TubePosition_RackCode", DataAccess.CreateParameter("@TubePosition_RackCode", DbType.String, position.RackCode)
                    , "TubePosition_RackIdentifier", DataAccess.CreateParameter("@TubePosition_RackIdentifier", DbType.String, position.RackIdentifier)
                    );
        }

        private static void SetObjectValues(TubePosition position, DataRow row)
        {
            object obj1 = row["TubePosition_RackID"];
            object obj2 = row["TubePosition_TubeID"];

            // A DBNull column becomes an empty int?, so a stored NULL round-trips as null. The
            // string columns below are cast directly.
            position.RackID = obj1 == DBNull.Value ? new int?() : (int)obj1;
            position.TubeID = obj2 == DBNull.Value ? new int?() : (int)obj2;
            position.RackCode = (string)row["TubePosition_RackCode"];
            position.RackIdentifier = (string)row["TubePosition_RackIdentifier"];
        }

        /// <summary>
        /// Loader used by the cache and by ARContainer; the id may be any object and is converted
        /// with ToString.
        /// </summary>
        private IPrompt GetSamplePrompt(object id)
        {
            if (id == null)
            {
                return null;
            }

            DBOptHandle handle = null;
            DataTable table = null;
            Prompt retPrompt = null;
            int rowCount = 0;
            bool fillRes = false;
            bool retFlag = false;

            try
            {             
                string promptId = id.ToString();

                handle = DBOptService.BeginOperating(DBOptType.OnlyRead, this.ConStr);
                table = GetPromptData(handle, promptId);
                rowCount = table == null ? 0 : table.Rows.Count;
                // Exactly one row is required; zero rows leave fillRes false, so the result is
                // null.
                if (1 == rowCount)
                {
                    retPrompt = new Prompt(promptId);
                    fillRes = FillSamplePrompt(handle, retPrompt, table.Rows[0]);
                }
                // The read handle is finished on both the found and not-found paths.
                DBOptService.FinishOperated(handle);

                retFlag = fillRes;
                // If FillSamplePrompt fails partway, the half-filled Prompt is dropped and null is
                // returned.
                return retFlag ? retPrompt : null;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                DBOptService.ProcessException(handle);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return null;
            }
            finally
            {
                if (!retFlag)
                {
                    GenericLogger<TraceLogger>.RecordInfo("SamplePromptRepository.GetSamplePrompt:fail, id is {0}, handle is {1}, table is {2}, rowcount is {3}, fillRes is {4}.", id, handle, table, rowCount, fillRes);
                }
            }
        }

        /// <summary>
        /// Selects all columns for one Identifier, using the caller's handle so it runs inside the
        /// caller's operation.
        /// </summary>
        private DataTable GetPromptData(DBOptHandle handle, string promptId)
        {
            //add condition
            DBFieldInfo promptIdInfo = OrmMapService.GetDBfieldInfo(promptFullClassName, dbIdColumn);
            QuerySentence qs = new QuerySentence("*", promptIdInfo.Table);
            DbParameter[] promptIdparms = new[] { qs.AddCondition(LogicOptType.And, DBCompareOpt.Equal, promptIdInfo, promptId) };

            return DBOptService.Find(handle, qs, promptIdparms);
        }

        /// <summary>
        /// Fills the Prompt properties, then a new PromptInfo, from the same row; it stops at the
        /// first mapping failure and returns false.
        /// </summary>
        private bool FillSamplePrompt(DBOptHandle handle, Prompt prompt, DataRow row)
        {
            bool promptRes = false;
            bool infoRes = false;

            promptRes = OrmMapService.SetObjectValues(typeof(Prompt), promptFullClassName, prompt, row);
            if (!promptRes)
            {
                return false;
            }

            PromptInfo info = new PromptInfo();
            infoRes = OrmMapService.SetObjectValues(typeof(PromptInfo), promptInfoFullClassName, info, row);
            if (!infoRes)
            {
                return false;
            }
            // A NULL flow-line column would fail this string cast; an empty string becomes an
            // empty list.
            info.FlowLineIdentifiers = SplitAnalyzerIdentifers((string)row[dbFlowLineColumn]);
            prompt.Info = info;

            TubePosition position = new TubePosition();
            // The tube position is rebuilt by hand, mirroring CreateParameters column for column.
            SetObjectValues(position, row);
            prompt.TubePostion = position;

            return true;
        }
        #endregion

        #region member variable

        /// <summary>
        /// Full type names are the keys the ORM map uses to look up column and table mappings.
        /// </summary>
        private readonly string promptFullClassName = typeof(Prompt).FullName;
        private readonly string promptInfoFullClassName = typeof(PromptInfo).FullName;
        private readonly string dbIdColumn = "Identifier";
        private readonly string dbCreateTimeColumn = "CreateTime";
        /// <summary>
        /// Column holding the joined flow-line identifiers.
        /// </summary>
        private readonly string dbFlowLineColumn = "FlowLineIdentify";
        private readonly string dbSampleIdColumn = "SampleIdentify";
        private readonly string dbPromptTypeColumn = "PromptType";

        #endregion
        #region Sample prompt operation

        private void OnSamplePromptOperated(string id, EventHandler<PromptEventArgs> handler)
        {
            // Skips an empty id or an event with no subscribers; handlers run on the calling
            // thread.
            if (string.IsNullOrEmpty(id) || handler == null)
            {
                return;
            }
            handler.Invoke(this, new PromptEventArgs(id));
        }

        /// <summary>
        /// Joins identifiers with the single-character separator. ["A","B"] becomes A, separator,
        /// B; both null and an empty list give an empty string.
        /// </summary>
        internal string MergeAnalyzerIdentifers(List<string> analyzerIdentifers)
        {
            if (analyzerIdentifers == null)
            {
                return string.Empty;
            }

            return string.Join(seperator, analyzerIdentifers);
        }

        /// <summary>
        /// Reverses MergeAnalyzerIdentifers. StringSplitOptions.None keeps empty entries, so
        /// ["A",""] round-trips, but a list holding only "" merges to an empty string and loads
        /// back as an empty list.
        /// </summary>
        internal List<string> SplitAnalyzerIdentifers(string analyzerIdentifers)
        {
            if (string.IsNullOrEmpty(analyzerIdentifers))
            {
                return new List<string>();
            }
            var lst = new List<string>();
            lst.AddRange(analyzerIdentifers.Split(seperator.ToArray(), System.StringSplitOptions.None));
            return lst;
        }

        /// <summary>
        /// A one-character string made from char code 1, a non-printing character; identifiers that
        /// contain it would split into extra entries.
        /// </summary>
        private static string seperator = new string(new char[] { (char)1 });

        #endregion

    }
}
