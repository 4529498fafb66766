/*
 * Private helpers of the sample repository that rebuild tests and reports from database rows,
 * build the column-to-parameter maps used to write a sample or a test, and group similar-sample
 * query results. GetTests drives loading: it reads a sample's test rows, builds each test with
 * CreateTest, fills it through the ORM mapping, and attaches type-specific analysis info,
 * reagents, QC retrospects, alarms, parameters and deferred graph loaders. GetSamleDic and
 * GetTestDic go the other way: they merge ORM update parameters from several nested objects into
 * one dictionary keyed by column, then add hand-built columns. The project type derived from a
 * test type is what ties reagent and QC records to the right test.
 */
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.DataBaseService;
using Quavito.Hematology.OrmMaping;
using Quavito.Hematology.Utility;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;

namespace Quavito.Hematology.Repositories
{
    internal partial class SampleRepository : ARBaseRepository<ISample, SampleModifiedInfo>, ISampleRepository, ISampleStatisticRepository
    {
        #region private

        /// <summary>
        /// Reads every column of the table mapped to ReagentObject's "Test.Identify" relation,
        /// keeping rows where that relation equals the test id AND the Type column (compared as
        /// Int32) equals the project type. Each row is mapped into a new ReagentObject; when Find
        /// returns null or no rows the result is an empty list, never null.
        /// </summary>
        private List<ReagentObject> GetReagentObjects(DBOptHandle handle,string id,ProjectType type)
        {
            var dbField = OrmMapService.GetDBRelationfieldInfo(this.reagentObjectClassFullName, "Test.Identify");
            var querySentence = new QuerySentence("*", dbField.Table);
            var _typeField = new DBFieldInfo { Column = "Type", DataType = DbType.Int32, Table = this.reagentTable };
            // AddCondition registers the filter on the sentence and returns its DbParameter, and
            // both returned parameters must be passed to Find or the placeholders stay unbound.
            var condition = querySentence.AddCondition(LogicOptType.And, DBCompareOpt.Equal, dbField, id);
            var conditionType = querySentence.AddCondition(LogicOptType.And, DBCompareOpt.Equal, _typeField, type);
            var dbParams = new DbParameter[] {condition,conditionType};
            DataTable table = DBOptService.Find(handle, querySentence, dbParams);

            List<ReagentObject> reagents = new List<ReagentObject>();
            if (table != null)
            {
                foreach (DataRow row in table.Rows)
                {
                    ReagentObject reagent = new ReagentObject();
                    OrmMapService.SetObjectValues(typeof(ReagentObject), this.reagentObjectClassFullName, reagent, row);
                    reagents.Add(reagent);
                }
            }
            return reagents;
        }

        /// <summary>
        /// Same query-and-map pattern as GetReagentObjects, but over the LJQCRetrospect mapping and
        /// table, filtered by test id and project type.
        /// </summary>
        private List<LJQCRetrospect> GetLJQCRetrospects(DBOptHandle handle, string id, ProjectType type)
        {
            var dbField = OrmMapService.GetDBRelationfieldInfo(this.ljQCRetrospectClassFullName, "Test.Identify");
            var querySentence = new QuerySentence("*", dbField.Table);
            var _typeField = new DBFieldInfo { Column = "Type", DataType = DbType.Int32, Table = this.ljQCRetrospectTable };
            var condition = querySentence.AddCondition(LogicOptType.And, DBCompareOpt.Equal, dbField, id);
            var conditionType = querySentence.AddCondition(LogicOptType.And, DBCompareOpt.Equal, _typeField, type);
            var dbParams = new DbParameter[] { condition, conditionType };
            DataTable table = DBOptService.Find(handle, querySentence, dbParams);

            List<LJQCRetrospect> tmpList = new List<LJQCRetrospect>();
            if (table != null)
            {
                foreach (DataRow row in table.Rows)
                {
                    LJQCRetrospect tmp = new LJQCRetrospect();
                    OrmMapService.SetObjectValues(typeof(LJQCRetrospect), this.ljQCRetrospectClassFullName, tmp, row);
                    tmpList.Add(tmp);
                }
            }
            return tmpList;
        }

        /// <summary>
        /// Creates one Report per entry of ReportTypeHelper.ValidReportTypes, each with an
        /// identifier derived from the sample id and the type. Only types that have an entry in
        /// reportSchemas read their state, audit, TAT and remark values from the sample row, using
        /// the column names the schema supplies; types without a schema keep what the Report
        /// constructor set.
        /// </summary>
        private List<Report> GetReports(Sample sample, DataRow row)
        {
            var sampleId = sample.Identifier;

            ReportType[] rTypes = ReportTypeHelper.ValidReportTypes;
            List<Report> result = rTypes.Select(t => new Report(SampleFactory.GenerateReportIdentifier(sampleId, t), sample, t)).ToList();

            foreach (var rep in result)
            {
                var rType = rep.Type;
                ReportSchema schema = this.reportSchemas.ContainsKey(rType) ? this.reportSchemas[rType] : null;
                if (schema != null)
                {
                    rep.Type = rType;
                    rep.State = (SampleState)row[schema.ColumnState];
                    rep.AuditState = (SampleState)row[schema.ColumnAuditState];
                    // A DBNull audit time becomes null, and the as-cast turns a DBNull auditer
                    // into null instead of throwing.
                    rep.AuditInfo = new ReportAuditInfo { Auditer = row[schema.ColumnAuditer] as string, AuditTime = (row[schema.ColumnAuditTime] == DBNull.Value ? (DateTime?)null : (DateTime?)row[schema.ColumnAuditTime]) };
                    rep.TATState = (TATState)row[schema.ColumnTatState];
                    rep.ObservationInfo = new ReportObservationInfo { Remark = row[schema.ColumnRemark] as string };
                }
            }
            return result;
        }

        /// <summary>
        /// Loads all test rows that belong to the sample and turns each into a fully populated
        /// test; the returned list is empty, not null, when nothing is found.
        /// </summary>
        private List<ITest> GetTests(DBOptHandle handle, ISample sample)
        {
            List<ITest> tests = new List<ITest>();
            var dbField = OrmMapService.GetDBRelationfieldInfo(this.testClassFullName, "Sample.Identify");
            var querySentence = new QuerySentence("*", dbField.Table);
            var condition = querySentence.AddCondition(LogicOptType.And, DBCompareOpt.Equal, dbField, sample.Identifier);
            var dbParams = new DbParameter[] { condition };
            // Sorting by AnalyseTime ascending makes the returned list follow analysis order.
            querySentence.AddSortOrder("AnalyseTime", DBSortOrder.Asc);
            DataTable testTable = DBOptService.Find(handle, querySentence, dbParams);
            DateTime sampleCreateTime = sample.SampleInfo.CreateTime;
            if (testTable != null)
            {
                foreach (DataRow testRow in testTable.Rows)
                {
                    // The concrete type must be chosen before mapping so that SetObjectValues
                    // fills a ThirdPartyScanningTest when the row's TestType calls for one.
                    Test test = CreateTest(sample as Sample, testRow);
                    OrmMapService.SetObjectValues(typeof(Test), this.testClassFullName, test, testRow);
                    OrmMapService.SetObjectValues(typeof(MicroCheckVerifyInfo), MicroCheckVerifyInfoClassFullName, test.MicroCheckVerifyInfo, testRow);
                    // The project type computed here filters the reagent and QC queries below, so
                    // a test only receives records stored under its own project type.
                    ProjectType pt = TestTypeHelper.GetProjectType(test.Type);
                    // BloodRoutine, HbA1c and SAA map through testInfoClassFullName, while
                    // ThirdPartyScanning maps plain AnalyseInfo by its type name. Crp and Smear
                    // use their own info classes. Smear and ThirdPartyScanning load no reagents or
                    // QC retrospects, and any test type not listed leaves AnalyseInfo unset.
                    switch (test.Type)
                    {
                        case TestType.BloodRoutine:
                        case TestType.HbA1c:
                        case TestType.SAA:
                            {
                                AnalyseInfo testInfo = new AnalyseInfo();
                                OrmMapService.SetObjectValues(typeof(AnalyseInfo), this.testInfoClassFullName, testInfo, testRow);
                                testInfo.Reagents = GetReagentObjects(handle, (string)testRow[this.testIdColumn], pt);
                                testInfo.LJQCRetrospects = GetLJQCRetrospects(handle, (string)testRow[this.testIdColumn], pt);
                                test.AnalyseInfo = testInfo;
                                break;
                            }
                        case TestType.Crp:
                            {
                                CrpAnalyseInfo testInfo = new CrpAnalyseInfo();
                                OrmMapService.SetObjectValues(typeof(CrpAnalyseInfo), typeof(CrpAnalyseInfo).FullName, testInfo, testRow);
                                testInfo.Reagents = GetReagentObjects(handle, (string)testRow[this.testIdColumn], pt);
                                testInfo.LJQCRetrospects = GetLJQCRetrospects(handle, (string)testRow[this.testIdColumn], pt);
                                test.AnalyseInfo = testInfo;
                                break;
                            }
                        case TestType.Smear:
                            {
                                SmearAnalyseInfo testInfo = new SmearAnalyseInfo();
                                OrmMapService.SetObjectValues(typeof(SmearAnalyseInfo), typeof(SmearAnalyseInfo).FullName, testInfo, testRow);
                                test.AnalyseInfo = testInfo;
                                break;
                            }
                        case TestType.ThirdPartyScanning:
                            {
                                AnalyseInfo testInfo = new AnalyseInfo();
                                OrmMapService.SetObjectValues(typeof(AnalyseInfo), typeof(AnalyseInfo).FullName, testInfo, testRow);
                                test.AnalyseInfo = testInfo;
                                break;
                            }
                    }

                    AbnormalAlarm alarms = new AbnormalAlarm();

                    // Both alarm blobs are optional; a DBNull column leaves the default
                    // AbnormalAlarm state. The qflags blob is converted to Int32 values with
                    // ByteToInt32, while the warning blob is passed as raw bytes.
                    if (testRow[this.qflagsAlarmsColumn] != DBNull.Value)
                    {
                        byte[] qflagsAlarms = (byte[])(testRow[this.qflagsAlarmsColumn]);
                        alarms.SetQflagsAlarms(AbnormalAlarm.ByteToInt32(qflagsAlarms));
                    }
                    if (testRow[this.alarmsColumn] != DBNull.Value)
                    {
                        byte[] warningAlarms = (byte[])(testRow[this.alarmsColumn]);
                        alarms.SetAlarms(warningAlarms);
                    }
                    test.FlagAlarms = alarms;
                    // Parameters are requested with ParamObjsType.Instrument, keyed by the same
                    // test id column used for reagents.
                    test.Parameters = GetParamObjects(handle, (string)testRow[this.testIdColumn], ParamObjsType.Instrument);
                    tests.Add(test);

                    // Both graph paths are computed now from the sample's create time, but the
                    // graph data and cached graphics are only produced when the LightWeight
                    // factories run. The lambdas capture sampleCreateTime and this test.
                    var fullDatPicPath = this.GetGraphFullPath(sampleCreateTime, test.Identifier, false);
                    var fullZipPicPath = this.GetGraphFullPath(sampleCreateTime, test.Identifier, true);
                    test.GraphDataInternal = new LightWeight<GraphData>(null,()=>this.GetGraphData(fullDatPicPath, fullZipPicPath));
                    test.AllCacheGraphicsInternal = new LightWeight<Dictionary<GraphDataType, byte[]>>(null,()=>this.sampleGraphicCache.TryGetCacheTestGraphics(sampleCreateTime, test));
                    
                    // These two columns are read for every test type, with DBNull becoming an
                    // empty string, although GetTestDic writes real values back for Crp tests
                    // only.
                    object lisTestIdObj = testRow["LisTestIdentifier"];
                    string lisTestId = lisTestIdObj == DBNull.Value ? string.Empty : (string)lisTestIdObj;

                    object testIdObj = testRow["TestIdentifier"];
                    string testId = testIdObj == DBNull.Value ? string.Empty : (string)testIdObj;

                    test.CorrectInfo = new CrpCorrectInfo(testId, lisTestId);

                    // Scanning-only columns are read just for ThirdPartyScanningTest instances.
                    // The direct casts require ScanningSignOperator, ScanningModeExtraNumber and
                    // ResultComment to be non-null for such rows, because casting DBNull throws
                    // InvalidCastException; only the sign time accepts DBNull.
                    var scanningTest = test as ThirdPartyScanningTest;
                    if (null != scanningTest)
                    {
                        scanningTest.SignOperator = (string)testRow["ScanningSignOperator"];
                        scanningTest.SignTime = testRow["ScanningSignTime"] == DBNull.Value ? (DateTime?)null : (DateTime?)testRow["ScanningSignTime"];
                        scanningTest.ScanningModeExtraNumber = (int)testRow["ScanningModeExtraNumber"];
                        scanningTest.ResultComment = (string)testRow["ResultComment"];
                    }

                    // Both calls receive the as-cast result, which is null for every test that is
                    // not a ThirdPartyScanningTest.
                    this.GetHemaScanningObservations(handle, scanningTest);
                    this.GetHemaScanningFrames(handle, scanningTest);
                }
            }

            return tests;
        }

        /// <summary>
        /// Reads the test id and the integer TestType column; ThirdPartyScanning produces a
        /// ThirdPartyScanningTest and every other value produces a plain Test.
        /// </summary>
        private Test CreateTest(Sample sample, DataRow row)
        {
            var testId = (string)row[this.testIdColumn];

            var testType = (TestType)((int)row["TestType"]);
            switch (testType)
            {
                case TestType.ThirdPartyScanning:
                    return new ThirdPartyScanningTest(sample, testId);
                default:
                    return new Test(sample, testId);
            }
        }

        /// <summary>
        /// A null or empty LIS identifier yields null without touching the database; otherwise the
        /// LisTest carries the given LIS id and parameters loaded by its identifier.
        /// </summary>
        private LisTest GetLisTest(DBOptHandle handle, Sample sample, string lisTestIdentifier, string lisTestID)
        {
            if (string.IsNullOrEmpty(lisTestIdentifier))
            {
                return null;
            }
            else
            {
                return new LisTest(sample, lisTestIdentifier)
                {
                    LisTestId = lisTestID,
                    Parameters = this.GetLisParameters(handle, lisTestIdentifier)
                };
            }
        }

        /// <summary>
        /// Only dbfield.Table is used. For the sample and each nested object (SampleInfo,
        /// PatientInfo, ResearchInfo, CriticalComment, SuggestedReexamInfo, OriginModeInfo), the
        /// ORM map restricted to that table yields update parameters, which UniteDic folds into one
        /// dictionary keyed by column. Hand-built columns are added at the end.
        /// </summary>
        private Dictionary<string, DbParameter> GetSamleDic(DBFieldInfo dbfield, ISample sample)
        {
            Dictionary<string, DBFieldInfo> dic = OrmMapService.GetPropertyMapInfo(sampleClassFullName, dbfield.Table);
            Dictionary<string, DbParameter> uniteDic = OrmMapService.GetUpdateParams(typeof(Sample), dic, sample);
            dic = OrmMapService.GetPropertyMapInfo(sampleInfoClassFullName, dbfield.Table);
            var sampleInfoDic = OrmMapService.GetUpdateParams(typeof(SampleInfo), dic, sample.SampleInfo);
            uniteDic = BaseRepository.UniteDic(uniteDic, sampleInfoDic);
            dic = OrmMapService.GetPropertyMapInfo(patientClassFullName, dbfield.Table);
            var patientDic = OrmMapService.GetUpdateParams(typeof(PatientInfo), dic, sample.PatientInfo);
            uniteDic = BaseRepository.UniteDic(uniteDic, patientDic);
            dic = OrmMapService.GetPropertyMapInfo(researchInfoClassFullName, dbfield.Table);
            var researchDic = OrmMapService.GetUpdateParams(typeof(ResearchInfo), dic, sample.ResearchInfo);
            uniteDic = BaseRepository.UniteDic(uniteDic, researchDic);
            dic = OrmMapService.GetPropertyMapInfo(criticalCommentClassFullName, dbfield.Table);
            var criCommentDic = OrmMapService.GetUpdateParams(typeof(CriticalCommet), dic, sample.CriticalComment);
            uniteDic = BaseRepository.UniteDic(uniteDic, criCommentDic);
            dic = OrmMapService.GetPropertyMapInfo(typeof(SuggestedReexamInfo).FullName, dbfield.Table);
            var suggestedInfoDic = OrmMapService.GetUpdateParams(typeof(SuggestedReexamInfo), dic, sample.SuggestedReexamInfo);
            uniteDic = BaseRepository.UniteDic(uniteDic, suggestedInfoDic);
            dic = OrmMapService.GetPropertyMapInfo(originAnalyseModeInfoClassFullName, dbfield.Table);
            var originModeInfoDic = OrmMapService.GetUpdateParams(typeof(OriginalAnalyseModeInfo), dic, sample.OriginModeInfo);
            uniteDic = BaseRepository.UniteDic(uniteDic, originModeInfoDic);
            // Parameter names are "@" plus the column name, and SpecialistPrompt is stored as one
            // string produced by MergeString. Dictionary.Add throws on a duplicate key, so the ORM
            // maps must not already contain this column or the two LIS columns below.
            uniteDic.Add(specialistPromptColumn, DataAccess.CreateParameter("@" + specialistPromptColumn, DbType.String, BaseRepository.MergeString(sample.SpecialistPrompt)));

            // Without a LisTest both LIS columns are written as empty strings; GetLisTest treats
            // an empty identifier as "no LIS test" when reading back.
            ILisTest lisTest = sample.LisTest;
            string lisTestIdentifier = lisTest == null ? string.Empty : lisTest.Identifier;
            string lisTestId = lisTest == null ? string.Empty : lisTest.LisTestId;
            uniteDic.Add("LisTestIdentifier", DataAccess.CreateParameter("@LisTestIdentifier", DbType.String, lisTestIdentifier));
            uniteDic.Add("LisTestId", DataAccess.CreateParameter("@LisTestId", DbType.String, lisTestId));
            return uniteDic;
        }

        /// <summary>
        /// Builds the update parameters for one test row from the Test and MicroCheckVerifyInfo
        /// mappings, plus the analysis-info mapping chosen by test type. Unlike loading,
        /// ThirdPartyScanning shares the BloodRoutine branch here, and unlisted types add no
        /// analysis columns.
        /// </summary>
        private Dictionary<string, DbParameter> GetTestDic(ISample sample, ITest test)
        {
            Dictionary<string, DBFieldInfo> dic = OrmMapService.GetPropertyMapInfo(testClassFullName, testTable);
            Dictionary<string, DbParameter> uniteDic = OrmMapService.GetUpdateParams(typeof(Test), dic, test);
            dic = OrmMapService.GetPropertyMapInfo(MicroCheckVerifyInfoClassFullName, testTable);
            var microCheckDic = OrmMapService.GetUpdateParams(typeof(MicroCheckVerifyInfo), dic, test.MicroCheckVerifyInfo);
            uniteDic = BaseRepository.UniteDic(uniteDic, microCheckDic);
            Dictionary<string, DbParameter> analyseDic = null;
            switch (test.Type)
            {
                case TestType.BloodRoutine:
                case TestType.HbA1c:
                case TestType.ThirdPartyScanning:
                case TestType.SAA:
                    dic = OrmMapService.GetPropertyMapInfo(typeof(AnalyseInfo).FullName, testTable);
                    analyseDic = OrmMapService.GetUpdateParams(typeof(AnalyseInfo), dic, test.AnalyseInfo);
                    uniteDic = BaseRepository.UniteDic(uniteDic, analyseDic);
                    break;
                case TestType.Crp:
                    dic = OrmMapService.GetPropertyMapInfo(typeof(CrpAnalyseInfo).FullName, testTable);
                    analyseDic = OrmMapService.GetUpdateParams(typeof(CrpAnalyseInfo), dic, test.AnalyseInfo);
                    uniteDic = BaseRepository.UniteDic(uniteDic, analyseDic);
                    break;
                case TestType.Smear:
                    dic = OrmMapService.GetPropertyMapInfo(typeof(SmearAnalyseInfo).FullName, testTable);
                    analyseDic = OrmMapService.GetUpdateParams(typeof(SmearAnalyseInfo), dic, test.AnalyseInfo);
                    uniteDic = BaseRepository.UniteDic(uniteDic, analyseDic);
                    break;
            }
            // The relatedSample column links the test row to its sample; GetTests filters on this
            // relation when reading.
            uniteDic.Add(relatedSample, DataAccess.CreateParameter("@" + this.relatedSample, System.Data.DbType.String, sample.Identifier));
            // Alarm blobs are written only for BloodRoutine, Crp, HbA1c and SAA tests, so Smear
            // and ThirdPartyScanning rows get no alarm parameters from this method.
            if (TestType.BloodRoutine == test.Type || TestType.Crp == test.Type || TestType.HbA1c == test.Type || TestType.SAA == test.Type)
            {
                uniteDic.Add(alarmsColumn, DataAccess.CreateParameter("@" + this.alarmsColumn, System.Data.DbType.Binary, test.FlagAlarms.InternalAlarms));
                uniteDic.Add(qflagsAlarmsColumn, DataAccess.CreateParameter("@" + this.qflagsAlarmsColumn, System.Data.DbType.Binary, test.FlagAlarms.InternalQflags));
            }

            // Correction identifiers are kept only for Crp tests; every other type, or a Crp test
            // whose CorrectInfo is null, writes empty strings to both columns.
            CrpCorrectInfo correctInfo = test.Type == TestType.Crp ? test.CorrectInfo : null;
            string lisTestIdentifier = correctInfo == null ? string.Empty : correctInfo.LisTestIdentifier;
            string testIdentifier = correctInfo == null ? string.Empty : correctInfo.TestIdentifier;

            uniteDic.Add("LisTestIdentifier", DataAccess.CreateParameter("@LisTestIdentifier", DbType.String, lisTestIdentifier));
            uniteDic.Add("TestIdentifier", DataAccess.CreateParameter("@TestIdentifier", DbType.String, testIdentifier));
            return uniteDic;
        }

        /// <summary>
        /// Runs one order-field query, plain or advanced similar, then for each ordering in orders
        /// sorts the same rows in memory and turns them into a container of distinct sample ids
        /// backed by this.Query. The result holds one container per ordering, or none when the
        /// query returns null.
        /// </summary>
        private List<ARContainer<ISample>> QuerySimilarSamples(DBQueryCondition condition, List<List<SampleOrderField>> orders, bool isAdvance)
        {
            List<ARContainer<ISample>> result = new List<ARContainer<ISample>>();

            DataTable qss = this.QueryOrderFieldsTable(condition, isAdvance ? QueryType.AdvanceSimilar : QueryType.Similar, orders);
            if (null != qss)
            {
                foreach (List<SampleOrderField> ofs in orders)
                {
                    // DataTable.Select with a null filter keeps every row and only applies the
                    // sort string built from the ordering and condition.IsDesc.
                    DataRow[] rows = qss.Select(null, this.GetOrderStr(ofs, condition.IsDesc));
                    // Distinct keeps first occurrences in sorted order, so sorted ids A, B, A, C
                    // become A, B, C.
                    List<string> sampleIds = rows.Select(p => p[this.dbIdColumn].ToString()).Distinct().ToList();
                    result.Add(new ARContainer<ISample>(sampleIds, new QueryArobj(this.Query)));
                }
            }

            return result;
        }

        #endregion
    }
}
