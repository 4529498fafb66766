/*
 * Keeps a per-analyzer cache of the current work day's modify-invalid-sample-ID histories and
 * removes out-of-date operate histories. Initialize deletes old histories through the repository,
 * empties the cache and subscribes to work-day, analyzer-renewal and history-added events.
 * Uninitialize only drops those subscriptions. Callers poll with an analyzer ID and the version
 * they last received, then fetch a new copy when the poll returns true. Each cache entry is built
 * lazily and gets a new GUID version, so any eviction or rebuild changes the version that clients
 * see, and every dictionary access holds a lock on the singleton.
 */
using System;
using System.Linq;
using System.Threading;
using System.Collections.Generic;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CoreDomains;

using Analyzer = Quavito.Hematology.CoreDomains.IAnalyzer;
using IVD = Quavito.Hematology.CoreDomains.IIVD;
using OperateHistory = Quavito.Hematology.CoreDomains.IOperateHistory;
using WorkDayOperateHistories = Quavito.Hematology.CoreDomains.IWorkDayOperateHistories;

namespace Quavito.Hematology.Applications
{
    public class OperateHistoriesManageApp
    {
        private OperateHistoriesManageApp() { }

        public static OperateHistoriesManageApp Instance { get { return instance; } }

        // Methods
        public bool Initialize()
        {
            var deleteOutOfDateHistoriesRes = false;
            var result = false;
            try
            {
                // The return value reflects only the deletion: the cache reset and event
                // registration below run even when deletion returns false. An exception at any
                // step skips the remaining steps and propagates after the finally block logs.
                deleteOutOfDateHistoriesRes  = DeleteOutOfDateOperateHistories();
                RefreshModifyInvalidSampleIDHistories();
                RegisterEvents();

                result = deleteOutOfDateHistoriesRes;
                return result;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("OperateHistoriesManageApp.Initialize:finished, deleteOutOfDateHistoriesRes is {0}, isSuccess is {1}.",
                                                      deleteOutOfDateHistoriesRes, result);
            }
        }
        public void Uninitialize()
        {
            try
            {
                // Cached models are left in place, so Poll and Get still answer from them after
                // this call.
                UnregisterEvents();
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("OperateHistoriesManageApp.Uninitialize:finished.");
            }
        }
        /// <summary>
        /// Returns true when the caller must fetch again: there is no entry for the analyzer, the
        /// entry was never built, or its version differs from the one passed in. A null analyzerID
        /// makes the dictionary throw ArgumentNullException.
        /// </summary>
        public bool PollModifyInvalidSampleIDHistories(string analyzerID, string version)
        {
            return IsModifyInvalidSampleIDHistoriesOutOfDate(analyzerID, version);
        }
        public ModifyInvalidSampleIDHistoriesModel GetModifyInvalidSampleIDHistories(string analyzerID)
        {
            return RetrieveModifyInvalidSampleIDHistories(analyzerID);
        }

        /// <summary>
        /// Passes the current work day to the repository's RemoveOutOfDateHistories. Returns false
        /// without calling it when the repository or the work day is missing, and logs only when
        /// the result is false.
        /// </summary>
        private static bool DeleteOutOfDateOperateHistories()
        {
            var reps = default(IOperateHistoryRepository);
            var today = default(WorkDay);
            var removeRes = false;
            var result = false;
            try
            {
                reps = (IOperateHistoryRepository) RepositoryFactory.GetRepository(typeof(IOperateHistory));
                today = WorkDayService.Instance.CurrentWorkDay;
                if (reps == null || today == null)
                {
                    return false;
                }

                removeRes = reps.RemoveOutOfDateHistories(today);

                result = removeRes;
                return result;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!result, "OperateHistoriesManageApp.DeleteOutOfDateOperateHistories:fail, reps is {0}, today is {1}, removeRes is {2}.",
                                                        reps, today, removeRes);
            }
        }

        /// <summary>
        /// Factory that the cache's Lazy runs on first Value access. It maps the analyzer to its
        /// instruments' serial numbers, filters the current work day's histories to those
        /// instruments and projects each match to a model. A missing analyzer, missing histories or
        /// a null match list all give an empty Items list with a fresh Version.
        /// </summary>
        private static ModifyInvalidSampleIDHistoriesModel CreateModifyInvalidSampleIDHistories(string analyzerID)
        {
            var analyzer = default(Analyzer);
            var instruments = new List<string>();
            var histories = default(WorkDayOperateHistories);
            var found = default(List<OperateHistory>);
            var haveErr = false;
            try
            {
                analyzer = AnalyzerActivateService.Instance.GetAnalyzerByAnalyzerIdentifier(analyzerID);
                // An unknown analyzer gives an empty instrument list rather than null, so the
                // filter below still receives a list.
                instruments = analyzer == null ? new List<string>() : analyzer.IVDs.Select<IVD, string>(delegate(IVD ivd) { return ivd.SerialNo; }).ToList<string>();
                histories = WorkDayService.Instance.CurrentOperateHistories;
                haveErr = haveErr || histories == null;

                found = histories == null ? null : histories.FindModifyInvalidSampleIDHistories(instruments);
                haveErr = haveErr || found == null;
                var arranged = found == null ? new List<OperateHistory>() : found;

                // Version is a new GUID on every build, so two builds with identical items still
                // differ and Poll treats any rebuild as a change.
                var result = new ModifyInvalidSampleIDHistoriesModel
                                 {
                                     Version = GuidCreator.NewGuid().ToString(),
                                     Items = arranged.Select<OperateHistory, ModifyInvalidSampleIDHistoryModel>(delegate(OperateHistory h)
                                                                                                                    {
                                                                                                                        return new ModifyInvalidSampleIDHistoryModel
                                                                                                                                   {
                                                                                                                                       Identifier = h.Identifier,
                                                                                                                                       Time = h.Time,
                                                                                                                                       Details = h.ModifyInvalidSampleIDInfo
                                                                                                                                   };
                                                                                                                    }).ToList()
                                 };
                return result;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(haveErr, "OperateHistoriesManagementApp.CreateModifyInvalidSampleIDHistories:fail, analyzerID is {0}, analyzer is {1}, instruments is {2}, histories is {3}, found is {4}.",
                                                        analyzerID, analyzer, string.Join("+", instruments), histories, found);
            }
        }

        /// <summary>
        /// Unsubscribes first, so repeated Initialize calls leave each handler attached once;
        /// removing a handler that is not attached from a standard event has no effect.
        /// </summary>
        private void RegisterEvents()
        {
            UnregisterEvents();
            WorkDayService.Instance.WorkDayChanged += OnWorkDayChanged;
            AnalyzerActivateService.Instance.AnalyzersRenewed += OnAnalyzersRenewed;
            WorkDayOperateHistoriesEventsListener.Instance.OperateHistoryAdded += OnOperateHistoryAdded;
        }
        private void UnregisterEvents()
        {
            WorkDayService.Instance.WorkDayChanged -= OnWorkDayChanged;
            AnalyzerActivateService.Instance.AnalyzersRenewed -= OnAnalyzersRenewed;
            WorkDayOperateHistoriesEventsListener.Instance.OperateHistoryAdded -= OnOperateHistoryAdded;
        }

        /// <summary>
        /// Repeats Initialize's deletion and cache reset for the new work day, in the same order;
        /// the deletion result is only logged.
        /// </summary>
        private void OnWorkDayChanged(object sender, EventArgs e)
        {
            var deleteOutOfDateHistoriesRes = false;
            try
            {
                deleteOutOfDateHistoriesRes = DeleteOutOfDateOperateHistories();
                RefreshModifyInvalidSampleIDHistories();
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("OperateHistoriesManageApp.OnWorkDayChanged:finished, deleteOutOfDateHistoriesRes is {0}.",
                                                      deleteOutOfDateHistoriesRes);
            }
        }
        /// <summary>
        /// Entries are filtered by each analyzer's instrument serial numbers, so a renewed analyzer
        /// set makes every entry stale.
        /// </summary>
        private void OnAnalyzersRenewed(object sender, EventArgs e)
        {
            try
            {
                RefreshModifyInvalidSampleIDHistories();
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("OperateHistoriesManageApp.OnAnalyzerRenewed:finished.");
            }
        }
        private void OnOperateHistoryAdded(object sender, OperateHistoryEventArgs e)
        {
            try
            {
                AddModifyInvalidSampleIDHistories(e.History);
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("OperateHistoriesManageApp.OnOperateHistoryAdded:finished, sender is {0}, e is {1}.",
                                                      sender, e);
            }
        }

        /// <summary>
        /// Replaces the dictionary instead of clearing it, so all entries disappear at once: each
        /// later Poll returns true and each later Get rebuilds. Models already handed out are
        /// clones and are unaffected.
        /// </summary>
        private void RefreshModifyInvalidSampleIDHistories()
        {
            var lockTaken = false;
            try
            {
                Monitor.Enter(this, ref lockTaken);
                modifyInvalidSampleHistories = new Dictionary<string, Lazy<ModifyInvalidSampleIDHistoriesModel>>();
            }
            finally
            {
                if (lockTaken) Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Evicts only the entry for the analyzer that owns the history's instrument, plus any
        /// entry keyed by the empty string, leaving other analyzers' versions unchanged. When no
        /// analyzer owns the instrument, analyzerID stays empty and only the empty-key entry goes.
        /// The analyzer lookup runs outside the lock. The history's kind is not checked here.
        /// </summary>
        private void AddModifyInvalidSampleIDHistories(OperateHistory history)
        {
            var analyzer = default(Analyzer);
            var analyzerID = string.Empty;
            var haveErr = false;
            try
            {
                var info = history.ModifyInvalidSampleIDInfo;
                var instrument = info.InstrumentSerialNo;
                analyzer = AnalyzerActivateService.Instance.GetAnalyzerByInstrumentSerialNo(instrument);
                analyzerID = analyzer == null ? string.Empty : analyzer.Identifier;

                var lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    this.modifyInvalidSampleHistories.Remove(string.Empty);
                    this.modifyInvalidSampleHistories.Remove(analyzerID);
                }
                finally
                {
                    if (lockTaken) Monitor.Exit(this);
                }
                // This flag is set only after both removals, so the finally block writes the
                // failure message only when an exception stopped the method earlier.
                haveErr = true;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!haveErr, "OperateHistoriesManageApp.AddModifyInvalidSampleIDHistories:fail, history is {0}, analyzer is {1}, analyzerID is {2}.",
                                                        history, analyzer, analyzerID);
            }
        }

        /// <summary>
        /// Example: a client holding version "v1" gets true once a history added for its analyzer
        /// has evicted the entry. Only an entry that was built and still carries "v1" gives false.
        /// </summary>
        private bool IsModifyInvalidSampleIDHistoriesOutOfDate(string analyzerID, string version)
        {
            var lockTaken = false;
            try
            {
                Monitor.Enter(this, ref lockTaken);
                if (!this.modifyInvalidSampleHistories.ContainsKey(analyzerID))
                {
                    return true;
                }
                var histories = this.modifyInvalidSampleHistories[analyzerID];
                if (!histories.IsValueCreated)
                {
                    return true;
                }
                return histories.Value.Version != version;
            }
            finally
            {
                if (lockTaken) Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Adds a Lazy for an unseen ID and reads Value while holding the lock, so the factory runs
        /// at most once per entry and concurrent callers wait. With isThreadSafe false, a factory
        /// exception is cached and rethrown on later Gets until eviction or refresh, and such an
        /// entry's IsValueCreated stays false. The clone keeps the cached Version, so polling with
        /// it returns false.
        /// </summary>
        private ModifyInvalidSampleIDHistoriesModel RetrieveModifyInvalidSampleIDHistories(string analyzerID)
        {
            var lockTaken = false;
            try
            {
                Monitor.Enter(this, ref lockTaken);
                if (!modifyInvalidSampleHistories.ContainsKey(analyzerID))
                {
                    modifyInvalidSampleHistories.Add(analyzerID, new Lazy<ModifyInvalidSampleIDHistoriesModel>(() => CreateModifyInvalidSampleIDHistories(analyzerID), false));
                }
                return (ModifyInvalidSampleIDHistoriesModel) this.modifyInvalidSampleHistories[analyzerID].Value.Clone();
            }
            finally
            {
                if (lockTaken) Monitor.Exit(this);
            }
        }
        
        // Fields
        private static OperateHistoriesManageApp instance = new OperateHistoriesManageApp();
        /// <summary>
        /// Maps analyzer ID to its lazily built model; Refresh replaces the whole dictionary, and
        /// it is only read or changed under the lock on this instance.
        /// </summary>
        private Dictionary<string, Lazy<ModifyInvalidSampleIDHistoriesModel>> modifyInvalidSampleHistories = new Dictionary<string, Lazy<ModifyInvalidSampleIDHistoriesModel>>();
    }
}
