namespace CustomPrintTemplate
{
    partial class BsObjOpenInfoForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BsObjOpenInfoForm));
            this.lblType = new System.Windows.Forms.Label();
            this.comboBoxType = new System.Windows.Forms.ComboBox();
            this.lblTypeName = new System.Windows.Forms.Label();
            this.comboBoxTypeName = new System.Windows.Forms.ComboBox();
            this.groupBoxBsObjInfo = new System.Windows.Forms.GroupBox();
            this.comboBoxPaper = new System.Windows.Forms.ComboBox();
            this.lblPaper = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBoxBsObjInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblType
            // 
            resources.ApplyResources(this.lblType, "lblType");
            this.lblType.Name = "lblType";
            // 
            // comboBoxType
            // 
            this.comboBoxType.FormattingEnabled = true;
            this.comboBoxType.Items.AddRange(new object[] {
            resources.GetString("comboBoxType.Items"),
            resources.GetString("comboBoxType.Items1"),
            resources.GetString("comboBoxType.Items2")});
            resources.ApplyResources(this.comboBoxType, "comboBoxType");
            this.comboBoxType.Name = "comboBoxType";
            this.comboBoxType.SelectedIndexChanged += new System.EventHandler(this.comboBoxType_SelectedIndexChanged);
            // 
            // lblTypeName
            // 
            resources.ApplyResources(this.lblTypeName, "lblTypeName");
            this.lblTypeName.Name = "lblTypeName";
            // 
            // comboBoxTypeName
            // 
            this.comboBoxTypeName.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxTypeName, "comboBoxTypeName");
            this.comboBoxTypeName.Name = "comboBoxTypeName";
            // 
            // groupBoxBsObjInfo
            // 
            this.groupBoxBsObjInfo.Controls.Add(this.comboBoxPaper);
            this.groupBoxBsObjInfo.Controls.Add(this.lblPaper);
            this.groupBoxBsObjInfo.Controls.Add(this.comboBoxTypeName);
            this.groupBoxBsObjInfo.Controls.Add(this.lblTypeName);
            this.groupBoxBsObjInfo.Controls.Add(this.comboBoxType);
            this.groupBoxBsObjInfo.Controls.Add(this.lblType);
            resources.ApplyResources(this.groupBoxBsObjInfo, "groupBoxBsObjInfo");
            this.groupBoxBsObjInfo.Name = "groupBoxBsObjInfo";
            this.groupBoxBsObjInfo.TabStop = false;
            // 
            // comboBoxPaper
            // 
            this.comboBoxPaper.FormattingEnabled = true;
            this.comboBoxPaper.Items.AddRange(new object[] {
            resources.GetString("comboBoxPaper.Items"),
            resources.GetString("comboBoxPaper.Items1"),
            resources.GetString("comboBoxPaper.Items2"),
            resources.GetString("comboBoxPaper.Items3"),
            resources.GetString("comboBoxPaper.Items4"),
            resources.GetString("comboBoxPaper.Items5"),
            resources.GetString("comboBoxPaper.Items6"),
            resources.GetString("comboBoxPaper.Items7")});
            resources.ApplyResources(this.comboBoxPaper, "comboBoxPaper");
            this.comboBoxPaper.Name = "comboBoxPaper";
            this.comboBoxPaper.SelectedIndexChanged += new System.EventHandler(this.comboBoxPaper_SelectedIndexChanged);
            // 
            // lblPaper
            // 
            resources.ApplyResources(this.lblPaper, "lblPaper");
            this.lblPaper.Name = "lblPaper";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // BsObjOpenInfoForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.groupBoxBsObjInfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BsObjOpenInfoForm";
            this.Load += new System.EventHandler(this.BsObjOpenInfoForm_Load);
            this.groupBoxBsObjInfo.ResumeLayout(false);
            this.groupBoxBsObjInfo.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblType;
        private System.Windows.Forms.ComboBox comboBoxType;
        private System.Windows.Forms.Label lblTypeName;
        private System.Windows.Forms.ComboBox comboBoxTypeName;
        private System.Windows.Forms.GroupBox groupBoxBsObjInfo;

        private BsObjType bsType;
        private string[][] fileNameSet;
        private string[] fileNames;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        private System.Windows.Forms.ComboBox comboBoxPaper;
        private System.Windows.Forms.Label lblPaper;
    }
}
