/*
 * Shows the blood-routine repeat tests of one sample side by side: dgvTests has one row per
 * displayed parameter and one column per test (up to 50), and the CRP and SAA grids are filled
 * through the base class. RefreshData rebuilds all three grids. It detaches the selection and
 * width handlers while it fills them and reattaches them afterwards. Picking a test column redraws
 * the graph and, through a deferred SetCurTest, makes that test the view model's current test.
 * btnMode switches between BeginMergeMode, which opens an edit and shows checkboxes on the other
 * tests' cells, and SubmitMerge, which copies the checked values into the current test and ends
 * the edit; btnCancel and CanLeave drop merge mode instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quavito.Hematology.Logger;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using System.Drawing;
using System.Collections.Generic;
using Quavito.Hematology.CustomControls;
using LabXpertDmuClient.Properties;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    using EditWbcSeriesResult = Quavito.Hematology.CommonTypes.EditWbcSeriesResult;
    public partial class RepeatResultPanel : RepeatResultPanelBase
    {
        /// <summary>
        /// True only after BeginMergeMode has begun an edit, and reset by SubmitMerge, cancel or
        /// RefreshData; btnMode's click reads it to choose between starting and submitting a merge.
        /// </summary>
        bool isMergeMode;
        /// <summary>
        /// Filled by GetDisplyaParams; its entries decide the rows of dgvTests, and an empty list
        /// leaves every test column hidden.
        /// </summary>
        List<ParamDisplayDescription> testParams;
        /// <summary>
        /// Test of the selected column, compared by reference in OnCurrentCellChanged to skip
        /// redundant redraws; RefreshData sets it to null first, and SetCurTest reads its
        /// Identifier.
        /// </summary>
        TestModel curSelectModel;

        public RepeatResultPanel()
        {
            // The 50 test columns below go after colName, so grid column index n always holds test
            // n-1.
            InitializeComponent();

            dgvTests.RowsDefaultCellStyle.BackColor = ThemeManager.Instance.ColorTable.ZebraDark;
            dgvTests.AlternatingRowsDefaultCellStyle.BackColor = ThemeManager.Instance.ColorTable.ZebraLight;
            dgvTests.BackgroundColor = ThemeManager.Instance.ColorTable.ZebraLight;
            dgvTests.RowTemplate.Height = 21;

            // Column
            for (int i = 1; i <= 50; ++i)
            {
                // Each test column uses CheckBoxCell cells so merge mode can show a checkbox on a
                // value; outside merge mode the checkbox is hidden and only DescText is shown.
                CheckBoxColumn dctColumn = new CheckBoxColumn();
                dctColumn.HeaderText = "Column" + i;
                dctColumn.Name = "col" + i;
                dctColumn.Resizable = DataGridViewTriState.True;
                dctColumn.Width = 150;
                dgvTests.Columns.Add(dctColumn);
            }

            // Must follow the column loop, because it replaces the header cell of every column
            // already present from index 1 on, and later code casts those headers to
            // DataGridViewRepeatHeaderCell.
            SetColumnHeader();
            SetBtnStyle();

            List<DataGridViewTextBoxColumn> colList = new List<DataGridViewTextBoxColumn>();
            colList.Add(colName);
            colList.Add(colCrpName);
            colList.Add(colSaaName);
            // The three parameter-name columns are passed together so the base class can give them
            // a common width, keeping the CRP, SAA and main grids lined up.
            RepeatResultPanelBase.InitColParamNameWidth(colList);

            RepeatResultPanelBase.InitResultDataGridView(dgvCrpTests);

            RepeatResultPanelBase.InitResultDataGridView(dgvSAATestResults);
        }

        /// <summary>
        /// Fixed to BloodRoutine; RefreshData, GetDisplyaParams, SetCurTest and the merge methods
        /// all use it to pick the sample's tests and current test.
        /// </summary>
        public ReportType Report
        {
            get { return ReportType.BloodRoutine; }
        }

        /// <summary>
        /// Report set handed to ViewModel.BeginEdit whenever this panel opens an edit.
        /// </summary>
        public List<ReportType> Reports
        {
            get { return SimpleReportOperateTarget.BloodRoutine.Reports; }
        }        

        /// <summary>
        /// Attaches the handlers once the window exists. RefreshData later removes and re-adds the
        /// selection, header-click and width handlers, so each stays subscribed once;
        /// CellValueChanged is attached only here.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            this.dgvTests.CellValueChanged += new DataGridViewCellEventHandler(this.OnCellValueChanged);

            this.dgvTests.CurrentCellChanged += new EventHandler(this.OnCurrentCellChanged);
            this.dgvTests.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(dgvTests_ColumnHeaderMouseClick);
            this.dgvTests.ColumnWidthChanged += new DataGridViewColumnEventHandler(OnDgvTestsColumnWidthChanged);

            this.dgvCrpTests.ColumnWidthChanged += new DataGridViewColumnEventHandler(OnDgvTestsColumnWidthChanged);

            this.dgvSAATestResults.ColumnWidthChanged += new DataGridViewColumnEventHandler(OnDgvTestsColumnWidthChanged);
        }

        /// <summary>
        /// Removing a delegate that is not subscribed does nothing for .NET events, so this can
        /// list every handler attached here or in RefreshData's finally block.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);

            this.dgvTests.CellValueChanged -= new DataGridViewCellEventHandler(this.OnCellValueChanged);
            this.dgvTests.CurrentCellChanged -= new EventHandler(this.OnCurrentCellChanged);
            this.dgvTests.ColumnHeaderMouseClick -= new DataGridViewCellMouseEventHandler(dgvTests_ColumnHeaderMouseClick);
            this.dgvTests.ColumnWidthChanged -= new DataGridViewColumnEventHandler(OnDgvTestsColumnWidthChanged);
            this.dgvCrpTests.CurrentCellChanged -= new EventHandler(OnDgvCurrentCellChanged);
            this.dgvCrpTests.ColumnHeaderMouseClick -= new DataGridViewCellMouseEventHandler(OnColumnHeaderClick);
            this.dgvCrpTests.ColumnWidthChanged -= new DataGridViewColumnEventHandler(OnDgvTestsColumnWidthChanged);

            this.dgvSAATestResults.CurrentCellChanged -= new EventHandler(OnDgvCurrentCellChanged);
            this.dgvSAATestResults.ColumnHeaderMouseClick -= new DataGridViewCellMouseEventHandler(OnColumnHeaderClick);
            this.dgvSAATestResults.ColumnWidthChanged -= new DataGridViewColumnEventHandler(OnDgvTestsColumnWidthChanged);
        }

        /// <summary>
        /// btnMode's text is not set here, because it depends on merge mode and is set in
        /// RefreshData and BeginMergeMode.
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();

            colName.HeaderText = ResManager.GetStrOrId("IDS_TITLE_PARAMETER");
            btnCancel.Text = ResManager.GetStrOrId("IDS_CANCEL");
            colCrpName.HeaderText = ResManager.GetStrOrId("IDS_TITLE_PARAMETER");
            colSaaName.HeaderText = ResManager.GetStrOrId("IDS_TITLE_PARAMETER");
        }

        /// <summary>
        /// The base class adjusts column widths on these three grids as one group.
        /// </summary>
        protected override List<DataGridView> GetColumnWidthAdjustDataGridViews()
        {
            return new List<DataGridView>()
            {
                dgvTests, dgvCrpTests, dgvSAATestResults
            };
        }

        protected override void RefreshData()
        {
            base.RefreshData();

            // Cleared so that only a column matching the current test in this refresh can set it
            // again.
            this.curSelectModel = null;

            this.btnCancel.Visible = false;
            this.isMergeMode = false;
            this.btnMode.Text = ResManager.GetStrOrId("IDS_REEXAM_RESULTS_MERGE_PARAM");
            // Handlers are detached before Rows.Clear and the column changes, so rebuilding the
            // grid cannot fire OnCurrentCellChanged and push a selection back into the view model.
            this.dgvTests.CurrentCellChanged -= new EventHandler(this.OnCurrentCellChanged);
            this.dgvTests.ColumnHeaderMouseClick -= new DataGridViewCellMouseEventHandler(dgvTests_ColumnHeaderMouseClick);
            this.dgvTests.ColumnWidthChanged -= new DataGridViewColumnEventHandler(OnDgvTestsColumnWidthChanged);
            this.dgvTests.Rows.Clear();

            SampleModelDto sampleModelDto = this.ViewModel?.ViewModel;
            List<TestModel> tests = new List<TestModel>();
            TestModel[] allTest = sampleModelDto?.GetReportTests(new List<ReportType> { this.Report });
            TestModel curTest = sampleModelDto?.GetReportCurrentTest(this.Report);
            // Tests are shown only if at least one has an analysis time; if, say, three tests
            // exist but none was analysed, tests stays empty, every test column is hidden and
            // btnMode is disabled.
            if (allTest != null)
            {
                var analyseCount = allTest.Count(t => t.AnalyseInfo != null && t.AnalyseInfo.AnalyseTime.HasValue);
                if (analyseCount > 0)
                {
                    tests = allTest.ToList();
                }
            }

            // Reads the tests again on its own and sets testParams, which the row and column steps
            // below depend on.
            this.GetDisplyaParams();

            // A merge needs at least one other test to take values from, so a single test leaves
            // the button disabled.
            this.btnMode.Enabled = tests.Count > 1;

            var width = ConfigHelper.GetRepeatResultColumnWidth();
            // Each row's Tag stores the raw parameter name, which the cell fill below,
            // BeginMergeMode and GetSelectParams use to match parameters by name.
            if (tests.Count > 0 && testParams.Count > 0)
            {
                int rowIndex = 0;
                foreach (var t in testParams)
                {
                    this.dgvTests.Rows.Add(new object[] { DataDictionary.GetParamName(t.Name) });
                    this.dgvTests.Rows[rowIndex].Tag = t.Name;
                    ++rowIndex;
                }
            }
            else
            {
                // With nothing to list, the graph is cleared with null arguments.
                this.graphicCttrl.UpdateGraph(null, null);
            }

            // set column
            for (int i = 0; i < 50; ++i)
            {
                // Column 0 is the name column, so test i goes to column i+1; with three tests,
                // columns 1 to 3 are shown and 4 to 50 hidden.
                var dataGridViewColumnIndex = i + 1;
                if (testParams.Count > 0 && tests.Count > i)
                {
                    this.dgvTests.Columns[dataGridViewColumnIndex].Visible = true;
                    this.dgvTests.Columns[dataGridViewColumnIndex].AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
                    this.dgvTests.Columns[dataGridViewColumnIndex].Width = width;
                    // The TestModel in the column Tag is what OnCurrentCellChanged, BeginMergeMode
                    // and GetSelectParams read back.
                    this.dgvTests.Columns[dataGridViewColumnIndex].Tag = tests[i];

                    var headCell = this.dgvTests.Columns[dataGridViewColumnIndex].HeaderCell as DataGridViewRepeatHeaderCell;
                    if (headCell != null)
                    {
                        var analyseInfo = tests[i].AnalyseInfo;
                        // First header line: the instrument name, or the serial number when the
                        // name is empty, or empty text when the test has no analysis info.
                        headCell.FirstTitle = analyseInfo == null ? string.Empty :
                            (string.IsNullOrEmpty(analyseInfo.InstrumentName)
                            ? analyseInfo.InstrumentSerialNo
                            : analyseInfo.InstrumentName);

                        var time = analyseInfo?.AnalyseTime;
                        headCell.SecondTitle = time == null ? string.Empty : UIHelper.SwitchDateTimeFormat(time.Value, false);
                    }

                    // Every cell is reset to unchecked, read-only and without checkbox, so a
                    // previous merge session leaves no ticks; FirstOrDefault hands GetFormatValue
                    // a null when this test lacks the row's parameter.
                    foreach (DataGridViewRow row in this.dgvTests.Rows)
                    {
                        CheckBoxCell cell = (CheckBoxCell)row.Cells[dataGridViewColumnIndex];
                        cell.ReadOnly = true;
                        cell.Value = false;
                        cell.ShowCheckBox = false;
                        cell.DescText = GetFormatValue(tests[i].Parameters.FirstOrDefault(p => p.Name == row.Tag.ToString()));
                    }

                    // The column of the view model's current test is selected, its header
                    // highlighted and the graph drawn for it. This runs while CurrentCellChanged
                    // is detached, so SetCurTest is not triggered.
                    if (curTest != null && tests[i].Identifier == curTest.Identifier)
                    {
                        this.curSelectModel = tests[i];

                        this.dgvTests[dataGridViewColumnIndex, 0].Selected = true;
                        this.SetSelectColumn(this.dgvTests.Columns[dataGridViewColumnIndex]);

                        this.graphicCttrl.UpdateGraph(this.curSelectModel, this.ViewModel);
                    }
                }
                else
                {
                    this.dgvTests.Columns[dataGridViewColumnIndex].Visible = false;
                }
            }
            // Reattached only after the grid is fully rebuilt.
            this.dgvTests.CurrentCellChanged += new EventHandler(this.OnCurrentCellChanged);
            this.dgvTests.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(dgvTests_ColumnHeaderMouseClick);
            this.dgvTests.ColumnWidthChanged += new DataGridViewColumnEventHandler(OnDgvTestsColumnWidthChanged);

            //CRP RESULT TABLE
            try
            {
                // The finally block reattaches these handlers even if filling a grid throws, so
                // the CRP and SAA grids never stay without them; detaching first keeps each
                // handler subscribed only once.
                this.dgvCrpTests.CurrentCellChanged -= new EventHandler(OnDgvCurrentCellChanged);
                this.dgvCrpTests.ColumnHeaderMouseClick -= new DataGridViewCellMouseEventHandler(OnColumnHeaderClick);
                this.dgvCrpTests.ColumnWidthChanged -= new DataGridViewColumnEventHandler(OnDgvTestsColumnWidthChanged);

                this.dgvSAATestResults.CurrentCellChanged -= new EventHandler(OnDgvCurrentCellChanged);
                this.dgvSAATestResults.ColumnHeaderMouseClick -= new DataGridViewCellMouseEventHandler(OnColumnHeaderClick);
                this.dgvSAATestResults.ColumnWidthChanged -= new DataGridViewColumnEventHandler(OnDgvTestsColumnWidthChanged);

                // CRP repeat tests fill dgvCrpTests, and the SAA tests in the next call fill
                // dgvSAATestResults, both with the same column width as the main grid.
                List<IRepeatTest> crpRepeatTests = GetRepeatTests(sampleModelDto, TestType.Crp);
                RefreshRepeatResult(crpRepeatTests, TestType.Crp, mainTableLayout, dgvCrpTests, colCrpName, width);

                List<IRepeatTest> hscrpRepeatTests = GetRepeatTests(sampleModelDto, TestType.SAA);
                RefreshRepeatResult(hscrpRepeatTests, TestType.SAA, mainTableLayout, dgvSAATestResults, colSaaName, width);
            }
            finally
            {
                this.dgvCrpTests.CurrentCellChanged += new EventHandler(OnDgvCurrentCellChanged);
                this.dgvCrpTests.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(OnColumnHeaderClick);
                this.dgvCrpTests.ColumnWidthChanged += new DataGridViewColumnEventHandler(OnDgvTestsColumnWidthChanged);

                this.dgvSAATestResults.CurrentCellChanged += new EventHandler(OnDgvCurrentCellChanged);
                this.dgvSAATestResults.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(OnColumnHeaderClick);
                this.dgvSAATestResults.ColumnWidthChanged += new DataGridViewColumnEventHandler(OnDgvTestsColumnWidthChanged);
            }
        }

        /// <summary>
        /// A click on a test column header selects that column's first-row cell; column 0 and
        /// negative indexes are ignored. The check on the cell count guards grids with no rows.
        /// </summary>
        private void dgvTests_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            int selectIndex = e.ColumnIndex;

            if (selectIndex <= 0)
                return;

            this.dgvTests.ClearSelection();

            if (dgvTests.Rows.Count > 0 && this.dgvTests.Rows[0].Cells.Count > selectIndex)
            {
                this.dgvTests.Rows[0].Cells[selectIndex].Selected = true;
            }
        }

        /// <summary>
        /// For the CRP and SAA grids, header clicks are passed to the base class selection logic.
        /// </summary>
        private void OnColumnHeaderClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            ResultDataGridView p_DataGridView = sender as ResultDataGridView;
            this.SetSelectColumnHeader(p_DataGridView, e.ColumnIndex);
        }

        /// <summary>
        /// Leaving during merge mode cancels the merge first, so an open merge edit is not carried
        /// away from this panel.
        /// </summary>
        public override bool CanLeave()
        {
            if (this.isMergeMode)
            {
                this.OnbtnCancel_Click(null, null);
            }
            return base.CanLeave();
        }

        /// <summary>
        /// A 44-pixel header gives two 22-pixel bands, one for each of the FirstTitle and
        /// SecondTitle that RefreshData writes into every test header.
        /// </summary>
        private void SetColumnHeader()
        {
            this.dgvTests.ColumnHeadersHeight = 22 + 22;
            for (int index = 1; index < this.dgvTests.Columns.Count; index++)
            {
                // Each test column gets its own header cell instance, since IsSelected and the
                // titles are stored per cell.
                this.dgvTests.Columns[index].HeaderCell = new DataGridViewRepeatHeaderCell();
                this.dgvTests.Columns[index].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            }
        }

        private void SetBtnStyle()
        {
            // Both buttons use images sized from btnMode; the designer gives btnCancel the same
            // 180x34 size, so the images fit it too.
            Size commandSize = new Size(this.btnMode.Width, this.btnMode.Height);
            int padding = 0x3;

            this.btnMode.NormalImg = UIHelper.GetCommandImage(commandSize, padding, Resources.Empty, ContentAlignment.MiddleLeft, LabXpertColorTable.Instance.HistoryBtnColorAvaiable);
            this.btnMode.FloatImg = UIHelper.GetCommandImage(commandSize, padding, Resources.Empty, ContentAlignment.MiddleLeft, LabXpertColorTable.Instance.HistoryBtnColorFloat);
            this.btnMode.FocusImg = UIHelper.GetCommandImage(commandSize, padding, Resources.Empty, ContentAlignment.MiddleLeft, LabXpertColorTable.Instance.HistoryBtnColorFocus);
            this.btnMode.InvalidImg = UIHelper.GetCommandImage(commandSize, padding, Resources.Empty, ContentAlignment.MiddleLeft, LabXpertColorTable.Instance.HistoryBtnColorInvalid);
            this.btnMode.PressedImg = UIHelper.GetCommandImage(commandSize, padding, Resources.Empty, ContentAlignment.MiddleLeft, LabXpertColorTable.Instance.HistoryBtnColorPress);

            this.btnCancel.NormalImg = UIHelper.GetCommandImage(commandSize, padding, Resources.Empty, ContentAlignment.MiddleLeft, LabXpertColorTable.Instance.HistoryBtnColorAvaiable);
            this.btnCancel.FloatImg = UIHelper.GetCommandImage(commandSize, padding, Resources.Empty, ContentAlignment.MiddleLeft, LabXpertColorTable.Instance.HistoryBtnColorFloat);
            this.btnCancel.FocusImg = UIHelper.GetCommandImage(commandSize, padding, Resources.Empty, ContentAlignment.MiddleLeft, LabXpertColorTable.Instance.HistoryBtnColorFocus);
            this.btnCancel.InvalidImg = UIHelper.GetCommandImage(commandSize, padding, Resources.Empty, ContentAlignment.MiddleLeft, LabXpertColorTable.Instance.HistoryBtnColorInvalid);
            this.btnCancel.PressedImg = UIHelper.GetCommandImage(commandSize, padding, Resources.Empty, ContentAlignment.MiddleLeft, LabXpertColorTable.Instance.HistoryBtnColorPress);
        }

        /// <summary>
        /// Marks only the given column's header as selected and clears the flag on every other test
        /// column.
        /// </summary>
        private void SetSelectColumn(DataGridViewColumn column)
        {
            for (int index = 1; index < this.dgvTests.Columns.Count; ++index)
            {
                var headCell = (DataGridViewRepeatHeaderCell)this.dgvTests.Columns[index].HeaderCell;
                headCell.IsSelected = this.dgvTests.Columns[index] == column;
            }
        }

        /// <summary>
        /// Builds testParams from the parameter arrays of all report tests; the loop logs and stops
        /// once the index passes 50.
        /// </summary>
        private void GetDisplyaParams()
        {
            var sampleModelDto = this.ViewModel == null ? null : this.ViewModel.ViewModel;
            TestModel[] allTest = sampleModelDto?.GetReportTests(new List<ReportType> { this.Report });

            if (allTest != null)
            {
                var paramLists = new List<ParamModel[]>();

                for (int index = 0; index < allTest.Length; ++index)
                {
                    if (index > 50)
                    {
                        GenericLogger<TraceLogger>.RecordInfo("RepeatResultPanel.GetDisplyaParams:fatal error, ReexamTime > 50, Identifier is {0}.", this.ViewModel.ViewModel.Identifier);
                        break;
                    }
                    paramLists.Add(allTest[index].Parameters);
                }

                // The merged display list then loses the CRP parameters, the default CRP and SAA,
                // which are left to the separate CRP and SAA grids.
                this.testParams = ParamResultHelper.GetDisplayParams(ParamUseType.RePort, paramLists, null, false);

                testParams.RemoveAll(p => DictionaryServiceOP.CrpParams.Contains(p.Name));

                //默认CRP
                testParams.RemoveAll(p => p.Name == Quavito.Hematology.LabXpertServices.DictionaryServiceOP.ParamNameWords.DefaultCrp);
                testParams.RemoveAll(p => p.Name == Quavito.Hematology.LabXpertServices.DictionaryServiceOP.ParamNameWords.Saa);
            }
            else
            {
                // An empty list, rather than null, keeps testParams.Count safe to read in
                // RefreshData.
                this.testParams = new List<ParamDisplayDescription>();
            }
        }

        /// <summary>
        /// Runs through BeginInvoke after a column change. When the view model is not editing and
        /// the selected test is already current, nothing happens; otherwise it opens an edit if
        /// none is open and makes the selected test current.
        /// </summary>
        private void SetCurTest()
        {
            var sampleModelDto = this.ViewModel == null ? null : this.ViewModel.ViewModel;
            TestModel curTest = sampleModelDto?.GetReportCurrentTest(this.Report);
            if (curTest == null)
            {
                return;
            }

            if (!this.ViewModel.IsEditing && curTest.Identifier == curSelectModel.Identifier)
            {
                return;
            }
            if (this.ViewModel.IsEditing || this.ViewModel.BeginEdit(Reports))
            {
                this.ViewModel.SetCurrentTest(curSelectModel.Identifier);
            }
        }

        /// <summary>
        /// Refuses with a tip if an edit is already open, and needs both a successful BeginEdit and
        /// a current test. It detaches selection and header-click handling so that ticking cells
        /// cannot change the current test during the merge.
        /// </summary>
        private void BeginMergeMode()
        {
            bool isEditing = this.ViewModel != null && this.ViewModel.IsEditing;
            if (isEditing)
            {
                MRMsgTipsHelp.Instance.ShowTipsAtCursor("IDS_FAIL");
                return;
            }
            var sampleModelDto = this.ViewModel == null ? null : this.ViewModel.ViewModel;
            TestModel curTest = sampleModelDto?.GetReportCurrentTest(this.Report);
            if (!this.ViewModel.BeginEdit(Reports) || curTest == null) return;
            this.isMergeMode = true;
            this.btnCancel.Visible = true;
            this.dgvTests.CurrentCellChanged -= new EventHandler(this.OnCurrentCellChanged);
            this.dgvTests.ColumnHeaderMouseClick -= new DataGridViewCellMouseEventHandler(dgvTests_ColumnHeaderMouseClick);
            this.btnMode.Text = ResManager.GetStrOrId("IDS_REEXAM_RESULTS_CONFIRM_MERGE");

            var noCanEditParams = DictionaryServiceOP.NoCanEditParams;
            // Only visible columns of tests other than the current one get checkboxes; the current
            // test's column stays read-only because it is the merge target.
            for (int j = 1; j < this.dgvTests.ColumnCount; j++)
            {
                if (!this.dgvTests.Columns[j].Visible)
                {
                    continue;
                }

                TestModel tm = dgvTests.Columns[j].Tag as TestModel;
                if (tm == null || tm.Identifier == curTest.Identifier)
                {
                    continue;
                }

                foreach (DataGridViewRow row in this.dgvTests.Rows)
                {
                    CheckBoxCell cell = (CheckBoxCell)row.Cells[j];
                    // A checkbox appears only for parameters outside NoCanEditParams that have
                    // displayed text, and the cell stays read-only otherwise.
                    cell.ShowCheckBox = !noCanEditParams.Contains(row.Tag as string) && !string.IsNullOrEmpty(cell.DescText);
                    cell.ReadOnly = !cell.ShowCheckBox;
                }
            }
        }

        /// <summary>
        /// Copies the ticked values into the current test, then ends the edit with EndEdit(true)
        /// and leaves merge mode.
        /// </summary>
        private void SubmitMerge()
        {
            var sampleModelDto = this.ViewModel == null ? null : this.ViewModel.ViewModel;
            TestModel curTest = sampleModelDto?.GetReportCurrentTest(this.Report);
            if (curTest == null || curTest.Parameters == null)
            {
                return;
            }

            // 获取选择的参数
            List<ParamModel> selectParams = GetSelectParams();
            // With nothing ticked, a hint is shown and merge mode and the open edit remain, so the
            // user can tick values and submit again.
            if (selectParams == null || selectParams.Count == 0)
            {
                MRMessageBox.Show(ResManager.GetStrOrId("IDS_INVALID_INPUT"), ResManager.GetString("IDS_SET_TIP_CAPTION_HINT"));
                return;
            }

            List<ParamModel> newParams = curTest.Parameters.ToList();
            foreach (ParamModel param in selectParams)
            {
                // A parameter missing from the current test is added as a new ParamModel flagged
                // Modify and MergeAdd, with result, unit and limits copied from the source.
                ParamModel pm = newParams.FirstOrDefault(p => p.Name == param.Name);
                if (pm == null)
                {
                    pm = new ParamModel(new ParamObject());
                    pm.Name = param.Name;
                    pm.FullName = param.FullName;
                    pm.Result = param.Result;
                    pm.Flag = ParamFlag.Modify | ParamFlag.MergeAdd;
                    pm.Unit = param.Unit;
                    pm.High = param.High;
                    pm.Low = param.Low;
                    newParams.Add(pm);
                    continue;
                }

                // Existing parameters are compared by formatted text; if both show the same text,
                // the parameter is left untouched. For example, if the current test shows 120 and
                // the ticked source shows 125, the result becomes 125 and the flag keeps only the
                // NeedKeepFlag bits plus Modify.
                var mergeParamResult = RepeatResultPanelBase.GetFormatValue(pm);
                var curParamResult = RepeatResultPanelBase.GetFormatValue(param);
                if (mergeParamResult != curParamResult)
                {
                    pm.Result = param.Result;
                    pm.Flag = (pm.Flag & ServiceClientsExtension.NeedKeepFlag()) | ParamFlag.Modify;
                    pm.Status &= ~ParamObjectStatus.ReView; //改变参数，重置显示条件
                }
            }
            // The whole parameter array is replaced, so the appended parameters become part of the
            // test.
            curTest.Parameters = newParams.ToArray();

            this.ViewModel.EndEdit(true);

            this.isMergeMode = false;

            EditedParamResult editedParamResult = this.ViewModel.EditedParamResult;
            // After a successful edit reported as EditWbcsPercentAndSumNoEqualHundred with a
            // positive percentage sum, the error text is shown on row 6; the RowCount check
            // ensures that row exists.
            if (editedParamResult != null && editedParamResult.IsSuccess && editedParamResult.EditWbcsResult == EditWbcSeriesResult.EditWbcsPercentAndSumNoEqualHundred
                && editedParamResult.WbcsPercentSum > 0 && this.dgvTests.RowCount > 6)
            {
                MRMsgTipsHelp.Instance.ShowTips(this.dgvTests, 0, 6, editedParamResult.DiffEditErrorMsg);
            }
            
        }

        /// <summary>
        /// Walks the same columns as BeginMergeMode and, for each ticked cell, takes the parameter
        /// of that column's test whose name matches the row Tag. If two columns were ticked in one
        /// row, SubmitMerge applies the later column last.
        /// </summary>
        private List<ParamModel> GetSelectParams()
        {
            var sampleModelDto = this.ViewModel == null ? null : this.ViewModel.ViewModel;
            TestModel curTest = sampleModelDto?.GetReportCurrentTest(this.Report);
            if (curTest == null)
            {
                return new List<ParamModel>();
            }

            var list = new List<ParamModel>();
            for (int j = 1; j < this.dgvTests.ColumnCount; j++)
            {
                if (!this.dgvTests.Columns[j].Visible)
                {
                    continue;
                }

                TestModel tm = this.dgvTests.Columns[j].Tag as TestModel;
                if (tm == null || tm.Identifier == curTest.Identifier)
                {
                    continue;
                }

                foreach (DataGridViewRow row in this.dgvTests.Rows)
                {
                    if (row.Cells[j].Value != null && (bool)row.Cells[j].Value)
                    {
                        var value = tm.Parameters.FirstOrDefault(p => p.Name == (string)row.Tag);
                        if (value != null)
                        {
                            list.Add(value);
                        }
                    }
                }
            }

            return list;
        }

        #region 事件处理
        /// <summary>
        /// Leaves merge mode and asks the view model to refresh; the button text and grid handlers
        /// are restored by RefreshData, not here.
        /// </summary>
        private void OnbtnCancel_Click(object sender, EventArgs e)
        {
            if (this.ViewModel == null || this.ViewModel.ViewModel == null)
            {
                return;
            }

            this.isMergeMode = false;
            this.btnCancel.Visible = false;
            this.ViewModel.ReFreshViewModel();
        }

        /// <summary>
        /// The same button starts merge mode, and in merge mode it submits the merge.
        /// </summary>
        private void OnbtnMode_Click(object sender, EventArgs e)
        {
            if (this.isMergeMode)
            {
                this.SubmitMerge();
                return;
            }
            this.BeginMergeMode();
        }

        /// <summary>
        /// Clicks on the name column and reselecting the same test are ignored. The graph updates
        /// at once, while SetCurTest is posted with BeginInvoke so it runs after the grid has
        /// finished changing its current cell.
        /// </summary>
        private void OnCurrentCellChanged(object sender, EventArgs e)
        {
            if (this.dgvTests.CurrentCell == null || this.dgvTests.CurrentCell.OwningColumn == this.colName)
            {
                return;
            }
            TestModel model = (TestModel)this.dgvTests.CurrentCell.OwningColumn.Tag;

            if (object.ReferenceEquals(model, this.curSelectModel))
            {
                return;
            }

            this.curSelectModel = model;

            this.graphicCttrl.UpdateGraph(this.curSelectModel, this.ViewModel);

            MethodInvoker dependency = () => { this.SetCurTest(); };

            base.BeginInvoke(dependency);
        }

        /// <summary>
        /// The CRP and SAA grids hand selection changes to the base class, which sets the current
        /// test through the view model.
        /// </summary>
        private void OnDgvCurrentCellChanged(object sender, EventArgs e)
        {
            ResultDataGridView p_DataGridView = sender as ResultDataGridView;
            RepeatResultPanelBase.SetCurrentTest(p_DataGridView, this.ViewModel, Reports);
        }

        /// <summary>
        /// Keeps at most one ticked source per parameter: ticking a cell sets the same row's other
        /// visible test columns to false. For example, ticking HGB in column 2 unticks it in
        /// columns 1 and 3. Those writes raise this event again with false, so the loop does not
        /// repeat.
        /// </summary>
        private void OnCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex < 0 || e.RowIndex < 0)
            {
                return;
            }

            DataGridViewCheckBoxCell cell = this.dgvTests[e.ColumnIndex, e.RowIndex] as DataGridViewCheckBoxCell;
            if (cell != null && cell.Value != null && (bool)cell.Value)
            {
                for (int id = 1; id < this.dgvTests.ColumnCount; ++id)
                {
                    if (this.dgvTests.Columns[id].Visible && id != e.ColumnIndex)
                    {
                        this.dgvTests[id, e.RowIndex].Value = false;
                    }
                }
            }
        }  

        #endregion
    }
}
