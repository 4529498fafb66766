/*
 * Polls the sample manager service for the enabled analyzer's prompt counts and today's prompt
 * collection, exposing them through a single shared instance. Init reads the analyzer ID and
 * subscribes to analyzer changes, and Uninit unsubscribes and clears the ID. Each tick runs under
 * the instance lock. With no analyzer it zeroes today's count and clears the collection. Otherwise
 * it refreshes both counts and asks the service, using the stored Version, whether to fetch
 * today's prompts again, then raises change and new-prompt events.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.Utility;

using Quavito.Hematology.Applications;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public class PromptInfoViewModel : OperatorModelBase, IPromptInfoViewModel
    {
        #region LifeCycle

        private PromptInfoViewModel()
        {
        }

        #endregion

        #region Events

        public event EventHandler TodayPromptInfosChanged;
        public event EventHandler TodayPromptCountChanged;
        public event EventHandler FilterTotalPromptCountChanged;
        public event EventHandler NewPromptAdded;

        #endregion

        #region Public

        /// <summary>
        /// Unlike the invalid-sample model, this exposes the concrete type rather than the
        /// interface.
        /// </summary>
        public static PromptInfoViewModel Instance
        {
            get
            {
                return PromptInfoViewModel.instance;
            }
        }

        public int FilterTotalPromptCount
        {
            get
            {
                return this.filterTotalPromptCount;
            }
            private set
            {
                if (value != this.filterTotalPromptCount)
                {
                    this.filterTotalPromptCount = value;
                    DelegateHelper.RaiseEvent(this.FilterTotalPromptCountChanged, this);
                }
            }
        }

        public int TodayPromptCount
        {
            get
            {
                return this.todayPromptCount;
            }
            private set
            {
                if (value != this.todayPromptCount)
                {
                    this.todayPromptCount = value;
                    DelegateHelper.RaiseEvent(this.TodayPromptCountChanged, this);
                }
            }
        }

        public PromptCollectionModel TodayPromptInfos
        {
            get { return this.promptInfosDto; }
        }

        public override bool Init()
        {
            this.analyzerID = AnalyzerCfgModel.Instance.EnableAnalyzerID;
            AnalyzerCfgModel.Instance.AnalyzerChanged += this.OnAnalyzerChanged;
            return base.Init();
        }

        public override bool Uninit()
        {
            AnalyzerCfgModel.Instance.AnalyzerChanged -= this.OnAnalyzerChanged;
            this.analyzerID = String.Empty;
            return base.Uninit();
        }

        #endregion

        #region Privates

        protected override void OnCountTimerTick(object state)
        {
            lock (this)
            {
                // FilterTotalPromptCount is not reset by this branch, so it keeps its last polled
                // value while no analyzer is set.
                if (String.IsNullOrEmpty(this.analyzerID))
                {
                    this.TodayPromptCount = 0; //从仪器更新时才可能更新，没仪器清0
                    if (this.promptInfosDto != null)
                    {
                        this.promptInfosDto = null;
                        DelegateHelper.RaiseEvent(this.TodayPromptInfosChanged, this);
                    }
                    return;
                }

                //从仪器更新时才可能更新
                this.TodayPromptCount = ClientServiceOP.Instance.SampleManagerService.GetTodayPrompCount(this.analyzerID);
                this.FilterTotalPromptCount = ClientServiceOP.Instance.SampleManagerService.GetFilterTotalPrompCount();

                // An empty version is sent while there is no collection yet, which leaves the
                // decision to fetch up to the service.
                String version = this.promptInfosDto == null ? String.Empty : this.promptInfosDto.Version;
                bool needToUpdate = ClientServiceOP.Instance.SampleManagerService.PollPrompInfo(this.analyzerID, version);
                if (needToUpdate)
                {
                    var newModel = ClientServiceOP.Instance.SampleManagerService.GetTodayPrompInfos(this.analyzerID);
                    // Compared before overwriting, because the check needs the previous
                    // collection.
                    bool isNewAdded = PromptInfoViewModel.IsPromptNewAdded(this.promptInfosDto, newModel);
                    this.promptInfosDto = newModel;
                    // Raised on every fetch, even if the fetched prompts match the previous ones.
                    DelegateHelper.RaiseEvent(this.TodayPromptInfosChanged, this);
                    if (isNewAdded)
                    {
                        DelegateHelper.RaiseEvent(this.NewPromptAdded, this);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when the new collection has prompts and the old one is null or empty, or
        /// when any new PromptIdenty is missing from the old list; for example, old [p1] and new
        /// [p1, p2] gives true, new [p1] gives false, and an empty new collection gives false.
        /// </summary>
        private static bool IsPromptNewAdded(PromptCollectionModel oldModel, PromptCollectionModel newModel)
        {
            var retVal = false;
            if (newModel != null &&
                newModel.TodayPromptInfos != null && newModel.TodayPromptInfos.Count > 0)
            {
                if (oldModel == null ||
                oldModel.TodayPromptInfos == null || oldModel.TodayPromptInfos.Count <= 0)
                {
                    retVal = true;
                }
                else
                {
                    var oldCopy = new List<PromptModel>(oldModel.TodayPromptInfos);
                    foreach (var prompt in newModel.TodayPromptInfos)
                    {
                        if (!oldCopy.Exists(m => m.PromptIdenty == prompt.PromptIdenty))
                        {
                            retVal = true;
                            break;
                        }
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// The lock is re-entrant, so the nested tick runs at once with the new analyzer ID.
        /// </summary>
        private void OnAnalyzerChanged(object sender, EventArgs e)
        {
            lock (this)
            {
                this.analyzerID = AnalyzerCfgModel.Instance.EnableAnalyzerID;
                this.OnCountTimerTick(null);
            }
        }

        #endregion

        #region Data

        /// <summary>
        /// Created during type initialization; the private constructor prevents other instances.
        /// </summary>
        static readonly PromptInfoViewModel instance = new PromptInfoViewModel();

        int filterTotalPromptCount;
        int todayPromptCount;
        PromptCollectionModel promptInfosDto;

        string analyzerID;
        #endregion
    }
}
