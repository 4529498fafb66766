/*
 * Shows one sample's blood routine microscopic check view: patient info, remark, rule history,
 * alarms, expert hint, graphs, parameter results and two child result panels, plus the verifier
 * name and the conclusion checkbox. Data comes in through the two SetModel overloads, and the
 * models' change events call ReFreshData or RefreshRouteModel only while the panel is active.
 * OnEnter does the full refresh for a panel that was inactive. OnAttachApp and OnDetachApp pair
 * the child control subscriptions, while the config handler lives from the constructor to Dispose.
 * Layout is read from display and layout config on every LayoutPanel call, and splitter drags
 * write the resulting sizes back. Remark, verifier and conclusion changes go through the sample
 * model's edit state, and the conclusion is submitted on its own when no edit is open.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Linq;
using System.Linq.Expressions;

using Quavito.Hematology.ClientCommonTypes;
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
    /// 结果分析区域
    /// </summary>
    public class MicroCheckResultPanel : ModulePanel
    {
        /// <summary>
        /// 目标关联的报告
        /// </summary>
        protected IReportOperateTarget customizedDetailReportTypes;
        /// <summary>
        /// 样本信息模型
        /// </summary>
        private ISampleViewModel sampleModel;
        /// <summary>
        /// 样本路由信息数据模型
        /// </summary>
        private IRouteDataViewModel routeModel;
        /// <summary>
        /// InitializeComponent must run first because every later line here touches controls it
        /// creates. A null target is accepted and only makes CustomizedDetailReportTypes return an
        /// empty list.
        /// </summary>
        public MicroCheckResultPanel(IReportOperateTarget customizedDetailReportTypes)
        {
            InitializeComponent();
            // MaxLength limits only what the user types or pastes. A name assigned to Text in code
            // is not cut to 20 characters.
            txtVerifier.MaxLength = 20; //上机长度限制
            // The parameter control works on the same blood routine report set that Reports
            // returns, so its edits and this panel's BeginEdit calls cover the same reports.
            paramResult.ReportTarget = SimpleReportOperateTarget.BloodRoutine;
            // Only the reference is stored. CustomizedDetailReportTypes reads target.Reports again
            // on each access, so layout and flow control always use what the target holds at that
            // moment.
            this.customizedDetailReportTypes = customizedDetailReportTypes;
            // ConfigProvider keeps this handler until Dispose removes it. The handler may be
            // called off the UI thread and marshals itself back.
            ConfigProvider.ConfigUpdated += OnViewConfigChanged; //仅在面板内部使用

            // Runs after InitializeComponent, which sets IsShowEdit to false, so the remark box
            // shows its edit button at run time.
            expandBoxRemark.IsShowEdit = true;
            // The designer hooks TextChanged, and this adds LostFocus. Typing opens an edit, and
            // leaving the box writes the name into the model.
            txtVerifier.LostFocus += new EventHandler(OnTxtVerifierLostFocus);
            
        }
        /// <summary>
        /// With no target, CustomizedDetailReportTypes is an empty list.
        /// </summary>
        public MicroCheckResultPanel() : this(null) { }
        #region 查看
        /// <summary>
        /// 当前报告类型
        /// </summary>
        private ReportType Report
        {
            get
            {
                // Remark, alarms and graphs in this panel all key on this one report type.
                return ReportType.BloodRoutine; //只有镜检的备注查看和编辑
            }
        }
        /// <summary>
        /// 关联的报告
        /// </summary>
        public List<ReportType> Reports
        {
            // Passed to BeginEdit by the remark, verifier and flow handlers and to the patient
            // info helpers. The remark, alarm and graph lookups use the narrower Report instead.
            get
            {
                // Edits are opened over the whole blood routine set, which is wider than Report.
                return SimpleReportOperateTarget.BloodRoutine.Reports;
            }
        }

        /// <summary>
        /// 定制化的检测报告类型
        /// </summary>
        public List<ReportType> CustomizedDetailReportTypes
        {
            get
            {
                // Null only when the panel was built through the parameterless constructor or was
                // given a null target.
                if (this.customizedDetailReportTypes != null)
                {
                    return this.customizedDetailReportTypes.Reports;
                }
                // Returns a new empty list on each call when no target was given, so changes to it
                // are lost.
                return new List<ReportType>();
            }
        }
        /// <summary>
        /// Replaces the designer's placeholder titles with localised strings. The flow control
        /// loads its own texts last, after the base class.
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            tcpatientBaseInfo.Title = ResManager.GetString("IDS_SAMPLE_INFO_PATIENT_INFO");
            expandBoxRecord.Title = ResManager.GetString("IDS_TITLE_RULE_HISTORY");
            expandBoxFlag.Title = ResManager.GetString("IDS_TITLE_FLAG");
            expandBoxRemark.Title = ResManager.GetString("IDS_REMARK");
            expandBoxSpecialistPrompt.Title = ResManager.GetString("IDS_TITLE_SPECILIST_TIPS");
            // A colon is appended after the localised text.
            lblVerifier.Text = ResManager.GetString("IDS_MICROCHECK_VERIFIER") + ":";
            lblMicroResultConclusion.Text = ResManager.GetString("IDS_PRINT_MICRO_CHECK_CONCLUSION");

            this.sampleFlowControl.LoadCtrlsText();
        }
        /// <summary>
        /// 样本模型
        /// </summary>
        /// <param name="model"></param>
        public void SetModel(ISampleViewModel model)
        {
                       

            // Old handlers are removed before the field is replaced. Without this, the panel would
            // listen to two samples or receive each event twice.
            if (sampleModel != null)
            {
                // Each handler added for a model is removed with the same method group, so the two
                // lists must be kept in step when a handler is added or removed.
                sampleModel.ViewModelChanged -= OnSampleModelChanged;
                sampleModel.SampleOptInfoChanged -= OnSampleOptInfoChanged;


                sampleModel.SampleStateChanged -= this.OnSampleStateChanged;
            }
            sampleModel = model;

            if (model != null)
            {

                // These subscriptions are removed again either here, when another model is set, or
                // in OnDetachApp.
                sampleModel.ViewModelChanged += OnSampleModelChanged;
                sampleModel.SampleOptInfoChanged += OnSampleOptInfoChanged;

                sampleModel.SampleStateChanged += this.OnSampleStateChanged;
            }
            else
            {
                // A null model clears the shown texts at once. A non-null model is shown only on
                // its next change event or when the panel is entered.
                UpdatePatientInfo();
                UpdateRemark();
                UpdateSpecialistPrompt(string.Empty);
            }
            // Child panels receive the model even when it is null.
            paramResult.SetModel(model);
            microWbcPanel.SetModel(model); ;
            morphologyResultPanel.SetModel(model);
        }
        /// <summary>
        /// 路由模型
        /// </summary>
        /// <param name="model"></param>
        public void SetModel(IRouteDataViewModel model)
        {
            // Follows the same swap pattern as the sample model: unhook the old one, store the new
            // one, then hook it.
            if (routeModel != null)
            {
                routeModel.ViewModelChanged -= OnRouteModelChanged;
            }
            routeModel = model;
            if (model != null)
            {
                // Route changes reach RefreshRouteModel only while the panel is active. An
                // inactive panel picks them up through ReFreshData on OnEnter.
                routeModel.ViewModelChanged += OnRouteModelChanged;
            }
            else
            {
                // A null route model clears the rule record text; the flow control is left as it
                // is.
                UpdateRuleRecord(string.Empty);
            }
        }
        /// <summary>
        /// 是否可以离开
        /// </summary>
        /// <returns></returns>
        public override bool CanLeave()
        {
            // ValidateChildren runs first. Because of &&, a failed validation means the child
            // panels' CanLeave is never asked.
            return this.ValidateChildren() && microWbcPanel.CanLeave() && morphologyResultPanel.CanLeave();
        }

        /// <summary>
        /// Hooks the flow control's four requests, the parameter control's percent tip and the
        /// remark edit button. OnDetachApp removes each of them, so every attach must be matched by
        /// a detach or each handler would run twice per event.
        /// </summary>
        protected override void OnAttachApp()
        {
            base.OnAttachApp();
            sampleFlowControl.RequestRefresh += this.OnSampleFlowControlRequestRefresh;
            sampleFlowControl.RequestShiftState += this.OnSampleFlowControlRequestShiftState;
            sampleFlowControl.RequsetShowCriticalComment += OnSampleFlowControlRequsetShowCriticalComment;
            sampleFlowControl.RequestShowReexam += OnSampleFlowControlRequestShowReexam;
            paramResult.NeedTipWbcSeriesPercent += new EventHandler(OnNeedTipWbcSeriesPercent);
            expandBoxRemark.Edit += OnexpandBoxRemark_Edit;
        }
        /// <summary>
        /// Also unhooks the model events, but sampleModel and routeModel keep their values.
        /// OnAttachApp does not resubscribe them, so after a reattach the models stay silent until
        /// SetModel is called again.
        /// </summary>
        protected override void OnDetachApp()
        {
            base.OnDetachApp();

            if (sampleModel != null)
            {
                sampleModel.ViewModelChanged -= OnSampleModelChanged;
                sampleModel.SampleOptInfoChanged -= OnSampleOptInfoChanged;


                sampleModel.SampleStateChanged -= this.OnSampleStateChanged;
            }
            if (routeModel != null)
            {
                routeModel.ViewModelChanged -= OnRouteModelChanged;
            }
            // These four lines mirror the four subscriptions in OnAttachApp, one for one.
            sampleFlowControl.RequestRefresh -= this.OnSampleFlowControlRequestRefresh;
            sampleFlowControl.RequestShiftState -= this.OnSampleFlowControlRequestShiftState;
            sampleFlowControl.RequsetShowCriticalComment -= OnSampleFlowControlRequsetShowCriticalComment;
            sampleFlowControl.RequestShowReexam -= OnSampleFlowControlRequestShowReexam;
            // Removing a newly created delegate works because delegates compare equal when their
            // target and method match.
            paramResult.NeedTipWbcSeriesPercent -= new EventHandler(OnNeedTipWbcSeriesPercent);
            expandBoxRemark.Edit -= OnexpandBoxRemark_Edit;

            // Child panels drop their own event subscriptions when this panel is detached.
            microWbcPanel.UnRegisterEvents();
            morphologyResultPanel.UnRegisterEvents();
        }
        /// <summary>
        /// Entering is where a model that was set or changed while the panel was inactive first
        /// gets shown, because the change handlers skip all work when Isactive is false.
        /// </summary>
        protected override void OnEnter()
        {
            base.OnEnter();
            // Parameters are refreshed before the data, and layout is applied last from the
            // current config.
            paramResult.RefreshParams();
            this.ReFreshData();
            this.LayoutPanel();
        }
        /// <summary>
        /// 显示项目变化
        /// </summary>
        private void OnViewConfigChanged(Object sender, ConfigEventArgs e)
        {
            // Re-posts the call to the UI thread and returns, so the layout code below only runs
            // there. BeginInvoke does not wait for it to finish.
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<ConfigEventArgs>(OnViewConfigChanged), sender, e);
                return;
            }
            // Both casts use as, so a config of an unrelated type leaves both null. For example, a
            // layout config update sets layoutConfig and leaves view null, and that still leads to
            // a relayout.
            SampleDetailViews view = e.ConfigData as SampleDetailViews;
            SampleDetailViewLayoutConfig layoutConfig = e.ConfigData as SampleDetailViewLayoutConfig;
            // Only the display and layout config types trigger a relayout; other config updates
            // are ignored.
            if (view == null && layoutConfig == null)
            {
                return;
            }
            this.LayoutPanel();
        }

        /// <summary>
        /// Shows each control in allControls that also appears in visbleControls and hides the
        /// rest. Controls that appear only in visbleControls are left as they are.
        /// </summary>
        private void HideShowControl(List<Control> allControls, List<Control> visbleControls)
        {
            foreach (Control ctrl in allControls)
            {
                if (visbleControls.Contains(ctrl))
                {
                    ctrl.Show();
                }
                else
                {
                    ctrl.Hide();
                }
            }
        }

        /// <summary>
        /// Sets visibility for the left-pane controls, then stacks the visible ones in Panel1 using
        /// the given heights. The size map may be empty, as it is when PatientRegionSplitterMoved
        /// calls this.
        /// </summary>
        private void LayoutPatientRegionPanel(Dictionary<Control, int> patientRegionCtrlSizesList,
            bool patientInfoDisplay, bool noteDisplay,
            bool ruleRecordDisplay)
        {
            List<Control> allCrtls = GetVisblePatientRegionControls(patientInfoDisplay, noteDisplay, ruleRecordDisplay);
            LayoutHelper.LayoutVeritalSplitLablePanel(baseInfoSplitterContainer.Panel1, allCrtls,
                patientRegionCtrlSizesList);
            // Leaves 30 pixels for the container's title, and Math.Max keeps the height from going
            // negative. A 325-pixel container gives 295; a 20-pixel one gives 0.
            lblPatientInfo.Height = Math.Max(0, tcpatientBaseInfo.Height - 30);
        }

        /// <summary>
        /// Besides returning the visible list, this also shows and hides the controls. The splitter
        /// Moving handlers call it only to get the list, and they change visibility as a side
        /// effect.
        /// </summary>
        private List<Control> GetVisblePatientRegionControls(bool patientInfoDisplay,
           bool noteDisplay, bool ruleRecordDisplay)
        {
            // List order is the top-to-bottom order of the left pane. The splitters have no entry
            // in the display map; LayoutHelper.GetVisibleCtrls decides them from this list.
            List<Control> patientRegionCtrlList = new List<Control>() 
            { tcpatientBaseInfo, mrPatientInfoSplitterLable,
              expandBoxRemark, mrRecordSplitterLable, expandBoxRecord };

            // Only the three boxes carry flags. The two splitters depend on the display flags only
            // through GetVisibleCtrls.
            Dictionary<Control, bool> patientRegionCtrlDisplayList = new Dictionary<Control, bool>()
            { { tcpatientBaseInfo, patientInfoDisplay }, 
              { expandBoxRemark, noteDisplay }, 
              { expandBoxRecord, ruleRecordDisplay }};

            // The result keeps the order of patientRegionCtrlList. VerifyVisbleControls depends on
            // that order to find a splitter's neighbours.
            List<Control> visbleCrtls = LayoutHelper.GetVisibleCtrls(patientRegionCtrlList, patientRegionCtrlDisplayList);

            HideShowControl(patientRegionCtrlList, visbleCrtls);

            return visbleCrtls;
        }

        /// <summary>
        /// Lays out the right-hand hint column: flag box on top, splitter, then the expert hint
        /// box. Only the expert hint's visibility comes from the caller.
        /// </summary>
        private void LayoutHintRegionPanel(Dictionary<Control, int> hintRegionCtrlSizesList,
            bool expertHintDisplay)
        {

            List<Control> hintRegionCtrlList = new List<Control>() 
            { expandBoxFlag,  expertHintSplitter, expandBoxSpecialistPrompt};

            // The flag box is fixed to true, so alarms are never hidden by config. Only the expert
            // hint and, through GetVisibleCtrls, its splitter can disappear.
            Dictionary<Control, bool> hintRegionCtrlDisplayList = new Dictionary<Control, bool>()
            { { expandBoxFlag, true }, { expandBoxSpecialistPrompt, expertHintDisplay }};

            List<Control> visbleCrtls = LayoutHelper.GetVisibleCtrls(hintRegionCtrlList, hintRegionCtrlDisplayList);

            HideShowControl(hintRegionCtrlList, visbleCrtls);
            LayoutHelper.LayoutVeritalSplitLablePanel(baseHintPanel, visbleCrtls, hintRegionCtrlSizesList);
        }



        /// <summary>
        /// Fetches display flags and stored sizes through ConfigProvider on each call instead of
        /// caching them. It runs from OnEnter, on config updates and on any outside call.
        /// </summary>
        public void LayoutPanel()
        {
            // Display flags are prepared for the customised report types. Without a target that is
            // an empty list, which is wrapped the same way.
            SampleDetailViews sampleDetailViews = ConfigProvider.New<SampleDetailViews>();
            SampleDetailViewDisplayConfig sampleDetailViewDisplayConfig =
                sampleDetailViews.PrepareSampleDetailViewConfig(
                new ReportListViewConfigTarget(CustomizedDetailReportTypes));

            //病人的控件显示
            bool patientInfoDisplay = sampleDetailViewDisplayConfig.DisplayPatientInfo;
            bool noteDisplay = sampleDetailViewDisplayConfig.DisplayNote;
            bool expertHintDisplay = sampleDetailViewDisplayConfig.DisplayExpertHint;
            bool ruleRecordDisplay = sampleDetailViewDisplayConfig.DisplayRuleRecord;



            // Four stored sizes: the patient info height and the remark height for the left pane,
            // the flag box height for the hint column, and the left pane's width.
            SampleDetailViewLayoutConfig layoutConfig = ConfigProvider.New<SampleDetailViewLayoutConfig>();
            int patientInfoSplitHeight = layoutConfig.PatientInfoSplitHeight;
            int ruleRecordSplitHeight = layoutConfig.RuleRecordSplitHeight;
            int expertHintSplitHeight = layoutConfig.ExpertHintSplitHeight;
            int baseInfoSplitWidth = layoutConfig.BaseInfoSplitWidth;

            // Applied on every layout, so a width saved by dragging the splitter is restored here.
            this.baseInfoSplitterContainer.SplitterDistance = baseInfoSplitWidth;

            //病人基本信息以及备注等控件
            if (!patientInfoDisplay && !noteDisplay && !ruleRecordDisplay)
            {
                // With none of the three boxes shown, the left pane is collapsed and the right
                // pane loses its left padding.
                this.baseInfoSplitterContainer.Panel1Collapsed = true;
                this.baseInfoSplitterContainer.Panel2.Padding = new Padding(0);
            }
            else
            {
                // Restores the 3-pixel left padding from the designer when the left pane comes
                // back after being collapsed.
                this.baseInfoSplitterContainer.Panel1Collapsed = false;
                this.baseInfoSplitterContainer.Panel2.Padding = new Padding(3, 0, 0, 0);
                // The remark box height is stored under RuleRecordSplitHeight.
                // PatientRegionSplitterMoved saves it back under the same key.
                Dictionary<Control, int> patientRegionCtrlSizesList = new Dictionary<Control, int>()
                {
                    { tcpatientBaseInfo, patientInfoSplitHeight},
                    { expandBoxRemark, ruleRecordSplitHeight}
                }; LayoutPatientRegionPanel(patientRegionCtrlSizesList, 
                    patientInfoDisplay, noteDisplay, ruleRecordDisplay);
            }

            //警报与专家提示
            Dictionary<Control, int> hintRegionCtrlSizesList = new Dictionary<Control, int>()
                {
                    { expandBoxFlag, expertHintSplitHeight}
                }; LayoutHintRegionPanel(hintRegionCtrlSizesList, expertHintDisplay);
            // Refresh invalidates and repaints at once, so moved, hidden and resized controls are
            // drawn together instead of on the next paint message.
            this.Refresh();
        }

        /// <summary>
        /// Raised by the parameter result control. The tip itself is shown by that control; this
        /// panel only decides whether the tip runs now.
        /// </summary>
        private void OnNeedTipWbcSeriesPercent(object sender, EventArgs e)
        {
            // Model events are ignored while the panel is inactive; OnEnter refreshes everything
            // when it becomes active again.
            if (base.Isactive)
                paramResult.TipWbcSeriesPercent();
        }
        #endregion
        #region 编辑
        /// <summary>
        /// The remark is changed only after three checks in order: a loaded sample, a report of
        /// type Report on that sample, and an edit that is already open or can be opened. If any
        /// check fails, the handler returns silently without touching the remark.
        /// </summary>
        private void OnexpandBoxRemark_Edit(object sender, EventArgs e)
        {
            if (sampleModel == null || sampleModel.ViewModel == null)
            {
                return;
            }

            // The remark can be edited only when the sample carries a MicroCheck report.
            if (this.GetRemarkSupportReportTypes().Count <= 0)
            {
                return;
            }

            // Reuses an open edit; otherwise opens one covering all blood routine reports, and
            // gives up if that fails.
            if (!sampleModel.IsEditing && !sampleModel.BeginEdit(this.Reports))
            {
                return;
            }
            // The dialog is built for the single Report type, so it edits exactly one remark even
            // though the edit was opened over all of Reports.
            using (EditRemarkForm remarkForm = new EditRemarkForm(new List<ReportType> { this.Report }))
            {
                // Preloads the stored remark so the dialog starts with it.
                remarkForm.RemarksData[this.Report] = sampleModel.GetRemark(this.Report);
                // Cancel leaves both the model and the box unchanged. An edit opened above is not
                // ended here and stays open whichever button is pressed.
                if (remarkForm.ShowDialog(this) == DialogResult.OK)
                {
                    // If the dialog no longer holds the key, an empty string is stored, which
                    // blanks the remark.
                    string txt = remarkForm.RemarksData.ContainsKey(this.Report) ?
                        remarkForm.RemarksData[this.Report] : System.String.Empty; //用户不填写而直接提交的话，为空
                    // The remark goes into the model's remark map, and the box text is rebuilt
                    // from it at once.
                    sampleModel.ReportRemarks[this.Report] = txt;
                    this.expandBoxRemark.Msg = UIHelper.GetShowRemark(this.Report, sampleModel.ViewModel, txt, true);
                }
            }
        }
        /// <summary>
        /// Expects sampleModel and its ViewModel to be non-null, which the only caller checks
        /// first. Example: reports of types [BloodRoutine, BloodRoutine, X] give [BloodRoutine]
        /// because Intersect also drops duplicates. Reports that are null or hold no BloodRoutine
        /// give an empty list.
        /// </summary>
        private List<ReportType> GetRemarkSupportReportTypes()
        {
            List<ReportType> supportReportTypes = sampleModel.ViewModel.Reports != null
                ? sampleModel.ViewModel.Reports.Select(r=>r.Type).ToList()
                : new List<ReportType>();
            // Intersecting with the single report type leaves either an empty list or just
            // MicroCheck.
            return supportReportTypes.Intersect(new List<ReportType>() { Report }).ToList();
        }

        //查看严重警报
        private void OnSampleFlowControlRequsetShowCriticalComment(object sender, EventArgs e)
        {
            if (sampleModel == null || sampleModel.ViewModel == null)
            {
                return;
            }
            // An open edit is ended before the dialog opens. If ending it fails, the dialog is not
            // shown.
            if (sampleModel.IsEditing && !sampleModel.EndEdit(true))
            {
                return;
            }
            // Nothing is refreshed after the dialog closes. Any change it makes must reach this
            // panel through the model's events.
            using (EditCriticalCommentForm criticalCommentForm = new EditCriticalCommentForm(sampleModel))
            {

                criticalCommentForm.ShowDialog(this);
            }
        }
        /// <summary>
        /// 样本复查请求
        /// </summary>       
        private void OnSampleFlowControlRequestShowReexam(object sender, EventArgs e)
        {
            if (sampleModel == null || sampleModel.ViewModel == null)
            {
                return;
            }
            // Same rule as the critical comment dialog: an open edit must end first.
            if (sampleModel.IsEditing && !sampleModel.EndEdit(true))
            {
                return;
            }
            // Like the critical comment dialog, it gets the whole sample model and is followed by
            // no refresh here.
            using (ManualReexamForm manualReexamForm = new ManualReexamForm(sampleModel))
            {
                manualReexamForm.ShowDialog(this);
            }
        }
        #endregion

        #region Model信息更新
        /// <summary>
        /// Ignored while inactive, the same rule as the other model handlers.
        /// </summary>
        private void OnRouteModelChanged(object sender, EventArgs e)
        {
            if (base.Isactive)
                RefreshRouteModel();
        }

        /// <summary>
        /// Rewrites the rule record in all three cases. With both route and sample loaded, the flow
        /// control gets fresh data. With a route but no sample, only a log entry is written and the
        /// flow control keeps its old state. With no route, the flow control is cleared and the
        /// record text is empty.
        /// </summary>
        private void RefreshRouteModel()
        {
            StringBuilder builder = new StringBuilder();
            if (routeModel != null && routeModel.ViewModel != null)
            {
                RouteDataModel routeDataModel = routeModel.ViewModel;
                builder.Append(UIHelper.FormatRouteRuleHistory(routeDataModel));
                if (sampleModel != null && sampleModel.ViewModel != null)
                {
                    // The flow control is put in manual mode only when the customised report types
                    // include MicroCheck.
                    bool isMaual = CustomizedDetailReportTypes.Contains(ReportType.BloodRoutine);
                    // The second argument and the later ones come from the sample, not the route,
                    // so this call depends on sample data already being loaded. CriticalCommet is
                    // dereferenced without a check, so it must be set on any loaded sample.
                    this.sampleFlowControl.SetDatas(routeDataModel.Action, sampleModel.ViewModel.SampleState,
                                                    isMaual, sampleModel.ViewModel.AllowShiftAuditWay, sampleModel.ViewModel.CriticalCommet.CriticalTag, sampleModel.ViewModel.ReexamGroups, sampleModel.ViewModel.CanReexamCmd, ItemType.Blood);
                }
                else
                {
                    //样本模型为空但仍有路由时，记录日志以便排查
                    GenericLogger<TraceLogger>.RecordInfo("MicroCheckResultPanel RefreshRouteModel.Delete : (this.sampleModel == null || this.sampleModel.ViewModel == null )" );


                }
            }
            else
            {
                // With no route data, the flow control is cleared and the rule record gets empty
                // text.
                this.sampleFlowControl.ClearDatas();
            }
            UpdateRuleRecord(builder.ToString());
        }

        /// <summary>
        /// This is the only model handler that runs even while the panel is inactive. It asks the
        /// model to reload and nothing else.
        /// </summary>
        private void OnSampleStateChanged(object sender, EventArgs e)
        {
            if (sampleModel != null)
            {
                sampleModel.ReFreshViewModel();
            }
        }

        /// <summary>
        /// Rebuilds the data before the parameters, the reverse of the order used in OnEnter.
        /// </summary>
        private void OnSampleModelChanged(object sender, EventArgs e)
        {
            if (base.Isactive)
            {
                ReFreshData();
                paramResult.RefreshParams();
            }
        }

        /// <summary>
        /// Rebuilds every shown text in a fixed order: patient info, verifier, remark, expert hint,
        /// graphs, alarms and operator info, then route data last.
        /// </summary>
        private void ReFreshData()
        {
            StringBuilder builder = new StringBuilder();
            string specialistPrompt = string.Empty;
            // The expert hint stays empty when there is no sample.
            if (sampleModel != null && sampleModel.ViewModel != null)
            {
                var sampleModelDto = sampleModel.ViewModel;
                specialistPrompt = UIHelper.GetSpecialistPrompt(sampleModelDto);

            }
            UpdatePatientInfo();
            // This may change the conclusion checkbox. Its CheckedChanged handler can then submit
            // the conclusion and reload the model while this refresh is still running.
            UpdateMicroCheckVerifyInfo();
            UpdateRemark();
            UpdateSpecialistPrompt(specialistPrompt);
            UpdateGraphic();
            UpdateAlert();
            // Without a loaded sample, the operator text stays empty and the error flag is false.
            string _optInfo = string.Empty;
            SampleOperaterModel _sampleOperater = null;
            if (sampleModel != null && sampleModel.ViewModel != null)
            {
                _sampleOperater = sampleModel.ViewModel.SampleOperateModel;
                _optInfo = SampleOptInfoHelper.GetSampleOptInfo(_sampleOperater);               
            }
            // The error flag is false when there is no operator model.
            this.sampleFlowControl.RefreshSampleOptInfo(_optInfo, _sampleOperater != null && _sampleOperater.HasErrorRunState);
            // Route data is refreshed after the sample data because RefreshRouteModel also reads
            // the sample's state for the flow control.
            if (routeModel != null)
            {
                // RefreshRouteDataModel runs before RefreshRouteModel reads routeModel.ViewModel.
                // A null route model skips both, so the flow control keeps whatever it showed
                // before.
                routeModel.RefreshRouteDataModel();
                RefreshRouteModel();
            }
        }

       

        /// <summary>
        /// Used only by the expand button. The label in the panel is filled through
        /// UIHelper.UpdatePatientInfo instead.
        /// </summary>
        private string GetPatientInfoString()
        {
            return UIHelper.GetPatientInfoString(this.Reports, this.sampleModel);
        }

        /// <summary>
        /// Shows the full patient text in a modal box opened without an owner, unlike the other
        /// dialogs here, which pass this.
        /// </summary>
        private void OnbtnExpandPatientInfo_Click(object sender, EventArgs e)
        {
            string infoMsg = this.GetPatientInfoString();
            using (MsgForm _MsgForm = new MsgForm(ResManager.GetString("IDS_SAMPLE_INFO_PATIENT_INFO"), infoMsg))
            {
                _MsgForm.ShowDialog();
            }
        }


        /// <summary>
        /// 更新病人信息
        /// </summary>
        private void UpdatePatientInfo()
        {

            // The helper writes into lblPatientInfo directly and receives sampleModel even when it
            // is null, as happens after SetModel(null).
            UIHelper.UpdatePatientInfo(this.Reports, this.lblPatientInfo, sampleModel);
        }

        private void UpdateMicroCheckVerifyInfo()
        {
            UIHelper.UpdateMicroCheckVerifyInfo(this.txtVerifier, sampleModel);
            // Assigning Checked raises CheckedChanged only when the value actually changes. That
            // handler submits the conclusion whenever no edit is open. When the test has no verify
            // info, the checkbox keeps whatever value it had before.
            if (this.sampleModel != null && this.sampleModel.ViewModel != null && this.sampleModel.ViewModel.CurrentTest!=null && this.sampleModel.ViewModel.CurrentTest.MicroCheckVerifyInfo!=null)
                this.chkMicroResultConclusion.Checked = this.sampleModel.ViewModel.CurrentTest.MicroCheckVerifyInfo.MicroCheckConclusion;
        }

        /// <summary>
        /// With no model, a null view model and empty text are passed. With a model, the stored
        /// remark for Report is read through GetRemark. The trailing true matches the call made
        /// after a dialog edit, so both paths format the remark the same way.
        /// </summary>
        private void UpdateRemark()
        {
            this.expandBoxRemark.Msg = UIHelper.GetShowRemark(this.Report, this.sampleModel == null ?
                null : this.sampleModel.ViewModel, this.sampleModel == null ? string.Empty : this.sampleModel.GetRemark(this.Report), true);
        }

        private void UpdateSpecialistPrompt(String specialistPrompt)
        {
            this.expandBoxSpecialistPrompt.Msg = specialistPrompt;
        }

        /// <summary>
        /// Callers pass an empty string to clear the box, as SetModel(null) does.
        /// </summary>
        private void UpdateRuleRecord(String ruleRecord)
        {
            this.expandBoxRecord.Msg = ruleRecord;
        }

        /// <summary>
        /// Takes the text and error flag straight from the event instead of rebuilding them through
        /// SampleOptInfoHelper as ReFreshData does. Unlike the other model handlers, it runs
        /// whether or not the panel is active.
        /// </summary>
        private void OnSampleOptInfoChanged(object sender, StringEventArgs e)
        {
            this.sampleFlowControl.RefreshSampleOptInfo(e.Info, e.Error);
        }

        /// <summary>
        ///  更新直方图，散点图
        /// </summary>
        private void UpdateGraphic()
        {
            // Graphs come from the current test of Report only. Without a sample the test is null,
            // and the graph control still receives the model, which may be null too.
            SampleModelDto viewModel = this.sampleModel == null ? null : this.sampleModel.ViewModel;
            TestModel viewTest = viewModel == null ? null
                : viewModel.GetReportCurrentTest(this.Report);
            this.graphicCttrl.UpdateGraph(viewTest, this.sampleModel);
        }

        /// <summary>
        /// 流程控制中接收到更改状态
        /// </summary>
        private void OnSampleFlowControlRequestShiftState(object sender, ShiftStateArgs e)
        {
            // Any open edit is ended before the audit way is shifted.
            if (this.sampleModel.IsEditing)
            {
                // The result of EndEdit is not checked here, unlike in the dialog handlers, so the
                // audit shift goes ahead either way. sampleModel is used without a null check, so
                // this request must only come while a model is set.
                this.sampleModel.EndEdit(true);
            }
            // The branches below handle NotExist, IsEditting, OutOfDate and True. Any other result
            // falls to the last branch.
            OperateResult nOper = sampleModel.ShiftAuditMethod(e.TargetState);

            // For a deleted sample, a message is shown and the sample list is asked to reload.
            if (OperateResult.NotExist == nOper)
            {
                MRMessageBox.Show(ResManager.GetStrOrId("IDS_NOTE_SAMPLE_WAS_DELETED"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
                // Asks the sample list to reload so the deleted sample disappears from it.
                sampleModel.RaiseRefreshSampleCollection();
            }
            else if (OperateResult.IsEditting == nOper)
            {
                MRMsgTipsHelp.Instance.ShowTipsAtCursor("IDS_NOTE_SAMPLE_EDITTING");
            }
            else if (OperateResult.OutOfDate == nOper)
            {
                // The user is asked first, and the view model is reloaded only on Yes.
                if (DialogResult.Yes == MRMessageBox.Show(ResManager.GetStrOrId("IDS_ERROR_NOT_NEW_NOTE"),
                    ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    // On No, the panel keeps showing the stale view model, and the shift is not
                    // retried.
                    sampleModel.ReFreshViewModel();
                }
            }
            else if (OperateResult.True == nOper)
            {
                sampleModel.RaiseSampleStateChanged();
            }
            else
            {
                // Every result not handled above shows the generic failure tip.
                MRMsgTipsHelp.Instance.ShowTipsAtCursor("IDS_FAIL");
            }
        }
        /// <summary>
        /// 样本状态请求刷新
        /// </summary>       
        private void OnSampleFlowControlRequestRefresh(object sender, EventArgs e)
        {
            // No null check here either: the flow control must not request a refresh before a
            // sample model is set.
            sampleModel.RaiseSampleStateChanged();
        }
        private void UpdateAlert()
        {
            SampleModelDto viewModel = this.sampleModel == null ? null : this.sampleModel.ViewModel;
            // Alarms are limited to the single Report type, not the wider Reports set.
            AbnormalAlert[] viewAlert = viewModel == null ? null
                : viewModel.GetCurrentAlarms(new List<ReportType> { this.Report });
            // With no sample or no alarms, the flag box is emptied.
            this.expandBoxFlag.Msg = viewAlert == null ? string.Empty : UIHelper.GetAlert(viewAlert);
        }

        /// <summary>
        /// Finds the visible controls directly above and below a splitter. Both outputs stay null
        /// when the splitter is absent (IndexOf gives -1), first or last. Example: for [patient
        /// info, splitter, remark] the splitter is at index 1, so up is patient info and down is
        /// remark.
        /// </summary>
        private void VerifyVisbleControls(List<Control> visbleControls, Control splitter, out Control upPanel, out Control downPanel)
        {
            upPanel = null;
            downPanel = null;
            int index = visbleControls.IndexOf(splitter);
            if (index <= 0 || index == visbleControls.Count - 1)
            {
                return;
            }
            upPanel = visbleControls[index - 1];
            downPanel = visbleControls[index + 1];
        }


        /// <summary>
        /// Runs while the splitter is dragged. It rebuilds the visible list from the current
        /// display flags, finds the splitter's visible neighbours and lets LayoutHelper replace the
        /// proposed position.
        /// </summary>
        private void mrPatientInfoSplitterLable_SpliterLableMoving(object sender, SplitterLableEventArgs e)
        {
            SampleDetailViews sampleDetailViews = ConfigProvider.New<SampleDetailViews>();
            SampleDetailViewDisplayConfig sampleDetailViewDisplayConfig =
                sampleDetailViews.PrepareSampleDetailViewConfig(
                new ReportListViewConfigTarget(CustomizedDetailReportTypes));

            List<Control> allControls = GetVisblePatientRegionControls(
                sampleDetailViewDisplayConfig.DisplayPatientInfo,
                sampleDetailViewDisplayConfig.DisplayNote,
                sampleDetailViewDisplayConfig.DisplayRuleRecord);
            Control upPanel = null;
            Control downPanel = null;
            // When the splitter is hidden, first or last in the visible list, both neighbours stay
            // null and are passed to LayoutHelper as null.
            VerifyVisbleControls(allControls, mrPatientInfoSplitterLable, out upPanel, out downPanel);
            // The position returned by LayoutHelper replaces the dragged one in the event args.
            e.SplitterPos = LayoutHelper.AdjustVeritalSplitLable(this.baseInfoSplitterContainer.Panel1,
                upPanel, downPanel, mrPatientInfoSplitterLable, e.SplitterPos);


        }

        /// <summary>
        /// Runs once when the drag ends, whereas the Moving handler runs during the drag.
        /// </summary>
        private void mrPatientInfoSplitterLable_SpliterLableMoved(object sender, SplitterLableEventArgs e)
        {
            // Both splitters in the left pane share one save path.
            PatientRegionSplitterMoved();
        }

        private void mrRecordSplitterLable_SpliterLableMoved(object sender, SplitterLableEventArgs e)
        {
            PatientRegionSplitterMoved();
        }

        /// <summary>
        /// Lays out the left pane again, then saves two heights. It reads the layout through
        /// ReadConfig, while LayoutPanel uses New. The height of a hidden box is saved too, taken
        /// from whatever size that control last had.
        /// </summary>
        private void PatientRegionSplitterMoved()
        {
            SampleDetailViews sampleDetailViews = ConfigProvider.New<SampleDetailViews>();
            SampleDetailViewDisplayConfig sampleDetailViewDisplayConfig =
                sampleDetailViews.PrepareSampleDetailViewConfig(
                new ReportListViewConfigTarget(CustomizedDetailReportTypes));
            // Lays out the left pane with an empty size map, then saves the resulting heights of
            // the patient info and remark boxes.
            LayoutPatientRegionPanel(new Dictionary<Control, int>(),
                sampleDetailViewDisplayConfig.DisplayPatientInfo,
                sampleDetailViewDisplayConfig.DisplayNote,
                sampleDetailViewDisplayConfig.DisplayRuleRecord);

            SampleDetailViewLayoutConfig layoutConfig = ConfigProvider.ReadConfig<SampleDetailViewLayoutConfig>();

            // Stored under PatientInfoSplitHeight, which LayoutPanel later maps back to
            // tcpatientBaseInfo.
            layoutConfig.PatientInfoSplitHeight = this.tcpatientBaseInfo.Height;
            layoutConfig.RuleRecordSplitHeight = this.expandBoxRemark.Height;
            layoutConfig.UpdateConfig(false);
        }

        /// <summary>
        /// Mirror of the patient info splitter's Moving handler, using mrRecordSplitterLable as the
        /// splitter.
        /// </summary>
        private void mrRecordSplitterLable_SpliterLableMoving(object sender, SplitterLableEventArgs e)
        {
            SampleDetailViews sampleDetailViews = ConfigProvider.New<SampleDetailViews>();
            SampleDetailViewDisplayConfig sampleDetailViewDisplayConfig =
                sampleDetailViews.PrepareSampleDetailViewConfig(
                new ReportListViewConfigTarget(CustomizedDetailReportTypes));
            List<Control> allControls = GetVisblePatientRegionControls(
               sampleDetailViewDisplayConfig.DisplayPatientInfo,
               sampleDetailViewDisplayConfig.DisplayNote,
               sampleDetailViewDisplayConfig.DisplayRuleRecord);
            Control upPanel = null;
            Control downPanel = null;
            VerifyVisbleControls(allControls, mrRecordSplitterLable, out upPanel, out downPanel);
            e.SplitterPos = LayoutHelper.AdjustVeritalSplitLable(this.baseInfoSplitterContainer.Panel1,
                upPanel, downPanel, mrRecordSplitterLable, e.SplitterPos);
        }

        /// <summary>
        /// Saves only the flag box height. The expert hint box gets whatever space LayoutHelper
        /// leaves below it.
        /// </summary>
        private void expertHintSplitter_SpliterLableMoved(object sender, SplitterLableEventArgs e)
        {

            // Lays out as though the expert hint were shown, without reading the display config,
            // then saves the flag box height.
            LayoutHintRegionPanel(new Dictionary<Control, int>(), true);
            // Reads the config afresh so the other stored sizes are kept when this one value is
            // written back.
            SampleDetailViewLayoutConfig layoutConfig = ConfigProvider.ReadConfig<SampleDetailViewLayoutConfig>();
            layoutConfig.ExpertHintSplitHeight = this.expandBoxFlag.Height;
            layoutConfig.UpdateConfig(false);
        }

        private void expertHintSplitter_SpliterLableMoving(object sender, SplitterLableEventArgs e)
        {
            // The hint splitter is always placed between the flag box above and the expert hint
            // box below.
            e.SplitterPos = LayoutHelper.AdjustVeritalSplitLable(this.baseHintPanel,
                expandBoxFlag, expandBoxSpecialistPrompt, expertHintSplitter, e.SplitterPos);
        }

        /// <summary>
        /// Runs after the left pane's width is dragged. The width is saved at once and is not
        /// changed here.
        /// </summary>
        private void baseInfoSplitterContainer_SpliterLableManualMoved(object sender, EventArgs e)
        {
            SampleDetailViewLayoutConfig layoutConfig = ConfigProvider.ReadConfig<SampleDetailViewLayoutConfig>();
            // Persists the dragged width that LayoutPanel later applies as SplitterDistance.
            layoutConfig.BaseInfoSplitWidth = this.baseInfoSplitterContainer.SplitterDistance;
            layoutConfig.UpdateConfig(false);
        }
        #endregion
        #region 镜检检验者
        /// <summary>
        /// 输入检验者
        /// </summary>
        private void txtVerifier_TextChanged(object sender, EventArgs e)
        {
            if (this.sampleModel == null)
            {
                return;
            }
            // Only a change typed while the box has focus opens an edit, so text set during a
            // refresh leaves the edit state alone. If the edit cannot be opened, the caret is not
            // moved.
            if (this.sampleModel.ViewModel != null && this.sampleModel.ViewModel.CurrentTest != null && this.txtVerifier.Focused
               && !this.sampleModel.IsEditing && !this.sampleModel.BeginEdit(this.Reports))
            {
                // Returns only for a focused box with a current test when no edit could be opened.
                // In every other case, including text set in code while the box has no focus,
                // execution reaches Focus below and moves focus into the box.
                return;
            }
            // Keeps focus in the box and puts the caret after the last character, with nothing
            // selected.
            this.txtVerifier.Focus();
            this.txtVerifier.SelectionLength = 0;
            this.txtVerifier.SelectionStart = this.txtVerifier.TextLength;
        }

        /// <summary>
        /// 失去焦点保存
        /// </summary>  
        private void OnTxtVerifierLostFocus(object sender, EventArgs e)
        {
            // Writing needs the full chain from model to MicroCheckVerifyInfo. Without a loaded
            // test or verify info, leaving the box does nothing.
            if (this.sampleModel == null)
            {
                return;
            }
            // Writes only when the text differs from the stored verifier. Leaving the box
            // unchanged neither opens an edit nor restamps the verify time.
            if (this.sampleModel.ViewModel != null && this.sampleModel.ViewModel.CurrentTest != null
                && this.sampleModel.ViewModel.CurrentTest.MicroCheckVerifyInfo != null
                && this.sampleModel.ViewModel.CurrentTest.MicroCheckVerifyInfo.MicroCheckVerifier != this.txtVerifier.Text)
            {
                // A failed BeginEdit drops the typed name silently. The box keeps showing it until
                // the next refresh.
                if (!this.sampleModel.IsEditing && !this.sampleModel.BeginEdit(this.Reports))
                {
                    return;
                }
                // Nothing is submitted here. The new name stays in the view model while the edit
                // is open.
                this.sampleModel.ViewModel.CurrentTest.MicroCheckVerifyInfo.MicroCheckVerifier = this.txtVerifier.Text;
                // Stamped with the client's local clock each time the verifier name changes.
                this.sampleModel.ViewModel.CurrentTest.MicroCheckVerifyInfo.MicroCheckVerifyTime = DateTime.Now;
            }

        }
        #endregion
        #region 镜检结论
        /// <summary>
        /// 镜检结论
        /// </summary>
        private void chkMicroResultConclusion_CheckedChanged(object sender, EventArgs e)
        {
            // Returns without writing if any link from model to verify info is missing, so the
            // checkbox can then differ from the stored value.
            if (this.sampleModel == null || this.sampleModel.ViewModel == null || this.sampleModel.ViewModel.CurrentTest == null
                || this.sampleModel.ViewModel.CurrentTest.MicroCheckVerifyInfo == null)
                return;
            // The conclusion is written into the model before the edit check. While an edit is
            // open it travels with that edit instead of being submitted on its own.
            this.sampleModel.ViewModel.CurrentTest.MicroCheckVerifyInfo.MicroCheckConclusion = this.chkMicroResultConclusion.Checked;
            //刷数据时Checked变化也会触发事件，只在非编辑状态下单独提交镜检结论

            if (!this.sampleModel.IsEditing)
            {
                // Outside an edit, the conclusion is submitted alone and the service-side object
                // for this sample is released. The view model is then reloaded so the panel shows
                // the stored state.
                this.sampleModel.EditMicroCheckVerifyInfo();
                //数据对像释放
                ClientServiceOP.Instance.SampleManagerService.EndEdit(this.sampleModel.ViewModel.Identifier);
                // Reloads from the model, so a refresh can set Checked again. That re-enters this
                // handler only if the stored value differs from the box.
                this.sampleModel.ReFreshViewModel();
            }
            
        }
        #endregion
        #region 代码生成部分
        /// <summary>
        /// 组建的容器，管理组建
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// 主要的布局面板
        /// </summary>
        private MRTableLayoutPanel mainTableLayout;
        /// <summary>
        /// 图形、提示与流程的布局面板
        /// </summary>
        private MRTableLayoutPanel flagTableLayout;
        /// <summary>
        /// 工作流程控制
        /// </summary>
        private SampleFlowControl sampleFlowControl;
        /// <summary>
        /// 图形控件
        /// </summary>
        private EditableGraphicCtrl graphicCttrl;
        /// <summary>
        /// 警报与专家提示面板
        /// </summary>
        private MRPanel baseHintPanel;
        /// <summary>
        /// 警报
        /// </summary>
        private ExpandBox expandBoxFlag;
        /// <summary>
        /// 拆分标签
        /// </summary>
        private MRSpliterLable expertHintSplitter;
        /// <summary>
        /// 专家提示
        /// </summary>
        private ExpandBox expandBoxSpecialistPrompt;
        /// <summary>
        /// 结果面板
        /// </summary>
        private LabXpertSplitContainer baseInfoSplitterContainer;
        /// <summary>
        /// 病人信息容器
        /// </summary>
        private Quavito.Hematology.CustomControls.TitleContainer tcpatientBaseInfo;
        /// <summary>
        /// 病人信息
        /// </summary>
        private TitleLabel lblPatientInfo;
        /// <summary>
        /// 病人信息切割符
        /// </summary>
        private Quavito.Hematology.PublicControls.MRSpliterLable mrPatientInfoSplitterLable;
        /// <summary>
        /// 备注
        /// </summary>
        private ExpandBox expandBoxRemark;
        /// <summary>
        /// 切割符
        /// </summary>
        private MRSpliterLable mrRecordSplitterLable;
        /// <summary>
        /// 规则记录
        /// </summary>
        private ExpandBox expandBoxRecord;
        /// <summary>
        /// 参数布局面板
        /// </summary>
        private MRTableLayoutPanel paramTableLayout;
        /// <summary>
        /// 镜检结果
        /// </summary>
        private MicroResultControl paramResult;
        /// <summary>
        /// Holds the WBC and morphology child panels side by side, each taking 50 percent of the
        /// width.
        /// </summary>
        private MRTableLayoutPanel wbcTableLayout;
        /// <summary>
        /// 形态识别结果面板
        /// </summary>
        private MorphologyResultPanel morphologyResultPanel;
        /// <summary>
        /// 镜检白细胞面板
        /// </summary>
        private MicroWbcPanel microWbcPanel;
        /// <summary>
        /// Sits in the patient info title bar. Its Click shows the full patient text in a separate
        /// dialog.
        /// </summary>
        CommandMenuItem btnExpandPatientInfo;

        #region 镜检报告单
        /// <summary>
        /// 镜检检验者
        /// </summary>
        private MRTableLayoutPanel mrTableLayoutVerifier;
        private MRLabel lblVerifier;
        /// <summary>
        /// Typing opens a model edit through TextChanged, and the name is written to the verify
        /// info on LostFocus.
        /// </summary>
        private MRTextBox txtVerifier;
        /// <summary>
        /// 镜检结论
        /// </summary>
        private MRCheckBox chkMicroResultConclusion;
        /// <summary>
        /// 镜检结论文本
        /// </summary>
        private MRLabel lblMicroResultConclusion;
        #endregion

        /// <summary>
        /// 释放资源
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is created only when the designer adds components to it. Without any, it
            // stays null and nothing is disposed here.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // Removed even when disposing is false, so ConfigProvider no longer holds a reference
            // to this panel.
            ConfigProvider.ConfigUpdated -= OnViewConfigChanged;
            // The base class disposes child controls after the config handler has been removed.
            base.Dispose(disposing);
        }

        #region 初始化组件
        /// <summary>
        /// 初始化
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MicroCheckResultPanel));
            this.mainTableLayout = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.flagTableLayout = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.graphicCttrl = new EditableGraphicCtrl(2);
            this.sampleFlowControl = new SampleFlowControl();
            this.baseHintPanel = new Quavito.Hematology.PublicControls.MRPanel();
            this.expandBoxSpecialistPrompt = new ExpandBox();
            this.expertHintSplitter = new Quavito.Hematology.PublicControls.MRSpliterLable();
            this.expandBoxFlag = new ExpandBox();
            this.baseInfoSplitterContainer = new LabXpertSplitContainer();

            this.expandBoxRecord = new ExpandBox();
            this.mrRecordSplitterLable = new MRSpliterLable();
            this.expandBoxRemark = new ExpandBox();
            this.mrPatientInfoSplitterLable = new Quavito.Hematology.PublicControls.MRSpliterLable();
            this.tcpatientBaseInfo = new Quavito.Hematology.CustomControls.TitleContainer();
            this.btnExpandPatientInfo = new CommandMenuItem();
            this.lblPatientInfo = new TitleLabel();
            this.paramTableLayout = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.paramResult = new MicroResultControl();
            this.mrTableLayoutVerifier = new MRTableLayoutPanel();
            this.lblVerifier = new MRLabel();
            this.lblMicroResultConclusion = new MRLabel();
            this.txtVerifier = new Quavito.Hematology.PublicControls.MRTextBox();
            this.wbcTableLayout = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.morphologyResultPanel = new MorphologyResultPanel();
            this.microWbcPanel = new MicroWbcPanel();
            this.chkMicroResultConclusion = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.mainTableLayout.SuspendLayout();
            this.flagTableLayout.SuspendLayout();
            this.baseHintPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.baseInfoSplitterContainer)).BeginInit();
            this.baseInfoSplitterContainer.Panel1.SuspendLayout();
            this.baseInfoSplitterContainer.Panel2.SuspendLayout();
            this.baseInfoSplitterContainer.SuspendLayout();
            this.tcpatientBaseInfo.SuspendLayout();
            this.paramTableLayout.SuspendLayout();
            this.mrTableLayoutVerifier.SuspendLayout();
            this.wbcTableLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainPanel
            // 
            this.mainTableLayout.ColumnCount = 5;
            this.mainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.mainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.mainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 480F));
            this.mainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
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
            this.mainTableLayout.Size = new System.Drawing.Size(1200, 820);
            this.mainTableLayout.TabIndex = 5;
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
            this.flagTableLayout.Location = new System.Drawing.Point(712, 8);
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
            this.flagTableLayout.TabIndex = 6;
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
            this.expandBoxSpecialistPrompt.TabIndex = 4;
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
            this.expertHintSplitter.TabIndex = 3;
            this.expertHintSplitter.SpliterLableMoved += new MRSpliterLable.SplitterLableEventHandler(this.expertHintSplitter_SpliterLableMoved);
            this.expertHintSplitter.SpliterLableMoving += new MRSpliterLable.SplitterLableEventHandler(this.expertHintSplitter_SpliterLableMoving);
            // 
            // expandBoxFlag
            // 
            this.expandBoxFlag.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.expandBoxFlag.BackColor = System.Drawing.Color.Transparent;
            this.expandBoxFlag.IsShowEdit = false;
            this.expandBoxFlag.Location = new System.Drawing.Point(0, 0);
            this.expandBoxFlag.Margin = new System.Windows.Forms.Padding(0);
            this.expandBoxFlag.Msg = "" ;
            this.expandBoxFlag.Name = "expandBoxFlag";
            this.expandBoxFlag.Padding = new System.Windows.Forms.Padding(3, 28, 3, 3);
            this.expandBoxFlag.Size = new System.Drawing.Size(158, 248);
            this.expandBoxFlag.TabIndex = 2;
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
            this.baseInfoSplitterContainer.Panel1.Controls.Add(this.expandBoxRecord);
            this.baseInfoSplitterContainer.Panel1.Controls.Add(this.mrRecordSplitterLable);
            this.baseInfoSplitterContainer.Panel1.Controls.Add(this.expandBoxRemark);
            this.baseInfoSplitterContainer.Panel1.Controls.Add(this.mrPatientInfoSplitterLable);
            this.baseInfoSplitterContainer.Panel1.Controls.Add(this.tcpatientBaseInfo);
            this.baseInfoSplitterContainer.Panel1.Padding = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.baseInfoSplitterContainer.Panel1MinSize = 210;
            // 
            // baseInfoSplitterContainer.Panel2
            // 
            this.baseInfoSplitterContainer.Panel2.Controls.Add(this.paramTableLayout);
            this.baseInfoSplitterContainer.Panel2.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.baseInfoSplitterContainer.Panel2MinSize = 210;
            this.baseInfoSplitterContainer.Size = new System.Drawing.Size(696, 805);
            this.baseInfoSplitterContainer.SplitterDistance = 210;
            this.baseInfoSplitterContainer.SplitterWidth = 2;
            this.baseInfoSplitterContainer.TabIndex = 7;
            this.baseInfoSplitterContainer.SpliterLableManualMoved += new System.EventHandler(this.baseInfoSplitterContainer_SpliterLableManualMoved);
            // 
            // expandBoxRecord
            // 
            this.expandBoxRecord.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.expandBoxRecord.BackColor = System.Drawing.Color.Transparent;
            this.expandBoxRecord.IsShowEdit = false;
            this.expandBoxRecord.Location = new System.Drawing.Point(0, 511);
            this.expandBoxRecord.Margin = new System.Windows.Forms.Padding(0);
            this.expandBoxRecord.Msg = "";
            this.expandBoxRecord.Name = "expandBoxRecord";
            this.expandBoxRecord.Padding = new System.Windows.Forms.Padding(3, 28, 3, 3);
            this.expandBoxRecord.Size = new System.Drawing.Size(207, 314);
            this.expandBoxRecord.TabIndex = 6;
            this.expandBoxRecord.Title = "#规则记录";

            // 
            // mrRecordSplitterLable
            // 
            this.mrRecordSplitterLable.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.mrRecordSplitterLable.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.mrRecordSplitterLable.Location = new System.Drawing.Point(0, 493);
            this.mrRecordSplitterLable.Margin = new System.Windows.Forms.Padding(0);
            this.mrRecordSplitterLable.MinExtra = 30;
            this.mrRecordSplitterLable.MinSize = 30;
            this.mrRecordSplitterLable.Name = "mrRecordSplitterLable";
            this.mrRecordSplitterLable.Size = new System.Drawing.Size(207, 8);
            this.mrRecordSplitterLable.TabIndex = 5;
            this.mrRecordSplitterLable.SpliterLableMoved += new Quavito.Hematology.PublicControls.MRSpliterLable.SplitterLableEventHandler(this.mrRecordSplitterLable_SpliterLableMoved);
            this.mrRecordSplitterLable.SpliterLableMoving += new Quavito.Hematology.PublicControls.MRSpliterLable.SplitterLableEventHandler(this.mrRecordSplitterLable_SpliterLableMoving);
            // 
            // expandBoxRemark
            // 
            this.expandBoxRemark.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.expandBoxRemark.BackColor = System.Drawing.Color.Transparent;
            this.expandBoxRemark.IsShowEdit = false;
            this.expandBoxRemark.Location = new System.Drawing.Point(0, 343);
            this.expandBoxRemark.Margin = new System.Windows.Forms.Padding(0);
            this.expandBoxRemark.Msg = "";
            this.expandBoxRemark.Name = "expandBoxRemark";
            this.expandBoxRemark.Padding = new System.Windows.Forms.Padding(3, 28, 3, 3);
            this.expandBoxRemark.Size = new System.Drawing.Size(207, 150);
            this.expandBoxRemark.TabIndex = 4;
            this.expandBoxRemark.Title = "#备注";
            // 
            // mrPatientInfoSplitterLable
            // 
            this.mrPatientInfoSplitterLable.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.mrPatientInfoSplitterLable.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.mrPatientInfoSplitterLable.Location = new System.Drawing.Point(0, 335);
            this.mrPatientInfoSplitterLable.Margin = new System.Windows.Forms.Padding(0);
            this.mrPatientInfoSplitterLable.MinExtra = 30;
            this.mrPatientInfoSplitterLable.MinSize = 30;
            this.mrPatientInfoSplitterLable.Name = "mrPatientInfoSplitterLable";
            this.mrPatientInfoSplitterLable.Size = new System.Drawing.Size(207, 8);
            this.mrPatientInfoSplitterLable.TabIndex = 3;
            this.mrPatientInfoSplitterLable.SpliterLableMoved += new Quavito.Hematology.PublicControls.MRSpliterLable.SplitterLableEventHandler(this.mrPatientInfoSplitterLable_SpliterLableMoved);
            this.mrPatientInfoSplitterLable.SpliterLableMoving += new Quavito.Hematology.PublicControls.MRSpliterLable.SplitterLableEventHandler(this.mrPatientInfoSplitterLable_SpliterLableMoving);
            // 
            // tcpatientBaseInfo
            // 
            this.tcpatientBaseInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tcpatientBaseInfo.BackColor = System.Drawing.Color.White;
            this.tcpatientBaseInfo.Controls.Add(this.btnExpandPatientInfo);
            this.tcpatientBaseInfo.Controls.Add(this.lblPatientInfo);
            this.tcpatientBaseInfo.Location = new System.Drawing.Point(0, 0);
            this.tcpatientBaseInfo.Margin = new System.Windows.Forms.Padding(0);
            this.tcpatientBaseInfo.Name = "tcpatientBaseInfo";
            this.tcpatientBaseInfo.Size = new System.Drawing.Size(207, 325);
            this.tcpatientBaseInfo.TabIndex = 1;
            this.tcpatientBaseInfo.Title = "病人简介";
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
            this.btnExpandPatientInfo.TabIndex = 3;
            this.btnExpandPatientInfo.TextCollection = ((System.Collections.Generic.List<string>)(resources.GetObject("btnExpandPatientInfo.TextCollection")));
            this.btnExpandPatientInfo.UnCheckedForeColor = System.Drawing.Color.White;
            this.btnExpandPatientInfo.UseMnemonic = false;
            this.btnExpandPatientInfo.Click += new System.EventHandler(this.OnbtnExpandPatientInfo_Click);
            // 
            // lblPatientInfo
            // 
            this.lblPatientInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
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
            // paramTableLayout
            // 
            this.paramTableLayout.ColumnCount = 1;
            this.paramTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.paramTableLayout.Controls.Add(this.paramResult, 0, 0);
            this.paramTableLayout.Controls.Add(this.mrTableLayoutVerifier, 0, 3);
            this.paramTableLayout.Controls.Add(this.wbcTableLayout, 0, 2);
            this.paramTableLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.paramTableLayout.Location = new System.Drawing.Point(3, 0);
            this.paramTableLayout.Margin = new System.Windows.Forms.Padding(0);
            this.paramTableLayout.Name = "paramTableLayout";
            this.paramTableLayout.RowCount = 4;
            this.paramTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.paramTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            this.paramTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 325F));
            this.paramTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));

            this.paramTableLayout.Size = new System.Drawing.Size(481, 805);
            this.paramTableLayout.TabIndex = 6;
            // 
            // paramResult
            // 
            this.paramResult.BackColor = System.Drawing.Color.Transparent;
            this.paramResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.paramResult.Location = new System.Drawing.Point(0, 0);
            this.paramResult.Margin = new System.Windows.Forms.Padding(0);
            this.paramResult.Name = "paramResult";
            this.paramResult.Size = new System.Drawing.Size(481, 480);
            this.paramResult.TabIndex = 5;
            // 
            // mrTableLayoutVerifier
            // 
            this.mrTableLayoutVerifier.ColumnCount = 4;
            this.mrTableLayoutVerifier.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.mrTableLayoutVerifier.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.mrTableLayoutVerifier.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 4F));
            this.mrTableLayoutVerifier.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 46F));

            this.mrTableLayoutVerifier.Controls.Add(this.chkMicroResultConclusion, 2, 0);
            this.mrTableLayoutVerifier.Controls.Add(this.lblMicroResultConclusion, 3, 0);
            this.mrTableLayoutVerifier.Controls.Add(this.lblVerifier, 0, 0);
            this.mrTableLayoutVerifier.Controls.Add(this.txtVerifier, 1, 0);
            this.mrTableLayoutVerifier.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mrTableLayoutVerifier.Location = new System.Drawing.Point(0, 765);
            this.mrTableLayoutVerifier.Margin = new System.Windows.Forms.Padding(0);
            this.mrTableLayoutVerifier.Name = "mrTableLayoutVerifier";
            this.mrTableLayoutVerifier.RowCount = 1;
            this.mrTableLayoutVerifier.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mrTableLayoutVerifier.Size = new System.Drawing.Size(481, 30);
            this.mrTableLayoutVerifier.TabIndex = 5;
            // 
            // lblVerifier
            // 
            this.lblVerifier.AutoSize = true;
            this.lblVerifier.BackColor = System.Drawing.Color.Transparent;
            this.lblVerifier.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblVerifier.Identifier = null;
            this.lblVerifier.Image = null;
            this.lblVerifier.Location = new System.Drawing.Point(3, 0);
            this.lblVerifier.Name = "lblVerifier";
            this.lblVerifier.PageRepeatPrint = false;
            this.lblVerifier.PrintId = null;
            this.lblVerifier.Size = new System.Drawing.Size(90, 30);
            this.lblVerifier.TabIndex = 16;
            this.lblVerifier.Text = "镜检检验者：";
            this.lblVerifier.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblVerifier.UseMnemonic = false;
            // 
            // lblMicroResultConclusion
            // 
            this.lblMicroResultConclusion.AutoSize = true;
            this.lblMicroResultConclusion.BackColor = System.Drawing.Color.Transparent;
            this.lblMicroResultConclusion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMicroResultConclusion.Identifier = null;
            this.lblMicroResultConclusion.Image = null;
            this.lblMicroResultConclusion.Location = new System.Drawing.Point(253, 8);
            this.lblMicroResultConclusion.Name = "lblMicroResultConclusion";
            this.lblMicroResultConclusion.PageRepeatPrint = false;
            this.lblMicroResultConclusion.PrintId = null;
            this.lblMicroResultConclusion.Size = new System.Drawing.Size(100, 30);
            this.lblMicroResultConclusion.TabIndex = 19;
            this.lblMicroResultConclusion.Text = "#仪器检验结果与人工镜检结果相符";
            this.lblMicroResultConclusion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblMicroResultConclusion.UseMnemonic = false;
            // 
            // txtVerifier
            // 
            this.txtVerifier.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtVerifier.Identifier = null;
            this.txtVerifier.Location = new System.Drawing.Point(98, 5);
            this.txtVerifier.Margin = new System.Windows.Forms.Padding(2, 5, 2, 5);
            this.txtVerifier.Name = "txtVerifier";
            this.txtVerifier.PageRepeatPrint = false;
            this.txtVerifier.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.txtVerifier.PrintId = null;
            this.txtVerifier.Size = new System.Drawing.Size(140, 21);
            this.txtVerifier.TabIndex = 17;
            this.txtVerifier.TextChanged += new System.EventHandler(this.txtVerifier_TextChanged);
            // 
            // wbcTableLayout
            // 
            this.wbcTableLayout.ColumnCount = 2;
            this.wbcTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.wbcTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.wbcTableLayout.Controls.Add(this.morphologyResultPanel, 1, 0);
            this.wbcTableLayout.Controls.Add(this.microWbcPanel, 0, 0);
            this.wbcTableLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wbcTableLayout.Location = new System.Drawing.Point(0, 484);
            this.wbcTableLayout.Margin = new System.Windows.Forms.Padding(0);
            this.wbcTableLayout.Name = "wbcTableLayout";
            this.wbcTableLayout.RowCount = 1;
            this.wbcTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.wbcTableLayout.Size = new System.Drawing.Size(481, 325);
            this.wbcTableLayout.TabIndex = 4;
            // 
            // morphologyResultPanel
            // 
            this.morphologyResultPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.morphologyResultPanel.Location = new System.Drawing.Point(242, 2);
            this.morphologyResultPanel.Margin = new System.Windows.Forms.Padding(2, 2, 0, 0);
            this.morphologyResultPanel.Name = "morphologyResultPanel";
            this.morphologyResultPanel.Size = new System.Drawing.Size(239, 299);
            this.morphologyResultPanel.TabIndex = 2;
            // 
            // microWbcPanel
            // 
            this.microWbcPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.microWbcPanel.Location = new System.Drawing.Point(0, 2);
            this.microWbcPanel.Margin = new System.Windows.Forms.Padding(0, 2, 2, 0);
            this.microWbcPanel.Name = "microWbcPanel";
            this.microWbcPanel.Size = new System.Drawing.Size(238, 299);
            this.microWbcPanel.TabIndex = 1;
            // 
            // chkMicroResultConclusion
            // 
            this.chkMicroResultConclusion.AutoSize = true;
            this.chkMicroResultConclusion.Image = null;
            this.chkMicroResultConclusion.Location = new System.Drawing.Point(243, 8);
            this.chkMicroResultConclusion.Name = "chkMicroResultConclusion";
            this.chkMicroResultConclusion.Padding = new System.Windows.Forms.Padding(4, 4, 0, 4);
            this.chkMicroResultConclusion.Size = new System.Drawing.Size(8, 16);
            this.chkMicroResultConclusion.TabIndex = 18;
            this.chkMicroResultConclusion.Text = "#镜检结论";
            this.chkMicroResultConclusion.UseVisualStyleBackColor = true;
            this.chkMicroResultConclusion.CheckedChanged += new System.EventHandler(this.chkMicroResultConclusion_CheckedChanged);
            // 
            // MicroCheckResultPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.mainTableLayout);
            this.Name = "MicroCheckResultPanel";
            this.Size = new System.Drawing.Size(1200, 820);
            this.mainTableLayout.ResumeLayout(false);
            this.flagTableLayout.ResumeLayout(false);
            this.baseHintPanel.ResumeLayout(false);
            this.baseInfoSplitterContainer.Panel1.ResumeLayout(false);
            this.baseInfoSplitterContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.baseInfoSplitterContainer)).EndInit();
            this.baseInfoSplitterContainer.ResumeLayout(false);
            this.tcpatientBaseInfo.ResumeLayout(false);
            this.paramTableLayout.ResumeLayout(false);
            this.mrTableLayoutVerifier.ResumeLayout(false);
            this.mrTableLayoutVerifier.PerformLayout();
            this.wbcTableLayout.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion

    }
}
