/*
 * A ModulePanel base for HbA1c report views that reads the sample's view model and pushes its data
 * into controls that subclasses pass in: the parameter results, a chromatogram graph, a peak grid
 * with its total-area label, an alert box and a grid of repeat tests. Each update method reads
 * sampleModel.ViewModel again and looks up the current test for the HbA1c report, and a null at
 * any step is treated as no data. For the repeat grid, SetRepeatDgvStyle must build the columns
 * before FillRepeatDgv adds one row per display parameter and fills one column per test by
 * position. SetCurTest switches the current test, starting an edit when the model is not already
 * editing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.CustomControls;
using Quavito.Hematology.Utility;
using System.Globalization;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public class A1cReportResultBase : ModulePanel, IReportOperateTarget
    {
        #region Fields
        /// <summary>
        /// Source of all displayed data; every method here checks it for null and then shows empty
        /// content.
        /// </summary>
        protected ISampleViewModel sampleModel = null;
        protected IRouteDataViewModel routeModel = null;
        protected A1cResultControl paramResult;

        /// <summary>
        /// Single report used to look up the one current test; the Reports list below is used
        /// wherever all tests of the A1c reports are needed.
        /// </summary>
        protected ReportType Report { get { return ReportType.HbA1c; } }
        #endregion

        #region Properties

        #region Interface IReportOperateTarget implement
        public List<ReportType> Reports { get { return SimpleReportOperateTarget.A1c.Reports; } }
        #endregion

        protected ISampleViewModel SampleModel { get { return sampleModel; } }
        protected IRouteDataViewModel RouteModel { get { return routeModel; } }

        /// <summary>
        /// True when at least one A1c test is not the current test. For example, two tests with one
        /// of them current gives true, and a lone current test gives false. A missing model gives
        /// an empty array, so the result is false.
        /// </summary>
        protected bool HasRepeatA1cTest
        {
            get 
            { 
                SampleModelDto viewModel = sampleModel == null ? null : sampleModel.ViewModel;
                TestModel[] a1CTests = viewModel == null ? new TestModel[0] : viewModel.GetReportTests(this.Reports);
                bool hasRepeatTest = a1CTests != null && a1CTests.Count(t => t.IsCurrentTest == false) > 0;
                return hasRepeatTest;
            }
        }
      

        #endregion

        #region Update Current Display

        /// <summary>
        /// update params
        /// </summary>
        protected virtual void UpdateParams(A1cResultControl paramResult)
        {
            if (paramResult == null)
                return;
            paramResult.RefreshParams();
        }

        /// <summary>
        /// update graphic
        /// </summary>
        protected virtual void UpdateGraphic(ChromatoGraphCtrl2D chromatoGraphCtrl)
        {
            if (chromatoGraphCtrl == null)
                return;
            SampleModelDto viewModel = sampleModel == null ? null : sampleModel.ViewModel;
            TestModel testModel = viewModel == null ? null : viewModel.GetReportCurrentTest(this.Report);

            GraphData gd = testModel == null ? null : testModel.GraphData;
            Chromatogram chromatogram = gd == null ? null : gd.Chromato;
            // Without a chromatogram the control gets null data, and Render below still runs so
            // the control redraws with nothing.
            if (chromatogram == null)
            {
                chromatoGraphCtrl.SetData(null);
            }
            else
            {
                List<ChromatoPeakData> peaksData = new List<ChromatoPeakData>();
                if (chromatogram.Peaks != null)
                {
                    foreach (ChromatoPeak peak in chromatogram.Peaks)
                    {
                        // Each service peak becomes control peak data; its numeric type is cast to
                        // the service peak enum and mapped by UIHelper.
                        peaksData.Add(new ChromatoPeakData(UIHelper.GetChromatoPeakType((Quavito.Hematology.LabXpertServices.ChromatoPeakType)peak.Type),
                            peak.RTime, peak.Area, peak.AreaPercent, peak.StartTime, peak.EndTime));
                    }
                }
                // Wave and baseline go into new lists, and a null source becomes an empty list, so
                // ChromatogramData never receives null for them.
                List<float> wave = chromatogram.Wave == null ? new List<float>() : new List<float>(chromatogram.Wave);
                List<float> baseline = chromatogram.BaseLine == null ? new List<float>() : new List<float>(chromatogram.BaseLine);

                ChromatogramData di = new ChromatogramData(chromatogram.MaxAxisX, chromatogram.MaxAxisY,
                wave, baseline, chromatogram.TotalArea, peaksData);
                chromatoGraphCtrl.SetData(di);
            }
            chromatoGraphCtrl.Render();
        }

        /// <summary>
        /// update peaks
        /// </summary>
        protected virtual void UpdatePeaks(ResultDataGridView dgvChroma, Label lblTotalArea,
            int colNameIndex, int colTimeIndex, int colAreaIndex, int colPerIndex)
        {
            if (dgvChroma == null || lblTotalArea == null)
                return;
            SampleModelDto viewModel = sampleModel == null ? null : sampleModel.ViewModel;
            TestModel testModel = viewModel == null ? null : viewModel.GetReportCurrentTest(this.Report);

            GraphData gd = testModel == null ? null : testModel.GraphData;
            Chromatogram chromatogram = gd == null ? null : gd.Chromato;

            // The row count is set to the number of peaks before filling, so Rows[i] exists for
            // each peak; with no chromatogram the grid is emptied. The column indexes come from
            // the caller.
            int count = chromatogram != null && chromatogram.Peaks != null ? chromatogram.Peaks.Count() : 0;
            dgvChroma.RowCount = count;
            if (chromatogram != null && chromatogram.Peaks != null)
            {
                int i = 0;
                foreach (ChromatoPeak item in chromatogram.Peaks)
                {
                    dgvChroma.Rows[i].Cells[colNameIndex].Value = UIHelper.GetChromaPeakName((Quavito.Hematology.LabXpertServices.ChromatoPeakType)item.Type);
                    // Retention time and area percent use one decimal place; area uses two.
                    dgvChroma.Rows[i].Cells[colTimeIndex].Value = UIHelper.GetChromaPeekValueFormatStr(item.RTime, "F1");
                    dgvChroma.Rows[i].Cells[colAreaIndex].Value = UIHelper.GetChromaPeekValueFormatStr(item.Area, "F2");
                    dgvChroma.Rows[i].Cells[colPerIndex].Value = UIHelper.GetChromaPeekValueFormatStr(item.AreaPercent, "F1");
                    i++;
                }
            }
            // The resource string is a format with one placeholder; without a chromatogram it is
            // filled with an empty string.
            lblTotalArea.Text = string.Format(ResManager.GetStrOrId("IDS_REPORT_TOTAL_AREA"),
                chromatogram == null ? string.Empty : UIHelper.GetChromaPeekValueFormatStr(chromatogram.TotalArea, "F2"));
        }

        /// <summary>
        /// update alert(Message)
        /// </summary>
        protected virtual void UpdateAlert(ExpandBox expandBoxFlag)
        {
            if (expandBoxFlag == null)
                return;
            SampleModelDto viewModel = sampleModel == null ? null : sampleModel.ViewModel;
            TestModel testModel = viewModel == null ? null : viewModel.GetReportCurrentTest(this.Report);
            AbnormalAlert[] alerts = testModel == null ? null : testModel.FlagAlarms;
            // With no alerts the message is cleared, so an earlier sample's alert does not stay on
            // screen.
            if (alerts == null)
            {
                expandBoxFlag.Msg = string.Empty;
                return;
            }
            expandBoxFlag.Msg = UIHelper.GetAlert(alerts);
        }
        #endregion

        #region Repeat Dgv
        /// <summary>
        /// Rebuilds all columns: paramColumn sits at index 0, followed by one column per repeat
        /// test, counted for the HbA1c report with BloodRoutine passed as the test type list.
        /// </summary>
        protected virtual void SetRepeatDgvStyle(ResultDataGridView dgvTests, DataGridViewColumn paramColumn)
        {
            dgvTests.Columns.Clear();
            dgvTests.Columns.Add(paramColumn);
            dgvTests.RowsDefaultCellStyle.BackColor = ThemeManager.Instance.ColorTable.ZebraDark;
            dgvTests.AlternatingRowsDefaultCellStyle.BackColor = ThemeManager.Instance.ColorTable.ZebraLight;
            dgvTests.BackgroundColor = ThemeManager.Instance.ColorTable.ZebraLight;
            dgvTests.RowTemplate.Height = 21;

            int maxCount = 0;
            maxCount = sampleModel == null || sampleModel.ViewModel == null ? 0 : sampleModel.ViewModel.GetReportRepeatTestCount(this.Report, new List<TestType>() { TestType.BloodRoutine });
            for (int i = 1; i <= maxCount; i++)
            {
                MRDataGridViewTextBoxColumn repeatCol = new MRDataGridViewTextBoxColumn();
                // Placeholder header text; FillRepeatDgv writes the visible titles into the repeat
                // header cell instead.
                repeatCol.HeaderText = "Column" + i;
                repeatCol.Name = "col" + i;
                repeatCol.Resizable = DataGridViewTriState.True;
                repeatCol.SortMode = DataGridViewColumnSortMode.NotSortable;
                dgvTests.Columns.Add(repeatCol);
            }
            dgvTests.ColumnHeadersHeight = 44;
            // Starts at 1 so the parameter column keeps its normal header; SetSelectColumn casts
            // every column from index 1 to DataGridViewRepeatHeaderCell.
            for (int i = 1; i < dgvTests.Columns.Count; i++)
            {
                dgvTests.Columns[i].HeaderCell = new DataGridViewRepeatHeaderCell();
                dgvTests.Columns[i].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            }
        }

        protected virtual void FillRepeatDgv(ResultDataGridView dgvTests, int colParamWidth)
        {
            // Only the rows are cleared; the columns from SetRepeatDgvStyle are reused.
            dgvTests.Rows.Clear();
            SampleModelDto viewModel = SampleModel == null ? null : SampleModel.ViewModel;
            
            List<TestModel> tests = new List<TestModel>();
            TestModel[] allTest = viewModel == null ? new TestModel[0] : viewModel.GetReportTests(this.Reports);

            if (allTest != null)
            {
                // Tests are used only when at least one has an analyse time; otherwise the list
                // stays empty and no rows or columns are filled.
                if (allTest.Count(t => t.AnalyseInfo != null && t.AnalyseInfo.AnalyseTime != null) > 0)
                    tests = allTest.ToList();
            }
          
            List<ParamDisplayDescription> paramName = GetDisplayReportParams();
            // Each row's Tag holds the parameter name, which is used below to find that parameter
            // in every test. Rows whose IsShow is false are added but hidden.
            if (tests.Count > 0 && paramName.Count > 0)
            {
                int i = 0;
                foreach (ParamDisplayDescription d in paramName)
                {
                    dgvTests.Rows.Add(DataDictionary.GetParamNameExtension(d.Name));
                    dgvTests.Rows[i].Tag = d.Name;
                    dgvTests.Rows[i].Visible = d.IsShow;
                    i++;
                }
            }
            
            TestModel curTest = viewModel == null ? null : viewModel.GetReportCurrentTest(this.Report);
            int width = ConfigHelper.GetRepeatResultColumnWidth();
            // Test i goes to column i + 1 because column 0 holds the parameter names. For example,
            // the first test fills column 1.
            for(int i = 0; i < tests.Count; i ++)
            {
                int j = i + 1;
                if (paramName.Count > 0 && tests.Count > i)
                {
                    dgvTests.Columns[j].Visible = true;
                    dgvTests.Columns[j].AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
                    dgvTests.Columns[j].Width = width;
                    dgvTests.Columns[j].Tag = tests[i];

                    DataGridViewRepeatHeaderCell cell = dgvTests.Columns[j].HeaderCell as DataGridViewRepeatHeaderCell;
                    if (cell != null)
                    {
                        // First header line is the instrument name, falling back to the serial
                        // number when the name is empty; the second line is the formatted analyse
                        // time.
                        cell.FirstTitle = tests[i].AnalyseInfo == null ? string.Empty :
                            (string.IsNullOrEmpty(tests[i].AnalyseInfo.InstrumentName) ? tests[i].AnalyseInfo.InstrumentSerialNo : tests[i].AnalyseInfo.InstrumentName);
                        DateTime? dt = tests[i].AnalyseInfo == null ? null : tests[i].AnalyseInfo.AnalyseTime;
                        cell.SecondTitle = dt == null ? string.Empty : UIHelper.SwitchDateTimeFormat(dt.Value, false);
                    }
                    foreach (DataGridViewRow row in dgvTests.Rows)
                    {
                        DataGridViewCell rowCell = row.Cells[j];
                        rowCell.ReadOnly = true;
                        // A test that lacks the row's parameter gives null to GetFormatValue,
                        // which shows an empty cell.
                        rowCell.Value = GetFormatValue(tests[i].Parameters.FirstOrDefault(p => p.Name == row.Tag.ToString()));

                    }
                    // The current test's column gets its first visible row selected and its header
                    // marked as selected.
                    if (viewModel != null && curTest != null && tests[i].Identifier == curTest.Identifier && dgvTests.Rows.Count > 0)
                    {
                        SelectColumnFirstVisibleRow(dgvTests, j);
                        SetSelectColumn(dgvTests, dgvTests.Columns[j]);
                    }
                }
                else
                {
                    dgvTests.Columns[j].Visible = false;
                    continue;
                }
            }
        }

        protected void SetCurTest(TestModel curSelectModel)
        {
            // Nothing to switch without a model or a current test.
            if (SampleModel == null || SampleModel.ViewModel == null || SampleModel.ViewModel.GetReportCurrentTest(this.Report) == null)
                return;
            // Outside an edit, choosing the test that is already current does nothing.
            if (!SampleModel.IsEditing && SampleModel.ViewModel.GetReportCurrentTest(this.Report).Identifier == curSelectModel.Identifier)
                return;
            // Inside an edit the test is switched directly; otherwise an edit over Reports is
            // started first, and the switch happens only if BeginEdit returns true.
            if (SampleModel.IsEditing || SampleModel.BeginEdit(this.Reports))
                SampleModel.SetCurrentTest(curSelectModel.Identifier);
        }


        protected void SelectColumnFirstVisibleRow(ResultDataGridView dgvTest, int col)
        {
            // A column index beyond the grid is ignored.
            if (col >= dgvTest.ColumnCount)
                return;
            // Hidden rows (parameters with IsShow false) are skipped, so the first visible one
            // gets the selection.
            for (int i = 0; i < dgvTest.Rows.Count; i++)
            {
                if (dgvTest.Rows[i].Visible)
                {
                    dgvTest[col, i].Selected = true;
                    break;
                }
            }
        }

        private void SetSelectColumn(ResultDataGridView dgvTests, DataGridViewColumn column)
        {
            // Marks only the given column's header as selected and clears every other one.
            for (int i = 1; i < dgvTests.Columns.Count; i++)
            {
                ((DataGridViewRepeatHeaderCell)dgvTests.Columns[i].HeaderCell).IsSelected = dgvTests.Columns[i] == column;
            }
        }

        private List<ParamDisplayDescription> GetDisplayReportParams()
        {
            List<ParamDisplayDescription> paramNames = new List<ParamDisplayDescription>() ;
            SampleModelDto viewModel = SampleModel == null ? null : SampleModel.ViewModel;
            // Passes the parameter arrays of all tests together, so the row list can cover
            // parameters found in any test; with no tests the result is empty.
            TestModel[] tests = viewModel == null ? null : viewModel.GetReportTests(this.Reports);
            if (tests != null)
            {
                List<ParamModel[]> paramss = new List<ParamModel[]>();
                for (int i = 0; i < tests.Length; i++)
                {
                    paramss .Add (tests[i].Parameters);
                }
                paramNames = ParamResultHelper.GetA1cDisplayParams(ParamUseType.RePort, paramss, false);
            }
            else
                paramNames = new List<ParamDisplayDescription>() ;
            return paramNames;
        }

        private string GetFormatValue(ParamModel model)
        {
            string str = string.Empty;
            // A null model or a null result gives an empty string.
            if (model != null && model.Result != null)
            {
                str = model.Result.ToString();

                double value = 0.0;
                // Numeric results are rewritten with the format that ParamResultHelper returns for
                // the parameter's name and unit. For example, if that format were "F1", a result
                // of 5.63 would show as 5.6. Non-numeric text, or an empty format, keeps the
                // ToString text.
                if (double.TryParse(str, out value))
                {
                    string s = ParamResultHelper.GetResultFormat(model.Name, model.Unit, 0);
                    if (!string.IsNullOrEmpty(s))
                        str = value.ToString(s, CultureInfo.CurrentCulture);
                }


            }
            return str;
        }
        #endregion
    }
}
