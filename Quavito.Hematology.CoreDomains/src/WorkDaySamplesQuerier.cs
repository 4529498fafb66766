/*
 * Keeps an in-memory list of sample summaries for one work day and answers sample-tab, count,
 * urgent and same-rack or same-tube queries from it. Initialize must run first: it stores the
 * connection string and subscribes to the repository's add, update and delete events. Refresh then
 * replaces the work day, clears the cached summaries and the rack map, and reads the day's Sample
 * rows LEFT JOINed to their Test rows. It merges those rows into one summary per sample
 * identifier, rebuilds the rack map, starts the loader and raises Refreshed. From then on the
 * repository events keep the list current through the NotifySample methods. The work day,
 * connection string, summaries and rack map are guarded by locking on the instance.
 */
namespace Quavito.Hematology.CoreDomains
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Linq;
    using Quavito.Hematology.CommonTypes;
    using Quavito.Hematology.ConfigService;
    using Quavito.Hematology.DataBaseService;
    using Quavito.Hematology.Logger;
    using Quavito.Hematology.Utility;

    /// <summary>
    /// 用来查询工作日的样本简要信息
    /// </summary>
    public class WorkDaySamplesQuerier : IWorkDaySamplesQuerier
    {
        #region Fields
        /// <summary>
        /// 比较参数获取器
        /// </summary>
        public CompareParametersFunc CompareParameterGetter;

        // 工作日样本查询器
        private static WorkDaySamplesQuerier instance = new WorkDaySamplesQuerier();

        // 样本比较方式
        private static Dictionary<SampleOrderField, SampleSummaryComparer.ComparisonWithParameter<SampleSummary>> compareFunctions
            = CollectionAdditory.CreateDictionary<SampleOrderField, SampleSummaryComparer.ComparisonWithParameter<SampleSummary>>(
                SampleOrderField.Time, new SampleSummaryComparer.ComparisonWithParameter<SampleSummary>(SampleSummaryComparer.CompareTime),
                SampleOrderField.SampleId, new SampleSummaryComparer.ComparisonWithParameter<SampleSummary>(SampleSummaryComparer.CompareSampleID),
                SampleOrderField.SerialNo, new SampleSummaryComparer.ComparisonWithParameter<SampleSummary>(SampleSummaryComparer.CompareSerialNo),
                SampleOrderField.TubePos, new SampleSummaryComparer.ComparisonWithParameter<SampleSummary>(SampleSummaryComparer.CompareTubePosition),
                SampleOrderField.PatientID, new SampleSummaryComparer.ComparisonWithParameter<SampleSummary>(SampleSummaryComparer.ComparePatientID),
                SampleOrderField.PatientName, new SampleSummaryComparer.ComparisonWithParameter<SampleSummary>(SampleSummaryComparer.ComparePatientName),
                SampleOrderField.InstrumentName, new SampleSummaryComparer.ComparisonWithParameter<SampleSummary>(SampleSummaryComparer.CompareInstrumentName));

        // 各种报告类型用于拷贝报告状态和报告审核状态的数据库列名
        private static Dictionary<ReportType, ReportSummarySchema> ReportSummarySchemas
            = CollectionAdditory.CreateDictionary<ReportType, ReportSummarySchema>(
                ReportType.BloodRoutine, new ReportSummarySchema
                {
                    ColumnState = "SampleState",
                    ColumnAuditState = "SampleAuditState",
                    ColumnTatState = "SampleTATState"
                },
               ReportType.HbA1c, new ReportSummarySchema
               {
                   ColumnState = "A1cReportState",
                   ColumnAuditState = "A1cReportAuditState",
                   ColumnTatState = "A1cReportTatState"
               });

        // 待审核或未完成的样本状态值
        private static readonly int[] WaitForAuditedOrUnCompletedStates = { 4, 5, 10 };

        // 工作日的以连接字符串
        private string connectionString = string.Empty;

        // 工作日
        private WorkDay workday = new WorkDay(TimeSpan.Zero, DateTime.MinValue); // 现在工作日

        // 样本仓库
        private ISampleRepository repository;

        // 样本摘要使用的工作日加载工具，关联An5000和服务器等加载样本摘要
        private IWorkDaySamplesQuerierLoader workDaySamplesQuerierLoader;

        // 样本摘要
        private List<SampleSummary> summaries = new List<SampleSummary>();

        // 架子摘要
        private Dictionary<string, RackSummary> rackSummariesMap = new Dictionary<string, RackSummary>();

        // 是否直传
        private bool directTransmit;
        #endregion

        #region Initializations
        /// <summary>
        /// Prevents a default instance of the <see cref="WorkDaySamplesQuerier" /> class from being created.
        /// </summary>
        protected WorkDaySamplesQuerier()
        {
            // A missing ServerTransmitConfig gives false here. Refresh and the NotifySample
            // methods read the config again on each call and treat a missing one as true.
            var tmpTransmitInfo = ConfigProvider.ReadConfig<ServerTransmitConfig>();
            this.directTransmit = tmpTransmitInfo == null ? false : tmpTransmitInfo.TransmitInfo.DirectTransmit;
            // The loader is given this instance. Refresh starts it after a successful load, and
            // Uninitialize stops it.
            this.workDaySamplesQuerierLoader = new WorkDaySamplesQuerierLoader(this);
        }
        #endregion

        #region Public Events
        /// <summary>
        /// Occurs when the summaries is refreshed.
        /// </summary>
        public event EventHandler Refreshed;

        /// <summary>
        /// Occurs when a new sample has been added and notified to the querier.
        /// </summary>
        public event EventHandler<WorkDaySamplesQuerierModifiedEventArgs> SampleAdded;

        /// <summary>
        /// Occurs when a sample has been updated and notified to the querier.
        /// </summary>
        public event EventHandler<WorkDaySamplesQuerierModifiedEventArgs> SampleUpdated;

        /// <summary>
        /// Occurs when a sample has been removed and notified to the querier.
        /// </summary>
        public event EventHandler<WorkDaySamplesQuerierModifiedEventArgs> SampleRemoved;
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets the only instance of WorkDaySampleQuerier.
        /// </summary>
        public static IWorkDaySamplesQuerier Instance
        {
            get
            {
                // The instance is created by a static field initializer, so every caller shares
                // the same cache and the same lock object.
                return instance;
            }
        }
        #endregion

        #region Internal Properties
        /// <summary>
        /// This is empty until Initialize runs and is emptied again by Uninitialize, so a non-empty
        /// value marks the querier as initialized.
        /// </summary>
        internal string ConnectionString
        {
            get
            {
                lock (this)
                {
                    return this.connectionString;
                }
            }
        }

        /// <summary>
        /// This is read without the lock and is null before Initialize and after Uninitialize.
        /// Callers such as GetSample check for null before using it.
        /// </summary>
        internal ISampleRepository Repository
        {
            get
            {
                return this.repository;
            }
        }

        /// <summary>
        /// The getter returns a new list and the setter stores a new list, so outside code cannot
        /// add to or remove from the cached list itself. The SampleSummary objects inside are still
        /// shared.
        /// </summary>
        internal List<SampleSummary> Summaries
        {
            get
            {
                lock (this)
                {
                    return new List<SampleSummary>(this.summaries);
                }
            }
            set
            {
                lock (this)
                {
                    this.summaries = new List<SampleSummary>(value);
                }
            }
        }

        /// <summary>
        /// Rack summaries are stored in a map keyed by RackIdentifier. The getter returns a
        /// snapshot of the map's values.
        /// </summary>
        internal List<RackSummary> RackSummaries
        {
            get
            {
                lock (this)
                {
                    return new List<RackSummary>(this.rackSummariesMap.Select(r => r.Value));
                }
            }
            set
            {
                lock (this)
                {
                    var rackSumaries = new List<RackSummary>(value);
                    // ToDictionary throws on a null or repeated RackIdentifier, so the assigned
                    // sequence must hold one rack summary per identifier.
                    this.rackSummariesMap = rackSumaries.ToDictionary(r => r.RackIdentifier);
                }
            }
        }

        #endregion

        #region IWorkDaySamplesQuerierAndRepository
        /// <summary>
        /// Gets query workday.
        /// </summary>
        public WorkDay Workday
        {
            get
            {
                lock (this)
                {
                    // Callers get a clone, so changing the returned WorkDay cannot alter the day
                    // the cache was loaded for.
                    return (WorkDay)this.workday.Clone();
                }
            }
        }

        /// <summary>
        /// Gets a value for directTransmit
        /// </summary>
        protected virtual bool DirectTransmit
        {
            // This is set in the constructor and overwritten by OnConfigProviderConfigUpdated
            // whenever a ServerTransmitConfig is published.
            get
            {
                return this.directTransmit;
            }
        }

        /// <summary>
        /// Convert to string.
        /// </summary>
        /// <returns>
        /// The string for debug.
        /// </returns>
        public override string ToString()
        {
            // This reads Workday through the locking property, so formatting takes the lock
            // briefly.
            return string.Format(System.Globalization.CultureInfo.CurrentCulture,
                "WorkDaySampleQuerier(WorkDay={0})",
                this.Workday);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Initialize the querier.
        /// </summary>
        /// <param name="dbpath">A path of workday samples datu base.</param>
        /// <param name="password">A password of access workday samples database.</param>
        /// <param name="samplesRepository">An optional sample repository.</param>
        /// <returns>True if successed to initialize, false otherwise.</returns>
        public bool Initialize(string dbpath, string password, ISampleRepository samplesRepository)
        {
            // An empty path is rejected as well as a null one. An empty password is accepted, and
            // only a null password is rejected.
            if (string.IsNullOrEmpty(dbpath))
            {
                throw new ArgumentNullException("dbpath");
            }

            if (password == null)
            {
                throw new ArgumentNullException("password");
            }

            if (samplesRepository == null)
            {
                throw new ArgumentNullException("samplesRepository");
            }

            #region Locked
            // These flags exist so the finally block can log how the call ended, including the
            // early return for a second call.
            bool alreadyInitialized = false;
            bool initialized = false;
            try
            {
                lock (this)
                {
                    alreadyInitialized = !string.IsNullOrEmpty(this.connectionString);
                    // A second Initialize without Uninitialize returns false. It keeps the first
                    // connection string and repository and does not register handlers again.
                    if (alreadyInitialized)
                    {
                        initialized = false;
                        return false;
                    }

                    // The connection string and repository are set inside the same lock, so
                    // readers never see one without the other.
                    this.connectionString = GenerateConnectionString(dbpath, password);
                    this.repository = samplesRepository;
                    // RegisterRepositoryEvents removes any existing handlers before adding them,
                    // so the repository and config events reach this instance once.
                    this.RegisterRepositoryEvents(this.repository);

                    initialized = true;
                    return true;
                }
            }
            finally
            {
                TraceLogger.RecordInfo(
                    "WorkDaySamplesQuerier.Initialize:finished, dbpath is {0}, samplesRepository is {1}, isAlreadyInitialized is {2}, isSuccess is {3}.",
                    dbpath,
                    samplesRepository,
                    alreadyInitialized,
                    initialized);
            }
            #endregion
        }

        /// <summary>
        /// Uninitialize the querier.
        /// </summary>
        public void Uninitialize()
        {
            bool isInitialized = false;
            try
            {
                // The loader is stopped first, outside the lock, before the connection string and
                // repository are cleared.
                this.workDaySamplesQuerierLoader.Stop();
                #region Locked
                lock (this)
                {
                    // Whether the querier was initialized is recorded only for the log. Calling
                    // Uninitialize twice is harmless, because the second unregister sees a null
                    // repository and returns at once.
                    isInitialized = !string.IsNullOrEmpty(this.connectionString);
                    this.connectionString = string.Empty;
                    this.UnregisterRepositoryEvents(this.repository);
                    // The cached summaries, rack map and work day are not cleared here. They stay
                    // readable until the next Refresh.
                    this.repository = null;
                }
                #endregion
            }
            finally
            {
                TraceLogger.RecordInfo(
                "WorkDaySamplesQuerier.Uninitialize:finished, isInitialized is {0}.",
                isInitialized);
            }
        }

        /// <summary>
        /// Refresh the samples summaries.
        /// </summary>
        /// <param name="queryWorkday">A refreshing work day.</param>
        public void Refresh(WorkDay queryWorkday)
        {
            // A null work day throws before any state is touched.
            if (queryWorkday == null)
            {
                throw new ArgumentNullException("queryWorkday");
            }

            WorkDay currentWorkday = null;
            bool hasTable = false;
            bool summariesRefreshed = false;
            bool rackSummariesRefreshed = false;
            try
            {
                #region Clear old data and store new workday.
                // The work day swap and both clears happen under one lock. Readers therefore see
                // either the old cache or an empty one, never a mix of the two days.
                lock (this)
                {
                    // The previous work day is kept only so the final log can show the transition.
                    currentWorkday = this.workday;
                    this.workday = (WorkDay)queryWorkday.Clone();
                    this.summaries.Clear();
                    this.rackSummariesMap.Clear();
                }
                #endregion

                #region Read data.
                // The connection string is read through the locking property, and the database
                // query then runs outside the lock. Notifications and lookups can proceed while
                // rows are loading.
                var queryConnstr = this.ConnectionString;
                var tmpTransmitInfo = ConfigProvider.ReadConfig<ServerTransmitConfig>();
                // This yields null when the query fails with a non-critical exception. That null
                // travels through the filter and is treated as a failed query by RefreshSummaries.
                var dt = QuerySampleSummaries(queryConnstr, queryWorkday);
                // The rows are filtered again by creation time against the queried work day's
                // active range. When the transmit config is absent, the direct-transmit flag
                // passed here is true.
                var dtExp = GetExpandWorkDaySampleSummaries(dt, queryWorkday, null == tmpTransmitInfo ? true : tmpTransmitInfo.TransmitInfo.DirectTransmit);
                hasTable = dtExp != null;
                #endregion

                #region Refresh data.
                // RefreshSummaries returns false without loading when the stored work day does not
                // compare equal to queryWorkday. In that case the loader is not started and
                // Refreshed is not raised.
                summariesRefreshed = this.RefreshSummaries(queryWorkday, dtExp);
                // Rack summaries are rebuilt from whatever summaries are now cached, and this
                // returns false when the cache is empty. Its result is only logged.
                rackSummariesRefreshed = this.RefreshRackSummaries();
                #endregion

                // A failed query still counts as refreshed, because RefreshSummaries returns true
                // for a null table. Listeners then receive Refreshed with an empty cache.
                if (summariesRefreshed)
                {
                    this.workDaySamplesQuerierLoader.Start();
                    DelegateHelper.RaiseEvent(this.Refreshed, this);
                }
            }
            finally
            {
                TraceLogger.RecordInfo(
                    "WorkDaySampleQuerier.Refresh:finished, queryWorkday is "
                    + "{0}, currentWorkday is {1}, querySummariesSuccess is {2}, summariesRefreshed is {3}, "
                    + "rackSummariesRefreshed is {4}.",
                    queryWorkday,
                    currentWorkday,
                    hasTable,
                    summariesRefreshed,
                    rackSummariesRefreshed);
            }
        }

        /// <summary>
        /// Notifies this querier that a sample has been added.
        /// </summary>
        /// <param name="sample">Added sample.</param>
        /// <returns>True if sample is in the using tabs, false otherwise.</returns>
        public bool NotifySampleAdded(ISample sample)
        {
            if (sample == null)
            {
                throw new ArgumentNullException("sample");
            }

            Quavito.Hematology.CommonTypes.SampleInfo si = null;
            WorkDay workDay = null;
            bool isInUse = false;
            try
            {
                // SampleInfo is read only so the finally log can record it.
                si = sample.SampleInfo;
                #region Lock
                lock (this)
                {
                    workDay = this.workday;
                    // The config is re-read under the lock on every notification, and a missing
                    // config is treated as direct transmit.
                    var tmpTransmitInfo = ConfigProvider.ReadConfig<ServerTransmitConfig>();
                    var timeRange = WorkDayHelper.GetActivedTimeRangeIncludeCross(workDay, null == tmpTransmitInfo ? true : tmpTransmitInfo.TransmitInfo.DirectTransmit);
                    var timeRangeState = sample.CheckSampleTimeRange(timeRange);
                    // A sample belongs to this cache when its time falls in the work day's active
                    // range or in the cross-day range that GetActivedTimeRangeIncludeCross adds.
                    isInUse = timeRangeState == TimeRangeType.InTimeRange || timeRangeState == TimeRangeType.InCrossTimeRange;
                    if (!isInUse)
                    {
                        return false;
                    }
                    // No check for an existing summary with the same identifier is made. If an
                    // identifier is already present, adding it again leaves two summaries for it.
                    var summary = new SampleSummary(sample);
                    this.summaries.Add(summary);
                    // The rack map is updated under the same lock as the list, so a new summary is
                    // already linked to its rack when readers see it.
                    this.RefreshRackSummaries(summary);
                }
                // SampleAdded is raised after the lock is released, so handlers do not run while
                // holding the cache lock.
                DelegateHelper.RaiseEvent(
                    this.SampleAdded,
                    this,
                    new WorkDaySamplesQuerierModifiedEventArgs(sample));
                return true;
                #endregion
            }
            finally
            {
                TraceLogger.RecordInfo(
                    "WorkDaySamplesQuerier.NotifySampleAdded:finished, sample is {0}, si is {1}, currentWorkday is {2}, isInUse is {3}.",
                    sample,
                    si,
                    workDay,
                    isInUse);
            }
        }

        /// <summary>
        /// Notifies this querier that a sample has been modified.
        /// </summary>
        /// <param name="sample">Modified sample.</param>
        /// <returns>True if sample is in the using tabs, false otherwise.</returns>
        public bool NotifySampleUpdated(ISample sample)
        {
            if (sample == null)
            {
                throw new ArgumentNullException("sample");
            }

            // The identifier is read before the try block, so the finally log does not depend on
            // it.
            string identifier = sample.Identifier;
            Quavito.Hematology.CommonTypes.SampleInfo si = null;
            WorkDay workDay = null;
            bool isInUse = false;
            int removeOldRes = 0;
            try
            {
                si = sample.SampleInfo;
                #region Lock
                lock (this)
                {
                    workDay = this.workday;
                    var tmpTransmitInfo = ConfigProvider.ReadConfig<ServerTransmitConfig>();
                    var timeRange = WorkDayHelper.GetActivedTimeRangeIncludeCross(workDay, null == tmpTransmitInfo ? true : tmpTransmitInfo.TransmitInfo.DirectTransmit);
                    var timeRangeState = sample.CheckSampleTimeRange(timeRange);
                    isInUse = timeRangeState == TimeRangeType.InTimeRange || timeRangeState == TimeRangeType.InCrossTimeRange;
                    // An updated sample that now falls outside both ranges is not added, and any
                    // summary it already has in the cache is left untouched.
                    if (!isInUse)
                    {
                        return false;
                    }

                    var summary = new SampleSummary(sample);

                    // Every summary with this identifier is removed before the fresh one is added.
                    // An update for a sample not yet cached therefore acts as an add. The removal
                    // count is logged.
                    removeOldRes = this.summaries.RemoveAll(s => s.Identifier == identifier);
                    this.summaries.Add(summary);
                    // The new summary is linked into the rack map just as in NotifySampleAdded.
                    this.RefreshRackSummaries(summary);
                }
                DelegateHelper.RaiseEvent(
                    this.SampleUpdated,
                    this,
                    new WorkDaySamplesQuerierModifiedEventArgs(sample));
                return true;
                #endregion
            }
            finally
            {
                TraceLogger.RecordInfo(
                    "WorkDaySamplesQuerier.NotifySampleUpdated:finished, "
                    + "sample is {0}, si is {1}, currentWorkDay is {2}, isInUse is {3}, "
                    + "removeOldRes is {4}).",
                    sample,
                    si,
                    workDay,
                    isInUse,
                    removeOldRes);
            }
        }

        /// <summary>
        /// Notifies this querier that a sample has been removed.
        /// </summary>
        /// <param name="sample">Removed Sample.</param>
        /// <returns>True if sample was contained by this querier, false otherwise.</returns>
        public bool NotifySampleRemoved(ISample sample)
        {
            if (sample == null)
            {
                throw new ArgumentNullException("sample");
            }

            int removeRes = 0;
            try
            {
                string identifier = sample.Identifier;
                #region Lock
                lock (this)
                {
                    // All summaries with the identifier are removed under the lock, and the count
                    // decides whether the event fires.
                    removeRes = this.summaries.RemoveAll(s => s.Identifier == identifier);
                }
                #endregion
                var isRemoved = removeRes > 0;
                // SampleRemoved fires only when at least one cached summary was removed. A sample
                // that was never cached returns false silently.
                if (isRemoved)
                {
                    DelegateHelper.RaiseEvent(
                        this.SampleRemoved,
                        this,
                        new WorkDaySamplesQuerierModifiedEventArgs(sample));
                }

                return isRemoved;
            }
            finally
            {
                TraceLogger.RecordInfo(
                    "WorkDaySamplesQuerier.NotifySampleRemoved:finished, sample is {0}, removeRes is {1}.",
                    sample,
                    removeRes);
            }
        }

        /// <summary>
        /// To convert a sample into sample summary.
        /// </summary>
        /// <param name="sample">Source sample.</param>
        /// <returns>A sample summary, if success, null, otherwise.</returns>
        public ISampleSummary ToSampleSummary(ISample sample)
        {
            // The new summary is not added to the cache, and a null sample gives null.
            if (sample != null)
            {
                return new SampleSummary(sample);
            }

            return null;
        }

        /// <summary>
        /// Gets a sample corresponding to the specified summary.
        /// </summary>
        /// <param name="summary">A specified summary.</param>
        /// <returns>Gets the sample.</returns>
        public ISample GetSample(ISampleSummary summary)
        {
            bool hasError = false;
            bool refreshRes = false;
            ISampleRepository reps = null;
            try
            {
                // A null summary returns null, and the finally block still runs with hasError
                // false, so nothing is logged.
                if (summary == null)
                {
                    return null;
                }

                // If the summary already carries its sample, that sample is returned without a
                // repository call. Only summaries built from database rows, whose Sample is null,
                // reach the repository.
                var sampleSummary = summary as SampleSummary;
                var ret = sampleSummary == null ? null : sampleSummary.Sample;
                if (ret != null)
                {
                    return ret;
                }

                // 可能会访问连接字符串，所以放到锁定区域外
                reps = this.Repository;
                // Only a missing repository is recorded as an error. A repository miss further
                // down returns null without logging.
                hasError = hasError || reps == null;
                if (reps == null)
                {
                    return null;
                }

                string identifier = summary.Identifier;
                // The repository lookup runs outside the lock, by identifier.
                var sample = reps.Query(identifier);
                if (sample == null)
                {
                    return null;
                }

                #region Lock
                lock (this)
                {
                    // If the identifier is cached, its summary is replaced with one built from the
                    // loaded sample, so later calls take the fast path above. If the identifier is
                    // not cached, the sample is still returned and the cache is unchanged.
                    var oldSummary = this.summaries.FirstOrDefault(s => s.Identifier == identifier);
                    if (oldSummary != null)
                    {
                        var newSummary = new SampleSummary(sample);
                        this.summaries.Remove(oldSummary);
                        this.summaries.Add(newSummary);
                        // The replacement summary is linked to its rack under the same lock.
                        this.RefreshRackSummaries(newSummary);
                    }
                }
                #endregion

                return sample;
            }
            finally
            {
                #region Exception
                // The log is written only when the repository was missing.
                TraceLogger.RecordInfoIf(
                    hasError,
                    "WorkDaySamplesQuerier.GetSample:has error, summary is {0}, reps is {1}, refreshRes is {2}.",
                    summary,
                    reps,
                    refreshRes);
                #endregion
            }
        }

        /// <summary>
        /// Finds a sample summary by the specified identifier.
        /// </summary>
        /// <param name="identifier">An identifier of a sample summary.</param>
        /// <returns>Found summary or null if not found.</returns>
        public ISampleSummary FindSampleSummary(string identifier)
        {
            // An empty identifier throws just as a null one does.
            if (string.IsNullOrEmpty(identifier))
            {
                throw new ArgumentNullException("identifier");
            }

            #region Locked
            lock (this)
            {
                // This returns the first summary in cache order. That order changes as updates
                // remove summaries and add them again at the end.
                return this.summaries.FirstOrDefault(s => s.Identifier == identifier);
            }
            #endregion
        }

        /// <summary>
        /// Finds a sample summary by the specified SampleID.
        /// </summary>
        /// <param name="day">WorkDay.</param>
        /// <param name="sampleId">SampleID of samples summary.</param>
        /// <param name="itemType">ItemType of sample's table.</param>
        /// <returns>Found summary or null if not found.</returns>
        public ISampleSummary FindSampleSummary(WorkDay day, string sampleId, ItemType itemType)
        {
            #region Locked
            lock (this)
            {
                // Matching is left to SampleSummary.IsIdentified, and the first summary in cache
                // order that it accepts is returned.
                return this.summaries.FirstOrDefault(s => s.IsIdentified(day, sampleId, itemType));
            }
            #endregion
        }

        /// <summary>
        /// 根据fcs的SampleID与工作日，找到sample.
        /// </summary>
        /// <param name="day">工作日</param>
        /// <param name="sampleId">SampleID of sample.</param>
        /// <param name="itemType">ItemType of sample's table.</param>
        /// <returns>Found sample or null if not found.</returns>
        public ISample FindSample(WorkDay day, string sampleId, ItemType itemType)
        {
            // When no summary matches, GetSample receives null and returns null. When the match
            // has no loaded sample, the repository is consulted and the cache entry is upgraded.
            var ssummary = this.FindSampleSummary(day, sampleId, itemType);
            return this.GetSample(ssummary);
        }

        /// <summary>
        /// Finds all samples summaries in the specified day.
        /// </summary>
        /// <returns>All summaries in this querier.</returns>
        public IList<ISampleSummary> FindAllSamples()
        {
            #region Locked
            lock (this)
            {
                // The caller gets a snapshot list in cache order, and later changes to the cache
                // do not affect it.
                return this.summaries.Cast<ISampleSummary>().ToList();
            }
            #endregion
        }

        /// <summary>
        /// . Findes back ground sample.
        /// </summary>
        /// <param name="day">工作日</param>
        /// <param name="sampleId">SampleID of sample.</param>
        /// <param name="instrumentNo">如果存在基础表和备份表，则进一步根据仪器序列号和时间寻找，小于指定时间的最靠近的sample</param>
        /// <param name="analyzeTime">如果存在基础表和备份表，则进一步根据仪器序列号和时间寻找，小于指定时间的最靠近的sample</param>
        /// <param name="itemType">ItemType of sample's table.</param>
        /// <returns>back ground sample.</returns>
        public ISample FindBackGroudSample(WorkDay day, string sampleId, string instrumentNo, DateTime analyzeTime, ItemType itemType)
        {
            List<SampleSummary> findSammaries = null;
            lock (this)
            {
                // Candidates are collected under the lock, and the sample lookup below runs after
                // it is released.
                findSammaries = this.summaries.FindAll(p => p.IsIdentified(day, sampleId, itemType));
            }

            // 如果存在基础表和备份表，则进一步根据仪器序列号和时间寻找，小于指定时间的最靠近的sample
            if (findSammaries == null || findSammaries.Count <= 0)
            {
                return null;
            }

            // Only a candidate whose latest-test instrument serial equals instrumentNo and whose
            // CreateTime equals analyzeTime exactly is chosen. Otherwise summary is null and
            // GetSample returns null.
            var summary = findSammaries.FirstOrDefault(p => string.Equals(p.LastestTestInstrumentSerialNo, instrumentNo)
                && p.CreateTime.Equals(analyzeTime));
            return this.GetSample(summary);
        }

        /// <summary>
        /// Finds samples summaries in the specified day with a specified sample tab.
        /// </summary>
        /// <param name="sampleTabSpecification">A specified sample tab;.</param>
        /// <returns>Samples summaries in the specified day matching .</returns>
        public IList<ISampleSummary> FindSamplesByTabSpecification(SampleTabSpecification sampleTabSpecification)
        {
            // The time range comes from the stored query work day, which is read here without the
            // lock. The other tab queries use the work day computed from the current time. The
            // result is sorted by CompareTime and not grouped. A null specification throws.
            return this.FindSpecifiedSamples(this.GetSampleFilterPredicator(sampleTabSpecification, WorkDayHelper.GetActivedTimeRangeOfOneDays(workday)));
        }

        /// <summary>
        /// Get SampleFilterPredicator.
        /// </summary>
        /// <param name="sampleTabSpecification">A specified sample tab;.</param>
        /// <param name="condition">A query condition.</param>
        /// <returns>predicator.</returns>
        private Func<SampleSummary, bool> GetMatchSampleFilterPredicator(SampleTabSpecification sampleTabSpecification, DBQueryCondition condition)
        {
            // The tab predicate is rebuilt for every summary tested, using the work day computed
            // at that moment. Its result is then ANDed with the summary's IsMatchConditon check.
            Func<SampleSummary, bool> filter = (summary) =>
            {
                return this.GetSampleFilterPredicator(
                sampleTabSpecification,
                WorkDayHelper.GetActivedTimeRangeOfOneDays(WorkDayHelper.ComputeWorkDay())).Invoke(summary)
                        && summary.IsMatchConditon(condition);
            };

            return filter;
        }

        /// <summary>
        /// Get SampleFilterPredicator.
        /// </summary>
        /// <param name="sampleTabSpecification">A specified sample tab;.</param>
        /// <param name="currentWorkDay">A workday details.</param>
        /// <returns>predicator.</returns>
        private Func<SampleSummary, bool> GetSampleFilterPredicator(SampleTabSpecification sampleTabSpecification, Pair<DateTime, DateTime> currentWorkDay)
        {
            // A null specification throws when the predicate is built, before any summary is
            // tested.
            if (null == sampleTabSpecification)
            {
                throw new ArgumentNullException("sampleTabSpecification");
            }

            // The lambda captures the specification and the time range. It runs later, under the
            // cache lock, inside CountSummaries or FindSummaries.
            Func<SampleSummary, bool> filter = (summary) =>
            {
                // A null summary is never a match.
                if (null == summary)
                {
                    return false;
                }

                #region Normal sample
                // Each criterion yields a MeetFilterResult. Pass means the criterion is not
                // configured, and True or False is the summary's verdict.
                MeetFilterResult userAccessableSampleCondition = GetNormallyUserAccessableSampleCondition(
                    sampleTabSpecification.CusSampleTabType,
                    summary,
                    SampleTabExpressionConvertor.NormallyUserAccessableSampleExpression,
                    sampleTabSpecification);
                #endregion

                #region Report types
                // The report type filter never returns Pass, only True or False. Because it is in
                // the veto group below, a summary failing MeetReportTypeFilter for this time range
                // is always rejected.
                MeetFilterResult sampleTabReportTypeFilterResult = this.GetSampleTabReportTypeFilterResult(sampleTabSpecification.ReportTypes, summary, currentWorkDay);
                #endregion

                #region Instrument serial NOs
                // Instrument filtering gives Pass when no machines are set or any machine entry is
                // null.
                MeetFilterResult sampleTabMachineFilterResult = this.GetSampleTabMachineFilterResult(sampleTabSpecification.FilterMachines, summary);
                #endregion

                #region Rack range part

                // Rack range filtering is skipped with Pass when the specification has no
                // RackInfo.
                MeetFilterResult sampleTabMachineRackRangeResult = this.GetSampleTabRackRangeFilterResult(sampleTabSpecification, summary);
                #endregion

                #region Speciality Item type part
                MeetFilterResult projecttypeSample = this.GetSampleTabMoreFilterResult<Quavito.Hematology.CommonTypes.ItemType>(
                   sampleTabSpecification.ProjectTypes,
                   summary,
                   SampleTabExpressionConvertor.ProjectTypeExpression,
                   sampleTabSpecification);
                #endregion

                #region Reexam sample part
                MeetFilterResult reexamSample = this.GetSampleTabMoreFilterResult<Quavito.Hematology.CommonTypes.ReexamState>(
                   sampleTabSpecification.ReexamTypes,
                   summary,
                   SampleTabExpressionConvertor.ReexamStateExpression,
                   sampleTabSpecification);
                #endregion

                #region Sample state part
                MeetFilterResult stateSample = this.GetSampleTabMoreFilterResult<Quavito.Hematology.CommonTypes.SampleTabSampleState>(
                   sampleTabSpecification.SampleTabSampleState,
                   summary,
                   SampleTabExpressionConvertor.SampleStateExpression,
                   sampleTabSpecification);
                #endregion

                #region Scan state part
                // Single-value criteria such as scan, print and danger state also pass the enum's
                // None value to the summary, which decides how it is treated.
                MeetFilterResult scanStateSample = this.GetSampleTabSingleFilterResult<Quavito.Hematology.CommonTypes.SampleScanState>(
                    sampleTabSpecification.SampleScanState,
                    SampleScanState.None,
                    summary,
                    SampleTabExpressionConvertor.ScanStateExpression,
                    sampleTabSpecification);
                #endregion

                #region Print state part
                MeetFilterResult printStateSample = this.GetSampleTabSingleFilterResult<Quavito.Hematology.CommonTypes.SampleTabPrintState>(
                    sampleTabSpecification.PrintState,
                    SampleTabPrintState.None,
                    summary,
                    SampleTabExpressionConvertor.PrintStateExpression,
                    sampleTabSpecification);
                #endregion

                #region 危急部分
                MeetFilterResult emergencyFlagSample = this.GetSampleTabSingleFilterResult<Quavito.Hematology.CommonTypes.SampleTabDangerState>(
                sampleTabSpecification.SampleTabDangerState,
                SampleTabDangerState.None,
                summary,
                SampleTabExpressionConvertor.DangerStateConvertorMap,
                sampleTabSpecification);
                #endregion

                #region Transmit state part
                MeetFilterResult transmitStateSample = this.GetSampleTabMoreFilterResult<Quavito.Hematology.CommonTypes.SampleTabCommunicationState>(
                    sampleTabSpecification.TransmitState,
                    summary,
                    SampleTabExpressionConvertor.TransmitStateExpression,
                    sampleTabSpecification);
                #endregion

                #region TAT state part
                MeetFilterResult sampleTATState = this.GetSampleTabMoreFilterResult<Quavito.Hematology.CommonTypes.SampleTabTATState>(
                    sampleTabSpecification.SampleTabTATStates,
                    summary,
                    SampleTabExpressionConvertor.TATStateConvertorMap,
                    sampleTabSpecification);
                #endregion

                #region EmergencyState state part
                MeetFilterResult emergencyState = this.GetSampleTabMoreFilterResult<Quavito.Hematology.CommonTypes.SampleTabEmergencyState>(
                    sampleTabSpecification.SampleTabEmergencyStates,
                    summary,
                    SampleTabExpressionConvertor.EmergencyStateConvertorMap,
                    sampleTabSpecification);
                #endregion

                #region Abnormal alert part
                MeetFilterResult abnormalAlert = this.GetSampleTabMoreFilterResult<Quavito.Hematology.CommonTypes.AbnormalAlertType>(
                    sampleTabSpecification.SampleAlertFlags,
                    summary,
                    SampleTabExpressionConvertor.AbnormalAlertExpression,
                    sampleTabSpecification);
                #endregion

                #region bloodModes part
                MeetFilterResult bloodMode = this.GetSampleTabMoreFilterResult<Quavito.Hematology.CommonTypes.BloodMode>(
                    sampleTabSpecification.BloodModes,
                    summary,
                    SampleTabExpressionConvertor.BloodModeExpression,
                    sampleTabSpecification);
                #endregion

                #region sampleMode part
                MeetFilterResult sampleMode = this.GetSampleTabMoreFilterResult<Quavito.Hematology.CommonTypes.SampleMode>(
                    sampleTabSpecification.SamleModes,
                    summary,
                    SampleTabExpressionConvertor.SampleModeExpression,
                    sampleTabSpecification);
                #endregion

                #region AnalyzeModes part
                MeetFilterResult analyzeMode = this.GetSampleTabMoreFilterResult<string>(
                    sampleTabSpecification.AnalyzeModes,
                    summary,
                    SampleTabExpressionConvertor.AnalyzeModeExpression,
                    sampleTabSpecification);
                #endregion

                // Results in this group are hard requirements, and any one False rejects the
                // summary. A None result in this group does not reject it.
                List<MeetFilterResult> listHasF = new List<MeetFilterResult>();
                listHasF.AddRange(new List<MeetFilterResult>
                {
                    userAccessableSampleCondition,
                    sampleTabReportTypeFilterResult,
                    sampleTabMachineFilterResult,
                    sampleTabMachineRackRangeResult,
                    projecttypeSample,
                    bloodMode,
                    sampleMode,
                    analyzeMode
                });

                // Results in this group are alternatives, combined by OR. They are consulted only
                // after the hard requirements have passed.
                List<MeetFilterResult> listHasT = new List<MeetFilterResult>();
                listHasT.AddRange(new List<MeetFilterResult>
                {
                    reexamSample,
                    stateSample,
                    scanStateSample,
                    printStateSample,
                    transmitStateSample,
                    abnormalAlert,
                    emergencyFlagSample,
                    sampleTATState,
                    emergencyState
                });

                // Example: access True, report type True, machine Pass and every other hard
                // requirement Pass or True gives no False, so evaluation continues. One False
                // among them returns false at once.
                if (listHasF.Contains(MeetFilterResult.False))
                {
                    return false;
                }

                // Criteria that answered Pass are dropped before the alternatives are examined, so
                // unconfigured criteria do not count either way.
                List<MeetFilterResult> tmpFilterResults = listHasT.Where(r => r != MeetFilterResult.Pass).ToList();
                // When every alternative is unconfigured, the summary is accepted on the hard
                // requirements alone.
                if (tmpFilterResults.Count == 0)
                {
                    return true;
                }
                else if (tmpFilterResults.Contains(MeetFilterResult.True))
                {
                    return true;
                }

                // The remaining values are False or None with no True. Example: only scan state
                // configured and False gives a list holding only False, so the summary is
                // rejected.
                return false;
            };

            return filter;
        }

        /// <summary>
        /// Get MeetFilterResult.
        /// </summary>
        /// <param name="sampleTabType">A sampleTabType.</param>
        /// <param name="s">A SampleSummary.</param>
        /// <param name="expression">A expression.</param>
        /// <param name="condition">A condition.</param>
        /// <returns>MeetFilterResult result.</returns>
        private MeetFilterResult GetNormallyUserAccessableSampleCondition(
                SampleTabType sampleTabType,
                SampleSummary s,
                Dictionary<SampleTabType, Func<SampleSummary, ISampleQuerierFilterCondition, bool>> expression,
                SampleTabSpecification condition)
        {
            // A missing expression table turns this criterion off by yielding Pass.
            if (expression == null)
            {
                return MeetFilterResult.Pass;
            }

            // The summary applies the expression registered for the tab type, together with the
            // whole specification.
            return s.MeetNormallyUserAccessableSample(sampleTabType, expression, condition);
        }

        /// <summary>
        /// Get MeetFilterResult.
        /// </summary>
        /// <param name="filterItem">A filterItem.</param>
        /// <param name="defaultValue">A defaultValue.</param>
        /// <param name="s">A SampleSummary.</param>
        /// <param name="expression">A expression.</param>
        /// <param name="condition">A condition.</param>
        /// <returns>MeetFilterResult result.</returns>
        private MeetFilterResult GetSampleTabSingleFilterResult<T>(
             T filterItem,
             T defaultValue,
             SampleSummary s,
            Dictionary<T, Func<SampleSummary, ISampleQuerierFilterCondition, bool>> expression,
            SampleTabSpecification condition)
        {
            // A missing expression table yields Pass regardless of the filter value.
            if (expression == null)
            {
                return MeetFilterResult.Pass;
            }

            MeetFilterResult result = MeetFilterResult.None;
            // For the enum types used by the predicate, filterItem is a value and is never null.
            // Those calls therefore always go to MeetSingleEnumFilterSampleTab, with defaultValue
            // passed along.
            if (filterItem != null)
            {
                result = s.MeetSingleEnumFilterSampleTab(filterItem, defaultValue, expression, condition);
            }
            else
            {
                result = MeetFilterResult.Pass;
            }

            return result;
        }

        /// <summary>
        /// Get MeetFilterResult.
        /// </summary>
        /// <param name="filterItem">A filterItem.</param>
        /// <param name="s">A SampleSummary.</param>
        /// <param name="expression">A expression.</param>
        /// <param name="condition">A condition.</param>
        /// <returns>MeetFilterResult result.</returns>
        private MeetFilterResult GetSampleTabMoreFilterResult<T>(
            List<T> filterItem,
            SampleSummary s,
           Dictionary<T, Func<SampleSummary, ISampleQuerierFilterCondition, bool>> expression,
           SampleTabSpecification condition)
        {
            if (expression == null)
            {
                return MeetFilterResult.Pass;
            }

            MeetFilterResult result = MeetFilterResult.None;
            // A null list means the criterion is not set and yields Pass. An empty list is still
            // handed to the summary, which then decides.
            if (filterItem != null)
            {
                result = s.MeetMoreFilterSampleTab<T>(filterItem, expression, condition);
            }
            else
            {
                result = MeetFilterResult.Pass;
            }

            return result;
        }

        /// <summary>
        /// Gets filter result of machine filter.
        /// </summary>
        /// <param name="filterMachine">机器过滤项</param>
        /// <param name="s">样本摘要</param>
        /// <returns>过滤结果</returns>
        private MeetFilterResult GetSampleTabMachineFilterResult(List<FilterMachine> filterMachine, SampleSummary s)
        {
            MeetFilterResult result = MeetFilterResult.None;
            // With a null list, or any null machine entry, the machine filter is skipped as Pass.
            // An empty list satisfies TrueForAll and goes to MeetIvdFilter with no serials.
            if (filterMachine != null
                && filterMachine.TrueForAll(f => null != f))
            {
                // The IVD lists of all machines are flattened into one list, with null lists read
                // as empty and empty strings dropped. Example: machines with FilterIVD ["A", ""]
                // and null give ["A"].
                bool filterSummaries = s.MeetIvdFilter(filterMachine.SelectMany(f => f.FilterIVD == null ? new List<string>() : f.FilterIVD).Where(f => !string.IsNullOrEmpty(f)).ToList());
                result = filterSummaries ? MeetFilterResult.True : MeetFilterResult.False;
            }
            else
            {
                result = MeetFilterResult.Pass;
            }

            return result;
        }

        /// <summary>
        /// Gets filter result of report.
        /// </summary>
        /// <param name="reportTypes">报告类型</param>
        /// <param name="s">样本摘要</param>
        /// <param name="currentWorkDay">当前工作日</param>
        /// <returns>过滤结果</returns>
        private MeetFilterResult GetSampleTabReportTypeFilterResult(List<ReportType> reportTypes, SampleSummary s, Pair<DateTime, DateTime> currentWorkDay)
        {
            // The current work day range is passed along with the report types, so the same
            // summary can pass for one day and fail for another.
            var aFilter = s.MeetReportTypeFilter(reportTypes, currentWorkDay);
            return aFilter ? MeetFilterResult.True : MeetFilterResult.False;
        }

        /// <summary>
        /// Gets filter result of rack filter.
        /// </summary>
        /// <param name="sampleTabSpecification">仪器设置</param>
        /// <param name="s">样本摘要</param>
        /// <returns>过滤结果</returns>
        private MeetFilterResult GetSampleTabRackRangeFilterResult(SampleTabSpecification sampleTabSpecification, SampleSummary s)
        {
            MeetFilterResult result = MeetFilterResult.None;

            #region Area Rack Information
            // The rack check uses the tab's report types as well as its RackInfo.
            if (sampleTabSpecification.RackInfo != null)
            {
                result = s.MeetRangInfo(sampleTabSpecification.RackInfo, sampleTabSpecification.ReportTypes);
            }
            else
            {
                result = MeetFilterResult.Pass;
            }
            #endregion

            return result;
        }

        /// <summary>
        /// Gets the number of the samples with the specified condition.
        /// </summary>
        /// <param name="instrumentSerialNos">仪器序列号集合.</param>
        /// <returns>this </returns>
        public int GetUserAccessableInvalidSampleCount(IList<string> instrumentSerialNos)
        {
            // With null serial numbers every user-accessible invalid summary is counted. Otherwise
            // only those whose latest test instrument is in the list are counted.
            return this.CountSummaries(s => IsUserableAccessableInvalidSample(s, instrumentSerialNos));
        }

        /// <summary>
        /// Finds samples summaries of the samples with the specified condition.
        /// </summary>
        /// <param name="instrumentSerialNos">仪器序列号.</param>
        /// <returns>Samples summaries matching the condition.</returns>
        public IList<ISampleSummary> FindUserAccessableInvalidSamples(IList<string> instrumentSerialNos)
        {
            // This uses the same rule as the count above, and the matches are sorted by
            // CompareTime.
            return this.FindSpecifiedSamples(s => IsUserableAccessableInvalidSample(s, instrumentSerialNos));
        }

        /// <summary>
        /// Finds samples summaries TAT Checking samples.
        /// </summary>
        /// <returns>Samples summaries matching the condition.</returns>
        public IList<ISampleSummary> FindTatCheckingSamples()
        {
            // SampleSummary.IsTATCheckingSample serves directly as the predicate, and the matches
            // are sorted by CompareTime.
            return this.FindSpecifiedSamples(SampleSummary.IsTATCheckingSample);
        }

        /// <summary>
        /// Finds samples summaries of the samples with the specified rack.
        /// </summary>
        /// <param name="sample">A sample.</param>
        /// <returns>Samples summaries matching the condition.</returns>
        public IList<ISampleSummary> FindSameRackSamples(ISample sample)
        {
            if (sample == null)
            {
                throw new ArgumentNullException("sample");
            }

            AnalyseInfoBase ai = null;
            bool unexpected = false;
            try
            {
                // The rack comes from the sample's latest analysis. A sample without analysis info
                // gives an empty list and is logged as unexpected.
                ai = sample.GetLatestAnalyzeInfo();
                string rackIdentifier = ai == null ? string.Empty : ai.RackIdentifier;
                unexpected = unexpected || ai == null;

                // Without a rack identifier no cache search is made.
                if (string.IsNullOrEmpty(rackIdentifier))
                {
                    return new List<ISampleSummary>();
                }

                // No identifier is excluded, so a cached summary for the given sample itself is
                // returned too if OnceOnRack accepts it.
                var tmp = this.FindSummaries(s => s.OnceOnRack(rackIdentifier));
                return tmp.Cast<ISampleSummary>().ToList();
            }
            finally
            {
                #region Unexpecedted situation
                TraceLogger.RecordInfoIf(
                    unexpected,
                    "WorkDaySamplesQuerier.FindSameRackSamples:unexpected, sample is {0}, ai is {1}, unexpected is {2}.",
                    sample,
                    ai,
                    unexpected);
                #endregion
            }
        }

        /// <summary>
        /// Finds samples summaries of the samples with the specified tube.
        /// </summary>
        /// <param name="sample">A sample.</param>
        /// <returns>Samples summaries matching the condition.</returns>
        public IList<ISampleSummary> FindSameTubeInvalidSamples(ISample sample)
        {
            if (sample == null)
            {
                throw new ArgumentNullException("sample");
            }

            AnalyseInfoBase ai = null;
            bool unexpected = false;
            try
            {
                var summaries = new List<SampleSummary>();
                // The source sample is wrapped in a new summary rather than looked up in the
                // cache. It is placed first in the result only when it counts as user-accessible
                // invalid.
                SampleSummary src = new SampleSummary(sample);
                if (src.IsUserAccessableInvalid)
                {
                    summaries.Add(src);
                }

                ai = sample.GetLatestAnalyzeInfo();
                string rackIdentifier = ai == null ? string.Empty : ai.RackIdentifier;
                // Unlike FindSameRackSamples, missing analysis info does not stop the search.
                // OnceOnTube is then asked with an empty rack identifier and a null tube.
                int? tubeId = ai == null ? (int?)null : ai.TubeID;
                unexpected = unexpected || ai == null;

                // Other cached summaries must be invalid, which is a broader test than the
                // user-accessible check applied to the source. They must also have a different
                // identifier, so the source never appears twice.
                var tmp = this.FindSummaries(
                    s => s.IsInvalid && s.Identifier != src.Identifier && s.OnceOnTube(rackIdentifier, tubeId));
                if (tmp != null && tmp.Count > 0)
                {
                    summaries.AddRange(tmp);
                }

                return summaries.Cast<ISampleSummary>().ToList();
            }
            finally
            {
                #region Unexpecedted situation
                TraceLogger.RecordInfoIf(
                    unexpected,
                    "WorkDaySamplesQuerier.FindSameTubeSamples:unexpected, sample is {0}, ai is {1}, unexpected is {2}.",
                    sample,
                    ai,
                    unexpected);
                #endregion
            }
        }

        /// <summary>
        /// 根据样本Tab获得数量
        /// </summary>
        /// <param name="sampleTabSpecification">样本Tab配置</param>
        /// <returns>count</returns>
        public int GetSampleCount(SampleTabSpecification sampleTabSpecification)
        {
            // A null specification returns -1 rather than throwing, so callers can tell it apart
            // from a real count of zero.
            if (null == sampleTabSpecification)
            {
                return -1;
            }

            // The time range comes from the work day computed now, not from the work day the cache
            // was loaded for.
            return this.CountSummaries(this.GetSampleFilterPredicator(sampleTabSpecification, WorkDayHelper.GetActivedTimeRangeOfOneDays(WorkDayHelper.ComputeWorkDay())));
        }

        /// <summary>
        /// Finds samples summaries of the samples with the specified condition.
        /// </summary>
        /// <param name="sampleTabSpecification">A specified sample tab;.</param>
        /// <param name="isAsc">True if sorting with ascending order, false otherwise.</param>
        /// <param name="isUrgencySampleFirst">True if dangerous samples should be displayed at first, false otherwise.</param>
        /// <param name="orders">A sorted fields collection.</param>
        /// <returns>Samples summaries matching the condition.</returns>
        public IList<SampleSummaryGroup> FindSamples(SampleTabSpecification sampleTabSpecification, bool isAsc, bool isUrgencySampleFirst, params SampleOrderSpecification[] orders)
        {
            // A null specification returns null rather than an empty list.
            if (null == sampleTabSpecification)
            {
                return null;
            }

            // Each order specification produces its own SampleSummaryGroup in the returned list.
            // CompareParameterGetter must be set before this call.
            return this.FindSpecifiedSamples(
                this.GetSampleFilterPredicator(sampleTabSpecification, WorkDayHelper.GetActivedTimeRangeOfOneDays(WorkDayHelper.ComputeWorkDay())),
                isAsc,
                isUrgencySampleFirst,
                orders,
                sampleTabSpecification);
        }

        /// <summary>
        /// Finds samples summaries of the samples with the specified condition.
        /// </summary>
        /// <param name="sampleTabSpecification">A specified sample tab;.</param>
        /// <returns>Samples summaries matching the condition.</returns>
        public UrgentSampleSummaryGroup FindUrgentSamples(SampleTabSpecification sampleTabSpecification)
        {
            // A null specification returns an empty group rather than null.
            if (null == sampleTabSpecification)
            {
                return new UrgentSampleSummaryGroup();
            }

            // A missing or empty report type list means every valid report type is used for the
            // urgency checks.
            List<ReportType> reportTypes = sampleTabSpecification.ReportTypes == null
                                            || sampleTabSpecification.ReportTypes.Count == 0
                                            ? ReportTypeHelper.ValidReportTypes.ToList()
                                            : sampleTabSpecification.ReportTypes;

            return this.FindSpecifiedUrgentSamples(
                this.GetSampleFilterPredicator(sampleTabSpecification, WorkDayHelper.GetActivedTimeRangeOfOneDays(WorkDayHelper.ComputeWorkDay())),
                reportTypes);
        }

        /// <summary>
        /// Finds matched sample.
        /// </summary>
        /// <param name="sampleTabSpecification">A specified sample tab;.</param>
        /// <param name="condition">A query condition.</param>
        /// <returns>sample identifier.</returns>
        public string GetMatchSamples(SampleTabSpecification sampleTabSpecification, DBQueryCondition condition)
        {
            // If either argument is null, an empty string is returned.
            if (null == sampleTabSpecification || null == condition)
            {
                return string.Empty;
            }

            var list = this.FindSummaries(this.GetMatchSampleFilterPredicator(sampleTabSpecification, condition));
            // The identifier of the first match in cache order is returned, or an empty string
            // when nothing matches.
            return list.Count <= 0 ? string.Empty : list.First().Identifier;
        }

        /// <summary>
        /// Get Match SampleTabSpecification List By sampleSummary.
        /// </summary>
        /// <param name="specificationCollection">specificationCollection.</param>
        /// <param name="sampleSummary">sampleSummary.</param>
        /// <returns>List.</returns>
        public List<SampleTabSpecification> GetMatchSampleTabSpecifications(List<SampleTabSpecification> specificationCollection, SampleSummary sampleSummary)
        {
            // The result keeps the order of the input collection. A null collection makes the
            // foreach throw, and a null entry makes GetSampleFilterPredicator throw.
            var retList = new List<SampleTabSpecification>();
            bool isMatch;
            foreach (var spec in specificationCollection)
            {
                // The work day is recomputed for each specification, and each predicate is applied
                // to the given summary only.
                isMatch = this.GetSampleFilterPredicator(spec, WorkDayHelper.GetActivedTimeRangeOfOneDays(WorkDayHelper.ComputeWorkDay())).Invoke(sampleSummary);
                if (isMatch)
                {
                    retList.Add(spec);
                }
            }

            return retList;
        }
        #endregion

        #region Internal Methods
        /// <summary>
        /// 筛选出属于查询工作日的样本摘要行
        /// </summary>
        /// <param name="srcDataTable">原始数据表</param>
        /// <param name="queryWorkday">查询工作日</param>
        /// <param name="isDirectTransmit">是否直传</param>
        /// <returns>筛选后的数据表</returns>
        internal static DataTable GetExpandWorkDaySampleSummaries(DataTable srcDataTable, WorkDay queryWorkday, bool isDirectTransmit)
        {
            // A null table stays null, so RefreshSummaries still sees a failed query. An empty
            // table is returned as it is.
            if (srcDataTable == null || srcDataTable.Rows.Count == 0)
            {
                return srcDataTable;
            }

            // Only rows whose SampleCreateTime lies in the queried work day's active range are
            // kept.
            var todayRows = srcDataTable.Select().Where(r => IsTodaySummaries(r, queryWorkday)).ToList();
            if (todayRows.Count == 0)
            {
                // Clone copies only the schema. This gives an empty table with the right columns,
                // because CopyToDataTable throws on an empty sequence.
                return srcDataTable.Clone();
            }

            // The kept rows are copied into a new table, and the source table is left unchanged.
            return todayRows.CopyToDataTable();
        }

        /// <summary>
        /// 样本或糖化报告是否处于待审核或未完成状态
        /// </summary>
        /// <param name="r">样本摘要数据行</param>
        /// <returns>是否待审核或未完成</returns>
        internal static bool IsWaitForAuditedOrUnCompleted(DataRow r)
        {
            // The sample counts when either its blood routine state or its A1c report state is in
            // WaitForAuditedOrUnCompletedStates. Both columns must hold integers, and a DBNull
            // throws on the cast.
            return WaitForAuditedOrUnCompletedStates.Contains((int)r["SampleState"])
                || WaitForAuditedOrUnCompletedStates.Contains((int)r["A1cReportState"]);
        }

        /// <summary>
        /// 是否还有剩余测试项目
        /// </summary>
        /// <param name="r">样本摘要数据行</param>
        /// <returns>是否有剩余测试项目</returns>
        internal static bool HasRemainTestItems(DataRow r)
        {
            // A DBNull value converts to an empty string, so a missing column value means no
            // remaining test items.
            return !string.IsNullOrEmpty(r["SampleRemainTestItems"].ToString());
        }

        /// <summary>
        /// 样本是否无效
        /// </summary>
        /// <param name="r">样本摘要数据行</param>
        /// <returns>是否无效</returns>
        internal static bool IsInvalid(DataRow r)
        {
            // The column must hold a boolean, and a DBNull throws InvalidCastException.
            return (bool)r["SampleIsInvalid"];
        }

        /// <summary>
        /// 样本是否在查询工作日的时间范围内创建
        /// </summary>
        /// <param name="r">样本摘要数据行</param>
        /// <param name="queryWorkday">查询工作日</param>
        /// <returns>是否属于该工作日</returns>
        internal static bool IsTodaySummaries(DataRow r, WorkDay queryWorkday)
        {
            // The active range is recomputed for every row checked.
            var activedWorkDay = WorkDayHelper.GetActivedTimeRangeOfOneDays(queryWorkday);
            var createTime = (DateTime)r["SampleCreateTime"];
            // The interval is half-open. For a range of 08:00 to the next day's 08:00, a row
            // created at exactly 08:00 the next day is excluded, while one at 07:59 is kept.
            return createTime >= activedWorkDay.First && createTime < activedWorkDay.Second;
        }

        /// <summary>
        /// 生成连接字符串
        /// </summary>
        /// <param name="dbpath">数据库路径</param>
        /// <param name="password">数据库密码</param>
        /// <returns>连接字符串</returns>
        private static string GenerateConnectionString(string dbpath, string password)
        {
            // The path, the password, the true flag and full synchronization mode are handed to
            // DataAccess.CreateConnStr unchanged.
            var connStr = DataAccess.CreateConnStr(dbpath, password, true, SynchronizationModes.Full);
            return connStr;
        }

        /// <summary>
        /// Queries WorkDaySample table.
        /// </summary>
        /// <param name="connectionString">查询使用的连接字符串</param>
        /// <param name="workday">查询工作日</param>
        /// <returns>数据表</returns>
        private static DataTable QuerySampleSummaries(string connectionString, WorkDay workday)
        {
            DataTable ret = null;
            // hasError starts true, so the failure log is written unless the query produced a
            // table. This includes the exception path.
            bool hasError = true;
            var activedWorkDay = WorkDayHelper.GetActivedTimeRangeOfOneDays(workday);
            try
            {
                #region Query sample from database
                // The LEFT JOIN yields one row per sample and test pair. A sample with no tests
                // still appears once, with null Test columns, which CheckAndRefreshToSummmaries
                // detects through TestIdentifier.
                string query = "SELECT Sample.Identifier AS SampleIdentifier, "
                    + "Sample.SampleID AS SampleID, "
                    + "Sample.PatientID AS PatientID, "
                    + "Sample.CreateTime AS SampleCreateTime, "
                    + "Sample.ItemType AS SampleItemType, "
                    + "Sample.SerialNumber AS SampleSerialNumber, "
                    + "Sample.IsInvalid AS SampleIsInvalid, "
                    + "Sample.IsDanger AS SampleIsDanger, "
                    + "Sample.MeasureError AS SampleMeasureError, "
                    + "Sample.TATState AS SampleTATState, "
                    + "Sample.SampleState AS SampleState, "
                    + "Sample.AuditState AS SampleAuditState, "
                    + "Sample.IsMicroChecked AS SampleIsMicroChecked, "
                    + "Sample.RemainTestItems AS SampleRemainTestItems, "
                    + "Sample.PatientName AS PatientName, "
                    + "Sample.PatientLastName AS PatientLastName, "
                    + "Sample.IsDirectTransmitQC AS IsDirectTransmitQC, "
                    + "Sample.SampleAlertFlags AS SampleAlertFlags, "
                    + "Sample.SamplePrintState AS SamplePrintState, "

                    + "Sample.A1cReportState AS A1cReportState, "
                    + "Sample.A1cReportAuditState AS A1cReportAuditState, "
                    + "Sample.A1cReportTatState AS A1cReportTatState, "

                    + "Sample.EmergencyState AS SampleEmergencyState, "

                    + "Test.Identifier AS TestIdentifier, "
                    + "Test.TestType AS TestType, "
                    + "Test.AnalyseTime AS TestAnalyzeTime, "
                    + "Test.ResultType AS ResultType, "
                    + "Test.InstrumentName AS TestInstrumentName, "
                    + "Test.InstrumentSerialNo AS TestInstrumentSerialNo, "
                    + "Test.InstrumentType AS TestInstrumentType, "
                    + "Test.Tester AS TestTester, "
                    + "Test.AnalyseMode AS TestAnalyzeMode, "
                    + "Test.BloodMode AS TestBloodMode, "
                    + "Test.SampleMode AS TestSampleMode, "
                    + "Test.RackID AS TestRackID, "
                    + "Test.TubeID AS TestTubeID, "
                    + "Test.RackCode AS TestRackCode, "
                    + "Test.RackIdentifier AS TestRackIdentifier "
                    + "FROM Sample "
                    + "LEFT JOIN Test "
                    + "ON (Sample.Identifier == Test.SampleKey) "
                    + "WHERE ((Sample.CreateTime >= @WorkDayBegin) AND (Sample.CreateTime < @WorkDayEnd))";
                // The range bounds are passed as DateTime parameters, which gives the same
                // half-open interval that IsTodaySummaries applies.
                ret = DBOptService.SingleFind(connectionString, query, new[]
                {
                    DataAccess.CreateParameter("@WorkDayBegin", DbType.DateTime, activedWorkDay.First),
                    DataAccess.CreateParameter("@WorkDayEnd", DbType.DateTime, activedWorkDay.Second),
                });
                hasError = ret == null;
                #endregion
                return ret;
            }
            catch (Exception exp)
            {
                ExceptionLogger.RecordInfo(exp);
                // Critical exceptions are rethrown. All others are logged and end in a null
                // result.
                if (ExceptionHelper.IsCritialException(exp))
                {
                    throw;
                }
            }
            finally
            {
                #region Exception
                TraceLogger.RecordInfoIf(
                    hasError,
                    "WorkDaySamplesQuerier.QuerySampleSummaries:fail, workday is {0}, ret is {1}.",
                    workday,
                    ret);
                #endregion
            }

            return null;
        }

        /// <summary>
        /// Gets report summaries of the specified summary row.
        /// </summary>
        /// <param name="row">款式摘要数据行.</param>
        /// <returns>Latest report types.</returns>
        internal static List<ReportSummary> GetReportSummarys(DataRow row)
        {
            // One ReportSummary is built for each valid report type, in the order
            // ReportTypeHelper.ValidReportTypes gives.
            var rTypes = ReportTypeHelper.ValidReportTypes;
            var reportSummaries = rTypes.Select(r => new ReportSummary
            {
                Type = r
            }).ToList();

            ReportType curType;
            ReportSummarySchema schema;
            foreach (var s in reportSummaries)
            {
                curType = s.Type;
                // Only types with an entry in ReportSummarySchemas, blood routine and HbA1c, get
                // state columns. Any other valid type keeps the default State, AuditState and
                // TATState.
                schema = ReportSummarySchemas.ContainsKey(curType) ? ReportSummarySchemas[curType] : null;
                if (schema != null)
                {
                    // The three columns are cast through int, so a DBNull in any of them throws.
                    s.State = (SampleState)(int)row[schema.ColumnState];
                    s.AuditState = (SampleState)(int)row[schema.ColumnAuditState];
                    s.TATState = (TATState)(int)row[schema.ColumnTatState];
                }
            }

            return reportSummaries;
        }

        /// <summary>
        /// Merges one joined row into the dictionary keyed by sample identifier. The first row for
        /// an identifier creates the summary from the Sample columns. Every row then adds its test
        /// summary, or null when the sample has no test. If the existing summary already carries a
        /// Sample, the row is skipped, false is returned and the skip is logged.
        /// </summary>
        private static bool CheckAndRefreshToSummmaries(Dictionary<string, SampleSummary> summaries, DataRow row)
        {
            string identifier = string.Empty;
            bool summaryContains = false;
            bool hasRelatedSample = false;
            SampleSummary summary = null;
            bool hasTest = false;
            bool unexpected = false;
            try
            {
                // 结果中有的取测试报告字符串
                var remainReportString = row["SampleRemainTestItems"].ToString();
                // The remaining test string is split into groups by AnalyzeModeWords.GetGroups.
                // This is done for every row, although only the first row for an identifier uses
                // the result.
                var remainReportTypes = AnalyzeModeWords.GetGroups(remainReportString).ToList();

                identifier = row["SampleIdentifier"].ToString();
                summaryContains = summaries.ContainsKey(identifier);
                if (!summaryContains)
                {
                    // 加入样本摘要
                    var s = new SampleSummary()
                    {
                        Sample = null,
                        Identifier = identifier,
                        CreateTime = (DateTime)row["SampleCreateTime"],
                        SampleID = (string)row["SampleID"],
                        PatientID = (string)row["PatientID"],
                        ItemType = (ItemType)(int)row["SampleItemType"],
                        SerialNo = (string)row["SampleSerialNumber"],
                        PatientName = (string)row["PatientName"],
                        PatientLastName = (string)row["PatientLastName"],
                        Reports = GetReportSummarys(row),
                        IsInvalid = (bool)row["SampleIsInvalid"],
                        IsMicroChecked = (bool)row["SampleIsMicroChecked"],
                        IsDanger = (bool)row["SampleIsDanger"],
                        IsDirectTransmitQC = (bool)row["IsDirectTransmitQC"],
                        RemainTestTypes = remainReportTypes,
                        SampleAlertFlags = (AbnormalAlertType)row["SampleAlertFlags"],
                        SamplePrintState = (SamplePrintState)(int)row["SamplePrintState"],
                        EmergencyState = (string)row["SampleEmergencyState"]
                    };

                    // 加入摘要到字典
                    summaries.Add(identifier, s);
                }

                // 找到Summary
                summary = summaries[identifier];

                // 样本缓存不为空
                hasRelatedSample = summary.Sample != null;
                // A summary with a loaded Sample is left exactly as it is, so rows from the
                // database cannot add tests to it.
                if (hasRelatedSample)
                {
                    unexpected = true;
                    return false;
                }

                // A DBNull TestIdentifier means the LEFT JOIN found no test for this sample.
                hasTest = row["TestIdentifier"] != DBNull.Value;
                // Blood mode and sample mode fall back to 0 when null. Analyze time, rack ID and
                // tube ID become null. Every other test column is cast directly and must not be
                // DBNull.
                TestSummary test = hasTest ? new TestSummary
                {
                    Identifier = (string)row["TestIdentifier"],
                    Type = (TestType)(int)row["TestType"],
                    AnalyzeMode = (string)row["TestAnalyzeMode"],
                    BloodMode = (BloodMode)(row["TestBloodMode"] == DBNull.Value ? 0 : (int)row["TestBloodMode"]),
                    SampleMode = (SampleMode)(row["TestSampleMode"] == DBNull.Value ? 0 : (int)row["TestSampleMode"]),
                    AnalyzeTime = row["TestAnalyzeTime"] == DBNull.Value ? (DateTime?)null : (DateTime)row["TestAnalyzeTime"],
                    InstrumentSerialNo = (string)row["TestInstrumentSerialNo"],
                    RackID = row["TestRackID"] == DBNull.Value ? (int?)null : (int)row["TestRackID"],
                    TubeID = row["TestTubeID"] == DBNull.Value ? (int?)null : (int)row["TestTubeID"],
                    RackCode = (string)row["TestRackCode"],
                    RackIdentifier = (string)row["TestRackIdentifier"],
                    State = (ResultType)row["ResultType"],
                    InstrumentName = (string)row["TestInstrumentName"],
                    InstrumentType = (InstrumentType)row["TestInstrumentType"],
                }
                : null;
                // The null test of a test-less sample is also passed to AddTestSummary.
                summary.AddTestSummary(test);
                return true;
            }
            finally
            {
                TraceLogger.RecordInfoIf(
                    unexpected,
                    "WorkDaySampleQuerier.CheckAndRefreshToSummaries:finished, sampleIdentifier is {0}, "
                    + "containsSummary is {1}, hasRelatedSample is {2}, found is {3}, hasTest is {4}, unexpected is {5}.",
                    identifier,
                    summaryContains,
                    hasRelatedSample,
                    summary,
                    hasTest,
                    unexpected);
            }
        }

        private static bool IsUserableAccessableInvalidSample(SampleSummary summary, IList<string> instrumentSerialNos)
        {
            // A null serial number list means no instrument restriction. Otherwise the latest
            // test's instrument serial must be in the list.
            return instrumentSerialNos == null
                ? summary.IsUserAccessableInvalid
                : summary.IsUserAccessableInvalid
                && instrumentSerialNos.Contains(summary.LastestTestInstrumentSerialNo);
        }

        private void RegisterRepositoryEvents(ISampleRepository reps)
        {
            // Removing first keeps the handlers from being added twice if registration is
            // repeated. Removing a handler that was never added has no effect.
            this.UnregisterRepositoryEvents(reps);
            bool hasError = true;
            try
            {
                // A null repository leaves hasError true, so the attempt is logged as a failure.
                if (reps == null)
                {
                    return;
                }

                reps.SampleAdded += this.OnRepositorySampleAdded;
                reps.SampleUpdated += this.OnRepositorySampleUpdated;
                reps.SampleDeleted += this.OnRepositorySampleDeleted;
                // The static ConfigProvider event is subscribed together with the repository
                // events, so it is also tied to Initialize and Uninitialize.
                ConfigProvider.ConfigUpdated += this.OnConfigProviderConfigUpdated;
                hasError = false;
            }
            finally
            {
                TraceLogger.RecordInfoIf(hasError, "WorkDaySamplesQuerier.RegisterRepositoryEvents:fail, reps is {0}.", reps);
            }
        }

        private void UnregisterRepositoryEvents(ISampleRepository reps)
        {
            bool hasError = true;
            try
            {
                if (reps == null)
                {
                    return;
                }

                // The handlers removed must match those added in RegisterRepositoryEvents,
                // including the static config event.
                reps.SampleAdded -= this.OnRepositorySampleAdded;
                reps.SampleUpdated -= this.OnRepositorySampleUpdated;
                reps.SampleDeleted -= this.OnRepositorySampleDeleted;
                ConfigProvider.ConfigUpdated -= this.OnConfigProviderConfigUpdated;
                hasError = false;
            }
            finally
            {
                TraceLogger.RecordInfoIf(hasError, "WorkDaySamplesQuerier.UnregisterRepositoryEvents:fail, reps is {0}.", reps);
            }
        }

        private void OnRepositorySampleAdded(object sender, SampleEventArgs e)
        {
            // The Boolean result is discarded, and SampleAdded is raised from inside
            // NotifySampleAdded when the sample is in range.
            this.NotifySampleAdded(e.Sample);
        }

        private void OnRepositorySampleUpdated(object sender, SampleEventArgs e)
        {
            // The Boolean result is discarded, and SampleUpdated is raised from inside
            // NotifySampleUpdated.
            this.NotifySampleUpdated(e.Sample);
        }

        private void OnRepositorySampleDeleted(object sender, SampleEventArgs e)
        {
            // The Boolean result is discarded, and SampleRemoved is raised from inside
            // NotifySampleRemoved.
            this.NotifySampleRemoved(e.Sample);
        }

        private void OnConfigProviderConfigUpdated(object sender, ConfigEventArgs e)
        {
            // Only ServerTransmitConfig updates matter, and any other config type is ignored.
            if (e.ConfigData is ServerTransmitConfig)
            {
                var tmpTransmitInfo = e.ConfigData as ServerTransmitConfig;
                // The field is written without the lock, and the DirectTransmit property reads it.
                this.directTransmit = null == tmpTransmitInfo ? false : tmpTransmitInfo.TransmitInfo.DirectTransmit;
            }
        }

        private bool RefreshSummaries(WorkDay summaryWorkDay, DataTable table)
        {
            WorkDay currentWorkDay = null;
            bool queryMatch = false;
            bool queryFail = false;
            int nonRefreshingSummaryCount = 0;
            bool unexpected = false;
            try
            {
                lock (this)
                {
                    currentWorkDay = this.workday;
                    // The load is applied only if the stored work day still compares equal to the
                    // one the rows were queried for.
                    queryMatch = currentWorkDay == summaryWorkDay;
                    if (!queryMatch)
                    {
                        return false;
                    }

                    // A null table leaves the cache as Refresh cleared it, but still returns true
                    // so the refresh counts as done.
                    queryFail = table == null;
                    if (queryFail)
                    {
                        return true;
                    }

                    // The dictionary starts from the summaries now cached, which may include ones
                    // added by notifications since Refresh cleared the list. ToDictionary throws
                    // if two of them share an identifier.
                    var summaries = this.summaries.ToDictionary(s => s.Identifier, s => s);
                    foreach (DataRow r in table.Rows)
                    {
                        var refreshSucceed = CheckAndRefreshToSummmaries(summaries, r);
                        // Rows skipped because their summary already carries a Sample are counted
                        // for the log.
                        nonRefreshingSummaryCount += refreshSucceed ? 0 : 1;
                    }

                    // The merged summaries replace the list. Their order follows the dictionary's
                    // enumeration, not the order of the query's rows.
                    this.summaries = summaries.Values.ToList();
                    return true;
                }
            }
            finally
            {
                // The log marks the run as unexpected on a work day mismatch, a failed query or
                // any skipped row.
                unexpected = !queryMatch || queryFail || nonRefreshingSummaryCount > 0;
                TraceLogger.RecordInfo(
                    "WorkDaySamplesQuerier.RefreshSummaries:finished, "
                    + "summaryWorkDay is {0}, currentWorkDay is {1}, isQueryMatch is {2}, isQueryFail is {3}, "
                    + "nonRefreshingSummaryCount is {4}, unexpeced is {5}.",
                    summaryWorkDay,
                    currentWorkDay,
                    queryMatch,
                    queryFail,
                    nonRefreshingSummaryCount,
                    unexpected);
            }
        }

        private bool RefreshRackSummaries()
        {
            bool hasError = false;
            int nonRefreshingSummaryCount = 0;
            try
            {
                lock (this)
                {
                    // With no cached summaries there is nothing to link, and false is returned.
                    if (this.summaries == null || this.summaries.Count <= 0)
                    {
                        return false;
                    }

                    for (int i = 0; i < this.summaries.Count; i++)
                    {
                        // Each summary is linked into the rack map under the same lock. A false
                        // return would be counted as not refreshed for the log.
                        hasError = this.RefreshRackSummaries(this.summaries[i]);
                        nonRefreshingSummaryCount += hasError ? 0 : 1;
                    }

                    return true;
                }
            }
            finally
            {
                TraceLogger.RecordInfo(
                    "WorkDaySamplesQuerier.RefreshRackSummaries:finished, "
                    + "nonRefreshingSummaryCount is {0}",
                    nonRefreshingSummaryCount);
            }
        }

        private bool RefreshRackSummaries(SampleSummary newSample)
        {
            bool hasError = true;
            // This placeholder is replaced in both branches before the summary is linked. Callers
            // must already hold the lock, because this overload touches the map without locking.
            RackSummary rackSummary = new RackSummary();
            try
            {
                // Racks are keyed by the summary's latest test rack identifier. A null identifier
                // makes the dictionary throw.
                if (!this.rackSummariesMap.ContainsKey(newSample.LastestTestRackIdentifier))
                {
                    // A rack seen for the first time starts with this summary as its only member.
                    rackSummary = new RackSummary(new List<SampleSummary> { newSample });
                    this.rackSummariesMap.Add(newSample.LastestTestRackIdentifier, rackSummary);
                }
                else
                {
                    // A positive result means, in DateTime.Compare's terms, that the stored rack
                    // time sorts after the summary's earliest test time on that rack. Example:
                    // rack 09:30 and sample 09:10 gives a positive result, so the rack summary is
                    // updated. How nulls are ordered is left to ObjectHelper.
                    bool needUpdate = ObjectHelper.CompareNullableNullNoprior<DateTime>(
                        this.rackSummariesMap[newSample.LastestTestRackIdentifier].RackCreateTime,
                        newSample.GetEarliestTestTime(newSample.LastestTestRackIdentifier),
                        DateTime.Compare) > 0;
                    if (needUpdate)
                    {
                        this.rackSummariesMap[newSample.LastestTestRackIdentifier].UpdateRackSummary(newSample);
                    }

                    rackSummary = this.rackSummariesMap[newSample.LastestTestRackIdentifier];
                }

                // The summary is linked to its rack summary in both branches, whether the rack is
                // new or existing.
                newSample.RelateRackSummary(rackSummary);

                hasError = false;
                return true;
            }
            finally
            {
                TraceLogger.RecordInfoIf(
                    hasError,
                    "WorkDaySamplesQuerier.RefreshRackSummaries: failed, newSample is {0}",
                    newSample);
            }
        }

        private int CountSummaries(Func<SampleSummary, bool> predicator)
        {
            lock (this)
            {
                // The predicate runs while the lock is held, so it must not wait on another thread
                // that needs this lock.
                return this.summaries.Count(predicator);
            }
        }

        private List<SampleSummary> FindSummaries(Func<SampleSummary, bool> condition)
        {
            lock (this)
            {
                // Filtering happens under the lock and the result is a snapshot in cache order.
                // Callers can sort or group it after the lock is released.
                return this.summaries.Where(condition).ToList();
            }
        }

        private static List<SampleSummaryGroup> SortAndGroup(List<SampleSummary> summeries, IList<SampleOrderSpecification> orders, bool isAsc, bool isDangerSampleDisplayFirst, CompareParameters compareParams, List<ReportType> reportTypes)
        {
            var ret = new List<SampleSummaryGroup>();
            foreach (var order in orders)
            {
                // An empty order specification falls back to
                // SampleOrderSpecification.DefaultOrder.
                var o = order.Count <= 0 ? SampleOrderSpecification.DefaultOrder : order;
                // Repeated fields are removed, and each field is mapped to its comparison. A field
                // missing from compareFunctions makes the lookup throw KeyNotFoundException.
                var o2f = o.Distinct().Select(f => compareFunctions[f]).ToArray();
                var c = new SampleSummaryComparer(o2f, compareParams);
                // The comparer chain sorts the whole list once per order specification. isAsc only
                // chooses the direction.
                var list = isAsc ? summeries.OrderBy(s => s, c).ToList() : summeries.OrderByDescending(s => s, c).ToList();
                var userUnhandleDangerSummaries = list.Where(s => SampleSummary.IsUnhandleDangerSample(s, reportTypes)).Cast<ISampleSummary>().ToList(); // 结果的，没处理完的危急样本
                var tatFailMatches = list.Where(s => SampleSummary.IsUnhandleTATFailSample(s, reportTypes)).ToList();
                // Buckets follow a priority: danger, TAT fail, TAT warning, STAT, ASAP. Each later
                // bucket excludes summaries already in an earlier one, so a summary that is both
                // danger and STAT appears only under danger.
                var userUnhandleTATFailSummaries = tatFailMatches.Except(userUnhandleDangerSummaries).ToList(); // 结果的，没处理完的TAT Fail样本
                var tatWarningMatches = list.Where(s => SampleSummary.IsTATWarningSample(s, reportTypes)).ToList();
                var userTATWarningSummaries = tatWarningMatches.Except(userUnhandleDangerSummaries).Except(userUnhandleTATFailSummaries).ToList(); // 结果的，TAT Warning样本
                var statMatches = list.Where(s => SampleSummary.IsUnhandleSTATSample(s, reportTypes)).ToList();
                var userUnhandleSTATSummaries = statMatches.Except(userUnhandleDangerSummaries).Except(userUnhandleTATFailSummaries).Except(userTATWarningSummaries).ToList(); // 结果的，没处理完的STAT样本
                var asapMatches = list.Where(s => SampleSummary.IsUnhandleASAPSample(s, reportTypes)).ToList();
                var userUnhandleASAPSummaries = asapMatches.Except(userUnhandleDangerSummaries).Except(userUnhandleTATFailSummaries).Except(userTATWarningSummaries).Except(userUnhandleSTATSummaries).ToList(); // 结果的，没处理完的ASAP样本

                // When danger-first display is off, others holds the whole sorted list. Urgent
                // summaries then appear both in their bucket and in others.
                var others = isDangerSampleDisplayFirst ? list.
                    Except(userUnhandleDangerSummaries).
                    Except(userUnhandleTATFailSummaries).
                    Except(userTATWarningSummaries).
                    Except(userUnhandleASAPSummaries).
                    Except(userUnhandleSTATSummaries).
                    ToList() : list.Cast<ISampleSummary>().ToList();

                // The constructor takes danger, TAT fail, TAT warning, others, STAT and ASAP, in
                // that argument order.
                ret.Add(new SampleSummaryGroup(
                    userUnhandleDangerSummaries,
                    userUnhandleTATFailSummaries,
                    userTATWarningSummaries,
                    others,
                    userUnhandleSTATSummaries,
                    userUnhandleASAPSummaries));
            }

            return ret;
        }

        private List<SampleSummaryGroup> FindSpecifiedSamples(Func<SampleSummary, bool> condition, bool isAsc, bool isDangerSampleDisplayFirst, IList<SampleOrderSpecification> orders, SampleTabSpecification sampleTabDetails)
        {
            var searchRet = this.FindSummaries(condition);
            // A missing or empty report type list means every valid report type is used for
            // bucketing.
            var reportTypes = sampleTabDetails.ReportTypes == null
                              || sampleTabDetails.ReportTypes.Count == 0
                                      ? ReportTypeHelper.ValidReportTypes.ToList()
                                      : sampleTabDetails.ReportTypes;
            // CompareParameterGetter is invoked on every grouped search, so it must be set before
            // FindSamples is used.
            return SortAndGroup(searchRet, orders, isAsc, isDangerSampleDisplayFirst, this.CompareParameterGetter(), reportTypes);
        }

        private UrgentSampleSummaryGroup FindSpecifiedUrgentSamples(
            Func<SampleSummary, bool> condition,
            List<ReportType> reportTypes)
        {
            // Only summaries that are urgent for the report types and pass the tab predicate are
            // collected, under the lock.
            var searchRet = this.FindSummaries(s => s.IsUrgentSample(reportTypes) && condition(s));
            // The urgent candidates are sorted by CompareTime before bucketing, so each bucket
            // keeps that order.
            searchRet.Sort(SampleSummaryComparer.CompareTime);

            var urgentSampleSummaries = searchRet.Where(s => SampleSummary.IsUnhandleDangerSample(s, reportTypes)).Cast<ISampleSummary>().ToList();

            // Bucket priority matches SortAndGroup: danger, then TAT fail, TAT warning, STAT and
            // ASAP, each excluding the earlier buckets. There is no others bucket here.
            var tatFailSampleSummaries = searchRet.Where(
                s => SampleSummary.IsUnhandleTATFailSample(s, reportTypes)).Cast<ISampleSummary>().Except(urgentSampleSummaries).ToList();
            var tatWarningSampleSummaries = searchRet.Where(
                s => SampleSummary.IsTATWarningSample(s, reportTypes)).Cast<ISampleSummary>().Except(urgentSampleSummaries).Except(tatFailSampleSummaries).ToList();
            var stateSampleSummaries = searchRet.Where(
                s => SampleSummary.IsUnhandleSTATSample(s, reportTypes)).Cast<ISampleSummary>().Except(urgentSampleSummaries).Except(tatFailSampleSummaries).Except(tatWarningSampleSummaries).ToList();
            var asapSampleSummaries = searchRet.Where(
                s => SampleSummary.IsUnhandleASAPSample(s, reportTypes)).Cast<ISampleSummary>().Except(urgentSampleSummaries).Except(tatFailSampleSummaries).Except(tatWarningSampleSummaries).Except(stateSampleSummaries).ToList();

            var urgentassayAllSummaries = new UrgentSampleSummaryGroup(urgentSampleSummaries, tatFailSampleSummaries, tatWarningSampleSummaries, stateSampleSummaries, asapSampleSummaries);
            return urgentassayAllSummaries;
        }

        private IList<ISampleSummary> FindSpecifiedSamples(
            Func<SampleSummary, bool> condition)
        {
            // The snapshot is sorted by CompareTime and returned ungrouped.
            var ret = this.FindSummaries(condition).ToList();
            ret.Sort(SampleSummaryComparer.CompareTime);
            return ret.Cast<ISampleSummary>().ToList();
        }
        #endregion

        /// <summary>
        /// 工作日样本查询器使用数据结构结构
        /// </summary>
        private class WorkDaySamplesQuerierFunctions
        {
            /// <summary>
            /// Holds four query delegates that are set once in the constructor and exposed
            /// read-only.
            /// </summary>
            private GetSampleCountFunc sampleCountGetter;
            private FindSamplesFunc samplesFinder;
            private FindUrgentSamplesFunc urgentSamplesFinder;
            private FindMatchSamplesFunc matchSamplesFinder;

            public WorkDaySamplesQuerierFunctions(
                GetSampleCountFunc srcSampleCountGetter,
                FindSamplesFunc srcSamplesFinder,
                FindUrgentSamplesFunc srcUrgentSamplesFinder,
                FindMatchSamplesFunc srcMatchSamplesFinder)
            {
                this.sampleCountGetter = srcSampleCountGetter;
                this.samplesFinder = srcSamplesFinder;
                this.urgentSamplesFinder = srcUrgentSamplesFinder;
                this.matchSamplesFinder = srcMatchSamplesFinder;
            }

            public GetSampleCountFunc SampleCountGetter
            {
                get { return this.sampleCountGetter; }
            }

            public FindSamplesFunc SamplesFinder
            {
                get { return this.samplesFinder; }
            }

            public FindUrgentSamplesFunc UrgentSamplesFinder
            {
                get { return this.urgentSamplesFinder; }
            }

            public FindMatchSamplesFunc MatchSamplesFinder
            {
                get { return this.matchSamplesFinder; }
            }
        }

        /// <summary>
        /// 该方法相当于全局变量的结构
        /// </summary>
        /// <returns>比较参数</returns>
        public delegate CompareParameters CompareParametersFunc();

        /// <summary>
        /// Counts samples, optionally limited to instruments by serial number.
        /// </summary>
        private delegate int GetSampleCountFunc(IList<string> instrumentSerialNos);

        /// <summary>
        /// Runs a grouped search, with ordering, the instrument list and the danger-first flag
        /// supplied by the caller.
        /// </summary>
        private delegate IList<SampleSummaryGroup> FindSamplesFunc(bool isAsc, IList<string> instrumentSerialNos, bool isDangerSampleDisplayFirst, params SampleOrderSpecification[] orders);

        /// <summary>
        /// Runs an urgent-sample search limited to the given instruments.
        /// </summary>
        private delegate UrgentSampleSummaryGroup FindUrgentSamplesFunc(IList<string> instrumentSerialNos);

        /// <summary>
        /// Finds summaries that match a query condition and an instrument list.
        /// </summary>
        private delegate List<SampleSummary> FindMatchSamplesFunc(DBQueryCondition condition, IList<string> instrumentSerialNos);
    }
}
