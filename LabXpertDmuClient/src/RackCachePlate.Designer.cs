namespace LabXpertDmuClient
{
    partial class RackCachePlate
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
            this.mainTbl = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.annotationPanel = new Quavito.Hematology.PublicControls.MRPanel();
            this.lblCurRetest = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblOther = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblRetest = new Quavito.Hematology.PublicControls.MRLabel();
            this.rackCachePanel = new Quavito.Hematology.PublicControls.MRPanel();
            this.rackCacheControl = new LabXpertDmuClient.RackCacheControl();
            this.pathway = new LabXpertDmuClient.PathWayControl();
            this.analyzerFilterPanel = new LabXpertDmuClient.LabXpertMenuBar();
            this.cmbAnalyzer = new Quavito.Hematology.PublicControls.MRComboBox();
            this.lblAnalyzer = new Quavito.Hematology.PublicControls.MRLabel();
            this.mainTbl.SuspendLayout();
            this.annotationPanel.SuspendLayout();
            this.rackCachePanel.SuspendLayout();
            this.analyzerFilterPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainTbl
            // 
            this.mainTbl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(94)))), ((int)(((byte)(133)))));
            this.mainTbl.ColumnCount = 3;
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 2F));
            this.mainTbl.Controls.Add(this.annotationPanel, 1, 2);
            this.mainTbl.Controls.Add(this.rackCachePanel, 1, 0);
            this.mainTbl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTbl.Location = new System.Drawing.Point(0, 0);
            this.mainTbl.Name = "mainTbl";
            this.mainTbl.RowCount = 4;
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            this.mainTbl.Size = new System.Drawing.Size(519, 935);
            this.mainTbl.TabIndex = 0;
            // 
            // annotationPanel
            // 
            this.annotationPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(245)))), ((int)(((byte)(246)))));
            this.annotationPanel.Controls.Add(this.lblCurRetest);
            this.annotationPanel.Controls.Add(this.lblOther);
            this.annotationPanel.Controls.Add(this.lblRetest);
            this.annotationPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.annotationPanel.Location = new System.Drawing.Point(4, 851);
            this.annotationPanel.Margin = new System.Windows.Forms.Padding(0);
            this.annotationPanel.Name = "annotationPanel";
            this.annotationPanel.Size = new System.Drawing.Size(513, 80);
            this.annotationPanel.TabIndex = 0;
            // 
            // lblCurRetest
            // 
            this.lblCurRetest.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCurRetest.Identifier = null;
            this.lblCurRetest.Image = global::LabXpertDmuClient.Properties.Resources.Annotation_Tube_Retest_Selected;
            this.lblCurRetest.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblCurRetest.Location = new System.Drawing.Point(12, 40);
            this.lblCurRetest.Name = "lblCurRetest";
            this.lblCurRetest.PageRepeatPrint = false;
            this.lblCurRetest.PrintId = null;
            this.lblCurRetest.Size = new System.Drawing.Size(498, 40);
            this.lblCurRetest.TabIndex = 0;
            this.lblCurRetest.Text = "#当前选中的重测试管";
            this.lblCurRetest.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblCurRetest.UseMnemonic = false;
            // 
            // lblOther
            // 
            this.lblOther.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblOther.Identifier = null;
            this.lblOther.Image = global::LabXpertDmuClient.Properties.Resources.Annotation_Tube_Other_Invalid;
            this.lblOther.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblOther.Location = new System.Drawing.Point(245, 0);
            this.lblOther.Name = "lblOther";
            this.lblOther.PageRepeatPrint = false;
            this.lblOther.PrintId = null;
            this.lblOther.Size = new System.Drawing.Size(275, 40);
            this.lblOther.TabIndex = 0;
            this.lblOther.Text = "#其他试管";
            this.lblOther.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblOther.UseMnemonic = false;
            // 
            // lblRetest
            // 
            this.lblRetest.Identifier = null;
            this.lblRetest.Image = global::LabXpertDmuClient.Properties.Resources.Annotation_Tube_Retest;
            this.lblRetest.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblRetest.Location = new System.Drawing.Point(12, 0);
            this.lblRetest.Name = "lblRetest";
            this.lblRetest.PageRepeatPrint = false;
            this.lblRetest.PrintId = null;
            this.lblRetest.Size = new System.Drawing.Size(216, 40);
            this.lblRetest.TabIndex = 0;
            this.lblRetest.Text = "#重测试管";
            this.lblRetest.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblRetest.UseMnemonic = false;
            // 
            // rackCachePanel
            // 
            this.rackCachePanel.Controls.Add(this.rackCacheControl);
            this.rackCachePanel.Controls.Add(this.pathway);
            this.rackCachePanel.Controls.Add(this.analyzerFilterPanel);
            this.rackCachePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rackCachePanel.Location = new System.Drawing.Point(4, 0);
            this.rackCachePanel.Margin = new System.Windows.Forms.Padding(0);
            this.rackCachePanel.Name = "rackCachePanel";
            this.rackCachePanel.Size = new System.Drawing.Size(513, 847);
            this.rackCachePanel.TabIndex = 1;
            // 
            // rackCacheControl
            // 
            this.rackCacheControl.AutoScroll = true;
            this.rackCacheControl.BackColor = System.Drawing.Color.Transparent;
            this.rackCacheControl.CacheBackColor = System.Drawing.Color.White;
            this.rackCacheControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rackCacheControl.Location = new System.Drawing.Point(0, 43);
            this.rackCacheControl.Margin = new System.Windows.Forms.Padding(0);
            this.rackCacheControl.Name = "rackCacheControl";
            this.rackCacheControl.Size = new System.Drawing.Size(513, 764);
            this.rackCacheControl.TabIndex = 1;
            this.rackCacheControl.TubeClicked += new System.EventHandler<LabXpertDmuClient.TubeClickEventArgs>(this.OnRackCacheControlTubeClicked);
            // 
            // pathway
            // 
            this.pathway.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pathway.ForeColor = System.Drawing.Color.White;
            this.pathway.Identifier = null;
            this.pathway.Image = null;
            this.pathway.Location = new System.Drawing.Point(0, 807);
            this.pathway.Margin = new System.Windows.Forms.Padding(0);
            this.pathway.MaximumSize = new System.Drawing.Size(3000, 50);
            this.pathway.MinimumSize = new System.Drawing.Size(0, 50);
            this.pathway.Name = "pathway";
            this.pathway.Padding = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.pathway.PageRepeatPrint = false;
            this.pathway.PrintId = null;
            this.pathway.Size = new System.Drawing.Size(513, 50);
            this.pathway.TabIndex = 2;
            this.pathway.Text = "#试管架出口轨道";
            this.pathway.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.pathway.UseMnemonic = false;
            // 
            // analyzerFilterPanel
            // 
            this.analyzerFilterPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(241)))), ((int)(((byte)(247)))));
            this.analyzerFilterPanel.BorderLineStyle = LabXpertDmuClient.LabXpertMenuBarPainter.LineStyle.BottomLine;
            this.analyzerFilterPanel.Controls.Add(this.cmbAnalyzer);
            this.analyzerFilterPanel.Controls.Add(this.lblAnalyzer);
            this.analyzerFilterPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.analyzerFilterPanel.Location = new System.Drawing.Point(0, 0);
            this.analyzerFilterPanel.Margin = new System.Windows.Forms.Padding(0);
            this.analyzerFilterPanel.Name = "analyzerFilterPanel";
            this.analyzerFilterPanel.Size = new System.Drawing.Size(513, 43);
            this.analyzerFilterPanel.TabIndex = 0;
            // 
            // cmbAnalyzer
            // 
            this.cmbAnalyzer.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cmbAnalyzer.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cmbAnalyzer.AdvancedProperty.DeselectOnFontChanged = true;
            this.cmbAnalyzer.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cmbAnalyzer.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cmbAnalyzer.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cmbAnalyzer.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cmbAnalyzer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbAnalyzer.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cmbAnalyzer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAnalyzer.FormattingEnabled = true;
            this.cmbAnalyzer.ItemHeight = 26;
            this.cmbAnalyzer.Location = new System.Drawing.Point(146, 6);
            this.cmbAnalyzer.Name = "cmbAnalyzer";
            this.cmbAnalyzer.ReadOnly = false;
            this.cmbAnalyzer.Size = new System.Drawing.Size(351, 32);
            this.cmbAnalyzer.TabIndex = 1;
            this.cmbAnalyzer.SelectedIndexChanged += new System.EventHandler(this.OnCmbAnalyzerSelectedIndexChanged);
            // 
            // lblAnalyzer
            // 
            this.lblAnalyzer.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblAnalyzer.AutoSize = true;
            this.lblAnalyzer.Identifier = null;
            this.lblAnalyzer.Image = null;
            this.lblAnalyzer.Location = new System.Drawing.Point(21, 12);
            this.lblAnalyzer.Name = "lblAnalyzer";
            this.lblAnalyzer.PageRepeatPrint = false;
            this.lblAnalyzer.PrintId = null;
            this.lblAnalyzer.Size = new System.Drawing.Size(47, 12);
            this.lblAnalyzer.TabIndex = 0;
            this.lblAnalyzer.Text = "#分析站";
            this.lblAnalyzer.UseMnemonic = false;
            // 
            // RackCachePlate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.mainTbl);
            this.Name = "RackCachePlate";
            this.Size = new System.Drawing.Size(519, 935);
            this.mainTbl.ResumeLayout(false);
            this.annotationPanel.ResumeLayout(false);
            this.rackCachePanel.ResumeLayout(false);
            this.analyzerFilterPanel.ResumeLayout(false);
            this.analyzerFilterPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Quavito.Hematology.PublicControls.MRTableLayoutPanel mainTbl;
        private Quavito.Hematology.PublicControls.MRPanel annotationPanel;
        private Quavito.Hematology.PublicControls.MRPanel rackCachePanel;
        private PathWayControl pathway;
        private RackCacheControl rackCacheControl;
        private LabXpertMenuBar analyzerFilterPanel;
        private Quavito.Hematology.PublicControls.MRComboBox cmbAnalyzer;
        private Quavito.Hematology.PublicControls.MRLabel lblAnalyzer;
        private Quavito.Hematology.PublicControls.MRLabel lblRetest;
        private Quavito.Hematology.PublicControls.MRLabel lblCurRetest;
        private Quavito.Hematology.PublicControls.MRLabel lblOther;
    }
}
