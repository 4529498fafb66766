namespace CustomPrintTemplate
{
    partial class DrawArea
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DrawArea));
            this.contextMenuStripDrawArea = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolStripMenuItemPrintName = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemText = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemTop = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemBottom = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemEditColumn = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripDrawArea.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStripDrawArea
            // 
            this.contextMenuStripDrawArea.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemPrintName,
            this.ToolStripMenuItemText,
            this.ToolStripMenuItemTop,
            this.ToolStripMenuItemBottom,
            this.ToolStripMenuItemEditColumn});
            this.contextMenuStripDrawArea.Name = "contextMenuStripDrawArea";
            resources.ApplyResources(this.contextMenuStripDrawArea, "contextMenuStripDrawArea");
            this.contextMenuStripDrawArea.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripDrawArea_Opening);
            // 
            // ToolStripMenuItemPrintName
            // 
            this.ToolStripMenuItemPrintName.Name = "ToolStripMenuItemPrintName";
            resources.ApplyResources(this.ToolStripMenuItemPrintName, "ToolStripMenuItemPrintName");
            this.ToolStripMenuItemPrintName.Click += new System.EventHandler(this.ToolStripMenuItemPrintName_Click);
            // 
            // ToolStripMenuItemText
            // 
            this.ToolStripMenuItemText.Name = "ToolStripMenuItemText";
            resources.ApplyResources(this.ToolStripMenuItemText, "ToolStripMenuItemText");
            this.ToolStripMenuItemText.Click += new System.EventHandler(this.ToolStripMenuItemText_Click);
            // 
            // ToolStripMenuItemTop
            // 
            this.ToolStripMenuItemTop.Name = "ToolStripMenuItemTop";
            resources.ApplyResources(this.ToolStripMenuItemTop, "ToolStripMenuItemTop");
            this.ToolStripMenuItemTop.Click += new System.EventHandler(this.ToolStripMenuItemTop_Click);
            // 
            // ToolStripMenuItemBottom
            // 
            this.ToolStripMenuItemBottom.Name = "ToolStripMenuItemBottom";
            resources.ApplyResources(this.ToolStripMenuItemBottom, "ToolStripMenuItemBottom");
            this.ToolStripMenuItemBottom.Click += new System.EventHandler(this.ToolStripMenuItemBottom_Click);
            // 
            // ToolStripMenuItemEditColumn
            // 
            this.ToolStripMenuItemEditColumn.Name = "ToolStripMenuItemEditColumn";
            resources.ApplyResources(this.ToolStripMenuItemEditColumn, "ToolStripMenuItemEditColumn");
            this.ToolStripMenuItemEditColumn.Click += new System.EventHandler(this.OnToolStripMenuItemEditColumnClick);
            // 
            // DrawArea
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ContextMenuStrip = this.contextMenuStripDrawArea;
            this.Name = "DrawArea";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.DrawArea_Paint);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.DrawArea_MouseMove);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.DrawArea_MouseDoubleClick);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DrawArea_MouseDown);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.DrawArea_MouseUp);
            this.ControlRemoved += new System.Windows.Forms.ControlEventHandler(this.DrawArea_ControlRemoved);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DrawArea_KeyDown);
            this.contextMenuStripDrawArea.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ContextMenuStrip contextMenuStripDrawArea;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemPrintName;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemText;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemTop;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemBottom;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemEditColumn;
    }
}
