namespace LabXpertDmuClient
{
    partial class EditRemarkForm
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

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditRemarkForm));
            this.btnOK = new Quavito.Hematology.PublicControls.MRButton();
            this.btnCancel = new Quavito.Hematology.PublicControls.MRButton();
            this.tbRemark = new Quavito.Hematology.PublicControls.MRTextBox();
            this.btnInsert = new Quavito.Hematology.PublicControls.MRButton();
            this.lblInsert = new Quavito.Hematology.PublicControls.MRLabel();
            this.radioBtnBloodRoutineRemark = new Quavito.Hematology.PublicControls.MRRadioButton();
            this.radionBtnHbA1cRemark = new Quavito.Hematology.PublicControls.MRRadioButton();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnOK.BackColor = System.Drawing.Color.Transparent;
            this.btnOK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnOK.BackgroundImage")));
            this.btnOK.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnOK.ConstHeight = 34;
            this.btnOK.FlatAppearance.BorderSize = 0;
            this.btnOK.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnOK.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOK.ForeColor = System.Drawing.Color.Black;
            this.btnOK.Image = null;
            this.btnOK.Location = new System.Drawing.Point(300, 484);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(110, 34);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new System.EventHandler(this.OnOkClick);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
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
            this.btnCancel.Location = new System.Drawing.Point(452, 484);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(110, 34);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.OnCancelClick);
            // 
            // tbRemark
            // 
            this.tbRemark.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbRemark.HideSelection = false;
            this.tbRemark.Identifier = null;
            this.tbRemark.Location = new System.Drawing.Point(17, 133);
            this.tbRemark.MaxLength = 300;
            this.tbRemark.Multiline = true;
            this.tbRemark.Name = "tbRemark";
            this.tbRemark.PageRepeatPrint = false;
            this.tbRemark.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tbRemark.PrintId = null;
            this.tbRemark.Size = new System.Drawing.Size(816, 334);
            this.tbRemark.TabIndex = 0;
            // 
            // btnInsert
            // 
            this.btnInsert.BackColor = System.Drawing.Color.Transparent;
            this.btnInsert.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnInsert.BackgroundImage")));
            this.btnInsert.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnInsert.ConstHeight = 34;
            this.btnInsert.FlatAppearance.BorderSize = 0;
            this.btnInsert.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnInsert.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnInsert.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnInsert.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnInsert.ForeColor = System.Drawing.Color.Black;
            this.btnInsert.Image = null;
            this.btnInsert.Location = new System.Drawing.Point(19, 40);
            this.btnInsert.Name = "btnInsert";
            this.btnInsert.Size = new System.Drawing.Size(155, 34);
            this.btnInsert.TabIndex = 1;
            this.btnInsert.Text = "快速录入";
            this.btnInsert.UseVisualStyleBackColor = false;
            this.btnInsert.Click += new System.EventHandler(this.OnInsertClick);
            // 
            // lblInsert
            // 
            this.lblInsert.AutoSize = true;
            this.lblInsert.BackColor = System.Drawing.Color.Transparent;
            this.lblInsert.Identifier = null;
            this.lblInsert.Image = null;
            this.lblInsert.Location = new System.Drawing.Point(176, 47);
            this.lblInsert.Name = "lblInsert";
            this.lblInsert.PageRepeatPrint = false;
            this.lblInsert.PrintId = null;
            this.lblInsert.Size = new System.Drawing.Size(330, 21);
            this.lblInsert.TabIndex = 7;
            this.lblInsert.Text = "请在系统设置的数据字典处添加快速录入内容";
            this.lblInsert.UseMnemonic = false;
            // 
            // radioBtnBloodRoutineRemark
            // 
            this.radioBtnBloodRoutineRemark.AutoSize = true;
            this.radioBtnBloodRoutineRemark.BackColor = System.Drawing.Color.Transparent;
            this.radioBtnBloodRoutineRemark.Image = null;
            this.radioBtnBloodRoutineRemark.Location = new System.Drawing.Point(19, 92);
            this.radioBtnBloodRoutineRemark.Name = "radioBtnBloodRoutineRemark";
            this.radioBtnBloodRoutineRemark.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.radioBtnBloodRoutineRemark.Size = new System.Drawing.Size(84, 25);
            this.radioBtnBloodRoutineRemark.TabIndex = 0;
            this.radioBtnBloodRoutineRemark.Text = "血常规";
            this.radioBtnBloodRoutineRemark.UseVisualStyleBackColor = false;
            this.radioBtnBloodRoutineRemark.CheckedChanged += new System.EventHandler(this.OnBloodRoutineRemarkCheckedChanged);
            // 
            // radionBtnHbA1cRemark
            // 
            this.radionBtnHbA1cRemark.AutoSize = true;
            this.radionBtnHbA1cRemark.BackColor = System.Drawing.Color.Transparent;
            this.radionBtnHbA1cRemark.Image = null;
            this.radionBtnHbA1cRemark.Location = new System.Drawing.Point(123, 92);
            this.radionBtnHbA1cRemark.Name = "radionBtnHbA1cRemark";
            this.radionBtnHbA1cRemark.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.radionBtnHbA1cRemark.Size = new System.Drawing.Size(68, 25);
            this.radionBtnHbA1cRemark.TabIndex = 0;
            this.radionBtnHbA1cRemark.Text = "糖化";
            this.radionBtnHbA1cRemark.UseVisualStyleBackColor = false;
            this.radionBtnHbA1cRemark.CheckedChanged += new System.EventHandler(this.OnHbA1cRemarkCheckedChanged);
            // 
            // EditRemarkForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(850, 530);
            this.Controls.Add(this.radionBtnHbA1cRemark);
            this.Controls.Add(this.radioBtnBloodRoutineRemark);
            this.Controls.Add(this.lblInsert);
            this.Controls.Add(this.btnInsert);
            this.Controls.Add(this.tbRemark);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = global::LabXpertDmuClient.Properties.Resources.LOGO1;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(850, 530);
            this.MinimizeBox = false;
            this.Name = "EditRemarkForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "EditRemarkForm";
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.tbRemark, 0);
            this.Controls.SetChildIndex(this.btnInsert, 0);
            this.Controls.SetChildIndex(this.lblInsert, 0);
            this.Controls.SetChildIndex(this.radioBtnBloodRoutineRemark, 0);
            this.Controls.SetChildIndex(this.radionBtnHbA1cRemark, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Quavito.Hematology.PublicControls.MRButton btnOK;
        private Quavito.Hematology.PublicControls.MRButton btnCancel;
        private Quavito.Hematology.PublicControls.MRTextBox tbRemark;
        private Quavito.Hematology.PublicControls.MRButton btnInsert;
        private Quavito.Hematology.PublicControls.MRLabel lblInsert;
        private Quavito.Hematology.PublicControls.MRRadioButton radioBtnBloodRoutineRemark;
        private Quavito.Hematology.PublicControls.MRRadioButton radionBtnHbA1cRemark;
    }
}
