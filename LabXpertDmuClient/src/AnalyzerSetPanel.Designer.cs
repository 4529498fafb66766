namespace LabXpertDmuClient
{
    partial class AnalyzerSetPanel
    {
        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AnalyzerSetPanel));
            this.dgv = new Quavito.Hematology.PublicControls.GroupDataGridView();
            this.ipAddrCtrl = new Quavito.Hematology.PublicControls.IPAddrCtrl();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.pnlLis = new Quavito.Hematology.PublicControls.MRPanel();
            this.ipAddrCtrlLis = new Quavito.Hematology.PublicControls.IPAddrCtrl();
            this.btnDeleteLis = new Quavito.Hematology.PublicControls.MRButton();
            this.dgvLis = new LabXpertDmuClient.SetupDataGridView();
            this.colNameLis = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colIPLis = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPortLis = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.btnAddLis = new Quavito.Hematology.PublicControls.MRButton();
            this.btnAddSamllLine = new Quavito.Hematology.PublicControls.MRButton();
            this.btnMore = new Quavito.Hematology.PublicControls.MRButton();
            this.btnAddLine = new Quavito.Hematology.PublicControls.MRButton();
            this.btnAddInstrument = new Quavito.Hematology.PublicControls.MRButton();
            this.btnConvert = new Quavito.Hematology.PublicControls.MRButton();
            this.btnSearch = new Quavito.Hematology.PublicControls.MRButton();
            this.btnDelete = new Quavito.Hematology.PublicControls.MRButton();
            this.gBoxAuto = new System.Windows.Forms.GroupBox();
            this.gBoxUser = new System.Windows.Forms.GroupBox();
            this.btnAuthorize = new Quavito.Hematology.PublicControls.MRButton();
            this.dataGridViewImageColumn1 = new System.Windows.Forms.DataGridViewImageColumn();
            this.mrDataGridViewTextBoxColumn1 = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewComboBoxColumn1 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.btnDeleteHemaScanner = new Quavito.Hematology.PublicControls.MRButton();
            this.btnAddHemaScanner = new Quavito.Hematology.PublicControls.MRButton();
            this.gpbConnectHema = new System.Windows.Forms.GroupBox();
            this.setupHemaScanner = new LabXpertDmuClient.SetupDataGridView();
            this.colHemaScannerName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colHemaScannerReceiveDir = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colHeamScannerSendDir = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.rbConnectHema = new Quavito.Hematology.PublicControls.MRRadioButton();
            this.gpbConnectCellaVision = new System.Windows.Forms.GroupBox();
            this.cmbCVEncoding = new Quavito.Hematology.PublicControls.MRComboBox();
            this.gpbCellaVisionOrderSetup = new System.Windows.Forms.GroupBox();
            this.tbCellaVisionWBCCount = new Quavito.Hematology.PublicControls.MRTextBox();
            this.lblCellaVisionWBCCount = new Quavito.Hematology.PublicControls.MRLabel();
            this.cbxCellaVisionPLTMode = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.cbxCellaVisionRBCMode = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.cbxCellaVisionWBCMode = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.tbCellaVisionPort = new Quavito.Hematology.PublicControls.MRTextBox();
            this.lblCVEncoding = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblCellaVisionPort = new Quavito.Hematology.PublicControls.MRLabel();
            this.rbConnectCellaVision = new Quavito.Hematology.PublicControls.MRRadioButton();
            this.btnConnectScanner = new Quavito.Hematology.PublicControls.MRButton();
            this.pnlScanner = new Quavito.Hematology.PublicControls.MRPanel();
            this.groupBoxMove = new System.Windows.Forms.GroupBox();
            this.btnMoveToBottom = new Quavito.Hematology.PublicControls.MRButton();
            this.btnMoveToTop = new Quavito.Hematology.PublicControls.MRButton();
            this.btnMoveDown = new Quavito.Hematology.PublicControls.MRButton();
            this.btnMoveUp = new Quavito.Hematology.PublicControls.MRButton();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSerialNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colIP = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colProtocol = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colAdvance = new System.Windows.Forms.DataGridViewButtonColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).BeginInit();
            this.pnlLis.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvLis)).BeginInit();
            this.gBoxAuto.SuspendLayout();
            this.gBoxUser.SuspendLayout();
            this.gpbConnectHema.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.setupHemaScanner)).BeginInit();
            this.gpbConnectCellaVision.SuspendLayout();
            this.gpbCellaVisionOrderSetup.SuspendLayout();
            this.pnlScanner.SuspendLayout();
            this.groupBoxMove.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgv
            // 
            this.dgv.AllowUserToAddRows = false;
            this.dgv.AllowUserToDeleteRows = false;
            this.dgv.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleVertical;
            this.dgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colName,
            this.colSerialNo,
            this.colIP,
            this.colType,
            this.colProtocol,
            this.colAdvance});
            this.dgv.CrossHeadText = null;
            this.dgv.DisplayGroupLine = true;
            this.dgv.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgv.Identifier = null;
            this.dgv.Location = new System.Drawing.Point(37, 120);
            this.dgv.MultiSelect = false;
            this.dgv.Name = "dgv";
            this.dgv.PageRepeatPrint = false;
            this.dgv.PrintId = null;
            this.dgv.RowHeadersVisible = false;
            this.dgv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv.Size = new System.Drawing.Size(1098, 383);
            this.dgv.TabIndex = 5;
            this.dgv.VirtualModeSortedColumn = null;
            this.dgv.VirtualModeSortOrder = System.Windows.Forms.SortOrder.None;
            // 
            // ipAddrCtrl
            // 
            this.ipAddrCtrl.AllowInternalTab = false;
            this.ipAddrCtrl.AutoHeight = true;
            this.ipAddrCtrl.BackColor = System.Drawing.SystemColors.Window;
            this.ipAddrCtrl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.ipAddrCtrl.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.ipAddrCtrl.Location = new System.Drawing.Point(1038, 3);
            this.ipAddrCtrl.MinimumSize = new System.Drawing.Size(136, 21);
            this.ipAddrCtrl.Name = "ipAddrCtrl";
            this.ipAddrCtrl.ReadOnly = false;
            this.ipAddrCtrl.Size = new System.Drawing.Size(136, 21);
            this.ipAddrCtrl.TabIndex = 5;
            this.ipAddrCtrl.Visible = false;
            // 
            // contextMenu
            // 
            this.contextMenu.Name = "contextMenu";
            this.contextMenu.Size = new System.Drawing.Size(61, 4);
            // 
            // pnlLis
            // 
            this.pnlLis.Controls.Add(this.ipAddrCtrlLis);
            this.pnlLis.Controls.Add(this.btnDeleteLis);
            this.pnlLis.Controls.Add(this.dgvLis);
            this.pnlLis.Controls.Add(this.btnAddLis);
            this.pnlLis.Location = new System.Drawing.Point(21, 605);
            this.pnlLis.Name = "pnlLis";
            this.pnlLis.Size = new System.Drawing.Size(531, 225);
            this.pnlLis.TabIndex = 9;
            this.pnlLis.Visible = false;
            // 
            // ipAddrCtrlLis
            // 
            this.ipAddrCtrlLis.AllowInternalTab = false;
            this.ipAddrCtrlLis.AutoHeight = true;
            this.ipAddrCtrlLis.BackColor = System.Drawing.SystemColors.Window;
            this.ipAddrCtrlLis.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.ipAddrCtrlLis.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.ipAddrCtrlLis.Location = new System.Drawing.Point(352, 16);
            this.ipAddrCtrlLis.MinimumSize = new System.Drawing.Size(136, 21);
            this.ipAddrCtrlLis.Name = "ipAddrCtrlLis";
            this.ipAddrCtrlLis.ReadOnly = false;
            this.ipAddrCtrlLis.Size = new System.Drawing.Size(136, 21);
            this.ipAddrCtrlLis.TabIndex = 6;
            this.ipAddrCtrlLis.Visible = false;
            // 
            // btnDeleteLis
            // 
            this.btnDeleteLis.BackColor = System.Drawing.Color.Transparent;
            this.btnDeleteLis.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnDeleteLis.BackgroundImage")));
            this.btnDeleteLis.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnDeleteLis.ConstHeight = 34;
            this.btnDeleteLis.FlatAppearance.BorderSize = 0;
            this.btnDeleteLis.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnDeleteLis.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnDeleteLis.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnDeleteLis.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDeleteLis.Image = null;
            this.btnDeleteLis.Location = new System.Drawing.Point(176, 8);
            this.btnDeleteLis.Name = "btnDeleteLis";
            this.btnDeleteLis.Size = new System.Drawing.Size(96, 34);
            this.btnDeleteLis.TabIndex = 1;
            this.btnDeleteLis.Text = "#删除";
            this.btnDeleteLis.UseVisualStyleBackColor = false;
            // 
            // dgvLis
            // 
            this.dgvLis.AllowUserToAddRows = false;
            this.dgvLis.AllowUserToDeleteRows = false;
            this.dgvLis.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvLis.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colNameLis,
            this.colIPLis,
            this.colPortLis});
            this.dgvLis.CrossHeadText = null;
            this.dgvLis.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvLis.Identifier = null;
            this.dgvLis.Location = new System.Drawing.Point(16, 54);
            this.dgvLis.MultiSelect = false;
            this.dgvLis.Name = "dgvLis";
            this.dgvLis.PageRepeatPrint = false;
            this.dgvLis.PrintId = null;
            this.dgvLis.RowHeadersVisible = false;
            this.dgvLis.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvLis.Size = new System.Drawing.Size(496, 165);
            this.dgvLis.TabIndex = 2;
            this.dgvLis.VirtualModeSortedColumn = null;
            this.dgvLis.VirtualModeSortOrder = System.Windows.Forms.SortOrder.None;
            // 
            // colNameLis
            // 
            this.colNameLis.HeaderText = "#别名";
            this.colNameLis.Name = "colNameLis";
            this.colNameLis.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colNameLis.Width = 200;
            // 
            // colIPLis
            // 
            this.colIPLis.HeaderText = "#IP";
            this.colIPLis.MinimumWidth = 168;
            this.colIPLis.Name = "colIPLis";
            this.colIPLis.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colIPLis.Width = 168;
            // 
            // colPortLis
            // 
            this.colPortLis.AdvancedProperty.DecimalDigits = 0;
            this.colPortLis.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitalOnly;
            this.colPortLis.AdvancedProperty.Maxvalue = 65535D;
            this.colPortLis.AdvancedProperty.Minvalue = 1D;
            this.colPortLis.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colPortLis.HeaderText = "#端口";
            this.colPortLis.Name = "colPortLis";
            this.colPortLis.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // btnAddLis
            // 
            this.btnAddLis.BackColor = System.Drawing.Color.Transparent;
            this.btnAddLis.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnAddLis.BackgroundImage")));
            this.btnAddLis.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnAddLis.ConstHeight = 34;
            this.btnAddLis.FlatAppearance.BorderSize = 0;
            this.btnAddLis.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnAddLis.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnAddLis.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnAddLis.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddLis.Image = null;
            this.btnAddLis.Location = new System.Drawing.Point(24, 8);
            this.btnAddLis.Name = "btnAddLis";
            this.btnAddLis.Size = new System.Drawing.Size(96, 34);
            this.btnAddLis.TabIndex = 0;
            this.btnAddLis.Text = "#添加";
            this.btnAddLis.UseVisualStyleBackColor = false;
            // 
            // btnAddSamllLine
            // 
            this.btnAddSamllLine.BackColor = System.Drawing.Color.Transparent;
            this.btnAddSamllLine.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnAddSamllLine.BackgroundImage")));
            this.btnAddSamllLine.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnAddSamllLine.ConstHeight = 34;
            this.btnAddSamllLine.FlatAppearance.BorderSize = 0;
            this.btnAddSamllLine.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnAddSamllLine.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnAddSamllLine.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnAddSamllLine.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddSamllLine.Image = null;
            this.btnAddSamllLine.Location = new System.Drawing.Point(208, 31);
            this.btnAddSamllLine.Name = "btnAddSamllLine";
            this.btnAddSamllLine.Size = new System.Drawing.Size(194, 34);
            this.btnAddSamllLine.TabIndex = 10;
            this.btnAddSamllLine.Text = "#新增台式级联";
            this.btnAddSamllLine.UseVisualStyleBackColor = false;
            this.btnAddSamllLine.Visible = false;
            // 
            // btnMore
            // 
            this.btnMore.BackColor = System.Drawing.Color.Transparent;
            this.btnMore.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMore.BackgroundImage")));
            this.btnMore.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnMore.ConstHeight = 34;
            this.btnMore.FlatAppearance.BorderSize = 0;
            this.btnMore.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnMore.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnMore.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnMore.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMore.Image = null;
            this.btnMore.Location = new System.Drawing.Point(45, 549);
            this.btnMore.Name = "btnMore";
            this.btnMore.Size = new System.Drawing.Size(345, 34);
            this.btnMore.TabIndex = 6;
            this.btnMore.Text = "#连接6800/6900单机";
            this.btnMore.UseVisualStyleBackColor = false;
            this.btnMore.Visible = false;
            // 
            // btnAddLine
            // 
            this.btnAddLine.BackColor = System.Drawing.Color.Transparent;
            this.btnAddLine.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnAddLine.BackgroundImage")));
            this.btnAddLine.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnAddLine.ConstHeight = 34;
            this.btnAddLine.FlatAppearance.BorderSize = 0;
            this.btnAddLine.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnAddLine.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnAddLine.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnAddLine.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddLine.Image = null;
            this.btnAddLine.Location = new System.Drawing.Point(676, 30);
            this.btnAddLine.Name = "btnAddLine";
            this.btnAddLine.Size = new System.Drawing.Size(178, 34);
            this.btnAddLine.TabIndex = 1;
            this.btnAddLine.Text = "#新增流水线";
            this.btnAddLine.UseVisualStyleBackColor = false;
            this.btnAddLine.Visible = false;
            // 
            // btnAddInstrument
            // 
            this.btnAddInstrument.BackColor = System.Drawing.Color.Transparent;
            this.btnAddInstrument.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnAddInstrument.BackgroundImage")));
            this.btnAddInstrument.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnAddInstrument.ConstHeight = 34;
            this.btnAddInstrument.FlatAppearance.BorderSize = 0;
            this.btnAddInstrument.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnAddInstrument.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnAddInstrument.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnAddInstrument.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddInstrument.Image = null;
            this.btnAddInstrument.Location = new System.Drawing.Point(8, 31);
            this.btnAddInstrument.Name = "btnAddInstrument";
            this.btnAddInstrument.Size = new System.Drawing.Size(178, 34);
            this.btnAddInstrument.TabIndex = 2;
            this.btnAddInstrument.Text = "#新增仪器";
            this.btnAddInstrument.UseVisualStyleBackColor = false;
            // 
            // btnConvert
            // 
            this.btnConvert.BackColor = System.Drawing.Color.Transparent;
            this.btnConvert.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnConvert.BackgroundImage")));
            this.btnConvert.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnConvert.ConstHeight = 34;
            this.btnConvert.FlatAppearance.BorderSize = 0;
            this.btnConvert.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnConvert.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnConvert.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnConvert.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnConvert.Image = null;
            this.btnConvert.Location = new System.Drawing.Point(374, 31);
            this.btnConvert.Name = "btnConvert";
            this.btnConvert.Size = new System.Drawing.Size(195, 34);
            this.btnConvert.TabIndex = 3;
            this.btnConvert.Text = "#转换成单机";
            this.btnConvert.UseVisualStyleBackColor = false;
            this.btnConvert.Visible = false;
            // 
            // btnSearch
            // 
            this.btnSearch.BackColor = System.Drawing.Color.Transparent;
            this.btnSearch.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSearch.BackgroundImage")));
            this.btnSearch.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnSearch.ConstHeight = 34;
            this.btnSearch.FlatAppearance.BorderSize = 0;
            this.btnSearch.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnSearch.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSearch.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnSearch.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSearch.Image = null;
            this.btnSearch.Location = new System.Drawing.Point(8, 31);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(194, 34);
            this.btnSearch.TabIndex = 0;
            this.btnSearch.Text = "#自动探测";
            this.btnSearch.UseVisualStyleBackColor = false;
            // 
            // btnDelete
            // 
            this.btnDelete.BackColor = System.Drawing.Color.Transparent;
            this.btnDelete.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnDelete.BackgroundImage")));
            this.btnDelete.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnDelete.ConstHeight = 34;
            this.btnDelete.Enabled = false;
            this.btnDelete.FlatAppearance.BorderSize = 0;
            this.btnDelete.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnDelete.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnDelete.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDelete.Image = null;
            this.btnDelete.Location = new System.Drawing.Point(192, 30);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(96, 34);
            this.btnDelete.TabIndex = 4;
            this.btnDelete.Text = "#删除";
            this.btnDelete.UseVisualStyleBackColor = false;
            // 
            // gBoxAuto
            // 
            this.gBoxAuto.Controls.Add(this.btnSearch);
            this.gBoxAuto.Controls.Add(this.btnAddSamllLine);
            this.gBoxAuto.Location = new System.Drawing.Point(1193, 30);
            this.gBoxAuto.Name = "gBoxAuto";
            this.gBoxAuto.Size = new System.Drawing.Size(211, 77);
            this.gBoxAuto.TabIndex = 11;
            this.gBoxAuto.TabStop = false;
            this.gBoxAuto.Text = "#自动设置";
            this.gBoxAuto.Visible = false;
            // 
            // gBoxUser
            // 
            this.gBoxUser.Controls.Add(this.btnAddLine);
            this.gBoxUser.Controls.Add(this.btnAddInstrument);
            this.gBoxUser.Controls.Add(this.btnConvert);
            this.gBoxUser.Controls.Add(this.btnDelete);
            this.gBoxUser.Location = new System.Drawing.Point(37, 30);
            this.gBoxUser.Name = "gBoxUser";
            this.gBoxUser.Size = new System.Drawing.Size(1098, 77);
            this.gBoxUser.TabIndex = 12;
            this.gBoxUser.TabStop = false;
            this.gBoxUser.Text = "#手工调整";
            // 
            // btnAuthorize
            // 
            this.btnAuthorize.BackColor = System.Drawing.Color.Transparent;
            this.btnAuthorize.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnAuthorize.BackgroundImage")));
            this.btnAuthorize.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnAuthorize.ConstHeight = 34;
            this.btnAuthorize.FlatAppearance.BorderSize = 0;
            this.btnAuthorize.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnAuthorize.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnAuthorize.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnAuthorize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAuthorize.Image = null;
            this.btnAuthorize.Location = new System.Drawing.Point(45, 509);
            this.btnAuthorize.Name = "btnAuthorize";
            this.btnAuthorize.Size = new System.Drawing.Size(194, 34);
            this.btnAuthorize.TabIndex = 13;
            this.btnAuthorize.Text = "#自动授权";
            this.btnAuthorize.UseVisualStyleBackColor = false;
            this.btnAuthorize.Visible = false;
            // 
            // dataGridViewImageColumn1
            // 
            this.dataGridViewImageColumn1.HeaderText = "";
            this.dataGridViewImageColumn1.Name = "dataGridViewImageColumn1";
            this.dataGridViewImageColumn1.ReadOnly = true;
            this.dataGridViewImageColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewImageColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.dataGridViewImageColumn1.Width = 50;
            // 
            // mrDataGridViewTextBoxColumn1
            // 
            this.mrDataGridViewTextBoxColumn1.HeaderText = "";
            this.mrDataGridViewTextBoxColumn1.Name = "mrDataGridViewTextBoxColumn1";
            this.mrDataGridViewTextBoxColumn1.ReadOnly = true;
            this.mrDataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.HeaderText = "#名称";
            this.dataGridViewTextBoxColumn1.MaxInputLength = 32;
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.dataGridViewTextBoxColumn1.Width = 200;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.HeaderText = "#序列号";
            this.dataGridViewTextBoxColumn2.MaxInputLength = 32;
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.dataGridViewTextBoxColumn2.Width = 150;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.HeaderText = "#IP";
            this.dataGridViewTextBoxColumn3.MinimumWidth = 168;
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTextBoxColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.dataGridViewTextBoxColumn3.Width = 168;
            // 
            // dataGridViewComboBoxColumn1
            // 
            this.dataGridViewComboBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewComboBoxColumn1.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            this.dataGridViewComboBoxColumn1.HeaderText = "#类型";
            this.dataGridViewComboBoxColumn1.Name = "dataGridViewComboBoxColumn1";
            this.dataGridViewComboBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewComboBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // btnDeleteHemaScanner
            // 
            this.btnDeleteHemaScanner.BackColor = System.Drawing.Color.Transparent;
            this.btnDeleteHemaScanner.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnDeleteHemaScanner.BackgroundImage")));
            this.btnDeleteHemaScanner.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnDeleteHemaScanner.ConstHeight = 34;
            this.btnDeleteHemaScanner.FlatAppearance.BorderSize = 0;
            this.btnDeleteHemaScanner.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnDeleteHemaScanner.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnDeleteHemaScanner.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnDeleteHemaScanner.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDeleteHemaScanner.Image = null;
            this.btnDeleteHemaScanner.Location = new System.Drawing.Point(187, 27);
            this.btnDeleteHemaScanner.Name = "btnDeleteHemaScanner";
            this.btnDeleteHemaScanner.Size = new System.Drawing.Size(96, 34);
            this.btnDeleteHemaScanner.TabIndex = 1;
            this.btnDeleteHemaScanner.Text = "#删除";
            this.btnDeleteHemaScanner.UseVisualStyleBackColor = false;
            // 
            // btnAddHemaScanner
            // 
            this.btnAddHemaScanner.BackColor = System.Drawing.Color.Transparent;
            this.btnAddHemaScanner.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnAddHemaScanner.BackgroundImage")));
            this.btnAddHemaScanner.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnAddHemaScanner.ConstHeight = 34;
            this.btnAddHemaScanner.FlatAppearance.BorderSize = 0;
            this.btnAddHemaScanner.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnAddHemaScanner.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnAddHemaScanner.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnAddHemaScanner.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddHemaScanner.Image = null;
            this.btnAddHemaScanner.Location = new System.Drawing.Point(37, 27);
            this.btnAddHemaScanner.Name = "btnAddHemaScanner";
            this.btnAddHemaScanner.Size = new System.Drawing.Size(96, 34);
            this.btnAddHemaScanner.TabIndex = 0;
            this.btnAddHemaScanner.Text = "#添加";
            this.btnAddHemaScanner.UseVisualStyleBackColor = false;
            // 
            // gpbConnectHema
            // 
            this.gpbConnectHema.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gpbConnectHema.Controls.Add(this.setupHemaScanner);
            this.gpbConnectHema.Controls.Add(this.btnAddHemaScanner);
            this.gpbConnectHema.Controls.Add(this.btnDeleteHemaScanner);
            this.gpbConnectHema.Location = new System.Drawing.Point(27, 8);
            this.gpbConnectHema.Name = "gpbConnectHema";
            this.gpbConnectHema.Size = new System.Drawing.Size(518, 236);
            this.gpbConnectHema.TabIndex = 16;
            this.gpbConnectHema.TabStop = false;
            // 
            // setupHemaScanner
            // 
            this.setupHemaScanner.AllowUserToAddRows = false;
            this.setupHemaScanner.AllowUserToDeleteRows = false;
            this.setupHemaScanner.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.setupHemaScanner.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colHemaScannerName,
            this.colHemaScannerReceiveDir,
            this.colHeamScannerSendDir});
            this.setupHemaScanner.CrossHeadText = null;
            this.setupHemaScanner.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.setupHemaScanner.Identifier = null;
            this.setupHemaScanner.Location = new System.Drawing.Point(27, 73);
            this.setupHemaScanner.MultiSelect = false;
            this.setupHemaScanner.Name = "setupHemaScanner";
            this.setupHemaScanner.PageRepeatPrint = false;
            this.setupHemaScanner.PrintId = null;
            this.setupHemaScanner.RowHeadersVisible = false;
            this.setupHemaScanner.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.setupHemaScanner.Size = new System.Drawing.Size(462, 157);
            this.setupHemaScanner.TabIndex = 2;
            this.setupHemaScanner.VirtualModeSortedColumn = null;
            this.setupHemaScanner.VirtualModeSortOrder = System.Windows.Forms.SortOrder.None;
            // 
            // colHemaScannerName
            // 
            this.colHemaScannerName.HeaderText = "#名称";
            this.colHemaScannerName.MaxInputLength = 32;
            this.colHemaScannerName.Name = "colHemaScannerName";
            this.colHemaScannerName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colHemaScannerName.Width = 151;
            // 
            // colHemaScannerReceiveDir
            // 
            this.colHemaScannerReceiveDir.HeaderText = "#接收文件夹";
            this.colHemaScannerReceiveDir.MaxInputLength = 50;
            this.colHemaScannerReceiveDir.Name = "colHemaScannerReceiveDir";
            this.colHemaScannerReceiveDir.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colHemaScannerReceiveDir.Width = 154;
            // 
            // colHeamScannerSendDir
            // 
            this.colHeamScannerSendDir.HeaderText = "#发送文件夹";
            this.colHeamScannerSendDir.MaxInputLength = 50;
            this.colHeamScannerSendDir.Name = "colHeamScannerSendDir";
            this.colHeamScannerSendDir.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colHeamScannerSendDir.Width = 154;
            // 
            // rbConnectHema
            // 
            this.rbConnectHema.AutoSize = true;
            this.rbConnectHema.Image = null;
            this.rbConnectHema.Location = new System.Drawing.Point(32, 7);
            this.rbConnectHema.Name = "rbConnectHema";
            this.rbConnectHema.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.rbConnectHema.Size = new System.Drawing.Size(163, 16);
            this.rbConnectHema.TabIndex = 17;
            this.rbConnectHema.TabStop = true;
            this.rbConnectHema.Text = "#连接Hema Vision阅片机";
            this.rbConnectHema.UseVisualStyleBackColor = true;
            this.rbConnectHema.CheckedChanged += new System.EventHandler(this.OnConnectScannerChanged);
            // 
            // gpbConnectCellaVision
            // 
            this.gpbConnectCellaVision.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gpbConnectCellaVision.Controls.Add(this.cmbCVEncoding);
            this.gpbConnectCellaVision.Controls.Add(this.gpbCellaVisionOrderSetup);
            this.gpbConnectCellaVision.Controls.Add(this.tbCellaVisionPort);
            this.gpbConnectCellaVision.Controls.Add(this.lblCVEncoding);
            this.gpbConnectCellaVision.Controls.Add(this.lblCellaVisionPort);
            this.gpbConnectCellaVision.Location = new System.Drawing.Point(567, 9);
            this.gpbConnectCellaVision.Name = "gpbConnectCellaVision";
            this.gpbConnectCellaVision.Size = new System.Drawing.Size(518, 235);
            this.gpbConnectCellaVision.TabIndex = 17;
            this.gpbConnectCellaVision.TabStop = false;
            // 
            // cmbCVEncoding
            // 
            this.cmbCVEncoding.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cmbCVEncoding.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cmbCVEncoding.AdvancedProperty.DeselectOnFontChanged = true;
            this.cmbCVEncoding.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cmbCVEncoding.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cmbCVEncoding.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cmbCVEncoding.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cmbCVEncoding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCVEncoding.FormattingEnabled = true;
            this.cmbCVEncoding.Location = new System.Drawing.Point(140, 69);
            this.cmbCVEncoding.Name = "cmbCVEncoding";
            this.cmbCVEncoding.ReadOnly = false;
            this.cmbCVEncoding.Size = new System.Drawing.Size(279, 20);
            this.cmbCVEncoding.TabIndex = 3;
            this.cmbCVEncoding.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.OnCmbCellaVisionEncodingFormat);
            // 
            // gpbCellaVisionOrderSetup
            // 
            this.gpbCellaVisionOrderSetup.Controls.Add(this.tbCellaVisionWBCCount);
            this.gpbCellaVisionOrderSetup.Controls.Add(this.lblCellaVisionWBCCount);
            this.gpbCellaVisionOrderSetup.Controls.Add(this.cbxCellaVisionPLTMode);
            this.gpbCellaVisionOrderSetup.Controls.Add(this.cbxCellaVisionRBCMode);
            this.gpbCellaVisionOrderSetup.Controls.Add(this.cbxCellaVisionWBCMode);
            this.gpbCellaVisionOrderSetup.Location = new System.Drawing.Point(22, 104);
            this.gpbCellaVisionOrderSetup.Name = "gpbCellaVisionOrderSetup";
            this.gpbCellaVisionOrderSetup.Size = new System.Drawing.Size(474, 125);
            this.gpbCellaVisionOrderSetup.TabIndex = 2;
            this.gpbCellaVisionOrderSetup.TabStop = false;
            this.gpbCellaVisionOrderSetup.Text = "#订单设置";
            // 
            // tbCellaVisionWBCCount
            // 
            this.tbCellaVisionWBCCount.AdvancedProperty.AllowInputChars = new char[0];
            this.tbCellaVisionWBCCount.AdvancedProperty.DecimalDigits = 0;
            this.tbCellaVisionWBCCount.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitalOnly;
            this.tbCellaVisionWBCCount.AdvancedProperty.Maxvalue = 500D;
            this.tbCellaVisionWBCCount.AdvancedProperty.Minvalue = 1D;
            this.tbCellaVisionWBCCount.Identifier = null;
            this.tbCellaVisionWBCCount.Location = new System.Drawing.Point(387, 24);
            this.tbCellaVisionWBCCount.Name = "tbCellaVisionWBCCount";
            this.tbCellaVisionWBCCount.PageRepeatPrint = false;
            this.tbCellaVisionWBCCount.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tbCellaVisionWBCCount.PrintId = null;
            this.tbCellaVisionWBCCount.Size = new System.Drawing.Size(58, 21);
            this.tbCellaVisionWBCCount.TabIndex = 4;
            // 
            // lblCellaVisionWBCCount
            // 
            this.lblCellaVisionWBCCount.AutoSize = true;
            this.lblCellaVisionWBCCount.Identifier = null;
            this.lblCellaVisionWBCCount.Image = null;
            this.lblCellaVisionWBCCount.Location = new System.Drawing.Point(159, 30);
            this.lblCellaVisionWBCCount.Name = "lblCellaVisionWBCCount";
            this.lblCellaVisionWBCCount.PageRepeatPrint = false;
            this.lblCellaVisionWBCCount.PrintId = null;
            this.lblCellaVisionWBCCount.Size = new System.Drawing.Size(71, 12);
            this.lblCellaVisionWBCCount.TabIndex = 3;
            this.lblCellaVisionWBCCount.Text = "#白细胞计数";
            this.lblCellaVisionWBCCount.UseMnemonic = false;
            // 
            // cbxCellaVisionPLTMode
            // 
            this.cbxCellaVisionPLTMode.AutoSize = true;
            this.cbxCellaVisionPLTMode.Image = null;
            this.cbxCellaVisionPLTMode.Location = new System.Drawing.Point(29, 93);
            this.cbxCellaVisionPLTMode.Name = "cbxCellaVisionPLTMode";
            this.cbxCellaVisionPLTMode.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.cbxCellaVisionPLTMode.Size = new System.Drawing.Size(50, 16);
            this.cbxCellaVisionPLTMode.TabIndex = 2;
            this.cbxCellaVisionPLTMode.Text = "PLT";
            this.cbxCellaVisionPLTMode.UseVisualStyleBackColor = true;
            this.cbxCellaVisionPLTMode.CheckedChanged += new System.EventHandler(this.OnCellaVisionModeChanged);
            // 
            // cbxCellaVisionRBCMode
            // 
            this.cbxCellaVisionRBCMode.AutoSize = true;
            this.cbxCellaVisionRBCMode.Image = null;
            this.cbxCellaVisionRBCMode.Location = new System.Drawing.Point(29, 60);
            this.cbxCellaVisionRBCMode.Name = "cbxCellaVisionRBCMode";
            this.cbxCellaVisionRBCMode.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.cbxCellaVisionRBCMode.Size = new System.Drawing.Size(50, 16);
            this.cbxCellaVisionRBCMode.TabIndex = 1;
            this.cbxCellaVisionRBCMode.Text = "RBC";
            this.cbxCellaVisionRBCMode.UseVisualStyleBackColor = true;
            this.cbxCellaVisionRBCMode.CheckedChanged += new System.EventHandler(this.OnCellaVisionModeChanged);
            // 
            // cbxCellaVisionWBCMode
            // 
            this.cbxCellaVisionWBCMode.AutoSize = true;
            this.cbxCellaVisionWBCMode.Image = null;
            this.cbxCellaVisionWBCMode.Location = new System.Drawing.Point(29, 26);
            this.cbxCellaVisionWBCMode.Name = "cbxCellaVisionWBCMode";
            this.cbxCellaVisionWBCMode.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.cbxCellaVisionWBCMode.Size = new System.Drawing.Size(50, 16);
            this.cbxCellaVisionWBCMode.TabIndex = 0;
            this.cbxCellaVisionWBCMode.Text = "WBC";
            this.cbxCellaVisionWBCMode.UseVisualStyleBackColor = true;
            this.cbxCellaVisionWBCMode.CheckedChanged += new System.EventHandler(this.OnCellaVisionModeChanged);
            // 
            // tbCellaVisionPort
            // 
            this.tbCellaVisionPort.AdvancedProperty.AllowInputChars = new char[0];
            this.tbCellaVisionPort.AdvancedProperty.DecimalDigits = 0;
            this.tbCellaVisionPort.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitalOnly;
            this.tbCellaVisionPort.AdvancedProperty.Maxvalue = 99999D;
            this.tbCellaVisionPort.AdvancedProperty.Minvalue = 1D;
            this.tbCellaVisionPort.Identifier = null;
            this.tbCellaVisionPort.Location = new System.Drawing.Point(140, 32);
            this.tbCellaVisionPort.Name = "tbCellaVisionPort";
            this.tbCellaVisionPort.PageRepeatPrint = false;
            this.tbCellaVisionPort.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tbCellaVisionPort.PrintId = null;
            this.tbCellaVisionPort.Size = new System.Drawing.Size(58, 21);
            this.tbCellaVisionPort.TabIndex = 1;
            // 
            // lblCVEncoding
            // 
            this.lblCVEncoding.AutoSize = true;
            this.lblCVEncoding.Identifier = null;
            this.lblCVEncoding.Image = null;
            this.lblCVEncoding.Location = new System.Drawing.Point(20, 72);
            this.lblCVEncoding.Name = "lblCVEncoding";
            this.lblCVEncoding.PageRepeatPrint = false;
            this.lblCVEncoding.PrintId = null;
            this.lblCVEncoding.Size = new System.Drawing.Size(35, 12);
            this.lblCVEncoding.TabIndex = 0;
            this.lblCVEncoding.Text = "#编码";
            this.lblCVEncoding.UseMnemonic = false;
            // 
            // lblCellaVisionPort
            // 
            this.lblCellaVisionPort.AutoSize = true;
            this.lblCellaVisionPort.Identifier = null;
            this.lblCellaVisionPort.Image = null;
            this.lblCellaVisionPort.Location = new System.Drawing.Point(20, 35);
            this.lblCellaVisionPort.Name = "lblCellaVisionPort";
            this.lblCellaVisionPort.PageRepeatPrint = false;
            this.lblCellaVisionPort.PrintId = null;
            this.lblCellaVisionPort.Size = new System.Drawing.Size(35, 12);
            this.lblCellaVisionPort.TabIndex = 0;
            this.lblCellaVisionPort.Text = "#端口";
            this.lblCellaVisionPort.UseMnemonic = false;
            // 
            // rbConnectCellaVision
            // 
            this.rbConnectCellaVision.AutoSize = true;
            this.rbConnectCellaVision.Image = null;
            this.rbConnectCellaVision.Location = new System.Drawing.Point(573, 8);
            this.rbConnectCellaVision.Name = "rbConnectCellaVision";
            this.rbConnectCellaVision.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.rbConnectCellaVision.Size = new System.Drawing.Size(163, 16);
            this.rbConnectCellaVision.TabIndex = 3;
            this.rbConnectCellaVision.TabStop = true;
            this.rbConnectCellaVision.Text = "#连接CellaVision阅片机";
            this.rbConnectCellaVision.UseVisualStyleBackColor = true;
            this.rbConnectCellaVision.CheckedChanged += new System.EventHandler(this.OnConnectScannerChanged);
            // 
            // btnConnectScanner
            // 
            this.btnConnectScanner.BackColor = System.Drawing.Color.Transparent;
            this.btnConnectScanner.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnConnectScanner.BackgroundImage")));
            this.btnConnectScanner.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnConnectScanner.ConstHeight = 34;
            this.btnConnectScanner.FlatAppearance.BorderSize = 0;
            this.btnConnectScanner.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnConnectScanner.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnConnectScanner.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnConnectScanner.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnConnectScanner.Image = null;
            this.btnConnectScanner.Location = new System.Drawing.Point(759, 549);
            this.btnConnectScanner.Name = "btnConnectScanner";
            this.btnConnectScanner.Size = new System.Drawing.Size(376, 34);
            this.btnConnectScanner.TabIndex = 18;
            this.btnConnectScanner.Text = "#连接阅片机";
            this.btnConnectScanner.UseVisualStyleBackColor = false;
            this.btnConnectScanner.Visible = false;
            // 
            // pnlScanner
            // 
            this.pnlScanner.Controls.Add(this.rbConnectCellaVision);
            this.pnlScanner.Controls.Add(this.gpbConnectCellaVision);
            this.pnlScanner.Controls.Add(this.rbConnectHema);
            this.pnlScanner.Controls.Add(this.gpbConnectHema);
            this.pnlScanner.Location = new System.Drawing.Point(604, 583);
            this.pnlScanner.Name = "pnlScanner";
            this.pnlScanner.Size = new System.Drawing.Size(1088, 247);
            this.pnlScanner.TabIndex = 19;
            this.pnlScanner.Visible = false;
            // 
            // groupBoxMove
            // 
            this.groupBoxMove.Controls.Add(this.btnMoveToBottom);
            this.groupBoxMove.Controls.Add(this.btnMoveToTop);
            this.groupBoxMove.Controls.Add(this.btnMoveDown);
            this.groupBoxMove.Controls.Add(this.btnMoveUp);
            this.groupBoxMove.Location = new System.Drawing.Point(1141, 154);
            this.groupBoxMove.Name = "groupBoxMove";
            this.groupBoxMove.Size = new System.Drawing.Size(143, 272);
            this.groupBoxMove.TabIndex = 12;
            this.groupBoxMove.TabStop = false;
            this.groupBoxMove.Text = "#排序调整";
            // 
            // btnMoveToBottom
            // 
            this.btnMoveToBottom.BackColor = System.Drawing.Color.Transparent;
            this.btnMoveToBottom.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMoveToBottom.BackgroundImage")));
            this.btnMoveToBottom.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnMoveToBottom.ConstHeight = 34;
            this.btnMoveToBottom.FlatAppearance.BorderSize = 0;
            this.btnMoveToBottom.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnMoveToBottom.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnMoveToBottom.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnMoveToBottom.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMoveToBottom.Image = null;
            this.btnMoveToBottom.Location = new System.Drawing.Point(8, 206);
            this.btnMoveToBottom.Name = "btnMoveToBottom";
            this.btnMoveToBottom.Size = new System.Drawing.Size(129, 34);
            this.btnMoveToBottom.TabIndex = 1;
            this.btnMoveToBottom.Text = "#Bottom";
            this.btnMoveToBottom.UseVisualStyleBackColor = false;
            this.btnMoveToBottom.Click += new System.EventHandler(this.btnMoveToBottom_Click);
            // 
            // btnMoveToTop
            // 
            this.btnMoveToTop.BackColor = System.Drawing.Color.Transparent;
            this.btnMoveToTop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMoveToTop.BackgroundImage")));
            this.btnMoveToTop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnMoveToTop.ConstHeight = 34;
            this.btnMoveToTop.FlatAppearance.BorderSize = 0;
            this.btnMoveToTop.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnMoveToTop.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnMoveToTop.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnMoveToTop.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMoveToTop.Image = null;
            this.btnMoveToTop.Location = new System.Drawing.Point(8, 51);
            this.btnMoveToTop.Name = "btnMoveToTop";
            this.btnMoveToTop.Size = new System.Drawing.Size(129, 34);
            this.btnMoveToTop.TabIndex = 2;
            this.btnMoveToTop.Text = "#Top";
            this.btnMoveToTop.UseVisualStyleBackColor = false;
            this.btnMoveToTop.Click += new System.EventHandler(this.btnMoveToTop_Click);
            // 
            // btnMoveDown
            // 
            this.btnMoveDown.BackColor = System.Drawing.Color.Transparent;
            this.btnMoveDown.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMoveDown.BackgroundImage")));
            this.btnMoveDown.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnMoveDown.ConstHeight = 34;
            this.btnMoveDown.FlatAppearance.BorderSize = 0;
            this.btnMoveDown.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnMoveDown.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnMoveDown.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnMoveDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMoveDown.Image = null;
            this.btnMoveDown.Location = new System.Drawing.Point(8, 155);
            this.btnMoveDown.Name = "btnMoveDown";
            this.btnMoveDown.Size = new System.Drawing.Size(129, 34);
            this.btnMoveDown.TabIndex = 3;
            this.btnMoveDown.Text = "#Down";
            this.btnMoveDown.UseVisualStyleBackColor = false;
            this.btnMoveDown.Click += new System.EventHandler(this.btnMoveDown_Click);
            // 
            // btnMoveUp
            // 
            this.btnMoveUp.BackColor = System.Drawing.Color.Transparent;
            this.btnMoveUp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMoveUp.BackgroundImage")));
            this.btnMoveUp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnMoveUp.ConstHeight = 34;
            this.btnMoveUp.FlatAppearance.BorderSize = 0;
            this.btnMoveUp.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnMoveUp.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnMoveUp.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnMoveUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMoveUp.Image = null;
            this.btnMoveUp.Location = new System.Drawing.Point(8, 103);
            this.btnMoveUp.Name = "btnMoveUp";
            this.btnMoveUp.Size = new System.Drawing.Size(129, 34);
            this.btnMoveUp.TabIndex = 4;
            this.btnMoveUp.Text = "#Up";
            this.btnMoveUp.UseVisualStyleBackColor = false;
            this.btnMoveUp.Click += new System.EventHandler(this.btnMoveUp_Click);
            // 
            // colName
            // 
            this.colName.HeaderText = "#名称";
            this.colName.MaxInputLength = 32;
            this.colName.Name = "colName";
            this.colName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.colName.Width = 230;
            // 
            // colSerialNo
            // 
            this.colSerialNo.HeaderText = "#序列号";
            this.colSerialNo.MaxInputLength = 32;
            this.colSerialNo.Name = "colSerialNo";
            this.colSerialNo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.colSerialNo.Width = 180;
            // 
            // colIP
            // 
            this.colIP.HeaderText = "#IP";
            this.colIP.MinimumWidth = 198;
            this.colIP.Name = "colIP";
            this.colIP.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colIP.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.colIP.Width = 198;
            // 
            // colType
            // 
            this.colType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colType.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            this.colType.HeaderText = "#类型";
            this.colType.Name = "colType";
            this.colType.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // colProtocol
            // 
            this.colProtocol.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colProtocol.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            this.colProtocol.HeaderText = "#协议";
            this.colProtocol.Name = "colProtocol";
            this.colProtocol.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // colAdvance
            // 
            this.colAdvance.HeaderText = "#高级设置";
            this.colAdvance.Name = "colAdvance";
            this.colAdvance.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.colAdvance.Visible = false;
            // 
            // AnalyzerSetPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.pnlScanner);
            this.Controls.Add(this.btnConnectScanner);
            this.Controls.Add(this.btnAuthorize);
            this.Controls.Add(this.groupBoxMove);
            this.Controls.Add(this.gBoxUser);
            this.Controls.Add(this.gBoxAuto);
            this.Controls.Add(this.btnMore);
            this.Controls.Add(this.dgv);
            this.Controls.Add(this.pnlLis);
            this.Controls.Add(this.ipAddrCtrl);
            this.Name = "AnalyzerSetPanel";
            this.Size = new System.Drawing.Size(1789, 852);
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).EndInit();
            this.pnlLis.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvLis)).EndInit();
            this.gBoxAuto.ResumeLayout(false);
            this.gBoxUser.ResumeLayout(false);
            this.gpbConnectHema.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.setupHemaScanner)).EndInit();
            this.gpbConnectCellaVision.ResumeLayout(false);
            this.gpbConnectCellaVision.PerformLayout();
            this.gpbCellaVisionOrderSetup.ResumeLayout(false);
            this.gpbCellaVisionOrderSetup.PerformLayout();
            this.pnlScanner.ResumeLayout(false);
            this.pnlScanner.PerformLayout();
            this.groupBoxMove.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
