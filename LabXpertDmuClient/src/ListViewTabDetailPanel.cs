/*
 * Shows and edits an ordered strip of list-view tabs in a scrollable menu bar, each tab carrying
 * its column list in its Tag and its title mirrored in a text box. RefreshListView and
 * SetTabMenuItems rebuild the bar and tabMenuMap from a list of tab items, and GetListViewTabs
 * reads the bar back out in display order. The add, delete and move handlers change that list and
 * rebuild the bar through these two paths. Selection always goes through SetSelectButton, which
 * raises SelectedTabChanging before and SelectedTabChanged after switching currentSelectedTab.
 * Clicking a tab, adding and moving are refused while the title text box holds an empty or
 * duplicate title.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LabXpertDmuClient;
using Quavito.Hematology.Logger;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public partial class ListViewTabDetailPanel : MRUserControl
    {
        #region Fields

        //列表最大页签数
        private const int MaxTabCount = 10;

        /// <summary>
        /// Width in pixels of the top and bottom border drawn around the selected tab.
        /// </summary>
        private const int SelectedBorderSize = 2; //当前选中标页的上下部分的选中时的边框宽度
        /// <summary>
        /// Floor for a tab's width: AddTabItem, SetTabMenuItems and AddjustTabWidth never make a
        /// tab narrower than this.
        /// </summary>
        private const int DefaultButtonWidth = 80; // 页签默认按钮宽度，菜单栏滚动按钮占用20，按钮宽度默认为100，可用宽度只有80
        /// <summary>
        /// Source of the reports that decide which configured tabs are shown; may be null, see
        /// Reports.
        /// </summary>
        private IReportOperateTarget reportTarget;
        /// <summary>
        /// The tab whose title is bound to tbTabTitle and whose Tag UpdateCurrentTabCols writes;
        /// null until the first selection.
        /// </summary>
        private LabXpertMenuItem currentSelectedTab; //当前选中的标签页
        private Color DefaultBtnColor =Color.White;  //"#FFFFFF"; 0xFF ,0xFF ,0xFF
        private Color DefaultBoderColor = Color.FromArgb(140, 167, 194); //"#8CA7C2"; 0x8C, 0xA7, 0xC2
        /// <summary>
        /// Maps tab name to its menu item; rebuilt on every RefreshListView and used by
        /// SetSelectTab and the delete handler to find a tab by name.
        /// </summary>
        private Dictionary<string, LabXpertMenuItem> tabMenuMap = new Dictionary<string, LabXpertMenuItem>();

        /// <summary>
        /// Raised before currentSelectedTab changes, so handlers still see the old tab as current.
        /// </summary>
        public event EventHandler SelectedTabChanging; //当前选中标签页改变
        /// <summary>
        /// Raised after the switch; the sender is the new tab and Cols is its Tag as a column list.
        /// </summary>
        public event EventHandler<ListViewSelectedTabChangedEventArgs> SelectedTabChanged; //当前选中标签页改变处理回调

        #endregion

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="srcReportTarget"></param>
        public ListViewTabDetailPanel(IReportOperateTarget srcReportTarget)
        {
            InitializeComponent();
            // Subscribed after InitializeComponent, so the designer's setup of the text box does
            // not trigger the title handler.
            tbTabTitle.TextChanged += OnTabTileChanged;
            this.reportTarget = srcReportTarget;
        }

        /// <summary>
        /// With no report target the show conditions are evaluated against an empty report list.
        /// </summary>
        private List<ReportType> Reports
        {
            get { return this.reportTarget == null ? new List<ReportType>() : reportTarget.Reports; }
        }

        /// <summary>
        /// Replaces the designer's placeholder texts with localized strings for the title label and
        /// both buttons.
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            //页签标题
            this.tabTitle.Text = ResManager.GetStrOrId("IDS_LIST_PAGE_TITLE");
            //新增页签
            this.btnAddTab.Text = ResManager.GetStrOrId("IDS_LIST_ADD_PAGE");
            //删除页签
            this.btnDelTab.Text = ResManager.GetStrOrId("IDS_LIST_DELETE_PAGE");
        }

        /// <summary>
        /// 设置当前选中标签页
        /// </summary>
        /// <param name="tabName">标签页名称(It's id)</param>
        public void SetSelectTab(string tabName)
        {
            // Null, empty or unknown names are ignored without raising any event; the name must be
            // the key the tab was added under.
            if (string.IsNullOrEmpty(tabName))
            {
                return;
            }
            //查找标签页
            bool containTab = tabMenuMap.ContainsKey(tabName);
            if (!containTab)
            {
                return;
            }
            //选中标签页的相应处理
            SetSelectButton(tabMenuMap[tabName]);
        }

        /// <summary>
        /// 获取列表视图标签页
        /// </summary>
        public List<ListViewListPlateTabItem> GetListViewTabs(bool excludeCurrentSelectedTab)
        {
            // Each entry takes the tab's displayed Text as its name and the item's Tag as its
            // columns, marked Show with an empty report list, whatever condition the tab was
            // loaded with.
            List<ListViewListPlateTabItem> tabs = new List<ListViewListPlateTabItem>();

            foreach (MRCommandBarItem barItem in lxmbSampleList.CommandItems)
            {
                // The delete handler passes true to snapshot the tabs that will remain, in their
                // current order.
                if (excludeCurrentSelectedTab && barItem.GetControl<LabXpertMenuItem>() == currentSelectedTab)
                {
                    continue;
                }

                LabXpertMenuItem labXpertMenuItem = barItem.GetControl<LabXpertMenuItem>();
                tabs.Add(new ListViewListPlateTabItem(labXpertMenuItem.Text,
                    labXpertMenuItem.Tag == null ? new List<string>() : (List<string>)labXpertMenuItem.Tag,//Tag数据类型为List<string>
                    SampleListPlateTabShowState.Show, new List<ReportType>())); //设置为可见，应用逻辑由配置页面统一处理 

            }

            return tabs;
        }

        /// <summary>
        /// 更新当前标签页的列
        /// </summary>
        /// <param name="cols">列</param>
        public void UpdateCurrentTabCols(List<string> cols)
        {
            // A null list is ignored; otherwise the list object itself becomes the tab's Tag, so
            // later changes to it show through.
            if (cols == null)
            {
                return;
            }

            if (currentSelectedTab != null)
            {
                currentSelectedTab.Tag = cols;
            }
        }

        /// <summary>
        /// 检查标签页标题是否正确
        /// </summary>
        public bool IsTabTitleValid()
        {
            // Returns false and shows a tip on the text box if the title is empty or equals
            // another tab's text.
            string tabTitle = tbTabTitle.Text;
            if (string.IsNullOrEmpty(tabTitle))
            {
                MRMsgTipsHelp.Instance.ShowTips(this.tbTabTitle, ResManager.GetStrOrId("IDS_LIST_PAGE_TITLE_CANNOT_NULL"));
                return false;
            }

            foreach (MRCommandBarItem barItem in this.lxmbSampleList.CommandItems)
            {
                LabXpertMenuItem menuItem = barItem.GetControl<LabXpertMenuItem>();
                // The selected tab is skipped because OnTabTileChanged keeps its text equal to the
                // text box, so it would always match itself.
                if (menuItem.Text == tabTitle && menuItem != currentSelectedTab)
                {
                    MRMsgTipsHelp.Instance.ShowTips(this.tbTabTitle, ResManager.GetStrOrId("IDS_LIST_PAGE_TITLE_CANNOT_REPEAT"));
                    return false;
                }
            }
            return true;
        }

        #region 标签页相关操作
        #region 选择标签页
        /// <summary>
        /// Non-menu-item or null arguments are ignored and raise no events.
        /// </summary>
        private void SetSelectButton(Control tabItem)
        {
            if (tabItem != null)
            {
                LabXpertMenuItem tabItemButton = tabItem as LabXpertMenuItem;
                if (tabItemButton == null)
                {
                    return;
                }

                // Raised while currentSelectedTab still points at the old tab, so a handler that
                // calls UpdateCurrentTabCols stores into the tab being left.
                DelegateHelper.RaiseEvent(this.SelectedTabChanging, new EventArgs());

                if (currentSelectedTab != null)
                {
                    currentSelectedTab.Checked = false;
                }

                // Assigned before the text box is updated: the text change fires OnTabTileChanged,
                // which writes into currentSelectedTab, so the reverse order would copy the new
                // title onto the old tab.
                currentSelectedTab = tabItemButton;
                tbTabTitle.Text = tabItemButton.Text;

                currentSelectedTab.Checked = true;

                // The Tag is cast to List<string>; tabs built here always get a list, either an
                // empty one or the item's DisplayCols.
                DelegateHelper.RaiseEvent(this.SelectedTabChanged, currentSelectedTab, new ListViewSelectedTabChangedEventArgs() {Cols = (List<string>) currentSelectedTab.Tag});
            }
        }

        #endregion
        #endregion

        #region 新增标签页
        /// <summary>
        /// The name is made unique first because AddTabItem adds it as a key of tabMenuMap, and
        /// Dictionary.Add throws on a duplicate key.
        /// </summary>
        private void AddNewTab(string tabName)
        {
            //页签名字
            tabName = FixTabName(tabName);

            //添加按钮
            AddTabItem(tabName);

            //选中标签页
            SetSelectTab(tabName);
        }

        /// <summary>
        /// Builds one tab styled exactly like SetTabMenuItems' tabs, but with an empty column list
        /// and no show condition check.
        /// </summary>
        private void AddTabItem(string tabName)
        {
            LabXpertMenuBarItem mri = this.lxmbSampleList.AddCommandItem<LabXpertMenuBarItem>();
            mri.Tag = new List<string>();
            mri.Name = tabName;
            mri.Visible = true;
            LabXpertMenuItem labXpertMenuItem = mri.GetControl<LabXpertMenuItem>();
            labXpertMenuItem.BackColor= Color.FromArgb(236, 241, 247);
            labXpertMenuItem.CheckedBackColor = Color.FromArgb(240, 248, 250);
            labXpertMenuItem.CheckedBarHeight = 8;
            labXpertMenuItem.CheckedBarPosition = CheckedBarPositon.Bottom;
            labXpertMenuItem.CheckedForeColor = Color.FromArgb(76, 83, 93);
            labXpertMenuItem.ForeColor= Color.FromArgb(76, 83, 93);
            labXpertMenuItem.HasCount = false;
            labXpertMenuItem.MinWith = DefaultButtonWidth;
            labXpertMenuItem.PageRepeatPrint = false;
            labXpertMenuItem.Radius = 0;
            labXpertMenuItem.SepLineColor = Color.FromArgb(203, 205, 204);
            labXpertMenuItem.SeprateLineStyle = LabXpertMenuItem.SepLineStyle.BothFull;
            labXpertMenuItem.ShowRetestBD = false;
            labXpertMenuItem.Size = new Size(100, 38);
            labXpertMenuItem.Style = MenuItemStyle.Regular;
            labXpertMenuItem.Text = ResManager.GetStrOrId(tabName);
            labXpertMenuItem.TextAlign = ContentAlignment.MiddleCenter;
            labXpertMenuItem.ImageAlign = ContentAlignment.MiddleCenter;
            labXpertMenuItem.UncheckedBackColor = Color.Transparent;
            labXpertMenuItem.UnCheckedForeColor = Color.FromArgb(76, 83, 93);
            labXpertMenuItem.UseMnemonic = false;
            // Width is taken from the text's needed width, with MinWith keeping it at least
            // DefaultButtonWidth.
            labXpertMenuItem.Width = labXpertMenuItem.NeedWidth;
            labXpertMenuItem.Click += OnMenuClick;
            //调用方法，计算列表左右按钮的显示与否
            this.lxmbSampleList.EnsureCommandBarItemVisible(mri);

            // After the tab is added, reaching MaxTabCount bar items disables the add button; in
            // this file only the delete handler re-enables it.
            this.tabMenuMap.Add(tabName, labXpertMenuItem);
            if (this.lxmbSampleList.CommandItems.Count() >= MaxTabCount)
            {
                this.btnAddTab.Enabled = false;
            }
        }

        #endregion
        #region 列表页签相关
        /// <summary>
        /// 通过列表数据刷新界面
        /// </summary>
        /// <param name="displayItems">列表菜单项</param>
        public void RefreshListView(List<ListViewListPlateTabItem> displayItems)
        {
            // Rebuilds the bar from the given list; a null list makes SetTabMenuItems throw, and
            // the exception propagates after layout resumes.
            try
            {
                this.SuspendLayout();
                //删除所有页签
                this.lxmbSampleList.ClearCommandItems();
                //菜单栏赋值
                this.SetTabMenuItems(displayItems);
                // Counts the items passed in, including any that SetTabMenuItems hides, and never
                // re-enables the button below the limit.
                if (displayItems.Count >= MaxTabCount)
                {
                    this.btnAddTab.Enabled = false;
                }
            }
            finally
            {
                // Runs even when the rebuild throws, so the panel's layout is never left
                // suspended.
                this.ResumeLayout();
                this.PerformLayout(null, null);
            }
        }

        /// <summary>
        /// Clears tabMenuMap and adds one styled tab per item whose show condition holds, in list
        /// order, then styles the two scroll buttons.
        /// </summary>
        private void SetTabMenuItems(List<ListViewListPlateTabItem> displayItems)
        {
            bool isSet = false;
            try
            {
                //列表按钮栏左右按钮始终显示
                this.lxmbSampleList.ScrollStyle = MRCommandBarScrollStyle.SingleStep;
                this.tabMenuMap.Clear();
                // One condition built from the current reports is used for every item.
                SampleListPlateTabShowCondition showCondition = new SampleListPlateTabShowCondition(this.Reports);
                foreach (ListViewListPlateTabItem item in displayItems)
                {
                    // Hidden items get neither a bar item nor a map entry, so SetSelectTab cannot
                    // select them.
                    if (!item.TabIsShow(showCondition))
                    {
                        continue;
                    }

                    LabXpertMenuBarItem mri = this.lxmbSampleList.AddCommandItem<LabXpertMenuBarItem>();
                    // The bar item's Tag is given the item's own DisplayCols list object.
                    mri.Tag = item.DisplayCols;
                    mri.Name = item.TabName;
                    mri.Visible = item.TabIsShow(showCondition);
                    LabXpertMenuItem labXpertMenuItem = mri.GetControl<LabXpertMenuItem>();
                    labXpertMenuItem.BackColor= Color.FromArgb(236, 241, 247);
                    labXpertMenuItem.CheckedBackColor = Color.FromArgb(240, 248, 250);
                    labXpertMenuItem.CheckedBarHeight = 8;
                    labXpertMenuItem.CheckedBarPosition = CheckedBarPositon.Bottom;
                    labXpertMenuItem.CheckedForeColor = Color.FromArgb(76, 83, 93);
                    labXpertMenuItem.ForeColor= Color.FromArgb(76, 83, 93);;
                    labXpertMenuItem.HasCount = false;
                    labXpertMenuItem.MinWith = DefaultButtonWidth;
                    labXpertMenuItem.PageRepeatPrint = false;
                    labXpertMenuItem.Radius = 0;
                    labXpertMenuItem.SepLineColor = Color.FromArgb(203, 205, 204);
                    labXpertMenuItem.SeprateLineStyle = LabXpertMenuItem.SepLineStyle.BothFull;
                    labXpertMenuItem.ShowRetestBD = false;
                    labXpertMenuItem.Size = new Size(100, 38);
                    labXpertMenuItem.Style = MenuItemStyle.Regular;
                    labXpertMenuItem.Text = ResManager.GetStrOrId(item.TabName);
                    labXpertMenuItem.TextAlign = ContentAlignment.MiddleCenter;
                    labXpertMenuItem.ImageAlign = ContentAlignment.MiddleCenter;
                    labXpertMenuItem.UncheckedBackColor = Color.Transparent;
                    labXpertMenuItem.UnCheckedForeColor = Color.FromArgb(76, 83, 93);
                    labXpertMenuItem.UseMnemonic = false;
                    labXpertMenuItem.Width = labXpertMenuItem.NeedWidth;
                    labXpertMenuItem.Click += OnMenuClick;
                    // Keyed by TabName, so two items with the same name make Add throw and abort
                    // the rebuild.
                    this.tabMenuMap.Add(item.TabName, labXpertMenuItem);
                }
                // The bar's backward and forward scroll buttons are restyled after every rebuild.
                CommandMenuItem scrollerBackward =  this.lxmbSampleList.GetBackwardScroller<CommandMenuItem>();
                CommandMenuItem scrollerForward = this.lxmbSampleList.GetForwardScroller<CommandMenuItem>();
                //左右滚动
                this.InitializeSetupMenuBarScroller(scrollerBackward);
                this.InitializeSetupMenuBarScroller(scrollerForward);
                this.lxmbSampleList.InitializeScrollerContrlsDeepColor();
                isSet = true;
            }
            finally
            {
                // isSet is only true when the whole body finished, so this logs any exception,
                // such as a null displayItems, without catching it.
                GenericLogger<TraceLogger>.RecordInfoIf(!isSet, "ListViewTabDetailPanel.SetTabMenuItems: fail, displayItems is null.");
            }
        }

        /// <summary>
        /// Makes the scroller transparent in every state: checked, unchecked, available, hover,
        /// focus, pressed and invalid.
        /// </summary>
        private void InitializeSetupMenuBarScroller(CommandMenuItem scroller)
        {
            scroller.CheckedBackColor = Color.Transparent;
            scroller.CheckedForeColor = Color.Transparent;
            scroller.UnCheckedForeColor = Color.Transparent;
            scroller.AvaiableBackColor = Color.Transparent;
            scroller.FloatBackColor = Color.Transparent;
            scroller.FocusBackColor = Color.Transparent;
            scroller.PressBackColor = Color.Transparent;
            scroller.InvalidBackColor = Color.Transparent;
        }



        #endregion

        private void OnMenuClick(object sender, EventArgs e)
        {
            // Switching is refused while the current title is empty or duplicate; IsTabTitleValid
            // has already shown the tip.
            if (!IsTabTitleValid())
            {
                return;
            }

            LabXpertMenuItem labXpertMenuItem = sender as LabXpertMenuItem;
            SetSelectButton(labXpertMenuItem);
        }

        /// <summary>
        /// 修正标签页名字
        /// </summary>
        /// <param name="tabName"></param>
        /// <returns></returns>
        private string FixTabName(string tabName)
        {
            // Appends an increasing counter to the base name until the result is neither a
            // displayed tab name nor a map key; e.g. with "Tab" and "Tab1" taken, "Tab" gives
            // "Tab1", then "Tab2", so Tab2 is returned.
            string ret = tabName;
            int i = 1;
            List<ListViewListPlateTabItem> listViewTabs = GetListViewTabs(false);
            while (listViewTabs.Exists(p => p.TabName == ret) || tabMenuMap.ContainsKey(ret))
            {
                // The counter is appended to the original name, not to the previous attempt, so
                // names grow as Tab1, Tab2 and not Tab12.
                ret = tabName + i.ToString();
                i++;
            }

            return ret;
        }

        /// <summary>
        /// 新增标签页
        /// </summary>
        private void OnBtnAddTabClick(object sender, EventArgs e)
        {
            if (!IsTabTitleValid())
            {
                return;
            }

            // The localized add-page text is the base name, which FixTabName then makes unique.
            string tabName = ResManager.GetStrOrId("IDS_LIST_ADD_PAGE");
            //页签名字
            AddNewTab(tabName);
        }

        /// <summary>
        /// 删除当前页签
        /// </summary>
        private void OnBtnDelTabClick(object sender, EventArgs e)
        {
            // Stays false on every early return or exception, so the finally block logs the
            // failure.
            bool isExcute = false;
            try
            {
                if (currentSelectedTab == null)
                {
                    return;
                }

                if (!tabMenuMap.ContainsValue(currentSelectedTab))
                {
                    return;
                }

                // Position of the selected tab in display order, used to pick which tab to select
                // once it is gone.
                int currenTabIndex = lxmbSampleList.CommandItems.Select(t => t.GetControl<LabXpertMenuItem>()).ToList().IndexOf(currentSelectedTab);
                if (currenTabIndex < 0)
                    return;

                // Snapshot of the remaining tabs, taken before the bar is cleared, since
                // GetListViewTabs reads the bar itself.
                List<ListViewListPlateTabItem> tab = GetListViewTabs(true);
                this.lxmbSampleList.ClearCommandItems();
                this.tabMenuMap.Remove(currentSelectedTab.Name);
                this.RefreshListView(tab);
                int listTabsCount = tab.Count;
                // Deleting brings the count below the limit again, so adding is allowed.
                if (listTabsCount < MaxTabCount)
                {
                    this.btnAddTab.Enabled = true;
                }

                //追新显示
                if (listTabsCount > 0)
                {
                    // Selects the tab that moved into the deleted slot, or the last tab if the
                    // deleted one was last; e.g. deleting index 2 of A, B, C leaves 2 tabs, 2 >= 3
                    // fails, so B at index 1 is selected.
                    if (listTabsCount >= currenTabIndex + 1)
                    {
                        SetSelectButton(this.tabMenuMap[tab[currenTabIndex].TabName]);
                    }
                    else
                    {
                        SetSelectButton(this.tabMenuMap[tab[listTabsCount - 1].TabName]);
                    }
                }
                else
                {
                    // If the last tab was deleted, a fresh one is created and selected, so the
                    // panel is not left with no tabs.
                    AddNewTab(ResManager.GetStrOrId("IDS_LIST_ADD_PAGE"));
                }

                // currentSelectedTab now refers to the tab just selected, and its bar item is
                // scrolled into view.
                MRCommandBarItem selectedbarItem = lxmbSampleList.CommandItems
                    .FirstOrDefault(p => p.Name == currentSelectedTab.Name && p.Visible);
                if (selectedbarItem != null)
                {
                    this.lxmbSampleList.EnsureCommandBarItemVisible(selectedbarItem);
                }

                isExcute = true;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isExcute, "ListViewTabSetup.OnBtnDelTabClick:fail, currentSelectedTab is {0}", currentSelectedTab);
            }
        }

        /// <summary>
        /// 向左移动标签页
        /// </summary>
        private void OnBtnMoveTabLeftClick(object sender, EventArgs e)
        {
            if (!IsTabTitleValid())
            {
                return;
            }

            // Moving works on the snapshot list, then rebuilds the bar and reselects the moved tab
            // by name.
            List<ListViewListPlateTabItem> listViewTabs = GetListViewTabs(false);
            // The tab is found by comparing the selected tab's text with TabName, which
            // GetListViewTabs filled from each tab's Text.
            int index = listViewTabs.IndexOf(listViewTabs.FirstOrDefault(p => p.TabName == this.currentSelectedTab.Text));
            // Covers the first tab (index 0) and a tab not found (-1).
            if (index <= 0)
            {
                return;
            }

            ListViewListPlateTabItem tabToMove = listViewTabs[index];
            listViewTabs.RemoveAt(index);
            listViewTabs.Insert(index - 1, tabToMove);

            //更新列表页签
            RefreshListView(listViewTabs);
            //保持当前选中的标签页为欲移动的标签页
            SetSelectTab(tabToMove.TabName);
            EnsureCurrentTabVisible();
        }

        /// <summary>
        /// 向右移动标签页
        /// </summary>
        private void OnBtnMoveTabRightClick(object sender, EventArgs e)
        {
            if (!IsTabTitleValid())
            {
                return;
            }

            List<ListViewListPlateTabItem> listViewTabs = GetListViewTabs(false);
            int index = listViewTabs.IndexOf(listViewTabs.FirstOrDefault(p => p.TabName == this.currentSelectedTab.Text));
            // Nothing happens if the tab is already the last one.
            if (index >= listViewTabs.Count - 1)
            {
                return;
            }

            ListViewListPlateTabItem tabToMove = listViewTabs[index];
            listViewTabs.RemoveAt(index);
            listViewTabs.Insert(index + 1, tabToMove);
            //更新列表页签
            RefreshListView(listViewTabs);
            //保持当前选中的标签页为欲移动的标签页
            SetSelectTab(tabToMove.TabName);
            EnsureCurrentTabVisible();
        }
        #region 自内层调用
        /// <summary>
        /// 标签页的标题改变时，标签页按钮的标题也需改变
        /// </summary>
        private void OnTabTileChanged(object sender, EventArgs e)
        {
            // Mirrors every edit of the title box onto the selected tab and resizes it.
            if (currentSelectedTab == null)
            {
                return;
            }

            currentSelectedTab.Text = tbTabTitle.Text;

            // The width changes with the text, so the bar must lay its tabs out again.
            AddjustTabWidth(currentSelectedTab);

            this.lxmbSampleList.PerformLayout();
        }

        private void AddjustTabWidth(Control ctrl)
        {
            if (ctrl == null)
            {
                return;
            }

            // Padding added around the measured text.
            int extensionWidth = 20;
            int width = 0;
            using (Graphics gr = CreateGraphics())
            {
                // Measures the text's display name in the theme's content font, rounds up and adds
                // 20; e.g. a width of 57.3 gives 58 + 20 = 78, which is below 80, so the tab gets
                // 80.
                width = (int)Math.Ceiling(gr.MeasureString(SampleViewConfigHelper.Instance.GetColDisplayName(ctrl.Text), ThemeManager.Instance.ContentFont).Width) + extensionWidth;
                ctrl.Width = width > DefaultButtonWidth ? width : DefaultButtonWidth;
            }
        }

        private void EnsureCurrentTabVisible()
        {
            // Only acts when the selected tab's control is not visible, such as after a rebuild
            // leaves it scrolled out of view.
            if (currentSelectedTab == null || currentSelectedTab.Visible)
            {
                return;
            }

            // Finds the bar item whose Name matches the selected tab and which is visible, and
            // scrolls the bar to it.
            MRCommandBarItem selectedbarItem = lxmbSampleList.CommandItems
                .FirstOrDefault(p => p.Name == currentSelectedTab.Name && p.Visible);
            if (selectedbarItem != null)
            {
                this.lxmbSampleList.EnsureCommandBarItemVisible(selectedbarItem);
            }

        }
        #endregion
    }
}
