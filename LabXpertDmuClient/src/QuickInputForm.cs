/*
 * Fills a list with the remark shortcut texts and hands the chosen one back through SelectedData.
 * OK and a double click on an item take the same path, while Cancel leaves SelectedData empty.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;

    /// <summary>
    /// Lists the remark shortcuts; OK or a double click returns the chosen text in SelectedData.
    /// </summary>
    public partial class QuickInputForm : MRFormFoundation
    {
        public QuickInputForm()
        {
            InitializeComponent();
            // Starts empty so that a cancelled dialog reports no text rather than null.
            SelectedData = string.Empty;
            List<string> remarks = ShortcutModel.Instance.GetShortcutFieldContents(ShortcutField.Remark, false);
            foreach (string remark in remarks)
            {
                this.lstData.Items.Add(remark);
            }
        }

        public string SelectedData { get; private set; }

        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            this.btnOK.Text = ResManager.GetStrOrId("IDS_OK");
            this.btnCancel.Text = ResManager.GetStrOrId("IDS_CANCEL");
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            // OK with nothing selected still closes with DialogResult.OK, but with an empty
            // string.
            SelectedData = this.lstData.SelectedItem as string ?? string.Empty;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void LstData_DoubleClick(object sender, EventArgs e)
        {
            // A double click while nothing is selected does nothing, so this path never returns an
            // empty choice.
            if (this.lstData.SelectedItem != null)
            {
                BtnOK_Click(sender, e);
            }
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
