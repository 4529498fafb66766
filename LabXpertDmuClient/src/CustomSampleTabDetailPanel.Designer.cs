namespace LabXpertDmuClient
{
    partial class CustomSampleTabDetailPanel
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomSampleTabDetailPanel));
            this.lblTabName = new Quavito.Hematology.PublicControls.MRLabel();
            this.txbTabName = new Quavito.Hematology.PublicControls.MRTextBox();
            this.lblAllBenchMark = new System.Windows.Forms.Label();
            this.lblTabNameBenchMark = new System.Windows.Forms.Label();
            this.btnItemBenchMark = new System.Windows.Forms.Label();
            this.btnOKBenchMark = new System.Windows.Forms.Label();
            this.btnCancelBenchMark = new System.Windows.Forms.Label();
            this.txbRackRangeBenchMarkLow = new System.Windows.Forms.Label();
            this.txbRackRangeBenchMarkUp = new System.Windows.Forms.Label();
            this.btnRestore = new Quavito.Hematology.PublicControls.MRButton();
            this.SuspendLayout();
            // 
            // lblTabName
            // 
            this.lblTabName.AutoSize = true;
            this.lblTabName.Identifier = null;
            this.lblTabName.Image = null;
            this.lblTabName.Location = new System.Drawing.Point(18, 18);
            this.lblTabName.Name = "lblTabName";
            this.lblTabName.PageRepeatPrint = false;
            this.lblTabName.PrintId = null;
            this.lblTabName.Size = new System.Drawing.Size(47, 12);
            this.lblTabName.TabIndex = 0;
            this.lblTabName.Text = "#页签名";
            this.lblTabName.UseMnemonic = false;
            // 
            // txbTabName
            // 
            this.txbTabName.Identifier = null;
            this.txbTabName.Location = new System.Drawing.Point(129, 15);
            this.txbTabName.MaxLength = 18;
            this.txbTabName.Name = "txbTabName";
            this.txbTabName.PageRepeatPrint = false;
            this.txbTabName.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.txbTabName.PrintId = null;
            this.txbTabName.Size = new System.Drawing.Size(218, 21);
            this.txbTabName.TabIndex = 1;
            // 
            // lblAllBenchMark
            // 
            this.lblAllBenchMark.Location = new System.Drawing.Point(172, 4);
            this.lblAllBenchMark.Name = "lblAllBenchMark";
            this.lblAllBenchMark.Size = new System.Drawing.Size(59, 12);
            this.lblAllBenchMark.TabIndex = 3;
            this.lblAllBenchMark.Text = "#布局参考";
            this.lblAllBenchMark.Visible = false;
            // 
            // lblTabNameBenchMark
            // 
            this.lblTabNameBenchMark.Location = new System.Drawing.Point(18, 5);
            this.lblTabNameBenchMark.Name = "lblTabNameBenchMark";
            this.lblTabNameBenchMark.Size = new System.Drawing.Size(59, 12);
            this.lblTabNameBenchMark.TabIndex = 5;
            this.lblTabNameBenchMark.Text = "#布局参考";
            this.lblTabNameBenchMark.Visible = false;
            // 
            // btnItemBenchMark
            // 
            this.btnItemBenchMark.AutoSize = true;
            this.btnItemBenchMark.Location = new System.Drawing.Point(247, 5);
            this.btnItemBenchMark.Name = "btnItemBenchMark";
            this.btnItemBenchMark.Size = new System.Drawing.Size(59, 12);
            this.btnItemBenchMark.TabIndex = 10;
            this.btnItemBenchMark.Text = "#布局参考";
            this.btnItemBenchMark.Visible = false;
            // 
            // btnOKBenchMark
            // 
            this.btnOKBenchMark.AutoSize = true;
            this.btnOKBenchMark.Location = new System.Drawing.Point(957, 7);
            this.btnOKBenchMark.Name = "btnOKBenchMark";
            this.btnOKBenchMark.Size = new System.Drawing.Size(59, 12);
            this.btnOKBenchMark.TabIndex = 11;
            this.btnOKBenchMark.Text = "#布局参考";
            this.btnOKBenchMark.Visible = false;
            // 
            // btnCancelBenchMark
            // 
            this.btnCancelBenchMark.AutoSize = true;
            this.btnCancelBenchMark.Location = new System.Drawing.Point(1110, 9);
            this.btnCancelBenchMark.Name = "btnCancelBenchMark";
            this.btnCancelBenchMark.Size = new System.Drawing.Size(59, 12);
            this.btnCancelBenchMark.TabIndex = 12;
            this.btnCancelBenchMark.Text = "#布局参考";
            this.btnCancelBenchMark.Visible = false;
            // 
            // txbRackRangeBenchMarkLow
            // 
            this.txbRackRangeBenchMarkLow.AutoSize = true;
            this.txbRackRangeBenchMarkLow.Location = new System.Drawing.Point(207, 19);
            this.txbRackRangeBenchMarkLow.Name = "txbRackRangeBenchMarkLow";
            this.txbRackRangeBenchMarkLow.Size = new System.Drawing.Size(35, 12);
            this.txbRackRangeBenchMarkLow.TabIndex = 13;
            this.txbRackRangeBenchMarkLow.Text = "#9999";
            this.txbRackRangeBenchMarkLow.Visible = false;
            // 
            // txbRackRangeBenchMarkUp
            // 
            this.txbRackRangeBenchMarkUp.AutoSize = true;
            this.txbRackRangeBenchMarkUp.Location = new System.Drawing.Point(265, 20);
            this.txbRackRangeBenchMarkUp.Name = "txbRackRangeBenchMarkUp";
            this.txbRackRangeBenchMarkUp.Size = new System.Drawing.Size(35, 12);
            this.txbRackRangeBenchMarkUp.TabIndex = 14;
            this.txbRackRangeBenchMarkUp.Text = "#9999";
            this.txbRackRangeBenchMarkUp.Visible = false;
            // 
            // btnRestore
            // 
            this.btnRestore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRestore.BackColor = System.Drawing.Color.Transparent;
            this.btnRestore.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnRestore.BackgroundImage")));
            this.btnRestore.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnRestore.ConstHeight = 34;
            this.btnRestore.FlatAppearance.BorderSize = 0;
            this.btnRestore.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnRestore.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnRestore.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnRestore.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRestore.Image = null;
            this.btnRestore.Location = new System.Drawing.Point(1110, 13);
            this.btnRestore.Name = "btnRestore";
            this.btnRestore.Size = new System.Drawing.Size(130, 34);
            this.btnRestore.TabIndex = 2;
            this.btnRestore.Text = "#恢复";
            this.btnRestore.UseVisualStyleBackColor = false;
            this.btnRestore.Click += new System.EventHandler(this.OnBtnClickRestore);
            // 
            // CustomSampleTabDetailPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.Controls.Add(this.txbRackRangeBenchMarkUp);
            this.Controls.Add(this.txbRackRangeBenchMarkLow);
            this.Controls.Add(this.btnCancelBenchMark);
            this.Controls.Add(this.btnOKBenchMark);
            this.Controls.Add(this.btnItemBenchMark);
            this.Controls.Add(this.lblTabNameBenchMark);
            this.Controls.Add(this.lblAllBenchMark);
            this.Controls.Add(this.btnRestore);
            this.Controls.Add(this.txbTabName);
            this.Controls.Add(this.lblTabName);
            this.Name = "CustomSampleTabDetailPanel";
            this.Size = new System.Drawing.Size(1260, 860);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Quavito.Hematology.PublicControls.MRLabel lblTabName;
        private Quavito.Hematology.PublicControls.MRTextBox txbTabName;
        private System.Windows.Forms.Label lblAllBenchMark;
        private System.Windows.Forms.Label lblTabNameBenchMark;
        private System.Windows.Forms.Label btnItemBenchMark;
        private System.Windows.Forms.Label btnOKBenchMark;
        private System.Windows.Forms.Label btnCancelBenchMark;
        private System.Windows.Forms.Label txbRackRangeBenchMarkLow;
        private System.Windows.Forms.Label txbRackRangeBenchMarkUp;
        private Quavito.Hematology.PublicControls.MRButton btnRestore;
    }
}
