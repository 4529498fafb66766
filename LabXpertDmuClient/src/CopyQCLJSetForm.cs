/*
 * Lists the given instruments by name, or by serial number when the name is empty. On OK, the QC
 * L-J setting and the checked instruments go to the QC management service in a single CopySet
 * call. The dialog closes with OK after any copy attempt, showing the returned failure names
 * first; Cancel just closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;

    /// <summary>
    /// Copies a QC L-J setting to the checked compatible instruments. Instruments the copy
    /// failed for are named afterwards.
    /// </summary>
    public partial class CopyQCLJSetForm : MRFormFoundation
    {
        private readonly QCLJSetModel model;
        private readonly List<QCDetailInstrumentInfo> instruments;

        public CopyQCLJSetForm(QCLJSetModel model, List<QCDetailInstrumentInfo> instruments)
        {
            InitializeComponent();
            this.model = model;
            // A null list becomes empty, so the list box and the index lookup on OK work from one
            // list.
            this.instruments = instruments ?? new List<QCDetailInstrumentInfo>();
            foreach (QCDetailInstrumentInfo info in this.instruments)
            {
                this.clbInstruments.Items.Add(string.IsNullOrEmpty(info.Name) ? info.SerialNo : info.Name);
            }
        }

        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            this.btnOK.Text = ResManager.GetStrOrId("IDS_OK");
            this.btnCancel.Text = ResManager.GetStrOrId("IDS_CANCEL");
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            // List box rows were added in the order of instruments, so each checked index maps
            // straight back to its QCDetailInstrumentInfo. For example, checking rows 0 and 2
            // sends instruments[0] and instruments[2].
            QCDetailInstrumentInfo[] targets = this.clbInstruments.CheckedIndices.Cast<int>().Select(i => this.instruments[i]).ToArray();
            if (targets.Length <= 0)
            {
                return;
            }
            string[] failures = ClientServiceOP.Instance.QCManagementService.CopySet(this.model, targets);
            if (failures == null || failures.Length > 0)
            {
                MRMessageBox.Show(ResManager.GetStrOrId("IDS_QC_COPY_FAIL") + (failures == null ? string.Empty : " " + string.Join(", ", failures)),
                    ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.OK);
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
