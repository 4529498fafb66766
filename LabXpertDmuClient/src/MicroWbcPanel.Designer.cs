namespace LabXpertDmuClient
{
    partial class MicroWbcPanel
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
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.mrGroupBox1 = new Quavito.Hematology.PublicControls.MRGroupBox();
            this.btnInsert = new MRPlainButton();
            this.btnRevise = new MRPlainButton();
            this.btnDel = new MRPlainButton();
            this.btnAdd = new MRPlainButton();
            this.btnCountTool = new MRPlainButton();           
            this.dgv = new SetupDataGridView();
            this.colCheck = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colName = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colValue = new DGVTextBoxColumn();
            this.mrGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).BeginInit();
            this.SuspendLayout();
            // 
            // mrGroupBox1
            // 
            this.mrGroupBox1.BackColor = System.Drawing.Color.Transparent;
            this.mrGroupBox1.Controls.Add(this.btnInsert);
            this.mrGroupBox1.Controls.Add(this.btnRevise);
            this.mrGroupBox1.Controls.Add(this.btnDel);
            this.mrGroupBox1.Controls.Add(this.btnAdd);
            this.mrGroupBox1.Controls.Add(this.btnCountTool);            
            this.mrGroupBox1.Controls.Add(this.dgv);
            this.mrGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mrGroupBox1.Location = new System.Drawing.Point(0, 0);
            this.mrGroupBox1.Name = "mrGroupBox1";
            this.mrGroupBox1.Size = new System.Drawing.Size(428, 333);
            this.mrGroupBox1.TabIndex = 0;
            this.mrGroupBox1.TabStop = false;
            this.mrGroupBox1.Text = "白细胞分类结果";
            // 
            // btnInsert
            // 
            this.btnInsert.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnInsert.BackColor = System.Drawing.Color.Transparent;
            this.btnInsert.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnInsert.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(176)))), ((int)(((byte)(38)))));
            this.btnInsert.ConstHeight = 34;
            this.btnInsert.FlatAppearance.BorderSize = 0;
            this.btnInsert.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnInsert.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnInsert.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnInsert.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnInsert.FloatImg = null;
            this.btnInsert.FocusImg = null;
            this.btnInsert.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(176)))), ((int)(((byte)(38)))));
            this.btnInsert.Image = null;
            this.btnInsert.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnInsert.InvalidImg = null;
            this.btnInsert.Location = new System.Drawing.Point(48, 293);
            this.btnInsert.Name = "btnInsert";
            this.btnInsert.NormalImg = null;
            this.btnInsert.PressedImg = null;
            this.btnInsert.ShowBorder = true;
            this.btnInsert.Size = new System.Drawing.Size(34, 34);
            this.btnInsert.TabIndex = 5;
            this.btnInsert.UseVisualStyleBackColor = false;
            this.btnInsert.Click += new System.EventHandler(this.OnbtnInsert_Click);
            // 
            // btnRevise
            // 
            this.btnRevise.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnRevise.BackColor = System.Drawing.Color.Transparent;
            this.btnRevise.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnRevise.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(176)))), ((int)(((byte)(38)))));
            this.btnRevise.ConstHeight = 34;
            this.btnRevise.FlatAppearance.BorderSize = 0;
            this.btnRevise.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnRevise.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnRevise.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnRevise.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRevise.FloatImg = null;
            this.btnRevise.FocusImg = null;
            this.btnRevise.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(176)))), ((int)(((byte)(38)))));
            this.btnRevise.Image = null;
            this.btnRevise.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRevise.InvalidImg = null;
            this.btnRevise.Location = new System.Drawing.Point(8, 293);
            this.btnRevise.Name = "btnRevise";
            this.btnRevise.NormalImg = null;
            this.btnRevise.PressedImg = null;
            this.btnRevise.ShowBorder = true;
            this.btnRevise.Size = new System.Drawing.Size(34, 34);
            this.btnRevise.TabIndex = 4;
            this.btnRevise.UseVisualStyleBackColor = false;
            this.btnRevise.Click += new System.EventHandler(this.OnbtnRevise_Click);
            // 
            // btnDel
            // 
            this.btnDel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDel.BackColor = System.Drawing.Color.Transparent;
            this.btnDel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnDel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(176)))), ((int)(((byte)(38)))));
            this.btnDel.ConstHeight = 34;
            this.btnDel.FlatAppearance.BorderSize = 0;
            this.btnDel.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnDel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnDel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnDel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDel.FloatImg = null;
            this.btnDel.FocusImg = null;
            this.btnDel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(176)))), ((int)(((byte)(38)))));
            this.btnDel.Image = null;
            this.btnDel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDel.InvalidImg = null;
            this.btnDel.Location = new System.Drawing.Point(384, 293);
            this.btnDel.Name = "btnDel";
            this.btnDel.NormalImg = null;
            this.btnDel.PressedImg = null;
            this.btnDel.ShowBorder = true;
            this.btnDel.Size = new System.Drawing.Size(34, 34);
            this.btnDel.TabIndex = 3;
            this.btnDel.UseVisualStyleBackColor = false;
            this.btnDel.Click += new System.EventHandler(this.BtnDel_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAdd.BackColor = System.Drawing.Color.Transparent;
            this.btnAdd.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnAdd.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(176)))), ((int)(((byte)(38)))));
            this.btnAdd.ConstHeight = 34;
            this.btnAdd.FlatAppearance.BorderSize = 0;
            this.btnAdd.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnAdd.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnAdd.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAdd.FloatImg = null;
            this.btnAdd.FocusImg = null;
            this.btnAdd.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(176)))), ((int)(((byte)(38)))));
            this.btnAdd.Image = null;
            this.btnAdd.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAdd.InvalidImg = null;
            this.btnAdd.Location = new System.Drawing.Point(344, 293);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.NormalImg = null;
            this.btnAdd.PressedImg = null;
            this.btnAdd.ShowBorder = true;
            this.btnAdd.Size = new System.Drawing.Size(34, 34);
            this.btnAdd.TabIndex = 2;
            this.btnAdd.UseVisualStyleBackColor = false;
            this.btnAdd.Click += new System.EventHandler(this.OnBtnAddClick);
            // 
            // btnCountTool
            // 
            this.btnCountTool.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCountTool.BackColor = System.Drawing.Color.Transparent;
            this.btnCountTool.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnCountTool.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(176)))), ((int)(((byte)(38)))));
            this.btnCountTool.ConstHeight = 34;
            this.btnCountTool.FlatAppearance.BorderSize = 0;
            this.btnCountTool.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnCountTool.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnCountTool.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnCountTool.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCountTool.FloatImg = null;
            this.btnCountTool.FocusImg = null;
            this.btnCountTool.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(176)))), ((int)(((byte)(38)))));
            this.btnCountTool.Image = null;
            this.btnCountTool.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCountTool.InvalidImg = null;
            this.btnCountTool.Location = new System.Drawing.Point(88, 293);
            this.btnCountTool.Name = "btnCountTool";
            this.btnCountTool.NormalImg = null;
            this.btnCountTool.PressedImg = null;
            this.btnCountTool.ShowBorder = true;
            this.btnCountTool.Size = new System.Drawing.Size(34, 34);
            this.btnCountTool.TabIndex = 1;
            this.btnCountTool.UseVisualStyleBackColor = false;
            this.btnCountTool.Click += new System.EventHandler(this.BtnCountTool_Click);
            // 
            // dgv
            // 
            this.dgv.AllowUserToAddRows = false;
            this.dgv.AllowUserToDeleteRows = false;
            this.dgv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colCheck,
            this.colName,
            this.colValue});
            this.dgv.CrossHeadText = null;
            this.dgv.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgv.Identifier = null;
            this.dgv.Location = new System.Drawing.Point(0, 29);
            this.dgv.MultiSelect = false;
            this.dgv.Name = "dgv";
            this.dgv.PageRepeatPrint = false;
            this.dgv.PrintId = null;
            this.dgv.RowHeadersVisible = false;
            this.dgv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv.Size = new System.Drawing.Size(428, 256);
            this.dgv.TabIndex = 0;
            this.dgv.VirtualModeSortedColumn = null;
            this.dgv.VirtualModeSortOrder = System.Windows.Forms.SortOrder.None;
            // 
            // colCheck
            // 
            this.colCheck.HeaderText = "";
            this.colCheck.MinimumWidth = 30;
            this.colCheck.Name = "colCheck";
            this.colCheck.Width = 30;
            // 
            // colName
            // 
            this.colName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colName.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            this.colName.HeaderText = "参数";
            this.colName.Name = "colName";
            // 
            // colValue
            // 
            this.colValue.AdvancedProperty.DecimalDigits = 1;
            this.colValue.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitalOnly;
            this.colValue.AdvancedProperty.Maxvalue = 100D;
            this.colValue.AdvancedProperty.Minvalue = 0D;
            this.colValue.HeaderText = "%";
            this.colValue.MinimumWidth = 55;
            this.colValue.Name = "colValue";
            this.colValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colValue.Width = 55;
            // 
            // MicroWbcPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.mrGroupBox1);
            this.Name = "MicroWbcPanel";
            this.Size = new System.Drawing.Size(428, 333);
            this.mrGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
