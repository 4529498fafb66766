using Quavito.Hematology.PublicControls;
namespace LabXpertDmuClient
{
    partial class CopyQCLJSetForm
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
            this.clbInstruments = new System.Windows.Forms.CheckedListBox();
            this.btnOK = new Quavito.Hematology.PublicControls.MRButton();
            this.btnCancel = new Quavito.Hematology.PublicControls.MRButton();
            this.SuspendLayout();
            // 
            // clbInstruments
            // 
            this.clbInstruments.CheckOnClick = true;
            this.clbInstruments.Location = new System.Drawing.Point(20, 50);
            this.clbInstruments.Name = "clbInstruments";
            this.clbInstruments.Size = new System.Drawing.Size(380, 300);
            this.clbInstruments.TabIndex = 0;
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
            // CopyQCLJSetForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(420, 415);
            this.Controls.Add(this.clbInstruments);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = global::LabXpertDmuClient.Properties.Resources.LOGO1;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CopyQCLJSetForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.CheckedListBox clbInstruments;
        private MRButton btnOK;
        private MRButton btnCancel;
    }
}
