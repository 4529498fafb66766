/*
 * Sample queries for the repository: each method builds a read-only database query from a work
 * day, a query condition or a reference sample, and turns the resulting rows into sample
 * identifiers or counts. The identifier lists are wrapped in ARContainer instances, each also
 * given this class's Query method group, so callers receive containers rather than loaded samples.
 * Handle-based queries open a read-only handle with BeginOperating, pass the parameters that
 * AddCondition returned to Find, and then call FinishOperated, or ProcessException if anything
 * throws. On failure the methods log the exception and rethrow only critical exceptions; otherwise
 * they return null or zero. Each timed method writes a trace entry when its Stopwatch reaches
 * LongOptTimeThreshold, and some also write one when they fail.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Data;
using System.Data.Common;
using System.Linq;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.DataBaseService;
using Quavito.Hematology.Logger;
using Quavito.Hematology.OrmMaping;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Repositories
{
    /// <summary>
    /// 样本数据仓储实现类。
    /// <remarks>
    /// <para>版本历史</para>
    /// <list type="table">
    /// <listheader><term>Version</term><description>Comments</description></listheader>
    /// <item><term>1.0</term><description>新建</description></item>
    /// </list>
    /// </remarks>
    /// </summary>
    internal partial class SampleRepository : ARBaseRepository<ISample, SampleModifiedInfo>, ISampleRepository, ISampleStatisticRepository
    {
        /// <summary>
        /// 根据业务日定义，从数据库中查询样本。
        /// </summary>
        /// <param name="workDay">业务日定义。</param>
        /// <returns>根据时间条件查询得到的标本。</returns>
        public ARContainer<ISample> Query(WorkDay workDay)
        {
            // The argument is checked before the Stopwatch starts, so a null work day throws to
            // the caller and leaves no trace entry.
            if (workDay == null)
            {
                throw new ArgumentNullException("workDay");
            }

            // These locals are declared outside the try block so that the finally block can write
            // their final values to the trace log.
            Stopwatch sw = new Stopwatch();
            DBOptHandle handle = null;
            DataTable dt = null;
            bool isSuccess = false;
            try
            {
                sw.Start();
                // Only the Table of this field info is used below, to name the table that both
                // query sentences read from.
                DBFieldInfo sampleInfo = new DBFieldInfo() { Column = this.dbIdColumn, Table = this.sampleTable, DataType = DbType.String };
                // The outer sentence selects only the id column. The time conditions are attached
                // to it later as one nested group.
                QuerySentence selete = new QuerySentence(this.dbIdColumn, sampleInfo.Table);

                // The handle must be closed with FinishOperated on success. On any exception it
                // goes to ProcessException in the catch block instead.
                handle = DBOptService.BeginOperating(DBOptType.OnlyRead, ConStr);

                List<DbParameter> parameters = new List<DbParameter>();

                DBFieldInfo timedbField = OrmMapService.GetDBfieldInfo(this.sampleInfoClassFullName, this.dbSampleCreateTimeColumn);
                QuerySentence startTimeSentence = new QuerySentence(this.dbIdColumn, sampleInfo.Table);
                // AddCondition returns the DbParameter for the value it binds. Every returned
                // parameter must be collected and passed to Find, or the query would be missing
                // its bound values.
                parameters.Add(startTimeSentence.AddCondition(LogicOptType.And, DBCompareOpt.BiggerOrEqual,
                                                                                  timedbField, workDay.StartTime));
                // The range is half-open, StartTime inclusive and EndTime exclusive. For a day of
                // 08:00 to 08:00 the next morning, a sample created exactly at the closing 08:00
                // belongs only to the following day.
                parameters.Add(startTimeSentence.AddCondition(LogicOptType.And, DBCompareOpt.LessThan,
                                                                                timedbField, workDay.EndTime));
                selete.AddCondition(LogicOptType.And, startTimeSentence);

                dt = DBOptService.Find(handle, selete, parameters.ToArray());
                DBOptService.FinishOperated(handle);

                // A null table gives a null container, which leaves isSuccess false and forces the
                // trace entry. The cast to string throws on a DBNull id; that exception is caught
                // and the method returns null.
                var rows = dt == null ? null : GetRows(dt);
                // Distinct keeps each identifier once even if several rows carry the same id.
                List<string> identifiers = rows == null ? null : rows.Select(r => (string)r[this.dbIdColumn]).Distinct().ToList();
                ARContainer<ISample> samples = identifiers == null ? null : new ARContainer<ISample>(identifiers, Query);
                isSuccess = samples != null;

                return samples;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                // The handle may still be null here if BeginOperating itself threw.
                DBOptService.ProcessException(handle);

                // Only critical exceptions are rethrown; all others end as a null result, so
                // callers must handle null.
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }

                return null;
            }
            finally
            {
                sw.Stop();
                // The trace entry is written when the query failed or was slow, so normal fast
                // queries leave no trace.
                bool tooSlow = sw.ElapsedMilliseconds >= LongOptTimeThreshold;
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess || tooSlow,
                    "SampleRepository.Query:fail or unexpected, workDay is {0}, sw is {1}, handle is {2}, dt is {3}, isSuccess is {4}.",
                    workDay, sw.ElapsedMilliseconds, handle, dt, isSuccess);
            }
        }

        /// <summary>
        /// 根据指定样本信息，从数据库中查询样本。
        /// </summary>
        /// <param name="workDay">业务日定义。</param>
        /// <param name="sampleID">样本ID。</param>
        /// <param name="projectType">检测项目类型。</param>
        /// <returns>根据条件，从数据库中查询到的样本。</returns>
        public ISample Query(WorkDay workDay, string sampleID, ItemType projectType)
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();
            // These are property names that OrmMapService resolves to database fields, not raw
            // column names.
            string sampleIDCloumName = "SampleID";
            string itemTypeColumnName = "ItemType";

            Sample se = null;
            // This setup runs outside the try block, so an exception here reaches the caller
            // without being logged.
            DBFieldInfo sampleInfo = new DBFieldInfo();
            sampleInfo.Column = dbIdColumn;
            sampleInfo.Table = sampleTable;
            sampleInfo.DataType = DbType.String;
            QuerySentence selete = new QuerySentence(dbIdColumn, sampleInfo.Table);
            DBOptHandle handle = null;
            try
            {
                handle = DBOptService.BeginOperating(DBOptType.OnlyRead, ConStr);

                List<DbParameter> ps = new List<DbParameter>();

                DBFieldInfo timedbField = OrmMapService.GetDBfieldInfo(sampleInfoClassFullName, dbSampleCreateTimeColumn);
                QuerySentence startTimeSentence = new QuerySentence(dbIdColumn, sampleInfo.Table);
                ps.Add(startTimeSentence.AddCondition(LogicOptType.And, DBCompareOpt.BiggerOrEqual,
                                                                                  timedbField, workDay.StartTime));
                ps.Add(startTimeSentence.AddCondition(LogicOptType.And, DBCompareOpt.LessThan,
                                                                                timedbField, workDay.EndTime));
                // The time range matches the first overload. Sample ID and item type are then
                // ANDed directly onto the outer sentence.
                selete.AddCondition(LogicOptType.And, startTimeSentence);

                DBFieldInfo nonDefaultTubeInfoSampleDBField = OrmMapService.GetDBfieldInfo(sampleInfoClassFullName, sampleIDCloumName);
                ps.Add(selete.AddCondition(LogicOptType.And, DBCompareOpt.Equal, nonDefaultTubeInfoSampleDBField, sampleID));

                DBFieldInfo itemType = OrmMapService.GetDBfieldInfo(sampleInfoClassFullName, itemTypeColumnName);
                ps.Add(selete.AddCondition(LogicOptType.And, DBCompareOpt.Equal, itemType, projectType));

                DataTable dt = DBOptService.Find(handle, selete, ps.ToArray());

                DBOptService.FinishOperated(handle);
                // Exactly one matching row is required. Zero rows or several ambiguous rows both
                // return null.
                if (dt != null && dt.Rows.Count == 1)
                {
                    // The sample is obtained through BufferPool by its id, with QuerySample also
                    // passed in. If the result is not a Sample, the cast throws and the catch
                    // block returns null.
                    se = (Sample)BufferPool.GetObject(dt.Rows[0][dbIdColumn], QuerySample);
                }

                return se;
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
                sw.Stop();
                bool isTooSlow = sw.ElapsedMilliseconds >= LongOptTimeThreshold;
                // Unlike the first overload, this one writes a trace entry only for slow queries,
                // not for failures.
                if (isTooSlow)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "SampleRepository.QuerySample(date, sampleID) : sw = {0}, startTime = {1}, endTime = {2}, sampleID = {3}, (se == null) = {4}",
                        sw.ElapsedMilliseconds, workDay.StartTime, workDay.EndTime, sampleID, se == null);
                }
            }
        }

        /// <summary>
        /// 根据指定条件查询。
        /// </summary>
        /// <param name="condition">查询条件。只有样本号、PatientID/PatientName和应用时间有效、其他参数条件无效。</param>
        /// <returns>根据条件，从数据库中查询到的样本。</returns>
        public ARContainer<ISample> Query(DBQueryCondition condition)
        {
            List<string> identifiesr = new List<string>();
            // An empty orders list means the query asks for no grouping. The method never returns
            // null; a failed query leaves the container's identifier list empty.
            ARContainer<ISample> samples = new ARContainer<ISample>(identifiesr, Query);
            var dt = this.QueryOrderFieldsTable(condition, QueryType.General, new List<List<SampleOrderField>>());
            if (dt != null)
            {
                // ToString turns a DBNull id into an empty string instead of throwing. Distinct
                // removes ids repeated across rows.
                identifiesr.AddRange(dt.Select().Select(p => p[this.dbIdColumn].ToString()).Distinct().ToList());
            }

            return samples;
        }

        /// <summary>
        /// 根据指定的查询条件及排序条件进行分组查询。
        /// </summary>
        /// <param name="condition">查询条件。只有IDType、样本号、PatientID、应用时间有效、其他参数条件无效。</param>
        /// <param name="orders">根据条件查询。</param>
        /// <returns><see cref="GroupARContainer"/> 类型集合。</returns>
        public List<GroupARContainer> GroupQuery(DBQueryCondition condition, List<List<SampleOrderField>> orders)
        {
            List<GroupARContainer> containers = new List<GroupARContainer>();
            // The same table is filtered once per order group. If the query fails, the result is
            // an empty list, not one empty entry per group.
            var dt = this.QueryOrderFieldsTable(condition, QueryType.General, orders);
            if (dt != null)
            {
                foreach (var group in orders)
                {
                    var temp = new GroupARContainer();
                    // DataTable.Select with a null filter returns every row, sorted by this
                    // group's order string and direction.
                    var rows = dt.Select(null, this.GetOrderStr(group, condition.IsDesc));
                    var allSampleIds = rows.Select(p => p[this.dbIdColumn].ToString());

                    // A danger sample that has already been reported or audited in any of the four
                    // listed ways is not classed as danger. For example, a danger row in the
                    // Reported state instead falls through to STAT, ASAP or General.
                    var danger = dt.Select(string.Format("{0}=true and {1}<>{2} and {1}<>{3} and {1}<>{4} and {1}<>{5} ", this.isDangerColumn, this.sampleStateColumn, (int)SampleState.Reported, (int)SampleState.AutoAudited, (int)SampleState.MicroCheckAudited, (int)SampleState.ManualAudited), this.GetOrderStr(group, condition.IsDesc));
                    var dangerSampleIds = danger.Select(p => p[this.dbIdColumn].ToString());

                    // TAT alarm excludes only the Reported state, not the audited states, and
                    // needs the danger flag to be false.
                    var tatAlarm = dt.Select(string.Format("{0}=false and {1}<>{2} and {3}={4} ", this.isDangerColumn, this.sampleStateColumn, (int)SampleState.Reported, this.tATStateColumn, (int)TATState.Fail), this.GetOrderStr(group, condition.IsDesc));
                    var tatAlarmSampleIds = tatAlarm.Select(p => p[this.dbIdColumn].ToString());

                    // Each row holds a single TAT state value, so the warning set never overlaps
                    // the alarm set.
                    var tatWarning = dt.Select(string.Format("{0}=false and {1}<>{2} and {3}={4} ", this.isDangerColumn, this.sampleStateColumn, (int)SampleState.Reported, this.tATStateColumn, (int)TATState.Warning), this.GetOrderStr(group, condition.IsDesc));
                    var tatWarningSampleIds = tatWarning.Select(p => p[this.dbIdColumn].ToString());

                    var stat = dt.Select(this.GetEmergencyFilterExpression("STAT"), this.GetOrderStr(group, condition.IsDesc));
                    // The categories take precedence in this order: Danger, then TAT alarm, then
                    // TAT warning, then STAT, then ASAP. Each later set subtracts the ids of every
                    // earlier one, so each id lands in only one category.
                    var statSampleIds = stat.Select(p => p[this.dbIdColumn].ToString()).Except(dangerSampleIds).Except(tatAlarmSampleIds).Except(tatWarningSampleIds);

                    var asap = dt.Select(this.GetEmergencyFilterExpression("ASAP"), this.GetOrderStr(group, condition.IsDesc));
                    var asapSampleIds = asap.Select(p => p[this.dbIdColumn].ToString()).Except(dangerSampleIds).Except(tatAlarmSampleIds).Except(tatWarningSampleIds).Except(statSampleIds);

                    // General is whatever is left after the five special categories are removed.
                    // Except keeps the first-seen order of the sorted rows, so each list stays in
                    // the group's sort order.
                    temp.General = new ARContainer<ISample>(allSampleIds.Except(dangerSampleIds).Except(tatAlarmSampleIds).Except(tatWarningSampleIds).Except(statSampleIds).Except(asapSampleIds).Distinct().ToList(), Query);
                    // The LINQ chains above are only evaluated here, at ToList, so each group's
                    // six lists are built fresh from its own sorted rows.
                    temp.Danger = new ARContainer<ISample>(dangerSampleIds.Distinct().ToList(), Query);
                    temp.TATAlarm = new ARContainer<ISample>(tatAlarmSampleIds.Distinct().ToList(), Query);
                    temp.TATWarning = new ARContainer<ISample>(tatWarningSampleIds.Distinct().ToList(), Query);
                    temp.STAT = new ARContainer<ISample>(statSampleIds.Distinct().ToList(), Query);
                    temp.ASAP = new ARContainer<ISample>(asapSampleIds.Distinct().ToList(), Query);

                    // One GroupARContainer is added per order group, in the same order as the
                    // orders list.
                    containers.Add(temp);
                }
            }

            return containers;
        }

        /// <summary>
        /// 查询与指定样本相匹配的历史样本。
        /// <remarks>设计文档中的实现如下：
        /// SELECT Sample.Identifier, Test.AnalyseTime 
        /// FROM Sample, Test
        /// WHERE (Sample.PatientID = ?) and (Sample.PatientName = ?) and (Sample.PatientLastName = ?) and
        ///       (Test.ResultType = ?) and (Sample.State != ?) and (Sample.Id != ?) and (Sample.Id = Test.SampleId)
        /// 具体实现考虑到了性能优化，采用以下查询方式：
        /// SELECT Sample.Identifier, Test.AnalyseTime 
        /// FROM Sample, Test
        /// WHERE (Sample.State != ?) and (Sample.PatientID = ?) and (Sample.PatientName = ?) and (Sample.PatientLastName = ?) and
        ///        (Sample.Identifier != ?) and (Sample.Identifier = Test.SampleKey) and (Test.ResultType = ?)
        /// </remarks>
        /// </summary>
        /// <param name="sample">指定样本。</param>
        /// <returns>查询得到的匹配样本集合。</returns>
        public ARContainer<ISample> QueryHistorySamples(ISample sample)
        {
            if (sample == null)
            {
                throw new ArgumentNullException("sample");
            }

            Stopwatch sw = new Stopwatch();
            sw.Start();
            PatientIdentifier identifier = null;
            DateTime? analyzeTime = null;
            bool isSuccess = false;
            try
            {
                PatientInfo patientInfo = sample.PatientInfo;
                identifier = new PatientIdentifier(patientInfo.PatientID, patientInfo.PatientName, patientInfo.PatientLastName);
                // A sample with no patient identity or no analyze time has no history. Both cases
                // return an empty container and count as success, not failure.
                if (identifier.IsEmpty)
                {
                    isSuccess = true;
                    return new ARContainer<ISample>(new List<string>(), this.Query);
                }

                analyzeTime = sample.SampleAnalyzeTime;
                if (analyzeTime == null)
                {
                    isSuccess = true;
                    return new ARContainer<ISample>(new List<string>(), this.Query);
                }

                // Every value is bound as a parameter, and the sample's own identifier is excluded
                // from the results.
                const string PatientIdCondition = " AND (Sample.[PatientID] = @PatientID)";
                const string FistName = " AND (Sample.[PatientName] = @PatientName)";
                const string LastName = "AND (Sample.[PatientLastName] = @PatientLastName)";
                string sql = "SELECT DISTINCT Sample.[Identifier],Test.[AnalyseTime] " +
                                         "FROM Sample, Test " +
                                         "WHERE (Sample.[SampleState] != @InOrderState)"
                                        + PatientIdCondition + FistName + LastName +
                                        " AND (Sample.[Identifier] != @SampleIdentifierKey) " +
                                        "AND (Sample.[Identifier] = Test.[SampleKey]) " +
                                        "AND (Test.[ResultType] = @ResultTypeMatch)";
                // SingleFind takes the connection string directly, so there is no handle to
                // finish, and the catch block does not call ProcessException.
                DataTable dt = DBOptService.SingleFind(ConStr, sql,
                                                    DataAccess.CreateParameter("@InOrderState", DbType.Int32, (int)SampleState.Initial),
                                                    DataAccess.CreateParameter("@PatientID", DbType.String, identifier.PatientID),
                                                    DataAccess.CreateParameter("@PatientName", DbType.String, identifier.FirstName),
                                                    DataAccess.CreateParameter("@PatientLastName", DbType.String, identifier.LastName),
                                                    DataAccess.CreateParameter("@SampleIdentifierKey", DbType.String, sample.Identifier),
                                                    DataAccess.CreateParameter("@ResultTypeMatch", DbType.Int32, ResultType.Matched));

                Dictionary<string, DateTime> samples = new Dictionary<string, DateTime>();
                if (dt != null && dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // The row is read through dbIdColumn, which must match the selected
                        // Identifier column or the lookup throws and the method returns null.
                        string identifiers = (string)dt.Rows[i][this.dbIdColumn];
                        // One sample can join several Test rows. Rows with a null AnalyseTime are
                        // skipped.
                        DateTime? temptime = dt.Rows[i]["AnalyseTime"] is DBNull ? default(DateTime?) : (DateTime?)dt.Rows[i]["AnalyseTime"];
                        if (temptime != null)
                        {
                            DateTime realtime = temptime.Value;
                            // Only the latest analysis time for each identifier is kept.
                            if (!samples.ContainsKey(identifiers) || samples[identifiers] < realtime)
                            {
                                samples[identifiers] = realtime;
                            }
                        }
                    }
                }

                // The filter uses each sample's latest time. For a current sample analyzed at
                // 10:00, a match with tests at 09:00 and 11:00 is stored as 11:00 and excluded.
                // The survivors are ordered newest first.
                var identifies = samples.OrderByDescending(p => p.Value).Where(p => p.Value < analyzeTime.Value).Select(p =>
                                                                                                         p.Key).ToList();
                isSuccess = true;
                return new ARContainer<ISample>(identifies, this.Query);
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
                bool tooSlow = sw.ElapsedMilliseconds >= LongOptTimeThreshold;
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess || tooSlow,
                    "SampleRepository.QueryHistorySamples:fail or unexpected, sample is {0}, identifier is {1}, analyzeTime is {2}, isSuccess is {3}, sw.ElapsedMilliseconds is {4}.",
                    sample, identifier, analyzeTime, isSuccess,
                    sw.ElapsedMilliseconds);
            }
        }

        /// <summary>
        /// 查询相似样本。
        /// </summary>
        /// <param name="condition">查询条件。只有样品查询时间、样品ID类型、样本号、PatientID有效、其他参数条件无效。</param>
        /// <param name="orders">分组信息，如果相似样本比分组数少返回时相同数量分组信息。</param>
        /// <returns>相似样本集合，如果样本数不足三人，相似样本为样本本身列表。</returns>
        public List<ARContainer<ISample>> QuerySimilarSamples(DBQueryCondition condition, List<List<SampleOrderField>> orders)
        {
            // Similar-sample and advance-sample queries share one overload and differ only in the
            // flag passed to it.
            return this.QuerySimilarSamples(condition, orders, false);
        }

        /// <summary>
        /// 查询上一孔及下一孔样本。
        /// </summary>
        /// <param name="condition">查询条件。只有样品查询时间、样品ID类型、样本号、PatientID有效、其他参数条件无效。</param>
        /// <param name="orders">分组信息，如果相似样本比分组数少返回时相同数量分组信息。</param>
        /// <returns>上一孔及下一孔样本集合，如果样本数不足三人，上一孔及下一孔样本为样本本身列表。</returns>
        public List<ARContainer<ISample>> QueryAdvanceSamples(DBQueryCondition condition, List<List<SampleOrderField>> orders)
        {
            return this.QuerySimilarSamples(condition, orders, true);
        }

        /// <summary>
        /// 查询同一天样本数量。
        /// </summary>
        /// <param name="condition">当前样本查询条件。</param>
        /// <returns>样本数量。</returns>
        public int QuerySampleCountByQCRetrospect(DBQueryCondition condition)
        {
            if (condition == null)
            {
                throw new ArgumentNullException("condition");
            }

            Stopwatch sw = new Stopwatch();
            bool queryFail = false;
            int rowCount = 0;
            int sampleCount = 0;

            bool hasError = false;

            try
            {
                sw.Start();
                // The condition is cloned so that clearing Condition does not change the caller's
                // object. The trace entry then logs this clone.
                condition = (DBQueryCondition)condition.Clone();
                condition.Condition = null;
                List<DbParameter> queryArguments = new List<DbParameter>();
                // The SQL builder fills queryArguments as it builds the statement. An empty
                // statement returns zero, and the finally block still logs it.
                string querySql = this.GetQueryByQCRetrospectSql(condition, queryArguments, true);
                if (string.IsNullOrEmpty(querySql))
                {
                    return 0;
                }

                // The query is expected to return the count as a scalar in the first column of the
                // first row.
                DataTable sampleIDsTable = DBOptService.SingleFind(ConStr, querySql, queryArguments.ToArray());

                queryFail = sampleIDsTable == null;
                hasError |= queryFail;

                rowCount = sampleIDsTable == null ? 0 : sampleIDsTable.Rows.Count;

                // A null table or an empty result is recorded as an error but still returns zero,
                // so zero can mean either no samples or a failed query.
                hasError |= rowCount <= 0;

                DataRow row = rowCount <= 0 ? null : sampleIDsTable.Rows[0];

                // Convert.ToInt32 throws on a DBNull count. The catch block then sets hasError and
                // returns zero.
                sampleCount = row == null ? 0 : Convert.ToInt32(row[0]);

                return sampleCount;
            }
            catch (Exception ex)
            {
                hasError = true;

                GenericLogger<ExceptionLogger>.RecordInfo(ex);

                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }

                return 0;
            }
            finally
            {
                sw.Stop();

                // This method writes a trace entry on every call, not only on failures or slow
                // queries.
                GenericLogger<TraceLogger>.RecordInfo(
                   "SampleRepository.QuerySampleCountByQCRetrospect:finished, condition is {0}, sw is {1}, queryFail is {2}, rowCount is {3}, sampleCount is {4}, hasError is {5}.",
                   condition,
                   sw.ElapsedMilliseconds,
                   queryFail,
                   rowCount,
                   sampleCount,
                   hasError);
            }
        }

        /// <summary>
        /// 查询同一批试剂的样本数量。
        /// </summary>
        /// <param name="condition">当前样本查询条件。</param>
        /// <returns>样本数量。</returns>
        public int QuerySampleCountByReagentRetrospect(DBQueryCondition condition)
        {
            if (condition == null)
            {
                throw new ArgumentNullException("condition");
            }

            Stopwatch sw = new Stopwatch();
            bool queryFail = false;
            int rowCount = 0;
            int sampleCount = 0;

            bool hasError = false;

            try
            {
                sw.Start();
                // This method mirrors the QC count method and differs only in using the reagent
                // SQL builder. Cloning again keeps the caller's condition unchanged.
                condition = (DBQueryCondition)condition.Clone();
                condition.Condition = null;
                List<DbParameter> queryArguments = new List<DbParameter>();
                string querySql = this.GetQueryByReagentRetrospectSql(condition, queryArguments, true);
                if (string.IsNullOrEmpty(querySql))
                {
                    return 0;
                }

                DataTable sampleCounts = DBOptService.SingleFind(ConStr, querySql, queryArguments.ToArray());

                queryFail = sampleCounts == null;
                hasError |= queryFail;

                rowCount = sampleCounts == null ? 0 : sampleCounts.Rows.Count;

                // As with the QC count, zero rows counts as an error, yet the caller only receives
                // zero.
                hasError |= rowCount <= 0;

                DataRow row = rowCount <= 0 ? null : sampleCounts.Rows[0];

                // Only the first column of the first row is read; any further rows are ignored.
                sampleCount = row == null ? 0 : Convert.ToInt32(row[0]);

                return sampleCount;
            }
            catch (Exception ex)
            {
                hasError = true;

                GenericLogger<ExceptionLogger>.RecordInfo(ex);

                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }

                return 0;
            }
            finally
            {
                sw.Stop();

                // This trace entry is also written on every call, including the early return for
                // empty SQL.
                GenericLogger<TraceLogger>.RecordInfo(
                   "SampleRepository.QuerySampleCountByReagentRetrospect:finished, condition is {0}, sw is {1}, queryFail is {2}, rowCount is {3}, sampleCount is {4}, hasError is {5}.",
                   condition,
                   sw.ElapsedMilliseconds,
                   queryFail,
                   rowCount,
                   sampleCount,
                   hasError);
            }
        }
    }
}
