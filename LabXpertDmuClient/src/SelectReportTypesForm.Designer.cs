namespace LabXpertDmuClient
{
    partial class SelectReportTypesForm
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
            this.lblTips = new System.Windows.Forms.Label();
            this.clbReportTypes = new System.Windows.Forms.CheckedListBox();
            this.btnOK = new Quavito.Hematology.PublicControls.MRButton();
            this.btnCancel = new Quavito.Hematology.PublicControls.MRButton();
            this.SuspendLayout();
            // 
            // lblTips
            // 
            this.lblTips.Location = new System.Drawing.Point(20, 50);
            this.lblTips.Name = "lblTips";
            this.lblTips.Size = new System.Drawing.Size(300, 40);
            this.lblTips.TabIndex = 0;
            this.lblTips.Visible = false;
            // 
            // clbReportTypes
            // 
            this.clbReportTypes.CheckOnClick = true;
            this.clbReportTypes.Location = new System.Drawing.Point(20, 95);
            this.clbReportTypes.Name = "clbReportTypes";
            this.clbReportTypes.Size = new System.Drawing.Size(300, 80);
            this.clbReportTypes.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(130, 190);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(90, 30);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "#确定";
            this.btnOK.Click += new System.EventHandler(this.OnBtnOKClick);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(230, 190);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 30);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "#取消";
            this.btnCancel.Click += new System.EventHandler(this.OnBtnCancelClick);
            // 
            // SelectReportTypesForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(340, 235);
            this.Controls.Add(this.lblTips);
            this.Controls.Add(this.clbReportTypes);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Name = "SelectReportTypesForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "#报告";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblTips;
        private System.Windows.Forms.CheckedListBox clbReportTypes;
        private Quavito.Hematology.PublicControls.MRButton btnOK;
        private Quavito.Hematology.PublicControls.MRButton btnCancel;
    }
}
