/*
 * Shows a sample's details as a scrollable tab bar over a content area. The tabs come from the
 * SampleListViews configuration for the current reports. SetDetailTabs reads that configuration
 * and keeps only the tab types it has a definition for. It builds a menu item for each one, maps
 * each item to a page type, and gives the items to a SwitchHelper, which shows the matching page
 * in modulePanel. SetModel stores the sample or route model and pushes it to the pages already
 * created. A change to the sample model updates the repeat count on the ListViewRepeat tab and the
 * research button. A SampleListViews config update clears and rebuilds the whole bar, and
 * lastItemType carries the selected tab across each rebuild.
 */
using System;
using System.Linq;
using Quavito.Hematology.ConfigService;
using System.Collections.Generic;
using Quavito.Hematology.PublicControls;
using LabXpertDmuClient.Properties;
using Quavito.Hematology.Utility;
using Quavito.Hematology.LabXpertServices;
using ReportType = Quavito.Hematology.CommonTypes.ReportType;

namespace LabXpertDmuClient
{
    /// <summary>
    /// 个性化的样本明细详细列表
    /// </summary>
    public class CustomizableSampleDetailPlate : SampleDetailPlateBase
    {
        #region win form item

        /// <summary>
        /// Designer container. Dispose releases it only when disposing is true and it was created.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Three columns by four rows: the tab bar sits in row 0, which is 43 px high, and the
        /// pages fill row 2. AdjustSize is applied to this layout.
        /// </summary>
        private MRTableLayoutPanel mainTableLayout;
        /// <summary>
        /// Scrollable tab bar. It hosts btnResearch as a child control, ahead of the tab items and
        /// the trailing add button.
        /// </summary>
        private LabXpertScrollableMenuBar lxmbSampleDetail;
        /// <summary>
        /// Content area that switchHelper is built over, so the selected tab's page is shown here.
        /// </summary>
        private MRPanel modulePanel;
        /// <summary>
        /// Receives the current sample model each time that model raises ViewModelChanged.
        /// </summary>
        private ResearchSampleButton btnResearch;
        #endregion


        /// <summary>
        /// Tab type to its menu item. Only types present in both the config and tabItemTags get an
        /// entry.
        /// </summary>
        private Dictionary<TagItemType, LabXpertMenuItem> menuMap = new Dictionary<TagItemType, LabXpertMenuItem>();
        private Dictionary<Type, TagItemType> moduleTypeToTagMap = new Dictionary<Type, TagItemType>();

        /// <summary>
        /// Static, so one bitmap is shared by every plate instance.
        /// </summary>
        private static System.Drawing.Bitmap add_upImage = Properties.Resources.add_up;

        #region c'tor and ddata binding

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="srcReportTarget"></param> 
        public CustomizableSampleDetailPlate(IReportOperateTarget srcReportTarget) : base()
        {
            // Must run first, because SetDetailTabs writes to lxmbSampleDetail and builds
            // switchHelper over modulePanel.
            InitializeComponent();
            // Must be set before SetDetailTabs, which reads reportOperateTarget.Reports.
            this.reportOperateTarget = srcReportTarget;
            // Builds the tabs from the current config and, in its finally block, selects
            // lastItemType.
            SetDetailTabs();
            // ConfigProvider.ConfigUpdated is a static event. Dispose removes this handler, or the
            // plate would stay reachable.
            ConfigProvider.ConfigUpdated += new EventHandler<ConfigEventArgs>(OnListViewConfigChanged);
            // Applies the current size type once here; later size changes arrive through
            // OnInstance_AdjustSizeChanged.
            AdjustSize(SizeHelper.Instance.CurSizeType, this.mainTableLayout);
        }

        /// <summary>
        /// 设置左侧菜单项
        /// </summary>
        public override void SetDetailPlateMenuItems()
        {
            // Rebuilds the bar from the configuration rather than updating the existing items, so
            // the tab selection is restored through lastItemType.
            RelayoutListView();
        }

        /// <summary> 设置模型 </summary> 
        /// <param name="model">ISampleViewModel</param>
        public override void SetModel(ISampleViewModel model)
        {
            // Detach from the old model first, so its changes stop updating this view. Then push
            // the new model to every page already created.
            if (sampleModel != null)
            {
                // Unsubscribing the same handler before it is added again also keeps a repeated
                // call with the same model from subscribing twice.
                sampleModel.ViewModelChanged -= OnSampleModelChanged;
            }
            // A null model is allowed: the plate then has no subscription, and
            // RefreshMenuRepeatSampleCount skips its update.
            sampleModel = model;
            if (sampleModel != null)
            {
                sampleModel.ViewModelChanged += OnSampleModelChanged;
            }
            // Each page that switchHelper already holds is passed to SetModuleModel, so it picks
            // up the new sampleModel.
            foreach (var kv in switchHelper.ItemToModuleDict)
            {
                SetModuleModel(kv.Value);
            }
        }

        /// <summary> 设置模型 </summary> 
        /// <param name="model">IRouteDataViewModel</param>
        public override void SetModel(IRouteDataViewModel model)
        {
            // Unlike the sample model, the route model gets no change subscription; it is only
            // stored and pushed to the existing pages.
            routeModel = model;
            foreach (var kv in switchHelper.ItemToModuleDict)
            {
                SetModuleModel(kv.Value);
            }
        }

        /// <summary>
        /// 设置菜单项目
        /// </summary>
        /// <param name="itemType"></param>
        internal override void SetCurrentModule(TagItemType itemType)
        {
            // Does nothing while no tabs exist. An unknown type falls back to the first key in
            // menuMap, and that key becomes lastItemType.
            if (menuMap.Count > 0)
            {
                // For example, with QFlag and Graph as the displayed tabs, a request for Graph
                // selects Graph and stores Graph as lastItemType.
                if (menuMap.ContainsKey(itemType))
                {
                    lastItemType = itemType;
                    switchHelper.SetCurrentModule(menuMap[itemType]);
                }
                else
                {
                    lastItemType = menuMap.Keys.First();
                    switchHelper.SetCurrentModule(menuMap[lastItemType]);
                }
            }
        }

        /// <summary>
        /// 调整
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void OnInstance_AdjustSizeChanged(object sender, SizeEventArgs e)
        {
            // Re-applies the new size type to the same layout that the constructor sized.
            AdjustSize(e.SizeType, this.mainTableLayout);
        }

        #endregion

        #region event
        /// <summary>
        /// The selection is applied again once the control loads, on top of the selection made
        /// while the tabs were built.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.SetCurrentModule(lastItemType);
        }

        /// <summary>
        /// Only tabs in menuMap are resized; the add button keeps its fixed 38 px width.
        /// </summary>
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            // A font change alters text width, so each tab is resized to its NeedWidth.
            foreach (LabXpertMenuItem item in menuMap.Values)
            {
                item.Width = item.NeedWidth;
            }
        }

        /// <summary>
        /// Called directly only by the constructor; later rebuilds go through RelayoutListView,
        /// which clears the bar items first.
        /// </summary>
        private void SetDetailTabs()
        {
            // The configuration is prepared against the reports of reportOperateTarget, so the
            // tabs depend on the current reports.
            SampleListViews sampleView = ConfigProvider.ReadConfig<SampleListViews>();
            var cfg = sampleView.PrepareSampleListViewConfig(new ReportListViewConfigTarget(this.reportOperateTarget.Reports));
            // A null config returns before switchHelper, menuMap or event handlers are touched.
            if (cfg == null)
                return;
            // The finally below re-registers events and re-selects the tab even when building
            // throws partway through.
            try
            {
                // 释放之前的切换对象
                if (switchHelper != null)
                {
                    // Old pages are disposed and handlers detached before the helper is replaced.
                    this.UnRegisterEvents();
                    this.switchHelper = null;
                }
                // ScrollStyle and the start offset are set again on each rebuild.
                this.lxmbSampleDetail.ScrollStyle = MRCommandBarScrollStyle.SingleStep;
                // 35 px keeps the first tab clear of btnResearch, which spans x 5 to 29 (5 + 24).
                this.lxmbSampleDetail.CommandItemsStartOffset = 35;
                // Cleared so only the tabs from this build can be looked up or selected.
                menuMap.Clear();
                // Tabs appear in DisplayTabs order. A type with no entry in tabItemTags is
                // skipped. A repeated type throws at menuMap.Add.
                List<TagItemType> tabItems = new List<TagItemType>(cfg.DetailPlateTabCollection.DisplayTabs);
                // 构造切换切换菜单
                List<LabXpertMenuItem> itemsList = new List<LabXpertMenuItem>();
                // Filled alongside itemsList and handed to SwitchHelper so that a clicked item
                // resolves to its page type.
                Dictionary<LabXpertMenuItem, ModulePanelTypeData> ItemToPageTypeDict = new Dictionary<LabXpertMenuItem, ModulePanelTypeData>(); //对应键和页面类型
                // Entries with CreatorArgument pass this plate to the page when it is created. The
                // others use the page type alone.
                DetailPlateTabItemTags[] tabItemTags = new DetailPlateTabItemTags[]{
                     new DetailPlateTabItemTags()
                     {
                         // Each entry pairs a tab type with its item name, page type, localized
                         // caption and default size. A tab type with no entry here cannot be
                         // shown.
                         Name = "lxmListViewReport",
                         tabType=  TagItemType.ListViewReport ,
                         PageType = typeof(ListViewReportResultPanel ),
                         Text =ResManager.GetStrOrId( SampleViewTabNameIds.ReportParam),
                         Size = new System.Drawing.Size(100, 38) ,
                         CreatorArgument= this
                     },
                     new DetailPlateTabItemTags()
                     {
                         Name = "lxmListViewResearch",
                         tabType=  TagItemType.ListViewResearch ,
                         PageType = typeof(ListViewResearchResultPanel  ),
                         Text =ResManager.GetStrOrId( SampleViewTabNameIds.ResearchParam),
                         Size = new System.Drawing.Size(100, 38) ,
                         CreatorArgument=this
                     },
                     new DetailPlateTabItemTags()
                     {
                         Name = "lxmQflag" ,
                         tabType=   TagItemType.QFlag,
                         PageType = typeof(QFlagPanel  ),
                         Text  = ResManager.GetStrOrId( SampleViewTabNameIds.IMessage),
                         Size = new System.Drawing.Size(100, 38)
                     },
                     new DetailPlateTabItemTags()
                     {
                         Name = "lxmListViewRepeat" ,
                         tabType=    TagItemType.ListViewRepeat,
                         PageType = typeof(ListViewRepeatResultPanel  ),
                         Text  = ResManager.GetStrOrId( SampleViewTabNameIds.RepeatResult),
                         Size = new System.Drawing.Size(120, 38)
                     },
                     new DetailPlateTabItemTags()
                     {
                         Name = "lxmRuleRecord",
                         tabType=    TagItemType.RuleRecord,
                         PageType = typeof(RuleRecordPanel  ),
                         Text  = ResManager.GetStrOrId( SampleViewTabNameIds.RuleRecorder),
                         Size = new System.Drawing.Size(100, 38)
                     },
                     new DetailPlateTabItemTags()
                     {
                         Name = "lxmGraph",
                         tabType=    TagItemType.Graph,
                         PageType = typeof(GraphPanel  ),
                         Text  = ResManager.GetStrOrId( SampleViewTabNameIds.Graph),
                         Size = new System.Drawing.Size(100, 38),
                         CreatorArgument = this
                     },
                     new DetailPlateTabItemTags()
                     {
                         Name = "lxmListViewMicroCheck",
                         tabType=  TagItemType.ListViewMicroCheck,
                         PageType = typeof(ListViewMicroCheckResultPanel  ),
                         Text  = ResManager.GetStrOrId( SampleViewTabNameIds.MicroCheck),
                         Size = new System.Drawing.Size(100, 38)
                     },
                     new DetailPlateTabItemTags()
                     {
                         Name = "lxmListViewA1cReportResult",
                         tabType=  TagItemType.ListViewA1cReport,
                         PageType = typeof(ListViewA1cReportResultPanel  ),
                         Text  = ResManager.GetStrOrId( SampleViewTabNameIds.A1cReportResult),
                         Size = new System.Drawing.Size(100, 38)
                     }
                 };


                // The order of tabItems, not the order of the table, decides the order of the tabs
                // on the bar.
                foreach (var tabType in tabItems)
                {
                    // A linear search over the eight definitions; the first entry that matches
                    // wins.
                    var itemTag = tabItemTags.FirstOrDefault(t => t.tabType == tabType);
                    if (itemTag != null)
                    {
                        // Adds a new item to the bar; the LabXpertMenuItem inside it is the
                        // control that receives clicks and styling.
                        var menu = lxmbSampleDetail.AddCommandItem<LabXpertMenuBarItem>();
                        menu.Tag = itemTag;
                        menu.Name = itemTag.Name;

                        // Colors, the top checked bar and the separator lines are the same for
                        // every tab; only Size, Text and ShowRetestBD vary.
                        var parentContell = menu.GetControl<LabXpertMenuItem>();
                        parentContell.BackColor = System.Drawing.Color.Transparent;
                        parentContell.CheckedBackColor = System.Drawing.Color.White;
                        parentContell.CheckedBarHeight = 8;
                        parentContell.CheckedBarPosition = CheckedBarPositon.Top;
                        parentContell.CheckedForeColor = System.Drawing.Color.FromArgb(76, 83, 93);
                        parentContell.ForeColor = System.Drawing.Color.FromArgb(76, 83, 93);
                        parentContell.HasCount = false;
                        parentContell.MinWith = 100;
                        parentContell.PageRepeatPrint = false;
                        parentContell.Radius = 0;
                        parentContell.SepLineColor = System.Drawing.Color.FromArgb(203, 205, 204);
                        parentContell.SeprateLineStyle = LabXpertMenuItem.SepLineStyle.BothFull;
                        // ListViewRepeat 设置复检
                        parentContell.ShowRetestBD = tabType == TagItemType.ListViewRepeat;
                        parentContell.Size = itemTag.Size;
                        parentContell.Style = MenuItemStyle.Regular;
                        parentContell.Text = itemTag.Text;
                        parentContell.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                        parentContell.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
                        parentContell.UncheckedBackColor = System.Drawing.Color.Transparent;
                        parentContell.UnCheckedForeColor = System.Drawing.Color.FromArgb(76, 83, 93);
                        parentContell.UseMnemonic = false;
                        // Set after Text and Size, since NeedWidth depends on the text.
                        parentContell.Width = parentContell.NeedWidth;
                        parentContell.Click += new EventHandler(OnMenuClick);
                        itemsList.Add(parentContell);
                        // Pages without a CreatorArgument are described by their type alone.
                        var moduleType = itemTag.CreatorArgument == null ?
                            new ModulePanelTypeData(itemTag.PageType) :
                            new ModulePanelTypeData(itemTag.PageType, itemTag.CreatorArgument);
                        // Each parentContell is new on each pass, so this Add never sees a
                        // duplicate key.
                        ItemToPageTypeDict.Add(parentContell, moduleType);
                        // tag对应的菜单项
                        menuMap.Add(itemTag.tabType, parentContell);
                    }
                }
                // Appended after all tabs. It is kept out of itemsList and menuMap, so it never
                // maps to a page.
                SetAddMenuItem();

                // Setup CommanBar Scroller
                var backwardScroller = lxmbSampleDetail.GetBackwardScroller<CommandMenuItem>();
                // Both scroll buttons get the same styling, which makes every state's color
                // transparent.
                var forWardScroller = lxmbSampleDetail.GetForwardScroller<CommandMenuItem>();
                InitializeSetupMenuBarScroller(backwardScroller);
                InitializeSetupMenuBarScroller(forWardScroller);

                // Runs after the scrollers are made transparent.
                lxmbSampleDetail.InitializeScrollerContrlsDeepColor();
                // Built last, once itemsList and the page-type map are complete.
                switchHelper = new SwitchHelper(this.modulePanel, itemsList, ItemToPageTypeDict);
            }
            finally
            {
                // Runs even if building fails. Events are registered before the selection, so a
                // page created by SetCurrentModule passes through OnSwitchHelperPanelCreated and
                // gets the models.
                RegisterEvents();
                // 不知道为什么设在这个位置才有效，可能设置过滚动，会对不齐了
                SetCurrentModule(lastItemType);
            }
        }

        /// <summary>
        /// Sets every state color of a scroll button to transparent, so the button shows only what
        /// the bar itself draws.
        /// </summary>
        private void InitializeSetupMenuBarScroller(CommandMenuItem scroller)
        {
            scroller.CheckedBackColor = System.Drawing.Color.Transparent;
            scroller.CheckedForeColor = System.Drawing.Color.Transparent;
            scroller.UnCheckedForeColor = System.Drawing.Color.Transparent;
            scroller.AvaiableBackColor = System.Drawing.Color.Transparent;
            scroller.FloatBackColor = System.Drawing.Color.Transparent;
            scroller.FocusBackColor = System.Drawing.Color.Transparent;
            scroller.PressBackColor = System.Drawing.Color.Transparent;
            scroller.InvalidBackColor = System.Drawing.Color.Transparent;
        }

        /// <summary>
        /// The add button is square at 38 by 38, has no tab tag, and shows the shared add_upImage
        /// in all four image states.
        /// </summary>
        private void SetAddMenuItem()
        {

            var menu = lxmbSampleDetail.AddCommandItem<LabXpertMenuBarItem>();
            // A null Tag separates this item from the tabs, whose Tag holds their
            // DetailPlateTabItemTags.
            menu.Tag = null;
            menu.Name = "add_button_for_detail_plate_tabs";

            var parentContell = menu.GetControl<LabXpertMenuItem>();
            parentContell.HasCount = false;
            parentContell.Size = new System.Drawing.Size(38, 38);
            parentContell.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;

            parentContell.AvaiableImg = add_upImage;
            parentContell.FloatImg = add_upImage;
            parentContell.FocusImg = add_upImage;
            parentContell.PressImg = add_upImage;
            // Its click opens the setup dialog instead of switching pages.
            parentContell.Click += new EventHandler(OnAddMenuClick);
        }

        /// <summary>
        /// Opens the tab setup dialog for the plate's reports.
        /// </summary>
        private void OnAddMenuClick(object sender, EventArgs e)
        {
            // Tab changes are not applied here. The plate rebuilds only when a SampleListViews
            // config update arrives.
            using (var m = new DetailPanelTabSetup(new ReportListViewConfigTarget(this.Reports)))
            {
                // The dialog is modal and owned by this plate; the using block disposes it after
                // it closes.
                m.ShowDialog(this);
            }
        }

        /// <summary>
        /// 左侧菜单选择触发事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMenuClick(object sender, EventArgs e)
        {
            // The sender is the LabXpertMenuItem that SetDetailTabs wired to this handler.
            LabXpertMenuItem item = sender as LabXpertMenuItem;
            // An item missing from menuMap yields default(TagItemType) as the key.
            this.lastItemType = this.menuMap.FirstOrDefault(p => p.Value == item).Key;
            // Switches to the clicked item directly, whether or not the key lookup found it.
            switchHelper.SetCurrentModule(item);
        }

        /// <summary>
        /// 样本模型发生变化事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSampleModelChanged(object sender, EventArgs e)
        {
            // Runs on each change of the sample model, so the repeat count and the research button
            // follow the current sample.
            RefreshMenuRepeatSampleCount();
            this.btnResearch.SetViewModel(this.sampleModel);
        }

        private void RefreshMenuRepeatSampleCount()
        {
            // With no model or no view model, the update is skipped and the tab keeps its previous
            // count.
            var sampleDto = this.sampleModel == null ? null : this.sampleModel.ViewModel;
            if (menuMap.ContainsKey(TagItemType.ListViewRepeat) && sampleDto != null)
            {
                // Counts reruns of the blood routine report for the BloodRoutine and Crp test types
                // only.
                int repeatCnt = sampleDto.GetReportRepeatTestCount(ReportType.BloodRoutine,
                    new List<TestType>() { TestType.BloodRoutine, TestType.Crp });
                // Capped at 50: 73 reruns show as 50.
                menuMap[TagItemType.ListViewRepeat].TestCount = repeatCnt > 50 ? 50 : repeatCnt;
            }
        }

        /// <summary>
        /// 样本类型菜单发生变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnListViewConfigChanged(object sender, ConfigEventArgs e)
        {
            // The event may arrive off the UI thread. BeginInvoke queues the call on the UI thread
            // without waiting.
            if (this.InvokeRequired)
            {
                // Re-enters this same handler on the UI thread with the original arguments; the
                // InvokeRequired check then passes.
                this.BeginInvoke(new EventHandler<ConfigEventArgs>(OnListViewConfigChanged), sender, e);
                return;
            }
            // Only list-view config updates trigger a rebuild.
            if (e.ConfigData is SampleListViews)
            {
                // A rebuild re-reads the configuration and keeps the last selected tab where it
                // still exists.
                this.RelayoutListView();
            }
        }
        #endregion

        /// <summary>
        /// 重置菜单

        /// </summary>
        private void RelayoutListView()
        {
            // Also reached through SetDetailPlateMenuItems.
            try
            {
                // Layout is suspended while items are cleared and rebuilt. The finally resumes it
                // and relays out the bar even if the rebuild throws.
                this.SuspendLayout();
                // Removes every item, including the add button; SetDetailTabs adds all of them
                // back.
                this.lxmbSampleDetail.ClearCommandItems();
                SetDetailTabs();
                // 因为这两个菜单代码改设置了，要重新计算一次状态
                RefreshMenuRepeatSampleCount();
            }
            finally
            {
                // ResumeLayout comes before LayoutCommandBarItems, so the bar positions its items
                // after the rebuild is complete.
                this.ResumeLayout();
                this.lxmbSampleDetail.LayoutCommandBarItems();
            }
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is released only for a managed dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // Detach from the current sample model so it no longer calls into a disposed plate.
            if (sampleModel != null)
            {
                // Unsubscribes the handler that SetModel added.
                sampleModel.ViewModelChanged -= OnSampleModelChanged;
            }
            // The static ConfigUpdated event is detached whether or not disposing is true.
            ConfigProvider.ConfigUpdated -= OnListViewConfigChanged;
            base.Dispose(disposing);

        }

        #region 生成的代码
        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.mainTableLayout = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.lxmbSampleDetail = new LabXpertDmuClient.LabXpertScrollableMenuBar();
            this.btnResearch = new LabXpertDmuClient.ResearchSampleButton();
            this.modulePanel = new Quavito.Hematology.PublicControls.MRPanel();
            this.mainTableLayout.SuspendLayout();
            this.lxmbSampleDetail.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainTableLayout
            // 
            this.mainTableLayout.BackColor = System.Drawing.Color.FromArgb(57, 94, 133);
            this.mainTableLayout.ColumnCount = 3;
            this.mainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 2F));
            this.mainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            this.mainTableLayout.Controls.Add(this.lxmbSampleDetail, 1, 0);
            this.mainTableLayout.Controls.Add(this.modulePanel, 1, 2);
            this.mainTableLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTableLayout.Location = new System.Drawing.Point(0, 0);
            this.mainTableLayout.Margin = new System.Windows.Forms.Padding(0);
            this.mainTableLayout.Name = "mainTableLayout";
            this.mainTableLayout.RowCount = 4;
            this.mainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 43F));
            this.mainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this.mainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            this.mainTableLayout.Size = new System.Drawing.Size(624, 875);
            this.mainTableLayout.TabIndex = 0;
            // 
            // lxmbSampleDetail
            // 
            this.lxmbSampleDetail.BackColor = System.Drawing.Color.FromArgb(236, 241, 247);
            this.lxmbSampleDetail.BorderLineStyle = LabXpertDmuClient.LabXpertMenuBarPainter.LineStyle.BottomLine;
            this.lxmbSampleDetail.CommandItemHeightLayoutMethod = Quavito.Hematology.PublicControls.MRCommandBarItemHeightLayoutMethod.Filling;
            this.lxmbSampleDetail.CommandItemsStartOffset = 20;
            this.lxmbSampleDetail.CommandItemsStopOffset = 0;
            this.lxmbSampleDetail.Controls.Add(this.btnResearch);
            this.lxmbSampleDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lxmbSampleDetail.Location = new System.Drawing.Point(2, 0);
            this.lxmbSampleDetail.Margin = new System.Windows.Forms.Padding(0);
            this.lxmbSampleDetail.Name = "lxmbSampleDetail";
            this.lxmbSampleDetail.Radius = 8;
            this.lxmbSampleDetail.RoundStyle = Quavito.Hematology.PublicControls.Corners.None;
            this.lxmbSampleDetail.ScrollerWidth = 25;
            this.lxmbSampleDetail.ScrollStyle = Quavito.Hematology.PublicControls.MRCommandBarScrollStyle.SingleStep;
            this.lxmbSampleDetail.Size = new System.Drawing.Size(618, 43);
            this.lxmbSampleDetail.TabIndex = 0;
            this.lxmbSampleDetail.UseScroller = true;
            // 
            // btnResearch
            // 
            this.btnResearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnResearch.BackColor = System.Drawing.Color.Transparent;
            this.btnResearch.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnResearch.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnResearch.FloatImg = global::LabXpertDmuClient.FrequentUseImages.ResearchTagFalseFloat;
            this.btnResearch.Identifier = null;
            this.btnResearch.Image = null;
            this.btnResearch.InvalidImg = global::LabXpertDmuClient.Properties.Resources.ResearchTagFalse;
            this.btnResearch.Location = new System.Drawing.Point(5, 10);
            this.btnResearch.Name = "btnResearch";
            this.btnResearch.NormalImg = global::LabXpertDmuClient.Properties.Resources.ResearchTagFalse;
            this.btnResearch.PageRepeatPrint = false;
            this.btnResearch.PrintId = null;
            this.btnResearch.Size = new System.Drawing.Size(24, 23);
            this.btnResearch.TabIndex = 4;
            this.btnResearch.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnResearch.UseMnemonic = false;
            // 
            // modulePanel
            // 
            this.modulePanel.BackColor = System.Drawing.Color.FromArgb(237, 244, 250);
            this.modulePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.modulePanel.Location = new System.Drawing.Point(2, 43);
            this.modulePanel.Margin = new System.Windows.Forms.Padding(0);
            this.modulePanel.Name = "modulePanel";
            this.modulePanel.Size = new System.Drawing.Size(618, 828);
            this.modulePanel.TabIndex = 1;
            // 
            // CustomizableSampleDetailPlate
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(57, 94, 133);
            this.Controls.Add(this.mainTableLayout);
            this.Name = "CustomizableSampleDetailPlate";
            this.Size = new System.Drawing.Size(624, 875);
            this.mainTableLayout.ResumeLayout(false);
            this.lxmbSampleDetail.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
