/*
 * Shows a list of earlier flag expressions and hands back the one the user picks. The constructor
 * fills the list box in the given order; OK, or a double click on a selected item, which reuses
 * the OK handler, copies the selected text into SelectedHistoryFlagExp and closes with
 * DialogResult.OK. Cancel only closes, so the property keeps its empty value.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

namespace LabXpertDmuClient
{
    /// <summary>
    /// Lists the flag expressions of earlier advanced searches; OK or a double click returns the
    /// selected one in SelectedHistoryFlagExp.
    /// </summary>
    public partial class AdvanceFlagSearchHistoryForm : MRFormFoundation
    {
        public AdvanceFlagSearchHistoryForm(List<string> historyFlagExps)
        {
            InitializeComponent();
            // Set before any click, so a cancelled or closed dialog reports the empty string
            // rather than null.
            SelectedHistoryFlagExp = string.Empty;
            if (historyFlagExps != null)
            {
                foreach (string exp in historyFlagExps)
                {
                    this.lstHistory.Items.Add(exp);
                }
            }
        }

        public string SelectedHistoryFlagExp { get; private set; }

        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            this.btnOK.Text = ResManager.GetStrOrId("IDS_OK");
            this.btnCancel.Text = ResManager.GetStrOrId("IDS_CANCEL");
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            // With nothing selected, OK still closes with DialogResult.OK but yields an empty
            // expression.
            SelectedHistoryFlagExp = this.lstHistory.SelectedItem as string ?? string.Empty;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void LstHistory_DoubleClick(object sender, EventArgs e)
        {
            // A double click with no selection does nothing, unlike pressing OK.
            if (this.lstHistory.SelectedItem != null)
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
