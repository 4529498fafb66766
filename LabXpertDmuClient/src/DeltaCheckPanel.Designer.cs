using Quavito.Hematology.PublicControls;

namespace LabXpertDmuClient
{
    partial class DeltaCheckPanel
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
            this.contentTableLayout = new MRTableLayoutPanel();
            this.modulePanel = new Quavito.Hematology.PublicControls.MRPanel();
            this.lxmbDeltaCheck = new LabXpertDmuClient.LabXpertMenuBar();
            this.contentTableLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // contentTableLayout
            // 
            this.contentTableLayout.BackColor = System.Drawing.Color.White;
            this.contentTableLayout.ColumnCount = 3;
            this.contentTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.contentTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.contentTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.contentTableLayout.Controls.Add(this.modulePanel, 1, 1);
            this.contentTableLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentTableLayout.Location = new System.Drawing.Point(0, 50);
            this.contentTableLayout.Margin = new System.Windows.Forms.Padding(0);
            this.contentTableLayout.Name = "contentTableLayout";
            this.contentTableLayout.RowCount = 3;
            this.contentTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.contentTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.contentTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            this.contentTableLayout.Size = new System.Drawing.Size(840, 530);
            this.contentTableLayout.TabIndex = 4;
            // 
            // modulePanel
            // 
            this.modulePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.modulePanel.Location = new System.Drawing.Point(10, 16);
            this.modulePanel.Margin = new System.Windows.Forms.Padding(0);
            this.modulePanel.Name = "modulePanel";
            this.modulePanel.Size = new System.Drawing.Size(820, 496);
            this.modulePanel.TabIndex = 3;
            // 
            // lxmbDeltaCheck
            // 
            this.lxmbDeltaCheck.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(228)))), ((int)(((byte)(237)))));
            this.lxmbDeltaCheck.BorderLineStyle = LabXpertMenuBarPainter.LineStyle.BottomLine;
            this.lxmbDeltaCheck.Dock = System.Windows.Forms.DockStyle.Top;
            this.lxmbDeltaCheck.Location = new System.Drawing.Point(0, 0);
            this.lxmbDeltaCheck.Name = "lxmbDeltaCheck";
            this.lxmbDeltaCheck.Size = new System.Drawing.Size(840, 50);
            this.lxmbDeltaCheck.TabIndex = 2;
            // 
            // DeltaCheckPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.contentTableLayout);
            this.Controls.Add(this.lxmbDeltaCheck);
            this.Name = "DeltaCheckPanel";
            this.Size = new System.Drawing.Size(840, 580);
            this.contentTableLayout.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private MRPanel modulePanel;
        private LabXpertMenuBar lxmbDeltaCheck;
        private MRTableLayoutPanel contentTableLayout;
    }
}
