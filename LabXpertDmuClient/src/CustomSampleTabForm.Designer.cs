namespace LabXpertDmuClient
{
    partial class CustomSampleTabForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomSampleTabForm));
            this.modulePanel = new Quavito.Hematology.PublicControls.MRPanel();
            this.labXpertScrollableMenuBar2 = new LabXpertScrollableMenuBar();
            this.btnCancel = new Quavito.Hematology.PublicControls.MRButton();
            this.btnOK = new Quavito.Hematology.PublicControls.MRButton();
            this.labXpertScrollableMenuBar1 = new LabXpertScrollableMenuBar();
            this.btnMoveTopRight = new Quavito.Hematology.PublicControls.MRButton();
            this.btnMoveOneRight = new Quavito.Hematology.PublicControls.MRButton();
            this.btnMoveOneLeft = new Quavito.Hematology.PublicControls.MRButton();
            this.btnMoveTopLeft = new Quavito.Hematology.PublicControls.MRButton();
            this.scrollableMenuSampleTab = new LabXpertScrollableMenuBar();
            this.labXpertScrollableMenuBar2.SuspendLayout();
            this.labXpertScrollableMenuBar1.SuspendLayout();
            this.SuspendLayout();
            // 
            // modulePanel
            // 
            this.modulePanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.modulePanel.AutoScroll = true;
            this.modulePanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(250)))));
            this.modulePanel.Location = new System.Drawing.Point(6, 76);
            this.modulePanel.Margin = new System.Windows.Forms.Padding(0);
            this.modulePanel.Name = "modulePanel";
            this.modulePanel.Size = new System.Drawing.Size(1259, 860);
            this.modulePanel.TabIndex = 7;
            // 
            // labXpertScrollableMenuBar2
            // 
            this.labXpertScrollableMenuBar2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labXpertScrollableMenuBar2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(241)))), ((int)(((byte)(247)))));
            this.labXpertScrollableMenuBar2.BorderLineStyle = LabXpertMenuBarPainter.LineStyle.BottomLine;
            this.labXpertScrollableMenuBar2.CommandItemHeightLayoutMethod = Quavito.Hematology.PublicControls.MRCommandBarItemHeightLayoutMethod.Filling;
            this.labXpertScrollableMenuBar2.CommandItemsStartOffset = 20;
            this.labXpertScrollableMenuBar2.CommandItemsStopOffset = 0;
            this.labXpertScrollableMenuBar2.Controls.Add(this.btnCancel);
            this.labXpertScrollableMenuBar2.Controls.Add(this.btnOK);
            this.labXpertScrollableMenuBar2.Location = new System.Drawing.Point(6, 936);
            this.labXpertScrollableMenuBar2.Margin = new System.Windows.Forms.Padding(0);
            this.labXpertScrollableMenuBar2.Name = "labXpertScrollableMenuBar2";
            this.labXpertScrollableMenuBar2.Radius = 8;
            this.labXpertScrollableMenuBar2.RoundStyle = Quavito.Hematology.PublicControls.Corners.None;
            this.labXpertScrollableMenuBar2.ScrollerWidth = 25;
            this.labXpertScrollableMenuBar2.ScrollStyle = Quavito.Hematology.PublicControls.MRCommandBarScrollStyle.SingleStep;
            this.labXpertScrollableMenuBar2.Size = new System.Drawing.Size(1259, 56);
            this.labXpertScrollableMenuBar2.TabIndex = 8;
            this.labXpertScrollableMenuBar2.UseScroller = false;
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.BackgroundImage")));
            this.btnCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnCancel.ConstHeight = 34;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Image = null;
            this.btnCancel.Location = new System.Drawing.Point(1110, 12);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(130, 34);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "#取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.OnCancelAll);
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
            this.btnOK.Location = new System.Drawing.Point(961, 12);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(130, 34);
            this.btnOK.TabIndex = 9;
            this.btnOK.Text = "#确定";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new System.EventHandler(this.OnSaveAll);
            // 
            // labXpertScrollableMenuBar1
            // 
            this.labXpertScrollableMenuBar1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labXpertScrollableMenuBar1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(241)))), ((int)(((byte)(247)))));
            this.labXpertScrollableMenuBar1.BorderLineStyle = LabXpertMenuBarPainter.LineStyle.BottomLine;
            this.labXpertScrollableMenuBar1.CommandItemHeightLayoutMethod = Quavito.Hematology.PublicControls.MRCommandBarItemHeightLayoutMethod.Filling;
            this.labXpertScrollableMenuBar1.CommandItemsStartOffset = 20;
            this.labXpertScrollableMenuBar1.CommandItemsStopOffset = 0;
            this.labXpertScrollableMenuBar1.Controls.Add(this.btnMoveTopRight);
            this.labXpertScrollableMenuBar1.Controls.Add(this.btnMoveOneRight);
            this.labXpertScrollableMenuBar1.Controls.Add(this.btnMoveOneLeft);
            this.labXpertScrollableMenuBar1.Controls.Add(this.btnMoveTopLeft);
            this.labXpertScrollableMenuBar1.Location = new System.Drawing.Point(961, 33);
            this.labXpertScrollableMenuBar1.Margin = new System.Windows.Forms.Padding(0);
            this.labXpertScrollableMenuBar1.Name = "labXpertScrollableMenuBar1";
            this.labXpertScrollableMenuBar1.Radius = 8;
            this.labXpertScrollableMenuBar1.RoundStyle = Quavito.Hematology.PublicControls.Corners.None;
            this.labXpertScrollableMenuBar1.ScrollerWidth = 25;
            this.labXpertScrollableMenuBar1.ScrollStyle = Quavito.Hematology.PublicControls.MRCommandBarScrollStyle.SingleStep;
            this.labXpertScrollableMenuBar1.Size = new System.Drawing.Size(303, 43);
            this.labXpertScrollableMenuBar1.TabIndex = 2;
            this.labXpertScrollableMenuBar1.UseScroller = true;
            // 
            // btnMoveTopRight
            // 
            this.btnMoveTopRight.BackColor = System.Drawing.Color.Transparent;
            this.btnMoveTopRight.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMoveTopRight.BackgroundImage")));
            this.btnMoveTopRight.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnMoveTopRight.ConstHeight = 34;
            this.btnMoveTopRight.FlatAppearance.BorderSize = 0;
            this.btnMoveTopRight.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnMoveTopRight.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnMoveTopRight.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnMoveTopRight.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMoveTopRight.Image = global::LabXpertDmuClient.Properties.Resources.RightToLast_normal;
            this.btnMoveTopRight.Location = new System.Drawing.Point(220, 9);
            this.btnMoveTopRight.Name = "btnMoveTopRight";
            this.btnMoveTopRight.Size = new System.Drawing.Size(65, 34);
            this.btnMoveTopRight.TabIndex = 6;
            this.btnMoveTopRight.UseVisualStyleBackColor = false;
            this.btnMoveTopRight.Click += new System.EventHandler(this.OnBtnMoveTopRight);
            // 
            // btnMoveOneRight
            // 
            this.btnMoveOneRight.BackColor = System.Drawing.Color.Transparent;
            this.btnMoveOneRight.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMoveOneRight.BackgroundImage")));
            this.btnMoveOneRight.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnMoveOneRight.ConstHeight = 34;
            this.btnMoveOneRight.FlatAppearance.BorderSize = 0;
            this.btnMoveOneRight.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnMoveOneRight.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnMoveOneRight.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnMoveOneRight.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMoveOneRight.Image = global::LabXpertDmuClient.Properties.Resources.to_right_normal;
            this.btnMoveOneRight.Location = new System.Drawing.Point(150, 9);
            this.btnMoveOneRight.Name = "btnMoveOneRight";
            this.btnMoveOneRight.Size = new System.Drawing.Size(65, 34);
            this.btnMoveOneRight.TabIndex = 5;
            this.btnMoveOneRight.UseVisualStyleBackColor = false;
            this.btnMoveOneRight.Click += new System.EventHandler(this.OnBtnMoveOneRight);
            // 
            // btnMoveOneLeft
            // 
            this.btnMoveOneLeft.BackColor = System.Drawing.Color.Transparent;
            this.btnMoveOneLeft.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMoveOneLeft.BackgroundImage")));
            this.btnMoveOneLeft.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnMoveOneLeft.ConstHeight = 34;
            this.btnMoveOneLeft.FlatAppearance.BorderSize = 0;
            this.btnMoveOneLeft.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnMoveOneLeft.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnMoveOneLeft.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnMoveOneLeft.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMoveOneLeft.Image = global::LabXpertDmuClient.Properties.Resources.to_left_normal;
            this.btnMoveOneLeft.Location = new System.Drawing.Point(80, 9);
            this.btnMoveOneLeft.Name = "btnMoveOneLeft";
            this.btnMoveOneLeft.Size = new System.Drawing.Size(65, 34);
            this.btnMoveOneLeft.TabIndex = 4;
            this.btnMoveOneLeft.UseVisualStyleBackColor = false;
            this.btnMoveOneLeft.Click += new System.EventHandler(this.OnBtnMoveOneLeft);
            // 
            // btnMoveTopLeft
            // 
            this.btnMoveTopLeft.BackColor = System.Drawing.Color.Transparent;
            this.btnMoveTopLeft.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMoveTopLeft.BackgroundImage")));
            this.btnMoveTopLeft.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnMoveTopLeft.ConstHeight = 34;
            this.btnMoveTopLeft.FlatAppearance.BorderSize = 0;
            this.btnMoveTopLeft.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnMoveTopLeft.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnMoveTopLeft.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnMoveTopLeft.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMoveTopLeft.Image = global::LabXpertDmuClient.Properties.Resources.LeftToFront_normal;
            this.btnMoveTopLeft.Location = new System.Drawing.Point(10, 9);
            this.btnMoveTopLeft.Name = "btnMoveTopLeft";
            this.btnMoveTopLeft.Size = new System.Drawing.Size(65, 34);
            this.btnMoveTopLeft.TabIndex = 3;
            this.btnMoveTopLeft.UseVisualStyleBackColor = false;
            this.btnMoveTopLeft.Click += new System.EventHandler(this.OnBtnMoveTopLeft);
            // 
            // scrollableMenuSampleTab
            // 
            this.scrollableMenuSampleTab.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.scrollableMenuSampleTab.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(241)))), ((int)(((byte)(247)))));
            this.scrollableMenuSampleTab.BorderLineStyle = LabXpertMenuBarPainter.LineStyle.BottomLine;
            this.scrollableMenuSampleTab.CommandItemHeightLayoutMethod = Quavito.Hematology.PublicControls.MRCommandBarItemHeightLayoutMethod.Filling;
            this.scrollableMenuSampleTab.CommandItemsStartOffset = 20;
            this.scrollableMenuSampleTab.CommandItemsStopOffset = 0;
            this.scrollableMenuSampleTab.Location = new System.Drawing.Point(6, 33);
            this.scrollableMenuSampleTab.Margin = new System.Windows.Forms.Padding(0);
            this.scrollableMenuSampleTab.Name = "scrollableMenuSampleTab";
            this.scrollableMenuSampleTab.Radius = 8;
            this.scrollableMenuSampleTab.RoundStyle = Quavito.Hematology.PublicControls.Corners.None;
            this.scrollableMenuSampleTab.ScrollerWidth = 25;
            this.scrollableMenuSampleTab.ScrollStyle = Quavito.Hematology.PublicControls.MRCommandBarScrollStyle.SingleStep;
            this.scrollableMenuSampleTab.Size = new System.Drawing.Size(955, 43);
            this.scrollableMenuSampleTab.TabIndex = 1;
            this.scrollableMenuSampleTab.UseScroller = true;
            // 
            // CustomSampleTabForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1270, 1000);
            this.Controls.Add(this.labXpertScrollableMenuBar2);
            this.Controls.Add(this.labXpertScrollableMenuBar1);
            this.Controls.Add(this.scrollableMenuSampleTab);
            this.Controls.Add(this.modulePanel);
            this.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(1270, 1000);
            this.MinimizeBox = false;
            this.Name = "CustomSampleTabForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CustomSampleTabForm";
            this.Controls.SetChildIndex(this.modulePanel, 0);
            this.Controls.SetChildIndex(this.scrollableMenuSampleTab, 0);
            this.Controls.SetChildIndex(this.labXpertScrollableMenuBar1, 0);
            this.Controls.SetChildIndex(this.labXpertScrollableMenuBar2, 0);
            this.labXpertScrollableMenuBar2.ResumeLayout(false);
            this.labXpertScrollableMenuBar1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Quavito.Hematology.PublicControls.MRPanel modulePanel;
        private LabXpertScrollableMenuBar scrollableMenuSampleTab;
        private LabXpertScrollableMenuBar labXpertScrollableMenuBar1;
        private Quavito.Hematology.PublicControls.MRButton btnMoveTopRight;
        private Quavito.Hematology.PublicControls.MRButton btnMoveOneRight;
        private Quavito.Hematology.PublicControls.MRButton btnMoveOneLeft;
        private Quavito.Hematology.PublicControls.MRButton btnMoveTopLeft;
        private LabXpertScrollableMenuBar labXpertScrollableMenuBar2;
        private Quavito.Hematology.PublicControls.MRButton btnCancel;
        private Quavito.Hematology.PublicControls.MRButton btnOK;
    }
}
