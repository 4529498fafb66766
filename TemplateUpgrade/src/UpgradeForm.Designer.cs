namespace TemplateUpgrade
{
    partial class UpgradeForm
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
            this.labelDes = new System.Windows.Forms.Label();
            this.radioButtonAll = new System.Windows.Forms.RadioButton();
            this.radioButtonAllNot = new System.Windows.Forms.RadioButton();
            this.radioButtonNotChanged = new System.Windows.Forms.RadioButton();
            this.radioButtonSingle = new System.Windows.Forms.RadioButton();
            this.buttonOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelDes
            // 
            this.labelDes.Location = new System.Drawing.Point(12, 9);
            this.labelDes.Name = "labelDes";
            this.labelDes.Size = new System.Drawing.Size(320, 30);
            // 
            // radioButtonAll
            // 
            this.radioButtonAll.Checked = true;
            this.radioButtonAll.Location = new System.Drawing.Point(15, 45);
            this.radioButtonAll.Name = "radioButtonAll";
            this.radioButtonAll.Size = new System.Drawing.Size(317, 24);
            // 
            // radioButtonAllNot
            // 
            this.radioButtonAllNot.Location = new System.Drawing.Point(15, 75);
            this.radioButtonAllNot.Name = "radioButtonAllNot";
            this.radioButtonAllNot.Size = new System.Drawing.Size(317, 24);
            // 
            // radioButtonNotChanged
            // 
            this.radioButtonNotChanged.Location = new System.Drawing.Point(15, 105);
            this.radioButtonNotChanged.Name = "radioButtonNotChanged";
            this.radioButtonNotChanged.Size = new System.Drawing.Size(317, 24);
            // 
            // radioButtonSingle
            // 
            this.radioButtonSingle.Location = new System.Drawing.Point(15, 135);
            this.radioButtonSingle.Name = "radioButtonSingle";
            this.radioButtonSingle.Size = new System.Drawing.Size(317, 24);
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(257, 170);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            // 
            // UpgradeForm
            // 
            this.AcceptButton = this.buttonOK;
            this.ClientSize = new System.Drawing.Size(344, 205);
            this.ControlBox = false;
            this.Controls.Add(this.labelDes);
            this.Controls.Add(this.radioButtonAll);
            this.Controls.Add(this.radioButtonAllNot);
            this.Controls.Add(this.radioButtonNotChanged);
            this.Controls.Add(this.radioButtonSingle);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpgradeForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label labelDes;
        private System.Windows.Forms.RadioButton radioButtonAll;
        private System.Windows.Forms.RadioButton radioButtonAllNot;
        private System.Windows.Forms.RadioButton radioButtonNotChanged;
        private System.Windows.Forms.RadioButton radioButtonSingle;
        private System.Windows.Forms.Button buttonOK;
    }
}
