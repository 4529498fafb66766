namespace LabXpertDmuClient
{
    partial class QCCalMeanSDForm
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QCCalMeanSDForm));
            this.tblMain = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.lblParaName = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblParaNameContent = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblDataRange = new Quavito.Hematology.PublicControls.MRLabel();
            this.datePcikStartTime = new Quavito.Hematology.PublicControls.MRDateTimePicker();
            this.datePcikEndTime = new Quavito.Hematology.PublicControls.MRDateTimePicker();
            this.lblTips = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblXMean = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblXMeanContent = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblSD = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblSDContent = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblCV = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblCVContent = new Quavito.Hematology.PublicControls.MRLabel();
            this.btnApply = new Quavito.Hematology.PublicControls.MRButton();
            this.btnCancel = new Quavito.Hematology.PublicControls.MRButton();
            this.btnSure = new Quavito.Hematology.PublicControls.MRButton();
            this.tblMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // tblMain
            // 
            this.tblMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tblMain.BackColor = System.Drawing.Color.Transparent;
            this.tblMain.ColumnCount = 8;
            this.tblMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tblMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.tblMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.tblMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.tblMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.tblMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.tblMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.tblMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tblMain.Controls.Add(this.lblParaName, 1, 1);
            this.tblMain.Controls.Add(this.lblParaNameContent, 2, 1);
            this.tblMain.Controls.Add(this.lblDataRange, 1, 2);
            this.tblMain.Controls.Add(this.datePcikStartTime, 2, 2);
            this.tblMain.Controls.Add(this.datePcikEndTime, 5, 2);
            this.tblMain.Controls.Add(this.lblTips, 4, 2);
            this.tblMain.Controls.Add(this.lblXMean, 1, 3);
            this.tblMain.Controls.Add(this.lblXMeanContent, 2, 3);
            this.tblMain.Controls.Add(this.lblSD, 3, 3);
            this.tblMain.Controls.Add(this.lblSDContent, 4, 3);
            this.tblMain.Controls.Add(this.lblCV, 5, 3);
            this.tblMain.Controls.Add(this.lblCVContent, 6, 3);
            this.tblMain.Controls.Add(this.btnApply, 6, 4);
            this.tblMain.Controls.Add(this.btnCancel, 5, 4);
            this.tblMain.Controls.Add(this.btnSure, 4, 4);
            this.tblMain.Location = new System.Drawing.Point(4, 30);
            this.tblMain.Name = "tblMain";
            this.tblMain.RowCount = 6;
            this.tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tblMain.Size = new System.Drawing.Size(776, 258);
            this.tblMain.TabIndex = 2;
            // 
            // lblParaName
            // 
            this.lblParaName.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblParaName.AutoSize = true;
            this.lblParaName.Identifier = null;
            this.lblParaName.Image = null;
            this.lblParaName.Location = new System.Drawing.Point(33, 29);
            this.lblParaName.Name = "lblParaName";
            this.lblParaName.PageRepeatPrint = false;
            this.lblParaName.PrintId = null;
            this.lblParaName.Size = new System.Drawing.Size(84, 21);
            this.lblParaName.TabIndex = 0;
            this.lblParaName.Text = "#参数名称";
            this.lblParaName.UseMnemonic = false;
            // 
            // lblParaNameContent
            // 
            this.lblParaNameContent.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblParaNameContent.AutoSize = true;
            this.lblParaNameContent.Identifier = null;
            this.lblParaNameContent.Image = null;
            this.lblParaNameContent.Location = new System.Drawing.Point(151, 29);
            this.lblParaNameContent.Name = "lblParaNameContent";
            this.lblParaNameContent.PageRepeatPrint = false;
            this.lblParaNameContent.PrintId = null;
            this.lblParaNameContent.Size = new System.Drawing.Size(57, 21);
            this.lblParaNameContent.TabIndex = 1;
            this.lblParaNameContent.Text = "#WBC";
            this.lblParaNameContent.UseMnemonic = false;
            // 
            // lblDataRange
            // 
            this.lblDataRange.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblDataRange.AutoSize = true;
            this.lblDataRange.Identifier = null;
            this.lblDataRange.Image = null;
            this.lblDataRange.Location = new System.Drawing.Point(33, 88);
            this.lblDataRange.Name = "lblDataRange";
            this.lblDataRange.PageRepeatPrint = false;
            this.lblDataRange.PrintId = null;
            this.lblDataRange.Size = new System.Drawing.Size(84, 21);
            this.lblDataRange.TabIndex = 2;
            this.lblDataRange.Text = "#日期范围";
            this.lblDataRange.UseMnemonic = false;
            // 
            // datePcikStartTime
            // 
            this.datePcikStartTime.AllowUserClearValue = false;
            this.datePcikStartTime.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.tblMain.SetColumnSpan(this.datePcikStartTime, 2);
            this.datePcikStartTime.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.datePcikStartTime.Location = new System.Drawing.Point(151, 84);
            this.datePcikStartTime.Name = "datePcikStartTime";
            this.datePcikStartTime.Size = new System.Drawing.Size(230, 29);
            this.datePcikStartTime.TabIndex = 3;
            this.datePcikStartTime.Value = new System.DateTime(2016, 1, 13, 11, 38, 33, 293);
            this.datePcikStartTime.ValueChanged += new System.EventHandler(this.OnDatePcikStartTimeValueChanged);
            // 
            // datePcikEndTime
            // 
            this.datePcikEndTime.AllowUserClearValue = false;
            this.datePcikEndTime.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.tblMain.SetColumnSpan(this.datePcikEndTime, 2);
            this.datePcikEndTime.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.datePcikEndTime.Location = new System.Drawing.Point(505, 84);
            this.datePcikEndTime.Name = "datePcikEndTime";
            this.datePcikEndTime.Size = new System.Drawing.Size(230, 29);
            this.datePcikEndTime.TabIndex = 4;
            this.datePcikEndTime.Value = new System.DateTime(2016, 1, 13, 11, 39, 45, 637);
            this.datePcikEndTime.ValueChanged += new System.EventHandler(this.OnDatePcikStartTimeValueChanged);
            // 
            // lblTips
            // 
            this.lblTips.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblTips.AutoSize = true;
            this.lblTips.Identifier = null;
            this.lblTips.Image = null;
            this.lblTips.Location = new System.Drawing.Point(399, 88);
            this.lblTips.Name = "lblTips";
            this.lblTips.PageRepeatPrint = false;
            this.lblTips.PrintId = null;
            this.lblTips.Size = new System.Drawing.Size(87, 21);
            this.lblTips.TabIndex = 5;
            this.lblTips.Text = "-----------";
            this.lblTips.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblTips.UseMnemonic = false;
            // 
            // lblXMean
            // 
            this.lblXMean.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblXMean.AutoSize = true;
            this.lblXMean.Identifier = null;
            this.lblXMean.Image = null;
            this.lblXMean.Location = new System.Drawing.Point(33, 147);
            this.lblXMean.Name = "lblXMean";
            this.lblXMean.PageRepeatPrint = false;
            this.lblXMean.PrintId = null;
            this.lblXMean.Size = new System.Drawing.Size(84, 21);
            this.lblXMean.TabIndex = 6;
            this.lblXMean.Text = "#X MEAN";
            this.lblXMean.UseMnemonic = false;
            // 
            // lblXMeanContent
            // 
            this.lblXMeanContent.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblXMeanContent.AutoSize = true;
            this.lblXMeanContent.Identifier = null;
            this.lblXMeanContent.Image = null;
            this.lblXMeanContent.Location = new System.Drawing.Point(151, 147);
            this.lblXMeanContent.Name = "lblXMeanContent";
            this.lblXMeanContent.PageRepeatPrint = false;
            this.lblXMeanContent.PrintId = null;
            this.lblXMeanContent.Size = new System.Drawing.Size(42, 21);
            this.lblXMeanContent.TabIndex = 7;
            this.lblXMeanContent.Text = "#5.5";
            this.lblXMeanContent.UseMnemonic = false;
            // 
            // lblSD
            // 
            this.lblSD.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblSD.AutoSize = true;
            this.lblSD.Identifier = null;
            this.lblSD.Image = null;
            this.lblSD.Location = new System.Drawing.Point(269, 147);
            this.lblSD.Name = "lblSD";
            this.lblSD.PageRepeatPrint = false;
            this.lblSD.PrintId = null;
            this.lblSD.Size = new System.Drawing.Size(41, 21);
            this.lblSD.TabIndex = 8;
            this.lblSD.Text = "#SD";
            this.lblSD.UseMnemonic = false;
            // 
            // lblSDContent
            // 
            this.lblSDContent.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblSDContent.AutoSize = true;
            this.lblSDContent.Identifier = null;
            this.lblSDContent.Image = null;
            this.lblSDContent.Location = new System.Drawing.Point(387, 147);
            this.lblSDContent.Name = "lblSDContent";
            this.lblSDContent.PageRepeatPrint = false;
            this.lblSDContent.PrintId = null;
            this.lblSDContent.Size = new System.Drawing.Size(42, 21);
            this.lblSDContent.TabIndex = 9;
            this.lblSDContent.Text = "#5.5";
            this.lblSDContent.UseMnemonic = false;
            // 
            // lblCV
            // 
            this.lblCV.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblCV.AutoSize = true;
            this.lblCV.Identifier = null;
            this.lblCV.Image = null;
            this.lblCV.Location = new System.Drawing.Point(505, 147);
            this.lblCV.Name = "lblCV";
            this.lblCV.PageRepeatPrint = false;
            this.lblCV.PrintId = null;
            this.lblCV.Size = new System.Drawing.Size(42, 21);
            this.lblCV.TabIndex = 10;
            this.lblCV.Text = "#CV";
            this.lblCV.UseMnemonic = false;
            // 
            // lblCVContent
            // 
            this.lblCVContent.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblCVContent.AutoSize = true;
            this.lblCVContent.Identifier = null;
            this.lblCVContent.Image = null;
            this.lblCVContent.Location = new System.Drawing.Point(623, 147);
            this.lblCVContent.Name = "lblCVContent";
            this.lblCVContent.PageRepeatPrint = false;
            this.lblCVContent.PrintId = null;
            this.lblCVContent.Size = new System.Drawing.Size(42, 21);
            this.lblCVContent.TabIndex = 11;
            this.lblCVContent.Text = "#5.3";
            this.lblCVContent.UseMnemonic = false;
            // 
            // btnApply
            // 
            this.btnApply.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnApply.BackColor = System.Drawing.Color.Transparent;
            this.btnApply.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnApply.BackgroundImage")));
            this.btnApply.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnApply.ConstHeight = 34;
            this.btnApply.FlatAppearance.BorderSize = 0;
            this.btnApply.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnApply.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnApply.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnApply.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnApply.Image = null;
            this.btnApply.Location = new System.Drawing.Point(629, 199);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(106, 34);
            this.btnApply.TabIndex = 14;
            this.btnApply.Text = "#应用";
            this.btnApply.UseVisualStyleBackColor = false;
            this.btnApply.Click += new System.EventHandler(this.OnBtnApplyClick);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.BackgroundImage")));
            this.btnCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnCancel.ConstHeight = 34;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Image = null;
            this.btnCancel.Location = new System.Drawing.Point(508, 199);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(106, 34);
            this.btnCancel.TabIndex = 13;
            this.btnCancel.Text = "#取消";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.OnBtnCancelClick);
            // 
            // btnSure
            // 
            this.btnSure.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnSure.BackColor = System.Drawing.Color.Transparent;
            this.btnSure.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSure.BackgroundImage")));
            this.btnSure.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnSure.ConstHeight = 34;
            this.btnSure.FlatAppearance.BorderSize = 0;
            this.btnSure.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnSure.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSure.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnSure.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSure.Image = null;
            this.btnSure.Location = new System.Drawing.Point(387, 199);
            this.btnSure.Name = "btnSure";
            this.btnSure.Size = new System.Drawing.Size(106, 34);
            this.btnSure.TabIndex = 12;
            this.btnSure.Text = "#确定";
            this.btnSure.UseVisualStyleBackColor = false;
            this.btnSure.Click += new System.EventHandler(this.OnBtnSureClick);
            // 
            // QCCalMeanSDForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(787, 300);
            this.Controls.Add(this.tblMain);
            this.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(787, 300);
            this.MinimizeBox = false;
            this.Name = "QCCalMeanSDForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "#计算靶值";
            this.Controls.SetChildIndex(this.tblMain, 0);
            this.tblMain.ResumeLayout(false);
            this.tblMain.PerformLayout();
            this.ResumeLayout(false);
        }

        private Quavito.Hematology.PublicControls.MRTableLayoutPanel tblMain;
        private Quavito.Hematology.PublicControls.MRLabel lblParaName;
        private Quavito.Hematology.PublicControls.MRLabel lblParaNameContent;
        private Quavito.Hematology.PublicControls.MRLabel lblDataRange;
        private Quavito.Hematology.PublicControls.MRDateTimePicker datePcikStartTime;
        private Quavito.Hematology.PublicControls.MRDateTimePicker datePcikEndTime;
        private Quavito.Hematology.PublicControls.MRLabel lblXMean;
        private Quavito.Hematology.PublicControls.MRLabel lblXMeanContent;
        private Quavito.Hematology.PublicControls.MRLabel lblSD;
        private Quavito.Hematology.PublicControls.MRLabel lblSDContent;
        private Quavito.Hematology.PublicControls.MRLabel lblCV;
        private Quavito.Hematology.PublicControls.MRButton btnCancel;
        private Quavito.Hematology.PublicControls.MRButton btnApply;
        private Quavito.Hematology.PublicControls.MRButton btnSure;
        private Quavito.Hematology.PublicControls.MRLabel lblTips;
        private Quavito.Hematology.PublicControls.MRLabel lblCVContent;
    }
}
