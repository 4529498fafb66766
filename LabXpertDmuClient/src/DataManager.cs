/*
 * Keeps one sample tab's view models in step with the sample manager service by polling it once a
 * second and passing view-model events back to it. The constructor wraps the given invoker and
 * calls RegisterEvents. RegisterEvents builds the SampleViewModel, hands it and the invoker to a
 * new SampleCollectionViewModel, subscribes to both models and to the shared tab configuration,
 * and then starts the timer. Each tick checks collection, alarm and current-sample state for the
 * tab type of sampleSpecification and raises the matching events on the models. UnRegisterEvents
 * detaches the handlers, drops both models and stops the timer, so CollectionModel and SampleModel
 * return null until RegisterEvents runs again.
 */
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Applications;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.Logger;
    using Quavito.Hematology.LabXpertServices;
    using Quavito.Hematology.Utility;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;

    public class DataManager
    {
        /// <summary>
        /// A Windows Forms timer, so Tick runs on the thread that pumps the form's messages; it is
        /// created and started in InitPollTimer.
        /// </summary>
        private Timer pollTimer;
        /// <summary>
        /// Built once from the constructor's ISynchronizeInvoke and passed to every
        /// SampleCollectionViewModel this class creates, including ones created on re-registration.
        /// </summary>
        private SwitchThreadWrapper invoker;

        //样本集合匹配
        private SampleCollectionViewModel collectionModel;

        //样本匹配
        private SampleViewModel sampleViewModel;

        /// <summary>
        /// The tab this manager serves. Its CusSampleTabType selects the data in every service
        /// call, and OnSampleTabSpecificationChanged can replace it with a newer specification of
        /// the same tab type.
        /// </summary>
        private SampleTabSpecification sampleSpecification;
        
        /// <summary>
        /// Created with the object rather than in RegisterEvents, so it survives UnRegisterEvents;
        /// its ViewModel is set each time the current sample changes.
        /// </summary>
        private RouteDataViewModel routeModel = new RouteDataViewModel();

        /// <summary>
        /// A null srcInvoker throws ArgumentNullException before anything is built; RegisterEvents
        /// runs last, so the timer is already running when construction returns.
        /// </summary>
        public DataManager(ISynchronizeInvoke srcInvoker, SampleTabSpecification sampleSpecific)
        {
            if (null == srcInvoker)
            {
                throw new ArgumentNullException("srcInvoker");
            }

            this.invoker = new SwitchThreadWrapper(srcInvoker);
            this.sampleSpecification = sampleSpecific;
            this.RegisterEvents(sampleSpecific);
        }

        /// <summary>
        /// Creates new models and a new timer on every call and replaces the fields that held the
        /// earlier ones.
        /// </summary>
        public void RegisterEvents(SampleTabSpecification sampleSpecific)
        {
            this.sampleViewModel = new SampleViewModel(sampleSpecific);
            this.sampleViewModel.EndEdited += new EventHandler(this.OnSampleModelEndEdited);

            // The collection model receives the sample model created just above, so the sample
            // model has to be built first.
            this.collectionModel = new SampleCollectionViewModel(this.invoker, sampleSpecific, this.sampleViewModel);
            this.collectionModel.CurSampleChanged += new EventHandler<CurSampleChangedEventArgs>(this.OnCollectionModelCurSampleChnaged);
            this.collectionModel.SampleStateChanged += new EventHandler<SampleOperateEventArgs>(this.OnCollectionModelSampleStateChanged);
            this.sampleViewModel.SampleStateChanged += new EventHandler(this.OnSampleStateChanged);
            // Subscribes to a process-wide singleton, which keeps this object reachable until
            // UnRegisterEvents removes the handler.
            SampleTabConfigManager.Instance.SampleTabViewModel.SampleTabChanged += new EventHandler<SampleTabChangedArgs>(this.OnSampleTabSpecificationChanged);

            // The timer starts only after every handler is attached, so the first tick finds both
            // models in place.
            this.InitPollTimer();
        }

        public void UnRegisterEvents()
        {
            // Removing with a new delegate works because delegates compare equal by target and
            // method.
            this.sampleViewModel.EndEdited -= new EventHandler(this.OnSampleModelEndEdited);

            this.collectionModel.CurSampleChanged -= new EventHandler<CurSampleChangedEventArgs>(this.OnCollectionModelCurSampleChnaged);
            this.collectionModel.SampleStateChanged -= new EventHandler<SampleOperateEventArgs>(this.OnCollectionModelSampleStateChanged);
            this.sampleViewModel.SampleStateChanged -= new EventHandler(this.OnSampleStateChanged);
            this.sampleViewModel = null;
            this.collectionModel = null;
            SampleTabConfigManager.Instance.SampleTabViewModel.SampleTabChanged -= new EventHandler<SampleTabChangedArgs>(this.OnSampleTabSpecificationChanged);
            this.UninitPollTimer();
        }

        public SampleCollectionViewModel CollectionModel
        {
            get
            {
                return this.collectionModel;
            }
        }

        public SampleViewModel SampleModel
        {
            get
            {
                return this.sampleViewModel;
            }
        }

        public RouteDataViewModel RouteModel
        {
            get
            {
                return this.routeModel;
            }
        }

        /// <summary>
        /// 获取当前样本类型
        /// </summary>
        public SampleTabSpecification SampleSpecification
        {
            get
            {
                return this.sampleSpecification;
            }
        }

        private void InitPollTimer()
        {
            this.pollTimer = new Timer();
            // The interval is in milliseconds, so this gives one poll per second.
            this.pollTimer.Interval = 1000;
            this.pollTimer.Tick += new EventHandler(this.OnPollTimerTick);
            this.pollTimer.Start();
        }

        /// <summary>
        /// Detaches the handler and stops the timer; the Timer object stays in pollTimer until the
        /// next InitPollTimer replaces it.
        /// </summary>
        private void UninitPollTimer()
        {
            this.pollTimer.Tick -= new EventHandler(this.OnPollTimerTick);
            this.pollTimer.Stop();
        }

        /// <summary>
        /// The CollectionState tests are bit masks. ForceFresh wins and ends the tick. Otherwise
        /// the dirty, added, alarm and current-sample checks each test their own flag and run in
        /// that order, so a state carrying both NeedFresh and True raises the dirty event and then
        /// the added event in the same tick.
        /// </summary>
        private void OnPollTimerTick(object sender, EventArgs e)
        {
            CollectionPollResult ret = ClientServiceOP.Instance.SampleManagerService.PollCollectionData(sampleSpecification.CusSampleTabType);
            if (Quavito.Hematology.CommonTypes.CollectionState.ForceFresh == (ret.State & Quavito.Hematology.CommonTypes.CollectionState.ForceFresh))
            {
                // Any edit in progress is cancelled before the full reload. The return below skips
                // every later poll this tick, alarms included.
                if (this.sampleViewModel != null && this.sampleViewModel.IsEditing)
                {
                    this.sampleViewModel.CancelEdit();
                }

                this.collectionModel.RaiseRefreshSamples();
                return;
            }

            // 集合样本刷新
            if (Quavito.Hematology.CommonTypes.CollectionState.NeedFresh == (ret.State & Quavito.Hematology.CommonTypes.CollectionState.NeedFresh))
            {
                List<string> dirtyIds = ClientServiceOP.Instance.SampleManagerService.GetDirtySamples(sampleSpecification.CusSampleTabType);
                // A null or empty list raises nothing.
                if (dirtyIds != null && dirtyIds.Count > 0)
                {
                    this.collectionModel.RaiseSampleCollectionDirty(dirtyIds);
                }
            }

            // Checked even when NeedFresh was set, because the flags are independent.
            if (Quavito.Hematology.CommonTypes.CollectionState.True == (ret.State & Quavito.Hematology.CommonTypes.CollectionState.True))
            {
                this.collectionModel.RaiseSampleCollectionAdded(ret.AddSamples);
            }
            
            //Alarm updated.
            CollectionState alarmState = ClientServiceOP.Instance.SampleManagerService.PollAlarmSampleCollectionData(sampleSpecification.CusSampleTabType);
            // The alarm poll runs on every tick that did not hit ForceFresh, whatever the
            // collection state was.
            if (CollectionState.NeedFresh == (alarmState & CollectionState.NeedFresh))
            {
                this.collectionModel.RaiseAlarmSamplesNotice();
            }

            //Update current sample.
            if (!string.IsNullOrEmpty(this.collectionModel.CurSampleId))
            {
                // Runs only while a sample is current. A true PollSampleData result shows the
                // not-new tip with the error flag false, and the operator poll is then skipped for
                // this tick.
                bool samplePoll = ClientServiceOP.Instance.SampleManagerService.PollSampleData(sampleSpecification.CusSampleTabType);
                if (samplePoll)
                {
                    this.sampleViewModel.RaiseSampleOptInfoChanged(ResManager.GetStrOrId("IDS_TIPS_SAMPLE_NOT_NEW"), false);
                }
                else
                {
                    //状态：进样时间，未执行，执行中，执行完成。
                    bool sampleOperatePoll = ClientServiceOP.Instance.SampleManagerService.PollSampleOperater(sampleSpecification.CusSampleTabType);
                    // The operator model is fetched only when the operator poll reports a change
                    // and a sample DTO is loaded. The error flag comes from HasErrorRunState and
                    // is false when the fetched model is null.
                    if (sampleOperatePoll && this.sampleViewModel.ViewModel != null)
                    {
                        this.sampleViewModel.ViewModel.SampleOperateModel = ClientServiceOP.Instance.SampleManagerService.GetCurrentSampleOperater(sampleSpecification.CusSampleTabType);
                        SampleOperaterModel model = this.sampleViewModel.ViewModel.SampleOperateModel;
                        string optTip = SampleOptInfoHelper.GetSampleOptInfo(model);
                        this.sampleViewModel.RaiseSampleOptInfoChanged(optTip, (model == null) ? false : model.HasErrorRunState);
                    }
                }
            }
        }

        /// <summary>
        /// Polls the sample data only to log the result; this class does not otherwise use the
        /// value.
        /// </summary>
        private void OnSampleModelEndEdited(object sender, EventArgs e)
        {
            bool samplePoll = ClientServiceOP.Instance.SampleManagerService.PollSampleData(sampleSpecification.CusSampleTabType);
            TraceLogger.RecordInfo("OnSampleModelEndEdited: samplePoll is {0}", samplePoll);
        }

        /// <summary>
        /// An empty id clears both the sample and the route view models. Otherwise the DTO is
        /// fetched by tab type, not by e.SampleId. The route trace is fetched by e.SampleId only
        /// when that DTO is not null; a null DTO also clears the route view.
        /// </summary>
        private void OnCollectionModelCurSampleChnaged(object sender, CurSampleChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.SampleId))
            {
                this.sampleViewModel.ViewModel = null;
                this.routeModel.ViewModel = null;

                return;
            }

            this.sampleViewModel.ViewModel = ClientServiceOP.Instance.SampleManagerService.GetCurrentSampleDto(sampleSpecification.CusSampleTabType);
            if (null == this.sampleViewModel.ViewModel)
            {
                this.routeModel.ViewModel = null;

                return;
            }

            this.routeModel.ViewModel = ClientServiceOP.Instance.HistoryAnalyzeService.SampleRouteTrace(e.SampleId);
        }

        private void OnCollectionModelSampleStateChanged(object sender, SampleOperateEventArgs e)
        {
            // Forwards a collection-level state change to the sample model only when its
            // Identifier matches e.ID, meaning the change concerns the sample on display.
            if (this.sampleViewModel.ViewModel != null && this.sampleViewModel.ViewModel.Identifier == e.ID)
            {
                this.sampleViewModel.RaiseSampleStateChanged();
            }
        }

        private void OnSampleStateChanged(object sender, EventArgs e)
        {
            // Every state change of the sample model refreshes the shared counts.
            SampleCountManager.Instance.RefreshCountData();
        }

        /// <summary>
        /// Acts only on content changes to the tab configuration. It looks up the first main tab
        /// with the same CusSampleTabType; if there is none, the current specification is kept and
        /// nothing is refreshed. On a match, the new specification is stored, both models are
        /// updated, and the collection is reloaded last.
        /// </summary>
        private void OnSampleTabSpecificationChanged(object sender, SampleTabChangedArgs e)
        {
            if (!e.TabChangedTypes.Contains(TabChangedType.Content))
            {
                return;
            }

            SampleTabType sampleTabType = sampleSpecification.CusSampleTabType;
            List<SampleTabSpecification> sampleTabSpecifications = SampleTabConfigManager.Instance.SampleTabViewModel.MainTabSpecifications;
            SampleTabSpecification sampleTab = sampleTabSpecifications.FirstOrDefault(p => p.CusSampleTabType == sampleTabType);
            if (null == sampleTab)
            {
                return;
            }

            sampleSpecification = sampleTab;
            this.SampleModel.UpdateSampleTabSpecification(sampleTab);
            this.collectionModel.UpdateSampleTabSpecification(sampleTab);
            this.collectionModel.RaiseRefreshSamples();
        }
    }
}
