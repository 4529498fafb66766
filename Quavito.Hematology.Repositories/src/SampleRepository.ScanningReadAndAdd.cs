/*
 * Loads third-party scanning data (frames, WBC cell categories and morphologies) from child tables
 * into domain objects, and implements adding, querying and checking samples through an LRU cache.
 * It also holds the table and column names and the report-type-to-column map that SQL in the rest
 * of the class uses. Single and batch queries go through BufferPool.GetObject, which calls a build
 * delegate on a cache miss. The batch query shares one read-only database handle for all misses
 * and runs DoAfterQuery only after that handle is finished. Add persists the sample, saves its
 * scanning frame images, caches it and then raises SampleAdded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.DataBaseService;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.Logger;
using System.Diagnostics;
using System.Data.Common;
using Quavito.Hematology.Utility;
using System.Data;
using System.Globalization;
using System.IO;
using dbParam = System.Data.Common.DbParameter;
using Quavito.Hematology.Authorization;
using System.Web.Script.Serialization;
using Quavito.Hematology.CommonTypes;


namespace Quavito.Hematology.Repositories
{
    internal partial class SampleRepository : ARBaseRepository<ISample, SampleModifiedInfo>, ISampleRepository, ISampleStatisticRepository, IDisposable
    {
        #region Private
        #region Tables & Columns
        /// <summary>
        /// Each child table links to its parent through a key column: frames use TestKey, while
        /// cell categories and morphologies use ObservationKey.
        /// </summary>
        private readonly string hemaScanningFrameTable = "HemaScanningFrame";
        private readonly string thirdPartyScanningObservationTable = "HemaScanningObservation";
        private readonly string thirdPartyScanningCellCategoryTable = "HemaScanningCellCategory";
        private readonly string thirdPartyScanningMophologyTable = "HemaScanningMophology";
        #endregion

        #region HemaScanning
        /// <summary>
        /// Appends every category row whose ObservationKey equals observation.Identifier to
        /// CategoriesIntenral without clearing it first, so existing entries stay. A null
        /// observation does nothing, and a null table from Find leaves the list unchanged.
        /// </summary>
        private void GetHemaScanningCellCatetories(DBOptHandle handle, ThirdPartyScanningWbcObservation observation)
        {
            if (observation == null)
            {
                return;
            }
            DBFieldInfo field = new DBFieldInfo { Table = thirdPartyScanningCellCategoryTable, DataType = DbType.String, Column = "ObservationKey" };
            QuerySentence query = new QuerySentence("*", field.Table);
            // AddCondition both adds the WHERE condition to the query and returns the parameter
            // bound to the value, which is why its result fills the parameter array passed to
            // Find.
            dbParam[] parameters = new dbParam[] { query.AddCondition(LogicOptType.And, DBCompareOpt.Equal, field, observation.Identifier) };
            DataTable table = DBOptService.Find(handle, query, parameters);
            if (table != null)
            {
                foreach (DataRow row in table.Rows)
                {
                    ThirdPartyScanningCellCategory category = CreateHemaScanningCellCategory(observation, row);
                    if (category != null)
                    {
                        observation.CategoriesIntenral.Add(category);
                    }
                }
            }
        }

        /// <summary>
        /// Builds one category from a row. Measurement_Count and Measurement_Abs are string
        /// columns: DBNull becomes null, a value that parses with invariant culture becomes an int
        /// or double, and anything else stays a raw string.
        /// </summary>
        private ThirdPartyScanningCellCategory CreateHemaScanningCellCategory(ThirdPartyScanningWbcObservation observation, DataRow row)
        {
            ThirdPartyScanningFrameIdsSerializer serializer = ThirdPartyScanningFrameIdsSerializer.Instance;
            ThirdPartyScanningCellCategory category = new ThirdPartyScanningCellCategory(observation, (string)row["Identifier"]);
            category.Type = (string)row["Type"];

            object count = row["Measurement_Count"] == DBNull.Value ? null : (string)row["Measurement_Count"];
            // NumberStyles.Any allows thousands separators and a decimal point. So "1,200" becomes
            // 1200 and "1.0" becomes 1, but "1.5" fails int parsing and stays the string "1.5".
            if (count is string)
            {
                int countValue;
                if (int.TryParse((string)count, NumberStyles.Any, CultureInfo.InvariantCulture, out countValue))
                {
                    count = countValue;
                }
            }

            object abs = row["Measurement_Abs"] == DBNull.Value ? null : (string)row["Measurement_Abs"];
            if (abs is string)
            {
                double absValue;
                // With invariant culture, "1,234.5" parses to 1234.5, while a value written with a
                // comma as the decimal separator, such as "3,5", parses as 35.
                if (double.TryParse((string)abs, NumberStyles.Any, CultureInfo.InvariantCulture, out absValue))
                {
                    abs = absValue;
                }
            }

            // These columns are cast directly with no DBNull check, so a NULL in any of them makes
            // the cast throw an InvalidCastException.
            string absUnit = (string)row["Measurement_AbsUnit"];
            string percentage = (string)row["Measurement_Percentage"];

            // Percentage is stored as text and converted by SerializerHelper.ToNullableDouble,
            // while the four limit columns are typed int or double columns with DBNull mapped to
            // null.
            category.Measurement = new ThirdPartyScanningCellCategoryMeasurement
            {
                Count = count,
                Abs = abs,
                AbsUnit = absUnit,
                Percentage = SerializerHelper.ToNullableDouble(percentage),
                CountHighLimit = row["CountHighLimit"] != DBNull.Value ? (int?)row["CountHighLimit"] : null,
                CountLowLimit = row["CountLowLimit"] != DBNull.Value ? (int?)row["CountLowLimit"] : null,
                PercentageHighLimit = row["PercentageHighLimit"] != DBNull.Value ? (double?)row["PercentageHighLimit"] : null,
                PercentageLowLimit = row["PercentageLowLimit"] != DBNull.Value ? (double?)row["PercentageLowLimit"] : null,
                CellCategoryRemark = (string)row["CellCategoryRemark"],
            };
            // FrameIds holds a serialized list of frame identifiers, and the shared serializer
            // instance turns it into the category's list.
            category.FrameIdsInternal = serializer.Deserialize((string)row["FrameIds"]).ToList();
            return category;
        }

        /// <summary>
        /// Unlike the category loader, this one assigns a new list to observation.Mophologies,
        /// replacing any earlier content. If Find returns null, the observation gets an empty list.
        /// </summary>
        private void GetHemaScanningMophologies(DBOptHandle handle, ThirdPartyScanningObservationWithMophology observation)
        {
            if (observation == null)
            {
                return;
            }
            DBFieldInfo field = new DBFieldInfo { Table = thirdPartyScanningMophologyTable, DataType = DbType.String, Column = "ObservationKey" };
            QuerySentence query = new QuerySentence("*", field.Table);
            dbParam[] parameters = new dbParam[] { query.AddCondition(LogicOptType.And, DBCompareOpt.Equal, field, observation.Identifier) };
            List<ThirdPartyScanningMophology> mophologies = new List<ThirdPartyScanningMophology>();
            DataTable table = DBOptService.Find(handle, query, parameters);
            if (table != null)
            {
                foreach (DataRow row in table.Rows)
                {
                    int count;
                    // A Count that is DBNull-free text but does not parse as an integer becomes 0
                    // rather than null, so "abc" and "0" load the same way.
                    if (!int.TryParse((string)row["Count"], NumberStyles.Any, CultureInfo.InvariantCulture, out count))
                    {
                        count = 0;
                    }
                    string percentage = (string)row["Percentage"];
                    // This follows the same rule as Measurement_Abs: null for DBNull, a double
                    // when parsable, otherwise the original text.
                    object absoluteValue = row["AbsoluteValue"] == DBNull.Value ? null : (string)row["AbsoluteValue"];
                    if (absoluteValue is string)
                    {
                        double value;
                        if (double.TryParse((string)absoluteValue, NumberStyles.Any, CultureInfo.InvariantCulture, out value))
                        {
                            absoluteValue = value;
                        }
                    }
                    mophologies.Add(new ThirdPartyScanningMophology
                    {
                        Type = (string)row["Type"],
                        Count = count,
                        Percentage = SerializerHelper.ToNullableDouble(percentage),
                        Flag = (string)row["Flag"],
                        AbsoluteValue = absoluteValue,
                        AbsoluteUnit = (string)row["AbsoluteUnit"],
                    });
                }
            }
            observation.Mophologies = mophologies;
        }

        /// <summary>
        /// Loads the frames for a test in FrameOrder order. test.Owner must be a concrete Sample,
        /// because the image directory comes from the sample's CreateTime and the test identifier.
        /// FramesInternal is replaced only when Find returns a table, and a null result keeps the
        /// previous frames.
        /// </summary>
        private void GetHemaScanningFrames(DBOptHandle handle, ThirdPartyScanningTest test)
        {
            if (test == null)
            {
                return;
            }
            Sample sample = (Sample)test.Owner;
            string imageDirectory = GetScanningTestImageDirectory(sample.CreateTime, test.Identifier);
            DBFieldInfo field = new DBFieldInfo { Table = hemaScanningFrameTable, DataType = DbType.String, Column = "TestKey" };
            QuerySentence query = new QuerySentence("*", field.Table);
            dbParam[] parameters = new dbParam[] { query.AddCondition(LogicOptType.And, DBCompareOpt.Equal, field, test.Identifier) };
            // Without this ordering, the frame list would follow whatever row order the database
            // returns instead of the stored frame sequence.
            query.Orderby.Append("FrameOrder ASC");
            DataTable table = DBOptService.Find(handle, query, parameters);
            if (table != null)
            {
                List<ThirdPartyScanningFrame> frames = new List<ThirdPartyScanningFrame>();
                foreach (DataRow row in table.Rows)
                {
                    ThirdPartyScanningFrame frame = CreateHemaScanningFrame(test, row);
                    // State is stored as an int column and cast to the enum, so the column must
                    // hold an int and not another numeric type.
                    frame.State = (ThirdPartyScanningFrameState)(int)row["State"];
                    // The image path combines the test's image directory, the frame and the stored
                    // ImageFormat. The image object is rooted at DataPath, which the constructor
                    // points at the Graph subfolder.
                    string imagePath = GetScanningFrameImagePath(imageDirectory, frame, (string)row["ImageFormat"]);
                    frame.Image = new ThirdPartyScanningFrameImage(DataPath, imagePath);
                    frames.Add(frame);
                }
                test.FramesInternal = frames;
            }
        }

        /// <summary>
        /// The Type column is an int. CellCategory yields a HemaScanningCellCategoryFrame, and any
        /// other value, including values not defined in the enum, yields a plain
        /// ThirdPartyScanningFrame.
        /// </summary>
        private ThirdPartyScanningFrame CreateHemaScanningFrame(ThirdPartyScanningTest test, DataRow row)
        {
            string identifier = (string)row["Identifier"];
            ThirdPartyScanningFrameType type = (ThirdPartyScanningFrameType)(int)row["Type"];
            if (type == ThirdPartyScanningFrameType.CellCategory)
            {
                return new HemaScanningCellCategoryFrame(test, identifier);
            }
            return new ThirdPartyScanningFrame(test, identifier);
        }
        #endregion
        #endregion

        #region Protected

        #region 字段名

        #region Sample表相关列
        /// <summary>
        /// Fully qualified type names are kept as strings next to the table and column names used
        /// when building queries.
        /// </summary>
        protected readonly string sampleClassFullName = "Quavito.Hematology.CoreDomains.Sample";
        protected readonly string sampleInfoClassFullName = "Quavito.Hematology.CommonTypes.SampleInfo";
        protected readonly string testClassFullName = "Quavito.Hematology.CoreDomains.Test";
        protected readonly string MicroCheckVerifyInfoClassFullName = "Quavito.Hematology.CommonTypes.MicroCheckVerifyInfo";
        protected readonly string testInfoClassFullName = "Quavito.Hematology.CommonTypes.AnalyseInfo";
        protected readonly string crpInfoClassFullName = "Quavito.Hematology.CommonTypes.CrpAnalyseInfo";
        protected readonly string smearInfoClassFullName = "Quavito.Hematology.CommonTypes.SmearAnalyseInfo";
        protected readonly string patientClassFullName = "Quavito.Hematology.CommonTypes.PatientInfo";
        protected readonly string researchInfoClassFullName = "Quavito.Hematology.CommonTypes.ResearchInfo";
        protected readonly string criticalCommentClassFullName = "Quavito.Hematology.CommonTypes.CriticalCommet";
        protected readonly string paramObjectClassFullName = "Quavito.Hematology.CommonTypes.ParamObject";
        protected readonly string customParamObjectClassFullName = "Quavito.Hematology.CommonTypes.CustomParamObject";
        protected readonly string reagentObjectClassFullName = "Quavito.Hematology.CommonTypes.ReagentObject";
        protected readonly string ljQCRetrospectClassFullName = "Quavito.Hematology.CommonTypes.LJQCRetrospect";
        protected readonly string originAnalyseModeInfoClassFullName = "Quavito.Hematology.CommonTypes.OriginalAnalyseModeInfo";
        protected readonly string sampleTable = "Sample";
        protected readonly string testTable = "Test";
        protected readonly string alarmsColumn = "Alarms";
        protected readonly string qflagsAlarmsColumn = "QflagsAlarms";
        protected readonly string dbIdColumn = "Identifier";
        protected readonly string dbSampleCreateTimeColumn = "CreateTime";
        protected readonly string dbSampleSampleIdColumn = "SampleID";
        protected readonly string dbSampleSerialNoColumn = "SerialNumber";
        protected readonly string dbItemTypeColumn = "ItemType";
        protected readonly string testIdColumn = "Identifier";
        protected readonly string relatedSample = "SampleKey";
        protected readonly string extName = ".dat";
        protected readonly string zipExtName = ".dat.zip";
        protected readonly string paramTable = "ParamObject";
        protected readonly string customParamTable = "CustomParamObject";
        protected readonly string lisParamTable = "LisParamObject";
        protected readonly string reagentTable = "ReagentObject";
        protected readonly string ljQCRetrospectTable = "LJQCRetrospect";
        protected readonly string relatedTest = "TestKey";
        protected readonly string specialistPromptColumn = "SpecialistPrompt";
        protected readonly string researchTagColumn = "ResearchTag";
        protected readonly string isInvalidColumn = "IsInvalid";
        protected readonly string testTypeColumn = "TestType";
        protected readonly string isMicroCheckedColumn = "IsMicroChecked";
        protected readonly string TubePosColumn = "TubePos";
        protected readonly string dbPatientIDColumn = "PatientID";
        protected readonly string dbPatientNameColumn = "PatientName";
        protected readonly string dbPatientLastNameColumn = "PatientLastName";
        protected readonly string CombinedPatientNameColumn = "CombinedPatientName";
        protected readonly string InstrumentColumn = "InstrumentName";
        protected readonly string tATStateColumn = "TATState";
        protected readonly string isDangerColumn = "IsDanger";
        protected readonly string emergencyColumn = "EmergencyState";
        protected readonly string sampleStateColumn = "SampleState";
        protected readonly string invalidSerialNo = "8F59D530-5F96-452F-A0C2-B6A0FB8C4ED6";
        #endregion

        #region ReportSchema
        /// <summary>
        /// Maps each report type to the Sample columns holding its state, audit state, auditor,
        /// audit time, TAT state and remark. Arguments to CreateDictionary alternate key and value.
        /// Blood routine uses the plain columns, and HbA1c uses the A1cReport-prefixed ones.
        /// </summary>
        private Dictionary<CommonTypes.ReportType, ReportSchema> reportSchemas = CollectionAdditory.CreateDictionary<CommonTypes.ReportType, ReportSchema>(
            CommonTypes.ReportType.BloodRoutine,
            new ReportSchema
            {
                ColumnState = "SampleState",
                ColumnAuditState = "AuditState",
                ColumnAuditer = "Auditer",
                ColumnAuditTime = "AuditTime",
                ColumnTatState = "TATState",
                ColumnRemark = "Remark",
            },
            CommonTypes.ReportType.HbA1c,
            new ReportSchema
            {
                ColumnState = "A1cReportState",
                ColumnAuditState = "A1cReportAuditState",
                ColumnAuditer = "A1cReportAuditer",
                ColumnAuditTime = "A1cReportAuditTime",
                ColumnTatState = "A1cReportTatState",
                ColumnRemark = "A1cReportRemark",
            }   
            );
        #endregion

        #region ResultObject
        protected string resultsTestKeyColumnName = "TestKey";               //每组分析结果表的外键
        protected string resultsNameColumnName = "Name";                       //检测内容标识，如WBC、RBC....
        protected string resultsFullNameColumnName = "FullName";           //检测内容名称，如白细胞、红细胞
        protected string resultsResultColumnName = "Result";                 //检测结果
        protected string resultsOrgResultColumnName = "OrgResult";        //原始检测结果
        protected string resultsUnitColumnName = "Unit";                       //检测结果的单位
        protected string resultsFlagColumnName = "Flag";                      //检测结果的标志，如H（高）、L（低）等
        protected string resultsOrgFlagColumnName = "OrgFlag";             //原始的标志
        protected string resultsHighColumnName = "High";                     //结果异常范围的上限
        protected string resultsLowColumnName = "Low";                       //结果异常范围的下限
        protected string resultsCommentColumnName = "Comment";      //检测结果的备注
        protected string resultsStatusColumnName = "Status";              //结果的状态
        protected string resultsRefResultColumnName = "RefResult";     //检测结果的实际高低参考值范围
        protected string resultsRefFlagColumnName = "RefFlag";           //检测结果高低参考值的标志，如H（高）、L（低）等
        #endregion
        #endregion
        #endregion

        #region Constructor
        /// <summary>
        /// The base constructor receives the connection string and data path. BufferPool is created
        /// with cacheSize for both of its arguments, and the graphic cache uses the separate
        /// cachePath.
        /// </summary>
        public SampleRepository(int cacheSize, string conStr, string dataPath, string cachePath)
            : base(conStr, dataPath)
        {
            BufferPool = new LruCache(cacheSize, cacheSize);
            // DataPath is rebased onto its Graph subfolder before the directory check, so the
            // folder that gets created is the one frame images later use.
            DataPath = Path.Combine(DataPath, "Graph");
            if (!Directory.Exists(DataPath))
            {
                FileSystemOperator.CreateDir(DataPath, true);
            }
            sampleGraphicCache = new SampleGraphicCache(cachePath);
        }
        #endregion

        #region Events
        /// <summary>
        /// These are backing delegates for the explicit events below: bq for SampleAdded, br for
        /// SampleDeleted, bs for SampleUpdated and bt for SampleQueryed.
        /// </summary>
        EventHandler<SampleEventArgs> bq;
        EventHandler<SampleEventArgs> br;
        EventHandler<SampleEventArgs> bs;
        EventHandler<SampleEventArgs> bt;

        /// <summary>
        /// Handlers are combined into and removed from the private delegate field, which the class
        /// raises through DelegateHelper.RaiseEvent.
        /// </summary>
        public event EventHandler<SampleEventArgs> SampleAdded
        {
            add { bq += value; }
            remove { bq -= value; }
        }

        public event EventHandler<SampleEventArgs> SampleDeleted
        {
            add { br += value; }
            remove { br -= value; }
        }

        public event EventHandler<SampleEventArgs> SampleUpdated
        {
            add { bs += value; }
            remove { bs -= value; }
        }

        public event EventHandler<SampleEventArgs> SampleQueryed
        {
            add { bt += value; }
            remove { bt -= value; }
        }
        #endregion

        #region Public
        public bool IsDisposed
        {
            get { return isDisposed; }
        }

        /// <summary>
        /// Returns true only when AddOrUpdateSerialWithDataSetSnapshot reports Success. Frame
        /// images are saved, the sample is cached and SampleAdded is raised whatever that result
        /// was. A null sample throws ArgumentNullException before anything is written.
        /// </summary>
        public bool Add(ISample sample)
        {
            if (sample == null)
            {
                throw new ArgumentNullException("sample");
            }
            Stopwatch sw = new Stopwatch();
            sw.Start();
            bool added = false;
            DiffUpdateResult result = AddOrUpdateSerialWithDataSetSnapshot(sample);
            if (result == DiffUpdateResult.Success)
            {
                added = true;
            }
            // The cast requires the concrete Sample type, so any other ISample implementation
            // throws an InvalidCastException at this point.
            SaveHemaScanningFrameImages((Sample)sample);
            // The count returned by AddObject is used only in the slow-operation log message
            // below.
            int caseCount = BufferPool.AddObject(sample.Identifier, sample);
            DelegateHelper.RaiseEvent(bq, this, new SampleEventArgs(sample, OperateType.Default));
            sw.Stop();
            // Timing is logged only when the whole add, including image saving, takes at least
            // LongOptTimeThreshold milliseconds.
            if (sw.ElapsedMilliseconds >= LongOptTimeThreshold)
            {
                GenericLogger<TraceLogger>.RecordInfo("SampleRepository.Add : sw = {0}, caseCount = {1}, sample.Identifier = {2},  sample.SampleInfo.SampleID = {3}",
                    sw.ElapsedMilliseconds, caseCount, sample.Identifier, sample.SampleInfo.SampleID);
            }
            return added;
        }

        /// <summary>
        /// On a cache miss, BufferPool calls QuerySample with the id to build the object. A null
        /// result means the sample was not found.
        /// </summary>
        public ISample Query(object id)
        {
            Sample sample = (Sample)BufferPool.GetObject(id, new BuildObjectHandler(QuerySample));
            return sample;
        }

        /// <summary>
        /// A null ids array returns an empty list. Ids that resolve to null are skipped, so the
        /// result can be shorter than ids and keeps their order. Any non-critical exception is
        /// logged, reported to ProcessException and turns into an empty list, which discards
        /// samples already found. Critical exceptions are rethrown.
        /// </summary>
        public List<ISample> Query(string[] ids)
        {
            if (ids == null)
            {
                return new List<ISample>();
            }
            DBOptHandle handle = null;
            try
            {
                handle = DBOptService.BeginOperating(DBOptType.OnlyRead, ConStr);
                List<ISample> samples = new List<ISample>();
                List<ISample> queryedSamples = new List<ISample>();
                // The build delegate reuses the single read-only handle and records which samples
                // came from the database. That way only freshly loaded samples, not cache hits,
                // get DoAfterQuery.
                BuildObjectHandler buildHandler = key =>
                {
                    ISample queryed = QuerySample(key, handle);
                    if (queryed != null)
                    {
                        queryedSamples.Add(queryed);
                    }
                    return queryed;
                };
                foreach (string id in ids)
                {
                    Sample sample = (Sample)BufferPool.GetObject(id, buildHandler);
                    if (sample != null)
                    {
                        samples.Add(sample);
                    }
                }
                // The handle is finished before post-processing, so DoAfterQuery runs outside the
                // read operation. An exception from DoAfterQuery still goes to the catch, which
                // calls ProcessException on the already-finished handle.
                DBOptService.FinishOperated(handle);
                foreach (ISample queryed in queryedSamples)
                {
                    DoAfterQuery(queryed);
                }
                return samples;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                DBOptService.ProcessException(handle);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return new List<ISample>();
            }
        }

        /// <summary>
        /// Returns true when the cache yields a non-null object, either a cached sample or whatever
        /// PseudoQuerySample builds for the id on a miss.
        /// </summary>
        public bool IsSampleExist(object id)
        {
            Sample sample = (Sample)BufferPool.GetObject(id, new BuildObjectHandler(PseudoQuerySample));
            return sample != null;
        }
        #endregion
    }
}
