using Quavito.Hematology.PublicControls;
namespace LabXpertDmuClient
{
    partial class DetailPanelTabSetup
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
            this.clbTabs = new System.Windows.Forms.CheckedListBox();
            this.btnUp = new Quavito.Hematology.PublicControls.MRButton();
            this.btnDown = new Quavito.Hematology.PublicControls.MRButton();
            this.btnOK = new Quavito.Hematology.PublicControls.MRButton();
            this.btnCancel = new Quavito.Hematology.PublicControls.MRButton();
            this.SuspendLayout();
            // 
            // clbTabs
            // 
            this.clbTabs.CheckOnClick = true;
            this.clbTabs.Location = new System.Drawing.Point(20, 50);
            this.clbTabs.Name = "clbTabs";
            this.clbTabs.Size = new System.Drawing.Size(400, 300);
            this.clbTabs.TabIndex = 0;
            // 
            // btnUp
            // 
            this.btnUp.ConstHeight = 34;
            this.btnUp.Location = new System.Drawing.Point(440, 50);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(60, 34);
            this.btnUp.TabIndex = 1;
            this.btnUp.Text = "↑";
            this.btnUp.Click += new System.EventHandler(this.BtnUp_Click);
            // 
            // btnDown
            // 
            this.btnDown.ConstHeight = 34;
            this.btnDown.Location = new System.Drawing.Point(440, 100);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(60, 34);
            this.btnDown.TabIndex = 2;
            this.btnDown.Text = "↓";
            this.btnDown.Click += new System.EventHandler(this.BtnDown_Click);
            // 
            // btnOK
            // 
            this.btnOK.ConstHeight = 34;
            this.btnOK.Location = new System.Drawing.Point(260, 365);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(110, 34);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "确定";
            this.btnOK.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.ConstHeight = 34;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(390, 365);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(110, 34);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // DetailPanelTabSetup
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(520, 415);
            this.Controls.Add(this.clbTabs);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = global::LabXpertDmuClient.Properties.Resources.LOGO1;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DetailPanelTabSetup";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.CheckedListBox clbTabs;
        private MRButton btnUp;
        private MRButton btnDown;
        private MRButton btnOK;
        private MRButton btnCancel;
    }
}
