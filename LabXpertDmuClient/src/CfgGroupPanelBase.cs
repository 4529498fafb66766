/*
 * Provides a base page with a menu bar across the top and a content area below it, where
 * switchable module panels are shown. SwitchHelperExt ties the menu bar to modulePanel. Each time
 * the current panel changes, the GetCurPageData hook runs and CurPanel is then updated. Clicking
 * the manage label first asks the current panel whether it can be left, then calls the
 * MangeCfgGroup hook. SetReadonly hides that label and passes the flag on to every SetupBase
 * panel.
 */
namespace LabXpertDmuClient
{
    using System;
    using System.ComponentModel;
    using System.Drawing;

    using Quavito.Hematology.PublicControls;
    using Quavito.Hematology.Utility;
    using System.Windows.Forms;

    /// <summary>
    /// 功能基类
    /// </summary>
    public class CfgGroupPanelBase : SetupBase
    {
        /// <summary>
        /// 切换助手
        /// </summary>
        protected SwitchHelperExt switchHelper;

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private IContainer components = null;
        /// <summary>
        /// Menu bar given to switchHelper together with modulePanel; it also hosts lblConfigGroup.
        /// </summary>
        private LabXpertMenuBar lxmbConfigGroup;
        private MRPanel modulePanel;
        private MRLabel lblConfigGroup;
        private MRTableLayoutPanel contentTableLayout;

        /// <summary>
        /// 构造函数
        /// </summary>
        public CfgGroupPanelBase()
        {
            this.InitializeComponent();
            
            // The image is set here, after the designer cleared it to null, and the designer's
            // MiddleRight alignment places it right of the text.
            this.lblConfigGroup.Image = LabXpertDmuClient.Properties.Resources.ConfigGroupArrow;

            this.AutoScaleMode = AutoScaleMode.None;

            this.switchHelper = new SwitchHelperExt(this.lxmbConfigGroup, this.modulePanel);
            // Subscribed after switchHelper is built, so changes made while it is being built are
            // not reported through this handler.
            this.switchHelper.CurrentPanelChanged += this.OnCurrentPanelChanged;
        }

        /// <summary>
        /// 源配置组列表
        /// </summary>
        protected System.Collections.Generic.List<string> SrcList { get; set; }

        /// <summary>
        /// 当前面板
        /// </summary>
        protected ModulePanel CurPanel { get; set; }

        /// <summary>
        /// 加载控件文本
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();

            // 管理配置组
            this.lblConfigGroup.Text = ResManager.GetString("IDS_SET_CFG_GROUP_MANAGE") + "    ";
        }

        /// <summary>
        /// 是否可以离开
        /// </summary>
        /// <returns></returns>
        public override bool CanLeave()
        {
            // Validation of child controls runs before the base check. Any failure keeps the user
            // on this page.
            if (this.ValidateChildren() == false)
            {
                return false;
            }
            return base.CanLeave();
        }

        /// <summary>
        /// 设置只读
        /// </summary>
        /// <param name="isReadonly"></param>
        public override void SetReadonly(bool isReadonly)
        {
            // 管理配置组
            this.lblConfigGroup.Visible = !isReadonly;

            // Only panels that derive from SetupBase can receive the read-only flag; other
            // ModulePanels are skipped.
            foreach (ModulePanel v in this.switchHelper.Panels)
            {
                if (v is SetupBase)
                {
                    (v as SetupBase).SetReadonly(isReadonly);
                }
            }
        }

        /// <summary>
        /// 获取当前页数据
        /// </summary>
        protected virtual void GetCurPageData()
        {
        }

        /// <summary>
        /// 管理配置组（增加或删除需区分版本）
        /// </summary>
        protected virtual void MangeCfgGroup()
        {
        }

        /// <summary>
        /// 切换触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCurrentPanelChanged(object sender, EventArgs e)
        {
            // 当前页
            this.GetCurPageData();

            // GetCurPageData runs before this assignment, so inside that hook CurPanel still
            // refers to the previous panel, or null on the first switch.
            this.CurPanel = this.switchHelper.CurrentPanel;
        }

        /// <summary>
        /// 管理配置组
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCfgGroupClick(object sender, EventArgs e)
        {
            // With no current panel, the check is skipped and management goes ahead.
            if (this.switchHelper.CurrentPanel != null && !this.switchHelper.CurrentPanel.CanLeave())
            {
                return;
            }
            this.MangeCfgGroup();
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.contentTableLayout = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.modulePanel = new Quavito.Hematology.PublicControls.MRPanel();
            this.lxmbConfigGroup = new LabXpertMenuBar();
            this.lblConfigGroup = new Quavito.Hematology.PublicControls.MRLabel();
            this.contentTableLayout.SuspendLayout();
            this.lxmbConfigGroup.SuspendLayout();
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
            this.contentTableLayout.Size = new System.Drawing.Size(707, 450);
            this.contentTableLayout.TabIndex = 2;
            // 
            // modulePanel
            // 
            this.modulePanel.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.modulePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.modulePanel.Location = new System.Drawing.Point(10, 16);
            this.modulePanel.Margin = new System.Windows.Forms.Padding(0);
            this.modulePanel.Name = "modulePanel";
            this.modulePanel.Size = new System.Drawing.Size(687, 416);
            this.modulePanel.TabIndex = 1;
            // 
            // lxmbConfigGroup
            // 
            this.lxmbConfigGroup.BackColor = System.Drawing.Color.FromArgb(225, 228, 237);
            this.lxmbConfigGroup.BorderLineStyle = LabXpertMenuBarPainter.LineStyle.BottomLine;
            this.lxmbConfigGroup.Controls.Add(this.lblConfigGroup);
            this.lxmbConfigGroup.Dock = System.Windows.Forms.DockStyle.Top;
            this.lxmbConfigGroup.Location = new System.Drawing.Point(0, 0);
            this.lxmbConfigGroup.Name = "lxmbConfigGroup";
            this.lxmbConfigGroup.Size = new System.Drawing.Size(707, 50);
            this.lxmbConfigGroup.TabIndex = 0;
            // 
            // lblConfigGroup
            // 
            this.lblConfigGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblConfigGroup.Identifier = null;
            this.lblConfigGroup.Image = null;
            this.lblConfigGroup.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblConfigGroup.Location = new System.Drawing.Point(385, 12);
            this.lblConfigGroup.Name = "lblConfigGroup";
            this.lblConfigGroup.PageRepeatPrint = false;
            this.lblConfigGroup.PrintId = null;
            this.lblConfigGroup.Size = new System.Drawing.Size(300, 26);
            this.lblConfigGroup.TabIndex = 0;
            this.lblConfigGroup.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblConfigGroup.Click += new System.EventHandler(this.OnCfgGroupClick);
            // 
            // CfgGroupPanelBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.contentTableLayout);
            this.Controls.Add(this.lxmbConfigGroup);
            this.Name = "CfgGroupPanelBase";
            this.Size = new System.Drawing.Size(707, 500);
            this.contentTableLayout.ResumeLayout(false);
            this.lxmbConfigGroup.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
