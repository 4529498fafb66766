using System.Windows.Forms;

using Quavito.Hematology.PublicControls;

namespace LabXpertDmuClient
{
    public partial class ParamRangeSetup
    {
        private System.ComponentModel.IContainer components;

        private MRButton btnSelectParam;
        private SetupDataGridView dgvList;
        private DataGridViewTextBoxColumn colName;
        private DGVTextBoxColumn colLowerLimit;
        private DGVTextBoxColumn colUpperLimit;
        private DGVTextBoxColumn colComments;
        private DataGridViewTextBoxColumn colUsedRate;
        private DataGridViewTextBoxColumn colPassRate;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ParamRangeSetup));
            this.btnSelectParam = new MRButton();
            this.dgvList = new SetupDataGridView();
            this.colName = new DataGridViewTextBoxColumn();
            this.colLowerLimit = new DGVTextBoxColumn();
            this.colUpperLimit = new DGVTextBoxColumn();
            this.colComments = new DGVTextBoxColumn();
            this.colUsedRate = new DataGridViewTextBoxColumn();
            this.colPassRate = new DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvList)).BeginInit();
            this.SuspendLayout();
            // 
            // btnSelectParam
            // 
            this.btnSelectParam.Anchor = AnchorStyles.Bottom;
            this.btnSelectParam.BackColor = System.Drawing.Color.Transparent;
            this.btnSelectParam.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSelectParam.BackgroundImage")));
            this.btnSelectParam.BackgroundImageLayout = ImageLayout.Center;
            this.btnSelectParam.ConstHeight = 34;
            this.btnSelectParam.FlatAppearance.BorderSize = 0;
            this.btnSelectParam.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnSelectParam.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSelectParam.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnSelectParam.FlatStyle = FlatStyle.Flat;
            this.btnSelectParam.Image = null;
            this.btnSelectParam.Location = new System.Drawing.Point(250, 513);
            this.btnSelectParam.Name = "btnSelectParam";
            this.btnSelectParam.Size = new System.Drawing.Size(105, 34);
            this.btnSelectParam.TabIndex = 4;
            this.btnSelectParam.Text = "选择参数";
            this.btnSelectParam.UseVisualStyleBackColor = false;
            this.btnSelectParam.Click += new System.EventHandler(this.BtnSelectParam_Click);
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
            this.dgvList.Location = new System.Drawing.Point(0, 3);
            this.dgvList.MultiSelect = false;
            this.dgvList.Name = "dgvList";
            this.dgvList.PageRepeatPrint = false;
            this.dgvList.PrintId = null;
            this.dgvList.RowHeadersVisible = false;
            this.dgvList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvList.Size = new System.Drawing.Size(620, 504);
            this.dgvList.TabIndex = 3;
            this.dgvList.VirtualModeSortedColumn = null;
            this.dgvList.VirtualModeSortOrder = SortOrder.None;
            // 
            // colName
            // 
            this.colName.HeaderText = "参数名称";
            this.colName.Name = "colName";
            this.colName.ReadOnly = true;
            this.colName.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // colLowerLimit
            // 
            this.colLowerLimit.AdvancedProperty.InputType = InputControl.DigitalOnly;
            this.colLowerLimit.AdvancedProperty.Maxvalue = 49999D;
            this.colLowerLimit.AdvancedProperty.Minvalue = 0D;
            this.colLowerLimit.HeaderText = "下限 ";
            this.colLowerLimit.Name = "colLowerLimit";
            this.colLowerLimit.Resizable = DataGridViewTriState.True;
            this.colLowerLimit.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // colUpperLimit
            // 
            this.colUpperLimit.AdvancedProperty.InputType = InputControl.DigitalOnly;
            this.colUpperLimit.AdvancedProperty.Minvalue = 0D;
            this.colUpperLimit.HeaderText = "上限";
            this.colUpperLimit.Name = "colUpperLimit";
            this.colUpperLimit.Resizable = DataGridViewTriState.True;
            this.colUpperLimit.SortMode = DataGridViewColumnSortMode.NotSortable;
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
            this.colUsedRate.FillWeight = 105F;
            this.colUsedRate.HeaderText = "使用率";
            this.colUsedRate.Name = "colUsedRate";
            this.colUsedRate.ReadOnly = true;
            this.colUsedRate.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.colUsedRate.Width = 105;
            // 
            // colPassRate
            // 
            this.colPassRate.FillWeight = 105F;
            this.colPassRate.HeaderText = "通过率";
            this.colPassRate.Name = "colPassRate";
            this.colPassRate.ReadOnly = true;
            this.colPassRate.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.colPassRate.Width = 105;
            // 
            // ParamRangeSetup
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.dgvList);
            this.Controls.Add(this.btnSelectParam);
            this.Name = "ParamRangeSetup";
            this.Size = new System.Drawing.Size(620, 550);
            ((System.ComponentModel.ISupportInitialize)(this.dgvList)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
