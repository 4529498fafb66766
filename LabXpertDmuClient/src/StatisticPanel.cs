/*
 * Hosts the statistics module: each menu item maps to a statistic panel type, and a SwitchHelper
 * shows the selected panel inside modulePanel. Leaving and entering are handed on to the current
 * child panel. The background is painted in two bands split just below modulePanel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

namespace LabXpertDmuClient
{
    /// <summary>
    /// 统计分析模块
    /// </summary>
    public class StatisticPanel : ModulePanel
    {
        private SwitchHelper switchHelper;

        private System.ComponentModel.IContainer components;
        private LabXpertMenuBar lxmMenuBar;
        private LabXpertMenuItem lxmTAT;
        private MRPanel modulePanel;
        private LabXpertMenuItem lxmWorkDayHistory;
        private LabXpertMenuItem lxmDailtSampleStatistic;

        public StatisticPanel()
        {
            InitializeComponent();
            // Keeps automatic scaling off after InitializeComponent, so designer pixel positions
            // are used as given.
            this.AutoScaleMode = AutoScaleMode.None;
            List<LabXpertMenuItem> menuItemList = CreateToolItemList();
            menuItemList.ForEach(m => UIHelper.SetSecondLevelMenuStyle(m));
            // The menu list and the dictionary must name the same items; the dictionary supplies
            // the panel type for each item.
            this.switchHelper = new SwitchHelper(modulePanel, menuItemList, CreateItemToModuleTypeDict());
            this.switchHelper.SetCurrentModule(lxmDailtSampleStatistic);

            //暂时隐藏改功能
            lxmTAT.Visible = false;
            lxmWorkDayHistory.Visible = false;
        }

        public override bool CanLeave()
        {
            // A missing or disposed child is skipped; otherwise the child's refusal stops the
            // leave before the base check runs.
            if (switchHelper.CurrentPanel != null && !switchHelper.CurrentPanel.IsDisposed)
            {
                if (!switchHelper.CurrentPanel.CanLeave())
                {
                    return false;
                }
            }
            return base.CanLeave();
        }

        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            lxmTAT.Text = ResManager.GetStrOrId("IDS_MENU_STATISTIC_TAT");
            lxmWorkDayHistory.Text = ResManager.GetStrOrId("IDS_STATISTICS_SAMPLE_REEXAM_RATE");
            lxmDailtSampleStatistic.Text = ResManager.GetStrOrId("IDS_STATISTIC_TITLE_SAMPLESTAT");
            // 设定菜单的的位置
            UIHelper.SetMenuPostion(new MenuItemBase[] { lxmTAT, lxmWorkDayHistory, lxmDailtSampleStatistic }, true, 0);
        }

        protected override void OnEnter()
        {
            base.OnEnter();
            if (switchHelper.CurrentPanel != null)
            {
                // Nothing is forwarded until a child panel exists.
                switchHelper.CurrentPanel.EnterModule();
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            //paint background color
            int splitLineY = (modulePanel.Bottom + 4);
            using (SolidBrush brush = new SolidBrush(LabXpertColorTable.Instance.SecondLevelMenuBackColor))
            {
                e.Graphics.FillRectangle(brush, new Rectangle(0, 0, this.Width, splitLineY));
                brush.Color = LabXpertColorTable.Instance.BottomStatusColor;
                e.Graphics.FillRectangle(brush, new Rectangle(0, splitLineY, this.Width, this.Height - splitLineY));
            }
        }

        #region 菜单项目
        private List<LabXpertMenuItem> CreateToolItemList()
        {
            return new List<LabXpertMenuItem>
            {
                lxmTAT,
                lxmWorkDayHistory,
                lxmDailtSampleStatistic
            };
        }

        private Dictionary<LabXpertMenuItem, ModulePanelTypeData> CreateItemToModuleTypeDict()
        {
            return new Dictionary<LabXpertMenuItem, ModulePanelTypeData>
            {
                { lxmTAT, new ModulePanelTypeData(typeof(TATSatisticPanel))},
                { lxmWorkDayHistory, new ModulePanelTypeData(typeof(WorkDayHistoryStatisticsPanel))},
                { lxmDailtSampleStatistic, new ModulePanelTypeData(typeof(DailySampleStatisticPanel))},
            };
        }
        #endregion
        private void OnMenuClick(object sender, EventArgs e)
        {
            // All three items are wired to this handler in the designer.
            LabXpertMenuItem clickedItem = sender as LabXpertMenuItem;
            switchHelper.SetCurrentModule(clickedItem);
        }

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
        /// Menu items sit at x 10, 188 and 376, each 10 px past the previous right edge (10 + 168 =
        /// 178, 188 + 178 = 366).
        /// </summary>
        private void InitializeComponent()
        {
            this.modulePanel = new MRPanel();
            this.lxmMenuBar = new LabXpertMenuBar();
            this.lxmWorkDayHistory = new LabXpertMenuItem();
            this.lxmTAT = new LabXpertMenuItem();
            this.lxmDailtSampleStatistic = new LabXpertMenuItem();
            this.lxmMenuBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // modulePanel
            // 
            this.modulePanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.modulePanel.Location = new System.Drawing.Point(4, 49);
            this.modulePanel.Name = "modulePanel";
            this.modulePanel.Size = new System.Drawing.Size(1492, 734);
            this.modulePanel.TabIndex = 5;
            // 
            // lxmMenuBar
            // 
            this.lxmMenuBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lxmMenuBar.BackColor = System.Drawing.Color.FromArgb(236, 241, 247);
            this.lxmMenuBar.BorderLineStyle = LabXpertMenuBarPainter.LineStyle.BottomLine;
            this.lxmMenuBar.Controls.Add(this.lxmWorkDayHistory);
            this.lxmMenuBar.Controls.Add(this.lxmTAT);
            this.lxmMenuBar.Controls.Add(this.lxmDailtSampleStatistic);
            this.lxmMenuBar.Location = new System.Drawing.Point(4, 4);
            this.lxmMenuBar.Name = "lxmMenuBar";
            this.lxmMenuBar.Radius = 8;
            this.lxmMenuBar.RoundStyle = default(Corners);
            this.lxmMenuBar.Size = new System.Drawing.Size(1492, 45);
            this.lxmMenuBar.TabIndex = 4;
            // 
            // lxmWorkDayHistory
            // 
            this.lxmWorkDayHistory.AvaiableImg = null;
            this.lxmWorkDayHistory.BackColor = System.Drawing.Color.Transparent;
            this.lxmWorkDayHistory.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.lxmWorkDayHistory.CheckedBackColor = System.Drawing.Color.White;
            this.lxmWorkDayHistory.CheckedForeColor = System.Drawing.Color.Black;
            this.lxmWorkDayHistory.Corners = default(Corners);
            this.lxmWorkDayHistory.FloatImg = null;
            this.lxmWorkDayHistory.FocusImg = null;
            this.lxmWorkDayHistory.ForeColor = System.Drawing.Color.White;
            this.lxmWorkDayHistory.HasCount = false;
            this.lxmWorkDayHistory.Identifier = null;
            this.lxmWorkDayHistory.Image = null;
            this.lxmWorkDayHistory.InvalidImg = null;
            this.lxmWorkDayHistory.Location = new System.Drawing.Point(188, 5);
            this.lxmWorkDayHistory.Name = "lxmWorkDayHistory";
            this.lxmWorkDayHistory.PageRepeatPrint = false;
            this.lxmWorkDayHistory.PressImg = null;
            this.lxmWorkDayHistory.PrintId = null;
            this.lxmWorkDayHistory.Radius = 0;
            this.lxmWorkDayHistory.SepLineColor = System.Drawing.Color.FromArgb(203, 205, 204);
            this.lxmWorkDayHistory.SeprateLineStyle = LabXpertMenuItem.SepLineStyle.None;
            this.lxmWorkDayHistory.Size = new System.Drawing.Size(178, 40);
            this.lxmWorkDayHistory.Style = MenuItemStyle.Regular;
            this.lxmWorkDayHistory.TabIndex = 1;
            this.lxmWorkDayHistory.Text = "#复检概率统计";
            this.lxmWorkDayHistory.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lxmWorkDayHistory.UncheckedBackColor = System.Drawing.Color.Transparent;
            this.lxmWorkDayHistory.UnCheckedForeColor = System.Drawing.Color.White;
            this.lxmWorkDayHistory.UncheckedImg = null;
            this.lxmWorkDayHistory.UseMnemonic = false;
            this.lxmWorkDayHistory.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // lxmTAT
            // 
            this.lxmTAT.AvaiableImg = null;
            this.lxmTAT.BackColor = System.Drawing.Color.Transparent;
            this.lxmTAT.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.lxmTAT.CheckedBackColor = System.Drawing.Color.White;
            this.lxmTAT.CheckedForeColor = System.Drawing.Color.Black;
            this.lxmTAT.FloatImg = null;
            this.lxmTAT.FocusImg = null;
            this.lxmTAT.ForeColor = System.Drawing.Color.White;
            this.lxmTAT.HasCount = false;
            this.lxmTAT.Identifier = null;
            this.lxmTAT.Image = null;
            this.lxmTAT.InvalidImg = null;
            this.lxmTAT.Location = new System.Drawing.Point(10, 5);
            this.lxmTAT.Name = "lxmTAT";
            this.lxmTAT.PageRepeatPrint = false;
            this.lxmTAT.PressImg = null;
            this.lxmTAT.PrintId = null;
            this.lxmTAT.SepLineColor = System.Drawing.Color.FromArgb(203, 205, 204);
            this.lxmTAT.SeprateLineStyle = LabXpertMenuItem.SepLineStyle.None;
            this.lxmTAT.Size = new System.Drawing.Size(168, 40);
            this.lxmTAT.TabIndex = 0;
            this.lxmTAT.Text = "TAT统计";
            this.lxmTAT.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lxmTAT.UnCheckedForeColor = System.Drawing.Color.White;
            this.lxmTAT.UseMnemonic = false;
            this.lxmTAT.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // lxmDailtSampleStatistic
            // 
            this.lxmDailtSampleStatistic.AvaiableImg = null;
            this.lxmDailtSampleStatistic.BackColor = System.Drawing.Color.Transparent;
            this.lxmDailtSampleStatistic.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.lxmDailtSampleStatistic.CheckedBackColor = System.Drawing.Color.White;
            this.lxmDailtSampleStatistic.CheckedForeColor = System.Drawing.Color.Black;
            this.lxmDailtSampleStatistic.FloatImg = null;
            this.lxmDailtSampleStatistic.FocusImg = null;
            this.lxmDailtSampleStatistic.ForeColor = System.Drawing.Color.White;
            this.lxmDailtSampleStatistic.HasCount = false;
            this.lxmDailtSampleStatistic.Identifier = null;
            this.lxmDailtSampleStatistic.Image = null;
            this.lxmDailtSampleStatistic.InvalidImg = null;
            this.lxmDailtSampleStatistic.Location = new System.Drawing.Point(376, 5);
            this.lxmDailtSampleStatistic.Name = "lxmDailtSampleStatistic";
            this.lxmDailtSampleStatistic.PageRepeatPrint = false;
            this.lxmDailtSampleStatistic.PressImg = null;
            this.lxmDailtSampleStatistic.PrintId = null;
            this.lxmDailtSampleStatistic.SepLineColor = System.Drawing.Color.FromArgb(203, 205, 204);
            this.lxmDailtSampleStatistic.SeprateLineStyle = LabXpertMenuItem.SepLineStyle.None;
            this.lxmDailtSampleStatistic.Size = new System.Drawing.Size(178, 40);
            this.lxmDailtSampleStatistic.TabIndex = 2;
            this.lxmDailtSampleStatistic.Text = "样本量统计";
            this.lxmDailtSampleStatistic.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lxmDailtSampleStatistic.UnCheckedForeColor = System.Drawing.Color.White;
            this.lxmDailtSampleStatistic.UseMnemonic = false;
            this.lxmDailtSampleStatistic.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // StatisticPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.modulePanel);
            this.Controls.Add(this.lxmMenuBar);
            this.Name = "StatisticPanel";
            this.Size = new System.Drawing.Size(1500, 787);
            this.lxmMenuBar.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
