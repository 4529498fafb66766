namespace Quavito.Hematology.HostClient
{
    partial class SystemMainSetting
    {
        /// <summary>
        /// 必需的设计器变量
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源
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

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SystemMainSetting));
            this.gpbxHotKey = new Quavito.Hematology.PublicControls.MRGroupBox();
            this.mrLabel1 = new Quavito.Hematology.PublicControls.MRLabel();
            this.cmboxVirKey = new Quavito.Hematology.PublicControls.MRComboBox();
            this.cmboxCtrlKey = new Quavito.Hematology.PublicControls.MRComboBox();
            this.gpbxLang = new Quavito.Hematology.PublicControls.MRGroupBox();
            this.lblLangDesc = new System.Windows.Forms.Label();
            this.cmboxLang = new Quavito.Hematology.PublicControls.MRComboBox();
            this.gpbxHostIp = new Quavito.Hematology.PublicControls.MRGroupBox();
            this.txtIp = new Quavito.Hematology.PublicControls.MRTextBox();
            this.btnSave = new MRPlainButton();
            this.btnCancel = new MRPlainButton();
            this.gpbxHotKey.SuspendLayout();
            this.gpbxLang.SuspendLayout();
            this.gpbxHostIp.SuspendLayout();
            this.SuspendLayout();
            // 
            // gpbxHotKey
            // 
            this.gpbxHotKey.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.gpbxHotKey.BackColor = System.Drawing.Color.Transparent;
            this.gpbxHotKey.Controls.Add(this.mrLabel1);
            this.gpbxHotKey.Controls.Add(this.cmboxVirKey);
            this.gpbxHotKey.Controls.Add(this.cmboxCtrlKey);
            this.gpbxHotKey.Location = new System.Drawing.Point(1, 3);
            this.gpbxHotKey.Name = "gpbxHotKey";
            this.gpbxHotKey.Size = new System.Drawing.Size(506, 78);
            this.gpbxHotKey.TabIndex = 0;
            this.gpbxHotKey.TabStop = false;
            this.gpbxHotKey.Text = "快捷显示热键";
            // 
            // mrLabel1
            // 
            this.mrLabel1.AutoSize = true;
            this.mrLabel1.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.mrLabel1.Identifier = null;
            this.mrLabel1.Image = null;
            this.mrLabel1.Location = new System.Drawing.Point(226, 44);
            this.mrLabel1.Name = "mrLabel1";
            this.mrLabel1.PageRepeatPrint = false;
            this.mrLabel1.PrintId = null;
            this.mrLabel1.Size = new System.Drawing.Size(16, 16);
            this.mrLabel1.TabIndex = 2;
            this.mrLabel1.Text = "+";
            this.mrLabel1.UseMnemonic = false;
            // 
            // cmboxVirKey
            // 
            this.cmboxVirKey.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cmboxVirKey.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cmboxVirKey.AdvancedProperty.DeselectOnFontChanged = true;
            this.cmboxVirKey.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cmboxVirKey.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cmboxVirKey.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cmboxVirKey.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cmboxVirKey.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cmboxVirKey.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmboxVirKey.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cmboxVirKey.FormattingEnabled = true;
            this.cmboxVirKey.Location = new System.Drawing.Point(263, 38);
            this.cmboxVirKey.Name = "cmboxVirKey";
            this.cmboxVirKey.ReadOnly = false;
            this.cmboxVirKey.Size = new System.Drawing.Size(206, 29);
            this.cmboxVirKey.TabIndex = 1;
            // 
            // cmboxCtrlKey
            // 
            this.cmboxCtrlKey.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cmboxCtrlKey.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cmboxCtrlKey.AdvancedProperty.DeselectOnFontChanged = true;
            this.cmboxCtrlKey.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cmboxCtrlKey.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cmboxCtrlKey.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cmboxCtrlKey.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cmboxCtrlKey.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmboxCtrlKey.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cmboxCtrlKey.FormattingEnabled = true;
            this.cmboxCtrlKey.Location = new System.Drawing.Point(21, 38);
            this.cmboxCtrlKey.Name = "cmboxCtrlKey";
            this.cmboxCtrlKey.ReadOnly = false;
            this.cmboxCtrlKey.Size = new System.Drawing.Size(190, 29);
            this.cmboxCtrlKey.TabIndex = 0;
            // 
            // gpbxLang
            // 
            this.gpbxLang.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.gpbxLang.BackColor = System.Drawing.Color.Transparent;
            this.gpbxLang.Controls.Add(this.lblLangDesc);
            this.gpbxLang.Controls.Add(this.cmboxLang);
            this.gpbxLang.Location = new System.Drawing.Point(1, 80);
            this.gpbxLang.Name = "gpbxLang";
            this.gpbxLang.Size = new System.Drawing.Size(506, 108);
            this.gpbxLang.TabIndex = 1;
            this.gpbxLang.TabStop = false;
            this.gpbxLang.Text = "语言选择";
            // 
            // lblLangDesc
            // 
            this.lblLangDesc.AutoSize = true;
            this.lblLangDesc.Location = new System.Drawing.Point(21, 33);
            this.lblLangDesc.Name = "lblLangDesc";
            this.lblLangDesc.Size = new System.Drawing.Size(0, 12);
            this.lblLangDesc.TabIndex = 3;
            // 
            // cmboxLang
            // 
            this.cmboxLang.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cmboxLang.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cmboxLang.AdvancedProperty.DeselectOnFontChanged = true;
            this.cmboxLang.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cmboxLang.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cmboxLang.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cmboxLang.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cmboxLang.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cmboxLang.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmboxLang.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cmboxLang.FormattingEnabled = true;
            this.cmboxLang.Location = new System.Drawing.Point(21, 66);
            this.cmboxLang.Name = "cmboxLang";
            this.cmboxLang.ReadOnly = false;
            this.cmboxLang.Size = new System.Drawing.Size(448, 29);
            this.cmboxLang.TabIndex = 2;
            // 
            // gpbxHostIp
            // 
            this.gpbxHostIp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.gpbxHostIp.BackColor = System.Drawing.Color.Transparent;
            this.gpbxHostIp.Controls.Add(this.txtIp);
            this.gpbxHostIp.Location = new System.Drawing.Point(1, 187);
            this.gpbxHostIp.Name = "gpbxHostIp";
            this.gpbxHostIp.Size = new System.Drawing.Size(506, 78);
            this.gpbxHostIp.TabIndex = 2;
            this.gpbxHostIp.TabStop = false;
            this.gpbxHostIp.Text = "仪器IP地址";
            // 
            // txtIp
            // 
            this.txtIp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtIp.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtIp.Identifier = null;
            this.txtIp.Location = new System.Drawing.Point(21, 37);
            this.txtIp.Name = "txtIp";
            this.txtIp.PageRepeatPrint = false;
            this.txtIp.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.txtIp.PrintId = null;
            this.txtIp.Size = new System.Drawing.Size(448, 29);
            this.txtIp.TabIndex = 0;
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.BackColor = System.Drawing.Color.Transparent;
            this.btnSave.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSave.BackgroundImage")));
            this.btnSave.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnSave.BorderColor = System.Drawing.Color.FromArgb(99, 179, 219);
            this.btnSave.ConstHeight = 34;
            this.btnSave.DisplayWidth = 103;
            this.btnSave.FlatAppearance.BorderSize = 0;
            this.btnSave.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnSave.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSave.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSave.FloatColor = System.Drawing.Color.FromArgb(55, 0, 0, 0);
            this.btnSave.FocusColor = System.Drawing.Color.FromArgb(99, 179, 219);
            this.btnSave.Image = null;
            this.btnSave.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSave.InvalidColor = System.Drawing.Color.FromArgb(227, 230, 232);
            this.btnSave.Location = new System.Drawing.Point(264, 271);
            this.btnSave.Name = "btnSave";
            this.btnSave.NormalColor = System.Drawing.Color.White;
            this.btnSave.ShowBorder = true;
            this.btnSave.Size = new System.Drawing.Size(103, 34);
            this.btnSave.TabIndex = 3;
            this.btnSave.Text = "保存";
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Click += new System.EventHandler(this.OnbtnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.BackgroundImage")));
            this.btnCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnCancel.BorderColor = System.Drawing.Color.FromArgb(99, 179, 219);
            this.btnCancel.ConstHeight = 34;
            this.btnCancel.DisplayWidth = 103;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.FloatColor = System.Drawing.Color.FromArgb(55, 0, 0, 0);
            this.btnCancel.FocusColor = System.Drawing.Color.FromArgb(99, 179, 219);
            this.btnCancel.Image = null;
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.InvalidColor = System.Drawing.Color.FromArgb(227, 230, 232);
            this.btnCancel.Location = new System.Drawing.Point(404, 271);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.NormalColor = System.Drawing.Color.White;
            this.btnCancel.ShowBorder = true;
            this.btnCancel.Size = new System.Drawing.Size(103, 34);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.OnbtnCancel_Click);
            // 
            // SystemMainSetting
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.gpbxHostIp);
            this.Controls.Add(this.gpbxLang);
            this.Controls.Add(this.gpbxHotKey);
            this.Name = "SystemMainSetting";
            this.Size = new System.Drawing.Size(509, 315);
            this.TitleText = "IDS_MENU_SET";
            this.gpbxHotKey.ResumeLayout(false);
            this.gpbxHotKey.PerformLayout();
            this.gpbxLang.ResumeLayout(false);
            this.gpbxLang.PerformLayout();
            this.gpbxHostIp.ResumeLayout(false);
            this.gpbxHostIp.PerformLayout();
            this.ResumeLayout(false);
        }

        private Quavito.Hematology.PublicControls.MRGroupBox gpbxHotKey;
        private Quavito.Hematology.PublicControls.MRGroupBox gpbxLang;
        private Quavito.Hematology.PublicControls.MRGroupBox gpbxHostIp;
        private MRPlainButton btnSave;
        private MRPlainButton btnCancel;
        private Quavito.Hematology.PublicControls.MRLabel mrLabel1;
        private Quavito.Hematology.PublicControls.MRComboBox cmboxVirKey;
        private Quavito.Hematology.PublicControls.MRComboBox cmboxCtrlKey;
        private Quavito.Hematology.PublicControls.MRComboBox cmboxLang;
        private Quavito.Hematology.PublicControls.MRTextBox txtIp;
        private System.Windows.Forms.Label lblLangDesc;
    }
}
