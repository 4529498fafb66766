using System.ComponentModel;
using System.Windows.Forms;
using LabXpertDmuClient.Properties;
using Quavito.Hematology.PublicControls;

namespace LabXpertDmuClient
{
	partial class SelectOptionForm
	{
		private IContainer components;
		private MRRadioButton mrbCurrent;
		private MRRadioButton mrbAll;
		private MRRadioButton mrbManual;
		private MRGroupBox mgbDate;
		private MRDateTimePicker dtpEnd;
		private MRDateTimePicker dtpStart;
		private MRButton btnOK;
		private MRButton btnCancel;
		private Line line1;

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectOptionForm));
			this.mrbCurrent = new Quavito.Hematology.PublicControls.MRRadioButton();
			this.mrbAll = new Quavito.Hematology.PublicControls.MRRadioButton();
			this.mrbManual = new Quavito.Hematology.PublicControls.MRRadioButton();
			this.mgbDate = new Quavito.Hematology.PublicControls.MRGroupBox();
			this.line1 = new Quavito.Hematology.PublicControls.Line();
			this.dtpEnd = new Quavito.Hematology.PublicControls.MRDateTimePicker();
			this.dtpStart = new Quavito.Hematology.PublicControls.MRDateTimePicker();
			this.btnOK = new Quavito.Hematology.PublicControls.MRButton();
			this.btnCancel = new Quavito.Hematology.PublicControls.MRButton();
			this.mgbDate.SuspendLayout();
			this.SuspendLayout();
            // 
            // mrbCurrent
            // 
            this.mrbCurrent.AutoSize = true;
            this.mrbCurrent.BackColor = System.Drawing.Color.Transparent;
            this.mrbCurrent.Image = null;
            this.mrbCurrent.Location = new System.Drawing.Point(29, 55);
            this.mrbCurrent.Name = "mrbCurrent";
            this.mrbCurrent.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.mrbCurrent.Size = new System.Drawing.Size(110, 25);
            this.mrbCurrent.TabIndex = 2;
            this.mrbCurrent.TabStop = true;
            this.mrbCurrent.Text = "#当前数据";
            this.mrbCurrent.UseVisualStyleBackColor = false;
            // 
            // mrbAll
            // 
            this.mrbAll.AutoSize = true;
            this.mrbAll.BackColor = System.Drawing.Color.Transparent;
            this.mrbAll.Image = null;
            this.mrbAll.Location = new System.Drawing.Point(29, 96);
            this.mrbAll.Name = "mrbAll";
            this.mrbAll.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.mrbAll.Size = new System.Drawing.Size(110, 25);
            this.mrbAll.TabIndex = 2;
            this.mrbAll.TabStop = true;
            this.mrbAll.Text = "#全部数据";
            this.mrbAll.UseVisualStyleBackColor = false;
            // 
            // mrbManual
            // 
            this.mrbManual.AutoSize = true;
            this.mrbManual.BackColor = System.Drawing.Color.Transparent;
            this.mrbManual.Image = null;
            this.mrbManual.Location = new System.Drawing.Point(29, 137);
            this.mrbManual.Name = "mrbManual";
            this.mrbManual.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.mrbManual.Size = new System.Drawing.Size(110, 25);
            this.mrbManual.TabIndex = 2;
            this.mrbManual.TabStop = true;
            this.mrbManual.Text = "#指定数据";
            this.mrbManual.UseVisualStyleBackColor = false;
            this.mrbManual.CheckedChanged += new System.EventHandler(this.OnManualCheckedChanged);
            // 
            // mgbDate
            // 
            this.mgbDate.BackColor = System.Drawing.Color.Transparent;
            this.mgbDate.Controls.Add(this.line1);
            this.mgbDate.Controls.Add(this.dtpEnd);
            this.mgbDate.Controls.Add(this.dtpStart);
            this.mgbDate.Location = new System.Drawing.Point(29, 169);
            this.mgbDate.Name = "mgbDate";
            this.mgbDate.Size = new System.Drawing.Size(435, 55);
            this.mgbDate.TabIndex = 3;
            this.mgbDate.TabStop = false;
            // 
            // line1
            // 
            this.line1.BackColor = System.Drawing.Color.Transparent;
            this.line1.Identifier = null;
            this.line1.LineEndCap = System.Drawing.Drawing2D.LineCap.Square;
            this.line1.LineStartCap = System.Drawing.Drawing2D.LineCap.Square;
            this.line1.LineStyle = Quavito.Hematology.PublicControls.LineStyle.Horizontal;
            this.line1.LineWidth = 1F;
            this.line1.Location = new System.Drawing.Point(213, 17);
            this.line1.Name = "line1";
            this.line1.PageRepeatPrint = false;
            this.line1.PrintId = null;
            this.line1.Size = new System.Drawing.Size(10, 23);
            this.line1.TabIndex = 6;
            this.line1.Text = "line1";
            // 
            // dtpEnd
            // 
            this.dtpEnd.AllowUserClearValue = false;
            this.dtpEnd.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpEnd.Location = new System.Drawing.Point(229, 15);
            this.dtpEnd.Name = "dtpEnd";
            this.dtpEnd.Size = new System.Drawing.Size(198, 29);
            this.dtpEnd.TabIndex = 4;
            this.dtpEnd.Value = new System.DateTime(2016, 3, 23, 15, 52, 12, 299);
            // 
            // dtpStart
            // 
            this.dtpStart.AllowUserClearValue = false;
            this.dtpStart.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpStart.Location = new System.Drawing.Point(9, 15);
            this.dtpStart.Name = "dtpStart";
            this.dtpStart.Size = new System.Drawing.Size(198, 29);
            this.dtpStart.TabIndex = 3;
            this.dtpStart.Value = new System.DateTime(2016, 3, 23, 15, 52, 6, 65);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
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
            this.btnOK.Location = new System.Drawing.Point(188, 243);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(101, 34);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "#确定";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new System.EventHandler(this.OnBtnOKClick);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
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
            this.btnCancel.Location = new System.Drawing.Point(322, 243);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(101, 34);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "#取消";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.OnBtnCancelClick);
            // 
            // SelectOptionForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(487, 294);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.mgbDate);
            this.Controls.Add(this.mrbManual);
            this.Controls.Add(this.mrbAll);
            this.Controls.Add(this.mrbCurrent);
            this.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = LabXpertDmuClient.Properties.Resources.LOGO1;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(487, 294);
            this.MinimizeBox = false;
            this.Name = "SelectOptionForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "SelectOptionForm";
            this.Controls.SetChildIndex(this.mrbCurrent, 0);
            this.Controls.SetChildIndex(this.mrbAll, 0);
            this.Controls.SetChildIndex(this.mrbManual, 0);
            this.Controls.SetChildIndex(this.mgbDate, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.mgbDate.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
		}
	}
}
