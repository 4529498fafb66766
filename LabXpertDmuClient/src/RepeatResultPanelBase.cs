/*
 * Base for sample detail panels that show repeat test results as a grid, with column 0 for
 * parameter names and columns 1 to 50 for one test each. InitResultDataGridView builds the 50 test
 * columns once. RefreshRepeatResult clears the rows, adds one row per displayed parameter, and
 * fills each test's header and cells. It then hides columns without a test, marks the current
 * test, sets widths and grid visibility, and scrolls to the current column. Each column's Tag
 * carries its IRepeatTest, which the selection and current-test methods read back. A width the
 * user sets is saved and copied to the grids from GetColumnWidthAdjustDataGridViews.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Quavito.Hematology.Logger;
using Quavito.Hematology.PublicControls;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public class RepeatResultPanelBase : SampleDetailPanelBase
    {
        /// <summary>
        /// Number of test columns created; tests beyond the fiftieth are not shown.
        /// </summary>
        protected const int maxReexamTime = 50;
        /// <summary>
        /// Index of the first test column; column 0 is left for the parameter name.
        /// </summary>
        private const int resultStartColumn = 1;
        /// <summary>
        /// Layout row heights for the grid, the CRP grid getting the taller one.
        /// </summary>
        private const int dgvCrpHeight = 150;
        private const int dgvSaaHeight = 110;

        public RepeatResultPanelBase()
        {
        }

        protected static void InitResultDataGridView(ResultDataGridView dgv)
        {
            dgv.RowsDefaultCellStyle.BackColor = ThemeManager.Instance.ColorTable.ZebraDark;
            dgv.AlternatingRowsDefaultCellStyle.BackColor = ThemeManager.Instance.ColorTable.ZebraLight;
            dgv.BackgroundColor = ThemeManager.Instance.ColorTable.ZebraLight;
            dgv.RowTemplate.Height = 21;
            dgv.ColumnHeadersHeight = 44;

            // Columns are appended after any already present, so the grid must already hold
            // exactly the name column at index 0 for resultStartColumn to line up.
            for (int i = 1; i <= maxReexamTime; i++)
            {
                CheckBoxColumn column = new CheckBoxColumn();
                column.HeaderText = "Column" + i;
                column.Name = "col" + i;
                column.Resizable = DataGridViewTriState.True;
                column.Width = 150;
                // This header cell holds the two title lines and the selected mark that the fill,
                // selection and scroll methods cast to and use.
                column.HeaderCell = new DataGridViewRepeatHeaderCell();
                column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                dgv.Columns.Add(column);
            }
        }

        protected static void InitColParamNameWidth(List<DataGridViewTextBoxColumn> colParams)
        {
            foreach (DataGridViewTextBoxColumn col in colParams)
            {
                col.Width = 105;
            }
        }

        protected void ClearResultDgv(ResultDataGridView dgv)
        {
            dgv.Rows.Clear();
        }

        protected static void FillParamNameColumn(ResultDataGridView dgv, List<string> paramNames)
        {
            if (paramNames == null || paramNames.Count <= 0)
            {
                return;
            }

            foreach (string paramName in paramNames)
            {
                // The first cell shows the display name while the raw parameter key goes into Tag,
                // where FillResultContent matches it against ParamModel.Name.
                int rowIndex = dgv.Rows.Add(DataDictionary.GetParamName(paramName));
                dgv.Rows[rowIndex].Tag = paramName;
            }
        }

        protected void FillRepeatTestResult(ResultDataGridView dgv, List<IRepeatTest> repeatTests)
        {
            if (repeatTests == null || repeatTests.Count <= 0)
            {
                return;
            }

            int testCount = repeatTests.Count;
            DataGridViewRowCollection rows = dgv.Rows;
            // Walks all 50 columns, not just the test count, so columns left from an earlier
            // refresh are reset. Example: 3 tests fill columns 1 to 3, while columns 4 to 50 get
            // empty headers, a null Tag and empty cells.
            for (int i = 0; i < maxReexamTime; i++)
            {
                int columnIndex = i + resultStartColumn;
                IRepeatTest test = i < testCount ? repeatTests[i] : null;
                FillColumnHeaderContent(dgv.Columns[columnIndex] as CheckBoxColumn, test);
                FillResultContent(rows, columnIndex, test == null ? null : test.Parameters);
            }
        }

        protected static string GetFormatValue(ParamModel model)
        {
            string value = string.Empty;
            // Returns an empty string for a null model or result; non-numeric results are returned
            // unformatted.
            if (model != null && model.Result != null)
            {
                value = model.Result.ToString();
                double number = 0d;
                // Parses and formats with the current culture, applying the format from
                // GetResultFormat only to values that parse as numbers.
                if (double.TryParse(value, out number))
                {
                    string format = ParamResultHelper.GetResultFormat(model.Name, model.Unit, 0);
                    if (!string.IsNullOrEmpty(format))
                    {
                        value = number.ToString(format, CultureInfo.CurrentCulture);
                    }
                }
            }

            return value;
        }

        protected void SetRepeatResultVisible(MRTableLayoutPanel layoutPanel, ResultDataGridView dgv, int dgvHeight, List<IRepeatTest> tests)
        {
            if (layoutPanel == null || dgv == null)
            {
                return;
            }

            // The grid is shown only for two or more tests; otherwise its layout row collapses to
            // height 0.
            bool visible = tests != null && tests.Count >= 2;
            int row = layoutPanel.GetRow(dgv);
            // GetRow gives -1 when the grid is not in the panel; that case, or a row past
            // RowCount, is only logged.
            if (row >= 0 && row < layoutPanel.RowCount)
            {
                dgv.Visible = visible;
                layoutPanel.RowStyles[row].Height = visible ? dgvHeight : 0;
                return;
            }

            GenericLogger<TraceLogger>.RecordInfo("RepeatResultPanelBase.SetCrpRepeatResultVisible: failed, layoutPanel is {0}, dgv is {1}, crpTests is {2}", layoutPanel, dgv, tests);
        }

        protected static void HideUnuseTestColumn(ResultDataGridView dgv)
        {
            for (int i = resultStartColumn; i < dgv.ColumnCount; i++)
            {
                // Relies on FillColumnHeaderContent having set Tag, so this must run after
                // FillRepeatTestResult.
                IRepeatTest test = (IRepeatTest)dgv.Columns[i].Tag;
                dgv.Columns[i].Visible = test != null;
            }
        }

        protected static void SetCurrentTestColumn(ResultDataGridView dgv)
        {
            // Clears the earlier selection, then selects the column, its header mark and its
            // first-row cell for the test flagged IsCurrentTest.
            dgv.ClearSelection();
            for (int i = resultStartColumn; i < dgv.ColumnCount; i++)
            {
                IRepeatTest test = (IRepeatTest)dgv.Columns[i].Tag;
                bool isCurrent = test != null && test.IsCurrentTest;
                dgv.Columns[i].Selected = isCurrent;
                ((DataGridViewRepeatHeaderCell)dgv.Columns[i].HeaderCell).IsSelected = isCurrent;
                if (dgv.RowCount > 0)
                {
                    dgv[i, 0].Selected = isCurrent;
                }
            }
        }

        protected void SetSelectColumnHeader(ResultDataGridView dgv, int columnIndex)
        {
            // Ignores column 0 and columns with no test or with the current test; for other
            // columns it selects the first-row cell.
            if (columnIndex >= resultStartColumn)
            {
                IRepeatTest test = (IRepeatTest)dgv.Columns[columnIndex].Tag;
                if (test == null || test.IsCurrentTest)
                {
                    return;
                }

                if (dgv.Rows.Count > 0 && dgv.Rows[0].Cells.Count > columnIndex)
                {
                    dgv.Rows[0].Cells[columnIndex].Selected = true;
                }
            }
        }

        protected static void SetCurrentTest(ResultDataGridView dgv, ISampleViewModel viewModel, List<ReportType> reports)
        {
            if (dgv.CurrentCell == null || viewModel == null)
            {
                return;
            }

            int columnIndex = dgv.CurrentCell.ColumnIndex;
            IRepeatTest test = (IRepeatTest)dgv.Columns[columnIndex].Tag;
            if (test == null || test.IsCurrentTest)
            {
                return;
            }

            // Deferred with BeginInvoke so the switch runs after the current grid event; the
            // current test changes only if the view model is already editing or BeginEdit with the
            // given reports succeeds.
            dgv.BeginInvoke(new MethodInvoker(delegate()
            {
                if (viewModel.IsEditing || viewModel.BeginEdit(reports))
                {
                    viewModel.SetCurrentTest(test.TestID);
                }
            }));
        }

        protected void ScrollToCurrentColumn(ResultDataGridView dgv)
        {
            int columnCount = dgv.ColumnCount;
            for (int i = resultStartColumn; i < columnCount; i++)
            {
                // Scrolls when a marked column is off-screen; if several were marked, the last one
                // wins.
                if (((DataGridViewRepeatHeaderCell)dgv.Columns[i].HeaderCell).IsSelected && !dgv.Columns[i].Displayed)
                {
                    dgv.FirstDisplayedScrollingColumnIndex = i;
                }
            }
        }

        protected void RefreshRepeatResult(List<IRepeatTest> repeatTests, TestType testType, MRTableLayoutPanel layoutPanel, ResultDataGridView dgv, DataGridViewTextBoxColumn colParamName, int columnWidth)
        {
            if (layoutPanel == null || dgv == null || colParamName == null)
            {
                return;
            }

            // Order matters: rows must exist before cells are filled, and column Tags must be set
            // before hiding and selecting read them.
            ClearResultDgv(dgv);
            List<string> paramNames = GetDisplayName(repeatTests);
            FillParamNameColumn(dgv, paramNames);
            FillRepeatTestResult(dgv, repeatTests);
            HideUnuseTestColumn(dgv);
            SetCurrentTestColumn(dgv);

            int columnCount = dgv.ColumnCount;
            for (int i = resultStartColumn; i < columnCount; i++)
            {
                // Clearing the auto-size mode lets the fixed width apply to every test column,
                // hidden ones included.
                dgv.Columns[i].AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
                dgv.Columns[i].Width = columnWidth;
            }

            int dgvHeight = testType == TestType.Crp ? dgvCrpHeight : dgvSaaHeight;
            SetRepeatResultVisible(layoutPanel, dgv, dgvHeight, repeatTests);
            ScrollToCurrentColumn(dgv);
        }

        protected List<IRepeatTest> GetRepeatTests(SampleModelDto dto, TestType testType)
        {
            if (dto != null && dto.AnalyzeTests != null)
            {
                // Keeps only tests of the given type that have an analyse time; Cast throws
                // InvalidCastException for a match that is not an IRepeatTest. A null dto or test
                // list gives null, which the fill methods treat as no tests.
                return dto.AnalyzeTests
                    .Where(p => p.Type == testType && p.AnalyseTime.HasValue)
                    .Cast<IRepeatTest>()
                    .ToList();
            }

            return null;
        }

        protected static List<string> GetDisplayName(List<IRepeatTest> tests)
        {
            if (tests == null || tests.Count <= 0)
            {
                return new List<string>();
            }

            List<ParamDisplayDescription> displayParams = ParamResultHelper.GetDisplayParams(
                ParamUseType.RePort,
                tests.Select(p => p.Parameters).ToList(),
                null,
                false);

            return displayParams.Select(p => p.Name).ToList();
        }

        /// <summary>
        /// The base returns no grids, so a width change is only saved; derived panels return the
        /// grids that should share the width.
        /// </summary>
        protected virtual List<DataGridView> GetColumnWidthAdjustDataGridViews()
        {
            return new List<DataGridView>();
        }

        protected void OnDgvTestsColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            int columnWidth = e.Column.Width;
            ConfigHelper.UpdateRepeatResultColumnWidthConfig(columnWidth);

            List<DataGridView> dgvs = GetColumnWidthAdjustDataGridViews().Where(d => d != null).ToList();
            // The handler is detached while widths are set in code so those changes do not raise
            // it again, then reattached.
            dgvs.ForEach(d => d.ColumnWidthChanged -= OnDgvTestsColumnWidthChanged);
            dgvs.ForEach(d => UIHelper.SetDataGridViewColumnWidth(d, resultStartColumn, columnWidth));
            dgvs.ForEach(d => d.ColumnWidthChanged += OnDgvTestsColumnWidthChanged);
        }

        private static void FillColumnHeaderContent(CheckBoxColumn col, IRepeatTest test)
        {
            if (col == null)
            {
                throw new ArgumentNullException("col");
            }

            DataGridViewRepeatHeaderCell headerCell = col.HeaderCell as DataGridViewRepeatHeaderCell;
            if (headerCell != null)
            {
                headerCell.FirstTitle = test == null ? string.Empty : test.InstrumentName;
                DateTime? analyseTime = test != null ? test.AnalyseTime : null;
                headerCell.SecondTitle = !analyseTime.HasValue ? string.Empty : UIHelper.SwitchDateTimeFormat(analyseTime.Value, false);
                // Tag is set only when the header cell is a DataGridViewRepeatHeaderCell, which
                // holds for columns made by InitResultDataGridView.
                col.Tag = test;
            }
        }

        private static void FillResultContent(DataGridViewRowCollection rows, int columnIndex, ParamModel[] parameters)
        {
            foreach (DataGridViewRow row in rows)
            {
                CheckBoxCell cell = (CheckBoxCell)row.Cells[columnIndex];
                // Cells are used as read-only text cells, unchecked and with the checkbox hidden.
                cell.ReadOnly = true;
                cell.Value = false;
                cell.ShowCheckBox = false;

                // Row.Tag must be non-null; FillParamNameColumn sets it on every row it adds.
                ParamModel param = parameters != null
                    ? parameters.FirstOrDefault(p => p.Name == row.Tag.ToString())
                    : null;

                string text = string.Empty;
                // Only parameters of the RePort use type show a value; other cells stay empty.
                if (param != null && param.ParamUseType == ParamUseType.RePort)
                {
                    text = GetFormatValue(param);
                }

                cell.DescText = text;
            }
        }
    }
}
