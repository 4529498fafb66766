/*
 * Shows one sample's report results in a WinForms module panel: a parameter result control,
 * patient info, remarks, rule history, flags, specialist prompts, a graph and a sample-flow
 * control. Data comes from a sample view model and a route view model attached through the two
 * SetModel overloads. Their change events drive ReFreshData and RefreshRouteModel, which turn
 * model data into text for the expand boxes. Which boxes show comes from SampleDetailViews, and
 * their sizes come from SampleDetailViewLayoutConfig; LayoutPanel applies both when the panel is
 * entered and when either config is updated, and the splitter drag handlers write new sizes back.
 * Child-control subscriptions are added in OnAttachApp and removed in OnDetachApp, while the
 * ConfigUpdated subscription lasts from the constructor to Dispose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Logger;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using Quavito.Hematology.CustomControls;


using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Applications;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// Subclasses can override Reports, RemarkReportTypes, LoadResultControl and UpdateGraphic to
    /// change which reports the panel serves and what fills the result area.
    /// </summary>
    public class ReportResultPanel : ModulePanel
    {
        /// <summary>
        /// With a null target, the base Reports returns an empty list, so the layout config and
        /// remark filtering work on no report types.
        /// </summary>
        public ReportResultPanel()
            : this(null)
        {
           
        }

        /// <summary>
        /// InitializeComponent must run first because LoadResultControl adds the result control to
        /// baseInfoSplitterContainer.Panel2, which the designer code creates. reportTarget must
        /// also be set before LoadResultControl, because that method copies it into the result
        /// control.
        /// </summary>
        public ReportResultPanel(IReportOperateTarget srcReportTarget)
        {
            this.InitializeComponent();

            this.reportTarget = srcReportTarget;

            // 添加子界面
            this.LoadResultControl();

            // ConfigUpdated is static, so ConfigProvider keeps a reference to this panel until
            // Dispose removes the handler.
            ConfigProvider.ConfigUpdated += this.OnViewConfigChanged;
            // Of the four expand boxes, only the remark box shows an edit button; the designer
            // sets IsShowEdit to false, and this line overrides it. Its Edit event is wired in
            // OnAttachApp.
            this.expandBoxRemark.IsShowEdit = true;
        }

        /// <summary>
        /// Assigned once by LoadResultControl during construction. SetModel, the refresh paths and
        /// the attach and detach handlers all dereference it without a null check.
        /// </summary>
        protected ParamResultControl ParamResult { get; set; }

        protected ISampleViewModel SampleModel { get { return this.sampleModel; } }

        #region  Overrides

        /// <summary>
        /// Reports come from the report target. When there is no target, a new empty list is built
        /// on every call, so callers of this base getter never receive null.
        /// </summary>
        public virtual List<ReportType> Reports
        {
            get
            {
                if (this.reportTarget != null)
                {
                    return this.reportTarget.Reports;
                }

                return new List<ReportType>();
            }
        }

        /// <summary>
        /// By default, remarks cover the same report types as Reports. Remark code then intersects
        /// this list with the report types the sample actually has.
        /// </summary>
        public virtual List<ReportType> RemarkReportTypes
        {
            get
            {
                return this.Reports;
            }
        }

        #endregion

        #region public Method

        /// <summary>
        /// The handlers are removed from the old model before the field is replaced, so a panel
        /// reused for many samples does not react to events from earlier ones. With a non-null
        /// model, nothing is redrawn here; data appears on the model's next ViewModelChanged while
        /// the panel is active, or on OnEnter. With null, no event will ever arrive, so the patient
        /// info, remark and specialist prompt are cleared directly.
        /// </summary>
        public void SetModel(ISampleViewModel model)
        {
            if (this.sampleModel != null)
            {
                this.sampleModel.ViewModelChanged -= this.OnSampleModelChanged;
                this.sampleModel.SampleOptInfoChanged -= this.OnSampleOptInfoChanged;
                this.sampleModel.SampleStateChanged -= this.OnSampleStateChanged;
            }

            this.sampleModel = model;
            if (model != null)
            {
                this.sampleModel.ViewModelChanged += this.OnSampleModelChanged;
                this.sampleModel.SampleOptInfoChanged += this.OnSampleOptInfoChanged;
                this.sampleModel.SampleStateChanged += this.OnSampleStateChanged;
            }
            else
            {
                this.UpdatePatientInfo();
                this.UpdateRemark(string.Empty);
                this.UpdateSpecialistPrompt(string.Empty);
            }

            // The result control receives the model in both branches, including null.
            this.ParamResult.SetModel(model);
        }

        /// <summary>
        /// This follows the same detach-then-attach pattern as the sample overload.
        /// RefreshRouteModel runs in every case, so a null model also clears the flow control and
        /// leaves the rule record empty.
        /// </summary>
        public void SetModel(IRouteDataViewModel model)
        {
            if (this.routeModel != null)
            {
                this.routeModel.ViewModelChanged -= this.OnRouteModelChanged;
            }

            this.routeModel = model;
            if (model != null)
            {
                this.routeModel.ViewModelChanged += this.OnRouteModelChanged;
            }
            else
            {
                this.UpdateRuleRecord(string.Empty);
            }

            this.RefreshRouteModel();
        }

        /// <summary>
        /// ValidateChildren runs validation on the child controls. Leaving is refused when any of
        /// them fails validation.
        /// </summary>
        public override bool CanLeave()
        {
            return this.ValidateChildren();
        }

        #endregion

        /// <summary>
        /// These resource titles overwrite the placeholder titles set in InitializeComponent. The
        /// flow control loads its own texts.
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            this.tcpatientBaseInfo.Title = ResManager.GetString("IDS_SAMPLE_INFO_PATIENT_INFO");
            this.expandBoxRecord.Title = ResManager.GetString("IDS_TITLE_RULE_HISTORY");
            this.expandBoxFlag.Title = ResManager.GetString("IDS_TITLE_FLAG");
            this.expandBoxRemark.Title = ResManager.GetString("IDS_REMARK");
            this.expandBoxSpecialistPrompt.Title = ResManager.GetString("IDS_TITLE_SPECILIST_TIPS");
            this.sampleFlowControl.LoadCtrlsText();
        }

        /// <summary>
        /// ConfigUpdated can fire off the UI thread. BeginInvoke queues this same method on the UI
        /// thread without blocking the caller, and there InvokeRequired is false, so the layout
        /// runs.
        /// </summary>
        private void OnViewConfigChanged(object sender, ConfigEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler<ConfigEventArgs>(this.OnViewConfigChanged), sender, e);
                return;
            }

            // Only updates to the display config or the layout config affect this panel; any other
            // config type is ignored.
            var samplePortView = e.ConfigData as SampleDetailViews;
            var layoutconfig = e.ConfigData as SampleDetailViewLayoutConfig;
            if (samplePortView == null && layoutconfig == null)
            {
                return;
            }
            
            //刷新界面
            this.LayoutPanel();
        }

        /// <summary>
        /// Each control in allControls is shown or hidden depending on whether the visible list
        /// contains it. Controls outside allControls are left untouched.
        /// </summary>
        private void HideShowControl(List<Control> allControls, List<Control> visbleControls)
        {
            foreach (var control in allControls)
            {
                if (visbleControls.Contains(control))
                {
                    control.Show();
                }
                else
                {
                    control.Hide();
                }
            }
        }

        /// <summary>
        /// The sizes map gives preferred heights per control and may be empty, as the splitter
        /// handlers pass it. The label is kept 30 pixels shorter than its container and never below
        /// 0; for example, a container height of 325 gives 295, the designer value.
        /// </summary>
        private void LayoutPatientRegionPanel(Dictionary<Control, int> patientRegionCtrlSizesList, bool patientInfoDisplay, bool noteDisplay, bool ruleRecordDisplay)
        {
            var visbleControls = this.GetVisblePatientRegionControls(patientInfoDisplay, noteDisplay, ruleRecordDisplay);

            LayoutHelper.LayoutVeritalSplitLablePanel(this.baseInfoSplitterContainer.Panel1, visbleControls, patientRegionCtrlSizesList);

            //固定最低高度，防止Tab有点问题
            this.lblPatientInfo.Height = Math.Max(0, this.tcpatientBaseInfo.Height - 30);
        }

        /// <summary>
        /// The list is in top-to-bottom order and includes both splitters. Only the three boxes
        /// carry display flags, so LayoutHelper.GetVisibleCtrls decides which splitters survive.
        /// This method also hides and shows the controls, so every splitter-move event re-applies
        /// the visibility.
        /// </summary>
        private List<Control> GetVisblePatientRegionControls(bool patientInfoDisplay, bool noteDisplay, bool ruleRecordDisplay)
        {
            var controlList = new List<Control>
                                  {
                                      this.tcpatientBaseInfo,
                                      this.mrPatientInfoSplitterLable,
                                      this.expandBoxRemark,
                                      this.mrRecordSplitterLable,
                                      this.expandBoxRecord
                                  };

            var controldisplayList = new Dictionary<Control, bool>
                                         {
                                             { this.tcpatientBaseInfo, patientInfoDisplay },
                                             { this.expandBoxRemark, noteDisplay },
                                             { this.expandBoxRecord, ruleRecordDisplay }
                                         };
            
            var visbleCtrls = LayoutHelper.GetVisibleCtrls(controlList, controldisplayList);

            this.HideShowControl(controlList, visbleCtrls);

            return visbleCtrls;
        }

        /// <summary>
        /// The flag box is always displayed. The specialist prompt box and the splitter between
        /// them depend on expertHintDisplay and on GetVisibleCtrls.
        /// </summary>
        private void LayoutHintRegionPanel(Dictionary<Control, int> hintRegionCtrlSizesList, bool expertHintDisplay)
        {
            var controlList = new List<Control>
                                  {
                                      this.expandBoxFlag,
                                      this.expertHintSplitter,
                                      this.expandBoxSpecialistPrompt
                                  };

            var controldisplayList = new Dictionary<Control, bool>
            {
                { this.expandBoxFlag, true },
                { this.expandBoxSpecialistPrompt, expertHintDisplay }
            };

            var visbleCtrls = LayoutHelper.GetVisibleCtrls(controlList, controldisplayList);

            this.HideShowControl(controlList, visbleCtrls);

            LayoutHelper.LayoutVeritalSplitLablePanel(this.baseHintPanel, visbleCtrls, hintRegionCtrlSizesList);
        }

        /// <summary>
        /// The display flags come from SampleDetailViews prepared for the current Reports, so the
        /// result depends on which report types this panel serves. Saved heights and the left panel
        /// width come from SampleDetailViewLayoutConfig.
        /// </summary>
        public void LayoutPanel()
        {
            var viewConfig = ConfigProvider.New<SampleDetailViews>();
            var config = viewConfig.PrepareSampleDetailViewConfig(new ReportListViewConfigTarget(this.Reports));

            var patientInfoDisplay = config.DisplayPatientInfo;
            var noteDisplay = config.DisplayNote;
            var expertHintDisplay = config.DisplayExpertHint;
            var ruleRecordDisplay = config.DisplayRuleRecord;

            var layoutConfig = ConfigProvider.New<SampleDetailViewLayoutConfig>();
            var ipatientInfoHeight = layoutConfig.PatientInfoSplitHeight;
            var iruleRecordHeight = layoutConfig.RuleRecordSplitHeight;
            var iexpertHintHeight = layoutConfig.ExpertHintSplitHeight;
            var iBaseInfoWidth = layoutConfig.BaseInfoSplitWidth;

            // Applies the saved width of the left info panel, which
            // baseInfoSplitterContainer_SpliterLableManualMoved stores.
            this.baseInfoSplitterContainer.SplitterDistance = iBaseInfoWidth;


            // When all three left-side boxes are hidden, Panel1 collapses and Panel2 loses its
            // left padding, so the result control fills the full width. Otherwise the 3-pixel left
            // padding from the designer is restored.
            if (!patientInfoDisplay && !noteDisplay && !ruleRecordDisplay)
            {
                this.baseInfoSplitterContainer.Panel1Collapsed = true;
                this.baseInfoSplitterContainer.Panel2.Padding = new Padding(0);

            }
            else
            {
                this.baseInfoSplitterContainer.Panel1Collapsed = false;
                this.baseInfoSplitterContainer.Panel2.Padding = new Padding(3, 0, 0, 0);

                // The remark box takes its height from RuleRecordSplitHeight, the same setting
                // PatientRegionSplitterMoved saves from the remark box height. The record box has
                // no entry here.
                var patientRegionCtrlSizesList = new Dictionary<Control, int>
                                                     {
                                                         { this.tcpatientBaseInfo, ipatientInfoHeight },
                                                         { this.expandBoxRemark, iruleRecordHeight }
                                                     };

                this.LayoutPatientRegionPanel(patientRegionCtrlSizesList, patientInfoDisplay, noteDisplay, ruleRecordDisplay);
            }

            // Only the flag box gets a stored height; the specialist prompt box is placed by
            // LayoutHelper below it.
            var hintRegionCtrlSizesList = new Dictionary<Control, int> { { this.expandBoxFlag, iexpertHintHeight } };

            this.LayoutHintRegionPanel(hintRegionCtrlSizesList, expertHintDisplay);

            // Forces a repaint after the visibility and size changes.
            this.Refresh();
        }

        #region 操作初始化

        /// <summary>
        /// 载入运行结果窗口
        /// </summary>
        protected virtual void LoadResultControl()
        {
            // The result control is created in code rather than in the designer, so subclasses can
            // replace it. The parameters listed in NoCanEditParams are passed in as not editable,
            // and the control is docked to fill Panel2.
            this.ParamResult = new ParamResultControl();
            this.ParamResult.ReportTarget = this.reportTarget;
            var noCanEditParams = DictionaryServiceOP.NoCanEditParams;
            this.ParamResult.SetNoEditableParams(noCanEditParams);
            this.baseInfoSplitterContainer.Panel2.Controls.Add(this.ParamResult);
            this.ParamResult.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// The graph receives the current blood routine test, or null when there is no sample model
        /// or view model. The sample model itself is passed even when it is null.
        /// </summary>
        protected virtual void UpdateGraphic()
        {
            var vm = this.sampleModel == null ? null : this.sampleModel.ViewModel;
            var test = vm == null ? null : vm.GetReportCurrentTest(ReportType.BloodRoutine);
            this.graphicCttrl.UpdateGraph(test, this.sampleModel);
        }
        #endregion 初始化

        #region Events

        #region viewmodel envets

        
        /// <summary>
        /// Every handler added here is removed in OnDetachApp. The sample and route model handlers
        /// are not added here; they are attached by SetModel.
        /// </summary>
        protected override void OnAttachApp()
        {
            base.OnAttachApp();

            this.sampleFlowControl.RequestRefresh += this.OnSampleFlowControlRequestRefresh;
            this.sampleFlowControl.RequestShiftState += this.OnSampleFlowControlRequestShiftState;
            this.ParamResult.NeedTipWbcSeriesPercent += this.OnNeedTipWbcSeriesPercent;
            this.sampleFlowControl.RequsetShowCriticalComment += this.OnSampleFlowControlRequsetShowCriticalComment;
            this.sampleFlowControl.RequestShowReexam += this.OnSampleFlowControlRequestShowReexam;
            this.expandBoxRemark.Edit += this.OnexpandBoxRemark_Edit;

        }

        /// <summary>
        /// The model event handlers are removed here but added only in SetModel. After a detach,
        /// SetModel must be called again for the panel to follow its models.
        /// </summary>
        protected override void OnDetachApp()
        {
            base.OnDetachApp();

            if (this.sampleModel != null)
            {
                this.sampleModel.ViewModelChanged -= this.OnSampleModelChanged;
                this.sampleModel.SampleOptInfoChanged -= this.OnSampleOptInfoChanged;
                this.sampleModel.SampleStateChanged -= this.OnSampleStateChanged;
            }

            if (this.routeModel != null)
            {
                this.routeModel.ViewModelChanged -= this.OnRouteModelChanged;
            }

            this.sampleFlowControl.RequestRefresh -= this.OnSampleFlowControlRequestRefresh;
            this.sampleFlowControl.RequestShiftState -= this.OnSampleFlowControlRequestShiftState;
            this.sampleFlowControl.RequsetShowCriticalComment -= this.OnSampleFlowControlRequsetShowCriticalComment;
            this.ParamResult.NeedTipWbcSeriesPercent -= this.OnNeedTipWbcSeriesPercent;
            this.sampleFlowControl.RequestShowReexam -= this.OnSampleFlowControlRequestShowReexam;
            this.expandBoxRemark.Edit -= this.OnexpandBoxRemark_Edit;
        }

        /// <summary>
        /// The data is refreshed before the layout, so the boxes already hold current text when
        /// LayoutPanel shows or hides them.
        /// </summary>
        protected override void OnEnter()
        {
            base.OnEnter();

            this.DirectRefresh();
            this.LayoutPanel();
        }

        /// <summary>
        /// Unlike OnSampleModelChanged, this does not check Isactive. It is how an inactive panel
        /// catches up on changes it skipped.
        /// </summary>
        private void DirectRefresh()
        {
            this.ParamResult.RefreshParams();
            this.ReFreshData();
        }
       

        #endregion viewmodel envets

        #region OnSampleFlowControlRequestRefresh
        /// <summary>
        /// Only report types in both RemarkReportTypes and the sample's reports are handled. For
        /// example, if this panel serves X and Y and the sample has Y and Z, only Y is offered. An
        /// edit session is started with Reports when none is open. The form edits only the types
        /// whose edit was granted, but it is filled with the current remarks of every needed type.
        /// </summary>
        private void OnexpandBoxRemark_Edit(object sender, EventArgs e)
        {
            if (this.sampleModel == null || this.sampleModel.ViewModel == null)
            {
                return;
            }

            var reportTypes = this.sampleModel.ViewModel.Reports != null
                ? this.sampleModel.ViewModel.Reports.Select(r => r.Type).ToList() : new List<ReportType>();

            var needRemarkReports = this.RemarkReportTypes.Intersect(reportTypes).ToList();
            if (needRemarkReports.Count <= 0)
            {
                return;
            }

            // Because of short-circuiting, BeginEdit is called only when no edit is in progress.
            // If it fails, nothing happens.
            if (!this.sampleModel.IsEditing && !this.sampleModel.BeginEdit(Reports))
            {
                return;
            }

            var okReports = this.sampleModel.BeginEditOKReportTypes.Intersect(needRemarkReports).ToList();
            if (okReports.Count <= 0)
            {
                return;
            }
            using (var remarkForm = new EditRemarkForm(okReports))
            {
                foreach (var reportType in needRemarkReports)
                {
                    remarkForm.RemarksData[reportType] = this.sampleModel.GetRemark(reportType);
                }

                // On OK, every entry of the form's RemarksData is written back to the model, and
                // the remark box text is rebuilt from the display form of each remark.
                if (remarkForm.ShowDialog(this) == DialogResult.OK)
                {
                    var remarks = new Dictionary<ReportType, string>();
                    foreach (var kvp in remarkForm.RemarksData)
                    {
                        this.sampleModel.ReportRemarks[kvp.Key] = kvp.Value;
                        remarks[kvp.Key] = UIHelper.GetShowRemark(kvp.Key, this.sampleModel.ViewModel, kvp.Value, true);
                    }

                    this.expandBoxRemark.Msg = UIHelper.JoinRemarksWithTitle(remarks);
                }
            }
        }

        /// <summary>
        /// Only the active panel shows the WBC series tip, so hidden panels sharing the event stay
        /// silent.
        /// </summary>
        private void OnNeedTipWbcSeriesPercent(object sender, EventArgs e)
        {
            if (this.Isactive)
            {
                this.ParamResult.TipWbcSeriesPercent();
            }
        }
        /// <summary>
        /// A pending edit is ended with EndEdit(true) before the dialog opens. If ending it fails,
        /// the dialog is not shown.
        /// </summary>
        void OnSampleFlowControlRequsetShowCriticalComment(object sender, EventArgs e)
        {
            if (this.sampleModel == null || this.sampleModel.ViewModel == null)
            {
                return;
            }

            if (this.sampleModel.IsEditing && !this.sampleModel.EndEdit(true))
            {
                return;
            }

            using (var f = new EditCriticalCommentForm(this.sampleModel))
            {
                f.ShowDialog(this);
            }
        }

        /// <summary>
        /// This uses the same guard as the critical comment dialog: there must be a view model, and
        /// any open edit must end successfully first.
        /// </summary>
        void OnSampleFlowControlRequestShowReexam(object sender, EventArgs e)
        {
            if (this.sampleModel == null || this.sampleModel.ViewModel == null)
            {
                return;
            }

            if (this.sampleModel.IsEditing && !this.sampleModel.EndEdit(true))
            {
                return;
            }

            using (ManualReexamForm f = new ManualReexamForm(this.sampleModel))
            {
                f.ShowDialog(this);
            }
        }

        private void OnRouteModelChanged(object sender, EventArgs e)
        {
            this.RefreshRouteModel();
        }

        /// <summary>
        /// The rule history text is built from the route data. The flow control receives data only
        /// when both the route and the sample view models exist; with route data but no sample, the
        /// case is only logged and the flow control keeps its old state. The rule record box is
        /// updated in every case and is empty without route data.
        /// </summary>
        private void RefreshRouteModel()
        {
            StringBuilder routeRuleRecord = new StringBuilder();
            if (this.routeModel != null && this.routeModel.ViewModel != null)
            {
                var routeData = this.routeModel.ViewModel;
                routeRuleRecord.Append(UIHelper.FormatRouteRuleHistory(routeData));

                if (this.sampleModel != null && this.sampleModel.ViewModel != null)
                {
                    // The CBC flag checks the panel's own Reports, not the report types of the
                    // sample.
                    var hasCBCReport = this.Reports.Contains(ReportType.BloodRoutine);
                    this.sampleFlowControl.SetDatas(
                        routeData.Action,
                        this.sampleModel.ViewModel.SampleState,
                        hasCBCReport,
                        this.sampleModel.ViewModel.AllowShiftAuditWay,
                        this.sampleModel.ViewModel.CriticalCommet.CriticalTag,
                        this.sampleModel.ViewModel.ReexamGroups,
                        this.sampleModel.ViewModel.CanReexamCmd,
                        ItemType.Blood);
                }
                else
                {
                    GenericLogger<TraceLogger>.RecordInfo("ReportRsultPanel RefreshRouteModel.Delete : (this.sampleModel == null || this.sampleModel.ViewModel == null )");
                }
            }
            else
            {
                this.sampleFlowControl.ClearDatas();
            }

            this.UpdateRuleRecord(routeRuleRecord.ToString());
        }

        #endregion

        #region OnSampleFlowControlRequestRefresh

        /// <summary>
        /// Raising the state change leads to OnSampleStateChanged, which reloads the view model.
        /// </summary>
        private void OnSampleFlowControlRequestRefresh(object sender, EventArgs e)
        {
            this.sampleModel.RaiseSampleStateChanged();
        }

        #endregion

        #region OnSampleFlowControlRequestShiftState

        /// <summary>
        /// Any open edit is ended first; its result is ignored and the shift is attempted anyway.
        /// Each OperateResult maps to one reaction: deleted samples refresh the sample collection,
        /// OutOfDate asks the user whether to reload, success raises a state change, and any other
        /// value shows a generic failure tip.
        /// </summary>
        private void OnSampleFlowControlRequestShiftState(object sender, ShiftStateArgs e)
        {
            if (this.sampleModel.IsEditing)
            {
                this.sampleModel.EndEdit(true);
            }
           
            var opResult = this.sampleModel.ShiftAuditMethod(e.TargetState);
            if (OperateResult.NotExist == opResult)
            {
                MRMessageBox.Show(ResManager.GetStrOrId("IDS_NOTE_SAMPLE_WAS_DELETED"),ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
                this.sampleModel.RaiseRefreshSampleCollection();
            }
            else if (OperateResult.IsEditting == opResult)
            {
                MRMsgTipsHelp.Instance.ShowTipsAtCursor("IDS_NOTE_SAMPLE_EDITTING");
            }
            else if (OperateResult.InvalidSample == opResult)
            {
                MRMsgTipsHelp.Instance.ShowTipsAtCursor("IDS_INVALID_NOT_SUPPORT_MICRO_AUDIT");
            }
            else if (OperateResult.OutOfDate == opResult)
            {
                var dialogResult = MRMessageBox.Show(ResManager.GetStrOrId("IDS_ERROR_NOT_NEW_NOTE"),
                ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (DialogResult.Yes == dialogResult)
                {
                    this.sampleModel.ReFreshViewModel();
                }
            }
            else if (OperateResult.True == opResult)
            {
                 this.sampleModel.RaiseSampleStateChanged(); 
            }
            else
            {
                MRMsgTipsHelp.Instance.ShowTipsAtCursor("IDS_FAIL");
            }
        }

        #endregion

        #region OnSampleOptInfoChanged

        /// <summary>
        /// Forwards the operation text and its error flag straight to the flow control.
        /// </summary>
        void OnSampleOptInfoChanged(object sender, StringEventArgs e)
        {
            this.sampleFlowControl.RefreshSampleOptInfo(e.Info, e.Error);
        }
        #endregion

        /// <summary>
        /// This reloads the view model whether or not the panel is active.
        /// </summary>
        private void OnSampleStateChanged(object sender, EventArgs e)
        {
            if (this.sampleModel != null)
            {
                this.sampleModel.ReFreshViewModel();
            }
        }

        /// <summary>
        /// Only the active panel redraws. An inactive one refreshes through DirectRefresh when it
        /// is entered.
        /// </summary>
        private void OnSampleModelChanged(object sender, EventArgs e)
        {
            if (this.Isactive )
            {
                this.ParamResult.RefreshParams();
                this.ReFreshData();
            }
        }

        /// <summary>
        /// The text values default to empty strings, so a missing model or view model clears the
        /// remark and prompt boxes instead of leaving stale text. The remark box receives the
        /// joined remarks, despite the variable name.
        /// </summary>
        private void ReFreshData()
        {
            var patientInfoMsg = string.Empty;
            var specialistPrompt = string.Empty;
            if (this.sampleModel != null && this.sampleModel.ViewModel != null)
            {
                var vm = this.sampleModel.ViewModel;
                patientInfoMsg = UIHelper.JoinRemarksWithTitle(this.GetRemarksOnShow());
                specialistPrompt = UIHelper.GetSpecialistPrompt(vm);
            }
            
            this.UpdatePatientInfo();
            this.UpdateRemark(patientInfoMsg);
            this.UpdateSpecialistPrompt(specialistPrompt);

            this.UpdateGraphic();

            this.UpdateAlert();

            var optInfo = string.Empty;
            SampleOperaterModel operaterModel = null;
            if (this.sampleModel != null && this.sampleModel.ViewModel != null)
            {
                operaterModel = this.sampleModel.ViewModel.SampleOperateModel;
                optInfo = SampleOptInfoHelper.GetSampleOptInfo(operaterModel);
            }
            // Without an operator model, the error flag passed is false and the info text is
            // empty.
            this.sampleFlowControl.RefreshSampleOptInfo(optInfo, operaterModel == null ? false : operaterModel.HasErrorRunState);

            // The route model is reloaded before its text is rebuilt. Without a route model, the
            // rule record and flow control are left as they are.
            if (this.routeModel != null)
            {
                this.routeModel.RefreshRouteDataModel();
                this.RefreshRouteModel();
            }
        }

        /// <summary>
        /// The keys are only report types that appear in both RemarkReportTypes and the sample's
        /// reports; for example, served X and Y with sample Y and Z gives just Y. With no view
        /// model, the result is an empty dictionary.
        /// </summary>
        private Dictionary<ReportType, string> GetRemarksOnShow()
        {
            var vm = this.sampleModel == null ? null : this.sampleModel.ViewModel;
            if (vm == null)
            {
                return new Dictionary<ReportType, string>();
            }

            var reportTypes = this.sampleModel.ViewModel.Reports != null 
                ? this.sampleModel.ViewModel.Reports.Select(r => r.Type).ToList() : new List<ReportType>();

            // 首先判断显示哪些报告的备注:如果没有结果则不显示备注
            var needRemarkReportTypes = this.RemarkReportTypes.Intersect(reportTypes).ToList();
            var remarks = new Dictionary<ReportType, string>();
            foreach (var reportType in needRemarkReportTypes)
            {
                remarks[reportType] = UIHelper.GetShowRemark(reportType, this.sampleModel.ViewModel, this.sampleModel.GetRemark(reportType), true);
            }

            return remarks;
        }

        #endregion Events

        #region Update

        /// <summary>
        /// 病人基本信息
        /// </summary>
        private string GetPatientInfoString()
        {
            // Builds the full patient info text for the current Reports and sample model; the
            // model may be null.
            return UIHelper.GetPatientInfoString(this.Reports, this.sampleModel);
        }

        /// <summary>
        /// Shows the full patient info in a modal window, which has more room than the fixed-height
        /// label.
        /// </summary>
        private void OnbtnExpandPatientInfo_Click(object sender, EventArgs e)
        {
            string patientInfoString = this.GetPatientInfoString();


            using (MsgForm msgForm = new MsgForm(ResManager.GetString("IDS_SAMPLE_INFO_PATIENT_INFO"), patientInfoString))
            {
                msgForm.ShowDialog();
            }
        }

        /// <summary>
        /// Fills the patient label for the current Reports; the sample model may be null after
        /// SetModel(null).
        /// </summary>
        private void UpdatePatientInfo()
        {
            UIHelper.UpdatePatientInfo(Reports, this.lblPatientInfo, this.sampleModel);
        }

        private void UpdateRemark(string remark)
        {
            this.expandBoxRemark.Msg = remark;
        }

        private void UpdateSpecialistPrompt(string specialistPrompt)
        {
            this.expandBoxSpecialistPrompt.Msg = specialistPrompt;
        }

        private void UpdateRuleRecord(string ruleRecord)
        {
            this.expandBoxRecord.Msg = ruleRecord;
        }

        /// <summary>
        /// The flag box becomes empty when there is no view model or when GetCurrentAlarms returns
        /// null.
        /// </summary>
        private void UpdateAlert()
        {
            var vm = this.sampleModel == null ? null : this.sampleModel.ViewModel;
            var warns = vm == null ? null : vm.GetCurrentAlarms(Reports);
            this.expandBoxFlag.Msg = warns == null ? string.Empty : UIHelper.GetAlert(warns);
        }
        #endregion

        #region 绘制分隔条

        /// <summary>
        /// Returns the visible controls directly above and below the splitter. Both stay null when
        /// the splitter is missing (index -1), first (index 0) or last. For example, for [info,
        /// splitter, remark] the index is 1, so up is info and down is remark.
        /// </summary>
        private void VerifyVisbleControls(List<Control> visbleControls, Control splitter, out Control upPanel, out Control downPanel)
        {
            upPanel = null;
            downPanel = null;

            var splitterIndex = visbleControls.IndexOf(splitter);
            if (splitterIndex <= 0 || splitterIndex == visbleControls.Count - 1)
            {
                return;
            }

            upPanel = visbleControls[splitterIndex - 1];
            downPanel = visbleControls[splitterIndex + 1];
        }

        /// <summary>
        /// The visible set is recomputed from config on each moving event. LayoutHelper clamps the
        /// proposed position between the two neighbours, and the clamped value is written back to
        /// e.SplitterPos.
        /// </summary>
        private void mrPatientInfoSplitterLable_SpliterLableMoving(object sender, SplitterLableEventArgs e)
        {
            //得到当前显示的控件

            var viewConfig = ConfigProvider.New<SampleDetailViews>();
            var config = viewConfig.PrepareSampleDetailViewConfig(new ReportListViewConfigTarget(this.Reports));

            var visbleControls = this.GetVisblePatientRegionControls(config.DisplayPatientInfo, config.DisplayNote, config.DisplayRuleRecord);

            Control upPanel, downPanel;
            this.VerifyVisbleControls(visbleControls, this.mrPatientInfoSplitterLable, out upPanel, out downPanel);

            // Moving the splitter does not save anything; the new heights are saved only when the
            // move ends.
            e.SplitterPos = LayoutHelper.AdjustVeritalSplitLable(this.baseInfoSplitterContainer.Panel1, upPanel, downPanel, this.mrPatientInfoSplitterLable, e.SplitterPos);
        }

        private void mrPatientInfoSplitterLable_SpliterLableMoved(object sender, SplitterLableEventArgs e)
        {
            this.PatientRegionSplitterMoved();
        }

        private void mrRecordSplitterLable_SpliterLableMoved(object sender, SplitterLableEventArgs e)
        {
            this.PatientRegionSplitterMoved();
        }

        /// <summary>
        /// Both left-region splitters share this handler. The panel is laid out again with no
        /// preferred sizes, and then the resulting heights of the info box and remark box are
        /// saved.
        /// </summary>
        private void PatientRegionSplitterMoved()
        {
            var viewConfig = ConfigProvider.New<SampleDetailViews>();
            var config = viewConfig.PrepareSampleDetailViewConfig(new ReportListViewConfigTarget(this.Reports));

            this.LayoutPatientRegionPanel(new Dictionary<Control, int>(), config.DisplayPatientInfo, config.DisplayNote, config.DisplayRuleRecord);

            var curConfig = ConfigProvider.ReadConfig<SampleDetailViewLayoutConfig>();
            // LayoutPanel reads these two values back as the info box and remark box heights.
            curConfig.PatientInfoSplitHeight = this.tcpatientBaseInfo.Height;
            curConfig.RuleRecordSplitHeight = this.expandBoxRemark.Height;
            curConfig.UpdateConfig(false);
        }

        private void mrRecordSplitterLable_SpliterLableMoving(object sender, SplitterLableEventArgs e)
        {
            //得到当前显示的控件
            var viewConfig = ConfigProvider.New<SampleDetailViews>();
            var config = viewConfig.PrepareSampleDetailViewConfig(new ReportListViewConfigTarget(this.Reports));

            var visbleControls = this.GetVisblePatientRegionControls(config.DisplayPatientInfo, config.DisplayNote, config.DisplayRuleRecord);

            Control upPanel, downPanel;
            this.VerifyVisbleControls(visbleControls, this.mrRecordSplitterLable, out upPanel, out downPanel);

            e.SplitterPos = LayoutHelper.AdjustVeritalSplitLable(this.baseInfoSplitterContainer.Panel1, upPanel, downPanel, this.mrRecordSplitterLable, e.SplitterPos);
        }

        /// <summary>
        /// The prompt box is laid out as displayed regardless of config, and the new flag box
        /// height is saved as ExpertHintSplitHeight.
        /// </summary>
        private void expertHintSplitter_SpliterLableMoved(object sender, SplitterLableEventArgs e)
        {
            this.LayoutHintRegionPanel(new Dictionary<Control, int>(), true);

            var curSampleConfig = ConfigProvider.ReadConfig<SampleDetailViewLayoutConfig>();
            curSampleConfig.ExpertHintSplitHeight = this.expandBoxFlag.Height;
            curSampleConfig.UpdateConfig(false);
        }

        /// <summary>
        /// The hint splitter always sits between the flag box and the prompt box, so its neighbours
        /// are fixed rather than looked up.
        /// </summary>
        private void expertHintSplitter_SpliterLableMoving(object sender, SplitterLableEventArgs e)
        {
            e.SplitterPos = LayoutHelper.AdjustVeritalSplitLable(this.baseHintPanel, this.expandBoxFlag, this.expandBoxSpecialistPrompt, this.expertHintSplitter, e.SplitterPos);
        }

        /// <summary>
        /// Saves the left panel width after a manual drag; LayoutPanel restores it.
        /// </summary>
        private void baseInfoSplitterContainer_SpliterLableManualMoved(object sender, EventArgs e)
        {
            var curSampleConfig = ConfigProvider.ReadConfig<SampleDetailViewLayoutConfig>();
            curSampleConfig.BaseInfoSplitWidth = this.baseInfoSplitterContainer.SplitterDistance;
            curSampleConfig.UpdateConfig(false);
        }
        #endregion 绘制分隔条

        #region Fields

        /// <summary>
        /// Protected so subclasses can reach the target they were built with.
        /// </summary>
        protected IReportOperateTarget reportTarget;
        private ISampleViewModel sampleModel;
        private IRouteDataViewModel routeModel;
        #endregion

        /// <summary>
        /// The static ConfigUpdated handler is removed even when disposing is false, so
        /// ConfigProvider no longer calls into this panel.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            ConfigProvider.ConfigUpdated -= this.OnViewConfigChanged;
            base.Dispose(disposing);
        }  

        #region 界面设计器窗口

        /// <summary>
        /// Builds the control tree. The main table holds the split container in column 1 and the
        /// 480-pixel flag table in column 3, framed by 8-pixel margins. The flag table places the
        /// graph and hint panel in its upper rows and the flow control in its last row, spanning
        /// all columns.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainTableLayout = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.flagTableLayout = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.graphicCttrl = new LabXpertDmuClient.EditableGraphicCtrl();
            this.sampleFlowControl = new LabXpertDmuClient.SampleFlowControl();
            this.baseHintPanel = new Quavito.Hematology.PublicControls.MRPanel();
            this.expandBoxSpecialistPrompt = new LabXpertDmuClient.ExpandBox();
            this.expertHintSplitter = new Quavito.Hematology.PublicControls.MRSpliterLable();
            this.expandBoxFlag = new LabXpertDmuClient.ExpandBox();
            this.baseInfoSplitterContainer = new LabXpertDmuClient.LabXpertSplitContainer();
            this.tcpatientBaseInfo = new Quavito.Hematology.CustomControls.TitleContainer();
            this.lblPatientInfo = new LabXpertDmuClient.TitleLabel();
            this.btnExpandPatientInfo = new LabXpertDmuClient.CommandMenuItem();
            this.expandBoxRecord = new LabXpertDmuClient.ExpandBox();
            this.mrRecordSplitterLable = new Quavito.Hematology.PublicControls.MRSpliterLable();
            this.expandBoxRemark = new LabXpertDmuClient.ExpandBox();
            this.mrPatientInfoSplitterLable = new Quavito.Hematology.PublicControls.MRSpliterLable();
            this.mainTableLayout.SuspendLayout();
            this.flagTableLayout.SuspendLayout();
            this.baseHintPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.baseInfoSplitterContainer)).BeginInit();
            this.baseInfoSplitterContainer.Panel1.SuspendLayout();
            this.baseInfoSplitterContainer.SuspendLayout();
            this.tcpatientBaseInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainTableLayout
            // 
            this.mainTableLayout.ColumnCount = 5;
            this.mainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.mainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.mainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 480F));
            this.mainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.mainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mainTableLayout.Controls.Add(this.flagTableLayout, 3, 1);
            this.mainTableLayout.Controls.Add(this.baseInfoSplitterContainer, 1, 1);
            this.mainTableLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTableLayout.Location = new System.Drawing.Point(0, 0);
            this.mainTableLayout.Margin = new System.Windows.Forms.Padding(0);
            this.mainTableLayout.Name = "mainTableLayout";
            this.mainTableLayout.RowCount = 3;
            this.mainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.mainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 7F));
            this.mainTableLayout.Size = new System.Drawing.Size(1069, 820);
            this.mainTableLayout.TabIndex = 4;
            // 
            // flagTableLayout
            // 
            this.flagTableLayout.ColumnCount = 5;
            this.flagTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 156F));
            this.flagTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.flagTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 156F));
            this.flagTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.flagTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.flagTableLayout.Controls.Add(this.graphicCttrl, 0, 0);
            this.flagTableLayout.Controls.Add(this.sampleFlowControl, 0, 8);
            this.flagTableLayout.Controls.Add(this.baseHintPanel, 4, 0);
            this.flagTableLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flagTableLayout.Location = new System.Drawing.Point(581, 8);
            this.flagTableLayout.Margin = new System.Windows.Forms.Padding(0);
            this.flagTableLayout.Name = "flagTableLayout";
            this.flagTableLayout.RowCount = 9;
            this.flagTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.flagTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.flagTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 105F));
            this.flagTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.flagTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 67F));
            this.flagTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.flagTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 180F));
            this.flagTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.flagTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 286F));
            this.flagTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.flagTableLayout.Size = new System.Drawing.Size(480, 805);
            this.flagTableLayout.TabIndex = 4;
            // 
            // graphicCttrl
            // 
            this.graphicCttrl.BackColor = System.Drawing.Color.Transparent;
            this.flagTableLayout.SetColumnSpan(this.graphicCttrl, 3);
            this.graphicCttrl.Location = new System.Drawing.Point(0, 0);
            this.graphicCttrl.Margin = new System.Windows.Forms.Padding(0);
            this.graphicCttrl.MaximumSize = new System.Drawing.Size(316, 755);
            this.graphicCttrl.MinimumSize = new System.Drawing.Size(316, 510);
            this.graphicCttrl.Name = "graphicCttrl";
            this.flagTableLayout.SetRowSpan(this.graphicCttrl, 7);
            this.graphicCttrl.Size = new System.Drawing.Size(316, 755);
            this.graphicCttrl.TabIndex = 10;
            // 
            // sampleFlowControl
            // 
            this.flagTableLayout.SetColumnSpan(this.sampleFlowControl, 5);
            this.sampleFlowControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sampleFlowControl.Location = new System.Drawing.Point(0, 519);
            this.sampleFlowControl.Margin = new System.Windows.Forms.Padding(0);
            this.sampleFlowControl.Name = "sampleFlowControl";
            this.sampleFlowControl.Size = new System.Drawing.Size(480, 286);
            this.sampleFlowControl.TabIndex = 9;
            // 
            // baseHintPanel
            // 
            this.baseHintPanel.Controls.Add(this.expandBoxSpecialistPrompt);
            this.baseHintPanel.Controls.Add(this.expertHintSplitter);
            this.baseHintPanel.Controls.Add(this.expandBoxFlag);
            this.baseHintPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.baseHintPanel.Location = new System.Drawing.Point(322, 0);
            this.baseHintPanel.Margin = new System.Windows.Forms.Padding(0);
            this.baseHintPanel.Name = "baseHintPanel";
            this.flagTableLayout.SetRowSpan(this.baseHintPanel, 7);
            this.baseHintPanel.Size = new System.Drawing.Size(158, 511);
            this.baseHintPanel.TabIndex = 11;
            // 
            // expandBoxSpecialistPrompt
            // 
            this.expandBoxSpecialistPrompt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.expandBoxSpecialistPrompt.BackColor = System.Drawing.Color.Transparent;
            this.expandBoxSpecialistPrompt.IsShowEdit = false;
            this.expandBoxSpecialistPrompt.Location = new System.Drawing.Point(0, 256);
            this.expandBoxSpecialistPrompt.Margin = new System.Windows.Forms.Padding(0);
            this.expandBoxSpecialistPrompt.Msg = "";
            this.expandBoxSpecialistPrompt.Name = "expandBoxSpecialistPrompt";
            this.expandBoxSpecialistPrompt.Padding = new System.Windows.Forms.Padding(3, 28, 3, 3);
            this.expandBoxSpecialistPrompt.Size = new System.Drawing.Size(158, 255);
            this.expandBoxSpecialistPrompt.TabIndex = 3;
            this.expandBoxSpecialistPrompt.Title = "#专家提示";
            // 
            // expertHintSplitter
            // 
            this.expertHintSplitter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.expertHintSplitter.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.expertHintSplitter.Location = new System.Drawing.Point(0, 248);
            this.expertHintSplitter.MinExtra = 30;
            this.expertHintSplitter.MinSize = 30;
            this.expertHintSplitter.Name = "expertHintSplitter";
            this.expertHintSplitter.Size = new System.Drawing.Size(158, 8);
            this.expertHintSplitter.TabIndex = 2;
            this.expertHintSplitter.SpliterLableMoved += new Quavito.Hematology.PublicControls.MRSpliterLable.SplitterLableEventHandler(this.expertHintSplitter_SpliterLableMoved);
            this.expertHintSplitter.SpliterLableMoving += new Quavito.Hematology.PublicControls.MRSpliterLable.SplitterLableEventHandler(this.expertHintSplitter_SpliterLableMoving);
            // 
            // expandBoxFlag
            // 
            this.expandBoxFlag.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.expandBoxFlag.IsShowEdit = false;
            this.expandBoxFlag.Location = new System.Drawing.Point(0, 0);
            this.expandBoxFlag.Margin = new System.Windows.Forms.Padding(0);
            this.expandBoxFlag.Msg = "";
            this.expandBoxFlag.Name = "expandBoxFlag";
            this.expandBoxFlag.Padding = new System.Windows.Forms.Padding(3, 28, 3, 3);
            this.expandBoxFlag.Size = new System.Drawing.Size(158, 248);
            this.expandBoxFlag.TabIndex = 1;
            this.expandBoxFlag.Title = "#Flag";
            // 
            // baseInfoSplitterContainer
            // 
            this.baseInfoSplitterContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.baseInfoSplitterContainer.Location = new System.Drawing.Point(8, 8);
            this.baseInfoSplitterContainer.Margin = new System.Windows.Forms.Padding(0);
            this.baseInfoSplitterContainer.Name = "baseInfoSplitterContainer";
            // 
            // baseInfoSplitterContainer.Panel1
            // 
            this.baseInfoSplitterContainer.Panel1.Controls.Add(this.tcpatientBaseInfo);
            this.baseInfoSplitterContainer.Panel1.Controls.Add(this.expandBoxRecord);
            this.baseInfoSplitterContainer.Panel1.Controls.Add(this.mrRecordSplitterLable);
            this.baseInfoSplitterContainer.Panel1.Controls.Add(this.expandBoxRemark);
            this.baseInfoSplitterContainer.Panel1.Controls.Add(this.mrPatientInfoSplitterLable);
            this.baseInfoSplitterContainer.Panel1.Padding = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.baseInfoSplitterContainer.Panel1MinSize = 210;
            this.baseInfoSplitterContainer.Panel2.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.baseInfoSplitterContainer.Panel2MinSize = 210;
            this.baseInfoSplitterContainer.Size = new System.Drawing.Size(565, 805);
            this.baseInfoSplitterContainer.SplitterDistance = 210;
            this.baseInfoSplitterContainer.SplitterWidth = 2;
            this.baseInfoSplitterContainer.TabIndex = 5;
            this.baseInfoSplitterContainer.SpliterLableManualMoved += new System.EventHandler(this.baseInfoSplitterContainer_SpliterLableManualMoved);
            // 
            // tcpatientBaseInfo
            // 
            this.tcpatientBaseInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tcpatientBaseInfo.BackColor = System.Drawing.Color.White;
            this.tcpatientBaseInfo.Controls.Add(this.lblPatientInfo);
            this.tcpatientBaseInfo.Controls.Add(this.btnExpandPatientInfo);
            this.tcpatientBaseInfo.Location = new System.Drawing.Point(0, 0);
            this.tcpatientBaseInfo.Margin = new System.Windows.Forms.Padding(0);
            this.tcpatientBaseInfo.Name = "tcpatientBaseInfo";
            this.tcpatientBaseInfo.Size = new System.Drawing.Size(207, 325);
            this.tcpatientBaseInfo.TabIndex = 6;
            this.tcpatientBaseInfo.Title = "病人简介";
            // 
            // lblPatientInfo
            // 
            this.lblPatientInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblPatientInfo.BackColor = System.Drawing.Color.White;
            this.lblPatientInfo.Identifier = null;
            this.lblPatientInfo.Image = null;
            this.lblPatientInfo.Location = new System.Drawing.Point(1, 26);
            this.lblPatientInfo.Name = "lblPatientInfo";
            this.lblPatientInfo.Padding = new System.Windows.Forms.Padding(5, 10, 5, 5);
            this.lblPatientInfo.PageRepeatPrint = false;
            this.lblPatientInfo.PrintId = null;
            this.lblPatientInfo.Size = new System.Drawing.Size(205, 295);
            this.lblPatientInfo.TabIndex = 2;
            this.lblPatientInfo.Text = "病人信息";
            this.lblPatientInfo.UseMnemonic = false;
            // 
            // btnExpandPatientInfo
            // 
            this.btnExpandPatientInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExpandPatientInfo.AvaiableBackColor = System.Drawing.Color.Transparent;
            this.btnExpandPatientInfo.AvaiableImg = global::LabXpertDmuClient.Properties.Resources.ExpandBox_Available;
            this.btnExpandPatientInfo.BackColor = System.Drawing.Color.Transparent;
            this.btnExpandPatientInfo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnExpandPatientInfo.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(94)))), ((int)(((byte)(133)))));
            this.btnExpandPatientInfo.CheckedForeColor = System.Drawing.Color.White;
            this.btnExpandPatientInfo.FloatBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(230)))), ((int)(((byte)(248)))));
            this.btnExpandPatientInfo.FloatImg = global::LabXpertDmuClient.Properties.Resources.ExpandBox_Float;
            this.btnExpandPatientInfo.FocusBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(206)))), ((int)(((byte)(148)))));
            this.btnExpandPatientInfo.FocusImg = global::LabXpertDmuClient.Properties.Resources.ExpandBox_Focus;
            this.btnExpandPatientInfo.ForeColor = System.Drawing.Color.White;
            this.btnExpandPatientInfo.Identifier = null;
            this.btnExpandPatientInfo.Image = global::LabXpertDmuClient.Properties.Resources.ExpandBox_Available;
            this.btnExpandPatientInfo.InvalidBackColor = System.Drawing.Color.Transparent;
            this.btnExpandPatientInfo.InvalidImg = global::LabXpertDmuClient.Properties.Resources.ExpandBox_Invalid;
            this.btnExpandPatientInfo.Location = new System.Drawing.Point(174, 2);
            this.btnExpandPatientInfo.Margin = new System.Windows.Forms.Padding(0);
            this.btnExpandPatientInfo.MinWith = 0;
            this.btnExpandPatientInfo.Name = "btnExpandPatientInfo";
            this.btnExpandPatientInfo.PageRepeatPrint = false;
            this.btnExpandPatientInfo.PressBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(188)))), ((int)(((byte)(200)))), ((int)(((byte)(216)))));
            this.btnExpandPatientInfo.PressImg = global::LabXpertDmuClient.Properties.Resources.ExpandBox_Press;
            this.btnExpandPatientInfo.PrintId = null;
            this.btnExpandPatientInfo.Size = new System.Drawing.Size(26, 23);
            this.btnExpandPatientInfo.TabIndex = 1;
            this.btnExpandPatientInfo.UnCheckedForeColor = System.Drawing.Color.White;
            this.btnExpandPatientInfo.UseMnemonic = false;
            this.btnExpandPatientInfo.Click += new System.EventHandler(this.OnbtnExpandPatientInfo_Click);
            // 
            // expandBoxRecord
            // 
            this.expandBoxRecord.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.expandBoxRecord.BackColor = System.Drawing.Color.Transparent;
            this.expandBoxRecord.IsShowEdit = false;
            this.expandBoxRecord.Location = new System.Drawing.Point(0, 491);
            this.expandBoxRecord.Margin = new System.Windows.Forms.Padding(0);
            this.expandBoxRecord.Msg = "";
            this.expandBoxRecord.Name = "expandBoxRecord";
            this.expandBoxRecord.Padding = new System.Windows.Forms.Padding(3, 28, 3, 3);
            this.expandBoxRecord.Size = new System.Drawing.Size(207, 314);
            this.expandBoxRecord.TabIndex = 5;
            this.expandBoxRecord.Title = "#规则记录";
            // 
            // mrRecordSplitterLable
            // 
            this.mrRecordSplitterLable.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.mrRecordSplitterLable.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.mrRecordSplitterLable.Location = new System.Drawing.Point(0, 483);
            this.mrRecordSplitterLable.Margin = new System.Windows.Forms.Padding(0);
            this.mrRecordSplitterLable.MinExtra = 30;
            this.mrRecordSplitterLable.MinSize = 30;
            this.mrRecordSplitterLable.Name = "mrRecordSplitterLable";
            this.mrRecordSplitterLable.Size = new System.Drawing.Size(207, 8);
            this.mrRecordSplitterLable.TabIndex = 4;
            this.mrRecordSplitterLable.SpliterLableMoved += new Quavito.Hematology.PublicControls.MRSpliterLable.SplitterLableEventHandler(this.mrRecordSplitterLable_SpliterLableMoved);
            this.mrRecordSplitterLable.SpliterLableMoving += new Quavito.Hematology.PublicControls.MRSpliterLable.SplitterLableEventHandler(this.mrRecordSplitterLable_SpliterLableMoving);
            // 
            // expandBoxRemark
            // 
            this.expandBoxRemark.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.expandBoxRemark.BackColor = System.Drawing.Color.Transparent;
            this.expandBoxRemark.IsShowEdit = false;
            this.expandBoxRemark.Location = new System.Drawing.Point(0, 333);
            this.expandBoxRemark.Margin = new System.Windows.Forms.Padding(0);
            this.expandBoxRemark.Msg = "";
            this.expandBoxRemark.Name = "expandBoxRemark";
            this.expandBoxRemark.Padding = new System.Windows.Forms.Padding(3, 28, 3, 3);
            this.expandBoxRemark.Size = new System.Drawing.Size(207, 150);
            this.expandBoxRemark.TabIndex = 3;
            this.expandBoxRemark.Title = "#备注";
            // 
            // mrPatientInfoSplitterLable
            // 
            this.mrPatientInfoSplitterLable.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.mrPatientInfoSplitterLable.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.mrPatientInfoSplitterLable.Location = new System.Drawing.Point(0, 325);
            this.mrPatientInfoSplitterLable.Margin = new System.Windows.Forms.Padding(0);
            this.mrPatientInfoSplitterLable.MinExtra = 30;
            this.mrPatientInfoSplitterLable.MinSize = 30;
            this.mrPatientInfoSplitterLable.Name = "mrPatientInfoSplitterLable";
            this.mrPatientInfoSplitterLable.Size = new System.Drawing.Size(207, 8);
            this.mrPatientInfoSplitterLable.TabIndex = 2;
            this.mrPatientInfoSplitterLable.SpliterLableMoved += new Quavito.Hematology.PublicControls.MRSpliterLable.SplitterLableEventHandler(this.mrPatientInfoSplitterLable_SpliterLableMoved);
            this.mrPatientInfoSplitterLable.SpliterLableMoving += new Quavito.Hematology.PublicControls.MRSpliterLable.SplitterLableEventHandler(this.mrPatientInfoSplitterLable_SpliterLableMoving);
            // 
            // ReportResultPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.mainTableLayout);
            this.Name = "ReportResultPanel";
            this.Size = new System.Drawing.Size(1069, 820);
            this.mainTableLayout.ResumeLayout(false);
            this.flagTableLayout.ResumeLayout(false);
            this.baseHintPanel.ResumeLayout(false);
            this.baseInfoSplitterContainer.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.baseInfoSplitterContainer)).EndInit();
            this.baseInfoSplitterContainer.ResumeLayout(false);
            this.tcpatientBaseInfo.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Protected so subclasses can change the outer layout.
        /// </summary>
        protected MRTableLayoutPanel mainTableLayout;
        private MRTableLayoutPanel flagTableLayout;
        private SampleFlowControl sampleFlowControl;
        private EditableGraphicCtrl graphicCttrl;
        private MRPanel baseHintPanel;
        private ExpandBox expandBoxSpecialistPrompt;
        private MRSpliterLable expertHintSplitter;
        private ExpandBox expandBoxFlag;
        /// <summary>
        /// Protected because subclasses may place controls in its panels; Panel2 hosts the result
        /// control.
        /// </summary>
        protected LabXpertSplitContainer baseInfoSplitterContainer;
        private ExpandBox expandBoxRecord;
        private MRSpliterLable mrRecordSplitterLable;
        private ExpandBox expandBoxRemark;
        private MRSpliterLable mrPatientInfoSplitterLable;
        #endregion

        private IContainer components;
        /// <summary>
        /// Its title is replaced by LoadCtrlsText, and its height drives the label height in
        /// LayoutPatientRegionPanel.
        /// </summary>
        private TitleContainer tcpatientBaseInfo;
        private TitleLabel lblPatientInfo;
        private CommandMenuItem btnExpandPatientInfo;
    }
}
