namespace LabXpertDmuClient
{
    partial class ConsistencyArchiveForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConsistencyArchiveForm));
            this.radioButtonAllData = new Quavito.Hematology.PublicControls.MRRadioButton();
            this.radioButtonSelectedData = new Quavito.Hematology.PublicControls.MRRadioButton();
            this.labelDate = new Quavito.Hematology.PublicControls.MRLabel();
            this.labelWarning = new Quavito.Hematology.PublicControls.MRLabel();
            this.buttonOK = new Quavito.Hematology.PublicControls.MRButton();
            this.buttonCancel = new Quavito.Hematology.PublicControls.MRButton();
            this.datetimePicker = new System.Windows.Forms.DateTimePicker();
            this.SuspendLayout();
            // 
            // radioButtonAllData
            // 
            this.radioButtonAllData.AutoSize = true;
            this.radioButtonAllData.BackColor = System.Drawing.Color.Transparent;
            this.radioButtonAllData.Image = null;
            this.radioButtonAllData.Location = new System.Drawing.Point(70, 88);
            this.radioButtonAllData.Name = "radioButtonAllData";
            this.radioButtonAllData.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.radioButtonAllData.Size = new System.Drawing.Size(110, 25);
            this.radioButtonAllData.TabIndex = 2;
            this.radioButtonAllData.Text = "#全部数据";
            this.radioButtonAllData.UseVisualStyleBackColor = false;
            // 
            // radioButtonSelectedData
            // 
            this.radioButtonSelectedData.AutoSize = true;
            this.radioButtonSelectedData.BackColor = System.Drawing.Color.Transparent;
            this.radioButtonSelectedData.Checked = true;
            this.radioButtonSelectedData.Image = null;
            this.radioButtonSelectedData.Location = new System.Drawing.Point(70, 150);
            this.radioButtonSelectedData.Name = "radioButtonSelectedData";
            this.radioButtonSelectedData.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.radioButtonSelectedData.Size = new System.Drawing.Size(110, 25);
            this.radioButtonSelectedData.TabIndex = 3;
            this.radioButtonSelectedData.TabStop = true;
            this.radioButtonSelectedData.Text = "#指定数据";
            this.radioButtonSelectedData.UseVisualStyleBackColor = false;
            // 
            // labelDate
            // 
            this.labelDate.AutoSize = true;
            this.labelDate.BackColor = System.Drawing.Color.Transparent;
            this.labelDate.Identifier = null;
            this.labelDate.Image = null;
            this.labelDate.Location = new System.Drawing.Point(87, 197);
            this.labelDate.Name = "labelDate";
            this.labelDate.PageRepeatPrint = false;
            this.labelDate.PrintId = null;
            this.labelDate.Size = new System.Drawing.Size(196, 21);
            this.labelDate.TabIndex = 4;
            this.labelDate.Text = "#归档该日期及之前的数据";
            this.labelDate.UseMnemonic = false;
            // 
            // labelWarning
            // 
            this.labelWarning.AutoSize = true;
            this.labelWarning.BackColor = System.Drawing.Color.Transparent;
            this.labelWarning.ForeColor = System.Drawing.Color.Red;
            this.labelWarning.Identifier = null;
            this.labelWarning.Image = null;
            this.labelWarning.Location = new System.Drawing.Point(66, 258);
            this.labelWarning.Name = "labelWarning";
            this.labelWarning.PageRepeatPrint = false;
            this.labelWarning.PrintId = null;
            this.labelWarning.Size = new System.Drawing.Size(436, 21);
            this.labelWarning.TabIndex = 6;
            this.labelWarning.Text = "#警告：归档后将清空数据；归档耗时，请在不测量时归档！";
            this.labelWarning.UseMnemonic = false;
            // 
            // buttonOK
            // 
            this.buttonOK.BackColor = System.Drawing.Color.Transparent;
            this.buttonOK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonOK.BackgroundImage")));
            this.buttonOK.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonOK.ConstHeight = 34;
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.FlatAppearance.BorderSize = 0;
            this.buttonOK.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.buttonOK.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.buttonOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonOK.Image = null;
            this.buttonOK.Location = new System.Drawing.Point(368, 336);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 34);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "确定";
            this.buttonOK.UseVisualStyleBackColor = false;
            // 
            // buttonCancel
            // 
            this.buttonCancel.BackColor = System.Drawing.Color.Transparent;
            this.buttonCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonCancel.BackgroundImage")));
            this.buttonCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonCancel.ConstHeight = 34;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.FlatAppearance.BorderSize = 0;
            this.buttonCancel.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.buttonCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.buttonCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCancel.Image = null;
            this.buttonCancel.Location = new System.Drawing.Point(516, 336);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 34);
            this.buttonCancel.TabIndex = 8;
            this.buttonCancel.Text = "取消";
            this.buttonCancel.UseVisualStyleBackColor = false;
            // 
            // datetimePicker
            // 
            this.datetimePicker.Location = new System.Drawing.Point(391, 197);
            this.datetimePicker.Name = "datetimePicker";
            this.datetimePicker.Size = new System.Drawing.Size(200, 29);
            this.datetimePicker.TabIndex = 9;
            // 
            // ConsistencyArchiveForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 21F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(659, 381);
            this.Controls.Add(this.datetimePicker);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.labelWarning);
            this.Controls.Add(this.labelDate);
            this.Controls.Add(this.radioButtonSelectedData);
            this.Controls.Add(this.radioButtonAllData);
            this.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = global::LabXpertDmuClient.Properties.Resources.LOGO1;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConsistencyArchiveForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "归档";
            this.Controls.SetChildIndex(this.radioButtonAllData, 0);
            this.Controls.SetChildIndex(this.radioButtonSelectedData, 0);
            this.Controls.SetChildIndex(this.labelDate, 0);
            this.Controls.SetChildIndex(this.labelWarning, 0);
            this.Controls.SetChildIndex(this.buttonOK, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.datetimePicker, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Quavito.Hematology.PublicControls.MRRadioButton radioButtonAllData;
        private Quavito.Hematology.PublicControls.MRRadioButton radioButtonSelectedData;
        private Quavito.Hematology.PublicControls.MRLabel labelDate;
        private Quavito.Hematology.PublicControls.MRLabel labelWarning;
        private Quavito.Hematology.PublicControls.MRButton buttonOK;
        private Quavito.Hematology.PublicControls.MRButton buttonCancel;
        private System.Windows.Forms.DateTimePicker datetimePicker;
    }
}
