namespace LabXpertDmuClient
{
    partial class ListViewTabSetup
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
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ListViewTabSetup));
            this.gbxFixedDisplayCols = new Quavito.Hematology.PublicControls.MRGroupBox();
            this.fixedColumnsSelection = new LabXpertDmuClient.CollectionSelectionControl();
            this.gbxTabDisplayCols = new Quavito.Hematology.PublicControls.MRGroupBox();
            this.tabColumnsSelection = new LabXpertDmuClient.CollectionSelectionControl();
            this.btnClose = new Quavito.Hematology.PublicControls.MRButton();
            this.btnOK = new Quavito.Hematology.PublicControls.MRButton();
            this.btnRecoverDefault = new Quavito.Hematology.PublicControls.MRButton();
            this.gbxFixedDisplayCols.SuspendLayout();
            this.gbxTabDisplayCols.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbxFixedDisplayCols
            // 
            this.gbxFixedDisplayCols.BackColor = System.Drawing.Color.Transparent;
            this.gbxFixedDisplayCols.Controls.Add(this.fixedColumnsSelection);
            this.gbxFixedDisplayCols.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.gbxFixedDisplayCols.Location = new System.Drawing.Point(18, 54);
            this.gbxFixedDisplayCols.Name = "gbxFixedDisplayCols";
            this.gbxFixedDisplayCols.Size = new System.Drawing.Size(612, 685);
            this.gbxFixedDisplayCols.TabIndex = 3;
            this.gbxFixedDisplayCols.TabStop = false;
            this.gbxFixedDisplayCols.Text = "#固定页签列设置";
            this.gbxFixedDisplayCols.CustomSkin = false;
            // 
            // fixedColumnsSelection
            // 
            this.fixedColumnsSelection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.fixedColumnsSelection.BackColor = System.Drawing.Color.Transparent;
            this.fixedColumnsSelection.Location = new System.Drawing.Point(5, 28);
            this.fixedColumnsSelection.Name = "fixedColumnsSelection";
            this.fixedColumnsSelection.Size = new System.Drawing.Size(600, 650);
            this.fixedColumnsSelection.TabIndex = 0;
            // 
            // gbxTabDisplayCols
            // 
            this.gbxTabDisplayCols.BackColor = System.Drawing.Color.Transparent;
            this.gbxTabDisplayCols.Controls.Add(this.tabColumnsSelection);
            this.gbxTabDisplayCols.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.gbxTabDisplayCols.Location = new System.Drawing.Point(648, 54);
            this.gbxTabDisplayCols.Name = "gbxTabDisplayCols";
            this.gbxTabDisplayCols.Size = new System.Drawing.Size(612, 685);
            this.gbxTabDisplayCols.TabIndex = 4;
            this.gbxTabDisplayCols.TabStop = false;
            this.gbxTabDisplayCols.Text = "#页签列设置";
            this.gbxTabDisplayCols.CustomSkin = false;
            // 
            // tabColumnsSelection
            // 
            this.tabColumnsSelection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.tabColumnsSelection.BackColor = System.Drawing.Color.Transparent;
            this.tabColumnsSelection.Location = new System.Drawing.Point(6, 28);
            this.tabColumnsSelection.Name = "tabColumnsSelection";
            this.tabColumnsSelection.Size = new System.Drawing.Size(600, 546);
            this.tabColumnsSelection.TabIndex = 0;
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.Transparent;
            this.btnClose.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnClose.BackgroundImage")));
            this.btnClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnClose.ConstHeight = 34;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.FlatAppearance.BorderSize = 0;
            this.btnClose.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnClose.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnClose.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Image = null;
            this.btnClose.Location = new System.Drawing.Point(1137, 756);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(123, 34);
            this.btnClose.TabIndex = 9;
            this.btnClose.Text = "#取消";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.OnBtnCloseClick);
            // 
            // btnOK
            // 
            this.btnOK.BackColor = System.Drawing.Color.Transparent;
            this.btnOK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnOK.BackgroundImage")));
            this.btnOK.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnOK.ConstHeight = 34;
            this.btnOK.FlatAppearance.BorderSize = 0;
            this.btnOK.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnOK.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOK.Image = null;
            this.btnOK.Location = new System.Drawing.Point(991, 756);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(123, 34);
            this.btnOK.TabIndex = 8;
            this.btnOK.Text = "#确定";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new System.EventHandler(this.OnBtnOKClick);
            // 
            // btnRecoverDefault
            // 
            this.btnRecoverDefault.BackColor = System.Drawing.Color.Transparent;
            this.btnRecoverDefault.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnRecoverDefault.BackgroundImage")));
            this.btnRecoverDefault.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnRecoverDefault.ConstHeight = 34;
            this.btnRecoverDefault.FlatAppearance.BorderSize = 0;
            this.btnRecoverDefault.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnRecoverDefault.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnRecoverDefault.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnRecoverDefault.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRecoverDefault.Image = null;
            this.btnRecoverDefault.Location = new System.Drawing.Point(648, 756);
            this.btnRecoverDefault.Name = "btnRecoverDefault";
            this.btnRecoverDefault.Size = new System.Drawing.Size(204, 34);
            this.btnRecoverDefault.TabIndex = 10;
            this.btnRecoverDefault.Text = "#恢复默认值";
            this.btnRecoverDefault.UseVisualStyleBackColor = false;
            this.btnRecoverDefault.Click += new System.EventHandler(this.OnBtnRecoverDefaultClick);
            // 
            // ListViewTabSetup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1278, 778);
            this.Controls.Add(this.btnRecoverDefault);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.gbxTabDisplayCols);
            this.Controls.Add(this.gbxFixedDisplayCols);
            this.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = global::LabXpertDmuClient.Properties.Resources.LOGO1;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ListViewTabSetup";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ListViewTabSetup";
            this.Controls.SetChildIndex(this.gbxFixedDisplayCols, 0);
            this.Controls.SetChildIndex(this.gbxTabDisplayCols, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.btnClose, 0);
            this.Controls.SetChildIndex(this.btnRecoverDefault, 0);
            this.gbxFixedDisplayCols.ResumeLayout(false);
            this.gbxTabDisplayCols.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Quavito.Hematology.PublicControls.MRGroupBox gbxFixedDisplayCols;
        private CollectionSelectionControl fixedColumnsSelection;
        private Quavito.Hematology.PublicControls.MRGroupBox gbxTabDisplayCols;
        private CollectionSelectionControl tabColumnsSelection;
        private Quavito.Hematology.PublicControls.MRButton btnClose;
        private Quavito.Hematology.PublicControls.MRButton btnOK;
        private Quavito.Hematology.PublicControls.MRButton btnRecoverDefault;
    }
}
