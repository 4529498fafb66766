namespace LabXpertDmuClient
{
    using Quavito.Hematology.PublicControls;

    partial class LogPanel
    {
        private System.ComponentModel.IContainer components;

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogPanel));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            this.mainPlate = new Quavito.Hematology.PublicControls.PlatePanel();
            this.tabContainer = new Quavito.Hematology.PublicControls.TabPanelContainer();
            this.tabPageAllLog = new System.Windows.Forms.TabPage();
            this.tabPageParamModify = new System.Windows.Forms.TabPage();
            this.tabPageOtherLog = new System.Windows.Forms.TabPage();
            this.commonPanel = new Quavito.Hematology.PublicControls.MRPanel();
            this.commonTableLayout = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.conditionPanel = new Quavito.Hematology.PublicControls.MRPanel();
            this.lblDate = new Quavito.Hematology.PublicControls.MRLabel();
            this.dateBegin = new Quavito.Hematology.PublicControls.MRDateTimePicker();
            this.dateEnd = new Quavito.Hematology.PublicControls.MRDateTimePicker();
            this.label2 = new Quavito.Hematology.PublicControls.MRLabel();
            this.btnExport = new Quavito.Hematology.PublicControls.MRButton();
            this.logGdv = new Quavito.Hematology.PublicControls.MRDataGridView();
            this.column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.column5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabPageFaultInfo = new System.Windows.Forms.TabPage();
            this.tabPageTimeSeqRun = new System.Windows.Forms.TabPage();
            this.tbLogDetail = new Quavito.Hematology.PublicControls.MRTextBox();
            this.mainPlate.SuspendLayout();
            this.tabContainer.SuspendLayout();
            this.commonPanel.SuspendLayout();
            this.commonTableLayout.SuspendLayout();
            this.conditionPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.logGdv)).BeginInit();
            this.SuspendLayout();
            // 
            // mainPlate
            // 
            this.mainPlate.BackColor = System.Drawing.Color.Transparent;
            this.mainPlate.Controls.Add(this.tabContainer);
            this.mainPlate.Controls.Add(this.commonPanel);
            resources.ApplyResources(this.mainPlate, "mainPlate");
            this.mainPlate.Name = "mainPlate";
            this.mainPlate.Title = null;
            // 
            // tabContainer
            // 
            resources.ApplyResources(this.tabContainer, "tabContainer");
            this.tabContainer.Controls.Add(this.tabPageAllLog);
            this.tabContainer.Controls.Add(this.tabPageParamModify);
            this.tabContainer.Controls.Add(this.tabPageOtherLog);
            this.tabContainer.Name = "tabContainer";
            this.tabContainer.SelectedIndex = 0;
            this.tabContainer.SelectedIndexChanged += new System.EventHandler(this.NavigationControl_ButtonItemClick);
            // 
            // tabPageAllLog
            // 
            this.tabPageAllLog.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tabPageAllLog, "tabPageAllLog");
            this.tabPageAllLog.Name = "tabPageAllLog";
            // 
            // tabPageParamModify
            // 
            this.tabPageParamModify.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tabPageParamModify, "tabPageParamModify");
            this.tabPageParamModify.Name = "tabPageParamModify";
            // 
            // tabPageOtherLog
            // 
            this.tabPageOtherLog.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tabPageOtherLog, "tabPageOtherLog");
            this.tabPageOtherLog.Name = "tabPageOtherLog";
            // 
            // commonPanel
            // 
            resources.ApplyResources(this.commonPanel, "commonPanel");
            this.commonPanel.Controls.Add(this.commonTableLayout);
            this.commonPanel.Name = "commonPanel";
            // 
            // commonTableLayout
            // 
            resources.ApplyResources(this.commonTableLayout, "commonTableLayout");
            this.commonTableLayout.Controls.Add(this.conditionPanel, 0, 0);
            this.commonTableLayout.Controls.Add(this.logGdv, 0, 1);
            this.commonTableLayout.Controls.Add(this.tbLogDetail, 0, 2);
            this.commonTableLayout.Name = "commonTableLayout";
            // 
            // conditionPanel
            // 
            this.conditionPanel.Controls.Add(this.lblDate);
            this.conditionPanel.Controls.Add(this.dateBegin);
            this.conditionPanel.Controls.Add(this.dateEnd);
            this.conditionPanel.Controls.Add(this.label2);
            this.conditionPanel.Controls.Add(this.btnExport);
            resources.ApplyResources(this.conditionPanel, "conditionPanel");
            this.conditionPanel.Name = "conditionPanel";
            // 
            // lblDate
            // 
            this.lblDate.Identifier = null;
            resources.ApplyResources(this.lblDate, "lblDate");
            this.lblDate.Name = "lblDate";
            this.lblDate.PageRepeatPrint = false;
            this.lblDate.PrintId = null;
            this.lblDate.UseMnemonic = false;
            // 
            // dateBegin
            // 
            this.dateBegin.AllowUserClearValue = false;
            this.dateBegin.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            resources.ApplyResources(this.dateBegin, "dateBegin");
            this.dateBegin.Name = "dateBegin";
            this.dateBegin.Value = new System.DateTime(2014, 11, 6, 19, 13, 7, 976);
            // 
            // dateEnd
            // 
            this.dateEnd.AllowUserClearValue = false;
            this.dateEnd.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            resources.ApplyResources(this.dateEnd, "dateEnd");
            this.dateEnd.Name = "dateEnd";
            this.dateEnd.Value = new System.DateTime(2014, 11, 6, 19, 13, 7, 978);
            // 
            // label2
            // 
            this.label2.Identifier = null;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            this.label2.PageRepeatPrint = false;
            this.label2.PrintId = null;
            this.label2.UseMnemonic = false;
            // 
            // btnExport
            // 
            this.btnExport.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnExport, "btnExport");
            this.btnExport.ConstHeight = 34;
            this.btnExport.FlatAppearance.BorderSize = 0;
            this.btnExport.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnExport.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnExport.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnExport.Name = "btnExport";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.BtnExport_Click);
            // 
            // logGdv
            // 
            this.logGdv.AllowUserToAddRows = false;
            this.logGdv.AllowUserToDeleteRows = false;
            this.logGdv.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.logGdv.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleVertical;
            this.logGdv.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(159)))), ((int)(((byte)(208)))));
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(18)))), ((int)(((byte)(40)))), ((int)(((byte)(65)))));
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.logGdv.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.logGdv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.column1,
            this.column2,
            this.column3,
            this.column4,
            this.column5});
            this.logGdv.CrossHeadText = null;
            resources.ApplyResources(this.logGdv, "logGdv");
            this.logGdv.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.logGdv.Identifier = null;
            this.logGdv.Name = "logGdv";
            this.logGdv.PageRepeatPrint = false;
            this.logGdv.PrintId = null;
            this.logGdv.ReadOnly = true;
            this.logGdv.RowHeadersVisible = false;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.logGdv.RowsDefaultCellStyle = dataGridViewCellStyle2;
            this.logGdv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.logGdv.VirtualModeSortedColumn = null;
            this.logGdv.VirtualModeSortOrder = System.Windows.Forms.SortOrder.None;
            // 
            // column1
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.column1.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.column1, "column1");
            this.column1.Name = "column1";
            this.column1.ReadOnly = true;
            // 
            // column2
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.column2.DefaultCellStyle = dataGridViewCellStyle4;
            resources.ApplyResources(this.column2, "column2");
            this.column2.Name = "column2";
            this.column2.ReadOnly = true;
            // 
            // column3
            // 
            resources.ApplyResources(this.column3, "column3");
            this.column3.Name = "column3";
            this.column3.ReadOnly = true;
            // 
            // column4
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.column4.DefaultCellStyle = dataGridViewCellStyle5;
            resources.ApplyResources(this.column4, "column4");
            this.column4.Name = "column4";
            this.column4.ReadOnly = true;
            // 
            // column5
            // 
            this.column5.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.column5.DefaultCellStyle = dataGridViewCellStyle6;
            resources.ApplyResources(this.column5, "column5");
            this.column5.Name = "column5";
            this.column5.ReadOnly = true;
            // 
            // tabPageFaultInfo
            // 
            this.tabPageFaultInfo.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tabPageFaultInfo, "tabPageFaultInfo");
            this.tabPageFaultInfo.Name = "tabPageFaultInfo";
            // 
            // tabPageTimeSeqRun
            // 
            this.tabPageTimeSeqRun.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tabPageTimeSeqRun, "tabPageTimeSeqRun");
            this.tabPageTimeSeqRun.Name = "tabPageTimeSeqRun";
            // 
            // tbLogDetail
            // 
            resources.ApplyResources(this.tbLogDetail, "tbLogDetail");
            this.tbLogDetail.Name = "tbLogDetail";
            this.tbLogDetail.ReadOnly = true;
            this.tbLogDetail.Multiline = true;
            this.tbLogDetail.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            // 
            // LogPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.mainPlate);
            this.Name = "LogPanel";
            resources.ApplyResources(this, "$this");
            this.mainPlate.ResumeLayout(false);
            this.tabContainer.ResumeLayout(false);
            this.commonPanel.ResumeLayout(false);
            this.commonTableLayout.ResumeLayout(false);
            this.commonTableLayout.PerformLayout();
            this.conditionPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.logGdv)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private PlatePanel mainPlate;
        private TabPanelContainer tabContainer;
        private System.Windows.Forms.TabPage tabPageAllLog;
        private System.Windows.Forms.TabPage tabPageOtherLog;
        private System.Windows.Forms.TabPage tabPageParamModify;
        private System.Windows.Forms.TabPage tabPageFaultInfo;
        private System.Windows.Forms.TabPage tabPageTimeSeqRun;
        private MRPanel commonPanel;
        private MRTableLayoutPanel commonTableLayout;
        private MRPanel conditionPanel;
        private MRLabel lblDate;
        private MRDateTimePicker dateBegin;
        private MRDateTimePicker dateEnd;
        private MRLabel label2;
        private MRButton btnExport;
        private MRDataGridView logGdv;
        private System.Windows.Forms.DataGridViewTextBoxColumn column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn column3;
        private System.Windows.Forms.DataGridViewTextBoxColumn column4;
        private System.Windows.Forms.DataGridViewTextBoxColumn column5;
        private MRTextBox tbLogDetail;
    }
}
