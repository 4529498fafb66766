/*
 * Edits a list of alert models on a setup page, in a grid showing each alert's name, an editable
 * message and read-only usage and pass rates. SetSupportAlerts must be called before the select
 * button is used, because the selection dialog is built from that dictionary. SetData loads the
 * models and GetData returns them. curList is the single source of the grid: FreshList rebuilds
 * the rows from it, each row's Tag points to its model, and message edits are written straight
 * into that model.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
 
using Quavito.Hematology.Utility;
using Quavito.Hematology.PublicControls;


using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public partial class AlertSetup : SetupBase
    {
        public AlertSetup()
        {
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.None;
        }

        public override void LoadCtrlsText() {
 		        base.LoadCtrlsText();
            this.colName.HeaderText = ResManager.GetStrOrId("IDS_TITLE_FLAG");
            this.colComments.HeaderText = ResManager.GetStrOrId("IDS_SET_RULE_MSG");
            this.colUsedRate.HeaderText = ResManager.GetStrOrId("IDS_SET_RULE_USAGE_RATIO");
            this.colPassRate.HeaderText = ResManager.GetStrOrId("IDS_SET_RULE_PASS_RATIO");
            this.btnSelectParam.Text = ResManager.GetStrOrId("IDS_SET_SELECT");
        }

        public override bool CanLeave() {
            // Refuses to leave the page while any child control fails validation, and only then
            // defers to the base check.
            if (!this.ValidateChildren()) {
                return false;
            }
            return base.CanLeave();
        }

        /// <summary>
        /// Holds the same AlertModel objects that the grid rows reference through Tag, so edits
        /// made in the grid show up in GetData.
        /// </summary>
        private List<AlertModel> curList = new List<AlertModel>();
        /// <summary>
        /// Holds the row that was current before the dialog opened; FreshList reselects its alert
        /// once and then clears it.
        /// </summary>
        private AlertModel lastAlert;
        private Dictionary<RuleAlertGroup, AbnormalAlert[]> supportAlerts;
        //1)设置支持的报警列表

        public void SetSupportAlerts(Dictionary<RuleAlertGroup, AbnormalAlert[]> alerts) {
            this.supportAlerts = alerts;
        }

        //2)设置报警列表
        public override void SetData(object data) {
            // data must be a non-null AlertModel[]; any other type makes the as-cast null, and the
            // List constructor then throws.
            curList = new List<AlertModel>(data as AlertModel[]);
            FreshList();
        }

        //3)读取当前报警列表
        public override object GetData() {
            return curList.ToArray();
        }

        //设置为只读状态
        public override void SetReadonly(bool isReadonly) {
            // Passing false does nothing, so a page once made read-only stays read-only.
            if (isReadonly) {
                this.btnSelectParam.Visible = false;
                this.dgvList.ReadOnly = true;
            }
        }

        private void BtnSelectParam_Click(object sender, EventArgs e)
        {
            List<AbnormalAlert> selected = new List<AbnormalAlert>();
            foreach (AlertModel m in curList) {
                selected.Add((Quavito.Hematology.LabXpertServices.AbnormalAlert)m.Alert);
            }
            //选择报警类型原始数据
            List<AbnormalAlert[]> groupedAlerts = UIHelper.GetGroupedAlerts(supportAlerts);
            //选择报警类型原始数据在页面中的表示
            using (AllAlertSelect dlg = new AllAlertSelect(groupedAlerts))
            {
                dlg.SetSelections(selected);
                if (dgvList.CurrentRow != null) {
                    lastAlert = (AlertModel)dgvList.CurrentRow.Tag;
                }
                if (System.Windows.Forms.DialogResult.OK == dlg.ShowDialog())
                {
                    List<AlertModel> updateList = new List<AlertModel>();
                    List<AbnormalAlert> qrSelectedAlerts = dlg.GetSelections();
                    AlertModel tmpModel = null;
                    foreach (AbnormalAlert alert in qrSelectedAlerts)
                    {
                        // The dialog and the models use different AbnormalAlert enums, converted
                        // by cast, so alerts match by their numeric value.
                        tmpModel = curList.Find(t => t.Alert == (Quavito.Hematology.CommonTypes.AbnormalAlert)alert);
                        // Existing models are kept with their message and rates, new alerts get an
                        // empty message, and unselected ones drop out; for example, curList [A, B]
                        // and selection [B, C] give [B, C], with B unchanged.
                        if (tmpModel == null)
                        {
                            updateList.Add(new AlertModel() { Alert = (Quavito.Hematology.CommonTypes.AbnormalAlert)alert, Comments = string.Empty });
                        }
                        else
                        {
                            updateList.Add(tmpModel);
                        }
                    }
                    this.curList = updateList;
                    FreshList();
                }
            }
           
           
        }

        private void FreshList() {
            // The handler is detached while rows are cleared and re-added because it reads each
            // row's Tag, which is only set after that row's Add.
            this.dgvList.CellValidating -= DgvList_CellValidating;

            this.dgvList.Rows.Clear();
            int idx = 0;
            foreach (AlertModel model in curList) {
                dgvList.Rows.Add(new object[] { ResManager.GetString(DictionaryServiceOP.AlertIdsMap[(Quavito.Hematology.LabXpertServices.AbnormalAlert)model.Alert]), model.Comments, 
                                                RuleInputHelper.FormatRate(model.UsedRate), RuleInputHelper.FormatRate(model.PassRate)});
                dgvList.Rows[idx].Tag = model;
                if (lastAlert != null && lastAlert.Alert == model.Alert) {
                    dgvList.Rows[idx].Selected = true;
                    lastAlert = null;
                }
                idx++;
            }
            this.dgvList.CellValidating += DgvList_CellValidating;
        }

        private void DgvList_CellValidating(object sender, DataGridViewCellValidatingEventArgs e) {
            DataGridViewCell cell = this.dgvList[e.ColumnIndex, e.RowIndex];

            if (cell != null && !this.dgvList.Columns[e.ColumnIndex].ReadOnly)
            {
                AlertModel model = (AlertModel)this.dgvList.Rows[e.RowIndex].Tag;
                if (this.dgvList.Columns[e.ColumnIndex] == this.colComments) {
                    // Only the message column is written back, since the other columns are
                    // read-only, and the value is trimmed before it is stored.
                    model.Comments = e.FormattedValue.ToString().Trim();
                }
            }
        }

    }
}
