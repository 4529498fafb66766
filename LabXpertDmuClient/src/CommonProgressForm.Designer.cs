namespace LabXpertDmuClient
{
    partial class CommonProgressForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommonProgressForm));
            this.pgsProgress = new Quavito.Hematology.PublicControls.MRProgressBar();
            this.btnCancel = new Quavito.Hematology.PublicControls.MRButton();
            this.lbInfo = new Quavito.Hematology.PublicControls.MRLabel();
            this.SuspendLayout();
            // 
            // pgsProgress
            // 
            this.pgsProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pgsProgress.Location = new System.Drawing.Point(12, 66);
            this.pgsProgress.Name = "pgsProgress";
            this.pgsProgress.Size = new System.Drawing.Size(457, 23);
            this.pgsProgress.TabIndex = 2;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.BackgroundImage")));
            this.btnCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnCancel.ConstHeight = 34;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Image = null;
            this.btnCancel.Location = new System.Drawing.Point(372, 74);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(97, 34);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "#取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Visible = false;
            // 
            // lbInfo
            // 
            this.lbInfo.AutoSize = true;
            this.lbInfo.BackColor = System.Drawing.Color.Transparent;
            this.lbInfo.Identifier = null;
            this.lbInfo.Image = null;
            this.lbInfo.Location = new System.Drawing.Point(15, 39);
            this.lbInfo.Name = "lbInfo";
            this.lbInfo.PageRepeatPrint = false;
            this.lbInfo.PrintId = null;
            this.lbInfo.Size = new System.Drawing.Size(0, 21);
            this.lbInfo.TabIndex = 4;
            this.lbInfo.UseMnemonic = false;
            // 
            // CommonProgressForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(481, 120);
            this.ControlBox = false;
            this.Controls.Add(this.lbInfo);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.pgsProgress);
            this.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CommonProgressForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ProgressForm";
            this.Controls.SetChildIndex(this.pgsProgress, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.lbInfo, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Quavito.Hematology.PublicControls.MRProgressBar pgsProgress;
        private Quavito.Hematology.PublicControls.MRButton btnCancel;
        private Quavito.Hematology.PublicControls.MRLabel lbInfo;
    }
}
