namespace LabXpertDmuClient
{
    partial class ComSetupPanel
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ComSetupPanel));
            this.lblLisSet = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblIPAddress = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblPort = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblProtocol = new Quavito.Hematology.PublicControls.MRLabel();
            this.txtPort = new Quavito.Hematology.PublicControls.MRTextBox();
            this.cmbProtocol = new Quavito.Hematology.PublicControls.MRComboBox();
            this.cmbLabXpertVersion = new Quavito.Hematology.PublicControls.MRComboBox();
            this.ipAddrCtrl = new Quavito.Hematology.PublicControls.IPAddrCtrl();
            this.chkDirectTransmit = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.cbxCommAfterAudit = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.cbxAck = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.lblAckTimeout = new Quavito.Hematology.PublicControls.MRLabel();
            this.numAck = new System.Windows.Forms.NumericUpDown();
            this.lblSecond = new Quavito.Hematology.PublicControls.MRLabel();
            this.cbxComTcpType = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.cbxPrint = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.lblHistGraph = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblScatterGraph = new Quavito.Hematology.PublicControls.MRLabel();
            this.cmbHistGraph = new Quavito.Hematology.PublicControls.MRComboBox();
            this.cmbScatterGraph = new Quavito.Hematology.PublicControls.MRComboBox();
            this.dgvQCcode = new Quavito.Hematology.PublicControls.MRDataGridView();
            this.btnQCAdd = new Quavito.Hematology.PublicControls.MRButton();
            this.btnQCDelete = new Quavito.Hematology.PublicControls.MRButton();
            this.lblTip = new Quavito.Hematology.PublicControls.MRLabel();
            this.gboxInternet = new System.Windows.Forms.GroupBox();
            this.lblResultPort = new Quavito.Hematology.PublicControls.MRLabel();
            this.rdoFileShare = new Quavito.Hematology.PublicControls.MRRadioButton();
            this.txtResultPort = new Quavito.Hematology.PublicControls.MRTextBox();
            this.rdoNetConnect = new Quavito.Hematology.PublicControls.MRRadioButton();
            this.grpFileShare = new System.Windows.Forms.GroupBox();
            this.txtWorksheetDir = new Quavito.Hematology.PublicControls.MRTextBox();
            this.txtResultDir = new Quavito.Hematology.PublicControls.MRTextBox();
            this.lblResultDir = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblRemoteDirTip = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblWorksheetDir = new Quavito.Hematology.PublicControls.MRLabel();
            this.grpNetConnect = new System.Windows.Forms.GroupBox();
            this.gboxProtocol = new System.Windows.Forms.GroupBox();
            this.txtReviewedPostfix = new Quavito.Hematology.PublicControls.MRTextBox();
            this.lblSendInterrupt = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblReviewedPostfix = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblVersion = new Quavito.Hematology.PublicControls.MRLabel();
            this.rbtnLabXpert = new Quavito.Hematology.PublicControls.MRRadioButton();
            this.numSendInterrupt = new System.Windows.Forms.NumericUpDown();
            this.lblSendInterruptUnit = new Quavito.Hematology.PublicControls.MRLabel();
            this.groupBoxVer = new System.Windows.Forms.GroupBox();
            this.chkCRP = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.cmb6000Version = new Quavito.Hematology.PublicControls.MRComboBox();
            this.cmb6800Version = new Quavito.Hematology.PublicControls.MRComboBox();
            this.rbtn6000 = new Quavito.Hematology.PublicControls.MRRadioButton();
            this.rbtn6800 = new Quavito.Hematology.PublicControls.MRRadioButton();
            this.gboxTransfer = new System.Windows.Forms.GroupBox();
            this.cboxCalAge = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.chxInvalid = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.chxCommAfterEdit = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.cbxReCommAfterCRPCorrect = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.cbxReceivingSampleResultFromLIS = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.cboxLisTwoWay = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.cmbAutoCommType = new Quavito.Hematology.PublicControls.MRComboBox();
            this.lblCommOccasion = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblChromatoGraph = new Quavito.Hematology.PublicControls.MRLabel();
            this.cmbCommOccasion = new Quavito.Hematology.PublicControls.MRComboBox();
            this.cmbChromatoGraph = new Quavito.Hematology.PublicControls.MRComboBox();
            this.chkAutoComQC = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.line2 = new Quavito.Hematology.PublicControls.Line();
            this.cboxLJ = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.gboxQC = new System.Windows.Forms.GroupBox();
            this.gboxLisOrder = new System.Windows.Forms.GroupBox();
            this.tbLisOrderStartRackID = new Quavito.Hematology.PublicControls.MRTextBox();
            this.chkQueryInvalidSample = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.chkUseTubePosForOrder = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.lblLisOrderStartRackID = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblLisOrderSerialNoDefinition = new Quavito.Hematology.PublicControls.MRLabel();
            this.mrDataGridViewTextBoxColumn1 = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.colQCcode = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.numAck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvQCcode)).BeginInit();
            this.gboxInternet.SuspendLayout();
            this.grpFileShare.SuspendLayout();
            this.gboxProtocol.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numSendInterrupt)).BeginInit();
            this.groupBoxVer.SuspendLayout();
            this.gboxTransfer.SuspendLayout();
            this.gboxQC.SuspendLayout();
            this.gboxLisOrder.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblLisSet
            // 
            this.lblLisSet.AutoSize = true;
            this.lblLisSet.Identifier = null;
            this.lblLisSet.Image = null;
            this.lblLisSet.Location = new System.Drawing.Point(9, 16);
            this.lblLisSet.Name = "lblLisSet";
            this.lblLisSet.PageRepeatPrint = false;
            this.lblLisSet.PrintId = null;
            this.lblLisSet.Size = new System.Drawing.Size(53, 12);
            this.lblLisSet.TabIndex = 0;
            this.lblLisSet.Text = "#Lis设置";
            this.lblLisSet.UseMnemonic = false;
            // 
            // lblIPAddress
            // 
            this.lblIPAddress.AutoSize = true;
            this.lblIPAddress.Identifier = null;
            this.lblIPAddress.Image = null;
            this.lblIPAddress.Location = new System.Drawing.Point(10, 128);
            this.lblIPAddress.Name = "lblIPAddress";
            this.lblIPAddress.PageRepeatPrint = false;
            this.lblIPAddress.PrintId = null;
            this.lblIPAddress.Size = new System.Drawing.Size(47, 12);
            this.lblIPAddress.TabIndex = 1;
            this.lblIPAddress.Text = "#IP地址";
            this.lblIPAddress.UseMnemonic = false;
            // 
            // lblPort
            // 
            this.lblPort.AutoSize = true;
            this.lblPort.Identifier = null;
            this.lblPort.Image = null;
            this.lblPort.Location = new System.Drawing.Point(10, 168);
            this.lblPort.Name = "lblPort";
            this.lblPort.PageRepeatPrint = false;
            this.lblPort.PrintId = null;
            this.lblPort.Size = new System.Drawing.Size(35, 12);
            this.lblPort.TabIndex = 3;
            this.lblPort.Text = "#端口";
            this.lblPort.UseMnemonic = false;
            // 
            // lblProtocol
            // 
            this.lblProtocol.AutoSize = true;
            this.lblProtocol.Identifier = null;
            this.lblProtocol.Image = null;
            this.lblProtocol.Location = new System.Drawing.Point(21, 38);
            this.lblProtocol.Name = "lblProtocol";
            this.lblProtocol.PageRepeatPrint = false;
            this.lblProtocol.PrintId = null;
            this.lblProtocol.Size = new System.Drawing.Size(59, 12);
            this.lblProtocol.TabIndex = 0;
            this.lblProtocol.Text = "#协议类型";
            this.lblProtocol.UseMnemonic = false;
            // 
            // txtPort
            // 
            this.txtPort.AdvancedProperty.DecimalDigits = 0;
            this.txtPort.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitalOnly;
            this.txtPort.AdvancedProperty.Maxvalue = 99999D;
            this.txtPort.AdvancedProperty.Minvalue = 1D;
            this.txtPort.Identifier = null;
            this.txtPort.Location = new System.Drawing.Point(158, 164);
            this.txtPort.MaxLength = 5;
            this.txtPort.Name = "txtPort";
            this.txtPort.PageRepeatPrint = false;
            this.txtPort.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.txtPort.PrintId = null;
            this.txtPort.Size = new System.Drawing.Size(165, 21);
            this.txtPort.TabIndex = 4;
            // 
            // cmbProtocol
            // 
            this.cmbProtocol.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cmbProtocol.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cmbProtocol.AdvancedProperty.DeselectOnFontChanged = true;
            this.cmbProtocol.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cmbProtocol.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cmbProtocol.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cmbProtocol.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cmbProtocol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbProtocol.FormattingEnabled = true;
            this.cmbProtocol.Location = new System.Drawing.Point(341, 29);
            this.cmbProtocol.Name = "cmbProtocol";
            this.cmbProtocol.ReadOnly = false;
            this.cmbProtocol.Size = new System.Drawing.Size(150, 20);
            this.cmbProtocol.TabIndex = 1;
            this.cmbProtocol.SelectedValueChanged += new System.EventHandler(this.OnCmbProtocolSelectedValueChanged);
            // 
            // cmbLabXpertVersion
            // 
            this.cmbLabXpertVersion.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cmbLabXpertVersion.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cmbLabXpertVersion.AdvancedProperty.DeselectOnFontChanged = true;
            this.cmbLabXpertVersion.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cmbLabXpertVersion.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cmbLabXpertVersion.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cmbLabXpertVersion.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cmbLabXpertVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLabXpertVersion.FormattingEnabled = true;
            this.cmbLabXpertVersion.Location = new System.Drawing.Point(341, 63);
            this.cmbLabXpertVersion.Name = "cmbLabXpertVersion";
            this.cmbLabXpertVersion.ReadOnly = false;
            this.cmbLabXpertVersion.Size = new System.Drawing.Size(150, 20);
            this.cmbLabXpertVersion.TabIndex = 1;
            // 
            // ipAddrCtrl
            // 
            this.ipAddrCtrl.AllowInternalTab = false;
            this.ipAddrCtrl.AutoHeight = true;
            this.ipAddrCtrl.BackColor = System.Drawing.SystemColors.Window;
            this.ipAddrCtrl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.ipAddrCtrl.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.ipAddrCtrl.Location = new System.Drawing.Point(158, 125);
            this.ipAddrCtrl.MaximumSize = new System.Drawing.Size(165, 21);
            this.ipAddrCtrl.MinimumSize = new System.Drawing.Size(136, 21);
            this.ipAddrCtrl.Name = "ipAddrCtrl";
            this.ipAddrCtrl.ReadOnly = false;
            this.ipAddrCtrl.Size = new System.Drawing.Size(165, 21);
            this.ipAddrCtrl.TabIndex = 2;
            // 
            // chkDirectTransmit
            // 
            this.chkDirectTransmit.AutoSize = true;
            this.chkDirectTransmit.Checked = true;
            this.chkDirectTransmit.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkDirectTransmit.Image = null;
            this.chkDirectTransmit.Location = new System.Drawing.Point(23, 233);
            this.chkDirectTransmit.Name = "chkDirectTransmit";
            this.chkDirectTransmit.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.chkDirectTransmit.Size = new System.Drawing.Size(80, 16);
            this.chkDirectTransmit.TabIndex = 0;
            this.chkDirectTransmit.Text = "样本透传";
            this.chkDirectTransmit.UseVisualStyleBackColor = true;
            this.chkDirectTransmit.CheckedChanged += new System.EventHandler(this.OnchkDirectTransmit_CheckedChanged);
            // 
            // cbxCommAfterAudit
            // 
            this.cbxCommAfterAudit.AutoSize = true;
            this.cbxCommAfterAudit.Image = null;
            this.cbxCommAfterAudit.Location = new System.Drawing.Point(23, 25);
            this.cbxCommAfterAudit.Name = "cbxCommAfterAudit";
            this.cbxCommAfterAudit.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.cbxCommAfterAudit.Size = new System.Drawing.Size(86, 16);
            this.cbxCommAfterAudit.TabIndex = 2;
            this.cbxCommAfterAudit.Text = "#自动通信";
            this.cbxCommAfterAudit.UseVisualStyleBackColor = true;
            this.cbxCommAfterAudit.CheckedChanged += new System.EventHandler(this.cbxCommAfterAudit_CheckedChanged);
            // 
            // cbxAck
            // 
            this.cbxAck.AutoSize = true;
            this.cbxAck.Image = null;
            this.cbxAck.Location = new System.Drawing.Point(21, 109);
            this.cbxAck.Name = "cbxAck";
            this.cbxAck.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.cbxAck.Size = new System.Drawing.Size(104, 16);
            this.cbxAck.TabIndex = 3;
            this.cbxAck.Text = "#ACK同步通信";
            this.cbxAck.UseVisualStyleBackColor = true;
            // 
            // lblAckTimeout
            // 
            this.lblAckTimeout.AutoSize = true;
            this.lblAckTimeout.Identifier = null;
            this.lblAckTimeout.Image = null;
            this.lblAckTimeout.Location = new System.Drawing.Point(21, 141);
            this.lblAckTimeout.Name = "lblAckTimeout";
            this.lblAckTimeout.PageRepeatPrint = false;
            this.lblAckTimeout.PrintId = null;
            this.lblAckTimeout.Size = new System.Drawing.Size(53, 12);
            this.lblAckTimeout.TabIndex = 4;
            this.lblAckTimeout.Text = "#ACK超时";
            this.lblAckTimeout.UseMnemonic = false;
            // 
            // numAck
            // 
            this.numAck.Location = new System.Drawing.Point(341, 137);
            this.numAck.Maximum = new decimal(new int[] {
            600,
            0,
            0,
            0});
            this.numAck.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numAck.Name = "numAck";
            this.numAck.Size = new System.Drawing.Size(56, 21);
            this.numAck.TabIndex = 5;
            this.numAck.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // lblSecond
            // 
            this.lblSecond.AutoSize = true;
            this.lblSecond.Identifier = null;
            this.lblSecond.Image = null;
            this.lblSecond.Location = new System.Drawing.Point(420, 141);
            this.lblSecond.Name = "lblSecond";
            this.lblSecond.PageRepeatPrint = false;
            this.lblSecond.PrintId = null;
            this.lblSecond.Size = new System.Drawing.Size(35, 12);
            this.lblSecond.TabIndex = 6;
            this.lblSecond.Text = "(#秒)";
            this.lblSecond.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblSecond.UseMnemonic = false;
            // 
            // cbxComTcpType
            // 
            this.cbxComTcpType.AutoSize = true;
            this.cbxComTcpType.Image = null;
            this.cbxComTcpType.Location = new System.Drawing.Point(10, 85);
            this.cbxComTcpType.Name = "cbxComTcpType";
            this.cbxComTcpType.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.cbxComTcpType.Size = new System.Drawing.Size(134, 16);
            this.cbxComTcpType.TabIndex = 0;
            this.cbxComTcpType.Text = "#专家系统做服务端";
            this.cbxComTcpType.UseVisualStyleBackColor = true;
            this.cbxComTcpType.CheckedChanged += new System.EventHandler(this.OncbxComTcpType_CheckedChanged);
            // 
            // cbxPrint
            // 
            this.cbxPrint.AutoSize = true;
            this.cbxPrint.Image = null;
            this.cbxPrint.Location = new System.Drawing.Point(23, 57);
            this.cbxPrint.Name = "cbxPrint";
            this.cbxPrint.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.cbxPrint.Size = new System.Drawing.Size(146, 16);
            this.cbxPrint.TabIndex = 3;
            this.cbxPrint.Text = "#以打印位图数据传输";
            this.cbxPrint.UseVisualStyleBackColor = true;
            // 
            // lblHistGraph
            // 
            this.lblHistGraph.AutoSize = true;
            this.lblHistGraph.Identifier = null;
            this.lblHistGraph.Image = null;
            this.lblHistGraph.Location = new System.Drawing.Point(23, 91);
            this.lblHistGraph.Name = "lblHistGraph";
            this.lblHistGraph.PageRepeatPrint = false;
            this.lblHistGraph.PrintId = null;
            this.lblHistGraph.Size = new System.Drawing.Size(95, 12);
            this.lblHistGraph.TabIndex = 4;
            this.lblHistGraph.Text = "#直方图传输方式";
            this.lblHistGraph.UseMnemonic = false;
            // 
            // lblScatterGraph
            // 
            this.lblScatterGraph.AutoSize = true;
            this.lblScatterGraph.Identifier = null;
            this.lblScatterGraph.Image = null;
            this.lblScatterGraph.Location = new System.Drawing.Point(23, 124);
            this.lblScatterGraph.Name = "lblScatterGraph";
            this.lblScatterGraph.PageRepeatPrint = false;
            this.lblScatterGraph.PrintId = null;
            this.lblScatterGraph.Size = new System.Drawing.Size(95, 12);
            this.lblScatterGraph.TabIndex = 6;
            this.lblScatterGraph.Text = "#散点图传输方式";
            this.lblScatterGraph.UseMnemonic = false;
            // 
            // cmbHistGraph
            // 
            this.cmbHistGraph.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cmbHistGraph.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cmbHistGraph.AdvancedProperty.DeselectOnFontChanged = true;
            this.cmbHistGraph.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cmbHistGraph.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cmbHistGraph.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cmbHistGraph.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cmbHistGraph.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbHistGraph.FormattingEnabled = true;
            this.cmbHistGraph.Location = new System.Drawing.Point(338, 85);
            this.cmbHistGraph.Name = "cmbHistGraph";
            this.cmbHistGraph.ReadOnly = false;
            this.cmbHistGraph.Size = new System.Drawing.Size(153, 20);
            this.cmbHistGraph.TabIndex = 5;
            // 
            // cmbScatterGraph
            // 
            this.cmbScatterGraph.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cmbScatterGraph.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cmbScatterGraph.AdvancedProperty.DeselectOnFontChanged = true;
            this.cmbScatterGraph.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cmbScatterGraph.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cmbScatterGraph.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cmbScatterGraph.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cmbScatterGraph.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbScatterGraph.FormattingEnabled = true;
            this.cmbScatterGraph.Location = new System.Drawing.Point(338, 118);
            this.cmbScatterGraph.Name = "cmbScatterGraph";
            this.cmbScatterGraph.ReadOnly = false;
            this.cmbScatterGraph.Size = new System.Drawing.Size(153, 20);
            this.cmbScatterGraph.TabIndex = 7;
            // 
            // dgvQCcode
            // 
            this.dgvQCcode.AllowUserToAddRows = false;
            this.dgvQCcode.AllowUserToDeleteRows = false;
            this.dgvQCcode.AllowUserToResizeColumns = false;
            this.dgvQCcode.ColumnHeadersVisible = false;
            this.dgvQCcode.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colQCcode});
            this.dgvQCcode.CrossHeadText = null;
            this.dgvQCcode.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvQCcode.Identifier = null;
            this.dgvQCcode.Location = new System.Drawing.Point(10, 160);
            this.dgvQCcode.MultiSelect = false;
            this.dgvQCcode.Name = "dgvQCcode";
            this.dgvQCcode.PageRepeatPrint = false;
            this.dgvQCcode.PrintId = null;
            this.dgvQCcode.RowHeadersVisible = false;
            this.dgvQCcode.Size = new System.Drawing.Size(210, 213);
            this.dgvQCcode.TabIndex = 3;
            this.dgvQCcode.VirtualModeSortedColumn = null;
            this.dgvQCcode.VirtualModeSortOrder = System.Windows.Forms.SortOrder.None;
            // 
            // btnQCAdd
            // 
            this.btnQCAdd.BackColor = System.Drawing.Color.Transparent;
            this.btnQCAdd.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnQCAdd.BackgroundImage")));
            this.btnQCAdd.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnQCAdd.ConstHeight = 34;
            this.btnQCAdd.FlatAppearance.BorderSize = 0;
            this.btnQCAdd.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnQCAdd.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnQCAdd.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnQCAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnQCAdd.Image = null;
            this.btnQCAdd.Location = new System.Drawing.Point(234, 227);
            this.btnQCAdd.Name = "btnQCAdd";
            this.btnQCAdd.Size = new System.Drawing.Size(121, 34);
            this.btnQCAdd.TabIndex = 4;
            this.btnQCAdd.Text = "mrButton1";
            this.btnQCAdd.UseVisualStyleBackColor = false;
            this.btnQCAdd.Click += new System.EventHandler(this.OnbtnQCAdd_Click);
            // 
            // btnQCDelete
            // 
            this.btnQCDelete.BackColor = System.Drawing.Color.Transparent;
            this.btnQCDelete.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnQCDelete.BackgroundImage")));
            this.btnQCDelete.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnQCDelete.ConstHeight = 34;
            this.btnQCDelete.FlatAppearance.BorderSize = 0;
            this.btnQCDelete.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnQCDelete.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnQCDelete.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnQCDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnQCDelete.Image = null;
            this.btnQCDelete.Location = new System.Drawing.Point(234, 291);
            this.btnQCDelete.Name = "btnQCDelete";
            this.btnQCDelete.Size = new System.Drawing.Size(121, 34);
            this.btnQCDelete.TabIndex = 5;
            this.btnQCDelete.Text = "mrButton2";
            this.btnQCDelete.UseVisualStyleBackColor = false;
            this.btnQCDelete.Click += new System.EventHandler(this.OnbtnQCDelete_Click);
            // 
            // lblTip
            // 
            this.lblTip.Identifier = null;
            this.lblTip.Image = null;
            this.lblTip.Location = new System.Drawing.Point(8, 383);
            this.lblTip.Name = "lblTip";
            this.lblTip.PageRepeatPrint = false;
            this.lblTip.PrintId = null;
            this.lblTip.Size = new System.Drawing.Size(352, 62);
            this.lblTip.TabIndex = 6;
            this.lblTip.Text = "#如果DMU使用普通样本传输质控样本，请在此录入质控样本的特殊编号";
            this.lblTip.UseMnemonic = false;
            // 
            // gboxInternet
            // 
            this.gboxInternet.Controls.Add(this.lblResultPort);
            this.gboxInternet.Controls.Add(this.rdoFileShare);
            this.gboxInternet.Controls.Add(this.txtResultPort);
            this.gboxInternet.Controls.Add(this.rdoNetConnect);
            this.gboxInternet.Controls.Add(this.lblIPAddress);
            this.gboxInternet.Controls.Add(this.grpFileShare);
            this.gboxInternet.Controls.Add(this.ipAddrCtrl);
            this.gboxInternet.Controls.Add(this.cbxComTcpType);
            this.gboxInternet.Controls.Add(this.grpNetConnect);
            this.gboxInternet.Controls.Add(this.lblPort);
            this.gboxInternet.Controls.Add(this.txtPort);
            this.gboxInternet.Location = new System.Drawing.Point(11, 47);
            this.gboxInternet.Name = "gboxInternet";
            this.gboxInternet.Size = new System.Drawing.Size(347, 338);
            this.gboxInternet.TabIndex = 1;
            this.gboxInternet.TabStop = false;
            this.gboxInternet.Text = "网络设置";
            // 
            // lblResultPort
            // 
            this.lblResultPort.AutoSize = true;
            this.lblResultPort.Identifier = null;
            this.lblResultPort.Image = null;
            this.lblResultPort.Location = new System.Drawing.Point(10, 205);
            this.lblResultPort.Name = "lblResultPort";
            this.lblResultPort.PageRepeatPrint = false;
            this.lblResultPort.PrintId = null;
            this.lblResultPort.Size = new System.Drawing.Size(83, 12);
            this.lblResultPort.TabIndex = 5;
            this.lblResultPort.Text = "#样本结果端口";
            this.lblResultPort.UseMnemonic = false;
            // 
            // rdoFileShare
            // 
            this.rdoFileShare.AutoSize = true;
            this.rdoFileShare.Image = null;
            this.rdoFileShare.Location = new System.Drawing.Point(13, 254);
            this.rdoFileShare.Name = "rdoFileShare";
            this.rdoFileShare.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.rdoFileShare.Size = new System.Drawing.Size(85, 16);
            this.rdoFileShare.TabIndex = 2;
            this.rdoFileShare.TabStop = true;
            this.rdoFileShare.Text = "#文件共享";
            this.rdoFileShare.UseVisualStyleBackColor = true;
            this.rdoFileShare.CheckedChanged += new System.EventHandler(this.OnRdoNetSetCheckedChanged);
            // 
            // txtResultPort
            // 
            this.txtResultPort.AdvancedProperty.DecimalDigits = 0;
            this.txtResultPort.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitalOnly;
            this.txtResultPort.AdvancedProperty.Maxvalue = 99999D;
            this.txtResultPort.AdvancedProperty.Minvalue = 1D;
            this.txtResultPort.Identifier = null;
            this.txtResultPort.Location = new System.Drawing.Point(158, 201);
            this.txtResultPort.MaxLength = 5;
            this.txtResultPort.Name = "txtResultPort";
            this.txtResultPort.PageRepeatPrint = false;
            this.txtResultPort.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.txtResultPort.PrintId = null;
            this.txtResultPort.Size = new System.Drawing.Size(165, 21);
            this.txtResultPort.TabIndex = 6;
            // 
            // rdoNetConnect
            // 
            this.rdoNetConnect.AutoSize = true;
            this.rdoNetConnect.Image = null;
            this.rdoNetConnect.Location = new System.Drawing.Point(13, 49);
            this.rdoNetConnect.Name = "rdoNetConnect";
            this.rdoNetConnect.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.rdoNetConnect.Size = new System.Drawing.Size(85, 16);
            this.rdoNetConnect.TabIndex = 2;
            this.rdoNetConnect.TabStop = true;
            this.rdoNetConnect.Text = "#网络连接";
            this.rdoNetConnect.UseVisualStyleBackColor = true;
            this.rdoNetConnect.CheckedChanged += new System.EventHandler(this.OnRdoNetSetCheckedChanged);
            // 
            // grpFileShare
            // 
            this.grpFileShare.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpFileShare.Controls.Add(this.txtWorksheetDir);
            this.grpFileShare.Controls.Add(this.txtResultDir);
            this.grpFileShare.Controls.Add(this.lblResultDir);
            this.grpFileShare.Controls.Add(this.lblRemoteDirTip);
            this.grpFileShare.Controls.Add(this.lblWorksheetDir);
            this.grpFileShare.Location = new System.Drawing.Point(6, 255);
            this.grpFileShare.Name = "grpFileShare";
            this.grpFileShare.Size = new System.Drawing.Size(333, 84);
            this.grpFileShare.TabIndex = 5;
            this.grpFileShare.TabStop = false;
            // 
            // txtWorksheetDir
            // 
            this.txtWorksheetDir.Identifier = null;
            this.txtWorksheetDir.Location = new System.Drawing.Point(9, 119);
            this.txtWorksheetDir.MaxLength = 50;
            this.txtWorksheetDir.Name = "txtWorksheetDir";
            this.txtWorksheetDir.PageRepeatPrint = false;
            this.txtWorksheetDir.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.txtWorksheetDir.PrintId = null;
            this.txtWorksheetDir.Size = new System.Drawing.Size(318, 21);
            this.txtWorksheetDir.TabIndex = 8;
            // 
            // txtResultDir
            // 
            this.txtResultDir.Identifier = null;
            this.txtResultDir.Location = new System.Drawing.Point(9, 54);
            this.txtResultDir.MaxLength = 50;
            this.txtResultDir.Name = "txtResultDir";
            this.txtResultDir.PageRepeatPrint = false;
            this.txtResultDir.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.txtResultDir.PrintId = null;
            this.txtResultDir.Size = new System.Drawing.Size(318, 21);
            this.txtResultDir.TabIndex = 8;
            // 
            // lblResultDir
            // 
            this.lblResultDir.AutoSize = true;
            this.lblResultDir.Identifier = null;
            this.lblResultDir.Image = null;
            this.lblResultDir.Location = new System.Drawing.Point(7, 31);
            this.lblResultDir.Name = "lblResultDir";
            this.lblResultDir.PageRepeatPrint = false;
            this.lblResultDir.PrintId = null;
            this.lblResultDir.Size = new System.Drawing.Size(95, 12);
            this.lblResultDir.TabIndex = 0;
            this.lblResultDir.Text = "#样本结果文件夹";
            this.lblResultDir.UseMnemonic = false;
            // 
            // lblRemoteDirTip
            // 
            this.lblRemoteDirTip.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblRemoteDirTip.Identifier = null;
            this.lblRemoteDirTip.Image = null;
            this.lblRemoteDirTip.Location = new System.Drawing.Point(9, 157);
            this.lblRemoteDirTip.Name = "lblRemoteDirTip";
            this.lblRemoteDirTip.PageRepeatPrint = false;
            this.lblRemoteDirTip.PrintId = null;
            this.lblRemoteDirTip.Size = new System.Drawing.Size(318, 0);
            this.lblRemoteDirTip.TabIndex = 0;
            this.lblRemoteDirTip.Text = "#温馨提示：远程共享文件夹需要授权guest用户无密码访问权限";
            this.lblRemoteDirTip.UseMnemonic = false;
            // 
            // lblWorksheetDir
            // 
            this.lblWorksheetDir.AutoSize = true;
            this.lblWorksheetDir.Identifier = null;
            this.lblWorksheetDir.Image = null;
            this.lblWorksheetDir.Location = new System.Drawing.Point(7, 94);
            this.lblWorksheetDir.Name = "lblWorksheetDir";
            this.lblWorksheetDir.PageRepeatPrint = false;
            this.lblWorksheetDir.PrintId = null;
            this.lblWorksheetDir.Size = new System.Drawing.Size(83, 12);
            this.lblWorksheetDir.TabIndex = 0;
            this.lblWorksheetDir.Text = "#工作单文件夹";
            this.lblWorksheetDir.UseMnemonic = false;
            // 
            // grpNetConnect
            // 
            this.grpNetConnect.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpNetConnect.Location = new System.Drawing.Point(6, 448);
            this.grpNetConnect.Name = "grpNetConnect";
            this.grpNetConnect.Size = new System.Drawing.Size(333, 198);
            this.grpNetConnect.TabIndex = 5;
            this.grpNetConnect.TabStop = false;
            // 
            // gboxProtocol
            // 
            this.gboxProtocol.Controls.Add(this.txtReviewedPostfix);
            this.gboxProtocol.Controls.Add(this.lblSendInterrupt);
            this.gboxProtocol.Controls.Add(this.lblReviewedPostfix);
            this.gboxProtocol.Controls.Add(this.cmbLabXpertVersion);
            this.gboxProtocol.Controls.Add(this.lblVersion);
            this.gboxProtocol.Controls.Add(this.lblProtocol);
            this.gboxProtocol.Controls.Add(this.rbtnLabXpert);
            this.gboxProtocol.Controls.Add(this.cmbProtocol);
            this.gboxProtocol.Controls.Add(this.cbxAck);
            this.gboxProtocol.Controls.Add(this.lblAckTimeout);
            this.gboxProtocol.Controls.Add(this.numSendInterrupt);
            this.gboxProtocol.Controls.Add(this.numAck);
            this.gboxProtocol.Controls.Add(this.lblSendInterruptUnit);
            this.gboxProtocol.Controls.Add(this.lblSecond);
            this.gboxProtocol.Controls.Add(this.groupBoxVer);
            this.gboxProtocol.Location = new System.Drawing.Point(364, 47);
            this.gboxProtocol.Name = "gboxProtocol";
            this.gboxProtocol.Size = new System.Drawing.Size(510, 248);
            this.gboxProtocol.TabIndex = 2;
            this.gboxProtocol.TabStop = false;
            this.gboxProtocol.Text = "协议设置";
            // 
            // txtReviewedPostfix
            // 
            this.txtReviewedPostfix.Identifier = null;
            this.txtReviewedPostfix.Location = new System.Drawing.Point(341, 168);
            this.txtReviewedPostfix.MaxLength = 50;
            this.txtReviewedPostfix.Name = "txtReviewedPostfix";
            this.txtReviewedPostfix.PageRepeatPrint = false;
            this.txtReviewedPostfix.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.txtReviewedPostfix.PrintId = null;
            this.txtReviewedPostfix.Size = new System.Drawing.Size(150, 21);
            this.txtReviewedPostfix.TabIndex = 8;
            // 
            // lblSendInterrupt
            // 
            this.lblSendInterrupt.AutoSize = true;
            this.lblSendInterrupt.Identifier = null;
            this.lblSendInterrupt.Image = null;
            this.lblSendInterrupt.Location = new System.Drawing.Point(21, 202);
            this.lblSendInterrupt.Name = "lblSendInterrupt";
            this.lblSendInterrupt.PageRepeatPrint = false;
            this.lblSendInterrupt.PrintId = null;
            this.lblSendInterrupt.Size = new System.Drawing.Size(59, 12);
            this.lblSendInterrupt.TabIndex = 7;
            this.lblSendInterrupt.Text = "#发送间隔";
            this.lblSendInterrupt.UseMnemonic = false;
            // 
            // lblReviewedPostfix
            // 
            this.lblReviewedPostfix.AutoSize = true;
            this.lblReviewedPostfix.Identifier = null;
            this.lblReviewedPostfix.Image = null;
            this.lblReviewedPostfix.Location = new System.Drawing.Point(21, 172);
            this.lblReviewedPostfix.Name = "lblReviewedPostfix";
            this.lblReviewedPostfix.PageRepeatPrint = false;
            this.lblReviewedPostfix.PrintId = null;
            this.lblReviewedPostfix.Size = new System.Drawing.Size(59, 12);
            this.lblReviewedPostfix.TabIndex = 7;
            this.lblReviewedPostfix.Text = "#复查标记";
            this.lblReviewedPostfix.UseMnemonic = false;
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.Identifier = null;
            this.lblVersion.Image = null;
            this.lblVersion.Location = new System.Drawing.Point(21, 69);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.PageRepeatPrint = false;
            this.lblVersion.PrintId = null;
            this.lblVersion.Size = new System.Drawing.Size(59, 12);
            this.lblVersion.TabIndex = 0;
            this.lblVersion.Text = "#协议版本";
            this.lblVersion.UseMnemonic = false;
            // 
            // rbtnLabXpert
            // 
            this.rbtnLabXpert.AutoSize = true;
            this.rbtnLabXpert.Image = null;
            this.rbtnLabXpert.Location = new System.Drawing.Point(109, 67);
            this.rbtnLabXpert.Name = "rbtnLabXpert";
            this.rbtnLabXpert.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.rbtnLabXpert.Size = new System.Drawing.Size(79, 16);
            this.rbtnLabXpert.TabIndex = 0;
            this.rbtnLabXpert.TabStop = true;
            this.rbtnLabXpert.Text = "vetXpert";
            this.rbtnLabXpert.UseVisualStyleBackColor = true;
            this.rbtnLabXpert.CheckedChanged += new System.EventHandler(this.OnProduct_CheckedChanged);
            // 
            // numSendInterrupt
            // 
            this.numSendInterrupt.Location = new System.Drawing.Point(341, 200);
            this.numSendInterrupt.Maximum = new decimal(new int[] {
            600,
            0,
            0,
            0});
            this.numSendInterrupt.Name = "numSendInterrupt";
            this.numSendInterrupt.Size = new System.Drawing.Size(56, 21);
            this.numSendInterrupt.TabIndex = 5;
            // 
            // lblSendInterruptUnit
            // 
            this.lblSendInterruptUnit.AutoSize = true;
            this.lblSendInterruptUnit.Identifier = null;
            this.lblSendInterruptUnit.Image = null;
            this.lblSendInterruptUnit.Location = new System.Drawing.Point(420, 202);
            this.lblSendInterruptUnit.Name = "lblSendInterruptUnit";
            this.lblSendInterruptUnit.PageRepeatPrint = false;
            this.lblSendInterruptUnit.PrintId = null;
            this.lblSendInterruptUnit.Size = new System.Drawing.Size(35, 12);
            this.lblSendInterruptUnit.TabIndex = 6;
            this.lblSendInterruptUnit.Text = "(#秒)";
            this.lblSendInterruptUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblSendInterruptUnit.UseMnemonic = false;
            // 
            // groupBoxVer
            // 
            this.groupBoxVer.Controls.Add(this.chkCRP);
            this.groupBoxVer.Controls.Add(this.cmb6000Version);
            this.groupBoxVer.Controls.Add(this.cmb6800Version);
            this.groupBoxVer.Controls.Add(this.rbtn6000);
            this.groupBoxVer.Controls.Add(this.rbtn6800);
            this.groupBoxVer.Location = new System.Drawing.Point(6, 80);
            this.groupBoxVer.Name = "groupBoxVer";
            this.groupBoxVer.Size = new System.Drawing.Size(668, 61);
            this.groupBoxVer.TabIndex = 2;
            this.groupBoxVer.TabStop = false;
            this.groupBoxVer.Text = "#版本";
            // 
            // chkCRP
            // 
            this.chkCRP.AutoSize = true;
            this.chkCRP.Image = null;
            this.chkCRP.Location = new System.Drawing.Point(500, 52);
            this.chkCRP.Name = "chkCRP";
            this.chkCRP.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.chkCRP.Size = new System.Drawing.Size(50, 16);
            this.chkCRP.TabIndex = 5;
            this.chkCRP.Text = "CRP";
            this.chkCRP.UseVisualStyleBackColor = true;
            // 
            // cmb6000Version
            // 
            this.cmb6000Version.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cmb6000Version.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cmb6000Version.AdvancedProperty.DeselectOnFontChanged = true;
            this.cmb6000Version.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cmb6000Version.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cmb6000Version.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cmb6000Version.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cmb6000Version.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb6000Version.FormattingEnabled = true;
            this.cmb6000Version.Location = new System.Drawing.Point(335, 82);
            this.cmb6000Version.Name = "cmb6000Version";
            this.cmb6000Version.ReadOnly = false;
            this.cmb6000Version.Size = new System.Drawing.Size(150, 20);
            this.cmb6000Version.TabIndex = 3;
            // 
            // cmb6800Version
            // 
            this.cmb6800Version.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cmb6800Version.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cmb6800Version.AdvancedProperty.DeselectOnFontChanged = true;
            this.cmb6800Version.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cmb6800Version.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cmb6800Version.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cmb6800Version.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cmb6800Version.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb6800Version.FormattingEnabled = true;
            this.cmb6800Version.Location = new System.Drawing.Point(335, 50);
            this.cmb6800Version.Name = "cmb6800Version";
            this.cmb6800Version.ReadOnly = false;
            this.cmb6800Version.Size = new System.Drawing.Size(150, 20);
            this.cmb6800Version.TabIndex = 3;
            // 
            // rbtn6000
            // 
            this.rbtn6000.AutoSize = true;
            this.rbtn6000.Image = null;
            this.rbtn6000.Location = new System.Drawing.Point(17, 86);
            this.rbtn6000.Name = "rbtn6000";
            this.rbtn6000.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.rbtn6000.Size = new System.Drawing.Size(55, 16);
            this.rbtn6000.TabIndex = 2;
            this.rbtn6000.TabStop = true;
            this.rbtn6000.Text = "6000";
            this.rbtn6000.UseVisualStyleBackColor = true;
            this.rbtn6000.CheckedChanged += new System.EventHandler(this.OnProduct_CheckedChanged);
            // 
            // rbtn6800
            // 
            this.rbtn6800.AutoSize = true;
            this.rbtn6800.Image = null;
            this.rbtn6800.Location = new System.Drawing.Point(17, 52);
            this.rbtn6800.Name = "rbtn6800";
            this.rbtn6800.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.rbtn6800.Size = new System.Drawing.Size(55, 16);
            this.rbtn6800.TabIndex = 2;
            this.rbtn6800.TabStop = true;
            this.rbtn6800.Text = "6800";
            this.rbtn6800.UseVisualStyleBackColor = true;
            this.rbtn6800.CheckedChanged += new System.EventHandler(this.OnProduct_CheckedChanged);
            // 
            // gboxTransfer
            // 
            this.gboxTransfer.Controls.Add(this.cboxCalAge);
            this.gboxTransfer.Controls.Add(this.chxInvalid);
            this.gboxTransfer.Controls.Add(this.chxCommAfterEdit);
            this.gboxTransfer.Controls.Add(this.cbxReCommAfterCRPCorrect);
            this.gboxTransfer.Controls.Add(this.cbxReceivingSampleResultFromLIS);
            this.gboxTransfer.Controls.Add(this.cboxLisTwoWay);
            this.gboxTransfer.Controls.Add(this.cbxCommAfterAudit);
            this.gboxTransfer.Controls.Add(this.cmbAutoCommType);
            this.gboxTransfer.Controls.Add(this.cbxPrint);
            this.gboxTransfer.Controls.Add(this.lblCommOccasion);
            this.gboxTransfer.Controls.Add(this.lblHistGraph);
            this.gboxTransfer.Controls.Add(this.lblChromatoGraph);
            this.gboxTransfer.Controls.Add(this.lblScatterGraph);
            this.gboxTransfer.Controls.Add(this.chkDirectTransmit);
            this.gboxTransfer.Controls.Add(this.cmbCommOccasion);
            this.gboxTransfer.Controls.Add(this.cmbHistGraph);
            this.gboxTransfer.Controls.Add(this.cmbChromatoGraph);
            this.gboxTransfer.Controls.Add(this.cmbScatterGraph);
            this.gboxTransfer.Location = new System.Drawing.Point(364, 303);
            this.gboxTransfer.Name = "gboxTransfer";
            this.gboxTransfer.Size = new System.Drawing.Size(510, 153);
            this.gboxTransfer.TabIndex = 3;
            this.gboxTransfer.TabStop = false;
            this.gboxTransfer.Text = "传输模式";
            // 
            // cboxCalAge
            // 
            this.cboxCalAge.AutoSize = true;
            this.cboxCalAge.Image = null;
            this.cboxCalAge.Location = new System.Drawing.Point(338, 233);
            this.cboxCalAge.Name = "cboxCalAge";
            this.cboxCalAge.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.cboxCalAge.Size = new System.Drawing.Size(158, 16);
            this.cboxCalAge.TabIndex = 11;
            this.cboxCalAge.Text = "#根据出生日期计算年龄";
            this.cboxCalAge.UseVisualStyleBackColor = true;
            this.cboxCalAge.Visible = false;
            // 
            // chxInvalid
            // 
            this.chxInvalid.AutoSize = true;
            this.chxInvalid.Checked = true;
            this.chxInvalid.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chxInvalid.Image = null;
            this.chxInvalid.Location = new System.Drawing.Point(23, 306);
            this.chxInvalid.Name = "chxInvalid";
            this.chxInvalid.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.chxInvalid.Size = new System.Drawing.Size(152, 16);
            this.chxInvalid.TabIndex = 10;
            this.chxInvalid.Text = "#Invalid样本自动通信";
            this.chxInvalid.UseVisualStyleBackColor = true;
            // 
            // chxCommAfterEdit
            // 
            this.chxCommAfterEdit.AutoSize = true;
            this.chxCommAfterEdit.Image = null;
            this.chxCommAfterEdit.Location = new System.Drawing.Point(23, 271);
            this.chxCommAfterEdit.Name = "chxCommAfterEdit";
            this.chxCommAfterEdit.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.chxCommAfterEdit.Size = new System.Drawing.Size(146, 16);
            this.chxCommAfterEdit.TabIndex = 8;
            this.chxCommAfterEdit.Text = "#修改结果后自动通信";
            this.chxCommAfterEdit.UseVisualStyleBackColor = true;
            // 
            // cbxReCommAfterCRPCorrect
            // 
            this.cbxReCommAfterCRPCorrect.AutoSize = true;
            this.cbxReCommAfterCRPCorrect.Image = null;
            this.cbxReCommAfterCRPCorrect.Location = new System.Drawing.Point(338, 272);
            this.cbxReCommAfterCRPCorrect.Name = "cbxReCommAfterCRPCorrect";
            this.cbxReCommAfterCRPCorrect.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.cbxReCommAfterCRPCorrect.Size = new System.Drawing.Size(140, 16);
            this.cbxReCommAfterCRPCorrect.TabIndex = 1;
            this.cbxReCommAfterCRPCorrect.Text = "#CRP重新修正后通信";
            this.cbxReCommAfterCRPCorrect.UseVisualStyleBackColor = true;
            this.cbxReCommAfterCRPCorrect.CheckedChanged += new System.EventHandler(this.cboxLisTwoWay_CheckedChanged);
            // 
            // cbxReceivingSampleResultFromLIS
            // 
            this.cbxReceivingSampleResultFromLIS.AutoSize = true;
            this.cbxReceivingSampleResultFromLIS.Image = null;
            this.cbxReceivingSampleResultFromLIS.Location = new System.Drawing.Point(338, 306);
            this.cbxReceivingSampleResultFromLIS.Name = "cbxReceivingSampleResultFromLIS";
            this.cbxReceivingSampleResultFromLIS.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.cbxReceivingSampleResultFromLIS.Size = new System.Drawing.Size(164, 16);
            this.cbxReceivingSampleResultFromLIS.TabIndex = 1;
            this.cbxReceivingSampleResultFromLIS.Text = "#支持从LIS接收样本结果";
            this.cbxReceivingSampleResultFromLIS.UseVisualStyleBackColor = true;
            this.cbxReceivingSampleResultFromLIS.CheckedChanged += new System.EventHandler(this.cboxLisTwoWay_CheckedChanged);
            // 
            // cboxLisTwoWay
            // 
            this.cboxLisTwoWay.AutoSize = true;
            this.cboxLisTwoWay.Image = null;
            this.cboxLisTwoWay.Location = new System.Drawing.Point(338, 58);
            this.cboxLisTwoWay.Name = "cboxLisTwoWay";
            this.cboxLisTwoWay.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.cboxLisTwoWay.Size = new System.Drawing.Size(104, 16);
            this.cboxLisTwoWay.TabIndex = 1;
            this.cboxLisTwoWay.Text = "#双向LIS通信";
            this.cboxLisTwoWay.UseVisualStyleBackColor = true;
            this.cboxLisTwoWay.CheckedChanged += new System.EventHandler(this.cboxLisTwoWay_CheckedChanged);
            // 
            // cmbAutoCommType
            // 
            this.cmbAutoCommType.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cmbAutoCommType.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cmbAutoCommType.AdvancedProperty.DeselectOnFontChanged = true;
            this.cmbAutoCommType.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cmbAutoCommType.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cmbAutoCommType.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cmbAutoCommType.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cmbAutoCommType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAutoCommType.FormattingEnabled = true;
            this.cmbAutoCommType.Location = new System.Drawing.Point(338, 21);
            this.cmbAutoCommType.Name = "cmbAutoCommType";
            this.cmbAutoCommType.ReadOnly = false;
            this.cmbAutoCommType.Size = new System.Drawing.Size(150, 20);
            this.cmbAutoCommType.TabIndex = 1;
            this.cmbAutoCommType.SelectedValueChanged += new System.EventHandler(this.OnCmbProtocolSelectedValueChanged);
            // 
            // lblCommOccasion
            // 
            this.lblCommOccasion.AutoSize = true;
            this.lblCommOccasion.Identifier = null;
            this.lblCommOccasion.Image = null;
            this.lblCommOccasion.Location = new System.Drawing.Point(25, 339);
            this.lblCommOccasion.Name = "lblCommOccasion";
            this.lblCommOccasion.PageRepeatPrint = false;
            this.lblCommOccasion.PrintId = null;
            this.lblCommOccasion.Size = new System.Drawing.Size(83, 12);
            this.lblCommOccasion.TabIndex = 4;
            this.lblCommOccasion.Text = "#自动通信时机";
            this.lblCommOccasion.UseMnemonic = false;
            // 
            // lblChromatoGraph
            // 
            this.lblChromatoGraph.AutoSize = true;
            this.lblChromatoGraph.Identifier = null;
            this.lblChromatoGraph.Image = null;
            this.lblChromatoGraph.Location = new System.Drawing.Point(23, 198);
            this.lblChromatoGraph.Name = "lblChromatoGraph";
            this.lblChromatoGraph.PageRepeatPrint = false;
            this.lblChromatoGraph.PrintId = null;
            this.lblChromatoGraph.Size = new System.Drawing.Size(95, 12);
            this.lblChromatoGraph.TabIndex = 6;
            this.lblChromatoGraph.Text = "#色谱图传输方式";
            this.lblChromatoGraph.UseMnemonic = false;
            // 
            // cmbCommOccasion
            // 
            this.cmbCommOccasion.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cmbCommOccasion.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cmbCommOccasion.AdvancedProperty.DeselectOnFontChanged = true;
            this.cmbCommOccasion.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cmbCommOccasion.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cmbCommOccasion.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cmbCommOccasion.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cmbCommOccasion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCommOccasion.FormattingEnabled = true;
            this.cmbCommOccasion.Location = new System.Drawing.Point(335, 339);
            this.cmbCommOccasion.Name = "cmbCommOccasion";
            this.cmbCommOccasion.ReadOnly = false;
            this.cmbCommOccasion.Size = new System.Drawing.Size(336, 20);
            this.cmbCommOccasion.TabIndex = 5;
            // 
            // cmbChromatoGraph
            // 
            this.cmbChromatoGraph.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cmbChromatoGraph.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cmbChromatoGraph.AdvancedProperty.DeselectOnFontChanged = true;
            this.cmbChromatoGraph.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cmbChromatoGraph.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cmbChromatoGraph.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cmbChromatoGraph.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cmbChromatoGraph.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbChromatoGraph.FormattingEnabled = true;
            this.cmbChromatoGraph.Location = new System.Drawing.Point(338, 192);
            this.cmbChromatoGraph.Name = "cmbChromatoGraph";
            this.cmbChromatoGraph.ReadOnly = false;
            this.cmbChromatoGraph.Size = new System.Drawing.Size(336, 20);
            this.cmbChromatoGraph.TabIndex = 7;
            // 
            // chkAutoComQC
            // 
            this.chkAutoComQC.AutoSize = true;
            this.chkAutoComQC.Image = null;
            this.chkAutoComQC.Location = new System.Drawing.Point(24, 34);
            this.chkAutoComQC.Name = "chkAutoComQC";
            this.chkAutoComQC.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.chkAutoComQC.Size = new System.Drawing.Size(134, 16);
            this.chkAutoComQC.TabIndex = 0;
            this.chkAutoComQC.Text = "#自动通信质控数据";
            this.chkAutoComQC.UseVisualStyleBackColor = true;
            // 
            // line2
            // 
            this.line2.BackColor = System.Drawing.Color.Transparent;
            this.line2.Identifier = null;
            this.line2.LineColor = System.Drawing.Color.DarkGray;
            this.line2.LineEndCap = System.Drawing.Drawing2D.LineCap.Square;
            this.line2.LineStartCap = System.Drawing.Drawing2D.LineCap.Square;
            this.line2.LineStyle = Quavito.Hematology.PublicControls.LineStyle.Horizontal;
            this.line2.LineWidth = 1F;
            this.line2.Location = new System.Drawing.Point(18, 125);
            this.line2.Name = "line2";
            this.line2.PageRepeatPrint = false;
            this.line2.PrintId = null;
            this.line2.Size = new System.Drawing.Size(328, 23);
            this.line2.TabIndex = 2;
            this.line2.Text = "line2";
            // 
            // cboxLJ
            // 
            this.cboxLJ.AutoEllipsis = true;
            this.cboxLJ.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.cboxLJ.Image = null;
            this.cboxLJ.Location = new System.Drawing.Point(24, 66);
            this.cboxLJ.Name = "cboxLJ";
            this.cboxLJ.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.cboxLJ.Size = new System.Drawing.Size(318, 53);
            this.cboxLJ.TabIndex = 1;
            this.cboxLJ.Text = "#L-J质控结果按照样本格式通信";
            this.cboxLJ.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.cboxLJ.UseVisualStyleBackColor = true;
            // 
            // gboxQC
            // 
            this.gboxQC.Controls.Add(this.chkAutoComQC);
            this.gboxQC.Controls.Add(this.line2);
            this.gboxQC.Controls.Add(this.dgvQCcode);
            this.gboxQC.Controls.Add(this.cboxLJ);
            this.gboxQC.Controls.Add(this.btnQCAdd);
            this.gboxQC.Controls.Add(this.btnQCDelete);
            this.gboxQC.Controls.Add(this.lblTip);
            this.gboxQC.Location = new System.Drawing.Point(11, 391);
            this.gboxQC.Name = "gboxQC";
            this.gboxQC.Size = new System.Drawing.Size(347, 65);
            this.gboxQC.TabIndex = 4;
            this.gboxQC.TabStop = false;
            this.gboxQC.Text = "质控编号";
            // 
            // gboxLisOrder
            // 
            this.gboxLisOrder.Controls.Add(this.tbLisOrderStartRackID);
            this.gboxLisOrder.Controls.Add(this.chkQueryInvalidSample);
            this.gboxLisOrder.Controls.Add(this.chkUseTubePosForOrder);
            this.gboxLisOrder.Controls.Add(this.lblLisOrderStartRackID);
            this.gboxLisOrder.Controls.Add(this.lblLisOrderSerialNoDefinition);
            this.gboxLisOrder.Location = new System.Drawing.Point(1050, 586);
            this.gboxLisOrder.Name = "gboxLisOrder";
            this.gboxLisOrder.Size = new System.Drawing.Size(366, 182);
            this.gboxLisOrder.TabIndex = 5;
            this.gboxLisOrder.TabStop = false;
            this.gboxLisOrder.Text = "#LIS签收设置";
            // 
            // tbLisOrderStartRackID
            // 
            this.tbLisOrderStartRackID.AdvancedProperty.DecimalDigits = 0;
            this.tbLisOrderStartRackID.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitalOnly;
            this.tbLisOrderStartRackID.AdvancedProperty.Maxvalue = 9999D;
            this.tbLisOrderStartRackID.AdvancedProperty.Minvalue = 0D;
            this.tbLisOrderStartRackID.Identifier = null;
            this.tbLisOrderStartRackID.Location = new System.Drawing.Point(209, 123);
            this.tbLisOrderStartRackID.MaxLength = 50;
            this.tbLisOrderStartRackID.Name = "tbLisOrderStartRackID";
            this.tbLisOrderStartRackID.PageRepeatPrint = false;
            this.tbLisOrderStartRackID.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tbLisOrderStartRackID.PrintId = null;
            this.tbLisOrderStartRackID.Size = new System.Drawing.Size(72, 21);
            this.tbLisOrderStartRackID.TabIndex = 8;
            this.tbLisOrderStartRackID.Text = "1";
            // 
            // chkQueryInvalidSample
            // 
            this.chkQueryInvalidSample.AutoSize = true;
            this.chkQueryInvalidSample.Image = null;
            this.chkQueryInvalidSample.Location = new System.Drawing.Point(9, 56);
            this.chkQueryInvalidSample.Name = "chkQueryInvalidSample";
            this.chkQueryInvalidSample.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.chkQueryInvalidSample.Size = new System.Drawing.Size(128, 16);
            this.chkQueryInvalidSample.TabIndex = 1;
            this.chkQueryInvalidSample.Text = "#查询Invalid样本";
            this.chkQueryInvalidSample.UseVisualStyleBackColor = true;
            // 
            // chkUseTubePosForOrder
            // 
            this.chkUseTubePosForOrder.AutoSize = true;
            this.chkUseTubePosForOrder.Image = null;
            this.chkUseTubePosForOrder.Location = new System.Drawing.Point(9, 28);
            this.chkUseTubePosForOrder.Name = "chkUseTubePosForOrder";
            this.chkUseTubePosForOrder.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.chkUseTubePosForOrder.Size = new System.Drawing.Size(188, 16);
            this.chkUseTubePosForOrder.TabIndex = 1;
            this.chkUseTubePosForOrder.Text = "#双向LIS按试管位置签收样本";
            this.chkUseTubePosForOrder.UseVisualStyleBackColor = true;
            // 
            // lblLisOrderStartRackID
            // 
            this.lblLisOrderStartRackID.AutoSize = true;
            this.lblLisOrderStartRackID.Identifier = null;
            this.lblLisOrderStartRackID.Image = null;
            this.lblLisOrderStartRackID.Location = new System.Drawing.Point(9, 126);
            this.lblLisOrderStartRackID.Name = "lblLisOrderStartRackID";
            this.lblLisOrderStartRackID.PageRepeatPrint = false;
            this.lblLisOrderStartRackID.PrintId = null;
            this.lblLisOrderStartRackID.Size = new System.Drawing.Size(137, 12);
            this.lblLisOrderStartRackID.TabIndex = 0;
            this.lblLisOrderStartRackID.Text = "#起始管架号：[0, 9999]";
            this.lblLisOrderStartRackID.UseMnemonic = false;
            // 
            // lblLisOrderSerialNoDefinition
            // 
            this.lblLisOrderSerialNoDefinition.AutoSize = true;
            this.lblLisOrderSerialNoDefinition.Identifier = null;
            this.lblLisOrderSerialNoDefinition.Image = null;
            this.lblLisOrderSerialNoDefinition.Location = new System.Drawing.Point(9, 90);
            this.lblLisOrderSerialNoDefinition.Name = "lblLisOrderSerialNoDefinition";
            this.lblLisOrderSerialNoDefinition.PageRepeatPrint = false;
            this.lblLisOrderSerialNoDefinition.PrintId = null;
            this.lblLisOrderSerialNoDefinition.Size = new System.Drawing.Size(275, 12);
            this.lblLisOrderSerialNoDefinition.TabIndex = 0;
            this.lblLisOrderSerialNoDefinition.Text = "#流水号 = [管架号 - 起始管架号] * 10 + 试管号";
            this.lblLisOrderSerialNoDefinition.UseMnemonic = false;
            // 
            // mrDataGridViewTextBoxColumn1
            // 
            this.mrDataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.mrDataGridViewTextBoxColumn1.DisableImeMode = true;
            this.mrDataGridViewTextBoxColumn1.HeaderText = "#质控编号";
            this.mrDataGridViewTextBoxColumn1.MaxInputLength = 25;
            this.mrDataGridViewTextBoxColumn1.Name = "mrDataGridViewTextBoxColumn1";
            // 
            // colQCcode
            // 
            this.colQCcode.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colQCcode.DisableImeMode = true;
            this.colQCcode.HeaderText = "#质控编号";
            this.colQCcode.MaxInputLength = 25;
            this.colQCcode.Name = "colQCcode";
            // 
            // ComSetupPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.Controls.Add(this.gboxLisOrder);
            this.Controls.Add(this.gboxQC);
            this.Controls.Add(this.gboxTransfer);
            this.Controls.Add(this.gboxProtocol);
            this.Controls.Add(this.gboxInternet);
            this.Controls.Add(this.lblLisSet);
            this.Name = "ComSetupPanel";
            this.Size = new System.Drawing.Size(1427, 814);
            this.Load += new System.EventHandler(this.ComSetupPanel_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numAck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvQCcode)).EndInit();
            this.gboxInternet.ResumeLayout(false);
            this.gboxInternet.PerformLayout();
            this.grpFileShare.ResumeLayout(false);
            this.grpFileShare.PerformLayout();
            this.gboxProtocol.ResumeLayout(false);
            this.gboxProtocol.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numSendInterrupt)).EndInit();
            this.groupBoxVer.ResumeLayout(false);
            this.groupBoxVer.PerformLayout();
            this.gboxTransfer.ResumeLayout(false);
            this.gboxTransfer.PerformLayout();
            this.gboxQC.ResumeLayout(false);
            this.gboxQC.PerformLayout();
            this.gboxLisOrder.ResumeLayout(false);
            this.gboxLisOrder.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private Quavito.Hematology.PublicControls.MRLabel lblLisSet;
        private Quavito.Hematology.PublicControls.MRLabel lblIPAddress;
        private Quavito.Hematology.PublicControls.MRLabel lblPort;
        private Quavito.Hematology.PublicControls.MRLabel lblProtocol;
        private Quavito.Hematology.PublicControls.MRTextBox txtPort;
        private Quavito.Hematology.PublicControls.MRComboBox cmbProtocol;
        private Quavito.Hematology.PublicControls.MRComboBox cmbLabXpertVersion;
        private Quavito.Hematology.PublicControls.IPAddrCtrl ipAddrCtrl;
        private Quavito.Hematology.PublicControls.MRCheckBox chkDirectTransmit;
        private Quavito.Hematology.PublicControls.MRCheckBox cbxCommAfterAudit;
        private Quavito.Hematology.PublicControls.MRCheckBox cbxAck;
        private Quavito.Hematology.PublicControls.MRLabel lblAckTimeout;
        private System.Windows.Forms.NumericUpDown numAck;
        private Quavito.Hematology.PublicControls.MRLabel lblSecond;
        private Quavito.Hematology.PublicControls.MRCheckBox cbxComTcpType;
        private Quavito.Hematology.PublicControls.MRCheckBox cbxPrint;
        private Quavito.Hematology.PublicControls.MRLabel lblHistGraph;
        private Quavito.Hematology.PublicControls.MRLabel lblScatterGraph;
        private Quavito.Hematology.PublicControls.MRComboBox cmbHistGraph;
        private Quavito.Hematology.PublicControls.MRComboBox cmbScatterGraph;
        private Quavito.Hematology.PublicControls.MRDataGridView dgvQCcode;
        private Quavito.Hematology.PublicControls.MRButton btnQCAdd;
        private Quavito.Hematology.PublicControls.MRButton btnQCDelete;
        private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn mrDataGridViewTextBoxColumn1;
        private Quavito.Hematology.PublicControls.MRLabel lblTip;
        private System.Windows.Forms.GroupBox gboxInternet;
        private System.Windows.Forms.GroupBox gboxProtocol;
        private System.Windows.Forms.GroupBox gboxTransfer;
        private System.Windows.Forms.GroupBox gboxQC;
        private Quavito.Hematology.PublicControls.MRCheckBox cboxLJ;
        private Quavito.Hematology.PublicControls.MRCheckBox cboxLisTwoWay;
        private Quavito.Hematology.PublicControls.MRComboBox cmb6800Version;
        private Quavito.Hematology.PublicControls.MRRadioButton rbtn6800;
        private Quavito.Hematology.PublicControls.MRRadioButton rbtnLabXpert;
        private System.Windows.Forms.GroupBox groupBoxVer;
        private Quavito.Hematology.PublicControls.Line line2;
        private Quavito.Hematology.PublicControls.MRCheckBox chkAutoComQC;
        private Quavito.Hematology.PublicControls.MRCheckBox chxCommAfterEdit;
        private Quavito.Hematology.PublicControls.MRCheckBox chxInvalid;
        private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn colQCcode;
        private Quavito.Hematology.PublicControls.MRTextBox txtReviewedPostfix;
        private Quavito.Hematology.PublicControls.MRLabel lblReviewedPostfix;
        private Quavito.Hematology.PublicControls.MRCheckBox chkCRP;
        private Quavito.Hematology.PublicControls.MRRadioButton rbtn6000;
        private Quavito.Hematology.PublicControls.MRComboBox cmb6000Version;
        private Quavito.Hematology.PublicControls.MRCheckBox cboxCalAge;
        private System.Windows.Forms.GroupBox grpFileShare;
        private System.Windows.Forms.GroupBox grpNetConnect;
        private Quavito.Hematology.PublicControls.MRRadioButton rdoNetConnect;
        private Quavito.Hematology.PublicControls.MRRadioButton rdoFileShare;
        private Quavito.Hematology.PublicControls.MRTextBox txtWorksheetDir;
        private Quavito.Hematology.PublicControls.MRTextBox txtResultDir;
        private Quavito.Hematology.PublicControls.MRLabel lblResultDir;
        private Quavito.Hematology.PublicControls.MRLabel lblWorksheetDir;
        private Quavito.Hematology.PublicControls.MRLabel lblRemoteDirTip;
        private Quavito.Hematology.PublicControls.MRLabel lblSendInterrupt;
        private System.Windows.Forms.NumericUpDown numSendInterrupt;
        private Quavito.Hematology.PublicControls.MRLabel lblSendInterruptUnit;
        private Quavito.Hematology.PublicControls.MRCheckBox cbxReCommAfterCRPCorrect;
        private Quavito.Hematology.PublicControls.MRCheckBox cbxReceivingSampleResultFromLIS;
        private Quavito.Hematology.PublicControls.MRLabel lblResultPort;
        private Quavito.Hematology.PublicControls.MRTextBox txtResultPort;
        private Quavito.Hematology.PublicControls.MRLabel lblCommOccasion;
        private Quavito.Hematology.PublicControls.MRComboBox cmbCommOccasion;
        private Quavito.Hematology.PublicControls.MRLabel lblChromatoGraph;
        private Quavito.Hematology.PublicControls.MRComboBox cmbChromatoGraph;
        private System.Windows.Forms.GroupBox gboxLisOrder;
        private Quavito.Hematology.PublicControls.MRTextBox tbLisOrderStartRackID;
        private Quavito.Hematology.PublicControls.MRCheckBox chkQueryInvalidSample;
        private Quavito.Hematology.PublicControls.MRCheckBox chkUseTubePosForOrder;
        private Quavito.Hematology.PublicControls.MRLabel lblLisOrderStartRackID;
        private Quavito.Hematology.PublicControls.MRLabel lblLisOrderSerialNoDefinition;
        private Quavito.Hematology.PublicControls.MRLabel lblVersion;
        private Quavito.Hematology.PublicControls.MRComboBox cmbAutoCommType;
    }
}
