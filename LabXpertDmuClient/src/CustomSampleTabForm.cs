/*
 * A modal dialog for choosing which sample tabs are shown, the order they appear in, and each
 * tab's settings, with OK saving the changes and Cancel discarding them. The constructor loads two
 * lists from SampleTabConfigManager: one tab specification per tab type, and the display list that
 * holds order and visibility. It keeps cloned snapshots of both in Tag and then builds the menu
 * bar from the display list. Checkbox clicks, the four move buttons and events raised by the
 * detail panel all edit those two lists in place. Moving a tab rebuilds the whole bar and its
 * SwitchHelper. On OK, GetTabChangedTypes compares the lists with the Tag snapshots, and only the
 * detected kinds of change are passed to the view model for saving.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using System.Linq;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public partial class CustomSampleTabForm : MRFormFoundation
    {
        #region Fields

        /// <summary>
        /// 菜单项打勾框边框色
        /// </summary>
        private Color CheckBoxBorderColor = Color.FromArgb(169, 173, 176);
        /// <summary>
        /// 菜单项打勾框打勾但是不允许编辑时色
        /// </summary>
        private Color CheckBoxIsCheckButNotAllowEditColor = Color.FromArgb(169, 173, 176);
        /// <summary>
        /// 菜单项打勾框打勾色
        /// </summary>
        private Color CheckBoxIsCheckColor = Color.FromArgb(115, 199, 112);
        /// <summary>
        /// 打勾框的宽高
        /// </summary>
        private Size CheckBoxSize = new Size(15, 15);
        /// <summary>
        /// 打勾框的起始位置
        /// </summary>
        private Point CheckBoxStartPoint = new Point(8, 8);
        /// <summary>
        /// 切换界面帮助类
        /// </summary>
        private SwitchHelper switchHelper;
        /// <summary>
        /// 当前选择的页签
        /// </summary>
        private LabXpertMenuItem currentSelectedTab;
        /// <summary>
        /// 标题行高度
        /// </summary>
        protected const int TitleRowHeight = 35;
        /// <summary>
        /// 底部边框高度
        /// </summary>
        protected const int BottomEdgeHeight = 3;
        /// <summary>
        /// 页签显隐及排列信息
        /// </summary>
        private List<SampleTabDisplayInfo> displayInfo;
        /// <summary>
        /// 所有页签的信息集合
        /// </summary>
        private List<SampleTabSpecification> specificationCollection;

        /// <summary>
        /// 标签的总个数
        /// </summary>
        private int SampleTabTotalNum;

        private int cornerRadius = 2;

        /// <summary>
        /// Set once in the constructor from the RackCache specification; ReFreshSampleTabMenuBar
        /// uses it to hide or show the RackCache menu item, whatever that tab's checkbox says.
        /// </summary>
        private bool isShowRackCache;
        /// <summary>
        /// 菜单选项前的占位空格符
        /// </summary>
        private string tabNameReservedSpace = "     ";
        #endregion

        #region Ctor

        /// <summary>
        /// 构造类
        /// </summary>
        public CustomSampleTabForm()
        {
            // The designer controls must exist before anything below touches
            // scrollableMenuSampleTab or modulePanel.
            InitializeComponent();

            //获取所有页签的信息集合
            this.specificationCollection = SampleTabConfigManager.Instance.SampleTabViewModel.QuerySampleTabConditionInfo();

            // This count is fixed here and later bounds rightward moves in MoveStep, so it assumes
            // the bar holds one item per specification.
            this.SampleTabTotalNum = specificationCollection.Count;

            //获取页签的显隐及排列信息
            this.displayInfo = SampleTabConfigManager.Instance.SampleTabViewModel.QuerySampleTabDisplayInfo();

            this.isShowRackCache = SampleTabViewModel.CheckIsShowRackCache(specificationCollection.FirstOrDefault(p => p.CusSampleTabType == SampleTabType.RackCache)) == true;

            //将修改的页签信息集合、修改的页签显隐及所有匹配的排列序号存在Tag属性中，用于判断是否发生变化（用于保存按钮后的保存）
            Tag = new List<Object>() { displayInfo.Select(s => (SampleTabDisplayInfo)s.Clone()).ToList(), specificationCollection.Select(s => (SampleTabSpecification)s.Clone()).ToList() };

            //刷新页签区栏目
            ReFreshSampleTabMenuBar(0);

            // Runs last so it works on the size the designer set.
            SetFormSizeInResolution();
        }

        /// <summary>
        /// Replaces the placeholder texts set in the designer with resource strings for the window
        /// title and the two buttons.
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();

            Text = ResManager.GetStrOrId("IDS_CUSTOM_SAMPLE_TABLE");
            btnOK.Text = ResManager.GetStrOrId("IDS_OK");
            btnCancel.Text = ResManager.GetStrOrId("IDS_CANCEL");
        }

        /// <summary>
        /// Caps the form height at the primary screen's working area and leaves the width
        /// unchanged. Example: a 1000-pixel-high form on a 900-pixel working area becomes 900 high,
        /// and MaximumSize is lowered to match so it cannot be enlarged again. On a 1040-pixel area
        /// the height stays as it is.
        /// </summary>
        private void SetFormSizeInResolution()
        {
            int maxHeight = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height;
            int actualHeight = Height > maxHeight ? maxHeight : Height;

            this.MaximumSize = new Size(Width, actualHeight);
            this.Size = new Size(Width, actualHeight);
        }

        /// <summary>
        /// 所有页签的显隐状态发生变化后的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSampleTabShowStateChanged(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Only menu items carry the checkbox that raises this event; any other sender is
            // ignored.
            LabXpertMenuItem item = sender as LabXpertMenuItem;
            if (item == null)
            {
                return;
            }
            // The new checkbox state is copied into the item's tag, and UpdateSampleTabDisPlayInfo
            // then carries it into displayInfo. That way a later MoveStep, which rebuilds
            // displayInfo from the tags, keeps the choice.
            SampleTabItemTag tag = (SampleTabItemTag)item.Tag;
            tag.IsOnShow = item.IsCheckBoxChecked;
            //更新显示集合
            UpdateSampleTabDisPlayInfo(tag);
        }

        /// <summary>
        /// 注册子页面的事件
        /// </summary>
        private void RegisterEvents()
        {
            // Every tag built in OrderTagsOnShow names CustomSampleTabDetailPanel, so the current
            // panel is cast to that type.
            CustomSampleTabDetailPanel panel = this.switchHelper.CurrentPanel as CustomSampleTabDetailPanel;

            //标签页内容改变事件
            panel.SampleTabPanelChanged -= new EventHandler<SampleTabPanelChangedArgs>(OnChangedUpdateSampleTabPanel);
            // Each handler is removed before it is added. A panel that is registered again, for
            // example after clicking its tab a second time, still gets each handler only once.
            panel.SampleTabPanelChanged += new EventHandler<SampleTabPanelChangedArgs>(OnChangedUpdateSampleTabPanel);

            //注册标签改名之前，验证名称合法性的事件
            panel.SampleTabNameValidate -= new EventHandler<SampleTabNameIsValidArgs>(OnSampleTabNameValidate);
            panel.SampleTabNameValidate += new EventHandler<SampleTabNameIsValidArgs>(OnSampleTabNameValidate);
        }

        /// <summary>
        /// 改变显示的页签的显隐状态
        /// </summary>
        /// <param name="tag"></param>
        private void UpdateSampleTabDisPlayInfo(SampleTabItemTag tag)
        {
            // The entry is found by tab type, not by position. A tab type missing from displayInfo
            // leaves the list unchanged.
            int index = displayInfo.FindIndex(s => s.SampleTabType == tag.Type);
            if (index < 0)
            {
                return;
            }
            displayInfo[index].IsShow = tag.IsOnShow;
        }

        /// <summary>
        /// 标签发生改变时更新对应菜单栏的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnChangedUpdateSampleTabPanel(object sender, SampleTabPanelChangedArgs e)
        {
            // The panel sends its edited specification. It replaces the entry of the same tab
            // type, so the list keeps its length and order. GetChangedSampleTabSpecification
            // depends on that when it compares by index.
            SampleTabSpecification currentPanelSpecification = (SampleTabSpecification)e.Content;

            if (null == currentPanelSpecification)
            {
                return;
            }

            int index = specificationCollection.FindIndex(s => s.CusSampleTabType == currentPanelSpecification.CusSampleTabType);

            if (index < 0)
            {
                return;
            }

            specificationCollection[index] = currentPanelSpecification;

            RefreshBarItems(currentPanelSpecification);
        }

        /// <summary>
        /// Updates the caption of the tab whose specification changed. The reserved leading spaces
        /// are trimmed off before the resolved name is compared, so only a real rename rewrites the
        /// text. The width of every item is recalculated from NeedWidth, because a longer or
        /// shorter caption shifts the items after it. Layout is suspended during the loop and
        /// resumed in finally, even if something throws.
        /// </summary>
        private void RefreshBarItems(SampleTabSpecification currentPanelSpecification)
        {
            try
            {
                this.scrollableMenuSampleTab.SuspendLayout();
                LabXpertMenuItem item;
                SampleTabItemTag tag;
                foreach (MRCommandBarItem barItem in this.scrollableMenuSampleTab.CommandItems)
                {
                    item = barItem.GetControl<LabXpertMenuItem>();
                    tag = barItem.GetTag<SampleTabItemTag>();
                    if (tag.Type == currentPanelSpecification.CusSampleTabType && !item.Text.Trim().Equals(ResManager.GetStrOrId(currentPanelSpecification.SampleTabName)))
                    {
                        item.Text = this.tabNameReservedSpace + ResManager.GetStrOrId(currentPanelSpecification.SampleTabName);
                    }
                    item.Width = item.NeedWidth;
                }
            }
            finally
            {
                this.scrollableMenuSampleTab.ResumeLayout();
                this.scrollableMenuSampleTab.PerformLayout();
            }
        }

        /// <summary>
        /// 当标签改名时，判断是否改名之后的名称重复
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSampleTabNameValidate(object sender, SampleTabNameIsValidArgs e)
        {
            // Missing input is reported as not a repeat, so validation does not block the panel.
            if (e.CurrentTabName == null || null == e.CurrentSampleTabSpecification)
            {
                e.IsCurrentTabNameRepeat = false;
                return;
            }

            //判断和标签集合中除当前信息外的剩余标签名称是否重复
            int index = specificationCollection.FindIndex(s => ResManager.GetStrOrId(s.SampleTabName).Equals(e.CurrentTabName) && !(s.CusSampleTabType == e.CurrentSampleTabSpecification.CusSampleTabType));

            e.IsCurrentTabNameRepeat = index >= 0;
            return;

        }

        /// <summary>
        /// 点击全部保存按钮时保存页签的信息之后关闭这个页面，回到行列切换界面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSaveAll(object sender, EventArgs e)
        {
            // If the open detail panel refuses to be left, nothing is saved and the dialog stays
            // open.
            if (this.switchHelper.CurrentPanel != null && !this.switchHelper.CurrentPanel.IsDisposed)
            {
                bool result = this.switchHelper.CurrentPanel.CanLeave();
                if (!result)
                {
                    return;
                }
            }

            List<SampleTabSpecification> changedCondition;

            // Also fills changedCondition with the current versions of the edited specifications.
            List<TabChangedType> tabTypes = GetTabChangedTypes(out changedCondition);

            if (tabTypes.Count > 0)
            {
                //保存自定义页签相关的信息
                SaveSampleTabSpecification(tabTypes, changedCondition, this.displayInfo);
            }

            // Setting DialogResult closes the modal dialog. After a failed save the message box
            // has already been shown, and the result is still OK.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            return;
        }

        /// <summary>
        /// 保存页签设定
        /// </summary>
        /// <param name="changedTypes"></param>
        /// <param name="changedCondition"></param>
        /// <param name="displayInfo"></param>
        private void SaveSampleTabSpecification(List<TabChangedType> changedTypes, List<SampleTabSpecification> changedCondition, List<SampleTabDisplayInfo> displayInfo)
        {
            // An empty change list means nothing is sent to the view model.
            if (changedTypes.Count <= 0)
            {
                return;
            }

            // The view model gets the change kinds, the edited specifications and the complete
            // current display list. A false return is logged and shown to the user with the
            // IDS_SAVE_FAIL text.
            if (!SampleTabConfigManager.Instance.SampleTabViewModel.UpdateSampleTabSpecification(changedTypes, changedCondition, displayInfo))
            {
                Quavito.Hematology.Logger.GenericLogger<Quavito.Hematology.Logger.TraceLogger>.RecordInfo("CustomSampleTabForm.SaveSampleTabSpecification failed.");

                MRMessageBox.Show(this, ResManager.GetStrOrId("IDS_SAVE_FAIL"));
            }
        }
        /// <summary>
        /// 点击取消后放弃所有更改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCancelAll(object sender, EventArgs e)
        {
            // Closing with Cancel leaves the stored configuration untouched. The in-memory edits
            // are simply dropped along with the form.
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }
        /// <summary>
        /// 判断发生变化的种类，用于生成更改日志
        /// </summary>
        /// <param name="changedCondition"></param>
        /// <returns></returns>
        private List<TabChangedType> GetTabChangedTypes(out List<SampleTabSpecification> changedCondition)
        {
            // Change kinds are added in a fixed order: VisibleAndOrder, then TabName, then
            // Content. TabName only ever appears together with Content. Example: a rename alone
            // gives [TabName, Content], a reorder alone gives [VisibleAndOrder], and no edits give
            // an empty list.
            List<TabChangedType> tabTypes = new List<TabChangedType>();
            List<SampleTabDisplayInfo> currentInfo =
                (List<SampleTabDisplayInfo>)((List<object>)Tag)[0];
            // SequenceEqual compares the snapshot with the current display list element by element
            // using each element's Equals.
            if (!currentInfo.SequenceEqual(this.displayInfo))
            {
                tabTypes.Add(TabChangedType.VisibleAndOrder);
            }

            bool isTabNameChanged = false;

            changedCondition = GetChangedSampleTabSpecification(out isTabNameChanged);

            if (changedCondition.Count > 0)
            {
                if (isTabNameChanged)
                {
                    tabTypes.Add(TabChangedType.TabName);
                }

                tabTypes.Add(TabChangedType.Content);
            }

            return tabTypes;
        }
        /// <summary>
        /// 从查出来的页签集合中和本次打开界面的集合比较，找出改变过的，用于异动日志的记录
        /// </summary>
        /// <param name="isTabNameChanged"></param>
        /// <returns></returns>
        private List<SampleTabSpecification> GetChangedSampleTabSpecification(out bool isTabNameChanged)
        {
            // Walks the snapshot and the current list in step by index, using the != operator on
            // each pair. For every pair that differs it returns the current version.
            // isTabNameChanged becomes true at the first differing pair whose resolved names
            // differ, and later pairs skip the name check.
            isTabNameChanged = false;

            List<SampleTabSpecification> changedConditions = new List<SampleTabSpecification>();
            List<SampleTabSpecification> currentConditions =
                (List<SampleTabSpecification>)((List<object>)Tag)[1];

            for (int index = 0; index < specificationCollection.Count; index++)
            {
                if (currentConditions[index] != specificationCollection[index])
                {
                    if (!isTabNameChanged && ResManager.GetStrOrId(currentConditions[index].SampleTabName) != ResManager.GetStrOrId(specificationCollection[index].SampleTabName))
                    {
                        isTabNameChanged = true;
                    }

                    changedConditions.Add(specificationCollection[index]);
                }
            }

            return changedConditions;
        }

        /// <summary>        
        /// 用查询出来的所有页签种类及其标题，构建显示的基本信息集合（单元格的类型、名称及显示页签标题值）        
        /// </summary>        
        /// <returns></returns>        
        private List<SampleTabItemTag> OrderTagsOnShow()
        {
            // This local copy of the field is what gets passed to GetSampleTabName below.
            List<SampleTabSpecification> specificationCollection = this.specificationCollection;

            List<SampleTabItemTag> tags = new List<SampleTabItemTag>();
            SampleTabType tabType;
            bool isShow;
            // Tags follow displayInfo order, so the bar's left-to-right order is the stored
            // display order. Captions are taken from the specifications, and Name is the tab
            // type's enum text.
            foreach (SampleTabDisplayInfo info in this.displayInfo)
            {
                tabType = info.SampleTabType;

                isShow = info.IsShow;

                tags.Add(new SampleTabItemTag() { Type = tabType, Name = tabType.ToString(), Text = GetSampleTabName(specificationCollection, tabType), PanelType = typeof(CustomSampleTabDetailPanel), IsOnShow = isShow });
            }
            return tags;
        }

        /// <summary>
        /// Appends one menu item per display entry to scrollableMenuSampleTab. The caller must
        /// clear the bar first: MoveStep calls ClearCommandItems, and in the constructor the bar
        /// starts empty. The method then styles the scrollers and replaces SwitchHelper. Finally it
        /// selects the item at currentSampleTabIndex, or no item if the index is past the end.
        /// </summary>
        private void ReFreshSampleTabMenuBar(int currentSampleTabIndex)
        {
            scrollableMenuSampleTab.CommandItemsStartOffset = 5;
            //1.创建多选菜单项
            scrollableMenuSampleTab.CommandItemHeightLayoutMethod =
              MRCommandBarItemHeightLayoutMethod.Filling;
            scrollableMenuSampleTab.ScrollStyle = MRCommandBarScrollStyle.SingleStep;

            foreach (var tag in OrderTagsOnShow())
            {
                LabXpertMenuBarItem menuItem =
                  scrollableMenuSampleTab.AddCommandItem<LabXpertMenuBarItem>();
                menuItem.Tag = tag;
                menuItem.Name = tag.Name;

                // RackCache is hidden unless isShowRackCache is set. The item still exists in
                // CommandItems, so it counts toward indexes in MoveStep.
                menuItem.Visible = tag.Type == SampleTabType.RackCache ? isShowRackCache : true;

                LabXpertMenuItem item = menuItem.GetControl<LabXpertMenuItem>();

                // The leading reserved spaces are put in front of the name; RefreshBarItems trims
                // them off again before comparing names.
                item.Text = this.tabNameReservedSpace + tag.Text;
                item.AvaiableImg = null;
                item.BackColor = Color.Transparent;
                item.BackgroundImageLayout = ImageLayout.Center;
                item.CheckedBarHeight = 8;
                item.CheckedBackColor = Color.White;
                item.CheckedForeColor = Color.FromArgb(76, 83, 93);
                item.Corners = Corners.None;
                item.FloatImg = null;
                item.FocusImg = null;
                item.ForeColor = Color.FromArgb(76, 83, 93);
                item.HasCount = false;
                item.Identifier = null;
                item.Image = null;
                item.InvalidImg = null;
                item.PageRepeatPrint = false;
                item.PressImg = null;
                item.PrintId = null;
                item.Radius = 0;
                item.SepLineColor = Color.FromArgb(203, 205, 204);
                item.SeprateLineStyle = LabXpertMenuItem.SepLineStyle.BothFull;
                item.Style = MenuItemStyle.Regular;
                item.Size = new Size(85, 31);
                item.UnCheckedForeColor = Color.FromArgb(76, 83, 93);
                item.TextAlign = ContentAlignment.MiddleCenter;
                item.TextCount = null;
                item.UncheckedBackColor = Color.Transparent;
                item.UncheckedImg = null;
                item.UseMnemonic = false;
                item.IsShowCheckBox = true;
                item.IsCheckBoxChecked = tag.IsOnShow;
                // The rack cache tab shows its checkbox but cannot have it toggled by the user.
                item.IsAllowEditCheck = tag.Type != SampleTabType.RackCache;

                // Width is set after all text and style properties, because NeedWidth depends on
                // them.
                item.Width = item.NeedWidth;
                item.Click += new EventHandler(OnMenuClick);
                item.CheckBoxCheckedChanged += new EventHandler<MouseEventArgs>(this.OnSampleTabShowStateChanged);
            }

            //2.初始化导航器
            CommandMenuItem backwardScroller =
              scrollableMenuSampleTab.GetBackwardScroller<CommandMenuItem>();
            CommandMenuItem forwardScroller =
              scrollableMenuSampleTab.GetForwardScroller<CommandMenuItem>();
            InitializeSetupMenuBarScroller(backwardScroller);
            InitializeSetupMenuBarScroller(forwardScroller);
            scrollableMenuSampleTab.InitializeScrollerContrlsDeepColor();

            //3.创建切换帮助类
            this.AutoScaleMode = AutoScaleMode.None;
            List<LabXpertMenuItem> toolItems = CreateToolItemList();
            // The previous panel belongs to menu items that are about to be replaced. It is asked
            // CanLeave and then disposed whatever the answer.
            if (this.switchHelper != null && this.switchHelper.CurrentPanel != null && !this.switchHelper.CurrentPanel.IsDisposed)
            {
                this.switchHelper.CurrentPanel.CanLeave();
                this.switchHelper.CurrentPanel.Dispose();
            }
            // The new SwitchHelper pairs each new menu item with a panel type and its
            // specification. The selection and the event registration below must come after it.
            this.switchHelper = new SwitchHelper(modulePanel,
                                                 toolItems, CreateItemToModuleTypeDict());

            if (toolItems.Count > currentSampleTabIndex)
            {
                currentSelectedTab = toolItems[currentSampleTabIndex];
            }
            else
            {
                currentSelectedTab = null;
            }
            switchHelper.SetCurrentModule(currentSelectedTab);

            this.RegisterEvents();
            this.Invalidate();
        }

        /// <summary> 
        /// 获取标签的名称 
        /// </summary>
        /// <param name="specificationCollection"></param>
        /// <param name="sampleTabType"></param> 
        /// <returns></returns> 
        private string GetSampleTabName(List<SampleTabSpecification> specificationCollection, SampleTabType sampleTabType)
        {
            if (specificationCollection == null)
            {
                return string.Empty;
            }
            SampleTabSpecification specification =
              specificationCollection.FirstOrDefault(s => s.CusSampleTabType == sampleTabType);
            if (specification == null)
            {
                return string.Empty;
            }

            return ResManager.GetStrOrId(specification.SampleTabName);
        }

        /// <summary> 
        /// 获取标签是否显示
        /// </summary>
        /// <param name="displayInfo"></param>
        /// <param name="sampleTabType"></param> 
        /// <returns></returns>
        private bool GetSampleTabVisible(List<SampleTabDisplayInfo> displayInfo, SampleTabType sampleTabType)
        {
            if (displayInfo == null)
            {
                return false;
            }
            SampleTabDisplayInfo info =
              displayInfo.FirstOrDefault(s => s.SampleTabType == sampleTabType);
            if (info == null)
            {
                return false;
            }

            return info.IsShow;
        }

        /// <summary>
        /// Makes both bar scrollers transparent in every state, so only their own drawing shows
        /// over the bar background.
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

        /// <summary>
        /// Items come back in CommandItems order, which is the displayInfo order used to build
        /// them. Index positions here therefore match MoveStep and the currentSampleTabIndex
        /// argument.
        /// </summary>
        private List<LabXpertMenuItem> CreateToolItemList()
        {
            return (from i in scrollableMenuSampleTab.CommandItems
                    select i.GetControl<LabXpertMenuItem>()).ToList();
        }

        /// <summary>
        /// Each menu item maps to its tag's panel type plus a one-element argument array holding
        /// that tab's specification, which SwitchHelper uses to create the panel.
        /// </summary>
        private Dictionary<LabXpertMenuItem, ModulePanelTypeData> CreateItemToModuleTypeDict()
        {
            Dictionary<LabXpertMenuItem, ModulePanelTypeData> dictItemType =
              new Dictionary<LabXpertMenuItem, ModulePanelTypeData>();

            foreach (MRCommandBarItem item in scrollableMenuSampleTab.CommandItems)
            {
                SampleTabItemTag tag = item.GetTag<SampleTabItemTag>();
                LabXpertMenuItem menuItem = item.GetControl<LabXpertMenuItem>();
                dictItemType.Add(menuItem, new ModulePanelTypeData(tag.PanelType, new object[] { GetCurrentSelectedSpecification(tag.Type) }));
            }

            return dictItemType;
        }

        /// <summary>
        /// When a tab type has no specification, a new default SampleTabSpecification is returned
        /// instead of null.
        /// </summary>
        private SampleTabSpecification GetCurrentSelectedSpecification(SampleTabType tabType)
        {
            SampleTabSpecification specification = this.specificationCollection.FirstOrDefault(s => s.CusSampleTabType == tabType);
            if (null == specification)
            {
                return new SampleTabSpecification();
            }

            return specification;
        }

        private void OnMenuClick(object sender, EventArgs e)
        {
            // The panel may veto the switch, for example while its edits are invalid. In that case
            // the selection stays where it is.
            if (this.switchHelper.CurrentPanel != null && !this.switchHelper.CurrentPanel.IsDisposed)
            {
                bool result = this.switchHelper.CurrentPanel.CanLeave();
                if (!result)
                {
                    return;
                }
            }
            LabXpertMenuItem currentMenuItem = sender as LabXpertMenuItem;
            this.currentSelectedTab = currentMenuItem;

            this.switchHelper.SetCurrentModule(currentMenuItem);

            // The newly shown panel needs its handlers wired up, so registration follows every
            // switch.
            RegisterEvents();

            Invalidate();
        }

        /// <summary>
        /// Moves the selected tab to the first position. All four move handlers wrap MoveStep in
        /// SuspendLayout and ResumeLayout plus PerformLayout inside finally, so the bar is laid out
        /// again even if MoveStep throws.
        /// </summary>
        private void OnBtnMoveTopLeft(object sender, EventArgs e)
        {
            try
            {
                this.scrollableMenuSampleTab.SuspendLayout();
                MoveStep(MoveStepType.LeftTop);
            }
            finally
            {
                this.scrollableMenuSampleTab.ResumeLayout();
                this.scrollableMenuSampleTab.PerformLayout();
            }
        }

        /// <summary>
        /// Moves the selected tab one place to the left.
        /// </summary>
        private void OnBtnMoveOneLeft(object sender, EventArgs e)
        {
            try
            {
                this.scrollableMenuSampleTab.SuspendLayout();
                MoveStep(MoveStepType.LeftOneStep);
            }
            finally
            {
                this.scrollableMenuSampleTab.ResumeLayout();
                this.scrollableMenuSampleTab.PerformLayout();
            }
        }

        /// <summary>
        /// Moves the selected tab to the last position, index SampleTabTotalNum - 1.
        /// </summary>
        private void OnBtnMoveTopRight(object sender, EventArgs e)
        {
            try
            {
                this.scrollableMenuSampleTab.SuspendLayout();
                MoveStep(MoveStepType.RightTop);
            }
            finally
            {
                this.scrollableMenuSampleTab.ResumeLayout();
                this.scrollableMenuSampleTab.PerformLayout();
            }
        }

        /// <summary>
        /// Moves the selected tab one place to the right.
        /// </summary>
        private void OnBtnMoveOneRight(object sender, EventArgs e)
        {
            try
            {
                this.scrollableMenuSampleTab.SuspendLayout();
                MoveStep(MoveStepType.RightOneStep);
            }
            finally
            {
                this.scrollableMenuSampleTab.ResumeLayout();
                this.scrollableMenuSampleTab.PerformLayout();
            }
        }

        private void MoveStep(MoveStepType moveType)
        {
            // A move rebuilds the bar and disposes the current panel, so the panel first gets the
            // chance to refuse.
            if (this.switchHelper.CurrentPanel != null && !this.switchHelper.CurrentPanel.IsDisposed)
            {
                bool result = this.switchHelper.CurrentPanel.CanLeave();
                if (!result)
                {
                    return;
                }
            }
            List<LabXpertMenuItem> collection = (from i in scrollableMenuSampleTab.CommandItems select i.GetControl<LabXpertMenuItem>()).ToList();

            // The selected item's position among all items, hidden ones included.
            int index = collection.FindIndex(m => m == this.currentSelectedTab);
            //是否是不需要移动的情形             
            bool isNeedMoveStep = false;
            //移到的新位置的次序数
            int newIndex = -1;
            // When isNeedMoveStep ends up true the method returns without moving. Example: with 5
            // tabs and the selection at index 2, RightOneStep gives newIndex 3, while LeftOneStep
            // or LeftTop at index 0 returns early. Likewise RightOneStep or RightTop at index 4
            // returns early.
            switch (moveType)
            {
                case MoveStepType.LeftOneStep:
                    newIndex = index - 1;
                    isNeedMoveStep = index <= 0;
                    break;
                case MoveStepType.LeftTop:
                    newIndex = 0;
                    isNeedMoveStep = index <= 0;
                    break;
                case MoveStepType.RightOneStep:
                    newIndex = index + 1;
                    isNeedMoveStep = index >= SampleTabTotalNum - 1;
                    break;
                case MoveStepType.RightTop:
                    newIndex = SampleTabTotalNum - 1;
                    isNeedMoveStep = index >= SampleTabTotalNum - 1;
                    break;
            }

            if (isNeedMoveStep)
            {
                return;
            }

            // The item is removed and then reinserted at newIndex. Example: [A,B,C,D,E] with C
            // selected and RightTop becomes [A,B,D,E,C].
            collection.RemoveAt(index);
            collection.Insert(newIndex, currentSelectedTab);

            // displayInfo is rebuilt from the reordered items' tags, so each tab keeps its
            // checkbox state at its new position.
            displayInfo.Clear();

            collection.ForEach(m => displayInfo.Add(new SampleTabDisplayInfo() { IsShow = ((SampleTabItemTag)m.Tag).IsOnShow, SampleTabType = ((SampleTabItemTag)m.Tag).Type }));

            // The old items must be cleared, because ReFreshSampleTabMenuBar only appends. Passing
            // newIndex keeps the moved tab selected.
            this.scrollableMenuSampleTab.ClearCommandItems();

            ReFreshSampleTabMenuBar(newIndex);
        }
        #endregion         
    }
}
