/*
 * Serves the sample-list screens: it builds and caches one sample collection per tab, answers the
 * client's polling for changes, runs searches and counts in the background, and exports and
 * imports samples through files in the context's cache directory. Tab collections live in
 * classificationModel and are rebuilt from WorkDaySamplesQuerier, from the analyzers' rack caches
 * for the RackCache tab, or from a trimmed repository query in exhibit mode. Analyzer,
 * configuration and work-day events clear per-tab flags in freshedDict, so the next
 * PollCollectionData reports ForceFresh until that tab is refreshed. Background work runs through
 * queryAR and two NoReentryTaskWorker instances, each driven as Begin, poll for completion, then
 * End. Shared fields are guarded by locking on this instance, and most public results are blanked
 * when the licence is not valid.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.Logger;
using Quavito.Hematology.UserLogService;
using Quavito.Hematology.Utility;
using System.Runtime.Remoting.Messaging;

namespace Quavito.Hematology.Applications
{
    partial class SampleCollectionManageApp : SampleFilterAppBase, ISampleCollectionManageApp
    {
        private const int TubeCount = 10;
        /// <summary>
        /// Sample repository taken from RepositoryFactory for ISample. It serves the advanced,
        /// similar, retrospect, results-condition, time-range and exhibit-mode queries; day-to-day
        /// tab contents come from WorkDaySamplesQuerier instead.
        /// </summary>
        private ISampleRepository repository;
        /// <summary>
        /// Per-tab refresh flag: true means the tab has been refreshed since the last invalidation,
        /// false means CheckForceFresh will make PollCollectionData answer ForceFresh. Every read
        /// and write goes through a lock on this instance, because event handlers and background
        /// queries change it from other threads.
        /// </summary>
        private Dictionary<SampleTabType, bool> freshedDict;
        /// <summary>
        /// Names of the enabled custom parameters, captured when the export header is written and
        /// reused for every appended row. Keeping one list across PrepareBatchExportSample and
        /// ExecuteBatchExport lines the value columns up with the header; it is set back to null
        /// when the export ends or is cancelled.
        /// </summary>
        private List<string> curExportCustomParams;
        /// <summary>
        /// Open import file and its reader, kept open between BeginBatchImport and the
        /// PollBatchImport calls so each poll can read one further line. ClearStream disposes both
        /// and sets them back to null.
        /// </summary>
        private FileStream fsImport;
        private StreamReader readerImport;
        /// <summary>
        /// Holds, per tab, the latest tab specification, the current SampleCollectionModel and the
        /// AlarmSampleModel. Built for the login user's identifier in the constructor.
        /// </summary>
        private SampleClassificationModel classificationModel;
        /// <summary>
        /// True between BeginSearchQuery and EndSearchQuery. BeginExeSearchQuery refuses to start a
        /// query unless it is set.
        /// </summary>
        private bool isSearchQuerying;
        /// <summary>
        /// Pending asynchronous call shared by BeginSearchSampleCount and BeginInvokeQuery; both
        /// refuse to start while it is non-null. It is cleared by EndSearchSampleCount,
        /// EndExeSearchQuery or Dispose, always under the instance lock.
        /// </summary>
        private IAsyncResult queryAR;
        /// <summary>
        /// Collection built up across the queries of one search (same CurSearchGuid): the first
        /// query sets it, later ones are merged into it with Union. BeginInvokeQuery resets it to
        /// null when a new search guid arrives.
        /// </summary>
        private SampleCollectionModel searchCacheModels;
        /// <summary>
        /// Record count of the last search count, written by the background action of
        /// BeginSearchSampleCount and read as the Query tab's count by GetSamplesCount.
        /// </summary>
        public int CurQueryRecordsCount;
        /// <summary>
        /// Sample identifiers found by the last results-related (parameter or flag) count.
        /// GetQueryTabAllSampleIdentifiers returns a copy of this list for such advanced searches
        /// instead of querying again, so the count must run before the export id query.
        /// </summary>
        private List<string> cacheResultsConditionSampleIds = new List<string>();
        /// <summary>
        /// Runs QueryAllExportSampleIdentifiers in the background; driven by
        /// BeginExportSampleIdsQuery, IsAsyncQueryExportSampleIdsCompleted and
        /// EndExportSampleIdsQuery.
        /// </summary>
        private NoReentryTaskWorker queryExportSampleIdsWorker = new NoReentryTaskWorker();
        /// <summary>
        /// Runs the batch export writes (by id list or by time range); polled through
        /// IsAsyncExportSampleCompleted and finished by EndBatchExportSamples, or cancelled and
        /// awaited in Dispose.
        /// </summary>
        private NoReentryTaskWorker pollBatchExportWorker = new NoReentryTaskWorker();

        public SampleCollectionManageApp(ClientServiceProviderContextBase srcContext)
            : base(srcContext)
        {
            // The classification model is keyed by the login user's identifier; with no context or
            // no logged-in user it falls back to the empty string.
            classificationModel = new SampleClassificationModel(null == srcContext || null == srcContext.LoginUser
                                                                    ? string.Empty
                                                                    : ((IEntityObjectRoot<string>)srcContext.LoginUser).Identifier);
            repository = (ISampleRepository)RepositoryFactory.GetRepository(typeof(ISample));
            freshedDict = new Dictionary<SampleTabType, bool>();
            // Every known tab starts flagged as refreshed, so the first poll does not report
            // ForceFresh before any tab has been loaded.
            foreach (SampleTabType type in SampleClassificationTypeHelper.AllTypes)
            {
                freshedDict[type] = true;
            }
            // Subscribes to the analyzer, configuration and work-day events; Dispose removes the
            // same subscriptions through UnRegisterEvent.
            RegisterEvent();
        }

        /// <summary>
        /// Only the RackCache tab yields data; any other tab gets an empty list. The samples found
        /// in all cache racks of the filtered analyzers are converted to summaries and placed in
        /// one SampleSummaryGroup per order specification, so callers that check the group count
        /// against the number of orders see a match. isAsc and isDangerSampleDisplayFirst do not
        /// change the result.
        /// </summary>
        private IList<SampleSummaryGroup> FindRackCacheSample(SampleTabType sampleTabType, bool isAsc, IList<string> instrumentSerialNos, bool isDangerSampleDisplayFirst, params SampleOrderSpecification[] orders)
        {
            if (sampleTabType != SampleTabType.RackCache)
            {
                return new List<SampleSummaryGroup>();
            }

            List<SampleSummaryGroup> listGroup = new List<SampleSummaryGroup>();
            List<ISample> generalSamples = new List<ISample>();
            int unResolvedTubeCount;
            // Refills generalSamples with the samples of every cache-rack tube; the unresolved
            // count it returns is not needed here.
            GetAnalyzerRackCacheInfo(instrumentSerialNos, generalSamples, out unResolvedTubeCount);

            // Each group is built with its own fresh list of summaries, so with two orders the
            // same samples appear twice, once per group, in rack order.
            orders.ToList().ForEach((n => {
                                             listGroup.Add(new SampleSummaryGroup(new List<ISampleSummary>(), new List<ISampleSummary>(),
                                     new List<ISampleSummary>(),
                                     generalSamples.Select(s =>
                                     {
                                         ISampleSummary temp = WorkDaySamplesQuerier.Instance.ToSampleSummary(s);
                                         return temp;
                                     }).ToList(), new List<ISampleSummary>(), new List<ISampleSummary>()));
                                         }
                ));
            return listGroup;
        }

        /// <summary>
        /// Returns the number of cached tubes whose sample was found and whose state is UnResolved,
        /// not the number of cached samples. For example, eight cached samples of which three are
        /// unresolved give 3; any tab other than RackCache gives 0.
        /// </summary>
        private int GetRackCacheSampleCount(SampleTabType sampleTabType, IList<string> instrumentSerialNos)
        {
            if (sampleTabType != SampleTabType.RackCache)
            {
                return 0;
            }

            List<ISample> generalSamples = new List<ISample>();
            int unResolvedTubeCount;
            GetAnalyzerRackCacheInfo(instrumentSerialNos, generalSamples, out unResolvedTubeCount);
            return unResolvedTubeCount;
        }

        /// <summary>
        /// The rack cache supplies no urgent samples, so an empty group is returned whatever the
        /// tab or analyzers.
        /// </summary>
        private UrgentSampleSummaryGroup FindRackCacheUrgentSamples(SampleTabType sampleTabType,
                                                    IList<string> instrumentSerialNos)
        {
            return new UrgentSampleSummaryGroup();
        }

        /// <summary>
        /// Finds the first rack-cache sample whose summary satisfies the condition and returns its
        /// identifier, or the empty string when the tab is not RackCache or nothing matches.
        /// Matching follows the rack and tube order of GetAnalyzerRackCacheInfo.
        /// </summary>
        private string GetMatchRackCacheSamples(SampleTabType sampleTabType,
            DBQueryCondition condition, IList<string> instrumentSerialNos)
        {
            if (sampleTabType != SampleTabType.RackCache)
            {
                return string.Empty;
            }

            List<ISample> generalSamples = new List<ISample>();
            int unResolvedTubeCount;
            GetAnalyzerRackCacheInfo(instrumentSerialNos, generalSamples, out unResolvedTubeCount);
            IEnumerable<SampleSummary>  sample = generalSamples.Select(s => 
                {
                   
                    return (SampleSummary) WorkDaySamplesQuerier.Instance.ToSampleSummary(s);
                }).Where(
                    p => { return p.IsMatchConditon(condition); });
            // The projection and filter run lazily; Count walks the whole sequence and First walks
            // it again up to the first match.
            if (sample.Count() <= 0)
            {
                return string.Empty;
            }
            return sample.First().Identifier;
        }

        /// <summary>
        /// 获取带分析仪测试模块的反转架信息；
        /// </summary>
        /// <param name="instrumentSerialNos"></param>
        /// <returns></returns>
        private List<RackCacheDisplayModel> GetRackCacheDisplayModel(List<string> instrumentSerialNos)
        {
            // Builds one display model per analyzer in the filter, skipping analyzers for which
            // the per-analyzer overload returns null; no matching analyzers gives an empty list
            // rather than null.
            List<RackCacheDisplayModel> rackCacheDisplayModels = new List<RackCacheDisplayModel>();
            List<IAnalyzer> analyzers = GetAnalyzers(instrumentSerialNos);
            if (null == analyzers || analyzers.Count <= 0)
            {
                return rackCacheDisplayModels;
            }

            try
            {
                foreach (IAnalyzer analyzer in analyzers)
                {
                    RackCacheDisplayModel rackCacheDisplayModel = GetRackCacheDisplayModel(analyzer);
                    if (null != rackCacheDisplayModel)
                    {
                        rackCacheDisplayModels.Add(rackCacheDisplayModel);
                    }
                }
            }
            catch (Exception ex)
            {
                // Non-critical exceptions are logged and swallowed, so the caller receives the
                // models built before the failure; critical ones are rethrown after logging.
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
            return rackCacheDisplayModels;
        }

        private void RegisterEvent()
        {
            try
            {
                // Rack dispatches trigger a RackCache refresh, DisplayConfig updates and work-day
                // refreshes flag every tab except Query for a forced refresh.
                AnalyzerEventsListener.Instance.RackCacheDispatched += OnRackCacheDispatched;
                ConfigProvider.ConfigUpdated += OnConfigUpdated;
                RegisterWorkDaySamplesQuerierEvents();
            }
            finally
            {
                // The trace line is written in finally, so it appears even when a subscription
                // throws and the exception propagates.
                GenericLogger<TraceLogger>.RecordInfo("RackCacheManageApp.RegisterEvent");
            }
        }

        /// <summary>
        /// Mirror of RegisterEvent, called from Dispose so the singletons stop holding this
        /// instance through its handlers.
        /// </summary>
        private void UnRegisterEvent()
        {
            try
            {
                AnalyzerEventsListener.Instance.RackCacheDispatched -= OnRackCacheDispatched;
                ConfigProvider.ConfigUpdated -= OnConfigUpdated;
                UnregisterWorkDaySamplesQuerierEvents();
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("RackCacheManageApp.UnRegisterEvent");
            }
        }

        private void RegisterWorkDaySamplesQuerierEvents()
        {
            // Removing the handler first keeps a repeated registration from subscribing
            // OnWorkDaySamplesRefreshed twice.
            UnregisterWorkDaySamplesQuerierEvents();
            IWorkDaySamplesQuerier workDaySamplesQuerier = WorkDaySamplesQuerier.Instance;
            workDaySamplesQuerier.Refreshed += OnWorkDaySamplesRefreshed;

        }

        private void UnregisterWorkDaySamplesQuerierEvents()
        {
            IWorkDaySamplesQuerier workDaySamplesQuerier = WorkDaySamplesQuerier.Instance;
            workDaySamplesQuerier.Refreshed -= OnWorkDaySamplesRefreshed;
        }

        /// <summary>
        /// Rebuilds the RackCache collection without cloning, then marks the tab unrefreshed so the
        /// next PollCollectionData returns ForceFresh and the client reloads the new contents.
        /// </summary>
        private void OnRackCacheDispatched(object sender, EventArgs e)
        {
            RefreshSpecificOrderSamples(SampleTabType.RackCache, false, SampleOrderField.Time);
            // Must follow the refresh: RefreshSpecificOrderSamples sets the flag to true, and
            // clearing it afterwards is what makes the client notice the change.
            SetFreshingFlag(SampleTabType.RackCache, false);
        }

        /// <summary>
        /// Resolves instrument serial numbers to analyzers; a null or empty list means every
        /// activated analyzer. Empty strings and serials with no analyzer are skipped, and Distinct
        /// drops repeats when two serials resolve to an equal analyzer, for example the same serial
        /// listed twice.
        /// </summary>
        private List<IAnalyzer> GetAnalyzers(IList<string> instrumentSerialNos)
        {
            bool isQueryAllAnalyzers = instrumentSerialNos == null || instrumentSerialNos.Count <= 0 ? true : false;
            List<IAnalyzer> analyzers = new List<IAnalyzer>();
            if (!isQueryAllAnalyzers)
            {
                IAnalyzer analyzer;
                foreach (string instrumentSerialNo in instrumentSerialNos)
                {
                    if (string.IsNullOrEmpty(instrumentSerialNo))
                    {
                        continue;
                    }

                    analyzer = AnalyzerActivateService.Instance.GetAnalyzerByInstrumentSerialNo(instrumentSerialNo);
                    if (null != analyzer)
                    {
                        analyzers.Add(analyzer);
                    }
                }
            }
            else
            {
                // ToList below copies this into a new list, so the returned list is never the
                // service's own collection.
                analyzers = AnalyzerActivateService.Instance.Analyzers;
            }

            return analyzers.Distinct().ToList();
        }

        /// <summary>
        /// Fills cacheSamples with the blood samples of every tube in every cache rack of the
        /// selected analyzers and counts those tubes whose state is UnResolved. The list is cleared
        /// first, so callers always pass a list they own. Without a current work day or querier
        /// both outputs stay empty and zero.
        /// </summary>
        private void GetAnalyzerRackCacheInfo(IList<string> instrumentSerialNos,
            List<ISample> cacheSamples, out int unResolvedTubeCount)
        {
            // Outputs are reset before any early return so a caller never sees stale values from
            // an earlier call.
            unResolvedTubeCount = 0;
            cacheSamples.Clear();
            List<IAnalyzer> analyzers = GetAnalyzers(instrumentSerialNos);

            IWorkDaySamplesQuerier workDaySamplesQuerier = WorkDaySamplesQuerier.Instance;
            WorkDay workday = WorkDayService.Instance.CurrentWorkDay;
            if (null == workday || null == workDaySamplesQuerier)
            {
                GenericLogger<TraceLogger>.RecordInfo("RackCacheManageApp:GetAnalyzerRackCacheInfo WorkdaySamples Invalid");
                return;
            }

            try
            {
                foreach (IAnalyzer analyzer in analyzers)
                {
                    if (null == analyzer)
                    {
                        continue;
                    }

                    List<List<ITube>> cacheTubesList = GetRachCacheTubes(analyzer);
                    if (null == cacheTubesList || cacheTubesList.Count <= 0)
                    {
                        continue;
                    }

                    foreach (List<ITube> rackTubeList in cacheTubesList)
                    {
                        if (null == rackTubeList || rackTubeList.Count <= 0)
                        {
                            continue;
                        }

                        foreach (ITube tube in rackTubeList)
                        {
                            // Empty slots and tubes without a sample ID are ignored; a tube whose
                            // sample cannot be found is skipped entirely, so it counts neither as
                            // a sample nor as unresolved.
                            if (null != tube && !string.IsNullOrEmpty(tube.SampleID))
                            {
                                ISample sample = AnalyzeService.Instance.FindRelateSample(tube, tube.SampleID, ItemType.Blood);
                                if (null == sample)
                                {
                                    continue;
                                }

                                cacheSamples.Add(sample);
                                // The unresolved count is bounded by the number of samples added:
                                // three found samples of which two are UnResolved give a count of
                                // 2.
                                if (tube.ResolvedState == ResolvedState.UnResolved)
                                {
                                    unResolvedTubeCount++;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// 获取某台分析仪反转架信息；
        /// </summary>
        /// <param name="analyzer"></param>
        /// <returns></returns>
        private RackCacheDisplayModel GetRackCacheDisplayModel(IAnalyzer analyzer)
        {//如果库中无样本数据，那么画面上应该不显示任何反转架的信息
            // Builds the rack layout shown for one analyzer, one RackDisplayModel per non-empty
            // cache rack and one TubeDisplayModel per slot. Returns null when the analyzer has no
            // rack cache, when there is no current work day, or when no rack tubes could be read.
            if (null == analyzer || null == analyzer.ControlDevice || null == analyzer.ControlDevice.RackCache || null == analyzer.ControlDevice.RackCache.CacheRack)
            {
                GenericLogger<TraceLogger>.RecordInfo("GetRackCacheDisplayModel:GetRackCacheDisplayModel Analyzer Invalid");
                return null;
            }
            
            RackCacheDisplayModel rackCacheDisplayModel = new RackCacheDisplayModel();
            rackCacheDisplayModel.AnalyzerIdentifier = analyzer.Identifier;
            rackCacheDisplayModel.RackInfos = new List<RackDisplayModel>();

            IWorkDaySamplesQuerier workDaySamplesQuerier = WorkDaySamplesQuerier.Instance;
            WorkDay workday = WorkDayService.Instance.CurrentWorkDay;
            if (null == workday || null == workDaySamplesQuerier)
            {
                GenericLogger<TraceLogger>.RecordInfo("RackCacheManageApp:GetRackCacheDisplayModel WorkdaySamples Invalid");
                return null;
            }
            // An analyzer whose cache racks produce no tube lists yields null, and
            // GetRackCacheDisplayModel(List) then leaves it out.
            List<List<ITube>> cacheTubesList = GetRachCacheTubes(analyzer);
            if (null == cacheTubesList || cacheTubesList.Count <= 0)
            {
                return null;    
            }
            
            foreach (List<ITube> rackTubeList in cacheTubesList)
            {
                if (null == rackTubeList || rackTubeList.Count <= 0)
                {
                    continue;
                }

                // Racks whose tube list is null or empty are skipped, so the rack list can be
                // shorter than the number of cache racks.
                RackDisplayModel rackDisplayModel = new RackDisplayModel();
                rackDisplayModel.TubeInfos = new List<TubeDisplayModel>();

                foreach (ITube tube in rackTubeList)
                {
                    TubeDisplayModel tubeDisplayModel = new TubeDisplayModel();
                    // A null entry stands for an empty slot: it gets the empty identifier and is
                    // shown unresolved.
                    if (null == tube)//空管
                    {
                        tubeDisplayModel.Identifier = string.Empty;
                        tubeDisplayModel.IsResolved = false;
                    }
                    else if (string.IsNullOrEmpty(tube.SampleID))
                    {
                        // A tube without a sample ID gets a newly generated GUID string as
                        // identifier, different on every call, and is shown resolved.
                        tubeDisplayModel.Identifier = GuidCreator.NewGuid().ToString();
                        tubeDisplayModel.IsResolved = true;
                    }
                    else
                    {
                        // Samples are looked up as blood items using both the tube and its sample
                        // ID.
                        ISample sample = AnalyzeService.Instance.FindRelateSample(tube, tube.SampleID, ItemType.Blood);

                        // A sample that cannot be found, or whose concerned reports are all in
                        // states the user cannot access, is shown like a tube without a sample:
                        // new GUID, resolved.
                        if (null == sample || !IsAccessableConcernResolveState(sample))
                        {
                            tubeDisplayModel.Identifier = GuidCreator.NewGuid().ToString();
                            tubeDisplayModel.IsResolved = true;

                        }
                        else
                        {
                            // Only here does the slot carry the real sample identifier, sample ID
                            // and serial number; the serial number falls back to the empty string
                            // without SampleInfo.
                            tubeDisplayModel.Identifier = sample.Identifier;
                            tubeDisplayModel.IsResolved = tube.ResolvedState == ResolvedState.Resolved || tube.ResolvedState == ResolvedState.Resolved;
                            tubeDisplayModel.SampleID = sample.SampleID;
                            tubeDisplayModel.SerialNumber = null != sample.SampleInfo ? sample.SampleInfo.SerialNumber : string.Empty;
                        }
                        // Set from every non-null tube of the rack, so the last such tube's rack
                        // ID is the one kept; a rack of only empty slots leaves RackNo at its
                        // default.
                        rackDisplayModel.RackNo = tube.Position.RackID;
                    }

                    rackDisplayModel.TubeInfos.Add(tubeDisplayModel);
                }

                rackCacheDisplayModel.RackInfos.Add(rackDisplayModel);
            }
            return rackCacheDisplayModel;
        }

        /// <summary>
        /// Reads the tube list of each cache rack of the analyzer, in cache order. An analyzer
        /// without a control device, rack cache or cache rack collection gives an empty list.
        /// </summary>
        private List<List<ITube>> GetRachCacheTubes(IAnalyzer analyzer)
        {
            List<List<ITube>> cacheTubesList = new List<List<ITube>>();
            if (null == analyzer || null == analyzer.ControlDevice || null == analyzer.ControlDevice.RackCache || null == analyzer.ControlDevice.RackCache.CacheRack)
            {
                return cacheTubesList;
            }

            try
            {
                // The inner lists come straight from FindRackTubes and may be null or empty;
                // callers skip such entries.
                foreach (IRack rack in analyzer.ControlDevice.RackCache.CacheRack)
                {
                    List<ITube> rackTubeList = analyzer.FindRackTubes(rack);
                    cacheTubesList.Add(rackTubeList);
                }
            }
            catch (Exception ex)
            {
                // Non-critical failures are logged and the racks read so far are returned;
                // critical ones are rethrown.
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
            }
            return cacheTubesList;
        }

        /// <summary>
        /// 样本是否符合反转架状态判断（只有用户可以目视检查的样本状态才可以设置为Being和UnIdentified）
        /// </summary>
        /// <param name="sample"></param>
        /// <returns></returns>
        private bool IsAccessableConcernResolveState(ISample sample)
        {
            // True when at least one effective report of a type that concerns the resolve state is
            // in a user-accessible state. Null reports give false, and so do reports none of which
            // concern the resolve state.
            IEnumerable<IReport> reports = sample.EffectiveReports;
            if (null == reports)
            {
                return false;
            }

            bool isAccessable = false;
            IEnumerable<IReport> filterReports = reports.Where(r => ReportTypeHelper.ConcernResolveState(r.Type));
            foreach (IReport report in filterReports)
            {
                // Accumulates with OR over the filtered reports, so one accessible report out of
                // three is enough for true.
                isAccessable = isAccessable || SampleStateHelper.IsUserAccessable(report.State);
            }
            return isAccessable;
        }

        /// <summary>
        /// Count for a tab: -1 when the specification is null (GetSamplesCount then falls back to
        /// the cached model), the unresolved rack-cache tube count for RackCache, otherwise the
        /// work-day querier's count.
        /// </summary>
        private int GetCount(SampleTabSpecification sampleTabDetails)
        {
            if (null == sampleTabDetails)
            {
                return -1;
            }

            SampleTabType tabType = sampleTabDetails.CusSampleTabType;
            if (SampleTabType.RackCache == tabType)
            {
                return GetRackCacheSampleCount(tabType, FilterSerialNos);
            }
            else
            {
                return WorkDaySamplesQuerier.Instance.GetSampleCount(sampleTabDetails);
            }
        }

        /// <summary>
        /// Dispatches by tab type: RackCache reads the analyzers' cache racks filtered by
        /// FilterSerialNos, every other tab asks the work-day querier. A null specification gives
        /// null, which QueryPredefinedSampleSet treats as an error.
        /// </summary>
        private IList<SampleSummaryGroup> GetSamples(SampleTabSpecification sampleTabDetails,
            bool isAsc,
            bool isUrgencySampleFirst,
            params SampleOrderSpecification[] orders)
        {
            if (null == sampleTabDetails)
            {
                return null;
            }

            SampleTabType tabType = sampleTabDetails.CusSampleTabType;
            if (SampleTabType.RackCache == tabType)
            {
                return FindRackCacheSample(tabType, isAsc, FilterSerialNos, isUrgencySampleFirst, orders);
            }
            else
            {
                return WorkDaySamplesQuerier.Instance.FindSamples(sampleTabDetails, isAsc,
                                                                  isUrgencySampleFirst,
                                                                  orders);
            }
        }
        /// <summary>
        /// Urgent samples come only from the work-day querier; a null specification or the
        /// RackCache tab gets an empty group, never null.
        /// </summary>
        private UrgentSampleSummaryGroup GetUrgentSamples(SampleTabSpecification sampleTabDetails)
        {
            if (null == sampleTabDetails)
            {
                return new UrgentSampleSummaryGroup();
            }

            SampleTabType tabType = sampleTabDetails.CusSampleTabType;
            if (SampleTabType.RackCache == tabType)
            {
                return new UrgentSampleSummaryGroup();
            }
            else
            {
                return WorkDaySamplesQuerier.Instance.FindUrgentSamples(sampleTabDetails);
            }
        }

        #region インターフェイスメソッドインプリメント
        #region 样本搜索

        /// <summary>
        /// 搜索匹配的样本
        /// </summary>
        /// <param name="condition">搜索条件</param>
        /// <returns>第一个搜索到的匹配样本；如果无匹配样本，则返回null</returns>
        public string GetMatchSample(SampleTabType tabType, DBQueryCondition condition)
        {
            // The tab's latest specification decides the source; without one the empty string is
            // returned.
            SampleTabSpecification sampleTabDetails = classificationModel.GetLatestSampleTabSpecification(tabType);
            if (null == sampleTabDetails)
            {
                return string.Empty;
            }

            // Dispatch uses the specification's CusSampleTabType, which may differ from the
            // tabType argument used to look the specification up.
            SampleTabType consultType = sampleTabDetails.CusSampleTabType;
            if (SampleTabType.RackCache == consultType)
            {
                return GetMatchRackCacheSamples(consultType, condition, FilterSerialNos);
            }
            else
            {
                return WorkDaySamplesQuerier.Instance.GetMatchSamples(sampleTabDetails, condition);
            }
        }
        #endregion
        #region 搜索历史
        /// <summary>
        /// 准备 用户查询记录
        /// </summary>
        /// <returns></returns>
        public List<AdvanceSearchHistoryDto> PrepareUserAdvanceSearchHistory()
        {
            // History is read per login user from the shared UserAdvanceSearchHistoryConfig; a
            // missing config or a null result gives an empty list instead of null.
            string userId = GetsCurrentLoginUserId();
            UserAdvanceSearchHistoryConfig userConfig = ConfigProvider.ReadConfig<UserAdvanceSearchHistoryConfig>();
            if (null == userConfig)
            {
                GenericLogger<TraceLogger>.RecordInfo("SampleCollectionManageApp.PrepareUserAdvanceSearchHistory: null == userConfig");
                return new List<AdvanceSearchHistoryDto>();
            }
            List<AdvanceSearchHistoryDto> userHistoryConfig = userConfig.PrepareUserSearchHistoryConfig(userId);
            return userHistoryConfig ?? new List<AdvanceSearchHistoryDto>();
        }

        /// <summary>
        /// 保存用户的查询记录
        /// </summary>
        /// <param name="changedSearchHistory"></param>
        /// <returns></returns>
        public bool UpdateUserAdvanceSearchHistory(AdvanceSearchHistoryDto changedSearchHistory)
        {
            // Writes one changed history entry for the current login user and returns the config's
            // own result; a null entry or a missing config returns false without writing.
            if (null == changedSearchHistory)
            {
                return false;
            }

            string userId = GetsCurrentLoginUserId();
            UserAdvanceSearchHistoryConfig userConfig = ConfigProvider.ReadConfig<UserAdvanceSearchHistoryConfig>();
            if (null == userConfig)
            {
                GenericLogger<TraceLogger>.RecordInfo("SampleCollectionManageApp.UpdateUserAdvanceSearchHistory: null == userConfig");
                return false;
            }

            return userConfig.UpdateUserSearchHistoryConfig(userId, changedSearchHistory);
        }
        #endregion

        #region 样本显示收集

        /// <summary>
        /// 是否需要加载反转架时间功能模块；
        /// </summary>
        /// <param name="filterAnalyzerID"></param>
        /// <returns></returns>
        public bool IsShowSampleTabRackCache(List<string> filterAnalyzerID)
        {
            // True when any selected analyzer uses a rack cache. The list holds analyzer
            // identifiers, not serial numbers; a null list means all activated analyzers, while an
            // empty list selects none and gives false.
            bool isNeedToShow = false;
           
            List<IAnalyzer> analyzers = new List<IAnalyzer>();
            if (null != filterAnalyzerID)
            {//FilterSerialNos为null时此交易应为直接载入反转架时间交易，显示所有仪器的反转架信息；
                IAnalyzer analyzer;
                foreach (string analyzerID in filterAnalyzerID)
                {
                    analyzer = AnalyzerActivateService.Instance.GetAnalyzerByAnalyzerIdentifier(analyzerID);
                    if (null != analyzer) 
                    {
                        analyzers.Add(analyzer);
                    }
                }
            }
            else
            {
                analyzers = AnalyzerActivateService.Instance.Analyzers;
            }

            isNeedToShow = analyzers.Any(n => { return n.RackCacheUsed; });
            return isNeedToShow;
        }

        /// <summary>
        /// 设置当前样本
        /// </summary>
        /// <param name="sampleTabType"></param>
        /// <param name="id"></param>
        /// <returns>成功返回ture，否则false</returns>
        public bool SetCurrentSample(SampleTabType sampleTabType, string id)
        {
            // Accepts an id only when the tab has a model with loaded keys and the id is among
            // them; an empty or null id is always accepted and clears the current sample.
            SampleCollectionModel model = classificationModel.GetSampleCollectionModel(sampleTabType);
            if (null != model && null != model.SampleKeyIds)
            {
                if (string.IsNullOrEmpty(id) || model.HasSample(id))
                {
                    model.CurSampleId = id;
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// 轮询，当前样本集合的变更
        /// </summary>
        /// <param name="sampleTabType"></param>
        /// <returns></returns>
        public CollectionPollResult PollCollectionData(SampleTabType sampleTabType)
        {
            // Reports, as combined flags, what the client must do for a tab: ForceFresh alone when
            // the tab was invalidated, otherwise NeedFresh when samples changed and True with the
            // added samples when samples were added. Without a model the result stays False.
            CollectionPollResult pollResult = new CollectionPollResult {State = CollectionState.False};
            // A forced refresh wins over everything else and returns early, so dirty and added
            // samples stay queued in the model for a later poll.
            if (CheckForceFresh(sampleTabType))
            {
                pollResult.State = CollectionState.ForceFresh;
                return pollResult;
            }
            SampleCollectionModel model = classificationModel.GetSampleCollectionModel(sampleTabType);
            Dictionary<string, SampleGroupType> addDic;
            if (null != model)
            {
                // Dirty ids are only counted here; they stay in the model until GetDirtySamples
                // collects them.
                if (model.DirtyIdsCount > 0)
                {
                    pollResult.State |= CollectionState.NeedFresh;
                }
                // The added samples are taken and cleared in one call, so each addition is
                // reported to at most one poll.
                addDic = model.CheckAndClearAddedSamples();
                if (addDic.Count > 0)
                {
                    pollResult.State |= CollectionState.True; pollResult.AddSamples = addDic;
                }
            }
            // With an invalid licence the answer is False, although the added samples have already
            // been cleared from the model.
            return !Licence.Instance.IsValid ? new CollectionPollResult { State = CollectionState.False } : pollResult;
        }

        /// <summary>
        /// 轮询，危急样本集合的变更
        /// </summary>
        /// <param name="sampleTabType"></param>
        /// <returns></returns>
        public CollectionState PollAlarmSampleCollectionData(SampleTabType sampleTabType)
        {
            // NeedFresh when the tab's alarm model reports a change and the licence is valid;
            // otherwise False. The Changed flag is not reset here.
            AlarmSampleModel model = classificationModel.GetAlarmSampleModel(sampleTabType);
            if (null != model && model.Changed)
            {
                return !Licence.Instance.IsValid ? CollectionState.False : CollectionState.NeedFresh;
            }
            return CollectionState.False;
        }
        /// <summary>
        /// 刷新 危急样本集合
        /// </summary>
        /// <param name="sampleTabType"></param>
        /// <param name="orderColumn"></param>
        /// <returns></returns>
        public AlarmSampleModel RefreshAlarmSamples(SampleTabType sampleTabType, SampleOrderField orderColumn)
        {
            // Rebuilds the tab's alarm model and stores it in the classification model; the caller
            // receives it only while the licence is valid, otherwise null. In exhibit mode the
            // alarm lists come from the cached sample collection, which is built first if the tab
            // has none.
            bool isLicensed = false;
            UrgentSampleSummaryGroup getUrgentSamplesRes = null;
            bool hasError = false;
            try
            {
                AlarmSampleModel alarmModel = null;
                isLicensed = Licence.Instance.IsValid;
                // Exhibit mode never asks the work-day querier; it derives alarms from the trimmed
                // exhibit collection.
                if (ServerMode.Instance.IsExhibitMode)
                {
                    SampleCollectionModel sampleModel = classificationModel.GetSampleCollectionModel(sampleTabType);
                    if (null == sampleModel)
                    {
                        sampleModel = GetExhibitModeSamples(sampleTabType, orderColumn);
                        classificationModel.SetSampleCollectionModel(sampleTabType, sampleModel);
                        SetFreshingFlag(sampleTabType, true);
                    }
                    if (null != sampleModel)
                    {
                        alarmModel = sampleModel.NewAlarmModel();
                    }
                }
                else
                {
                    // A null result from the querier marks an error for the trace line but is
                    // replaced by an empty group, so an alarm model with empty lists is still
                    // stored.
                    getUrgentSamplesRes = GetUrgentSamples(classificationModel.GetLatestSampleTabSpecification(sampleTabType));
                    hasError = hasError || null == getUrgentSamplesRes;

                    UrgentSampleSummaryGroup group = null == getUrgentSamplesRes
                                                    ? new UrgentSampleSummaryGroup()
                                                    : getUrgentSamplesRes;
                    // Only identifiers are kept, one list per urgency kind, in the order the
                    // querier returned them.
                    alarmModel = new AlarmSampleModel
                    {
                        DangerSamples = group.DangerSamples.Select(s => s.Identifier).ToList(),
                        TATAlarmSamples = group.TatAlarmSamples.Select(s => s.Identifier).ToList(),
                        TATWarningAlarmSamples = group.TatWarningSamples.Select(s => s.Identifier).ToList(),
                        STATSamples = group.STATSamples.Select(s => s.Identifier).ToList(),
                        ASAPSamples = group.ASAPSamples.Select(s => s.Identifier).ToList()
                    };
                }

                // The model is stored even when the licence is invalid; only the return value is
                // withheld.
                classificationModel.SetAlarmSampleModel(sampleTabType, alarmModel);

                return isLicensed ? alarmModel : null;
            }
            finally
            {
                // Written only when the querier returned null.
                GenericLogger<TraceLogger>.RecordInfoIf(hasError, "SampleCollectionManageApp.RefreshAlarmSamples:fail, sampleTabType is {0}, isLicensed is {1}, getUrgentSamplesRes is {2}, hasError is {3}.", sampleTabType, isLicensed, getUrgentSamplesRes, hasError);
            }
        }


        /// <summary>
        /// 查询样本ui所需要显示的字段
        /// </summary>
        /// <param name="sampleTabType">srcCollectionType</param>
        /// <param name="id">样本"项目guid"</param>
        /// <returns></returns>
        public SampleDisplayFields QuerySampleFields(SampleTabType sampleTabType, string id)
        {
            // Display fields of one sample in a tab's current collection. A tab with no model
            // throws ArgumentException; an id outside the collection is logged and gives null.
            SampleCollectionModel model = classificationModel.GetSampleCollectionModel(sampleTabType);
            if (null == model)
            {
                throw new ArgumentException(sampleTabType.ToString(), "sampleTabType");
            }

            if (!model.HasSample(id))
            {
                GenericLogger<TraceLogger>.RecordInfo(
                    "SampleCollectionManageApp.QuerySampleFields:fail, Not Contains id is {0}, sampleTabSpecification.CusSampleTabType is {1}. ",
                                                      id, sampleTabType);
                return null;
            }
            bool isTodaySampleType = SampleClassificationTypeHelper.IsTodaySampleType(sampleTabType);
            SampleDisplayFields ret = model.GetSampleFields(isTodaySampleType, id);
            // A null result means the cached collection no longer matches the data, so the tab is
            // flagged and the next poll forces a refresh.
            if (ret == null)
            {
                SetFreshingFlag(sampleTabType, false);
            }

            if (ServerMode.Instance.IsExhibitMode && ret != null)
            {
                // Exhibit mode moves the creation time onto today's date, keeping only hour and
                // minute: a sample created at 14:35 on an earlier day is shown as 14:35 today,
                // seconds dropped.
                ret.CreateTime = DateTimeHelper.Now.Date.AddHours(ret.CreateTime.Hour).AddMinutes(ret.CreateTime.Minute);
            }
            // Fields are withheld, returning null, when the licence is invalid, after the refresh
            // flag has already been updated.
            return !Licence.Instance.IsValid ? null : ret;
        }

        /// <summary>
        /// 查询样本列表画面显示的信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public TableDisplayFields QueryTableFields(string id)
        {
            // Loads the sample straight through ApplicationsHelper, without any tab collection; an
            // unknown id gives null.
            TableDisplayFields ret = null;
            ISample sample = ApplicationsHelper.QuerySample(id);
            if (null != sample)
            {
                ret = ApplicationsHelper.CreateTableDisplayFields(sample);
            }
            // Same exhibit-mode time shift as in QuerySampleFields, applied to the table's sample
            // info.
            if (ServerMode.Instance.IsExhibitMode && ret != null)
            {
                ret.SampleInfo.CreateTime = DateTimeHelper.Now.Date.AddHours(ret.SampleInfo.CreateTime.Hour).
                    AddMinutes(ret.SampleInfo.CreateTime.Minute);
            }
            return ret;
        }

        /// <summary>
        /// Queries each id separately and drops those that return null, so the result can be
        /// shorter than the input and its positions need not match ids.
        /// </summary>
        public List<TableDisplayFields> QueryBatchTableFields(List<string> ids)
        {
            if (null != ids && ids.Count > 0)
            {
                TableDisplayFields cell = null;
                List<TableDisplayFields> result = new List<TableDisplayFields>();
                foreach (string id in ids)
                {
                    cell = QueryTableFields(id);
                    if (null != cell)
                    {
                        result.Add(cell);
                    }
                }
                return result;
            }
            // A null or empty id list gives null, not an empty list.
            return null;
        }

        /// <summary>
        /// 获取变更的样本
        /// </summary>
        /// <param name="sampleTabType"></param>
        /// <returns></returns>
        public List<string> GetDirtySamples(SampleTabType sampleTabType)
        {
            // Takes the dirty ids and clears them in one step; a tab without a model gives null.
            // The ids are cleared even when the licence check then withholds them.
            List<string> ret = null;
            SampleCollectionModel model = classificationModel.GetSampleCollectionModel(sampleTabType);
            if (null != model)
            {
                ret = model.GetDirtyIdsAndClear();
            }
            return !Licence.Instance.IsValid ? null : ret;
        }

        /// <summary>
        /// 刷新预定义集合（井号，位置号，预稀释）的样本；
        /// </summary>
        /// <param name="sampleTabType"></param>
        /// <param name="orderColumn"></param>
        /// <returns>获取成功则返回一个sample集合列表，失败则返回null</returns>
        public SampleCollectionModelExtension RefreshSpecificOrderSamples(SampleTabType sampleTabType, SampleOrderField orderColumn)
        {
            // Public overload that always returns a light clone, so the caller's copy is detached
            // from the cached collection.
            return RefreshSpecificOrderSamples(sampleTabType, true, orderColumn);
        }

        /// <summary>
        /// 刷新预定义集合（井号，位置号，预稀释...）的样本；
        /// </summary>
        /// <param name="sampleTabType"></param>
        /// <param name="getClone"></param>
        /// <param name="orderColumn"></param>
        /// <returns>获取成功则返回一个sample集合列表，失败则返回null</returns>
        public SampleCollectionModelExtension RefreshSpecificOrderSamples(
            SampleTabType sampleTabType, bool getClone, SampleOrderField orderColumn)
        {
            // Rebuilds a tab's collection, stores it in the classification model and marks the tab
            // refreshed. Returns null for a tab type that is not among the known types; otherwise
            // an extension with the model and the ids the store reported as added, or an empty
            // extension when the licence is invalid.
            SampleCollectionModel model = null;
            bool ret = false;
            try
            {
                // Unknown tab types return null before anything is stored, and the trace line
                // records the failure.
                if (!SampleClassificationTypeHelper.AllTypes.Contains(sampleTabType))
                {
                    return null;
                }

                if (ServerMode.Instance.IsExhibitMode)
                {
                    model = GetExhibitModeSamples(sampleTabType, orderColumn);
                }
                else
                {
                    model = QueryPredefinedSampleSet(classificationModel.GetLatestSampleTabSpecification(sampleTabType),orderColumn);
                }

                // Storing the model yields the ids that are new compared with the previous
                // collection; they travel to the caller with the model.
                List<string> addedId = classificationModel.SetSampleCollectionModel(sampleTabType, model);
                // Marking the tab refreshed ends any ForceFresh state reported by
                // PollCollectionData.
                SetFreshingFlag(sampleTabType,true);
                // Cloning happens after storing, so the stored model and the returned one are
                // separate objects; OnRackCacheDispatched passes false because it does not use the
                // returned model.
                if (getClone)
                {
                    model = null == model ? null : model.LightCloneWithoutCache();
                }
                ret = !(null == model);
                // The new collection is stored even when the licence is invalid; only the returned
                // data is emptied.
                return Licence.Instance.IsValid ? new SampleCollectionModelExtension(model, addedId) : new SampleCollectionModelExtension();
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!ret, "SampleCollectionManageApp.RefreshPredefineSamples:fail, sampleTabType is {0}, getClone is {1}, model is {2}, orderColumn is {3}, isSuccess is {4}.", sampleTabType, getClone, model, orderColumn, ret);
            }
        }

        /// <summary>
        /// 修改样本显示区域集合
        /// </summary>
        /// <param name="tabType"></param>
        /// <param name="sampleTabSpecification"></param>
        /// <param name="isInital"></param>
        /// <returns></returns>
        public bool UpdateSampleViewCollection(SampleTabType tabType,
                                               SampleTabSpecification sampleTabSpecification,
                                               bool isInital)
        {
            // Passed straight through; the classification model decides how the specification and
            // the initial flag change the tab.
            return classificationModel.UpdateSampleViewCollection(tabType, sampleTabSpecification, isInital);
        }
        /// <summary>
        /// Count shown for a tab. Outside exhibit mode the Query tab uses CurQueryRecordsCount and
        /// other tabs ask GetCount. A negative result, or exhibit mode where nothing is asked,
        /// falls back to the cached collection, building it first in exhibit mode. Example: in
        /// exhibit mode a General tab with no model is built, trimmed to at most 20 samples, and
        /// its key count is returned.
        /// </summary>
        public int GetSamplesCount(SampleTabType sampleTabType)
        {
            int ret = -1;
            if (!ServerMode.Instance.IsExhibitMode)
            {
                if (sampleTabType == SampleTabType.Query)
                {
                    ret = CurQueryRecordsCount;
                }
                else
                {
                    ret = GetCount(classificationModel.GetLatestSampleTabSpecification(sampleTabType));
                }
            }
            // Reached in exhibit mode, where ret is still -1, or when GetCount returned -1 for a
            // missing tab specification.
            if (ret < 0)
            {
                SampleCollectionModel model = classificationModel.GetSampleCollectionModel(sampleTabType);
                // Only exhibit mode builds a missing model here; elsewhere a missing model simply
                // counts as zero.
                if ((sampleTabType != SampleTabType.Query) && null == model && ServerMode.Instance.IsExhibitMode)
                {
                    model = GetExhibitModeSamples(sampleTabType, SampleOrderField.Time);
                    classificationModel.SetSampleCollectionModel(sampleTabType, model);
                    SetFreshingFlag(sampleTabType, true);
                }
                if (sampleTabType == SampleTabType.Query)
                {
                    ret = CurQueryRecordsCount;
                }
                else
                {
                    // A tab without a model or without loaded keys counts as 0.
                    ret = null == model || null == model.SampleKeyIds ? 0 : model.SampleKeyIds.Count;
                }
            }
            // An invalid licence always reports 0, regardless of the count found.
            return !Licence.Instance.IsValid ? 0 : ret;
        }

        /// <summary>
        /// 开始导出异向操作
        /// </summary>
        /// <param name="sampleTabDetails"></param>
        /// <param name="condition"></param>
        /// <param name="type"></param>
        /// <param name="filterSerialNos"></param>
        /// <returns></returns>
        public bool BeginExportSampleIdsQuery(SampleTabSpecification sampleTabDetails,
            DBQueryCondition condition, SearchType type, List<string> filterSerialNos)
        {
            // Hands the export id query to the background worker and returns whether the worker
            // accepted it. The result is collected later with EndExportSampleIdsQuery once
            // IsAsyncQueryExportSampleIdsCompleted reports true.
            bool ret = queryExportSampleIdsWorker.StartTask(n =>
                                                 QueryAllExportSampleIdentifiers(n, sampleTabDetails, condition, type, filterSerialNos));
            return ret;
        }

        /// <summary>
        /// Collects every identifier a tab would export: for the Query tab it reruns the search
        /// through GetQueryTabAllSampleIdentifiers, for other tabs it takes all summaries the
        /// work-day querier finds for the specification. The cancellation source is accepted but
        /// not consulted here.
        /// </summary>
        private List<string> QueryAllExportSampleIdentifiers
            (CancellationTokenSource tasksCancellation, SampleTabSpecification sampleTabDetails,
            DBQueryCondition condition, SearchType type, List<string> filterSerialNos)
        {
            if (null == sampleTabDetails)
            {
                return new List<string>();
            }

            List<string> sampleIdentifiers = new List<string>();
            // Only the Query tab uses condition, type and filterSerialNos; the other tabs depend
            // on the specification alone.
            if (sampleTabDetails.CusSampleTabType == SampleTabType.Query)
            {
                sampleIdentifiers = GetQueryTabAllSampleIdentifiers(condition, type, filterSerialNos);
            }
            else
            {
                IList<ISampleSummary> result = WorkDaySamplesQuerier.Instance.FindSamplesByTabSpecification(sampleTabDetails);
                sampleIdentifiers = null != result ? result.Select(n => n.Identifier).ToList() : new List<string>();
            }
            return sampleIdentifiers;
        }

        /// <summary>
        /// 导出异向操作是否完成
        /// </summary>
        /// <returns></returns>
        public bool IsAsyncQueryExportSampleIdsCompleted()
        {
            // Polled by the client before EndExportSampleIdsQuery, so that the end call collects a
            // finished result.
            return queryExportSampleIdsWorker.TaskCompleted();
        }

        /// <summary>
        /// 结束导出异向操作
        /// </summary>
        /// <returns></returns>
        public List<string> EndExportSampleIdsQuery()
        {
            // The worker's result is cast to List<string>, which matches what
            // QueryAllExportSampleIdentifiers returns.
            return (List<string>)queryExportSampleIdsWorker.EndTask();
        }
        
        /// <summary>
        /// Runs a search synchronously and returns all matching identifiers ordered by time, or an
        /// empty list when the condition is null or nothing is found. Advanced and Similar searches
        /// edit the condition object passed in before querying.
        /// </summary>
        public List<string> GetQueryTabAllSampleIdentifiers(DBQueryCondition condition, SearchType type, List<string> filterSerialNos)
        {
            if (null == condition)
            {
                return new List<string>();
            }

            // A single ordering by time is requested, so the repository returns one container and
            // ret[0] holds its index.
            List < List<SampleOrderField>> arg = new List<List<SampleOrderField>>{new List<SampleOrderField>
                                            {
                                                SampleOrderField.Time
                                            }};
            List<ARContainer<ISample>> ret = null;
            switch (type)
            {
                case SearchType.Advanced:
                    // Results-related advanced searches do not query again: they return a copy,
                    // taken under the lock, of the ids cached by the last
                    // GetParamQueryRecordsCount.
                    if (IsExistSampleResultsRelatedCondition(condition))
                    {
                        List<string> result = new List<string>();
                        bool isLock = false;
                        try
                        {
                            Monitor.Enter(this, ref isLock);
                            result.AddRange(cacheResultsConditionSampleIds);
                        }
                        finally
                        {
                            if (isLock)
                            {
                                Monitor.Exit(this);
                            }
                        }
                        return result;
                    }

                    // The end date is moved one day on so the chosen last day is included,
                    // assuming the repository treats the end as exclusive: an end of day D at
                    // 00:00 becomes day D+1 at 00:00. The change is made on the caller's condition
                    // object.
                    if (condition.EndDateTime != null)
                    {
                        condition.EndDateTime = condition.EndDateTime.Value.AddDays(1);
                    }
                    ret = repository.QueryAdvanceSamples(condition, arg);
                    break;
                case SearchType.Similar:
                    SampleManagementConfig homePage = ConfigProvider.ReadConfig<SampleManagementConfig>();
                    int searchSampleRange = homePage.SearchSampleRange;
                    Pair<DateTime, DateTime> activedTime = WorkDayHelper.GetActivedTimeRangeOfOneDays(
                        WorkDayHelper.ComputeWorkDay());
                    // The range reaches back SearchSampleRange work days including the current
                    // one: with a range of 7, the start is the current work day's start minus 6
                    // days and the end is its end.
                    condition.StartDateTime = activedTime.First.AddDays(-searchSampleRange + 1);
                    condition.EndDateTime = activedTime.Second;
                    // Similar searches are limited to the chosen instruments; the list replaces
                    // any filter already on the condition.
                    condition.FilterIvds = filterSerialNos;
                    ret = repository.QuerySimilarSamples(condition, arg);
                    break;
                case SearchType.QCRetrospect: //质控回顾根据样本收集时间查找质控日内的测试样本
                    ret = repository.QuerySamplesByQCRetrospect(condition, arg);
                    break;
                case SearchType.ReagentRetrospect: //试剂回顾根据样本收集时间查找质控日内的测试样本
                    ret = repository.QuerySamplesByReagentRetrospect(condition, arg);
                    break;
            }

            // Any search type outside the four handled ones leaves ret null and also gives an
            // empty list.
            if (null == ret || ret.Count() <= 0)
            {
                return new List<string>();
            }
            return ret[0].QueryIndex;
        }

        #endregion
        #region 批量样本操作

        /// <summary>
        /// 准备批量导出样本
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public bool PrepareBatchExportSample(string fileName)
        {
            // First step of a batch export: resolves the file inside the cache directory,
            // recreates it (an existing file is truncated) and writes the header for the enabled
            // custom parameters. Returns true only if the header was written; non-critical
            // exceptions are logged and give false.
            string loginUser = string.Empty;
            bool isSucceed = false;
            try
            {
                ClientServiceProviderContextBase context = Context;
                loginUser = null == context ? string.Empty : context.LoginUserName;
                GenericLogger<TraceLogger>.RecordInfo("SampleCollectionApp: {0} begin prepare batch export sample to {1}", loginUser, fileName);

                // The custom parameter names are captured here and reused by every later append,
                // so the rows match this header even if the configuration changes during the
                // export.
                curExportCustomParams = GetExportCustomParams();
                fileName = GetCacheFilePath(fileName);
                // FileShare.None keeps other writers out while the header is written; the file is
                // closed again before returning.
                using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    // Encoding.Unicode writes UTF-16 little-endian with a byte order mark; the
                    // append step and the import reader use the same encoding.
                    using (StreamWriter sw = new StreamWriter(fs, Encoding.Unicode))
                    {
                        isSucceed = SampleIOHelper.WriteCvsHeader(sw, curExportCustomParams);
                        sw.Flush();
                    }
                }
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("SampleCollectionApp: {0} end prepare batch export sample to {1}, isOK = {2}", loginUser, fileName, isSucceed);
            }
            return isSucceed;
        }

        /// <summary>
        /// 开始批量导出样本
        /// </summary>
        /// <param name="ids"></param>
        /// <param name="fileName"></param>
        /// <param name="options"></param>
        /// <returns></returns>
        public bool BeginBatchExportSample(string[] ids, string fileName, SampleExportOptions options)
        {
            // Starts appending the given samples to a file prepared by PrepareBatchExportSample,
            // on the export worker. Null ids or a null file name return false without starting;
            // otherwise the worker's acceptance is returned and completion is polled through
            // IsAsyncExportSampleCompleted.
            ClientServiceProviderContextBase context = Context;
            string loginUser = null == context ? string.Empty : context.LoginUserName;
            if (null == ids || null == fileName)
            {
                return false;
            }

            GenericLogger<TraceLogger>.RecordInfo("SampleCollectionApp:{0} begin triggering batch export {1} to {2}.", loginUser, options, fileName);
            bool isTrggered = pollBatchExportWorker.StartTask(n => ExecuteBatchExport(n, ids, fileName, options));
            GenericLogger<TraceLogger>.RecordInfo("SampleCollectionApp:{0} end triggering batch export {1} to {2}, isOK={3}.", loginUser, options, fileName, isTrggered);
            return isTrggered;
        }
        
        /// <summary>
        /// Worker body that appends one value row per id to the cache file, passing the
        /// cancellation source through to the writer. Returns true when writing finished without an
        /// exception; non-critical exceptions are logged and give false, critical ones are
        /// rethrown.
        /// </summary>
        private bool ExecuteBatchExport(CancellationTokenSource token, string[] ids, string fileName, SampleExportOptions options)
        {
            if (null == ids || null == fileName)
            {
                return false;
            }

            string loginUser = string.Empty;
            bool isSucceed = false;
            try
            {
                ClientServiceProviderContextBase context = Context;
                loginUser = null == context ? string.Empty : context.LoginUserName;
                GenericLogger<TraceLogger>.RecordInfo("SampleCollectionApp:{0} begin execute batch export {1} to {2}.", loginUser, options, fileName);

                fileName = GetCacheFilePath(fileName);
                // FileMode.Append keeps the header written by PrepareBatchExportSample; if the
                // file does not exist it is created with no header.
                using (FileStream fs = new FileStream(fileName, FileMode.Append, FileAccess.Write, FileShare.None))
                {
                    using (StreamWriter sw = new StreamWriter(fs, Encoding.Unicode))
                    {
                        // Uses curExportCustomParams as captured at prepare time, so the value
                        // columns follow the header's column order.
                        SampleIOHelper.WriteCvsValue(token, sw, ids, options, curExportCustomParams);
                    }
                }
                isSucceed = true;
                return true;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return false;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("SampleCollectionApp:{0} end execute batch export {1} to {2}, isOK={3}.", loginUser, options, fileName, isSucceed);
            }
        }

        /// <summary>
        /// 开始按时间批量导出样本
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="options"></param>
        /// <returns></returns>
        public bool BeginBatchExportSampleByTime(string fileName, SampleExportOptions options)
        {
            // Same as BeginBatchExportSample, except the ids are found from the options' date
            // range inside the worker rather than supplied by the caller.
            ClientServiceProviderContextBase context = Context;
            string loginUser = null == context ? string.Empty : context.LoginUserName;
            GenericLogger<TraceLogger>.RecordInfo("SampleCollectionApp:{0} begin triggering batch export {1} to {2} by time.", loginUser, options, fileName);
            bool isTrggered = pollBatchExportWorker.StartTask(n => ExecuteBatchExportByTime(n, fileName, options));
            GenericLogger<TraceLogger>.RecordInfo("SampleCollectionApp:{0} end triggering batch export {1} to {2} by time, isOK={3}.", loginUser, options, fileName, isTrggered);
            return isTrggered;
        }
        
        /// <summary>
        /// Queries the samples in the options' date range and then reuses ExecuteBatchExport for
        /// the writing. This method has no catch, so a failing query ends the worker task with the
        /// exception.
        /// </summary>
        private bool ExecuteBatchExportByTime(CancellationTokenSource token, string fileName, SampleExportOptions options)
        {
            string loginUser = string.Empty;
            bool isSucceed = false;
            try
            {
                ClientServiceProviderContextBase context = Context;
                loginUser = null == context ? string.Empty : context.LoginUserName;
                GenericLogger<TraceLogger>.RecordInfo("SampleCollectionApp:{0} begin execute batch export {1} to {2} by time.", loginUser, options, fileName);
                GenericLogger<TraceLogger>.RecordInfo("SampleCollectionApp:{0} begin query sample for batch export {1} to {2} by time.", loginUser, options, fileName);

                ARContainer<ISample> sampleARContainer = null;
                List<string> ids = new List<string>();
                // Whole calendar days are covered: Begin at 08:30 on day D and End at 10:00 on day
                // D+2 give a range from D 00:00 to D+3 00:00.
                DBQueryCondition condition = new DBQueryCondition { StartDateTime = options.Begin.Date,EndDateTime = options.End.AddDays(1).Date };
                // Only samples in the default query states are exported.
                condition.State = DBQueryCondition.GetDefaultQueryConditionSampleStates();
                sampleARContainer = repository.Query(condition);
                ids.AddRange(sampleARContainer.QueryIndex);
                GenericLogger<TraceLogger>.RecordInfo("SampleCollectionApp:{0} end query sample for batch export {1} to {2} by time.", loginUser, options, fileName);

                // The id array is handed to the same writer as an id-based export, so header,
                // encoding and column order are identical.
                isSucceed = ExecuteBatchExport(token, ids.ToArray(), fileName, options);
                return isSucceed;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("SampleCollectionApp:{0} end execute batch export {1} to {2} by time, isOK={3}.", loginUser, options, fileName, isSucceed);
            }
        }

        /// <summary>
        /// 结束导出样本
        /// </summary>
        /// <returns></returns>
        public bool EndBatchExportSamples()
        {
            // Collects the export worker's result and then drops the captured parameter names
            // under the lock; it returns true whatever the export's outcome.
            pollBatchExportWorker.EndTask();
            bool isLock = false;
            try
            {
                Monitor.Enter(this, ref isLock);
                curExportCustomParams = null;
            }
            finally
            {
                if (isLock)
                {
                    Monitor.Exit(this);
                }
            }

            return true;
        }

        /// <summary>
        /// Cancels a running export and blocks until the worker's handle is signalled, so the file
        /// is no longer being written when Dispose continues. Non-critical exceptions are logged
        /// and swallowed.
        /// </summary>
        private void CancelBatchExportSamples()
        {
            string loginUser = string.Empty;
            try
            {
                ClientServiceProviderContextBase context = Context;
                loginUser = null == context ? string.Empty : context.LoginUserName;
                // A null result means no export task is running and there is nothing to wait for.
                IAsyncResult ar = pollBatchExportWorker.CancelTask();
                if (null != ar)
                {
                    GenericLogger<TraceLogger>.RecordInfo("SampleCollectionApp:{0} begin cancel export.", loginUser);
                    ar.AsyncWaitHandle.WaitOne();
                    GenericLogger<TraceLogger>.RecordInfo("SampleCollectionApp:{0} end cancel export.", loginUser);
                }
                bool isLock = false;
                try
                {
                    Monitor.Enter(this, ref isLock);
                    curExportCustomParams = null;
                }
                finally
                {
                    if (isLock)
                    {
                        Monitor.Exit(this);
                    }
                }

            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// 开始批量导入样本
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public StreamResultType BeginBatchImport(string fileName)
        {
            // Opens an import file in the cache directory, skips its first line as the header, and
            // succeeds only if at least one more line follows; a file holding only a header fails.
            // Exhibit mode always fails. On failure the streams are closed; on success they stay
            // open for PollBatchImport and a user log entry is recorded.
            if (ServerMode.Instance.IsExhibitMode)
            {
                return StreamResultType.Faild;
            }

            StreamResultType ret = StreamResultType.Faild;
            try
            {
                // Any import left open by an earlier call is closed before the new file is opened.
                ClearStream();
                fileName = GetCacheFilePath(fileName);
                fsImport = new FileStream(
                    fileName,
                    FileMode.Open, FileAccess.Read, FileShare.Read);
                // Read as UTF-16, matching the encoding used by the export.
                readerImport = new StreamReader(fsImport, Encoding.Unicode);
                if (!readerImport.EndOfStream)
                {
                    readerImport.ReadLine();
                }
                if (!readerImport.EndOfStream)
                {
                    ret = StreamResultType.Succeed;
                }
            }
            catch (Exception ex)
            {
                GenericLogger<TraceLogger>.RecordInfo(ex);
            }
            finally
            {
                // Success leaves fsImport and readerImport open for PollBatchImport.
                if (ret == StreamResultType.Faild)
                {
                    ClearStream();
                    GenericLogger<TraceLogger>.RecordInfo("SampleCollectionManageApp.BeginBatchImport:fail, fileName is {0}", fileName);
                }
                else
                {
                    UserLogger.RecordEvent(string.Empty, LogHelper.GetOperatorStr(Context), LogType.OtherLog, ResManager.GetStrOrId("IDS_MENU_IMPORT"),
                                           ResManager.GetStrOrId("IDS_IMPORT_SAMPLE_LOG"), LogHelper.GetAccessLevel(Context));
                }
            }
            return ret;
        }

        /// <summary>
        /// 轮询读取样本
        /// </summary>
        /// <returns></returns>
        public StreamResultType PollBatchImport()
        {
            // Imports one line per call. An unparseable line still gives Succeed and is simply
            // skipped; End is returned after the last line, and Faild on any exception, including
            // a call without a preceding BeginBatchImport. Both End and Faild close the streams,
            // so a further poll then fails.
            if (ServerMode.Instance.IsExhibitMode)
            {
                return StreamResultType.Faild;
            }

            StreamResultType ret = StreamResultType.Faild;
            try
            {
                string line = readerImport.ReadLine();
                // A line that does not produce a sample is skipped without error.
                ISample sample = SampleIOHelper.CreateSampleFromStr(line);
                if (null != sample)
                {
                    // Custom parameters are calculated only for a sample that was actually added,
                    // then saved back through UpdateSample with UNotifyRefresh.
                    ISample detailSample = ApplicationsHelper.AddSample(sample);
                    if (null != detailSample)
                    {
                        ReportService.Instance.CalculateCustomParams(detailSample,
                                                              ConfigProvider.ReadConfig<UserCustomParamConfig>(),
                                                              ParamService.Instance.GetCurrentAllParamsUnit());
                        ApplicationsHelper.UpdateSample(detailSample, OperateType.UNotifyRefresh);
                    }
                }
                // Only after the line has been handled is the end of the stream checked, so the
                // final line is processed and reported as End.
                ret = StreamResultType.Succeed;
                if (readerImport.EndOfStream)
                {
                    ret = StreamResultType.End;
                }
            }
            catch (Exception ex)
            {
                GenericLogger<TraceLogger>.RecordInfo(ex);
            }
            finally
            {
                if (ret == StreamResultType.Faild || ret == StreamResultType.End)
                {
                    ClearStream();
                    GenericLogger<TraceLogger>.RecordInfo("SampleCollectionManageApp.PollBatchImport:{0}.", ret);
                }
            }
            return ret;
        }
        #endregion

        /// <summary>
        /// 查询异常样本，异常包括无效样本和超时未分析的样本
        /// </summary>
        /// <param name="analyzerID">为空时查询超时未分析的样本，否则查询无效的和超时未分析的样本</param>
        /// <returns>异常样本集合，失败时返回null</returns>
        public List<AbnormalSampleModel> QueryAbnormalSamples(string analyzerID)
        {
            // Lists invalid samples the user may see, for one analyzer or for the filtered
            // instruments, converted and sorted by ApplicationsHelper.ModelComparion. An invalid
            // licence or a failing querier gives null.
            bool isLicensed = false;
            IAnalyzer analyzer = null;
            IList<ISampleSummary> invalidSamples = null;
            int getAnalyzeInfoFailCount = 0;
            bool subRet = false;
            bool hasError = false;
            try
            {
                isLicensed = Licence.Instance.IsValid;
                if (!isLicensed)
                {
                    return null;
                }

                // The analyzer is looked up only for the trace line; the query itself uses the
                // serial numbers.
                analyzer = GetAnalyzer(analyzerID);
                // An empty analyzer id falls back to FilterSerialNos; otherwise the analyzer's own
                // serial numbers are used.
                IList<string> serialNos = GetSerialNos(analyzerID);
                invalidSamples = WorkDaySamplesQuerier.Instance.FindUserAccessableInvalidSamples(serialNos);
                hasError = hasError || null == invalidSamples;
                if (null == invalidSamples)
                {
                    return null;
                }

                List<AbnormalSampleModel> ret = new List<AbnormalSampleModel>();
                AbnormalSampleModel temp;
                foreach (ISampleSummary sample in invalidSamples)
                {
                    // Samples that convert to null are left out; each call returning subRet true
                    // adds one to getAnalyzeInfoFailCount, which marks the call for logging.
                    temp = ApplicationsHelper.ToAnormalSampleModel(sample, out subRet);
                    getAnalyzeInfoFailCount += subRet ? 1 : 0;
                    if (null != temp)
                    {
                        ret.Add(temp);
                    }
                }
                hasError = hasError || getAnalyzeInfoFailCount > 0;
                if (null != ret)
                {
                    ret.Sort(ApplicationsHelper.ModelComparion);
                }
                return ret;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(hasError, "QueryAbnormalSamples:fail, analyzerID is {0}, isLicensed is {1}, analyzer is {2}, invalidSamples is {3}, getAnalyzeInfoFailCount is {4}, hasError is {5}.", analyzerID, isLicensed, analyzer, invalidSamples, getAnalyzeInfoFailCount, hasError);
            }
        }

        /// <summary>
        /// 查询异常样本数量
        /// </summary>
        /// <param name="analyzerID">为空时查询超时未分析的样本数量，否则查询超时未分析的样本数量和无效的样本</param>
        /// <returns>异常样本数量</returns>
        public int QueryAbnormalSamplesCount(string analyzerID)
        {
            // Count matching QueryAbnormalSamples, taken from the querier without converting the
            // samples; 0 without a valid licence.
            bool isLicensed = false;
            isLicensed = Licence.Instance.IsValid;
            if (!isLicensed)
            {
                return 0;
            }

            IList<string> serialNos = GetSerialNos(analyzerID);            
            return WorkDaySamplesQuerier.Instance.GetUserAccessableInvalidSampleCount(serialNos);
        }

        /// <summary>
        /// 开始样本搜索查询
        /// </summary>
        /// <returns>开始成功返回true；当前正在搜索查询时返回false</returns>
        public bool BeginSearchQuery()
        {
            // Opens a search session: only one may be open at a time, and a second call returns
            // false until EndSearchQuery.
            bool isLock = false;
            try
            {
                Monitor.Enter(this, ref isLock);
                if (isSearchQuerying)
                {
                    GenericLogger<TraceLogger>.RecordInfo("SampleCollectionManageApp.BeginSearchQuery:fail, isSearchQuerying is{0}.", isSearchQuerying);
                    return false;
                }
                isSearchQuerying = true;
                return true;
            }
            finally
            {
                if (isLock)
                {
                    Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// Closes the search session; calling it without an open session returns false and changes
        /// nothing.
        /// </summary>
        public bool EndSearchQuery()
        {
            bool isLock = false;
            try
            {
                Monitor.Enter(this, ref isLock);
                if (!isSearchQuerying)
                {
                    GenericLogger<TraceLogger>.RecordInfo("SampleCollectionManageApp.EndSearchQuery:fail, isSearchQuerying is{0}.", isSearchQuerying);
                    return false;
                }
                isSearchQuerying = false;
                return true;
            }
            finally
            {
                if (isLock)
                {
                    Monitor.Exit(this);
                }
            }
        }


        /// <summary>
        /// 开始异步查询样本数量
        /// </summary>
        /// <param name="condition">样本查询条件</param>
        /// <param name="type">查询类型</param>
        /// <param name="filterSerialNos">选定分析仪的序列号</param>
        /// <returns>成功开始查询样本数量返回true</returns>
        public bool BeginSearchSampleCount(DBQueryCondition condition, SearchType type, List<string> filterSerialNos)
        {
            // Starts counting the records of a search in the background; the count lands in
            // CurQueryRecordsCount and is read with EndSearchSampleCount. Returns false while
            // another counted or executed query is pending in queryAR, and throws
            // ArgumentNullException for a null condition.
            bool isLock = false;
            try
            {
                Monitor.Enter(this, ref isLock);
                // Without an open search session only a trace line is written; the count still
                // goes ahead.
                if (!isSearchQuerying)
                {
                    GenericLogger<TraceLogger>.RecordInfo("SampleCollectionManageApp.BeginSearchSampleCount:fail, isSearchQuerying is{0}.", isSearchQuerying);
                }
            }
            finally
            {
                if (isLock)
                {
                    Monitor.Exit(this);
                }
            }
            if (null == condition)
            {
                throw new ArgumentNullException("condition");
            }

            switch (type)
            {
                case SearchType.Advanced:
                    // Moves the end date one day on, as GetQueryTabAllSampleIdentifiers does, on
                    // the caller's condition object. Both methods change the same object when they
                    // receive it.
                    if (condition.EndDateTime != null)
                    {
                        condition.EndDateTime = condition.EndDateTime.Value.AddDays(1);
                    }
                    break;
                case SearchType.Similar:
                    SampleManagementConfig homePage = ConfigProvider.ReadConfig<SampleManagementConfig>();
                    int searchSampleRange = homePage.SearchSampleRange;
                    Pair<DateTime, DateTime> activedTime = WorkDayHelper.GetActivedTimeRangeOfOneDays(
                        WorkDayHelper.ComputeWorkDay());
                    // Same work-day range as QuerySearschDateTimeRange: with SearchSampleRange 7,
                    // six days before the current work day's start up to its end.
                    condition.StartDateTime = activedTime.First.AddDays(-searchSampleRange + 1);
                    condition.EndDateTime = activedTime.Second;
                    condition.FilterIvds = filterSerialNos;
                    break;
                case SearchType.QCRetrospect: //质控回顾根据样本收集时间查找质控日内的测试样本
                    break;
                case SearchType.ReagentRetrospect: //试剂回顾根据样本收集时间查找质控日内的测试样本
                    break;
            }

            // The condition has already been adjusted above when this check refuses a second
            // pending call.
            if (null != queryAR)
            {
                return false;
            }
            // Runs on the thread pool through BeginInvoke; only the final store to
            // CurQueryRecordsCount takes the lock.
            Action action = () =>
            {
                int count = 0;
                switch (type)
                {
                    case SearchType.Similar:
                    case SearchType.Advanced:
                        // For results-related conditions the count also refreshes
                        // cacheResultsConditionSampleIds, which the export id query reuses later.
                        if (IsExistSampleResultsRelatedCondition(condition))
                        {
                            count = GetParamQueryRecordsCount(condition);
                        }
                        else
                        {
                            count = repository.FuzzyQuerySimilarSamplesNum(condition, type == SearchType.Advanced);
                        }
                        break;
                    case SearchType.QCRetrospect:
                        count = repository.QuerySampleCountByQCRetrospect(condition);
                        break;
                    case SearchType.ReagentRetrospect:
                        count = repository.QuerySampleCountByReagentRetrospect(condition);
                        break;
                }

                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    CurQueryRecordsCount = count;
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(this);
                    }
                }
            };


            // queryAR is assigned outside the lock here, while BeginInvokeQuery reads and sets it
            // under the lock.
            queryAR = action.BeginInvoke(null, null);
            return true;
        }


        /// <summary>
        /// 异步查询样本数量结束 
        /// </summary>
        /// <returns>当前查询到的样本数量</returns>
        public int EndSearchSampleCount()
        {
            // Clears queryAR without waiting for the count to finish, so callers poll
            // IsAsyncQueryCompleted first; otherwise the previous count is returned.
            bool isLock = false;
            int ret;
            try
            {
                Monitor.Enter(this, ref isLock);
                queryAR = null;
                ret = CurQueryRecordsCount;
            }
            finally
            {
                if (isLock)
                {
                    Monitor.Exit(this);
                }
            }
            return ret;
        }
        public DateTime[] QuerySearschDateTimeRange()
        {
            // Date range the similar search covers, as a two-element array of start and end. With
            // SearchSampleRange 7 the start is six days before the current work day's start.
            SampleManagementConfig homePage = ConfigProvider.ReadConfig<SampleManagementConfig>();
            int searchSampleRange = homePage.SearchSampleRange;
            Pair<DateTime, DateTime> activedTime = WorkDayHelper.GetActivedTimeRangeOfOneDays(WorkDayHelper.ComputeWorkDay());
            return new[]
                                  {
                                      activedTime.First.AddDays(-searchSampleRange + 1),
                                      activedTime.Second
                                      //这里界面判断【小于】这个值可以查，所以这里不用加1
                                  };
        }

        /// <summary>
        /// 开始样本查询
        /// </summary>
        /// <param name="condition">样本查询条件</param>
        /// <param name="type">查询类型(正常查询/相似样本查询)</param>
        /// <param name="order">排序列</param>
        /// <returns>查询开始成功返回true；当前正在查询时返回false</returns>
        public bool BeginExeSearchQuery(DBQueryCondition condition, SearchType type, SampleOrderField order, List<string> filterSerialNos = null)
        {
            // This local shadows the isSearchQuerying field; it holds the value IsSearchQuerying
            // read under the lock and is used only for the early return and the trace line.
            bool isSearchQuerying = false;
            bool beginQueryRes = false;
            bool isSucceed = false;
            try
            {
                // A query may start only inside a session opened by BeginSearchQuery.
                isSearchQuerying = IsSearchQuerying();
                if (!isSearchQuerying)
                {
                    return false;
                }

                beginQueryRes = BeginInvokeQuery(condition, type, order);
                isSucceed = beginQueryRes;
                return beginQueryRes;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSucceed, "SampleCollectionManageApp.BeginExeSearchQuery:fail, condition is {0}, type is {1}, isCurrentSearchQuerying is {2}, beginQueryRes is {3}.", condition, type, isSearchQuerying, beginQueryRes);
            }
        }

        /// <summary>
        /// 获取相似样本查询是否完成
        /// </summary>
        /// <returns></returns>
        public bool IsAsyncQueryCompleted()
        {
            // True when no query is pending as well as when the pending one has finished.
            bool isLock = false;
            try
            {
                Monitor.Enter(this, ref isLock);
                return queryAR == null ? true : queryAR.IsCompleted;
            }
            finally
            {
                if (isLock)
                {
                    Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// 获取导出样本是否完成
        /// </summary>
        /// <returns></returns>
        public bool IsAsyncExportSampleCompleted()
        {
            return pollBatchExportWorker.TaskCompleted();
        }

        /// <summary>
        /// 样本查询动作，并返回查询结果
        /// </summary>
        /// <returns>查询到的样本集合；无查询时返回空集合</returns>
        public SampleCollectionModel EndExeSearchQuery()
        {
            // Takes the pending search, under the lock, and waits for it through EndInvoke;
            // without one an empty collection is returned. The cast expects queryAR to come from
            // BeginInvokeQuery, so a count started by BeginSearchSampleCount must be ended with
            // EndSearchSampleCount first.
            IAsyncResult ar = null;
            bool isLock = false;
            try
            {
                Monitor.Enter(this, ref isLock);
                if (queryAR == null)
                {
                    return new SampleCollectionModel();
                }
                ar = queryAR;
                queryAR = null;
            }
            finally
            {
                if (isLock)
                {
                    Monitor.Exit(this);
                }
            }

            // Delegate.BeginInvoke returns a System.Runtime.Remoting.Messaging.AsyncResult, whose
            // AsyncDelegate is the DoQuery delegate, and EndInvoke on it also rethrows any
            // exception DoQuery raised.
            AsyncResult results = (AsyncResult)ar;
            Func<DBQueryCondition, SearchType, SampleOrderField, SampleCollectionModel> method 
                = (Func<DBQueryCondition, SearchType, SampleOrderField, SampleCollectionModel>)results.AsyncDelegate;
            SampleCollectionModel model = null == method ? new SampleCollectionModel() : method.EndInvoke(ar);
            // The caller gets a light clone without cache, or an empty collection without a valid
            // licence; the stored search collection itself is left as it was.
            return !Licence.Instance.IsValid ? new SampleCollectionModel() : model.LightCloneWithoutCache();
        }
        #endregion
        /// <summary>
        /// Automatic analyzer filter for the current login user, read through ApplicationsHelper.
        /// </summary>
        public List<AnalyzerInfo> GetFilterAutoAnalyzers()
        {
            string userId = GetsCurrentLoginUserId();
            return ApplicationsHelper.GetFilterAutoAnalyzers(userId);
        }
        
        public PerformanceVerifySpecification GetPerformanceVerifySpecification()
        {
            PerformanceVerifyConfig cfg = null;
            bool ret = false;
            try
            {
                // Reads the configuration through ConfigProvider.New; a null configuration gives
                // null and a trace line.
                cfg = ConfigProvider.New<PerformanceVerifyConfig>();
                ret = cfg != null;
                return (null == cfg) ? null : cfg.Specification;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!ret, "SampleCollectionManageApp.GetPerformanceVerifySpecification:fail, cfg is {0}.", cfg);
            }
        }

        public bool SetPerformanceVerifySpecification(PerformanceVerifySpecification specification)
        {
            PerformanceVerifyConfig cfg = null;
            bool updateRes = false;
            bool hasError = false;
            try
            {
                if (null == specification)
                {
                    return false;
                }

                cfg = ConfigProvider.New<PerformanceVerifyConfig>();
                if (null == cfg)
                {
                    return false;
                }
                cfg.Specification = specification;
                // Returns UpdateConfig's result; the trace line is written when the update returns
                // false, and also on the early returns.
                updateRes = cfg.UpdateConfig(false);
                hasError = updateRes;
                return hasError;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!hasError, "SampleCollectionManageApp.SetPerformanceVerifySpecification:fail, specification is {0}, cfg is {1}, updateRes is {2}.", specification, cfg, updateRes);
            }
        }
        /// <summary>
        /// A work-day refresh invalidates every tab except Query, so the next poll of each tab
        /// forces a reload.
        /// </summary>
        private void OnWorkDaySamplesRefreshed(object sender, EventArgs e)
        {
            FreshForceFreshFlag();
        }

        /// <summary>
        /// Tears down in order: clear cached collections and export parameters, close the import
        /// streams, drop event subscriptions, cancel and wait for any export, then wait for any
        /// pending search or count before the base class disposes. A second call returns at once.
        /// </summary>
        protected override void Dispose(bool isDisposing)
        {
            if (IsDisposed)
            {
                return;
            }
            classificationModel.Clear();
            if (null != curExportCustomParams)
            {
                curExportCustomParams.Clear();
            }
            // Closes an import left open mid-way, releasing the file handle.
            ClearStream();
            // Unsubscribing before waiting keeps event handlers from starting new refreshes on
            // this instance while it shuts down.
            UnRegisterEvent();
            CancelBatchExportSamples();

            IAsyncResult oldAr = null;
            bool isLock = false;
            try
            {
                Monitor.Enter(this, ref isLock);
                // queryAR is taken and cleared under the lock so no End call can collect the same
                // call afterwards.
                oldAr = queryAR;
                queryAR = null;
            }
            finally
            {
                if (isLock)
                {
                    Monitor.Exit(this);
                }
            }
            if (null != oldAr)
            {
                GenericLogger<TraceLogger>.RecordInfo("SampleCollectionManageApp.Dispose: oldqueryar Error");
                // Waiting is done outside the lock, because a running count needs the same lock to
                // store its result.
                oldAr.AsyncWaitHandle.WaitOne();
            }


            base.Dispose(isDisposing);
        }

        /// <summary>
        /// Resolves a file name against the context's cache directory, or the current directory
        /// when none is set, and returns the full path. Names that resolve outside that directory,
        /// for example through ".." segments or an absolute path, throw
        /// UnauthorizedAccessException.
        /// </summary>
        private string GetCacheFilePath(string fileName)
        {
            string cacheDir = Context.FileCacheDir;
            string baseDir = Path.GetFullPath(string.IsNullOrEmpty(cacheDir) ? "." : cacheDir);
            string fullPath = Path.GetFullPath(Path.Combine(baseDir, fileName));
            // The trailing separator keeps a sibling such as "cache2" from passing the prefix
            // check for a base of "cache".
            string basePrefix = baseDir.EndsWith(Path.DirectorySeparatorChar.ToString())
                                    ? baseDir
                                    : baseDir + Path.DirectorySeparatorChar;
            // The comparison ignores case, matching how Windows compares file paths.
            if (!fullPath.StartsWith(basePrefix, StringComparison.OrdinalIgnoreCase))
            {
                throw new UnauthorizedAccessException("File path is outside the file cache directory: " + fileName);
            }
            return fullPath;
        }

        /// <summary>
        /// First activated analyzer with this identifier, or null; a null or unknown id gives null.
        /// </summary>
        private static IAnalyzer GetAnalyzer(string analyzerID)
        {
            return AnalyzerActivateService.Instance.Analyzers.FirstOrDefault(
                    a => { return a.Identifier == analyzerID; });
        }

        /// <summary>
        /// Export names of the custom parameters marked in use, in configuration order; a missing
        /// configuration gives an empty list, so the export header has no custom columns.
        /// </summary>
        private static List<string> GetExportCustomParams()
        {
            UserCustomParamConfig cfg = ConfigProvider.ReadConfig<UserCustomParamConfig>();
            List<string> exportCustomParams = new List<string>();
            if (null != cfg && null != cfg.CustomParams)
            {
                exportCustomParams = cfg.CustomParams.Where(p => p.IsUse).
                    Select(p => CustomParamExportHelper.GetExportParamName(p.ParamName)).ToList();
            }
            return exportCustomParams;
        }

        /// <summary>
        /// Only DisplayConfig updates affect the tabs; any other configuration is ignored.
        /// </summary>
        private void OnConfigUpdated(object sender, ConfigEventArgs e)
        {
            DisplayConfig cfg = e.ConfigData as DisplayConfig;
            if (null == cfg)
            {
                return;
            }

            FreshForceFreshFlag();
        }

        /// <summary>
        /// Serial numbers for an analyzer id: an empty id means the user's filter, otherwise the
        /// serial numbers ApplicationsHelper reports for the looked-up analyzer, which may be null.
        /// </summary>
        private IList<string> GetSerialNos(string analyzerID)
        {
            List<string> serialNos = null;
            if (string.IsNullOrEmpty(analyzerID))
            {
                serialNos = FilterSerialNos;
            }
            else
            {
                IAnalyzer analyzer = GetAnalyzer(analyzerID);
                serialNos = ApplicationsHelper.GetIvdSerialNos(analyzer);
            }
            return serialNos;
        }

        #region 结果条件搜索
        /// <summary>
        /// Guid of the search being accumulated in searchCacheModels; it starts as a fresh GUID, so
        /// a condition with any other CurSearchGuid counts as a new search.
        /// </summary>
        private string privQueryGuid = Guid.NewGuid().ToString();
        /// <summary>
        /// Background body of a search query: builds the result, merges it into searchCacheModels
        /// for the current search and stores that cache as the Query tab. The finally block
        /// publishes the cache and marks the tab refreshed even when the query throws.
        /// </summary>
        private SampleCollectionModel DoQuery(DBQueryCondition condition, SearchType type, SampleOrderField order)
        {
            try
            {//结果条件查询时，可能会查出大量的样本（难以预知样本数量），导致内存异常溢出
                // Runs outside the lock; only the merge into the shared cache is serialized.
                SampleCollectionModel queryModel = RefreshSimilarSamples(condition, type, order);

                bool isLock = false;
                try
                {
                    Monitor.Enter(this, ref isLock);
                    // The first query of a search becomes the cache itself, so the cache and the
                    // returned model are the same object until a later query merges into it.
                    if (searchCacheModels == null)
                    {
                        searchCacheModels = queryModel;
                        return queryModel;
                    }

                    // Later queries of the same search are merged into the cache with Union; the
                    // caller still gets only this query's model.
                    searchCacheModels.Union(queryModel);
                    return queryModel;
                }
                finally
                {
                    if (isLock)
                    {
                        Monitor.Exit(this);
                    }
                }
            }
            finally
            {
                // The Query tab shows the accumulated cache rather than just this query's result.
                classificationModel.SetSampleCollectionModel(SampleTabType.Query, searchCacheModels);
                SetFreshingFlag(SampleTabType.Query,true);
            }
        }

        /// <summary>
        /// Starts DoQuery asynchronously and stores its handle in queryAR; returns false while any
        /// earlier query or count is still pending. A condition carrying a new CurSearchGuid
        /// discards the accumulated cache, so results merge only within one search.
        /// </summary>
        private bool BeginInvokeQuery(DBQueryCondition condition, SearchType type, SampleOrderField order)
        {
            IAsyncResult oldAr = null;
            string oldGuid = string.Empty;
            bool isNewQuery = false;
            bool hasError = false;
            try
            {
                bool isLock = false;
                try
                {
                    Monitor.Enter(this, ref isLock);
                    oldAr = queryAR;
                    if (null != oldAr)
                    {
                        return false;
                    }

                    oldGuid = privQueryGuid;
                    // Equal guids continue the previous search, for example its next page; a
                    // different guid starts the cache anew.
                    isNewQuery = oldGuid != condition.CurSearchGuid;
                    if (isNewQuery)
                    {
                        searchCacheModels = null;
                        privQueryGuid = condition.CurSearchGuid;
                    }
                    Func<DBQueryCondition, SearchType, SampleOrderField, SampleCollectionModel> process =  DoQuery;
                    // Delegate.BeginInvoke queues DoQuery on the thread pool; the delegate type
                    // must stay as cast in EndExeSearchQuery.
                    queryAR = process.BeginInvoke(condition, type, order, null, null);
                    // Set only once the query is queued, so the trace line in finally is written
                    // only for the early return.
                    hasError = true;
                    return true;
                }
                finally
                {
                    if (isLock)
                    {
                        Monitor.Exit(this);
                    }
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!hasError, "SampleCollectionManageApp.BeginInvokeQuery:fail, condition is {0}, type is {1}, currentQueryAR is {2}, currentQueryId is {3}, isNewQuery is {4}.", condition, type, oldAr, oldGuid, isNewQuery);
            }
        }

        /// <summary>
        /// Reads the session flag under the lock so a value set on another thread is seen.
        /// </summary>
        private bool IsSearchQuerying()
        {
            bool isLock = false;
            try
            {
                Monitor.Enter(this, ref isLock);
                return isSearchQuerying;
            }
            finally
            {
                if (isLock)
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Sets a tab's refresh flag under the lock; a tab type not already in the dictionary is
        /// added.
        /// </summary>
        private void SetFreshingFlag(SampleTabType type, bool flag)
        {
            bool isLock = false;
            try
            {
                Monitor.Enter(this, ref isLock);
                freshedDict[type] = flag;
            }
            finally
            {
                if (isLock)
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// True when the tab is known and its flag is false; unknown tabs never force a refresh.
        /// </summary>
        private bool CheckForceFresh(SampleTabType sampleTabType)
        {
            bool isLock = false;
            try
            {
                Monitor.Enter(this, ref isLock);
                return freshedDict.ContainsKey(sampleTabType) && !freshedDict[sampleTabType];
            }
            finally
            {
                if (isLock)
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Clears the flag of every tab, so the next poll of each reports ForceFresh. The keys are
        /// copied first because the dictionary cannot be changed while its keys are enumerated.
        /// </summary>
        private void FreshForceFreshFlag()
        {
            List<SampleTabType> types;
            bool isLock = false;
            try
            {
                Monitor.Enter(this, ref isLock);
                types = freshedDict.Keys.ToList();
                foreach (SampleTabType type in types)
                {
                    // The Query tab holds search results that the invalidating events do not
                    // change, so it keeps its flag.
                    if (type == SampleTabType.Query) continue;
                    freshedDict[type] = false;
                }
            }
            finally
            {
                if (isLock)
                {
                    Monitor.Exit(this);
                }
            }
        }

        #endregion
        #region 导入处理
        /// <summary>
        /// Disposes the reader before the file stream and nulls both, so repeated calls are
        /// harmless.
        /// </summary>
        private void ClearStream()
        {
            if (null != readerImport)
            {
                readerImport.Dispose();
                readerImport = null;
            }
            if (null != fsImport)
            {
                fsImport.Dispose();
                fsImport = null;
            }
        }
        #endregion

        #region 样本集合的收集、分类
        /// <summary>
        /// 查询预定义集合的样本；
        /// </summary>
        /// <param name="sampleTabDetails"></param>
        /// <param name="orderColumn"></param>
        /// <returns>获取成功则返回一个sample id列表，失败则返回null</returns>
        private SampleCollectionModel QueryPredefinedSampleSet(SampleTabSpecification sampleTabDetails, SampleOrderField orderColumn)
        {
            // Builds a tab's collection from GetSamples with a single ordering, taking the first
            // group's ids as the keys. A null result gives an empty model; a group count other
            // than one leaves the model without keys and marks an error.
            IList<SampleSummaryGroup> groups = null;
            int groupCount = 0;
            bool hasError = false;
            bool isUrgencySampleFirst = true;
            // Read before the try block, so a failing read is not covered by the trace line in
            // finally.
            DisplayConfig cfg = ConfigProvider.ReadConfig<DisplayConfig>();
            try
            {
                // The secondary key breaks ties: ordering by SampleId adds Time, and ordering by
                // Time adds SampleId.
                SampleOrderSpecification[] orders =
                new[]
                                    {
                                        new SampleOrderSpecification(new[]
                                                                {
                                                                    orderColumn,
                                                                    orderColumn!=SampleOrderField.Time?SampleOrderField.Time:SampleOrderField.SampleId
                                                                })
                                        };
                 SampleCollectionModel model = new SampleCollectionModel();
                isUrgencySampleFirst = cfg != null ? cfg.DisplayUrgencySampleFirst : true;//发布禁用配置文件找不到时使用缺省值
                groups = GetSamples(sampleTabDetails, true, isUrgencySampleFirst, orders);
                hasError = hasError || null == groups;
                if (null == groups)
                {
                    return model;
                }
                groupCount = groups.Count;
                // Exactly one group is expected because exactly one order specification was
                // passed.
                bool isSucceed = groupCount == orders.Length;
                hasError = hasError || !isSucceed;
                if (isSucceed)
                {
                    // The first group's ids become the keys and the first of them the current
                    // sample.
                    model.SampleKeyIds = new GroupIdsModel(groups[0]);
                    // RackCache also stores the per-analyzer rack layout for the filtered
                    // instruments and starts with no current sample.
                    if (SampleTabType.RackCache == sampleTabDetails.CusSampleTabType)
                    {
                        model.KeyIdsByRackCache = GetRackCacheDisplayModel(FilterSerialNos);//accroding to FilterSerialNos to get analyer cached rack infos
                        model.CurSampleId = string.Empty;
                    }
                    else
                    {
                        model.CurSampleId = model.SampleKeyIds.FirstOrDefault();
                    }
                }
                return model;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(hasError, "SampleCollectionManageApp.QueryPredefinedSampleSet:fail, sampleTabDetails is {0}, groups is {1}, groupCount is {2}, orderColumn is {3}, hasError is {4}.", sampleTabDetails, groups, groupCount, orderColumn, hasError);
            }
        }

        /// <summary>
        /// 刷新相似样本
        /// </summary>
        /// <param name="condition"></param>
        /// <param name="type"></param>
        /// <param name="order"></param>
        /// <returns></returns>
        private SampleCollectionModel RefreshSimilarSamples(DBQueryCondition condition, SearchType type, SampleOrderField order)
        {
            // Runs a search of the given type with one ordering and wraps the first container's
            // ids in a collection model. Exhibit mode trims the result to the exhibit limits.
            List<List<SampleOrderField>> arg = new List<List<SampleOrderField>>();
            // Same tie-breaking secondary key as QueryPredefinedSampleSet.
            arg.Add(new List<SampleOrderField> { order, order != SampleOrderField.Time ? SampleOrderField.Time : SampleOrderField.SampleId});
            List<ARContainer<ISample>> ret = null;
            switch (type)
            {
                case SearchType.Advanced:
                    // Parameter or flag conditions take the results search; other advanced
                    // searches query the repository directly.
                    if (IsExistSampleResultsRelatedCondition(condition))
                    {
                        ret = QuerySamplesByResultsConditon(condition, arg);
                    }
                    else
                    {
                        ret = repository.QueryAdvanceSamples(condition, arg);
                    }
                    break;
                case SearchType.Similar:
                    ret = repository.QuerySimilarSamples(condition, arg);
                    break;
                case SearchType.QCRetrospect://质控回顾根据样本收集时间查找质控日内的测试样本
                    ret = repository.QuerySamplesByQCRetrospect(condition, arg);
                    break;
                case SearchType.ReagentRetrospect://试剂回顾根据样本收集时间查找质控日内的测试样本
                    ret = repository.QuerySamplesByReagentRetrospect(condition, arg);
                    break;
            }
            SampleCollectionModel model = new SampleCollectionModel();
            // Keys are set only when one container per ordering came back; otherwise the model
            // stays without keys.
            if (null != ret && ret.Count == arg.Count)
            {
                model.SampleKeyIds = new GroupIdsModel(ret[0]);
                model.CurSampleId = model.SampleKeyIds.FirstOrDefault();
            }
            // Exhibit mode trims each urgency group; see ExhibitLimitSamples for the limits.
            if (ServerMode.Instance.IsExhibitMode)
            {
                ExhibitLimitSamples(model.SampleKeyIds, null);
                model.CurSampleId = model.SampleKeyIds.FirstOrDefault();
            }
            return model;
        }

        /// <summary>
        /// Samples matching a search on results (parameters or flags): one container per order
        /// list, each holding the ids in the order the repository's results search returns them.
        /// </summary>
        private List<ARContainer<ISample>> QuerySamplesByResultsConditon(DBQueryCondition condition, List<List<SampleOrderField>> orders)
        {
            // A null id list gives null, which RefreshSimilarSamples turns into a model without
            // keys.
            List<string> ids = repository.FuzzyQuerySimilarSamplesByResults(condition);
            if (ids == null)
            {
                return null;
            }

            // Every container shares the same id list and loads each sample through
            // repository.Query when it is read.
            return orders.Select(o => new ARContainer<ISample>(ids, id => repository.Query(id))).ToList();
        }

        /// <summary>
        /// A condition is results-related when it has at least one parameter condition or a
        /// non-empty flag alarm expression; null gives false.
        /// </summary>
        private bool IsExistSampleResultsRelatedCondition(DBQueryCondition condition)
        {
            if (null == condition)
            {
                return false;
            }
            bool isParamsQuery = condition.ParamConditon != null && condition.ParamConditon.Length > 0;
            bool isFlagQuery = !string.IsNullOrEmpty(condition.InnerFlagAlarmExpression);
            if (!isParamsQuery && !isFlagQuery)
            {
                return false;
            }
            return true;

        }

        /// <summary>
        /// With no limit group, each urgency list keeps at most 5 ids and General fills what
        /// remains of 20. With a limit group, each list keeps only the ids that also appear in the
        /// matching list of the limit group.
        /// </summary>
        private void ExhibitLimitSamples(GroupIdsModel grounp, GroupIdsModel limitGrounp)
        {
            const int exhibitOrgSampleNum = 20;
            const int exhibitCrisisSampleNum = 5;
            if (null == limitGrounp)
            {
                grounp.Danger = grounp.Danger.Take(exhibitCrisisSampleNum).ToList();
                grounp.TATAlarm = grounp.TATAlarm.Take(exhibitCrisisSampleNum).ToList();
                grounp.TATWarning = grounp.TATWarning.Take(exhibitCrisisSampleNum).ToList();
                grounp.STAT = grounp.STAT.Take(exhibitCrisisSampleNum).ToList();
                grounp.ASAP = grounp.ASAP.Take(exhibitCrisisSampleNum).ToList();
                // Example: Danger 7, TATAlarm 2 and the rest empty trim to 5 and 2, leaving
                // General room for 20 - 5 - 2 = 13. If the urgent lists total more than 20, Take
                // gets a negative count and General becomes empty.
                grounp.General = grounp.General.Take(exhibitOrgSampleNum - grounp.Danger.Count - grounp.TATAlarm.Count -
                                                    grounp.TATWarning.Count - grounp.STAT.Count - grounp.ASAP.Count).ToList();
                return;
            }
            // Filtering keeps the original order and uses List.Contains, so each check scans the
            // matching limit list.
            grounp.Danger = grounp.Danger.Where(s => limitGrounp.Danger.Contains(s)).ToList();
            grounp.TATAlarm = grounp.TATAlarm.Where(s => limitGrounp.TATAlarm.Contains(s)).ToList();
            grounp.TATWarning = grounp.TATWarning.Where(s => limitGrounp.TATWarning.Contains(s)).ToList();
            grounp.STAT = grounp.STAT.Where(s => limitGrounp.STAT.Contains(s)).ToList();
            grounp.ASAP = grounp.ASAP.Where(s => limitGrounp.ASAP.Contains(s)).ToList();
            grounp.General = grounp.General.Where(s => limitGrounp.General.Contains(s)).ToList();

        }

        /// <summary>
        /// Exhibit-mode collection for a tab: a grouped repository query over the states the tab's
        /// specification selects, trimmed to the exhibit limits. RackCache has no exhibit data and
        /// gives null.
        /// </summary>
        private SampleCollectionModel GetExhibitModeSamples(SampleTabType sampleTabType, SampleOrderField orderColumn)
        {
            if (SampleTabType.RackCache == sampleTabType)
            {
                return null;
            }
            List<List<SampleOrderField>> arg = new List<List<SampleOrderField>>();
            arg.Add(new List<SampleOrderField>{orderColumn, orderColumn != SampleOrderField.Time ? SampleOrderField.Time : SampleOrderField.SampleId});
            // Only the sample states come from the tab specification; no date range is applied.
            DBQueryCondition condition = new DBQueryCondition
            {
                State = SampleClassificationTypeHelper.GetSampleStates(classificationModel.GetLatestSampleTabSpecification(sampleTabType))
            };
            List<GroupARContainer> ret = repository.GroupQuery(condition, arg);
            SampleCollectionModel model = new SampleCollectionModel();
            if (ret.Count == arg.Count)
            {
                model.SampleKeyIds = new GroupIdsModel(ret[0]);
                model.CurSampleId = model.SampleKeyIds.FirstOrDefault();
            }
            // The trim and the current sample are applied again whether or not the group count
            // matched.
            ExhibitLimitSamples(model.SampleKeyIds, null);
            model.CurSampleId = model.SampleKeyIds.FirstOrDefault();
            return model;
        }

        /// <summary>
        /// Runs the results search, replaces cacheResultsConditionSampleIds with its ids under the
        /// lock and returns their count. GetQueryTabAllSampleIdentifiers later returns this same
        /// list for the export of a results-related search.
        /// </summary>
        private int GetParamQueryRecordsCount(DBQueryCondition condition)
        {
            List<string> retCount = repository.FuzzyQuerySimilarSamplesByResults(condition);
            bool isLock = false;
            int cacheSampleCount;
            try
            {
                Monitor.Enter(this, ref isLock);
                // The cache is replaced, not appended to, so it always reflects the latest count
                // only.
                cacheResultsConditionSampleIds.Clear();
                cacheResultsConditionSampleIds.AddRange(retCount);
                cacheSampleCount = cacheResultsConditionSampleIds.Count;
                
            }
            finally
            {
                if (isLock)
                {
                    Monitor.Exit(this);
                }
            }
            return cacheSampleCount;
        }
        #endregion
    }
}
