namespace LabXpertDmuClient
{
    partial class PositiveCheckPanel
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

        private void InitializeComponent()
        {
            this.tableLayout = new System.Windows.Forms.TableLayoutPanel();
            this.dgvRule = new LabXpertDmuClient.SetupDataGridView();
            this.colRuleitem = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colEnable = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colParam = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colAlert = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMsg = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colRecheckInstruction = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colUsedRate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPassRate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnlButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.btnAdd = new Quavito.Hematology.PublicControls.MRButton();
            this.btnDel = new Quavito.Hematology.PublicControls.MRButton();
            this.pnlRuleEditor = new System.Windows.Forms.Panel();
            this.tableLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRule)).BeginInit();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayout
            // 
            this.tableLayout.ColumnCount = 1;
            this.tableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayout.Controls.Add(this.dgvRule, 0, 0);
            this.tableLayout.Controls.Add(this.pnlButtons, 0, 1);
            this.tableLayout.Controls.Add(this.pnlRuleEditor, 0, 2);
            this.tableLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayout.Location = new System.Drawing.Point(0, 0);
            this.tableLayout.Name = "tableLayout";
            this.tableLayout.RowCount = 3;
            this.tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 160F));
            this.tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayout.Size = new System.Drawing.Size(745, 880);
            this.tableLayout.TabIndex = 0;
            // 
            // dgvRule
            // 
            this.dgvRule.AllowUserToAddRows = false;
            this.dgvRule.AllowUserToDeleteRows = false;
            this.dgvRule.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colRuleitem,
            this.colEnable,
            this.colName,
            this.colParam,
            this.colAlert,
            this.colMsg,
            this.colRecheckInstruction,
            this.colUsedRate,
            this.colPassRate});
            this.dgvRule.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvRule.MultiSelect = false;
            this.dgvRule.Name = "dgvRule";
            this.dgvRule.RowHeadersVisible = false;
            this.dgvRule.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvRule.TabIndex = 0;
            // 
            // colRuleitem
            // 
            this.colRuleitem.Name = "ruleitem";
            this.colRuleitem.Visible = false;
            // 
            // colEnable
            // 
            this.colEnable.HeaderText = "#启用";
            this.colEnable.Name = "IDS_SET_ENABLE";
            this.colEnable.Width = 50;
            // 
            // colName
            // 
            this.colName.HeaderText = "#规则名称";
            this.colName.Name = "IDS_SET_RULE_NAME";
            this.colName.ReadOnly = true;
            this.colName.Width = 110;
            // 
            // colParam
            // 
            this.colParam.HeaderText = "#忽略参数范围";
            this.colParam.Name = "IDS_SET_IGNORE_PARAM_RANGE";
            this.colParam.ReadOnly = true;
            this.colParam.Width = 110;
            // 
            // colAlert
            // 
            this.colAlert.HeaderText = "#忽略报警";
            this.colAlert.Name = "IDS_SET_IGNORE_ALART";
            this.colAlert.ReadOnly = true;
            this.colAlert.Width = 110;
            // 
            // colMsg
            // 
            this.colMsg.HeaderText = "#提示信息";
            this.colMsg.Name = "IDS_SET_RULE_MSG";
            this.colMsg.ReadOnly = true;
            this.colMsg.Width = 110;
            // 
            // colRecheckInstruction
            // 
            this.colRecheckInstruction.HeaderText = "#复检模式";
            this.colRecheckInstruction.Name = "IDS_REEXAM_MODE";
            this.colRecheckInstruction.ReadOnly = true;
            this.colRecheckInstruction.Width = 90;
            // 
            // colUsedRate
            // 
            this.colUsedRate.HeaderText = "#使用率";
            this.colUsedRate.Name = "IDS_SET_RULE_USAGE_RATIO";
            this.colUsedRate.ReadOnly = true;
            this.colUsedRate.Width = 70;
            // 
            // colPassRate
            // 
            this.colPassRate.HeaderText = "#通过率";
            this.colPassRate.Name = "IDS_SET_RULE_PASS_RATIO";
            this.colPassRate.ReadOnly = true;
            this.colPassRate.Width = 70;
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnAdd);
            this.pnlButtons.Controls.Add(this.btnDel);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.TabIndex = 1;
            // 
            // btnAdd
            // 
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(90, 30);
            this.btnAdd.TabIndex = 0;
            this.btnAdd.Text = "#添加";
            this.btnAdd.Click += new System.EventHandler(this.OnAddClick);
            // 
            // btnDel
            // 
            this.btnDel.Name = "btnDel";
            this.btnDel.Size = new System.Drawing.Size(90, 30);
            this.btnDel.TabIndex = 1;
            this.btnDel.Text = "#删除";
            this.btnDel.Click += new System.EventHandler(this.OnDelClick);
            // 
            // pnlRuleEditor
            // 
            this.pnlRuleEditor.AutoScroll = true;
            this.pnlRuleEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlRuleEditor.Name = "pnlRuleEditor";
            this.pnlRuleEditor.TabIndex = 2;
            // 
            // PositiveCheckPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.tableLayout);
            this.Name = "PositiveCheckPanel";
            this.Size = new System.Drawing.Size(745, 880);
            this.tableLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvRule)).EndInit();
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel tableLayout;
        private LabXpertDmuClient.SetupDataGridView dgvRule;
        private System.Windows.Forms.DataGridViewTextBoxColumn colRuleitem;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colEnable;
        private System.Windows.Forms.DataGridViewTextBoxColumn colName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colParam;
        private System.Windows.Forms.DataGridViewTextBoxColumn colAlert;
        private System.Windows.Forms.DataGridViewTextBoxColumn colMsg;
        private System.Windows.Forms.DataGridViewTextBoxColumn colRecheckInstruction;
        private System.Windows.Forms.DataGridViewTextBoxColumn colUsedRate;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPassRate;
        private System.Windows.Forms.FlowLayoutPanel pnlButtons;
        private Quavito.Hematology.PublicControls.MRButton btnAdd;
        private Quavito.Hematology.PublicControls.MRButton btnDel;
        private System.Windows.Forms.Panel pnlRuleEditor;
    }
}
