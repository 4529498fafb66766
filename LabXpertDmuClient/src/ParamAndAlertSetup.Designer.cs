namespace LabXpertDmuClient
{
    partial class ParamAndAlertSetup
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
        private Quavito.Hematology.PublicControls.MRTableLayoutPanel mrTableLayoutPanel1;
        private Quavito.Hematology.PublicControls.MRGroupBox gboxAlert;
        private Quavito.Hematology.PublicControls.MRGroupBox gboxParam;

        private void InitializeComponent()
        {
            this.mrTableLayoutPanel1 = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.gboxAlert = new Quavito.Hematology.PublicControls.MRGroupBox();
            this.gboxParam = new Quavito.Hematology.PublicControls.MRGroupBox();
            this.mrTableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // mrTableLayoutPanel1
            // 
            this.mrTableLayoutPanel1.BackColor = System.Drawing.SystemColors.Control;
            this.mrTableLayoutPanel1.ColumnCount = 2;
            this.mrTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 55F));
            this.mrTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.mrTableLayoutPanel1.Controls.Add(this.gboxAlert, 1, 0);
            this.mrTableLayoutPanel1.Controls.Add(this.gboxParam, 0, 0);
            this.mrTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mrTableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.mrTableLayoutPanel1.Name = "mrTableLayoutPanel1";
            this.mrTableLayoutPanel1.RowCount = 1;
            this.mrTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mrTableLayoutPanel1.Size = new System.Drawing.Size(941, 693);
            this.mrTableLayoutPanel1.TabIndex = 1;
            // 
            // gboxAlert
            // 
            this.gboxAlert.BackColor = System.Drawing.Color.Transparent;
            this.gboxAlert.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gboxAlert.Location = new System.Drawing.Point(520, 3);
            this.gboxAlert.Name = "gboxAlert";
            this.gboxAlert.Size = new System.Drawing.Size(418, 647);
            this.gboxAlert.TabIndex = 5;
            this.gboxAlert.TabStop = false;
            this.gboxAlert.Text = "报警";
            // 
            // gboxParam
            // 
            this.gboxParam.BackColor = System.Drawing.Color.Transparent;
            this.gboxParam.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gboxParam.Location = new System.Drawing.Point(3, 3);
            this.gboxParam.Name = "gboxParam";
            this.gboxParam.Size = new System.Drawing.Size(511, 647);
            this.gboxParam.TabIndex = 4;
            this.gboxParam.TabStop = false;
            this.gboxParam.Text = "参数范围";
            // 
            // ParamAndAlertSetup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.mrTableLayoutPanel1);
            this.Name = "ParamAndAlertSetup";
            this.Size = new System.Drawing.Size(941, 693);
            this.mrTableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
