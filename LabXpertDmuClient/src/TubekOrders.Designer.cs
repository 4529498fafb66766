using Quavito.Hematology.PublicControls;

namespace LabXpertDmuClient
{
    partial class TubekOrders
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle headerCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.dgv = new CallanexDGV();
            this.colSampleID = new MRDataGridViewTextBoxColumn();
            this.colID = new MRDataGridViewTextBoxColumn();
            this.colAnimalType = new MRDataGridViewComboBoxColumn();
            this.colMode = new MRDataGridViewComboBoxColumn();
            this.colCRP = new MRDataGridViewCheckBoxColumn();
            this.colSAA = new MRDataGridViewCheckBoxColumn();
            this.colSM = new MRDataGridViewCheckBoxColumn();
            this.colA1C = new MRDataGridViewCheckBoxColumn();
            this.colName = new MRDataGridViewTextBoxColumn();
            this.colOwnerName = new MRDataGridViewTextBoxColumn();
            this.colSex = new MRDataGridViewComboBoxColumn();
            this.colAge = new MRDataGridViewTextBoxColumn();
            this.colAgeType = new MRDataGridViewComboBoxColumn();
            this.colDepartment = new MRDataGridViewTextBoxColumn();
            this.colPatientArea = new MRDataGridViewTextBoxColumn();
            this.colRack = new MRDataGridViewTextBoxColumn();
            this.colTube = new MRDataGridViewTextBoxColumn();
            this.colSampleTime = new DateTimePickerColumn();
            this.colSubmissionTime = new DateTimePickerColumn();
            this.colSubmiter = new MRDataGridViewTextBoxColumn();
            this.colState = new MRDataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).BeginInit();
            this.SuspendLayout();
            // 
            // dgv
            // 
            this.dgv.AllowChangeCurrentCellUpDownInEditing = true;
            this.dgv.AllowUserToAddRows = false;
            this.dgv.AllowUserToDeleteRows = false;
            this.dgv.BackgroundColor = System.Drawing.Color.White;
            this.dgv.BorderStyle = System.Windows.Forms.BorderStyle.None;
            headerCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            headerCellStyle.BackColor = System.Drawing.SystemColors.Control;
            headerCellStyle.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            headerCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            headerCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            headerCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            headerCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgv.ColumnHeadersDefaultCellStyle = headerCellStyle;
            this.dgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colSampleID,
            this.colID,
            this.colAnimalType,
            this.colMode,
            this.colCRP,
            this.colSAA,
            this.colSM,
            this.colA1C,
            this.colName,
            this.colOwnerName,
            this.colSex,
            this.colAge,
            this.colAgeType,
            this.colDepartment,
            this.colPatientArea,
            this.colRack,
            this.colTube,
            this.colSampleTime,
            this.colSubmissionTime,
            this.colSubmiter,
            this.colState});
            this.dgv.CrossHeadText = null;
            this.dgv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgv.Identifier = null;
            this.dgv.Location = new System.Drawing.Point(0, 0);
            this.dgv.Margin = new System.Windows.Forms.Padding(0);
            this.dgv.Name = "dgv";
            this.dgv.PageRepeatPrint = false;
            this.dgv.PrintId = null;
            this.dgv.RowHeadersVisible = false;
            this.dgv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv.Size = new System.Drawing.Size(1301, 427);
            this.dgv.TabIndex = 3;
            this.dgv.UnifyUI = false;
            this.dgv.VirtualModeSortedColumn = null;
            this.dgv.VirtualModeSortOrder = System.Windows.Forms.SortOrder.None;
            this.dgv.NextEditableCellLooping += new System.EventHandler(this.OnDgvNextEditableCellLooping);
            this.dgv.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.OnDgvEditingControlShowing);
            // 
            // colSampleID
            // 
            this.colSampleID.AdvancedProperty.AllowInputChars = new char[0];
            this.colSampleID.AdvancedProperty.InputType = InputControl.DigitAlphaDashOnly;
            this.colSampleID.DisableImeMode = true;
            this.colSampleID.HeaderText = "样本编号";
            this.colSampleID.MaxInputLength = 20;
            this.colSampleID.Name = "colSampleID";
            this.colSampleID.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colSampleID.Width = 180;
            // 
            // colID
            // 
            this.colID.AdvancedProperty.AllowInputChars = new char[0];
            this.colID.AdvancedProperty.InputType = InputControl.DigitAlphaOnly;
            this.colID.HeaderText = "病历号";
            this.colID.MaxInputLength = 26;
            this.colID.Name = "colID";
            this.colID.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colID.Width = 120;
            // 
            // colAnimalType
            // 
            this.colAnimalType.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            this.colAnimalType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.colAnimalType.HeaderText = "动物类型";
            this.colAnimalType.Name = "colAnimalType";
            // 
            // colMode
            // 
            this.colMode.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            this.colMode.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.colMode.HeaderText = "血常规模式";
            this.colMode.Name = "colMode";
            this.colMode.Width = 140;
            // 
            // colCRP
            // 
            this.colCRP.HeaderText = "CRP";
            this.colCRP.Name = "colCRP";
            this.colCRP.Width = 60;
            // 
            // colSAA
            // 
            this.colSAA.HeaderText = "SAA";
            this.colSAA.Name = "colSAA";
            this.colSAA.Width = 60;
            // 
            // colSM
            // 
            this.colSM.HeaderText = "推片";
            this.colSM.Name = "colSM";
            this.colSM.Width = 60;
            // 
            // colA1C
            // 
            this.colA1C.HeaderText = "A1C";
            this.colA1C.Name = "colA1C";
            this.colA1C.Width = 60;
            // 
            // colName
            // 
            this.colName.AdvancedProperty.AllowInputChars = new char[0];
            this.colName.HeaderText = "#动物名字";
            this.colName.MaxInputLength = 20;
            this.colName.Name = "colName";
            this.colName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colName.Width = 180;
            // 
            // colOwnerName
            // 
            this.colOwnerName.AdvancedProperty.AllowInputChars = new char[0];
            this.colOwnerName.HeaderText = "#主人姓名";
            this.colOwnerName.MaxInputLength = 20;
            this.colOwnerName.Name = "colOwnerName";
            this.colOwnerName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colOwnerName.Width = 180;
            // 
            // colSex
            // 
            this.colSex.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            this.colSex.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.colSex.HeaderText = "性别";
            this.colSex.Name = "colSex";
            this.colSex.Width = 110;
            // 
            // colAge
            // 
            this.colAge.AdvancedProperty.AllowInputChars = new char[0];
            this.colAge.AdvancedProperty.DecimalDigits = 0;
            this.colAge.AdvancedProperty.InputType = InputControl.DigitalOnly;
            this.colAge.AdvancedProperty.Maxvalue = 999D;
            this.colAge.AdvancedProperty.Minvalue = 0D;
            this.colAge.HeaderText = "年龄";
            this.colAge.Name = "colAge";
            this.colAge.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colAge.Width = 74;
            // 
            // colAgeType
            // 
            this.colAgeType.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            this.colAgeType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.colAgeType.HeaderText = "年龄单位";
            this.colAgeType.Name = "colAgeType";
            this.colAgeType.Width = 110;
            // 
            // colDepartment
            // 
            this.colDepartment.AdvancedProperty.AllowInputChars = new char[0];
            this.colDepartment.HeaderText = "科室";
            this.colDepartment.Name = "colDepartment";
            this.colDepartment.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colDepartment.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colDepartment.Width = 130;
            // 
            // colPatientArea
            // 
            this.colPatientArea.AdvancedProperty.AllowInputChars = new char[0];
            this.colPatientArea.HeaderText = "病区";
            this.colPatientArea.Name = "colPatientArea";
            this.colPatientArea.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colPatientArea.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colPatientArea.Width = 96;
            // 
            // colRack
            // 
            this.colRack.AdvancedProperty.AllowInputChars = new char[0];
            this.colRack.AdvancedProperty.DecimalDigits = 0;
            this.colRack.AdvancedProperty.InputType = InputControl.DigitalOnly;
            this.colRack.AdvancedProperty.Maxvalue = 9999D;
            this.colRack.AdvancedProperty.Minvalue = 0D;
            this.colRack.HeaderText = "管架号";
            this.colRack.Name = "colRack";
            this.colRack.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colRack.Width = 96;
            // 
            // colTube
            // 
            this.colTube.AdvancedProperty.AllowInputChars = new char[0];
            this.colTube.AdvancedProperty.InputType = InputControl.DigitalOnly;
            this.colTube.AdvancedProperty.Maxvalue = 10D;
            this.colTube.AdvancedProperty.Minvalue = 1D;
            this.colTube.HeaderText = "试管号";
            this.colTube.Name = "colTube";
            this.colTube.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colTube.Width = 102;
            // 
            // colSampleTime
            // 
            this.colSampleTime.HeaderText = "#采样时间";
            this.colSampleTime.Name = "colSampleTime";
            this.colSampleTime.Width = 180;
            // 
            // colSubmissionTime
            // 
            this.colSubmissionTime.HeaderText = "#送检时间";
            this.colSubmissionTime.Name = "colSubmissionTime";
            this.colSubmissionTime.Width = 180;
            // 
            // colSubmiter
            // 
            this.colSubmiter.AdvancedProperty.AllowInputChars = new char[0];
            this.colSubmiter.HeaderText = "#兽医";
            this.colSubmiter.MaxInputLength = 20;
            this.colSubmiter.Name = "colSubmiter";
            this.colSubmiter.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colSubmiter.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colSubmiter.Width = 180;
            // 
            // colState
            // 
            this.colState.AdvancedProperty.AllowInputChars = new char[0];
            this.colState.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colState.HeaderText = "状态";
            this.colState.MinimumWidth = 90;
            this.colState.Name = "colState";
            this.colState.ReadOnly = true;
            // 
            // TubekOrders
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dgv);
            this.Name = "TubekOrders";
            this.Size = new System.Drawing.Size(1301, 427);
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private CallanexDGV dgv;
        private MRDataGridViewTextBoxColumn colSampleID;
        private MRDataGridViewTextBoxColumn colID;
        private MRDataGridViewComboBoxColumn colAnimalType;
        private MRDataGridViewComboBoxColumn colMode;
        private MRDataGridViewCheckBoxColumn colCRP;
        private MRDataGridViewCheckBoxColumn colSAA;
        private MRDataGridViewCheckBoxColumn colSM;
        private MRDataGridViewCheckBoxColumn colA1C;
        private MRDataGridViewTextBoxColumn colName;
        private MRDataGridViewTextBoxColumn colOwnerName;
        private MRDataGridViewComboBoxColumn colSex;
        private MRDataGridViewTextBoxColumn colAge;
        private MRDataGridViewComboBoxColumn colAgeType;
        private MRDataGridViewTextBoxColumn colDepartment;
        private MRDataGridViewTextBoxColumn colPatientArea;
        private MRDataGridViewTextBoxColumn colRack;
        private MRDataGridViewTextBoxColumn colTube;
        private DateTimePickerColumn colSampleTime;
        private DateTimePickerColumn colSubmissionTime;
        private MRDataGridViewTextBoxColumn colSubmiter;
        private MRDataGridViewTextBoxColumn colState;
    }
}
