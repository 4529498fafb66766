namespace CustomPrintTemplate
{
    partial class BsObjSaveInfoFrom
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BsObjSaveInfoFrom));
            this.groupBoxBsObjInfo = new System.Windows.Forms.GroupBox();
            this.textBoxTypeName = new System.Windows.Forms.TextBox();
            this.lblBsObjTypeName = new System.Windows.Forms.Label();
            this.comboBoxPaperType = new System.Windows.Forms.ComboBox();
            this.lblPaperType = new System.Windows.Forms.Label();
            this.comboBoxBsObjType = new System.Windows.Forms.ComboBox();
            this.lblBsOjbType = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBoxBsObjInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxBsObjInfo
            // 
            this.groupBoxBsObjInfo.Controls.Add(this.textBoxTypeName);
            this.groupBoxBsObjInfo.Controls.Add(this.lblBsObjTypeName);
            this.groupBoxBsObjInfo.Controls.Add(this.comboBoxPaperType);
            this.groupBoxBsObjInfo.Controls.Add(this.lblPaperType);
            this.groupBoxBsObjInfo.Controls.Add(this.comboBoxBsObjType);
            this.groupBoxBsObjInfo.Controls.Add(this.lblBsOjbType);
            resources.ApplyResources(this.groupBoxBsObjInfo, "groupBoxBsObjInfo");
            this.groupBoxBsObjInfo.Name = "groupBoxBsObjInfo";
            this.groupBoxBsObjInfo.TabStop = false;
            // 
            // textBoxTypeName
            // 
            resources.ApplyResources(this.textBoxTypeName, "textBoxTypeName");
            this.textBoxTypeName.Name = "textBoxTypeName";
            // 
            // lblBsObjTypeName
            // 
            resources.ApplyResources(this.lblBsObjTypeName, "lblBsObjTypeName");
            this.lblBsObjTypeName.Name = "lblBsObjTypeName";
            // 
            // comboBoxPaperType
            // 
            this.comboBoxPaperType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPaperType.FormattingEnabled = true;
            this.comboBoxPaperType.Items.AddRange(new object[] {
            resources.GetString("comboBoxPaperType.Items"),
            resources.GetString("comboBoxPaperType.Items1"),
            resources.GetString("comboBoxPaperType.Items2"),
            resources.GetString("comboBoxPaperType.Items3"),
            resources.GetString("comboBoxPaperType.Items4"),
            resources.GetString("comboBoxPaperType.Items5"),
            resources.GetString("comboBoxPaperType.Items6"),
            resources.GetString("comboBoxPaperType.Items7"),
            resources.GetString("comboBoxPaperType.Items8")});
            resources.ApplyResources(this.comboBoxPaperType, "comboBoxPaperType");
            this.comboBoxPaperType.Name = "comboBoxPaperType";
            // 
            // lblPaperType
            // 
            resources.ApplyResources(this.lblPaperType, "lblPaperType");
            this.lblPaperType.Name = "lblPaperType";
            // 
            // comboBoxBsObjType
            // 
            this.comboBoxBsObjType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBsObjType.FormattingEnabled = true;
            this.comboBoxBsObjType.Items.AddRange(new object[] {
            resources.GetString("comboBoxBsObjType.Items"),
            resources.GetString("comboBoxBsObjType.Items1"),
            resources.GetString("comboBoxBsObjType.Items2")});
            resources.ApplyResources(this.comboBoxBsObjType, "comboBoxBsObjType");
            this.comboBoxBsObjType.Name = "comboBoxBsObjType";
            // 
            // lblBsOjbType
            // 
            resources.ApplyResources(this.lblBsOjbType, "lblBsOjbType");
            this.lblBsOjbType.Name = "lblBsOjbType";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // BsObjSaveInfoFrom
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.groupBoxBsObjInfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BsObjSaveInfoFrom";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BsObjSaveInfoFrom_FormClosing);
            this.groupBoxBsObjInfo.ResumeLayout(false);
            this.groupBoxBsObjInfo.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBoxBsObjInfo;
        private System.Windows.Forms.TextBox textBoxTypeName;
        private System.Windows.Forms.Label lblBsObjTypeName;
        private System.Windows.Forms.ComboBox comboBoxPaperType;
        private System.Windows.Forms.Label lblPaperType;
        private System.Windows.Forms.ComboBox comboBoxBsObjType;
        private System.Windows.Forms.Label lblBsOjbType;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        private bool cancel;
        private bool valid;
    }
}
