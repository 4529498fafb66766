namespace LabXpertDmuClient
{
    partial class ResultControlbase
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.resultDgv = new LabXpertDmuClient.ResultDataGridView();
            this.Status = new System.Windows.Forms.DataGridViewImageColumn();
            this.Selected = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ParamName = new LabXpertDmuClient.ResultColumn();
            this.Flag = new LabXpertDmuClient.ResultFlagColumn();
            this.Result = new LabXpertDmuClient.ResultColumn();
            this.RefFlag = new LabXpertDmuClient.ResultFlagColumn();
            this.RefResult = new LabXpertDmuClient.ResultColumn();
            this.DeltaCheckP = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DeltaCheckA = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.History1 = new LabXpertDmuClient.ResultColumn();
            this.History2 = new LabXpertDmuClient.ResultColumn();
            this.Unit = new LabXpertDmuClient.ResultColumn();
            this.ColumnScale = new LabXpertDmuClient.DataGridViewRefRangeColumn();
            ((System.ComponentModel.ISupportInitialize)(this.resultDgv)).BeginInit();
            this.SuspendLayout();
            // 
            // resultDgv
            // 
            this.resultDgv.AllowUserToAddRows = false;
            this.resultDgv.AllowUserToDeleteRows = false;
            this.resultDgv.AllowUserToResizeRows = false;
            this.resultDgv.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.resultDgv.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.resultDgv.ColumnHeadersHeight = 25;
            this.resultDgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.resultDgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Status,
            this.Selected,
            this.ParamName,
            this.Flag,
            this.Result,
            this.RefFlag,
            this.RefResult,
            this.DeltaCheckP,
            this.DeltaCheckA,
            this.History1,
            this.History2,
            this.Unit,
            this.ColumnScale});
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.BottomLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.Padding = new System.Windows.Forms.Padding(1, 1, 1, 0);
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.resultDgv.DefaultCellStyle = dataGridViewCellStyle1;
            this.resultDgv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.resultDgv.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.resultDgv.EnableHeadersVisualStyles = false;
            this.resultDgv.GridColor = System.Drawing.Color.White;
            this.resultDgv.GroupLineColor = System.Drawing.Color.DarkGray;
            this.resultDgv.Location = new System.Drawing.Point(0, 0);
            this.resultDgv.Margin = new System.Windows.Forms.Padding(0);
            this.resultDgv.MultiSelect = false;
            this.resultDgv.Name = "resultDgv";
            this.resultDgv.RowHeadersVisible = false;
            this.resultDgv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.resultDgv.ShowCellToolTips = false;
            this.resultDgv.Size = new System.Drawing.Size(787, 683);
            this.resultDgv.TabIndex = 0;
            // 
            // Status
            // 
            this.Status.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Status.FillWeight = 51F;
            this.Status.HeaderText = "状态";
            this.Status.Name = "Status";
            this.Status.ReadOnly = true;
            this.Status.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Status.Width = 48;
            // 
            // Selected
            // 
            this.Selected.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Selected.FillWeight = 54F;
            this.Selected.HeaderText = "复查";
            this.Selected.Name = "Selected";
            this.Selected.ReadOnly = true;
            this.Selected.Width = 54;
            // 
            // ParamName
            // 
            this.ParamName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ParamName.FillWeight = 73F;
            this.ParamName.HeaderText = "参数";
            this.ParamName.Name = "ParamName";
            this.ParamName.ReadOnly = true;
            this.ParamName.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ParamName.Width = 95;
            // 
            // Flag
            // 
            this.Flag.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Flag.FillWeight = 51F;
            this.Flag.HeaderText = "报警";
            this.Flag.Name = "Flag";
            this.Flag.ReadOnly = true;
            this.Flag.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Flag.Width = 48;
            // 
            // Result
            // 
            this.Result.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Result.FillWeight = 71F;
            this.Result.HeaderText = "结果";
            this.Result.Name = "Result";
            this.Result.ReadOnly = true;
            this.Result.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Result.Width = 72;
            // 
            // RefFlag
            // 
            this.RefFlag.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.RefFlag.FillWeight = 51F;
            this.RefFlag.HeaderText = "参考报警";
            this.RefFlag.Name = "RefFlag";
            this.RefFlag.ReadOnly = true;
            this.RefFlag.Width = 48;
            // 
            // RefResult
            // 
            this.RefResult.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.RefResult.FillWeight = 161F;
            this.RefResult.HeaderText = "参考结果";
            this.RefResult.Name = "RefResult";
            this.RefResult.ReadOnly = true;
            this.RefResult.Width = 150;
            // 
            // DeltaCheckP
            // 
            this.DeltaCheckP.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.DeltaCheckP.FillWeight = 71F;
            this.DeltaCheckP.HeaderText = "Delta(%)";
            this.DeltaCheckP.Name = "DeltaCheckP";
            this.DeltaCheckP.ReadOnly = true;
            this.DeltaCheckP.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.DeltaCheckP.Visible = false;
            this.DeltaCheckP.Width = 72;
            // 
            // DeltaCheckA
            // 
            this.DeltaCheckA.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.DeltaCheckA.FillWeight = 71F;
            this.DeltaCheckA.HeaderText = "Delta(#)";
            this.DeltaCheckA.Name = "DeltaCheckA";
            this.DeltaCheckA.ReadOnly = true;
            this.DeltaCheckA.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.DeltaCheckA.Width = 72;
            // 
            // History1
            // 
            this.History1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.History1.FillWeight = 71F;
            this.History1.HeaderText = "历史1";
            this.History1.Name = "History1";
            this.History1.ReadOnly = true;
            this.History1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.History1.Width = 66;
            // 
            // History2
            // 
            this.History2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.History2.FillWeight = 71F;
            this.History2.HeaderText = "历史2";
            this.History2.Name = "History2";
            this.History2.ReadOnly = true;
            this.History2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.History2.Width = 66;
            // 
            // Unit
            // 
            this.Unit.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Unit.FillWeight = 86F;
            this.Unit.HeaderText = "单位";
            this.Unit.MinimumWidth = 75;
            this.Unit.Name = "Unit";
            this.Unit.ReadOnly = true;
            this.Unit.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // ColumnScale
            // 
            this.ColumnScale.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ColumnScale.FillWeight = 71F;
            this.ColumnScale.HeaderText = "参考范围";
            this.ColumnScale.MinimumWidth = 225;
            this.ColumnScale.Name = "ColumnScale";
            this.ColumnScale.ReadOnly = true;
            this.ColumnScale.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // ResultControlbase
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.resultDgv);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ResultControlbase";
            this.Size = new System.Drawing.Size(787, 683);
            ((System.ComponentModel.ISupportInitialize)(this.resultDgv)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        protected ResultDataGridView resultDgv;
        private System.Windows.Forms.DataGridViewImageColumn Status;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Selected;
        private ResultColumn ParamName;
        private ResultFlagColumn Flag;
        private ResultColumn Result;
        private ResultFlagColumn RefFlag;
        private ResultColumn RefResult;
        private System.Windows.Forms.DataGridViewTextBoxColumn DeltaCheckP;
        private System.Windows.Forms.DataGridViewTextBoxColumn DeltaCheckA;
        private ResultColumn History1;
        private ResultColumn History2;
        private ResultColumn Unit;
        private DataGridViewRefRangeColumn ColumnScale;
    }
}
