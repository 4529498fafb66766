namespace PrintPlatform.TemplateConverter
{
    partial class Tpl3107Info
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
            this.labelDevice = new System.Windows.Forms.Label();
            this.labelOrient = new System.Windows.Forms.Label();
            this.labelCapacity = new System.Windows.Forms.Label();
            this.labelFontSize = new System.Windows.Forms.Label();
            this.comboBoxDevice = new System.Windows.Forms.ComboBox();
            this.comboBoxOrient = new System.Windows.Forms.ComboBox();
            this.textBoxCapacity = new System.Windows.Forms.TextBox();
            this.textBoxFontSize = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelDevice
            // 
            this.labelDevice.AutoSize = true;
            this.labelDevice.Location = new System.Drawing.Point(12, 15);
            this.labelDevice.Name = "labelDevice";
            this.labelDevice.Text = "Device";
            // 
            // labelOrient
            // 
            this.labelOrient.AutoSize = true;
            this.labelOrient.Location = new System.Drawing.Point(12, 45);
            this.labelOrient.Name = "labelOrient";
            this.labelOrient.Text = "Orient";
            // 
            // labelCapacity
            // 
            this.labelCapacity.AutoSize = true;
            this.labelCapacity.Location = new System.Drawing.Point(12, 75);
            this.labelCapacity.Name = "labelCapacity";
            this.labelCapacity.Text = "Page capacity";
            // 
            // labelFontSize
            // 
            this.labelFontSize.AutoSize = true;
            this.labelFontSize.Location = new System.Drawing.Point(12, 105);
            this.labelFontSize.Name = "labelFontSize";
            this.labelFontSize.Text = "Font size";
            // 
            // comboBoxDevice
            // 
            this.comboBoxDevice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDevice.Items.AddRange(new object[] { "printer", "recorder" });
            this.comboBoxDevice.Location = new System.Drawing.Point(110, 12);
            this.comboBoxDevice.Name = "comboBoxDevice";
            this.comboBoxDevice.Size = new System.Drawing.Size(150, 21);
            // 
            // comboBoxOrient
            // 
            this.comboBoxOrient.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOrient.Items.AddRange(new object[] { "portrait", "landscape" });
            this.comboBoxOrient.Location = new System.Drawing.Point(110, 42);
            this.comboBoxOrient.Name = "comboBoxOrient";
            this.comboBoxOrient.Size = new System.Drawing.Size(150, 21);
            // 
            // textBoxCapacity
            // 
            this.textBoxCapacity.Location = new System.Drawing.Point(110, 72);
            this.textBoxCapacity.Name = "textBoxCapacity";
            this.textBoxCapacity.Size = new System.Drawing.Size(150, 20);
            this.textBoxCapacity.Text = "1";
            // 
            // textBoxFontSize
            // 
            this.textBoxFontSize.Location = new System.Drawing.Point(110, 102);
            this.textBoxFontSize.Name = "textBoxFontSize";
            this.textBoxFontSize.Size = new System.Drawing.Size(150, 20);
            this.textBoxFontSize.Text = "12";
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(104, 140);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(185, 140);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.Text = "Cancel";
            // 
            // Tpl3107Info
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(274, 175);
            this.Controls.Add(this.labelDevice);
            this.Controls.Add(this.labelOrient);
            this.Controls.Add(this.labelCapacity);
            this.Controls.Add(this.labelFontSize);
            this.Controls.Add(this.comboBoxDevice);
            this.Controls.Add(this.comboBoxOrient);
            this.Controls.Add(this.textBoxCapacity);
            this.Controls.Add(this.textBoxFontSize);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Tpl3107Info";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "3107";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labelDevice;
        private System.Windows.Forms.Label labelOrient;
        private System.Windows.Forms.Label labelCapacity;
        private System.Windows.Forms.Label labelFontSize;
        private System.Windows.Forms.ComboBox comboBoxDevice;
        private System.Windows.Forms.ComboBox comboBoxOrient;
        private System.Windows.Forms.TextBox textBoxCapacity;
        private System.Windows.Forms.TextBox textBoxFontSize;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
