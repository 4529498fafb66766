/*
 * Shows several tests of one sample side by side. dgvTests has one row per display parameter and
 * one column per test, while dgvCrpTests and dgvSAAResults show CRP and SAA results through
 * helpers inherited from RepeatResultPanelBase. RefreshData rebuilds all three grids from the view
 * model, detaching grid handlers while it fills cells and attaching them again afterwards. Moving
 * the current cell to another test column makes that test the view model's current test. btnMode
 * toggles a merge mode: BeginMergeMode opens an edit session and shows checkboxes on the other
 * tests' values, OnCellValueChanged keeps at most one checked column per row, and SubmitMerge
 * copies the checked values into the current test and ends the edit.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quavito.Hematology.Logger;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using LabXpertDmuClient.Properties;
using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// The panel serves the blood-routine report: Report is used to ask for the current test, and
    /// Reports is used for test lists and edit sessions.
    /// </summary>
    public class ListViewRepeatResultPanel : RepeatResultPanelBase, IReportOperateTarget
    {
        /// <summary>
        /// 合并模式
        /// </summary>
        bool isMergeMode = false;
        /// <summary>
        /// 当前展示参数
        /// </summary>
        List<ParamDisplayDescription> testParams = null;
        /// <summary>
        /// 当前选中样本
        /// </summary>
        TestModel curSelectModel = null;
        /// <summary>
        /// 操作简化
        /// </summary>
        private ReportType Report
        { get { return ReportType.BloodRoutine; } }
        public List<ReportType> Reports
        {
            // The report list comes from the shared BloodRoutine target, so BeginEdit,
            // GetReportTests and SetCurrentTest all work on that same set.
            get { return SimpleReportOperateTarget.BloodRoutine.Reports; }
        }


        /// <summary>
        /// Constructor
        /// </summary>
        public ListViewRepeatResultPanel()
        {
            // InitializeComponent must run first, because it creates dgvTests with colName at
            // index 0. The 50 columns added below therefore get indices 1 to 50, and every loop in
            // this class skips index 0 on that basis.
            this.InitializeComponent();

            //初始化tableView样式
            dgvTests.RowsDefaultCellStyle.BackColor = ThemeManager.Instance.ColorTable.ZebraDark;
            dgvTests.AlternatingRowsDefaultCellStyle.BackColor = ThemeManager.Instance.ColorTable.ZebraLight;
            dgvTests.BackgroundColor = ThemeManager.Instance.ColorTable.ZebraLight;

            //init table view
            this.dgvTests.RowTemplate.Height = 21;
            // There is a fixed pool of 50 test columns, which caps how many tests can be shown.
            // RefreshData fills the first N columns and hides the rest, so with 3 tests columns 1
            // to 3 are visible and 4 to 50 are hidden.
            for (int i = 1; i <= 50; i++)
            {
                CheckBoxColumn colRun = new CheckBoxColumn();
                colRun.HeaderText = "Column" + i;
                colRun.Name = "col" + i;
                colRun.Resizable = DataGridViewTriState.True;
                colRun.Width = 150;
                dgvTests.Columns.Add(colRun);
            }
            // This must run after the loop above, since it replaces the header cell of every
            // column that already exists past index 0.
            SetColumnHeader();
            SetBtnStyle();
            // The three parameter-name columns get their width set together, so the name columns
            // of the main, CRP and SAA grids line up.
            InitColParamNameWidth(new List<DataGridViewTextBoxColumn>() { this.colName, this.colCrpName, this.colSAAName });
            InitResultDataGridView(this.dgvCrpTests);
            InitResultDataGridView(this.dgvSAAResults);
        }
        public override void LoadCtrlsText()
        {
            // All three name columns use the same IDS_TITLE_PARAMETER text as their header.
            base.LoadCtrlsText();
            this.colName.HeaderText = ResManager.GetStrOrId("IDS_TITLE_PARAMETER");
            btnCancel.Text = ResManager.GetStrOrId("IDS_CANCEL");

            this.colCrpName.HeaderText = ResManager.GetStrOrId("IDS_TITLE_PARAMETER");
            this.colSAAName.HeaderText = ResManager.GetStrOrId("IDS_TITLE_PARAMETER");
        }
        /// <summary>
        /// 离开条件检查
        /// </summary>
        /// <returns></returns>
        public override bool CanLeave()
        {
            // Leaving during merge mode first goes through the cancel path. That clears the mode
            // and asks the view model to refresh before the base check decides whether leaving is
            // allowed.
            if(this.isMergeMode)
            {
                OnbtnCancel_Click(null, null);
            }
            return base.CanLeave();
        }
        /// <summary>
        /// Override OnHandleCreated
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // CellValueChanged is attached only here, so it stays active through every RefreshData
            // rebuild. Other handlers are detached and attached again around each rebuild.
            this.dgvTests.CellValueChanged += OnCellValueChanged;
            this.dgvTests.CurrentCellChanged += OnCurrentCellChanged;
            this.dgvTests.ColumnHeaderMouseClick += dgvTests_ColumnHeaderMouseClick;
            // All three grids share one width-changed handler.
            this.dgvTests.ColumnWidthChanged += OnDgvTestsColumnWidthChanged;
            this.dgvCrpTests.ColumnWidthChanged += OnDgvTestsColumnWidthChanged;
            this.dgvSAAResults.ColumnWidthChanged += OnDgvTestsColumnWidthChanged;
        }
        /// <summary>
        /// Override OnHandleDestroyed
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            // The CRP and SAA handlers removed below are the ones attached in RefreshData.
            // Removing a handler that is not attached does nothing, so this is harmless if no
            // refresh has run.
            this.dgvTests.CellValueChanged -= OnCellValueChanged;
            this.dgvTests.CurrentCellChanged -= OnCurrentCellChanged;
            this.dgvTests.ColumnHeaderMouseClick -= dgvTests_ColumnHeaderMouseClick;
            this.dgvTests.ColumnWidthChanged -= OnDgvTestsColumnWidthChanged;

            this.dgvCrpTests.CurrentCellChanged -= OnDgvCurrentCellChanged;
            this.dgvCrpTests.ColumnHeaderMouseClick -= OnColumnHeaderClick;
            this.dgvCrpTests.ColumnWidthChanged -= OnDgvTestsColumnWidthChanged;

            this.dgvSAAResults.CurrentCellChanged -= OnDgvCurrentCellChanged;
            this.dgvSAAResults.ColumnHeaderMouseClick -= OnColumnHeaderClick;
            this.dgvSAAResults.ColumnWidthChanged -= OnDgvTestsColumnWidthChanged;
        }
        /// <summary>
        /// 顺选宽度自适应表格列表
        /// </summary>
        protected override List<DataGridView> GetColumnWidthAdjustDataGridViews()
        {
            // The base class uses this list to adjust column widths in all three grids.
            return new List<DataGridView>() { this.dgvTests, this.dgvCrpTests, this.dgvSAAResults };
        }
        /// <summary>
        /// 刷新数据
        /// </summary>
        protected override void RefreshData()
        {
            base.RefreshData();
            // Selection and merge state are reset before rebuilding. A refresh in the middle of a
            // merge therefore drops the merge and puts the button back to its enter-merge label.
            this.curSelectModel = null;
            this.btnCancel.Visible = false;

            isMergeMode = false;
            this.btnMode.Text = ResManager.GetStrOrId("IDS_REEXAM_RESULTS_MERGE_PARAM");
            // These handlers are detached while cells are selected and filled below. This stops
            // the default selection from calling SetCurTest and stops the rebuild from reacting to
            // its own width changes.
            this.dgvTests.CurrentCellChanged -= OnCurrentCellChanged;
            this.dgvTests.ColumnHeaderMouseClick -= dgvTests_ColumnHeaderMouseClick;
            this.dgvTests.ColumnWidthChanged -= OnDgvTestsColumnWidthChanged;
            this.dgvTests.Rows.Clear();

            SampleModelDto viewModel = this.ViewModel == null ? null : this.ViewModel.ViewModel;
            List<TestModel> testModels = new List<TestModel>();
            // With no view model the array is empty, so testModels stays empty: no rows are added
            // and all 50 columns are hidden.
            TestModel[] curModels = viewModel == null ? new TestModel[0] : viewModel.GetReportTests(Reports);
            if (curModels.Count(t => t.AnalyseInfo != null && t.AnalyseInfo.AnalyseTime != null) > 0)//only get tests when any has set AnalyseTime.
            {
                testModels = curModels.ToList();
            }
            // This fills testParams before it is read below. It is never left null, and it becomes
            // an empty list when there is no view model.
            GetDisplyaParams();
            // A merge needs at least two test columns, one to receive values and one to take them
            // from, so the button is enabled only for more than one test.
            this.btnMode.Enabled = testModels.Count > 1;
            // This single configured width is used for every test column here and is passed to the
            // CRP and SAA grids so their columns match.
            int columnWidth = ConfigHelper.GetRepeatResultColumnWidth();
            //show params.
            if (testModels.Count > 0 && testParams.Count > 0)
            {
                int rowIndex = 0;
                foreach (ParamDisplayDescription desc in testParams)
                {
                    // Each row shows the parameter's display name. Its Tag keeps the raw name, and
                    // later steps match ParamModel.Name against that Tag.
                    this.dgvTests.Rows.Add(new object[1] { DataDictionary.GetParamName(desc.Name) });
                    this.dgvTests.Rows[rowIndex].Tag = desc.Name;
                    ++rowIndex;
                }
            }
            //show results.
            for (int i = 0; i < 50; i++)
            {
                // Test i goes into column i + 1 because column 0 holds the parameter names.
                int col = i + 1;
                if (testParams.Count > 0 && testModels.Count > i)
                {
                    dgvTests.Columns[col].Visible = true;
                    //width auto change(not manual set),clear mode
                    this.dgvTests.Columns[col].AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;                 
                    // Resetting AutoSizeMode before setting Width makes every refresh start from
                    // the configured width, even if a column was sized differently earlier.
                    dgvTests.Columns[col].Width = columnWidth;
                    // The column Tag holds its TestModel. OnCurrentCellChanged, BeginMergeMode and
                    // GetSelectParams find a column's test through it.
                    this.dgvTests.Columns[col].Tag = testModels[i];
                    DataGridViewRepeatHeaderCell header = (dgvTests.Columns[col].HeaderCell as DataGridViewRepeatHeaderCell);
                    if (header != null)
                    {
                        AnalyseInfo analyInfo = testModels[i].AnalyseInfo;
                        // The first header line shows the instrument name and falls back to the
                        // serial number when the name is empty. It is blank when there is no
                        // analyse info.
                        header.FirstTitle = analyInfo == null ? string.Empty : (string.IsNullOrEmpty(analyInfo.InstrumentName) ? analyInfo.InstrumentSerialNo : analyInfo.InstrumentName);
                        DateTime? dateTime = analyInfo == null ? null : analyInfo.AnalyseTime;
                        header.SecondTitle = dateTime == null ? string.Empty : UIHelper.SwitchDateTimeFormat(dateTime.Value, false);
                    }

                    foreach (DataGridViewRow row in dgvTests.Rows)
                    {
                        CheckBoxCell cell = row.Cells[col] as CheckBoxCell;
                        cell.ReadOnly = true;
                        // Setting the value to false does fire OnCellValueChanged, which stays
                        // attached, but that handler returns at once for false values.
                        cell.Value = false;
                        // Cells start read-only with no checkbox, showing only text.
                        // BeginMergeMode later turns on checkboxes in the columns that can be
                        // merged.
                        cell.ShowCheckBox = false;
                        // The value is looked up by the row's parameter name in this column's
                        // test. If the test has no parameter of that name, FirstOrDefault passes
                        // null to GetFormatValue.
                        cell.DescText = GetFormatValue(testModels[i].Parameters.FirstOrDefault(p => p.Name == row.Tag.ToString()));
                    }

                    // The column whose test matches the view model's current test by Identifier
                    // becomes curSelectModel. Its row 0 cell is selected and its header is marked.
                    TestModel selecTestModel = (viewModel == null ? null : viewModel.GetReportCurrentTest(this.Report));
                    if (selecTestModel != null && testModels[i].Identifier == selecTestModel.Identifier)
                    {
                        curSelectModel = testModels[i];
                        dgvTests[col, 0].Selected = true;//default select first cell.
                        SetSelectColumn(dgvTests.Columns[col]);
                    }
                }
                else
                {
                    dgvTests.Columns[col].Visible = false;
                }
            }

            // The handlers are attached only after all columns are filled, so later user cell
            // changes reach SetCurTest.
            this.dgvTests.CurrentCellChanged += OnCurrentCellChanged;
            this.dgvTests.ColumnHeaderMouseClick += dgvTests_ColumnHeaderMouseClick;
            this.dgvTests.ColumnWidthChanged += OnDgvTestsColumnWidthChanged;

            //crp and saa results.
            try
            {
                // Each handler is removed before it is added again in finally. This keeps exactly
                // one subscription however many times RefreshData runs, and finally attaches them
                // again even if filling the CRP or SAA grid throws.
                this.dgvCrpTests.CurrentCellChanged -= OnDgvCurrentCellChanged;
                this.dgvCrpTests.ColumnHeaderMouseClick -= OnColumnHeaderClick;
                this.dgvCrpTests.ColumnWidthChanged -= OnDgvTestsColumnWidthChanged;

                this.dgvSAAResults.CurrentCellChanged -= OnDgvCurrentCellChanged;
                this.dgvSAAResults.ColumnHeaderMouseClick -= OnColumnHeaderClick;
                this.dgvSAAResults.ColumnWidthChanged -= OnDgvTestsColumnWidthChanged;

                List<IRepeatTest> crpTestModels = GetRepeatTests(viewModel, TestType.Crp);
                // CRP and SAA tests are fetched and drawn by base helpers, separately from the
                // blood-routine columns above.
                RefreshRepeatResult(crpTestModels, TestType.Crp, this.mainTableLayoutPanel, this.dgvCrpTests, this.colCrpName, columnWidth);
                List<IRepeatTest> saaTestModels = GetRepeatTests(viewModel, TestType.SAA);
                RefreshRepeatResult(saaTestModels, TestType.SAA, this.mainTableLayoutPanel, this.dgvSAAResults, this.colSAAName, columnWidth);
            }
            finally
            {
                this.dgvCrpTests.CurrentCellChanged += OnDgvCurrentCellChanged;
                this.dgvCrpTests.ColumnHeaderMouseClick += OnColumnHeaderClick;
                this.dgvCrpTests.ColumnWidthChanged += OnDgvTestsColumnWidthChanged;

                this.dgvSAAResults.CurrentCellChanged += OnDgvCurrentCellChanged;
                this.dgvSAAResults.ColumnHeaderMouseClick += OnColumnHeaderClick;
                this.dgvSAAResults.ColumnWidthChanged += OnDgvTestsColumnWidthChanged;
            }
        }
        /// <summary>
        /// 设置表头特殊类型
        /// </summary>
        private void SetColumnHeader()
        {
            // The header height is raised from the designer's 25 to 44 for the test columns'
            // repeat header cells.
            this.dgvTests.ColumnHeadersHeight = 44;
            for (int i = 1; i < dgvTests.Columns.Count; i++)
            {
                // Column 0 keeps its default header. SetSelectColumn casts the headers of columns
                // 1 and up to DataGridViewRepeatHeaderCell and relies on this step.
                dgvTests.Columns[i].HeaderCell = new DataGridViewRepeatHeaderCell();
                dgvTests.Columns[i].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            }
        }
        /// <summary>
        /// 设置按键风格
        /// </summary>
        private void SetBtnStyle()
        {
            // Both buttons' state images are drawn at btnMode's size. The two buttons share the
            // same designer size of 180 by 34.
            Size drawSize = new Size(this.btnMode.Width, this.btnMode.Height);
            int space = 3;
            btnMode.NormalImg = UIHelper.GetCommandImage(drawSize, space, Resources.Empty, ContentAlignment.MiddleLeft, LabXpertColorTable.Instance.HistoryBtnColorAvaiable);
            btnMode.FloatImg = UIHelper.GetCommandImage(drawSize, space, Resources.Empty, ContentAlignment.MiddleLeft, LabXpertColorTable.Instance.HistoryBtnColorFloat);
            btnMode.FocusImg = UIHelper.GetCommandImage(drawSize, space, Resources.Empty, ContentAlignment.MiddleLeft, LabXpertColorTable.Instance.HistoryBtnColorFocus);
            btnMode.InvalidImg = UIHelper.GetCommandImage(drawSize, space, Resources.Empty, ContentAlignment.MiddleLeft, LabXpertColorTable.Instance.HistoryBtnColorInvalid);
            btnMode.PressedImg = UIHelper.GetCommandImage(drawSize, space, Resources.Empty, ContentAlignment.MiddleLeft, LabXpertColorTable.Instance.HistoryBtnColorPress);

            btnCancel.NormalImg = UIHelper.GetCommandImage(drawSize, space, Resources.Empty, ContentAlignment.MiddleLeft, LabXpertColorTable.Instance.HistoryBtnColorAvaiable);
            btnCancel.FloatImg = UIHelper.GetCommandImage(drawSize, space, Resources.Empty, ContentAlignment.MiddleLeft, LabXpertColorTable.Instance.HistoryBtnColorFloat);
            btnCancel.FocusImg = UIHelper.GetCommandImage(drawSize, space, Resources.Empty, ContentAlignment.MiddleLeft, LabXpertColorTable.Instance.HistoryBtnColorFocus);
            btnCancel.InvalidImg = UIHelper.GetCommandImage(drawSize, space, Resources.Empty, ContentAlignment.MiddleLeft, LabXpertColorTable.Instance.HistoryBtnColorInvalid);
            btnCancel.PressedImg = UIHelper.GetCommandImage(drawSize, space, Resources.Empty, ContentAlignment.MiddleLeft, LabXpertColorTable.Instance.HistoryBtnColorPress);
        }
        /// <summary>
        /// 设置当前列
        /// </summary>
        /// <param name="column"></param>
        private void SetSelectColumn(DataGridViewColumn column)
        {
            //select current test column
            for (int i = 1; i < dgvTests.Columns.Count; i++)
            {
                ((DataGridViewRepeatHeaderCell)dgvTests.Columns[i].HeaderCell).IsSelected = (dgvTests.Columns[i] == column);
            }
        }
        /// <summary>
        /// 获取显示的参数
        /// </summary>
        private void GetDisplyaParams()
        {
            // Display parameters are worked out from all tests of the sample, not only the current
            // one, so a parameter present in any test gets a row.
            SampleModelDto viewModel = this.ViewModel == null ? null : this.ViewModel.ViewModel;
            TestModel[] testModels = viewModel == null ? null : viewModel.GetReportTests(Reports);
            if (testModels != null)
            {
                List<ParamModel[]> oldParams = new List<ParamModel[]>();
                for (int i = 0; i < testModels.Length; ++i)
                {
                    // Indices 0 to 50 are collected. At index 51 the loop logs the sample's
                    // Identifier and stops.
                    if (i > 50)
                    {
                        GenericLogger<TraceLogger>.RecordInfo("RepeatResultPanel.GetDisplyaParams:fatal error, ReexamTime > 50, Identifier is {0}.", this.ViewModel.ViewModel.Identifier);
                        break;
                    }
                    oldParams.Add(testModels[i].Parameters);
                }
                // The result becomes testParams, the row list that RefreshData draws.
                testParams = ParamResultHelper.GetDisplayParams(ParamUseType.RePort, oldParams, null, false);
                //crp params will not  show.
                testParams.RemoveAll(p => DictionaryServiceOP.CrpParams.Contains(p.Name));             
                // The DefaultCrp and Saa names are removed along with CrpParams, because CRP and
                // SAA results are shown in their own grids.
                testParams.RemoveAll(p => p.Name == DictionaryServiceOP.ParamNameWords.DefaultCrp);
                testParams.RemoveAll(p => p.Name == DictionaryServiceOP.ParamNameWords.Saa);
            }
            else
            {
                // An empty list rather than null lets RefreshData read testParams.Count without a
                // null check.
                testParams = new List<ParamDisplayDescription>();
            }
        }
        /// <summary>
        /// set current test
        /// </summary>
        private void SetCurTest()
        {
            // This runs later through BeginInvoke from OnCurrentCellChanged, after curSelectModel
            // has already been set to the clicked column's test.
            SampleModelDto viewModel = this.ViewModel == null ? null : this.ViewModel.ViewModel;
            TestModel testModel = viewModel == null ? null : viewModel.GetReportCurrentTest(this.Report);
            if (this.ViewModel == null || viewModel == null || testModel == null)
            {
                return;
            }

            // With no edit session open and the clicked test already current, nothing needs to
            // change, so no edit session is started.
            if (!this.ViewModel.IsEditing && testModel.Identifier == this.curSelectModel.Identifier)
            {
                return;
            }

            // An edit session that is already open is reused. Otherwise one is opened, and the
            // current test is switched only if BeginEdit succeeds.
            if (this.ViewModel.IsEditing || this.ViewModel.BeginEdit(this.Reports))
            {
                this.ViewModel.SetCurrentTest(this.curSelectModel.Identifier);
            }
        }
        /// <summary>
        /// 开始合并模式
        /// </summary>
        private void BeginMergeMode()
        {
            // Merge mode needs its own edit session, so it is refused with a tip when an edit is
            // already open.
            bool result = (this.ViewModel != null) && this.ViewModel.IsEditing;
            if (result)
            {
                MRMsgTipsHelp.Instance.ShowTipsAtCursor("IDS_FAIL");
                return;
            }

            SampleModelDto viewModel = this.ViewModel == null ? null : this.ViewModel.ViewModel;
            TestModel currentTest = viewModel == null ? null : viewModel.GetReportCurrentTest(this.Report);
            // BeginEdit is called first, then the current test is checked. Merge mode is entered
            // only if both pass.
            if (!this.ViewModel.BeginEdit(Reports) || currentTest == null)
            {
                return;
            }

            isMergeMode = true;
            this.btnCancel.Visible = true;
            // These handlers are detached so that clicking checkboxes in other columns does not
            // switch the current test during the merge. RefreshData attaches them again.
            this.dgvTests.CurrentCellChanged -= OnCurrentCellChanged;
            this.dgvTests.ColumnHeaderMouseClick -= dgvTests_ColumnHeaderMouseClick;
            // While merging, the same button confirms the merge; OnbtnMode_Click decides which
            // action runs by checking isMergeMode.
            this.btnMode.Text = ResManager.GetStrOrId("IDS_REEXAM_RESULTS_CONFIRM_MERGE");
            List<string> noCanEditParams = DictionaryServiceOP.NoCanEditParams;
            // Only visible columns of tests other than the current one get checkboxes. The current
            // test's column stays read-only because it receives the values.
            for (int t = 1; t < dgvTests.ColumnCount; ++t)
            {
                if (!dgvTests.Columns[t].Visible)
                {
                    continue;
                }

                TestModel testModel = (dgvTests.Columns[t].Tag as TestModel);
                if (testModel == null || testModel.Identifier == currentTest.Identifier)
                {
                    continue;
                }
                foreach (DataGridViewRow row in dgvTests.Rows)
                {
                    CheckBoxCell cell = (row.Cells[t] as CheckBoxCell);
                    // A checkbox appears only for a parameter that is not in NoCanEditParams and
                    // has a displayed value. For example, an empty cell for a parameter the other
                    // test lacks stays read-only.
                    cell.ShowCheckBox = !noCanEditParams.Contains((string)row.Tag) && !string.IsNullOrEmpty(cell.DescText);
                    cell.ReadOnly = !cell.ShowCheckBox;
                }
            }
        }
        /// <summary>
        /// 确定合并
        /// </summary>
        private void SubmitMerge()
        {
            SampleModelDto viewModel = this.ViewModel == null ? null : this.ViewModel.ViewModel;
            TestModel testModel = viewModel == null ? null : viewModel.GetReportCurrentTest(this.Report);
            if (this.ViewModel == null || viewModel == null || testModel == null || testModel.Parameters == null)
            {
                return;
            }

            // An empty selection shows an invalid-input message and returns. The edit session and
            // merge mode stay open, so the user can still check values or cancel.
            List<ParamModel> paramsSelected = GetSelectParams();
            if (paramsSelected == null || paramsSelected.Count == 0)
            {
                MRMessageBox.Show(ResManager.GetStrOrId("IDS_INVALID_INPUT"), ResManager.GetString("IDS_SET_TIP_CAPTION_HINT"));
                return;
            }

            // The current test's parameters are copied into a list, so new entries can be added
            // before the array is replaced below.
            List<ParamModel> modifiedParams = testModel.Parameters.ToList();
            foreach (var item in paramsSelected)
            {
                // Selected values are matched to the current test by parameter Name. A name the
                // current test lacks is added as a new ParamModel with fields copied from the
                // selected one.
                var oldItem = modifiedParams.FirstOrDefault(p => p.Name == item.Name);
                if (oldItem == null)
                {
                    ParamModel newItem = new ParamModel(new ParamObject());
                    newItem.Name = item.Name;
                    newItem.FullName = item.FullName;
                    newItem.Result = item.Result;
                    newItem.Flag = (ParamFlag)16385;
                    newItem.Unit = item.Unit;
                    newItem.High = item.High;
                    newItem.Low = item.Low;
                    modifiedParams.Add(newItem);
                }
                else if (GetFormatValue(oldItem) != GetFormatValue(item))
                {
                    oldItem.Result = item.Result;
                    // Only the flags kept by NeedKeepFlag survive, and Modified is added.
                    oldItem.Flag = (oldItem.Flag & ServiceClientsExtension.NeedKeepFlag()) | ParamFlag.Modified;
                }
            }
            testModel.Parameters = modifiedParams.ToArray();
            // EndEdit(true) commits the replaced parameter array. Merge mode ends here and
            // btnCancel is not hidden here.
            this.ViewModel.EndEdit(true);
            isMergeMode = false;

            //special: after end edit, show tips.
            EditedParamResult editResult = this.ViewModel.EditedParamResult;
            // A tip is shown only when the edit succeeded but the WBC series percentages were
            // reported as not summing to 100 with a positive sum. dgvTests must also have more
            // than six rows.
            if (editResult != null && editResult.IsSuccess && editResult.EditWbcsResult == Quavito.Hematology.CommonTypes.EditWbcSeriesResult.EditWbcsPercentAndSumNoEqualHundred &&
                editResult.WbcsPercentSum > 0 &&
                this.dgvTests.RowCount > 6)
            {
                MRMsgTipsHelp.Instance.ShowTips(this.dgvTests, 0, 6, editResult.DiffEditErrorMsg);
            }
        }
        /// <summary>
        /// 获取选中的参数信息
        /// </summary>
        /// <returns></returns>
        private List<ParamModel> GetSelectParams()
        {
            // This walks the same columns that BeginMergeMode gave checkboxes. For each checked
            // row it takes the parameter of the same name from that column's test.
            List<ParamModel> selectedParam = new List<ParamModel>();
            SampleModelDto viewModel = this.ViewModel == null ? null : this.ViewModel.ViewModel;
            TestModel currentTest = viewModel == null ? null : viewModel.GetReportCurrentTest(this.Report);
            if (currentTest == null)
            {
                // With no current test there is nothing to merge into, so an empty list is
                // returned. SubmitMerge treats an empty list as invalid input.
                return new List<ParamModel>();
            }

            for (int t = 1; t < dgvTests.ColumnCount; t++)
            {
                if (!dgvTests.Columns[t].Visible)
                {
                    continue;
                }

                TestModel testModel = (dgvTests.Columns[t].Tag as TestModel);
                if (testModel == null || testModel.Identifier == currentTest.Identifier)
                {
                    continue;
                }

                foreach (DataGridViewRow row in dgvTests.Rows)
                {
                    // Unchecked cells hold false from RefreshData. Null is also skipped, because
                    // the bool cast would fail on it.
                    if (row.Cells[t].Value == null || (bool)row.Cells[t].Value == false)
                    {
                        continue;
                    }

                    // A checked row whose parameter is missing from that test is skipped, so the
                    // list can be shorter than the number of checked cells.
                    var selectedParamTemp = testModel.Parameters.FirstOrDefault(p => p.Name == ((string)row.Tag));
                    if (selectedParamTemp != null)
                    {
                        selectedParam.Add(selectedParamTemp);
                    }
                }
            }
            return selectedParam;
        }
        /// <summary>
        /// 设置当前显示项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvTests_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            int colIndex = e.ColumnIndex;
            // A click on the parameter-name header (index 0) is ignored. Otherwise the row 0 cell
            // of the clicked column is selected on its own.
            if (colIndex > 0)
            {
                dgvTests.ClearSelection();
                // The bounds check covers a grid with no rows, which happens when there are no
                // tests or no display parameters.
                if (dgvTests.Rows.Count > 0 && dgvTests.Rows[0].Cells.Count > colIndex)
                {
                    dgvTests.Rows[0].Cells[colIndex].Selected = true;
                }
            }
        }
        private void OnColumnHeaderClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            ResultDataGridView curDataGridView = sender as ResultDataGridView;
            // CRP and SAA header clicks are passed to the base helper with the grid that raised
            // them.
            SetSelectColumnHeader(curDataGridView, e.ColumnIndex);
        }
        /// <summary>
        /// 取消合并
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnbtnCancel_Click(object sender, EventArgs e)
        {
            if (this.ViewModel == null || this.ViewModel.ViewModel == null)
            {
                return;
            }
            // Checkbox choices are not read here. The mode flag and button are reset, and the
            // grids are rebuilt only through the view model refresh.
            isMergeMode = false;
            this.btnCancel.Visible = false;
            this.ViewModel.ReFreshViewModel();
        }
        /// <summary>
        /// 控制合并模式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnbtnMode_Click(object sender, EventArgs e)
        {
            // One button serves both steps: the first click enters merge mode and the second
            // submits the merge.
            if (isMergeMode)
            {
                SubmitMerge();
            }
            else
            {
                BeginMergeMode();
            }
        }

        /// <summary>
        /// 切换CELL 获取改变CELL
        /// </summary>
        private void OnCurrentCellChanged(object sender, EventArgs e)
        {
            // A null current cell can occur while the grid is being cleared or rebuilt. Cells in
            // the name column carry no test, so both cases are ignored.
            if (dgvTests.CurrentCell == null || dgvTests.CurrentCell.OwningColumn == this.colName)
            {
                return;
            }
            DataGridViewColumn column = dgvTests.CurrentCell.OwningColumn;

            TestModel tempCurSelectModel = (TestModel)column.Tag;
            // Reference equality against the TestModel stored in the column Tag skips moves within
            // the same column, so SetCurTest runs only when the column changes.
            if (object.ReferenceEquals(tempCurSelectModel, curSelectModel))
            {
                return;
            }
            curSelectModel = tempCurSelectModel;
            MethodInvoker del = () =>
                {
                    SetCurTest();
                };
            // BeginInvoke defers SetCurTest until this event has finished, so the grid completes
            // its cell change before the view model switches test.
            this.BeginInvoke(del);
        }
        /// <summary>
        /// crp and saa.
        /// </summary>
        private void OnDgvCurrentCellChanged(object sender, EventArgs e)
        {
            ResultDataGridView repeatDataGridView = sender as ResultDataGridView;
            // In the CRP and SAA grids, changing the current cell sets the current test through a
            // shared base helper using this panel's report list.
            RepeatResultPanelBase.SetCurrentTest(repeatDataGridView, this.ViewModel, this.Reports);
        }
        /// <summary>
        /// 改变勾选框
        /// </summary>
        private void OnCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // A negative index means a header cell, which has no checkbox value.
            if (e.ColumnIndex < 0 || e.RowIndex < 0)
            {
                return;
            }
            var curCell = this.dgvTests[e.ColumnIndex, e.RowIndex] as DataGridViewCheckBoxCell;
            // Only a change to checked goes on. Clearing the other cells below sets false, which
            // returns here, so the loop does not run again for itself.
            if (curCell == null || curCell.Value == null || (bool)curCell.Value == false)
            {
                return;
            }
            //do not allow select multiple column.
            for (int t = 1; t < dgvTests.ColumnCount; ++t)
            {
                if (dgvTests.Columns[t].Visible && t != e.ColumnIndex)
                {
                    // The same row is cleared in every other visible column, so each parameter is
                    // taken from at most one test. For example, checking row 2 in column 3 clears
                    // row 2 in columns 1, 2 and 4.
                    dgvTests[t, e.RowIndex].Value = false;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Only the designer's components container is disposed here; the base call handles the
            // rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code

        private IContainer components = null;
        private Quavito.Hematology.PublicControls.MRTableLayoutPanel mainTableLayoutPanel;
        /// <summary>
        /// The main grid: column 0 is colName and columns 1 to 50 are the test columns added in the
        /// constructor.
        /// </summary>
        private ResultDataGridView dgvTests;
        private System.Windows.Forms.DataGridViewTextBoxColumn colName;
        private Quavito.Hematology.PublicControls.MRPanel mrPanel1;
        private MRPlainButton btnMode;
        private MRPlainButton btnCancel;
        /// <summary>
        /// The CRP and SAA grids are filled through base helpers, and their handlers are managed in
        /// RefreshData.
        /// </summary>
        private ResultDataGridView dgvCrpTests;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCrpName;
        private ResultDataGridView dgvSAAResults;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSAAName;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.mainTableLayoutPanel = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.dgvCrpTests = new LabXpertDmuClient.ResultDataGridView();
            this.colCrpName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mrPanel1 = new Quavito.Hematology.PublicControls.MRPanel();
            this.btnCancel = new LabXpertDmuClient.MRPlainButton();
            this.btnMode = new LabXpertDmuClient.MRPlainButton();
            this.dgvTests = new LabXpertDmuClient.ResultDataGridView();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvSAAResults = new LabXpertDmuClient.ResultDataGridView();
            this.colSAAName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mainTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCrpTests)).BeginInit();
            this.mrPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTests)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSAAResults)).BeginInit();
            this.SuspendLayout();
            // 
            // mainTableLayoutPanel
            // 
            this.mainTableLayoutPanel.ColumnCount = 3;
            this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.mainTableLayoutPanel.Controls.Add(this.dgvCrpTests, 1, 1);
            this.mainTableLayoutPanel.Controls.Add(this.mrPanel1, 1, 4);
            this.mainTableLayoutPanel.Controls.Add(this.dgvTests, 1, 3);
            this.mainTableLayoutPanel.Controls.Add(this.dgvSAAResults, 1, 2);
            this.mainTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            this.mainTableLayoutPanel.RowCount = 6;
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.mainTableLayoutPanel.Size = new System.Drawing.Size(586, 750);
            this.mainTableLayoutPanel.TabIndex = 0;
            // 
            // dgvCrpTests
            // 
            this.dgvCrpTests.AllowUserToAddRows = false;
            this.dgvCrpTests.AllowUserToDeleteRows = false;
            this.dgvCrpTests.AllowUserToResizeColumns = false;
            this.dgvCrpTests.AllowUserToResizeRows = false;
            this.dgvCrpTests.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvCrpTests.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.dgvCrpTests.ColumnHeadersHeight = 25;
            this.dgvCrpTests.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvCrpTests.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colCrpName});
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.BottomLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(184, 212, 226);
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.FromArgb(48, 57, 96);
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvCrpTests.DefaultCellStyle = dataGridViewCellStyle1;
            this.dgvCrpTests.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvCrpTests.EnableHeadersVisualStyles = false;
            this.dgvCrpTests.GridColor = System.Drawing.Color.White;
            this.dgvCrpTests.GroupLineColor = System.Drawing.Color.DarkGray;
            this.dgvCrpTests.Location = new System.Drawing.Point(8, 8);
            this.dgvCrpTests.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
            this.dgvCrpTests.MultiSelect = false;
            this.dgvCrpTests.Name = "dgvCrpTests";
            this.dgvCrpTests.RowHeadersVisible = false;
            this.dgvCrpTests.RowTemplate.Height = 23;
            this.dgvCrpTests.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvCrpTests.ShowCellToolTips = false;
            this.dgvCrpTests.Size = new System.Drawing.Size(570, 142);
            this.dgvCrpTests.TabIndex = 1;
            // 
            // colCrpName
            // 
            this.colCrpName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colCrpName.Frozen = true;
            this.colCrpName.HeaderText = "参数";
            this.colCrpName.Name = "colCrpName";
            this.colCrpName.ReadOnly = true;
            this.colCrpName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // mrPanel1
            // 
            this.mrPanel1.BackColor = System.Drawing.Color.White;
            this.mrPanel1.Controls.Add(this.btnCancel);
            this.mrPanel1.Controls.Add(this.btnMode);
            this.mrPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mrPanel1.Location = new System.Drawing.Point(11, 645);
            this.mrPanel1.Name = "mrPanel1";
            this.mrPanel1.Size = new System.Drawing.Size(564, 94);
            this.mrPanel1.TabIndex = 1;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnCancel.BorderColor = System.Drawing.Color.FromArgb(56, 176, 38);
            this.btnCancel.ConstHeight = 34;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.FloatImg = null;
            this.btnCancel.FocusImg = null;
            this.btnCancel.ForeColor = System.Drawing.Color.FromArgb(55, 176, 38);
            this.btnCancel.Image = null;
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.InvalidImg = null;
            this.btnCancel.Location = new System.Drawing.Point(176, 52);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.NormalImg = null;
            this.btnCancel.PressedImg = null;
            this.btnCancel.ShowBorder = true;
            this.btnCancel.Size = new System.Drawing.Size(180, 34);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "#取消";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Visible = false;
            this.btnCancel.Click += new System.EventHandler(this.OnbtnCancel_Click);
            // 
            // btnMode
            // 
            this.btnMode.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnMode.BackColor = System.Drawing.Color.Transparent;
            this.btnMode.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnMode.BorderColor = System.Drawing.Color.FromArgb(56, 176, 38);
            this.btnMode.ConstHeight = 34;
            this.btnMode.FlatAppearance.BorderSize = 0;
            this.btnMode.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnMode.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnMode.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnMode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMode.FloatImg = null;
            this.btnMode.FocusImg = null;
            this.btnMode.ForeColor = System.Drawing.Color.FromArgb(55, 176, 38);
            this.btnMode.Image = null;
            this.btnMode.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnMode.InvalidImg = null;
            this.btnMode.Location = new System.Drawing.Point(176, 12);
            this.btnMode.Name = "btnMode";
            this.btnMode.NormalImg = null;
            this.btnMode.PressedImg = null;
            this.btnMode.ShowBorder = true;
            this.btnMode.Size = new System.Drawing.Size(180, 34);
            this.btnMode.TabIndex = 4;
            this.btnMode.Text = "#进入合并参数模式";
            this.btnMode.UseVisualStyleBackColor = false;
            this.btnMode.Click += new System.EventHandler(this.OnbtnMode_Click);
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
            this.colName});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.BottomLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(184, 212, 226);
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.FromArgb(48, 57, 96);
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvTests.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvTests.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvTests.EnableHeadersVisualStyles = false;
            this.dgvTests.GridColor = System.Drawing.Color.White;
            this.dgvTests.GroupLineColor = System.Drawing.Color.DarkGray;
            this.dgvTests.Location = new System.Drawing.Point(8, 258);
            this.dgvTests.Margin = new System.Windows.Forms.Padding(0);
            this.dgvTests.MultiSelect = false;
            this.dgvTests.Name = "dgvTests";
            this.dgvTests.RowHeadersVisible = false;
            this.dgvTests.RowTemplate.Height = 23;
            this.dgvTests.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvTests.ShowCellToolTips = false;
            this.dgvTests.Size = new System.Drawing.Size(570, 384);
            this.dgvTests.TabIndex = 0;
            // 
            // colName
            // 
            this.colName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colName.Frozen = true;
            this.colName.HeaderText = "参数";
            this.colName.Name = "colName";
            this.colName.ReadOnly = true;
            this.colName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dgvSAAResults
            // 
            this.dgvSAAResults.AllowUserToAddRows = false;
            this.dgvSAAResults.AllowUserToDeleteRows = false;
            this.dgvSAAResults.AllowUserToResizeColumns = false;
            this.dgvSAAResults.AllowUserToResizeRows = false;
            this.dgvSAAResults.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvSAAResults.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.dgvSAAResults.ColumnHeadersHeight = 25;
            this.dgvSAAResults.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvSAAResults.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colSAAName});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.BottomLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(184, 212, 226);
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.FromArgb(48, 57, 96);
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvSAAResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvSAAResults.DefaultCellStyle = dataGridViewCellStyle3;
            this.dgvSAAResults.EnableHeadersVisualStyles = false;
            this.dgvSAAResults.GridColor = System.Drawing.Color.White;
            this.dgvSAAResults.GroupLineColor = System.Drawing.Color.DarkGray;
            this.dgvSAAResults.Location = new System.Drawing.Point(11, 161);
            this.dgvSAAResults.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
            this.dgvSAAResults.MultiSelect = false;
            this.dgvSAAResults.Name = "dgvSAAResults";
            this.dgvSAAResults.RowHeadersVisible = false;
            this.dgvSAAResults.RowTemplate.Height = 23;
            this.dgvSAAResults.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvSAAResults.ShowCellToolTips = false;
            this.dgvSAAResults.Size = new System.Drawing.Size(564, 94);
            this.dgvSAAResults.TabIndex = 2;
            // 
            // colSAAName
            // 
            this.colSAAName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colSAAName.Frozen = true;
            this.colSAAName.HeaderText = "参数";
            this.colSAAName.Name = "colSAAName";
            this.colSAAName.ReadOnly = true;
            this.colSAAName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ListViewRepeatResultPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.mainTableLayoutPanel);
            this.Name = "ListViewRepeatResultPanel";
            this.Size = new System.Drawing.Size(586, 750);
            this.mainTableLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvCrpTests)).EndInit();
            this.mrPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvTests)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dgvSAAResults)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
