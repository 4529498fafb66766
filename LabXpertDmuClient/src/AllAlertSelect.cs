/*
 * Builds a row of check-box groups from grouped alerts and reports which alerts are checked.
 * LoadFlags, run once from the constructor, adds one group box per group to flpGroups. It records
 * every check box, tagged with its alert, in checkBoxes. SetSelections and GetSelections both walk
 * that list, so they see the boxes in group order. OK closes with DialogResult.OK, and Cancel only
 * closes.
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
    /// Alert picker over grouped alerts: one group box of check boxes per group, in the order the
    /// groups are given.
    /// </summary>
    public partial class AllAlertSelect : MRFormFoundation
    {
        /// <summary>
        /// Every check box of every group, in creation order; each Tag holds its AbnormalAlert.
        /// </summary>
        private readonly List<MRCheckBox> checkBoxes = new List<MRCheckBox>();

        public AllAlertSelect(List<AbnormalAlert[]> groupedAlerts)
        {
            InitializeComponent();
            // A null list gives a form with no groups.
            LoadFlags(groupedAlerts ?? new List<AbnormalAlert[]>());
        }

        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            this.Text = ResManager.GetStrOrId("IDS_SET_SELECT");
            this.btnOK.Text = ResManager.GetStrOrId("IDS_OK");
            this.btnCancel.Text = ResManager.GetStrOrId("IDS_CANCEL");
        }

        //获得勾选的列表
        public List<AbnormalAlert> GetSelections()
        {
            // An alert listed in two groups has two boxes; the Contains check keeps it once, at
            // the place of its first checked box.
            List<AbnormalAlert> list = new List<AbnormalAlert>();
            foreach (MRCheckBox chk in checkBoxes)
            {
                if (chk.Checked && !list.Contains((AbnormalAlert)chk.Tag))
                {
                    list.Add((AbnormalAlert)chk.Tag);
                }
            }
            return list;
        }

        //设置勾选
        public void SetSelections(List<AbnormalAlert> list)
        {
            foreach (MRCheckBox chk in checkBoxes)
            {
                // A null list clears every box, and an alert found in several groups checks all of
                // its boxes.
                chk.Checked = list != null && list.Contains((AbnormalAlert)chk.Tag);
            }
        }

        private void LoadFlags(List<AbnormalAlert[]> groupedAlerts)
        {
            const int XTmp = 15;
            foreach (AbnormalAlert[] group in groupedAlerts)
            {
                MRGroupBox box = new MRGroupBox();
                box.Width = GroupWidth;
                // Check boxes start 30 px down and step 25 px.
                int YTmp = 30;
                // A null group still gets an empty box.
                foreach (AbnormalAlert alert in group ?? new AbnormalAlert[0])
                {
                    MRCheckBox chk = new MRCheckBox();
                    // Alerts without an entry in AlertIdsMap show their ToString text instead of a
                    // localized name.
                    chk.Text = DictionaryServiceOP.AlertIdsMap.ContainsKey(alert) ? ResManager.GetString(DictionaryServiceOP.AlertIdsMap[alert]) : alert.ToString();
                    // Leaves the 15 px left offset inside the box: 310 - 15 gives 295 px.
                    chk.Width = box.Width - XTmp;
                    chk.Tag = alert;
                    chk.Top = YTmp;
                    chk.Left = XTmp;
                    box.Controls.Add(chk);
                    checkBoxes.Add(chk);
                    // For three alerts the boxes sit at Top 30, 55 and 80, leaving YTmp at 105.
                    YTmp += 25;
                }
                // Three alerts need 115 px, but a taller panel wins, so short groups stretch to
                // the panel height less 10 px.
                box.Height = Math.Max(YTmp + 10, this.flpGroups.ClientSize.Height - 10);
                this.flpGroups.Controls.Add(box);
            }
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
