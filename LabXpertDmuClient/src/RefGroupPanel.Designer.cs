namespace LabXpertDmuClient
{
    partial class RefGroupPanel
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
            this.lstGroups = new System.Windows.Forms.ListBox();
            this.dgvLimits = new LabXpertDmuClient.SetupDataGridView();
            this.colParam = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colUnit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLow = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colHigh = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvLimits)).BeginInit();
            this.SuspendLayout();
            // 
            // lstGroups
            // 
            this.lstGroups.Dock = System.Windows.Forms.DockStyle.Left;
            this.lstGroups.Name = "lstGroups";
            this.lstGroups.Size = new System.Drawing.Size(180, 640);
            this.lstGroups.TabIndex = 0;
            this.lstGroups.SelectedIndexChanged += new System.EventHandler(this.OnLstGroupsSelectedIndexChanged);
            // 
            // dgvLimits
            // 
            this.dgvLimits.AllowUserToAddRows = false;
            this.dgvLimits.AllowUserToDeleteRows = false;
            this.dgvLimits.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colParam,
            this.colUnit,
            this.colLow,
            this.colHigh});
            this.dgvLimits.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvLimits.Name = "dgvLimits";
            this.dgvLimits.RowHeadersVisible = false;
            this.dgvLimits.TabIndex = 1;
            // 
            // colParam
            // 
            this.colParam.HeaderText = "#参数";
            this.colParam.Name = "colParam";
            this.colParam.ReadOnly = true;
            this.colParam.Width = 150;
            // 
            // colUnit
            // 
            this.colUnit.HeaderText = "#单位";
            this.colUnit.Name = "colUnit";
            this.colUnit.ReadOnly = true;
            // 
            // colLow
            // 
            this.colLow.HeaderText = "#下限";
            this.colLow.Name = "colLow";
            // 
            // colHigh
            // 
            this.colHigh.HeaderText = "#上限";
            this.colHigh.Name = "colHigh";
            // 
            // RefGroupPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.dgvLimits);
            this.Controls.Add(this.lstGroups);
            this.Name = "RefGroupPanel";
            this.Size = new System.Drawing.Size(705, 640);
            ((System.ComponentModel.ISupportInitialize)(this.dgvLimits)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ListBox lstGroups;
        private LabXpertDmuClient.SetupDataGridView dgvLimits;
        private System.Windows.Forms.DataGridViewTextBoxColumn colParam;
        private System.Windows.Forms.DataGridViewTextBoxColumn colUnit;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLow;
        private System.Windows.Forms.DataGridViewTextBoxColumn colHigh;
    }
}
