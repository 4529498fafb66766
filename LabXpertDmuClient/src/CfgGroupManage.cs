/*
 * A dialog for editing a list of configuration groups. The caller passes the groups in with
 * SetData before showing it and reads them back with GetData. The grid shows one row per group,
 * and the controls below it edit the group in the selected row. Edits are written back to that
 * group's model by GetCtlData when the row is left, a group is added or OK is pressed. The last
 * group in the list is the default group: it is shown under a localized label and can't be edited
 * or deleted.
 */
using Quavito.Hematology.Logger;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// 配置组管理对话框
    /// </summary>
    public partial class CfgGroupManage : MRFormFoundation
    {
        /// <summary>
        /// Groups in grid order, with the default group last; row i of dgv always describes
        /// curList[i]. It is null until SetData runs.
        /// </summary>
        private List<CfgGroupModel> curList;
        /// <summary>
        /// Row index of the selected group, kept by FreshSelection. It stays -1 until the first
        /// selection, and GetCtlData skips writing back while it is -1.
        /// </summary>
        private int index = -1;

        public CfgGroupManage()
        {
            InitializeComponent();

            // These limits replace the 1024 the designer gives the combo boxes.
            cmbIncludeDep.MaxLength = 50;
            cmbExcludeDep.MaxLength = 50;
            cmbIncludePatientType.MaxLength = 50;
            cmbExcludePatienType.MaxLength = 50;
            comboBoxSex.MaxLength = 20;

            dgv.SelectionChanged += Dgv_SelectionChanged;
            dgv.CellValueChanged += Dgv_CellValueChanged;
            dgv.RowValidating += Dgv_RowValidating;
            // Turns off the Selectable style on Cancel and Delete.
            ControlStyleHelper.SetStyle(btnCancel, ControlStyles.Selectable, false);
            ControlStyleHelper.SetStyle(btnDel, ControlStyles.Selectable, false);
        }

        /// <summary>
        /// 设置控件语言文本(自动调用)
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();

            Text = ResManager.GetString("IDS_SET_CFG_GROUP_MANAGE"); // 配置组管理
            colCheck.HeaderText = ResManager.GetString("IDS_SET_ENABLE");   // 启用
            colName.HeaderText = ResManager.GetString("IDS_SET_CFG_GROUP_NAME");    // 配置组名称

            btnAdd.Text = ResManager.GetString("IDS_NEW"); // 新建
            btnDel.Text = ResManager.GetString("IDS_DELETE");   // 删除
            chkUsed.Text = ResManager.GetString("IDS_SET_ENABLE");  // 启用
            lblName.Text = ResManager.GetString("IDS_SET_CFG_GROUP_NAME");  // 配置组名称

            gboxInclude.Text = ResManager.GetString("IDS_SET_APPLICABLE_CONDITION"); // 适合条件
            gboxExclude.Text = ResManager.GetString("IDS_SET_EXEMPTION_CONDITION");
            lblSex.Text = ResManager.GetString("IDS_TITLE_GENDER");  // 性别
            lblAge.Text = ResManager.GetString("IDS_TITLE_AGE");
            labelDep.Text = ResManager.GetStrOrId("IDS_TITLE_DEPARTMENT");  // 科室
            lblExcludeDep.Text = ResManager.GetStrOrId("IDS_TITLE_DEPARTMENT");
            lblIncludePatientType.Text = ResManager.GetStrOrId("IDS_SAMPLE_INFO_PATIENT_TYPE");  // 患者类型
            lblExcludePatientType.Text = ResManager.GetStrOrId("IDS_SAMPLE_INFO_PATIENT_TYPE");
            btnOK.Text = ResManager.GetString("IDS_OK");    // 确定
            btnCancel.Text = ResManager.GetString("IDS_CANCEL");
        }

        /// <summary>
        /// 设置当前数据 由调用者在加载对话框时调用
        /// </summary>
        /// <param name="data"></param>
        public void SetData(CfgGroupModel[] data)
        {
            // The list holds the caller's model objects, so edits change them in place. SetData
            // must run before the form loads, because OnLoad walks curList.
            curList = new List<CfgGroupModel>(data);
        }
        /// <summary>
        /// 获取当前数据 由调用者在关闭对话框时调用
        /// </summary>
        /// <returns></returns>
        public CfgGroupModel[] GetData()
        {
            // Returns the same model objects in their current order, including any groups that
            // were added.
            return curList.ToArray();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Shortcut data is bound before the list fills, so the combo boxes are ready when the
            // first row's values are loaded.
            FillShortcuts();
            FreshList();
        }

        /// <summary>
        /// Binds shortcut data only for the fields that have an entry in the shortcut
        /// configuration; fields without one keep their designer items.
        /// </summary>
        private void FillShortcuts()
        {
            try
            {
                if (ShortcutModel.Instance.ShortcutCfg.ContainsKey(ShortcutField.Gender))
                {
                    DataTable dt = ShortcutModel.Instance.ShortcutCfg[ShortcutField.Gender];
                    UIHelper.SetMRControlShortcutData(comboBoxSex, dt, ShortcutModel.Instance.ShortcutDataTableDisplayCol, ShortcutModel.Instance.ShortcutDataTableCols);
                    // Replaces the designer's fixed gender items with the configured contents.
                    comboBoxSex.Items.Clear();
                    List<string> tmpList = ShortcutModel.Instance.GetShortcutFieldContents(ShortcutField.Gender, true);
                    tmpList.ForEach(p => comboBoxSex.Items.Add(p));
                }

                if (ShortcutModel.Instance.ShortcutCfg.ContainsKey(ShortcutField.Department))
                {
                    DataTable dt = ShortcutModel.Instance.ShortcutCfg[ShortcutField.Department];
                    UIHelper.SetMRControlShortcutData(cmbIncludeDep, dt, ShortcutModel.Instance.ShortcutDataTableDisplayCol, ShortcutModel.Instance.ShortcutDataTableCols);
                    UIHelper.SetMRControlShortcutData(cmbExcludeDep, dt, ShortcutModel.Instance.ShortcutDataTableDisplayCol, ShortcutModel.Instance.ShortcutDataTableCols);
                }

                if (ShortcutModel.Instance.ShortcutCfg.ContainsKey(ShortcutField.PatientType))
                {
                    DataTable dt = ShortcutModel.Instance.ShortcutCfg[ShortcutField.PatientType];
                    UIHelper.SetMRControlShortcutData(cmbIncludePatientType, dt, ShortcutModel.Instance.ShortcutDataTableDisplayCol, ShortcutModel.Instance.ShortcutDataTableCols);
                    UIHelper.SetMRControlShortcutData(cmbExcludePatienType, dt, ShortcutModel.Instance.ShortcutDataTableDisplayCol, ShortcutModel.Instance.ShortcutDataTableCols);
                }
            }
            catch (Exception ex)
            {
                // Each failure is logged; only critical exceptions are rethrown, so missing
                // shortcuts don't stop the dialog opening.
                ExceptionLogger.RecordInfo(ex);
                if (Quavito.Hematology.Utility.ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }

        private void FreshList()
        {
            dgv.Rows.Clear();
            int i = 0;
            foreach (var item in curList)
            {
                dgv.Rows.Add(item.Enabled, item.Name);
                // The Tag links each row to its model.
                dgv.Rows[i].Tag = item;
                ++i;
            }

            // The last row is the default group, so its cell shows the localized default label
            // rather than the stored name.
            if (dgv.Rows.Count > 0)
            {
                dgv[colName.Index, dgv.Rows.Count - 1].Value = ResManager.GetStrOrId("IDS_SET_DEFAULT_CFG_GROUP");
            }
            FreshSelection();
        }

        private void FreshCtlData(CfgGroupModel model)
        {
            if (model == null)
            {
                // Each caller passes curList[index]; a null entry is rejected here.
                throw new ArgumentNullException("model");
            }

            chkUsed.Checked = model.Enabled;
            // For the last row the name box shows the default label. For example, with 3 rows and
            // index 2, index + 1 == 3 gives the label.
            txtName.Text = index + 1 == dgv.Rows.Count ? ResManager.GetStrOrId("IDS_SET_DEFAULT_CFG_GROUP") : model.Name;
            comboBoxSex.Text = model.Include.Gender;
            ageControl.SetData(new AgeData { AgeLowerLimit = model.Include.AgeLowerLimit, AgeLowerLimitUnit = (Quavito.Hematology.LabXpertServices.AgeType)model.Include.AgeLowerLimitUnit, AgeUpperLimit = model.Include.AgeUpperLimit, AgeUpperLimitUnit = (Quavito.Hematology.LabXpertServices.AgeType)model.Include.AgeUpperLimitUnit });

            cmbIncludeDep.Text = RuleInputHelper.ArrayToDisplayStr(model.Include.Depts.ToArray());
            cmbIncludePatientType.Text = model.Include.PatientType;
            cmbExcludeDep.Text = RuleInputHelper.ArrayToDisplayStr(model.Exclude.Depts.ToArray());
            cmbExcludePatienType.Text = model.Exclude.PatientType;
        }

        private bool GetCtlData()
        {
            // btnDel.Enabled is false only for the default row (see SetEdit). In that case nothing
            // is read back and the method reports success.
            if (index >= 0 && btnDel.Enabled) // 默认的最后一个不进行数据获取
            {
                if (!InputValid())
                {
                    return false;
                }

                // 数据更新 根据index定位 每个控件对应相应的list数据
                CfgGroupModel model = curList[index];
                model.Enabled = chkUsed.Checked;
                model.Name = txtName.Text.Trim();
                model.Include.Gender = comboBoxSex.Text.Trim();
                AgeData ageData = ageControl.GetData();
                model.Include.AgeLowerLimit = ageData.AgeLowerLimit;
                model.Include.AgeLowerLimitUnit = (Quavito.Hematology.CommonTypes.AgeType)ageData.AgeLowerLimitUnit;
                model.Include.AgeUpperLimit = ageData.AgeUpperLimit;
                model.Include.AgeUpperLimitUnit = (Quavito.Hematology.CommonTypes.AgeType)ageData.AgeUpperLimitUnit;
                char[] sep = { ' ' };
                // Departments are split on spaces and empty parts are dropped, so "A  B " becomes
                // ["A", "B"] and an empty box becomes an empty list.
                model.Include.Depts = cmbIncludeDep.Text.Split(sep, StringSplitOptions.RemoveEmptyEntries).ToList();
                model.Include.PatientType = cmbIncludePatientType.Text.Trim();

                model.Exclude.Depts = cmbExcludeDep.Text.Split(sep, StringSplitOptions.RemoveEmptyEntries).ToList();
                model.Exclude.PatientType = cmbExcludePatienType.Text.Trim();
            }

            return true;
        }

        /// <summary>
        /// Sets whether the group's fields can be changed; FreshSelection passes false for the
        /// default row.
        /// </summary>
        private void SetEdit(bool canEdit)
        {
            btnDel.Enabled = canEdit;
            chkUsed.Enabled = canEdit;
            txtName.ReadOnly = !canEdit;
            comboBoxSex.ReadOnly = !canEdit;
            ageControl.SetEdit(canEdit);
            cmbIncludeDep.ReadOnly = !canEdit;
            cmbIncludePatientType.ReadOnly = !canEdit;
            cmbExcludeDep.ReadOnly = !canEdit;
            cmbExcludePatienType.ReadOnly = !canEdit;
            colCheck.ReadOnly = true;
            colCheck.ReadOnly = !canEdit;
        }

        private void BtnAdd_Click(object sender, EventArgs e)
        {
            // At most 10 groups are allowed, the default group included.
            if (curList.Count >= 10)
            {
                MRMsgTipsHelp.Instance.ShowTips(btnAdd, "IDS_SET_CFG_GROUP_MAX");
                return;
            }

            // A list with no groups has no default row to insert above, so nothing is added. The
            // current row must also save without errors before a new row is made.
            if (curList.Count > 0 && GetCtlData())    // 确保有一个元素，是默认
            {
                Type type = curList[0].GetType();
                // Makes an instance of the runtime type of the first group, so a derived model
                // type is kept for new groups.
                var data = (CfgGroupModel)type.Assembly.CreateInstance(type.FullName);
                data.Include = new IncludeCondition { Visit = Quavito.Hematology.CommonTypes.VisitType.All };
                data.Exclude = new ExcludeCondition();
                // The new group goes in at the selected position, so the default group stays last.
                // For example, with row 1 selected, the new group becomes row 1 and the old one
                // moves to row 2.
                curList.Insert(index, data);

                // The handlers are detached so the row change below doesn't validate or reload
                // anything while the grid and the list are being changed together.
                dgv.SelectionChanged -= new EventHandler(Dgv_SelectionChanged);
                dgv.RowValidating -= new DataGridViewCellCancelEventHandler(Dgv_RowValidating);
                dgv.Rows.Insert(index, data.Enabled, data.Name);
                // Moves the selection to the new row, and FreshSelection then loads its empty
                // values into the controls.
                dgv.CurrentCell = dgv[colCheck.Index, index];
                FreshSelection();
                dgv.SelectionChanged += new EventHandler(Dgv_SelectionChanged);
                dgv.RowValidating += new DataGridViewCellCancelEventHandler(Dgv_RowValidating);
                txtName.Focus();
            }
        }

        private void BtnDel_Click(object sender, EventArgs e)
        {
            if (dgv.SelectedRows.Count > 0)
            {
                DialogResult dr = MRMessageBox.Show(ResManager.GetStrOrId("IDS_ENSURE_DELETE"), ResManager.GetString("IDS_DELETE"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (DialogResult.Yes == dr)
                {
                    dgv.SelectionChanged -= new EventHandler(Dgv_SelectionChanged);
                    dgv.RowValidating -= new DataGridViewCellCancelEventHandler(Dgv_RowValidating);
                    // The grid row and the list entry are removed at the same index to keep the
                    // two aligned.
                    dgv.Rows.RemoveAt(index);
                    curList.RemoveAt(index);
                    // Loads whichever row the grid selects after the removal.
                    FreshSelection();
                    dgv.SelectionChanged += new EventHandler(Dgv_SelectionChanged);
                    dgv.RowValidating += new DataGridViewCellCancelEventHandler(Dgv_RowValidating);
                }
            }
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            // Saves the current row first; if the input is not valid the dialog stays open.
            if (GetCtlData())
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            // Closes without setting a result here; the designer gives btnCancel a DialogResult of
            // Cancel.
            Close();
        }

        private void TxtName_TextChanged(object sender, EventArgs e)
        {
            if (dgv.SelectedRows.Count > 0)
            {
                // Mirrors the name into the grid as it is typed; the model is updated only by
                // GetCtlData.
                dgv.SelectedRows[0].Cells[colName.Index].Value = txtName.Text.Trim();
            }
        }

        private void ChkUsed_CheckedChanged(object sender, EventArgs e)
        {
            if (dgv.SelectedRows.Count > 0)
            {
                // Setting the cell raises Dgv_CellValueChanged, which updates the model. That
                // handler sets chkUsed back to the same value, so CheckedChanged does not fire
                // again.
                dgv.SelectedRows[0].Cells[colCheck.Index].Value = chkUsed.Checked;
            }
        }

        private void Dgv_SelectionChanged(object sender, EventArgs e)
        {
            // Each selection change loads the newly selected group into the controls.
            FreshSelection();
        }

        private void Dgv_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == colCheck.Index && e.RowIndex >= 0)
            {
                bool chk = (bool)dgv[e.ColumnIndex, e.RowIndex].Value;
                // Writes to the group at index rather than e.RowIndex, so it relies on the changed
                // row being the selected one.
                curList[index].Enabled = chk;
                chkUsed.Checked = chk;
            }
        }

        private void Dgv_RowValidating(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Gets the grid's bounds in screen coordinates so they can be compared with the mouse
            // position.
            Rectangle rectScreen = dgv.RectangleToScreen(new Rectangle(0, 0, dgv.Width, dgv.Height));//dgv在窗体中的位置
            Point ptMouse = Control.MousePosition;//表格外检查鼠标位置
            MouseButtons btn = Control.MouseButtons;//判断是否使用鼠标点击其他地方
            // A mouse button held outside the grid, such as a click on Cancel, leaves the row
            // without saving or validating it.
            if (btn != MouseButtons.None && !rectScreen.Contains(ptMouse))//如果点击的是dgv外部不进行保存
            {
                return;
            }

            if (!GetCtlData())
            {
                // Cancelling keeps the selection on the row with invalid input, so the user can
                // fix it.
                e.Cancel = true;
            }
        }

        private void FreshSelection()
        {
            if (dgv.SelectedRows.Count > 0)
            {
                // When no row is selected, index and the controls keep their previous values.
                index = dgv.SelectedRows[0].Index;
                FreshCtlData(curList[index]);
                // Only rows before the last one can be edited. With 3 groups, rows 0 and 1 are
                // editable and row 2 is not.
                bool canEdit = index + 1 < curList.Count; // 默认的那一个不给修改
                SetEdit(canEdit);
            }
        }

        /// <summary>
        /// 界面输入检查
        /// </summary>
        /// <returns>如果输入有效返回True，否则返回false</returns>
        private bool InputValid()
        {
            // This checks the untrimmed text, while the duplicate check below compares trimmed
            // text.
            if (string.IsNullOrEmpty(txtName.Text))
            {
                MRMsgTipsHelp.Instance.ShowTips(txtName, ResManager.GetString("IDS_SET_CFG_GROUPNAME_EMPTY_TIPS"));
                txtName.Focus();
                return false;
            }
            foreach (var model in curList)
            {
                // Compares by reference so the group being edited does not count as a duplicate of
                // itself. For example, two groups named "A" and "B": renaming B to "A" fails here.
                if (!object.ReferenceEquals(model, curList[index]) && model.Name == txtName.Text.Trim())
                {
                    MRMsgTipsHelp.Instance.ShowTips(txtName, "IDS_SET_CFG_GROUPNAME_REPEAT_TIPS");
                    txtName.Focus();
                    return false;
                }
            }

            // Age checks are left to ageControl, which shows its own messages when a check fails.
            if (!ageControl.AgeValid() || !ageControl.AgeUnitValid())
            {
                return false;
            }

            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
