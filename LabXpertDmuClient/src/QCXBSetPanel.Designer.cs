namespace LabXpertDmuClient
{
    partial class QCXBSetPanel
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.lblTitle = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblLimit = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblCondition = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblInputTitle = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblInput = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblSampleNum = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblRange = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblUseable = new Quavito.Hematology.PublicControls.MRLabel();
            this.rbtnOpen = new Quavito.Hematology.PublicControls.MRRadioButton();
            this.rbtnClose = new Quavito.Hematology.PublicControls.MRRadioButton();
            this.txtSampleNum = new Quavito.Hematology.PublicControls.MRTextBox();
            this.dgvLimit = new LabXpertDmuClient.SetupDataGridView();
            this.colParamName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLimit = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.colRef = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.dgvCondition = new LabXpertDmuClient.SetupDataGridView();
            this.colConditionName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLow = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.colHigh = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.pnlBody = new Quavito.Hematology.PublicControls.MRPanel();
            ((System.ComponentModel.ISupportInitialize)(this.dgvLimit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCondition)).BeginInit();
            this.pnlBody.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Identifier = null;
            this.lblTitle.Image = null;
            this.lblTitle.Location = new System.Drawing.Point(13, 21);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.PageRepeatPrint = false;
            this.lblTitle.PrintId = null;
            this.lblTitle.Size = new System.Drawing.Size(53, 12);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "#X-B质控";
            this.lblTitle.UseMnemonic = false;
            // 
            // lblLimit
            // 
            this.lblLimit.AutoSize = true;
            this.lblLimit.Identifier = null;
            this.lblLimit.Image = null;
            this.lblLimit.Location = new System.Drawing.Point(13, 234);
            this.lblLimit.Name = "lblLimit";
            this.lblLimit.PageRepeatPrint = false;
            this.lblLimit.PrintId = null;
            this.lblLimit.Size = new System.Drawing.Size(89, 12);
            this.lblLimit.TabIndex = 1;
            this.lblLimit.Text = "#参考值/偏差限";
            this.lblLimit.UseMnemonic = false;
            // 
            // lblCondition
            // 
            this.lblCondition.AutoSize = true;
            this.lblCondition.Identifier = null;
            this.lblCondition.Image = null;
            this.lblCondition.Location = new System.Drawing.Point(13, 463);
            this.lblCondition.Name = "lblCondition";
            this.lblCondition.PageRepeatPrint = false;
            this.lblCondition.PrintId = null;
            this.lblCondition.Size = new System.Drawing.Size(95, 12);
            this.lblCondition.TabIndex = 2;
            this.lblCondition.Text = "#样本有效性设定";
            this.lblCondition.UseMnemonic = false;
            // 
            // lblInputTitle
            // 
            this.lblInputTitle.AutoSize = true;
            this.lblInputTitle.Identifier = null;
            this.lblInputTitle.Image = null;
            this.lblInputTitle.Location = new System.Drawing.Point(178, 60);
            this.lblInputTitle.Name = "lblInputTitle";
            this.lblInputTitle.PageRepeatPrint = false;
            this.lblInputTitle.PrintId = null;
            this.lblInputTitle.Size = new System.Drawing.Size(47, 12);
            this.lblInputTitle.TabIndex = 3;
            this.lblInputTitle.Text = "#设定者";
            this.lblInputTitle.UseMnemonic = false;
            // 
            // lblInput
            // 
            this.lblInput.AutoSize = true;
            this.lblInput.Identifier = null;
            this.lblInput.Image = null;
            this.lblInput.Location = new System.Drawing.Point(400, 60);
            this.lblInput.Name = "lblInput";
            this.lblInput.PageRepeatPrint = false;
            this.lblInput.PrintId = null;
            this.lblInput.Size = new System.Drawing.Size(35, 12);
            this.lblInput.TabIndex = 4;
            this.lblInput.Text = "Admin";
            this.lblInput.UseMnemonic = false;
            // 
            // lblSampleNum
            // 
            this.lblSampleNum.AutoSize = true;
            this.lblSampleNum.Identifier = null;
            this.lblSampleNum.Image = null;
            this.lblSampleNum.Location = new System.Drawing.Point(178, 114);
            this.lblSampleNum.Name = "lblSampleNum";
            this.lblSampleNum.PageRepeatPrint = false;
            this.lblSampleNum.PrintId = null;
            this.lblSampleNum.Size = new System.Drawing.Size(65, 12);
            this.lblSampleNum.TabIndex = 5;
            this.lblSampleNum.Text = "#样本数/组";
            this.lblSampleNum.UseMnemonic = false;
            // 
            // lblRange
            // 
            this.lblRange.AutoSize = true;
            this.lblRange.Identifier = null;
            this.lblRange.Image = null;
            this.lblRange.Location = new System.Drawing.Point(622, 114);
            this.lblRange.Name = "lblRange";
            this.lblRange.PageRepeatPrint = false;
            this.lblRange.PrintId = null;
            this.lblRange.Size = new System.Drawing.Size(53, 12);
            this.lblRange.TabIndex = 6;
            this.lblRange.Text = "[20,200]";
            this.lblRange.UseMnemonic = false;
            // 
            // lblUseable
            // 
            this.lblUseable.AutoSize = true;
            this.lblUseable.Identifier = null;
            this.lblUseable.Image = null;
            this.lblUseable.Location = new System.Drawing.Point(178, 172);
            this.lblUseable.Name = "lblUseable";
            this.lblUseable.PageRepeatPrint = false;
            this.lblUseable.PrintId = null;
            this.lblUseable.Size = new System.Drawing.Size(53, 12);
            this.lblUseable.TabIndex = 7;
            this.lblUseable.Text = "#X-B质控";
            this.lblUseable.UseMnemonic = false;
            // 
            // rbtnOpen
            // 
            this.rbtnOpen.AutoSize = true;
            this.rbtnOpen.Image = null;
            this.rbtnOpen.Location = new System.Drawing.Point(400, 170);
            this.rbtnOpen.Name = "rbtnOpen";
            this.rbtnOpen.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.rbtnOpen.Size = new System.Drawing.Size(61, 16);
            this.rbtnOpen.TabIndex = 1;
            this.rbtnOpen.Text = "#打开";
            this.rbtnOpen.UseVisualStyleBackColor = true;
            // 
            // rbtnClose
            // 
            this.rbtnClose.AutoSize = true;
            this.rbtnClose.Checked = true;
            this.rbtnClose.Image = null;
            this.rbtnClose.Location = new System.Drawing.Point(622, 170);
            this.rbtnClose.Name = "rbtnClose";
            this.rbtnClose.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.rbtnClose.Size = new System.Drawing.Size(61, 16);
            this.rbtnClose.TabIndex = 2;
            this.rbtnClose.TabStop = true;
            this.rbtnClose.Text = "#关闭";
            this.rbtnClose.UseVisualStyleBackColor = true;
            // 
            // txtSampleNum
            // 
            this.txtSampleNum.AdvancedProperty.DecimalDigits = 0;
            this.txtSampleNum.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitalOnly;
            this.txtSampleNum.AdvancedProperty.Maxvalue = 200D;
            this.txtSampleNum.AdvancedProperty.Minvalue = 0D;
            this.txtSampleNum.Identifier = null;
            this.txtSampleNum.Location = new System.Drawing.Point(400, 110);
            this.txtSampleNum.Name = "txtSampleNum";
            this.txtSampleNum.PageRepeatPrint = false;
            this.txtSampleNum.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.txtSampleNum.PrintId = null;
            this.txtSampleNum.Size = new System.Drawing.Size(216, 21);
            this.txtSampleNum.TabIndex = 0;
            // 
            // dgvLimit
            // 
            this.dgvLimit.AllowUserToAddRows = false;
            this.dgvLimit.AllowUserToDeleteRows = false;
            this.dgvLimit.AllowUserToResizeColumns = false;
            this.dgvLimit.BackgroundColor = System.Drawing.Color.White;
            this.dgvLimit.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvLimit.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colParamName,
            this.colLimit,
            this.colRef});
            this.dgvLimit.CrossHeadText = null;
            this.dgvLimit.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvLimit.Identifier = null;
            this.dgvLimit.Location = new System.Drawing.Point(180, 268);
            this.dgvLimit.Name = "dgvLimit";
            this.dgvLimit.PageRepeatPrint = false;
            this.dgvLimit.PrintId = null;
            this.dgvLimit.RowHeadersVisible = false;
            this.dgvLimit.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvLimit.Size = new System.Drawing.Size(503, 145);
            this.dgvLimit.TabIndex = 3;
            this.dgvLimit.VirtualModeSortedColumn = null;
            this.dgvLimit.VirtualModeSortOrder = System.Windows.Forms.SortOrder.None;
            // 
            // colParamName
            // 
            this.colParamName.HeaderText = "#参数";
            this.colParamName.Name = "colParamName";
            this.colParamName.ReadOnly = true;
            this.colParamName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colLimit
            // 
            this.colLimit.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitalOnly;
            this.colLimit.AdvancedProperty.Minvalue = 0D;
            this.colLimit.DisableImeMode = true;
            this.colLimit.HeaderText = "#参考值";
            this.colLimit.Name = "colLimit";
            this.colLimit.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colLimit.Width = 200;
            // 
            // colRef
            // 
            this.colRef.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitalOnly;
            this.colRef.AdvancedProperty.Minvalue = 0D;
            this.colRef.DisableImeMode = true;
            this.colRef.HeaderText = "#偏差限";
            this.colRef.Name = "colRef";
            this.colRef.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colRef.Width = 200;
            // 
            // dgvCondition
            // 
            this.dgvCondition.AllowUserToAddRows = false;
            this.dgvCondition.AllowUserToDeleteRows = false;
            this.dgvCondition.AllowUserToResizeColumns = false;
            this.dgvCondition.BackgroundColor = System.Drawing.Color.White;
            this.dgvCondition.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvCondition.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colConditionName,
            this.colLow,
            this.colHigh});
            this.dgvCondition.CrossHeadText = null;
            this.dgvCondition.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvCondition.Identifier = null;
            this.dgvCondition.Location = new System.Drawing.Point(180, 498);
            this.dgvCondition.Name = "dgvCondition";
            this.dgvCondition.PageRepeatPrint = false;
            this.dgvCondition.PrintId = null;
            this.dgvCondition.RowHeadersVisible = false;
            this.dgvCondition.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvCondition.Size = new System.Drawing.Size(503, 139);
            this.dgvCondition.TabIndex = 4;
            this.dgvCondition.VirtualModeSortedColumn = null;
            this.dgvCondition.VirtualModeSortOrder = System.Windows.Forms.SortOrder.None;
            // 
            // colConditionName
            // 
            this.colConditionName.HeaderText = "#参数";
            this.colConditionName.Name = "colConditionName";
            this.colConditionName.ReadOnly = true;
            this.colConditionName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colLow
            // 
            this.colLow.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitalOnly;
            this.colLow.AdvancedProperty.Minvalue = 0D;
            this.colLow.DisableImeMode = true;
            this.colLow.HeaderText = "#下限";
            this.colLow.Name = "colLow";
            this.colLow.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colLow.Width = 200;
            // 
            // colHigh
            // 
            this.colHigh.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitalOnly;
            this.colHigh.AdvancedProperty.Minvalue = 0D;
            this.colHigh.DisableImeMode = true;
            this.colHigh.HeaderText = "#上限";
            this.colHigh.Name = "colHigh";
            this.colHigh.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colHigh.Width = 200;
            // 
            // pnlBody
            // 
            this.pnlBody.Controls.Add(this.lblTitle);
            this.pnlBody.Controls.Add(this.dgvCondition);
            this.pnlBody.Controls.Add(this.lblLimit);
            this.pnlBody.Controls.Add(this.dgvLimit);
            this.pnlBody.Controls.Add(this.lblCondition);
            this.pnlBody.Controls.Add(this.txtSampleNum);
            this.pnlBody.Controls.Add(this.lblInputTitle);
            this.pnlBody.Controls.Add(this.rbtnClose);
            this.pnlBody.Controls.Add(this.lblInput);
            this.pnlBody.Controls.Add(this.rbtnOpen);
            this.pnlBody.Controls.Add(this.lblSampleNum);
            this.pnlBody.Controls.Add(this.lblUseable);
            this.pnlBody.Controls.Add(this.lblRange);
            this.pnlBody.Location = new System.Drawing.Point(33, 25);
            this.pnlBody.Name = "pnlBody";
            this.pnlBody.Size = new System.Drawing.Size(821, 657);
            this.pnlBody.TabIndex = 8;
            // 
            // QCXBSetPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlBody);
            this.Name = "QCXBSetPanel";
            this.Size = new System.Drawing.Size(913, 742);
            ((System.ComponentModel.ISupportInitialize)(this.dgvLimit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCondition)).EndInit();
            this.pnlBody.ResumeLayout(false);
            this.pnlBody.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Quavito.Hematology.PublicControls.MRLabel lblTitle;
        private Quavito.Hematology.PublicControls.MRLabel lblLimit;
        private Quavito.Hematology.PublicControls.MRLabel lblCondition;
        private Quavito.Hematology.PublicControls.MRLabel lblInputTitle;
        private Quavito.Hematology.PublicControls.MRLabel lblInput;
        private Quavito.Hematology.PublicControls.MRLabel lblSampleNum;
        private Quavito.Hematology.PublicControls.MRLabel lblRange;
        private Quavito.Hematology.PublicControls.MRLabel lblUseable;
        private Quavito.Hematology.PublicControls.MRRadioButton rbtnOpen;
        private Quavito.Hematology.PublicControls.MRRadioButton rbtnClose;
        private Quavito.Hematology.PublicControls.MRTextBox txtSampleNum;
        private LabXpertDmuClient.SetupDataGridView dgvLimit;
        private LabXpertDmuClient.SetupDataGridView dgvCondition;
        private Quavito.Hematology.PublicControls.MRPanel pnlBody;
        private System.Windows.Forms.DataGridViewTextBoxColumn colParamName;
        private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn colLimit;
        private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn colRef;
        private System.Windows.Forms.DataGridViewTextBoxColumn colConditionName;
        private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn colLow;
        private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn colHigh;
    }
}
