namespace LabXpertDmuClient
{
    partial class EditCriticalCommentForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditCriticalCommentForm));
            this.btnOK = new Quavito.Hematology.PublicControls.MRButton();
            this.btnClear = new Quavito.Hematology.PublicControls.MRButton();
            this.lblTester = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblClinical = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblComment = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblTime = new Quavito.Hematology.PublicControls.MRLabel();
            this.tbxTester = new Quavito.Hematology.PublicControls.MRTextBox();
            this.tbxClinical = new Quavito.Hematology.PublicControls.MRTextBox();
            this.tbxComment = new Quavito.Hematology.PublicControls.MRTextBox();
            this.dtpDate = new System.Windows.Forms.DateTimePicker();
            this.dptTime = new System.Windows.Forms.DateTimePicker();
            this.btnClose = new Quavito.Hematology.PublicControls.MRButton();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.BackColor = System.Drawing.Color.Transparent;
            this.btnOK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnOK.BackgroundImage")));
            this.btnOK.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnOK.ConstHeight = 34;
            this.btnOK.FlatAppearance.BorderSize = 0;
            this.btnOK.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnOK.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOK.Image = null;
            this.btnOK.Location = new System.Drawing.Point(150, 435);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(123, 34);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "#确定";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new System.EventHandler(this.OnBtnOKClick);
            // 
            // btnClear
            // 
            this.btnClear.BackColor = System.Drawing.Color.Transparent;
            this.btnClear.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnClear.BackgroundImage")));
            this.btnClear.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnClear.ConstHeight = 34;
            this.btnClear.FlatAppearance.BorderSize = 0;
            this.btnClear.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnClear.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnClear.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnClear.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClear.Image = null;
            this.btnClear.Location = new System.Drawing.Point(294, 435);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(123, 34);
            this.btnClear.TabIndex = 5;
            this.btnClear.Text = "#清除记录";
            this.btnClear.UseVisualStyleBackColor = false;
            this.btnClear.Click += new System.EventHandler(this.OnBtnClearClick);
            // 
            // lblTester
            // 
            this.lblTester.AutoSize = true;
            this.lblTester.BackColor = System.Drawing.Color.Transparent;
            this.lblTester.Identifier = null;
            this.lblTester.Image = null;
            this.lblTester.Location = new System.Drawing.Point(32, 51);
            this.lblTester.Name = "lblTester";
            this.lblTester.PageRepeatPrint = false;
            this.lblTester.PrintId = null;
            this.lblTester.Size = new System.Drawing.Size(68, 21);
            this.lblTester.TabIndex = 4;
            this.lblTester.Text = "#沟通人";
            this.lblTester.UseMnemonic = false;
            // 
            // lblClinical
            // 
            this.lblClinical.AutoSize = true;
            this.lblClinical.BackColor = System.Drawing.Color.Transparent;
            this.lblClinical.Identifier = null;
            this.lblClinical.Image = null;
            this.lblClinical.Location = new System.Drawing.Point(32, 95);
            this.lblClinical.Name = "lblClinical";
            this.lblClinical.PageRepeatPrint = false;
            this.lblClinical.PrintId = null;
            this.lblClinical.Size = new System.Drawing.Size(84, 21);
            this.lblClinical.TabIndex = 4;
            this.lblClinical.Text = "#临床医生";
            this.lblClinical.UseMnemonic = false;
            // 
            // lblComment
            // 
            this.lblComment.AutoSize = true;
            this.lblComment.BackColor = System.Drawing.Color.Transparent;
            this.lblComment.Identifier = null;
            this.lblComment.Image = null;
            this.lblComment.Location = new System.Drawing.Point(32, 164);
            this.lblComment.Name = "lblComment";
            this.lblComment.PageRepeatPrint = false;
            this.lblComment.PrintId = null;
            this.lblComment.Size = new System.Drawing.Size(84, 21);
            this.lblComment.TabIndex = 4;
            this.lblComment.Text = "#沟通内容";
            this.lblComment.UseMnemonic = false;
            // 
            // lblTime
            // 
            this.lblTime.AutoSize = true;
            this.lblTime.BackColor = System.Drawing.Color.Transparent;
            this.lblTime.Identifier = null;
            this.lblTime.Image = null;
            this.lblTime.Location = new System.Drawing.Point(32, 372);
            this.lblTime.Name = "lblTime";
            this.lblTime.PageRepeatPrint = false;
            this.lblTime.PrintId = null;
            this.lblTime.Size = new System.Drawing.Size(84, 21);
            this.lblTime.TabIndex = 5;
            this.lblTime.Text = "#沟通时间";
            this.lblTime.UseMnemonic = false;
            // 
            // tbxTester
            // 
            this.tbxTester.Identifier = null;
            this.tbxTester.Location = new System.Drawing.Point(205, 43);
            this.tbxTester.Name = "tbxTester";
            this.tbxTester.PageRepeatPrint = false;
            this.tbxTester.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tbxTester.PrintId = null;
            this.tbxTester.Size = new System.Drawing.Size(357, 29);
            this.tbxTester.TabIndex = 0;
            // 
            // tbxClinical
            // 
            this.tbxClinical.Identifier = null;
            this.tbxClinical.Location = new System.Drawing.Point(205, 87);
            this.tbxClinical.Name = "tbxClinical";
            this.tbxClinical.PageRepeatPrint = false;
            this.tbxClinical.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tbxClinical.PrintId = null;
            this.tbxClinical.Size = new System.Drawing.Size(357, 29);
            this.tbxClinical.TabIndex = 1;
            // 
            // tbxComment
            // 
            this.tbxComment.Identifier = null;
            this.tbxComment.Location = new System.Drawing.Point(205, 156);
            this.tbxComment.Multiline = true;
            this.tbxComment.Name = "tbxComment";
            this.tbxComment.PageRepeatPrint = false;
            this.tbxComment.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tbxComment.PrintId = null;
            this.tbxComment.Size = new System.Drawing.Size(357, 194);
            this.tbxComment.TabIndex = 2;
            // 
            // dtpDate
            // 
            this.dtpDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpDate.Location = new System.Drawing.Point(205, 364);
            this.dtpDate.Name = "dtpDate";
            this.dtpDate.Size = new System.Drawing.Size(184, 29);
            this.dtpDate.TabIndex = 3;
            this.dtpDate.Value = new System.DateTime(2015, 7, 21, 10, 36, 21, 0);
            // 
            // dptTime
            // 
            this.dptTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dptTime.Location = new System.Drawing.Point(409, 364);
            this.dptTime.Name = "dptTime";
            this.dptTime.ShowUpDown = true;
            this.dptTime.Size = new System.Drawing.Size(153, 29);
            this.dptTime.TabIndex = 4;
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.Transparent;
            this.btnClose.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnClose.BackgroundImage")));
            this.btnClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnClose.ConstHeight = 34;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.FlatAppearance.BorderSize = 0;
            this.btnClose.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnClose.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnClose.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Image = null;
            this.btnClose.Location = new System.Drawing.Point(438, 435);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(123, 34);
            this.btnClose.TabIndex = 7;
            this.btnClose.Text = "#取消";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.OnBtnCloseClick);
            // 
            // EditCriticalCommentForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 21F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(620, 488);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.dptTime);
            this.Controls.Add(this.dtpDate);
            this.Controls.Add(this.tbxComment);
            this.Controls.Add(this.tbxClinical);
            this.Controls.Add(this.tbxTester);
            this.Controls.Add(this.lblTime);
            this.Controls.Add(this.lblComment);
            this.Controls.Add(this.lblClinical);
            this.Controls.Add(this.lblTester);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.btnOK);
            this.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditCriticalCommentForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "EditCriticalCommentForm";
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.btnClear, 0);
            this.Controls.SetChildIndex(this.lblTester, 0);
            this.Controls.SetChildIndex(this.lblClinical, 0);
            this.Controls.SetChildIndex(this.lblComment, 0);
            this.Controls.SetChildIndex(this.lblTime, 0);
            this.Controls.SetChildIndex(this.tbxTester, 0);
            this.Controls.SetChildIndex(this.tbxClinical, 0);
            this.Controls.SetChildIndex(this.tbxComment, 0);
            this.Controls.SetChildIndex(this.dtpDate, 0);
            this.Controls.SetChildIndex(this.dptTime, 0);
            this.Controls.SetChildIndex(this.btnClose, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Quavito.Hematology.PublicControls.MRButton btnOK;
        private Quavito.Hematology.PublicControls.MRButton btnClear;
        private Quavito.Hematology.PublicControls.MRLabel lblTester;
        private Quavito.Hematology.PublicControls.MRLabel lblClinical;
        private Quavito.Hematology.PublicControls.MRLabel lblComment;
        private Quavito.Hematology.PublicControls.MRLabel lblTime;
        private Quavito.Hematology.PublicControls.MRTextBox tbxTester;
        private Quavito.Hematology.PublicControls.MRTextBox tbxClinical;
        private Quavito.Hematology.PublicControls.MRTextBox tbxComment;
        private System.Windows.Forms.DateTimePicker dtpDate;
        private System.Windows.Forms.DateTimePicker dptTime;
        private Quavito.Hematology.PublicControls.MRButton btnClose;
    }
}
