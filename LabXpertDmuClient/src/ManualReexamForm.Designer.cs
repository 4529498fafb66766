namespace LabXpertDmuClient
{
    partial class ManualReexamForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManualReexamForm));
            this.rdoC = new Quavito.Hematology.PublicControls.MRRadioButton();
            this.rdoCD = new Quavito.Hematology.PublicControls.MRRadioButton();
            this.rdoCN = new Quavito.Hematology.PublicControls.MRRadioButton();
            this.rdoCR = new Quavito.Hematology.PublicControls.MRRadioButton();
            this.rdoRET = new Quavito.Hematology.PublicControls.MRRadioButton();
            this.rdoCDR = new Quavito.Hematology.PublicControls.MRRadioButton();
            this.rdoCDN = new Quavito.Hematology.PublicControls.MRRadioButton();
            this.rdoCDNR = new Quavito.Hematology.PublicControls.MRRadioButton();
            this.chkMicroChek = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.btnSendCmd = new Quavito.Hematology.PublicControls.MRButton();
            this.btnExit = new Quavito.Hematology.PublicControls.MRButton();
            this.lblCommand = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblStatus = new Quavito.Hematology.PublicControls.MRLabel();
            this.grpRoutineBlood = new Quavito.Hematology.PublicControls.MRGroupBox();
            this.mrPanel1 = new Quavito.Hematology.PublicControls.MRPanel();
            this.rdoCDR8X = new Quavito.Hematology.PublicControls.MRRadioButton();
            this.rdoCR8X = new Quavito.Hematology.PublicControls.MRRadioButton();
            this.lblRBMode = new Quavito.Hematology.PublicControls.MRLabel();
            this.rdoNone = new Quavito.Hematology.PublicControls.MRRadioButton();
            this.mrPanel2 = new Quavito.Hematology.PublicControls.MRPanel();
            this.chkDiluteRetest = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.chkMultiQuantity = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.chkCrp = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.chkA1c = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.cbxSaa = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.cbxSAAD = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.grpRoutineBlood.SuspendLayout();
            this.mrPanel1.SuspendLayout();
            this.mrPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // rdoC
            // 
            this.rdoC.AutoSize = true;
            this.rdoC.BackColor = System.Drawing.Color.Transparent;
            this.rdoC.Image = null;
            this.rdoC.Location = new System.Drawing.Point(238, 106);
            this.rdoC.Name = "rdoC";
            this.rdoC.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.rdoC.Size = new System.Drawing.Size(47, 25);
            this.rdoC.TabIndex = 8;
            this.rdoC.Text = "C";
            this.rdoC.UseVisualStyleBackColor = false;
            this.rdoC.CheckedChanged += new System.EventHandler(this.OnRdoCheckedChanged);
            // 
            // rdoCD
            // 
            this.rdoCD.AutoSize = true;
            this.rdoCD.BackColor = System.Drawing.Color.Transparent;
            this.rdoCD.Image = null;
            this.rdoCD.Location = new System.Drawing.Point(27, 106);
            this.rdoCD.Name = "rdoCD";
            this.rdoCD.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.rdoCD.Size = new System.Drawing.Size(59, 25);
            this.rdoCD.TabIndex = 7;
            this.rdoCD.Text = "CD";
            this.rdoCD.UseVisualStyleBackColor = false;
            this.rdoCD.CheckedChanged += new System.EventHandler(this.OnRdoCheckedChanged);
            // 
            // rdoCN
            // 
            this.rdoCN.AutoSize = true;
            this.rdoCN.BackColor = System.Drawing.Color.Transparent;
            this.rdoCN.Image = null;
            this.rdoCN.Location = new System.Drawing.Point(439, 71);
            this.rdoCN.Name = "rdoCN";
            this.rdoCN.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.rdoCN.Size = new System.Drawing.Size(60, 25);
            this.rdoCN.TabIndex = 6;
            this.rdoCN.Text = "CN";
            this.rdoCN.UseVisualStyleBackColor = false;
            this.rdoCN.CheckedChanged += new System.EventHandler(this.OnRdoCheckedChanged);
            // 
            // rdoCR
            // 
            this.rdoCR.AutoSize = true;
            this.rdoCR.BackColor = System.Drawing.Color.Transparent;
            this.rdoCR.Image = null;
            this.rdoCR.Location = new System.Drawing.Point(238, 71);
            this.rdoCR.Name = "rdoCR";
            this.rdoCR.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.rdoCR.Size = new System.Drawing.Size(57, 25);
            this.rdoCR.TabIndex = 5;
            this.rdoCR.Text = "CR";
            this.rdoCR.UseVisualStyleBackColor = false;
            this.rdoCR.CheckedChanged += new System.EventHandler(this.OnRdoCheckedChanged);
            // 
            // rdoRET
            // 
            this.rdoRET.AutoSize = true;
            this.rdoRET.BackColor = System.Drawing.Color.Transparent;
            this.rdoRET.Image = null;
            this.rdoRET.Location = new System.Drawing.Point(27, 71);
            this.rdoRET.Name = "rdoRET";
            this.rdoRET.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.rdoRET.Size = new System.Drawing.Size(64, 25);
            this.rdoRET.TabIndex = 4;
            this.rdoRET.Text = "RET";
            this.rdoRET.UseVisualStyleBackColor = false;
            this.rdoRET.CheckedChanged += new System.EventHandler(this.OnRdoCheckedChanged);
            // 
            // rdoCDR
            // 
            this.rdoCDR.AutoSize = true;
            this.rdoCDR.BackColor = System.Drawing.Color.Transparent;
            this.rdoCDR.Image = null;
            this.rdoCDR.Location = new System.Drawing.Point(439, 36);
            this.rdoCDR.Name = "rdoCDR";
            this.rdoCDR.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.rdoCDR.Size = new System.Drawing.Size(69, 25);
            this.rdoCDR.TabIndex = 3;
            this.rdoCDR.Text = "CDR";
            this.rdoCDR.UseVisualStyleBackColor = false;
            this.rdoCDR.CheckedChanged += new System.EventHandler(this.OnRdoCheckedChanged);
            // 
            // rdoCDN
            // 
            this.rdoCDN.AutoSize = true;
            this.rdoCDN.BackColor = System.Drawing.Color.Transparent;
            this.rdoCDN.Image = null;
            this.rdoCDN.Location = new System.Drawing.Point(238, 36);
            this.rdoCDN.Name = "rdoCDN";
            this.rdoCDN.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.rdoCDN.Size = new System.Drawing.Size(72, 25);
            this.rdoCDN.TabIndex = 2;
            this.rdoCDN.Text = "CDN";
            this.rdoCDN.UseVisualStyleBackColor = false;
            this.rdoCDN.CheckedChanged += new System.EventHandler(this.OnRdoCheckedChanged);
            // 
            // rdoCDNR
            // 
            this.rdoCDNR.AutoSize = true;
            this.rdoCDNR.BackColor = System.Drawing.Color.Transparent;
            this.rdoCDNR.Image = null;
            this.rdoCDNR.Location = new System.Drawing.Point(27, 36);
            this.rdoCDNR.Name = "rdoCDNR";
            this.rdoCDNR.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.rdoCDNR.Size = new System.Drawing.Size(82, 25);
            this.rdoCDNR.TabIndex = 1;
            this.rdoCDNR.Text = "CDNR";
            this.rdoCDNR.UseVisualStyleBackColor = false;
            this.rdoCDNR.CheckedChanged += new System.EventHandler(this.OnRdoCheckedChanged);
            // 
            // chkMicroChek
            // 
            this.chkMicroChek.AutoSize = true;
            this.chkMicroChek.BackColor = System.Drawing.Color.Transparent;
            this.chkMicroChek.Image = null;
            this.chkMicroChek.Location = new System.Drawing.Point(73, 361);
            this.chkMicroChek.Name = "chkMicroChek";
            this.chkMicroChek.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.chkMicroChek.Size = new System.Drawing.Size(69, 25);
            this.chkMicroChek.TabIndex = 1;
            this.chkMicroChek.Text = "推片";
            this.chkMicroChek.UseVisualStyleBackColor = false;
            this.chkMicroChek.CheckedChanged += new System.EventHandler(this.OnChkMicroChekCheckedChanged);
            // 
            // btnSendCmd
            // 
            this.btnSendCmd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSendCmd.BackColor = System.Drawing.Color.Transparent;
            this.btnSendCmd.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSendCmd.BackgroundImage")));
            this.btnSendCmd.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnSendCmd.ConstHeight = 34;
            this.btnSendCmd.FlatAppearance.BorderSize = 0;
            this.btnSendCmd.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnSendCmd.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSendCmd.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnSendCmd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSendCmd.Image = null;
            this.btnSendCmd.Location = new System.Drawing.Point(459, 538);
            this.btnSendCmd.Name = "btnSendCmd";
            this.btnSendCmd.Size = new System.Drawing.Size(201, 34);
            this.btnSendCmd.TabIndex = 2;
            this.btnSendCmd.Text = "发送复检指令";
            this.btnSendCmd.UseVisualStyleBackColor = false;
            this.btnSendCmd.Click += new System.EventHandler(this.OnBtnSendCmdClick);
            // 
            // btnExit
            // 
            this.btnExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExit.BackColor = System.Drawing.Color.Transparent;
            this.btnExit.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnExit.BackgroundImage")));
            this.btnExit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnExit.ConstHeight = 34;
            this.btnExit.FlatAppearance.BorderSize = 0;
            this.btnExit.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnExit.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnExit.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnExit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExit.Image = null;
            this.btnExit.Location = new System.Drawing.Point(696, 538);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(120, 34);
            this.btnExit.TabIndex = 3;
            this.btnExit.Text = "退出";
            this.btnExit.UseVisualStyleBackColor = false;
            this.btnExit.Click += new System.EventHandler(this.OnBtnExitClick);
            // 
            // lblCommand
            // 
            this.lblCommand.BackColor = System.Drawing.Color.Transparent;
            this.lblCommand.Identifier = null;
            this.lblCommand.Image = null;
            this.lblCommand.Location = new System.Drawing.Point(35, 404);
            this.lblCommand.Name = "lblCommand";
            this.lblCommand.PageRepeatPrint = false;
            this.lblCommand.PrintId = null;
            this.lblCommand.Size = new System.Drawing.Size(731, 25);
            this.lblCommand.TabIndex = 4;
            this.lblCommand.Text = "指令：原模式重测(本机)+推片";
            this.lblCommand.UseMnemonic = false;
            // 
            // lblStatus
            // 
            this.lblStatus.BackColor = System.Drawing.Color.Transparent;
            this.lblStatus.Identifier = null;
            this.lblStatus.Image = null;
            this.lblStatus.Location = new System.Drawing.Point(35, 441);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.PageRepeatPrint = false;
            this.lblStatus.PrintId = null;
            this.lblStatus.Size = new System.Drawing.Size(731, 82);
            this.lblStatus.TabIndex = 5;
            this.lblStatus.Text = "指令：原模式重测(本机)+推片，发送成功";
            this.lblStatus.UseMnemonic = false;
            // 
            // grpRoutineBlood
            // 
            this.grpRoutineBlood.BackColor = System.Drawing.Color.Transparent;
            this.grpRoutineBlood.Controls.Add(this.mrPanel1);
            this.grpRoutineBlood.Controls.Add(this.mrPanel2);
            this.grpRoutineBlood.Location = new System.Drawing.Point(22, 48);
            this.grpRoutineBlood.Name = "grpRoutineBlood";
            this.grpRoutineBlood.Size = new System.Drawing.Size(801, 249);
            this.grpRoutineBlood.TabIndex = 0;
            this.grpRoutineBlood.TabStop = false;
            this.grpRoutineBlood.Text = "血常规";
            // 
            // mrPanel1
            // 
            this.mrPanel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.mrPanel1.Controls.Add(this.rdoCDR8X);
            this.mrPanel1.Controls.Add(this.rdoCR8X);
            this.mrPanel1.Controls.Add(this.lblRBMode);
            this.mrPanel1.Controls.Add(this.rdoNone);
            this.mrPanel1.Controls.Add(this.rdoC);
            this.mrPanel1.Controls.Add(this.rdoCDNR);
            this.mrPanel1.Controls.Add(this.rdoCDN);
            this.mrPanel1.Controls.Add(this.rdoCD);
            this.mrPanel1.Controls.Add(this.rdoCDR);
            this.mrPanel1.Controls.Add(this.rdoRET);
            this.mrPanel1.Controls.Add(this.rdoCR);
            this.mrPanel1.Controls.Add(this.rdoCN);
            this.mrPanel1.Location = new System.Drawing.Point(23, 33);
            this.mrPanel1.Name = "mrPanel1";
            this.mrPanel1.Size = new System.Drawing.Size(758, 145);
            this.mrPanel1.TabIndex = 0;
            // 
            // rdoCDR8X
            // 
            this.rdoCDR8X.AutoSize = true;
            this.rdoCDR8X.BackColor = System.Drawing.Color.Transparent;
            this.rdoCDR8X.Image = null;
            this.rdoCDR8X.Location = new System.Drawing.Point(600, 71);
            this.rdoCDR8X.Name = "rdoCDR8X";
            this.rdoCDR8X.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.rdoCDR8X.Size = new System.Drawing.Size(129, 25);
            this.rdoCDR8X.TabIndex = 10;
            this.rdoCDR8X.Text = "CDR/PLT-8X";
            this.rdoCDR8X.UseVisualStyleBackColor = false;
            // 
            // rdoCR8X
            // 
            this.rdoCR8X.AutoSize = true;
            this.rdoCR8X.BackColor = System.Drawing.Color.Transparent;
            this.rdoCR8X.Image = null;
            this.rdoCR8X.Location = new System.Drawing.Point(600, 36);
            this.rdoCR8X.Name = "rdoCR8X";
            this.rdoCR8X.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.rdoCR8X.Size = new System.Drawing.Size(117, 25);
            this.rdoCR8X.TabIndex = 9;
            this.rdoCR8X.Text = "CR/PLT-8X";
            this.rdoCR8X.UseVisualStyleBackColor = false;
            // 
            // lblRBMode
            // 
            this.lblRBMode.AutoSize = true;
            this.lblRBMode.Identifier = null;
            this.lblRBMode.Image = null;
            this.lblRBMode.Location = new System.Drawing.Point(13, 7);
            this.lblRBMode.Name = "lblRBMode";
            this.lblRBMode.PageRepeatPrint = false;
            this.lblRBMode.PrintId = null;
            this.lblRBMode.Size = new System.Drawing.Size(74, 21);
            this.lblRBMode.TabIndex = 0;
            this.lblRBMode.Text = "分析模式";
            this.lblRBMode.UseMnemonic = false;
            // 
            // rdoNone
            // 
            this.rdoNone.AutoSize = true;
            this.rdoNone.BackColor = System.Drawing.Color.Transparent;
            this.rdoNone.Checked = true;
            this.rdoNone.Image = null;
            this.rdoNone.Location = new System.Drawing.Point(439, 106);
            this.rdoNone.Name = "rdoNone";
            this.rdoNone.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.rdoNone.Size = new System.Drawing.Size(62, 25);
            this.rdoNone.TabIndex = 8;
            this.rdoNone.TabStop = true;
            this.rdoNone.Text = "#无";
            this.rdoNone.UseVisualStyleBackColor = false;
            this.rdoNone.CheckedChanged += new System.EventHandler(this.OnRdoCheckedChanged);
            // 
            // mrPanel2
            // 
            this.mrPanel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.mrPanel2.Controls.Add(this.chkDiluteRetest);
            this.mrPanel2.Controls.Add(this.chkMultiQuantity);
            this.mrPanel2.Location = new System.Drawing.Point(23, 188);
            this.mrPanel2.Name = "mrPanel2";
            this.mrPanel2.Size = new System.Drawing.Size(758, 48);
            this.mrPanel2.TabIndex = 2;
            // 
            // chkDiluteRetest
            // 
            this.chkDiluteRetest.AutoSize = true;
            this.chkDiluteRetest.BackColor = System.Drawing.Color.Transparent;
            this.chkDiluteRetest.Image = null;
            this.chkDiluteRetest.Location = new System.Drawing.Point(27, 11);
            this.chkDiluteRetest.Name = "chkDiluteRetest";
            this.chkDiluteRetest.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.chkDiluteRetest.Size = new System.Drawing.Size(101, 25);
            this.chkDiluteRetest.TabIndex = 0;
            this.chkDiluteRetest.Text = "稀释重测";
            this.chkDiluteRetest.UseVisualStyleBackColor = false;
            this.chkDiluteRetest.CheckedChanged += new System.EventHandler(this.OnChkDiluteRetestCheckedChanged);
            // 
            // chkMultiQuantity
            // 
            this.chkMultiQuantity.AutoSize = true;
            this.chkMultiQuantity.BackColor = System.Drawing.Color.Transparent;
            this.chkMultiQuantity.Image = null;
            this.chkMultiQuantity.Location = new System.Drawing.Point(232, 11);
            this.chkMultiQuantity.Name = "chkMultiQuantity";
            this.chkMultiQuantity.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.chkMultiQuantity.Size = new System.Drawing.Size(117, 25);
            this.chkMultiQuantity.TabIndex = 0;
            this.chkMultiQuantity.Text = "多倍量重测";
            this.chkMultiQuantity.UseVisualStyleBackColor = false;
            this.chkMultiQuantity.Visible = false;
            this.chkMultiQuantity.CheckedChanged += new System.EventHandler(this.OnChkMultiQuantityCheckedChanged);
            // 
            // chkCrp
            // 
            this.chkCrp.AutoSize = true;
            this.chkCrp.BackColor = System.Drawing.Color.Transparent;
            this.chkCrp.Image = null;
            this.chkCrp.Location = new System.Drawing.Point(73, 315);
            this.chkCrp.Name = "chkCrp";
            this.chkCrp.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.chkCrp.Size = new System.Drawing.Size(68, 25);
            this.chkCrp.TabIndex = 0;
            this.chkCrp.Text = "CRP";
            this.chkCrp.UseVisualStyleBackColor = false;
            this.chkCrp.CheckedChanged += new System.EventHandler(this.OnChkCrpCheckedChanged);
            // 
            // chkA1c
            // 
            this.chkA1c.AutoSize = true;
            this.chkA1c.BackColor = System.Drawing.Color.Transparent;
            this.chkA1c.Image = null;
            this.chkA1c.Location = new System.Drawing.Point(486, 315);
            this.chkA1c.Name = "chkA1c";
            this.chkA1c.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.chkA1c.Size = new System.Drawing.Size(68, 25);
            this.chkA1c.TabIndex = 0;
            this.chkA1c.Text = "A1C";
            this.chkA1c.UseVisualStyleBackColor = false;
            this.chkA1c.CheckedChanged += new System.EventHandler(this.OnChkCrpCheckedChanged);
            // 
            // cbxSaa
            // 
            this.cbxSaa.AutoSize = true;
            this.cbxSaa.BackColor = System.Drawing.Color.Transparent;
            this.cbxSaa.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbxSaa.Image = null;
            this.cbxSaa.Location = new System.Drawing.Point(278, 315);
            this.cbxSaa.Name = "cbxSaa";
            this.cbxSaa.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.cbxSaa.Size = new System.Drawing.Size(78, 25);
            this.cbxSaa.TabIndex = 6;
            this.cbxSaa.Text = "#SAA";
            this.cbxSaa.UseVisualStyleBackColor = false;
            this.cbxSaa.CheckedChanged += new System.EventHandler(this.OnChkCrpCheckedChanged);
            // 
            // cbxSAAD
            // 
            this.cbxSAAD.AutoSize = true;
            this.cbxSAAD.BackColor = System.Drawing.Color.Transparent;
            this.cbxSAAD.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbxSAAD.Image = null;
            this.cbxSAAD.Location = new System.Drawing.Point(278, 361);
            this.cbxSAAD.Name = "cbxSAAD";
            this.cbxSAAD.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.cbxSAAD.Size = new System.Drawing.Size(97, 25);
            this.cbxSAAD.TabIndex = 7;
            this.cbxSAAD.Text = "#SAA-D";
            this.cbxSAAD.UseVisualStyleBackColor = false;
            this.cbxSAAD.CheckedChanged += new System.EventHandler(this.OnChkCrpCheckedChanged);
            // 
            // ManualReexamForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(850, 600);
            this.ControlBox = false;
            this.Controls.Add(this.cbxSAAD);
            this.Controls.Add(this.cbxSaa);
            this.Controls.Add(this.chkMicroChek);
            this.Controls.Add(this.chkA1c);
            this.Controls.Add(this.chkCrp);
            this.Controls.Add(this.grpRoutineBlood);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.lblCommand);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnSendCmd);
            this.Font = new System.Drawing.Font("Microsoft YaHei", 12F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(850, 600);
            this.MinimizeBox = false;
            this.Name = "ManualReexamForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "人工复检";
            this.Controls.SetChildIndex(this.btnSendCmd, 0);
            this.Controls.SetChildIndex(this.btnExit, 0);
            this.Controls.SetChildIndex(this.lblCommand, 0);
            this.Controls.SetChildIndex(this.lblStatus, 0);
            this.Controls.SetChildIndex(this.grpRoutineBlood, 0);
            this.Controls.SetChildIndex(this.chkCrp, 0);
            this.Controls.SetChildIndex(this.chkA1c, 0);
            this.Controls.SetChildIndex(this.chkMicroChek, 0);
            this.Controls.SetChildIndex(this.cbxSaa, 0);
            this.Controls.SetChildIndex(this.cbxSAAD, 0);
            this.grpRoutineBlood.ResumeLayout(false);
            this.mrPanel1.ResumeLayout(false);
            this.mrPanel1.PerformLayout();
            this.mrPanel2.ResumeLayout(false);
            this.mrPanel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Quavito.Hematology.PublicControls.MRRadioButton rdoC;
        private Quavito.Hematology.PublicControls.MRRadioButton rdoCD;
        private Quavito.Hematology.PublicControls.MRRadioButton rdoCN;
        private Quavito.Hematology.PublicControls.MRRadioButton rdoCR;
        private Quavito.Hematology.PublicControls.MRRadioButton rdoRET;
        private Quavito.Hematology.PublicControls.MRRadioButton rdoCDR;
        private Quavito.Hematology.PublicControls.MRRadioButton rdoCDN;
        private Quavito.Hematology.PublicControls.MRRadioButton rdoCDNR;
        private Quavito.Hematology.PublicControls.MRCheckBox chkMicroChek;
        private Quavito.Hematology.PublicControls.MRButton btnSendCmd;
        private Quavito.Hematology.PublicControls.MRButton btnExit;
        private Quavito.Hematology.PublicControls.MRLabel lblCommand;
        private Quavito.Hematology.PublicControls.MRLabel lblStatus;
        private Quavito.Hematology.PublicControls.MRGroupBox grpRoutineBlood;
        private Quavito.Hematology.PublicControls.MRPanel mrPanel1;
        private Quavito.Hematology.PublicControls.MRLabel lblRBMode;
        private Quavito.Hematology.PublicControls.MRPanel mrPanel2;
        private Quavito.Hematology.PublicControls.MRCheckBox chkCrp;
        private Quavito.Hematology.PublicControls.MRCheckBox chkDiluteRetest;
        private Quavito.Hematology.PublicControls.MRCheckBox chkMultiQuantity;
        private Quavito.Hematology.PublicControls.MRRadioButton rdoNone;
        private Quavito.Hematology.PublicControls.MRRadioButton rdoCDR8X;
        private Quavito.Hematology.PublicControls.MRRadioButton rdoCR8X;
        private Quavito.Hematology.PublicControls.MRCheckBox chkA1c;
        private Quavito.Hematology.PublicControls.MRCheckBox cbxSaa;
        private Quavito.Hematology.PublicControls.MRCheckBox cbxSAAD;
    }
}
