/*
 * Stores consistency-control samples in three database tables: samples, their tests, and each
 * test's parameter rows. The graph of each blood-routine test is kept as a zip file on disk.
 * Writes go through the base snapshot machinery. FillSnapShot flattens a sample into rows,
 * GetARDiff compares an older and a newer snapshot table by table, and the DoAfter hooks then save
 * new graph files and remove the files of tests the diff dropped. Reads go through an LRU buffer
 * pool whose loader, QuerySample, rebuilds the sample, its tests and parameters, while graphs stay
 * behind LightWeight loaders pointing at their zip files. Public add, update, delete and query
 * calls raise matching events and trace slow operations.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.DataBaseService;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Repositories
{
    /// <summary>
    /// for Consistency cntrl sample
    /// </summary>
    internal class ConsistencySampleRepository : ARBaseRepository<IConsistencySample, ConsistencySampleModifiedInfo>, IConsistencySampleRepository, IQuerableData, IDisposable
    {
        #region private member

        /// <summary>
        /// to cache the sample graphic paths;
        /// </summary>
        private SampleGraphicCache sampleGraphicCache;

        /// <summary>
        /// is disposed flag
        /// </summary>
        private bool isDisposed = false;

        /// <summary>
        /// Table holding one row per sample, keyed by dbIdColumn; test rows point back to it
        /// through the relatedSample column.
        /// </summary>
        private readonly string sampleTable = "ConsistencySample";

        /// <summary>
        /// Table holding one row per test, keyed by testIdColumn; each row also carries its
        /// sample's Identifier in relatedSample.
        /// </summary>
        private readonly string testTable = "ConsistencyTest";

        /// <summary>
        /// Binary column in the test table for the bytes of FlagAlarms.InternalAlarms; GetTests
        /// hands them back to AbnormalAlarm.SetAlarms on read.
        /// </summary>
        private readonly string alarmsColumn = "Alarms";

        /// <summary>
        /// Binary column in the test table for the QflagsAlarms bytes; on read they pass through
        /// AbnormalAlarm.ByteToInt32 before SetQflagsAlarms.
        /// </summary>
        private readonly string qflagsAlarmsColumn = "QflagsAlarms";

        /// <summary>
        /// Primary key column of the sample table. The test table uses the same column name, which
        /// is held separately in testIdColumn so the two uses can be told apart.
        /// </summary>
        private readonly string dbIdColumn = "Identifier";

        /// <summary>
        /// Creation time column of the sample table; both time-range queries filter on it with
        /// inclusive bounds on each side.
        /// </summary>
        private readonly string dbSampleCreateTimeColumn = "CreateTime";

        /// <summary>
        /// Primary key column of the test table; its value also names the test's graph zip file
        /// through GetGraphFullPath.
        /// </summary>
        private readonly string testIdColumn = "Identifier";

        /// <summary>
        /// Foreign key column in the test table linking each test row to its sample's Identifier;
        /// GetTestMainField filters on it.
        /// </summary>
        private readonly string relatedSample = "SampleKey";

        /// <summary>
        /// Suffix appended to a test Identifier to name its graph file, so test T1 is stored as
        /// T1.dat.zip.
        /// </summary>
        private readonly string zipExtName = ".dat.zip";

        /// <summary>
        /// Table holding parameter rows. CreateSchema gives it no key columns, so GetARDiff matches
        /// its rows by relatedTest together with Name.
        /// </summary>
        private readonly string paramTable = "ConsistencyParamObject";

        /// <summary>
        /// Foreign key column in the parameter table linking each parameter row to its test's
        /// Identifier.
        /// </summary>
        private readonly string relatedTest = "TestKey";

        #endregion

        #region define constant
        /// <summary>
        /// Builds the LRU pool, moves DataPath into a ConsistencyGraph subfolder and makes sure
        /// that folder exists. Every later graph path is built under it.
        /// </summary>
        public ConsistencySampleRepository(int cacheSize, string conStr, string dataPath, string cachePath)
            : base(conStr, dataPath)
        {
            // The same cacheSize is passed for both LruCache arguments.
            BufferPool = new LruCache(cacheSize, cacheSize);
            // Reassigning DataPath here means every later use of DataPath in this class, including
            // GetGraphFullPath, works inside the ConsistencyGraph subfolder rather than the root
            // passed in.
            DataPath = Path.Combine(DataPath, "ConsistencyGraph");
            if (!Directory.Exists(DataPath))
            {
                FileSystemOperator.CreateDir(DataPath, true);
            }

            // The graphic cache gets its own folder, apart from DataPath, and it is the only
            // resource released by Dispose.
            this.sampleGraphicCache = new SampleGraphicCache(cachePath);
        }

        #endregion

        #region public method

        /// <summary>
        /// Exposes the base connection string; both time-range queries open their database handle
        /// with it.
        /// </summary>
        public string ConnectString
        {
            get
            {
                return this.ConStr;
            }
        }

        #region define event

        /// <summary>
        /// Raised by Add after the sample is cached, whatever the snapshot write returned.
        /// </summary>
        public event EventHandler<ConsistencySampleEventArgs> SampleAdded;

        /// <summary>
        /// Raised by Delete and DeleteSamples for each sample whose delete did not return Fail.
        /// </summary>
        public event EventHandler<ConsistencySampleEventArgs> SampleDeleted;

        /// <summary>
        /// Raised by Update only when the snapshot write returned Success or None.
        /// </summary>
        public event EventHandler<ConsistencySampleEventArgs> SampleUpdated;

        /// <summary>
        /// Raised from DoAfterQuery for each non-null sample it receives.
        /// </summary>
        public event EventHandler<ConsistencySampleEventArgs> SampleQueryed;

        #endregion

        /// <summary>
        /// Turns true on the first Dispose call and stays true.
        /// </summary>
        public bool IsDisposed
        {
            get
            {
                return this.isDisposed;
            }
        }

        /// <summary>
        /// add new sample to repository
        /// </summary>
        /// <param name="sample"></param>
        /// <returns></returns>
        public bool Add(IConsistencySample sample)
        {
            if (null == sample)
            {
                throw new ArgumentNullException("sample");
            }

            Stopwatch sw = new Stopwatch();
            sw.Start();

            bool ret = false;
            // Writes the sample through the base snapshot diff. Only Success counts as added here,
            // while Update also accepts None.
            DiffUpdateResult diffRes = AddOrUpdateSerialWithDataSetSnapshot(sample);
            if (DiffUpdateResult.Success == diffRes)
            {
                ret = true;
            }

            // The sample is cached under its Identifier and SampleAdded is raised whatever diffRes
            // was. Later Query(id) calls and listeners therefore see this object even when the
            // method returns false.
            int caseCount = BufferPool.AddObject(sample.Identifier, sample);

            DelegateHelper.RaiseEvent(this.SampleAdded, this, new ConsistencySampleEventArgs(sample));

            sw.Stop();
            // The trace is written only past LongOptTimeThreshold. Its message reads
            // sample.SampleInfo.SampleID, so SampleInfo must be set when an add is slow.
            bool isLog = sw.ElapsedMilliseconds >= LongOptTimeThreshold;
            if (isLog)
            {
                GenericLogger<TraceLogger>.RecordInfo("ConsistencySampleRepository.Add : sw = {0}, caseCount = {1}, sample.Identifier = {2},  sample.SampleInfo.SampleID = {3}", sw.ElapsedMilliseconds, caseCount, sample.Identifier, sample.SampleInfo.SampleID);
            }
            return ret;
        }

        /// <summary>
        ///  query sample by sample id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public IConsistencySample Query(object id)
        {
            // Looks the id up in the LRU pool; on a miss the pool calls QuerySample to load it
            // from the database. The result is cast to the concrete ConsistencySample type.
            return (ConsistencySample)BufferPool.GetObject(id, QuerySample);
        }

        /// <summary>
        /// Finds the one sample whose SampleID matches and whose CreateTime lies in the inclusive
        /// range. It returns that sample through the buffer pool so a cached instance is reused. No
        /// matching row and several matching rows both give null, and non-critical exceptions are
        /// logged and also give null.
        /// </summary>
        public IConsistencySample Query(DateTime startTime, DateTime endTime, string sampleId, TubePosition tubePosition)
        {
            Stopwatch sw = new Stopwatch();
            const string columnName = "SampleID";

            DBOptHandle handle = null;
            DataTable dt = null;
            bool ret = false;
            IConsistencySample se = null;

            try
            {
                sw.Start();

                DBFieldInfo dbidDbField = new DBFieldInfo
                {
                    Column = dbIdColumn,
                    Table = sampleTable,
                    DataType = DbType.String
                };

                // The outer query selects only the Identifier column. The time range sits in a
                // nested sentence joined with And, and the SampleID equality is added to the outer
                // sentence.
                QuerySentence sentenceQueryRecordid = new QuerySentence(dbIdColumn, dbidDbField.Table);
                // On the success path the handle is finished right after Find; in the catch it
                // goes to ProcessException instead, and the finally block only logs.
                handle = DBOptService.BeginOperating(DBOptType.ReadAndWirte, this.ConnectString);
                List<DbParameter> prames = new List<DbParameter>();

                DBFieldInfo dbSampleCreateTime = new DBFieldInfo()
                {
                    Column = dbSampleCreateTimeColumn,
                    DataType = DbType.DateTime,
                    Table = sampleTable,
                };
                // Each AddCondition call returns the DbParameter for its value. Gathering them in
                // prames lets Find bind the nested range and the outer SampleID condition in one
                // call.
                QuerySentence sentence = new QuerySentence(dbIdColumn, dbidDbField.Table);
                prames.Add(sentence.AddCondition(LogicOptType.And, DBCompareOpt.BiggerOrEqual, dbSampleCreateTime, startTime));
                prames.Add(sentence.AddCondition(LogicOptType.And, DBCompareOpt.LessOrEqual, dbSampleCreateTime, endTime));

                sentenceQueryRecordid.AddCondition(LogicOptType.And, sentence);
                DBFieldInfo dbfieldSampleID = new DBFieldInfo
                {
                    Column = columnName,
                    DataType = DbType.String,
                    Table = sampleTable
                };

                prames.Add(sentenceQueryRecordid.AddCondition(LogicOptType.And, DBCompareOpt.Equal, dbfieldSampleID, sampleId));
                dt = DBOptService.Find(handle, sentenceQueryRecordid, prames.ToArray());
                DBOptService.FinishOperated(handle);
                // Exactly one row is required. If two samples share the SampleID inside the range,
                // null is returned rather than one of them.
                if ((dt != null) && (1 == dt.Rows.Count))
                {
                    // The row's Identifier becomes the cache key, and QuerySample loads the full
                    // sample only if the pool does not already hold it.
                    se = (IConsistencySample)this.BufferPool.GetObject(dt.Rows[0][dbIdColumn], this.QuerySample);
                }

                return se;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                DBOptService.ProcessException(handle);
                // Exceptions that ExceptionHelper marks critical are rethrown after logging and
                // handle cleanup; all others turn into a null result.
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }

                return null;
            }
            finally
            {
                sw.Stop();
                bool isLog = (sw.ElapsedMilliseconds >= LongOptTimeThreshold);
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !ret || isLog,
                    "ConsistencySampleRepository.Query:fail or unexpected, sampleId is {0}, startTime is {1}, endTime is {2}, sw is {3}, handle is {4}, dt is {5}, (se == null) is {6}.",
                    sampleId,
                    startTime,
                    endTime,
                    sw.ElapsedMilliseconds,
                    handle,
                    dt,
                    se == null);
            }
        }

        /// <summary>
        /// Collects the Identifier of every sample created within the inclusive range and wraps
        /// them in an ARContainer, with Query(object) as the resolver for each id. A range with no
        /// rows gives an empty container; a null table from Find gives null.
        /// </summary>
        public ARContainer<IConsistencySample> Query(DateTime startTime, DateTime endTime)
        {
            Stopwatch sw = new Stopwatch();
            DBOptHandle handle = null;
            DataTable dt = null;
            bool isSuccess = false;
            try
            {
                sw.Start();

                DBFieldInfo dbidDbField = new DBFieldInfo
                {
                    Column = dbIdColumn,
                    Table = sampleTable,
                    DataType = DbType.String
                };

                // Same nested layout as the single-sample query: an outer Identifier select with
                // the CreateTime range in an inner sentence, but no SampleID condition.
                QuerySentence sentenceQueryRecordid = new QuerySentence(dbIdColumn, dbidDbField.Table);
                handle = DBOptService.BeginOperating(DBOptType.ReadAndWirte, this.ConnectString);
                List<DbParameter> prames = new List<DbParameter>();

                DBFieldInfo dbSampleCreateTime = new DBFieldInfo()
                {
                    Column = dbSampleCreateTimeColumn,
                    DataType = DbType.DateTime,
                    Table = sampleTable,
                };
                QuerySentence sentence = new QuerySentence(dbIdColumn, dbidDbField.Table);
                prames.Add(sentence.AddCondition(LogicOptType.And, DBCompareOpt.BiggerOrEqual, dbSampleCreateTime, startTime));
                prames.Add(sentence.AddCondition(LogicOptType.And, DBCompareOpt.LessOrEqual, dbSampleCreateTime, endTime));

                sentenceQueryRecordid.AddCondition(LogicOptType.And, sentence);

                dt = DBOptService.Find(handle, sentenceQueryRecordid, prames.ToArray());
                DBOptService.FinishOperated(handle);
                List<DataRow> rows = dt == null ? null : GetRows(dt);

                // Distinct keeps one entry per Identifier, so rows A, B, A give ids A and B. The
                // cast requires the column to hold strings.
                List<string> ids = rows == null ? null : rows.Select(r => (string)r[dbIdColumn]).Distinct().ToList();

                ARContainer<IConsistencySample> samples = ids == null ? null : new ARContainer<IConsistencySample>(ids, Query);

                // isSuccess drives the log in finally; a null container is logged as a failure
                // even without an exception.
                isSuccess = (samples != null);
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

                return null;
            }
            finally
            {
                sw.Stop();
                bool isLog = (sw.ElapsedMilliseconds >= LongOptTimeThreshold);
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !isSuccess || isLog,
                    "ConsistencySampleRepository.Query:fail or unexpected, startTime is {0}, endTime is {1}, sw is {2}, handle is {3}, dt is {4}, isSuccess is {5}.",
                    startTime,
                    endTime,
                    sw.ElapsedMilliseconds,
                    handle,
                    dt,
                    isSuccess);
            }
        }

        /// <summary>
        /// update sample
        /// </summary>
        /// <param name="consistencySample"></param>
        /// <returns></returns>
        public bool Update(IConsistencySample consistencySample)
        {
            if (null == consistencySample)
            {
                throw new ArgumentNullException("sample");
            }

            Stopwatch sw = new Stopwatch();
            sw.Start();

            bool ret = false;
            // Uses the same snapshot write as Add, but here None also counts as success. The
            // buffer pool is not touched, so whatever object it already holds stays cached.
            DiffUpdateResult diffRes = AddOrUpdateSerialWithDataSetSnapshot(consistencySample);

            if ((DiffUpdateResult.Success == diffRes) || (DiffUpdateResult.None == diffRes))
            {
                ret = true;
            }

            if (ret)
            {
                // SampleUpdated fires only on success, whereas Add raises its event every time.
                DelegateHelper.RaiseEvent(this.SampleUpdated, this, new ConsistencySampleEventArgs(consistencySample));
            }

            sw.Stop();
            // Failures are always traced; successes only when they pass LongOptTimeThreshold.
            bool isLog = ret == false || sw.ElapsedMilliseconds >= LongOptTimeThreshold;
            if (isLog)
            {
                GenericLogger<TraceLogger>.RecordInfo("ConsistencySampleRepository.Update : sw = {0},  sample.Identifier = {1},  sample.SampleInfo.SampleID = {2}, ret = {3}", sw.ElapsedMilliseconds, consistencySample.Identifier, consistencySample.SampleInfo.SampleID, ret);
            }
            return ret;
        }

        /// <summary>
        /// delete sample
        /// </summary>
        /// <param name="sample"></param>
        /// <returns></returns>
        public bool Delete(IConsistencySample sample)
        {
            if (null == sample)
            {
                throw new ArgumentNullException("sample");
            }

            Stopwatch sw = new Stopwatch();
            sw.Start();
            bool ret = false;
            // Removes the sample's rows through the base snapshot delete. Any result except Fail,
            // None included, counts as deleted.
            DiffUpdateResult diffRes = this.DeleteWithSnapshot(sample);
            if (diffRes != DiffUpdateResult.Fail)
            {
                ret = true;
                // Evicting the cache entry keeps later Query(id) calls from returning the deleted
                // sample out of the pool.
                this.BufferPool.RemoveObject(sample.Identifier);
            }

            if (ret)
            {
                DelegateHelper.RaiseEvent(this.SampleDeleted, this, new ConsistencySampleEventArgs(sample));
            }

            sw.Stop();
            // Every delete is traced, not only slow or failed ones.
            GenericLogger<TraceLogger>.RecordInfo("ConsistencySampleRepository.Delete : sw is {0},  sample.Identifier is {1},  sample.SampleID is {2}, diffRes is {3}, ret is {4}", sw.ElapsedMilliseconds, sample.Identifier, sample.SampleID, diffRes, ret);
            return ret;
        }

        /// <summary>
        /// Deletes each identifier in turn and keeps going after a failure; the result is false if
        /// any delete returned Fail. Identifiers that Query cannot resolve are skipped without
        /// affecting the result, and an empty list returns true.
        /// </summary>
        public bool DeleteSamples(List<string> sampleIdentifiers)
        {
            if (null == sampleIdentifiers)
            {
                throw new ArgumentNullException("sampleIdentifiers");
            }

            Stopwatch sw = new Stopwatch();
            sw.Start();
            bool ret = true;

            foreach (string entry in sampleIdentifiers)
            {
                // Loading the sample first, from the pool or the database, gives
                // DeleteWithSnapshot and the SampleDeleted event a full sample object rather than
                // a bare id.
                IConsistencySample sample = this.Query(entry);
                if (null != sample)
                {
                    DiffUpdateResult diffRes = this.DeleteWithSnapshot(sample);
                    if (diffRes != DiffUpdateResult.Fail)
                    {
                        this.BufferPool.RemoveObject(sample.Identifier);
                    }
                    else
                    {
                        ret = false;
                    }

                    // The event is raised per sample, so listeners see each successful delete even
                    // when a later one in the list fails.
                    if (diffRes != DiffUpdateResult.Fail)
                    {
                        DelegateHelper.RaiseEvent(this.SampleDeleted, this, new ConsistencySampleEventArgs(sample));
                    }
                }
            }

            sw.Stop();
            GenericLogger<TraceLogger>.RecordInfo("ConsistencySampleRepository.DeleteSamples : sw is {0},  sampleIdentifiers is {1}, ret is {2}", sw.ElapsedMilliseconds, sampleIdentifiers, ret);
            return ret;
        }

        /// <summary>
        /// The cache field is set to null by Dispose, so calls made afterwards only log and return.
        /// </summary>
        public void CleanSampleGraphicCache()
        {
            if (null == this.sampleGraphicCache)
            {
                GenericLogger<TraceLogger>.RecordInfo("ConsistencySampleRepository.CleanSampleGraphicCache: fail.");
                return;
            }

            this.sampleGraphicCache.CleanSampleGraphicCache();
        }

        #endregion

        #region override

        /// <summary>
        /// Rebuilds one sample on the caller's handle. It reads the sample row by Identifier, fills
        /// the sample and its SampleInfo from that row, then loads its tests on the same handle.
        /// There is no catch here, so database exceptions reach the caller; the finally block only
        /// traces a null result or a slow call.
        /// </summary>
        protected override IConsistencySample DoQuery(object id, DBOptHandle handle)
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();
            ConsistencySample ret = null;

            DBFieldInfo dbField = new DBFieldInfo();
            dbField.Column = dbIdColumn;
            dbField.Table = sampleTable;
            dbField.DataType = DbType.String;

            // Selects all columns so SetSample and SetSampleInfo can read every field from the
            // single row.
            QuerySentence sentenceTable = new QuerySentence("*", dbField.Table);
            DbParameter[] param = new DbParameter[]
            {
                sentenceTable.AddCondition(LogicOptType.And, DBCompareOpt.Equal, dbField, id.ToString())
            };

            try
            {
                DataTable result = DBOptService.Find(handle, sentenceTable, param);
                // An unknown id, or more than one row for it, leaves ret null.
                if ((result != null) && (1 == result.Rows.Count))
                {
                    ret = new ConsistencySample((string)result.Rows[0][dbIdColumn]);

                    this.SetSample(ret, result.Rows[0]);
                    SampleInfo sampleInfo = new SampleInfo();
                    this.SetSampleInfo(sampleInfo, result.Rows[0]);
                    ret.SampleInfo = sampleInfo;

                    // Tests are loaded after SampleInfo is assigned because GetTests reads
                    // SampleInfo.CreateTime to build each test's graph path.
                    ret.Tests = this.GetTests(handle, ret);
                }

                return ret;
            }
            finally
            {
                sw.Stop();
                bool isLog = (null == ret) || (sw.ElapsedMilliseconds >= LongOptTimeThreshold);
                GenericLogger<TraceLogger>.RecordInfoIf(isLog, "ConsistencySampleRepository.QuerySample(object testid) : sw = {0}, testid = {1},  (se == null) = {2}", sw.ElapsedMilliseconds, id.ToString(), null == ret);
            }
        }

        /// <summary>
        /// Casts IsInvalid and SampleAlertFlags directly, so both columns must hold values; a
        /// DBNull throws InvalidCastException. A null row leaves the sample unchanged.
        /// </summary>
        private void SetSample(ConsistencySample sample, DataRow row)
        {
            if (row != null)
            {
                sample.IsInvalid = (bool)row["IsInvalid"];
                sample.SampleAlertFlags = (AbnormalAlertType)(row["SampleAlertFlags"]);
            }
        }

        /// <summary>
        /// Only SampleTime and SubmissionTime are checked for DBNull and become null. Every other
        /// column is cast directly and must hold a value of the matching type.
        /// </summary>
        private void SetSampleInfo(SampleInfo sampleInfo, DataRow row)
        {
            if (row != null)
            {
                sampleInfo.SampleID = (string)row["SampleID"];
                sampleInfo.SerialNumber = (string)row["SerialNumber"];
                sampleInfo.CreateTime = (DateTime)row["CreateTime"];
                sampleInfo.RefGroup = (string)row["RefGroup"];
                sampleInfo.ItemType = (ItemType)row["ItemType"];
                sampleInfo.SpecimenType = (string)row["SpecimenType"];

                sampleInfo.SampleTime = row["SampleTime"] is DBNull ? (DateTime?)null : (DateTime?)row["SampleTime"];
                sampleInfo.SubmissionTime = row["SubmissionTime"] is DBNull ? (DateTime?)null : (DateTime?)row["SubmissionTime"];
                sampleInfo.Submiter = (string)row["Submiter"];
                sampleInfo.IsSuggestRecheck = (bool)row["IsSuggestRecheck"];
            }
        }

        /// <summary>
        /// Raises SampleQueryed for a non-null sample only.
        /// </summary>
        protected override void DoAfterQuery(IConsistencySample sample)
        {
            if (sample != null)
            {
                DelegateHelper.RaiseEvent(this.SampleQueryed, this, new ConsistencySampleEventArgs(sample));
            }
        }

        /// <summary>
        /// Builds one change set from two snapshots by diffing the sample, test and parameter
        /// tables in turn into a single ConsistencySampleModifiedInfo made with the test table
        /// name. Sample and test rows are matched by Identifier; parameter rows are matched by
        /// TestKey together with Name. DeleteGraph later reads DeleteTestID from this same type.
        /// </summary>
        protected override ConsistencySampleModifiedInfo GetARDiff(DataSetSnapshot dsOlder, DataSetSnapshot dsNewer)
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();
            try
            {
                ConsistencySampleModifiedInfo miffedInfo = new ConsistencySampleModifiedInfo(this.testTable);
                ConsistencySampleRepositoryDiffer differer = new ConsistencySampleRepositoryDiffer();
                differer.Diff(dsOlder, dsNewer, sampleTable, miffedInfo, dbIdColumn);
                differer.Diff(dsOlder, dsNewer, testTable, miffedInfo, testIdColumn);
                differer.Diff(dsOlder, dsNewer, paramTable, miffedInfo, relatedTest, "Name");
                return miffedInfo;
            }
            finally
            {
                sw.Stop();
                bool outLong = sw.ElapsedMilliseconds >= LongOptTimeThreshold;
                if (outLong)
                {
                    GenericLogger<TraceLogger>.RecordInfo("ConsistencySampleRepository.GetARDiff : sw = {0}.", sw.ElapsedMilliseconds);
                }
            }
        }

        /// <summary>
        /// Declares the three snapshot tables with their key columns. Samples and tests are keyed
        /// by Identifier; the parameter table gets an empty key list.
        /// </summary>
        protected override DataSet CreateSchema(DBOptHandle handle)
        {
            string[] ss = new string[] { };
            Dictionary<string, IList<string>> tableAndKeys = CollectionAdditory.CreateDictionary<string, IList<string>>(
                sampleTable, new[] { dbIdColumn },
                testTable, new[] { testIdColumn },
                paramTable, ss);
            return this.CreateSchema(handle, tableAndKeys);
        }

        /// <summary>
        /// Flattens a sample into snapshot rows: one sample row, then for each test a test row
        /// followed by its parameter rows. A null Tests list is treated as empty, so the snapshot
        /// then holds only the sample row. The root is cast with as, and each test likewise, so
        /// they must be ConsistencySample and ConsistencyTest instances.
        /// </summary>
        protected override void FillSnapShot(IConsistencySample root, DataSet snapshot)
        {
            ConsistencySample sample = root as ConsistencySample;
            this.FillSampleRowToSnapShot(sample, snapshot);
            List<IConsistencyTest> tests = sample.Tests;
            tests = tests == null ? new List<IConsistencyTest>() : tests;
            tests.ForEach(t => this.FillTestToSnapShot(sample, t as ConsistencyTest, snapshot));
        }

        /// <summary>
        /// GetSampleDic leaves out the key, so Identifier is added here before the one sample row
        /// is inserted.
        /// </summary>
        protected void FillSampleRowToSnapShot(ConsistencySample sample, DataSet snapShot)
        {
            DBFieldInfo dbfield = new DBFieldInfo { Column = dbIdColumn, Table = sampleTable, DataType = DbType.String };
            Dictionary<string, DbParameter> param = this.GetSampleDic(dbfield, sample);
            param.Add(dbIdColumn, DataAccess.CreateParameter("@" + dbIdColumn, DbType.String, sample.Identifier));
            this.InsertRow(sampleTable, param, snapShot);
        }

        /// <summary>
        /// Writes one parameter-table row per ParamObject, tagged with the owning test id in
        /// TestKey and the ParamObjsType in an Int32 Type column.
        /// </summary>
        protected void FillParamObjsToSnapshot(Parameters paramsters, string id, ParamObjsType item, DataSet snapshot)
        {
            foreach (ParamObject p in paramsters)
            {
                // Double results are rewritten in place as invariant-culture strings, so the
                // stored text does not depend on the machine's culture; 3.5 becomes "3.5" even
                // where the culture uses a comma. The ParamObject keeps the string afterwards, and
                // GetParamObjects turns such strings back into doubles on read.
                if (p.Result is double)
                {
                    p.Result = ((double)p.Result).ToString(CultureInfo.InvariantCulture);
                }

                if (p.OrgResult is double)
                {
                    p.OrgResult = ((double)p.OrgResult).ToString(CultureInfo.InvariantCulture);
                }

                if (p.RefResult is double)
                {
                    p.RefResult = ((double)p.RefResult).ToString(CultureInfo.InvariantCulture);
                }

                Dictionary<string, DbParameter> param = this.GetParamDic(p);
                param.Add(relatedTest, DataAccess.CreateParameter("@" + relatedTest, DbType.String, id));
                param.Add("Type", DataAccess.CreateParameter("@Type", DbType.Int32, item));
                this.InsertRow(paramTable, param, snapshot);
            }
        }

        /// <summary>
        /// The test row goes in first, then its parameters under ParamObjsType.Instrument, the same
        /// type GetParamObjects filters on when reading back.
        /// </summary>
        protected void FillTestToSnapShot(ConsistencySample sample, ConsistencyTest test, DataSet snapshot)
        {
            string id = test.Identifier;
            this.FillTestRowToSnapshot(sample, test, snapshot);
            this.FillParamObjsToSnapshot(test.Parameters, id, ParamObjsType.Instrument, snapshot);
        }

        /// <summary>
        /// dbField supplies only the table name here; the Identifier key is added to the map
        /// GetTestDic builds before the row is inserted.
        /// </summary>
        protected void FillTestRowToSnapshot(ConsistencySample sample, ConsistencyTest test, DataSet snapshot)
        {
            DBFieldInfo dbField = new DBFieldInfo();
            dbField.Column = testIdColumn;
            dbField.Table = testTable;
            dbField.DataType = DbType.String;

            Dictionary<string, DbParameter> param = this.GetTestDic(sample, test);
            param.Add(testIdColumn, DataAccess.CreateParameter("@" + testIdColumn, DbType.String, test.Identifier));
            this.InsertRow(dbField.Table, param, snapshot);
        }

        /// <summary>
        /// After a delete, removes the graph file of each test listed in DeleteTestID.
        /// </summary>
        protected override void DoAfterDelete(IConsistencySample sample, DBOptHandle handle, ConsistencySampleModifiedInfo modifiedInfo)
        {
            this.DeleteGraph(sample, modifiedInfo);
        }

        /// <summary>
        /// Saves graph zips only for BloodRoutine tests, using the sample's CreateTime to pick the
        /// folder, then removes the files of tests the diff reported deleted. A null Tests list is
        /// treated as empty. SaveGraphData skips a test whose file already exists, so a test that
        /// is saved again keeps its first graph file.
        /// </summary>
        protected override void DoAfterDiffAddOrUpdate(IConsistencySample sample, DBOptHandle handle, ConsistencySampleModifiedInfo modifiedInfo)
        {
            foreach (IConsistencyTest test in sample.Tests ?? Enumerable.Empty<IConsistencyTest>())
            {
                TestType type = test.Type;
                if (type == TestType.BloodRoutine)
                {
                    this.SaveGraphData(sample.SampleInfo.CreateTime, test);
                }
            }

            this.DeleteGraph(sample, modifiedInfo);
        }

        #endregion

        #region private method

        /// <summary>
        /// Parses only string inputs, with the invariant culture, accepting exponents and thousands
        /// separators: "1,234.5" gives 1234.5 and "1.5e3" gives 1500. A non-string, such as a value
        /// that is already a double, returns false and leaves result unchanged. An unparsable
        /// string returns false, and TryParse sets result to 0.
        /// </summary>
        private static bool InvariantStrToDouble(object obj, ref double result)
        {
            bool ret = false;
            string sv = obj as string;
            if (sv != null && double.TryParse(sv, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out result))
            {
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// sava  pic data
        /// </summary>
        /// <param name="date">sample create time</param>
        /// <param name="test">test whose graph is saved</param>
        /// <returns></returns>
        private bool SaveGraphData(DateTime date, IConsistencyTest test)
        {
            bool ret = false;

            // The path depends only on the sample's create date and the test Identifier, so a
            // given test always maps to the same file.
            string fullZipPicPath = this.GetGraphFullPath(date, test.Identifier);
            DirectoryInfo di = new FileInfo(fullZipPicPath).Directory;

            // The dated folder is created the first time a graph for that day is saved.
            if (!di.Exists)
            {
                FileSystemOperator.CreateDir(di.FullName, true);
            }

            // An existing file is never overwritten. The method returns false and leaves the
            // test's GraphDataInternal as it was.
            if (File.Exists(fullZipPicPath))
            {
                GenericLogger<TraceLogger>.RecordInfo("SaveGraphData : fullPath{0} is Exist", fullZipPicPath);
                return ret;
            }

            GraphData graphData = test.GraphData;
            // A null GraphData, or one whose HasData is false, writes nothing and returns false.
            bool hasNoData = graphData == null || (!graphData.HasData);
            if (hasNoData)
            {
                GenericLogger<TraceLogger>.RecordInfo("SaveGraphData : Has No GraphData test.Identifier = {0}", test.Identifier);
                return ret;
            }

            Stopwatch sw = new Stopwatch();
            sw.Start();

            using (var ms = new MemoryStream())
            {
                // Serializes with the current picture-format version. On read, GetGraphData has
                // the factory choose the reader from the stream itself.
                int version = OptPicFactory.GetCurVersion();
                var optData = OptPicFactory.CreateOptPicData(version);

                optData.Write(graphData, ms, 0, version);
                var picBytes = ms.ToArray();
                // An empty serialization is not written, so ret stays false.
                if (picBytes.Length > 0)
                {
                    ret = new ZipCompression().Compress(fullZipPicPath, picBytes, 0, picBytes.Length);
                }
            }

            // On success the test gets a LightWeight holding the graph just written, with
            // GetGraphData on the same path as its loader.
            if (ret)
            {
                ((ConsistencyTest)test).GraphDataInternal = new LightWeight<GraphData>(graphData, () => this.GetGraphData(fullZipPicPath));
            }
            else
            {
                GenericLogger<TraceLogger>.RecordInfo("SaveGraphData : ret is {0}", ret);
            }

            sw.Stop();
            // Traces saves above 20 ms, a fixed bound apart from LongOptTimeThreshold.
            GenericLogger<TraceLogger>.RecordInfoIf(sw.ElapsedMilliseconds > 20, "SaveGraphData : Save timespan is {0}", sw.ElapsedMilliseconds);
            return ret;
        }

        /// <summary>
        /// Builds DataPath, then a folder named from the date with the year padded to four digits
        /// and the month and day to two, then the test Identifier plus .dat.zip. Month 3 and day 7
        /// give a folder ending -03-07, and test T1 gives T1.dat.zip. Only the date part is used,
        /// so tests from samples created on the same day share one folder.
        /// </summary>
        private string GetGraphFullPath(DateTime date, string testId)
        {
            string fileName = testId + this.zipExtName;
            string sampleZipFolder = string.Format(CultureInfo.InvariantCulture, "{0:D4}-{1:D2}-{2:D2}", date.Year, date.Month, date.Day);
            string dir = Path.Combine(this.DataPath, sampleZipFolder);
            string fullZipPicPath = Path.Combine(dir, fileName);
            return fullZipPicPath;
        }

        /// <summary>
        /// Loads a graph from its zip file. It returns an empty GraphData when the file is absent
        /// or when an argument, not-supported, security, access or IO exception occurs; other
        /// exceptions propagate. WipeCorrupted is run on the loaded data, and a true result from it
        /// is traced as a failure while the read data is still returned.
        /// </summary>
        private GraphData GetGraphData(string fullZipPicPath)
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();
            GraphData ret = new GraphData();
            bool isSucces = false;
            bool wipeCorruptedRes = false;
            try
            {
                MemoryStream msPic;
                if (File.Exists(fullZipPicPath))
                {
                    byte[] unZipBuffer = new ZipCompression().Decompress(fullZipPicPath);
                    msPic = new MemoryStream(unZipBuffer);
                }
                else
                {
                    return ret;
                }

                // The factory picks the reader object from the decompressed stream rather than
                // from GetCurVersion.
                PicDataOpt optData = OptPicFactory.CreateOptPicData(msPic);
                GraphData readData = optData.Read(msPic);
                wipeCorruptedRes = readData.WipeCorrupted();
                isSucces = !wipeCorruptedRes;
                return readData;
            }
            catch (ArgumentException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return ret;
            }
            catch (NotSupportedException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return ret;
            }
            catch (System.Security.SecurityException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return ret;
            }
            catch (UnauthorizedAccessException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return ret;
            }
            catch (IOException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return ret;
            }
            finally
            {
                sw.Stop();
                // The finally block also runs on the early return for an absent file, where
                // isSucces is still false, so that case is traced too.
                bool isLog = (isSucces == false) || (sw.ElapsedMilliseconds > 20);
                GenericLogger<TraceLogger>.RecordInfoIf(isLog, "ConsistencySampleRepository.GetGraphData:fail, fullPath is {0}, wipeCorruptedRes is {1}, isSuccess is {2}.sw.ElapsedMilliseconds is{3}", fullZipPicPath, wipeCorruptedRes, isSucces, sw.ElapsedMilliseconds);
            }

        }

        /// <summary>
        /// delete pic data
        /// </summary>
        /// <param name="date">sample create time</param>
        /// <param name="testid">test id</param>
        /// <returns></returns>
        private bool DeleteGraphData(DateTime date, string testid)
        {
            // A file that does not exist counts as deleted; only a failed delete of an existing
            // file is traced and returns false.
            string fileName = this.GetGraphFullPath(date, testid);
            bool ret = true;
            if (File.Exists(fileName) && (!FileSystemOperator.DeleteFile(fileName)))
            {
                GenericLogger<TraceLogger>.RecordInfo(
                    "ConsistencySampleRepository.DeleteGraphData: fail,fileName is: {0}", fileName);
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// query  sample from data base by sample id
        /// </summary>
        /// <param name="id"></param>
        private IConsistencySample QuerySample(object id)
        {
            // Loader handed to the buffer pool by both Query overloads that use it; it delegates
            // to the base QueryWithDataSetSnapShot.
            return this.QueryWithDataSetSnapShot(id);
        }

        /// <summary>
        /// Describes the TestKey column of the parameter table, the column parameter rows are
        /// filtered on.
        /// </summary>
        private DBFieldInfo GetParamMainField()
        {

            return new DBFieldInfo
            {
                Column = relatedTest,
                DataType = DbType.String,
                Table = paramTable
            };
        }

        /// <summary>
        /// Reads the parameter rows of one test and one ParamObjsType, in the order Find returns
        /// them. Result, OrgResult and RefResult strings that parse as invariant doubles become
        /// doubles; other text stays a string. A null table gives an empty Parameters.
        /// </summary>
        private Parameters GetParamObjects(DBOptHandle handle, string id, ParamObjsType type)
        {
            Parameters param = new Parameters();

            DBFieldInfo dbField = this.GetParamMainField();

            QuerySentence sentenceTable = new QuerySentence("*", dbField.Table);

            DBFieldInfo typeField = new DBFieldInfo() { Column = "Type", DataType = DbType.Int32, Table = paramTable, };
            DbParameter[] conditionParams = new DbParameter[]
            {
                sentenceTable.AddCondition(LogicOptType.And, DBCompareOpt.Equal, dbField, id),
                sentenceTable.AddCondition(LogicOptType.And, DBCompareOpt.Equal, typeField, type)
            };

            DataTable result = DBOptService.Find(handle, sentenceTable, conditionParams);
            if (result != null)
            {
                // conv is shared across the three fields, but each successful parse overwrites it
                // before the assignment, so no value carries over from one field to another.
                double conv = 0;
                foreach (DataRow row in result.Rows)
                {
                    ParamObject paramObj = new ParamObject();
                    this.SetParam(paramObj, row);
                    if (InvariantStrToDouble(paramObj.Result, ref conv))
                    {
                        paramObj.Result = conv;
                    }

                    if (InvariantStrToDouble(paramObj.OrgResult, ref conv))
                    {
                        paramObj.OrgResult = conv;
                    }

                    if (InvariantStrToDouble(paramObj.RefResult, ref conv))
                    {
                        paramObj.RefResult = conv;
                    }

                    param.Add(paramObj);
                }
            }

            return param;
        }

        /// <summary>
        /// All thirteen columns are cast directly, so none may be DBNull. The result columns are
        /// read as strings here and converted afterwards by GetParamObjects.
        /// </summary>
        private void SetParam(ParamObject param, DataRow row)
        {
            if (row != null)
            {
                param.Name = (string)row["Name"];
                param.FullName = (string)row["FullName"];
                param.Result = (string)row["Result"];
                param.OrgResult = (string)row["OrgResult"];
                param.Unit = (string)row["Unit"];
                param.Flag = (ParamFlag)row["Flag"];
                param.OrgFlag = (ParamFlag)row["OrgFlag"];
                param.High = (double)row["High"];
                param.Low = (double)row["Low"];
                param.Comment = (string)row["Comment"];
                param.Status = (ParamObjectStatus)row["Status"];
                param.RefResult = (string)row["RefResult"];
                param.RefFlag = (ParamFlag)row["RefFlag"];
            }
        }

        /// <summary>
        /// Describes the SampleKey column of the test table, used to find the tests of one sample.
        /// </summary>
        private DBFieldInfo GetTestMainField()
        {

            return new DBFieldInfo { Column = relatedSample, DataType = DbType.String, Table = testTable };
        }

        /// <summary>
        /// Loads every test of a sample ordered by AnalyseTime ascending. For each test it fills
        /// the type-specific analyse info, the alarm flags, the Instrument parameters and a
        /// deferred graph loader. Each test costs one more query, for its parameters, on the same
        /// handle.
        /// </summary>
        private List<IConsistencyTest> GetTests(DBOptHandle handle, IConsistencySample sample)
        {
            List<IConsistencyTest> tests = new List<IConsistencyTest>();
            DBFieldInfo dbField = this.GetTestMainField();

            QuerySentence sentenceTable = new QuerySentence("*", dbField.Table);
            DbParameter[] param = new DbParameter[]
            {
                sentenceTable.AddCondition(LogicOptType.And, DBCompareOpt.Equal, dbField, sample.Identifier)
            };
            // Sorting in the query keeps the returned list in analysis order; nothing later
            // reorders it.
            sentenceTable.AddSortOrder("AnalyseTime", DBSortOrder.Asc);

            DataTable result = DBOptService.Find(handle, sentenceTable, param);
            DateTime sampleCreateTime = sample.SampleInfo.CreateTime;
            if (result != null)
            {
                foreach (DataRow row in result.Rows)
                {
                    ConsistencyTest test = new ConsistencyTest(sample, (string)row[testIdColumn]);
                    this.SetConsistencyTest(test, row);
                    // BloodRoutine and SAA both use AnalyseInfo and Crp uses CrpAnalyseInfo; any
                    // other TestType leaves AnalyseInfo unset.
                    switch (test.Type)
                    {
                        case TestType.BloodRoutine:
                            AnalyseInfo analyseInfo = new AnalyseInfo();
                            this.SetAnalyseInfo(analyseInfo, row);
                            test.AnalyseInfo = analyseInfo;
                            break;
                        case TestType.Crp:
                            CrpAnalyseInfo crpAnalyseInfo = new CrpAnalyseInfo();
                            this.SetCrpAnalyseInfo(crpAnalyseInfo, row);
                            test.AnalyseInfo = crpAnalyseInfo;
                            break;
                        case TestType.SAA:
                            AnalyseInfo saaAnalyseInfo = new AnalyseInfo();
                            this.SetSaaAnalyseInfo(saaAnalyseInfo, row);
                            test.AnalyseInfo = saaAnalyseInfo;
                            break;
                    }

                    // Either alarm column may be DBNull, in which case the new AbnormalAlarm keeps
                    // its defaults for that part.
                    AbnormalAlarm flags = new AbnormalAlarm();
                    if (row["QflagsAlarms"] != DBNull.Value)
                    {
                        byte[] buffer = (byte[])row["QflagsAlarms"];
                        flags.SetQflagsAlarms(AbnormalAlarm.ByteToInt32(buffer));
                    }

                    if (row["Alarms"] != DBNull.Value)
                    {
                        byte[] alarmBuffer = (byte[])row["Alarms"];
                        flags.SetAlarms(alarmBuffer);
                    }

                    test.FlagAlarms = flags;

                    test.Parameters = this.GetParamObjects(handle, (string)row[testIdColumn], ParamObjsType.Instrument); //获得参数条目

                    tests.Add(test);

                    // The graph starts with no value and a loader for its zip path, built from the
                    // sample's CreateTime, so the file is read only when the loader runs.
                    string fullZipPicPath = this.GetGraphFullPath(sampleCreateTime, test.Identifier);
                    test.GraphDataInternal = new LightWeight<GraphData>(null, () => this.GetGraphData(fullZipPicPath));
                }
            }

            return tests;
        }

        /// <summary>
        /// Reads the columns shared by every test type; type-specific fields are filled afterwards
        /// by the switch in GetTests.
        /// </summary>
        private void SetConsistencyTest(ConsistencyTest test, DataRow row)
        {
            if (row != null)
            {
                test.Type = (TestType)row["TestType"];
                test.ItemSource = (ItemSource)row["ItemSource"];
                test.SampleID = (string)row["SampleID"];
            }
        }

        /// <summary>
        /// Of the three analyse readers, only this one reads ParaVersion. AnalyseTime, RackID and
        /// TubeID may be DBNull and become null; the other columns must hold values.
        /// </summary>
        private void SetAnalyseInfo(AnalyseInfo analyseInfo, DataRow row)
        {
            if (row != null)
            {
                analyseInfo.InstrumentName = (string)row["InstrumentName"];
                analyseInfo.InstrumentType = (InstrumentType)row["InstrumentType"];
                analyseInfo.InstrumentSerialNo = (string)row["InstrumentSerialNo"];
                analyseInfo.ParaVersion = (ParaVersion)row["ParaVersion"];
                analyseInfo.AnalyseTime = row["AnalyseTime"] is DBNull ? (DateTime?)null : (DateTime?)row["AnalyseTime"];
                analyseInfo.Tester = (string)row["Tester"];
                analyseInfo.BloodMode = (BloodMode)row["BloodMode"];
                analyseInfo.SampleMode = (SampleMode)row["SampleMode"];
                analyseInfo.AnalyseMode = (string)row["AnalyseMode"];
                analyseInfo.RackID = row["RackID"] is DBNull ? (int?)null : (int?)row["RackID"];
                analyseInfo.TubeID = row["TubeID"] is DBNull ? (int?)null : (int?)row["TubeID"];
                analyseInfo.RackCode = (string)row["RackCode"];
                analyseInfo.RackIdentifier = (string)row["RackIdentifier"];
            }
        }

        /// <summary>
        /// Reads the same columns as SetAnalyseInfo except ParaVersion, into a CrpAnalyseInfo.
        /// </summary>
        private void SetCrpAnalyseInfo(CrpAnalyseInfo crpAnalyseInfo, DataRow row)
        {
            if (row != null)
            {
                crpAnalyseInfo.InstrumentName = (string)row["InstrumentName"];
                crpAnalyseInfo.InstrumentType = (InstrumentType)row["InstrumentType"];
                crpAnalyseInfo.InstrumentSerialNo = (string)row["InstrumentSerialNo"];
                crpAnalyseInfo.AnalyseTime = row["AnalyseTime"] is DBNull ? (DateTime?)null : (DateTime?)row["AnalyseTime"];
                crpAnalyseInfo.Tester = (string)row["Tester"];
                crpAnalyseInfo.BloodMode = (BloodMode)row["BloodMode"];
                crpAnalyseInfo.SampleMode = (SampleMode)row["SampleMode"];
                crpAnalyseInfo.AnalyseMode = (string)row["AnalyseMode"];
                crpAnalyseInfo.RackID = row["RackID"] is DBNull ? (int?)null : (int?)row["RackID"];
                crpAnalyseInfo.TubeID = row["TubeID"] is DBNull ? (int?)null : (int?)row["TubeID"];
                crpAnalyseInfo.RackCode = (string)row["RackCode"];
                crpAnalyseInfo.RackIdentifier = (string)row["RackIdentifier"];
            }
        }

        /// <summary>
        /// Reads SAA tests into a plain AnalyseInfo with the same columns as the Crp reader.
        /// ParaVersion is not read, so it keeps its default value.
        /// </summary>
        private void SetSaaAnalyseInfo(AnalyseInfo saaAnalyseInfo, DataRow row)
        {
            if (row != null)
            {
                saaAnalyseInfo.InstrumentName = (string)row["InstrumentName"];
                saaAnalyseInfo.InstrumentType = (InstrumentType)row["InstrumentType"];
                saaAnalyseInfo.InstrumentSerialNo = (string)row["InstrumentSerialNo"];
                saaAnalyseInfo.AnalyseTime = row["AnalyseTime"] is DBNull ? (DateTime?)null : (DateTime?)row["AnalyseTime"];
                saaAnalyseInfo.Tester = (string)row["Tester"];
                saaAnalyseInfo.BloodMode = (BloodMode)row["BloodMode"];
                saaAnalyseInfo.SampleMode = (SampleMode)row["SampleMode"];
                saaAnalyseInfo.AnalyseMode = (string)row["AnalyseMode"];
                saaAnalyseInfo.RackID = row["RackID"] is DBNull ? (int?)null : (int?)row["RackID"];
                saaAnalyseInfo.TubeID = row["TubeID"] is DBNull ? (int?)null : (int?)row["TubeID"];
                saaAnalyseInfo.RackCode = (string)row["RackCode"];
                saaAnalyseInfo.RackIdentifier = (string)row["RackIdentifier"];
            }
        }

        /// <summary>
        /// Maps each sample column to a parameter. IsInvalid, SampleAlertFlags, SampleID and
        /// CreateTime are read through the sample itself, and the rest through SampleInfo. The
        /// Identifier key is added by the caller. These keys must match the column names SetSample
        /// and SetSampleInfo read back.
        /// </summary>
        private Dictionary<string, DbParameter> GetSampleDic(DBFieldInfo dbfield, IConsistencySample consistencySample)
        {
            Dictionary<string, DbParameter> param = new Dictionary<string, DbParameter>
            {
                {"IsInvalid", DataAccess.CreateParameter("@IsInvalid", DbType.Boolean, consistencySample.IsInvalid) },
                {"SampleAlertFlags", DataAccess.CreateParameter("@SampleAlertFlags", DbType.Int32, consistencySample.SampleAlertFlags) }
            };
            Dictionary<string, DbParameter> sampleInfoParams = new Dictionary<string, DbParameter>
            {
                { "SampleID", DataAccess.CreateParameter("@SampleID", DbType.String, consistencySample.SampleID) },
                { "SerialNumber", DataAccess.CreateParameter("@SerialNumber", DbType.String, consistencySample.SampleInfo.SerialNumber) },
                { "CreateTime", DataAccess.CreateParameter("@CreateTime", DbType.DateTime, consistencySample.CreateTime) },
                { "RefGroup", DataAccess.CreateParameter("@RefGroup", DbType.String, consistencySample.SampleInfo.RefGroup) },
                { "ItemType", DataAccess.CreateParameter("@ItemType", DbType.Int32, consistencySample.SampleInfo.ItemType) },
                { "SpecimenType", DataAccess.CreateParameter("@SpecimenType", DbType.String, consistencySample.SampleInfo.SpecimenType) },
                { "SampleTime", DataAccess.CreateParameter("@SampleTime", DbType.DateTime, consistencySample.SampleInfo.SampleTime) },
                { "SubmissionTime", DataAccess.CreateParameter("@SubmissionTime", DbType.DateTime, consistencySample.SampleInfo.SubmissionTime) },
                { "Submiter", DataAccess.CreateParameter("@Submiter", DbType.String, consistencySample.SampleInfo.Submiter) },
                { "IsSuggestRecheck", DataAccess.CreateParameter("@IsSuggestRecheck", DbType.Boolean, consistencySample.SampleInfo.IsSuggestRecheck) }
            };
            // UniteDic merges the two maps; their key sets do not overlap.
            param = BaseRepository.UniteDic(param, sampleInfoParams);
            return param;
        }

        /// <summary>
        /// Builds the test-table column map: common columns, then type-specific analyse columns,
        /// then SampleKey and the two alarm blobs. AnalyseInfo is cast with as to the class for its
        /// type, so it must be that class. A type outside the three known ones gets only the common
        /// columns and SampleKey.
        /// </summary>
        private Dictionary<string, DbParameter> GetTestDic(IConsistencySample sample, IConsistencyTest test)
        {
            Dictionary<string, DbParameter> param = new Dictionary<string, DbParameter>
            {
                {"TestType", DataAccess.CreateParameter("@TestType", DbType.Int32, test.Type)},
                {"ItemSource", DataAccess.CreateParameter("@ItemSource", DbType.Int32, test.ItemSource)},
                {"SampleID", DataAccess.CreateParameter("@SampleID", DbType.String, test.SampleID)}
            };

            Dictionary<string, DbParameter> analyseParams = null;
            switch (test.Type)
            {
                // BloodRoutine is the only type that writes ParaVersion, matching SetAnalyseInfo
                // being the only reader of it.
                case TestType.BloodRoutine:
                    AnalyseInfo cbcdcInfo = test.AnalyseInfo as AnalyseInfo;
                    analyseParams = new Dictionary<string, DbParameter>
                    {
                        {"InstrumentType", DataAccess.CreateParameter("@InstrumentType", DbType.Int32, cbcdcInfo.InstrumentType)},
                        {"InstrumentName", DataAccess.CreateParameter("@InstrumentName", DbType.String, cbcdcInfo.InstrumentName)},
                        {"InstrumentSerialNo", DataAccess.CreateParameter("@InstrumentSerialNo", DbType.String, cbcdcInfo.InstrumentSerialNo)},
                        {"ParaVersion", DataAccess.CreateParameter("@ParaVersion", DbType.String, cbcdcInfo.ParaVersion)},
                        {"AnalyseTime", DataAccess.CreateParameter("@AnalyseTime", DbType.DateTime, cbcdcInfo.AnalyseTime)},
                        {"Tester", DataAccess.CreateParameter("@Tester", DbType.String, cbcdcInfo.Tester)},
                        {"BloodMode", DataAccess.CreateParameter("@BloodMode", DbType.Int32, cbcdcInfo.BloodMode)},
                        {"SampleMode", DataAccess.CreateParameter("@SampleMode", DbType.Int32, cbcdcInfo.SampleMode)},
                        {"AnalyseMode", DataAccess.CreateParameter("@AnalyseMode", DbType.String, cbcdcInfo.AnalyseMode)},
                        {"RackID", DataAccess.CreateParameter("@RackID", DbType.Int32, cbcdcInfo.RackID)},
                        {"TubeID", DataAccess.CreateParameter("@TubeID", DbType.Int32, cbcdcInfo.TubeID)},
                        {"RackCode", DataAccess.CreateParameter("@RackCode", DbType.String, cbcdcInfo.RackCode)},
                        {"RackIdentifier", DataAccess.CreateParameter("@RackIdentifier", DbType.String, cbcdcInfo.RackIdentifier)},
                    };
                    param = BaseRepository.UniteDic(param, analyseParams);
                    break;
                case TestType.Crp:
                    CrpAnalyseInfo crpInfo = test.AnalyseInfo as CrpAnalyseInfo;
                    analyseParams = new Dictionary<string, DbParameter>
                    {
                        {"InstrumentType", DataAccess.CreateParameter("@InstrumentType", DbType.Int32, crpInfo.InstrumentType)},
                        {"InstrumentName", DataAccess.CreateParameter("@InstrumentName", DbType.String, crpInfo.InstrumentName)},
                        {"InstrumentSerialNo", DataAccess.CreateParameter("@InstrumentSerialNo", DbType.String, crpInfo.InstrumentSerialNo)},
                        {"AnalyseTime", DataAccess.CreateParameter("@AnalyseTime", DbType.DateTime, crpInfo.AnalyseTime)},
                        {"Tester", DataAccess.CreateParameter("@Tester", DbType.String, crpInfo.Tester)},
                        {"BloodMode", DataAccess.CreateParameter("@BloodMode", DbType.Int32, crpInfo.BloodMode)},
                        {"SampleMode", DataAccess.CreateParameter("@SampleMode", DbType.Int32, crpInfo.SampleMode)},
                        {"AnalyseMode", DataAccess.CreateParameter("@AnalyseMode", DbType.String, crpInfo.AnalyseMode)},
                        {"RackID", DataAccess.CreateParameter("@RackID", DbType.Int32, crpInfo.RackID)},
                        {"TubeID", DataAccess.CreateParameter("@TubeID", DbType.Int32, crpInfo.TubeID)},
                        {"RackCode", DataAccess.CreateParameter("@RackCode", DbType.String, crpInfo.RackCode)},
                        {"RackIdentifier", DataAccess.CreateParameter("@RackIdentifier", DbType.String, crpInfo.RackIdentifier)},
                    };
                    param = BaseRepository.UniteDic(param, analyseParams);
                    break;
                case TestType.SAA:
                    AnalyseInfo saaInfo = test.AnalyseInfo as AnalyseInfo;
                    analyseParams = new Dictionary<string, DbParameter>
                    {
                        {"InstrumentType", DataAccess.CreateParameter("@InstrumentType", DbType.Int32, saaInfo.InstrumentType)},
                        {"InstrumentName", DataAccess.CreateParameter("@InstrumentName", DbType.String, saaInfo.InstrumentName)},
                        {"InstrumentSerialNo", DataAccess.CreateParameter("@InstrumentSerialNo", DbType.String, saaInfo.InstrumentSerialNo)},
                        {"AnalyseTime", DataAccess.CreateParameter("@AnalyseTime", DbType.DateTime, saaInfo.AnalyseTime)},
                        {"Tester", DataAccess.CreateParameter("@Tester", DbType.String, saaInfo.Tester)},
                        {"BloodMode", DataAccess.CreateParameter("@BloodMode", DbType.Int32, saaInfo.BloodMode)},
                        {"SampleMode", DataAccess.CreateParameter("@SampleMode", DbType.Int32, saaInfo.SampleMode)},
                        {"AnalyseMode", DataAccess.CreateParameter("@AnalyseMode", DbType.String, saaInfo.AnalyseMode)},
                        {"RackID", DataAccess.CreateParameter("@RackID", DbType.Int32, saaInfo.RackID)},
                        {"TubeID", DataAccess.CreateParameter("@TubeID", DbType.Int32, saaInfo.TubeID)},
                        {"RackCode", DataAccess.CreateParameter("@RackCode", DbType.String, saaInfo.RackCode)},
                        {"RackIdentifier", DataAccess.CreateParameter("@RackIdentifier", DbType.String, saaInfo.RackIdentifier)},
                    };
                    param = BaseRepository.UniteDic(param, analyseParams);
                    break;
            }

            param.Add(relatedSample, DataAccess.CreateParameter("@" + relatedSample, DbType.String, sample.Identifier));
            // For the three known types FlagAlarms must be set, since both blobs are read from it.
            if (TestType.BloodRoutine == test.Type || TestType.Crp == test.Type || TestType.SAA == test.Type)
            {
                param.Add(alarmsColumn, DataAccess.CreateParameter("@" + alarmsColumn, DbType.Binary, test.FlagAlarms.InternalAlarms));
                param.Add(qflagsAlarmsColumn, DataAccess.CreateParameter("@" + qflagsAlarmsColumn, DbType.Binary, test.FlagAlarms.InternalQflags));
            }
            return param;
        }

        /// <summary>
        /// Column map for one parameter row; TestKey and Type are added by FillParamObjsToSnapshot.
        /// The result columns are written as strings, doubles having been converted just before
        /// this call.
        /// </summary>
        private Dictionary<string, DbParameter> GetParamDic(ParamObject param)
        {
            return new Dictionary<string, DbParameter>
            {
                { "Name", DataAccess.CreateParameter("@Name", DbType.String, param.Name) },
                { "FullName", DataAccess.CreateParameter("@FullName", DbType.String, param.FullName) },
                { "Result", DataAccess.CreateParameter("@Result", DbType.String, param.Result) },
                { "OrgResult", DataAccess.CreateParameter("@OrgResult", DbType.String, param.OrgResult) },
                { "Unit", DataAccess.CreateParameter("@Unit", DbType.String, param.Unit) },
                { "Flag", DataAccess.CreateParameter("@Flag", DbType.String, param.Flag) },
                { "OrgFlag", DataAccess.CreateParameter("@OrgFlag", DbType.String, param.OrgFlag) },
                { "High", DataAccess.CreateParameter("@High", DbType.Double, param.High) },
                { "Low", DataAccess.CreateParameter("@Low", DbType.Double, param.Low) },
                { "Comment", DataAccess.CreateParameter("@Comment", DbType.String, param.Comment) },
                { "Status", DataAccess.CreateParameter("@Status", DbType.Int32, param.Status) },
                { "RefResult", DataAccess.CreateParameter("@RefResult", DbType.String, param.RefResult) },
                { "RefFlag", DataAccess.CreateParameter("@RefFlag", DbType.Int32, param.RefFlag) }
            };
        }
        #endregion // private

        #region Pic Action

        /// <summary>
        /// Deletes the graph file of each test id in DeleteTestID, under the folder for the
        /// sample's create date. The &amp;= keeps going after a failed delete, and the result is
        /// false if any one failed. An empty list gives true.
        /// </summary>
        internal bool DeleteGraph(IConsistencySample sample, ConsistencySampleModifiedInfo modifiedInfo)
        {
            if (null == sample)
            {
                throw new ArgumentNullException("sample");
            }

            if (null == modifiedInfo)
            {
                throw new ArgumentNullException("modifiedInfo");
            }

            bool ret = true;
            foreach (var item in modifiedInfo.DeleteTestID)
            {
                ret &= this.DeleteGraphData(sample.SampleInfo.CreateTime, item);
            }

            return ret;
        }

        #endregion  // end pic action

        /// <summary>
        /// dispose object
        /// </summary>
        public void Dispose()
        {
            // Releases the graphic cache once, then calls GC.SuppressFinalize as in the standard
            // dispose pattern.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the disposing path does any work, and a second call returns early because
        /// isDisposed is already true. The LRU pool and database handles are not touched here.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposing || this.isDisposed)
            {
                return;
            }

            if (null != this.sampleGraphicCache)
            {
                this.sampleGraphicCache.Dispose();
                this.sampleGraphicCache = null;
            }

            this.isDisposed = true;
        }
    } // end class
} // end namespace
