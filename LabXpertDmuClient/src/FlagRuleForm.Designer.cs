#pragma warning disable 1591

namespace LabXpertDmuClient
{
    partial class FlagRuleForm
    {
        /// <summary>
        /// 设计器必需的变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        protected System.Windows.Forms.TextBox textBoxFlagRule;
        private Quavito.Hematology.PublicControls.MRButton btnOR;
        private Quavito.Hematology.PublicControls.MRButton btnAND;
        private Quavito.Hematology.PublicControls.MRButton btnLeftBracket;
        private Quavito.Hematology.PublicControls.MRButton btnRightBracket;
        private Quavito.Hematology.PublicControls.MRButton btnClear;
        private Quavito.Hematology.PublicControls.MRButton btnOK;
        private Quavito.Hematology.PublicControls.MRButton btnCancel;
        private Quavito.Hematology.PublicControls.MRGroupBox groupBoxBtnGroup;
        private System.Windows.Forms.ColumnHeader columnHeaderFlagName;
        private Quavito.Hematology.PublicControls.MRTableLayoutPanel tableLayoutPanel1;
        private Quavito.Hematology.PublicControls.MRPanel panel1;
        private Quavito.Hematology.PublicControls.MRListView listViewFlagRule;
        private Quavito.Hematology.PublicControls.MRButton btnNot;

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

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FlagRuleForm));
            this.textBoxFlagRule = new System.Windows.Forms.TextBox();
            this.listViewFlagRule = new Quavito.Hematology.PublicControls.MRListView();
            this.columnHeaderFlagName = new System.Windows.Forms.ColumnHeader();
            this.btnOR = new Quavito.Hematology.PublicControls.MRButton();
            this.btnAND = new Quavito.Hematology.PublicControls.MRButton();
            this.btnLeftBracket = new Quavito.Hematology.PublicControls.MRButton();
            this.btnRightBracket = new Quavito.Hematology.PublicControls.MRButton();
            this.btnClear = new Quavito.Hematology.PublicControls.MRButton();
            this.btnOK = new Quavito.Hematology.PublicControls.MRButton();
            this.btnCancel = new Quavito.Hematology.PublicControls.MRButton();
            this.groupBoxBtnGroup = new Quavito.Hematology.PublicControls.MRGroupBox();
            this.btnNot = new Quavito.Hematology.PublicControls.MRButton();
            this.tableLayoutPanel1 = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.panel1 = new Quavito.Hematology.PublicControls.MRPanel();
            this.groupBoxBtnGroup.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxFlagRule
            // 
            this.textBoxFlagRule.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxFlagRule.ImeMode = System.Windows.Forms.ImeMode.On;
            this.textBoxFlagRule.Location = new System.Drawing.Point(5, 5);
            this.textBoxFlagRule.Margin = new System.Windows.Forms.Padding(5);
            this.textBoxFlagRule.MaxLength = 3000;
            this.textBoxFlagRule.Multiline = true;
            this.textBoxFlagRule.Name = "textBoxFlagRule";
            this.textBoxFlagRule.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.textBoxFlagRule.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxFlagRule.Size = new System.Drawing.Size(521, 359);
            this.textBoxFlagRule.TabIndex = 0;
            // 
            // listViewFlagRule
            // 
            this.listViewFlagRule.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewFlagRule.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderFlagName});
            this.listViewFlagRule.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.listViewFlagRule.Location = new System.Drawing.Point(536, 5);
            this.listViewFlagRule.Margin = new System.Windows.Forms.Padding(5);
            this.listViewFlagRule.Name = "listViewFlagRule";
            this.listViewFlagRule.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tableLayoutPanel1.SetRowSpan(this.listViewFlagRule, 2);
            this.listViewFlagRule.Size = new System.Drawing.Size(375, 650);
            this.listViewFlagRule.TabIndex = 1;
            this.listViewFlagRule.UseCompatibleStateImageBehavior = false;
            this.listViewFlagRule.View = System.Windows.Forms.View.Details;
            this.listViewFlagRule.ClientSizeChanged += new System.EventHandler(this.OnListViewFlagRuleClientSizeChanged);
            this.listViewFlagRule.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnListViewFlagRuleMouseDown);
            // 
            // columnHeaderFlagName
            // 
            this.columnHeaderFlagName.Text = "Flag名称";
            this.columnHeaderFlagName.Width = 212;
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
            this.btnOR.Location = new System.Drawing.Point(23, 40);
            this.btnOR.Margin = new System.Windows.Forms.Padding(5);
            this.btnOR.Name = "btnOR";
            this.btnOR.Size = new System.Drawing.Size(98, 34);
            this.btnOR.TabIndex = 2;
            this.btnOR.Text = "OR";
            this.btnOR.UseVisualStyleBackColor = true;
            this.btnOR.Click += new System.EventHandler(this.OnBtnORClick);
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
            this.btnAND.Location = new System.Drawing.Point(167, 40);
            this.btnAND.Margin = new System.Windows.Forms.Padding(5);
            this.btnAND.Name = "btnAND";
            this.btnAND.Size = new System.Drawing.Size(98, 34);
            this.btnAND.TabIndex = 3;
            this.btnAND.Text = "AND";
            this.btnAND.UseVisualStyleBackColor = true;
            this.btnAND.Click += new System.EventHandler(this.OnBtnAndClick);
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
            this.btnLeftBracket.Location = new System.Drawing.Point(86, 78);
            this.btnLeftBracket.Margin = new System.Windows.Forms.Padding(5);
            this.btnLeftBracket.Name = "btnLeftBracket";
            this.btnLeftBracket.Size = new System.Drawing.Size(98, 34);
            this.btnLeftBracket.TabIndex = 4;
            this.btnLeftBracket.Text = "(";
            this.btnLeftBracket.UseVisualStyleBackColor = true;
            this.btnLeftBracket.Click += new System.EventHandler(this.OnBtnLeftBracketClick);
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
            this.btnRightBracket.Location = new System.Drawing.Point(240, 78);
            this.btnRightBracket.Margin = new System.Windows.Forms.Padding(5);
            this.btnRightBracket.Name = "btnRightBracket";
            this.btnRightBracket.Size = new System.Drawing.Size(98, 34);
            this.btnRightBracket.TabIndex = 5;
            this.btnRightBracket.Text = ")";
            this.btnRightBracket.UseVisualStyleBackColor = true;
            this.btnRightBracket.Click += new System.EventHandler(this.OnBtnRightBracketClick);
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
            this.btnClear.Location = new System.Drawing.Point(37, 173);
            this.btnClear.Margin = new System.Windows.Forms.Padding(5);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(125, 34);
            this.btnClear.TabIndex = 6;
            this.btnClear.Text = "清空";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.OnBtnClearClick);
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
            this.btnOK.Location = new System.Drawing.Point(197, 173);
            this.btnOK.Margin = new System.Windows.Forms.Padding(5);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(125, 34);
            this.btnOK.TabIndex = 7;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.OnBtnOKClick);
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
            this.btnCancel.Location = new System.Drawing.Point(367, 173);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(5);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(125, 34);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.OnBtnCancelClick);
            // 
            // groupBoxBtnGroup
            // 
            this.groupBoxBtnGroup.Controls.Add(this.btnNot);
            this.groupBoxBtnGroup.Controls.Add(this.btnLeftBracket);
            this.groupBoxBtnGroup.Controls.Add(this.btnAND);
            this.groupBoxBtnGroup.Controls.Add(this.btnOR);
            this.groupBoxBtnGroup.Controls.Add(this.btnRightBracket);
            this.groupBoxBtnGroup.CustomSkin = false;
            this.groupBoxBtnGroup.Location = new System.Drawing.Point(15, 23);
            this.groupBoxBtnGroup.Margin = new System.Windows.Forms.Padding(5);
            this.groupBoxBtnGroup.Name = "groupBoxBtnGroup";
            this.groupBoxBtnGroup.Padding = new System.Windows.Forms.Padding(5);
            this.groupBoxBtnGroup.Size = new System.Drawing.Size(500, 124);
            this.groupBoxBtnGroup.TabIndex = 2;
            this.groupBoxBtnGroup.TabStop = false;
            // 
            // btnNot
            // 
            this.btnNot.BackColor = System.Drawing.Color.Transparent;
            this.btnNot.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnNot.BackgroundImage")));
            this.btnNot.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnNot.ConstHeight = 34;
            this.btnNot.FlatAppearance.BorderSize = 0;
            this.btnNot.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnNot.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnNot.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnNot.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNot.ForeColor = System.Drawing.Color.Black;
            this.btnNot.Image = null;
            this.btnNot.Location = new System.Drawing.Point(328, 40);
            this.btnNot.Margin = new System.Windows.Forms.Padding(5);
            this.btnNot.Name = "btnNot";
            this.btnNot.Size = new System.Drawing.Size(98, 34);
            this.btnNot.TabIndex = 6;
            this.btnNot.Text = "NOT";
            this.btnNot.UseVisualStyleBackColor = true;
            this.btnNot.Click += new System.EventHandler(this.OnBtnNotClick);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 58F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 42F));
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.textBoxFlagRule, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.listViewFlagRule, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(4, 32);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(5, 50, 5, 5);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 55.95238F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 44.04762F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(916, 660);
            this.tableLayoutPanel1.TabIndex = 9;
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.FromArgb(240,248,250);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.groupBoxBtnGroup);
            this.panel1.Controls.Add(this.btnOK);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.btnClear);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(5, 374);
            this.panel1.Margin = new System.Windows.Forms.Padding(5);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(521, 281);
            this.panel1.TabIndex = 0;
            // 
            // FlagRuleForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(924, 696);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = global::LabXpertDmuClient.Properties.Resources.LOGO1;
            this.Margin = new System.Windows.Forms.Padding(7, 5, 7, 5);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(930, 702);
            this.MinimizeBox = false;
            this.Name = "FlagRuleForm";
            this.Padding = new System.Windows.Forms.Padding(4, 32, 4, 4);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "设置Flag规则";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFlagRuleFormFormClosing);
            this.Load += new System.EventHandler(this.OnFlagRuleFormLoad);
            this.Controls.SetChildIndex(this.tableLayoutPanel1, 0);
            this.groupBoxBtnGroup.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
#pragma warning restore 1591
