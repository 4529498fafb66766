namespace LabXpertDmuClient
{
    partial class QCXBGraphPanel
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
            this.multiQCTrend = new Quavito.Hematology.CustomControls.MultiQCTrendCtrl2D();
            this.lblSetterTitle = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblSetterText = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblCountTitle = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblCountText = new Quavito.Hematology.PublicControls.MRLabel();
            this.mainTbl.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainTbl
            // 
            this.mainTbl.ColumnCount = 6;
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.mainTbl.Controls.Add(this.multiQCTrend, 1, 4);
            this.mainTbl.Controls.Add(this.lblSetterTitle, 1, 2);
            this.mainTbl.Controls.Add(this.lblSetterText, 2, 2);
            this.mainTbl.Controls.Add(this.lblCountTitle, 3, 2);
            this.mainTbl.Controls.Add(this.lblCountText, 4, 2);
            this.mainTbl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTbl.Location = new System.Drawing.Point(0, 0);
            this.mainTbl.Name = "mainTbl";
            this.mainTbl.RowCount = 7;
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 550F));
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.mainTbl.Size = new System.Drawing.Size(1395, 879);
            this.mainTbl.TabIndex = 0;
            // 
            // multiQCTrend
            // 
            this.mainTbl.SetColumnSpan(this.multiQCTrend, 4);
            this.multiQCTrend.CurrentFocusedIndex = 0;
            this.multiQCTrend.Dock = System.Windows.Forms.DockStyle.Fill;
            this.multiQCTrend.EndIndexPrinted = 0;
            this.multiQCTrend.HorizontalScrollingOffset = 0;
            this.multiQCTrend.InvalidStatisticValueString = "";
            this.multiQCTrend.Location = new System.Drawing.Point(14, 173);
            this.multiQCTrend.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.multiQCTrend.MinscaleNum = 0;
            this.multiQCTrend.MovingPrevalueLineWidth = 2;
            this.multiQCTrend.Name = "multiQCTrend";
            this.multiQCTrend.NewbottleLineColor = System.Drawing.Color.Blue;
            this.multiQCTrend.NewbottleLineWidth = 1;
            this.multiQCTrend.NormalPrevalueLineWidth = 1;
            this.multiQCTrend.OperatorString = "操作者 ";
            this.multiQCTrend.PrevalueLineColor = System.Drawing.Color.Black;
            this.multiQCTrend.PrevalueString = "";
            this.multiQCTrend.QcctrlBaseProperty.BlackPrintColor = System.Drawing.Color.Black;
            this.multiQCTrend.QcctrlBaseProperty.Border2Limit = 20;
            this.multiQCTrend.QcctrlBaseProperty.DataAreaBackColor = System.Drawing.Color.White;
            this.multiQCTrend.QcctrlBaseProperty.DecimalDigits = 4;
            this.multiQCTrend.QcctrlBaseProperty.FixedDataSpace = 20;
            this.multiQCTrend.QcctrlBaseProperty.FocusLineColor = System.Drawing.Color.LightGreen;
            this.multiQCTrend.QcctrlBaseProperty.IntegerDigits = 5;
            this.multiQCTrend.QcctrlBaseProperty.Limit2Target = 30;
            this.multiQCTrend.QcctrlBaseProperty.LimitLineColor = System.Drawing.Color.Black;
            this.multiQCTrend.QcctrlBaseProperty.LimitLineStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.multiQCTrend.QcctrlBaseProperty.LimitLineWidth = 1F;
            this.multiQCTrend.QcctrlBaseProperty.NavigationColor = System.Drawing.Color.White;
            this.multiQCTrend.QcctrlBaseProperty.NavigationHeight = 70;
            this.multiQCTrend.QcctrlBaseProperty.OverColor = System.Drawing.Color.Red;
            this.multiQCTrend.QcctrlBaseProperty.OverLimitPixel = 5;
            this.multiQCTrend.QcctrlBaseProperty.PointColor = System.Drawing.Color.Black;
            this.multiQCTrend.QcctrlBaseProperty.RangeModifiedFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.multiQCTrend.QcctrlBaseProperty.ReagentOutofDateFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(100)))), ((int)(((byte)(100)))));
            this.multiQCTrend.QcctrlBaseProperty.SplitLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(131)))), ((int)(((byte)(157)))), ((int)(((byte)(185)))));
            this.multiQCTrend.QcctrlBaseProperty.SplitLineWidth = 1F;
            this.multiQCTrend.QcctrlBaseProperty.TargetLineColor = System.Drawing.Color.Black;
            this.multiQCTrend.QcctrlBaseProperty.TargetLineStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
            this.multiQCTrend.QcctrlBaseProperty.TargetLineWidth = 1F;
            this.multiQCTrend.QcctrlBaseProperty.TargetModifiedFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.multiQCTrend.QcctrlBaseProperty.TrendLineColor = System.Drawing.Color.Black;
            this.multiQCTrend.QcctrlBaseProperty.TrendLineWidth = 1;
            this.multiQCTrend.QcctrlBaseProperty.TxtColor = System.Drawing.Color.Black;
            this.multiQCTrend.QcdatatimeString = "质控时间 ";
            this.multiQCTrend.QCNavigation.CV = "CV";
            this.multiQCTrend.QCNavigation.LowerLimit = "下限";
            this.multiQCTrend.QCNavigation.Mean = "Mean";
            this.multiQCTrend.QCNavigation.Parameter = "参数";
            this.multiQCTrend.QCNavigation.SD = "SD";
            this.multiQCTrend.QCNavigation.TargetValue = "参考值";
            this.multiQCTrend.QCNavigation.UpperLimit = "上限";
            this.multiQCTrend.ScaleFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.multiQCTrend.ScaleLinePixel = 6;
            this.multiQCTrend.ScaleNum = 0;
            this.multiQCTrend.Size = new System.Drawing.Size(1368, 542);
            this.multiQCTrend.SpacePixelH = 5;
            this.multiQCTrend.SpacePixelV = 5;
            this.multiQCTrend.StartIndexPrinted = 0;
            this.multiQCTrend.StatisticCalThreshold = 3;
            this.multiQCTrend.TabIndex = 0;
            this.multiQCTrend.VerticalScrollingOffset = 0;
            // 
            // lblSetterTitle
            // 
            this.lblSetterTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
            this.lblSetterTitle.Location = new System.Drawing.Point(13, 117);
            this.lblSetterTitle.Name = "lblSetterTitle";
            this.lblSetterTitle.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.lblSetterTitle.Size = new System.Drawing.Size(338, 23);
            this.lblSetterTitle.TabIndex = 1;
            this.lblSetterTitle.Text = "设定者";
            this.lblSetterTitle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblSetterText
            // 
            this.lblSetterText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
            this.lblSetterText.Location = new System.Drawing.Point(357, 117);
            this.lblSetterText.Name = "lblSetterText";
            this.lblSetterText.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.lblSetterText.Size = new System.Drawing.Size(338, 23);
            this.lblSetterText.TabIndex = 1;
            this.lblSetterText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCountTitle
            // 
            this.lblCountTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
            this.lblCountTitle.Location = new System.Drawing.Point(701, 117);
            this.lblCountTitle.Name = "lblCountTitle";
            this.lblCountTitle.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.lblCountTitle.Size = new System.Drawing.Size(338, 23);
            this.lblCountTitle.TabIndex = 1;
            this.lblCountTitle.Text = "样本数/组";
            this.lblCountTitle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblCountText
            // 
            this.lblCountText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
            this.lblCountText.Location = new System.Drawing.Point(1045, 117);
            this.lblCountText.Name = "lblCountText";
            this.lblCountText.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.lblCountText.Size = new System.Drawing.Size(338, 23);
            this.lblCountText.TabIndex = 1;
            this.lblCountText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // QCXBGraphPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.mainTbl);
            this.Name = "QCXBGraphPanel";
            this.Size = new System.Drawing.Size(1395, 879);
            this.mainTbl.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Quavito.Hematology.PublicControls.MRTableLayoutPanel mainTbl;
        private Quavito.Hematology.CustomControls.MultiQCTrendCtrl2D multiQCTrend;
        private Quavito.Hematology.PublicControls.MRLabel lblSetterTitle;
        private Quavito.Hematology.PublicControls.MRLabel lblSetterText;
        private Quavito.Hematology.PublicControls.MRLabel lblCountTitle;
        private Quavito.Hematology.PublicControls.MRLabel lblCountText;
    }
}
