/*
 * Builds parameterized queries for the sample repository and evaluates and sorts their results.
 * GetTestIdentifier and GetParams query the test and parameter tables through QuerySentence trees
 * and DBOptService. IsMathParamCondition checks a chain of numeric range conditions against
 * parameter rows. The GetQueryBy…Sql methods assemble raw SQL text for QC and reagent retrospect
 * lookups, with helper methods that append condition strings and DbParameters to lists the caller
 * passes in. Other members check that every stored sample can be loaded, produce one sorted
 * identifier container per ordering, delete graph data, and release the graphic cache on Dispose.
 */
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.DataBaseService;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Quavito.Hematology.Repositories
{
    internal partial class SampleRepository : ARBaseRepository<ISample, SampleModifiedInfo>, ISampleRepository, ISampleStatisticRepository, IDisposable
    {
        static int TubePosMaxCount = 4;
        static int DefaultCountPerPage = 300;

        #region get testIdentifiers

        /// <summary>
        /// Selects Identifier and TestType for the sample's tests whose type is in testTypes, using
        /// the shape relatedSample = id AND (type = t1 OR type = t2 ...). It then groups
        /// identifiers by type in the order of testTypes and hands the groups to
        /// CollectionAdditory.MultipleJoin, which builds the returned arrays. It returns an empty
        /// list when testTypes is empty or Find returns null.
        /// </summary>
        private List<string[]> GetTestIdentifier(DBOptHandle handle, string sampleId, List<TestType> testTypes)
        {
            if (testTypes.Count <= 0)
                return new List<string[]>();

            List<DbParameter> paras = new List<DbParameter>();
            QuerySentence mainStence = new QuerySentence("Identifier, TestType", testTable);
            DBFieldInfo relatedSampleField = new DBFieldInfo
            {
                Table = this.testTable,
                Column = relatedSample,
                DataType = DbType.String
            };

            // The outer condition is ANDed. Each type gets its own parameter and is ORed inside
            // subTestStence, which is nested as one bracketed term below.
            paras.Add(mainStence.AddCondition(LogicOptType.And, DBCompareOpt.Equal, relatedSampleField, sampleId));

            QuerySentence subTestStence = new QuerySentence();
            DBFieldInfo testField = new DBFieldInfo
            {
                Table = this.testTable,
                Column = testTypeColumn,
                DataType = DbType.Int32
            };

            testTypes.ForEach(testType =>
            {
                paras.Add(subTestStence.AddCondition(
                    LogicOptType.Or,
                    DBCompareOpt.Equal,
                    testField,
                    testType));
            });

            mainStence.AddCondition(LogicOptType.And, subTestStence);

            DataTable SearchResult;
            if (null == (SearchResult = DBOptService.Find(handle, mainStence, paras.ToArray())))
            {
                return new List<string[]>();
            }

            var rows = SearchResult.Select();

            var testIdentifiers = new List<string[]>();
            // A type with no matching rows is skipped rather than added as an empty group. A type
            // listed twice in testTypes yields two identical groups.
            foreach (var type in testTypes)
            {
                var t = type;
                // The cast assumes the TestType column comes back boxed as int. The identifiers
                // keep the row order of the query result.
                string[] identifiers = rows.Where(r => ((int)r["TestType"]) == (int)t).Select(r => (string)r["Identifier"]).ToArray();
                if (identifiers.Length > 0)
                    testIdentifiers.Add(identifiers);
            }

            return CollectionAdditory.MultipleJoin(testIdentifiers.Select(ids => ((IEnumerable<string>)ids)).ToList());
        }

        #endregion
        #region get params

        /// <summary>
        /// Reads every column of the parameter rows whose name matches one of the conditions' Param
        /// values AND whose related test is one of testIds. Both lists become OR groups nested
        /// under the AND. It returns null, not an empty table, when either list is empty or Find
        /// returns null, so callers must null-check.
        /// </summary>
        private DataTable GetParams(DBOptHandle handle, List<ParamQueryCondition> paramConditions, IList<string> testIds)
        {
            if (testIds.Count <= 0 || paramConditions.Count <= 0)
                return null;

            QuerySentence mainStence = new QuerySentence("*", this.paramTable);

            var dbParas = new List<DbParameter>();
            // Add testresult conditions
            QuerySentence paramStence = new QuerySentence();
            DBFieldInfo paramField = new DBFieldInfo
            {
                Table = paramTable,
                Column = resultsNameColumnName,
                DataType = DbType.String
            };
            paramConditions.ForEach(param =>
            {
                dbParas.Add(paramStence.AddCondition(
                    LogicOptType.Or,
                    DBCompareOpt.Equal,
                    paramField,
                    param.Param));
            });

            mainStence.AddCondition(LogicOptType.And, paramStence);

            // Add TestID conditions
            QuerySentence subStence = new QuerySentence();
            DBFieldInfo testIdField = new DBFieldInfo
            {
                Table = this.paramTable,
                Column = relatedTest,
                DataType = DbType.String
            };
            foreach (var t in testIds)
            {
                dbParas.Add(subStence.AddCondition(
                    LogicOptType.Or,
                    DBCompareOpt.Equal,
                    testIdField,
                    t));
            }

            mainStence.AddCondition(LogicOptType.And, subStence);

            DataTable SearchResult;
            if (null == (SearchResult = DBOptService.Find(handle, mainStence, dbParas.ToArray())))
            {
                return null;
            }
            return SearchResult;
        }

        /// <summary>
        /// 判断一个构成参数条件表达式的字符串是否成立
        /// </summary>
        private static bool IsMathParamCondition(ParamQueryCondition[] conditons, DataTable tb)
        {
            int count = conditons.Length;
            int lastIndex = count - 1;
            for (int i = 0; i < count; i++)
            {
                // Single quotes in the name are doubled so the DataTable.Select filter expression
                // stays a valid string literal.
                DataRow[] rows = tb.Select(string.Format("Name = '{0}'", (conditons[i].Param ?? string.Empty).Replace("'", "''")));
                // 处理使得测试参数行不存在的情况
                if (null == rows || rows.Length != 1)
                {
                    // 如果测试面参数行不存在，且当前测试参数行是测试结果中的最后一行，或者测试参数行不存在，且与后面的条件取且，则返回false
                    if (i == lastIndex || conditons[i].Related.Equals("AND"))
                    {
                        return false;
                    }
                }
                else
                {
                    // 判断
                    float lowerLimit = conditons[i].LowerLimit;
                    bool isParamBetweenLimit = true;
                    float paramResult = -1;
                    // A Result that cannot be parsed as an invariant-culture float counts as out
                    // of range, not as missing.
                    if (false == float.TryParse(rows[0]["Result"].ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out paramResult))
                    {
                        isParamBetweenLimit = false;
                    }
                    else
                    {
                        // FmtCompare is read as a three-way comparison with 5 as its third
                        // argument. A negative limit disables that bound, so a lower limit of -1
                        // accepts any value. With lowerLimit 2 and a result of 1.5 the check
                        // fails.
                        if (FloatCompare.FmtCompare(lowerLimit, 0, 5) >= 0
                        && FloatCompare.FmtCompare(paramResult, lowerLimit, 5) < 0)
                        {
                            isParamBetweenLimit = false;
                        }
                        var upperLimit = conditons[i].UpperLimit;
                        if (isParamBetweenLimit)
                        {
                            // The upper bound is checked only if the lower bound passed, and a
                            // negative upper limit is likewise ignored.
                            if (FloatCompare.FmtCompare(upperLimit, 0, 5) >= 0
                             && FloatCompare.FmtCompare(paramResult, upperLimit, 5) > 0)
                            {
                                isParamBetweenLimit = false;
                            }
                        }
                    }

                    if (isParamBetweenLimit)
                    {
                        if (i == lastIndex || conditons[i].Related.Equals("OR"))
                        {
                            return true;
                        }
                    }
                    else
                    {
                        if (i == lastIndex || conditons[i].Related.Equals("AND"))
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        #endregion

        /// <summary>
        /// Opens one read-only handle, reads every sample Identifier, and loads each through the
        /// BufferPool. Samples missing from the pool are fetched with QueryWithDataSetSnapShot on
        /// that same handle, so the handle must stay open until the loop ends. Samples that load as
        /// null are tallied.
        /// </summary>
        internal void CheckIntegrity()
        {
            DBOptHandle handle = null;
            try
            {
                QuerySentence q = new QuerySentence("Identifier", this.sampleTable);
                var parameters = new DbParameter[0];
                handle = DBOptService.BeginOperating(DBOptType.OnlyRead, ConStr);
                DataTable table = DBOptService.Find(handle, q, parameters);
                if (null != table)
                {
                    int invalidCount = 0;
                    foreach (var row in table.Select())
                    {
                        string sampleIdentifier = (string)row["Identifier"];
                        ISample sample = this.BufferPool.GetObject(sampleIdentifier,
                            cid => this.QueryWithDataSetSnapShot(cid, handle)) as ISample;
                        bool isValid = (null != sample);
                        invalidCount += (isValid) ? 0 : 1;
                    }
                }
                // Finishing only on the success path: a failure goes through ProcessException
                // instead, with handle still null if BeginOperating itself threw.
                DBOptService.FinishOperated(handle);
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);

                DBOptService.ProcessException(handle);

                // Non-critical exceptions are logged and swallowed, so the method returns
                // normally, and only critical ones propagate.
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// True when at least one of the orderings includes TubePos, whatever its position within
        /// that ordering.
        /// </summary>
        internal bool NeedSortTubePosition(List<List<SampleOrderField>> orders)
        {
            return orders.Any(o => o.Contains(SampleOrderField.TubePos));
        }

        /// <summary>
        /// Signature for a step that narrows a set of sample identifiers using the query condition
        /// and an open handle, returning the identifiers that remain.
        /// </summary>
        private delegate List<string> SampleQueryConditionFilter(DBOptHandle handle, List<string> srcSampleIdentifierSet, DBQueryCondition condition);

        #region 排序

        /// <summary>
        /// Produces one container per ordering, in the same order as orders. For each, the table is
        /// sorted with the string GetOrderStr builds, duplicate ids are dropped, and the ids are
        /// wrapped with this.Query as the loader. A null table yields an empty list.
        /// </summary>
        internal List<ARContainer<ISample>> ToSortedQueriedSamples(DBQueryCondition condition, DataTable table, List<List<SampleOrderField>> orders)
        {
            if (null != table)
            {
                var queriedSamples = new List<ARContainer<ISample>>();
                foreach (var order in orders)
                {
                    var orderStr = GetOrderStr(order, condition.IsDesc);
                    // A null filter keeps all rows, so this call only sorts.
                    var rows = table.Select(null, orderStr);
                    var listData = rows.Select(p => p[this.dbIdColumn].ToString()).Distinct().ToList();
                    queriedSamples.Add(new ARContainer<ISample>(listData, new QueryArobj(this.Query)));
                }
                return queriedSamples;
            }
            return new List<ARContainer<ISample>>();
        }

        #endregion

        /// <summary>
        /// Both deletions are keyed by the sample's creation time plus each deleted test id. With
        /// no deleted tests the result stays true.
        /// </summary>
        internal bool DeleteGraph(ISample sample, SampleModifiedInfo modifiedInfo)
        {
            if (sample == null) throw new ArgumentNullException("sample");
            if (modifiedInfo == null) throw new ArgumentNullException("modifiedInfo");

            bool res = true;

            foreach (var deleteTestID in modifiedInfo.DeleteTestID)
            {
                // The non-short-circuit &= runs both deletions for every deleted test, even after
                // an earlier one returns false.
                res &= this.DeleteGraphData(sample.SampleInfo.CreateTime, deleteTestID);
                res &= this.DeleteThirdPartyScanningFrameImages(sample.SampleInfo.CreateTime, deleteTestID);
            }

            return res;
        }

        /// <summary>
        /// 根据QC回顾数据库查询条件,生产对应的SQL 查询Sql
        /// </summary>
        /// <param name="condition">数据库查询条件</param>
        /// <param name="parameters">Sql 中包含的Sql参数,作为输出参数</param>
        /// <param name="queryCountOnly">true: queryCountOnly, false: select specific columns.</param>
        /// <returns>对应的Sql 查询Sql</returns>
        private string GetQueryByQCRetrospectSql(DBQueryCondition condition, List<DbParameter> parameters, bool queryCountOnly)
        {
            // Prepare parameters
            PageSearchCondition pageSearchCondition = condition.Condition;
            QCRetrospectQueryCondition qcRetrospectCondition = condition.QCRetrospectCondition;
            string lotNo = null == qcRetrospectCondition ? string.Empty : qcRetrospectCondition.LotNo;

            if (string.IsNullOrEmpty(lotNo))
            {
                return string.Empty;
            }

            // Construct main SQL
            List<string> conditions = new List<string>();
            // Every condition string is wrapped in parentheses because the list is joined with a
            // bare "AND": "(a)AND(b)" still parses.
            conditions.Add("(LJQCRetrospect.LotNo == @LotNo)");
            parameters.Add(DataAccess.CreateParameter("@LotNo", DbType.String, lotNo));

            // Inst SN conditions
            this.CheckAndAddIVDsQueryCondition(condition, conditions, parameters, "Test.InstrumentSerialNo", "@InstrumentSerialNo");

            // Sample State conditions
            this.CheckAndAddStatesQueryCondition(condition, conditions, parameters);

            // Page Search conditions
            SearchPage searchPage = null == pageSearchCondition ? null : pageSearchCondition.RetrieveSearchPage();
            // Page values are formatted with the invariant culture so the numbers in LIMIT and
            // OFFSET carry no culture-specific separators.
            string limit = searchPage == null ? string.Empty : string.Format(CultureInfo.InvariantCulture, "LIMIT {0} OFFSET {1}",
                searchPage.Count,
                searchPage.Offset);

            string columns = string.Empty;
            if (queryCountOnly)
            {
                // The count form counts distinct samples, because one sample can join several
                // tests and retrospect rows.
                columns = "SELECT COUNT(DISTINCT Sample.Identifier)";
            }
            else
            {
                string[] sampleColumns = new string[]
                {
                    "Sample.Identifier",
                    this.dbSampleSampleIdColumn,
                    this.GetSampleSerialNoSqlExpressionForQuery() + " AS " + this.dbSampleSerialNoColumn,                    
                    this.dbSampleCreateTimeColumn,
                    this.dbPatientIDColumn
                };
                columns = "SELECT DISTINCT " + string.Join(",", sampleColumns);
            }


            string sql = columns +
                              " FROM LJQCRetrospect" +
                              " JOIN Test ON (LJQCRetrospect.TestKey == Test.Identifier)" +
                              " JOIN Sample ON (Test.SampleKey == Sample.Identifier)" +
                              " WHERE " + string.Join("AND", conditions) +
                              " ORDER BY Sample.CreateTime " + limit;

            return sql;
        }

        /// <summary>
        /// 根据试剂回顾数据库查询条件,生产对应的SQL 查询Sql
        /// </summary>
        /// <param name="condition">数据库查询条件</param>
        /// <param name="parameters">Sql 中包含的Sql参数,作为输出参数</param>
        /// <param name="queryCountOnly">true: queryCountOnly, false: select specific columns.</param>
        /// <returns>对应的Sql 查询Sql</returns>
        private string GetQueryByReagentRetrospectSql(DBQueryCondition condition, List<DbParameter> parameters, bool queryCountOnly)
        {
            // Prepare parameters
            PageSearchCondition pageSearchCondition = condition.Condition;
            ReagentRetrospectQueryCondition reagentRetrospectCondition = condition.ReagentRetrospectCondition;
            string lotNo = null == reagentRetrospectCondition ? string.Empty : reagentRetrospectCondition.LotNo;

            if (string.IsNullOrEmpty(lotNo))
            {
                return string.Empty;
            }

            // Construct main SQL
            List<string> conditions = new List<string>();
            // Reaching this call means ReagentRetrospectCondition is non-null, because a null
            // condition gave an empty lotNo and returned above. The helper dereferences that
            // condition directly.
            this.CheckAndAddReagentTypeQueryCondition(condition, conditions, parameters, "ReagentObject.ReagentType", "@ReagentType");
            conditions.Add("(ReagentObject.Batchno == @Batchno)");
            parameters.Add(DataAccess.CreateParameter("@Batchno", DbType.String, lotNo));

            // Inst SN conditions
            this.CheckAndAddIVDsQueryCondition(condition, conditions, parameters, "Test.InstrumentSerialNo", "@InstrumentSerialNo");

            // Sample State conditions
            this.CheckAndAddStatesQueryCondition(condition, conditions, parameters);

            // Page Search conditions
            SearchPage searchPage = null == pageSearchCondition ? null : pageSearchCondition.RetrieveSearchPage();
            string limit = searchPage == null ? string.Empty : string.Format(CultureInfo.InvariantCulture, "LIMIT {0} OFFSET {1}",
                searchPage.Count,
                searchPage.Offset);

            string columns = string.Empty;
            if (queryCountOnly)
            {
                columns = "SELECT COUNT(DISTINCT Sample.Identifier)";
            }
            else
            {
                string[] sampleColumns = new string[]
                {
                    "Sample.Identifier",
                    this.dbSampleSampleIdColumn,
                    this.GetSampleSerialNoSqlExpressionForQuery() + " AS " + this.dbSampleSerialNoColumn,
                    this.dbSampleCreateTimeColumn,
                    this.dbPatientIDColumn
                };
                columns = "SELECT DISTINCT " + string.Join(",", sampleColumns);
            }

            string sql = columns +
                              " FROM ReagentObject" +
                              " JOIN Test ON (ReagentObject.TestKey == Test.Identifier)" +
                              " JOIN Sample ON (Test.SampleKey == Sample.Identifier)" +
                              " WHERE " + string.Join("AND", conditions) +
                              " ORDER BY Sample.CreateTime " + limit;

            return sql;
        }
        
        /// <summary>
        /// Builds SQL that left-pads the serial number column with zeros to 25 characters. The
        /// 25-zero literal is concatenated with the value, and 25 characters are taken starting
        /// just past length(value). Example: '123' gives 22 zeros followed by 123. A value longer
        /// than 25 characters keeps only its last 25.
        /// </summary>
        private string GetSampleSerialNoSqlExpressionForQuery()
        {
            return string.Format(
                    CultureInfo.CurrentCulture,
                    "substr('{0}'||{1}, length({1})+1, {2})",
                    // Due to the max length which could be supported by "substr" not equals "length", we could not limit the maximum length
                    // to be a exact value. It is good to be a larger value.
                    "0000000000000000000000000",
                    this.dbSampleSerialNoColumn,
                    25);
        }

        private void CheckAndAddIVDsQueryCondition(
            DBQueryCondition appCondition,
            QuerySentence mainStce,
            List<DbParameter> parameters,
            string instrumentSerialNoColumnName,
            string ivdParameterNamePrefix)
        {
            List<string> filterIvds = appCondition.FilterIvds;
            if (null == filterIvds || filterIvds.Count <= 0)
            {
                return;
            }
            List<string> ivdParameters = new List<string>();
            int index = 0;
            foreach (string ivd in filterIvds)
            {
                // Parameter names are numbered from 1 with the given prefix, so each value has its
                // own placeholder.
                string ivdParameter = ivdParameterNamePrefix + (index + 1);
                ivdParameters.Add(ivdParameter);
                DbParameter p = DataAccess.CreateParameter(ivdParameter, DbType.String, ivd);
                parameters.Add(p);
                index++;
            }

            QuerySentence subStce = new QuerySentence(this.dbIdColumn, this.testTable);
            StringBuilder stb = new StringBuilder();
            stb.Append(instrumentSerialNoColumnName + " IN (" + string.Join(",", ivdParameters) + ")");
            subStce.Where = stb;
            mainStce.AddCondition(LogicOptType.And, subStce);
        }

        private void CheckAndAddIVDsQueryCondition(
            DBQueryCondition appCondition,
            List<string> conditions,
            List<DbParameter> parameters,
            string instrumentSerialNoColumnName,
            string ivdParameterNamePrefix)
        {
            List<string> filterIvds = appCondition.FilterIvds;
            if (null == filterIvds || filterIvds.Count <= 0)
            {
                return;
            }
            List<string> ivdParameters = new List<string>();
            int index = 0;
            foreach (string ivd in filterIvds)
            {
                string ivdParameter = ivdParameterNamePrefix + (index + 1);
                ivdParameters.Add(ivdParameter);

                DbParameter p = DataAccess.CreateParameter(ivdParameter, DbType.String, ivd);

                parameters.Add(p);
                index++;
            }

            string instrumentSerialNoCondition = "(" + instrumentSerialNoColumnName +
                " IN (" + string.Join(",", ivdParameters) + "))";

            conditions.Add(instrumentSerialNoCondition);
        }

        /// <summary>
        /// For each requested report type that has a schema, adds one equality per state on that
        /// report's state column in the sample table. All of them are ORed into one bracketed
        /// condition, so a sample matches if any report column holds any requested state. Nothing
        /// is added when the state list is empty or no report type has a schema.
        /// </summary>
        private void CheckAndAddStatesQueryCondition(
            DBQueryCondition appCondition,
            List<string> conditions,
            List<DbParameter> parameters)
        {
            List<SampleState> states = appCondition.State;
            if (null == states || states.Count <= 0)
            {
                return;
            }
            List<ReportType> reportTypes = appCondition.ReportTypes;
            List<string> stateSubConditions = new List<string>();
            reportTypes.ForEach(r =>
            {
                if (false == this.reportSchemas.ContainsKey(r))
                {
                    return;
                }
                int stateIndex = 0;
                string fullColName = this.sampleTable + "." + this.reportSchemas[r].ColumnState;
                // Placeholders are named after the state column and numbered per report type, e.g.
                // @Col1 and @Col2 for two states.
                string fullParaName = "@" + this.reportSchemas[r].ColumnState;
                foreach (SampleState state in states)
                {
                    string fullSubParaName = fullParaName + (stateIndex + 1);
                    parameters.Add(DataAccess.CreateParameter(fullSubParaName, DbType.Int32, (int)state));
                    stateSubConditions.Add("(" + fullColName + " == " + fullSubParaName + ")");
                    stateIndex++;
                }
            });

            if (stateSubConditions.Count <= 0)
            {
                return;
            }

            string stateCondition = "(" + string.Join(" OR ", stateSubConditions) + ")";
            conditions.Add(stateCondition);
        }

        private void CheckAndAddReagentTypeQueryCondition(
            DBQueryCondition appCondition,
            List<string> conditions,
            List<DbParameter> parameters,
            string reagentTypeColumnName,
            string reagentTypeParameterNamePrefix)
        {
            // Each reagent type becomes "(column == @prefixN)", and the terms are ORed in one
            // bracketed condition. A null or empty RegType adds nothing.
            ReagentType[] regTypes = appCondition.ReagentRetrospectCondition.RegType;
            if (null == regTypes || regTypes.Count() <= 0)
            {
                return;
            }
            List<string> reagentTypeSubConditions = new List<string>();
            int Index = 0;
            foreach (ReagentType regType in regTypes)
            {
                string reagentTypeParameter = reagentTypeParameterNamePrefix + (Index + 1);
                parameters.Add(DataAccess.CreateParameter(reagentTypeParameter, DbType.Int32, (int)regType));
                reagentTypeSubConditions.Add("(" + reagentTypeColumnName + " == " + reagentTypeParameter + ")");
                Index++;
            }

            string reagentTypeCondition = "(" + string.Join(" OR ", reagentTypeSubConditions) + ")";
            conditions.Add(reagentTypeCondition);
        }

        /// <summary>
        /// Runs the disposing path and suppresses finalization for this instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only acts when called for disposing and isDisposed is false. The graphic cache is nulled
        /// after disposal, so a repeat call skips it.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!(disposing && !this.isDisposed))
                return;

            if (null != this.sampleGraphicCache)
            {
                this.sampleGraphicCache.Dispose();
                this.sampleGraphicCache = null;
            }
        }

        /// <summary>
        /// Column names one report type uses for its state, audit state, auditor, audit time, TAT
        /// state and remark. Each defaults to an empty string until set. The state filter reads
        /// ColumnState from the reportSchemas entry for each report type to build its column and
        /// parameter names.
        /// </summary>
        private class ReportSchema
        {
            private string columnState = string.Empty;
            private string columnAuditState = string.Empty;
            private string columnAuditer = string.Empty;
            private string columnAuditTime = string.Empty;
            private string columnTatState = string.Empty;
            private string columnRemark = string.Empty;

            public string ColumnState
            {
                get { return columnState; }
                set { columnState = value; }
            }

            public string ColumnAuditState
            {
                get { return columnAuditState; }
                set { columnAuditState = value; }
            }

            public string ColumnAuditer
            {
                get { return columnAuditer; }
                set { columnAuditer = value; }
            }

            public string ColumnAuditTime
            {
                get { return columnAuditTime; }
                set { columnAuditTime = value; }
            }

            public string ColumnTatState
            {
                get { return columnTatState; }
                set { columnTatState = value; }
            }

            public string ColumnRemark
            {
                get { return columnRemark; }
                set { columnRemark = value; }
            }
        }
    }
}
