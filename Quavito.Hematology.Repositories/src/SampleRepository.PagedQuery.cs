/*
 * Builds and runs the filtered, paged query for the sample list, then adds helper columns to the
 * resulting DataTable so the list can be sorted for display and export. QueryOrderFieldsTable
 * turns a DBQueryCondition into one QuerySentence. Every bound DbParameter goes into a single list
 * that is handed to DBOptService.Find together with that sentence. The read-only handle it opens
 * stays open while CombineTubePos and AddInstrumentColumn fetch Test rows through QueryTestByPage
 * and fill one new cell per sample row. CombinePatientNameColumn works only on rows already
 * loaded. Failures are logged, passed to DBOptService.ProcessException and rethrown only when
 * ExceptionHelper marks them critical, so both query methods otherwise return null.
 */
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CommonTypes.SampleManagement;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.DataBaseService;
using Quavito.Hematology.Logger;
using Quavito.Hematology.OrmMaping;
using Quavito.Hematology.Utility;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Linq;

namespace Quavito.Hematology.Repositories
{
    internal partial class SampleRepository : ARBaseRepository<ISample, SampleModifiedInfo>
                                            ,ISampleRepository, ISampleStatisticRepository, IDisposable
    {
        #region Test领域模型执行翻页操作
        /// <summary>
        /// Sample领域模型执行按某字段进行排序的查询输出
        /// </summary>
        /// <param name="condition">表示一组条件操作的实例</param>
        /// <param name="type">查询类型</param>
        /// <param name="orders">排序所要用到的列表</param>
        /// <returns>查询结果</returns>
        private DataTable QueryOrderFieldsTable(DBQueryCondition condition, QueryType type, List<List<SampleOrderField>> orders)
        {
            // Stays null when the query throws, so the slow-query trace in finally then reports a
            // row count of 0.
            DataTable resultDataTable = null;
            DBOptHandle handle = null;
            // Times the whole method, including the helper columns added after the main query;
            // only runs at or above LongOptTimeThreshold milliseconds are traced.
            Stopwatch sw = new Stopwatch();
            sw.Start();
            try
            {
                string DBStateColumn = "SampleState";
               // The serial number is left-padded with zeros to 25 characters under its own column
               // name, so a text sort orders it like a number: for '123' the concatenation is 25
               // zeros plus '123', 28 characters, and substr from position 4 for 25 characters
               // gives 22 zeros then '123'. A value longer than 25 characters keeps only its last
               // 25.
               QuerySentence sentence = new QuerySentence
                    (string.Format("distinct Sample.Identifier," +
                    "{0}" +
                    ",substr('0000000000000000000000000'||{1}, length({1})+1, 25) as {1}" +
                    ",{2},{3},{4},{5},{6},{7},{8},{9}", dbSampleSampleIdColumn, dbSampleSerialNoColumn,
dbSampleCreateTimeColumn, isDangerColumn, tATStateColumn, DBStateColumn, dbPatientIDColumn, dbPatientNameColumn, dbPatientLastNameColumn,emergencyColumn), sampleTable); //提取出全部需要的字段
                // The joined table and its key come from the ORM mapping. The LEFT JOIN keeps
                // samples that have no joined row, and 'distinct' in the select list collapses
                // rows that repeat in every selected column.
                DBFieldInfo ordTableInfo = OrmMapService.GetDBRelationfieldInfo(testClassFullName, "Sample.Identify");
                sentence.From = sentence.From + " LEFT JOIN " + ordTableInfo.Table + " ON Sample.Identifier = " + ordTableInfo.FullField;
                // A null condition becomes an empty one so that every filter check below, and the
                // trace in finally, can read its members.
                if (condition == null)
                {
                    condition = new DBQueryCondition();
                }
                List<ReportType> types = condition.ReportTypes;
                // Each AddCondition call returns the parameter it binds, and every such parameter
                // must be added here, because this list is the only parameter set passed to Find.
                List<DbParameter> pars = new List<DbParameter>();
                DBFieldInfo createTime = OrmMapService.GetDBfieldInfo(sampleInfoClassFullName, dbSampleCreateTimeColumn);
                //开始时间&终止时间
                if (condition.StartDateTime != null || condition.EndDateTime != null)
                {
                    // Both bounds are inclusive and are ANDed inside a nested sentence, which is
                    // then ANDed into the main query; giving only one bound leaves the range open
                    // on the other side.
                    QuerySentence dateTimeSentence = new QuerySentence(dbIdColumn, sampleTable);
                    if (condition.StartDateTime != null)
                    {
                        pars.Add(dateTimeSentence.AddCondition(LogicOptType.And, DBCompareOpt.BiggerOrEqual, createTime, condition.StartDateTime.Value));
                    }
                    if (condition.EndDateTime != null)
                    {
                        pars.Add(dateTimeSentence.AddCondition(LogicOptType.And, DBCompareOpt.LessOrEqual, createTime, condition.EndDateTime.Value));
                    }
                    sentence.AddCondition(LogicOptType.And, dateTimeSentence);
                }
                // Similar mode joins the field matches with OR, so any one matching field is
                // enough; AdvanceSimilar joins them with AND, so every field must match. The whole
                // group is ANDed into the main query as one nested sentence.
                if (type == QueryType.Similar || type == QueryType.AdvanceSimilar)
                {
                    bool isAdvSimilar = (type == QueryType.AdvanceSimilar);
                    LogicOptType logic = isAdvSimilar ? LogicOptType.And : LogicOptType.Or;
                    QuerySentence BasicInfoSentence = new QuerySentence(dbIdColumn, sampleTable);
                    //添加基本信息条件集合（包含样本基础信息、病人基本信息）
                    AddMatchCondition(isAdvSimilar ? LogicOptType.And : LogicOptType.Or, BasicInfoSentence, pars, sampleInfoClassFullName, condition.SampleID, "SampleID");
                    AddMatchCondition(isAdvSimilar ? LogicOptType.And : LogicOptType.Or, BasicInfoSentence, pars, patientClassFullName, condition.PatientID, "PatientID");
                    AddMatchCondition(isAdvSimilar ? LogicOptType.And : LogicOptType.Or, BasicInfoSentence, pars, patientClassFullName, condition.Department, "Department");
                    AddMatchCondition(isAdvSimilar ? LogicOptType.And : LogicOptType.Or, BasicInfoSentence, pars, patientClassFullName, condition.Diagnosis, "Diagnosis");
                    AddMatchCondition(isAdvSimilar ? LogicOptType.And : LogicOptType.Or, BasicInfoSentence, pars, patientClassFullName, condition.PatientLastName, "PatientLastName");
                    AddMatchCondition(isAdvSimilar ? LogicOptType.And : LogicOptType.Or, BasicInfoSentence, pars, patientClassFullName, condition.PatientName, "PatientName");
                    AddMatchCondition(types, isAdvSimilar ? LogicOptType.And : LogicOptType.Or, BasicInfoSentence, pars, sampleTable, reportSchemas, DbType.String, condition.Auditer);
                    AddRemarkCondition(BasicInfoSentence, pars, logic, condition, types);
                    AddMatchCondition(isAdvSimilar ? LogicOptType.And : LogicOptType.Or, BasicInfoSentence, pars, sampleInfoClassFullName, condition.Submiter, "Submiter");
                    AddMatchCondition(isAdvSimilar ? LogicOptType.And : LogicOptType.Or, BasicInfoSentence, pars, sampleInfoClassFullName, condition.SerialNumber, "SerialNumber");
                    //其它匹配查询条件
                    AddMatchCondition(logic, BasicInfoSentence, pars, patientClassFullName, condition.AnimalType, "AnimalType");
                    AddMatchCondition(logic, BasicInfoSentence, pars, patientClassFullName, condition.OwnerName, "OwnerName");
                    // Tester is the only field trimmed before matching, which needs this null
                    // check; the other fields are passed as they are.
                    if (condition.Tester != null)
                    {
                        AddMatchCondition(isAdvSimilar ? LogicOptType.And : LogicOptType.Or, BasicInfoSentence, pars, testInfoClassFullName, condition.Tester.Trim(), "Tester");
                    }

                    sentence.AddCondition(LogicOptType.And, BasicInfoSentence);
                    //增加对研究用查询条件
                    if (condition.IsResearchSample)
                    {
                        QuerySentence researchSentence = new QuerySentence(dbIdColumn, sampleTable);
                        //预留字段，目前没有修改
                        DBFieldInfo research = OrmMapService.GetDBfieldInfo(researchInfoClassFullName, researchTagColumn);
                        pars.Add(researchSentence.AddCondition(LogicOptType.And, DBCompareOpt.Equal, research, true));

                        sentence.AddCondition(LogicOptType.And, researchSentence);
                    }
                }
                // The instrument filter uses the test-info InstrumentSerialNo column and
                // QueryFilterInstrumentSerialNoPrefix, and is checked for every query type.
                DBFieldInfo instrumentSerialNo = OrmMapService.GetDBfieldInfo(testInfoClassFullName, "InstrumentSerialNo");
                string instrumentSerialNoColumn = instrumentSerialNo.Column;
                string instrumentSerialNoPrefix = QueryFilterInstrumentSerialNoPrefix;
                CheckAndAddIVDsQueryCondition(condition, sentence, pars, instrumentSerialNoColumn, instrumentSerialNoPrefix);
                //是否已微镜检
                if (condition.ContainsMicroCheck != null)
                {
                    bool contains = condition.ContainsMicroCheck.Value;
                    DBFieldInfo isMicroChecked = OrmMapService.GetDBfieldInfo(sampleClassFullName, isMicroCheckedColumn);
                    QuerySentence microChecked = new QuerySentence(dbIdColumn, sampleTable);
                    pars.Add(microChecked.AddCondition(LogicOptType.And, DBCompareOpt.Equal, isMicroChecked, contains));
                    sentence.AddCondition(LogicOptType.And, microChecked);
                }
                //项目类型
                if (condition.ItemType != ItemType.None)
                {
                    DBFieldInfo itemType = OrmMapService.GetDBfieldInfo(sampleInfoClassFullName, dbItemTypeColumn);
                    QuerySentence itemTypeSentence = new QuerySentence(dbIdColumn, sampleTable);
                    pars.Add(itemTypeSentence.AddCondition(LogicOptType.And, DBCompareOpt.Equal, itemType, condition.ItemType));
                    sentence.AddCondition(LogicOptType.And, itemTypeSentence);
                }
                // Only General queries read IsBackground: true keeps samples whose SampleID equals
                // '0', false keeps all others, and null adds no filter.
                if (type == QueryType.General)
                {
                    //被研究用的样本
                    if (condition.IsBackground != null)
                    {
                        DBFieldInfo research = OrmMapService.GetDBfieldInfo(sampleInfoClassFullName, "SampleID");
                        QuerySentence researchSentence = new QuerySentence("SampleID", sampleTable);
                        if (condition.IsBackground.Value)
                        {
                            pars.Add(researchSentence.AddCondition(LogicOptType.And, DBCompareOpt.Equal, research, "0"));
                        }
                        else
                        {
                            pars.Add(researchSentence.AddCondition(LogicOptType.And, DBCompareOpt.NotEqual, research, "0"));
                        }
                        sentence.AddCondition(LogicOptType.And, researchSentence);
                    }
                }
                //是否已作废
                if (condition.IsInvalid != null)
                {
                    DBFieldInfo isInvalid = OrmMapService.GetDBfieldInfo(sampleClassFullName, isInvalidColumn);
                    QuerySentence invalidSentence = new QuerySentence(dbIdColumn, sampleTable);
                    pars.Add(invalidSentence.AddCondition(LogicOptType.And, DBCompareOpt.Equal, isInvalid, condition.IsInvalid));

                    sentence.AddCondition(LogicOptType.And, invalidSentence);
                }
                //状态
                if (condition.State != null)
                {
                    // The state builder receives pars so that it can register the parameters it
                    // binds itself.
                    QuerySentence stateSentence = GetReportStateQuerySentence(types, pars, condition);
                    sentence.AddCondition(LogicOptType.And, stateSentence);
                }
                // Danger and measure-error filters match the flag exactly; null skips them.
                if (condition.IsDanger != null)
                {
                    DBFieldInfo danger = OrmMapService.GetDBfieldInfo(sampleClassFullName, "IsDanger");
                    QuerySentence dangerSentence = new QuerySentence(dbSampleSampleIdColumn, sampleTable);
                    pars.Add(dangerSentence.AddCondition(LogicOptType.And, DBCompareOpt.Equal, danger, condition.IsDanger.Value));

                    sentence.AddCondition(LogicOptType.And, dangerSentence);
                }
                //测量出错的样本
                if (condition.MeasureError != null)
                {
                    DBFieldInfo sampleError = OrmMapService.GetDBfieldInfo(sampleClassFullName, "MeasureError");
                    QuerySentence errorSentence = new QuerySentence(dbSampleSampleIdColumn, sampleTable);
                    pars.Add(errorSentence.AddCondition(LogicOptType.And, DBCompareOpt.Equal, sampleError, condition.MeasureError.Value));

                    sentence.AddCondition(LogicOptType.And, errorSentence);
                }
                //TAT状态集合,操作方式:in
                if (condition.TATStates != null && condition.TATStates.Count > 0)
                {
                    QuerySentence stateSentence = GetReportTATStateQuerySentence(types, pars, condition);
                    sentence.AddCondition(LogicOptType.And, stateSentence);
                }
                //TAT开始时间范围
                if (condition.MinTATStartTime.HasValue || condition.MaxTATStartTime.HasValue)
                {
                    DBFieldInfo tatStartTime = OrmMapService.GetDBfieldInfo(sampleClassFullName, "TATStartTime");
                    QuerySentence tatStartSentence = new QuerySentence(dbSampleSampleIdColumn, sampleTable);
                    if (condition.MinTATStartTime.HasValue)
                    {
                        pars.Add(tatStartSentence.AddCondition(LogicOptType.And, DBCompareOpt.BiggerOrEqual, tatStartTime, condition.MinTATStartTime.Value));
                    }
                    if (condition.MaxTATStartTime.HasValue)
                    {
                        pars.Add(tatStartSentence.AddCondition(LogicOptType.And, DBCompareOpt.LessOrEqual, tatStartTime, condition.MaxTATStartTime.Value));
                    }

                    sentence.AddCondition(LogicOptType.And, tatStartSentence);
                }
                if (condition.RemainTestItems != null)
                {
                    DBFieldInfo remainTestItems = OrmMapService.GetDBfieldInfo(sampleClassFullName, "RemainTestItems");
                    QuerySentence remainSentence = new QuerySentence(dbIdColumn, sampleTable);
                    pars.Add(remainSentence.AddCondition(LogicOptType.And, DBCompareOpt.Equal, remainTestItems, condition.RemainTestItems));

                    sentence.AddCondition(LogicOptType.And, remainSentence);
                }
                // Rows are always ordered newest first by create time; the requested orders only
                // decide which helper columns are added after the query.
                sentence.AddSortOrder(dbSampleCreateTimeColumn, DBSortOrder.Des);
                // CurQueryPageNum counts from 1: page 3 with 20 per page gives an offset of (3 -
                // 1) * 20 = 40 and a limit of 20. A PerPageCount of 0 or less returns every match.
                if (condition.Condition.PerPageCount > 0)
                {
                    sentence.AddQueryCount(condition.Condition.PerPageCount, (condition.Condition.CurQueryPageNum - 1) * condition.Condition.PerPageCount);
                }
                // The handle stays open through the helper columns below because the Test lookups
                // reuse it; FinishOperated runs only on the success path, and on failure the catch
                // block passes the handle to ProcessException instead.
                handle = DBOptService.BeginOperating(DBOptType.OnlyRead, ConStr);
                resultDataTable = DBOptService.Find(handle, sentence, pars.ToArray());
                //TubePos排序,无需每条记录从数据库中获取相关字段信息进行排序,在导出及显示时进行排序
                if (orders.FirstOrDefault(p => p.Contains(SampleOrderField.TubePos)) != null)
                {
                    CombineTubePos(handle, resultDataTable);
                }
                //添加仪器列,用于显示及导出时排序
                if (orders.FirstOrDefault(p => p.Contains(SampleOrderField.InstrumentName)) != null)
                {
                    AddInstrumentColumn(handle, resultDataTable);
                }
                //添加病人姓名合并列
                if (orders.FirstOrDefault(p => p.Contains(SampleOrderField.PatientName)) != null)
                {
                    CombinePatientNameColumn(resultDataTable, CultureEnvironment.CurrentLanguage,
                        condition.IsFamilyNameFirst);
                }
                DBOptService.FinishOperated(handle);
                return resultDataTable;
            }
            catch (Exception ex)
            {
                // Non-critical exceptions are swallowed and execution falls through to the final
                // return null, so callers must treat null as a failed query rather than an empty
                // result.
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                DBOptService.ProcessException(handle);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
            finally
            {
                sw.Stop();
                // Slow queries are traced with the elapsed time, the row count and the condition
                // text.
                if (sw.ElapsedMilliseconds >= LongOptTimeThreshold)
                {
                    GenericLogger<TraceLogger>.RecordInfo("SampleRepository.QueryOrderFieldsTable(DBQueryCondition condition) : sw = {0}, Count = {1}, condition = {2}",
                        sw.ElapsedMilliseconds, resultDataTable == null ? 0 : resultDataTable.Rows.Count, condition.ToString());
                }
            }
            return null;
        }

        /// <summary>
        /// 通过分页查询Test的信息SampleKey, Identifier, AnalyseTime, RackID, TubeID, ResultType, TestType, InstrumentName, InstrumentSerialNo
        /// </summary>
        /// <param name="handle">数据库会话操作句柄</param>
        /// <param name="sampleIds">Sample表中所要搜索Test的所有样本Ids</param>
        /// <returns>查询Test的信息SampleKey, Identifier, AnalyseTime, RackID, TubeID, ResultType, TestType, InstrumentName, InstrumentSerialNo</returns>
        private DataTable QueryTestByPage(DBOptHandle handle, DataTable sampleIds)
        {
            // Fetches the Test rows for every Identifier in sampleIds in batches. Each batch is
            // one query with an OR of equality conditions on the relatedSample column, and the
            // batch results are merged into the first table returned.
            DataTable dtTest = null;
            try
            {
                if (handle == null || sampleIds == null)
                {
                    return null;
                }
                int sampleCnt = sampleIds.Rows.Count;
                // The batch size is the sample count capped at DefaultCountPerPage. Zero samples
                // would make it 0, so it is reset to keep the division below from dividing by
                // zero; pageCount then comes out 0, no query runs, and null is returned.
                int pageSize = Math.Min(sampleCnt, DefaultCountPerPage);
                if (pageSize <= 0)
                {
                    pageSize = DefaultCountPerPage;
                }
                //分页因子
                int pageCount = (sampleCnt + pageSize - 1) / pageSize;
                for (int i = 0; i < pageCount; i++)
                {
                    //开始创建SQL查询
                    QuerySentence sentence = new QuerySentence("SampleKey, Identifier, AnalyseTime, RackID, TubeID, ResultType, TestType, InstrumentName, InstrumentSerialNo", testTable);
                    // The filter field is built by hand instead of taken from the ORM mapping, and
                    // each Identifier is bound as a string.
                    DBFieldInfo dbFieldInfo = new DBFieldInfo();
                    dbFieldInfo.Column = relatedSample;
                    dbFieldInfo.Table = testTable;
                    dbFieldInfo.DataType = DbType.String;
                    List<DbParameter> para = new List<DbParameter>();
                    //开始创建参数
                    int beginIndex = i * pageSize;
                    // end is capped at sampleCnt so the last, shorter batch stops at the final
                    // row.
                    for (int j = beginIndex, end = Math.Min(sampleCnt, beginIndex + pageSize); j < end; j++)
                    {
                        // The conditions are joined with OR, so a batch matches Test rows of any
                        // of its identifiers; each condition binds its own parameter.
                        para.Add(sentence.AddCondition(LogicOptType.Or, DBCompareOpt.Equal, dbFieldInfo, sampleIds.Rows[j]["Identifier"].ToString()));
                    }
                    //开始执行查询
                    DataTable dtTemp = DBOptService.Find(handle, sentence, para.ToArray());
                    // Every batch uses the same select list, so the schemas agree and Merge only
                    // appends rows to the first batch's table.
                    if (dtTest == null)
                    {
                        dtTest = dtTemp;
                    }
                    else
                    {
                        //注意：这边仅仅只合并数据行，表结构必须一致
                        dtTest.Merge(dtTemp);
                    }
                }
                return dtTest;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                // Non-critical failures return null, which the two callers treat as having no test
                // data, so their new column is left unfilled.
                DBOptService.ProcessException(handle);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
            return null;
        }

        /// <summary>
        /// Adds the TubePosColumn column and fills it for each sample row with a zero-padded
        /// rack-and-tube key, so that a text sort follows rack and then tube. The column is added
        /// even when the table has no rows, so later sorting and export can rely on it being there.
        /// </summary>
        private void CombineTubePos(DBOptHandle handle, DataTable dt)
        {
            if (dt == null)
            {
                return;
            }
            string TubePosCol = TubePosColumn;
            DataColumn newColumn = new DataColumn(TubePosCol);
            dt.Columns.Add(newColumn); //添加新列
            if (dt.Rows.Count <= 0)
            {
                return;
            }
            //通过分页查询Test的信息
            DataTable dtTest = QueryTestByPage(handle, dt);
            if (dtTest == null || dtTest.Rows.Count <= 0)
            {
                return;
            }
            string strSelect = string.Empty;
            //当有Analyse Time时,按Analyse Time排序,重新查找RackId和TubeId
            //当无Analyse Time时,在Test表中查找一样本的RackId和TubeId
            foreach (DataRow dr in dt.Rows)
            {
                // A DataTable filter expression matches Test rows whose SampleKey equals this
                // sample's Identifier, the same value QueryTestByPage searched on.
                strSelect = string.Format("SampleKey = '{0}'", dr["Identifier"]);
                List<DataRow> lDataRow = dtTest.Select(strSelect).ToList();
                if (lDataRow == null || lDataRow.Count <= 0)
                {
                    dr[TubePosCol] = string.Empty;
                    continue;
                }
                // Rows that have an analyse time, a rack and a tube are preferred, so a row with
                // empty position fields cannot overwrite a measured position.
                List<DataRow> lDataRowFind = lDataRow.FindAll(p => !string.IsNullOrEmpty(p["AnalyseTime"].ToString()) && !string.IsNullOrEmpty(p["RackId"].ToString()) && !string.IsNullOrEmpty(p["TubeId"].ToString()));
                //只查找Analyse Time有值的一条数据,避免空数据覆盖
                if (lDataRowFind != null && 0 < lDataRowFind.Count)
                {
                    // Among those complete rows, the one with the latest AnalyseTime wins;
                    // ElementAt(0) is reached only when the list is non-empty.
                    DataRow drFind = lDataRowFind.OrderByDescending(p => p["AnalyseTime"]).ElementAt(0);
                    // With a TubePosMaxCount of 3, rack '7' and tube '12' become '007' + '012' =
                    // '007012'; PadLeft never shortens a longer value.
                    dr[TubePosCol] = drFind["RackId"].ToString().PadLeft(TubePosMaxCount, '0') + drFind["TubeId"].ToString().PadLeft(TubePosMaxCount, '0');
                    continue;
                }
                // Without any analysed row, the first row that still has both a rack and a tube is
                // used.
                lDataRowFind = lDataRow.FindAll(p => !string.IsNullOrEmpty(p["RackId"].ToString()) && !string.IsNullOrEmpty(p["TubeId"].ToString()));
                if (lDataRowFind == null || lDataRowFind.Count == 0)
                {
                    dr[TubePosCol] = string.Empty;
                    continue;
                }
                dr[TubePosCol] = lDataRowFind[0]["RackId"].ToString().PadLeft(TubePosMaxCount, '0') + lDataRowFind[0]["TubeId"].ToString().PadLeft(TubePosMaxCount, '0');
            }
        }

        /// <summary>
        /// Adds the InstrumentColumn column and fills it for each sample with the instrument name
        /// of a qualifying test row, using that row's InstrumentSerialNo when the name cell is
        /// empty and an empty string when nothing qualifies.
        /// </summary>
        private void AddInstrumentColumn(DBOptHandle handle, DataTable dt)
        {
            if (dt == null)
            {
                return;
            }
            string InstrumentCol = InstrumentColumn;
            DataColumn newColumn = new DataColumn(InstrumentCol);
            //添加新列
            dt.Columns.Add(newColumn);
            if (dt.Rows.Count <= 0)
            {
                return;
            }
            //通过分页查询Test的信息
            DataTable dtTest = QueryTestByPage(handle, dt);
            if (dtTest == null || dtTest.Rows.Count <= 0)
            {
                return;
            }
            string strSelect = string.Empty;
            foreach (DataRow dr in dt.Rows)
            {
                strSelect = string.Format("SampleKey = '{0}'", dr["Identifier"]);
                List<DataRow> lDataRow = dtTest.Select(strSelect).ToList();
                // DataTable.Select returns an empty array rather than null when no Test row
                // matches, so only the count is checked.
                if (lDataRow.Count <= 0)
                {
                    dr[InstrumentCol] = string.Empty;
                    continue;
                }
                // Each candidate is the first Test row with an AnalyseTime, a Matched result type
                // and the BloodRoutine test type. The cells are untyped, so they are compared with
                // the text of each enum's integer value.
                DataRow drWBEmergency = lDataRow.FirstOrDefault(p => !string.IsNullOrEmpty(p["AnalyseTime"].ToString()) && p["ResultType"].ToString() == ((int)ResultType.Matched).ToString() && p["TestType"].ToString() == ((int)TestType.BloodRoutine).ToString());
                DataRow drWB = lDataRow.FirstOrDefault(p => !string.IsNullOrEmpty(p["AnalyseTime"].ToString()) && p["ResultType"].ToString() == ((int)ResultType.Matched).ToString() && p["TestType"].ToString() == ((int)TestType.BloodRoutine).ToString());
                DataRow drPPEmergency = lDataRow.FirstOrDefault(p => !string.IsNullOrEmpty(p["AnalyseTime"].ToString()) && p["ResultType"].ToString() == ((int)ResultType.Matched).ToString() && p["TestType"].ToString() == ((int)TestType.BloodRoutine).ToString());
                // The candidates are tried in turn; the first one with a non-empty name or serial
                // number sets the cell, and the name takes precedence over the serial number.
                if (drWB != null)
                {
                    //判断是否不同时为空
                    if (!string.IsNullOrEmpty(drWB[InstrumentCol].ToString()) || !string.IsNullOrEmpty(drWB["InstrumentSerialNo"].ToString()))
                    {
                        dr[InstrumentCol] = (string.IsNullOrEmpty(drWB[InstrumentCol].ToString()) ? drWB["InstrumentSerialNo"] : drWB[InstrumentCol]);
                        continue;
                    }
                }
                if (drWBEmergency != null)
                {
                    //判断是否不同时为空
                    if (!string.IsNullOrEmpty(drWBEmergency[InstrumentCol].ToString()) || !string.IsNullOrEmpty(drWBEmergency["InstrumentSerialNo"].ToString()))
                    {
                        dr[InstrumentCol] = (string.IsNullOrEmpty(drWBEmergency[InstrumentCol].ToString()) ? drWBEmergency["InstrumentSerialNo"] : drWBEmergency[InstrumentCol]);
                        continue;
                    }
                }

                if (drPPEmergency != null)
                {
                    //判断是否不同时为空
                    if (!string.IsNullOrEmpty(drPPEmergency[InstrumentCol].ToString()) || !string.IsNullOrEmpty(drPPEmergency["InstrumentSerialNo"].ToString()))
                    {
                        dr[InstrumentCol] = (string.IsNullOrEmpty(drPPEmergency[InstrumentCol].ToString()) ? drPPEmergency["InstrumentSerialNo"] : drPPEmergency[InstrumentCol]);
                        continue;
                    }
                }

                // A sample with no usable test gets an empty string instead of DBNull.
                dr[InstrumentCol] = string.Empty;
            }
        }

        /// <summary>
        /// Adds CombinedPatientNameColumn and fills it from the given-name and family-name columns
        /// already in the select list. CultureHelper formats them for the current language with the
        /// family name first or last as requested, and no database access is needed.
        /// </summary>
        private void CombinePatientNameColumn(DataTable dt, MRLanguageType currentLanguage, bool isFamilyNameFirst)
        {
            if (dt == null)
            {
                return;
            }
            string PatientName = CombinedPatientNameColumn;
            DataColumn newColumn = new DataColumn(PatientName);
            //添加新列
            dt.Columns.Add(newColumn);
            foreach (DataRow dr in dt.Rows)
            {
                // ToString turns a DBNull cell into an empty string, so a row with a missing name
                // part still gets formatted.
                string dbPatientName_L = dr[dbPatientNameColumn].ToString();
                //FL
                string dbFamilyName_F = dr[dbPatientLastNameColumn].ToString();
                //LF
                dr[PatientName] = CultureHelper.FormatPersonName(currentLanguage, dbPatientName_L, dbFamilyName_F, isFamilyNameFirst ? PersonNameFormat.FamilyNameFirst : PersonNameFormat.FamilyNameLast);
            }
        }
        #endregion
    }
}
