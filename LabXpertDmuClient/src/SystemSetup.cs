/*
 * Hosts the system settings area: a scrollable menu bar across the top and a panel below it where
 * the selected settings page is shown. The constructor builds one menu item per descriptor entry
 * and hands the items, with a map from each item to its page type, to a SwitchHelper that swaps
 * pages on click. Item visibility depends on the logged-in user's role and on whether an A1C
 * analyzer is connected. It is recomputed whenever the analyzer changes, and each recompute
 * selects the first visible item. Leaving, entering and detaching are forwarded to the currently
 * shown page.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using Quavito.Hematology.ClientCommonTypes;
using System.Data;
using Quavito.Hematology.CustomControls;
using System.Linq.Expressions;

using UserInfo = Quavito.Hematology.CommonTypes.UserInfo;
namespace LabXpertDmuClient
{
    /// <summary>
    /// 系统设置功能区
    /// </summary>
    public class SystemSetup : Quavito.Hematology.PublicControls.ModulePanel
    {
        /// <summary>
        /// Describes one settings menu entry: its enum key, control name, initial text, the page
        /// type opened on click, whether normal users are blocked from it, and its initial size. An
        /// instance is stored in each command item's Tag and read back later through GetTag.
        /// </summary>
        private sealed class SetupMenuBarItemTag
        {
            private SetupMenuBarItemType type;
            private string name = string.Empty;
            private string text = string.Empty;
            private Type panelType;
            private bool hiddenFromNormalUser;
            private Size size = Size.Empty;

            public SetupMenuBarItemType Type
            {
                get
                {
                    return type;
                }
                set
                {
                    type = value;
                }
            }

            public string Name
            {
                get
                {
                    return name;
                }
                set
                {
                    name = value;
                }
            }

            public string Text
            {
                get
                {
                    return text;
                }
                set
                {
                    text = value;
                }
            }

            public Type PanelType
            {
                get
                {
                    return panelType;
                }
                set
                {
                    panelType = value;
                }
            }

            public bool HiddenFromNormalUser
            {
                get
                {
                    return hiddenFromNormalUser;
                }
                set
                {
                    hiddenFromNormalUser = value;
                }
            }

            public Size Size
            {
                get
                {
                    return size;
                }
                set
                {
                    size = value;
                }
            }

            public override string ToString()
            {
                // Only the enum key appears in the output, so two tags with the same type print
                // the same way.
                return string.Format(System.Globalization.CultureInfo.CurrentCulture, "SetupMenuBarItemTag(type={0})", new object[] { type });
            }
        }

        //设置内容枚举类型 全局唯一
        private enum SetupMenuBarItemType
        {
            /// <summary>
            /// Members after None are numbered upward from 1 in declaration order. The order of the
            /// menu comes from the descriptor array in InitializeSetupMenuBar, not from these
            /// values.
            /// </summary>
            None = 0,

            /// <summary>
            /// 仪器设置
            /// </summary>
            Instrument,

            /// <summary>
            /// 用户管理
            /// </summary>
            UserManage,

            /// <summary>
            /// 通讯设置
            /// </summary>
            Communication,

            /// <summary>
            /// 镜检
            /// </summary>
            MicroCheck,

            /// <summary>
            /// 形态学
            /// </summary>
            Mophology,

            /// <summary>
            /// 其他
            /// </summary>
            Others,

            /// <summary>
            /// 快捷方式
            /// </summary>
            Shortcuts,

            /// <summary>
            /// 显示设置
            /// </summary>
            Display,

            /// <summary>
            /// TAT设置
            /// </summary>
            TAT,

            /// <summary>
            /// 打印设置
            /// </summary>
            Print,

            /// <summary>
            /// 参考组
            /// </summary>
            ReferenceGroup,

            /// <summary>
            /// 参数单位
            /// </summary>
            ParameterUnits,

            /// <summary>
            /// A1C参数
            /// </summary>
            A1cParam,

            /// <summary>
            /// 自定义参
            /// </summary>
            UserDefineParam,

            /// <summary>
            /// 报告解读
            /// </summary>
            ReportExplain
        }

        /// <summary>
        /// Owns the link between menu items and settings pages and tracks the page currently shown.
        /// It is created in the constructor and used by CanLeave, OnEnter, OnDetachApp and every
        /// menu click.
        /// </summary>
        private SwitchHelper switchHelper;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Holds one command item per descriptor. Each item carries a SetupMenuBarItemTag and a
        /// LabXpertMenuItem control.
        /// </summary>
        private LabXpertScrollableMenuBar lxmSetupMenuBar;
        /// <summary>
        /// The container in which SwitchHelper shows the selected settings page.
        /// </summary>
        private Quavito.Hematology.PublicControls.MRPanel modulePanel;

        /// <summary>
        /// 构造函数
        /// </summary>
        public SystemSetup()
        {
            // The order of these steps matters. The menu bar must exist before it is filled, the
            // items must exist before they are styled and given to SwitchHelper, and
            // SetLxmLabelVisible needs switchHelper because it selects the first visible page.
            InitializeComponent();
            InitializeSetupMenuBar();
            List<LabXpertMenuItem> allItems = GetToolItemList();

            allItems.ForEach(delegate(LabXpertMenuItem m)//设置菜单样式，不同级别使用不同的样式
            {
                UIHelper.SetSecondLevelMenuStyle(m);
            });

            // The dictionary is built from the same command items as allItems, so each menu item
            // has exactly one page type.
            switchHelper = new SwitchHelper(modulePanel, allItems, CreateItemToModuleTypeDict());//构造切换帮助类，传入模块面板，菜单集合，以及菜单名和面板类型的对应字典

            // Runs once here so that the initial visibility and current page match the logged-in
            // user and analyzer. Later analyzer changes rerun it through OnAnalyzerChanged.
            SetLxmLabelVisible();//根据当前用户权限和分析仪类型设置菜单的可用性
        }

        /// <summary>
        /// 仪器设置菜单
        /// </summary>
        private LabXpertMenuItem InstrumentMenu
        {
            // Each of these menu properties does a linear search of the command items by enum
            // type. Each type appears once in the descriptor array, so the result is never null
            // for the types listed there.
            get { return GetSetupMenu(SetupMenuBarItemType.Instrument); }
        }

        /// <summary>
        /// 用户管理菜单
        /// </summary>
        private LabXpertMenuItem UserManageMenu
        {
            get { return GetSetupMenu(SetupMenuBarItemType.UserManage); }
        }

        /// <summary>
        /// 通信设置菜单
        /// </summary>
        private LabXpertMenuItem CommunicationMenu
        {
            get { return GetSetupMenu(SetupMenuBarItemType.Communication); }
        }

        /// <summary>
        /// 镜检菜单
        /// </summary>
        private LabXpertMenuItem MicroCheckMenu
        {
            get { return GetSetupMenu(SetupMenuBarItemType.MicroCheck); }
        }

        /// <summary>
        /// 形态学设置菜单
        /// </summary>
        private LabXpertMenuItem MophologyMenu
        {
            get { return GetSetupMenu(SetupMenuBarItemType.Mophology); }
        }

        /// <summary>
        /// 其他设置菜单
        /// </summary>
        private LabXpertMenuItem OthersMenu
        {
            get { return GetSetupMenu(SetupMenuBarItemType.Others); }
        }

        /// <summary>
        /// 数据字典菜单
        /// </summary>
        private LabXpertMenuItem ShortcutsMenu
        {
            get { return GetSetupMenu(SetupMenuBarItemType.Shortcuts); }
        }

        /// <summary>
        /// 显示设置菜单
        /// </summary>
        private LabXpertMenuItem DisplayMenu
        {
            get { return GetSetupMenu(SetupMenuBarItemType.Display); }
        }

        /// <summary>
        /// TAT菜单
        /// </summary>
        private LabXpertMenuItem TATMenu
        {
            get { return GetSetupMenu(SetupMenuBarItemType.TAT); }
        }

        /// <summary>
        /// 打印设置菜单
        /// </summary>
        private LabXpertMenuItem PrintMenu
        {
            get { return GetSetupMenu(SetupMenuBarItemType.Print); }
        }

        /// <summary>
        /// 报告解读菜单
        /// </summary>
        private LabXpertMenuItem ReportExplain
        {
            get { return GetSetupMenu(SetupMenuBarItemType.ReportExplain); }
        }

        /// <summary>
        /// 参考组菜单
        /// </summary>
        private LabXpertMenuItem ReferenceGroupMenu
        {
            get { return GetSetupMenu(SetupMenuBarItemType.ReferenceGroup); }
        }

        /// <summary>
        /// 参数单位菜单
        /// </summary>
        private LabXpertMenuItem ParameterUnits
        {
            get { return GetSetupMenu(SetupMenuBarItemType.ParameterUnits); }
        }

        /// <summary>
        /// A1C参数
        /// </summary>
        private LabXpertMenuItem A1CParam
        {
            get { return GetSetupMenu(SetupMenuBarItemType.A1cParam); }
        }

        /// <summary>
        /// 自定义参数
        /// </summary>
        private LabXpertMenuItem UserDefineParam
        {
            get { return GetSetupMenu(SetupMenuBarItemType.UserDefineParam); }
        }

        /// <summary>
        /// 是否能离开系统设置
        /// </summary>
        /// <returns></returns>
        public override bool CanLeave()
        {
            // A page that has already been disposed is skipped. A live page can refuse the leave,
            // for example when it has unsaved input, and that refusal stops the base check from
            // running.
            if (switchHelper.CurrentPanel != null && !switchHelper.CurrentPanel.IsDisposed)
            {
                if (!switchHelper.CurrentPanel.CanLeave())
                {
                    return false;
                }
            }
            return base.CanLeave();
        }

        /// <summary>
        /// 设置系统设置下所有内容文本显示，实现多语言
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            // Every assignment looks up its item again through GetSetupMenu. These texts replace
            // the initial "#"-prefixed text set in InitializeSetupMenuBar.
            this.CommunicationMenu.Text = ResManager.GetString("IDS_MENU_SET_COMM_LIS");
            this.OthersMenu.Text = ResManager.GetString("IDS_COMMON_OTHER");//其他
            this.UserManageMenu.Text = ResManager.GetString("IDS_USEMEMGMENT");//用户管理
            this.MophologyMenu.Text = ResManager.GetString("IDS_SET_MORPHOLOGY");
            this.MicroCheckMenu.Text = ResManager.GetString("IDS_TITLE_MICRO_CHECK");//镜检
            this.ShortcutsMenu.Text = ResManager.GetStrOrId("IDS_SET_MENU_DATA_DICT");
            this.DisplayMenu.Text = ResManager.GetStrOrId("IDS_SET_DISPLAY_SETTING");
            this.TATMenu.Text = ResManager.GetStrOrId("IDS_SET_TAT_INFO");
            this.InstrumentMenu.Text = ResManager.GetStrOrId("IDS_SET_INSTRUMENT_COMMUNICATION");
            this.PrintMenu.Text = ResManager.GetStrOrId("IDS_MENU_PRINT");
            this.ReportExplain.Text = ResManager.GetStrOrId("IDS_REPORT_EXPLAIN");
            this.ReferenceGroupMenu.Text = ResManager.GetStrOrId("IDS_MENU_SET_REFERRANGE"); //参考组设置
            this.ParameterUnits.Text = ResManager.GetStrOrId("IDS_MENU_SET_PARAUNIT");
            this.A1CParam.Text = ResManager.GetStrOrId("IDS_HBA1C_PARAM_SET");
            this.UserDefineParam.Text = ResManager.GetStrOrId("IDS_SCAN_PARAM_CUSTOM");

            // Runs after all texts are set, so each item's width is taken from NeedWidth for the
            // new language.
            AdjustSetupMenuLayout();
        }

        /// <summary>
        /// 分离app后的处理
        /// </summary>
        protected override void OnDetachApp()
        {
            base.OnDetachApp();
            // Every page known to SwitchHelper is detached, not only the current one, before
            // SwitchHelper is cleared.
            foreach (ModulePanel panel in switchHelper.ItemToModuleDict.Values)
            {
                panel.DetachApp();
            }
            switchHelper.Clear();
        }

        /// <summary>
        /// 进入系统设置模块的处理
        /// </summary>
        protected override void OnEnter()
        {
            base.OnEnter();
            if (switchHelper.CurrentPanel != null)
            {
                // Re-entering the settings area re-enters the page that was shown last. Nothing is
                // re-selected here.
                switchHelper.CurrentPanel.EnterModule();
            }
        }

        #region
        /// <summary>
        /// 绘制背景
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            // The brush is disposed by the using block once the fill completes. The fill covers
            // the whole control with the second-level menu color.
            using (var fillBrush = new SolidBrush(LabXpertColorTable.Instance.SecondLevelMenuBackColor))
            {
                e.Graphics.FillRectangle(fillBrush, new Rectangle(0, 0, Width, Height));
            }
        }
        #endregion

        /// <summary>
        /// Handle正在创建调用事件
        /// 将函数绑定到分析仪类型改变事件中
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // The subscription is tied to the handle's lifetime and undone in OnHandleDestroyed.
            // Without that, the singleton's event would keep referring to this panel.
            AnalyzerCfgModel.Instance.AnalyzerChanged += new EventHandler(OnAnalyzerChanged);
        }

        /// <summary>
        /// Handle销毁事件
        /// 将函数与分析仪类型改变事件解绑定
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            // Removing the same handler method detaches it, so a recreated handle does not end up
            // with a duplicate subscription.
            AnalyzerCfgModel.Instance.AnalyzerChanged -= OnAnalyzerChanged;
        }

        /// <summary>
        /// 初始化设置菜单条
        /// </summary>
        private void InitializeSetupMenuBar()
        {
            //初始化MenuBar为左对齐
            this.lxmSetupMenuBar.CommandItemsStartOffset = 5;
            //设置CommandItem为最小值+额外高度方式在布局
            this.lxmSetupMenuBar.CommandItemHeightLayoutMethod = MRCommandBarItemHeightLayoutMethod.Filling;
            //设置为单向滚动
            this.lxmSetupMenuBar.ScrollStyle = MRCommandBarScrollStyle.SingleStep;

            //视图菜单条子菜单登记描述，登记tag为枚举MenuBarItemType，text显示为多资源关键字

            SetupMenuBarItemTag[] mbitts = new SetupMenuBarItemTag[]
            {
                new SetupMenuBarItemTag() { Type=SetupMenuBarItemType.Instrument, Name=@"Instrument", Text=@"#仪器设置", PanelType=typeof(AnalyzerSetPanel), HiddenFromNormalUser=true, Size=new Size(142, 40)},
                new SetupMenuBarItemTag() { Type=SetupMenuBarItemType.UserManage, Name=@"UserManage", Text=@"#用户管理", PanelType=typeof(UserManagePanel), HiddenFromNormalUser=false, Size=new Size(131, 40)},
                new SetupMenuBarItemTag() { Type=SetupMenuBarItemType.Communication, Name=@"Communication", Text=@"#通信设置", PanelType=typeof(ComSetupPanel), HiddenFromNormalUser=true, Size=new Size(113, 40)},
                new SetupMenuBarItemTag() { Type=SetupMenuBarItemType.MicroCheck, Name=@"MicroCheck", Text=@"#镜检", PanelType=typeof(MicroCheckSetup), HiddenFromNormalUser=false, Size=new Size(119, 40)},
                new SetupMenuBarItemTag() { Type=SetupMenuBarItemType.Mophology, Name=@"Mophology", Text=@"#形态学", PanelType=typeof(MorphologyPanel), HiddenFromNormalUser=true, Size=new Size(110, 40)},
                new SetupMenuBarItemTag() { Type=SetupMenuBarItemType.Others, Name=@"Others", Text=@"#其它", PanelType=typeof(OthersSetup), HiddenFromNormalUser=true, Size=new Size(110, 40)},
                new SetupMenuBarItemTag() { Type=SetupMenuBarItemType.Shortcuts, Name=@"Shortcuts", Text=@"#数据字典", PanelType=typeof(ShortcutSetup), HiddenFromNormalUser=false, Size=new Size(121, 40)},
                new SetupMenuBarItemTag() { Type=SetupMenuBarItemType.Display, Name=@"Display", Text=@"#显示设置", PanelType=typeof(DisplaySetup), HiddenFromNormalUser=false, Size=new Size(130, 40)},
                new SetupMenuBarItemTag() { Type=SetupMenuBarItemType.TAT, Name=@"TAT", Text=@"#TAT设置", PanelType=typeof(TATSetup), HiddenFromNormalUser=true, Size=new Size(139, 40)},
                new SetupMenuBarItemTag() { Type=SetupMenuBarItemType.Print, Name=@"Print", Text=@"#打印设置", PanelType=typeof(PrintSetup), HiddenFromNormalUser=false,Size=new Size(142, 40)},
                new SetupMenuBarItemTag() { Type=SetupMenuBarItemType.ReportExplain, Name = @"ReportExplain", Text = @"#报告解读", PanelType = typeof(ReportExplainPanel), HiddenFromNormalUser=true, Size = new Size(142, 40)},
                new SetupMenuBarItemTag() { Type=SetupMenuBarItemType.ParameterUnits, Name=@"ParameterUnits", Text=@"#参数单位",PanelType=typeof(ParamUnitPanel), HiddenFromNormalUser=true,Size=new Size(113, 40)},
                new SetupMenuBarItemTag() { Type=SetupMenuBarItemType.ReferenceGroup, Name=@"ReferenceGroup", Text=@"#参考组" ,PanelType=typeof(RefGroupPanel), HiddenFromNormalUser=true,Size=new Size(113, 40)},
                new SetupMenuBarItemTag() { Type=SetupMenuBarItemType.A1cParam, Name=@"A1cParamterSetup", Text=@"#糖化参数", PanelType=typeof(A1cParamSetup), HiddenFromNormalUser=true, Size=new Size(113, 40)},
                new SetupMenuBarItemTag() { Type=SetupMenuBarItemType.UserDefineParam, Name=@"UserDefineParamSetup", Text=@"#自定义参数", PanelType=typeof(UserDefineParamSetup), HiddenFromNormalUser=true, Size=new Size(113, 40)}
            };

            //动态添加菜单条子菜单

            foreach (SetupMenuBarItemTag mbitt in mbitts)
            {
                //添加菜单
                MRCommandBarItem mbitWashResult = this.lxmSetupMenuBar.AddCommandItem<MRCommandBarItem>();
                // The descriptor travels with the command item. GetSetupMenu,
                // CreateItemToModuleTypeDict and SetLxmLabelVisible all read it back through
                // GetTag.
                mbitWashResult.Tag = mbitt;
                mbitWashResult.Name = mbitt.Name;
                LabXpertMenuItem mbitemWashResult = mbitWashResult.GetControl<LabXpertMenuItem>();
                mbitemWashResult.AvaiableImg = null;
                mbitemWashResult.BackColor = Color.Transparent;
                mbitemWashResult.BackgroundImageLayout = ImageLayout.Center;
                mbitemWashResult.CheckedBackColor = Color.White;
                mbitemWashResult.CheckedForeColor = Color.Black;
                mbitemWashResult.Corners = Corners.None;
                mbitemWashResult.FloatImg = null;
                mbitemWashResult.FocusImg = null;
                mbitemWashResult.ForeColor = Color.White;
                mbitemWashResult.HasCount = false;
                mbitemWashResult.Identifier = null;
                mbitemWashResult.Image = null;
                mbitemWashResult.InvalidImg = null;
                mbitemWashResult.PageRepeatPrint = false;
                mbitemWashResult.PressImg = null;
                mbitemWashResult.PrintId = null;
                mbitemWashResult.Radius = 0;
                mbitemWashResult.SepLineColor = Color.FromArgb(203, 205, 204);
                mbitemWashResult.SeprateLineStyle = LabXpertMenuItem.SepLineStyle.None;
                // The width given here is only a starting value. AdjustSetupMenuLayout later
                // resets it from NeedWidth when the texts are loaded.
                mbitemWashResult.Size = mbitt.Size;
                mbitemWashResult.Style = MenuItemStyle.Regular;
                // The initial text comes from the descriptor and stays until LoadCtrlsText sets
                // the resource string.
                mbitemWashResult.Text = mbitt.Text;
                mbitemWashResult.TextAlign = ContentAlignment.MiddleCenter;
                mbitemWashResult.TextCount = null;
                mbitemWashResult.UncheckedBackColor = Color.Transparent;
                mbitemWashResult.UnCheckedForeColor = Color.White;
                mbitemWashResult.UncheckedImg = null;
                mbitemWashResult.UseMnemonic = false;
                // Every item shares one handler, which uses the sender to pick the page.
                mbitemWashResult.Click += new EventHandler(OnMenuClick);//绑定菜单点击事件
            }
            // Both scroll arrows get transparent colors in every state, so only their own content
            // is drawn over the bar background.
            CommandMenuItem scrollerBackward = this.lxmSetupMenuBar.GetBackwardScroller<CommandMenuItem>();
            CommandMenuItem scrollerForward = this.lxmSetupMenuBar.GetForwardScroller<CommandMenuItem>();
            InitializeSetupMenuBarScroller(scrollerBackward);
            InitializeSetupMenuBarScroller(scrollerForward);
            // Called after the scrollers have been styled.
            this.lxmSetupMenuBar.InitializeScrollerControlsDefault();
        }

        /// <summary>
        /// 初始化滚动条
        /// </summary>
        /// <param name="scroller">要初始化滚动条</param>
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
        /// 调整设置菜单栏
        /// </summary>
        private void AdjustSetupMenuLayout()
        {
            try
            {
                // Layout is suspended while every width changes. The finally block resumes it and
                // forces a single layout pass even if a width assignment throws.
                lxmSetupMenuBar.SuspendLayout();
                foreach (MRCommandBarItem mrcmbi in this.lxmSetupMenuBar.CommandItems)
                {
                    LabXpertMenuItem lmi = mrcmbi.GetControl<LabXpertMenuItem>();
                    // The width becomes one pixel less than the control reports it needs. For
                    // example, a NeedWidth of 120 gives a width of 119.
                    lmi.Width = lmi.NeedWidth - 1;
                }
            }
            finally
            {
                lxmSetupMenuBar.ResumeLayout();
                lxmSetupMenuBar.PerformLayout();
            }
        }

        /// <summary>
        /// 获取设置菜单MRCommandBarItem标签
        /// </summary>
        /// <param name="type">要返回菜单标签的类型</param>
        /// <returns>若为空返回null，不为空返回对应的菜单标签</returns>
        private LabXpertMenuItem GetSetupMenu(SetupMenuBarItemType type)
        {
            // This is a linear scan in menu order that returns the first item whose tag type
            // matches.
            foreach (MRCommandBarItem mrcmbi in this.lxmSetupMenuBar.CommandItems)
            {
                SetupMenuBarItemTag mbitt = mrcmbi.GetTag<SetupMenuBarItemTag>();
                if (mbitt.Type == type)
                {
                    return mrcmbi.GetControl<LabXpertMenuItem>();
                }
            }
            // A type with no descriptor entry gives null, and a caller that sets Text on that
            // result would then throw.
            return null;
        }

        /// <summary>
        /// 菜单里MRCommandBarItem集合转换得到菜单的MRCommandBarItem控件集合
        /// </summary>
        /// <returns>菜单的MRCommandBarItem控件集合</returns>
        private List<LabXpertMenuItem> GetToolItemList()
        {
            // The list keeps the menu-bar order, so it lines up with the descriptor array.
            return this.lxmSetupMenuBar.CommandItems.Select(i => i.GetControl<LabXpertMenuItem>()).ToList();
        }

        /// <summary>
        /// 创建菜单项目到模块类型的字典
        /// </summary>
        /// <returns>返回创建好的字典</returns>
        private Dictionary<LabXpertMenuItem, ModulePanelTypeData> CreateItemToModuleTypeDict()
        {
            Dictionary<LabXpertMenuItem, ModulePanelTypeData> itemToTypeDict = new Dictionary<LabXpertMenuItem, ModulePanelTypeData>();//菜单项目到模块类型的字典

            foreach (MRCommandBarItem item in this.lxmSetupMenuBar.CommandItems)
            {
                SetupMenuBarItemTag itemData = item.GetTag<SetupMenuBarItemTag>();//取得MRCommandBarItem的标签对象
                LabXpertMenuItem menuItem = item.GetControl<LabXpertMenuItem>();//菜单中的控件
                // Dictionary.Add throws on a duplicate key, so each menu control must appear only
                // once. Each command item has its own control.
                itemToTypeDict.Add(menuItem, new ModulePanelTypeData(itemData.PanelType));
            }
            return itemToTypeDict;
        }

        /// <summary>
        /// 菜单点击事件
        /// </summary>
        /// <param name="sender">菜单对象</param>
        /// <param name="e">传递参数</param>
        private void OnMenuClick(object sender, EventArgs e)
        {
            LabXpertMenuItem item = sender as LabXpertMenuItem;
            // The sender is cast with as, so a sender that is not a LabXpertMenuItem reaches
            // SetCurrentModule as null.
            switchHelper.SetCurrentModule(item);
        }

        /// <summary>
        /// 机型改变重新设置菜单的可用性
        /// </summary>
        private void SetLxmLabelVisible()
        {
            try
            {
                // Layout is suspended while visibility changes on many items. The finally block
                // always resumes it and performs layout.
                lxmSetupMenuBar.SuspendLayout();
                
                UserInfo userInfo = ClientServiceOP.Instance.UserLoginService.LoginUserInfo;
                // With no logged-in user the code treats the session as a normal user, so the
                // stricter rule applies. Any role other than Normal sees every entry not forced
                // hidden below.
                bool isNormalUser = (userInfo == null || userInfo.Role == Quavito.Hematology.CommonTypes.UserRole.Normal);//当前用户是否为普通用户
                // Read once per call, so an analyzer change is only picked up when this method
                // runs again.
                bool connectTypeA1C = UIHelper.IsConnectA1CInstrument();//当前分析仪类型是否为糖化分析仪

                //当前语言是否为泰语
                EnvironmentConfig config = ConfigProvider.ReadConfig<EnvironmentConfig>();
                // This flag is false here, so its check below never hides anything by itself.
                bool isUserDefinedOracle = false;//泰语: MRLanguageType declares no Thai

                foreach (MRCommandBarItem mrcmbi in this.lxmSetupMenuBar.CommandItems)
                {
                    SetupMenuBarItemTag mbitt = mrcmbi.GetTag<SetupMenuBarItemTag>();
                    bool visible = false;
                   
                    // An entry is shown unless the user is normal and the entry is marked hidden.
                    // For example, for a normal user Instrument is false || false, which is
                    // hidden, while UserManage is false || true, which is shown.
                    visible = (isNormalUser == false || mbitt.HiddenFromNormalUser == false);

                    switch (mbitt.Type)
                    {
                        case SetupMenuBarItemType.A1cParam:
                            {
                                // A1C parameters also need a connected A1C analyzer, even for
                                // non-normal users.
                                visible = visible && (connectTypeA1C == true);
                                break;
                            }
                        case SetupMenuBarItemType.UserDefineParam:
                            {
                                // The flag test is immediately followed by a forced false, so this
                                // entry ends up hidden for every user and analyzer.
                                visible = visible && (isUserDefinedOracle == false);//泰语下不可用

                                //自定义参数一直不可用
                                visible = false;
                                break;
                            }
                        case SetupMenuBarItemType.ReferenceGroup://参考组不可见
                            {
                                // ReferenceGroup and TAT are hidden whatever the role, overriding
                                // the rule above.
                                visible = false;
                                break;
                            }
                        case SetupMenuBarItemType.TAT:
                            {
                                visible = false;//TAT菜单不可见
                                break;
                            }
                        default: break;
                    }
                    // The item's Visible flag is set directly, and the bar lays out again in the
                    // finally block.
                    mrcmbi.Visible = visible;
                }

                //设置初始化当前模块为第一个可见的模块
                MRCommandBarItem firstVisibleMenuItem = this.lxmSetupMenuBar.CommandItems.FirstOrDefault(i => i.Visible);
                LabXpertMenuItem lmi = firstVisibleMenuItem.GetControl<LabXpertMenuItem>();
                // Every call switches to the first visible page, so an analyzer change moves the
                // user away from the page they had open.
                switchHelper.SetCurrentModule(lmi);
            }
            finally
            {
                lxmSetupMenuBar.ResumeLayout();
                lxmSetupMenuBar.PerformLayout();
            }
        }

        /// <summary>
        /// 分析仪机型改变处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnAnalyzerChanged(object sender, EventArgs e)
        {
            // The handler is the same routine the constructor runs, so visibility and the selected
            // page are recomputed together.
            SetLxmLabelVisible();
        }

        /// <summary>
        /// 资源释放
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit Dispose. The base class then releases
            // the child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 界面控件初始化
        /// </summary>
        private void InitializeComponent()
        {
            this.modulePanel = new Quavito.Hematology.PublicControls.MRPanel();
            this.lxmSetupMenuBar = new LabXpertScrollableMenuBar();
            this.lxmSetupMenuBar.SuspendLayout();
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
            // lxmSetupMenuBar
            // 
            this.lxmSetupMenuBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lxmSetupMenuBar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(241)))), ((int)(((byte)(247)))));
            this.lxmSetupMenuBar.BorderLineStyle = LabXpertMenuBarPainter.LineStyle.BottomLine;
            this.lxmSetupMenuBar.Location = new System.Drawing.Point(4, 4);
            this.lxmSetupMenuBar.Name = "lxmSetupMenuBar";
            this.lxmSetupMenuBar.Radius = 8;
            this.lxmSetupMenuBar.RoundStyle = Quavito.Hematology.PublicControls.Corners.None;
            this.lxmSetupMenuBar.Size = new System.Drawing.Size(1492, 45);
            this.lxmSetupMenuBar.TabIndex = 4;
            // 
            // SystemSetup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.modulePanel);
            this.Controls.Add(this.lxmSetupMenuBar);
            this.Name = "SystemSetup";
            this.Size = new System.Drawing.Size(1500, 787);
            this.lxmSetupMenuBar.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
