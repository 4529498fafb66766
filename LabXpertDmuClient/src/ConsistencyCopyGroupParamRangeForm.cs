/*
 * Shows the groups passed in as a checked list, each displayed by its GroupName. On OK, the
 * checked groups and the current group model go to the consistency management service in one call.
 * The returned array of failed group names decides whether a message appears. After any copy
 * attempt the dialog closes with OK, while Cancel closes without setting a result here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

namespace LabXpertDmuClient
{
    /// <summary>
    /// Copies the current group's content to the checked groups on the server. OK is returned
    /// once the copy was sent; groups the server could not copy to are named in a message.
    /// </summary>
    public partial class ConsistencyCopyGroupParamRangeForm : MRFormFoundation
    {
        private readonly ConsistencyGroupModel curGroupModel;

        public ConsistencyCopyGroupParamRangeForm(ConsistencyGroupModel curGroupModel, List<ConsistencyGroupModel> canCopyGroupModels)
        {
            InitializeComponent();
            this.curGroupModel = curGroupModel;
            this.clbGroups.DisplayMember = "GroupName";
            foreach (ConsistencyGroupModel group in canCopyGroupModels ?? new List<ConsistencyGroupModel>())
            {
                this.clbGroups.Items.Add(group);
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
            // The list items are the ConsistencyGroupModel objects themselves, so the checked
            // items cast straight back. With none checked, OK does nothing and the dialog stays
            // open.
            ConsistencyGroupModel[] targets = this.clbGroups.CheckedItems.Cast<ConsistencyGroupModel>().ToArray();
            if (targets.Length == 0)
            {
                return;
            }

            string[] failGroups = Quavito.Hematology.LabXpertServices.ClientServiceOP.Instance.ConsistencyManagementService.CopyCurGroupContentToTargetGroups(targets, curGroupModel);
            // A null reply also counts as failure, and its message shows no names. An empty array
            // means every target was copied and no message appears.
            if (failGroups == null || failGroups.Length > 0)
            {
                string names = failGroups == null ? string.Empty : string.Join(", ", failGroups);
                MRMessageBox.Show(ResManager.GetStrOrId("IDS_SAVE_FAIL") + " " + names, ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.OK);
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
