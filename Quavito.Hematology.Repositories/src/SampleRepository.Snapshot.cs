/*
 * Loads one sample aggregate by identifier and flattens a sample back into snapshot tables so two
 * states can be diffed. On load, DoQuery reads one sample-table row and maps several info objects
 * from that same row through OrmMapService. It then fills tests, parameter groups and the LIS test
 * with further queries on the same handle. On save, CreateSchema defines the snapshot tables and
 * their key columns, FillSnapShot writes one row per object, and GetARDiff compares an older and a
 * newer snapshot table by table. The post-delete and post-save hooks then update graph data.
 */
#region using

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.DataBaseService;
using Quavito.Hematology.Logger;
using Quavito.Hematology.OrmMaping;
using Quavito.Hematology.Utility;
#endregion

namespace Quavito.Hematology.Repositories
{
    internal partial class SampleRepository : ARBaseRepository<ISample, SampleModifiedInfo>, ISampleRepository, ISampleStatisticRepository, IDisposable
    {
        #region members

        /// <summary>
        /// Selects every column of the sample table where the id column equals id.ToString(), so id
        /// must not be null. A sample is built only when exactly one row comes back; zero or
        /// several rows leave it null, and null is returned.
        /// </summary>
        protected override ISample DoQuery(object id, DBOptHandle handle)
        {
            // The timer spans the whole load, including the child queries, so the finally block
            // can report slow or failed lookups.
            Stopwatch watch = new Stopwatch();
            watch.Start();
            Sample sample = null;
            string className = sampleClassFullName;
            var testIdColumnInfo = new DBFieldInfo
            {
                Column = dbIdColumn,
                Table = sampleTable,
                DataType = DbType.String
            };
            // All columns are needed because the sample and six sub-objects below are all mapped
            // from this single row.
            var querySentence = new QuerySentence("*", testIdColumnInfo.Table);
            try
            {
                var sqlParas = new DbParameter[] { querySentence.AddCondition(LogicOptType.And, DBCompareOpt.Equal, testIdColumnInfo, id.ToString()) };
                var result = DBOptService.Find(handle, querySentence, sqlParas);
                // A duplicate id that yields two rows is treated the same as a missing id: the
                // result is null.
                if (result != null && result.Rows.Count == 1)
                {
                    // The identifier goes into the constructor, and OrmMapService then copies the
                    // remaining mapped columns from the row onto the object.
                    sample = new Sample((string)result.Rows[0][dbIdColumn]);
                    OrmMapService.SetObjectValues(typeof(Sample), className, sample, result.Rows[0]);
                    // The prompt is stored as one string and turned into the property's value by
                    // SplitString. A DBNull column skips the assignment and leaves whatever the
                    // constructor set.
                    if (result.Rows[0][specialistPromptColumn] != DBNull.Value)
                    {
                        sample.SpecialistPrompt = SplitString((string)result.Rows[0][specialistPromptColumn]);
                    }
                    //set object's property value from DB
                    string sampleInfoClassName = sampleInfoClassFullName;
                    // Each sub-object is filled from the same row[0], so its columns must live in
                    // the sample table; the class name selects which property-to-column mapping
                    // OrmMapService applies.
                    var sampleInfo = new SampleInfo();
                    OrmMapService.SetObjectValues(typeof(SampleInfo), sampleInfoClassName, sampleInfo, result.Rows[0]);
                    sample.SampleInfo = sampleInfo;

                    string patientInfoClassName = patientClassFullName;
                    var patientInfo = new PatientInfo();
                    OrmMapService.SetObjectValues(typeof(PatientInfo), patientInfoClassName, patientInfo, result.Rows[0]);
                    sample.PatientInfo = patientInfo;

                    string researchInfoClassName = researchInfoClassFullName;
                    var researchInfo = new ResearchInfo();
                    OrmMapService.SetObjectValues(typeof(ResearchInfo), researchInfoClassName, researchInfo, result.Rows[0]);
                    sample.ResearchInfo = researchInfo;

                    string criticalCommetClassName = criticalCommentClassFullName;
                    var criticalComment = new CriticalCommet();
                    OrmMapService.SetObjectValues(typeof(CriticalCommet), criticalCommetClassName, criticalComment, result.Rows[0]);
                    sample.CriticalComment = criticalComment;

                    // This name comes from typeof(...).FullName directly, while the other class
                    // names are read from fields.
                    string suggestedReexamInfoClassName = typeof(SuggestedReexamInfo).FullName;
                    var suggestedReexamInfo = new SuggestedReexamInfo();
                    OrmMapService.SetObjectValues(typeof(SuggestedReexamInfo), suggestedReexamInfoClassName, suggestedReexamInfo, result.Rows[0]);
                    sample.SuggestedReexamInfo = suggestedReexamInfo;

                    string originAnalyseModeInfoClassName = originAnalyseModeInfoClassFullName;
                    var originalAnalyseModeInfo = new OriginalAnalyseModeInfo();
                    OrmMapService.SetObjectValues(typeof(OriginalAnalyseModeInfo), originAnalyseModeInfoClassName, originalAnalyseModeInfo, result.Rows[0]);
                    sample.OriginModeInfo = originalAnalyseModeInfo;

                    //set reports
                    sample.ReportsInternal = this.GetReports(sample, result.Rows[0]);

                    //get tests for sample object                 
                    sample.Tests = GetTests(handle, sample);

                    // These child collections use separate queries keyed by the sample id string
                    // and share the caller's handle, so they belong to the same database
                    // operation.
                    sample.MicroCheckResult = GetParamObjects(handle, id.ToString(), ParamObjsType.MicroCheck);
                    sample.MorphologyCheckResult = GetParamObjects(handle, id.ToString(), ParamObjsType.Morphology);
                    sample.CustomParamResult = GetCustomParamObjects(handle, id.ToString());

                    // The LIS columns are read by literal name. DBNull becomes an empty string so
                    // GetLisTest always receives two non-null strings.
                    object lisTestIdentifier = result.Rows[0]["LisTestIdentifier"];
                    string lisTestIdentifierValue = lisTestIdentifier == DBNull.Value ? string.Empty : (string)lisTestIdentifier;
                    object lisTestId = result.Rows[0]["LisTestId"];
                    string lisTestIdValue = lisTestId == DBNull.Value ? string.Empty : (string)lisTestId;
                    sample.LisTest = GetLisTest(handle, sample, lisTestIdentifierValue, lisTestIdValue);
                }
                return sample;
            }
            finally
            {
                watch.Stop();
                // Logs when the lookup found nothing or took at least LongOptTimeThreshold
                // milliseconds. For example, with a threshold of 500, a found sample loaded in 620
                // ms is logged, and a miss is logged even at 3 ms.
                if (sample == null || watch.ElapsedMilliseconds >= LongOptTimeThreshold)
                {
                    GenericLogger<TraceLogger>.RecordInfo("SampleRepository.QuerySample(object testid) : sw = {0}, testid = {1},  (se == null) = {2}",
                                                           watch.ElapsedMilliseconds, id.ToString(), sample == null);
                }
            }
        }

        /// <summary>
        /// Raises the event held in bt through DelegateHelper, with OperateType.Default, and only
        /// for a non-null sample. A failed lookup therefore notifies no one.
        /// </summary>
        protected override void DoAfterQuery(ISample sample)
        {
            if (sample != null)
            {
                DelegateHelper.RaiseEvent(this.bt, this, new SampleEventArgs(sample, OperateType.Default));
            }
        }

        /// <summary>
        /// Builds one SampleModifiedInfo, seeded with the test table name, and lets the differ add
        /// each table's changes to it in turn. The trailing arguments are the column names passed
        /// as that table's row identity: one id column for sample, test, frame, observation and
        /// cell-category rows, and a column pair for child rows such as TestKey plus Name. The
        /// whole comparison is timed, and runs that reach the threshold are logged.
        /// </summary>
        protected override SampleModifiedInfo GetARDiff(DataSetSnapshot dsOlder, DataSetSnapshot dsNewer)
        {
            Stopwatch watch = new Stopwatch();
            watch.Start();
            try
            {
                var modifiedInfo = new SampleModifiedInfo(testTable);
                var differ = new SampleRepositoryDiffer();
                differ.Diff(dsOlder, dsNewer, sampleTable, modifiedInfo, dbIdColumn);
                differ.Diff(dsOlder, dsNewer, testTable, modifiedInfo, testIdColumn);
                // The param table holds rows from several sources, told apart by their Type
                // column. All of them are compared here in one pass with the TestKey and Name
                // pair.
                differ.Diff(dsOlder, dsNewer, paramTable, modifiedInfo, "TestKey", "Name");
                differ.Diff(dsOlder, dsNewer, customParamTable, modifiedInfo, "SampleKey", "Name");
                differ.Diff(dsOlder, dsNewer, ljQCRetrospectTable, modifiedInfo, "TestKey", "BatchNo");
                differ.Diff(dsOlder, dsNewer, reagentTable, modifiedInfo, "TestKey", "ReagentType");
                differ.Diff(dsOlder, dsNewer, lisParamTable, modifiedInfo, "TestKey", "Name");

                differ.Diff(dsOlder, dsNewer, hemaScanningFrameTable, modifiedInfo, "Identifier");
                differ.Diff(dsOlder, dsNewer, thirdPartyScanningObservationTable, modifiedInfo, "Identifier");
                differ.Diff(dsOlder, dsNewer, thirdPartyScanningCellCategoryTable, modifiedInfo, "Identifier");
                differ.Diff(dsOlder, dsNewer, thirdPartyScanningMophologyTable, modifiedInfo, "ObservationKey", "Type");
                return modifiedInfo;
            }
            finally
            {
                watch.Stop();
                if (watch.ElapsedMilliseconds >= LongOptTimeThreshold)
                {
                    GenericLogger<TraceLogger>.RecordInfo("SampleRepository.GetARDiff : sw = {0}.", watch.ElapsedMilliseconds);
                }
            }
        }

        /// <summary>
        /// Declares the eleven snapshot tables. Five get a single key column and six get none.
        /// CreateDictionary reads the array as alternating key/value entries, so each table name
        /// must be followed directly by its key list.
        /// </summary>
        protected override DataSet CreateSchema(DBOptHandle handle)
        {
            // One shared empty array serves every table without key columns.
            var emptyKeys = new string[0];
            var dictionary = CollectionAdditory.CreateDictionary<string, IList<string>>(new object[]
            {
                sampleTable, new[] { dbIdColumn },
                testTable, new[] { testIdColumn },
                hemaScanningFrameTable, new[] { "Identifier" },
                thirdPartyScanningObservationTable, new[] { "Identifier" },
                thirdPartyScanningCellCategoryTable, new[] { "Identifier" },
                thirdPartyScanningMophologyTable, emptyKeys,
                paramTable, emptyKeys,
                customParamTable, emptyKeys,
                reagentTable, emptyKeys,
                ljQCRetrospectTable, emptyKeys,
                lisParamTable, emptyKeys
            });

            return CreateSchema(handle, dictionary);
        }

        /// <summary>
        /// The root must be a Sample; the as cast yields null for any other type, and the next call
        /// dereferences it. The sample row is written first, then parameter groups, custom
        /// parameters, LIS parameters and finally one set of rows per test.
        /// </summary>
        protected override void FillSnapShot(ISample root, DataSet snapshot)
        {
            var sample = root as Sample;
            FillSampleRowToSnapShot(sample, snapshot);

            ////user detected params
            FillParamObjsToSnapshot(sample.CustomParameters, sample.Identifier, ParamObjsType.Custom, snapshot);
            // Micro-check and morphology results land in the same param table as custom
            // parameters, linked by the sample identifier and told apart by ParamObjsType.
            FillParamObjsToSnapshot(sample.MicroCheckResult, sample.Identifier, ParamObjsType.MicroCheck, snapshot);
            FillParamObjsToSnapshot(sample.MorphologyCheckResult, sample.Identifier, ParamObjsType.Morphology, snapshot);

            ////user defined params
            FillCustomParamObjsToSnapshot(sample.CustomParamResult, sample.Identifier, snapshot);


            ////lis test
            FillLisTestParametersToSnapshot((sample.LisTest as LisTest), snapshot);

            // A null Tests list is treated as empty, so a sample without tests still produces a
            // valid snapshot. Each entry is cast with as Test before being written.
            var tests = sample.Tests ?? new List<ITest>();
            // ReSharper disable SpecifyACultureInStringConversionExplicitly
            tests.ForEach(t => FillTestToSnapShot(sample, t as Test, snapshot));
            // ReSharper restore SpecifyACultureInStringConversionExplicitly
        }

        /// <summary>
        /// Starts from the column-to-parameter map that GetSamleDic builds, then adds six state,
        /// audit, TAT and remark columns for each report whose type has an entry in reportSchemas.
        /// The column names come from that report type's schema, so different report types write to
        /// different columns. Report types without a schema contribute nothing. The id column is
        /// added last, and the finished map becomes one row of the sample table.
        /// </summary>
        protected void FillSampleRowToSnapShot(Sample sample, DataSet snapShot)
        {
            var sampleInfoColumnInfo = new DBFieldInfo
            {
                Column = dbIdColumn,
                Table = sampleTable,
                DataType = DbType.String
            };

            var columnConnectionDic = GetSamleDic(sampleInfoColumnInfo, sample);
            var reports = sample.Reports;
            foreach (var report in reports)
            {
                var reportType = report.Type;
                // ContainsKey guards the indexer, so an unregistered report type gives null
                // instead of throwing.
                var reportSchema = reportSchemas.ContainsKey(reportType) ? reportSchemas[reportType] : null;
                if (reportSchema != null)
                {
                    // AuditInfo and ObservationInfo are dereferenced without checks, so every
                    // report with a schema needs both.
                    var auditInfo = report.AuditInfo;
                    var observationInfo = report.ObservationInfo;

                    columnConnectionDic.Add(reportSchema.ColumnState,
                      DataAccess.CreateParameter("@" + reportSchema.ColumnState, DbType.Int32, (int)report.State));
                    columnConnectionDic.Add(reportSchema.ColumnAuditState,
                      DataAccess.CreateParameter("@" + reportSchema.ColumnAuditState, DbType.Int32, (int)report.AuditState));
                    columnConnectionDic.Add(reportSchema.ColumnAuditer,
                      DataAccess.CreateParameter("@" + reportSchema.ColumnAuditer, DbType.String, auditInfo.Auditer));
                    columnConnectionDic.Add(reportSchema.ColumnAuditTime,
                      DataAccess.CreateParameter("@" + reportSchema.ColumnAuditTime, DbType.DateTime, auditInfo.AuditTime));
                    columnConnectionDic.Add(reportSchema.ColumnTatState,
                      DataAccess.CreateParameter("@" + reportSchema.ColumnTatState, DbType.Int32, (int)report.TATState));
                    columnConnectionDic.Add(reportSchema.ColumnRemark,
                      DataAccess.CreateParameter("@" + reportSchema.ColumnRemark, DbType.String, observationInfo.Remark));
                }
            }
            
            columnConnectionDic.Add(dbIdColumn, DataAccess.CreateParameter("@" + dbIdColumn, DbType.String, sample.Identifier));
            this.InsertRow(sampleTable, columnConnectionDic, snapShot);
        }

        /// <summary>
        /// A null collection writes nothing. Numeric Result, OrgResult and RefResult values are
        /// rewritten in place as invariant-culture strings, so the stored text is
        /// culture-independent. For example, 4.5 becomes "4.5" even under a culture that writes
        /// "4,5". The domain objects keep these string values after the call.
        /// </summary>
        protected void FillParamObjsToSnapshot(Parameters paramsters, string id, ParamObjsType item, DataSet snapshot)
        {
            if (paramsters != null)
            {
                // The mapping is looked up once per call and reused for every parameter in the
                // loop.
                var columnInfos = OrmMapService.GetPropertyMapInfo(paramObjectClassFullName, paramTable);
                foreach (var paramObject in paramsters)
                {
                    if (paramObject.Result is double)
                    {
                        paramObject.Result = ((double)paramObject.Result).ToString(CultureInfo.InvariantCulture);
                    }

                    if (paramObject.OrgResult is double)
                    {
                        paramObject.OrgResult = ((double)paramObject.OrgResult).ToString(CultureInfo.InvariantCulture);
                    }

                    if (paramObject.RefResult is double)
                    {
                        paramObject.RefResult = ((double)paramObject.RefResult).ToString(CultureInfo.InvariantCulture);
                    }

                    var columnConnection = OrmMapService.GetUpdateParams(typeof(ParamObject), columnInfos, paramObject);
                    // Every row is linked to the passed id, which is the sample id for
                    // sample-level groups and the test id for instrument parameters.
                    columnConnection.Add(relatedTest, DataAccess.CreateParameter("@" + relatedTest, DbType.String, id));
                    // The enum value is stored as an Int32 so rows sharing one table can be
                    // filtered back into the right group on load.
                    columnConnection.Add("Type", DataAccess.CreateParameter("@Type", DbType.Int32, item));

                    this.InsertRow(paramTable, columnConnection, snapshot);
                }
            }
        }

        /// <summary>
        /// Same pattern as the parameter groups, but rows link to the sample through relatedSample,
        /// and only Result is normalised to an invariant string.
        /// </summary>
        protected void FillCustomParamObjsToSnapshot(List<CustomParamObject> customParams, string sampleId, DataSet snapshot)
        {
            if (customParams != null)
            {
                var columnInfos = OrmMapService.GetPropertyMapInfo(customParamObjectClassFullName, customParamTable);
                foreach (var paramObject in customParams)
                {
                    if (paramObject.Result is double)
                    {
                        paramObject.Result = ((double)paramObject.Result).ToString(CultureInfo.InvariantCulture);
                    }
                    var columnConnection = OrmMapService.GetUpdateParams(typeof(CustomParamObject), columnInfos, paramObject);
                    columnConnection.Add(relatedSample, DataAccess.CreateParameter("@" + relatedSample, DbType.String, sampleId));

                    this.InsertRow(customParamTable, columnConnection, snapshot);
                }
            }
        }

        /// <summary>
        /// Builds the column map by hand from the resultsXxxColumnName fields instead of through
        /// OrmMapService. Doubles are formatted with the invariant culture into local strings, so
        /// unlike FillParamObjsToSnapshot this does not modify the object. Result, OrgResult and
        /// RefResult must each be a double, a string or null; any other type makes the string cast
        /// throw.
        /// </summary>
        protected Dictionary<string, DbParameter> CreateParameters(ParamObject param)
        {
            var result = new Dictionary<string, DbParameter>();

            result.Add(this.resultsNameColumnName,
                DataAccess.CreateParameter("@" + this.resultsNameColumnName, DbType.String, param.Name));
            result.Add(this.resultsFullNameColumnName,
                DataAccess.CreateParameter("@" + this.resultsFullNameColumnName, DbType.String, param.FullName));
            string resultValue = param.Result is double
                ? ((double)param.Result).ToString(CultureInfo.InvariantCulture)
                : (string)param.Result;
            result.Add(this.resultsResultColumnName,
                DataAccess.CreateParameter("@" + this.resultsResultColumnName, DbType.String, resultValue));
            string orgResultValue = param.OrgResult is double
            ? ((double)param.OrgResult).ToString(CultureInfo.InvariantCulture)
            : (string)param.OrgResult;
            result.Add(this.resultsOrgResultColumnName,
                DataAccess.CreateParameter("@" + this.resultsOrgResultColumnName, DbType.String, orgResultValue));
            result.Add(this.resultsUnitColumnName,
                DataAccess.CreateParameter("@" + this.resultsUnitColumnName, DbType.String, param.Unit));
            result.Add(this.resultsFlagColumnName,
                DataAccess.CreateParameter("@" + this.resultsFlagColumnName, DbType.Int32, (int)param.Flag));
            result.Add(this.resultsOrgFlagColumnName,
                DataAccess.CreateParameter("@" + this.resultsOrgFlagColumnName, DbType.Int32, (int)param.OrgFlag));
            result.Add(this.resultsHighColumnName,
                DataAccess.CreateParameter("@" + this.resultsHighColumnName, DbType.Double, param.High));
            result.Add(this.resultsLowColumnName,
                DataAccess.CreateParameter("@" + this.resultsLowColumnName, DbType.Double, param.Low));
            result.Add(this.resultsCommentColumnName,
                DataAccess.CreateParameter("@" + this.resultsCommentColumnName, DbType.String, param.Comment));
            result.Add(this.resultsStatusColumnName,
                DataAccess.CreateParameter("@" + this.resultsStatusColumnName, DbType.Int32, (int)param.Status));
            string resultRefValue = param.RefResult is double
                ? ((double)param.RefResult).ToString(CultureInfo.InvariantCulture)
                : (string)param.RefResult;
            result.Add(this.resultsRefResultColumnName,
                DataAccess.CreateParameter("@" + this.resultsRefResultColumnName, DbType.String, resultRefValue));
            result.Add(this.resultsRefFlagColumnName,
                DataAccess.CreateParameter("@" + this.resultsRefFlagColumnName, DbType.Int32, (int)param.RefFlag));

            return result;
        }

        /// <summary>
        /// Returns without writing when either the LIS test or its parameter list is null. The
        /// identifier fallback to an empty string therefore never reaches a row.
        /// </summary>
        protected void FillLisTestParametersToSnapshot(LisTest lisTest, DataSet snapshot)
        {
            var lisTestIdentifier = lisTest == null ? string.Empty : lisTest.Identifier;
            Parameters paramsters = lisTest == null ? null : lisTest.Parameters;
            if (paramsters == null)
            {
                return;
            }
            foreach (var paramObject in paramsters)
            {
                // Each LIS parameter gets the hand-built column set plus a literal TestKey column
                // and the Instrument type, and goes into the LIS param table rather than the
                // shared param table.
                var parameters = this.CreateParameters(paramObject);
                parameters.Add("TestKey", DataAccess.CreateParameter("@TestKey", DbType.String, lisTestIdentifier));
                parameters.Add("Type", DataAccess.CreateParameter("@Type", DbType.Int32, ParamObjsType.Instrument));
                this.InsertRow(this.lisParamTable, parameters, snapshot);
            }
        }

        /// <summary>
        /// Writes the test row, then its instrument parameters keyed by the test identifier, then
        /// type-specific children. The four listed assay types add reagent and LJQC retrospect rows
        /// tagged with the test's ProjectType. Third-party scanning adds four observation groups
        /// and its frames, and any other type adds nothing more.
        /// </summary>
        protected void FillTestToSnapShot(Sample sample, Test test, DataSet snapshot)
        {
            string id = test.Identifier;
            this.FillTestRowToSnapshot(sample, test, snapshot);
            FillParamObjsToSnapshot(test.Parameters, id, ParamObjsType.Instrument, snapshot);

            ProjectType projectType = TestTypeHelper.GetProjectType(test.Type);
            switch (test.Type)
            {
                case TestType.BloodRoutine:
                case TestType.HbA1c:
                case TestType.SAA:
                case TestType.Crp:
                    FillReagentObjsToSnapshot(test.AnalyseInfo.Reagents, id, projectType, snapshot);
                    FillLJQCRetrospectsToSnapshot(test.AnalyseInfo.LJQCRetrospects, id, projectType, snapshot);
                    break;
                case TestType.ThirdPartyScanning:
                    // A test whose Type is ThirdPartyScanning must actually be a
                    // ThirdPartyScanningTest instance, or this direct cast throws.
                    var thirdPartyScanningTest = (ThirdPartyScanningTest)test;
                    FillThirdPartyScanningObservationToSnapshot(thirdPartyScanningTest.ThirdPartyScanningWbcObservationInternal, snapshot);
                    FillThirdPartyScanningObservationToSnapshot(thirdPartyScanningTest.ThirdPartyScanningRbcObservationInternal, snapshot);
                    FillThirdPartyScanningObservationToSnapshot(thirdPartyScanningTest.ThirdPartyScanningPltObservationInternal, snapshot);
                    FillThirdPartyScanningObservationToSnapshot(thirdPartyScanningTest.ThirdPartyScanningOtherObservationInternal, snapshot);

                    FillThirdPartyScanningFramesToSnapshot(thirdPartyScanningTest, snapshot);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The base map from GetTestDic gets the test id column. Scanning tests get four more
        /// columns for sign operator, sign time, extra mode number and result comment. The
        /// field-info object here is used only for its table name.
        /// </summary>
        protected void FillTestRowToSnapshot(Sample sample, Test test, DataSet snapshot)
        {
            var testInfoColumnInfo = new DBFieldInfo
            {
                Column = testIdColumn,
                Table = testTable,
                DataType = DbType.String
            };

            var columnConnectionDic = this.GetTestDic(sample, test);
            columnConnectionDic.Add(testIdColumn,
                DataAccess.CreateParameter("@" + testIdColumn, DbType.String, test.Identifier));
            var thirdPartyScanningTest = test as ThirdPartyScanningTest;
            if (thirdPartyScanningTest != null)
            {
                columnConnectionDic.Add("ScanningSignOperator", DataAccess.CreateParameter("@ScanningSignOperator", DbType.String, thirdPartyScanningTest.SignOperator));
                columnConnectionDic.Add("ScanningSignTime", DataAccess.CreateParameter("@ScanningSignTime", DbType.DateTime, thirdPartyScanningTest.SignTime));
                columnConnectionDic.Add("ScanningModeExtraNumber", DataAccess.CreateParameter("@ScanningModeExtraNumber", DbType.Int32, thirdPartyScanningTest.ScanningModeExtraNumber));
                columnConnectionDic.Add("ResultComment", DataAccess.CreateParameter("@ResultComment", DbType.String, thirdPartyScanningTest.ResultComment));
            }

            this.InsertRow(testInfoColumnInfo.Table, columnConnectionDic, snapshot);
        }

        /// <summary>
        /// Reagent rows link to the test id and carry the ProjectType as their Type, not a
        /// ParamObjsType.
        /// </summary>
        private void FillReagentObjsToSnapshot(List<ReagentObject> reagents, string id, ProjectType type, DataSet snapshot)
        {
            if (reagents != null)
            {
                var columnInfos = OrmMapService.GetPropertyMapInfo(reagentObjectClassFullName, reagentTable);
                foreach (var reagentObject in reagents)
                {
                    var columnConnection = OrmMapService.GetUpdateParams(typeof(ReagentObject), columnInfos, reagentObject);
                    columnConnection.Add(relatedTest, DataAccess.CreateParameter("@" + relatedTest, DbType.String, id));
                    columnConnection.Add("Type", DataAccess.CreateParameter("@Type", DbType.Int32, type));
                    this.InsertRow(reagentTable, columnConnection, snapshot);
                }
            }
        }

        /// <summary>
        /// LJQC retrospect rows follow the same pattern: one row per entry, linked to the test id
        /// and tagged with the ProjectType. A null list writes nothing.
        /// </summary>
        protected void FillLJQCRetrospectsToSnapshot(List<LJQCRetrospect> ljQCRetrospects, string id, ProjectType type, DataSet snapshot)
        {
            if (ljQCRetrospects != null)
            {
                var columnInfos = OrmMapService.GetPropertyMapInfo(ljQCRetrospectClassFullName, ljQCRetrospectTable);
                foreach (var ljqcRetrospect in ljQCRetrospects)
                {
                    var columnConnection = OrmMapService.GetUpdateParams(typeof(LJQCRetrospect), columnInfos, ljqcRetrospect);
                    columnConnection.Add(relatedTest, DataAccess.CreateParameter("@" + relatedTest, DbType.String, id));
                    columnConnection.Add("Type", DataAccess.CreateParameter("@Type", DbType.Int32, type));
                    this.InsertRow(ljQCRetrospectTable, columnConnection, snapshot);
                }
            }
        }

        /// <summary>
        /// After a delete, only the graph clean-up driven by modifiedInfo is done here.
        /// </summary>
        protected override void DoAfterDelete(ISample sample, DBOptHandle handle, SampleModifiedInfo modifiedInfo)
        {
            this.DeleteGraph(sample, modifiedInfo);
        }

        /// <summary>
        /// Graph data is saved only for BloodRoutine and Crp tests, stamped with the sample's
        /// create time. Graph clean-up for the computed changes follows. Unlike FillSnapShot, this
        /// loop does not tolerate a null Tests list.
        /// </summary>
        protected override void DoAfterDiffAddOrUpdate(ISample sample, DBOptHandle handle, SampleModifiedInfo modifiedInfo)
        {
            foreach (ITest test in sample.Tests)
            {
                TestType type = test.Type;
                if (type == TestType.BloodRoutine || type == TestType.Crp)
                {
                    this.SaveGraphData(sample.SampleInfo.CreateTime, test);
                }
            }

            this.DeleteGraph(sample, modifiedInfo);
        }

        #endregion

        #region private

        /// <summary>
        /// Succeeds only for string input that parses under the invariant culture with whitespace,
        /// sign, decimal point, thousands separators and exponent allowed. For example, " 1,234.5e1
        /// " gives 12345. Non-string input returns false without touching result, because the null
        /// check short-circuits; an unparsable string returns false with result set to 0 by
        /// TryParse.
        /// </summary>
        private static bool InvariantStrToDouble(object obj, ref double result)
        {
            var ret = false;
            var str = obj as string;
            if (str != null && double.TryParse(str,
                                               NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite |
                                               NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint |
                                               NumberStyles.AllowThousands | NumberStyles.AllowExponent,
                                               CultureInfo.InvariantCulture, out result))
            {
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// Wraps the converted value in % on both sides, so a LIKE condition matches it anywhere in
        /// the column.
        /// </summary>
        private static string ToAsteriskString(string orginStr)
        {
            var asterisk = "%";
            return asterisk + DBOperation.ConvertSqlString(orginStr) + asterisk;
        }

        /// <summary>
        /// Appends % only at the end, so the LIKE condition matches values that start with the
        /// input.
        /// </summary>
        private static string ToAfterAsteriskString(string orginStr)
        {
            var asterisk = "%";
            return DBOperation.ConvertSqlString(orginStr) + asterisk;
        }

        /// <summary>
        /// Null or empty data adds no condition, so an unset filter field does not narrow the
        /// query. The column is resolved from the ORM mapping of the given class and property, and
        /// the parameter is added to the caller's list.
        /// </summary>
        private static void AddMatchCondition(LogicOptType logic,
            QuerySentence stce, List<DbParameter> dbParas, string className, string data,
            string property)
        {
            if (!string.IsNullOrEmpty(data))
            {
                var columnInfo = OrmMapService.GetDBfieldInfo(className, property);
                var dbPara = stce.AddCondition(logic,
                DBCompareOpt.Like, columnInfo, ToAsteriskString(data));

                dbParas.Add(dbPara);
            }
        }

        /// <summary>
        /// Same contains-match as the overload above, but takes an explicit table and column,
        /// always typed as a string, instead of resolving them through the ORM mapping.
        /// </summary>
        private static void AddMatchCondition(QuerySentence stce, List<DbParameter> dbparameters, LogicOptType logic, string table, string columnName, string conditionData)
        {
            if (string.IsNullOrEmpty(conditionData)) return;  // 没有对这个字段操作

            var sampleIdColumnInfo =
                new DBFieldInfo { Table = table, Column = columnName, DataType = DbType.String };
            DbParameter parameter = stce.AddCondition(logic, DBCompareOpt.Like, sampleIdColumnInfo,
                                                        ToAsteriskString(conditionData));
            dbparameters.Add(parameter);
        }
        #endregion
    }
}
