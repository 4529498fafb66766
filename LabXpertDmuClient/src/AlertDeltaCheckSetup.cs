/*
 * Edits a list of delta check entries, one per alert, in a grid. SetData keeps a snapshot in
 * SrcDic and builds the working list curList from it. FreshList draws one row per entry and stores
 * the entry object in the row's Tag, so SaveDataGridViewData can write the edited days and message
 * back into those same objects. GetData returns curList as it stands, and IsDataChanged compares
 * it with the snapshot. The select button replaces curList with the alerts picked in a dialog,
 * which is built from supportAlerts, so SetSupportAlerts has to be called before the button is
 * used.
 */
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public partial class AlertDeltaCheckSetup : SetupBase
    {
        /// <summary>
        /// Working list behind the grid. Each row's Tag refers to one of these objects.
        /// </summary>
        private List<AlertDeltaCheckModel> curList = new List<AlertDeltaCheckModel>();
        /// <summary>
        /// Entry of the row that was current before the select dialog opened. FreshList uses it to
        /// select that row again and then clears it.
        /// </summary>
        private AlertDeltaCheckModel lastAlertDeltaCheckModel = null;

        public AlertDeltaCheckSetup()
        {
            InitializeComponent();
            this.AutoScaleMode = AutoScaleMode.None;
        }

        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            this.colName.HeaderText = ResManager.GetStrOrId("IDS_TITLE_FLAG");
            this.colTimeRange.HeaderText = ResManager.GetStrOrId("IDS_DELTACHECK_TIMERANGE");
            this.colComments.HeaderText = ResManager.GetStrOrId("IDS_SET_RULE_MSG");
            this.colUsedRate.HeaderText = ResManager.GetStrOrId("IDS_SET_RULE_USAGE_RATIO");
            this.colPassRate.HeaderText = ResManager.GetStrOrId("IDS_SET_RULE_PASS_RATIO");
            this.btnSelectParam.Text = ResManager.GetStrOrId("IDS_SET_SELECT");
        }

        /// <summary>
        /// Alert groups offered by the select dialog. Stays null until SetSupportAlerts is called.
        /// </summary>
        private Dictionary<RuleAlertGroup, AbnormalAlert[]> supportAlerts;

        public void SetSupportAlerts(Dictionary<RuleAlertGroup, AbnormalAlert[]> alerts)
        {
            this.supportAlerts = alerts;
        }

        public override void SetData(object data)
        {
            var temp = data as AlertDeltaCheckModel[];
            // SrcDic is the baseline that IsDataChanged compares against.
            this.SrcDic = GetJsonDicFromArray(temp, "Alert");
            this.curList = GetListFromJsonDic<AlertDeltaCheckModel>(this.SrcDic);
            this.FreshList();
        }

        public override object GetData()
        {
            // Grid edits appear here only after SaveDataGridViewData has run.
            return this.curList.ToArray();
        }

        public override void SetReadonly(bool isReadonly)
        {
            // Only true changes anything. False leaves the button and grid as they are.
            if (isReadonly)
            {
                this.btnSelectParam.Visible = false;
                this.dgvList.ReadOnly = true;
            }
        }

        public override bool CanLeave()
        {
            // EndEdit commits the cell being typed so its text is checked too. Every row needs a
            // whole number of days. For example " 7 " passes after Trim, while an empty cell or
            // "7.5" shows a tip at that cell and blocks leaving.
            this.dgvList.EndEdit();
            foreach (DataGridViewRow row in this.dgvList.Rows)
            {
                var value = 0;
                if (row.Cells[this.colTimeRange.Index].Value == null
                    || !int.TryParse(row.Cells[this.colTimeRange.Index].Value.ToString().Trim(), out value))
                {
                    MRMsgTipsHelp.Instance.ShowTips(this.dgvList, this.colTimeRange.Index, row.Index, "IDS_SET_NOTE_INPUT_ERR");
                    return false;
                }
            }

            return true;
        }

        public override bool IsDataChanged()
        {
            // Grid edits are written into the models before the comparison. A null side or a
            // different count, such as after adding an alert, counts as changed without any
            // further comparison.
            this.SaveDataGridViewData();
            if (SrcDic != null && this.curList != null && SrcDic.Count == this.curList.Count)
            {
                var dicCurrent = GetJsonDicFromArray(this.curList.ToArray(), "Alert");
                return HasChange(SrcDic, dicCurrent);
            }

            return true;
        }
        public void SaveDataGridViewData()
        {
            this.dgvList.EndEdit();
            AlertDeltaCheckModel temp;
            foreach (DataGridViewRow row in this.dgvList.Rows)
            {
                temp = (AlertDeltaCheckModel)row.Tag;
                var value = 0;
                // If the days text does not parse, the entry keeps its previous TimeRange.
                if (row.Cells[this.colTimeRange.Index].Value != null
                    && int.TryParse(row.Cells[this.colTimeRange.Index].Value.ToString().Trim(), out value))
                {
                    temp.TimeRange = value;
                }

                temp.Comments = (string)row.Cells[this.colComments.Index].Value;
                // A null message is stored as an empty string.
                if (temp.Comments == null)
                {
                    temp.Comments = string.Empty;
                }
            }
        }
        private void BtnSelectParam_Click(object sender, EventArgs e)
        {
            // The current entry is taken before FreshList clears the rows.
            if (this.dgvList.CurrentRow != null)
            {
                this.lastAlertDeltaCheckModel = (AlertDeltaCheckModel)this.dgvList.CurrentRow.Tag;
            }

            // Edits are saved first so that entries reused after the dialog keep them.
            this.SaveDataGridViewData();       

            var groupedAlerts = UIHelper.GetGroupedAlerts(supportAlerts);

            using (AllAlertSelect allAlertSelect = new AllAlertSelect(groupedAlerts))
            {
                var alerts = new List<AbnormalAlert>();
                // The alerts already in the list start out checked in the dialog.
                foreach (var item in this.curList)
                {
                    alerts.Add((Quavito.Hematology.LabXpertServices.AbnormalAlert)item.Alert);
                }

                allAlertSelect.SetSelections(alerts);

                if (DialogResult.OK == allAlertSelect.ShowDialog())
                {
                    var lstAlert = new List<AlertDeltaCheckModel>();

                    var selectedAlerts = allAlertSelect.GetSelections();

                    AlertDeltaCheckModel tDeltaCheckModel = null;

                    // The new list follows the dialog's order. An alert that already has an entry
                    // keeps it, with its days and message. A new alert gets an entry with an empty
                    // message. Alerts that were unchecked are dropped. If the dialog is cancelled,
                    // curList is not changed.
                    foreach (var item in selectedAlerts)
                    {
                        tDeltaCheckModel = this.curList.Find(t => t.Alert == (Quavito.Hematology.CommonTypes.AbnormalAlert)item);

                        if (tDeltaCheckModel == null)
                        {
                            lstAlert.Add(new AlertDeltaCheckModel() { Alert = (Quavito.Hematology.CommonTypes.AbnormalAlert)item, Comments = string.Empty });
                        }
                        else
                        {
                            lstAlert.Add(tDeltaCheckModel);
                        }
                    }

                    this.curList = lstAlert;

                    this.FreshList();
                }
            }
        }

        private void FreshList()
        {
            // The rows were just cleared, so i matches the index of each added row.
            this.dgvList.Rows.Clear();
            var i = 0;
            foreach (var item in this.curList)
            {
                this.dgvList.Rows.Add( 
                    ResManager.GetString(DictionaryServiceOP.AlertIdsMap[(Quavito.Hematology.LabXpertServices.AbnormalAlert)item.Alert]),
                    item.TimeRange > 0 ? item.TimeRange.ToString(System.Globalization.CultureInfo.CurrentCulture) : null,
                    item.Comments,
                    RuleInputHelper.FormatRate(item.UsedRate),
                    RuleInputHelper.FormatRate(item.PassRate));
                this.dgvList.Rows[i].Tag = item;

                if (this.lastAlertDeltaCheckModel != null && this.lastAlertDeltaCheckModel.Alert == item.Alert)
                {
                    this.dgvList.Rows[i].Selected = true;
                    this.lastAlertDeltaCheckModel = null;
                }

                i++;
            }
        }      
    }
}
