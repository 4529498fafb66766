namespace LabXpertDmuClient
{
    partial class UserGuideViewOption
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.rdoOperatorView = new Quavito.Hematology.PublicControls.MRRadioButton();
            this.rdoAuditerView = new Quavito.Hematology.PublicControls.MRRadioButton();
            this.lblViewType = new Quavito.Hematology.PublicControls.MRLabel();
            this.SuspendLayout();
            // 
            // rdoOperatorView
            // 
            this.rdoOperatorView.AutoSize = true;
            this.rdoOperatorView.Image = null;
            this.rdoOperatorView.Location = new System.Drawing.Point(200, 170);
            this.rdoOperatorView.Name = "rdoOperatorView";
            this.rdoOperatorView.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.rdoOperatorView.Size = new System.Drawing.Size(91, 16);
            this.rdoOperatorView.TabIndex = 0;
            this.rdoOperatorView.Text = "操作员视图";
            this.rdoOperatorView.UseVisualStyleBackColor = true;
            this.rdoOperatorView.Visible = false;
            this.rdoOperatorView.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
            // 
            // rdoAuditerView
            // 
            this.rdoAuditerView.AutoSize = true;
            this.rdoAuditerView.Checked = true;
            this.rdoAuditerView.Image = null;
            this.rdoAuditerView.Location = new System.Drawing.Point(200, 124);
            this.rdoAuditerView.Name = "rdoAuditerView";
            this.rdoAuditerView.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.rdoAuditerView.Size = new System.Drawing.Size(91, 16);
            this.rdoAuditerView.TabIndex = 0;
            this.rdoAuditerView.TabStop = true;
            this.rdoAuditerView.Text = "审核员视图";
            this.rdoAuditerView.UseVisualStyleBackColor = true;
            this.rdoAuditerView.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
            // 
            // lblViewType
            // 
            this.lblViewType.AutoSize = true;
            this.lblViewType.Identifier = null;
            this.lblViewType.Image = null;
            this.lblViewType.Location = new System.Drawing.Point(150, 70);
            this.lblViewType.Name = "lblViewType";
            this.lblViewType.PageRepeatPrint = false;
            this.lblViewType.PrintId = null;
            this.lblViewType.Size = new System.Drawing.Size(89, 12);
            this.lblViewType.TabIndex = 1;
            this.lblViewType.Text = "请选择视图类型";
            this.lblViewType.UseMnemonic = false;
            // 
            // UserGuideViewOption
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.lblViewType);
            this.Controls.Add(this.rdoAuditerView);
            this.Controls.Add(this.rdoOperatorView);
            this.Name = "UserGuideViewOption";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Quavito.Hematology.PublicControls.MRRadioButton rdoOperatorView;
        private Quavito.Hematology.PublicControls.MRRadioButton rdoAuditerView;
        private Quavito.Hematology.PublicControls.MRLabel lblViewType;
    }
}
