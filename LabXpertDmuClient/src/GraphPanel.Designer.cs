namespace LabXpertDmuClient
{
    partial class GraphPanel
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
            this.flagTableLayout = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.graphicCtrl = new EditableGraphicCtrl(2);
            this.sampleFlowControl = new SampleFlowControl();
            this.expandBoxFlag = new ExpandBox();
            this.flagTableLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // flagTableLayout
            // 
            this.flagTableLayout.ColumnCount = 5;
            this.flagTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.flagTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 317F));
            this.flagTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.flagTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.flagTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.flagTableLayout.Controls.Add(this.graphicCtrl, 1, 1);
            this.flagTableLayout.Controls.Add(this.sampleFlowControl, 1, 3);
            this.flagTableLayout.Controls.Add(this.expandBoxFlag, 3, 1);
            this.flagTableLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flagTableLayout.Location = new System.Drawing.Point(0, 0);
            this.flagTableLayout.Name = "flagTableLayout";
            this.flagTableLayout.RowCount = 5;
            this.flagTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.flagTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 511F));
            this.flagTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.flagTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.flagTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 7F));
            this.flagTableLayout.Size = new System.Drawing.Size(480, 805);
            this.flagTableLayout.TabIndex = 0;
            // 
            // graphicCtrl
            // 
            this.graphicCtrl.BackColor = System.Drawing.Color.Transparent;
            this.graphicCtrl.Location = new System.Drawing.Point(8, 0);
            this.graphicCtrl.Margin = new System.Windows.Forms.Padding(0);
            this.graphicCtrl.MaximumSize = new System.Drawing.Size(316, 510);
            this.graphicCtrl.MinimumSize = new System.Drawing.Size(316, 510);
            this.graphicCtrl.Name = "graphicCtrl";
            this.graphicCtrl.Size = new System.Drawing.Size(316, 510);
            this.graphicCtrl.TabIndex = 0;
            // 
            // sampleFlowControl
            // 
            this.flagTableLayout.SetColumnSpan(this.sampleFlowControl, 3);
            this.sampleFlowControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sampleFlowControl.Location = new System.Drawing.Point(8, 519);
            this.sampleFlowControl.Margin = new System.Windows.Forms.Padding(0);
            this.sampleFlowControl.Name = "sampleFlowControl";
            this.sampleFlowControl.Size = new System.Drawing.Size(464, 246);
            this.sampleFlowControl.TabIndex = 3;
            // 
            // expandBoxFlag
            // 
            this.expandBoxFlag.Dock = System.Windows.Forms.DockStyle.Fill;
            this.expandBoxFlag.IsShowEdit = false;
            this.expandBoxFlag.Location = new System.Drawing.Point(330, 0);
            this.expandBoxFlag.Margin = new System.Windows.Forms.Padding(0);
            this.expandBoxFlag.Msg = null;
            this.expandBoxFlag.Name = "expandBoxFlag";
            this.expandBoxFlag.Padding = new System.Windows.Forms.Padding(3, 28, 3, 3);
            this.expandBoxFlag.Size = new System.Drawing.Size(142, 511);
            this.expandBoxFlag.TabIndex = 1;
            this.expandBoxFlag.Title = "#Flag";
            // 
            // GraphPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.flagTableLayout);
            this.Name = "GraphPanel";
            this.Size = new System.Drawing.Size(480, 805);
            this.flagTableLayout.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private Quavito.Hematology.PublicControls.MRTableLayoutPanel flagTableLayout;
        private EditableGraphicCtrl graphicCtrl;
        private SampleFlowControl sampleFlowControl;
        private ExpandBox expandBoxFlag;
    }
}
