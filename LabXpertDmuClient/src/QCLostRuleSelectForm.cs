/*
 * Loads the out-of-control rules and their on/off flags from the QC management service and shows
 * each rule as a checked or unchecked item. On OK it sends every rule with its current check state
 * back in one call. The ruleTypes list links each list item index to its rule, so items and keys
 * must be added in the same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;

    /// <summary>
    /// Lists the QC out-of-control rules with their on/off state and saves the choice on OK.
    /// </summary>
    public partial class QCLostRuleSelectForm : MRFormFoundation
    {
        /// <summary>
        /// Holds the rule keys in the order their items were added, so index i here is item i in
        /// clbRules.
        /// </summary>
        private readonly List<QCLostRuleType> ruleTypes;

        public QCLostRuleSelectForm()
        {
            InitializeComponent();
            // A null reply is treated as no rules, which leaves the list and ruleTypes empty.
            Dictionary<QCLostRuleType, bool> rules = ClientServiceOP.Instance.QCManagementService.GetQcLostControl()
                ?? new Dictionary<QCLostRuleType, bool>();
            ruleTypes = rules.Keys.ToList();
            foreach (QCLostRuleType type in ruleTypes)
            {
                this.clbRules.Items.Add(QCHelper.GetQCLostRuleTypeStr(type), rules[type]);
            }
        }

        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            this.Text = ResManager.GetStrOrId("IDS_QC_RULE");
            this.btnOK.Text = ResManager.GetStrOrId("IDS_OK");
            this.btnCancel.Text = ResManager.GetStrOrId("IDS_CANCEL");
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            Dictionary<QCLostRuleType, bool> rules = new Dictionary<QCLostRuleType, bool>();
            // Rebuilds the whole map, so rules the user did not touch are sent too, with their
            // current state.
            for (int i = 0; i < ruleTypes.Count; i++)
            {
                rules[ruleTypes[i]] = this.clbRules.GetItemChecked(i);
            }
            // A failed save keeps the dialog open.
            if (!ClientServiceOP.Instance.QCManagementService.SetQCLostControl(rules))
            {
                MRMessageBox.Show(ResManager.GetStrOrId("IDS_SAVE_FAIL"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.OK);
                return;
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
