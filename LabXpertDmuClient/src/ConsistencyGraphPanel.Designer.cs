namespace LabXpertDmuClient
{
    partial class ConsistencyGraphPanel
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.mainTbl = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.GroupAndDataFilterPanel = new Quavito.Hematology.PublicControls.MRPanel();
            this.dtpStart = new MRCustomDtp();
            this.TimeRangeSepLine = new Quavito.Hematology.PublicControls.Line();
            this.combFilterParam = new Quavito.Hematology.PublicControls.MRComboBox();
            this.lblGroup = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblDataFilterRange = new Quavito.Hematology.PublicControls.MRLabel();
            this.dtpEnd = new MRCustomDtp();
            this.combFilterStart = new Quavito.Hematology.PublicControls.MRTextBox();
            this.combGroup = new Quavito.Hematology.PublicControls.MRComboBox();
            this.DataFilterRangeSepLine = new Quavito.Hematology.PublicControls.Line();
            this.lblTimeRange = new Quavito.Hematology.PublicControls.MRLabel();
            this.combFilterEnd = new Quavito.Hematology.PublicControls.MRTextBox();
            this.IvdItemsPanel = new Quavito.Hematology.PublicControls.MRPanel();
            this.lblLegend = new System.Windows.Forms.Label();
            this.lblSeparate = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblL2 = new Quavito.Hematology.PublicControls.MRTextBox();
            this.ckbL2 = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.lblL1 = new Quavito.Hematology.PublicControls.MRTextBox();
            this.ckbL1 = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.lblGraghRefLine = new Quavito.Hematology.PublicControls.MRLabel();
            this.ContentSepLine = new Quavito.Hematology.PublicControls.Line();
            this.consistencyGraphCtrl = new Quavito.Hematology.CustomControls.ConsistencyGraphCtrl();
            this.mainTbl.SuspendLayout();
            this.GroupAndDataFilterPanel.SuspendLayout();
            this.IvdItemsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainTbl
            // 
            this.mainTbl.ColumnCount = 5;
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 28.51984F));
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 36.47887F));
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35.00129F));
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.mainTbl.Controls.Add(this.GroupAndDataFilterPanel, 1, 1);
            this.mainTbl.Controls.Add(this.IvdItemsPanel, 1, 3);
            this.mainTbl.Controls.Add(this.ContentSepLine, 1, 2);
            this.mainTbl.Controls.Add(this.consistencyGraphCtrl, 1, 4);
            this.mainTbl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTbl.Location = new System.Drawing.Point(0, 0);
            this.mainTbl.Name = "mainTbl";
            this.mainTbl.RowCount = 6;
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 62F));
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.mainTbl.Size = new System.Drawing.Size(1395, 879);
            this.mainTbl.TabIndex = 12;
            // 
            // GroupAndDataFilterPanel
            // 
            this.mainTbl.SetColumnSpan(this.GroupAndDataFilterPanel, 3);
            this.GroupAndDataFilterPanel.Controls.Add(this.dtpStart);
            this.GroupAndDataFilterPanel.Controls.Add(this.TimeRangeSepLine);
            this.GroupAndDataFilterPanel.Controls.Add(this.combFilterParam);
            this.GroupAndDataFilterPanel.Controls.Add(this.lblGroup);
            this.GroupAndDataFilterPanel.Controls.Add(this.lblDataFilterRange);
            this.GroupAndDataFilterPanel.Controls.Add(this.dtpEnd);
            this.GroupAndDataFilterPanel.Controls.Add(this.combFilterStart);
            this.GroupAndDataFilterPanel.Controls.Add(this.combGroup);
            this.GroupAndDataFilterPanel.Controls.Add(this.DataFilterRangeSepLine);
            this.GroupAndDataFilterPanel.Controls.Add(this.lblTimeRange);
            this.GroupAndDataFilterPanel.Controls.Add(this.combFilterEnd);
            this.GroupAndDataFilterPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GroupAndDataFilterPanel.Location = new System.Drawing.Point(23, 13);
            this.GroupAndDataFilterPanel.Name = "GroupAndDataFilterPanel";
            this.GroupAndDataFilterPanel.Size = new System.Drawing.Size(1351, 54);
            this.GroupAndDataFilterPanel.TabIndex = 2;
            // 
            // dtpStart
            // 
            this.dtpStart.Location = new System.Drawing.Point(441, 11);
            this.dtpStart.Name = "dtpStart";
            this.dtpStart.Padding = new System.Windows.Forms.Padding(3);
            this.dtpStart.Size = new System.Drawing.Size(142, 30);
            this.dtpStart.TabIndex = 2;
            this.dtpStart.Value = new System.DateTime(2019, 11, 28, 21, 55, 42, 697);
            // 
            // TimeRangeSepLine
            // 
            this.TimeRangeSepLine.BackColor = System.Drawing.Color.Transparent;
            this.TimeRangeSepLine.Identifier = null;
            this.TimeRangeSepLine.LineEndCap = System.Drawing.Drawing2D.LineCap.Square;
            this.TimeRangeSepLine.LineStartCap = System.Drawing.Drawing2D.LineCap.Square;
            this.TimeRangeSepLine.LineStyle = Quavito.Hematology.PublicControls.LineStyle.Vertical;
            this.TimeRangeSepLine.LineWidth = 1F;
            this.TimeRangeSepLine.Location = new System.Drawing.Point(588, 17);
            this.TimeRangeSepLine.Name = "TimeRangeSepLine";
            this.TimeRangeSepLine.PageRepeatPrint = false;
            this.TimeRangeSepLine.PrintId = null;
            this.TimeRangeSepLine.Size = new System.Drawing.Size(4, 21);
            this.TimeRangeSepLine.TabIndex = 4;
            this.TimeRangeSepLine.Text = "line1";
            // 
            // combFilterParam
            // 
            this.combFilterParam.AdvancedProperty.AutoSizeDropDownWith = true;
            this.combFilterParam.AdvancedProperty.DeselectInUnfocusedState = true;
            this.combFilterParam.AdvancedProperty.DeselectOnFontChanged = true;
            this.combFilterParam.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.combFilterParam.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.combFilterParam.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.combFilterParam.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.combFilterParam.FormattingEnabled = true;
            this.combFilterParam.Location = new System.Drawing.Point(913, 13);
            this.combFilterParam.Name = "combFilterParam";
            this.combFilterParam.ReadOnly = false;
            this.combFilterParam.Size = new System.Drawing.Size(105, 20);
            this.combFilterParam.TabIndex = 1;
            this.combFilterParam.Visible = false;
            // 
            // lblGroup
            // 
            this.lblGroup.Identifier = null;
            this.lblGroup.Image = null;
            this.lblGroup.Location = new System.Drawing.Point(15, 16);
            this.lblGroup.Name = "lblGroup";
            this.lblGroup.PageRepeatPrint = false;
            this.lblGroup.PrintId = null;
            this.lblGroup.Size = new System.Drawing.Size(72, 21);
            this.lblGroup.TabIndex = 0;
            this.lblGroup.Text = "#分组";
            this.lblGroup.UseMnemonic = false;
            // 
            // lblDataFilterRange
            // 
            this.lblDataFilterRange.Identifier = null;
            this.lblDataFilterRange.Image = null;
            this.lblDataFilterRange.Location = new System.Drawing.Point(816, 16);
            this.lblDataFilterRange.Name = "lblDataFilterRange";
            this.lblDataFilterRange.PageRepeatPrint = false;
            this.lblDataFilterRange.PrintId = null;
            this.lblDataFilterRange.Size = new System.Drawing.Size(94, 21);
            this.lblDataFilterRange.TabIndex = 0;
            this.lblDataFilterRange.Text = "#数据过滤";
            this.lblDataFilterRange.UseMnemonic = false;
            this.lblDataFilterRange.Visible = false;
            // 
            // dtpEnd
            // 
            this.dtpEnd.Location = new System.Drawing.Point(599, 11);
            this.dtpEnd.Name = "dtpEnd";
            this.dtpEnd.Padding = new System.Windows.Forms.Padding(3);
            this.dtpEnd.Size = new System.Drawing.Size(142, 30);
            this.dtpEnd.TabIndex = 2;
            this.dtpEnd.Value = new System.DateTime(2019, 11, 28, 21, 55, 42, 690);
            // 
            // combFilterStart
            // 
            this.combFilterStart.Identifier = null;
            this.combFilterStart.Location = new System.Drawing.Point(1030, 13);
            this.combFilterStart.Name = "combFilterStart";
            this.combFilterStart.PageRepeatPrint = false;
            this.combFilterStart.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.combFilterStart.PrintId = null;
            this.combFilterStart.Size = new System.Drawing.Size(67, 21);
            this.combFilterStart.TabIndex = 5;
            this.combFilterStart.Visible = false;
            // 
            // combGroup
            // 
            this.combGroup.AdvancedProperty.AutoSizeDropDownWith = true;
            this.combGroup.AdvancedProperty.DeselectInUnfocusedState = true;
            this.combGroup.AdvancedProperty.DeselectOnFontChanged = true;
            this.combGroup.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.combGroup.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.combGroup.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.combGroup.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.combGroup.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.combGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combGroup.FormattingEnabled = true;
            this.combGroup.ItemHeight = 24;
            this.combGroup.Location = new System.Drawing.Point(105, 13);
            this.combGroup.Name = "combGroup";
            this.combGroup.ReadOnly = false;
            this.combGroup.Size = new System.Drawing.Size(138, 20);
            this.combGroup.TabIndex = 1;
            // 
            // DataFilterRangeSepLine
            // 
            this.DataFilterRangeSepLine.BackColor = System.Drawing.Color.Transparent;
            this.DataFilterRangeSepLine.Identifier = null;
            this.DataFilterRangeSepLine.LineEndCap = System.Drawing.Drawing2D.LineCap.Square;
            this.DataFilterRangeSepLine.LineStartCap = System.Drawing.Drawing2D.LineCap.Square;
            this.DataFilterRangeSepLine.LineStyle = Quavito.Hematology.PublicControls.LineStyle.Vertical;
            this.DataFilterRangeSepLine.LineWidth = 1F;
            this.DataFilterRangeSepLine.Location = new System.Drawing.Point(1102, 13);
            this.DataFilterRangeSepLine.Name = "DataFilterRangeSepLine";
            this.DataFilterRangeSepLine.PageRepeatPrint = false;
            this.DataFilterRangeSepLine.PrintId = null;
            this.DataFilterRangeSepLine.Size = new System.Drawing.Size(4, 25);
            this.DataFilterRangeSepLine.TabIndex = 4;
            this.DataFilterRangeSepLine.Text = "line1";
            this.DataFilterRangeSepLine.Visible = false;
            // 
            // lblTimeRange
            // 
            this.lblTimeRange.Identifier = null;
            this.lblTimeRange.Image = null;
            this.lblTimeRange.Location = new System.Drawing.Point(332, 16);
            this.lblTimeRange.Name = "lblTimeRange";
            this.lblTimeRange.PageRepeatPrint = false;
            this.lblTimeRange.PrintId = null;
            this.lblTimeRange.Size = new System.Drawing.Size(108, 21);
            this.lblTimeRange.TabIndex = 3;
            this.lblTimeRange.Text = "#时间范围";
            this.lblTimeRange.UseMnemonic = false;
            // 
            // combFilterEnd
            // 
            this.combFilterEnd.Identifier = null;
            this.combFilterEnd.Location = new System.Drawing.Point(1112, 13);
            this.combFilterEnd.Name = "combFilterEnd";
            this.combFilterEnd.PageRepeatPrint = false;
            this.combFilterEnd.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.combFilterEnd.PrintId = null;
            this.combFilterEnd.Size = new System.Drawing.Size(67, 21);
            this.combFilterEnd.TabIndex = 5;
            this.combFilterEnd.Visible = false;
            // 
            // IvdItemsPanel
            // 
            this.mainTbl.SetColumnSpan(this.IvdItemsPanel, 3);
            this.IvdItemsPanel.Controls.Add(this.lblLegend);
            this.IvdItemsPanel.Controls.Add(this.lblSeparate);
            this.IvdItemsPanel.Controls.Add(this.lblL2);
            this.IvdItemsPanel.Controls.Add(this.ckbL2);
            this.IvdItemsPanel.Controls.Add(this.lblL1);
            this.IvdItemsPanel.Controls.Add(this.ckbL1);
            this.IvdItemsPanel.Controls.Add(this.lblGraghRefLine);
            this.IvdItemsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.IvdItemsPanel.Location = new System.Drawing.Point(23, 83);
            this.IvdItemsPanel.Name = "IvdItemsPanel";
            this.IvdItemsPanel.Size = new System.Drawing.Size(1351, 56);
            this.IvdItemsPanel.TabIndex = 11;
            // 
            // lblLegend
            // 
            this.lblLegend.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLegend.Location = new System.Drawing.Point(66, 0);
            this.lblLegend.Name = "lblLegend";
            this.lblLegend.Size = new System.Drawing.Size(842, 56);
            this.lblLegend.TabIndex = 13;
            this.lblLegend.SizeChanged += new System.EventHandler(this.OnLblLegendSizeChanged);
            // 
            // lblSeparate
            // 
            this.lblSeparate.Identifier = null;
            this.lblSeparate.Image = null;
            this.lblSeparate.Location = new System.Drawing.Point(1008, 15);
            this.lblSeparate.Name = "lblSeparate";
            this.lblSeparate.PageRepeatPrint = false;
            this.lblSeparate.PrintId = null;
            this.lblSeparate.Size = new System.Drawing.Size(21, 21);
            this.lblSeparate.TabIndex = 12;
            this.lblSeparate.Text = "  ";
            this.lblSeparate.UseMnemonic = false;
            this.lblSeparate.Visible = false;
            // 
            // lblL2
            // 
            this.lblL2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblL2.Identifier = null;
            this.lblL2.Location = new System.Drawing.Point(1266, 13);
            this.lblL2.Name = "lblL2";
            this.lblL2.PageRepeatPrint = false;
            this.lblL2.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.lblL2.PrintId = null;
            this.lblL2.Size = new System.Drawing.Size(67, 21);
            this.lblL2.TabIndex = 5;
            this.lblL2.Visible = false;
            // 
            // ckbL2
            // 
            this.ckbL2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ckbL2.AutoSize = true;
            this.ckbL2.Image = null;
            this.ckbL2.Location = new System.Drawing.Point(1195, 17);
            this.ckbL2.Name = "ckbL2";
            this.ckbL2.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.ckbL2.Size = new System.Drawing.Size(50, 16);
            this.ckbL2.TabIndex = 8;
            this.ckbL2.Text = "#L2";
            this.ckbL2.UseMnemonic = false;
            this.ckbL2.UseVisualStyleBackColor = true;
            this.ckbL2.Visible = false;
            // 
            // lblL1
            // 
            this.lblL1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblL1.Identifier = null;
            this.lblL1.Location = new System.Drawing.Point(1107, 14);
            this.lblL1.Name = "lblL1";
            this.lblL1.PageRepeatPrint = false;
            this.lblL1.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.lblL1.PrintId = null;
            this.lblL1.Size = new System.Drawing.Size(67, 21);
            this.lblL1.TabIndex = 5;
            this.lblL1.Visible = false;
            // 
            // ckbL1
            // 
            this.ckbL1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ckbL1.AutoSize = true;
            this.ckbL1.Image = null;
            this.ckbL1.Location = new System.Drawing.Point(1033, 17);
            this.ckbL1.Name = "ckbL1";
            this.ckbL1.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.ckbL1.Size = new System.Drawing.Size(50, 16);
            this.ckbL1.TabIndex = 8;
            this.ckbL1.Text = "#L1";
            this.ckbL1.UseMnemonic = false;
            this.ckbL1.UseVisualStyleBackColor = true;
            this.ckbL1.Visible = false;
            // 
            // lblGraghRefLine
            // 
            this.lblGraghRefLine.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblGraghRefLine.Identifier = null;
            this.lblGraghRefLine.Image = null;
            this.lblGraghRefLine.Location = new System.Drawing.Point(914, 17);
            this.lblGraghRefLine.Name = "lblGraghRefLine";
            this.lblGraghRefLine.PageRepeatPrint = false;
            this.lblGraghRefLine.PrintId = null;
            this.lblGraghRefLine.Size = new System.Drawing.Size(94, 21);
            this.lblGraghRefLine.TabIndex = 0;
            this.lblGraghRefLine.Text = "#图形标线";
            this.lblGraghRefLine.UseMnemonic = false;
            this.lblGraghRefLine.Visible = false;
            // 
            // ContentSepLine
            // 
            this.ContentSepLine.BackColor = System.Drawing.Color.Transparent;
            this.mainTbl.SetColumnSpan(this.ContentSepLine, 3);
            this.ContentSepLine.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ContentSepLine.Identifier = null;
            this.ContentSepLine.LineColor = System.Drawing.Color.LightGray;
            this.ContentSepLine.LineEndCap = System.Drawing.Drawing2D.LineCap.Square;
            this.ContentSepLine.LineStartCap = System.Drawing.Drawing2D.LineCap.Square;
            this.ContentSepLine.LineStyle = Quavito.Hematology.PublicControls.LineStyle.Horizontal;
            this.ContentSepLine.LineWidth = 1.25F;
            this.ContentSepLine.Location = new System.Drawing.Point(23, 73);
            this.ContentSepLine.MinimumSize = new System.Drawing.Size(2, 2);
            this.ContentSepLine.Name = "ContentSepLine";
            this.ContentSepLine.PageRepeatPrint = false;
            this.ContentSepLine.PrintId = null;
            this.ContentSepLine.Size = new System.Drawing.Size(1351, 4);
            this.ContentSepLine.TabIndex = 10;
            this.ContentSepLine.Text = "line2";
            // 
            // consistencyGraphCtrl
            // 
            this.mainTbl.SetColumnSpan(this.consistencyGraphCtrl, 3);
            this.consistencyGraphCtrl.CtrlFont = new System.Drawing.Font("Microsoft YaHei", 9.75F);
            this.consistencyGraphCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.consistencyGraphCtrl.HorizontalScrollingOffset = 0;
            this.consistencyGraphCtrl.Location = new System.Drawing.Point(23, 145);
            this.consistencyGraphCtrl.Name = "consistencyGraphCtrl";
            this.consistencyGraphCtrl.Size = new System.Drawing.Size(1351, 721);
            this.consistencyGraphCtrl.TabIndex = 12;
            this.consistencyGraphCtrl.VerticalScrollingOffset = 0;
            // 
            // ConsistencyGraphPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.Controls.Add(this.mainTbl);
            this.Name = "ConsistencyGraphPanel";
            this.Size = new System.Drawing.Size(1395, 879);
            this.mainTbl.ResumeLayout(false);
            this.GroupAndDataFilterPanel.ResumeLayout(false);
            this.GroupAndDataFilterPanel.PerformLayout();
            this.IvdItemsPanel.ResumeLayout(false);
            this.IvdItemsPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Quavito.Hematology.PublicControls.MRLabel lblGroup;
        private Quavito.Hematology.PublicControls.MRTextBox combFilterStart;
        private Quavito.Hematology.PublicControls.MRComboBox combGroup;
        private Quavito.Hematology.PublicControls.MRLabel lblTimeRange;
        private MRCustomDtp dtpStart;
        private Quavito.Hematology.PublicControls.MRComboBox combFilterParam;
        private MRCustomDtp dtpEnd;
        private Quavito.Hematology.PublicControls.MRLabel lblDataFilterRange;
        private Quavito.Hematology.PublicControls.Line TimeRangeSepLine;
        private Quavito.Hematology.PublicControls.MRTextBox combFilterEnd;
        private Quavito.Hematology.PublicControls.MRLabel lblGraghRefLine;
        private Quavito.Hematology.PublicControls.MRCheckBox ckbL1;
        private Quavito.Hematology.PublicControls.MRTextBox lblL1;
        private Quavito.Hematology.PublicControls.MRCheckBox ckbL2;
        private Quavito.Hematology.PublicControls.MRTextBox lblL2;
        private Quavito.Hematology.PublicControls.Line DataFilterRangeSepLine;
        private Quavito.Hematology.PublicControls.Line ContentSepLine;
        private Quavito.Hematology.PublicControls.MRPanel IvdItemsPanel;
        private Quavito.Hematology.PublicControls.MRTableLayoutPanel mainTbl;
        private Quavito.Hematology.PublicControls.MRPanel GroupAndDataFilterPanel;
        private Quavito.Hematology.PublicControls.MRLabel lblSeparate;
        private Quavito.Hematology.CustomControls.ConsistencyGraphCtrl consistencyGraphCtrl;
        private System.Windows.Forms.Label lblLegend;
    }
}
