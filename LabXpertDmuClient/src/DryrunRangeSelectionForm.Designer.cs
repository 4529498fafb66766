namespace LabXpertDmuClient
{
    partial class DryrunRangeSelectionForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DryrunRangeSelectionForm));
            this.lblTimeRange = new Quavito.Hematology.PublicControls.MRLabel();
            this.dtpBegin = new Quavito.Hematology.PublicControls.MRDateTimePicker();
            this.dtpEnd = new Quavito.Hematology.PublicControls.MRDateTimePicker();
            this.lblSperator = new Quavito.Hematology.PublicControls.MRLabel();
            this.btnOk = new Quavito.Hematology.PublicControls.MRButton();
            this.btnCancel = new Quavito.Hematology.PublicControls.MRButton();
            this.SuspendLayout();
            // 
            // lblTimeRange
            // 
            resources.ApplyResources(this.lblTimeRange, "lblTimeRange");
            this.lblTimeRange.BackColor = System.Drawing.Color.Transparent;
            this.lblTimeRange.Identifier = null;
            this.lblTimeRange.Name = "lblTimeRange";
            this.lblTimeRange.PageRepeatPrint = false;
            this.lblTimeRange.PrintId = null;
            this.lblTimeRange.UseMnemonic = false;
            // 
            // dtpBegin
            // 
            this.dtpBegin.AllowUserClearValue = false;
            resources.ApplyResources(this.dtpBegin, "dtpBegin");
            this.dtpBegin.Name = "dtpBegin";
            this.dtpBegin.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpBegin.Value = new System.DateTime(2014, 9, 25, 15, 31, 51, 735);
            // 
            // dtpEnd
            // 
            this.dtpEnd.AllowUserClearValue = false;
            resources.ApplyResources(this.dtpEnd, "dtpEnd");
            this.dtpEnd.Name = "dtpEnd";
            this.dtpEnd.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpEnd.Value = new System.DateTime(2014, 9, 25, 15, 31, 51, 735);
            // 
            // lblSperator
            // 
            resources.ApplyResources(this.lblSperator, "lblSperator");
            this.lblSperator.BackColor = System.Drawing.Color.Transparent;
            this.lblSperator.Identifier = null;
            this.lblSperator.Name = "lblSperator";
            this.lblSperator.PageRepeatPrint = false;
            this.lblSperator.PrintId = null;
            this.lblSperator.UseMnemonic = false;
            // 
            // btnOk
            // 
            this.btnOk.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.ConstHeight = 34;
            this.btnOk.FlatAppearance.BorderSize = 0;
            this.btnOk.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnOk.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnOk.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = false;
            this.btnOk.Click += new System.EventHandler(this.OnBtnOkClick);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.ConstHeight = 34;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.OnBtnCancelClick);
            // 
            // DryrunRangeSelectionForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.dtpEnd);
            this.Controls.Add(this.dtpBegin);
            this.Controls.Add(this.lblSperator);
            this.Controls.Add(this.lblTimeRange);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = global::LabXpertDmuClient.Properties.Resources.LOGO1;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DryrunRangeSelectionForm";
            this.ShowInTaskbar = false;
            this.Controls.SetChildIndex(this.lblTimeRange, 0);
            this.Controls.SetChildIndex(this.lblSperator, 0);
            this.Controls.SetChildIndex(this.dtpBegin, 0);
            this.Controls.SetChildIndex(this.dtpEnd, 0);
            this.Controls.SetChildIndex(this.btnOk, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Quavito.Hematology.PublicControls.MRLabel lblTimeRange;
        private Quavito.Hematology.PublicControls.MRDateTimePicker dtpBegin;
        private Quavito.Hematology.PublicControls.MRDateTimePicker dtpEnd;
        private Quavito.Hematology.PublicControls.MRLabel lblSperator;
        private Quavito.Hematology.PublicControls.MRButton btnOk;
        private Quavito.Hematology.PublicControls.MRButton btnCancel;
    }
}
