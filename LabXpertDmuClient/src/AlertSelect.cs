/*
 * Shows a dialog of checkboxes, one per alert, laid out in four group boxes for the Wbc, Rbc, Plt
 * and Crp alert groups. The constructor builds the boxes from the supported-alert dictionary. The
 * caller may then pre-check boxes with SetSelections, and after ShowDialog returns OK it reads the
 * checked alerts with GetSelections. Each checkbox carries its AbnormalAlert in Tag, which is the
 * only link between the UI and the returned values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

using Quavito.Hematology.Applications;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public partial class AlertSelect : MRFormFoundation
    {
        public AlertSelect(Dictionary<RuleAlertGroup, AbnormalAlert[]> supportAlerts)
        {
            InitializeComponent();
            // Runs after InitializeComponent because the group boxes must already exist, with
            // their widths set, before checkboxes are added to them.
            LoadFlags(supportAlerts);
        }

        public override void LoadCtrlsText() {
            base.LoadCtrlsText();
            this.Text = ResManager.GetStrOrId("IDS_SET_SELECT"); 
            this.btnOK.Text = ResManager.GetStrOrId("IDS_OK");
            this.btnCancel.Text = ResManager.GetStrOrId("IDS_CANCEL");
        }

        //获得勾选的列表
        public List<AbnormalAlert> GetSelections()
        {
            List<AbnormalAlert> list = new List<AbnormalAlert>();
            // The result is ordered group by group (W, R, P, Crp), and within each group in the
            // order its checkboxes were added.
            GetSelections(list, mrGroupBoxW);
            GetSelections(list, mrGroupBoxR);
            GetSelections(list, mrGroupBoxP);
            GetSelections(list, mrGroupBoxCrp);
            return list;
        }

        //设置勾选
        public void SetSelections(List<AbnormalAlert> list)
        {
            // This only checks boxes, so a box that is already checked stays checked even if its
            // alert is absent from the list.
            SetSelections(list, mrGroupBoxW);
            SetSelections(list, mrGroupBoxR);
            SetSelections(list, mrGroupBoxP);
            SetSelections(list, mrGroupBoxCrp);
        }

        private static List<AbnormalAlert> GetAlerts(Dictionary<RuleAlertGroup, AbnormalAlert[]> supportAlerts, RuleAlertGroup group)
        {
            // A null dictionary or a missing group gives an empty list, so that group box gets no
            // checkboxes.
            AbnormalAlert[] alerts = supportAlerts != null && supportAlerts.ContainsKey(group) ? supportAlerts[group] : null;
            return alerts != null ? alerts.ToList() : new List<AbnormalAlert>();
        }

        private void LoadFlags(Dictionary<RuleAlertGroup, AbnormalAlert[]> supportAlerts)
        {
            List<AbnormalAlert> list = GetAlerts(supportAlerts, RuleAlertGroup.Wbc);
            LoadFlags(list, mrGroupBoxW);
            list = GetAlerts(supportAlerts, RuleAlertGroup.Rbc);
            LoadFlags(list, mrGroupBoxR);
            list = GetAlerts(supportAlerts, RuleAlertGroup.Plt);
            LoadFlags(list, mrGroupBoxP);
            list = GetAlerts(supportAlerts, RuleAlertGroup.Crp);
            LoadFlags(list, mrGroupBoxCrp);
        }

        private void LoadFlags(List<AbnormalAlert> list, Control ctrl)
        {
            // Boxes stack down from y = 30 at x = 15 in 25-pixel steps, so the first sits at 30
            // and the third at 80, and each box is 15 pixels narrower than its group box.
            int YTmp = 30;
            const int XTmp = 15;
            foreach (AbnormalAlert alert in list)
            {
                MRCheckBox chk = new MRCheckBox();
                chk.Text = ResManager.GetString(DictionaryServiceOP.AlertIdsMap[alert]);
                chk.Width = ctrl.Width - XTmp;
                chk.Tag = alert;
                chk.Top = YTmp;
                chk.Left = XTmp;
                ctrl.Controls.Add(chk);
                YTmp += 25;
            }
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            // Setting OK is what tells the caller to read GetSelections; closing through cancel
            // leaves the result as Cancel, which the designer assigns to the cancel button.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void SetSelections(List<AbnormalAlert> list, Control ctrl)
        {
            foreach (MRCheckBox chk in ctrl.Controls)
            {
                if ((AbnormalAlert)chk.Tag == AbnormalAlert.PltClump)
                {//配置工具：Q：文件抽取中的名称为Q，服务端的枚举名称为R
                    //配置工具：Q：页面上只有报警项目Q，不再有R
                    if (list.Contains(AbnormalAlert.PltClump))
                    {
                        chk.Checked = true;
                    }
                }
                else
                {
                    if (list.Contains((AbnormalAlert)chk.Tag))
                    {
                        chk.Checked = true;
                    }
                }

            }
        }

        private void GetSelections(List<AbnormalAlert> list, Control ctrl)
        {
            // The foreach casts each child to MRCheckBox, so a group box must hold only checkboxes
            // built by LoadFlags, each with an AbnormalAlert in Tag.
            foreach (MRCheckBox chk in ctrl.Controls)
            {
                if (chk.Checked)
                {
                    list.Add((AbnormalAlert)chk.Tag);
                }
            }
        }
    }
}
