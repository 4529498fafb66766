/*
 * Hosts the quality-control module: a top bar with an instrument picker, a QC-type picker, a
 * second-level page menu and a third-level command bar, above a panel area in which switchHelper
 * shows one sub-page at a time. The page menu items are built once from a table of tags, and each
 * tag's PageType is what CreateItemToModuleTypeDict maps that item to. Which items are visible
 * depends on the QC type and, for LJ, on whether external quality assessment is enabled. The
 * chosen instrument is kept in lastInstrumentInfo and passed to the QC management service and to
 * the current sub-page whenever the instrument or the QC type changes. Sub-pages can veto leaving
 * the module or changing a picker through CanLeave, and attaching to or detaching from the app
 * starts or stops shared view-model timers and subscriptions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Quavito.Hematology.ClientCommonTypes;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// Top-level QC module panel; it coordinates the pickers, the two menu bars and the sub-page
    /// switching described above.
    /// </summary>
    public class QCPanelMain : ModulePanel
    {
        #region 常量
        /// <summary>
        /// Page names are stored in each tag's Name, looked up by GetPageMenu, and listed by
        /// RefreshSubPageMenus to decide which items are visible.
        /// </summary>
        private const string PageNameLJSetup = "LJSetup";
        private const string PageNameLJGraph = "LJGraph";     //图
        private const string PageNameLJList = "LJList";       //列表

        private const string PageNameSingle = "Single";       //单参数质控图
        private const string PageNameMonth = "Month";         //月质控图
        private const string PageNameGroupQuality = "GroupQuality";       //室间质控
        private const string PageNameXBSetup = "XBSetup";     //小板设置
        private const string PageNameXBGraph = "XBGraph";     //小板图
        private const string PageNameXBList = "XBList";       //小板列表

        #endregion //Constants

        #region 私有成员变量
        /// <summary>
        /// Created in the constructor from the page menu items and their page types; its
        /// CurrentPanel is the sub-page that receives instrument updates and supplies the command
        /// bar items.
        /// </summary>
        private SwitchHelper switchHelper;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="QCPanelMain" /> class.
        /// </summary>
        /// <param name="data">The data.</param>
        public QCPanelMain(object data)
        {
            InitializeComponent();
            // The menu bar font comes from the theme for the current language: 9 point, bold.
            lxmMenuBar.Font = LabXpertThemeManager.GetLanguageFont(9F, FontStyle.Bold, GraphicsUnit.Point);
            // Only the LJ entry is added here, so index 0 means LJ; RefreshQCBatchCollection and
            // RefreshSubPageMenus also map index 1 to XB.
            cmbQCType.Items.Add(ResManager.GetStrOrId("IDS_MENU_LJQC"));
            // At this point the page menu bar has no items yet, so this call sets only the two
            // labels.
            LoadCtrlsText();
            lblSep.Image = LabXpertDmuClient.Properties.Resources.VSeprator;
            InitializeSubpageBar(); //初始化二级菜单
            InitializeCommandBar(); //初始化三级菜单
            cmbInstrument.Items.AddRange(GetInstrumentInfo().ToArray());
            // switchHelper has to exist before any SelectedIndex is set below, since the change
            // handlers read switchHelper.CurrentPanel.
            switchHelper = new SwitchHelper(modulePanel,
                CreateToolItemList(), CreateItemToModuleTypeDict());
            switchHelper.CurrentPanelChanged += new EventHandler<PanelChangedEventArgs>(OnCurrentPanelChanged);
            if (cmbInstrument.Items.Count > 0)
            {
                // Selecting the first instrument runs OnInstrumentChanged through the subscription
                // made in InitializeComponent, which stores it in lastInstrumentInfo and passes it
                // to the service; an empty list leaves the default lastInstrumentInfo.
                cmbInstrument.SelectedIndex = 0;
            }
            // Runs OnQCTypeChanged through the designer subscription, which shows the LJ page
            // items and opens the LJ graph page.
            cmbQCType.SelectedIndex = 0;
        }
        /// <summary>
        /// 是否开启室间质评
        /// </summary>
        /// <returns></returns>
        private bool IsSurportGroupQuality
        {
            // Evaluated on each access: it loads the HCP model and the environment config every
            // time rather than caching them.
            get
            {
                // Group quality is offered only when both objects load, EQCState is set and the
                // current language is Chinese; if either object is null the result is false.
                HCPModel hcp = ClientServiceOP.Instance.HCPManagerService.LoadHCP();
                EnvironmentConfig envCfg = ConfigProvider.ReadConfig<EnvironmentConfig>();
                if (hcp == null || envCfg == null)
                {
                    return false;
                }

                return hcp.EQCState && envCfg.CurrLanguage == Quavito.Hematology.Utility.MRLanguageType.Chinese;
            }
        }
        /// <summary>
        /// Gets the LJ graph page.
        /// </summary>
        /// <value>The LJ graph page.</value>
        private LabXpertMenuItem LJGraphPageMenu
        {
            // Returns null if no page menu item carries this name.
            get { return this.GetPageMenu(PageNameLJGraph); }
        }
        /// <summary>
        /// Gets the XB graph page.
        /// </summary>
        /// <value>The XB graph page.</value>
        private LabXpertMenuItem XBGraphPageMenu
        {
            get { return this.GetPageMenu(PageNameXBGraph); }
        }
        /// <summary>
        /// 判断是否退出
        /// </summary>
        /// <returns>
        /// 退出返回true,否则返回false
        /// </returns>
        public override bool CanLeave()
        {
            // The current sub-page can veto leaving; a disposed page is skipped so its CanLeave is
            // not called.
            if (this.switchHelper.CurrentPanel != null && !this.switchHelper.CurrentPanel.IsDisposed
                && !this.switchHelper.CurrentPanel.CanLeave())
            {
                return false;
            }

            return base.CanLeave();
        }
        /// <summary>
        /// Loads the static texts of controls on this page
        /// </summary>       
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            this.lblInstrument.Text = ResManager.GetStrOrId("IDS_SAMPLE_ANALYSIS_INSTRUMENT");
            this.lblQCType.Text = ResManager.GetStrOrId("IDS_QC_TYPE");
            // Replaces each page item's placeholder "#" text with the resource string found by the
            // tag's Ids.
            foreach (var item in this.subpagesBar.CommandItems)
            {
                var tag = item.GetTag<PageMenuBarItemTag>();
                LabXpertMenuItem menu = item.GetControl<LabXpertMenuItem>();
                menu.Text = ResManager.GetStrOrId(tag.Ids);
            }
        }
        /// <summary>
        /// Called when [attach app].
        /// </summary>
        protected override void OnAttachApp()
        {
            // Starts the LJ multi-QC view model and the timers of the single-parameter and monthly
            // graph view models while the module is attached.
            base.OnAttachApp();
            //订阅事件
            LJMultiQCViewModel.Instance.Init();
            QCLJSingleGraphViewModel.Instance.TimerStart();//为单参数质控图添加定时器
            QCLJMonthlyGraphicViewModel.Instance.TimerStart();
        }
        /// <summary>
        /// Called when [detach app].
        /// </summary>
        protected override void OnDetachApp()
        {
            base.OnDetachApp();
            // Each page created so far is detached before Clear empties the helper, so every page
            // is still reachable when DetachApp is called on it.
            foreach (var content in this.switchHelper.ItemToModuleDict.Values)
            {
                content.DetachApp();
            }            
            this.switchHelper.Clear();
            //退订事件
            LJMultiQCViewModel.Instance.Uninit();

            QCLJSingleGraphViewModel.Instance.TimerStop();
            QCLJMonthlyGraphicViewModel.Instance.TimerStop();
        }
        /// <summary>
        /// Called when [enter].
        /// </summary>
        protected override void OnEnter()
        {
            // The instrument list is reloaded on every entry, because instruments supporting QC
            // can change while the module is away.
            base.OnEnter();
            //刷新数据            
            this.cmbInstrument.SelectedIndexChanging -= this.OnSelectedChangingEvent;
            this.cmbInstrument.SelectedIndexChanged -= this.OnInstrumentChanged;
            this.cmbInstrument.Items.Clear();
            var instrumentInfos = GetInstrumentInfo();
            // The previous choice is matched by serial number and QC channel type only; e.g. if it
            // is now third in the list, index 2 is selected, and if it is gone, the first
            // instrument is selected.
            var newInstrumentInfo = instrumentInfos.FirstOrDefault(a => a.SerialNo == this.lastInstrumentInfo.SerialNo && a.InstrumentQCChannelType == this.lastInstrumentInfo.InstrumentQCChannelType);
            int newIndex = newInstrumentInfo == null ? -1 : instrumentInfos.IndexOf(newInstrumentInfo);
            this.cmbInstrument.Items.AddRange(instrumentInfos.ToArray());
            if (this.cmbInstrument.Items.Count > 0)
            {
                cmbInstrument.SelectedIndex = newIndex < 0 ? 0 : newIndex;
            }
            this.cmbInstrument.SelectedIndexChanging += new EventHandler<CancelEventArgs>(this.OnSelectedChangingEvent);
            this.cmbInstrument.SelectedIndexChanged += new EventHandler(this.OnInstrumentChanged);

            // Called directly because the handler was detached during the reload; it detects
            // whether the selection now differs from lastInstrumentInfo and updates the current
            // page either way.
            OnInstrumentChanged(this, EventArgs.Empty);
            // Re-evaluates page item visibility, as the group quality setting may have changed
            // since the last entry.
            this.RefreshSeniorMenus();
            if (this.switchHelper.CurrentPanel != null)
            {
                // Lets the sub-page that was shown last refresh itself on re-entry.
                this.switchHelper.CurrentPanel.EnterModule();
            }
        }
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Paints the whole panel in the second-level menu color over the default background.
            base.OnPaintBackground(e);
            using (SolidBrush brush = new SolidBrush(LabXpertColorTable.Instance.SecondLevelMenuBackColor))
            {
                e.Graphics.FillRectangle(brush, new Rectangle(0, 0, this.Width, this.Height));
            }
        }
        /// <summary>
        /// 刷新质控类型
        /// </summary>
        private void RefreshQCBatchCollection()
        {
            // Any index other than 0 or 1, such as -1 with no selection, leaves the type as LJ.
            QCType qctype = QCType.LJ;
            switch (cmbQCType.SelectedIndex)
            {
                case 0:
                    qctype = QCType.LJ;
                    break;

                case 1:
                    qctype = QCType.XB;
                    break;
            }

            // 将质控类型预先设置到Model里，尽管不一定会由质控类型触发批号的变化
            ClientServiceOP.Instance.QCManagementService.SetCurrentIVD(lastInstrumentInfo.SerialNo, lastInstrumentInfo.InstrumentQCChannelType, lastInstrumentInfo.InstrumentType);
            // The current instrument is passed to the service before the QC type, so the type
            // applies to the instrument just set.
            ClientServiceOP.Instance.QCManagementService.SetCurrentQCType(qctype);
        }
        /// <summary>
        /// Builds the picker items from the instruments the QC service reports; a null answer
        /// yields an empty list, so the picker stays empty.
        /// </summary>
        private static List<InstrumentInfo> GetInstrumentInfo()
        {
            List<InstrumentInfo> instrumentInfos = new List<InstrumentInfo>();

            QCDetailInstrumentInfo[] ivdInfos = ClientServiceOP.Instance.QCManagementService.GetQCSupportIvdInfo();
            if (ivdInfos == null)
            {
                return instrumentInfos;
            }

            foreach (var info in ivdInfos)
            {
                // The service reports the channel type as a different type, so it is cast to
                // InstrumentQCChannelType here.
                instrumentInfos.Add(new InstrumentInfo(info.Name, info.SerialNo, (InstrumentQCChannelType)info.InstrumentQCChannelType, info.InstrumentType));
            }

            return instrumentInfos;
        }
        /// <summary>
        /// 获取模块
        /// </summary>
        private List<LabXpertMenuItem> CreateToolItemList()
        {
            // The list follows the bar's item order, which is the order of the tag table in
            // InitializeSubpageBar.
            List<LabXpertMenuItem> retValue = new List<LabXpertMenuItem>();

            foreach (var item in this.subpagesBar.CommandItems)
            {
                LabXpertMenuItem menuItem = item.GetControl<LabXpertMenuItem>();
                retValue.Add(menuItem);
            }

            return retValue;
        }
        /// <summary>
        /// 初始化二级菜单
        /// </summary>
        private void InitializeSubpageBar()
        {
            // LJ and XB each have their own setup, graph and list items; these share text and Ids
            // but differ in Name and PageType.
            this.subpagesBar.InitializeScrollerControlsDefault();

            PageMenuBarItemTag[] subpageInfos = new PageMenuBarItemTag[]{
                new PageMenuBarItemTag{ Name= PageNameLJSetup,  Text = "#设置", Ids="IDS_SET", PageType = typeof(QCLJSetPanel), Size = new Size(84, 54)  },
                new PageMenuBarItemTag{ Name= PageNameLJGraph,  Text = "#图",    Ids="IDS_ LJ_QC_MAP", PageType = typeof(QCLJGraphPanel), Size = new Size(66, 54) },
                new PageMenuBarItemTag{ Name= PageNameLJList,   Text="#列表",    Ids="IDS_TITLE_LIST", PageType = typeof(QCLJListPanel), Size = new Size(67, 54) },
                new PageMenuBarItemTag{ Name= PageNameSingle,   Text="#单参数质控图",  Ids="IDS_QC_SINGLEPARAMGRAPHIC", PageType = typeof(QCSinglePanel), Size = new Size(120, 54) },
                new PageMenuBarItemTag{ Name= PageNameMonth,    Text="#月质控图", Ids="IDS_QC_MONTHGRAPHIC", PageType = typeof(QCMonthPanel), Size = new Size(82, 54) },
                new PageMenuBarItemTag{ Name= PageNameGroupQuality, Text="#室间质评", Ids="IDS_QC_BETWEEN_OTHER_LABS", PageType = typeof(QCGroupPanel), Size = new Size(82, 54) },
                new PageMenuBarItemTag{ Name= PageNameXBSetup,  Text = "#设置", Ids="IDS_SET", PageType = typeof(QCXBSetPanel), Size = new Size(84, 54)  },
                new PageMenuBarItemTag{ Name= PageNameXBGraph,  Text = "#图",    Ids="IDS_ LJ_QC_MAP", PageType = typeof(QCXBGraphPanel), Size = new Size(66, 54) },
                new PageMenuBarItemTag{ Name= PageNameXBList,   Text="#列表",    Ids="IDS_TITLE_LIST", PageType = typeof(QCXBListPanel), Size = new Size(67, 54) }
            };

            // Every item starts hidden; RefreshSubPageMenus decides which are shown, and its
            // NeedWidth sizing replaces the table widths.
            foreach (var info in subpageInfos)
            {
                LabXpertMenuBarItem item = this.subpagesBar.AddCommandItem<LabXpertMenuBarItem>();
                item.Tag = info;
                item.Visible = false;
                item.Name = info.Name;
                LabXpertMenuItem menu = item.GetControl<LabXpertMenuItem>();
                menu.AvaiableImg = null;
                menu.BackColor = Color.Transparent;
                menu.BackgroundImageLayout = ImageLayout.Center;
                menu.CheckedBackColor = Color.White;
                menu.CheckedForeColor = Color.Black;
                menu.Corners = Corners.None;
                menu.FloatImg = null;
                menu.FocusImg = null;
                menu.ForeColor = Color.White;
                menu.HasCount = false;
                menu.Identifier = null;
                menu.Image = null;
                menu.InvalidImg = null;
                menu.PageRepeatPrint = false;
                menu.PressImg = null;
                menu.PrintId = null;
                menu.Radius = 0;
                menu.SepLineColor = System.Drawing.Color.FromArgb(203, 205, 204);
                menu.SeprateLineStyle = LabXpertMenuItem.SepLineStyle.None;
                menu.Size = info.Size;
                menu.Style = MenuItemStyle.Regular;
                menu.Text = info.Text;
                menu.TextAlign = ContentAlignment.MiddleCenter;
                menu.UncheckedBackColor = Color.Transparent;
                menu.UnCheckedForeColor = Color.White;
                menu.UncheckedImg = null;
                menu.UseMnemonic = false;

                // A click asks switchHelper to show the page mapped to this item.
                menu.Click += new EventHandler(this.OnMenuClick);
            }
        }
        /// <summary>
        /// Initializes the command bar.
        /// </summary>
        private void InitializeCommandBar()
        {
            // The command bar scrolls one item per step when its items overflow.
            this.commandBar.ScrollStyle = MRCommandBarScrollStyle.SingleStep;
            this.commandBar.InitializeScrollerControlsDefault();
        }
        /// <summary>
        /// 获取二级菜单
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private LabXpertMenuItem GetPageMenu(string name)
        {
            // Linear search that returns the first item whose tag has the given name.
            foreach (var item in this.subpagesBar.CommandItems)
            {
                PageMenuBarItemTag tag = item.GetTag<PageMenuBarItemTag>();
                if (tag.Name == name)
                {
                    return item.GetControl<LabXpertMenuItem>();
                }
            }

            return null;
        }
        /// <summary>
        /// 创建菜单项与模块和参数的对应表
        /// </summary>        
        /// <returns>
        /// 菜单项与模块和参数的对应表
        /// </returns>
        private Dictionary<LabXpertMenuItem, ModulePanelTypeData> CreateItemToModuleTypeDict()
        {
            Dictionary<LabXpertMenuItem, ModulePanelTypeData> retValue = new Dictionary<LabXpertMenuItem, ModulePanelTypeData>();
            foreach (var item in this.subpagesBar.CommandItems)
            {
                PageMenuBarItemTag tag = item.GetTag<PageMenuBarItemTag>();
                LabXpertMenuItem menu = item.GetControl<LabXpertMenuItem>();

                // Every page type is created with an empty argument array.
                retValue.Add(menu, new ModulePanelTypeData(tag.PageType, new object[ 0 ]));
            }

            return retValue;
        }
        /// <summary>
        /// 刷新二级菜单
        /// </summary>
        private void RefreshSubPageMenus()
        {
            try
            {
                // Layout is suspended while visibility and widths change, and the finally block
                // resumes it even if the group quality lookup throws.
                this.subpagesBar.SuspendLayout();
                List<string> visibleNames = new List<string>();
                switch (cmbQCType.SelectedIndex)
                {
                    case 0:
                        //室间质评
                        bool isSupportGroupQuality = this.IsSurportGroupQuality;
                        visibleNames.Add(PageNameLJSetup);
                        visibleNames.Add(PageNameLJGraph);
                        visibleNames.Add(PageNameLJList);
                        visibleNames.Add(PageNameSingle);
                        visibleNames.Add(PageNameMonth);
                        if (isSupportGroupQuality)
                        {
                            visibleNames.Add(PageNameGroupQuality);
                        }
                        break;

                    case 1:
                        visibleNames.Add(PageNameXBSetup);
                        visibleNames.Add(PageNameXBGraph);
                        visibleNames.Add(PageNameXBList);
                        break;
                }

                // Items not in visibleNames are hidden; with an index other than 0 or 1 the list
                // is empty and every item is hidden.
                foreach (var item in this.subpagesBar.CommandItems)
                {
                    PageMenuBarItemTag tag = item.GetTag<PageMenuBarItemTag>();
                    LabXpertMenuItem menu = item.GetControl<LabXpertMenuItem>();
                    bool isVisible = visibleNames.Contains(tag.Name);
                    item.Visible = isVisible;
                    // Width is set from the item's NeedWidth with a minimum of 80, for hidden
                    // items as well.
                    menu.MinWith = 80;
                    menu.Width = menu.NeedWidth;
                }

                // The bar shrinks or grows to fit only the visible items; RefreshSeniorMenus then
                // positions the separator and command bar against its new right edge.
                this.subpagesBar.Width = this.subpagesBar.CalculateVisibleFullWidth();
            }
            finally
            {
                this.subpagesBar.ResumeLayout();
                this.subpagesBar.PerformLayout();
            }
        }
        /// <summary>
        /// 刷新三级菜单
        /// </summary>
        /// <param name="panel"></param>
        private void RefreshCommandBar(IQCPanel panel)
        {
            // The command bar is emptied and rebuilt from the items the given page supplies, so it
            // always matches that page.
            try
            {
                commandBar.SuspendLayout();
                commandBar.ClearCommandItems();
                List<QCCommandBarItem> menus = panel.GetMenus();
                foreach (var item in menus)
                {
                    CommandMenuItem menu = item.Command;
                    MRCommandBarItem tableItem = commandBar.AddCommandItem<MRCommandBarItem, CommandMenuItem>(menu);
                    // Each item's visibility comes from the page's own Visible flag.
                    tableItem.Visible = item.Visible;
                    // Command items get a minimum width of 76 before being sized to NeedWidth.
                    menu.MinWith = 76;
                    menu.Width = menu.NeedWidth;
                    menu.AvaiableImg = menu.AvaiableImg;
                    menu.FloatImg = menu.FloatImg;
                    menu.FocusImg = menu.FocusImg;
                    menu.InvalidImg = menu.InvalidImg;
                    menu.PressImg = menu.PressImg;
                }
            }
            finally
            {
                commandBar.ResumeLayout();
                commandBar.PerformLayout();
            }
        }


        /// <summary>
        /// 菜单项被单击的事件
        /// </summary>
        private void OnMenuClick(object sender, EventArgs e)
        {
            // The sender is one of the page menu items registered in InitializeSubpageBar, which
            // are also the keys given to switchHelper.
            LabXpertMenuItem menu = sender as LabXpertMenuItem;
            this.switchHelper.SetCurrentModule(menu);
        }
        /// <summary>
        /// Called when [current panel changed].
        /// </summary>
        private void OnCurrentPanelChanged(object sender, EventArgs e)
        {
            // Pages that do not implement IQCPanel receive no instrument, and the command bar
            // keeps its previous items.
            IQCPanel panel = this.switchHelper.CurrentPanel as IQCPanel;
            if (panel != null)
            {
                panel.SetInstrument(this.lastInstrumentInfo.SerialNo, this.lastInstrumentInfo.InstrumentQCChannelType, this.lastInstrumentInfo.InstrumentType);
                this.RefreshCommandBar(panel);
            }
        }        

        /// <summary>
        /// These defaults match what OnInstrumentChanged uses when nothing is selected, so with an
        /// empty instrument list no change is detected and the service is not called.
        /// </summary>
        private InstrumentInfo lastInstrumentInfo = new InstrumentInfo(string.Empty, string.Empty, InstrumentQCChannelType.None, InstrumentType.InternalBC6800);
        /// <summary>
        /// Called when [instrument changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnInstrumentChanged(object sender, EventArgs e)
        {
            // With no selection the serial is empty, the channel type is None and the instrument
            // type is InternalBC6800.
            InstrumentInfo instrumentInfo = this.cmbInstrument.SelectedItem as InstrumentInfo;
            string serialNo = instrumentInfo == null ? string.Empty : instrumentInfo.SerialNo;
            InstrumentQCChannelType instrumentQCChannelType = instrumentInfo == null ? InstrumentQCChannelType.None : instrumentInfo.InstrumentQCChannelType;
            InstrumentType instrumentType = instrumentInfo == null ? InstrumentType.InternalBC6800 : instrumentInfo.InstrumentType;
            // The service is updated only if serial, channel type or instrument type differs; the
            // stored copy has an empty name, as only these three fields are compared.
            if (serialNo != this.lastInstrumentInfo.SerialNo || instrumentQCChannelType != this.lastInstrumentInfo.InstrumentQCChannelType || instrumentType != this.lastInstrumentInfo.InstrumentType)
            {
                this.lastInstrumentInfo = new InstrumentInfo(string.Empty, serialNo, instrumentQCChannelType, instrumentType);
                RefreshQCBatchCollection();
            }

            // The current page is updated even if nothing changed, which OnEnter relies on when it
            // calls this directly.
            IQCPanel panel = this.switchHelper.CurrentPanel as IQCPanel;
            if (panel != null)
            {
                panel.SetInstrument(this.lastInstrumentInfo.SerialNo, this.lastInstrumentInfo.InstrumentQCChannelType, this.lastInstrumentInfo.InstrumentType);
                this.RefreshCommandBar(panel);
            }
        }
        /// <summary>
        /// Called when [selected index changing].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        private void OnSelectedChangingEvent(object sender, CancelEventArgs e)
        {
            // Cancels the picker change when the current page refuses to be left; it is attached
            // to cmbQCType in InitializeComponent and to cmbInstrument in OnEnter.
            if (!this.switchHelper.CurrentPanel.CanLeave())
            {
                e.Cancel = true;
            }
        }
        /// <summary>
        /// Called when [qc type changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnQCTypeChanged(object sender, EventArgs e)
        {
            // Visibility is refreshed first so the page menu matches the new type before its graph
            // page is opened.
            this.RefreshSeniorMenus();
            this.RefreshQCBatchCollection();
            switch (cmbQCType.SelectedIndex)
            {
                case 0:
                    this.RefreshQCBatchCollection();
                    // Switching the type always opens that type's graph page: LJ graph for index
                    // 0, XB graph for index 1.
                    this.switchHelper.SetCurrentModule(this.LJGraphPageMenu);
                    break;

                case 1:
                    this.RefreshQCBatchCollection();
                    this.switchHelper.SetCurrentModule(this.XBGraphPageMenu);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 刷新二级菜单和三级菜单
        /// 在二级菜单条的宽度发生变化的情况下需要重新调用此方法
        /// </summary>
        private void RefreshSeniorMenus()
        {
            // After the page menu resizes, the separator is placed at its right edge and the
            // command bar fills the rest; e.g. a right edge of 833 with a 20-wide separator in a
            // 1500-wide bar gives a command bar at x 853, 647 wide.
            this.RefreshSubPageMenus();
            this.lblSep.Left = this.subpagesBar.Right;
            this.commandBar.Bounds = new Rectangle(this.lblSep.Right, 0, this.lxmMenuBar.Width - this.lblSep.Right, this.lxmMenuBar.Height);
        }

        #region 界面生成器生成的代码
        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer component container before the base class releases the
            // control.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        /// <summary>
        /// 初始化UI;由界面生成器自动生成和维护，不能修改
        /// </summary>
        private void InitializeComponent()
        {
            this.modulePanel = new MRPanel();
            this.lxmMenuBar = new LabXpertMenuBar();
            this.commandBar = new LabXpertScrollableCommandBar();
            this.subpagesBar = new LabXpertScrollableMenuBar();
            this.lblSep = new MRLabel();
            this.cmbQCType = new MRComboBox();
            this.cmbInstrument = new MRComboBox();
            this.lblQCType = new MRLabel();
            this.lblInstrument = new MRLabel();
            this.lxmMenuBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // modulePanel
            // 
            this.modulePanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.modulePanel.Location = new System.Drawing.Point(4, 54);
            this.modulePanel.Name = "modulePanel";
            this.modulePanel.Size = new System.Drawing.Size(1492, 729);
            this.modulePanel.TabIndex = 5;
            // 
            // lxmMenuBar
            // 
            this.lxmMenuBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lxmMenuBar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(94)))), ((int)(((byte)(133)))));
            this.lxmMenuBar.BorderLineStyle = LabXpertMenuBarPainter.LineStyle.None;
            this.lxmMenuBar.Controls.Add(this.commandBar);
            this.lxmMenuBar.Controls.Add(this.subpagesBar);
            this.lxmMenuBar.Controls.Add(this.lblSep);
            this.lxmMenuBar.Controls.Add(this.cmbQCType);
            this.lxmMenuBar.Controls.Add(this.cmbInstrument);
            this.lxmMenuBar.Controls.Add(this.lblQCType);
            this.lxmMenuBar.Controls.Add(this.lblInstrument);
            this.lxmMenuBar.Location = new System.Drawing.Point(0, 0);
            this.lxmMenuBar.Name = "lxmMenuBar";
            this.lxmMenuBar.Radius = 8;
            this.lxmMenuBar.RoundStyle = Corners.None;
            this.lxmMenuBar.Size = new System.Drawing.Size(1500, 54);
            this.lxmMenuBar.TabIndex = 4;
            // 
            // commandBar
            // 
            this.commandBar.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.commandBar.BackColor = System.Drawing.Color.Transparent;
            this.commandBar.BorderLineStyle = LabXpertMenuBarPainter.LineStyle.None;
            this.commandBar.Location = new System.Drawing.Point(861, 0);
            this.commandBar.Name = "lxmbSecondLevelContainer";
            this.commandBar.Radius = 8;
            this.commandBar.RoundStyle = Corners.None;
            this.commandBar.Size = new System.Drawing.Size(639, 54);
            this.commandBar.TabIndex = 4;
            // 
            // subpagesBar
            // 
            this.subpagesBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.subpagesBar.BackColor = System.Drawing.Color.Transparent;
            this.subpagesBar.BorderLineStyle = LabXpertMenuBarPainter.LineStyle.None;
            this.subpagesBar.Location = new System.Drawing.Point(429, 0);
            this.subpagesBar.Name = "lxmbFirstLevelContainer";
            this.subpagesBar.Radius = 8;
            this.subpagesBar.RoundStyle = Corners.None;
            this.subpagesBar.Size = new System.Drawing.Size(404, 54);
            this.subpagesBar.TabIndex = 4;
            // 
            // lblSep
            // 
            this.lblSep.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.lblSep.BackColor = System.Drawing.Color.Transparent;
            this.lblSep.ForeColor = System.Drawing.Color.White;
            this.lblSep.Identifier = null;
            this.lblSep.Image = null;
            this.lblSep.Location = new System.Drawing.Point(835, 0);
            this.lblSep.Name = "lblSep";
            this.lblSep.Padding = new System.Windows.Forms.Padding(0, 10, 0, 10);
            this.lblSep.PageRepeatPrint = false;
            this.lblSep.PrintId = null;
            this.lblSep.Size = new System.Drawing.Size(20, 54);
            this.lblSep.TabIndex = 3;
            this.lblSep.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblSep.UseMnemonic = false;
            // 
            // cmbQCType
            // 
            this.cmbQCType.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cmbQCType.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cmbQCType.AdvancedProperty.DeselectOnFontChanged = true;
            this.cmbQCType.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cmbQCType.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cmbQCType.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cmbQCType.AdvancedProperty.Trim = TrimMode.Both;
            this.cmbQCType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cmbQCType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbQCType.FormattingEnabled = true;
            this.cmbQCType.ItemHeight = 26;
            this.cmbQCType.Location = new System.Drawing.Point(313, 11);
            this.cmbQCType.Name = "cmbQCType";
            this.cmbQCType.ReadOnly = false;
            this.cmbQCType.Size = new System.Drawing.Size(110, 32);
            this.cmbQCType.TabIndex = 2;
            this.cmbQCType.SelectedIndexChanging += this.OnSelectedChangingEvent;
            this.cmbQCType.SelectedIndexChanged += this.OnQCTypeChanged;
            // 
            // cmbInstrument
            // 
            this.cmbInstrument.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cmbInstrument.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cmbInstrument.AdvancedProperty.DeselectOnFontChanged = true;
            this.cmbInstrument.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cmbInstrument.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cmbInstrument.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cmbInstrument.AdvancedProperty.Trim = TrimMode.Both;
            this.cmbInstrument.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cmbInstrument.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbInstrument.FormattingEnabled = true;
            this.cmbInstrument.ItemHeight = 26;
            this.cmbInstrument.Location = new System.Drawing.Point(103, 11);
            this.cmbInstrument.Name = "cmbInstrument";
            this.cmbInstrument.ReadOnly = false;
            this.cmbInstrument.Size = new System.Drawing.Size(132, 32);
            this.cmbInstrument.TabIndex = 1;
            this.cmbInstrument.SelectedIndexChanged += this.OnInstrumentChanged;
            // 
            // lblQCType
            // 
            this.lblQCType.AutoSize = true;
            this.lblQCType.ForeColor = System.Drawing.Color.White;
            this.lblQCType.Identifier = null;
            this.lblQCType.Image = null;
            this.lblQCType.Location = new System.Drawing.Point(244, 18);
            this.lblQCType.Name = "lblQCType";
            this.lblQCType.PageRepeatPrint = false;
            this.lblQCType.PrintId = null;
            this.lblQCType.Size = new System.Drawing.Size(53, 12);
            this.lblQCType.TabIndex = 1;
            this.lblQCType.Text = "质控类型";
            this.lblQCType.UseMnemonic = false;
            // 
            // lblInstrument
            // 
            this.lblInstrument.AutoSize = true;
            this.lblInstrument.ForeColor = System.Drawing.Color.White;
            this.lblInstrument.Identifier = null;
            this.lblInstrument.Image = null;
            this.lblInstrument.Location = new System.Drawing.Point(7, 18);
            this.lblInstrument.Name = "lblInstrument";
            this.lblInstrument.PageRepeatPrint = false;
            this.lblInstrument.PrintId = null;
            this.lblInstrument.Size = new System.Drawing.Size(53, 12);
            this.lblInstrument.TabIndex = 1;
            this.lblInstrument.Text = "仪器名称";
            this.lblInstrument.UseMnemonic = false;
            // 
            // QCPanelMain
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.modulePanel);
            this.Controls.Add(this.lxmMenuBar);
            this.Name = "QCPanelMain";
            this.Size = new System.Drawing.Size(1500, 787);
            this.lxmMenuBar.ResumeLayout(false);
            this.lxmMenuBar.PerformLayout();
            this.ResumeLayout(false);
        }

        private LabXpertMenuBar lxmMenuBar;
        /// <summary>
        /// Host area for the sub-pages; it is passed to switchHelper, which shows the current page
        /// in it.
        /// </summary>
        private MRPanel modulePanel;
        private IContainer components = null;
        private MRLabel lblInstrument;
        private MRComboBox cmbInstrument;
        private MRComboBox cmbQCType;
        private MRLabel lblQCType;
        private MRLabel lblSep;
        /// <summary>
        /// Second-level bar holding one item per page tag.
        /// </summary>
        private LabXpertScrollableMenuBar subpagesBar;
        /// <summary>
        /// Third-level bar whose items are rebuilt from the current page's menus.
        /// </summary>
        private LabXpertScrollableCommandBar commandBar;
        #endregion

        #region PageMenuBarItemTag
        /// <summary>
        /// 页面菜单Tag对象。
        /// </summary>
        private class PageMenuBarItemTag
        {
            #region 属性
            /// <summary>
            /// 获取或设置页面名称。
            /// </summary>
            public string Name
            {
                get { return this.name; }
                set { this.name = value; }
            }
            /// <summary>
            /// 获取或设置页面菜单显示的通用文本。
            /// </summary>
            public string Text
            {
                get { return this.text; }
                set { this.text = value; }
            }
            /// <summary>
            /// 获取或设置页面菜单的资源标识。
            /// </summary>
            public string Ids
            {
                get { return this.ids; }
                set { this.ids = value; }
            }
            /// <summary>
            /// 获取或设置页面类型。
            /// </summary>
            public Type PageType
            {
                get { return pageType; }
                set { pageType = value; }
            }
            /// <summary>
            /// 获取或设置在整个菜单条中的相对宽度
            /// </summary>
            public Size Size
            {
                get { return size; }
                set { size = value; }
            }
            #endregion

            #region 变量定义
            /// <summary>
            /// Name, Text and Ids default to empty strings; PageType is null and Size is empty
            /// until the tag table sets them.
            /// </summary>
            private string name = string.Empty;
            private string text = string.Empty;
            private string ids = string.Empty;
            private Type pageType;
            private Size size;
            #endregion

            #region 方法实现
            /// <summary>
            /// 返回表示当前对象的字符串。
            /// </summary>
            /// <returns>
            /// System.String，表示当前的 System.Object。
            /// </returns>
            public override string ToString()
            {
                // Only the page name is shown, formatted with the current culture.
                return string.Format(CultureInfo.CurrentCulture, "PageMenuBarItemTag(name={0})", this.name);
            }
            #endregion
        }
        #endregion
    }
}
