namespace LabXpertDmuClient
{
    partial class TATSatisticPanel 
    {
        private System.ComponentModel.IContainer components = null;

        private TATSatisticCtrl tatSatisticCtrl1;
        private TATSatisticCtrl tatSatisticCtrl2;

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.tatSatisticCtrl2 = new LabXpertDmuClient.TATSatisticCtrl();
            this.tatSatisticCtrl1 = new LabXpertDmuClient.TATSatisticCtrl();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::LabXpertDmuClient.Properties.Resources.VS;
            this.pictureBox1.Location = new System.Drawing.Point(768, 430);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(100, 100);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // tatSatisticCtrl2
            // 
            this.tatSatisticCtrl2.Location = new System.Drawing.Point(832, 20);
            this.tatSatisticCtrl2.Margin = new System.Windows.Forms.Padding(0);
            this.tatSatisticCtrl2.Name = "tatSatisticCtrl2";
            this.tatSatisticCtrl2.Size = new System.Drawing.Size(782, 872);
            this.tatSatisticCtrl2.TabIndex = 0;
            this.tatSatisticCtrl2.Title = "#标题";
            // 
            // tatSatisticCtrl1
            // 
            this.tatSatisticCtrl1.Location = new System.Drawing.Point(20, 20);
            this.tatSatisticCtrl1.Margin = new System.Windows.Forms.Padding(0);
            this.tatSatisticCtrl1.Name = "tatSatisticCtrl1";
            this.tatSatisticCtrl1.Size = new System.Drawing.Size(782, 872);
            this.tatSatisticCtrl1.TabIndex = 0;
            this.tatSatisticCtrl1.Title = "#标题";
            // 
            // TATSatisticPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.tatSatisticCtrl2);
            this.Controls.Add(this.tatSatisticCtrl1);
            this.Name = "TATSatisticPanel";
            this.Size = new System.Drawing.Size(1630, 900);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
