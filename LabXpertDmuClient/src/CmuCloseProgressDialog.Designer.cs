namespace LabXpertDmuClient
{
    partial class CmuCloseProgressDialog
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

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.mrProgressBar = new Quavito.Hematology.PublicControls.MRProgressBar();
            this.SuspendLayout();
            // 
            // mrProgressBar
            // 
            this.mrProgressBar.Location = new System.Drawing.Point(52,80);
            this.mrProgressBar.MarqueeAnimationSpeed = 10;
            this.mrProgressBar.Name = "mrProgressBar";
            this.mrProgressBar.Size = new System.Drawing.Size(462, 41);
            this.mrProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.mrProgressBar.TabIndex = 2;
            // 
            // CmuCloseProgressDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(565, 148);
            this.Controls.Add(this.mrProgressBar);
            this.MaximumSize = new System.Drawing.Size(565, 148);
            this.MinimumSize = new System.Drawing.Size(565, 148);
            this.Name = "CmuCloseProgressDialog";
            this.Controls.SetChildIndex(this.mrProgressBar, 0);
            this.ResumeLayout(false);

        }

        #endregion
        private Quavito.Hematology.PublicControls.MRProgressBar mrProgressBar;
    }
}
