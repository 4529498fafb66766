using Quavito.Hematology.PublicControls;
namespace LabXpertDmuClient
{
    partial class ParamDisplayForm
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

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.lblBlood = new System.Windows.Forms.Label();
            this.clbBlood = new System.Windows.Forms.CheckedListBox();
            this.lblBody = new System.Windows.Forms.Label();
            this.clbBody = new System.Windows.Forms.CheckedListBox();
            this.btnOK = new Quavito.Hematology.PublicControls.MRButton();
            this.btnCancel = new Quavito.Hematology.PublicControls.MRButton();
            this.SuspendLayout();
            // 
            // lblBlood
            // 
            this.lblBlood.AutoSize = true;
            this.lblBlood.Location = new System.Drawing.Point(20, 45);
            this.lblBlood.Name = "lblBlood";
            // 
            // clbBlood
            // 
            this.clbBlood.CheckOnClick = true;
            this.clbBlood.Location = new System.Drawing.Point(20, 75);
            this.clbBlood.Name = "clbBlood";
            this.clbBlood.Size = new System.Drawing.Size(185, 275);
            this.clbBlood.TabIndex = 0;
            // 
            // lblBody
            // 
            this.lblBody.AutoSize = true;
            this.lblBody.Location = new System.Drawing.Point(215, 45);
            this.lblBody.Name = "lblBody";
            // 
            // clbBody
            // 
            this.clbBody.CheckOnClick = true;
            this.clbBody.Location = new System.Drawing.Point(215, 75);
            this.clbBody.Name = "clbBody";
            this.clbBody.Size = new System.Drawing.Size(185, 275);
            this.clbBody.TabIndex = 5;
            // 
            // btnOK
            // 
            this.btnOK.ConstHeight = 34;
            this.btnOK.Location = new System.Drawing.Point(170, 365);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(110, 34);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "确定";
            this.btnOK.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.ConstHeight = 34;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(290, 365);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(110, 34);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // ParamDisplayForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(420, 415);
            this.Controls.Add(this.lblBlood);
            this.Controls.Add(this.clbBlood);
            this.Controls.Add(this.lblBody);
            this.Controls.Add(this.clbBody);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = global::LabXpertDmuClient.Properties.Resources.LOGO1;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ParamDisplayForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblBlood;
        private System.Windows.Forms.CheckedListBox clbBlood;
        private System.Windows.Forms.Label lblBody;
        private System.Windows.Forms.CheckedListBox clbBody;
        private MRButton btnOK;
        private MRButton btnCancel;
    }
}
