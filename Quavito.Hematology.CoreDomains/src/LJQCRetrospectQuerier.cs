/*
 * Keeps a process-wide, in-memory cache of QC batch channels that already have recorded points,
 * and answers lookups from that cache. Initialize builds the connection string, subscribes to the
 * repository's batch add and update events, and starts a background load. The load reads the
 * active batches from the database and groups them by instrument serial number and then by
 * instrument QC channel type. Each later repository event starts another full reload, and every
 * reload replaces the cache as a whole under the instance lock. Initialize must run before
 * QueryRetrospects. Only the first query after Initialize waits for the pending load.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.DataBaseService;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CoreDomains
{
    public class LJQCRetrospectQuerier : DisposableObjectBase
    {
        /// <summary>
        /// Private, so the static instance is the only object of this type.
        /// </summary>
        private LJQCRetrospectQuerier()
        {
        }

        public static LJQCRetrospectQuerier Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Set by Initialize and reset to null by Uninitialize.
        /// </summary>
        internal ILJQCBatchRepository Repository
        {
            get
            {
                return this.repository;
            }
        }

        internal string ConnectionString
        {
            get
            {
                // Read under the same lock that Initialize and Uninitialize use when they write
                // the field.
                lock (this)
                {
                    return this.connectionString;
                }
            }
        }

        /// <summary>
        /// Throws for an empty path, a null password or a null repository; an empty password is
        /// accepted. Returns false, leaving the connection and repository unchanged, when a
        /// non-empty connection string shows an earlier Initialize. Returns true once the load has
        /// been queued, not once it has finished.
        /// </summary>
        public bool Initialize(string dbpath, string password, ILJQCBatchRepository qcbatchRepository)
        {
            if (string.IsNullOrEmpty(dbpath))
            {
                throw new ArgumentNullException("dbpath");
            }

            if (password == null)
            {
                throw new ArgumentNullException("password");
            }

            if (qcbatchRepository == null)
            {
                throw new ArgumentNullException("qcbatchRepository");
            }

            bool isAlreadyInitialized = false;
            bool isSuccess = false;
            try
            {
                lock (this)
                {
                    // Set before the already-initialized check, so even a rejected call makes the
                    // next query wait for the current load.
                    this.isInitialState = true;
                    isAlreadyInitialized = !string.IsNullOrEmpty(this.connectionString);
                    if (isAlreadyInitialized)
                    {
                        return false;
                    }

                    this.connectionString = GenerateConnectionString(dbpath, password);
                    this.repository = qcbatchRepository;
                    // From here on, any batch added or updated in the repository rebuilds the
                    // cache through OnRepositoryBatchUpdated.
                    this.RegisterRepositoryEvents(this.repository);
                   
                    this.Load();
                    isSuccess = true;
                    return true;
                }
            }
            finally
            {
                // Runs on both return paths and when Load throws; the argument checks above throw
                // before this try is entered.
                GenericLogger<TraceLogger>.RecordInfo("LJQCBatchesQuerier.Initialize:finished, dbpath is {0}, samplesRepository is {1}, isAlreadyInitialized is {2}, isSuccess is {3}.", dbpath, qcbatchRepository, isAlreadyInitialized, isSuccess);
            }
        }

        /// <summary>
        /// Can be called when not initialized: an empty connection string logs isInitialized as
        /// false, and the null repository is skipped by UnregisterRepositoryEvents. The cache keeps
        /// its last contents, so queries go on answering from it.
        /// </summary>
        public void Uninitialize()
        {
            bool isInitialized = false;
            try
            {
                lock (this)
                {
                    isInitialized = !string.IsNullOrEmpty(this.connectionString);

                    this.connectionString = string.Empty;
                    this.UnregisterRepositoryEvents(this.repository);
                    this.repository = null;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("LJQCBatchesQuerier.Uninitialize:finished, isInitialized is {0}.", isInitialized);
            }
        }

        /// <summary>
        /// Returns a new list of cached entries for the serial number and QC channel type whose
        /// count channel equals countChannel and that pass the expiry check. It returns an empty
        /// list when serialNo is null or empty, or when the cache has no entry for that serial and
        /// channel type. The items are the same objects held in the cache.
        /// </summary>
        public List<LJQCRetrospect> QueryRetrospects(string serialNo, CountChannelType countChannel, DateTime? analyseTime, InstrumentQCChannelType qcChannelType)
        {
            // Blocks only on the first query after Initialize, so that call does not see an empty
            // cache. Later queries do not wait for reloads started by events and read the previous
            // cache until the new one is swapped in.
            if (isInitialState)
            {
                WaitForLoadComplete();
                isInitialState = false;
            }

            List<LJQCRetrospect> ret = new List<LJQCRetrospect>();
            bool isSuccess = false;

            try
            {
                lock (this)
                {
                    if (!string.IsNullOrEmpty(serialNo)
                        && ljQCRetrospectCache != null
                        && ljQCRetrospectCache.ContainsKey(serialNo)
                        && ljQCRetrospectCache[serialNo].ContainsKey(qcChannelType))
                    {
                        var list = ljQCRetrospectCache[serialNo][qcChannelType];
                        foreach (var item in list)
                        {
                            if (item.CountChannel == countChannel)
                            {
                                if (IsInExpirationDate(item.ValidDate, analyseTime))
                                {
                                    ret.Add(item);
                                }
                            }
                        }
                    }

                    return new List<LJQCRetrospect>(ret);
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "LJQCRetrospect.QueryRetrospects:finished, ret is {0}, Retrospects Count is {1}, querySummariesSuccess is {2}.", ret, ret.Count, isSuccess);
            }
        }

        /// <summary>
        /// Both null counts as in date, and exactly one null counts as out. Otherwise only the date
        /// parts are compared, so an entry stays valid through its whole valid-date day. An entry
        /// whose valid date is day D matches an analysis at any time on day D but not on day D+1.
        /// </summary>
        private static bool IsInExpirationDate(DateTime? validDate, DateTime? analyseTime)
        {
            if (validDate == null && analyseTime == null)
            {
                return true;
            }
            if (validDate == null || analyseTime == null)
            {
                return false;
            }
            DateTime etime = (DateTime)validDate;
            return etime.Date >= analyseTime.Value.Date;
        }

        /// <summary>
        /// Queues QueryAll with the current connection string and replaces StateAsyncResult, so
        /// WaitForLoadComplete waits on the most recently queued load.
        /// </summary>
        private void Load()
        {
            this.StateAsyncResult = this.asyncRunner.RunAsync(() => this.QueryAll(this.connectionString));
        }

        internal void WaitForLoadComplete()
        {
            // Returns at once when no load has been queued or the latest one has already
            // completed.
            if (this.StateAsyncResult != null && !this.StateAsyncResult.IsCompleted)
            {
                GenericLogger<TraceLogger>.RecordInfo("Begin WaitForLoadRetrospectsComplete");
                WaitHandle.WaitAny(new[] { this.StateAsyncResult.AsyncWaitHandle });
                GenericLogger<TraceLogger>.RecordInfo("End WaitForLoadRetrospectsComplete");
            }
        }

        /// <summary>
        /// Maps one row of QueryAll's batch and channel join onto a retrospect; the column names
        /// are the aliases in that SELECT. Any non-critical parse failure is logged and yields
        /// null, which QueryAll skips. CountDate is not set here; QueryAll fills it in afterwards.
        /// </summary>
        private LJQCRetrospect ToLJQCRetrospect(DataRow row)
        {
            LJQCRetrospect retroSpect = new LJQCRetrospect();
            try
            {
                retroSpect.BatchNo = int.Parse(row["BatchNo"].ToString());//批号
                retroSpect.LotNo = row["MaterialLotNo"].ToString();//质控品批号
                retroSpect.CountChannel = (CountChannelType)(int.Parse(row["Type"].ToString()));//计数通道
                retroSpect.Level = (QCMaterialLevel)(int.Parse(row["MaterialLevel"].ToString()));//质控品水平
                retroSpect.ValidDate = DateTime.Parse(row["MaterialValidDate"].ToString());//失效期
                retroSpect.Source = (QCMaterialSource)(int.Parse(row["MaterialSource"].ToString()));//质控品来源
                retroSpect.SampleMode = (SampleMode)(int.Parse(row["SampleMode"].ToString()));//样本模式
                retroSpect.BloodMode = (BloodMode)(int.Parse(row["BloodMode"].ToString()));//血液模式
                retroSpect.AnalyzeMode = row["AnalyzeMode"].ToString();     //分析模式
                retroSpect.Operator = row["InputPerson"].ToString();//录入人
                return retroSpect;
            }
            catch (Exception ex)
            {
                GenericLogger<TraceLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return null;
            }
        }

        /// <summary>
        /// Builds a new cache from three kinds of query: batches joined with channels, all points,
        /// and one test per kept channel. It returns true when the batch query returned a table,
        /// even an empty one. After a non-critical exception it returns false before the swap, so
        /// the previous cache stays in place.
        /// </summary>
        private bool QueryAll(string connectionString)
        {
            Stopwatch sw = new Stopwatch();
            DataTable qc = null;
            bool isSuccess = false;
            try
            {
                sw.Start();

                // Returns one row per batch and channel pair, for batches whose State column is 1.
                string sqlString= "SELECT Batch.Identifier AS Identifier, Batch.BatchNo AS BatchNo, Batch.MaterialLotNo AS MaterialLotNo, Batch.MaterialValidDate AS MaterialValidDate, Batch.MaterialLevel AS MaterialLevel, Batch.MaterialSource AS MaterialSource, Batch.State AS State, Batch.InputPerson AS InputPerson, Batch.SampleID AS SampleID, Batch.SampleMode AS SampleMode, Batch.BloodMode AS BloodMode, Batch.AnalyzeMode AS AnalyzeMode, Batch.InstrumentQCChannelType AS InstrumentQCChannelType, Channel.Type AS Type, Batch.InstrumentSerialNo AS InstrumentSerialNo, Channel.Identifier AS ChannelIdentifier FROM LJQCBatch as Batch,LJQCBatchChannel AS Channel WHERE Batch.Identifier=Channel.BatchKey AND Batch.State =" + 1;
                qc = DBOptService.SingleFind(connectionString, sqlString);
                List<DataRow> qcRows = GetRows(qc);

                //找出血球仪上有位点数据的批
                Dictionary<string, Dictionary<InstrumentQCChannelType, List<LJQCRetrospect>>> retrospectsCache = new Dictionary<string, Dictionary<InstrumentQCChannelType, List<LJQCRetrospect>>>();
                if (qcRows != null)
                {
                    // All points are loaded once and ordered by Time, so the last match for a
                    // channel is its latest point.
                    string s = "SELECT ChannelKey,Identifier FROM LJQCBatchPoint ORDER BY Time";
                    DataTable pointt = DBOptService.SingleFind(connectionString, s);
                    List<DataRow> pointRows = GetRows(pointt);

                    foreach (DataRow row in qcRows)
                    {
                        // These two values are parsed outside ToLJQCRetrospect. A bad value here
                        // therefore throws into the outer catch and abandons the whole load,
                        // rather than just skipping the row.
                        InstrumentQCChannelType instrumentChannelType = (InstrumentQCChannelType)int.Parse(row["InstrumentQCChannelType"].ToString());
                        string serialNo = row["InstrumentSerialNo"].ToString();
                        LJQCRetrospect retrospect = this.ToLJQCRetrospect(row);

                        // A row is kept only when it parsed, its analyze mode allows its count
                        // channel, and its channel has at least one point.
                        if (retrospect != null
                            && this.IsAnalyseModeCountChannelMatch(retrospect)
                            && pointRows != null
                            && pointRows.Exists(p => p["ChannelKey"].ToString() == row["ChannelIdentifier"].ToString()))
                        {
                            // Exists above guarantees a match, so Last finds the channel's latest
                            // point rather than throwing.
                            DataRow pointRow = pointRows.Last(p => p["ChannelKey"].ToString() == row["ChannelIdentifier"].ToString());
                            if (pointRow != null)
                            {
                                // Embedded double quotes are doubled so the point key stays inside
                                // the quoted literal. LIMIT 1 without ORDER BY takes whichever
                                // matching test the database returns first.
                                string sql = "SELECT TestTime FROM LJQCBatchTest WHERE PointKey=\"" + pointRow["Identifier"].ToString().Replace("\"", "\"\"") + "\" LIMIT 1";
                                DataTable dt = DBOptService.SingleFind(connectionString, sql);
                                List<DataRow> testRows = GetRows(dt);
                                // When the point has no test, CountDate keeps its default value,
                                // but the entry is still cached.
                                if (testRows != null && testRows.Count > 0)
                                {
                                    retrospect.CountDate = DateTime.Parse(testRows[0]["TestTime"].ToString());
                                }

                                if (!retrospectsCache.ContainsKey(serialNo))
                                {
                                    retrospectsCache[serialNo] = new Dictionary<InstrumentQCChannelType, List<LJQCRetrospect>>();
                                }
                                if (!retrospectsCache[serialNo].ContainsKey(instrumentChannelType))
                                {
                                    retrospectsCache[serialNo][instrumentChannelType] = new List<LJQCRetrospect>();
                                }

                                retrospectsCache[serialNo][instrumentChannelType].Add(retrospect);
                            }
                        }
                    }
                }

                // The finished dictionary is published in one assignment under the lock, so
                // queries see either the old cache or the new one, never a partly built one.
                lock (this)
                {
                    this.ljQCRetrospectCache = retrospectsCache;
                }

                isSuccess = qc != null;
                return isSuccess;
            }
            catch (Exception exce)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(exce);
                if (ExceptionHelper.IsCritialException(exce))
                {
                    throw;
                }
                return false;
            }
            finally
            {
                sw.Stop();
                GenericLogger<TraceLogger>.RecordInfo("LJQCRetrospectyQuerier.QueryAll cost {0} ms", sw.ElapsedMilliseconds);
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "LJQCRetrospectQuerier.QueryAll:fail,ret is {0}.", qc);
            }
        }

        /// <summary>
        /// A null retrospect counts as a match. An analyze mode missing from
        /// AnalyzeModeWords.AnalyseModeCountChannelMap gets an empty channel list, so it never
        /// matches.
        /// </summary>
        private bool IsAnalyseModeCountChannelMatch(LJQCRetrospect retrospect)
        {
            if (retrospect == null)
            {
                return true;
            }
            string analyseMode = retrospect.AnalyzeMode;
            CountChannelType countChannel = retrospect.CountChannel;
            var matchChannels = AnalyzeModeWords.AnalyseModeCountChannelMap.ContainsKey(analyseMode) ? AnalyzeModeWords.AnalyseModeCountChannelMap[analyseMode] : new CountChannelType[] { };
            return matchChannels.Contains(countChannel);
        }

        /// <summary>
        /// Returns null for a null table and an empty list for a table with no rows. This lets
        /// callers tell a failed query apart from an empty result.
        /// </summary>
        private static List<DataRow> GetRows(DataTable table)
        {
            if (table == null)
            {
                return null;
            }
            List<DataRow> rows = new List<DataRow>();
            foreach (DataRow row in table.Rows)
            {
                rows.Add(row);
            }
            return rows;
        }

        private static string GenerateConnectionString(string dbpath,string password)
        {
            return DataAccess.CreateConnStr(dbpath, password, true, SynchronizationModes.Off);
        }

        /// <summary>
        /// Unsubscribing first stops repeated registration with the same repository from attaching
        /// the handler twice. Both events go to the same handler.
        /// </summary>
        private void RegisterRepositoryEvents(ILJQCBatchRepository reps)
        {
            this.UnregisterRepositoryEvents(reps);
            bool isSuccess = false;
            try
            {
                if (reps == null)
                {
                    return;
                }
                reps.BatchAdded += this.OnRepositoryBatchUpdated;
                reps.BatchUpdated += this.OnRepositoryBatchUpdated;
                isSuccess = true;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "LJQCBatchesQuerier.RegisterRepositoryEvents:fail, reps is {0}.", reps);
            }
        }

        private void UnregisterRepositoryEvents(ILJQCBatchRepository reps)
        {
            bool isSuccess = false;
            try
            {
                if (reps == null)
                {
                    return;
                }
                reps.BatchAdded -= this.OnRepositoryBatchUpdated;
                reps.BatchUpdated -= this.OnRepositoryBatchUpdated;
                isSuccess = true;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "LJQCBatchesQuerier.UnregisterRepositoryEvents:fail, reps is {0}.", reps);
            }
        }

        /// <summary>
        /// Every add or update reloads the whole cache, whichever batch changed; the event's batch
        /// is only logged.
        /// </summary>
        private void OnRepositoryBatchUpdated(object sender, QCBatchRepositoryEventArgs<ILJQCBatch> e)
        {
            ILJQCBatch batch=null;
            try
            {
                batch = e.Batch;
                this.Load();
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("LJQCRetrospectQuerier.OnRepositoryBatchUpdated: QCBatch is {0}", batch);
            }
        }

        protected override void Dispose(bool isDisposing)
        {
            // Disposing the runner ends background loading; the field is then null.
            if (this.asyncRunner != null)
            {
                this.asyncRunner.Dispose();
                this.asyncRunner = null;
            }
            base.Dispose(isDisposing);
        }
        //Members.
        private static LJQCRetrospectQuerier instance = new LJQCRetrospectQuerier();
        /// <summary>
        /// Maps serial number to instrument QC channel type to retrospects. QueryAll replaces it as
        /// a whole, and it is not changed after being published.
        /// </summary>
        private Dictionary<string, Dictionary<InstrumentQCChannelType, List<LJQCRetrospect>>> ljQCRetrospectCache = new Dictionary<string, Dictionary<InstrumentQCChannelType, List<LJQCRetrospect>>>();
        private ILJQCBatchRepository repository;
        private string connectionString = string.Empty;

        /// <summary>
        /// Handle of the most recently queued load, which WaitForLoadComplete waits on.
        /// </summary>
        private IAsyncResult StateAsyncResult;
        private AsyncTaskSequentialRunner asyncRunner = new AsyncTaskSequentialRunner(true);
        /// <summary>
        /// True from Initialize until the first QueryRetrospects call has waited for the load.
        /// </summary>
        private bool isInitialState = false;
    }
}
