/*
 * Fills a read-only grid with the name, reference result and unit of each parameter of one test,
 * picked from the sample by the target's first report. SetModel can be called again and rebuilds
 * the rows each time.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

using Quavito.Hematology.Applications;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;

    /// <summary>
    /// Shows the reference results of the current test of the target's first report: one row per
    /// parameter with its reference result and unit.
    /// </summary>
    public partial class ReferenceParamForm : MRFormFoundation
    {
        private readonly IReportOperateTarget reportTarget;

        public ReferenceParamForm(IReportOperateTarget reportTarget)
        {
            InitializeComponent();
            this.reportTarget = reportTarget;
        }

        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            this.btnOK.Text = ResManager.GetStrOrId("IDS_OK");
        }

        public void SetModel(ISampleViewModel sampleModel)
        {
            // Rows are cleared first, so every early return below leaves an empty grid rather than
            // old rows.
            this.dgvParams.Rows.Clear();
            SampleModelDto sample = sampleModel == null ? null : sampleModel.ViewModel;
            if (sample == null || reportTarget == null || reportTarget.Reports.Count == 0)
            {
                return;
            }
            // Only Reports[0] picks the test; any further reports are ignored.
            TestModel test = sample.GetReportCurrentTest(reportTarget.Reports[0]);
            if (test == null || test.Parameters == null)
            {
                return;
            }
            foreach (ParamModel param in test.Parameters)
            {
                string result = Convert.ToString(param.RefResult, CultureInfo.CurrentCulture);
                // Values go in column order: name, result, unit.
                this.dgvParams.Rows.Add(DataDictionary.GetParamName(param.Name), result, param.Unit);
            }
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            // The designer gives this button DialogResult OK and also makes it the Cancel button,
            // so both Enter and Esc end here with OK.
            this.Close();
        }
    }
}
