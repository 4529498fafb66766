/*
 * Stores and reads user log rows through the ORM mapping registered under ClassFullName, resolving
 * table and column names from property keys on every call instead of writing SQL names directly.
 * Each method builds a QuerySentence, attaches parameterised conditions that AddCondition returns,
 * and passes both to DBOptService. Reads come back as a DataTable that is either wrapped in
 * LogContainer or mapped into one UserLogInfo. Exceptions are logged and swallowed unless
 * ExceptionHelper rates them critical, in which case they are rethrown. Swallowed failures surface
 * as null, false or 0.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.DataBaseService;
using Quavito.Hematology.OrmMaping;
using Quavito.Hematology.UserLogService;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Repositories
{
    internal class LogRepository : BaseRepository, ILogRepository
    {
        /// <summary>
        /// Mapping key passed to every OrmMapService call here, so it must match the name the
        /// mapping was registered under.
        /// </summary>
        private const string ClassFullName = "Quavito.Hematology.CommonTypes.UserLogInfo";

        /// <summary>
        /// Property names that GetDBfieldInfo turns into real table and column names; the Id column
        /// is also the one Save strips before inserting.
        /// </summary>
        private const string IdentifierColumn = "Id";

        private const string LogTypeColumn = "LogType";

        private const string DateColumn = "RecordTime";

        private const string LevelColumn = "Level";

        #region 构造函数

        public LogRepository(int cacheSize, string conStr, string dataPath)
            : base(conStr, dataPath)
        {
            // BufferPool is inherited; no other method in this class reads or writes it.
            BufferPool = new LruCache(cacheSize, cacheSize);
        }
        #endregion

        #region ILogRepository

        /// <summary>
        /// The log rows hold no source column, so no source is known.
        /// </summary>
        public IEnumerable<string> QueryAllSource
        {
            // A fresh empty array on each call, so callers can enumerate the result without a null
            // check.
            get { return new string[0]; }
        }

        /// <summary>
        /// Keeps about the newest capcity identifiers by reading max(Id) and deleting every row
        /// whose Id is below maxId - capcity + 1. For example, with max 1000 and capcity 200 it
        /// deletes Id &lt; 801, leaving 801..1000. Returns 1 when Delete reports success and 0
        /// otherwise, including an empty table or a swallowed DbException. Other exception types
        /// are not caught here.
        /// </summary>
        public int DeleteRedundantLog(int capcity)
        {
            var result = false;
            DBOptHandle dbHandle = null;
            try
            {
                // One read-write handle carries both the max query and the delete; FinishOperated
                // ends it on the normal path and ProcessException on the DbException path.
                dbHandle = DBOptService.BeginOperating(DBOptType.ReadAndWirte, ConStr);
                var dbFieldInfo = OrmMapService.GetDBfieldInfo(ClassFullName, IdentifierColumn);
                var selectStce = new QuerySentence(string.Format("max({0})", dbFieldInfo.Column), dbFieldInfo.Table);

                // get the max identifier
                var maxIdTable = DBOptService.Find(dbHandle, selectStce);
                // On an empty table, max() yields NULL, which arrives as DBNull. The delete is
                // then skipped and 0 is returned. The cast below expects the provider to hand back
                // an Int64.
                if (maxIdTable != null && maxIdTable.Rows.Count == 1 && maxIdTable.Rows[0][0] != DBNull.Value)
                {
                    // delete by the max identifier, to reduce capcity.
                    var maxId = (long)maxIdTable.Rows[0][0];
                    // A sentence with no select list, used only to build the WHERE clause. The
                    // parameter AddCondition returns must be passed to Delete together with it.
                    var whereStce = new QuerySentence();
                    var deleteIdCondition =
                        whereStce.AddCondition(LogicOptType.And, DBCompareOpt.LessThan, dbFieldInfo,
                                              maxId - capcity + 1);
                    result = DBOptService.Delete(dbHandle, whereStce, dbFieldInfo.Table,
                                                             new DbParameter[] { deleteIdCondition });
                }
                DBOptService.FinishOperated(dbHandle);
            }
            catch (DbException ex)
            {
                DBOptService.ProcessException(dbHandle);
                GenericLogger<TraceLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return 0;
            }

            // Maps the bool to 1 or 0; the value is not a count of deleted rows.
            if (result == false)
            {
                return 0;
            }
            return 1;
        }

        /// <summary>
        /// Selects every column of the rows whose identifier equals id and wraps the resulting
        /// table in a LogContainer. Returns null after a non-critical exception.
        /// </summary>
        public LogContainer Query(int id, LogColumn columns)
        {
            var dbFieldInfo = OrmMapService.GetDBfieldInfo(ClassFullName, IdentifierColumn);
            var stce = new QuerySentence("*", dbFieldInfo.Table);
            var whereConditions = new List<DbParameter>();
            // The condition is registered in the sentence and also returned as a parameter; both
            // must reach SingleFind, or the placeholder has no value.
            whereConditions.Add(stce.AddCondition(LogicOptType.And, DBCompareOpt.Equal, dbFieldInfo, id));

            try
            {
                var queryTable = DBOptService.SingleFind(ConStr, stce, whereConditions.ToArray());
                return new LogContainer(queryTable);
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
        }

        /// <summary>
        /// Returns only Id and LogType for rows whose RecordTime lies in (start, ending] and whose
        /// Level is at most level, newest first. For example, with start 08:00 and ending 09:00, a
        /// 09:00 row is included and an 08:00 row is not.
        /// </summary>
        public LogContainer Query(int id, LogType type, DateTime start, DateTime ending, LogColumn columns, int level, string source)
        {
            var idFieldInfo = OrmMapService.GetDBfieldInfo(ClassFullName, IdentifierColumn);
            var typeFieldInfo = OrmMapService.GetDBfieldInfo(ClassFullName, LogTypeColumn);
            var startTime = OrmMapService.GetDBfieldInfo(ClassFullName, DateColumn);
            //和前台查询条件分开
            var levelTime = OrmMapService.GetDBfieldInfo(ClassFullName, LevelColumn);
            var whereConditions = new List<DbParameter>();
            // Only two columns are selected, so this container carries identifiers and types, not
            // full rows.
            var stce = new QuerySentence(idFieldInfo.FullField + ", " + typeFieldInfo.FullField, idFieldInfo.Table);
            whereConditions.Add(stce.AddCondition(LogicOptType.And, DBCompareOpt.BiggerThan, startTime, start));
            whereConditions.Add(stce.AddCondition(LogicOptType.And, DBCompareOpt.LessOrEqual, startTime, ending));
            whereConditions.Add(stce.AddCondition(LogicOptType.And, DBCompareOpt.LessOrEqual, levelTime, level));
            stce.AddSortOrder(startTime.FullField, DBSortOrder.Des);
            try
            {
                var queryTable = DBOptService.SingleFind(ConStr, stce, whereConditions.ToArray());
                return new LogContainer(queryTable);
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
        }

        /// <summary>
        /// Orders by RecordTime descending, limits the result to one row, and maps that row through
        /// OrmMapService into a UserLogInfo before converting it. Returns null for an empty table
        /// or after a non-critical exception.
        /// </summary>
        public ILogInfo QueryLastRecord(string source)
        {
            var dbFieldInfo = OrmMapService.GetDBfieldInfo(ClassFullName, IdentifierColumn);
            var stce = new QuerySentence("*", dbFieldInfo.Table);
            var timeFieldInfo = OrmMapService.GetDBfieldInfo(ClassFullName, DateColumn);
            stce.AddSortOrder(timeFieldInfo.FullField, DBSortOrder.Des);
            // With the limit of one, the row-count check below only fails when the table is empty.
            stce.AddQueryCount(1);
            try
            {
                var queryTable = DBOptService.SingleFind(ConStr, stce);
                if (queryTable != null && queryTable.Rows.Count == 1)
                {
                    var info = new UserLogInfo();
                    OrmMapService.SetObjectValues(typeof(UserLogInfo), ClassFullName, info, queryTable.Rows[0]);
                    return info.ToLogInfo();
                }
                return null;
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
        }

        /// <summary>
        /// Wraps the ILogInfo in a UserLogInfo, builds a column-to-parameter dictionary from the
        /// mapping, and inserts one new row. Returns the insert result, or false after a
        /// non-critical exception.
        /// </summary>
        public bool Save(ILogInfo log)
        {
            var result = false;
            var sw = new Stopwatch();
            sw.Start();
            try
            {
                var idFieldInfo = OrmMapService.GetDBfieldInfo(ClassFullName, IdentifierColumn);
                var originToDbColumnMap = OrmMapService.GetPropertyMapInfo(ClassFullName, idFieldInfo.Table);
                var paramsDic = OrmMapService.GetUpdateParams(typeof(UserLogInfo), originToDbColumnMap,
                                                                             new UserLogInfo(log));
                // The identifier is removed so the insert supplies no Id value.
                paramsDic.Remove(idFieldInfo.Column);
                result = DBOptService.SingleInsert(ConStr, paramsDic, idFieldInfo.Table);
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return false;
            }
            finally
            {
                sw.Stop();
                // Elapsed time is traced only on failure, including the exception path, because
                // result is still false there.
                if (!result)
                {
                    GenericLogger<TraceLogger>.RecordInfo("LogRepository.Save : sw = {0}", sw.ElapsedMilliseconds);
                }
            }
            return result;
        }

        public bool Update(ILogInfo log)
        {
            // Delegates to Save, so each call inserts a new row rather than changing an existing
            // one.
            return Save(log);
        }
        #endregion
    }
}
