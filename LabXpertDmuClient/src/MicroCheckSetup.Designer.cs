namespace LabXpertDmuClient
{
    partial class MicroCheckSetup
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.rdoNumPad = new Quavito.Hematology.PublicControls.MRRadioButton();
            this.rdoFuncKey = new Quavito.Hematology.PublicControls.MRRadioButton();
            this.wbcCalcControl = new LabXpertDmuClient.WbcCalcControl();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.chkEnableErrorAlarm = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.SuspendLayout();
            // 
            // rdoNumPad
            // 
            this.rdoNumPad.AutoCheck = true;
            this.rdoNumPad.AutoSize = true;
            this.rdoNumPad.Image = null;
            this.rdoNumPad.Location = new System.Drawing.Point(82, 37);
            this.rdoNumPad.Name = "rdoNumPad";
            this.rdoNumPad.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.rdoNumPad.Size = new System.Drawing.Size(91, 16);
            this.rdoNumPad.TabIndex = 0;
            this.rdoNumPad.TabStop = true;
            this.rdoNumPad.Text = "使用小键盘";
            this.rdoNumPad.UseVisualStyleBackColor = true;
            this.rdoNumPad.CheckedChanged += new System.EventHandler(this.OnRdoCheckedChanged);
            // 
            // rdoFuncKey
            // 
            this.rdoFuncKey.AutoCheck = true;
            this.rdoFuncKey.AutoSize = true;
            this.rdoFuncKey.Image = null;
            this.rdoFuncKey.Location = new System.Drawing.Point(360, 37);
            this.rdoFuncKey.Name = "rdoFuncKey";
            this.rdoFuncKey.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.rdoFuncKey.Size = new System.Drawing.Size(91, 16);
            this.rdoFuncKey.TabIndex = 1;
            this.rdoFuncKey.TabStop = true;
            this.rdoFuncKey.Text = "使用功能键";
            this.rdoFuncKey.UseVisualStyleBackColor = true;
            this.rdoFuncKey.CheckedChanged += new System.EventHandler(this.OnRdoCheckedChanged);
            // 
            // wbcCalcControl
            // 
            this.wbcCalcControl.BackColor = System.Drawing.Color.Transparent;
            this.wbcCalcControl.Location = new System.Drawing.Point(52, 91);
            this.wbcCalcControl.MaximumSize = new System.Drawing.Size(852, 657);
            this.wbcCalcControl.MinimumSize = new System.Drawing.Size(852, 657);
            this.wbcCalcControl.Name = "wbcCalcControl";
            this.wbcCalcControl.Size = new System.Drawing.Size(852, 657);
            this.wbcCalcControl.TabIndex = 3;
            this.wbcCalcControl.KeyBlockMouseClick += new System.EventHandler<System.Windows.Forms.MouseEventArgs>(this.OnKeyBlockMouseClick);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.FillWeight = 200F;
            this.dataGridViewTextBoxColumn1.HeaderText = "参数";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn1.Width = 110;
            // 
            // chkEnableErrorAlarm
            // 
            this.chkEnableErrorAlarm.AutoSize = true;
            this.chkEnableErrorAlarm.Image = null;
            this.chkEnableErrorAlarm.Location = new System.Drawing.Point(714, 37);
            this.chkEnableErrorAlarm.Name = "chkEnableErrorAlarm";
            this.chkEnableErrorAlarm.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.chkEnableErrorAlarm.Size = new System.Drawing.Size(104, 16);
            this.chkEnableErrorAlarm.TabIndex = 4;
            this.chkEnableErrorAlarm.Text = "启用错误提示";
            this.chkEnableErrorAlarm.UseVisualStyleBackColor = true;
            // 
            // MicroCheckSetup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.chkEnableErrorAlarm);
            this.Controls.Add(this.wbcCalcControl);
            this.Controls.Add(this.rdoFuncKey);
            this.Controls.Add(this.rdoNumPad);
            this.AutoScroll = true;
            this.Name = "MicroCheckSetup";
            this.Size = new System.Drawing.Size(1300, 730);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Quavito.Hematology.PublicControls.MRRadioButton rdoNumPad;
        private Quavito.Hematology.PublicControls.MRRadioButton rdoFuncKey;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private WbcCalcControl wbcCalcControl;
        private Quavito.Hematology.PublicControls.MRCheckBox chkEnableErrorAlarm;
    }
}
