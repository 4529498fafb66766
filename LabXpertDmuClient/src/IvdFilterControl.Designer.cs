namespace LabXpertDmuClient
{
    partial class IvdFilterControl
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
            this.mainTbl = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.txtIvds = new Quavito.Hematology.PublicControls.MRTextBox();
            this.btnDropDown = new Quavito.Hematology.PublicControls.MRCtrlButton();
            this.mainTbl.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainTbl
            // 
            this.mainTbl.ColumnCount = 2;
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100.0F));
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.mainTbl.Controls.Add(this.txtIvds, 0, 0);
            this.mainTbl.Controls.Add(this.btnDropDown, 1, 0);
            this.mainTbl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTbl.Location = new System.Drawing.Point(0, 0);
            this.mainTbl.Name = "mainTbl";
            this.mainTbl.RowCount = 2;
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTbl.Size = new System.Drawing.Size(328, 83);
            this.mainTbl.TabIndex = 0;
            // 
            // txtIvds
            // 
            this.txtIvds.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtIvds.Identifier = null;
            this.txtIvds.Location = new System.Drawing.Point(1, 1);
            this.txtIvds.Margin = new System.Windows.Forms.Padding(1, 1, 2, 1);
            this.txtIvds.Multiline = true;
            this.txtIvds.Name = "txtIvds";
            this.txtIvds.PageRepeatPrint = false;
            this.txtIvds.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.txtIvds.PrintId = null;
            this.txtIvds.ReadOnly = true;
            this.mainTbl.SetRowSpan(this.txtIvds, 2);
            this.txtIvds.Size = new System.Drawing.Size(293, 81);
            this.txtIvds.TabIndex = 0;
            // 
            // btnDropDown
            // 
            this.btnDropDown.BackColor = System.Drawing.Color.Transparent;
            this.btnDropDown.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnDropDown.ConstHeight = 49;
            this.btnDropDown.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnDropDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDropDown.FloatImg = null;
            this.btnDropDown.Image = null;
            this.btnDropDown.InvalidImg = null;
            this.btnDropDown.Location = new System.Drawing.Point(296, 0);
            this.btnDropDown.Margin = new System.Windows.Forms.Padding(0);
            this.btnDropDown.Name = "btnDropDown";
            this.btnDropDown.NormalImg = null;
            this.btnDropDown.PressedImg = null;
            this.btnDropDown.Size = new System.Drawing.Size(32, 32);
            this.btnDropDown.TabIndex = 1;
            this.btnDropDown.UseVisualStyleBackColor = true;
            this.btnDropDown.Click += new System.EventHandler(this.OnDropDownClick);
            // 
            // IvdFilterControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.mainTbl);
            this.Name = "IvdFilterControl";
            this.Size = new System.Drawing.Size(328, 83);
            this.mainTbl.ResumeLayout(false);
            this.mainTbl.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Quavito.Hematology.PublicControls.MRTableLayoutPanel mainTbl;
        private Quavito.Hematology.PublicControls.MRTextBox txtIvds;
        private Quavito.Hematology.PublicControls.MRCtrlButton btnDropDown;
    }
}
