/*
 * Polls the sample manager service for abnormal-sample counts and the abnormal-sample list of the
 * enabled analyzer, and keeps two ID-modification histories: one fetched for the analyzer ID and
 * one fetched with an empty ID. A single instance is built when the type initializes. Init reads
 * the analyzer ID, rebuilds both history containers and subscribes to analyzer changes, and Uninit
 * undoes that. Each OnCountTimerTick first checks history versions, then refreshes counts and the
 * sample list while holding the instance lock, raising events only when something changed. An
 * analyzer change re-runs the tick and rebuilds both history containers.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.Utility;

using Quavito.Hematology.Applications;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public class InvalidSampleViewModel : OperatorModelBase, IInvalidSampleViewModel
    {
        #region LifeCycle

        /// <summary>
        /// Builds both Lazy containers so the container properties never return null; nothing is
        /// fetched until a Value is read.
        /// </summary>
        private InvalidSampleViewModel()
        {
            RefreshHistoriesOnFlowLine();
            RefreshHistories();
        }

        #endregion

        #region Events

        public event EventHandler InvalidSamplesChanged;
        public event EventHandler InvalidCountChanged;
        public event EventHandler NewSamplesAdded;

        public event EventHandler HistoriesOnFlowLineChanged;
        public event EventHandler HistoriesChanged;

        #endregion

        #region Members

        /// <summary>
        /// Returns the current container under the lock; Refresh replaces the whole container, so a
        /// caller may hold one that has since been swapped out.
        /// </summary>
        internal Lazy<ModifyInvalidSampleIDHistoriesModel> HistoriesOnFlowLineContainer
        {
            get
            {
                lock (this)
                {
                    return this.historiesOnFlowLine;
                }
            }
        }

        internal Lazy<ModifyInvalidSampleIDHistoriesModel> HistoriesContainer
        {
            get
            {
                lock (this)
                {
                    return this.histories;
                }
            }
        }

        #endregion

        #region Public

        public static IInvalidSampleViewModel Instance
        {
            get
            {
                return InvalidSampleViewModel.instance;
            }
        }

        public int FlowLineInvalidCount
        {
            get
            {
                return this.flowLineInvalidCount;
            }
            private set
            {
                if (value != this.flowLineInvalidCount)
                {
                    this.flowLineInvalidCount = value;
                    DelegateHelper.RaiseEvent(this.InvalidCountChanged, this);
                }
            }
        }

        public int Total
        {
            get
            {
                return this.total;
            }
            private set
            {
                if (value != this.total)
                {
                    this.total = value;
                    DelegateHelper.RaiseEvent(this.InvalidCountChanged, this);
                }
            }
        }

        public AbnormalSampleModel[] InvalidSamples
        {
            get { return this.invalidSamples; }
        }

        /// <summary>
        /// Reading Value runs the fetch on the first read; if the service returned null, the
        /// container is rebuilt so a later read retries, but this call still returns null.
        /// </summary>
        public ModifyInvalidSampleIDHistoriesModel HistoriesOnFlowLine
        {
            get
            {
                var container = this.HistoriesOnFlowLineContainer;
                var histories = container.Value;
                if (histories == null)
                {
                    this.RefreshHistoriesOnFlowLine();
                }
                return histories;
            }
        }

        public ModifyInvalidSampleIDHistoriesModel Histories
        {
            get
            {
                var container = this.HistoriesContainer;
                var histories = container.Value;
                if (histories == null)
                {
                    this.RefreshHistories();
                }
                return histories;
            }
        }

        /// <summary>
        /// Rebuilding the containers discards any history fetched under the previous analyzer ID
        /// before the subscription starts.
        /// </summary>
        public override bool Init()
        {
            this.analyzerID = AnalyzerCfgModel.Instance.EnableAnalyzerID;
            this.RefreshHistoriesOnFlowLine();
            this.RefreshHistories();
            AnalyzerCfgModel.Instance.AnalyzerChanged += this.OnAnalyzerChanged;

            return base.Init();
        }

        public override bool Uninit()
        {
            AnalyzerCfgModel.Instance.AnalyzerChanged -= this.OnAnalyzerChanged;
            // With an empty ID, the next tick zeroes FlowLineInvalidCount and clears
            // InvalidSamples.
            this.analyzerID = String.Empty;

            return base.Uninit();
        }

        /// <summary>
        /// Uses the same empty-ID query that the tick uses for Total, and fetches fresh data on
        /// every call.
        /// </summary>
        public AbnormalSampleModel[] QureyAllInvalidSamples()
        {
            return ClientServiceOP.Instance.SampleManagerService.QueryAbnormalSamples(String.Empty);
        }

        #endregion

        #region Privates

        /// <summary>
        /// Total is queried on every tick, whether or not an analyzer is set; the flow-line count
        /// and list are only queried when an analyzer ID is present.
        /// </summary>
        protected override void OnCountTimerTick(object state)
        {
            this.PollHistories();
            lock (this)
            {
                this.Total = ClientServiceOP.Instance.SampleManagerService.QueryAbnormalSamplesCount(String.Empty);
                if (String.IsNullOrEmpty(this.analyzerID))
                {
                    this.FlowLineInvalidCount = 0;
                    // InvalidSamplesChanged fires only on the transition to null, not on every
                    // tick without an analyzer.
                    if (this.invalidSamples != null)
                    {
                        this.invalidSamples = null;
                        DelegateHelper.RaiseEvent(this.InvalidSamplesChanged, this);
                    }
                    return;
                }

                this.FlowLineInvalidCount = ClientServiceOP.Instance.SampleManagerService.QueryAbnormalSamplesCount(this.analyzerID);
                var newModel = ClientServiceOP.Instance.SampleManagerService.QueryAbnormalSamples(this.analyzerID);
                bool updated, newAdded;
                // The comparison needs the previous array, so it must run before invalidSamples is
                // overwritten.
                InvalidSampleViewModel.GetInvalidSamplesChangeState(this.invalidSamples, newModel, out updated, out newAdded);
                this.invalidSamples = newModel;
                if (updated)
                {
                    DelegateHelper.RaiseEvent(this.InvalidSamplesChanged, this);
                }
                if (newAdded)
                {
                    DelegateHelper.RaiseEvent(this.NewSamplesAdded, this);
                }
            }
        }

        /// <summary>
        /// Decides from the old and new sample arrays whether listeners should refresh (updated)
        /// and whether any sample identifier is new (newAdded); for example, old null and new [A]
        /// give both true, while old [A] and new null give updated true and newAdded false.
        /// </summary>
        private static void GetInvalidSamplesChangeState(AbnormalSampleModel[] oldModel, AbnormalSampleModel[] newModel, out bool updated, out bool newAdded)
        {
            updated = false;
            newAdded = false;
            if (oldModel == null && newModel == null)
            {
                updated = false;
                newAdded = false;
                return;
            }

            if (oldModel == null && newModel != null)
            {
                updated = newModel.Length > 0;
                newAdded = newModel.Length > 0;
                return;
            }

            if (oldModel != null && newModel == null)
            {
                updated = oldModel.Length > 0;
                newAdded = false;
                return;
            }

            // Exists lookups run on list copies; matching ignores counts, so [A, A] against [A]
            // counts as unchanged.
            var oldCopy = new List<AbnormalSampleModel>(oldModel);
            var newCopy = new List<AbnormalSampleModel>(newModel);

            // newAdded is computed before the updated loops, because those return early; for
            // example, old [id1] and new [id1 changed, id2] gives newAdded from id2 and updated
            // from the changed id1.
            foreach (var model in newModel)
            {
                if (!oldCopy.Exists(m => m.Identifier == model.Identifier))
                {
                    newAdded = true;
                    break;
                }
            }

            // Any new entry without an AreEqual match in the old list marks an update.
            foreach (var model in newModel)
            {
                if (!oldCopy.Exists(m => model.AreEqual(m)))
                {
                    updated = true;
                    return;
                }
            }

            // The reverse check catches removed or changed entries that the forward pass missed.
            foreach (var model in oldModel)
            {
                if (!newCopy.Exists(m => model.AreEqual(m)))
                {
                    updated = true;
                    return;
                }
            }

            // A sample whose AnalyzeTime falls on a day other than DateTimeHelper.Now marks
            // updated even when the lists match, so InvalidSamplesChanged is raised again on every
            // tick while such a sample stays in the list.
            foreach (var sample in newModel)
            {
                if (sample.AnalyzeTime.Date != DateTimeHelper.Now.Date)
                {
                    updated = true;
                    break;
                }
            }
        }

        /// <summary>
        /// The Monitor lock is re-entrant, so the nested tick can take it again on this thread; the
        /// tick runs immediately with the new ID instead of waiting for the next timer call.
        /// </summary>
        private void OnAnalyzerChanged(object sender, EventArgs e)
        {
            lock (this)
            {
                this.analyzerID = AnalyzerCfgModel.Instance.EnableAnalyzerID;
                this.OnCountTimerTick(null);
            }

            // Discards history values that were fetched with the old analyzer ID; no History event
            // is raised here, although the tick above may already have raised one.
            this.RefreshHistories();
            this.RefreshHistoriesOnFlowLine();
        }

        /// <summary>
        /// Passing false creates a Lazy without thread-safe initialization; the analyzer ID is read
        /// when Value is first evaluated, not when the container is built.
        /// </summary>
        private void RefreshHistoriesOnFlowLine()
        {
            lock (this)
            {
                this.historiesOnFlowLine = new Lazy<ModifyInvalidSampleIDHistoriesModel>(
                    () => { return this.RetrieveHistoriesOnFlowLine(); },
                    false
                );
            }
        }

        private void RefreshHistories()
        {
            lock (this)
            {
                this.histories = new Lazy<ModifyInvalidSampleIDHistoriesModel>(
                    () => { return this.RetrieveHistories(); },
                    false
                );
            }
        }

        /// <summary>
        /// Returns true when the container has never been evaluated, so an unread container is
        /// rebuilt and its event is raised on every tick; otherwise it returns true only when a
        /// stored non-null value's Version is reported as stale by the service.
        /// </summary>
        private bool PollHistories(Lazy<ModifyInvalidSampleIDHistoriesModel> historyContainer, String analyzerID)
        {
            var needToRefresh = false;
            if (!historyContainer.IsValueCreated)
            {
                needToRefresh = true;
            }
            else
            {
                // IsValueCreated is true here, so reading Value does not trigger a fetch.
                var histories = historyContainer.Value;
                needToRefresh = histories != null && ClientServiceOP.Instance.SampleManagerService.PollModifyInvalidSampleIDHistories(analyzerID, histories.Version);
            }

            return needToRefresh;
        }

        /// <summary>
        /// The flow-line history is polled with the current analyzer ID and the other history with
        /// an empty ID.
        /// </summary>
        private void PollHistories()
        {
            if (this.PollHistories(this.HistoriesOnFlowLineContainer, this.analyzerID))
            {
                this.RefreshHistoriesOnFlowLine();
                DelegateHelper.RaiseEvent(this.HistoriesOnFlowLineChanged, this);
            }

            if (this.PollHistories(this.HistoriesContainer, String.Empty))
            {
                this.RefreshHistories();
                DelegateHelper.RaiseEvent(this.HistoriesChanged, this);
            }
        }

        private ModifyInvalidSampleIDHistoriesModel RetrieveHistoriesOnFlowLine()
        {
            return ClientServiceOP.Instance.SampleManagerService.GetModifyInvalidSampleIDHistories(this.analyzerID);
        }

        private ModifyInvalidSampleIDHistoriesModel RetrieveHistories()
        {
            return ClientServiceOP.Instance.SampleManagerService.GetModifyInvalidSampleIDHistories(String.Empty);
        }

        #endregion

        #region Data

        /// <summary>
        /// Created during type initialization, so the constructor's containers exist before Init is
        /// called.
        /// </summary>
        static readonly InvalidSampleViewModel instance = new InvalidSampleViewModel();

        int flowLineInvalidCount;
        int total;
        AbnormalSampleModel[] invalidSamples;
        string analyzerID;
        Lazy<ModifyInvalidSampleIDHistoriesModel> historiesOnFlowLine;
        Lazy<ModifyInvalidSampleIDHistoriesModel> histories;
        #endregion
    }
}
