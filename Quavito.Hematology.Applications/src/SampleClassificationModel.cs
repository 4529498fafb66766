/*
 * Keeps, per sample tab, the collection model and the alarm model that views show, together with
 * the latest tab specification, and keeps them in step with sample events from the work-day
 * querier and the sample repository. Callers store specifications through
 * UpdateSampleViewCollection and models through the Set methods. The event handlers then classify
 * each added or updated sample against the tabs whose keys exist in a model dictionary, add it to
 * matching collection models, refresh cached display fields and raise the Changed flag on alarm
 * models whose lists no longer fit. Dictionaries are read and written under lock (this), and
 * nested calls between methods rely on that lock being re-entrant; handlers are attached in the
 * constructor and detached by Clear.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// Accessors and event handlers share one monitor on the instance, so a handler running while a
    /// view swaps a model sees either the old entry or the new one.
    /// </summary>
    internal class SampleClassificationModel
    {
        private string userId;
        private bool directTransmit;
        /// <summary>
        /// Collection model per tab; a key with a null value means the tab's specification was
        /// replaced and no new model has been set yet, and handlers skip such entries.
        /// </summary>
        private Dictionary<SampleTabType, SampleCollectionModel> viewCollectionDict = new Dictionary<SampleTabType, SampleCollectionModel>();
        /// <summary>
        /// Alarm model per tab, with the same meaning for a null value as viewCollectionDict.
        /// </summary>
        private Dictionary<SampleTabType, AlarmSampleModel> viewAlarmDict = new Dictionary<SampleTabType, AlarmSampleModel>();
        /// <summary>
        /// Latest specification per tab; entries are looked up by the keys of the two model
        /// dictionaries when samples are classified.
        /// </summary>
        private Dictionary<SampleTabType, SampleTabSpecification> sampleTabSpecificationCollection = new Dictionary<SampleTabType, SampleTabSpecification>();

        /// <summary>
        /// Constructor.
        /// </summary>
        public SampleClassificationModel(string srcUserId)
        {
            this.userId = srcUserId;

            ServerTransmitConfig serverTransmitConfig = ConfigProvider.ReadConfig<ServerTransmitConfig>();
            // False when the config or its TransmitInfo is missing; only a DirectTransmit of true
            // turns it on.
            this.directTransmit = null != serverTransmitConfig && null != serverTransmitConfig.TransmitInfo && serverTransmitConfig.TransmitInfo.DirectTransmit;

            // Handlers are attached last, once the fields they read are set, so an event raised
            // right away finds a usable object.
            RegisterEvents();
        }

        /// <summary>
        /// Get sample collection mode by sample tab type.
        /// </summary>
        public SampleCollectionModel GetSampleCollectionModel(SampleTabType sampleTabType)
        {
            lock (this)
            {
                // Returns null both for a tab never set and for a tab whose model was nulled by
                // UpdateSampleViewCollection, so callers must build a model in either case.
                if (this.viewCollectionDict.ContainsKey(sampleTabType))
                    return this.viewCollectionDict[sampleTabType];
                    return null;

            }
        }

        public SampleTabSpecification GetLatestSampleTabSpecification(SampleTabType tabType)
        {
            lock (this)
            {
                // An unknown tab gets a fresh default specification instead of null, so callers
                // need no null check; that default object is a new instance on every call.
                if (this.sampleTabSpecificationCollection.ContainsKey(tabType))
                {
                    return this.sampleTabSpecificationCollection[tabType];
                }
                else
                {
                    GenericLogger<TraceLogger>.RecordInfo("SampleAppManager.GetLatestSampleTabSpecification fail: SampleTabType is{0}.", tabType);
                    return new SampleTabSpecification();
                }
            }
        }

        /// <summary>
        /// Builds one specification per key of the given dictionary, in key order, so the same code
        /// serves both the collection and the alarm dictionaries; keys with no stored specification
        /// yield a default one and a log line. Callers in this class already hold the lock, and the
        /// lock in GetLatestSampleTabSpecification re-enters it.
        /// </summary>
        public List<SampleTabSpecification> GetSampleTabSpecificationCollection<T>(Dictionary<SampleTabType, T> dicCollection)
        {
            var collection = new List<SampleTabSpecification>();
            // Keys are copied to a list first so the loop works on a snapshot of the key set.
            dicCollection.Keys.ToList().ForEach(delegate(SampleTabType t)
            {
                collection.Add(this.GetLatestSampleTabSpecification(t));
            });
            return collection;
        }

        public bool UpdateSampleViewCollection(SampleTabType tabType, SampleTabSpecification sampleTabSpecification, bool isInital)
        {
            try
            {
                lock (this)
                {
                    // Stored on every call, including the first, so
                    // GetLatestSampleTabSpecification returns it once a model key for this tab
                    // exists.
                    this.sampleTabSpecificationCollection[tabType] = sampleTabSpecification;
                    // On a later call the existing models were built for the previous
                    // specification; their keys stay with null values, which the handlers skip,
                    // until the view sets fresh models.
                    if (!isInital)
                    {
                        this.viewCollectionDict[tabType] = null;
                        this.viewAlarmDict[tabType] = null;
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                // Critical exceptions propagate to the caller; any other is logged and reported as
                // false.
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return false;
            }
        }

        private void RegisterEvents()
        {
            // Config changes and sample events all go to handlers on this instance, so Clear must
            // run before the object is dropped, or the publishers keep it reachable through those
            // handlers.
            ConfigProvider.ConfigUpdated += this.OnConfigUpdated;
            this.RegisterWorkDaySamplesQuerierEvents();
            this.RegisterRepositoryEvents();
        }

        private void UnregisterEvents()
        {
            ConfigProvider.ConfigUpdated -= this.OnConfigUpdated;
            this.UnregisterWorkDaySamplesQuerierEvents();
            this.UnregisterRepositoryEvents();
        }

        private void RegisterWorkDaySamplesQuerierEvents()
        {
            // Detaching first makes a repeated registration leave exactly one subscription, since
            // removing a handler that is not attached does nothing.
            this.UnregisterWorkDaySamplesQuerierEvents();
            IWorkDaySamplesQuerier workDaySampleQuerier = WorkDaySamplesQuerier.Instance;
            workDaySampleQuerier.SampleAdded += this.OnWorkDaySampleAdded;
            workDaySampleQuerier.SampleRemoved += this.OnWorkDaySampleRemoved;
            workDaySampleQuerier.SampleUpdated += this.OnWorkDaySampleUpdated;
        }

        private void UnregisterWorkDaySamplesQuerierEvents()
        {
            IWorkDaySamplesQuerier workDaySampleQuerier = WorkDaySamplesQuerier.Instance;
            workDaySampleQuerier.SampleAdded -= this.OnWorkDaySampleAdded;
            workDaySampleQuerier.SampleRemoved -= this.OnWorkDaySampleRemoved;
            workDaySampleQuerier.SampleUpdated -= this.OnWorkDaySampleUpdated;
        }

        private void RegisterRepositoryEvents()
        {
            this.UnregisterRepositoryEvents();
            // When the factory returns no ISampleRepository, no repository handler is attached and
            // Query-tab field caches are not refreshed from repository updates.
            var repository = RepositoryFactory.GetRepository(typeof(ISample)) as ISampleRepository;
            if (null == repository)
            {
                return;
            }
            repository.SampleUpdated += this.OnSampleRepositorySampleUpdated;
        }

        private void UnregisterRepositoryEvents()
        {
            var repository = RepositoryFactory.GetRepository(typeof(ISample)) as ISampleRepository;
            if (null == repository)
            {
                return;
            }
            repository.SampleUpdated -= this.OnSampleRepositorySampleUpdated;
        }

        private void OnConfigUpdated(object sender, ConfigEventArgs e)
        {
            DisplayConfig displayConfig = e.ConfigData as DisplayConfig;
            var serverTransmitConfig = e.ConfigData as ServerTransmitConfig;
            // Config updates of any other type return without taking the lock.
            if (null == displayConfig && null == serverTransmitConfig)
            {
                return;
            }
            lock (this)
            {
                if (null != serverTransmitConfig)
                {
                    this.directTransmit = null != serverTransmitConfig.TransmitInfo && null != displayConfig && serverTransmitConfig.TransmitInfo.DirectTransmit;
                }
            }
        }

        /// <summary>
        /// Return the ids that need to be refreshed.
        /// </summary>
        public List<string> SetSampleCollectionModel(SampleTabType sampleTabType, SampleCollectionModel model)
        {
            var ret = new List<string>();
            lock (this)
            {
                SampleCollectionModel old = this.viewCollectionDict.ContainsKey(sampleTabType) ? this.viewCollectionDict[sampleTabType] : null;
                // Samples recorded as added in the old model are drained from it and replayed into
                // the new one with their group; nothing is carried over when either model is null.
                if (null != old && null != model)
                {
                    Dictionary<string, SampleGroupType> addedSamples = old.CheckAndClearAddedSamples();
                    if (null != addedSamples && addedSamples.Count > 0)
                    {
                        foreach (var sample in addedSamples)
                        {
                            model.AddSample(sample.Key, sample.Value);
                        }
                    }
                }
                // The caller gets the old model's dirty ids to refresh; with no previous model, an
                // empty list.
                ret = old == null ? new List<string>() : old.GetDirtyIds();
                // Storing null is allowed and keeps the key, so the tab still takes part in
                // classification while its handlers skip it.
                this.viewCollectionDict[sampleTabType] = model;
                return ret;
            }
        }

        /// <summary>
        /// Get alarm sample model by sample tab type.
        /// </summary>
        public AlarmSampleModel GetAlarmSampleModel(SampleTabType sampleTabType)
        {
            lock (this)
            {
                // Same null rules as GetSampleCollectionModel: an absent key and a nulled model
                // both return null.
                if (this.viewAlarmDict.ContainsKey(sampleTabType))
                    return this.viewAlarmDict[sampleTabType];
                    return null;

            }
        }

        /// <summary>
        /// This method will not throw any exception.
        /// </summary>
        public void SetAlarmSampleModel(SampleTabType sampleTabType, AlarmSampleModel model)
        {
            lock (this)
            {
                // Replaces any previous model for the tab without moving state across; a null
                // model keeps the key in place.
                this.viewAlarmDict[sampleTabType] = model;
            }
        }

        /// <summary>
        /// Clear the models.
        /// </summary>
        public void Clear()
        {
            // Handlers are detached before the dictionaries are emptied so no handler works on
            // models being discarded; specifications in sampleTabSpecificationCollection are kept.
            this.UnregisterEvents();
            lock (this)
            {
                this.viewCollectionDict.Clear();
                this.viewAlarmDict.Clear();
            }
        }

        private bool NeedToUpdateAlarmCollection(SampleTabSpecification tabSpecification, SampleGroupType group)
        {
            lock (this)
            {
                // True only for a tab with a non-null alarm model and a sample in some alarm
                // group; for example a sample that is only STAT gets group STAT and yields true,
                // while a plain sample gets General and yields false.
                return  this.viewAlarmDict.ContainsKey(tabSpecification.CusSampleTabType) &&
                        null != this.viewAlarmDict[tabSpecification.CusSampleTabType] &&
                        group != SampleGroupType.General;
            }
        }

        private void OnWorkDaySampleAdded(object sender, WorkDaySamplesQuerierModifiedEventArgs e)
        {
            ISample sample = e.Sample;
            if (null == sample)
            {
                GenericLogger<TraceLogger>.RecordInfo("SampleClassificationModel.OnWorkDaySampleAdded: sender is{0}, e is {1}.", sender, e);
                return;
            }
            TestItems remainTestItems = sample.RemainTestItemsInfo;
            string remainTestItemsShowString = remainTestItems.RemainTestItemsString;

            List<SampleTabSpecification> collection;
            lock (this)
            {
                // Classification uses the specifications of the collection tabs only, so an alarm
                // model is flagged here only when its tab also has a key in viewCollectionDict.
                collection = SampleClassificationTypeHelper.GetficationTypes(new SampleSummary(sample), this.GetSampleTabSpecificationCollection(this.viewCollectionDict));

                foreach (SampleTabSpecification item in collection)
                {
                    // The group depends only on the sample, so every matching tab receives the
                    // same group.
                    Dictionary<ReportType, TATState> tatList = sample.GetUnhandleTAT();
                    bool isDanger = sample.IsUnhandleDanger;
                    bool isTatAlarm = tatList != null ? tatList.Any<KeyValuePair<ReportType, TATState>>((KeyValuePair<ReportType, TATState> r) => r.Value == TATState.Fail) : false;
                    bool isTatWarning = tatList != null ? tatList.Any<KeyValuePair<ReportType, TATState>>((KeyValuePair<ReportType, TATState> r) => r.Value == TATState.Warning) : false;
                    bool isSTAT = sample.IsUnhandleSTAT;
                    bool isASAP = sample.IsUnhandleASAP;
                    SampleGroupType groupType = this.GetSampleGroupType(isDanger, isTatAlarm, isTatWarning, isSTAT, isASAP);

                    // The alarm model is only flagged as changed; its id lists are not edited
                    // here.
                    if (NeedToUpdateAlarmCollection(item, groupType))
                    {
                        this.viewAlarmDict[item.CusSampleTabType].Changed = true;
                    }

                    SampleCollectionModel viewModel = this.viewCollectionDict.ContainsKey(item.CusSampleTabType) ? this.viewCollectionDict[item.CusSampleTabType] : null;
                    if (viewModel != null)
                    {
                        // Tabs whose model is null are skipped.
                        viewModel.CheckAndAddSample(sample.Identifier, groupType);
                    }
                }
            }
        }

        private void OnWorkDaySampleRemoved(object sender, WorkDaySamplesQuerierModifiedEventArgs e)
        {
            ISample sample = e.Sample;
            if (null == sample)
            {
                GenericLogger<TraceLogger>.RecordInfo("SampleClassificationModel.OnWorkDaySampleRemoved: sender is{0}, e is {1}.", sender, e);
                return;
            }

            var id = sample.Identifier;
            lock (this)
            {
                // Only alarm models are touched: a model is flagged when the id appears in any of
                // its five lists, and collection models are left as they are.
                foreach (var viewModelInfo in this.viewAlarmDict)
                {
                    AlarmSampleModel viewModel = viewModelInfo.Value;
                    if (null != viewModel)
                    {
                        if (viewModel.DangerSamples.Contains(id) || viewModel.TATAlarmSamples.Contains(id) || viewModel.TATWarningAlarmSamples.Contains(id) || viewModel.STATSamples.Contains(id) || viewModel.ASAPSamples.Contains(id))
                        {
                            viewModel.Changed = true;
                        }
                    }
                }
            }
        }

        private void OnWorkDaySampleUpdated(object sender, WorkDaySamplesQuerierModifiedEventArgs e)
        {
            ISample sample = e.Sample;
            if (null == sample)
            {
                GenericLogger<TraceLogger>.RecordInfo("SampleClassificationModel.OnWorkDaySampleUpdated: sender is{0}, e is {1}.", sender, e);
                return;
            }

            // A sample whose display fields cannot be built is ignored for both collection and
            // alarm models.
            SampleDisplayFields displayFields = ApplicationsHelper.CreateSampleDisplayFields(new SampleSummary(sample));
            if (null==displayFields)
            {
                return;
            }
            lock (this)
            {
                // Both updates run under one lock so a reader sees collection and alarm changes
                // together; the locks inside them re-enter it.
                this.UpdateSampleCollectionModel(sample.Identifier, sample, displayFields);
                this.UpdateAlarmModel(sample.Identifier, sample);
            }
        }

        private void OnSampleRepositorySampleUpdated(object sender, SampleEventArgs e)
        {
            // A null event argument or sample ends in the early return of
            // UpdateQuerySampleCollectionModel.
            ISample sample = e == null ? null : e.Sample;
            this.UpdateQuerySampleCollectionModel(sample);
        }

        private void UpdateQuerySampleCollectionModel(ISample sample)
        {
            // Display fields are built only when there is a sample, so a null sample never reaches
            // SampleSummary.
            SampleDisplayFields displayFields = sample == null ? null : ApplicationsHelper.CreateSampleDisplayFields(new SampleSummary(sample));
            if (null == sample || displayFields == null)
            {
                return;
            }

            var id = sample.Identifier;

            lock (this)
            {
                // Repository updates refresh only the Query tab, which UpdateSampleCollectionModel
                // skips.
                SampleTabType tabType = SampleTabType.Query;
                SampleCollectionModel viewModel = this.viewCollectionDict == null ? null : (this.viewCollectionDict.ContainsKey(tabType) ? this.viewCollectionDict[tabType] : null);
                if (null == viewModel)
                {
                    return;
                }

                // Only the cached fields of the Query model are refreshed; no sample is added to
                // it here.
                viewModel.UpdateSampleFieldsCache(id, displayFields);
            }
        }

        private void UpdateSampleCollectionModel(string id, ISample sample, SampleDisplayFields displayFields)
        {
            lock (this)
            {
                List<SampleTabSpecification> collection = SampleClassificationTypeHelper.GetficationTypes(new SampleSummary(sample),this.GetSampleTabSpecificationCollection(this.viewCollectionDict));
                // When the sample matches no tab, nothing is refreshed, the None tab included.
                if (collection.Count == 0)
                {
                    return;
                }
                foreach (var viewModelInfo in this.viewCollectionDict)
                {
                    SampleTabType tabType = viewModelInfo.Key;
                    SampleCollectionModel viewModel = viewModelInfo.Value;
                    if (null != viewModel)
                    {
                       // The None tab gets only a resolved-state refresh, with no field cache
                       // update or grouping.
                       if(SampleTabType.None==viewModelInfo.Key)
                       {
                           viewModel.CheckAndRefresh(id,sample.ResolvedState);
                       }
                        else if (tabType!=SampleTabType.Query)
                        {
                            TestItems remainTestItems = sample.RemainTestItemsInfo;
                            string remainTestItemsShowString = remainTestItems.RemainTestItemsString;

                            // The tab counts as matched only if the classification result contains
                            // an entry equal to its stored specification.
                            bool isTabMatched = collection.Contains(this.GetLatestSampleTabSpecification(viewModelInfo.Key));
                            bool isFieldsCacheUpdated = viewModel.UpdateSampleFieldsCache(id, displayFields);
                            // A sample is added only when UpdateSampleFieldsCache returns false
                            // and the tab matches; its group follows the priority in
                            // GetSampleGroupType.
                            if (!isFieldsCacheUpdated && isTabMatched)
                            {
                                Dictionary<ReportType, TATState> tatList = sample.GetUnhandleTAT();
                                bool isTatAlarm = tatList != null ? tatList.Any<KeyValuePair<ReportType, TATState>>((KeyValuePair<ReportType, TATState> r) => r.Value == TATState.Fail) : false;
                                bool isTatWarning = tatList != null ? tatList.Any<KeyValuePair<ReportType, TATState>>((KeyValuePair<ReportType, TATState> r) => r.Value == TATState.Warning) : false;
                                viewModel.CheckAndAddSample(sample.Identifier, GetSampleGroupType(sample.IsUnhandleDanger,isTatAlarm,isTatWarning,sample.IsUnhandleSTAT, sample.IsUnhandleASAP));
                            }
                        }
                    }
                }
            }
        }

        private void UpdateAlarmModel(string id, ISample sample)
        {
            lock (this)
            {
                // Classified against the alarm tabs' specifications; when the sample matches none
                // of them, no alarm model is flagged by this call.
                List<SampleTabSpecification> collection = SampleClassificationTypeHelper.GetficationTypes(new SampleSummary(sample),this.GetSampleTabSpecificationCollection(this.viewAlarmDict));
                if (collection.Count == 0)
                {
                    return;
                }
                foreach (var viewModelInfo in this.viewAlarmDict)
                {
                    AlarmSampleModel viewModel = viewModelInfo.Value;
                    if (null != viewModel)
                    {
                        TestItems remainTestItems = sample.RemainTestItemsInfo;
                        string remainTestItemsShowString = remainTestItems.RemainTestItemsString;
                        // The sample must also implement IRuleProcessDataAccessor, or the cast
                        // throws InvalidCastException; its EmergencyState decides the STAT and
                        // ASAP lists below.
                        SampleInfo sampleInfo = ((IRuleProcessDataAccessor)sample).SampleInfo;

                        bool isTabMatched = collection.Contains(this.GetLatestSampleTabSpecification(viewModelInfo.Key));
                        // Each of the five lists follows one pattern: while the sample's condition
                        // holds, the four-argument overload flags the model if list membership and
                        // tab match disagree; once it no longer holds, the three-argument overload
                        // flags the model if the id is still listed.
                        if (sample.IsUnhandleDanger)
                        {
                            this.UpdateAlarmModel(viewModel, viewModel.DangerSamples, id, isTabMatched);
                        }
                        else
                        {
                            this.UpdateAlarmModel(viewModel, viewModel.DangerSamples, id);
                        }

                        Dictionary<ReportType, TATState> tatList = sample.GetUnhandleTAT();
                        if (tatList != null)
                        {
                            if (tatList.Any(t => t.Value == TATState.Warning))
                            {
                                this.UpdateAlarmModel(viewModel, viewModel.TATWarningAlarmSamples, id, isTabMatched);
                            }
                            else
                            {
                                this.UpdateAlarmModel(viewModel, viewModel.TATWarningAlarmSamples, id);
                            }
                        }
                        else
                        {
                            this.UpdateAlarmModel(viewModel, viewModel.TATWarningAlarmSamples, id);
                        }

                        if (tatList != null)
                        {
                            if (tatList.Any(t => t.Value == TATState.Fail))
                            {
                                this.UpdateAlarmModel(viewModel, viewModel.TATAlarmSamples, id, isTabMatched);
                            }
                            else
                            {
                                this.UpdateAlarmModel(viewModel, viewModel.TATAlarmSamples, id);
                            }
                        }
                        else
                        {
                            this.UpdateAlarmModel(viewModel, viewModel.TATAlarmSamples, id);
                        }

                        // STAT and ASAP here come from the EmergencyState string, whereas grouping
                        // in the other handlers uses IsUnhandleSTAT and IsUnhandleASAP.
                        if (sampleInfo.EmergencyState == "STAT")
                        {
                            this.UpdateAlarmModel(viewModel, viewModel.STATSamples, id, isTabMatched);
                        }
                        else
                        {
                            this.UpdateAlarmModel(viewModel, viewModel.STATSamples, id);
                        }
                        if (sampleInfo.EmergencyState == "ASAP")
                        {
                            this.UpdateAlarmModel(viewModel, viewModel.ASAPSamples, id, isTabMatched);
                        }
                        else
                        {
                            this.UpdateAlarmModel(viewModel, viewModel.ASAPSamples, id);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Flags the model when the id's membership in the list differs from match. Example: id
        /// listed and match false means it has to leave, so Changed; id absent and match true means
        /// it has to enter, so Changed; in the other two cases the list is already right and
        /// nothing is set.
        /// </summary>
        private void UpdateAlarmModel(AlarmSampleModel viewModel, List<string> ids, string id, bool match)
        {
            if (ids.Contains(id))
            {
                if (!match)
                {
                    viewModel.Changed = true;
                }
            }
            else if (match)
            {
                viewModel.Changed = true;
            }
        }
        /// <summary>
        /// Used when the sample no longer has the condition, so a listed id is stale and the model
        /// is flagged; an absent id needs nothing.
        /// </summary>
        private void UpdateAlarmModel(AlarmSampleModel viewModel, List<string> ids, string id)
        {
            if (ids.Contains(id))
            {
                viewModel.Changed = true;
            }
        }

        /// <summary>
        /// Picks the first true flag in the order Danger, TatAlarm, TatWarning, STAT, ASAP.
        /// Example: a sample with a TAT warning that is also STAT gets TatWarning; with all five
        /// false it gets General.
        /// </summary>
        private SampleGroupType GetSampleGroupType(bool isDanger,bool isTatAlarm,bool isTatWarning, bool isSTAT, bool isASAP)
        {
            if (isDanger)
                return SampleGroupType.Danger;
            if (isTatAlarm)
                return SampleGroupType.TatAlarm;
            if (isTatWarning)
                return SampleGroupType.TatWarning;
            if (isSTAT)
                return SampleGroupType.STAT;
            if (isASAP)
                return SampleGroupType.ASAP;
            return SampleGroupType.General;
        }
    }
}
