/*
 * Shows one HbA1c sample result in three regions: patient details and remark on the left, the
 * parameter grid and repeat-result grid in the middle, and the chromatogram, peak table, flags and
 * sample flow control on the right. The two SetModel overloads store the sample model and the
 * route model and subscribe to their change events. Those events, OnEnter and a test switch in the
 * repeat grid all lead to ReFreshData, which pushes the current view model into every region
 * through the base class Update methods. The flow control's requests and the remark box's edit
 * action open modal dialogs, but only after the sample's edit mode is ended or begun. Handlers are
 * attached in OnAttachApp and removed in OnDetachApp and SetModel.
 */
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Applications;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.ConfigService;
    using Quavito.Hematology.CustomControls;
    using Quavito.Hematology.LabXpertServices;
    using Quavito.Hematology.Logger;
    using Quavito.Hematology.PublicControls;
    using Quavito.Hematology.Utility;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;
    using Quavito.Hematology.ClientCommonTypes;
    /// <summary>
    /// HbA1c report panel with three regions. The left one holds patient info and remarks, the
    /// middle one holds parameter and repeat results, and the right one holds the chromatogram,
    /// peak table, flags and review workflow.
    /// </summary>
    public class A1cReportResultPanel : A1cReportResultBase
    {
        public A1cReportResultPanel()
        {
            InitializeComponent();
            // This must come after InitializeComponent, because LoadResultControl adds the
            // parameter grid into tableLayoutMiddle, which InitializeComponent creates.
            LoadResultControl();
            // Overrides the designer value of false so the remark box shows its edit action, which
            // raises Edit.
            expandBoxRemark.IsShowEdit = true;
        }

        #region Init UI

        /// <summary>
        /// 进入页面布局
        /// </summary>
        public void LayoutPanel()
        {
            // LayoutPanel runs on every OnEnter, so the left column width is read from the layout
            // config and applied again each time the panel is entered.
            SampleDetailViewLayoutConfig config = ConfigProvider.New<SampleDetailViewLayoutConfig>();
            int baseInfoWidth = config.BaseInfoSplitWidth;
            // The left column's width comes from the layout config. Panel1MinSize and
            // Panel2MinSize are both 210.
            baseInfoSplitterContainer.SplitterDistance = baseInfoWidth;
            // Visibility is set before the splitter is repositioned and the region laid out, and
            // both of those steps depend on it.
            GetVisiblePatientRegionControls(true, true);
            // The splitter label's current location goes through AdjustVeritalSplitLable, which
            // checks it against Panel1, the patient info box and the remark box, and the result is
            // assigned back. The drag handler uses the same call for positions while dragging.
            mrPatientInfoSplitter.Location = LayoutHelper.AdjustVeritalSplitLable(baseInfoSplitterContainer.Panel1, tcpatientBaseInfo, expandBoxRemark,
                mrPatientInfoSplitter, mrPatientInfoSplitter.Location);
            // The size map is empty, so LayoutVeritalSplitLablePanel gets no preset heights for
            // the visible controls. PatientRegionSplitterMoved makes the same call after a drag
            // ends.
            LayoutPatientRegionPanel(new Dictionary<Control, int>(), true, true, false);
            // Repaints once the splitter and region heights are final.
            Refresh();
        }

        /// <summary>
        /// 加载界面文本信息
        /// </summary>
        public override void LoadCtrlsText()
        {
            // Base texts are loaded first. This panel then overwrites the titles and headers that
            // InitializeComponent leaves as placeholder text beginning with '#'.
            base.LoadCtrlsText();

            tcpatientBaseInfo.Title = ResManager.GetString("IDS_SAMPLE_INFO_PATIENT_INFO");
            expandBoxFlag.Title = ResManager.GetString("IDS_TITLE_FLAG");
            expandBoxRemark.Title = ResManager.GetString("IDS_REMARK");

            tcChroma.Title = ResManager.GetStrOrId("IDS_REPORT_CHROMATOGRAM");
            colName.HeaderText = ResManager.GetStrOrId("IDS_REPORT_CHROMATOPEAK");
            colTime.HeaderText = ResManager.GetStrOrId("IDS_REPORT_KEEPTIME");
            colArea.HeaderText = ResManager.GetStrOrId("IDS_REPORT_AREA");
            colPer.HeaderText = ResManager.GetStrOrId("IDS_TITLE_PERCENT");

            // The read-only box between the parameter grid and the repeat grid gets its text only
            // here. No refresh in this panel writes to it.
            txtResearchRemark.Text = ResManager.GetStrOrId("IDS_PRINT_SET_DECLARE_CONTENT");

            tcReexamResult.Title = ResManager.GetStrOrId("IDS_MENU_REPEAT_RESULT");
            colParamName.HeaderText = ResManager.GetStrOrId("IDS_TITLE_PARAMETER");
            // The flow control loads its own captions, so it has to be called explicitly whenever
            // this panel's texts are reloaded.
            sampleFlowControl.LoadCtrlsText();
        }
        /// <summary>
        /// 加载结果表格
        /// </summary>
        protected virtual void LoadResultControl()
        {
            // Created in the constructor, so paramResult exists before any SetModel or refresh
            // call reaches it.
            this.paramResult = new A1cResultControl();
            // Links the grid back to this panel as its report target, before the grid receives any
            // model.
            paramResult.ReportTarget = this;

            // 设置参数表格是否可编辑
            List<string> list = DictionaryServiceOP.NoCanEditParams;
            // Parameters in NoCanEditParams are made read-only in the result grid.
            paramResult.SetNoEditableParams(list);

            // Fills its table cell so the grid takes the full 350 px width and the height of its
            // row.
            paramResult.Dock = DockStyle.Fill;
            // Added without a cell position, so it goes into the first free cell of
            // tableLayoutMiddle. That is row 0, the 490 px row, because rows 1 and 3 are already
            // taken.
            tableLayoutMiddle.Controls.Add(this.paramResult);
        }
        #endregion

        #region Event
        /// <summary>
        /// ReportResultPanel 附加事件
        /// </summary>
        protected override void OnAttachApp()
        {
            // Every handler attached here is removed in OnDetachApp. There, new delegates built
            // from the same method and target compare equal to these, so -= removes them.
            base.OnAttachApp();

            this.sampleFlowControl.RequestRefresh += new EventHandler(OnSampleFlowControlRequestRefresh);
            this.sampleFlowControl.RequestShowReexam += new EventHandler(OnSampleFlowControlRequestShowReexam);
            this.sampleFlowControl.RequsetShowCriticalComment += new EventHandler(OnSampleFlowControlRequsetShowCriticalComment);
            this.expandBoxRemark.Edit += this.OnexpandBoxRemark_Edit;
        }

        /// <summary>
        /// ReportResultPanel 分离事件
        /// </summary>
        protected override void OnDetachApp()
        {
            // Runs the base detach first, then removes this panel's model and control
            // subscriptions.
            base.OnDetachApp();

            // Model subscriptions are dropped on detach so a model that outlives the panel doesn't
            // call back into it.
            if (null != this.sampleModel)
            {
                this.sampleModel.ViewModelChanged -= this.OnSampleModelChanged;
                this.sampleModel.SampleOptInfoChanged -= new EventHandler<StringEventArgs>(OnSampleOptInfoChanged);
                this.sampleModel.SampleStateChanged -= new EventHandler(OnSampleStateChanged);
            }
            if (null != this.routeModel)
            {
                // A new EventHandler over the same method and instance equals the one added in
                // SetModel, so the -= removes it.
                this.routeModel.ViewModelChanged -= new EventHandler(this.OnRouteModelChanged);
            }
            
            // Undoes the three flow control subscriptions and the remark edit subscription made in
            // OnAttachApp.
            this.sampleFlowControl.RequestRefresh -= new EventHandler(OnSampleFlowControlRequestRefresh);
            this.sampleFlowControl.RequestShowReexam -= new EventHandler(OnSampleFlowControlRequestShowReexam);
            this.sampleFlowControl.RequsetShowCriticalComment -= new EventHandler(OnSampleFlowControlRequsetShowCriticalComment);
            this.expandBoxRemark.Edit -= this.OnexpandBoxRemark_Edit;
        }

        /// <summary>
        /// ReportResultPanel 句柄创建完触发加载事件
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            // Adds nothing to the base behaviour.
            base.OnHandleCreated(e);
        }
        /// <summary>
        /// Handles the HandleDestroyed event.
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            // Removes the grid handlers that UpdateRepeat attaches.
            this.dgvTests.CurrentCellChanged -= this.OnCurrentCellChanged;
            this.dgvTests.ColumnHeaderMouseClick -= this.dgvTests_ColumnHeaderMouseClick;
        }
        #endregion

        #region Routine Method

        /// <summary>
        /// 设置患者样本模型对象
        /// </summary>
        /// <param name="model">ISampleViewModel 对象</param>
        public void SetModel(ISampleViewModel model)
        {
            // Unsubscribes from the previous model before replacing it, so events from a model no
            // longer shown don't refresh this panel.
            if (null != this.sampleModel)
            {
                // Delegate equality matches target and method, so these -= calls remove the
                // handlers added below even though new delegate objects are built.
                this.sampleModel.ViewModelChanged -= this.OnSampleModelChanged;
                this.sampleModel.SampleOptInfoChanged -= new EventHandler<StringEventArgs>(OnSampleOptInfoChanged);
                this.sampleModel.SampleStateChanged -= new EventHandler(OnSampleStateChanged);
            }
            this.sampleModel = model;
            if (null != model)
            {
                this.sampleModel.ViewModelChanged += this.OnSampleModelChanged;
                this.sampleModel.SampleOptInfoChanged += new EventHandler<StringEventArgs>(OnSampleOptInfoChanged);
                this.sampleModel.SampleStateChanged += new EventHandler(OnSampleStateChanged);
            }
            else
            {
                // A null model produces no events, so the patient fields and remark box are
                // cleared here directly instead of through ReFreshData.
                this.UpdatePatientInfo(null);
                this.UpdateRemark(string.Empty);
            }

            // The parameter grid always follows the same sample, and gets null too when the panel
            // is cleared.
            this.paramResult.SetModel(model);
        }

        /// <summary>
        /// 设置质控信息
        /// </summary>
        /// <param name="model">IRouteDataViewModel对象</param>
        public void SetModel(IRouteDataViewModel model)
        {
            // Detaches from the current route model. The new model is stored even when null, and
            // only a non-null one is subscribed.
            if (null != this.routeModel)
            {
                this.routeModel.ViewModelChanged -= new EventHandler(this.OnRouteModelChanged);
            }
            this.routeModel = model;
            if (null != model)
            {
                this.routeModel.ViewModelChanged += new EventHandler(this.OnRouteModelChanged);
            }
            // Runs whether or not the model is null. A null model clears the flow control through
            // the early return in RefreshRouteModel.
            this.RefreshRouteModel();
        }
       
        private void OnSampleOptInfoChanged(object sender, StringEventArgs e)
        {
            // Passes the operation text and error flag straight to the flow control without a full
            // refresh.
            this.sampleFlowControl.RefreshSampleOptInfo(e.Info, e.Error);
        }

        /// <summary>
        /// State changes reload the view model, and the redraw then comes through
        /// OnSampleModelChanged.
        /// </summary>
        private void OnSampleStateChanged(object sender, EventArgs e)
        {
            if (null != this.sampleModel)
            {
                // Nothing is redrawn here directly. The reload raises ViewModelChanged, which
                // reaches OnSampleModelChanged.
                this.sampleModel.ReFreshViewModel();
            }
        }

        private void OnSampleModelChanged(object sender, EventArgs e)
        {
            // Changes that arrive while the panel is inactive are not drawn. OnEnter calls
            // DirectRefresh, which catches up when the panel is entered again.
            if (this.Isactive)
            {
                this.ReFreshData();
            }
        }
        #endregion

        #region Rewrite Control methode
        /// <summary>
        /// 进度控件触发此事件
        /// </summary>
        protected override void OnEnter()
        {
            // Data is refreshed before layout so the layout works with current content.
            base.OnEnter();
            this.DirectRefresh();
            // Layout also re-reads the left column width from config, and it runs after the data
            // refresh has already set the label contents.
            this.LayoutPanel();
        }
        /// <summary>
        /// 直接刷新界面
        /// </summary>
        private void DirectRefresh()
        {
            // Calls ReFreshData without the Isactive check that OnSampleModelChanged applies, so
            // entering the panel always redraws.
            this.ReFreshData();
        }

        // 刷新界面
        private void ReFreshData()
        {
            // The parameter grid is updated first through the base class. The remaining regions
            // follow in a fixed sequence, and the repeat grid comes last.
            this.UpdateParams(paramResult);

            string remark = string.Empty;
            if (null != this.sampleModel && null != this.sampleModel.ViewModel)
            {
                SampleModelDto viewModel = this.sampleModel.ViewModel;
                // Falls back to an empty sub-remark when no remark is stored for this report.
                string subRemark = this.sampleModel.ReportRemarks.ContainsKey(this.Report) ? this.sampleModel.ReportRemarks[this.Report] : string.Empty;
                // The remark edit handler makes the same GetShowRemark call after a remark is
                // saved, so a saved remark looks the same as a refreshed one.
                remark = UIHelper.GetShowRemark(this.Report, viewModel, subRemark, true);
            }

            // Patient info is null when there is no sample or view model, which clears the patient
            // fields.
            this.UpdatePatientInfo(null != this.sampleModel && null != this.sampleModel.ViewModel ? this.sampleModel.ViewModel.PatientInfo : null);
            this.UpdateRemark(remark);
            // The chromatogram, the peak table and the flag box are each filled by the base class.
            // The peak table gets its four column indices so that values land in the right
            // columns, and lblTotalArea receives the area total.
            this.UpdateGraphic(this.chromatoGraphCtrl);
            this.UpdatePeaks(this.dgvChroma, this.lblTotalArea, this.colName.Index, this.colTime.Index, this.colArea.Index, this.colPer.Index);
            this.UpdateAlert(this.expandBoxFlag);
            // Stays empty when there is no sample or view model, which blanks the flow control's
            // operation text.
            string sampleText = string.Empty;

            SampleOperaterModel sampleInfo = null;
            if (null != this.sampleModel && null != this.sampleModel.ViewModel)
            {
                sampleInfo = this.sampleModel.ViewModel.SampleOperateModel;
                sampleText = SampleOptInfoHelper.GetSampleOptInfo(sampleInfo);
            }
            // The error flag is set only when operation info exists and reports an error run
            // state.
            this.sampleFlowControl.RefreshSampleOptInfo(sampleText, sampleInfo != null && sampleInfo.HasErrorRunState);

            if (null != this.routeModel)
            {
                // The route data is reloaded before it is pushed into the flow control.
                this.routeModel.RefreshRouteDataModel();
                // RefreshRouteModel runs here as well as from the route model's own change event,
                // so the flow control's state, reexam groups and critical tag track the sample
                // after each refresh.
                this.RefreshRouteModel();
            }
            // Done last. UpdateRepeat detaches the grid handlers while it refills, so the refill
            // can't re-enter ReFreshData.
            this.UpdateRepeat();
        }
        private void OnRouteModelChanged(object sender, EventArgs e)
        {
            this.RefreshRouteModel();
        }

        /// <summary>
        /// 刷新质控界面
        /// </summary>
        private void RefreshRouteModel()
        {
            StringBuilder sb = new StringBuilder();

            // Without route data the flow control is emptied and nothing else is updated.
            if (null == this.routeModel || null == this.routeModel.ViewModel)
            {
                // Clears the flow control's data, which is what SetModel(null) relies on.
                this.sampleFlowControl.ClearDatas();
                return;
            }
            RouteDataModel viewModel = this.routeModel.ViewModel;
            sb.Append(UIHelper.FormatRouteRuleHistory(viewModel));

            if (null != this.sampleModel && null != this.sampleModel.ViewModel)
            {
                // isCBC is true only when this panel's reports include CBC; the item type passed
                // is always A1c.
                bool isCBC = this.Reports.Contains(ReportType.BloodRoutine);
                // The flow control needs both models: it takes the route action from the route
                // data and the state, critical tag, reexam groups and reexam permission from the
                // sample.
                this.sampleFlowControl.SetDatas(viewModel.Action, this.sampleModel.ViewModel.SampleState, isCBC, false, 
                    this.sampleModel.ViewModel.CriticalCommet.CriticalTag, this.sampleModel.ViewModel.ReexamGroups,
                    this.sampleModel.ViewModel.CanReexamCmd, ItemType.Blood);
            }
            else
            {
                // Only a log line is written here. The flow control is not cleared, so it keeps
                // whatever SetDatas last gave it.
                TraceLogger.RecordInfo("ReportRsultPanel RefreshRouteModel.Delete : (this.sampleModel == null || this.sampleModel.ViewModel == null )");
            }
        }



        /// <summary>
        /// Builds the same fields as UpdatePatientInfo, minus tube position, as newline-separated
        /// text for the message dialog. Each value is separated from its colon by four spaces.
        /// </summary>
        private string PatientInfoToString(PatientInfo patientInfo)
        {
            SampleModelDto viewModel = this.sampleModel == null ? null : this.sampleModel.ViewModel;
            TestModel testModel = viewModel == null ? null : viewModel.GetReportCurrentTest(this.Report);
            // GenerateNameStr gets patientInfo even when it is null. Every other field falls back
            // to an empty string on null.
            string patientName = UIHelper.GenerateNameStr(patientInfo);
            string patientGender = patientInfo == null ? string.Empty : patientInfo.Gender;
            double? patientAge = patientInfo == null ? (double?)null : patientInfo.Age;
            string patientAgeStr = string.Empty;
            string patientMedNo = patientInfo == null ? string.Empty : patientInfo.PatientID;
            string bloodMode = string.Empty;
            string analysisModel = testModel == null ? string.Empty : testModel.AnalyseModeText;
            string department = patientInfo == null ? string.Empty : patientInfo.Department;
            string diagnosis = patientInfo == null ? string.Empty : patientInfo.Diagnosis;

            string colon = ResManager.GetString("IDS_COLON");
            // Fixed gap between each label's colon and its value in the dialog text.
            string space = "    ";

            // Age is formatted with the current culture and followed by its age-type unit, for
            // example 12.5 becomes "12,5" where the decimal separator is a comma.
            if (patientAge != null && patientInfo != null)
            {
                // The stored AgeType is cast to the service enum so DataDictionary can turn it
                // into its unit text.
                patientAgeStr = patientAge.Value.ToString(CultureInfo.CurrentCulture) + DataDictionary.GetAgeTypeStr((Quavito.Hematology.LabXpertServices.AgeType)patientInfo.AgeType);
            }
            if (testModel != null)
            {
                // Blood mode is shown only once the current test has an analyse time.
                if (testModel.AnalyseInfo.AnalyseTime != null)
                {
                    bloodMode = UIHelper.GetBloodModeString((BloodMode)testModel.AnalyseInfo.BloodMode);
                }
            }

            // AppendLine ends every one of the eight lines with a newline, including the last, so
            // the message ends with a line break.
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(ResManager.GetString("IDS_TITLE_PATIENT_NAME") + colon + space + patientName);
            sb.AppendLine(ResManager.GetString("IDS_TITLE_GENDER") + colon + space + patientGender);
            sb.AppendLine(ResManager.GetString("IDS_TITLE_AGE") + colon + space + patientAgeStr);
            sb.AppendLine(ResManager.GetString("IDS_SAMPLE_INFO_MEDICAL_RECCORD_NO") + colon + space + patientMedNo);
            sb.AppendLine(ResManager.GetString("IDS_TITLE_BLOOD_MODE") + colon + space + bloodMode);
            sb.AppendLine(ResManager.GetString("IDS_ANALYSIS_MODE") + colon + space + analysisModel);
            sb.AppendLine(ResManager.GetString("IDS_TITLE_DEPARTMENT") + colon + space + department);
            sb.AppendLine(ResManager.GetStrOrId("IDS_TITLE_DIAGNOSIS") + colon + space + diagnosis);
            return sb.ToString();
        }

        private void OnbtnExpandPatientInfo_Click(object sender, EventArgs e)
        {
            // Without a sample or view model the dialog still opens and shows the eight labels
            // with empty values.
            string message = this.PatientInfoToString(this.sampleModel != null && this.sampleModel.ViewModel != null
                ? this.sampleModel.ViewModel.PatientInfo : null);
            // The using block disposes the form once the modal ShowDialog returns.
            using (MsgForm form = new MsgForm(ResManager.GetString("IDS_SAMPLE_INFO_PATIENT_INFO"), message))
            {
                form.ShowDialog();
            }
        }

        private void OnSampleFlowControlRequestRefresh(object sender, EventArgs e)
        {
            // This panel's OnSampleStateChanged is subscribed to the model's SampleStateChanged
            // and reloads the view model.
            this.sampleModel.RaiseSampleStateChanged();
        }

        private void OnSampleFlowControlRequestShiftState(object sender,ShiftStateArgs e)
        {
            // Pending edits are ended before the audit state is shifted.
            if (this.sampleModel.IsEditing)
            {
                this.sampleModel.EndEdit(true);
            }

            // Asks the model to move the sample to the requested audit state. The handling below
            // depends only on the OperateResult returned.
            OperateResult status = this.sampleModel.ShiftAuditMethod(e.TargetState);
            // Each OperateResult gets its own response. A deleted sample refreshes the collection.
            // OutOfDate reloads only if the user answers Yes. True raises a state change. Any
            // result not handled here shows a generic failure tip.
            if (OperateResult.NotExist == status)
            {
                MRMessageBox.Show(ResManager.GetStrOrId("IDS_NOTE_SAMPLE_WAS_DELETED"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
                this.sampleModel.RaiseRefreshSampleCollection();
            }
            else if (OperateResult.IsEditting == status)
            {
                // Shows a tip at the cursor and changes nothing.
                MRMsgTipsHelp.Instance.ShowTipsAtCursor("IDS_NOTE_SAMPLE_EDITTING");
            }
            else if (OperateResult.OutOfDate == status)
            {
                if (DialogResult.Yes == MRMessageBox.Show(ResManager.GetStrOrId("IDS_ERROR_NOT_NEW_NOTE"),
                    ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    // Answering No leaves the current view as it is.
                    this.sampleModel.ReFreshViewModel();
                }
            }
            else if (OperateResult.True == status)
            {
                this.sampleModel.RaiseSampleStateChanged();
            }
            else
            {
                MRMsgTipsHelp.Instance.ShowTipsAtCursor("IDS_FAIL");
            }
        }

        private void OnSampleFlowControlRequestShowReexam(object sender, EventArgs e)
        {
            if (this.sampleModel == null || this.sampleModel.ViewModel == null)
            {
                return;
            }

            // Pending edits are ended with EndEdit(true) before the dialog opens. If that fails,
            // the dialog is not shown. EndEdit is called only while editing.
            if (this.sampleModel.IsEditing && !this.sampleModel.EndEdit(true))
            {
                return;
            }

            // Opened modally and owned by this panel. The using block disposes the form when the
            // dialog closes.
            using (ManualReexamForm form = new ManualReexamForm(this.sampleModel))
            {
                form.ShowDialog(this);
            }
        }

        private void OnSampleFlowControlRequsetShowCriticalComment(object sender, EventArgs e)
        {
            if (this.sampleModel == null || this.sampleModel.ViewModel == null)
            {
                return;
            }

            // The same rule as the reexam dialog applies: pending edits must end successfully
            // first.
            if ((this.sampleModel.IsEditing && !this.sampleModel.EndEdit(true)))
            {
                return;
            }

            // Same shape as the reexam dialog: modal, owned by this panel, disposed on close.
            using (EditCriticalCommentForm form = new EditCriticalCommentForm(this.sampleModel))
            {
                form.ShowDialog(this);
            }
        }
        /// <summary>
        /// Opens the remark dialog only when the sample exists and at least one of this panel's
        /// reports is among the sample's reports. The sample must already be in edit mode, or
        /// BeginEdit must succeed.
        /// </summary>
        private void OnexpandBoxRemark_Edit(object sender, EventArgs e)
        {
            if (this.sampleModel == null || this.sampleModel.ViewModel == null)
            {
                return;
            }
            // An empty intersection means none of this panel's reports were sampled, so nothing is
            // edited.
            List<ReportType> supportReportTypes = this.GetRemarkSupportReportTypes();
            if (supportReportTypes.Count <= 0)
            {
                return;
            }

            if (!this.sampleModel.IsEditing)
            {
                // Edit mode is begun for all of this panel's reports. If BeginEdit fails, no
                // dialog opens.
                if (!this.sampleModel.BeginEdit(this.Reports))
                {
                    return;
                }
            }

            // The form is built with every report of the panel, but only this.Report gets a value
            // and only this.Report is read back.
            using (EditRemarkForm form = new EditRemarkForm(this.Reports))
            {
                // The dialog is seeded only with this report's remark.
                form.RemarksData[this.Report] = this.sampleModel.GetRemark(this.Report);
                // On OK the remark goes into ReportRemarks and the box is redrawn from it. On
                // cancel nothing is written back.
                if (DialogResult.OK == form.ShowDialog(this))
                {
                    // If the dialog dropped the key, the saved remark is empty.
                    string remark = form.RemarksData.ContainsKey(this.Report) ? form.RemarksData[this.Report] : string.Empty;
                    // ReFreshData reads ReportRemarks back as the sub-remark, so the edited text
                    // survives later refreshes.
                    this.sampleModel.ReportRemarks[this.Report] = remark;
                    this.expandBoxRemark.Msg = UIHelper.GetShowRemark(this.Report, this.sampleModel.ViewModel, remark, true);
                }
            }
        }

        /// <summary>
        /// 获取支持备注编辑的检测项目
        /// </summary>
        private List<ReportType> GetRemarkSupportReportTypes()
        {
            // A sample with null Reports yields an empty intersection, so remark editing is
            // skipped.
            List<ReportType> sampledReports = this.sampleModel.ViewModel.Reports != null
                ? this.sampleModel.ViewModel.Reports.Select(r => r.Type).ToList()
                : new List<ReportType>();
            // Enumerable.Intersect gives distinct values in the order of this.Reports. Duplicates
            // in either list count once.
            return this.Reports.Intersect(sampledReports).ToList();
        }

        /// <summary>
        /// Builds the same fields as PatientInfoToString, plus tube position, as label and value
        /// pairs shown in lblPatientInfo.
        /// </summary>
        private void UpdatePatientInfo(PatientInfo info)
        {
            SampleModelDto viewModel = this.sampleModel == null ? null : this.sampleModel.ViewModel;
            // The analysis mode and blood mode come from whichever test is current for
            // this.Report. When the repeat grid switches tests, these rows change on the next
            // refresh.
            TestModel testModel = viewModel == null ? null : viewModel.GetReportCurrentTest(this.Report);
            string colon = ResManager.GetString("IDS_COLON");

            string patientName = UIHelper.GenerateNameStr(info);
            string patientGender = info == null ? string.Empty : info.Gender;

            double? patientAge = info == null ? (double?)null : info.Age;
            string patientAgeStr = string.Empty;
            string bloodMode = string.Empty;

            if (patientAge != null && info != null)
            {
                patientAgeStr = patientAge.Value.ToString(CultureInfo.CurrentCulture) + DataDictionary.GetAgeTypeStr((Quavito.Hematology.LabXpertServices.AgeType)info.AgeType);
            }
            if (testModel != null)
            {
                // Blood mode stays empty until the current test has an analyse time.
                if (testModel.AnalyseInfo.AnalyseTime != null)
                {
                    bloodMode = UIHelper.GetBloodModeString((BloodMode)testModel.AnalyseInfo.BloodMode);
                }
            }
            string patientMedNo = info == null ? string.Empty : info.PatientID;
            // Tube position is empty when there is no view model.
            string patientPos = this.sampleModel != null && this.sampleModel.ViewModel != null ? UIHelper.GetTubePosString(this.sampleModel.ViewModel.LatestTubePosition) : string.Empty;
            string department = info == null ? string.Empty : info.Department;
            string diagnosis = info == null ? string.Empty : info.Diagnosis;
            string analysisModel = testModel == null ? string.Empty : testModel.AnalyseModeText;
            List<TitleLabelItem> list = new List<TitleLabelItem>();
            // Every row passes false for all three flags except the analysis mode row (third flag
            // true) and the diagnosis row (first two true).
            list.Add(new TitleLabelItem(ResManager.GetString("IDS_TITLE_PATIENT_NAME") + colon, patientName, false, false, false));
            list.Add(new TitleLabelItem(ResManager.GetString("IDS_TITLE_GENDER") + colon, patientGender, false, false, false));
            list.Add(new TitleLabelItem(ResManager.GetString("IDS_TITLE_AGE") + colon, patientAgeStr, false, false, false));
            list.Add(new TitleLabelItem(ResManager.GetString("IDS_SAMPLE_INFO_MEDICAL_RECCORD_NO") + colon, patientMedNo, false, false, false));
            list.Add(new TitleLabelItem(ResManager.GetString("IDS_TITLE_BLOOD_MODE") + colon, bloodMode, false, false, false));
            list.Add(new TitleLabelItem(ResManager.GetString("IDS_ANALYSIS_MODE") + colon, analysisModel, false, false, true));
            list.Add(new TitleLabelItem(ResManager.GetString("IDS_TITLE_DEPARTMENT") + colon, department, false, false, false));
            list.Add(new TitleLabelItem(ResManager.GetStrOrId("IDS_TITLE_DIAGNOSIS") + colon, diagnosis, true, true, false));
            // Replaces the label's contents with these eight rows on every call.
            this.lblPatientInfo.SetData(list);
        }

        private void UpdateRemark(string remark)
        {
            // An empty string clears the remark box, as SetModel(null) does.
            this.expandBoxRemark.Msg = remark;
        }

        #endregion
        #region Method - Repeat Method
        /// <summary>
        /// update repeat result datagridview
        /// </summary>
        private void UpdateRepeat()
        {
            // Every refresh passes through here. Detaching before the grid is restyled and
            // refilled keeps the fill's own cell and width changes from reaching
            // OnCurrentCellChanged, which would switch tests and refresh again, or
            // OnDgvTestsColumnWidthChanged, which would write config. Removing before adding also
            // leaves each handler attached exactly once.
            this.dgvTests.CurrentCellChanged -= this.OnCurrentCellChanged;
            this.dgvTests.ColumnHeaderMouseClick -= dgvTests_ColumnHeaderMouseClick;
            this.dgvTests.ColumnWidthChanged -= this.OnDgvTestsColumnWidthChanged;
            // The grid is restyled before it is refilled, while all three handlers are detached.
            this.SetRepeatDgvStyle(this.dgvTests, this.colParamName);
            // The fill gets the parameter column's current width as its input.
            this.FillRepeatDgv(this.dgvTests, this.colParamName.Width);
            this.dgvTests.CurrentCellChanged += this.OnCurrentCellChanged;
            this.dgvTests.ColumnHeaderMouseClick += dgvTests_ColumnHeaderMouseClick;
            this.dgvTests.ColumnWidthChanged += this.OnDgvTestsColumnWidthChanged;
        }

        /// <summary>
        /// dgvTests current cell changed
        /// </summary>
        /// <param name="sender">event fired object</param>
        /// <param name="e">EventArgs</param>
        private void OnCurrentCellChanged(object sender, EventArgs e)
        {
            // CurrentCell is null on an empty grid. Cells in the parameter column carry no test,
            // so they are ignored.
            if ((this.dgvTests.CurrentCell != null)
                && (this.dgvTests.CurrentCell.OwningColumn != this.colParamName))
            {
                // Every column other than colParamName must carry its TestModel in Tag, or this
                // cast throws.
                TestModel newSelectmodel = (TestModel)this.dgvTests.CurrentCell.OwningColumn.Tag;
                // With no sample or view model, currentModel is null and any tagged column counts
                // as a different test.
                TestModel currentModel = this.SampleModel == null || this.SampleModel.ViewModel == null ? null : this.SampleModel.ViewModel.GetReportCurrentTest(this.Report);
                // Only a different test object triggers a switch. After a refill the current cell
                // can land on the column of the test already shown, and comparing by reference
                // keeps that from looping into another refresh.
                if (!object.ReferenceEquals(newSelectmodel, currentModel))
                {
                    MethodInvoker methodInvoker = () =>
                    {
                        // The selected test becomes current before the refresh, so every region is
                        // redrawn for that test.
                        this.SetCurTest(newSelectmodel);
                        this.ReFreshData();
                    };
                    // Deferred with BeginInvoke because ReFreshData refills this grid through
                    // UpdateRepeat. Doing that inside the grid's own CurrentCellChanged event
                    // would rebuild the rows while the event is still running.
                    this.BeginInvoke(methodInvoker);
                }
            }
        }

        /// <summary>
        /// dgvTests ColumnHeaderMouseClick
        /// </summary>
        /// <param name="sender">event fired object</param>
        /// <param name="e">EventArgs</param>
        private void dgvTests_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Only a ResultDataGridView sender is handled, and it is only used to read the clicked
            // column's name.
            ResultDataGridView dgv = sender as ResultDataGridView;
            if (dgv != null)
            {
                string name = dgv.Columns[e.ColumnIndex].Name;
                // Ignores clicks on the parameter-name header, on an empty grid, and on a column
                // index the first row has no cell for.
                if (name != this.colParamName.Name && this.dgvTests.Rows.Count > 0 && this.dgvTests.Rows[0].Cells.Count > e.ColumnIndex)
                {
                    // Clears the existing selection so that only the first visible row of the
                    // clicked column ends up selected.
                    this.dgvTests.ClearSelection();
                    this.SelectColumnFirstVisibleRow(this.dgvTests, e.ColumnIndex);
                }
            }
        }

        /// <summary>
        /// redraw pre and cur dgvTests column width changed
        /// </summary>
        /// <param name="sender">event fired object</param>
        /// <param name="e">EventArgs</param>
        private void OnDgvTestsColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            // One width is saved for all repeat columns, not a width per column.
            int changedWidth = e.Column.Width;
            ConfigHelper.UpdateRepeatResultColumnWidthConfig(changedWidth);
            // Detached while the new width is copied to the other columns, so each copied width
            // doesn't fire this handler again. The width the user set is saved to config first.
            this.dgvTests.ColumnWidthChanged -= OnDgvTestsColumnWidthChanged;
            // Starts at column 1, so colParamName at index 0 keeps its own width.
            UIHelper.SetDataGridViewColumnWidth(this.dgvTests, 1, changedWidth);
            this.dgvTests.ColumnWidthChanged += OnDgvTestsColumnWidthChanged;
        }

        #endregion
        /// <summary>
        /// Runs for each drag step. It re-runs the visibility pass and then clamps the proposed
        /// position before the label moves there.
        /// </summary>
        private void OnmrPatientInfoSplitter_SpliterLableMoving(object sender, SplitterLableEventArgs e)
        {
            GetVisiblePatientRegionControls(true, true);
            // The dragged position is passed through AdjustVeritalSplitLable and written back into
            // e.SplitterPos. Visibility is set first so the adjustment sees the current controls.
            e.SplitterPos = LayoutHelper.AdjustVeritalSplitLable(baseInfoSplitterContainer.Panel1, tcpatientBaseInfo, expandBoxRemark,
                mrPatientInfoSplitter, e.SplitterPos);
        }

        private void OnmrPatientInfoSplitter_SpliterLableMoved(object sender, SplitterLableEventArgs e)
        {
            // Once the label is dropped, the left region is laid out again around its new
            // position.
            PatientRegionSplitterMoved();
        }

        private void PatientRegionSplitterMoved()
        {
            // The same call LayoutPanel makes, with both patient info and remark shown.
            LayoutPatientRegionPanel(new Dictionary<Control, int>(), true, true, false);
        }
        private void LayoutPatientRegionPanel(Dictionary<Control, int> patientRegionCtrlSizesList, bool patientInfoDisplay,
            bool noteDisplay, bool ruleRecordDisplay)
        {
            // Visibility must be decided before laying out, because only the visible controls
            // share the panel's height.
            List<Control> visibleRegionCtrls = GetVisiblePatientRegionControls(patientInfoDisplay, noteDisplay);
            // Divides Panel1's height among the visible controls around the splitter label. The
            // size map is empty here, so no preset heights are given.
            LayoutHelper.LayoutVeritalSplitLablePanel(baseInfoSplitterContainer.Panel1, visibleRegionCtrls, patientRegionCtrlSizesList);

            // Leaves 30 px of the container above the label, for example 466 → 436. A container
            // shorter than 30 px gives a height of 0, never a negative one.
            lblPatientInfo.Height = Math.Max(0, tcpatientBaseInfo.Height - 30);
        }
        private List<Control> GetVisiblePatientRegionControls(bool patientInfoDisplay, bool noteDisplay)
        {
            // The splitter label has no entry in the display dictionary, so GetVisibleCtrls alone
            // decides whether it stays visible.
            List<Control> allPatientRegionCtrls = new List<Control>()
            {
                tcpatientBaseInfo,mrPatientInfoSplitter, expandBoxRemark
            };
            Dictionary<Control, bool> patientRegionCtrlDisplayState = new Dictionary<Control, bool>()
            {
                { tcpatientBaseInfo, patientInfoDisplay},
                { expandBoxRemark, noteDisplay}
            };

            List<Control> visibleCtrls = LayoutHelper.GetVisibleCtrls(allPatientRegionCtrls, patientRegionCtrlDisplayState);
            // Shows or hides each of the three controls to match the list just computed.
            HideShowControl(allPatientRegionCtrls, visibleCtrls);

            return visibleCtrls;
        }

        /// <summary>
        /// Every control in the list is either shown or hidden explicitly, so none keeps a stale
        /// state.
        /// </summary>
        private void HideShowControl(List<Control> allControls, List<Control> visibleControls)
        {
            // Contains compares references, so each control is matched as the same instance.
            foreach (Control ctrl in allControls)
            {
                if (visibleControls.Contains(ctrl))
                {
                    ctrl.Show();
                }
                else
                {
                    ctrl.Hide();
                }
            }
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Only components registered in the container are disposed here. base.Dispose disposes
            // the child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            this.mainTableLayout = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.flagTableLayout = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.expandBoxFlag = new LabXpertDmuClient.ExpandBox();
            this.lblTotalArea = new System.Windows.Forms.Label();
            this.sampleFlowControl = new LabXpertDmuClient.SampleFlowControl();
            this.dgvChroma = new LabXpertDmuClient.ResultDataGridView();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colArea = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPer = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tcChroma = new Quavito.Hematology.CustomControls.TitleContainer();
            this.chromatoGraphCtrl = new Quavito.Hematology.CustomControls.ChromatoGraphCtrl2D();
            this.baseInfoSplitterContainer = new LabXpertDmuClient.LabXpertSplitContainer();
            this.tcpatientBaseInfo = new Quavito.Hematology.CustomControls.TitleContainer();
            this.lblPatientInfo = new LabXpertDmuClient.TitleLabel();
            this.btnExpandPatientInfo = new LabXpertDmuClient.CommandMenuItem();
            this.expandBoxRemark = new LabXpertDmuClient.ExpandBox();
            this.mrPatientInfoSplitter = new Quavito.Hematology.PublicControls.MRSpliterLable();
            this.tableLayoutMiddle = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.tcReexamResult = new Quavito.Hematology.CustomControls.TitleContainer();
            this.dgvTests = new LabXpertDmuClient.ResultDataGridView();
            this.colParamName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.txtResearchRemark = new LabXpertDmuClient.CustomBorderTextBox();
            this.mainTableLayout.SuspendLayout();
            this.flagTableLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvChroma)).BeginInit();
            this.tcChroma.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.baseInfoSplitterContainer)).BeginInit();
            this.baseInfoSplitterContainer.Panel1.SuspendLayout();
            this.baseInfoSplitterContainer.Panel2.SuspendLayout();
            this.baseInfoSplitterContainer.SuspendLayout();
            this.tcpatientBaseInfo.SuspendLayout();
            this.tableLayoutMiddle.SuspendLayout();
            this.tcReexamResult.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTests)).BeginInit();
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
            this.mainTableLayout.TabIndex = 5;
            // 
            // flagTableLayout
            // 
            this.flagTableLayout.ColumnCount = 3;
            this.flagTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 314F));
            this.flagTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.flagTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.flagTableLayout.Controls.Add(this.expandBoxFlag, 2, 0);
            this.flagTableLayout.Controls.Add(this.lblTotalArea, 0, 3);
            this.flagTableLayout.Controls.Add(this.sampleFlowControl, 0, 5);
            this.flagTableLayout.Controls.Add(this.dgvChroma, 0, 2);
            this.flagTableLayout.Controls.Add(this.tcChroma, 0, 0);
            this.flagTableLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flagTableLayout.Location = new System.Drawing.Point(581, 8);
            this.flagTableLayout.Margin = new System.Windows.Forms.Padding(0);
            this.flagTableLayout.Name = "flagTableLayout";
            this.flagTableLayout.RowCount = 5;
            this.flagTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 194F));
            this.flagTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.flagTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 289F));
            this.flagTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.flagTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.flagTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.flagTableLayout.Size = new System.Drawing.Size(480, 805);
            this.flagTableLayout.TabIndex = 4;
            // 
            // expandBoxFlag
            // 
            this.expandBoxFlag.AutoScroll = true;
            this.expandBoxFlag.Dock = System.Windows.Forms.DockStyle.Fill;
            this.expandBoxFlag.IsShowEdit = false;
            this.expandBoxFlag.Location = new System.Drawing.Point(322, 0);
            this.expandBoxFlag.Margin = new System.Windows.Forms.Padding(0);
            this.expandBoxFlag.Msg = "";
            this.expandBoxFlag.Name = "expandBoxFlag";
            this.expandBoxFlag.Padding = new System.Windows.Forms.Padding(3, 28, 3, 3);
            this.expandBoxFlag.Size = new System.Drawing.Size(158, 190);
            this.expandBoxFlag.TabIndex = 1;
            this.expandBoxFlag.Title = "#Flag";
            // 
            // lblTotalArea
            // 
            this.lblTotalArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblTotalArea.Location = new System.Drawing.Point(3, 487);
            this.lblTotalArea.Name = "lblTotalArea";
            this.lblTotalArea.Size = new System.Drawing.Size(308, 20);
            this.lblTotalArea.TabIndex = 13;
            this.lblTotalArea.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // sampleFlowControl
            // 
            this.sampleFlowControl.BackColor = System.Drawing.Color.Transparent;
            this.flagTableLayout.SetColumnSpan(this.sampleFlowControl, 3);
            this.sampleFlowControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sampleFlowControl.Location = new System.Drawing.Point(0, 515);
            this.sampleFlowControl.Margin = new System.Windows.Forms.Padding(0);
            this.sampleFlowControl.Name = "sampleFlowControl";
            this.sampleFlowControl.Size = new System.Drawing.Size(480, 290);
            this.sampleFlowControl.TabIndex = 9;
            // 
            // dgvChroma
            // 
            this.dgvChroma.AllowUserToAddRows = false;
            this.dgvChroma.AllowUserToDeleteRows = false;
            this.dgvChroma.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.dgvChroma.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvChroma.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.dgvChroma.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgvChroma.ColumnHeadersHeight = 25;
            this.dgvChroma.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvChroma.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colName,
            this.colTime,
            this.colArea,
            this.colPer});
            this.flagTableLayout.SetColumnSpan(this.dgvChroma, 3);
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvChroma.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvChroma.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvChroma.EnableHeadersVisualStyles = false;
            this.dgvChroma.GroupLineColor = System.Drawing.Color.DarkGray;
            this.dgvChroma.Location = new System.Drawing.Point(0, 198);
            this.dgvChroma.Margin = new System.Windows.Forms.Padding(0);
            this.dgvChroma.Name = "dgvChroma";
            this.dgvChroma.ReadOnly = true;
            this.dgvChroma.RowHeadersVisible = false;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(246)))), ((int)(((byte)(247)))));
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(246)))), ((int)(((byte)(247)))));
            this.dgvChroma.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.dgvChroma.Size = new System.Drawing.Size(480, 289);
            this.dgvChroma.TabIndex = 12;
            // 
            // colName
            // 
            this.colName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colName.HeaderText = "#色谱峰";
            this.colName.Name = "colName";
            this.colName.ReadOnly = true;
            this.colName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colTime
            // 
            this.colTime.HeaderText = "#时间";
            this.colTime.Name = "colTime";
            this.colTime.ReadOnly = true;
            this.colTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colTime.Width = 120;
            // 
            // colArea
            // 
            this.colArea.HeaderText = "#区域";
            this.colArea.Name = "colArea";
            this.colArea.ReadOnly = true;
            this.colArea.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colPer
            // 
            this.colPer.HeaderText = "#%";
            this.colPer.Name = "colPer";
            this.colPer.ReadOnly = true;
            this.colPer.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // tcChroma
            // 
            this.tcChroma.BackColor = System.Drawing.Color.White;
            this.tcChroma.Controls.Add(this.chromatoGraphCtrl);
            this.tcChroma.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcChroma.Location = new System.Drawing.Point(0, 0);
            this.tcChroma.Margin = new System.Windows.Forms.Padding(0);
            this.tcChroma.Name = "tcChroma";
            this.tcChroma.Padding = new System.Windows.Forms.Padding(3, 28, 3, 3);
            this.tcChroma.Size = new System.Drawing.Size(314, 190);
            this.tcChroma.TabIndex = 11;
            this.tcChroma.Title = "#色谱图";
            // 
            // chromatoGraphCtrl
            // 
            this.chromatoGraphCtrl.CoordAxisColor = System.Drawing.Color.Black;
            this.chromatoGraphCtrl.CoordBackColor = System.Drawing.Color.White;
            this.chromatoGraphCtrl.CoordBackImage = null;
            this.chromatoGraphCtrl.CoordMargin = new System.Windows.Forms.Padding(15, 15, 15, 26);
            this.chromatoGraphCtrl.CoordScaleFont = new System.Drawing.Font("Arial", 12F);
            this.chromatoGraphCtrl.CoordScaleLineLen = 4;
            this.chromatoGraphCtrl.CoordTextColor = System.Drawing.Color.Black;
            this.chromatoGraphCtrl.CoordTitle = "";
            this.chromatoGraphCtrl.CoordTitleColor = System.Drawing.Color.White;
            this.chromatoGraphCtrl.CoordTitleFont = new System.Drawing.Font("Arial", 12F);
            this.chromatoGraphCtrl.CoordXunit = "";
            this.chromatoGraphCtrl.CoordYunit = "mOD";
            this.chromatoGraphCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chromatoGraphCtrl.IscolorfulPrint = true;
            this.chromatoGraphCtrl.Isprint = false;
            this.chromatoGraphCtrl.Location = new System.Drawing.Point(3, 28);
            this.chromatoGraphCtrl.Name = "chromatoGraphCtrl";
            this.chromatoGraphCtrl.Size = new System.Drawing.Size(308, 159);
            this.chromatoGraphCtrl.TabIndex = 0;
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
            this.baseInfoSplitterContainer.Panel1.Controls.Add(this.expandBoxRemark);
            this.baseInfoSplitterContainer.Panel1.Controls.Add(this.mrPatientInfoSplitter);
            this.baseInfoSplitterContainer.Panel1.Padding = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.baseInfoSplitterContainer.Panel1MinSize = 210;
            // 
            // baseInfoSplitterContainer.Panel2
            // 
            this.baseInfoSplitterContainer.Panel2.Controls.Add(this.tableLayoutMiddle);
            this.baseInfoSplitterContainer.Panel2.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.baseInfoSplitterContainer.Panel2MinSize = 210;
            this.baseInfoSplitterContainer.Size = new System.Drawing.Size(565, 805);
            this.baseInfoSplitterContainer.SplitterDistance = 210;
            this.baseInfoSplitterContainer.SplitterWidth = 2;
            this.baseInfoSplitterContainer.TabIndex = 5;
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
            this.tcpatientBaseInfo.Size = new System.Drawing.Size(207, 466);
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
            this.lblPatientInfo.Size = new System.Drawing.Size(203, 432);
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
            // expandBoxRemark
            // 
            this.expandBoxRemark.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.expandBoxRemark.BackColor = System.Drawing.Color.Transparent;
            this.expandBoxRemark.IsShowEdit = false;
            this.expandBoxRemark.Location = new System.Drawing.Point(0, 474);
            this.expandBoxRemark.Margin = new System.Windows.Forms.Padding(0);
            this.expandBoxRemark.Msg = "";
            this.expandBoxRemark.Name = "expandBoxRemark";
            this.expandBoxRemark.Padding = new System.Windows.Forms.Padding(3, 28, 3, 3);
            this.expandBoxRemark.Size = new System.Drawing.Size(207, 331);
            this.expandBoxRemark.TabIndex = 3;
            this.expandBoxRemark.Title = "#备注";
            // 
            // mrPatientInfoSplitter
            // 
            this.mrPatientInfoSplitter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.mrPatientInfoSplitter.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.mrPatientInfoSplitter.Location = new System.Drawing.Point(0, 466);
            this.mrPatientInfoSplitter.Margin = new System.Windows.Forms.Padding(0);
            this.mrPatientInfoSplitter.MinExtra = 30;
            this.mrPatientInfoSplitter.MinSize = 30;
            this.mrPatientInfoSplitter.Name = "mrPatientInfoSplitter";
            this.mrPatientInfoSplitter.Size = new System.Drawing.Size(207, 8);
            this.mrPatientInfoSplitter.TabIndex = 7;
            this.mrPatientInfoSplitter.SpliterLableMoved += new Quavito.Hematology.PublicControls.MRSpliterLable.SplitterLableEventHandler(this.OnmrPatientInfoSplitter_SpliterLableMoved);
            this.mrPatientInfoSplitter.SpliterLableMoving += new Quavito.Hematology.PublicControls.MRSpliterLable.SplitterLableEventHandler(this.OnmrPatientInfoSplitter_SpliterLableMoving);
            // 
            // tableLayoutMiddle
            // 
            this.tableLayoutMiddle.ColumnCount = 1;
            this.tableLayoutMiddle.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutMiddle.Controls.Add(this.tcReexamResult, 0, 3);
            this.tableLayoutMiddle.Controls.Add(this.txtResearchRemark, 0, 1);
            this.tableLayoutMiddle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutMiddle.Location = new System.Drawing.Point(3, 0);
            this.tableLayoutMiddle.Name = "tableLayoutMiddle";
            this.tableLayoutMiddle.RowCount = 4;
            this.tableLayoutMiddle.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 490F));
            this.tableLayoutMiddle.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 21F));
            this.tableLayoutMiddle.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.tableLayoutMiddle.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutMiddle.Size = new System.Drawing.Size(350, 805);
            this.tableLayoutMiddle.TabIndex = 0;
            // 
            // tcReexamResult
            // 
            this.tcReexamResult.BackColor = System.Drawing.Color.White;
            this.tcReexamResult.Controls.Add(this.dgvTests);
            this.tcReexamResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcReexamResult.Location = new System.Drawing.Point(0, 805);
            this.tcReexamResult.Margin = new System.Windows.Forms.Padding(0);
            this.tcReexamResult.Name = "tcReexamResult";
            this.tcReexamResult.Padding = new System.Windows.Forms.Padding(0, 26, 0, 0);
            this.tcReexamResult.Size = new System.Drawing.Size(350, 1);
            this.tcReexamResult.TabIndex = 15;
            this.tcReexamResult.Title = "#重测结果";
            // 
            // dgvTests
            // 
            this.dgvTests.AllowUserToAddRows = false;
            this.dgvTests.AllowUserToDeleteRows = false;
            this.dgvTests.AllowUserToResizeColumns = false;
            this.dgvTests.AllowUserToResizeRows = false;
            this.dgvTests.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvTests.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.dgvTests.ColumnHeadersHeight = 25;
            this.dgvTests.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvTests.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colParamName});
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.BottomLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(184)))), ((int)(((byte)(212)))), ((int)(((byte)(226)))));
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(57)))), ((int)(((byte)(96)))));
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvTests.DefaultCellStyle = dataGridViewCellStyle4;
            this.dgvTests.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvTests.EnableHeadersVisualStyles = false;
            this.dgvTests.GridColor = System.Drawing.Color.White;
            this.dgvTests.GroupLineColor = System.Drawing.Color.DarkGray;
            this.dgvTests.Location = new System.Drawing.Point(0, 26);
            this.dgvTests.Margin = new System.Windows.Forms.Padding(0);
            this.dgvTests.MultiSelect = false;
            this.dgvTests.Name = "dgvTests";
            this.dgvTests.RowHeadersVisible = false;
            this.dgvTests.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvTests.ShowCellToolTips = false;
            this.dgvTests.Size = new System.Drawing.Size(350, 0);
            this.dgvTests.TabIndex = 2;
            // 
            // colParamName
            // 
            this.colParamName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colParamName.Frozen = true;
            this.colParamName.HeaderText = "参数";
            this.colParamName.Name = "colParamName";
            this.colParamName.ReadOnly = true;
            this.colParamName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colParamName.Width = 140;
            // 
            // txtResearchRemark
            // 
            this.txtResearchRemark.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtResearchRemark.Location = new System.Drawing.Point(0, 490);
            this.txtResearchRemark.Margin = new System.Windows.Forms.Padding(0);
            this.txtResearchRemark.Multiline = true;
            this.txtResearchRemark.Name = "txtResearchRemark";
            this.txtResearchRemark.Size = new System.Drawing.Size(350, 21);
            this.txtResearchRemark.DrawBorderStyle = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.txtResearchRemark.ReadOnly = true;
            this.txtResearchRemark.TabIndex = 14;
            // 
            // A1cReportResultPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.mainTableLayout);
            this.Name = "A1cReportResultPanel";
            this.Size = new System.Drawing.Size(1069, 820);
            this.mainTableLayout.ResumeLayout(false);
            this.flagTableLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvChroma)).EndInit();
            this.tcChroma.ResumeLayout(false);
            this.baseInfoSplitterContainer.Panel1.ResumeLayout(false);
            this.baseInfoSplitterContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.baseInfoSplitterContainer)).EndInit();
            this.baseInfoSplitterContainer.ResumeLayout(false);
            this.tcpatientBaseInfo.ResumeLayout(false);
            this.tableLayoutMiddle.ResumeLayout(false);
            this.tableLayoutMiddle.PerformLayout();
            this.tcReexamResult.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvTests)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Container for non-visual components. It is disposed in Dispose when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        protected Quavito.Hematology.PublicControls.MRTableLayoutPanel mainTableLayout;
        /// <summary>
        /// Splits the left column (patient info and remark) from the middle column. Its splitter
        /// distance comes from the layout config in LayoutPanel, and each side keeps at least 210
        /// px.
        /// </summary>
        protected LabXpertSplitContainer baseInfoSplitterContainer;
        /// <summary>
        /// Patient info box at the top of the left column. lblPatientInfo is resized to 30 px less
        /// than this box's height after each layout.
        /// </summary>
        private Quavito.Hematology.CustomControls.TitleContainer tcpatientBaseInfo;
        private TitleLabel lblPatientInfo;
        private CommandMenuItem btnExpandPatientInfo;
        /// <summary>
        /// Remark box under the splitter label. Its edit action opens the remark dialog.
        /// </summary>
        private ExpandBox expandBoxRemark;
        /// <summary>
        /// The fixed 480 px right column: the chromatogram and flag box share the 194 px top row,
        /// the peak table fills the 289 px row, the total area label fills the 20 px row, and the
        /// flow control sits below, spanning all three columns.
        /// </summary>
        private Quavito.Hematology.PublicControls.MRTableLayoutPanel flagTableLayout;
        /// <summary>
        /// Middle column: the parameter grid sits in the 490 px row, the read-only note in the 21
        /// px row, then an 8 px gap and the repeat grid in the percent row.
        /// </summary>
        private Quavito.Hematology.PublicControls.MRTableLayoutPanel tableLayoutMiddle;
        /// <summary>
        /// Read-only peak table. UpdatePeaks fills it through the indices of its four columns.
        /// </summary>
        private ResultDataGridView dgvChroma;
        private Quavito.Hematology.CustomControls.TitleContainer tcChroma;
        private Quavito.Hematology.CustomControls.ChromatoGraphCtrl2D chromatoGraphCtrl;
        private Label lblTotalArea;
        private DataGridViewTextBoxColumn colName;
        private DataGridViewTextBoxColumn colTime;
        private DataGridViewTextBoxColumn colArea;
        private DataGridViewTextBoxColumn colPer;
        private ExpandBox expandBoxFlag;
        /// <summary>
        /// Shows the route action, sample state and review actions, and raises the refresh, reexam
        /// and critical comment requests that this panel handles.
        /// </summary>
        private SampleFlowControl sampleFlowControl;
        /// <summary>
        /// Drag handle between the patient info box and the remark box. MinSize and MinExtra are
        /// both 30.
        /// </summary>
        private MRSpliterLable mrPatientInfoSplitter;
        private CustomBorderTextBox txtResearchRemark;
        /// <summary>
        /// Repeat-result grid. Column 0 is colParamName, and every other column must carry its
        /// TestModel in Tag, because OnCurrentCellChanged casts the Tag.
        /// </summary>
        private ResultDataGridView dgvTests;
        private Quavito.Hematology.CustomControls.TitleContainer tcReexamResult;
        /// <summary>
        /// Frozen 140 px parameter name column. Its width is passed to FillRepeatDgv, and it keeps
        /// its own width when the other column widths are copied.
        /// </summary>
        private DataGridViewTextBoxColumn colParamName;
    }
}
