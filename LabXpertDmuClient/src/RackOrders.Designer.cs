using Quavito.Hematology.PublicControls;

namespace LabXpertDmuClient
{
    partial class RackOrders
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dgv = new SetupDataGridView();
            this.colStart = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.colEnd = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.colMode = new Quavito.Hematology.PublicControls.MRDataGridViewComboBoxColumn();
            this.colCRP = new MRDataGridViewCheckBoxColumn();
            this.colSM = new MRDataGridViewCheckBoxColumn();
            this.colA1C = new MRDataGridViewCheckBoxColumn();
            this.colReexamRack = new MRDataGridViewCheckBoxColumn();
            this.colSaa = new MRDataGridViewCheckBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).BeginInit();
            this.SuspendLayout();
            // 
            // dgv
            // 
            this.dgv.AllowUserToAddRows = false;
            this.dgv.AllowUserToDeleteRows = false;
            this.dgv.BackgroundColor = System.Drawing.Color.White;
            this.dgv.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgv.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colStart,
            this.colEnd,
            this.colMode,
            this.colCRP,
            this.colSaa,
            this.colSM,
            this.colA1C,
            this.colReexamRack});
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
            this.dgv.Size = new System.Drawing.Size(878, 407);
            this.dgv.TabIndex = 3;
            this.dgv.UnifyUI = false;
            this.dgv.VirtualModeSortedColumn = null;
            this.dgv.VirtualModeSortOrder = System.Windows.Forms.SortOrder.None;
            // 
            // colStart
            // 
            this.colStart.AdvancedProperty.DecimalDigits = 0;
            this.colStart.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitalOnly;
            this.colStart.AdvancedProperty.Maxvalue = 9999D;
            this.colStart.AdvancedProperty.Minvalue = 0D;
            this.colStart.HeaderText = "管架条码上限";
            this.colStart.Name = "colStart";
            this.colStart.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colStart.Width = 180;
            // 
            // colEnd
            // 
            this.colEnd.AdvancedProperty.DecimalDigits = 0;
            this.colEnd.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitalOnly;
            this.colEnd.AdvancedProperty.Maxvalue = 9999D;
            this.colEnd.AdvancedProperty.Minvalue = 0D;
            this.colEnd.HeaderText = "管架条码下限";
            this.colEnd.Name = "colEnd";
            this.colEnd.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colEnd.Width = 180;
            // 
            // colMode
            // 
            this.colMode.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            this.colMode.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.colMode.HeaderText = "血常规";
            this.colMode.Name = "colMode";
            this.colMode.Width = 150;
            // 
            // colCRP
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.NullValue = false;
            dataGridViewCellStyle2.Padding = new System.Windows.Forms.Padding(15, 0, 0, 0);
            this.colCRP.DefaultCellStyle = dataGridViewCellStyle2;
            this.colCRP.HeaderText = "CRP";
            this.colCRP.Name = "colCRP";
            this.colCRP.Width = 120;
            // 
            // colSM
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.NullValue = false;
            dataGridViewCellStyle3.Padding = new System.Windows.Forms.Padding(15, 0, 0, 0);
            this.colSM.DefaultCellStyle = dataGridViewCellStyle3;
            this.colSM.HeaderText = "推片";
            this.colSM.Name = "colSM";
            this.colSM.Width = 120;
            // 
            // colA1C
            // 
            this.colA1C.DefaultCellStyle = dataGridViewCellStyle3;
            this.colA1C.HeaderText = "A1C";
            this.colA1C.Name = "colA1C";
            this.colA1C.Width = 120;
            // 
            // colReexamRack
            // 
            this.colReexamRack.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.NullValue = false;
            dataGridViewCellStyle4.Padding = new System.Windows.Forms.Padding(15, 0, 0, 0);
            this.colReexamRack.DefaultCellStyle = dataGridViewCellStyle4;
            this.colReexamRack.HeaderText = "复检管架";
            this.colReexamRack.Name = "colReexamRack";
            this.colReexamRack.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // colSaa
            // 
            this.colSaa.DefaultCellStyle = dataGridViewCellStyle3;
            this.colSaa.HeaderText = "SAA";
            this.colSaa.Name = "colSaa";
            this.colSaa.Width = 120;
            // 
            // RackOrders
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dgv);
            this.Name = "RackOrders";
            this.Size = new System.Drawing.Size(878, 407);
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private SetupDataGridView dgv;
        private MRDataGridViewTextBoxColumn colStart;
        private MRDataGridViewTextBoxColumn colEnd;
        private MRDataGridViewComboBoxColumn colMode;
        private MRDataGridViewCheckBoxColumn colCRP;
        private MRDataGridViewCheckBoxColumn colSM;
        private MRDataGridViewCheckBoxColumn colA1C;
        private MRDataGridViewCheckBoxColumn colReexamRack;
        private MRDataGridViewCheckBoxColumn colSaa;
    }
}
