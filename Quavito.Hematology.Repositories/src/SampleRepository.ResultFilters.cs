/*
 * Builds one parameterized SQL query from a DBQueryCondition, runs it on a read-only database
 * operation, and returns the matching sample identifiers. FuzzyQuerySimilarSamplesByResults turns
 * each set criterion into a sub-sentence joined with And, then adds sorting and paging.
 * ExecuteQuerySamplesByResults opens and closes the operation handle around QueryAndFilterSamples.
 * QueryAndFilterSamples reduces the rows to distinct sample ids and then narrows them in memory,
 * first by parameter-value conditions and then by a flag/alarm expression. Both in-memory filters
 * reuse the same handle for their per-sample lookups. The single dbParas list gathers every
 * DbParameter created by the sub-sentences, so the SQL placeholders and their values stay paired.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Common;
using System.Diagnostics;

//自定义
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.DataBaseService;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.OrmMaping;
using Quavito.Hematology.CommonTypes.SampleManagement;
using Quavito.Hematology.CustomControls;
using System.Drawing.Imaging;
using Quavito.Hematology.ConfigService;

namespace Quavito.Hematology.Repositories
{
    partial class SampleRepository : ARBaseRepository<ISample, SampleModifiedInfo>, ISampleRepository, ISampleStatisticRepository, IDisposable
    {
        #region 模糊查询部分
        /// <summary>
        /// 根据字符串条件内容查询活跃记录列表
        /// <remarks>条件内容可为空，即不设置</remarks>
        /// </summary>
        /// <returns>样本Id列表</returns>
        public List<string> FuzzyQuerySimilarSamplesByResults(DBQueryCondition condition)
        {
            // A null condition gives an empty list, not null, so callers can tell "nothing asked"
            // apart from the null returned after a swallowed exception further down.
            if (null == condition)
            {
                GenericLogger<TraceLogger>.RecordInfo("SampleRepository.FuzzyQuerySimilarSamplesByParam: DBQueryCondition is Null.");
                return new List<string>();
            }

            List<string> searchResults = new List<string>();
            // The stopwatch covers the whole build, query and filtering, and the finally block
            // reads it whether the search succeeds or fails.
            Stopwatch sw = new Stopwatch();
            sw.Start();
            try
            {
                //构造包含语句块  alarm 和参数过滤每次都根据条件判断是不是为null决定是否过滤
                //不在构造语句块中进行
                QuerySentence mainStce = new QuerySentence("distinct Sample.Identifier, Test.Identifier as TestKey", sampleTable);
                // The join target is resolved through the ORM map, so the test table and the
                // column that links back to a sample come from mapping data rather than literals.
                DBFieldInfo relationTable = OrmMapService.GetDBRelationfieldInfo(testClassFullName, "Sample.Identify");
                // A LEFT JOIN keeps samples that have no test rows, so TestKey is null for them.
                // Because the select is distinct over the pair, a sample with three tests yields
                // three rows, which GetSampleIdsFromQueryResult later collapses to one id.
                mainStce.From += " LEFT JOIN " + relationTable.Table + " ON Sample.Identifier = " + relationTable.FullField;

                // The report types are passed to the auditor, remark, state and TAT helpers so
                // they can reach the matching report tables.
                List<ReportType> reportTablesType = condition.ReportTypes;
                // 查询包含语句块List
                List<DbParameter> dbParas = new List<DbParameter>();
                // The create-time field is resolved even when no date bound is set, because the
                // sort at the end also orders by this column.
                DBFieldInfo timeInfo = OrmMapService.GetDBfieldInfo(sampleInfoClassFullName, dbSampleCreateTimeColumn);
                // Each bound is optional and both are inclusive. With only StartDateTime set, the
                // sub-sentence holds one BiggerOrEqual test. With both set, it holds both tests
                // joined by And inside one sub-sentence, so a sample created exactly at
                // EndDateTime still matches.
                if (condition.StartDateTime != null || condition.EndDateTime != null)
                {
                    QuerySentence timeStceSub = new QuerySentence(dbIdColumn, sampleTable);
                    if (condition.StartDateTime != null)
                    {
                        DbParameter dbPara = timeStceSub.AddCondition(
                            LogicOptType.And, 
                            DBCompareOpt.BiggerOrEqual, 
                            timeInfo, 
                            condition.StartDateTime.Value);
                        dbParas.Add(dbPara);
                    }
                    if (condition.EndDateTime != null)
                    {
                        DbParameter dbPara = timeStceSub.AddCondition(
                            LogicOptType.And,
                            DBCompareOpt.LessOrEqual,
                            timeInfo, 
                            condition.EndDateTime.Value);
                        dbParas.Add(dbPara);
                    }
                    // The time sub-sentence is attached only when at least one bound exists, so an
                    // empty sub-query is never added to the main query.
                    mainStce.AddCondition(LogicOptType.And, timeStceSub);
                }


                
                // All the text criteria share this one sub-sentence and are joined with And, so a
                // sample must satisfy every one of them together.
                QuerySentence subStce = new QuerySentence(dbIdColumn, sampleTable);
                AddMatchCondition(LogicOptType.And, subStce, dbParas, sampleInfoClassFullName, condition.SampleID, "SampleID");
                AddMatchCondition(LogicOptType.And, subStce, dbParas, patientClassFullName, condition.PatientID, "PatientID");
                AddMatchCondition(LogicOptType.And, subStce, dbParas, patientClassFullName, condition.Department, "Department");
                AddMatchCondition(LogicOptType.And, subStce, dbParas, patientClassFullName, condition.Diagnosis, "Diagnosis");
                AddMatchCondition(LogicOptType.And, subStce, dbParas, patientClassFullName, condition.PatientLastName, "PatientLastName");
                AddMatchCondition(LogicOptType.And, subStce, dbParas, patientClassFullName, condition.PatientName, "PatientName");
                // The auditor match uses the overload that takes the report types and report
                // schemas, because the auditor is held per report table rather than on the sample
                // or patient mapping.
                AddMatchCondition(reportTablesType, LogicOptType.And, subStce, dbParas, sampleTable, reportSchemas, DbType.String, condition.Auditer);
                AddRemarkCondition(subStce, dbParas, LogicOptType.And, condition, reportTablesType);
                AddMatchCondition(LogicOptType.And, subStce, dbParas, sampleInfoClassFullName, condition.Submiter, "Submiter");
                AddMatchCondition(LogicOptType.And, subStce, dbParas, sampleInfoClassFullName, condition.SerialNumber, "SerialNumber");
                // Tester is trimmed before matching. The null guard is needed because calling Trim
                // on a null string would throw and end the whole search in the catch block.
                if (null != condition.Tester)
                {
                    AddMatchCondition(LogicOptType.And, subStce, dbParas, testInfoClassFullName, condition.Tester.Trim(), "Tester");
                }
                // The combined text sub-sentence is attached to the main query whether or not any
                // of its criteria were actually added.
                mainStce.AddCondition(LogicOptType.And, subStce);

                // 研究样本
                if (condition.IsResearchSample)
                {
                    QuerySentence stceSub = new QuerySentence(dbIdColumn, sampleTable);
                    DBFieldInfo infoRT = OrmMapService.GetDBfieldInfo(researchInfoClassFullName, researchTagColumn);
                    dbParas.Add(stceSub.AddCondition(LogicOptType.And, DBCompareOpt.Equal, infoRT, true));
                    mainStce.AddCondition(LogicOptType.And, stceSub);
                }

                // For IVDs filtering, the helper receives the column name of InstrumentSerialNo in
                // the test-info mapping and the prefix used to name its parameters, and it decides
                // from the condition whether to add anything.
                DBFieldInfo instrumentSerialNoInTestInfo = OrmMapService.GetDBfieldInfo(testInfoClassFullName, "InstrumentSerialNo");
                //过滤IVDs样本
                string instrumentSerialNoInTestInfoColumn = instrumentSerialNoInTestInfo.Column;
                string instrumentSerialNoParaName = QueryFilterInstrumentSerialNoPrefix;
                CheckAndAddIVDsQueryCondition(condition, mainStce, dbParas, instrumentSerialNoInTestInfoColumn, instrumentSerialNoParaName);

                // 是否包含涂片检查
                DBFieldInfo isMicroCheckedInfo;
                // When ContainsMicroCheck is null, microscopic-check status is not filtered. A
                // value of true or false keeps only samples whose flag equals that value.
                if (condition.ContainsMicroCheck != null && condition.ContainsMicroCheck.HasValue)
                {
                    bool isIncludeMicroCheckedSample = condition.ContainsMicroCheck.Value;
                    isMicroCheckedInfo = OrmMapService.GetDBfieldInfo(sampleClassFullName, isMicroCheckedColumn);
                    QuerySentence stceSub = new QuerySentence(dbIdColumn, sampleTable);
                    dbParas.Add(stceSub.AddCondition(LogicOptType.And, DBCompareOpt.Equal, isMicroCheckedInfo, isIncludeMicroCheckedSample));
                    mainStce.AddCondition(LogicOptType.And, stceSub);
                }
                // 曲线样本
                if (condition.ItemType != ItemType.None)
                {
                    DBFieldInfo infoItemType = OrmMapService.GetDBfieldInfo(sampleInfoClassFullName, dbItemTypeColumn);
                    QuerySentence stceSub = new QuerySentence(dbIdColumn, sampleTable);
                    dbParas.Add(stceSub.AddCondition(LogicOptType.And, DBCompareOpt.Equal, infoItemType, condition.ItemType));
                    mainStce.AddCondition(LogicOptType.And, stceSub);
                }
                //作废样本
                if (condition.IsInvalid != null && condition.IsInvalid.HasValue)
                {
                    DBFieldInfo isInvalidInfo = OrmMapService.GetDBfieldInfo(sampleClassFullName, isInvalidColumn);
                    QuerySentence stceSub = new QuerySentence(dbIdColumn, sampleTable);
                    dbParas.Add(stceSub.AddCondition(LogicOptType.And, DBCompareOpt.Equal, isInvalidInfo, condition.IsInvalid));
                    mainStce.AddCondition(LogicOptType.And, stceSub);
                }
                //审核状态
                if (condition.State != null)
                {
                    // Building the audit-state sub-sentence, including its parameters added to
                    // dbParas, is left to GetReportStateQuerySentence, which works across the
                    // given report types.
                    QuerySentence stceSub = GetReportStateQuerySentence(reportTablesType, dbParas, condition);
                    mainStce.AddCondition(LogicOptType.And, stceSub);
                }
                // 危急样本
                if (null != condition.IsDanger)
                {
                    DBFieldInfo isDangerInfo = OrmMapService.GetDBfieldInfo(sampleClassFullName, "IsDanger");
                    QuerySentence stceSub = new QuerySentence(dbSampleSampleIdColumn, sampleTable);
                    dbParas.Add(stceSub.AddCondition(LogicOptType.And, DBCompareOpt.Equal, isDangerInfo, condition.IsDanger.Value));
                    mainStce.AddCondition(LogicOptType.And, stceSub);
                }
                //仪器发送错误样本
                if (condition.MeasureError != null)
                {
                    DBFieldInfo isMeasureErrorInfo = OrmMapService.GetDBfieldInfo(sampleClassFullName, "MeasureError");
                    QuerySentence stceSub = new QuerySentence(dbSampleSampleIdColumn, sampleTable);
                    dbParas.Add(stceSub.AddCondition(LogicOptType.And, DBCompareOpt.Equal, isMeasureErrorInfo, condition.MeasureError.Value));
                    mainStce.AddCondition(LogicOptType.And, stceSub);
                }
                // TAT超时样本
                if (condition.TATStates != null && condition.TATStates.Count > 0)
                {
                    QuerySentence stceSub = GetReportTATStateQuerySentence(reportTablesType, dbParas, condition);
                    mainStce.AddCondition(LogicOptType.And, stceSub);
                }
                // TATStartTime最小时间和最大时间
                if (condition.MinTATStartTime != null || condition.MaxTATStartTime != null)
                {
                    DBFieldInfo TATStartTimeInfo = OrmMapService.GetDBfieldInfo(sampleClassFullName, "TATStartTime");
                    QuerySentence stceSub = new QuerySentence(dbSampleSampleIdColumn, sampleTable);
                    if (condition.MinTATStartTime != null)
                    {
                        dbParas.Add(stceSub.AddCondition(LogicOptType.And, DBCompareOpt.BiggerOrEqual, TATStartTimeInfo, condition.MinTATStartTime.Value));
                    }
                    if (condition.MaxTATStartTime != null)
                    {
                        dbParas.Add(stceSub.AddCondition(LogicOptType.And, DBCompareOpt.LessOrEqual, TATStartTimeInfo, condition.MaxTATStartTime.Value));
                    }
                    mainStce.AddCondition(LogicOptType.And, stceSub);
                }

                //剩余未做样本
                if (condition.RemainTestItems != null)
                {
                    DBFieldInfo isRemainTestInfo = OrmMapService.GetDBfieldInfo(sampleClassFullName, "RemainTestItems");
                    QuerySentence stceSub = new QuerySentence(dbIdColumn, sampleTable);
                    dbParas.Add(stceSub.AddCondition(LogicOptType.And, DBCompareOpt.Equal, isRemainTestInfo, condition.RemainTestItems));
                    mainStce.AddCondition(LogicOptType.And, stceSub);
                }

                // 按创建时间排序
                mainStce.AddSortOrder(dbSampleCreateTimeColumn, DBSortOrder.Asc);

                
                // Paging applies only when PerPageCount is positive. Zero or less returns every
                // match.
                if (condition.Condition.PerPageCount > 0)
                {
                    // The offset is (CurQueryPageNum - 1) * PerPageCount. For page 3 with 20 per
                    // page, 40 rows are skipped and up to 20 are taken. Paging happens in SQL
                    // before the in-memory filters run, and it counts joined rows, so a page can
                    // yield fewer than 20 ids.
                    mainStce.AddQueryCount(condition.Condition.PerPageCount, (condition.Condition.CurQueryPageNum - 1) * (condition.Condition.PerPageCount));
                }

                searchResults = ExecuteQuerySamplesByResults(mainStce, dbParas, condition);
                return searchResults;
            }
            catch (Exception ex)
            {
                // Non-critical failures are logged and turned into a null return. Critical ones,
                // as judged by ExceptionHelper, are rethrown unchanged.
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
                // Slow searches are traced together with their elapsed time, the result count (0
                // when the result is null) and the condition text. Searches faster than
                // LongOptTimeThreshold leave no trace.
                if (LongOptTimeThreshold <= sw.ElapsedMilliseconds)
                {
                    GenericLogger<TraceLogger>.RecordInfo(@"SampleRepository.FuzzyQuerySimilarSamplesByResults(DBQueryCondition condition) : sw = {0}, Count = {1}, condition = {2}", sw.ElapsedMilliseconds, null == searchResults ? 0 : searchResults.Count, condition.ToString());
                }
            }
        }
        #endregion

        #region 基于查询结果的模糊查询
        /// <summary>
        /// 根据条件查询对应样本
        /// !!!批处理，所有相关对象应处于同一上下文之中!!!
        /// </summary>
        /// <param name="mainStce">主查询语句</param>
        /// <param name="dbParas">数据查询语句参数</param>
        /// <param name="condition">检索条件</param>
        /// <returns>活跃样本Id列表</returns>
        private List<string> ExecuteQuerySamplesByResults(QuerySentence mainStce, List<DbParameter> dbParas, DBQueryCondition condition)
        {
            // Missing inputs give an empty list without opening a database operation.
            if (null == mainStce
                || null == dbParas
                || null == condition)
            {
                return new List<string>();
            }

            DBOptHandle handle = null;

            try
            {
                //开启批量操作
                handle = DBOptService.BeginOperating(DBOptType.OnlyRead, ConStr);

                // The query and both in-memory filters all run on this one read-only handle, so
                // the per-sample lookups share the operation opened here.
                List<string> res = QueryAndFilterSamples(handle, mainStce, dbParas, condition);

                //执行事务
                DBOptService.FinishOperated(handle);

                return res;
            }
            catch (Exception e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                // ProcessException is given the handle so the open operation is dealt with before
                // the exception is rethrown or null is returned.
                DBOptService.ProcessException(handle);

                if (ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }

                return null;
            }
        }
        /// <summary>
        /// 查询并过滤满足条件的样本
        /// </summary>
        /// <param name="handle">数据库连接句柄</param>
        /// <param name="mainStce">主查询语句</param>
        /// <param name="dbParas">数据查询语句参数</param>
        /// <param name="condition">过滤搜索条件</param>
        /// <returns>过滤后的查询结果</returns>
        private List<string> QueryAndFilterSamples(
            DBOptHandle handle,
            QuerySentence mainStce,
            List<DbParameter> dbParas,
            DBQueryCondition condition)
        {
            if (null == handle
                || null == mainStce
                || null == dbParas
                || null == condition)
            {
                return new List<string>();
            }
            try
            {
                DataTable dt = DBOptService.Find(handle, mainStce, dbParas.ToArray());
                // No rows, or a null table, ends the search with an empty list before any filter
                // runs.
                if (null == dt || 0 >= dt.Rows.Count)
                {
                    return new List<string>();
                }

                // Only the sample "Identifier" column is read. The TestKey column from the join is
                // not used here.
                List<string> samples = GetSampleIdsFromQueryResult(dt, "Identifier");
                // The order matters. Each filter receives the output of the one before it, so the
                // flag/alarm expression is evaluated only for samples that already passed the
                // parameter conditions. A filter whose criterion is absent returns its input
                // unchanged.
                SampleQueryConditionFilter[] conditionFilters = new SampleQueryConditionFilter[] { ParamQueryConditionFilter, FlagAlarmConditionFilter };
                foreach (SampleQueryConditionFilter filter in conditionFilters)
                {
                    samples = filter(handle, samples, condition);
                }

                return samples;
            }
            catch (Exception e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                // The handle is processed here as well, because the filters issue their own
                // queries on it.
                DBOptService.ProcessException(handle);

                if (ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }

                return null;
            }
        }

        /// <summary>
        /// Keeps the samples for which the flag/alarm expression evaluates to true on at least one
        /// combination of their tests' alarm data. Without a handle, samples or expression, the
        /// input set is returned unfiltered.
        /// </summary>
        private List<string> FlagAlarmConditionFilter(DBOptHandle handle, List<string> srcSampleSet, DBQueryCondition condition)
        {
            if (null == handle)
            {
                GenericLogger<TraceLogger>.RecordInfo(@"SampleRepository.FlagAlarmConditionFilter: null == handle");
                return srcSampleSet;
            }
            if (null == srcSampleSet || 0 >= srcSampleSet.Count)
            {
                GenericLogger<TraceLogger>.RecordInfo(@"SampleRepository.FlagAlarmConditionFilter: null == srcSampleSet || srcSampleSet.Count <=0.");
                return srcSampleSet;
            }
            if (string.IsNullOrEmpty(condition.InnerFlagAlarmExpression))
            {
                GenericLogger<TraceLogger>.RecordInfo(@"SampleRepository.FlagAlarmConditionFilter: string.IsNullOrEmpty(condition.InnerFlagAlarmExpression)");
                return srcSampleSet;
            }
            // The stored expression text is translated into elements and then into postfix form,
            // which is the form ExpressionCalculateHelper.Calculate evaluates.
            IList<ExpressionElement> expressionValue = DefaultRouteGraphTranslator.ToExpression(condition.InnerFlagAlarmExpression);
            if (null == expressionValue)
            {
                GenericLogger<TraceLogger>.RecordInfo(@"SampleRepository.FlagAlarmConditionFilter:null == expressionValue");
                return srcSampleSet;
            }
            IList<ExpressionElement> postfixExpression = ExpressionCalculateHelper.ConvertToPostfixExpression(expressionValue);

            //表达式中与报警相关的检测项目类型，只需要过滤相关检测项目类型的检测报警结果内容
            List<TestType> flagRelateTestTypes = AlarmExpressionCalculator.GetAlarmExpressionElementsTestType(postfixExpression);
            // If the expression refers to no test type, there is nothing to check per sample and
            // the set passes through unchanged.
            if (0 >= flagRelateTestTypes.Count)
            {
                GenericLogger<TraceLogger>.RecordInfo(@"SampleRepository.FlagAlarmConditionFilter: flagRelateTestTypes.Count <= 0");
                return srcSampleSet;
            }

            List<string> sampleIds = new List<string>();

            foreach (string sampleId in srcSampleSet)
            {
                // Each sample costs one database query. A sample that lacks any required test type
                // gets an empty result here and is dropped.
                IEnumerable<IEnumerable<byte[]>> testsFlagsData = QueryTestsAlarmsData(handle, sampleId, flagRelateTestTypes);
                if (0 >= testsFlagsData.Count())
                {
                    continue;
                }
                using (var testsFlagsDataEnumerator = testsFlagsData.GetEnumerator())
                {
                    while (testsFlagsDataEnumerator.MoveNext())
                    {
                        // The interpreter is created inside the loop, so each alarm combination
                        // gets its own lambda capturing its own byteses. Flag variables in the
                        // expression are resolved against that combination only.
                        ExpressionCalculateHelper.VariableElementInterpreter flagVariableInterpreter = null;
                        {
                            IEnumerable<byte[]> byteses = testsFlagsDataEnumerator.Current;
                            if (null == byteses) continue;
                            if (null == flagVariableInterpreter)
                                flagVariableInterpreter =
                                    variable =>
                                    AlarmExpressionCalculator.InterpretFlagVariable(byteses, variable);
                            // The expression result is cast to bool, so it must evaluate to a
                            // boolean value.
                            bool result = (bool)ExpressionCalculateHelper.Calculate(flagVariableInterpreter, postfixExpression);
                            if (result)
                            {
                                sampleIds.Add(sampleId);
                                // One true combination is enough to keep the sample. The break
                                // stops testing its remaining combinations and avoids adding the
                                // same id twice.
                                break;
                            }
                        }
                    }
                }
            }

            return sampleIds;
        }

        /// <summary>
        /// Returns the alarm blobs of the given test types for one sample, grouped by type and
        /// combined by CollectionAdditory.MultipleJoin. It returns an empty list when no types are
        /// given or when the sample does not have a test of every type.
        /// </summary>
        private IEnumerable<IEnumerable<byte[]>> QueryTestsAlarmsData(DBOptHandle handle, string sampleId, List<TestType> testTypes)
        {
            if (0 >= testTypes.Count) return new List<IEnumerable<byte[]>>();
            //查询样本对应TestType检测类型的结果提示信息
            //根据样本Id，和表达式要求的检测项目类型
            List<DbParameter> paras = new List<DbParameter>();
            // The column order TestType, Alarms must stay as it is, because the rows are read
            // below by position as row[0] and row[1].
            QuerySentence testStence = new QuerySentence("TestType, Alarms", testTable);
            DBFieldInfo sampleId4TestField = new DBFieldInfo() { Table = testTable, Column = relatedSample, DataType = DbType.String };
            paras.Add(testStence.AddCondition(LogicOptType.And, DBCompareOpt.Equal, sampleId4TestField, sampleId));

            // The test-type checks go into their own sub-sentence joined with Or. Attached with
            // And, the query becomes "sample = id AND (type = A OR type = B ...)".
            QuerySentence subTestStence = new QuerySentence();
            DBFieldInfo testField = new DBFieldInfo() { Table = testTable, Column = testTypeColumn, DataType = DbType.Int32 };
            testTypes.ForEach(testType =>
            {
                paras.Add(subTestStence.AddCondition(LogicOptType.Or, DBCompareOpt.Equal, testField, testType));
            });
            testStence.AddCondition(LogicOptType.And, subTestStence);
            //执行查询
            var dt = DBOptService.Find(handle, testStence, paras.ToArray());
            // The all-types check comes before grouping, so the expression is never evaluated
            // against a sample that is missing data for one of the test types it refers to.
            if (null == dt || !SampleTestsIncludeAllFlagAlarmExpressionTestTypes(dt, testTypes))
            {
                return new List<IEnumerable<byte[]>>();
            }
            Dictionary<int, IList<byte[]>> testFlagsByteDict = new Dictionary<int, IList<byte[]>>();
            foreach (DataRow row in dt.Rows)
            {
                var alarms = row[1];
                var typeValue = row[0];
                // Rows with a null alarm or null type are skipped. A type whose rows are all null
                // therefore does not appear in the dictionary, even though it passed the presence
                // check.
                if (alarms != DBNull.Value && typeValue != DBNull.Value)
                {
                    // Both casts require the stored values to be an int and a byte array. Other
                    // types would throw an InvalidCastException that reaches the caller's catch.
                    int testType = (int)typeValue;
                    // Several tests of the same type for one sample add to the same list, so every
                    // one of their alarm blobs takes part in the join.
                    if (testFlagsByteDict.ContainsKey(testType))
                    {
                        testFlagsByteDict[testType].Add((byte[])alarms);
                    }
                    else
                    {
                        testFlagsByteDict[testType] = new List<byte[]> { (byte[])alarms };
                    }
                }
            }
            return CollectionAdditory.MultipleJoin(testFlagsByteDict.Select(p => { return p.Value; }).Cast<IEnumerable<byte[]>>().ToList());
        }

        /// <summary>
        /// Returns true only when every required test type appears in at least one row. For
        /// example, if types A and B are required but the rows contain only A, the result is false.
        /// </summary>
        private bool SampleTestsIncludeAllFlagAlarmExpressionTestTypes(DataTable sampletestTypeDt, IEnumerable<TestType> flagRelateTestTypes)
        {
            // A missing TestType column counts as failure rather than as an empty match.
            if (null == sampletestTypeDt || !sampletestTypeDt.Columns.Contains("TestType"))
            {
                GenericLogger<TraceLogger>.RecordInfo(@"SampleRepository.GetSampleIdsFromDt: null == sampletestTypeDt || !sampletestTypeDt.Columns.Contains(TestType)");
                return false;
            }

            List<int> testType = new List<int>();
            foreach (DataRow row in sampletestTypeDt.Rows)
            {
                if (null == row)
                {
                    GenericLogger<TraceLogger>.RecordInfo(@"SampleRepository.CheckFlagRelateTestTypes: null == row");
                    continue;
                }

                // The cast expects an integer column. A DBNull value here would throw, unlike the
                // null check used in QueryTestsAlarmsData.
                int type = (int)row["TestType"];
                if (!testType.Contains(type))
                {
                    testType.Add(type);
                }
            }

            // Required types are compared by their integer value against the distinct types
            // collected from the rows.
            return flagRelateTestTypes.All(t => testType.Contains((int)t));
        }

        /// <summary>
        /// 过滤参数检索条件
        /// </summary>
        /// <param name="srcSampleSet">源样本Id列表</param>
        /// <param name="condition">搜索条件</param>
        /// <returns>搜索结果</returns>
        private List<string> ParamQueryConditionFilter(DBOptHandle handle, List<string> srcSampleSet, DBQueryCondition condition)
        {
            // Like the flag filter, this filter returns the input untouched when it cannot run or
            // has no parameter conditions, so skipping it never removes samples.
            if (null == handle)
            {
                GenericLogger<TraceLogger>.RecordInfo(@"SampleRepository.ParamQueryConditionFilter: null == handle");
                return srcSampleSet;
            }
            if (null == srcSampleSet
                || 0 >= srcSampleSet.Count)
            {
                GenericLogger<TraceLogger>.RecordInfo(@"SampleRepository.ParamQueryConditionFilter: null == srcSampleSet || srcSampleSet.Count <=0.");
                return srcSampleSet;
            }
            if (null == condition
                || null == condition.ParamConditon
                || 0 >= condition.ParamConditon.Length)
            {
                GenericLogger<TraceLogger>.RecordInfo(@"SampleRepository.ParamQueryConditionFilter: ParamQueryConditon is Null.");
                return srcSampleSet;
            }



            List<string> FilteredSamples = new List<string>();
            var paramsConditon = condition.ParamConditon;

            List<TestType> testTypes = new List<TestType>();
            // The test types are derived from the parameter names and made distinct, so a sample's
            // tests are looked up once per type rather than once per parameter condition.
            testTypes = (paramsConditon.Select(s => ParaNameWords.GetParamTestType(s.Param))).Distinct().ToList();

            foreach (string sampleId in srcSampleSet)
            {
                // Null or empty ids are dropped rather than queried, so they never reach the
                // output.
                if (string.IsNullOrEmpty(sampleId))
                {
                    continue;
                }
                // A sample is kept as soon as one of its tests' parameter rows satisfies the
                // condition set. The break stops checking the rest of its tests.
                List<string[]> testIdentifiers = GetTestIdentifier(handle, sampleId, testTypes);
                foreach (var testIdentifier in testIdentifiers)
                {
                    // Each test identifier is queried separately with the full parameter condition
                    // list, and an empty result simply moves on to the next test.
                    DataTable testParamsData = GetParams(handle, paramsConditon.ToList(), testIdentifier);
                    if (null != testParamsData && 0 < testParamsData.Rows.Count)
                    {
                        if (IsMathParamCondition(condition.ParamConditon, testParamsData))
                        {
                            FilteredSamples.Add(sampleId);
                            break;
                        }
                    }
                }
            }

            return FilteredSamples;
        }

        #endregion
        #region 模糊查询结果列表处理
        /// <summary>
        /// Converts query rows into distinct sample ids, keeping the order of first appearance. For
        /// example, rows (S1,T1), (S1,T2), (S2,T3) give [S1, S2].
        /// </summary>
        private List<string> GetSampleIdsFromQueryResult(DataTable dt, string dtSampleIdColumn)
        {
            // A missing id column gives an empty list rather than an exception.
            if ((null == dt) || !dt.Columns.Contains(dtSampleIdColumn))
            {
                GenericLogger<TraceLogger>.RecordInfo(@"SampleRepository.GetSampleIdsFromDt: null == dt");
                return new List<string>();
            }

            List<string> sampleIds = new List<string>();
            // The HashSet gives a fast duplicate check, while the list keeps the order. Neither
            // one alone would do both.
            HashSet<string> sampleIdSets = new HashSet<string>();

            foreach (DataRow row in dt.Rows)
            {
                // Rows whose id is DBNull are skipped rather than turned into an empty string.
                if (null == row || row[dtSampleIdColumn] == DBNull.Value)
                {
                    GenericLogger<TraceLogger>.RecordInfo(@"SampleRepository.GetSampleIdsFromDt: null == row|| row[dtSampleIdColumn] == DBNull.Value");
                    continue;
                }

                string sampleId = row[dtSampleIdColumn].ToString();
                if (!sampleIdSets.Contains(sampleId))
                {
                    sampleIdSets.Add(sampleId);
                    sampleIds.Add(sampleId);
                }
            }
            return sampleIds;
        }
        #endregion

    }
}
