/*
 * Persists work-day history records holding sample and audit counts, and reads them back by
 * identifier or by date range. The range query returns only identifiers, newest first, wrapped in
 * an ARContainer together with the Query method group. The single-record Query and the update hook
 * locate rows through a field description built locally by GetMainField, while the date field and
 * the update parameters come from the ORM mapping. Add writes its nine columns from hand-built
 * parameters inside its own operation handle. Both queries and Add log exceptions, rethrow only
 * critical ones and otherwise return null or false.
 */
namespace Quavito.Hematology.Repositories
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics;
    using Quavito.Hematology.CoreDomains;
    using Quavito.Hematology.DataBaseService;
    using Quavito.Hematology.Logger;
    using Quavito.Hematology.OrmMaping;
    using Quavito.Hematology.Utility;
    using System.Linq;
    using System.Data.Common;

    internal class WorkDayHistoryRepository : ARBaseRepository<IWorkDayHistory, DiffBase>, IWorkDayHistoryRepository
    {
        #region Fields

        /// <summary>
        /// ORM key used to look up the date field and the update property map.
        /// </summary>
        private readonly string classFullName = "Quavito.Hematology.CoreDomains.WorkDayHistory";

        /// <summary>
        /// Table targeted directly by Add and by GetMainField's field description, without an ORM
        /// table lookup.
        /// </summary>
        private readonly string tableName = "WorkDayHistory";

        // query
        private readonly string identifierColumn = "Identifier";

        /// <summary>
        /// Raw column name used for the descending sort and for the insert; the range condition
        /// instead uses the ORM field mapped for DateColumnProperty.
        /// </summary>
        private readonly string DateColumn = "Date";

        /// <summary>
        /// Property name resolved through OrmMapService to get the date field's table and column
        /// for the range condition.
        /// </summary>
        private readonly string DateColumnProperty = "DateInternal";

        // simple props for insert
        private readonly string EditAutoAuditRuleCountColumn = "EditAutoAuditRuleCount";

        private readonly string SampleCountColumn = "SampleCount";

        private readonly string AutoAuditSampleCountColumn = "AutoAuditSampleCount";

        private readonly string ManualAuditSampleCountColumn = "ManualAuditSampleCount";

        private readonly string SmearSampleCountColumn = "SmearSampleCount";

        private readonly string ReexamSampleCountColumn = "ReexamSampleCount";

        private readonly string ReviseSampleCountColumn = "ReviseSampleCount";

        #endregion

        #region IWorkDayHistoryRepository members

        public WorkDayHistoryRepository(int cacheSize, string conStr, string dataPath)
            : base(conStr, dataPath)
        {
            this.BufferPool = new LruCache(cacheSize, cacheSize);
        }

        /// <summary>
        /// get work day history items from [startDate, endDate] 
        /// </summary>
        /// <param name="startTime">start time</param>
        /// <param name="endTime">end time</param>
        /// <returns>the container</returns>
        public ARContainer<IWorkDayHistory> Query(DateTime startTime, DateTime endTime)
        {
            // Both bounds are inclusive. Only identifiers are read, sorted by Date descending so
            // the newest day comes first, and the container receives those ids with the Query
            // method group, so no record is loaded here. A null table or a non-critical exception
            // returns null rather than an empty container.
            Stopwatch sw = new Stopwatch();
            DataTable tab = null;
            bool isSuccess = false;
            try
            {
                sw.Start();

                DBFieldInfo dateFieldInfo = OrmMapService.GetDBfieldInfo(this.classFullName, this.DateColumnProperty);

                QuerySentence q = new QuerySentence(this.identifierColumn, dateFieldInfo.Table);
                q.AddSortOrder(this.DateColumn, DBSortOrder.Des);

                DbParameter[] cmpParams ={
                    q.AddCondition(LogicOptType.And, DBCompareOpt.BiggerOrEqual, dateFieldInfo, startTime),
                    q.AddCondition(LogicOptType.And, DBCompareOpt.LessOrEqual, dateFieldInfo, endTime)
                };

                tab = DBOptService.SingleFind(
                    this.ConStr,
                    q,
                    cmpParams);

                if (tab == null)
                {
                    return null;
                }

                // success
                isSuccess = true;


                // Select with no filter returns every row as an array for the projection to
                // identifiers.
                var rows = tab.Select();

                return new ARContainer<IWorkDayHistory>(
                    rows.Select(p => p[this.identifierColumn].ToString()).ToList(),
                    this.Query);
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
                // The trace is written when the query failed or took at least LongOptTimeThreshold
                // milliseconds, so a successful fast query logs nothing.
                bool isTooSlow = sw.ElapsedMilliseconds >= LongOptTimeThreshold;
                GenericLogger<TraceLogger>.RecordInfoIf(
                    (!isSuccess) || isTooSlow,
                    "WorkDayHistoryRepository.Query:fail or unexpected, startTime is {0},  endtime is {1} sw.ElapsedMilliseconds is {2}, table is {3}.",
                    startTime,
                    endTime,
                    sw.ElapsedMilliseconds,
                    tab);
            }
        }

        /// <summary>
        /// Reads all columns of the row whose Identifier equals id.ToString() and fills a new
        /// WorkDayHistory only when exactly one row matches. The constructor call casts id to
        /// string, so a non-string id throws there and, unless the exception is critical, the
        /// result is null. A missing record counts as a failure and is traced.
        /// </summary>
        public IWorkDayHistory Query(object id)
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();
            WorkDayHistory whd = null;
            bool isSuccess = false;
            try
            {
                // Uses the locally built field description instead of an ORM lookup.
                DBFieldInfo propertyFI = this.GetMainField();

                QuerySentence q = new QuerySentence("*", propertyFI.Table);
                DbParameter[] cmpParams = new DbParameter[1];
                cmpParams[0] = q.AddCondition(
                    LogicOptType.And,
                    DBCompareOpt.Equal,
                    propertyFI,
                    id.ToString());

                DataTable dt = DBOptService.SingleFind(this.ConStr, q, cmpParams);

                if (dt != null && dt.Rows.Count == 1)
                {
                    whd = new WorkDayHistory((string)id);
                    OrmMapService.SetObjectValues(
                        typeof(WorkDayHistory),
                        this.classFullName,
                        whd,
                        dt.Rows[0]);
                }

                isSuccess = null != whd;
                return whd;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);

                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }

                return whd;
            }
            finally
            {
                sw.Stop();
                var isTooSlow =  sw.ElapsedMilliseconds >= LongOptTimeThreshold;
                GenericLogger<TraceLogger>.RecordInfoIf(
                    (!isSuccess) || isTooSlow,
                    "WorkDayHistoryRepository.Query:fail or unexpected id is {0}, sw is {1}, workDayHistory is {2}, isSuccess is {3}.",
                    id,
                    sw.ElapsedMilliseconds,
                    whd,
                    isSuccess);
            }
        }

        /// <summary>
        /// Inserts a row from nine hand-built parameters, each named after its column with an @
        /// prefix, inside its own read-write handle. That handle is finished after the insert
        /// whatever the insert returns. On an exception the handle goes to ProcessException before
        /// the critical check; it is still null if the failure came while building the parameters,
        /// for example when history is null.
        /// </summary>
        public bool Add(IWorkDayHistory history)
        {
            Stopwatch sw = new Stopwatch();
            DBOptHandle handle = null;
            bool addRequestRes = false;
            bool isSuccess = false;
            try
            {
                Dictionary<string, DbParameter> valueDic = new Dictionary<string, DbParameter>();
                valueDic.Add(this.identifierColumn, DataAccess.CreateParameter("@" + this.identifierColumn, DbType.String, history.Identifier));
                valueDic.Add(this.DateColumn, DataAccess.CreateParameter("@" + this.DateColumn, DbType.DateTime, history.Date));
                valueDic.Add(this.EditAutoAuditRuleCountColumn, DataAccess.CreateParameter("@" + this.EditAutoAuditRuleCountColumn, DbType.Int32, history.EditAutoAuditRuleCount));
                valueDic.Add(this.SampleCountColumn, DataAccess.CreateParameter("@" + this.SampleCountColumn, DbType.Int32, history.SampleCount));
                valueDic.Add(this.AutoAuditSampleCountColumn, DataAccess.CreateParameter("@" + this.AutoAuditSampleCountColumn, DbType.Int32, history.AutoAuditSampleCount));
                valueDic.Add(this.ManualAuditSampleCountColumn, DataAccess.CreateParameter("@" + this.ManualAuditSampleCountColumn, DbType.Int32, history.ManualAuditSampleCount));
                valueDic.Add(this.SmearSampleCountColumn, DataAccess.CreateParameter("@" + this.SmearSampleCountColumn, DbType.Int32, history.SmearSampleCount));
                valueDic.Add(this.ReexamSampleCountColumn, DataAccess.CreateParameter("@" + this.ReexamSampleCountColumn, DbType.Int32, history.ReexamSampleCount));
                valueDic.Add(this.ReviseSampleCountColumn, DataAccess.CreateParameter("@" + this.ReviseSampleCountColumn, DbType.Int32, history.ReviseSampleCount));

                handle = DBOptService.BeginOperating(DBOptType.ReadAndWirte, this.ConStr);

                addRequestRes = DBOptService.Insert(
                    handle,
                    valueDic,
                    this.tableName);

                DBOptService.FinishOperated(handle);

                isSuccess = addRequestRes;
                return isSuccess;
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
            finally
            {
                // Only failures are traced here, together with the handle and the insert result.
                GenericLogger<TraceLogger>.RecordInfoIf((!isSuccess),
                    "WorkDayHistoryRepository.Add:fail, handle is {0}, history is {1}, addRequestRes is {2}, isSuccess is {3}.",
                    handle,
                    history,
                    addRequestRes,
                    isSuccess);
            }
        }
        #endregion
        /// <summary>
        /// Goes through the base class's UpdateSerial; the override of DoUpdateSerial below holds
        /// the table-specific statement.
        /// </summary>
        public bool Update(IWorkDayHistory history)
        {
            return this.UpdateSerial(history);
        }

        /// <summary>
        /// Updates every ORM-mapped WorkDayHistory property on the row whose Identifier matches,
        /// within the caller's handle, and returns DBOptService.Update's own result. The table
        /// comes from GetMainField, while the column set comes from the property map registered
        /// under classFullName.
        /// </summary>
        protected override bool DoUpdateSerial(IWorkDayHistory workDayHistory, DBOptHandle handle)
        {
            if (workDayHistory == null)
            {
                throw new ArgumentNullException("workDayHistory");
            }

            bool res = false;

            DBFieldInfo dataFI = this.GetMainField();

            Dictionary<string, DBFieldInfo> props = OrmMapService.GetPropertyMapInfo(this.classFullName, dataFI.Table);
            Dictionary<string, DbParameter> sqlParams =
                OrmMapService.GetUpdateParams(typeof(WorkDayHistory), props, workDayHistory);

            QuerySentence sentence = new QuerySentence();
            DbParameter[] cmpParams = new DbParameter[1];
            cmpParams[0] = sentence.AddCondition(LogicOptType.And, DBCompareOpt.Equal, dataFI, workDayHistory.Identifier);

            res = DBOptService.Update(handle, sqlParams, sentence, dataFI.Table, cmpParams);
            return res;
        }

        /// <summary>
        /// Builds a new description of the string Identifier column of the WorkDayHistory table on
        /// each call, so lookups by id do not depend on the ORM mapping.
        /// </summary>
        private DBFieldInfo GetMainField()
        {
            return new DBFieldInfo
            {
                Column = this.identifierColumn,
                DataType = DbType.String,
                Table = this.tableName
            };
        }
    }
}
