/*
 * Keeps a per-analyzer cache of prompt view models for the current work day, and adds or deletes
 * prompts when analyzer, sample, LIS and work-day events arrive. Init passes the current work day
 * to ApplicationsHelper.DeletePrompts, empties the cache and then subscribes every handler; Uninit
 * detaches them again. Each cache entry is a Lazy model built on first fetch and stamped with a
 * fresh GUID version. A client polls PollPrompInfo with the version it last saw and refetches with
 * GetTodayPrompInfos when told to. Prompt added, rescheduled or removed events drop the entries of
 * the analyzers on that prompt's flow line, while work-day changes and LIS serial-number checks
 * drop the whole cache. All reads and writes of the cache happen under lock(this).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.Libcommport;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// One shared instance reached through Instance. Event handlers keep this object alive while
    /// registered, so Uninit must run before it is dropped.
    /// </summary>
    public class PromptManageApp
    {
        public PromptManageApp() { }

        /// <summary>
        /// Returns the one instance created when the type is initialized, so every caller shares
        /// the same cache and subscriptions.
        /// </summary>
        public static PromptManageApp Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Order matters: prompts for the current work day are passed to the delete helper first,
        /// then the cache is emptied so no model built from the deleted prompts survives, and only
        /// then are handlers attached. It returns true or throws; the finally block logs the work
        /// day and delete result even when a step throws, and deleteRes never affects the return
        /// value.
        /// </summary>
        public bool Init()
        {
            WorkDay workDay = null;
            bool deleteRes = false;
            try
            {
                workDay = WorkDayService.Instance.CurrentWorkDay;
                deleteRes = ApplicationsHelper.DeletePrompts(workDay);
                RefreshPrompts();
                RegisterEvents();
                return true;
            }
            finally
            {
                // deleteRes is still false here if the failure came before the delete call.
                TraceLogger.RecordInfo("SamplePromptManageApp.Init:finished, workDay is {0}, deleteRes is {1}.", workDay, deleteRes);
            }
        }

        /// <summary>
        /// Detaches every handler attached by RegisterEvents. The cache is left as it is, so a
        /// later Init starts from an emptied cache only because Init calls RefreshPrompts.
        /// </summary>
        public bool Uninit()
        {
            try
            {
                UnregisterEvents();
                return true;
            }
            finally
            {
                TraceLogger.RecordInfo("SamplePromptManageApp.Uninit:finished.");
            }
        }

        /// <summary>
        /// Every model stores IsUsingSerialNo read from the active LIS when it was built, so a
        /// serial-number usage check empties the whole cache and each analyzer's model is rebuilt
        /// on its next fetch.
        /// </summary>
        private void OnLisSerialNoUsageCheck(object sender, EventArgs e)
        {
            try
            {
                RefreshPrompts();
            }
            finally
            {
                TraceLogger.RecordInfo("PromptManageApp.OnLisSerialNoUsageCheck:finished, sender is {0}, e is {1}.", sender, e);
            }
        }

        /// <summary>
        /// Same steps as Init apart from event registration: prompts for the new current work day
        /// go to the delete helper, then every cached model is discarded.
        /// </summary>
        private void OnWorkDayChanged(object sender, EventArgs e)
        {
            WorkDay workDay = null;
            bool deleteRes = false;
            try
            {
                workDay = WorkDayService.Instance.CurrentWorkDay;
                deleteRes = ApplicationsHelper.DeletePrompts(workDay);
                RefreshPrompts();
            }
            finally
            {
                TraceLogger.RecordInfo("SamplePromptManageApp.OnWorkDayChanged:finished, workDay is {0}, deleteRes is {1}.", workDay, deleteRes);
            }
        }

        /// <summary>
        /// Returns true when the caller should fetch again. Unknown analyzer or invalid licence
        /// gives false, so no fetch is asked for. Example: a fetch returns a model with version
        /// "v1"; polling with "v1" gives false until a prompt event removes that analyzer's entry,
        /// after which the key is missing and polling gives true. An analyzer never fetched also
        /// gives true.
        /// </summary>
        public bool PollPrompInfo(string analyzerIdenty, string oldVer)
        {
            IAnalyzer analyzer = FindAnalyzerByAnalyzerId(analyzerIdenty);
            if (analyzer == null)
            {
                return false;
            }
            if (!Licence.Instance.IsValid)
            {
                return false;
            }
            return IsModelOutOfDate(analyzer, oldVer);
        }

        /// <summary>
        /// Counts straight from the work-day prompt collection, not from the cache, and does no
        /// licence check; an unknown or empty identifier gives 0.
        /// </summary>
        public int GetTodayPrompCount(string analyzerIdenty)
        {
            IAnalyzer analyzer = FindAnalyzerByAnalyzerId(analyzerIdenty);
            return analyzer != null ? WorkDayService.Instance.CurrentPrompts.GetPromptsCountOnAnalyzer(analyzer) : 0;
        }

        /// <summary>
        /// Returns null for an unknown analyzer or an invalid licence. Otherwise it builds the
        /// model if needed and returns a clone, so a caller changing the result cannot alter the
        /// cached model that PollPrompInfo compares against.
        /// </summary>
        public PromptCollectionModel GetTodayPrompInfos(string analyzerIdenty)
        {
            IAnalyzer analyzer = FindAnalyzerByAnalyzerId(analyzerIdenty);
            if (analyzer == null)
            {
                return null;
            }
            if (!Licence.Instance.IsValid)
            {
                return null;
            }
            return GetPromptsModel(analyzer);
        }

        /// <summary>
        /// Returns true only when every id is found and deleted. It keeps going after a failure, so
        /// all prompts that are found are still deleted. Example: ids [a, b] where b is not found
        /// gives findPromptFailCount 1 and deleteFailCount 1, because a missing prompt also counts
        /// as a failed delete, so the result is false. A null or empty list, or a missing
        /// collection or repository, returns false before anything is deleted.
        /// </summary>
        public bool ClearPrompInfo(List<string> promptIds)
        {
            int countIds = 0;
            IWorkDayPrompts prompts = null;
            IPromptRepository reps = null;
            int findPromptFailCount = 0;
            int deleteFailCount = 0;
            bool isSuccess = false;
            try
            {
                countIds = promptIds == null ? 0 : promptIds.Count;
                prompts = WorkDayService.Instance.CurrentPrompts;
                reps = RepositoryFactory.GetRepository(typeof(IPrompt)) as IPromptRepository;
                if (promptIds == null || countIds <= 0 || prompts == null || reps == null)
                {
                    return false;
                }
                foreach (string promptIdentify in promptIds)
                {
                    IPrompt prompt = prompts.FindPrompt(promptIdentify);
                    findPromptFailCount += prompt == null ? 1 : 0;
                    // Short-circuits so Delete is never called with a null prompt.
                    bool deleteRes = prompt != null && reps.Delete(prompt);
                    deleteFailCount += deleteRes ? 0 : 1;
                }
                isSuccess = findPromptFailCount <= 0 && deleteFailCount <= 0;
                return isSuccess;
            }
            finally
            {
                // Logs only on failure, and also when the early return leaves isSuccess false.
                TraceLogger.RecordInfoIf(!isSuccess, "SamplePromptManageApp.ClearPromptInfo:fail, promptIds is {0}, promptIdsCount is {1}, prompts is {2},"
                                                        + " reps is {3}, findPromptFailCount is {4}, deleteFailCount is {5}, isSuccess is {6}.",
                    promptIds, countIds, prompts, reps, findPromptFailCount, deleteFailCount, isSuccess);
            }
        }

        /// <summary>
        /// Sums today's prompt counts over the analyzers the helper returns for the user, keeping
        /// only those where CanShowInFlowLine is true. The helper must not return null, because
        /// Where would then throw. Example: three filtered analyzers with 2, 0 and 5 prompts, the
        /// middle one hidden, give 7.
        /// </summary>
        internal int GetFilterTotalPrompCount(string userid)
        {
            int total = 0;
            List<IAnalyzer> filterAnalyzers = ApplicationsHelper.GetFilterAnalyzers(userid);
            List<IAnalyzer> filterAnalyzerstemp = filterAnalyzers.Where(a => a.CanShowInFlowLine()).ToList();
            filterAnalyzerstemp?.ForEach(a =>
            {
                total += WorkDayService.Instance.CurrentPrompts.GetPromptsCountOnAnalyzer(a);
            });
            return total;
        }

        /// <summary>
        /// Gives an empty string for a null analyzer so the abnormal-unmount prompt still gets a
        /// flow-line entry.
        /// </summary>
        private static string GetAnalyzerIdentifier(IAnalyzer analyzer)
        {
            return analyzer != null ? analyzer.Identifier : string.Empty;
        }

        /// <summary>
        /// Cache keyed by analyzer. A missing key or an unevaluated Lazy both mean "out of date".
        /// RefreshPrompts() replaces the whole dictionary and RefreshPrompts(analyzer) removes one
        /// key. Every access is inside lock(this), which the non-thread-safe Lazy values rely on.
        /// </summary>
        private Dictionary<IAnalyzer, Lazy<PromptCollectionModel>> prompts = new Dictionary<IAnalyzer, Lazy<PromptCollectionModel>>();

        private static readonly PromptManageApp instance = new PromptManageApp();

        /// <summary>
        /// Deletes the prompts whose type PromptTypeHelper allows to be auto-eliminated at the
        /// given moment. It returns true when none qualify or all deletes succeed. Select followed
        /// by ToList runs every delete even after one fails. Example: 3 prompts, 2 eligible, one
        /// delete fails gives deleteFailCount 1 and false. Logging happens only when at least one
        /// prompt was eligible.
        /// </summary>
        private static bool AutoElimateSamplePrompts(List<IPrompt> prompts, PromptAutoElimatingTime time)
        {
            bool hasAutoElimatingPrompts = false;
            int autoEliminatingPromptsCount = 0;
            int deleteFailCount = 0;
            try
            {
                List<IPrompt> autoEliminatingPrompts = prompts.Where(p => PromptTypeHelper.CanAutoEliminating(p.PromptType, time)).ToList();
                autoEliminatingPromptsCount = autoEliminatingPrompts.Count;
                hasAutoElimatingPrompts = autoEliminatingPromptsCount > 0;
                if (!hasAutoElimatingPrompts)
                {
                    return true;
                }
                List<bool> deleteResults = autoEliminatingPrompts.Select(p => ApplicationsHelper.DeletePrompt(p)).ToList();
                deleteFailCount = deleteResults.Count(r => !r);
                return deleteFailCount <= 0;
            }
            finally
            {
                TraceLogger.RecordInfoIf(hasAutoElimatingPrompts, "PromptManageApp.AutoEliminatingSamplePrompts:finished, prompts is {0},"
                                                                   + " autoEliminatingPromptsCount is {1}, deleteFailCount is {2}.",
                    String.Join("+", prompts), autoEliminatingPromptsCount, deleteFailCount);
            }
        }

        /// <summary>
        /// Calls UnregisterEvents first, so a second Init does not attach each handler twice;
        /// removing a handler that is not attached does nothing for ordinary .NET events. A missing
        /// analyzer or sample repository only skips that one subscription and is logged; all the
        /// other subscriptions still go ahead.
        /// </summary>
        private void RegisterEvents()
        {
            IAnalyzerRepository analyzerReps = null;
            ISampleRepository sampleReps = null;
            bool hasError = false;
            try
            {
                UnregisterEvents();
                WorkDayService.Instance.WorkDayChanged += OnWorkDayChanged;
                // Subscribes to whichever LIS is active at this moment.
                LisActivateService.Instance.ActiveLis.SerialNoUsageCheck += OnLisSerialNoUsageCheck;
                WorkDayPromptsEventsListener.Instance.WorkingPromptAdded += OnWorkingPromptAdded;
                WorkDayPromptsEventsListener.Instance.WorkingPromptRescheduled += OnWorkingPromptRescheduled;
                WorkDayPromptsEventsListener.Instance.WorkingPromptRemoved += OnWorkingPromptRemoved;
                PromptService.Instance.AutoElimatingPrompt += OnAutoElimatingPrompt;
                PromptService.Instance.ProductingUncompletePrompt += OnProductingUncompletePrompt;
                analyzerReps = RepositoryFactory.GetRepository(typeof(IAnalyzer)) as IAnalyzerRepository;
                hasError = hasError || analyzerReps == null;
                if (analyzerReps != null)
                {
                    analyzerReps.AnalyzerDeleted += OnAnalyzerDeleted;
                }
                AnalyzeService.Instance.SampleNeedManualCheck += OnSampleNeedManualCheck;
                AnalyzeService.Instance.LisQueryFail += OnLisQueryFail;
                AnalyzerEventsListener.Instance.CarrierUnmounted += OnCarrierUnmounted;
                AnalyzerEventsListener.Instance.TubeDispatched += OnTubeDispatched;
                AnalyzerEventsListener.Instance.ResultArrived += OnResultArrived;
                AnalyzerEventsListener.Instance.ResultsArrived += OnResultsArrived;
                AnalyzerEventsListener.Instance.CRPArrived += OnCrpResultArrived;
                AnalyzerEventsListener.Instance.SmearResultArrived += OnSmearResultArrived;
                sampleReps = RepositoryFactory.GetRepository(typeof(ISample)) as ISampleRepository;
                hasError = hasError || sampleReps == null;
                if (sampleReps != null)
                {
                    sampleReps.SampleDeleted += OnSampleDeleted;
                }
            }
            finally
            {
                TraceLogger.RecordInfoIf(hasError, "SamplePromptManageApp.RegisterEvents:fail, analyzerReps is {0}, sampleReps is {1}.", analyzerReps, sampleReps);
            }
        }

        /// <summary>
        /// Detaches the handlers in the same order as RegisterEvents. The repositories are fetched
        /// again here rather than kept from registration.
        /// </summary>
        private void UnregisterEvents()
        {
            IAnalyzerRepository analyzerReps = null;
            ISampleRepository sampleReps = null;
            bool hasError = false;
            try
            {
                WorkDayService.Instance.WorkDayChanged -= OnWorkDayChanged;
                LisActivateService.Instance.ActiveLis.SerialNoUsageCheck -= OnLisSerialNoUsageCheck;
                WorkDayPromptsEventsListener.Instance.WorkingPromptAdded -= OnWorkingPromptAdded;
                WorkDayPromptsEventsListener.Instance.WorkingPromptRescheduled -= OnWorkingPromptRescheduled;
                WorkDayPromptsEventsListener.Instance.WorkingPromptRemoved -= OnWorkingPromptRemoved;
                PromptService.Instance.AutoElimatingPrompt -= OnAutoElimatingPrompt;
                PromptService.Instance.ProductingUncompletePrompt -= OnProductingUncompletePrompt;
                analyzerReps = RepositoryFactory.GetRepository(typeof(IAnalyzer)) as IAnalyzerRepository;
                hasError = hasError || analyzerReps == null;
                if (analyzerReps != null)
                {
                    analyzerReps.AnalyzerDeleted -= OnAnalyzerDeleted;
                }
                AnalyzeService.Instance.SampleNeedManualCheck -= OnSampleNeedManualCheck;
                AnalyzeService.Instance.LisQueryFail -= OnLisQueryFail;
                AnalyzerEventsListener.Instance.CarrierUnmounted -= OnCarrierUnmounted;
                AnalyzerEventsListener.Instance.TubeDispatched -= OnTubeDispatched;
                AnalyzerEventsListener.Instance.ResultArrived -= OnResultArrived;
                AnalyzerEventsListener.Instance.ResultsArrived -= OnResultsArrived;
                AnalyzerEventsListener.Instance.CRPArrived -= OnCrpResultArrived;
                AnalyzerEventsListener.Instance.SmearResultArrived -= OnSmearResultArrived;
                sampleReps = RepositoryFactory.GetRepository(typeof(ISample)) as ISampleRepository;
                hasError = hasError || sampleReps == null;
                if (sampleReps != null)
                {
                    sampleReps.SampleDeleted -= OnSampleDeleted;
                }
            }
            finally
            {
                // Only sampleReps appears in this message, even when the analyzer repository was
                // the one missing.
                TraceLogger.RecordInfoIf(hasError, "SamplePromptManageApp.UnregisterEvents:fail, sampleReps is {0}.", sampleReps);
            }
        }

        /// <summary>
        /// Swaps in a new empty dictionary instead of clearing the old one, so every analyzer reads
        /// as out of date and is rebuilt on its next fetch.
        /// </summary>
        private void RefreshPrompts()
        {
            lock (this)
            {
                this.prompts = new Dictionary<IAnalyzer, Lazy<PromptCollectionModel>>();
            }
        }

        /// <summary>
        /// Drops a single analyzer's entry. Removing a key that is not present returns false
        /// without throwing, so this can be called freely.
        /// </summary>
        private void RefreshPrompts(IAnalyzer analyzer)
        {
            lock (this)
            {
                this.prompts.Remove(analyzer);
            }
        }

        /// <summary>
        /// Never forces a model to be built. A missing entry, an unevaluated Lazy, a null model or
        /// a different version all report out of date. Example: cached version "v2" polled with
        /// "v1" gives true; polled with "v2" it gives false.
        /// </summary>
        private bool IsModelOutOfDate(IAnalyzer analyzer, string version)
        {
            lock (this)
            {
                if (!prompts.ContainsKey(analyzer))
                {
                    return true;
                }
                Lazy<PromptCollectionModel> lazyModel = prompts[analyzer];
                if (!lazyModel.IsValueCreated)
                {
                    return true;
                }
                PromptCollectionModel model = lazyModel.Value;
                return model == null || model.Version != version;
            }
        }

        /// <summary>
        /// Adds a Lazy entry if there is none and evaluates it while holding the lock, so
        /// CreatePromptsModel runs at most once per entry. With isThreadSafe false, an exception
        /// from the factory is cached by Lazy, so later fetches rethrow it until the entry is
        /// removed or the cache is replaced.
        /// </summary>
        private PromptCollectionModel GetPromptsModel(IAnalyzer analyzer)
        {
            lock (this)
            {
                if (!prompts.ContainsKey(analyzer))
                {
                    prompts.Add(analyzer, new Lazy<PromptCollectionModel>(() => CreatePromptsModel(analyzer), false));
                }
                // The clone keeps callers away from the cached instance.
                return (PromptCollectionModel)prompts[analyzer].Value.Clone();
            }
        }

        /// <summary>
        /// Builds a fresh model. It collects prompts on the analyzer's flow line from the work-day
        /// collection (the local prompts hides the cache field here) and maps each one to a row. It
        /// stamps a new GUID version, so any rebuild yields a new version even when the content has
        /// not changed, and it records whether the active LIS uses serial numbers. If the
        /// collection or search result is null, TodayPromptInfos keeps its default and the error is
        /// logged, but the model is still returned and cached.
        /// </summary>
        private PromptCollectionModel CreatePromptsModel(IAnalyzer analyzer)
        {
            IWorkDayPrompts prompts = null;
            List<IPrompt> found = null;
            LisSerialNoUsage serialNoUsage = LisSerialNoUsage.NoUse;
            bool hasError = false;
            try
            {
                var model = new PromptCollectionModel();
                prompts = WorkDayService.Instance.CurrentPrompts;
                found = prompts == null ? null : prompts.FindPromptsOnFlowLine(analyzer);
                hasError = hasError || prompts == null || found == null;
                if (found != null)
                {
                    model.TodayPromptInfos = found.Select(p => CreateSamplePromptModel(p)).ToList();
                }
                model.Version = GuidCreator.NewGuid().ToString();
                serialNoUsage = LisActivateService.Instance.ActiveLis.SerialNoUsage;
                model.IsUsingSerialNo = LisSerialNoUsageHelper.IsUsingSerialNo(serialNoUsage);
                return model;
            }
            finally
            {
                TraceLogger.RecordInfoIf(hasError, "SamplePromptManageApp.CreatePromptsModel:fail, analyzer is {0}, prompts is {1}, found is {2}, serialNoUsage is {3}, hasError is {4}.",
                    analyzer, prompts, found, serialNoUsage, hasError);
            }
        }

        /// <summary>
        /// When an analyzer is deleted, its cache entry is dropped and every prompt on its flow
        /// line is deleted from the repository. If the analyzer, repository, collection or search
        /// result is missing, it returns before changing anything. Delete failures are counted but
        /// do not stop the loop, and a finished line is always logged.
        /// </summary>
        private void OnAnalyzerDeleted(object sender, AnalyzerRepositoryEventArgs e)
        {
            IAnalyzer analyzer = null;
            IPromptRepository reps = null;
            IWorkDayPrompts prompts = null;
            List<IPrompt> found = null;
            int deleteFailCount = 0;
            try
            {
                analyzer = e.OwnerAnalyzer;
                reps = RepositoryFactory.GetRepository(typeof(IPrompt)) as IPromptRepository;
                prompts = WorkDayService.Instance.CurrentPrompts;
                found = prompts == null ? null : prompts.FindPromptsOnFlowLine(analyzer);
                if (analyzer == null || reps == null || prompts == null || found == null)
                {
                    return;
                }
                RefreshPrompts(analyzer);
                foreach (IPrompt prompt in found)
                {
                    bool deleteRes = reps.Delete(prompt);
                    deleteFailCount += deleteRes ? 0 : 1;
                }
            }
            finally
            {
                TraceLogger.RecordInfo("SamplePromptManageApp.OnAnalyzerDeleted:finished, sender is {0}, e is {1}, analyzer is {2}, reps is {3}, prompts is {4}, promptsOnFlowLine is {5}, deleteFailCount is {6}.",
                    sender, e, analyzer, reps, prompts, found, deleteFailCount);
            }
        }

        /// <summary>
        /// Deletes the prompt named by the prompt service event through the shared helper; the
        /// outcome is only logged.
        /// </summary>
        private void OnAutoElimatingPrompt(object sender, AutoElimatingPromptEventArgs e)
        {
            bool deletePromptRes = false;
            bool isSuccess = false;
            try
            {
                IPrompt prompt = e.Prompt;
                deletePromptRes = ApplicationsHelper.DeletePrompt(prompt);
                isSuccess = deletePromptRes;
            }
            finally
            {
                TraceLogger.RecordInfo("PromptManageApp.OnAutoEleminatingPrompt:finished, e is {0}, deletePromptRes is {1}, isSuccess is {2}.",
                    e, deletePromptRes, isSuccess);
            }
        }

        /// <summary>
        /// Creates an UnComplete prompt for a tube whose tests did not finish. A tube and test
        /// items are required, and the sample may be null as far as this method checks. The QOS run
        /// types come from the groups in the remaining test items string. The prompt is tied to the
        /// tube position before it is added, and nothing is added if the helper returns no info.
        /// </summary>
        private void OnProductingUncompletePrompt(object sender, ProductingUncompleteEventArgs e)
        {
            PromptInfo info = null;
            bool addRes = false;
            bool isSuccess = false;
            try
            {
                ITube tube = e.Tube;
                ISample sample = e.Sample;
                TestItems testItems = e.TestItems;
                List<PromptMessage> messages = e.PromptMessages;
                string opinfo = e.ExternalOpinfo;
                string sampleId = e.SampleId;
                if (tube == null || testItems == null)
                {
                    return;
                }
                IAnalyzer analyzer = tube.Analyzer;
                TubePosition position = tube.Position;
                List<RunType> qosItems = RunTypeHelper.GetQosItems(AnalyzeModeWords.GetGroups(testItems.RemainTestItemsString));
                PromptType promptType = PromptType.UnComplete;
                info = ApplicationsHelper.CreatePromptInfo(analyzer, sample, testItems, messages, qosItems, promptType, position, opinfo, sampleId);
                if (info == null)
                {
                    return;
                }
                IPrompt prompt = PromptFactory.Instance.Create(promptType, info);
                prompt.RelateTube(position);
                addRes = ApplicationsHelper.AddPrompt(prompt);
                isSuccess = addRes;
            }
            finally
            {
                TraceLogger.RecordInfo("PromptManageApp.OnProductingUncompletePrompt:finished, e is {0}, info is {1}, addRes is {2}, isSuccess is {3}.",
                    e, info, addRes, isSuccess);
            }
        }

        /// <summary>
        /// Adds a TestError prompt when the status asks for a manual check. Each measure error
        /// becomes a localized text, and these are joined into the abnormal-reason format; the
        /// manual-check instruction is added when SuggestManualCheck is set. Empty parts are
        /// dropped before the final join. Example: errors mapped to A and B with the suggestion set
        /// give "reason(A,B),instruction" using the localized comma; no errors and no suggestion
        /// give an empty string. The no-check return leaves isSuccess false, so the fail line is
        /// logged then too.
        /// </summary>
        private void OnSampleNeedManualCheck(object sender, SampleNeedManualCheckEventArgs e)
        {
            bool isSuccess = false;
            try
            {
                ISample sample = e.Sample;
                ManualCheckStatus status = e.Status;
                if (!status.NeedManualCheck)
                {
                    return;
                }
                List<string> errIds = status.MeasureErrors.Select(err => AbnormalAlertHelper.GetIds(err)).Select(ids => ResManager.GetStrOrId(ids)).ToList();
                string sampleErrContent = errIds.Count <= 0 ? string.Empty : String.Format(ResManager.GetStrOrId("IDS_PROMPT_SAMPLE_ABNORMAL_REASON"), String.Join(ResManager.GetStrOrId("IDS_COMMA"), errIds));
                string[] descripts = new string[] { sampleErrContent, status.SuggestManualCheck ? ResManager.GetStrOrId(RecheckInstructionWords.GetIds("ManualCheckSample")) : string.Empty };
                string allSuggest = String.Join(ResManager.GetStrOrId("IDS_COMMA"), descripts.Where(m => !String.IsNullOrEmpty(m)).ToList());
                isSuccess = ApplicationsHelper.AddSamplePrompt(ApplicationsHelper.GetLastestCountAnalyzer(sample), sample, sample.RemainTestItemsInfo, new List<PromptMessage>(),
                    null, PromptType.TestError, sample.GetLatestAutoTubePosition(), allSuggest, string.Empty);
            }
            finally
            {
                TraceLogger.RecordInfoIf(!isSuccess, "PromptManageApp.OnSampleNeedManualCheck:fail, e is {0}.", e);
            }
        }

        /// <summary>
        /// The sender is taken as the analyzer. For each of the first TubeCount entries, the sample
        /// is looked up by computed work day, sample id and item type, the tube is found at its
        /// reported position, and the helper decides whether an uncomplete prompt is due. The
        /// abnormal-unmount check runs whether or not any tubes were reported.
        /// </summary>
        private void OnCarrierUnmounted(object sender, CarrierUnmountEventArgs e)
        {
            IAnalyzer analyzer = sender as IAnalyzer;
            IWorkDayPrompts prompts = WorkDayService.Instance.CurrentPrompts;
            AutoExamChannelNativeMethods.EvtCarrierUnmount info = e.Evt;
            if (info.TubeCount > 0)
            {
                ISampleRepository reps = RepositoryFactory.GetRepository(typeof(ISample)) as ISampleRepository;
                for (int j = 0; j < info.TubeCount; j++)
                {
                    AutoExamChannelNativeMethods.CommonTubeOpInfo tube = info.TubeInfo[j];
                    AutoExamChannelNativeMethods.CommonTubeInfo tubeInfo = tube.TubeInfo;
                    ISample sample = reps.Query(WorkDayHelper.ComputeWorkDay(), tubeInfo.Id.SampleId, tubeInfo.Id.ItemType.ToItemType());
                    ITube currenttube = analyzer.FindTube(tubeInfo.Pos.ToPosition());
                    ApplicationsHelper.CheckAndProductUncompletePrompt(prompts, sample, currenttube, tubeInfo.Id.SampleId, tube.OpInfo);
                }
            }
            // Runs after the per-tube prompts, so tube prompts are added before any rack prompt.
            CheckForCarrierAbnormalUnmount(sender as IAnalyzer, info);
        }

        /// <summary>
        /// A normal unmount reason returns at once. Any other reason adds a RackAbnormalUnmount
        /// prompt tied to no sample or tube: identifiers are empty or "/", the flow line holds only
        /// the analyzer identifier (empty if null), and the reason and suggestion texts are derived
        /// from the native event.
        /// </summary>
        private void CheckForCarrierAbnormalUnmount(IAnalyzer analyzer, AutoExamChannelNativeMethods.EvtCarrierUnmount info)
        {
            if (info.Reason == AutoExamChannelNativeMethods.CarrierUnmountReason.Carrier_UNMOUNT_REASON_OK)
            {
                return;
            }
            bool addPromptRes = false;
            try
            {
                PromptInfo model = new PromptInfo
                {
                    FlowLineIdentifiers = new List<string>() { GetAnalyzerIdentifier(analyzer) },
                    SampleIdentify = string.Empty,
                    SampleID = "/",
                    SerialNo = "/",
                    TubePos = PromptInfo.GetTubePosition(null),
                    RackID = string.Empty,
                    CreateTime = DateTimeHelper.Now,
                    QosItems = new List<RunType>(),
                    DevicePolicy = (RerunDevicePolicy)(-1),
                    Dilute = false,
                    MultiQuantity = false,
                    Mode = string.Empty,
                    Reason = NativeAutoExamConvertor.GetReasonText(info),
                    Suggest = NativeAutoExamConvertor.GetSuggestText(info),
                };
                IPrompt prompt = PromptFactory.Instance.Create(PromptType.RackAbnormalUnmount, model);
                addPromptRes = ApplicationsHelper.AddPrompt(prompt);
            }
            finally
            {
                TraceLogger.RecordInfo("PromptManageApp.CheckForCarrierAbnormalUnmount:finished, analyzer is {0}, info is {1}, addPromptRes is {2}.", analyzer, info, addPromptRes);
            }
        }

        /// <summary>
        /// Only Scan dispatches reach the helper that auto-eliminates prompts when a tube is
        /// loaded; every other action is ignored.
        /// </summary>
        private void OnTubeDispatched(object sender, AnalyzerDispatchTubeEventArgs e)
        {
            AnalyzerDispatchTubeAction action = e.Action;
            if (action != AnalyzerDispatchTubeAction.Scan)
            {
                return;
            }
            ApplicationsHelper.CheckAndAutoElimatePrompsWhenLoadTube(WorkDayService.Instance.CurrentPrompts, e.Tube);
        }

        /// <summary>
        /// Adds a LisQueryFail prompt for the queried tube. The event must carry an OrderUserState,
        /// whose related analyzer identifiers become the prompt's flow line. When the LIS sent a
        /// response, reject texts are used; when it did not, query-failure texts are used. The tube
        /// position is built from the query's shelf, tube, shelf code and rack identifier.
        /// </summary>
        private void OnLisQueryFail(object sender, LisQueryFailEventArgs e)
        {
            bool addPromptRes = false;
            bool isSuccess = false;
            try
            {
                if (e == null)
                {
                    return;
                }
                OrderUserState state = e.OrderUserState as OrderUserState;
                if (null == state)
                {
                    return;
                }
                string reason = e.HasASResponse ? ResManager.GetStrOrId("IDS_LIS_REJECT_ANALYZE") : ResManager.GetStrOrId("IDS_LIS_QUERY_FAIL_OPERATOR_NOTE");
                string suggest = e.HasASResponse ? ResManager.GetStrOrId("IDS_LIS_REJECT_SUGGESTION") : ResManager.GetStrOrId("IDS_LIS_QUERY_FAIL_SUGGESTION");
                var analyzer = e.Analyzer;
                var query = e.Query;
                TubePosition position = new TubePosition(query.ShelfNo, query.TubeNo, query.ShelfCode, query.RackIdentifier);
                var model = new PromptInfo
                {
                    FlowLineIdentifiers = state.SampleRelatedAnalyzerIdentifiers,
                    SampleIdentify = string.Empty,
                    SampleID = query.SampleID,
                    SerialNo = "/",
                    TubePos = PromptInfo.GetTubePosition(position),
                    RackID = position.GetRackString(),
                    CreateTime = DateTimeHelper.Now,
                    QosItems = new List<RunType>(),
                    DevicePolicy = (RerunDevicePolicy)(-1),
                    Dilute = false,
                    MultiQuantity = false,
                    Mode = string.Empty,
                    Reason = reason,
                    Suggest = suggest,
                };
                IPrompt prompt = PromptFactory.Instance.Create(PromptType.LisQueryFail, model);
                addPromptRes = ApplicationsHelper.AddPrompt(prompt);
                isSuccess = addPromptRes;
            }
            finally
            {
                TraceLogger.RecordInfoIf(!isSuccess, "PromptManageApp.OnLisQueryFail:fail, e is {0}, addPromptRes is {1}.", e, addPromptRes);
            }
        }

        /// <summary>
        /// Finds the deleted sample's prompts by sample ID and removes those allowed to be
        /// auto-eliminated on sample deletion. A missing collection or search result returns early
        /// and is logged as a failure.
        /// </summary>
        private void OnSampleDeleted(object sender, SampleEventArgs e)
        {
            IWorkDayPrompts prompts = null;
            List<IPrompt> found = null;
            bool autoElimateRes = false;
            bool isSuccess = false;
            try
            {
                prompts = WorkDayService.Instance.CurrentPrompts;
                found = prompts == null ? null : prompts.FindSamplePrompts(e.Sample.SampleID);
                if (prompts == null || found == null)
                {
                    return;
                }
                autoElimateRes = AutoElimateSamplePrompts(found, PromptAutoElimatingTime.DeleteSample);
                isSuccess = autoElimateRes;
            }
            finally
            {
                TraceLogger.RecordInfoIf(!isSuccess, "SamplePromptManageApp.OnSampleDeleted:fail, sender is {0}, e is {1}, prompts is {2}, found is {3}, autoElimateRes is {4}.",
                    sender, e, prompts, found, autoElimateRes);
            }
        }

        /// <summary>
        /// Handles a batch of results. Each result is checked by concrete type and its AnalyzeInfo
        /// is passed with the batch's sample ID to the auto-eliminate helper; result types not
        /// listed are skipped. The helper runs once per matching result, so a batch of three gives
        /// three calls.
        /// </summary>
        private void OnResultsArrived(object sender, AnalyzerResultsEventArgs e)
        {
            AnalyzerResults results = e.Results;
            foreach (AnalyzerResultBase r in results.Results)
            {
                if (r is AnalyzerResult)
                {
                    ApplicationsHelper.CheckAndAutoEleminatePromptsWhenResultArrived(WorkDayService.Instance.CurrentPrompts, results.SampleInfo.SampleID, ((AnalyzerResult)r).AnalyzeInfo);
                }
                else if (r is AnalyzerCrpResult)
                {
                    ApplicationsHelper.CheckAndAutoEleminatePromptsWhenResultArrived(WorkDayService.Instance.CurrentPrompts, results.SampleInfo.SampleID, ((AnalyzerCrpResult)r).AnalyzeInfo);
                }
                else if (r is AnalyzerSaaResult)
                {
                    ApplicationsHelper.CheckAndAutoEleminatePromptsWhenResultArrived(WorkDayService.Instance.CurrentPrompts, results.SampleInfo.SampleID, ((AnalyzerSaaResult)r).AnalyzeInfo);
                }
            }
        }

        /// <summary>
        /// Single-result counterpart of OnResultsArrived: the sample ID and AnalyzeInfo go to the
        /// same auto-eliminate helper.
        /// </summary>
        private void OnResultArrived(object sender, AnalyzerResultEventArgs e)
        {
            ApplicationsHelper.CheckAndAutoEleminatePromptsWhenResultArrived(WorkDayService.Instance.CurrentPrompts, e.Result.SampleInfo.SampleID, e.Result.AnalyzeInfo);
        }
        /// <summary>
        /// Same as OnResultArrived, for a CRP result event.
        /// </summary>
        private void OnCrpResultArrived(object sender, CRPResultEventArgs e)
        {
            ApplicationsHelper.CheckAndAutoEleminatePromptsWhenResultArrived(WorkDayService.Instance.CurrentPrompts, e.Result.SampleInfo.SampleID, e.Result.AnalyzeInfo);
        }
        /// <summary>
        /// Same as OnResultArrived, for a smear result event.
        /// </summary>
        private void OnSmearResultArrived(object sender, SmearResultEventArgs e)
        {
            ApplicationsHelper.CheckAndAutoEleminatePromptsWhenResultArrived(WorkDayService.Instance.CurrentPrompts, e.Result.SampleInfo.SampleID, e.Result.AnalyzeInfo);
        }

        /// <summary>
        /// Drops the cache entry of each analyzer named on the prompt's flow line; identifiers
        /// matching no active analyzer are skipped. It returns false only for a null prompt.
        /// Example: flow line [X, Y] where only X is active removes X's entry and returns true. The
        /// logged analyzer is the last one looked up.
        /// </summary>
        private bool RefreshPrompts(IPrompt prompt)
        {
            IAnalyzer analyzer = null;
            bool isSuccess = false;
            try
            {
                if (prompt == null)
                {
                    return false;
                }
                foreach (string id in prompt.FlowLineIdentifiers)
                {
                    analyzer = FindAnalyzerByAnalyzerId(id);
                    if (analyzer != null)
                    {
                        RefreshPrompts(analyzer);
                    }
                }
                isSuccess = true;
                return true;
            }
            finally
            {
                TraceLogger.RecordInfoIf(!isSuccess, "SamplePromptManageApp.RefreshSamplePrompts:fail, prompt is {0}, analyzer is {1}.", prompt, analyzer);
            }
        }

        /// <summary>
        /// A new prompt changes the lists of the analyzers on its flow line, so their entries are
        /// dropped and their next poll reports out of date.
        /// </summary>
        private void OnWorkingPromptAdded(object sender, WorkingPromptEventArgs e)
        {
            bool refreshRes = false;
            bool isSuccess = false;
            try
            {
                refreshRes = RefreshPrompts(e.Prompt);
                isSuccess = refreshRes;
            }
            finally
            {
                TraceLogger.RecordInfoIf(!isSuccess, "SamplePromptManageApp.OnWorkingPromptAdded:fail, sender is {0}, e is {1}, refreshRes is {2}, isSuccess is {3}.",
                    sender, e, refreshRes, isSuccess);
            }
        }

        /// <summary>
        /// Rescheduling is handled exactly like an addition: the affected analyzers' entries are
        /// dropped.
        /// </summary>
        private void OnWorkingPromptRescheduled(object sender, WorkingPromptEventArgs e)
        {
            bool refreshRes = false;
            bool isSuccess = false;
            try
            {
                refreshRes = RefreshPrompts(e.Prompt);
                isSuccess = refreshRes;
            }
            finally
            {
                TraceLogger.RecordInfoIf(!isSuccess, "SamplePromptManageApp.OnWorkingPromptRescheduled:fail, sender is {0}, e is {1}, refreshRes is {2}, isSuccess is {3}.",
                    sender, e, refreshRes, isSuccess);
            }
        }

        /// <summary>
        /// Drops the affected entries first and then calls the helper's direct transmit for the
        /// removed prompt. Both steps always run, and success needs both to succeed.
        /// </summary>
        private void OnWorkingPromptRemoved(object sender, WorkingPromptEventArgs e)
        {
            bool refreshRes = false;
            bool transmitRes = false;
            bool isSuccess = false;
            try
            {
                IPrompt prompt = e.Prompt;
                refreshRes = RefreshPrompts(prompt);
                transmitRes = ApplicationsHelper.DirectTransmitAfterDelSamplePrompt(prompt);
                isSuccess = refreshRes && transmitRes;
            }
            finally
            {
                TraceLogger.RecordInfoIf(!isSuccess, "SamplePromptManageApp.OnWorkingPromptRemoved:fail, sender is {0}, e is {1}, refreshRes is {2}, transmitRes is {3}.",
                    sender, e, refreshRes, transmitRes);
            }
        }

        /// <summary>
        /// A null or empty identifier returns null without scanning. Otherwise it returns the first
        /// active analyzer whose Identifier is exactly equal, using ordinal, case-sensitive string
        /// equality.
        /// </summary>
        private static IAnalyzer FindAnalyzerByAnalyzerId(string analyzerIdentifier)
        {
            return string.IsNullOrEmpty(analyzerIdentifier) ? null : AnalyzerActivateService.Instance.Analyzers.FirstOrDefault(a => a.Identifier == analyzerIdentifier);
        }

        /// <summary>
        /// Flattens a prompt and its Info into one view row. There is no null check, so both the
        /// prompt and its Info must be non-null, or building the whole model throws.
        /// </summary>
        private static PromptModel CreateSamplePromptModel(IPrompt prompt)
        {
            PromptModel model = new PromptModel();
            PromptInfo info = prompt.Info;
            model.Time = info.CreateTime;
            model.PromptIdenty = prompt.Identifier;
            model.SampleIdenty = info.SampleIdentify;
            model.SampleID = info.SampleID;
            model.SerialNo = info.SerialNo;
            model.TubePos = info.TubePos;
            model.Reason = info.Reason;
            model.Suggest = info.Suggest;
            model.PromptType = prompt.PromptType;
            model.RackID = info.RackID;
            return model;
        }
    }
}
