/*
 * Tracks one sample tube on an analyzer. It holds the tube's position and load state, its scan
 * codes, a round counter, its remaining test items, in-progress and finished counts per mode
 * group, blocked modes, block action policies, and the related sample and order. A tube is built
 * from a query in Load or Open state. StartNewRound or UpdateTestingInfo set the remaining items
 * and advance the round, StartCounting and FinishCount move modes from remaining to counting to
 * counted, and Unload ends further runs. Most state is guarded by the analyzer's SyncObj, while
 * the remaining items have their own per-tube lock, which this class only takes outside SyncObj.
 * List and position getters hand out copies, and most mutators log in a finally block.
 */
namespace Quavito.Hematology.CoreDomains
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using Quavito.Hematology.CommonTypes;
    using Quavito.Hematology.Logger;
    using Quavito.Hematology.Utility;

    internal class Tube : ITube
    {
        private readonly object todoItemsLock = new object();
        /// <summary>
        /// SyncObj comes from this analyzer, so the lock belongs to the analyzer rather than to the
        /// tube and may be shared beyond it.
        /// </summary>
        private readonly Analyzer analyzer;
        /// <summary>
        /// Construction time, unless the internal constructor supplies one. IsSampleRelatedToTube
        /// checks it against a work day.
        /// </summary>
        private readonly DateTime dispatchTime = DateTimeHelper.Now;
        /// <summary>
        /// Cloned from the query in the public constructor and never reassigned. Position hands out
        /// clones, so callers cannot move the tube.
        /// </summary>
        private readonly TubePosition position;
        /// <summary>
        /// Set to Open or Load by the constructor. Only Unload() changes it afterwards, and only
        /// from Load to Unload.
        /// </summary>
        private TubeState state;
        /// <summary>
        /// Zero until StartNewRound first runs, and it only ever increments there. Counting and
        /// counted entries record the round current when they are created.
        /// </summary>
        private int round;
        /// <summary>
        /// The constructor seeds this with the query's SampleID, so the first entry is the initial
        /// scan.
        /// </summary>
        private List<string> scanCodes = new List<string>();
        private TestItems todoItems = new TestItems
            {
                RemainTestItems = new List<string>(),
                DevicePolicy = RerunDevicePolicy.Invalid,
                Dilute = false,
                MultiQuantity = false
            };

        /// <summary>
        /// In-progress counts. StartCounting is the only place that adds entries, and it first
        /// removes any entry of the same group, so there is at most one entry per mode group.
        /// FinishCount and AbortCounting remove entries.
        /// </summary>
        private List<TubeCountInfo> countingInfo = new List<TubeCountInfo>();
        /// <summary>
        /// Finished counts from every round. FinishCount appends to it, and nothing in this class
        /// removes entries.
        /// </summary>
        private List<TubeCountInfo> countedInfo = new List<TubeCountInfo>();
        /// <summary>
        /// Holds at most one policy per BlockReason, kept that way by AddBlockedActionPolicy.
        /// RemoveLimitPolicyOnManualRevise empties it.
        /// </summary>
        private List<TubeBlockActionPolicy> blockActionPolicy = new List<TubeBlockActionPolicy>();
        /// <summary>
        /// Modes kept from running. CheckAndProductBlockedModes and UpdateBlockModesWhenUpdateModes
        /// add or drop entries, and GetCountErrorTestItems applies them to the remaining items.
        /// </summary>
        private List<TubeBlockModesItem> blockedModes = new List<TubeBlockModesItem>();

        /// <summary>
        /// Read by the ResolvedState getter and replaced only inside Resolve.
        /// </summary>
        private ResolvedState resolvedState;

        /// <summary>
        /// Related sample. It is null until RelateSampleToTube succeeds, and it is cleared by
        /// UnrelateSampleToTube or by VerifyRelatedSample when a query names a different sample or
        /// item type.
        /// </summary>
        private ITubeBasicAccess tubeBasicAccess;
        /// <summary>
        /// Written only by RelateTubeOrder, which accepts null.
        /// </summary>
        private TubeOrder tubeOrder;
        /// <summary>
        /// Set through the TubeType setter, or together with the sample in RelateSampleToTube.
        /// </summary>
        private TubeType tubeType;

        /// <summary>
        /// Both arguments are required. The query supplies the position and the first scan code.
        /// </summary>
        public Tube(Analyzer srcAnalyzer, AnalyzerQuery query)
        {
            if (srcAnalyzer == null)
            {
                throw new ArgumentNullException("srcAnalyzer");
            }

            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            analyzer = srcAnalyzer;
            // Cloned so later changes to the query's position do not move the tube.
            position = (TubePosition)query.TubePosition.Clone();
            // Replaces the initializer's empty list, so scanCodes always holds at least one entry.
            // A null SampleID is stored as it is.
            scanCodes = new List<string> { query.SampleID };

            // A tube missing a rack or tube ID starts in NoPosition. Unload() never moves it to
            // Unload.
            var noPos = !position.RackID.HasValue || !position.TubeID.HasValue;
            // Example: a query with both RackID and TubeID set gives Load, and a query missing
            // either of them gives Open.
            state = noPos ? TubeState.Open : TubeState.Load;
        }

        /// <summary>
        /// Runs the public constructor first and then overwrites dispatchTime. A readonly field may
        /// be reassigned in any constructor.
        /// </summary>
        internal Tube(Analyzer srcAnalyzer, AnalyzerQuery query, DateTime srcDispatchTime)
            : this(srcAnalyzer, query)
        {
            dispatchTime = srcDispatchTime;
        }

        private object SyncObj
        {
            get { return analyzer.SyncObj; }
        }

        internal object ToDoItemsLock
        {
            get { return todoItemsLock; }
        }

        /// <summary>
        /// False only after Unload() has succeeded. An Open tube still counts as runnable.
        /// </summary>
        internal bool CanRun
        {
            get
            {
                lock (SyncObj)
                {
                    return state != TubeState.Unload;
                }
            }
        }

        /// <summary>
        /// True only once unloaded with nothing left counting. Counted entries do not matter.
        /// </summary>
        internal bool IsInvalidate
        {
            get
            {
                var isReady = false;
                lock (SyncObj)
                {
                    isReady = state == TubeState.Unload && countingInfo.Count <= 0;
                }

                return isReady;
            }
        }

        /// <summary>
        /// Both count lists are returned as new lists, but the TubeCountInfo objects inside them
        /// are the stored ones, not clones.
        /// </summary>
        internal List<TubeCountInfo> CountingInfo
        {
            get
            {
                lock (SyncObj)
                {
                    return new List<TubeCountInfo>(countingInfo);
                }
            }
        }

        internal List<TubeCountInfo> CountedInfo
        {
            get
            {
                lock (SyncObj)
                {
                    return new List<TubeCountInfo>(countedInfo);
                }
            }
        }

        internal int Round
        {
            get
            {
                lock (SyncObj)
                {
                    return round;
                }
            }
        }

        public IAnalyzer Analyzer
        {
            get { return analyzer; }
        }

        public DateTime DispatchTime
        {
            get { return dispatchTime; }
        }

        /// <summary>
        /// Cloned on every read, so the caller may change the result without affecting the tube.
        /// </summary>
        public TubePosition Position
        {
            get
            {
                lock (SyncObj)
                {
                    return (TubePosition)position.Clone();
                }
            }
        }

        public TubeState State
        {
            get
            {
                lock (SyncObj)
                {
                    return state;
                }
            }
        }

        /// <summary>
        /// Comes from the related sample, not from the scans. It is an empty string while no sample
        /// is related.
        /// </summary>
        public string SampleID
        {
            get
            {
                lock (SyncObj)
                {
                    return tubeBasicAccess != null ? tubeBasicAccess.SampleInfo.SampleID : string.Empty;
                }
            }
        }

        public ResolvedState ResolvedState
        {
            get
            {
                lock (this)
                {
                    return resolvedState;
                }
            }
        }

        /// <summary>
        /// scanCodes is never empty after construction, so a null here means the last stored
        /// SampleID was itself null. It is then reported as an empty string.
        /// </summary>
        public string LastScanCode
        {
            get
            {
                lock (SyncObj)
                {
                    string res = scanCodes.LastOrDefault();
                    res = res == null ? string.Empty : res;
                    return res;
                }
            }
        }

        /// <summary>
        /// Always Blood, whatever the item type of the related sample.
        /// </summary>
        public ItemType ItemType
        {
            get
            {
                lock (SyncObj)
                {
                    return ItemType.Blood;
                }
            }
        }

        public List<string> ScanCodes
        {
            get
            {
                lock (SyncObj)
                {
                    return new List<string>(scanCodes);
                }
            }
        }

        /// <summary>
        /// Worked example: scans "A", "A" and an invalid code give "A". Scans "A" and "B" conflict
        /// and give an empty string. With no valid scan, it falls back to the related sample ID if
        /// that is valid, else an empty string.
        /// </summary>
        public string SuggestScanCode
        {
            get
            {
                string resCode;
                lock (SyncObj)
                {
                    // Invalid codes are dropped before Distinct, so repeats of one valid code
                    // count as a single code.
                    var distintCodes =
                        scanCodes.FindAll(p => !SampleDataHelper.IsSampleInvalid(p)).Distinct();
                    if (distintCodes != null && 1 == distintCodes.Count())
                    {
                        resCode = distintCodes.ElementAt(0);
                    }
                    else if (distintCodes != null && distintCodes.Count() > 1)
                    {
                        resCode = string.Empty;
                    }
                    else
                    {
                        // The SampleID getter locks SyncObj again. This does not block, because
                        // Monitor locks are re-entrant for the thread that holds them.
                        var curSampleID = SampleID;
                        resCode = SampleDataHelper.IsSampleInvalid(curSampleID) ? string.Empty : curSampleID;
                    }
                }

                return resCode;
            }
        }

        public bool HasStartedRounds
        {
            get
            {
                lock (SyncObj)
                {
                    return round > 0;
                }
            }
        }

        /// <summary>
        /// Both the getter and the setter clone. Changing a returned TestItems has no effect until
        /// it is assigned back through the setter.
        /// </summary>
        public TestItems ToDoItems
        {
            get
            {
                lock (todoItemsLock)
                {
                    return (TestItems)todoItems.Clone();
                }
            }

            set
            {
                lock (todoItemsLock)
                {
                    todoItems = (TestItems)value.Clone();
                }
            }
        }

        /// <summary>
        /// Each policy is cloned, so callers cannot alter the stored entries.
        /// </summary>
        public List<TubeBlockActionPolicy> BlockActionPolicy
        {
            get
            {
                lock (SyncObj)
                {
                    return blockActionPolicy
                        .Select(b => (TubeBlockActionPolicy)b.Clone())
                        .ToList();
                }
            }
        }

        public List<TubeBlockModesItem> BlockedModes
        {
            get
            {
                lock (SyncObj)
                {
                    return blockedModes
                        .Select(m => (TubeBlockModesItem)m.Clone())
                        .ToList();
                }
            }
        }

        /// <summary>
        /// Returns the stored reference itself, not a copy.
        /// </summary>
        internal ITubeBasicAccess TubeBasicAccess
        {
            get
            {
                lock (SyncObj)
                {
                    return tubeBasicAccess;
                }
            }
        }

        internal TubeOrder TubeOrderInternal
        {
            get
            {
                lock (SyncObj)
                {
                    return tubeOrder;
                }
            }
        }

        public TubeType TubeType
        {
            get
            {
                lock (SyncObj)
                {
                    return tubeType;
                }
            }

            set
            {
                lock (SyncObj)
                {
                    tubeType = value;
                }
            }
        }

        internal void RemoveRunningModes(List<string> modes)
        {
            var isTubeUnloaded = false;
            List<string> todoItemsModes;

            lock (SyncObj)
            {
                // True for any state other than Unload, including NoPosition.
                isTubeUnloaded = state != TubeState.Unload;
                // The counting check runs in every state, including Unload.
                countingInfo.ForEach(ci => modes.RemoveAll(m => AnalyzeModeWords.IsSubMode(m, ci.Mode, true)));
            }

            if (isTubeUnloaded)
            {
                todoItemsModes = ToDoItems.RemainTestItems;
                todoItemsModes.ForEach(m => modes.RemoveAll(mode => AnalyzeModeWords.IsSubMode(mode, m, true)));
            }
        }

        /// <summary>
        /// Only an unloaded tube yields anything. Other states return empty items with an Invalid
        /// policy and leave blockModeTestItems as an empty list.
        /// </summary>
        internal TestItems GetCountErrorTestItems(out List<TubeBlockModesItem> blockModeTestItems)
        {
            blockModeTestItems = new List<TubeBlockModesItem>();
            // Read before SyncObj is taken, following the lock order used elsewhere in this class.
            var todoItems = ToDoItems;

            lock (SyncObj)
            {
                // 只针对已上机对象剔除
                if (state != TubeState.Unload)
                {
                    return new TestItems(new List<string>(), RerunDevicePolicy.Invalid, false, false);
                }

                var res = (TestItems)todoItems.Clone();
                // The remaining modes are passed through PromptModes together with all blocked
                // modes joined into one string, and the result is split back into the list.
                var remainModes = AnalyzeModeWords.PromptModes(
                    res.RemainTestItemsString,
                    AnalyzeModeWords.JoinMode(blockedModes.Select(item => item.BlockedMode).ToArray()));
                res.RemainTestItems = AnalyzeModeWords.SplitMode(remainModes).ToList();
                // The blocked entries are cloned, so the caller's list does not share objects with
                // the tube.
                blockModeTestItems = blockedModes.Select(b => (TubeBlockModesItem)b.Clone()).ToList();

                return res;
            }
        }

        /// <summary>
        /// Appends clones of counting entries whose group limits reentry. StartNewRound uses them
        /// to keep those groups out of a related tube's round.
        /// </summary>
        internal void CheckReentry(List<TubeCountInfo> reentryCounts)
        {
            lock (SyncObj)
            {
                foreach (var ci in countingInfo)
                {
                    var group = AnalyzeModeWords.GetGroup(ci.Mode);
                    // reentryCounts is only appended to and never cleared, so one list can collect
                    // entries from several tubes, as StartNewRound does.
                    if (AnalyzeModeGroupHelper.LimitTubeLoadReentry(group))
                    {
                        reentryCounts.Add((TubeCountInfo)ci.Clone());
                    }
                }
            }
        }

        /// <summary>
        /// ExplicitAlwaysRerun is sticky, and once set it is never overwritten. The caller always
        /// gets the previous value.
        /// </summary>
        internal void Resolve(out ResolvedState oriResolvedState, ResolvedState state)
        {
            lock (SyncObj)
            {
                oriResolvedState = resolvedState;
                if (oriResolvedState != ResolvedState.UnResolved)
                {
                    resolvedState = state;
                }
            }
        }

        /// <summary>
        /// Considers counted and counting modes from every round, not just the current one.
        /// </summary>
        internal bool CanRerun(string rerunMode, SampleAnalyzeSpecification specification)
        {
            lock (SyncObj)
            {
                // Counted and counting modes are joined without removing duplicates, and
                // CanAutoRerun judges the whole history.
                var allModes =
                    countedInfo.Select(i => i.Mode).Concat(
                        countingInfo.Select(i => i.Mode));

                return AnalyzeModeWords.CanAutoRerun(allModes, rerunMode, specification);
            }
        }

        /// <summary>
        /// Only Load moves to Unload. NoPosition, an already unloaded tube or any other state
        /// return false and stay unchanged. The finally block logs the state seen, even on early
        /// return.
        /// </summary>
        internal bool Unload()
        {
            // Starts as None, so the log shows None if the method exits before the state is read.
            TubeState currentState = TubeState.None;
            try
            {
                lock (SyncObj)
                {
                    currentState = state;
                    if (state != TubeState.Load)
                    {
                        return false;
                    }

                    state = TubeState.Unload;
                    return true;
                }
            }
            finally
            {
                // Logging happens after the lock is released.
                GenericLogger<TraceLogger>.RecordInfo("Tube.Unload:finished, this is {0}, currentState is {1}.", this, currentState);
            }
        }

        /// <summary>
        /// Matches on TubeID and RackIdentifier, not RackID. Two null TubeIDs compare equal, so
        /// unpositioned tubes match on the rack identifier alone.
        /// </summary>
        internal bool IsIdentified(TubePosition identifier)
        {
            if (identifier == null)
            {
                throw new ArgumentNullException("identifier");
            }

            lock (SyncObj)
            {
                return position.TubeID == identifier.TubeID
                    && position.RackIdentifier == identifier.RackIdentifier;
            }
        }

        /// <summary>
        /// Duplicate and invalid codes are kept. SuggestScanCode filters them.
        /// </summary>
        internal void Scan(AnalyzerQuery query)
        {
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            lock (SyncObj)
            {
                scanCodes.Add(query.SampleID);
            }
        }

        /// <summary>
        /// Starts a new round only when the current items do not compare equal to newItems. Invalid
        /// counts are kept.
        /// </summary>
        internal void UpdateTestingInfo(TestItems newItems, List<Tube> relatedTubes)
        {
            if (newItems == null)
            {
                throw new ArgumentNullException("newItems");
            }

            if (relatedTubes == null)
            {
                throw new ArgumentNullException("relatedTubes");
            }

            // Declared outside try so the finally block can log the items that were current before
            // any change.
            TestItems todoItems = null;
            bool isToDoItemsChanged = false;
            try
            {
                todoItems = ToDoItems;
                isToDoItemsChanged = todoItems != newItems;
                if (!isToDoItemsChanged)
                {
                    return;
                }

                // Passes false, and related tubes still keep their reentry-limited counting groups
                // out of the new items.
                StartNewRound(newItems, relatedTubes, false);
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("Tube.UpdateTestingInfo:finished, this is {0}, newItems is {1}, relatedTubes is {2}, currentTestItems is {3}, isToDoItemsChanged is {4}.", this, newItems, string.Join("+", relatedTubes), todoItems, isToDoItemsChanged);
            }
        }

        internal void ExecuteBlockToDoItems(List<TubeBlockModesItem> addBlockModes, bool isManualUpdate)
        {
            if (addBlockModes == null)
            {
                return;
            }

            var todoItems = ToDoItems;
            TubeBlockModesItemHelper.SubstractBlockedMode(todoItems, addBlockModes);
            ToDoItems = todoItems;

            UpdateBlockModesWhenUpdateModes(isManualUpdate, addBlockModes);
            GenericLogger<TraceLogger>.RecordInfo("Tube.UpdateTestingBlockInfo:finished, this is {0}, addBlockModes is {1}, isManualUpdate is {2}.",
                this,
                addBlockModes == null ? string.Empty : string.Join("+", addBlockModes),
                isManualUpdate);
        }

        /// <summary>
        /// Removes from mode each whole group that was counted this round under an invalid scan
        /// code, when the group's part of mode is a sub-mode of that counted mode. The test uses
        /// the original mode, and the removal applies to the running result.
        /// </summary>
        internal string EliminateInvalidCountModes(string mode)
        {
            if (mode == null)
            {
                throw new ArgumentNullException("mode");
            }

            int currentRound = 0;
            var newMode = mode;
            try
            {
                lock (SyncObj)
                {
                    // The round is read inside the same lock as the filter, so it matches the
                    // entries being checked.
                    currentRound = round;

                    var invalidCountedInfo =
                        countedInfo.Where(i => i.Round == currentRound && SampleDataHelper.IsSampleInvalid(i.ScanCode)).ToList();

                    foreach (var ci in invalidCountedInfo)
                    {
                        var group = AnalyzeModeWords.GetGroup(ci.Mode);
                        // Example: a counted entry of this round has an invalid scan code and mode
                        // M in group G, and the part of mode in G is a sub-mode of M. Then all of
                        // G is removed from the result.
                        if (AnalyzeModeWords.IsSubMode(AnalyzeModeWords.GetMode(mode, group), ci.Mode, true))
                        {
                            newMode = AnalyzeModeWords.Substract(newMode, group);
                        }
                    }
                }

                return newMode;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("Tube.EliminateInvalidCountModes:finished, this is {0}, mode is {1}, currentRound is {2}, newMode is {3}.", this, mode, currentRound, newMode);
            }
        }

        /// <summary>
        /// Same removal as EliminateInvalidCountModes, but against in-progress counts of any round.
        /// </summary>
        internal string EliminateCountingModes(string mode)
        {
            if (mode == null)
            {
                throw new ArgumentNullException("mode");
            }

            var newMode = mode;
            try
            {
                lock (SyncObj)
                {
                    foreach (var ci in countingInfo)
                    {
                        var group = AnalyzeModeWords.GetGroup(ci.Mode);
                        if (AnalyzeModeWords.IsSubMode(AnalyzeModeWords.GetMode(mode, group), ci.Mode, true))
                        {
                            newMode = AnalyzeModeWords.Substract(newMode, group);
                        }
                    }
                }

                return newMode;
            }
            finally
            {
                // Logs only when at least one group was removed.
                var changed = newMode != mode;
                GenericLogger<TraceLogger>.RecordInfoIf(
                    changed,
                    "Tube.EliminateCountingMode:has eliminate counting mode, this is {0}, mode is {1}, newMode is {2}.",
                    this,
                    mode,
                    newMode);
            }
        }

        /// <summary>
        /// Stores a clone of newItems with some groups removed, then increments the round. Groups
        /// that related tubes are counting under a reentry limit are always removed. When
        /// eleminateInnvalidCount is set, groups counted in the closing round under an invalid scan
        /// code are removed too. The items are stored before the round changes, in separate lock
        /// sections.
        /// </summary>
        internal void StartNewRound(TestItems newItems, List<Tube> relateTubes, bool eleminateInnvalidCount)
        {
            if (newItems == null)
            {
                throw new ArgumentNullException("newItems");
            }

            if (relateTubes == null)
            {
                throw new ArgumentNullException("relateTubes");
            }


            TestItems oldItems = null;
            int currentRound = 0;
            int newRound = 0;
            try
            {
                oldItems = ToDoItems;
                // Read before the increment, and used both for the invalid-count filter and for
                // the log.
                currentRound = Round;

                var res = (TestItems)newItems.Clone();
                var reentryCounts = new List<TubeCountInfo>();
                // Each related tube takes its own lock here, before this tube's lock is taken
                // below.
                relateTubes.ForEach(t => t.CheckReentry(reentryCounts));

                var remainModes = res.RemainTestItemsString;
                foreach (var ci in reentryCounts)
                {
                    // The whole group is removed, not only the counting mode.
                    remainModes = AnalyzeModeWords.Substract(remainModes, AnalyzeModeWords.GetGroup(ci.Mode));
                }

                lock (SyncObj)
                {
                    if (eleminateInnvalidCount)
                    {
                        // Uses the round read before the increment, so only counts of the round
                        // being closed are dropped.
                        var invalidCountedInfo =
                            countedInfo.Where(i => i.Round == currentRound && SampleDataHelper.IsSampleInvalid(i.ScanCode)).ToList();

                        foreach (var ci in invalidCountedInfo)
                        {
                            var group = AnalyzeModeWords.GetGroup(ci.Mode);
                            // Unlike EliminateInvalidCountModes, the sub-mode test uses the
                            // already reduced remainModes, so a group removed earlier in this
                            // method yields its part as found there.
                            if (AnalyzeModeWords.IsSubMode(AnalyzeModeWords.GetMode(remainModes, group), ci.Mode, true))
                            {
                                remainModes = AnalyzeModeWords.Substract(remainModes, group);
                            }
                        }
                    }

                    res.RemainTestItems = AnalyzeModeWords.SplitMode(remainModes).ToList();
                }

                ToDoItems = res;
                lock (SyncObj)
                {
                    // Round only increases here. The first call moves 0 to 1, which makes
                    // HasStartedRounds true.
                    round++;
                    // Captured inside the lock so the log shows the value this call produced.
                    newRound = round;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("Tube.StartNewRound:finished, this is {0}, newItems is {1}, relateTubes is {2}, eleminateInnvalidCount is {3}, oldItems is {4}, currentRound is {5}, newRound is {6}.", this, newItems, string.Join("+", relateTubes), eleminateInnvalidCount, oldItems, currentRound, newRound);
            }
        }

        /// <summary>
        /// No relation is needed for an invalid sample ID. Before any round, a valid ID always
        /// needs relating. After rounds have started, relating is needed only when the sample ID or
        /// item type differs, and the current association is then dropped.
        /// </summary>
        internal void VerifyRelatedSample(AnalyzerQuery query, out bool needRelateSample)
        {
            // Assigned before the try block so the finally block can read it on every path.
            needRelateSample = false;
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            var hasStarted = false;
            var isRelatedSampleChanged = false;
            try
            {
                // An invalid ID returns with needRelateSample false and keeps any current
                // association.
                var isSampleIDEmpty = SampleDataHelper.IsSampleInvalid(query.SampleID);
                if (isSampleIDEmpty)
                {
                    return;
                }

                lock (SyncObj)
                {
                    // SyncObj is already held, and Monitor locks are re-entrant, so the property's
                    // own lock does not block.
                    hasStarted = HasStartedRounds;
                    if (!hasStarted)
                    {
                        needRelateSample = true;
                        return;
                    }

                    var info = tubeBasicAccess;
                    // With no association, a new SampleInfo is compared instead.
                    var sampleInfo = info != null ? info.SampleInfo : new SampleInfo();
                    // Example: the related sample has ID S and item type T. A query with S and a
                    // different ProjectType counts as a change, so the association is cleared and
                    // relating is requested.
                    isRelatedSampleChanged = sampleInfo.SampleID != query.SampleID || sampleInfo.ItemType != query.ProjectType;
                    if (isRelatedSampleChanged)
                    {
                        tubeBasicAccess = null;
                        needRelateSample = true;
                    }

                    return;
                }
            }
            finally
            {
                // Logs only when relating is needed, and reads tubeBasicAccess outside the lock.
                GenericLogger<TraceLogger>.RecordInfoIf(needRelateSample, "Tube.VerifyRelatedSample:need relate sample, query is {0}, needRelateSample is {1}, hasStartedRounds is {2}, isRelatedSampleChanged is {3}, relatedSample is {4}.", query, needRelateSample, hasStarted, isRelatedSampleChanged, this.tubeBasicAccess);
            }
        }

        /// <summary>
        /// Replaces the order, null included, and returns the previous one.
        /// </summary>
        internal TubeOrder RelateTubeOrder(TubeOrder relateTubeOrder)
        {
            TubeOrder oldTubeOrder = null;
            try
            {
                lock (SyncObj)
                {
                    // The swap is done under one lock, so the returned order is exactly the one
                    // replaced.
                    oldTubeOrder = tubeOrder;
                    tubeOrder = relateTubeOrder;
                }

                return oldTubeOrder;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("Tube.RelateTubeOrder:finished, this is {0}, relateTubeOrder is {1}, oldTubeOrder is {2}.", this, relateTubeOrder, oldTubeOrder);
            }
        }

        /// <summary>
        /// A null or invalid sample is rejected, leaving the tube unchanged. The tube type is set
        /// together with the sample, and the tube order is left as it is.
        /// </summary>
        internal bool RelateSampleToTube(ITubeBasicAccess tubeBasicSample, TubeType tubeType)
        {
            ITubeOrder oldTubeOrder = null;
            bool isSuccess = false;
            bool isInvalid = false;
            try
            {
                isInvalid = tubeBasicSample == null ? true : tubeBasicSample.IsInvalid;
                if (isInvalid)
                {
                    return false;
                }

                lock (SyncObj)
                {
                    // The order is captured only for the log, and it is not changed here.
                    oldTubeOrder = tubeOrder;
                    this.tubeBasicAccess = tubeBasicSample;
                    this.tubeType = tubeType;
                }

                isSuccess = true;
                return true;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("Tube.RelateSampleToTube:finished, this is {0}, tubeBasicSample is {1}, tubeOrder is {2}, isInvalid is {3}, oldTubeOrder is {4}, isSuccess is {5}.", this, tubeBasicSample, tubeOrder, isInvalid, oldTubeOrder, isSuccess);
            }
        }

        /// <summary>
        /// Clears the association in any state and leaves tubeType and tubeOrder as they are. A
        /// second call logs null as the previous sample.
        /// </summary>
        internal void UnrelateSampleToTube()
        {
            ITubeBasicAccess oldSample = null;
            try
            {
                lock (SyncObj)
                {
                    oldSample = this.tubeBasicAccess;
                    this.tubeBasicAccess = null;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("Tube.UnrelateSampleToTube:finished, this is {0}, currentInfo is {1}.", this, oldSample);
            }
        }

        internal bool StartCounting(
            string scanCode,
            string instrumentSerialNo,
            string allmode)
        {
            DateTime currentTimeStamp = DateTimeHelper.Now;
            TubeState currentState = TubeState.None;
            int currentRound = 0;
            TestItems currentTodoItems = null;
            int removeDuplicateCountingItemsRes = 0;
            ItemSource countingTempSource = ItemSource.Default;
            try
            {
                string[] executeModes = AnalyzeModeWords.SplitMode(allmode);

                foreach (var mode in executeModes)
                {
                    var group = AnalyzeModeWords.GetGroup(mode);
                    // Unknown group or unloaded tube returns false mid-loop. Modes processed
                    // earlier in this call stay recorded.
                    if (group == AnalyzeModeGroup.None)
                    {
                        return false;
                    }

                    lock (SyncObj)
                    {
                        currentState = state;
                        if (currentState == TubeState.Unload)
                        {
                            return false;
                        }
                    }

                    // The round is read through the locking property, separately from the state
                    // check above.
                    currentRound = Round;

                    // restore remaintestitem
                    currentTodoItems = ToDoItems;
                    List<string> todoModes = currentTodoItems.RemainTestItems;
                    // Copies the current items, and only RemainTestItems is replaced.
                    TestItems cur = new TestItems(currentTodoItems);
                    cur.RemainTestItems = todoModes.Where(m => !AnalyzeModeWords.IsSubMode(m, mode, true)).ToList();
                    ToDoItems = cur;

                    // 一般该接口仅插管时调用，防止该接口在改模块外调用，调用该接口之处，临时增加todomode验证当下阻塞规则
                    CheckAndProductBlockedModes(todoModes, mode);

                    lock (SyncObj)
                    {
                        countingTempSource = group == AnalyzeModeGroup.Smear
                            ? currentTodoItems.Extra.SmearSource
                            : ItemSource.Default;

                        // Replaces rather than adds, keeping the one-entry-per-group rule.
                        removeDuplicateCountingItemsRes =
                            countingInfo.RemoveAll(i => group == AnalyzeModeWords.GetGroup(i.Mode));
                        countingInfo.Add(new TubeCountInfo(currentTimeStamp, mode, scanCode, instrumentSerialNo, currentRound, countingTempSource));
                    }
                }

                return true;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo(
                    "Tube.StartCounting:finished, this is {0}, scanCode is {1}, mode is {2}, currentTime is {3}, currentState is {4}, currentRound is {5}, currentTodoItems is {6}, removeDuplicateCountingItemsRes is {7},countingSmearSource is {8}",
                    this,
                    scanCode,
                    allmode,
                    currentTimeStamp,
                    currentState,
                    currentRound,
                    currentTodoItems,
                    removeDuplicateCountingItemsRes,
                    countingTempSource);
            }
        }

        /// <summary>
        /// Drops counting entries whose group is absent from testItems' remaining modes, and
        /// returns true if any were removed. Counted history is kept.
        /// </summary>
        internal bool AbortCounting(TestItems testItems)
        {
            if (testItems == null)
            {
                throw new ArgumentNullException("testItems");
            }

            int removeCount = 0;
            bool res = false;
            string realModes = null;
            try
            {
                lock (SyncObj)
                {
                    // 此处跟查找之前记录tube一致，dollar,rack.Tube级判断一次
                    realModes = testItems.RemainTestItemsString;
                    // Example: remaining items that cover only group G keep G's counting entry and
                    // drop the counting entries of every other group.
                    var remainGroups = AnalyzeModeWords.GetGroups(realModes);
                    removeCount = countingInfo.RemoveAll(ci => !remainGroups.Contains(AnalyzeModeWords.GetGroup(ci.Mode)));
                    res = removeCount > 0;
                }

                return res;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(res, "Tube.AbortCounting:has remove items, this is {0}, testItems is {1}, removeCount is {2}.", this, testItems, removeCount);
            }
        }

        /// <summary>
        /// Discards the smear source.
        /// </summary>
        internal bool FinishCount(
            string scanCode,
            string instrumentSerialNo,
            string mode,
            TubeBlockActionPolicy addTubeBlockPolicy)
        {
            ItemSource countingTempSource = ItemSource.Default;
            // The out value is received here and not returned.
            return this.FinishCount(scanCode, instrumentSerialNo, mode, addTubeBlockPolicy, out countingTempSource);
        }

        /// <summary>
        /// For each mode in allmode, moves the first counting entry of the same group into
        /// countedInfo. The new entry uses this call's scan code, serial number, timestamp and
        /// current round, not those recorded at start. A counted entry is added even when nothing
        /// of that group was counting.
        /// </summary>
        internal bool FinishCount(
            string scanCode,
            string instrumentSerialNo,
            string allmode,
            TubeBlockActionPolicy addTubeBlockPolicy,
            out ItemSource tubeItemSource)
        {
            DateTime currentTimeStamp = DateTimeHelper.Now;
            int currentRound = 0;
            TubeCountInfo removeInfo = null;
            bool removeRes = false;
            tubeItemSource = ItemSource.Default;
            try
            {
                string[] executeModes = AnalyzeModeWords.SplitMode(allmode);

                foreach (var mode in executeModes)
                {
                    var group = AnalyzeModeWords.GetGroup(mode);
                    // An unknown group returns false mid-loop. Modes handled earlier in the same
                    // call stay finished.
                    if (group == AnalyzeModeGroup.None)
                    {
                        return false;
                    }

                    // 完成
                    lock (SyncObj)
                    {
                        currentRound = round;
                        // Takes the first match. With at most one counting entry per group, this
                        // is that group's entry.
                        removeInfo = countingInfo.FirstOrDefault(i => AnalyzeModeWords.GetGroup(i.Mode) == group);
                        removeRes = removeInfo != null && countingInfo.Remove(removeInfo);

                        // The smear source comes from the counting entry. With several modes, the
                        // out value ends up holding the last mode's result.
                        tubeItemSource = group == AnalyzeModeGroup.Smear && removeInfo != null
                            ? removeInfo.Source
                            : ItemSource.Default;

                        // The counted entry is added even when removeInfo is null, and the policy
                        // is merged once for each mode in allmode. A null policy is ignored by
                        // AddBlockedActionPolicy.
                        countedInfo.Add(
                            new TubeCountInfo(currentTimeStamp, mode, scanCode, instrumentSerialNo, currentRound, tubeItemSource));

                        // only finish action, need add block policy
                        this.AddBlockedActionPolicy(addTubeBlockPolicy);
                    }
                }

                return true;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("Tube.FinishCount:finished, this is {0}, scanCode is {1}, mode is {2}, currentTime is {3}, currentRound is {4}, removeInfo is {5}, removeRes is {6},tubeItemSource is {7}, addTubeBlockPolicy is {8}", this, scanCode, allmode, currentTimeStamp, currentRound, removeInfo, removeRes, tubeItemSource, addTubeBlockPolicy);
            }
        }

        /// <summary>
        /// Keeps one policy per BlockReason, merged with the existing one. When the merge yields
        /// null, the old policy stays as it was.
        /// </summary>
        internal void AddBlockedActionPolicy(TubeBlockActionPolicy newPolicy)
        {
            if (null == newPolicy)
            {
                return;
            }

            lock (SyncObj)
            {
                TubeBlockActionPolicy oldPolicy = blockActionPolicy.FirstOrDefault(p => p.BlockReason == newPolicy.BlockReason);
                // PolicyMerge receives null as the old policy when no policy with this reason
                // exists yet.
                TubeBlockActionPolicy currentPolicy = TubeBlockActionPolicy.PolicyMerge(oldPolicy, newPolicy);
                if (null == currentPolicy)
                {
                    return;
                }

                if (null != oldPolicy)
                {
                    // The old entry is removed before the merged one is appended, so the
                    // one-per-reason rule holds.
                    blockActionPolicy.Remove(oldPolicy);
                }

                blockActionPolicy.Add(currentPolicy);
            }

            return;
        }

        /// <summary>
        /// Drops every policy whatever its reason, and leaves blocked modes untouched.
        /// </summary>
        internal void RemoveLimitPolicyOnManualRevise()
        {
            lock (SyncObj)
            {
                blockActionPolicy.Clear();
            }
        }

        /// <summary>
        /// Returns the modes of srcMode not yet counting or counted in any round. Empty mode
        /// strings are ignored.
        /// </summary>
        internal string FilterAnalyzedModes(string srcMode)
        {
            string mode = string.Empty;
            try
            {
                lock (SyncObj)
                {
                    List<string> runingModes = new List<string>();
                    List<string> countingModes =
                        this.countingInfo.Select(c => c.Mode).Where(m => !string.IsNullOrEmpty(m)).ToList();
                    List<string> countedModes =
                        this.countedInfo.Select(c => c.Mode).Where(m => !string.IsNullOrEmpty(m)).ToList();
                    runingModes.AddRange(countingModes);
                    runingModes.AddRange(countedModes);

                    // The split srcMode is compared against counting and counted modes together,
                    // with duplicates kept.
                    var unfinishListMode = AnalyzeModeWords.GetUnfinishedModes(AnalyzeModeWords.SplitMode(srcMode).ToList(), runingModes);
                    mode = AnalyzeModeWords.JoinMode(unfinishListMode.ToArray());
                    return mode;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("Tube.FilterAnalyzedModes:finished, tube is {0}, srcMode is {1}, addMode is {2}.", this, srcMode, mode);
            }
        }

        public override string ToString()
        {
            // Read before SyncObj so the two locks are not nested.
            var todoItems = ToDoItems;
            lock (SyncObj)
            {
                return string.Format(
                    CultureInfo.CurrentCulture,
                    "Tube(dispatchTime={0}, analyzer={1}, position={2}, state={3}, round={4}, scanCodes={5}, sampleInfoRelated={6}, todoItems={7}, countingInfo={8}, countedInfo={9}, blockedModes={10}, resolvedState = {11}, tubeType={12}, blockActionPolicy={13})",
                    dispatchTime,
                    analyzer,
                    position,
                    state,
                    round,
                    string.Join("+", scanCodes.ToArray()),
                    tubeBasicAccess,
                    todoItems,
                    string.Join("+", this.countingInfo),
                    string.Join("+", this.countedInfo),
                    string.Join("+", blockedModes),
                    resolvedState,
                    tubeType,
                    blockActionPolicy == null ? string.Empty : string.Join("+", blockActionPolicy));
            }
        }

        /// <summary>
        /// Null throws. An empty serial returns a status without counting anything.
        /// </summary>
        public TubeInstrumentQueryingStatus GetInstrumentQueryingStatus(string instrumentSerialNo)
        {
            if (instrumentSerialNo == null)
            {
                throw new ArgumentNullException("instrumentSerialNo");
            }

            // Only an empty string reaches this point, since null threw above, and the counts are
            // left as the constructor sets them.
            if (string.IsNullOrEmpty(instrumentSerialNo))
            {
                return new TubeInstrumentQueryingStatus(instrumentSerialNo);
            }

            TubeInstrumentQueryingStatus res = new TubeInstrumentQueryingStatus(instrumentSerialNo);
            lock (SyncObj)
            {
                // Matches the serial exactly, across all rounds.
                res.CountingCount = this.countingInfo.Count(i => i.InstrumentSerialNo == instrumentSerialNo);
                res.CountedCount = this.countedInfo.Count(i => i.InstrumentSerialNo == instrumentSerialNo);
            }

            return res;
        }

        /// <summary>
        /// True if the group was ever counting or counted, in any round.
        /// </summary>
        public bool OnceStartedCount(AnalyzeModeGroup group)
        {
            bool res = false;
            lock (SyncObj)
            {
                // The group is derived from each stored mode on every call, and nothing is cached.
                res = this.countingInfo.Any(i => AnalyzeModeWords.GetGroup(i.Mode) == group)
                      || this.countedInfo.Any(i => AnalyzeModeWords.GetGroup(i.Mode) == group);
                return res;
            }
        }

        /// <summary>
        /// Needs the dispatch time inside the day, plus matching sample ID and item type.
        /// </summary>
        public bool IsSampleRelatedToTube(WorkDay day, string sampleID, ItemType itemType)
        {
            if (day == null)
            {
                throw new ArgumentNullException("day");
            }

            if (sampleID == null)
            {
                throw new ArgumentNullException("sampleID");
            }

            lock (SyncObj)
            {
                // The null check uses the field, but SampleInfo is read through the property,
                // whose lock re-enters SyncObj. With no related sample, a new SampleInfo is
                // compared, so the result then depends on that type's defaults.
                var sampleInfo = this.tubeBasicAccess != null ? this.TubeBasicAccess.SampleInfo : new SampleInfo();
                var related =
                    day.Contains(this.dispatchTime)
                    && sampleInfo.SampleID == sampleID
                    && sampleInfo.ItemType == itemType;

                return related;
            }
        }

        private void CheckAndProductBlockedModes(List<string> todoModes, string startCountingMode)
        {
            var oldAssayBlockedModes = new List<string>();
            var removedBlockedModesCount = 0;
            var hasBlocked = false;

            try
            {
                lock (SyncObj)
                {
                    oldAssayBlockedModes =
                        blockedModes.Select(item => item.BlockedMode).ToList();
                    // Unblocking runs before the new check, so a mode can be removed and blocked
                    // again in the same call.
                    removedBlockedModesCount =
                        blockedModes.RemoveAll(item => AnalyzeModeWords.IsSubMode(item.BlockedMode, startCountingMode, true));

                    var group = AnalyzeModeWords.GetGroup(startCountingMode);
                    var minODMode = group == AnalyzeModeGroup.None
                        ? string.Empty
                        : todoModes.FirstOrDefault(m => group == AnalyzeModeWords.GetGroup(m));

                    hasBlocked = !string.IsNullOrEmpty(minODMode)
                                 && !AnalyzeModeWords.IsSubMode(minODMode, startCountingMode, true);
                    if (hasBlocked)
                    {
                        TubeBlockModesItemHelper.ProductBlockMode(
                            blockedModes, group, minODMode, TubeBlockModeReason.InstrumentLimit);
                    }
                }
            }
            finally
            {
                // Logs when entries were either removed or added.
                var hasAddBlock = removedBlockedModesCount > 0 ? true : hasBlocked;

                GenericLogger<TraceLogger>.RecordInfoIf(
                    hasAddBlock,
                    "Tube.CheckAndProductBlockedModes:finished, this is {0}, todoModes is {1}, startCountingMode is {2}, oldBlockedModes is {3}, removedBlockedModesCount is {4}, hasBlocked is {5}.",
                    this,
                    string.Join("+", todoModes),
                    startCountingMode,
                    string.Join("+", oldAssayBlockedModes),
                    removedBlockedModesCount,
                    hasBlocked);
            }
        }

        /// <summary>
        /// An automatic update adds each block through ProductBlockMode, and addBlockModes must
        /// then be non-null. A manual update discards all blocked modes and ignores addBlockModes.
        /// </summary>
        internal void UpdateBlockModesWhenUpdateModes(bool isManualUpdateModes, List<TubeBlockModesItem> addBlockModes)
        {
            var oldBlockedModes = new List<string>();
            try
            {
                lock (SyncObj)
                {
                    oldBlockedModes =
                        blockedModes.Select(item => item.BlockedMode).ToList();

                    if (!isManualUpdateModes)
                    {
                        // Each item is passed with its own group, mode and reason, and
                        // ProductBlockMode decides how it enters blockedModes.
                        addBlockModes.ForEach(addBlockMode =>
                            TubeBlockModesItemHelper.ProductBlockMode(blockedModes, AnalyzeModeWords.GetGroup(addBlockMode.BlockedMode), addBlockMode.BlockedMode, addBlockMode.BlockedReason));
                    }
                    else
                    {
                        // Assigns a fresh list rather than clearing the existing one.
                        blockedModes = new List<TubeBlockModesItem>();
                    }
                }
            }
            finally
            {
                // Logs only when blocked modes existed before the update.
                var hasAddBlock = 0 != oldBlockedModes.Count;

                GenericLogger<TraceLogger>.RecordInfoIf(
                    hasAddBlock,
                    "Tube.UpdateBlockModesWhenUpdateModes:finished, this is {0}, oldBlockedModes is {1}, addBlockModes is {2}.",
                    this,
                    string.Join("+", oldBlockedModes),
                    addBlockModes);
            }
        }
    }
}
