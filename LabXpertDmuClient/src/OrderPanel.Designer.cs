namespace LabXpertDmuClient
{
    partial class OrderPanel
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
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

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OrderPanel));
            this.modulePanel = new Quavito.Hematology.PublicControls.MRPanel();
            this.flowLayoutPanelSetup = new System.Windows.Forms.FlowLayoutPanel();
            this.lblDisplayDay = new Quavito.Hematology.PublicControls.MRLabel();
            this.cmbDaysToDisplayWorklist = new Quavito.Hematology.PublicControls.MRComboBox();
            this.lblInstrumentName = new Quavito.Hematology.PublicControls.MRLabel();
            this.cmbInstrument = new Quavito.Hematology.PublicControls.MRComboBox();
            this.panelTop = new System.Windows.Forms.Panel();
            this.flowLayoutPanelButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.btnSave = new MRPlainButton();
            this.btnRedo = new MRPlainButton();
            this.btnClearAll = new MRPlainButton();
            this.btnDelete = new MRPlainButton();
            this.btnAdd = new MRPlainButton();
            this.btnBatchAdd = new MRPlainButton();
            this.btnPaste = new MRPlainButton();
            this.btnCopy = new MRPlainButton();
            this.lxmTube = new LabXpertMenuItem();
            this.lxmRack = new LabXpertMenuItem();
            this.flowLayoutPanelSetup.SuspendLayout();
            this.panelTop.SuspendLayout();
            this.flowLayoutPanelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // modulePanel
            // 
            this.modulePanel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.modulePanel.BackColor = System.Drawing.Color.White;
            this.modulePanel.Location = new System.Drawing.Point(6, 114);
            this.modulePanel.Name = "modulePanel";
            this.modulePanel.Size = new System.Drawing.Size(1340, 594);
            this.modulePanel.TabIndex = 15;
            // 
            // flowLayoutPanelSetup
            // 
            this.flowLayoutPanelSetup.AutoSize = true;
            this.flowLayoutPanelSetup.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanelSetup.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanelSetup.Controls.Add(this.lblDisplayDay);
            this.flowLayoutPanelSetup.Controls.Add(this.cmbDaysToDisplayWorklist);
            this.flowLayoutPanelSetup.Controls.Add(this.lblInstrumentName);
            this.flowLayoutPanelSetup.Controls.Add(this.cmbInstrument);
            this.flowLayoutPanelSetup.Dock = System.Windows.Forms.DockStyle.Left;
            this.flowLayoutPanelSetup.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanelSetup.Name = "flowLayoutPanelSetup";
            this.flowLayoutPanelSetup.Padding = new System.Windows.Forms.Padding(5, 8, 0, 0);
            this.flowLayoutPanelSetup.Size = new System.Drawing.Size(407, 108);
            this.flowLayoutPanelSetup.TabIndex = 0;
            this.flowLayoutPanelSetup.WrapContents = false;
            // 
            // lblDisplayDay
            // 
            this.lblDisplayDay.AutoSize = true;
            this.lblDisplayDay.ForeColor = System.Drawing.Color.White;
            this.lblDisplayDay.Identifier = null;
            this.lblDisplayDay.Image = null;
            this.lblDisplayDay.Location = new System.Drawing.Point(25, 18);
            this.lblDisplayDay.Margin = new System.Windows.Forms.Padding(20, 10, 3, 0);
            this.lblDisplayDay.Name = "lblDisplayDay";
            this.lblDisplayDay.PageRepeatPrint = false;
            this.lblDisplayDay.PrintId = null;
            this.lblDisplayDay.Size = new System.Drawing.Size(95, 12);
            this.lblDisplayDay.TabIndex = 20;
            this.lblDisplayDay.Text = "#工作单显示天数";
            this.lblDisplayDay.UseMnemonic = false;
            // 
            // cmbDaysToDisplayWorklist
            // 
            this.cmbDaysToDisplayWorklist.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cmbDaysToDisplayWorklist.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cmbDaysToDisplayWorklist.AdvancedProperty.DeselectOnFontChanged = true;
            this.cmbDaysToDisplayWorklist.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cmbDaysToDisplayWorklist.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cmbDaysToDisplayWorklist.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cmbDaysToDisplayWorklist.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cmbDaysToDisplayWorklist.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cmbDaysToDisplayWorklist.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDaysToDisplayWorklist.FormattingEnabled = true;
            this.cmbDaysToDisplayWorklist.ItemHeight = 26;
            this.cmbDaysToDisplayWorklist.Location = new System.Drawing.Point(126, 11);
            this.cmbDaysToDisplayWorklist.Name = "cmbDaysToDisplayWorklist";
            this.cmbDaysToDisplayWorklist.ReadOnly = false;
            this.cmbDaysToDisplayWorklist.Size = new System.Drawing.Size(58, 32);
            this.cmbDaysToDisplayWorklist.TabIndex = 20;
            this.cmbDaysToDisplayWorklist.SelectedIndexChanging += new System.EventHandler<System.ComponentModel.CancelEventArgs>(this.cmbDaysToDisplayWorklist_SelectedIndexChanging);
            this.cmbDaysToDisplayWorklist.SelectedIndexChanged += new System.EventHandler(this.cmbDaysToDisplayWorklist_SelectedIndexChanged);
            // 
            // lblInstrumentName
            // 
            this.lblInstrumentName.AutoSize = true;
            this.lblInstrumentName.ForeColor = System.Drawing.Color.White;
            this.lblInstrumentName.Identifier = null;
            this.lblInstrumentName.Image = null;
            this.lblInstrumentName.Location = new System.Drawing.Point(207, 18);
            this.lblInstrumentName.Margin = new System.Windows.Forms.Padding(20, 10, 3, 0);
            this.lblInstrumentName.Name = "lblInstrumentName";
            this.lblInstrumentName.PageRepeatPrint = false;
            this.lblInstrumentName.PrintId = null;
            this.lblInstrumentName.Size = new System.Drawing.Size(59, 12);
            this.lblInstrumentName.TabIndex = 21;
            this.lblInstrumentName.Text = "#仪器名称";
            this.lblInstrumentName.UseMnemonic = false;
            // 
            // cmbInstrument
            // 
            this.cmbInstrument.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cmbInstrument.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cmbInstrument.AdvancedProperty.DeselectOnFontChanged = true;
            this.cmbInstrument.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cmbInstrument.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cmbInstrument.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cmbInstrument.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cmbInstrument.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cmbInstrument.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbInstrument.FormattingEnabled = true;
            this.cmbInstrument.ItemHeight = 26;
            this.cmbInstrument.Location = new System.Drawing.Point(272, 11);
            this.cmbInstrument.Name = "cmbInstrument";
            this.cmbInstrument.ReadOnly = false;
            this.cmbInstrument.Size = new System.Drawing.Size(132, 32);
            this.cmbInstrument.TabIndex = 20;
            this.cmbInstrument.SelectedIndexChanging += new System.EventHandler<System.ComponentModel.CancelEventArgs>(this.cmbInstrument_SelectedIndexChanging);
            this.cmbInstrument.SelectedIndexChanged += new System.EventHandler(this.cmbInstrument_SelectedIndexChanged);
            // 
            // panelTop
            // 
            this.panelTop.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelTop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(94)))), ((int)(((byte)(133)))));
            this.panelTop.Controls.Add(this.flowLayoutPanelButtons);
            this.panelTop.Controls.Add(this.flowLayoutPanelSetup);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(6, 0);
            this.panelTop.Margin = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.panelTop.Name = "panelTop";
            this.panelTop.Padding = new System.Windows.Forms.Padding(0, 0, 20, 0);
            this.panelTop.Size = new System.Drawing.Size(1340, 108);
            this.panelTop.TabIndex = 0;
            // 
            // flowLayoutPanelButtons
            // 
            this.flowLayoutPanelButtons.AutoSize = true;
            this.flowLayoutPanelButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanelButtons.Controls.Add(this.btnSave);
            this.flowLayoutPanelButtons.Controls.Add(this.btnRedo);
            this.flowLayoutPanelButtons.Controls.Add(this.btnClearAll);
            this.flowLayoutPanelButtons.Controls.Add(this.btnDelete);
            this.flowLayoutPanelButtons.Controls.Add(this.btnAdd);
            this.flowLayoutPanelButtons.Controls.Add(this.btnBatchAdd);
            this.flowLayoutPanelButtons.Controls.Add(this.btnPaste);
            this.flowLayoutPanelButtons.Controls.Add(this.btnCopy);
            this.flowLayoutPanelButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.flowLayoutPanelButtons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanelButtons.Location = new System.Drawing.Point(420, 0);
            this.flowLayoutPanelButtons.Margin = new System.Windows.Forms.Padding(30, 3, 3, 3);
            this.flowLayoutPanelButtons.MinimumSize = new System.Drawing.Size(900, 0);
            this.flowLayoutPanelButtons.Name = "flowLayoutPanelButtons";
            this.flowLayoutPanelButtons.Padding = new System.Windows.Forms.Padding(0, 7, 0, 0);
            this.flowLayoutPanelButtons.Size = new System.Drawing.Size(900, 108);
            this.flowLayoutPanelButtons.TabIndex = 0;
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.BackColor = System.Drawing.Color.Transparent;
            this.btnSave.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnSave.BorderColor = System.Drawing.Color.White;
            this.btnSave.ConstHeight = 36;
            this.btnSave.CornerRadius = 5;
            this.btnSave.FlatAppearance.BorderSize = 0;
            this.btnSave.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnSave.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSave.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSave.FloatImg = null;
            this.btnSave.FocusImg = null;
            this.btnSave.ForeColor = System.Drawing.Color.White;
            this.btnSave.Image = null;
            this.btnSave.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSave.InvalidImg = null;
            this.btnSave.Location = new System.Drawing.Point(767, 10);
            this.btnSave.Name = "btnSave";
            this.btnSave.NormalImg = null;
            this.btnSave.PressedImg = null;
            this.btnSave.ShowBorder = true;
            this.btnSave.Size = new System.Drawing.Size(130, 36);
            this.btnSave.TabIndex = 18;
            this.btnSave.Text = "保存";
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Click += new System.EventHandler(this.OnBtnSaveClick);
            // 
            // btnRedo
            // 
            this.btnRedo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRedo.BackColor = System.Drawing.Color.Transparent;
            this.btnRedo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnRedo.BorderColor = System.Drawing.Color.White;
            this.btnRedo.ConstHeight = 36;
            this.btnRedo.CornerRadius = 5;
            this.btnRedo.FlatAppearance.BorderSize = 0;
            this.btnRedo.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnRedo.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnRedo.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnRedo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRedo.FloatImg = null;
            this.btnRedo.FocusImg = null;
            this.btnRedo.ForeColor = System.Drawing.Color.White;
            this.btnRedo.Image = null;
            this.btnRedo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRedo.InvalidImg = null;
            this.btnRedo.Location = new System.Drawing.Point(631, 10);
            this.btnRedo.Name = "btnRedo";
            this.btnRedo.NormalImg = null;
            this.btnRedo.PressedImg = null;
            this.btnRedo.ShowBorder = true;
            this.btnRedo.Size = new System.Drawing.Size(130, 36);
            this.btnRedo.TabIndex = 19;
            this.btnRedo.Text = "#重做";
            this.btnRedo.UseVisualStyleBackColor = false;
            this.btnRedo.Click += new System.EventHandler(this.OnBtnRedoClick);
            // 
            // btnClearAll
            // 
            this.btnClearAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClearAll.BackColor = System.Drawing.Color.Transparent;
            this.btnClearAll.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnClearAll.BorderColor = System.Drawing.Color.White;
            this.btnClearAll.ConstHeight = 36;
            this.btnClearAll.CornerRadius = 5;
            this.btnClearAll.FlatAppearance.BorderSize = 0;
            this.btnClearAll.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnClearAll.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnClearAll.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnClearAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClearAll.FloatImg = null;
            this.btnClearAll.FocusImg = null;
            this.btnClearAll.ForeColor = System.Drawing.Color.White;
            this.btnClearAll.Image = null;
            this.btnClearAll.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnClearAll.InvalidImg = null;
            this.btnClearAll.Location = new System.Drawing.Point(495, 10);
            this.btnClearAll.Name = "btnClearAll";
            this.btnClearAll.NormalImg = null;
            this.btnClearAll.PressedImg = null;
            this.btnClearAll.ShowBorder = true;
            this.btnClearAll.Size = new System.Drawing.Size(130, 36);
            this.btnClearAll.TabIndex = 18;
            this.btnClearAll.Text = "删除全部";
            this.btnClearAll.UseVisualStyleBackColor = false;
            this.btnClearAll.Click += new System.EventHandler(this.OnBtnClearAllClick);
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDelete.BackColor = System.Drawing.Color.Transparent;
            this.btnDelete.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnDelete.BorderColor = System.Drawing.Color.White;
            this.btnDelete.ConstHeight = 36;
            this.btnDelete.CornerRadius = 5;
            this.btnDelete.FlatAppearance.BorderSize = 0;
            this.btnDelete.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnDelete.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnDelete.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDelete.FloatImg = null;
            this.btnDelete.FocusImg = null;
            this.btnDelete.ForeColor = System.Drawing.Color.White;
            this.btnDelete.Image = null;
            this.btnDelete.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDelete.InvalidImg = null;
            this.btnDelete.Location = new System.Drawing.Point(359, 10);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.NormalImg = null;
            this.btnDelete.PressedImg = null;
            this.btnDelete.ShowBorder = true;
            this.btnDelete.Size = new System.Drawing.Size(130, 36);
            this.btnDelete.TabIndex = 17;
            this.btnDelete.Text = "删除";
            this.btnDelete.UseVisualStyleBackColor = false;
            this.btnDelete.Click += new System.EventHandler(this.OnBtnDeleteClick);
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAdd.BackColor = System.Drawing.Color.Transparent;
            this.btnAdd.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnAdd.BorderColor = System.Drawing.Color.White;
            this.btnAdd.ConstHeight = 36;
            this.btnAdd.CornerRadius = 5;
            this.btnAdd.FlatAppearance.BorderSize = 0;
            this.btnAdd.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnAdd.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnAdd.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAdd.FloatImg = null;
            this.btnAdd.FocusImg = null;
            this.btnAdd.ForeColor = System.Drawing.Color.White;
            this.btnAdd.Image = null;
            this.btnAdd.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAdd.InvalidImg = null;
            this.btnAdd.Location = new System.Drawing.Point(223, 10);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.NormalImg = null;
            this.btnAdd.PressedImg = null;
            this.btnAdd.ShowBorder = true;
            this.btnAdd.Size = new System.Drawing.Size(130, 36);
            this.btnAdd.TabIndex = 16;
            this.btnAdd.Text = "新增";
            this.btnAdd.UseVisualStyleBackColor = false;
            this.btnAdd.Click += new System.EventHandler(this.OnBtnAddClick);
            // 
            // btnBatchAdd
            // 
            this.btnBatchAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBatchAdd.BackColor = System.Drawing.Color.Transparent;
            this.btnBatchAdd.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnBatchAdd.BorderColor = System.Drawing.Color.White;
            this.btnBatchAdd.ConstHeight = 36;
            this.btnBatchAdd.CornerRadius = 5;
            this.btnBatchAdd.FlatAppearance.BorderSize = 0;
            this.btnBatchAdd.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnBatchAdd.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnBatchAdd.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnBatchAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBatchAdd.FloatImg = null;
            this.btnBatchAdd.FocusImg = null;
            this.btnBatchAdd.ForeColor = System.Drawing.Color.White;
            this.btnBatchAdd.Image = null;
            this.btnBatchAdd.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnBatchAdd.InvalidImg = null;
            this.btnBatchAdd.Location = new System.Drawing.Point(87, 10);
            this.btnBatchAdd.Name = "btnBatchAdd";
            this.btnBatchAdd.NormalImg = null;
            this.btnBatchAdd.PressedImg = null;
            this.btnBatchAdd.ShowBorder = true;
            this.btnBatchAdd.Size = new System.Drawing.Size(130, 36);
            this.btnBatchAdd.TabIndex = 19;
            this.btnBatchAdd.Text = "批量新增";
            this.btnBatchAdd.UseVisualStyleBackColor = false;
            this.btnBatchAdd.Visible = false;
            this.btnBatchAdd.Click += new System.EventHandler(this.OnBtnBatchAddClick);
            // 
            // btnPaste
            // 
            this.btnPaste.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPaste.BackColor = System.Drawing.Color.Transparent;
            this.btnPaste.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnPaste.BorderColor = System.Drawing.Color.White;
            this.btnPaste.ConstHeight = 36;
            this.btnPaste.CornerRadius = 5;
            this.btnPaste.FlatAppearance.BorderSize = 0;
            this.btnPaste.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnPaste.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnPaste.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnPaste.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPaste.FloatImg = null;
            this.btnPaste.FocusImg = null;
            this.btnPaste.ForeColor = System.Drawing.Color.White;
            this.btnPaste.Image = null;
            this.btnPaste.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnPaste.InvalidImg = null;
            this.btnPaste.Location = new System.Drawing.Point(740, 52);
            this.btnPaste.Margin = new System.Windows.Forms.Padding(3, 3, 30, 3);
            this.btnPaste.Name = "btnPaste";
            this.btnPaste.NormalImg = null;
            this.btnPaste.PressedImg = null;
            this.btnPaste.ShowBorder = true;
            this.btnPaste.Size = new System.Drawing.Size(130, 36);
            this.btnPaste.TabIndex = 19;
            this.btnPaste.Text = "#粘贴";
            this.btnPaste.UseVisualStyleBackColor = false;
            this.btnPaste.Click += new System.EventHandler(this.OnBtnPasteClick);
            // 
            // btnCopy
            // 
            this.btnCopy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCopy.BackColor = System.Drawing.Color.Transparent;
            this.btnCopy.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnCopy.BorderColor = System.Drawing.Color.White;
            this.btnCopy.ConstHeight = 36;
            this.btnCopy.CornerRadius = 5;
            this.btnCopy.FlatAppearance.BorderSize = 0;
            this.btnCopy.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnCopy.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnCopy.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnCopy.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCopy.FloatImg = null;
            this.btnCopy.FocusImg = null;
            this.btnCopy.ForeColor = System.Drawing.Color.White;
            this.btnCopy.Image = null;
            this.btnCopy.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCopy.InvalidImg = null;
            this.btnCopy.Location = new System.Drawing.Point(604, 52);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.NormalImg = null;
            this.btnCopy.PressedImg = null;
            this.btnCopy.ShowBorder = true;
            this.btnCopy.Size = new System.Drawing.Size(130, 36);
            this.btnCopy.TabIndex = 19;
            this.btnCopy.Text = "#复制";
            this.btnCopy.UseVisualStyleBackColor = false;
            this.btnCopy.Click += new System.EventHandler(this.OnBtnCopyClick);
            // 
            // lxmTube
            // 
            this.lxmTube.AvaiableImg = global::LabXpertDmuClient.Properties.Resources.TubeOrder;
            this.lxmTube.BackColor = System.Drawing.Color.Transparent;
            this.lxmTube.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.lxmTube.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.lxmTube.CheckedForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(111)))), ((int)(((byte)(121)))));
            this.lxmTube.Corners = Quavito.Hematology.PublicControls.Corners.None;
            this.lxmTube.FloatImg = null;
            this.lxmTube.FocusImg = null;
            this.lxmTube.ForeColor = System.Drawing.Color.White;
            this.lxmTube.HasCount = false;
            this.lxmTube.HoriSepLineStyle = LabXpertMenuItem.HorizontalSepLineStyle.None;
            this.lxmTube.HorizontalSepLineColor = System.Drawing.Color.White;
            this.lxmTube.Identifier = null;
            this.lxmTube.Image = global::LabXpertDmuClient.Properties.Resources.TubeOrderUnselected;
            this.lxmTube.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lxmTube.InvalidImg = null;
            this.lxmTube.IsAllowEditCheck = false;
            this.lxmTube.IsCheckBoxChecked = false;
            this.lxmTube.Location = new System.Drawing.Point(150, 20);
            this.lxmTube.MinWith = 0;
            this.lxmTube.Name = "lxmTube";
            this.lxmTube.Padding = new System.Windows.Forms.Padding(10, 0, 35, 0);
            this.lxmTube.PageRepeatPrint = false;
            this.lxmTube.PressImg = null;
            this.lxmTube.PrintId = null;
            this.lxmTube.Radius = 0;
            this.lxmTube.SepLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(205)))), ((int)(((byte)(204)))));
            this.lxmTube.SeprateLineStyle = LabXpertMenuItem.SepLineStyle.None;
            this.lxmTube.ShowRetestBD = false;
            this.lxmTube.Size = new System.Drawing.Size(146, 38);
            this.lxmTube.Style = MenuItemStyle.Slope;
            this.lxmTube.TabIndex = 14;
            this.lxmTube.Text = "试管工作单";
            this.lxmTube.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lxmTube.TextCollection = ((System.Collections.Generic.List<string>)(resources.GetObject("lxmTube.TextCollection")));
            this.lxmTube.TextCount = null;
            this.lxmTube.Tips = "";
            this.lxmTube.UncheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(111)))), ((int)(((byte)(121)))));
            this.lxmTube.UnCheckedForeColor = System.Drawing.Color.White;
            this.lxmTube.UncheckedImg = global::LabXpertDmuClient.Properties.Resources.TubeOrderUnselected;
            this.lxmTube.UseMnemonic = false;
            this.lxmTube.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // lxmRack
            // 
            this.lxmRack.AvaiableImg = global::LabXpertDmuClient.Properties.Resources.RackOrder;
            this.lxmRack.BackColor = System.Drawing.Color.Transparent;
            this.lxmRack.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.lxmRack.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.lxmRack.CheckedForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(111)))), ((int)(((byte)(121)))));
            this.lxmRack.Corners = Quavito.Hematology.PublicControls.Corners.None;
            this.lxmRack.FloatImg = null;
            this.lxmRack.FocusImg = null;
            this.lxmRack.ForeColor = System.Drawing.Color.White;
            this.lxmRack.HasCount = false;
            this.lxmRack.HoriSepLineStyle = LabXpertMenuItem.HorizontalSepLineStyle.None;
            this.lxmRack.HorizontalSepLineColor = System.Drawing.Color.White;
            this.lxmRack.Identifier = null;
            this.lxmRack.Image = global::LabXpertDmuClient.Properties.Resources.RackOrderUnselected;
            this.lxmRack.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lxmRack.InvalidImg = null;
            this.lxmRack.IsAllowEditCheck = false;
            this.lxmRack.IsCheckBoxChecked = false;
            this.lxmRack.Location = new System.Drawing.Point(0, 20);
            this.lxmRack.MinWith = 0;
            this.lxmRack.Name = "lxmRack";
            this.lxmRack.Padding = new System.Windows.Forms.Padding(10, 0, 35, 0);
            this.lxmRack.PageRepeatPrint = false;
            this.lxmRack.PressImg = null;
            this.lxmRack.PrintId = null;
            this.lxmRack.Radius = 0;
            this.lxmRack.SepLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(205)))), ((int)(((byte)(204)))));
            this.lxmRack.SeprateLineStyle = LabXpertMenuItem.SepLineStyle.None;
            this.lxmRack.ShowRetestBD = false;
            this.lxmRack.Size = new System.Drawing.Size(144, 38);
            this.lxmRack.Style = MenuItemStyle.Slope;
            this.lxmRack.TabIndex = 14;
            this.lxmRack.Text = "管架订单";
            this.lxmRack.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lxmRack.TextCollection = ((System.Collections.Generic.List<string>)(resources.GetObject("lxmRack.TextCollection")));
            this.lxmRack.TextCount = null;
            this.lxmRack.Tips = "";
            this.lxmRack.UncheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(111)))), ((int)(((byte)(121)))));
            this.lxmRack.UnCheckedForeColor = System.Drawing.Color.White;
            this.lxmRack.UncheckedImg = global::LabXpertDmuClient.Properties.Resources.RackOrderUnselected;
            this.lxmRack.UseMnemonic = false;
            this.lxmRack.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // OrderPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelTop);
            this.Controls.Add(this.lxmTube);
            this.Controls.Add(this.lxmRack);
            this.Controls.Add(this.modulePanel);
            this.Name = "OrderPanel";
            this.Padding = new System.Windows.Forms.Padding(6, 0, 6, 6);
            this.Size = new System.Drawing.Size(1352, 714);
            this.flowLayoutPanelSetup.ResumeLayout(false);
            this.flowLayoutPanelSetup.PerformLayout();
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.flowLayoutPanelButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private LabXpertMenuItem lxmRack;
        private LabXpertMenuItem lxmTube;
        private Quavito.Hematology.PublicControls.MRPanel modulePanel;
        private MRPlainButton btnSave;
        private MRPlainButton btnDelete;
        private MRPlainButton btnAdd;
        private MRPlainButton btnBatchAdd;
        private MRPlainButton btnClearAll;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelSetup;
        private Quavito.Hematology.PublicControls.MRComboBox cmbInstrument;
        private Quavito.Hematology.PublicControls.MRComboBox cmbDaysToDisplayWorklist;
        private Quavito.Hematology.PublicControls.MRLabel lblDisplayDay;
        private Quavito.Hematology.PublicControls.MRLabel lblInstrumentName;
        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelButtons;
        private MRPlainButton btnCopy;
        private MRPlainButton btnPaste;
        private MRPlainButton btnRedo;
    }
}
