namespace LabXpertDmuClient
{
    partial class ParamRuleForm
    {
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ParamRuleForm));
            this.textBoxParamRule = new System.Windows.Forms.TextBox();
            this.listViewParamRule = new Quavito.Hematology.PublicControls.MRListView();
            this.columnHeaderParaCode = new System.Windows.Forms.ColumnHeader();
            this.tableLayoutPanel1 = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.panel1 = new Quavito.Hematology.PublicControls.MRPanel();
            this.groupBoxBtnGroup = new Quavito.Hematology.PublicControls.MRGroupBox();
            this.btnDiv = new Quavito.Hematology.PublicControls.MRButton();
            this.btnMul = new Quavito.Hematology.PublicControls.MRButton();
            this.btnSub = new Quavito.Hematology.PublicControls.MRButton();
            this.btnAdd = new Quavito.Hematology.PublicControls.MRButton();
            this.btnOR = new Quavito.Hematology.PublicControls.MRButton();
            this.btnRightBracket = new Quavito.Hematology.PublicControls.MRButton();
            this.btnLeftBracket = new Quavito.Hematology.PublicControls.MRButton();
            this.btnAND = new Quavito.Hematology.PublicControls.MRButton();
            this.btnNotEqu = new Quavito.Hematology.PublicControls.MRButton();
            this.btnSmallEqu = new Quavito.Hematology.PublicControls.MRButton();
            this.btnBigEqu = new Quavito.Hematology.PublicControls.MRButton();
            this.btnEqual = new Quavito.Hematology.PublicControls.MRButton();
            this.btnBig = new Quavito.Hematology.PublicControls.MRButton();
            this.btnSmall = new Quavito.Hematology.PublicControls.MRButton();
            this.btnCancel = new Quavito.Hematology.PublicControls.MRButton();
            this.btnOK = new Quavito.Hematology.PublicControls.MRButton();
            this.btnClear = new Quavito.Hematology.PublicControls.MRButton();
            this.btnSqrt = new Quavito.Hematology.PublicControls.MRButton();
            this.btnPow = new Quavito.Hematology.PublicControls.MRButton();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBoxBtnGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxParamRule
            // 
            this.textBoxParamRule.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxParamRule.Location = new System.Drawing.Point(5, 5);
            this.textBoxParamRule.Margin = new System.Windows.Forms.Padding(5);
            this.textBoxParamRule.MaxLength = 3000;
            this.textBoxParamRule.Multiline = true;
            this.textBoxParamRule.Name = "textBoxParamRule";
            this.textBoxParamRule.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxParamRule.Size = new System.Drawing.Size(530, 332);
            this.textBoxParamRule.TabIndex = 0;
            // 
            // listViewParamRule
            // 
            this.listViewParamRule.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewParamRule.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderParaCode});
            this.listViewParamRule.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.listViewParamRule.Location = new System.Drawing.Point(545, 5);
            this.listViewParamRule.Margin = new System.Windows.Forms.Padding(5);
            this.listViewParamRule.Name = "listViewParamRule";
            this.tableLayoutPanel1.SetRowSpan(this.listViewParamRule, 2);
            this.listViewParamRule.Size = new System.Drawing.Size(556, 699);
            this.listViewParamRule.TabIndex = 1;
            this.listViewParamRule.UseCompatibleStateImageBehavior = false;
            this.listViewParamRule.View = System.Windows.Forms.View.Details;
            this.listViewParamRule.ClientSizeChanged += new System.EventHandler(this.OnListViewParamRuleClientSizeChanged);
            this.listViewParamRule.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnListViewParamRuleMouseDown);
            // 
            // columnHeaderParaCode
            // 
            this.columnHeaderParaCode.Text = "参数代码";
            this.columnHeaderParaCode.Width = 90;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 48.86878F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 51.13122F));
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.listViewParamRule, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.textBoxParamRule, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(4, 30);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(5);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 48.29396F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 51.70604F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1106, 709);
            this.tableLayoutPanel1.TabIndex = 15;
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.FromArgb(240, 248, 250);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.groupBoxBtnGroup);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.btnOK);
            this.panel1.Controls.Add(this.btnClear);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(5, 347);
            this.panel1.Margin = new System.Windows.Forms.Padding(5);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(530, 357);
            this.panel1.TabIndex = 0;
            // 
            // groupBoxBtnGroup
            // 
            this.groupBoxBtnGroup.Controls.Add(this.btnPow);
            this.groupBoxBtnGroup.Controls.Add(this.btnSqrt);
            this.groupBoxBtnGroup.Controls.Add(this.btnDiv);
            this.groupBoxBtnGroup.Controls.Add(this.btnMul);
            this.groupBoxBtnGroup.Controls.Add(this.btnSub);
            this.groupBoxBtnGroup.Controls.Add(this.btnAdd);
            this.groupBoxBtnGroup.Controls.Add(this.btnOR);
            this.groupBoxBtnGroup.Controls.Add(this.btnRightBracket);
            this.groupBoxBtnGroup.Controls.Add(this.btnLeftBracket);
            this.groupBoxBtnGroup.Controls.Add(this.btnAND);
            this.groupBoxBtnGroup.Controls.Add(this.btnNotEqu);
            this.groupBoxBtnGroup.Controls.Add(this.btnSmallEqu);
            this.groupBoxBtnGroup.Controls.Add(this.btnBigEqu);
            this.groupBoxBtnGroup.Controls.Add(this.btnEqual);
            this.groupBoxBtnGroup.Controls.Add(this.btnBig);
            this.groupBoxBtnGroup.Controls.Add(this.btnSmall);
            this.groupBoxBtnGroup.Location = new System.Drawing.Point(18, 8);
            this.groupBoxBtnGroup.Margin = new System.Windows.Forms.Padding(5);
            this.groupBoxBtnGroup.Name = "groupBoxBtnGroup";
            this.groupBoxBtnGroup.Padding = new System.Windows.Forms.Padding(5);
            this.groupBoxBtnGroup.Size = new System.Drawing.Size(495, 275);
            this.groupBoxBtnGroup.TabIndex = 15;
            this.groupBoxBtnGroup.TabStop = false;
            // 
            // btnDiv
            // 
            this.btnDiv.BackColor = System.Drawing.Color.Transparent;
            this.btnDiv.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnDiv.BackgroundImage")));
            this.btnDiv.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnDiv.ConstHeight = 34;
            this.btnDiv.FlatAppearance.BorderSize = 0;
            this.btnDiv.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnDiv.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnDiv.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnDiv.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDiv.ForeColor = System.Drawing.Color.Black;
            this.btnDiv.Image = null;
            this.btnDiv.Location = new System.Drawing.Point(190, 175);
            this.btnDiv.Margin = new System.Windows.Forms.Padding(5);
            this.btnDiv.Name = "btnDiv";
            this.btnDiv.Size = new System.Drawing.Size(107, 34);
            this.btnDiv.TabIndex = 15;
            this.btnDiv.Text = "/";
            this.btnDiv.UseVisualStyleBackColor = true;
            this.btnDiv.Click += new System.EventHandler(this.OnBtnDivClick);
            // 
            // btnMul
            // 
            this.btnMul.BackColor = System.Drawing.Color.Transparent;
            this.btnMul.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMul.BackgroundImage")));
            this.btnMul.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnMul.ConstHeight = 34;
            this.btnMul.FlatAppearance.BorderSize = 0;
            this.btnMul.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnMul.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnMul.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnMul.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMul.ForeColor = System.Drawing.Color.Black;
            this.btnMul.Image = null;
            this.btnMul.Location = new System.Drawing.Point(190, 131);
            this.btnMul.Margin = new System.Windows.Forms.Padding(5);
            this.btnMul.Name = "btnMul";
            this.btnMul.Size = new System.Drawing.Size(107, 34);
            this.btnMul.TabIndex = 14;
            this.btnMul.Text = "×";
            this.btnMul.UseVisualStyleBackColor = true;
            this.btnMul.Click += new System.EventHandler(this.OnBtnMulClick);
            // 
            // btnSub
            // 
            this.btnSub.BackColor = System.Drawing.Color.Transparent;
            this.btnSub.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSub.BackgroundImage")));
            this.btnSub.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnSub.ConstHeight = 34;
            this.btnSub.FlatAppearance.BorderSize = 0;
            this.btnSub.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnSub.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSub.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnSub.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSub.ForeColor = System.Drawing.Color.Black;
            this.btnSub.Image = null;
            this.btnSub.Location = new System.Drawing.Point(17, 175);
            this.btnSub.Margin = new System.Windows.Forms.Padding(5);
            this.btnSub.Name = "btnSub";
            this.btnSub.Size = new System.Drawing.Size(107, 34);
            this.btnSub.TabIndex = 13;
            this.btnSub.Text = "-";
            this.btnSub.UseVisualStyleBackColor = true;
            this.btnSub.Click += new System.EventHandler(this.OnBtnSubClick);
            // 
            // btnAdd
            // 
            this.btnAdd.BackColor = System.Drawing.Color.Transparent;
            this.btnAdd.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnAdd.BackgroundImage")));
            this.btnAdd.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnAdd.ConstHeight = 34;
            this.btnAdd.FlatAppearance.BorderSize = 0;
            this.btnAdd.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnAdd.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnAdd.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAdd.ForeColor = System.Drawing.Color.Black;
            this.btnAdd.Image = null;
            this.btnAdd.Location = new System.Drawing.Point(17, 131);
            this.btnAdd.Margin = new System.Windows.Forms.Padding(5);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(107, 34);
            this.btnAdd.TabIndex = 12;
            this.btnAdd.Text = "+";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.OnBtnAddClick);
            // 
            // btnOR
            // 
            this.btnOR.BackColor = System.Drawing.Color.Transparent;
            this.btnOR.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnOR.BackgroundImage")));
            this.btnOR.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnOR.ConstHeight = 34;
            this.btnOR.FlatAppearance.BorderSize = 0;
            this.btnOR.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnOR.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnOR.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnOR.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOR.ForeColor = System.Drawing.Color.Black;
            this.btnOR.Image = null;
            this.btnOR.Location = new System.Drawing.Point(17, 223);
            this.btnOR.Margin = new System.Windows.Forms.Padding(5);
            this.btnOR.Name = "btnOR";
            this.btnOR.Size = new System.Drawing.Size(107, 34);
            this.btnOR.TabIndex = 8;
            this.btnOR.Text = "OR";
            this.btnOR.UseVisualStyleBackColor = true;
            this.btnOR.Click += new System.EventHandler(this.OnBtnOrClick);
            // 
            // btnRightBracket
            // 
            this.btnRightBracket.BackColor = System.Drawing.Color.Transparent;
            this.btnRightBracket.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnRightBracket.BackgroundImage")));
            this.btnRightBracket.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnRightBracket.ConstHeight = 34;
            this.btnRightBracket.FlatAppearance.BorderSize = 0;
            this.btnRightBracket.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnRightBracket.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnRightBracket.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnRightBracket.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRightBracket.ForeColor = System.Drawing.Color.Black;
            this.btnRightBracket.Image = null;
            this.btnRightBracket.Location = new System.Drawing.Point(367, 224);
            this.btnRightBracket.Margin = new System.Windows.Forms.Padding(5);
            this.btnRightBracket.Name = "btnRightBracket";
            this.btnRightBracket.Size = new System.Drawing.Size(107, 34);
            this.btnRightBracket.TabIndex = 11;
            this.btnRightBracket.Text = ")";
            this.btnRightBracket.UseVisualStyleBackColor = true;
            this.btnRightBracket.Click += new System.EventHandler(this.OnBtnRightBracketClick);
            // 
            // btnLeftBracket
            // 
            this.btnLeftBracket.BackColor = System.Drawing.Color.Transparent;
            this.btnLeftBracket.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnLeftBracket.BackgroundImage")));
            this.btnLeftBracket.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnLeftBracket.ConstHeight = 34;
            this.btnLeftBracket.FlatAppearance.BorderSize = 0;
            this.btnLeftBracket.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnLeftBracket.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnLeftBracket.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnLeftBracket.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLeftBracket.ForeColor = System.Drawing.Color.Black;
            this.btnLeftBracket.Image = null;
            this.btnLeftBracket.Location = new System.Drawing.Point(250, 224);
            this.btnLeftBracket.Margin = new System.Windows.Forms.Padding(5);
            this.btnLeftBracket.Name = "btnLeftBracket";
            this.btnLeftBracket.Size = new System.Drawing.Size(107, 34);
            this.btnLeftBracket.TabIndex = 10;
            this.btnLeftBracket.Text = "(";
            this.btnLeftBracket.UseVisualStyleBackColor = true;
            this.btnLeftBracket.Click += new System.EventHandler(this.OnBtnLeftBracketClick);
            // 
            // btnAND
            // 
            this.btnAND.BackColor = System.Drawing.Color.Transparent;
            this.btnAND.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnAND.BackgroundImage")));
            this.btnAND.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnAND.ConstHeight = 34;
            this.btnAND.FlatAppearance.BorderSize = 0;
            this.btnAND.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnAND.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnAND.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnAND.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAND.ForeColor = System.Drawing.Color.Black;
            this.btnAND.Image = null;
            this.btnAND.Location = new System.Drawing.Point(133, 224);
            this.btnAND.Margin = new System.Windows.Forms.Padding(5);
            this.btnAND.Name = "btnAND";
            this.btnAND.Size = new System.Drawing.Size(107, 34);
            this.btnAND.TabIndex = 9;
            this.btnAND.Text = "AND";
            this.btnAND.UseVisualStyleBackColor = true;
            this.btnAND.Click += new System.EventHandler(this.OnBtnAndClick);
            // 
            // btnNotEqu
            // 
            this.btnNotEqu.BackColor = System.Drawing.Color.Transparent;
            this.btnNotEqu.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnNotEqu.BackgroundImage")));
            this.btnNotEqu.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnNotEqu.ConstHeight = 34;
            this.btnNotEqu.FlatAppearance.BorderSize = 0;
            this.btnNotEqu.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnNotEqu.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnNotEqu.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnNotEqu.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNotEqu.ForeColor = System.Drawing.Color.Black;
            this.btnNotEqu.Image = null;
            this.btnNotEqu.Location = new System.Drawing.Point(363, 85);
            this.btnNotEqu.Margin = new System.Windows.Forms.Padding(5);
            this.btnNotEqu.Name = "btnNotEqu";
            this.btnNotEqu.Size = new System.Drawing.Size(110, 34);
            this.btnNotEqu.TabIndex = 7;
            this.btnNotEqu.Text = "<>";
            this.btnNotEqu.UseVisualStyleBackColor = true;
            this.btnNotEqu.Click += new System.EventHandler(this.OnBtnNotEquClick);
            // 
            // btnSmallEqu
            // 
            this.btnSmallEqu.BackColor = System.Drawing.Color.Transparent;
            this.btnSmallEqu.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSmallEqu.BackgroundImage")));
            this.btnSmallEqu.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnSmallEqu.ConstHeight = 34;
            this.btnSmallEqu.FlatAppearance.BorderSize = 0;
            this.btnSmallEqu.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnSmallEqu.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSmallEqu.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnSmallEqu.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSmallEqu.ForeColor = System.Drawing.Color.Black;
            this.btnSmallEqu.Image = null;
            this.btnSmallEqu.Location = new System.Drawing.Point(190, 85);
            this.btnSmallEqu.Margin = new System.Windows.Forms.Padding(5);
            this.btnSmallEqu.Name = "btnSmallEqu";
            this.btnSmallEqu.Size = new System.Drawing.Size(110, 34);
            this.btnSmallEqu.TabIndex = 6;
            this.btnSmallEqu.Text = "<=";
            this.btnSmallEqu.UseVisualStyleBackColor = true;
            this.btnSmallEqu.Click += new System.EventHandler(this.OnBtnSmallEquClick);
            // 
            // btnBigEqu
            // 
            this.btnBigEqu.BackColor = System.Drawing.Color.Transparent;
            this.btnBigEqu.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnBigEqu.BackgroundImage")));
            this.btnBigEqu.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnBigEqu.ConstHeight = 34;
            this.btnBigEqu.FlatAppearance.BorderSize = 0;
            this.btnBigEqu.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnBigEqu.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnBigEqu.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnBigEqu.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBigEqu.ForeColor = System.Drawing.Color.Black;
            this.btnBigEqu.Image = null;
            this.btnBigEqu.Location = new System.Drawing.Point(17, 85);
            this.btnBigEqu.Margin = new System.Windows.Forms.Padding(5);
            this.btnBigEqu.Name = "btnBigEqu";
            this.btnBigEqu.Size = new System.Drawing.Size(110, 34);
            this.btnBigEqu.TabIndex = 5;
            this.btnBigEqu.Text = ">=";
            this.btnBigEqu.UseVisualStyleBackColor = true;
            this.btnBigEqu.Click += new System.EventHandler(this.OnBtnBigEquClick);
            // 
            // btnEqual
            // 
            this.btnEqual.BackColor = System.Drawing.Color.Transparent;
            this.btnEqual.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnEqual.BackgroundImage")));
            this.btnEqual.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnEqual.ConstHeight = 34;
            this.btnEqual.FlatAppearance.BorderSize = 0;
            this.btnEqual.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnEqual.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnEqual.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnEqual.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnEqual.ForeColor = System.Drawing.Color.Black;
            this.btnEqual.Image = null;
            this.btnEqual.Location = new System.Drawing.Point(363, 39);
            this.btnEqual.Margin = new System.Windows.Forms.Padding(5);
            this.btnEqual.Name = "btnEqual";
            this.btnEqual.Size = new System.Drawing.Size(110, 34);
            this.btnEqual.TabIndex = 4;
            this.btnEqual.Text = "=";
            this.btnEqual.UseVisualStyleBackColor = true;
            this.btnEqual.Click += new System.EventHandler(this.OnBtnEqualClick);
            // 
            // btnBig
            // 
            this.btnBig.BackColor = System.Drawing.Color.Transparent;
            this.btnBig.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnBig.BackgroundImage")));
            this.btnBig.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnBig.ConstHeight = 34;
            this.btnBig.FlatAppearance.BorderSize = 0;
            this.btnBig.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnBig.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnBig.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnBig.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBig.ForeColor = System.Drawing.Color.Black;
            this.btnBig.Image = null;
            this.btnBig.Location = new System.Drawing.Point(190, 39);
            this.btnBig.Margin = new System.Windows.Forms.Padding(5);
            this.btnBig.Name = "btnBig";
            this.btnBig.Size = new System.Drawing.Size(110, 34);
            this.btnBig.TabIndex = 3;
            this.btnBig.Text = ">";
            this.btnBig.UseVisualStyleBackColor = true;
            this.btnBig.Click += new System.EventHandler(this.OnBtnBigClick);
            // 
            // btnSmall
            // 
            this.btnSmall.BackColor = System.Drawing.Color.Transparent;
            this.btnSmall.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSmall.BackgroundImage")));
            this.btnSmall.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnSmall.ConstHeight = 34;
            this.btnSmall.FlatAppearance.BorderSize = 0;
            this.btnSmall.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnSmall.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSmall.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnSmall.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSmall.ForeColor = System.Drawing.Color.Black;
            this.btnSmall.Image = null;
            this.btnSmall.Location = new System.Drawing.Point(17, 39);
            this.btnSmall.Margin = new System.Windows.Forms.Padding(5);
            this.btnSmall.Name = "btnSmall";
            this.btnSmall.Size = new System.Drawing.Size(110, 34);
            this.btnSmall.TabIndex = 2;
            this.btnSmall.Text = "<";
            this.btnSmall.UseVisualStyleBackColor = true;
            this.btnSmall.Click += new System.EventHandler(this.OnBtnSmallClick);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.BackgroundImage")));
            this.btnCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnCancel.ConstHeight = 34;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.ForeColor = System.Drawing.Color.Black;
            this.btnCancel.Image = null;
            this.btnCancel.Location = new System.Drawing.Point(350, 293);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(5);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(125, 34);
            this.btnCancel.TabIndex = 18;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.OnBtnCancelClick);
            // 
            // btnOK
            // 
            this.btnOK.BackColor = System.Drawing.Color.Transparent;
            this.btnOK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnOK.BackgroundImage")));
            this.btnOK.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnOK.ConstHeight = 34;
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.FlatAppearance.BorderSize = 0;
            this.btnOK.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnOK.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOK.ForeColor = System.Drawing.Color.Black;
            this.btnOK.Image = null;
            this.btnOK.Location = new System.Drawing.Point(195, 293);
            this.btnOK.Margin = new System.Windows.Forms.Padding(5);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(125, 34);
            this.btnOK.TabIndex = 17;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.OnBtnOKClick);
            // 
            // btnClear
            // 
            this.btnClear.BackColor = System.Drawing.Color.Transparent;
            this.btnClear.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnClear.BackgroundImage")));
            this.btnClear.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnClear.ConstHeight = 34;
            this.btnClear.FlatAppearance.BorderSize = 0;
            this.btnClear.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnClear.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnClear.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnClear.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClear.ForeColor = System.Drawing.Color.Black;
            this.btnClear.Image = null;
            this.btnClear.Location = new System.Drawing.Point(32, 293);
            this.btnClear.Margin = new System.Windows.Forms.Padding(5);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(125, 34);
            this.btnClear.TabIndex = 16;
            this.btnClear.Text = "清空";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.OnBtnClearClick);
            // 
            // btnSqrt
            // 
            this.btnSqrt.BackColor = System.Drawing.Color.Transparent;
            this.btnSqrt.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSqrt.BackgroundImage")));
            this.btnSqrt.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnSqrt.ConstHeight = 34;
            this.btnSqrt.FlatAppearance.BorderSize = 0;
            this.btnSqrt.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnSqrt.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSqrt.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnSqrt.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSqrt.ForeColor = System.Drawing.Color.Black;
            this.btnSqrt.Image = null;
            this.btnSqrt.Location = new System.Drawing.Point(363, 131);
            this.btnSqrt.Margin = new System.Windows.Forms.Padding(5);
            this.btnSqrt.Name = "btnSqrt";
            this.btnSqrt.Size = new System.Drawing.Size(107, 34);
            this.btnSqrt.TabIndex = 16;
            this.btnSqrt.Text = "SQRT";
            this.btnSqrt.UseVisualStyleBackColor = true;
            this.btnSqrt.Click += new System.EventHandler(this.OnBtnSqrtClick);
            // 
            // btnPow
            // 
            this.btnPow.BackColor = System.Drawing.Color.Transparent;
            this.btnPow.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnPow.BackgroundImage")));
            this.btnPow.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnPow.ConstHeight = 34;
            this.btnPow.FlatAppearance.BorderSize = 0;
            this.btnPow.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnPow.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnPow.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnPow.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPow.ForeColor = System.Drawing.Color.Black;
            this.btnPow.Image = null;
            this.btnPow.Location = new System.Drawing.Point(363, 175);
            this.btnPow.Margin = new System.Windows.Forms.Padding(5);
            this.btnPow.Name = "btnPow";
            this.btnPow.Size = new System.Drawing.Size(107, 34);
            this.btnPow.TabIndex = 17;
            this.btnPow.Text = "^";
            this.btnPow.UseVisualStyleBackColor = true;
            this.btnPow.Click += new System.EventHandler(this.OnBtnPowClick);
            // 
            // ParamRuleForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(1114, 743);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = global::LabXpertDmuClient.Properties.Resources.LOGO1;
            this.Margin = new System.Windows.Forms.Padding(7, 5, 7, 5);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(1120, 749);
            this.MinimizeBox = false;
            this.Name = "ParamRuleForm";
            this.Padding = new System.Windows.Forms.Padding(4, 30, 4, 4);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "设置参数规则";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnParamRuleFormFormClosing);
            this.Load += new System.EventHandler(this.OnParamRuleFormLoad);
            this.Controls.SetChildIndex(this.tableLayoutPanel1, 0);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.groupBoxBtnGroup.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TextBox textBoxParamRule;
        private Quavito.Hematology.PublicControls.MRListView listViewParamRule;
        private System.Windows.Forms.ColumnHeader columnHeaderParaCode;
        private Quavito.Hematology.PublicControls.MRTableLayoutPanel tableLayoutPanel1;
        private Quavito.Hematology.PublicControls.MRPanel panel1;
        private Quavito.Hematology.PublicControls.MRGroupBox groupBoxBtnGroup;
        private Quavito.Hematology.PublicControls.MRButton btnOR;
        private Quavito.Hematology.PublicControls.MRButton btnRightBracket;
        private Quavito.Hematology.PublicControls.MRButton btnLeftBracket;
        private Quavito.Hematology.PublicControls.MRButton btnAND;
        private Quavito.Hematology.PublicControls.MRButton btnNotEqu;
        private Quavito.Hematology.PublicControls.MRButton btnSmallEqu;
        private Quavito.Hematology.PublicControls.MRButton btnBigEqu;
        private Quavito.Hematology.PublicControls.MRButton btnEqual;
        private Quavito.Hematology.PublicControls.MRButton btnBig;
        private Quavito.Hematology.PublicControls.MRButton btnSmall;
        private Quavito.Hematology.PublicControls.MRButton btnCancel;
        private Quavito.Hematology.PublicControls.MRButton btnOK;
        private Quavito.Hematology.PublicControls.MRButton btnClear;
        private Quavito.Hematology.PublicControls.MRButton btnDiv;
        private Quavito.Hematology.PublicControls.MRButton btnMul;
        private Quavito.Hematology.PublicControls.MRButton btnSub;
        private Quavito.Hematology.PublicControls.MRButton btnAdd;
        private Quavito.Hematology.PublicControls.MRButton btnPow;
        private Quavito.Hematology.PublicControls.MRButton btnSqrt;
    }
}
