/*
 * Shows a performance-verification grid with two fixed columns, sample ID and analysis time,
 * followed by one column per selected parameter. SetPerformanceVerifyData clears the grid, keeps
 * copies of the parameter names and samples, adds the parameter columns and then fills one row per
 * sample. The select-parameters button opens a selection dialog and rebuilds the grid from the
 * cached samples with the newly chosen parameters. Each row is built by GetSampleShowData, which
 * formats every parameter value through GetParamShowData.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using System.Linq;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// 性能验证
    /// </summary>
    public partial class PerformanceVerifyForm : MRFormFoundation, IReportOperateTarget
    {
        #region 内部字段

        /// <summary>
        /// Cell order in each row follows this list, matching the order in which UpdateParamColumns
        /// added the columns.
        /// </summary>
        private List<string> curParams = new List<string>();
        /// <summary>
        /// Kept so the grid can be rebuilt after the parameter selection changes, without asking
        /// the caller for the samples again.
        /// </summary>
        private List<SampleModelDto> curShowSamples = new List<SampleModelDto>();

        #endregion

        #region 构造函数

        /// <summary>
        /// PerformanceVerifyForm
        /// </summary>
        public PerformanceVerifyForm()
        {
            this.InitializeComponent();
            // Zebra rows whose selection colors equal their normal colors, so a selected cell
            // looks the same as an unselected one.
            this.dgvTests.RowsDefaultCellStyle.BackColor = ThemeManager.Instance.ColorTable.ZebraDark;
            this.dgvTests.RowsDefaultCellStyle.SelectionBackColor = ThemeManager.Instance.ColorTable.ZebraDark;
            this.dgvTests.AlternatingRowsDefaultCellStyle.BackColor = ThemeManager.Instance.ColorTable.ZebraLight;
            this.dgvTests.AlternatingRowsDefaultCellStyle.SelectionBackColor = ThemeManager.Instance.ColorTable.ZebraLight;
            this.dgvTests.BackgroundColor = ThemeManager.Instance.ColorTable.ZebraLight;
            this.dgvTests.DefaultCellStyle.SelectionForeColor = this.dgvTests.DefaultCellStyle.ForeColor;
            this.dgvTests.RowTemplate.Height = 28;
        }

        /// <summary>
        /// Report
        /// </summary>
        public List<ReportType> Reports
        {
            get
            {
                // The parameter selection dialog and GetCurrentParameters both use these blood
                // routine report types.
                return SimpleReportOperateTarget.BloodRoutine.Reports;
            }
        }

        /// <summary>
        /// SetPerformanceVerifyData
        /// </summary>
        /// <param name="showparams"></param>
        /// <param name="showsamples"></param>
        public void SetPerformanceVerifyData(List<string> showparams, List<SampleModelDto> showsamples)
        {
            this.dgvTests.Rows.Clear();
            if (this.dgvTests.Columns.Count > 2)
            {
                // Removes columns from the last one down to index 2, keeping the two designer
                // columns. Going backwards avoids index shifts; for example, with 5 columns it
                // removes 4, 3 and then 2.
                for (int i = this.dgvTests.Columns.Count - 1; i > 1; i--)
                {
                    this.dgvTests.Columns.RemoveAt(i);
                }
            }

            // Copies are stored, so later changes to the caller's lists do not alter the cached
            // state; null becomes an empty list.
            this.curParams = showparams == null ? new List<string>() : new List<string>(showparams);
            this.curShowSamples = showsamples == null ? new List<SampleModelDto>() : new List<SampleModelDto>(showsamples);

            this.UpdateParamColumns(showparams);
            this.UpdateSampleData(showsamples);
        }

        #endregion

        public override void LoadCtrlsText()
        {
            // Replaces the designer's "#" placeholder texts with localized strings.
            this.Text = ResManager.GetStrOrId("IDS_PERFORMANCE_VERIFY_TITILE");
            this.btnSelectParam.Text = ResManager.GetStrOrId("IDS_SELECT_PARAMS");
            this.colSampleId.HeaderText = ResManager.GetStrOrId("IDS_TITLE_SAMPLEID");
            this.colAnaliysTime.HeaderText = ResManager.GetStrOrId("IDS_ANALYSE_TIME_INVALID_SAMPLE");
        }

        private void UpdateParamColumns(List<string> showparams)
        {
            if (showparams == null || showparams.Count <= 0)
            {
                return;
            }

            foreach (string paramName in showparams)
            {
                DataGridViewTextBoxColumn c = new DataGridViewTextBoxColumn();
                c.Name = paramName;
                c.HeaderText = DataDictionary.GetParamName(paramName);
                c.Width = 85;
                c.SortMode = DataGridViewColumnSortMode.Programmatic;
                c.Resizable = DataGridViewTriState.True;
                c.ReadOnly = true;
                c.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                this.dgvTests.Columns.Add(c);
            }
        }

        private void UpdateSampleData(List<SampleModelDto> samples)
        {
            // With no parameters selected, no rows are added even if samples exist, leaving an
            // empty grid.
            if (samples == null || samples.Count <= 0 || this.curParams.Count <= 0)
            {
                return;
            }

            foreach (var s in samples)
            {
                var list = GetSampleShowData(s);
                dgvTests.Rows.Add(list.ToArray());
            }
        }

        private void OnBtnSelectParamClick(object sender, System.EventArgs e)
        {
            using (PerformanceParametersSelectionForm f = new PerformanceParametersSelectionForm(this.Reports.ToArray()))
            {
                f.StartPosition = FormStartPosition.Manual;
                // Opens the dialog at the button's top-right corner, converted to screen
                // coordinates.
                f.Location = this.btnSelectParam.PointToScreen(new Point(this.btnSelectParam.Right, this.btnSelectParam.Top));

                if (DialogResult.OK == f.ShowDialog())
                {
                    var showParam = f.GetSelectedParameters();
                    // Passes a copy of the cached samples because SetPerformanceVerifyData
                    // replaces curShowSamples while rebuilding.
                    this.SetPerformanceVerifyData(showParam, new List<SampleModelDto>(curShowSamples));
                }
            }
        }

        private List<string> GetSampleShowData(SampleModelDto sample)
        {
            var paramList = sample == null ? new ParamModel[] { } : sample.GetCurrentParameters(this.Reports);
            List<string> str = new List<string>();
            // The first two cells fill the fixed sample ID and analysis time columns; the rest
            // follow curParams.
            str.Add(sample.SampleInfo.SampleID);
            str.Add(sample.SampleInfo.CreateTime.ToString());
            foreach (var p in curParams)
            {
                // Looks up the parameter by exact name; if it is missing, the value is null and
                // the cell is empty.
                str.Add(this.GetParamShowData(paramList.FirstOrDefault(n => n.Name == p), sample.IsBackground));
            }

            return str;
        }

        private string GetParamShowData(ParamModel model, bool isBackground)
        {
            if (model == null)
            {
                return string.Empty;
            }

            string str = string.Empty;
            string format = ParamResultHelper.GetResultFormat(model.Name, model.Unit, 0);
            double d;
            // Formats only when the result parses as a double and a format exists. For a result of
            // "12.345" and a format of "0.0", the cell would read "12.3", prefixed with the hint
            // string and a space unless the sample is a background sample.
            if (model.Result != null && double.TryParse(model.Result.ToString(), out d) && !string.IsNullOrEmpty(format))
            {
                str = d.ToString(format);
                if (isBackground)
                {
                    return str;       
                }

                return model.HintResult.HintStr + " " + str;
            }

            // Non-numeric results, or results with no format, are shown as their raw text.
            if (model.Result != null)
            {
                return model.Result.ToString();
            }

            return string.Empty;
        }
    }
}
