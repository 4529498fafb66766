namespace LabXpertDmuClient
{
    partial class WorkDayHistoryStatisticsPanel
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pnlCondition = new System.Windows.Forms.FlowLayoutPanel();
            this.dtpStart = new System.Windows.Forms.DateTimePicker();
            this.dtpEnd = new System.Windows.Forms.DateTimePicker();
            this.cmbType = new System.Windows.Forms.ComboBox();
            this.btnStatistic = new Quavito.Hematology.PublicControls.MRButton();
            this.dgvHistory = new LabXpertDmuClient.SetupDataGridView();
            this.colTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colRuleEdited = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colAutoAudit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colManualAudit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSmear = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colReexam = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colRevise = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnlCondition.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvHistory)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlCondition
            // 
            this.pnlCondition.Controls.Add(this.dtpStart);
            this.pnlCondition.Controls.Add(this.dtpEnd);
            this.pnlCondition.Controls.Add(this.cmbType);
            this.pnlCondition.Controls.Add(this.btnStatistic);
            this.pnlCondition.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlCondition.Name = "pnlCondition";
            this.pnlCondition.Size = new System.Drawing.Size(782, 40);
            this.pnlCondition.TabIndex = 0;
            // 
            // dtpStart
            // 
            this.dtpStart.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpStart.Name = "dtpStart";
            this.dtpStart.Size = new System.Drawing.Size(130, 21);
            this.dtpStart.TabIndex = 0;
            // 
            // dtpEnd
            // 
            this.dtpEnd.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpEnd.Name = "dtpEnd";
            this.dtpEnd.Size = new System.Drawing.Size(130, 21);
            this.dtpEnd.TabIndex = 1;
            // 
            // cmbType
            // 
            this.cmbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbType.Name = "cmbType";
            this.cmbType.Size = new System.Drawing.Size(100, 20);
            this.cmbType.TabIndex = 2;
            // 
            // btnStatistic
            // 
            this.btnStatistic.Name = "btnStatistic";
            this.btnStatistic.Size = new System.Drawing.Size(90, 30);
            this.btnStatistic.TabIndex = 3;
            this.btnStatistic.Text = "#统计";
            this.btnStatistic.Click += new System.EventHandler(this.OnBtnStatisticClick);
            // 
            // dgvHistory
            // 
            this.dgvHistory.AllowUserToAddRows = false;
            this.dgvHistory.AllowUserToDeleteRows = false;
            this.dgvHistory.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colTime,
            this.colRuleEdited,
            this.colAutoAudit,
            this.colManualAudit,
            this.colSmear,
            this.colReexam,
            this.colRevise});
            this.dgvHistory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvHistory.Name = "dgvHistory";
            this.dgvHistory.ReadOnly = true;
            this.dgvHistory.RowHeadersVisible = false;
            this.dgvHistory.TabIndex = 1;
            // 
            // columns
            // 
            this.colTime.HeaderText = "#时间";
            this.colTime.Name = "colTime";
            this.colRuleEdited.HeaderText = "#规则修改";
            this.colRuleEdited.Name = "colRuleEdited";
            this.colAutoAudit.HeaderText = "#自动审核";
            this.colAutoAudit.Name = "colAutoAudit";
            this.colManualAudit.HeaderText = "#人工审核";
            this.colManualAudit.Name = "colManualAudit";
            this.colSmear.HeaderText = "#推片";
            this.colSmear.Name = "colSmear";
            this.colReexam.HeaderText = "#复检";
            this.colReexam.Name = "colReexam";
            this.colRevise.HeaderText = "#修改";
            this.colRevise.Name = "colRevise";
            // 
            // WorkDayHistoryStatisticsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.dgvHistory);
            this.Controls.Add(this.pnlCondition);
            this.Name = "WorkDayHistoryStatisticsPanel";
            this.Size = new System.Drawing.Size(782, 600);
            this.pnlCondition.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvHistory)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.FlowLayoutPanel pnlCondition;
        private System.Windows.Forms.DateTimePicker dtpStart;
        private System.Windows.Forms.DateTimePicker dtpEnd;
        private System.Windows.Forms.ComboBox cmbType;
        private Quavito.Hematology.PublicControls.MRButton btnStatistic;
        private LabXpertDmuClient.SetupDataGridView dgvHistory;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTime;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colRuleEdited;
        private System.Windows.Forms.DataGridViewTextBoxColumn colAutoAudit;
        private System.Windows.Forms.DataGridViewTextBoxColumn colManualAudit;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSmear;
        private System.Windows.Forms.DataGridViewTextBoxColumn colReexam;
        private System.Windows.Forms.DataGridViewTextBoxColumn colRevise;
    }
}
