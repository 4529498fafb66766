/*
 * Shows one A1c sample report. A parameter result control is added in code to the top row, above a
 * chromatogram, a peak table with a total-area label, a flag box and a repeat-result grid.
 * SetModel hooks the sample view model's events. ReFreshData redraws each of these sections
 * through the base class update methods when the panel is entered, or when the model changes while
 * the panel is active. Selecting a cell in a repeat-result test column makes that test the
 * report's current test and redraws the panel.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.CustomControls;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

namespace LabXpertDmuClient
{
    public partial class ListViewA1cReportResultPanel : A1cReportResultBase,IReportOperateTarget
    {

        public ListViewA1cReportResultPanel() {
            InitializeComponent();
            // This must follow InitializeComponent, because it adds a control to
            // contentLayoutPanel, which is created there; being virtual, an override runs before
            // any derived constructor body.
            LoadResultControl();
        }

        public override void LoadCtrlsText() {
            base.LoadCtrlsText();
            expandBoxFlag.Title = ResManager.GetString("IDS_TITLE_FLAG");
            tcChroma.Title = ResManager.GetStrOrId("IDS_REPORT_CHROMATOGRAM");
            colName.HeaderText = ResManager.GetStrOrId("IDS_REPORT_CHROMATOPEAK");
            colTime.HeaderText = ResManager.GetStrOrId("IDS_REPORT_KEEPTIME");
            colArea.HeaderText = ResManager.GetStrOrId("IDS_REPORT_AREA");
            colPer.HeaderText = ResManager.GetStrOrId("IDS_TITLE_PERCENT");
            txtResearchRemark.Text = ResManager.GetStrOrId("IDS_PRINT_SET_DECLARE_CONTENT");

            tcReexamResult.Title = ResManager.GetStrOrId("IDS_MENU_REPEAT_RESULT");
        }

        /// <summary>
        /// Old handlers are removed before the swap so a replaced model stops raising events into
        /// this panel; passing null leaves no subscriptions, and null is still forwarded to
        /// paramResult.
        /// </summary>
        public void SetModel(ISampleViewModel model) {
            if (sampleModel != null) {
                sampleModel.ViewModelChanged -= OnSampleModelChanged;
                sampleModel.SampleStateChanged -= OnSampleStateChanged;
            }
            sampleModel = model;
            if (model != null) {
                sampleModel.ViewModelChanged += OnSampleModelChanged;
                sampleModel.SampleStateChanged += OnSampleStateChanged;
            }
            paramResult.SetModel(model);
        }

        protected virtual void LoadResultControl() {
            // The designer leaves cell (0,0) of contentLayoutPanel empty; the control fills that
            // 145 px row and spans all five columns.
            paramResult = new A1cResultControl();
            paramResult.ReportTarget = this;
            List<string> _NoCanEditParams = DictionaryServiceOP.NoCanEditParams;
            paramResult.SetNoEditableParams(_NoCanEditParams);//权限代码屏蔽
            this.contentLayoutPanel.Controls.Add(paramResult, 0, 0);
            this.contentLayoutPanel.SetColumnSpan(paramResult, 5);
            paramResult.Dock = DockStyle.Fill;

        }

        protected override void OnAttachApp()
        {
            base.OnAttachApp();
        }

        protected override void OnDetachApp()
        {
            base.OnDetachApp();
            // sampleModel is kept, so a later SetModel removes these handlers again, which does
            // nothing for handlers already removed.
            if (sampleModel != null)
            {
                sampleModel.ViewModelChanged -= OnSampleModelChanged;
                sampleModel.SampleStateChanged -= OnSampleStateChanged;
            }
        }

        protected override void OnHandleCreated(EventArgs e) {
            base.OnHandleCreated(e);
        }

        protected override void OnHandleDestroyed(EventArgs e) {
            base.OnHandleDestroyed(e);
            dgvTests.CurrentCellChanged -= OnCurrentCellChanged;
            dgvTests.ColumnHeaderMouseClick -= OndgvTests_ColumnHeaderMouseClick;
        }

        protected override void OnEnter() {
            base.OnEnter();
            DirectRefresh();
        }

        /// <summary>
        /// 重测结果 更新
        /// </summary>
        private void UpdateRepeat() {
            // The handlers stay detached while the grid is restyled and refilled, so selection and
            // width changes made by the fill do not switch the current test or save a column
            // width.
            dgvTests.CurrentCellChanged -= OnCurrentCellChanged;
            dgvTests.ColumnHeaderMouseClick -= OndgvTests_ColumnHeaderMouseClick;
            dgvTests.ColumnWidthChanged -= OnDgvTestsColumnWidthChanged;
            SetRepeatDgvStyle(dgvTests, this.colParamName);
            FillRepeatDgv(dgvTests, this.colParamName.Width);
            dgvTests.CurrentCellChanged += OnCurrentCellChanged;
            dgvTests.ColumnHeaderMouseClick += OndgvTests_ColumnHeaderMouseClick;
            dgvTests.ColumnWidthChanged += OnDgvTestsColumnWidthChanged;
        }

        /// <summary>
        /// 点击重测内容更新当前样本项目
        /// </summary>
        private void OnCurrentCellChanged(object sender, EventArgs e) {
            // Every test column carries its TestModel in Tag, so only the parameter-name column is
            // excluded before the cast.
            if (dgvTests.CurrentCell != null && dgvTests.CurrentCell.OwningColumn != this.colParamName) {
                TestModel newSelectmodel = (TestModel)dgvTests.CurrentCell.OwningColumn.Tag;
                TestModel curmodel = null == SampleModel || null == SampleModel.ViewModel ?
                    null : SampleModel.ViewModel.GetReportCurrentTest(Report);
                if (!object.ReferenceEquals(newSelectmodel, curmodel)) {
                    // The switch is deferred with BeginInvoke so the refresh, which rebuilds
                    // dgvTests, runs after the grid finishes its current-cell change.
                    this.BeginInvoke((MethodInvoker)(() => {
                        SetCurTest(newSelectmodel);
                        ReFreshData();
                    }));
                }
            }
        }

        private void OndgvTests_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e) {
            ResultDataGridView dgv = sender as ResultDataGridView;
            if (null != dgv) {
                string colName = dgv.Columns[e.ColumnIndex].Name;
                // The check on the first row's cell count keeps a header click on an empty grid or
                // a missing column from indexing out of range.
                if (colName != this.colParamName.Name
                  && dgvTests.Rows.Count > 0 && dgvTests.Rows[0].Cells.Count > e.ColumnIndex) {
                    dgvTests.ClearSelection();
                    SelectColumnFirstVisibleRow(dgvTests, e.ColumnIndex);
                }
            }
        }

        private void OnDgvTestsColumnWidthChanged(object sender, DataGridViewColumnEventArgs e) {
            int newColumnwidth = e.Column.Width;//修改的是第二列
            // The new width is saved, then applied to column 1 with this handler detached so the
            // resize does not call itself again.
            ConfigHelper.UpdateRepeatResultColumnWidthConfig(newColumnwidth);
            dgvTests.ColumnWidthChanged -= OnDgvTestsColumnWidthChanged;
            UIHelper.SetDataGridViewColumnWidth(dgvTests, 1, newColumnwidth);
            dgvTests.ColumnWidthChanged += OnDgvTestsColumnWidthChanged;
        }

        private void DirectRefresh() {
            ReFreshData();
        }

        private void OnSampleModelChanged(object sender, EventArgs e) {
            // When the panel is inactive the change is skipped; OnEnter refreshes on the next
            // entry.
            if (Isactive) ReFreshData();
        }

        private void OnSampleStateChanged(object sender, EventArgs e) {
            // A state change only asks the model to rebuild its view model; nothing is redrawn
            // directly here.
            if (null != sampleModel) sampleModel.ReFreshViewModel();
        }

        private void ReFreshData() {
            // Each update takes its target controls and column indexes as arguments, so the base
            // class needs no knowledge of this layout.
            UpdateParams(paramResult);
            UpdateGraphic(chromatoGraphCtrl);
            UpdatePeaks(dgvChroma,
                this.lblTotalArea,
                this.colName.Index,
                this.colTime.Index,
                this.colArea.Index,
                this.colPer.Index);

            UpdateAlert(expandBoxFlag);
            UpdateRepeat();
        }
       
    }
}
