using System;
using System.Drawing;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
namespace LabXpertDmuClient
{
    partial class ListViewTabDetailPanel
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
       
        #region Component Designer generated code
        
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ListViewTabDetailPanel));
            this.tbTabTitle = new Quavito.Hematology.PublicControls.MRTextBox();
            this.tabTitle = new System.Windows.Forms.Label();
            this.btnMoveTabRight = new Quavito.Hematology.PublicControls.MRButton();
            this.btnMoveTabLeft = new Quavito.Hematology.PublicControls.MRButton();
            this.btnDelTab = new Quavito.Hematology.PublicControls.MRButton();
            this.btnAddTab = new Quavito.Hematology.PublicControls.MRButton();
            this.mrFlowLayoutPanel1 = new Quavito.Hematology.PublicControls.MRFlowLayoutPanel();
            this.lxmbSampleList = new LabXpertDmuClient.LabXpertScrollableMenuBar();
            this.mrFlowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbTabTitle
            // 
            this.tbTabTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbTabTitle.BackColor = System.Drawing.Color.White;
            this.tbTabTitle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbTabTitle.Identifier = null;
            this.tbTabTitle.Location = new System.Drawing.Point(68, 3);
            this.tbTabTitle.MaxLength = 20;
            this.tbTabTitle.Name = "tbTabTitle";
            this.tbTabTitle.PageRepeatPrint = false;
            this.tbTabTitle.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tbTabTitle.PrintId = null;
            this.tbTabTitle.Size = new System.Drawing.Size(130, 21);
            this.tbTabTitle.TabIndex = 14;
            // 
            // tabTitle
            // 
            this.tabTitle.AutoSize = true;
            this.tabTitle.Location = new System.Drawing.Point(3, 5);
            this.tabTitle.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.tabTitle.Name = "tabTitle";
            this.tabTitle.Size = new System.Drawing.Size(59, 12);
            this.tabTitle.TabIndex = 13;
            this.tabTitle.Text = "#页签标题";
            this.tabTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnMoveTabRight
            // 
            this.btnMoveTabRight.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMoveTabRight.BackColor = System.Drawing.Color.Transparent;
            this.btnMoveTabRight.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMoveTabRight.BackgroundImage")));
            this.btnMoveTabRight.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnMoveTabRight.ConstHeight = 34;
            this.btnMoveTabRight.FlatAppearance.BorderSize = 0;
            this.btnMoveTabRight.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnMoveTabRight.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnMoveTabRight.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnMoveTabRight.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMoveTabRight.Image = ((System.Drawing.Image)(global::LabXpertDmuClient.Properties.Resources.to_right_normal));
            this.btnMoveTabRight.Location = new System.Drawing.Point(540, 57);
            this.btnMoveTabRight.Name = "btnMoveTabRight";
            this.btnMoveTabRight.Size = new System.Drawing.Size(57, 34);
            this.btnMoveTabRight.TabIndex = 18;
            this.btnMoveTabRight.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnMoveTabRight.UseVisualStyleBackColor = false;
            this.btnMoveTabRight.Click += new System.EventHandler(this.OnBtnMoveTabRightClick);
            // 
            // btnMoveTabLeft
            // 
            this.btnMoveTabLeft.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMoveTabLeft.BackColor = System.Drawing.Color.Transparent;
            this.btnMoveTabLeft.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMoveTabLeft.BackgroundImage")));
            this.btnMoveTabLeft.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnMoveTabLeft.ConstHeight = 34;
            this.btnMoveTabLeft.FlatAppearance.BorderSize = 0;
            this.btnMoveTabLeft.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnMoveTabLeft.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnMoveTabLeft.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnMoveTabLeft.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMoveTabLeft.Image = ((System.Drawing.Image)(global::LabXpertDmuClient.Properties.Resources.to_left_normal));
            this.btnMoveTabLeft.Location = new System.Drawing.Point(479, 57);
            this.btnMoveTabLeft.Name = "btnMoveTabLeft";
            this.btnMoveTabLeft.Size = new System.Drawing.Size(57, 34);
            this.btnMoveTabLeft.TabIndex = 17;
            this.btnMoveTabLeft.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnMoveTabLeft.UseVisualStyleBackColor = false;
            this.btnMoveTabLeft.Click += new System.EventHandler(this.OnBtnMoveTabLeftClick);
            // 
            // btnDelTab
            // 
            this.btnDelTab.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDelTab.BackColor = System.Drawing.Color.Transparent;
            this.btnDelTab.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnDelTab.BackgroundImage")));
            this.btnDelTab.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnDelTab.ConstHeight = 34;
            this.btnDelTab.FlatAppearance.BorderSize = 0;
            this.btnDelTab.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnDelTab.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnDelTab.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnDelTab.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDelTab.Image = null;
            this.btnDelTab.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDelTab.Location = new System.Drawing.Point(374, 57);
            this.btnDelTab.Name = "btnDelTab";
            this.btnDelTab.Size = new System.Drawing.Size(101, 34);
            this.btnDelTab.TabIndex = 16;
            this.btnDelTab.Text = "#删除页签";
            this.btnDelTab.UseVisualStyleBackColor = false;
            this.btnDelTab.Click += new System.EventHandler(this.OnBtnDelTabClick);
            // 
            // btnAddTab
            // 
            this.btnAddTab.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddTab.BackColor = System.Drawing.Color.Transparent;
            this.btnAddTab.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnAddTab.BackgroundImage")));
            this.btnAddTab.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnAddTab.ConstHeight = 34;
            this.btnAddTab.FlatAppearance.BorderSize = 0;
            this.btnAddTab.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnAddTab.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnAddTab.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnAddTab.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddTab.Image = null;
            this.btnAddTab.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAddTab.Location = new System.Drawing.Point(269, 57);
            this.btnAddTab.Name = "btnAddTab";
            this.btnAddTab.Size = new System.Drawing.Size(101, 34);
            this.btnAddTab.TabIndex = 15;
            this.btnAddTab.Text = "#新增页签";
            this.btnAddTab.UseVisualStyleBackColor = false;
            this.btnAddTab.Click += new System.EventHandler(this.OnBtnAddTabClick);
            // 
            // mrFlowLayoutPanel1
            // 
            this.mrFlowLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.mrFlowLayoutPanel1.Controls.Add(this.tabTitle);
            this.mrFlowLayoutPanel1.Controls.Add(this.tbTabTitle);
            this.mrFlowLayoutPanel1.Location = new System.Drawing.Point(0, 59);
            this.mrFlowLayoutPanel1.Name = "mrFlowLayoutPanel1";
            this.mrFlowLayoutPanel1.Size = new System.Drawing.Size(263, 34);
            this.mrFlowLayoutPanel1.TabIndex = 22;
            // 
            // lxmbSampleList
            // 
            this.lxmbSampleList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lxmbSampleList.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(241)))), ((int)(((byte)(247)))));
            this.lxmbSampleList.BorderLineStyle = LabXpertMenuBarPainter.LineStyle.TopLine;
            this.lxmbSampleList.CommandItemHeightLayoutMethod = MRCommandBarItemHeightLayoutMethod.Filling;
            this.lxmbSampleList.CommandItemsStartOffset = 15;
            this.lxmbSampleList.CommandItemsStopOffset = 0;
            this.lxmbSampleList.Location = new System.Drawing.Point(0, 10);
            this.lxmbSampleList.Name = "lxmbSampleList";
            this.lxmbSampleList.Radius = 8;
            this.lxmbSampleList.RoundStyle = Quavito.Hematology.PublicControls.Corners.None;
            this.lxmbSampleList.ScrollerWidth = 25;
            this.lxmbSampleList.ScrollStyle = MRCommandBarScrollStyle.SingleStep;
            this.lxmbSampleList.Size = new System.Drawing.Size(600, 38);
            this.lxmbSampleList.TabIndex = 21;
            this.lxmbSampleList.UseScroller = true;
            // 
            // ListViewTabDetailPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.mrFlowLayoutPanel1);
            this.Controls.Add(this.lxmbSampleList);
            this.Controls.Add(this.btnMoveTabRight);
            this.Controls.Add(this.btnMoveTabLeft);
            this.Controls.Add(this.btnDelTab);
            this.Controls.Add(this.btnAddTab);
            this.Name = "ListViewTabDetailPanel";
            this.Size = new System.Drawing.Size(600, 100);
            this.mrFlowLayoutPanel1.ResumeLayout(false);
            this.mrFlowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private MRTextBox tbTabTitle;
        private Quavito.Hematology.PublicControls.MRButton btnMoveTabRight;
        private Quavito.Hematology.PublicControls.MRButton btnMoveTabLeft;
        private Quavito.Hematology.PublicControls.MRButton btnDelTab;
        private Quavito.Hematology.PublicControls.MRButton btnAddTab;
        private System.Windows.Forms.Label tabTitle;
        private LabXpertScrollableMenuBar lxmbSampleList;
        private Quavito.Hematology.PublicControls.MRFlowLayoutPanel mrFlowLayoutPanel1;
       
    }
}
