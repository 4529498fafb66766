/*
 * Builds and runs database reads for samples: queries by QC or reagent retrospect conditions, a
 * count of fuzzily matched samples, a total sample count, per-work-day counts split by the danger
 * flag, and the newest sample identifiers. It also updates and deletes a single sample, and
 * empties the sample graphic cache. The query methods that use a DBOptHandle open it read-only,
 * run Find, then call FinishOperated before any in-memory processing. On an exception they log it,
 * pass the handle to ProcessException, rethrow critical exceptions and otherwise return an empty
 * list, 0 or null. Update and Delete apply snapshot-based diff helpers, and only a successful
 * result touches the caches or raises the sample events.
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

using TraceLogger = Quavito.Hematology.Logger.TraceLogger;

namespace Quavito.Hematology.Repositories
{
    internal partial class SampleRepository : ARBaseRepository<ISample, SampleModifiedInfo>, ISampleRepository, ISampleStatisticRepository, IDisposable
    {
        #region ISampleRepository 成员

        /// <summary>
        /// 按质控复查条件查询样本信息
        /// </summary>
        /// <param name="condition">检索条件对象<see cref="DBQueryCondition"/></param>
        /// <param name="orders">排序依据序列</param>
        /// <returns>满足条件的样本信息对象序列</returns>
        public List<ARContainer<ISample>> QuerySamplesByQCRetrospect(DBQueryCondition condition,
            List<List<SampleOrderField>> orders)
        {
            // Both argument checks run before the try block, so a null argument throws without
            // writing the trace log in the finally block.
            if (condition == null)
            {
                throw new ArgumentNullException("condition");
            }

            if (orders == null)
            {
                throw new ArgumentNullException("orders");
            }

            Stopwatch sw = new Stopwatch();
            DBOptHandle optHandle = null;
            // Stays false on every path except the full successful one, including the early return
            // for empty SQL, so the finally log shows false there.
            bool isSuccess = false;
            try
            {
                sw.Start();
                List<DbParameter> queryParams = new List<DbParameter>();
                // The builder appends the DbParameter objects to queryParams while it composes the
                // SQL, so the list must be passed in empty and used unchanged by Find below.
                string selectSQL = GetQueryByQCRetrospectSql(condition, queryParams, false);
                // An empty SQL string means there is nothing to query, so an empty list is
                // returned without opening a database operation.
                if (String.IsNullOrEmpty(selectSQL))
                {
                    return new List<ARContainer<ISample>>();
                }

                // Test & Sample 一对一方式需要处理查询结果集需要双联IDentity以供创建Sample和可能的分拆Test
                optHandle = DBOptService.BeginOperating(DBOptType.OnlyRead, ConStr);
                DataTable dt = DBOptService.Find(optHandle, selectSQL, queryParams.ToArray());
                // Tube positions are merged into the result table only when the requested orders
                // sort on them. This uses the same open handle, which is why it runs before
                // FinishOperated.
                bool needGetTubePosition = NeedSortTubePosition(orders);
                if (needGetTubePosition)
                    CombineTubePos(optHandle, dt);
                // The handle is finished before the conversion because ToSortedQueriedSamples
                // works only on the already-filled DataTable.
                DBOptService.FinishOperated(optHandle);

                // Builds the sample containers from the rows and sorts them in memory according to
                // the nested orders list.
                var sampleArList = ToSortedQueriedSamples(condition, dt, orders);
                isSuccess = true;
                return sampleArList;
            }
            catch (Exception e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                // optHandle can still be null here if BeginOperating or the SQL builder threw.
                DBOptService.ProcessException(optHandle);
                if (ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }
                else
                {
                    // A non-critical failure returns an empty list, which callers cannot tell
                    // apart from a query with no matches except through the logs.
                    return new List<ARContainer<ISample>>();
                }
            }
            finally
            {
                sw.Stop();
                // Every call that passed the argument checks is logged, with the elapsed
                // milliseconds and the success flag.
                GenericLogger<TraceLogger>.RecordInfo(
                    "SampleRepository.QuerySampleByQCRetrospect:finished, condition is {0}, sw is {1}, isSuccess is {2}.",
                    condition,
                    sw.ElapsedMilliseconds,
                    isSuccess);
            }
        }

        /// <summary>
        /// 按试剂降解条件查询样本信息
        /// </summary>
        /// <param name="condition">检索条件对象<see cref="DBQueryCondition"/></param>
        /// <param name="orders">排序依据序列</param>
        /// <returns>满足条件的样本信息对象序列</returns>
        public List<ARContainer<ISample>> QuerySamplesByReagentRetrospect(DBQueryCondition condition,
            List<List<SampleOrderField>> orders)
        {
            if (condition == null)
            {
                throw new ArgumentNullException("condition");
            }

            if (orders == null)
            {
                throw new ArgumentNullException("orders");
            }

            Stopwatch sw = new Stopwatch();
            DBOptHandle optHandle = null;
            bool isSuccess = false;
            try
            {
                sw.Start();
                List<DbParameter> queryParams = new List<DbParameter>();
                // Same flow as the QC retrospect query. Only the SQL builder and the text of the
                // trace message differ.
                string selectSQL = GetQueryByReagentRetrospectSql(condition, queryParams, false);
                if (String.IsNullOrEmpty(selectSQL))
                {
                    return new List<ARContainer<ISample>>();
                }

                // Test & Sample 一对一方式需要处理查询结果集需要双联IDentity以供创建Sample和可能的分拆Test
                optHandle = DBOptService.BeginOperating(DBOptType.OnlyRead, ConStr);
                DataTable dt = DBOptService.Find(optHandle, selectSQL, queryParams.ToArray());
                bool needGetTubePosition = NeedSortTubePosition(orders);
                if (needGetTubePosition)
                    CombineTubePos(optHandle, dt);
                DBOptService.FinishOperated(optHandle);

                var sampleArList = ToSortedQueriedSamples(condition, dt, orders);
                isSuccess = true;
                return sampleArList;
            }
            catch (Exception e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                DBOptService.ProcessException(optHandle);
                if (ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }
                else
                {
                    return new List<ARContainer<ISample>>();
                }
            }
            finally
            {
                sw.Stop();
                GenericLogger<TraceLogger>.RecordInfo(
                    "SampleRepository.QuerySampleByReagentRetrospect:finished, condition is {0}, sw is {1}, isSuccess is {2}.",
                    condition,
                    sw.ElapsedMilliseconds,
                    isSuccess);
            }
        }

        /// <summary>
        /// 模糊查询相似的样本（类似）
        /// </summary>
        /// <param name="condition">查询条件</param>
        /// <param name="isAdvanceSearch">是否是高级搜索</param>
        /// <returns>满足条件的样本数量</returns>
        public int FuzzyQuerySimilarSamplesNum(DBQueryCondition condition, bool isAdvanceSearch)
        {
            // Decides how the field matches below are joined: AdvanceSimilar uses And, Similar
            // uses Or.
            QueryType fuzzyQueryType = isAdvanceSearch ? QueryType.AdvanceSimilar : QueryType.Similar;
            DataTable dataTable = null;
            DBOptHandle handle = null;
            var sw = new Stopwatch();
            sw.Start();
            try
            {
                // 样本所在的表查询，Sample从中.获取SampleInfo,Result,JudgedResult等相关对象属性
                QuerySentence sampleStrSql = new QuerySentence(string.Format(" count(distinct Sample.Identifier) "), sampleTable);
                DBFieldInfo testJoinCondition = OrmMapService.GetDBRelationfieldInfo(testClassFullName, "Sample.Identify");
                // The join column comes from the ORM mapping of the test class for
                // "Sample.Identify" and is matched against Sample.Identifier.
                sampleStrSql.From += " LEFT JOIN " + testJoinCondition.Table + " ON " + "Sample.Identifier" + " = " + testJoinCondition.FullField;

                if (condition == null)
                {
                    // A null condition is replaced by a default object, so later property reads
                    // and the slow-query log in finally work on this new instance.
                    condition = new DBQueryCondition();
                }

                List<ReportType> reportTypes = condition.ReportTypes;

                //   添加检索条件：
                //   1.日期条件
                List<DbParameter> queryParams = new List<DbParameter>();

                var createTimeInfo = OrmMapService.GetDBfieldInfo(sampleInfoClassFullName, dbSampleCreateTimeColumn);
                // Each date bound is optional and inclusive, and both bounds go into one
                // sub-sentence on the creation time. For example, with only StartDateTime set, a
                // single >= condition is ANDed into the main query.
                if (condition.StartDateTime != null || condition.EndDateTime != null)
                {
                    QuerySentence dateStrSql = new QuerySentence(dbIdColumn, sampleTable);
                    if (condition.StartDateTime != null)
                    {
                        queryParams.Add(dateStrSql.AddCondition(LogicOptType.And, DBCompareOpt.BiggerOrEqual,
                            createTimeInfo, condition.StartDateTime.Value));
                    }
                    if (condition.EndDateTime != null)
                    {
                        queryParams.Add(dateStrSql.AddCondition(LogicOptType.And, DBCompareOpt.LessOrEqual,
                            createTimeInfo, condition.EndDateTime.Value));
                    }
                    sampleStrSql.AddCondition(LogicOptType.And, dateStrSql);
                }

                //   2.当检索条件为模糊检索或高级检索时，添加检索条件
                if (fuzzyQueryType == QueryType.Similar ||
                    fuzzyQueryType == QueryType.AdvanceSimilar)
                {
                    // In advanced search every supplied field match must hold (And). In plain
                    // similar search, a match on any one field is enough (Or).
                    var hasTestItem = fuzzyQueryType == QueryType.AdvanceSimilar;
                    var testItemLogicOper = hasTestItem ? LogicOptType.And : LogicOptType.Or;
                    QuerySentence conditionStrSql = new QuerySentence(dbIdColumn, sampleTable);

                    //   2.1对于SampleInfo,Patient中的条件
                    AddMatchCondition(hasTestItem ? LogicOptType.And : LogicOptType.Or, conditionStrSql, queryParams, sampleInfoClassFullName, condition.SampleID, "SampleID");
                    AddMatchCondition(hasTestItem ? LogicOptType.And : LogicOptType.Or, conditionStrSql, queryParams, patientClassFullName, condition.PatientID, "PatientID");
                    AddMatchCondition(hasTestItem ? LogicOptType.And : LogicOptType.Or, conditionStrSql, queryParams, patientClassFullName, condition.Department, "Department");
                    AddMatchCondition(hasTestItem ? LogicOptType.And : LogicOptType.Or, conditionStrSql, queryParams, patientClassFullName, condition.Diagnosis, "Diagnosis");
                    AddMatchCondition(hasTestItem ? LogicOptType.And : LogicOptType.Or, conditionStrSql, queryParams, patientClassFullName, condition.PatientLastName, "PatientLastName");
                    AddMatchCondition(hasTestItem ? LogicOptType.And : LogicOptType.Or, conditionStrSql, queryParams, patientClassFullName, condition.PatientName, "PatientName");
                    // The auditor is matched through the report schemas for the condition's report
                    // types, using a different overload from the per-field matches.
                    AddMatchCondition(reportTypes, hasTestItem ? LogicOptType.And : LogicOptType.Or, conditionStrSql, queryParams, sampleTable, reportSchemas, DbType.String, condition.Auditer);
                    // Remark matching uses the same And/Or operator as the other field matches.
                    AddRemarkCondition(conditionStrSql, queryParams, testItemLogicOper, condition, reportTypes);
                    AddMatchCondition(hasTestItem ? LogicOptType.And : LogicOptType.Or, conditionStrSql, queryParams, sampleInfoClassFullName, condition.Submiter, "Submiter");
                    AddMatchCondition(hasTestItem ? LogicOptType.And : LogicOptType.Or, conditionStrSql, queryParams,
                        sampleInfoClassFullName, condition.SerialNumber, "SerialNumber");

                    // 6.病例相关增项
                    AddMatchCondition(testItemLogicOper, conditionStrSql, queryParams, patientClassFullName, condition.AnimalType, "AnimalType");
                    AddMatchCondition(testItemLogicOper, conditionStrSql, queryParams, patientClassFullName, condition.OwnerName, "OwnerName");

                    // Tester is trimmed before matching, so the null check is needed to avoid a
                    // NullReferenceException from Trim.
                    if (condition.Tester != null)
                    {
                        AddMatchCondition(hasTestItem ? LogicOptType.And : LogicOptType.Or, conditionStrSql, queryParams,
                            testInfoClassFullName, condition.Tester.Trim(), "Tester");
                    }

                    // The whole group of field matches is ANDed into the main query as one unit,
                    // so Or-joined matches stay inside it and cannot bypass the date and flag
                    // filters.
                    sampleStrSql.AddCondition(LogicOptType.And, conditionStrSql);

                    // 7. 科研样本相关
                    if (condition.IsResearchSample)
                    {
                        var conditionResearchStrSql = new QuerySentence(dbIdColumn, sampleTable);
                        DBFieldInfo researchTag = OrmMapService.GetDBfieldInfo(researchInfoClassFullName, researchTagColumn);
                        queryParams.Add(conditionResearchStrSql.AddCondition(LogicOptType.And, DBCompareOpt.Equal, researchTag, true));
                        sampleStrSql.AddCondition(LogicOptType.And, conditionResearchStrSql);
                    }
                }

                // 注入机编号，识别为IVDs的时候，需要以此为依据进一步筛选。
                DBFieldInfo tESNInfo = OrmMapService.GetDBfieldInfo(testInfoClassFullName, "InstrumentSerialNo");
                // The bare column name, not the full table-qualified field, is passed on together
                // with the fixed serial-number prefix keyword.
                string iVDsQueryColumn = tESNInfo.Column;
                string iVDsQueryKeyword = QueryFilterInstrumentSerialNoPrefix;
                CheckAndAddIVDsQueryCondition(condition, sampleStrSql, queryParams, iVDsQueryColumn, iVDsQueryKeyword);

                // 0. 显微镜复检状态
                if (condition.ContainsMicroCheck != null)
                {
                    var isMicroChecked = condition.ContainsMicroCheck.Value;
                    var isMicroCheckedInfo = OrmMapService.GetDBfieldInfo(sampleClassFullName, isMicroCheckedColumn);
                    var conditionItemTypeStrSql = new QuerySentence(dbIdColumn, sampleTable);
                    queryParams.Add(conditionItemTypeStrSql.AddCondition(LogicOptType.And, DBCompareOpt.Equal, isMicroCheckedInfo, isMicroChecked));
                    sampleStrSql.AddCondition(LogicOptType.And, conditionItemTypeStrSql);
                }

                // 3. 动物or人的样本类型条件
                if (condition.ItemType != ItemType.None)
                {
                    var itemTypeInfo = OrmMapService.GetDBfieldInfo(sampleInfoClassFullName, dbItemTypeColumn);
                    var conditionItemTypeStrSql = new QuerySentence(dbIdColumn, sampleTable);
                    queryParams.Add(conditionItemTypeStrSql.AddCondition(LogicOptType.And, DBCompareOpt.Equal, itemTypeInfo, condition.ItemType));
                    sampleStrSql.AddCondition(LogicOptType.And, conditionItemTypeStrSql);
                }

                // 5.放弃
                if (condition.IsInvalid != null)
                {
                    DBFieldInfo isInvalidInfo = OrmMapService.GetDBfieldInfo(sampleClassFullName, isInvalidColumn);
                    QuerySentence conditionFromClause = new QuerySentence(dbIdColumn, sampleTable);
                    queryParams.Add(conditionFromClause.AddCondition(LogicOptType.And, DBCompareOpt.Equal,
                        isInvalidInfo, condition.IsInvalid));
                    sampleStrSql.AddCondition(LogicOptType.And, conditionFromClause);
                }

                //   7. 报告状态
                if (condition.State != null)
                {
                    // The report-state sub-sentence is built by a helper that also appends its
                    // parameters to queryParams.
                    var conditionTesterStrSql = GetReportStateQuerySentence(reportTypes, queryParams, condition);
                    sampleStrSql.AddCondition(LogicOptType.And, conditionTesterStrSql);
                }

                // 8. 危急值标志
                if (condition.IsDanger != null)
                {
                    var isDangerInfo = OrmMapService.GetDBfieldInfo(sampleClassFullName, "IsDanger");
                    QuerySentence isDangerStrSql = new QuerySentence(dbSampleSampleIdColumn, sampleTable);
                    queryParams.Add(isDangerStrSql.AddCondition(LogicOptType.And, DBCompareOpt.Equal, isDangerInfo, condition.IsDanger.Value));
                    sampleStrSql.AddCondition(LogicOptType.And, isDangerStrSql);
                }

                // 9. 测量误差标志
                if (condition.MeasureError != null)
                {
                    var measureErrorInfo = OrmMapService.GetDBfieldInfo(sampleClassFullName, "MeasureError");
                    QuerySentence measureErrorSql = new QuerySentence(dbSampleSampleIdColumn, sampleTable);
                    queryParams.Add(measureErrorSql.AddCondition(LogicOptType.And, DBCompareOpt.Equal, measureErrorInfo, condition.MeasureError.Value));
                    sampleStrSql.AddCondition(LogicOptType.And, measureErrorSql);
                }

                //10. TAT状态
                if (condition.TATStates != null && condition.TATStates.Count > 0)
                {
                    var conditionTesterStrSql = GetReportTATStateQuerySentence(reportTypes, queryParams, condition);
                    sampleStrSql.AddCondition(LogicOptType.And, conditionTesterStrSql);
                }

                // 11. 样本TAT起始时间筛选.
                if (condition.MinTATStartTime != null || condition.MaxTATStartTime != null)
                {
                    var tatStartTimeInfo = OrmMapService.GetDBfieldInfo(sampleClassFullName, "TATStartTime");
                    QuerySentence tatStartTimeSql = new QuerySentence(dbSampleSampleIdColumn, sampleTable);
                    if (condition.MinTATStartTime != null)
                    {
                        queryParams.Add(tatStartTimeSql.AddCondition(LogicOptType.And, DBCompareOpt.BiggerOrEqual, tatStartTimeInfo, condition.MinTATStartTime.Value));
                    }
                    if (condition.MaxTATStartTime != null)
                    {
                        queryParams.Add(tatStartTimeSql.AddCondition(LogicOptType.And, DBCompareOpt.LessOrEqual, tatStartTimeInfo, condition.MaxTATStartTime.Value));
                    }
                    sampleStrSql.AddCondition(LogicOptType.And, tatStartTimeSql);
                }

                // 12. 残余标本
                if (condition.RemainTestItems != null)
                {
                    DBFieldInfo remainTestItemsInfo = OrmMapService.GetDBfieldInfo(sampleClassFullName, "RemainTestItems");
                    QuerySentence remainTestItemsSql = new QuerySentence(dbIdColumn, sampleTable);
                    // RemainTestItems is compared for exact equality with the stored value.
                    queryParams.Add(remainTestItemsSql.AddCondition(LogicOptType.And, DBCompareOpt.Equal, remainTestItemsInfo, condition.RemainTestItems));
                    sampleStrSql.AddCondition(LogicOptType.And, remainTestItemsSql);
                }

                // Test & Sample 一对一方式需要处理查询结果集需要双联IDentity以供创建Sample和可能的分拆Test
                handle = DBOptService.BeginOperating(DBOptType.OnlyRead, ConStr);
                dataTable = DBOptService.Find(handle, sampleStrSql, queryParams.ToArray());
                
                DBOptService.FinishOperated(handle);

                // The single count cell is parsed through its string form, for example a cell
                // holding 7 gives 7. An empty table gives 0.
                return (dataTable.Rows.Count > 0) ? int.Parse(dataTable.Rows[0][0].ToString()) : 0;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                DBOptService.ProcessException(handle);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                else
                {
                    // A non-critical failure returns 0, which is the same value as no matching
                    // samples.
                    return 0;
                }
            }
            finally
            {
                sw.Stop();
                // Only slow runs are logged. The Count logged is the number of result rows, not
                // the sample count that was returned.
                if (sw.ElapsedMilliseconds >= LongOptTimeThreshold)
                {
                    GenericLogger<TraceLogger>.RecordInfo("SampleRepository.FuzzyQuerySimilarSamplesNum(DBQueryCondition condition) : sw = {0}, Count = {1}, condition = {2}",
                        sw.ElapsedMilliseconds,
                        dataTable == null ? 0 : dataTable.Rows.Count,
                        condition.ToString());
                }
            }
        }

        public bool Update(ISample sample, OperateType operateType = OperateType.Default)
        {
            if (sample == null)
            {
                throw new ArgumentNullException("sample");
            }

            Stopwatch sw = new Stopwatch();
            sw.Start();

            bool isSuccess = false;

            // 【AddOrUpdateSerialWithDataSetSnapshot】更新样本信息到db;【CacheSmapleGraph(sample)】并缓存已存储db中的数据格式化后数据
            DiffUpdateResult diffRes = AddOrUpdateSerialWithDataSetSnapshot(sample);
            // None counts as success as well as Success, so an update with no detected differences
            // still refreshes the cache and raises the event.
            if (DiffUpdateResult.Success == diffRes || DiffUpdateResult.None == diffRes)
            {
                isSuccess = true;
            }

            // Frame images are saved whether or not the diff update succeeded. The cast means any
            // ISample that is not a Sample throws InvalidCastException here.
            SaveHemaScanningFrameImages((Sample)sample);

            if (isSuccess)
            {
                // The sample graph is cached only after a successful write, so the cache never
                // holds a sample whose update failed.
                CacheSampleGraph(sample);

                // 触发样本更新事件
                DelegateHelper.RaiseEvent(bs, this, new SampleEventArgs(sample, operateType));
            }

            sw.Stop();
            // The trace log is written only for a failed or slow update. It reads
            // sample.SampleInfo.SampleID, so SampleInfo must be set.
            if (!isSuccess || sw.ElapsedMilliseconds >= LongOptTimeThreshold)
            {
                GenericLogger<TraceLogger>.RecordInfo(
                    "SampleRepository.Update : sw = {0},  sample.Identifier = {1},  sample.SampleInfo.SampleID = {2}, ret = {3}",
                    sw.ElapsedMilliseconds,
                    sample.Identifier,
                    sample.SampleInfo.SampleID,
                    isSuccess);
            }

            return isSuccess;
        }

        public bool Delete(ISample sample)
        {
            if (sample == null)
            {
                throw new ArgumentNullException("sample");
            }

            Stopwatch sw = new Stopwatch();
            sw.Start();
            bool isSucess = false;

            // 【Delete】通过sample的Attribute.EntityPropertyAttribute信息，删除Table中对应记录数据
            DiffUpdateResult diffRes = DeleteWithSnapshot(sample);
            // Any result other than Fail, including None, counts as success. The sample is then
            // removed from BufferPool by its Identifier so that stale copies are not served.
            if (diffRes != DiffUpdateResult.Fail)
            {
                isSucess = true;
                BufferPool.RemoveObject(sample.Identifier);
            }

            //触发样本删除事件
            if (isSucess)
            {
                // The delete event always carries OperateType.Default, because Delete takes no
                // operate type.
                DelegateHelper.RaiseEvent(br, this, new SampleEventArgs(sample, OperateType.Default));
            }

            sw.Stop();
            // Unlike Update, Delete writes a trace log on every call, including the raw diff
            // result.
            GenericLogger<TraceLogger>.RecordInfo(
                "SampleRepository.Delete : sw is {0},  sample.Identifier is {1},  sample.SampleID is {2}, diffRes is {3}, ret is {4}",
                sw.ElapsedMilliseconds,
                sample.Identifier,
                sample.SampleID,
                diffRes,
                isSucess);
            return isSucess;
        }

        /// <summary>
        /// 查询样本总数
        /// </summary>
        /// <returns>样本总数</returns>
        public long QuerySamplesCount()
        {
            try
            {
                QuerySentence queryStr = new QuerySentence("count(*)", sampleTable);
                // Runs a single count(*) query with no conditions through SingleFind, which takes
                // the connection string directly instead of a handle.
                DataTable dt = DBOptService.SingleFind(ConStr, queryStr, new DbParameter[0]);
                // The result counts only when it has exactly one row and one column. Any other
                // shape gives 0.
                if (dt != null && dt.Rows.Count == 1 && dt.Columns.Count == 1)
                {
                    // The cell is unboxed directly as long, so the provider must return the count
                    // as Int64. Any other type throws and falls into the catch.
                    return (long)dt.Rows[0][0];
                }

                return 0;
            }
            catch (Exception e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                if (ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Counts the work day's samples whose state is one of states and, when serials is given,
        /// whose serial number is one of serials: key true for dangerous samples, false for the
        /// others. A failed query gives null.
        /// </summary>
        public Dictionary<bool, int> QueryDangerousGroupCount(WorkDay day, IList<SampleState> states, List<string> serials)
        {
            if (day == null)
            {
                throw new ArgumentNullException("day");
            }

            try
            {
                // The work day's range is applied to the sample creation time column from the ORM
                // mapping.
                DBFieldInfo timedbField = OrmMapService.GetDBfieldInfo(this.sampleInfoClassFullName, this.dbSampleCreateTimeColumn);
                QuerySentence select = new QuerySentence(string.Join(",", this.isDangerColumn, this.sampleStateColumn, this.dbSampleSerialNoColumn), this.sampleTable);
                // The range is half-open: StartTime is included and EndTime is excluded, so
                // adjacent work days do not count the same sample twice.
                DbParameter[] parameters = new DbParameter[]
                {
                    select.AddCondition(LogicOptType.And, DBCompareOpt.BiggerOrEqual, timedbField, day.StartTime),
                    select.AddCondition(LogicOptType.And, DBCompareOpt.LessThan, timedbField, day.EndTime),
                };
                DataTable dt = DBOptService.SingleFind(ConStr, select, parameters);
                if (dt == null)
                {
                    // A null table is reported as null instead of zero counts, the same as a
                    // non-critical exception.
                    return null;
                }

                // State and serial filtering is done in memory. Null states skips the state
                // filter, and null or empty serials skips the serial filter.
                var rows = dt.Select().Where(r => (states == null || states.Contains((SampleState)Convert.ToInt32(r[this.sampleStateColumn])))
                    && (serials == null || serials.Count == 0 || serials.Contains(r[this.dbSampleSerialNoColumn] as string)));
                // rows is a deferred query, so the filter runs once for this count and again for
                // rows.Count(). For example, 5 matching rows with 2 flagged dangerous give true 2
                // and false 3.
                int dangerous = rows.Count(r => Convert.ToBoolean(r[this.isDangerColumn]));
                return new Dictionary<bool, int> { { true, dangerous }, { false, rows.Count() - dangerous } };
            }
            catch (Exception e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                if (ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }
                return null;
            }
        }

        /// <summary>
        /// 查询最新样本
        /// </summary>
        /// <param name="top">查询数量</param>
        /// <returns>最新样本标识序列</returns>
        public ARContainer<ISample> QueryTopSamples(int top)
        {
            var ids = new List<string>();
            // The container is built around the ids list with Query as its loader before the list
            // is filled from the query result.
            var sampleArList = new ARContainer<ISample>(ids, Query);
            try
            {
                QuerySentence queryStr = new QuerySentence(dbIdColumn, sampleTable);
                // Sorts by creation time in descending order and limits the result to top rows, so
                // the newest samples come first.
                queryStr.AddSortOrder(dbSampleCreateTimeColumn, DBSortOrder.Des);
                queryStr.AddQueryCount(top);
                DataTable dt = DBOptService.SingleFind(ConStr, queryStr);
                // A null table leaves ids empty and returns the container, whereas a non-critical
                // exception returns null.
                if (dt != null)
                {
                    ids.AddRange(dt.Select().Select(p => p[dbIdColumn].ToString()).ToList());
                }
                return sampleArList;
            }
            catch (Exception e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                if (ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }
                else
                {
                    return null;
                }
            }
        }

        #endregion

        /// <summary>
        /// 清空缓存，通知此类样本缓存可被回收
        /// </summary>
        public void CleanSampleGraphicCache()
        {
            // With no cache instance, the call only logs a failure message and returns without
            // throwing.
            if (sampleGraphicCache == null)
            {
                GenericLogger<TraceLogger>.RecordInfo("SampleRepository.CleanSampleGraphicCache: fail.");
                return;
            }

            sampleGraphicCache.CleanSampleGraphicCache();
        }
    }
}
