/*
 * Shows a set of per-parameter limit rules (DangerModel) in a grid, lets the user edit each rule's
 * lower limit, upper limit and message, and lets them choose which parameters the list holds
 * through a selection dialog. SetData fills curList and FreshList rebuilds the grid from it, with
 * each row's Tag pointing at its model. CellValidating writes accepted edits straight into that
 * model, so GetData returns the edited objects. FreshList detaches the grid's cell handlers while
 * it adds rows, so its own value settings are never validated as user input.
 */
using Quavito.Hematology.ClientCommonTypes;
using Quavito.Hematology.CustomControls;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public class DangerSetup : SetupBase
    {
        /// <summary>
        /// Model of the row that was current when the selection dialog opened; FreshList selects
        /// the row with the same Name and then clears this field.
        /// </summary>
        private DangerModel lastDanger;
        /// <summary>
        /// Passed to ParamSeletct.GetParameters to build the choices offered in the selection
        /// dialog.
        /// </summary>
        private Dictionary<RuleParamGroup, string[]> supportParamters = null;
        private IContainer components = null;
        private SetupDataGridView dgvList;
        private MRButton btnSelectParam;
        private DataGridViewTextBoxColumn colName;
        private DGVTextBoxColumn colLowerLimit;
        private DGVTextBoxColumn colUpperLimit;
        private DGVTextBoxColumn colComments;
        private DataGridViewTextBoxColumn colUsedRate;
        private DataGridViewTextBoxColumn colPassRate;
        /// <summary>
        /// Models in the same order as the grid rows; each row's Tag refers to the same object, so
        /// grid edits change the entries of this list.
        /// </summary>
        private List<DangerModel> curList = new List<DangerModel>();
        public DangerSetup(Dictionary<RuleParamGroup, string[]> srcSupportParamters)
        {
            InitializeComponent();
            this.AutoScaleMode = AutoScaleMode.None;
            this.supportParamters = srcSupportParamters;
        }

        public EventHandler OnBtnCfg { get; set; }

        /// <summary>
        /// Returns false as soon as ValidateChildren reports a failure, and only otherwise defers
        /// to the base rules.
        /// </summary>
        public override bool CanLeave()
        {
            //校验验证
            if (!this.ValidateChildren())
            {
                return false;
            }

            return base.CanLeave();
        }

        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            this.colName.HeaderText = ResManager.GetStrOrId("IDS_TITLE_PARAMETER");
            this.colLowerLimit.HeaderText = ResManager.GetStrOrId("IDS_SET_LT_LOWERLIMIT");
            this.colUpperLimit.HeaderText = ResManager.GetStrOrId("IDS_SET_GT_UPPERLIMIT");
            this.colComments.HeaderText = ResManager.GetStrOrId("IDS_SET_RULE_MSG");
            this.colUsedRate.HeaderText = ResManager.GetStrOrId("IDS_SET_RULE_USAGE_RATIO");
            this.colPassRate.HeaderText = ResManager.GetStrOrId("IDS_SET_RULE_PASS_RATIO");
            this.btnSelectParam.Text = ResManager.GetStrOrId("IDS_SET_SELECT");
        }

        public override void SetData(object data)
        {
            // Precondition: data must be a DangerModel[]; anything else makes the cast yield null,
            // which the List constructor rejects with ArgumentNullException. The new list holds
            // the same model references as the caller's array.
            curList = new List<DangerModel>(data as DangerModel[]);
            FreshList();
        }

        public override object GetData()
        {
            // Returns a new array each call, holding whatever edits CellValidating has accepted.
            return curList.ToArray();
        }

        /// <summary>
        /// 警戒规则设置界面支持只读模式，隐藏选择按钮，单元格设置为只读，如：参数和使用率列
        /// </summary>
        /// <param name="isReadonly">只读模式</param>
        public override void SetReadonly(bool isReadonly)
        {
            this.btnSelectParam.Visible = !isReadonly;

            // Making the whole grid read-only also stops CellValidating from writing to the
            // models, because cells cannot enter edit mode.
            this.dgvList.ReadOnly = isReadonly;
        }

        private void DgvList_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            DataGridViewCell cell = this.dgvList[e.ColumnIndex, e.RowIndex];
            // Read-only columns (name, usage and pass rates) are skipped, so only the limit and
            // message columns ever change a model.
            if (cell != null && !this.dgvList.Columns[e.ColumnIndex].ReadOnly)
            {
                DangerModel curDanger = (DangerModel)this.dgvList.Rows[e.RowIndex].Tag;
                if (this.dgvList.Columns[e.ColumnIndex] == this.colComments)
                {
                    // The message is stored trimmed, with no length or content check.
                    curDanger.Comments = e.FormattedValue.ToString().Trim();
                }
                else if (this.dgvList.Columns[e.ColumnIndex] == this.colLowerLimit)
                {
                    // Blank text clears the limit to null and is always accepted, whatever the
                    // other limit is.
                    if (e.FormattedValue.ToString().Trim().Length == 0)
                    {
                        curDanger.LowerLimit = null;
                        return;
                    }

                    double result = 0.0;
                    if (double.TryParse(e.FormattedValue.ToString().Trim(), out result))
                    {
                        // Rejects zero and negative numbers, and also NaN, for which the
                        // comparison is false.
                        if (!(result > 0))
                        {
                            MRMsgTipsHelp.Instance.ShowTips(this.dgvList, e.ColumnIndex, e.RowIndex, "IDS_SET_NOTE_INPUT_ERR");
                            e.Cancel = true;
                            return;
                        }
                        else if (curDanger.UpperLimit != null && curDanger.UpperLimit < result && curDanger.UpperLimit != null)
                        {
                            MRMsgTipsHelp.Instance.ShowTips(this.dgvList, e.ColumnIndex, e.RowIndex, "IDS_SET_NOTE_LIMIT_ERR");
                            e.Cancel = true;
                            return;
                        }
                        // Assigned only after every check passes; a cancelled edit leaves the
                        // model as it was, and e.Cancel keeps the user in the cell.
                        curDanger.LowerLimit = result;
                    }
                    else
                    {
                        MRMsgTipsHelp.Instance.ShowTips(this.dgvList, e.ColumnIndex, e.RowIndex, "IDS_INVALID_INPUT");
                        e.Cancel = true;
                        return;
                    }
                }
                else if (this.dgvList.Columns[e.ColumnIndex] == this.colUpperLimit)
                {
                    if (e.FormattedValue.ToString().Trim().Length == 0)
                    {
                        curDanger.UpperLimit = null;
                        return;
                    }
                    double result = 0.0;
                    if (double.TryParse(e.FormattedValue.ToString().Trim(), out result))
                    {
                        if (!(result > 0))
                        {
                            MRMsgTipsHelp.Instance.ShowTips(this.dgvList, e.ColumnIndex, e.RowIndex, "IDS_SET_NOTE_INPUT_ERR");
                            e.Cancel = true;
                            return;
                        }
                        else if (curDanger.LowerLimit != null && result < curDanger.LowerLimit && curDanger.LowerLimit != null)
                        {
                            MRMsgTipsHelp.Instance.ShowTips(this.dgvList, e.ColumnIndex, e.RowIndex, "IDS_SET_NOTE_LIMIT_ERR");
                            e.Cancel = true;
                            return;
                        }
                        curDanger.UpperLimit = result;
                    }
                    else
                    {
                        MRMsgTipsHelp.Instance.ShowTips(this.dgvList, e.ColumnIndex, e.RowIndex, "IDS_INVALID_INPUT");
                        e.Cancel = true;
                        return;
                    }
                }
            }
            return;
        }

        /// <summary>
        /// 选择参数
        /// </summary>
        private void BtnSelectParam_Click(Object sender, EventArgs e)
        {
            // Current names are handed to the dialog so they start selected. After OK, curList is
            // rebuilt in the dialog's selection order: kept names reuse their existing model with
            // its limits and message, new names get a fresh model, and names left unselected are
            // dropped. Example: curList [A, B] and selections [B, C] give [B (existing), C (new)].
            List<string> lstPSelections = new List<string>();
            foreach (DangerModel item in curList)
            {
                lstPSelections.Add(item.Name);
            }
            List<string[]> items = ParamSeletct.GetParameters(supportParamters, true, true);
            using (AllParamSelect colSelect = new AllParamSelect(items))
            {
                colSelect.StartPosition = FormStartPosition.CenterScreen;
                colSelect.SetSelections(lstPSelections);
                if (this.dgvList.CurrentRow != null)
                {
                    // Remembered before the dialog opens so FreshList can reselect the same
                    // parameter after the rows are rebuilt.
                    this.lastDanger = (DangerModel)this.dgvList.CurrentRow.Tag;
                }

                if (DialogResult.OK == colSelect.ShowDialog())
                {
                    List<DangerModel> lstNewDanger = new List<DangerModel>();
                    List<string> selections = colSelect.GetSelections();

                    foreach (string item in selections)
                    {
                        // Find returns the first model with that Name, or null when the name is
                        // new.
                        DangerModel newdangerModel = curList.Find(t => t.Name == item);
                        if (newdangerModel == null)
                        {
                            lstNewDanger.Add(new DangerModel() { Name = item, Comments = string.Empty });
                        }
                        else
                        {
                            lstNewDanger.Add(newdangerModel);
                        }
                    }
                    curList = lstNewDanger;

                    FreshList();
                }
            }
        }

        private void FreshList()
        {
            // Handlers come off before Rows.Clear and Rows.Add so that filling cells in code does
            // not run validation or value normalisation; they are attached again at the end.
            this.dgvList.CellValidating -= this.DgvList_CellValidating;
            this.dgvList.CellValueChanged -= this.DgvList_CellValueChanged;
            this.dgvList.Rows.Clear();
            int index = 0;
            foreach (var item in curList)
            {
                // Argument order must match the column order set up in InitializeComponent. The
                // grid shows the display name from DataDictionary, while the Tag keeps the raw
                // Name used for matching. Null limits become empty cells.
                this.dgvList.Rows.Add(DataDictionary.GetParamName(item.Name), !item.LowerLimit.HasValue ? null : item.LowerLimit.Value.ToString(), !item.UpperLimit.HasValue ? null : item.UpperLimit.Value.ToString(), item.Comments, RuleInputHelper.FormatRate(item.UsedRate), RuleInputHelper.FormatRate(item.PassRate));
                // Rows are added in order, with sorting disabled on every column, so index stays
                // equal to the new row's position.
                this.dgvList.Rows[index].Tag = item;
                if (this.lastDanger != null && this.lastDanger.Name == item.Name)
                {
                    this.dgvList.Rows[index].Selected = true;
                    // Cleared after the first match so at most one row is selected.
                    this.lastDanger = null;
                }

                index++;
            }

            this.dgvList.CellValidating += this.DgvList_CellValidating;
            this.dgvList.CellValueChanged += this.DgvList_CellValueChanged;
        }


        private void DgvList_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Header cells report index -1 and are ignored.
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }

            DataGridViewCell cell = this.dgvList[e.ColumnIndex, e.RowIndex];
            if (cell != null)
            {
                // Limit cells are rewritten with the parsed double's own ToString, so "5.50"
                // becomes "5.5". Text that does not parse is left as typed.
                if (this.dgvList.Columns[e.ColumnIndex] == this.colLowerLimit || this.dgvList.Columns[e.ColumnIndex] == this.colUpperLimit)
                {
                    double value = 0.0d;
                    if (cell.Value != null && double.TryParse(cell.Value.ToString(), out value))
                    {
                        cell.Value = value.ToString();
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The six columns added here give the order that FreshList's Rows.Add relies on. Only the
        /// lower-limit and upper-limit columns use DGVTextBoxColumn, with digit-only input and a
        /// minimum of 0.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DangerSetup));
            this.dgvList = new SetupDataGridView();
            this.btnSelectParam = new MRButton();
            this.colName = new DataGridViewTextBoxColumn();
            this.colLowerLimit = new DGVTextBoxColumn();
            this.colUpperLimit = new DGVTextBoxColumn();
            this.colComments = new DGVTextBoxColumn();
            this.colUsedRate = new DataGridViewTextBoxColumn();
            this.colPassRate = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)(this.dgvList)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvList
            // 
            this.dgvList.AllowUserToAddRows = false;
            this.dgvList.AllowUserToDeleteRows = false;
            this.dgvList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgvList.Columns.AddRange(new DataGridViewColumn[] {
                this.colName,
                this.colLowerLimit,
                this.colUpperLimit,
                this.colComments,
                this.colUsedRate,
                this.colPassRate});
            this.dgvList.CrossHeadText = null;
            this.dgvList.EditMode = DataGridViewEditMode.EditOnEnter;
            this.dgvList.Identifier = null;
            this.dgvList.Location = new Point(0, 3);
            this.dgvList.MultiSelect = false;
            this.dgvList.Name = "dgvList";
            this.dgvList.PageRepeatPrint = false;
            this.dgvList.PrintId = null;
            this.dgvList.RowHeadersVisible = false;
            this.dgvList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvList.Size = new Size(612, 263);
            this.dgvList.TabIndex = 0;
            this.dgvList.VirtualModeSortedColumn = null;
            this.dgvList.VirtualModeSortOrder = SortOrder.None;
            // 
            // btnSelectParam
            // 
            this.btnSelectParam.Anchor = AnchorStyles.Bottom;
            this.btnSelectParam.BackColor = Color.Transparent;
            this.btnSelectParam.BackgroundImage = ((Image)(resources.GetObject("btnSelectParam.BackgroundImage")));
            this.btnSelectParam.BackgroundImageLayout = ImageLayout.Center;
            this.btnSelectParam.ConstHeight = 34;
            this.btnSelectParam.FlatAppearance.BorderSize = 0;
            this.btnSelectParam.FlatAppearance.CheckedBackColor = Color.Transparent;
            this.btnSelectParam.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btnSelectParam.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.btnSelectParam.FlatStyle = FlatStyle.Flat;
            this.btnSelectParam.Image = null;
            this.btnSelectParam.Location = new Point(318, 272);
            this.btnSelectParam.Name = "btnSelectParam";
            this.btnSelectParam.Size = new Size(105, 34);
            this.btnSelectParam.TabIndex = 2;
            this.btnSelectParam.Text = "选择参数";
            this.btnSelectParam.UseVisualStyleBackColor = false;
            this.btnSelectParam.Click += new EventHandler(this.BtnSelectParam_Click);
            // 
            // colName
            // 
            this.colName.HeaderText = "参数";
            this.colName.Name = "colName";
            this.colName.ReadOnly = true;
            this.colName.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // colLowerLimit
            // 
            this.colLowerLimit.AdvancedProperty.InputType = InputControl.DigitalOnly;
            this.colLowerLimit.AdvancedProperty.Maxvalue = 49999D;
            this.colLowerLimit.AdvancedProperty.Minvalue = 0D;
            this.colLowerLimit.HeaderText = "下限 （≤）";
            this.colLowerLimit.Name = "colLowerLimit";
            this.colLowerLimit.Resizable = DataGridViewTriState.True;
            this.colLowerLimit.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.colLowerLimit.Width = 130;
            // 
            // colUpperLimit
            // 
            this.colUpperLimit.AdvancedProperty.InputType = InputControl.DigitalOnly;
            this.colUpperLimit.AdvancedProperty.Minvalue = 0D;
            this.colUpperLimit.HeaderText = "上限（≥）";
            this.colUpperLimit.Name = "colUpperLimit";
            this.colUpperLimit.Resizable = DataGridViewTriState.True;
            this.colUpperLimit.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.colUpperLimit.Width = 130;
            // 
            // colComments
            // 
            this.colComments.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.colComments.HeaderText = "MSG";
            this.colComments.Name = "colComments";
            this.colComments.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // colUsedRate
            // 
            this.colUsedRate.FillWeight = 110F;
            this.colUsedRate.HeaderText = "使用率";
            this.colUsedRate.Name = "colUsedRate";
            this.colUsedRate.ReadOnly = true;
            this.colUsedRate.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.colUsedRate.Width = 110;
            // 
            // colPassRate
            // 
            this.colPassRate.FillWeight = 110F;
            this.colPassRate.HeaderText = "通过率";
            this.colPassRate.Name = "colPassRate";
            this.colPassRate.ReadOnly = true;
            this.colPassRate.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.colPassRate.Width = 110;
            // 
            // DangerSetup
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.btnSelectParam);
            this.Controls.Add(this.dgvList);
            this.Name = "DangerSetup";
            this.Size = new Size(614, 311);
            ((ISupportInitialize)(this.dgvList)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
