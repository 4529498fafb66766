/*
 * Shows one sample's details as a row of menu items above a content panel, and swaps the panel to
 * the module that matches the chosen item. menuMap ties each TagItemType to its menu item, while
 * the switch helper, built in the constructor from the menu items and a table of panel types,
 * creates and shows the module panels. SetMenuItems rebuilds the bar from a requested list,
 * filtered by IsShowTagItem; that filter depends on the report types the callback target exposes
 * and on whether scanning analyzers are connected. Sample model changes, analyzer changes and
 * loading all end in SetMenuItems, and lastItemType keeps the user's choice so a rebuild can
 * restore it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using Quavito.Hematology.CustomControls;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// 样本明细页面
    /// </summary>
    public partial class SampleDetailPlate : SampleDetailPlateBase, IReportOperateTarget
    {
        /// <summary>
        /// Callback target passed to the constructor; Reports forwards to it, so a null target
        /// gives an empty report list, and IsShowTagItem then shows every item.
        /// </summary>
        private IReportOperateTarget reportTarget;

        /// <summary>
        /// Backing field for AutoScrollToActiveControl; the designer sets that property to false
        /// for this plate.
        /// </summary>
        private bool autoScrollToActiveControl = true;

        /// <summary>
        /// False keeps the plate where it is when a child control gets the focus.
        /// </summary>
        public bool AutoScrollToActiveControl
        {
            get { return autoScrollToActiveControl; }
            set { autoScrollToActiveControl = value; }
        }

        /// <summary>
        /// WinForms asks this method for the scroll position that brings a focused child into view;
        /// returning the current AutoScrollPosition leaves the scroll where it is.
        /// </summary>
        protected override Point ScrollToControl(Control activeControl)
        {
            return autoScrollToActiveControl ? base.ScrollToControl(activeControl) : this.AutoScrollPosition;
        }

        // 记录菜单项和页面容器对应关系
        private Dictionary<TagItemType, LabXpertMenuItem> menuMap = new Dictionary<TagItemType, LabXpertMenuItem>();

        /// <summary>
        /// Recorded by each SetMenuItems call; OnSampleModelChanged rebuilds the menu and the
        /// repeat count only while this is SampleSheet.
        /// </summary>
        private ShowType showType = ShowType.SampleSheet;

        /// <summary>
        /// GetDefaultSelectedItemType walks ValidReportTypes in order and takes the first type that
        /// is both in Reports and in this map. Example: Reports = {HbA1c} gives A1cReport; if no
        /// type matches, the result is Report.
        /// </summary>
        private Dictionary<ReportType, TagItemType> defaultSelectedTagTtemType = new Dictionary<ReportType, TagItemType>
        {
            { ReportType.BloodRoutine, TagItemType.Report },
            { ReportType.HbA1c, TagItemType.A1cReport }
        };
        /// <summary>
        /// Read once in the constructor and again in AnalyzerChanged; IsShowTagItem uses these two
        /// flags to show or hide the two scanning-result items.
        /// </summary>
        private bool isConnectHemaScanning;
        private bool isConnectCellaVisonScanning;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="srcReportTarget">和popupReport的回调</param>
        public SampleDetailPlate(IReportOperateTarget srcReportTarget)
            : base()
        {
            InitializeComponent();

            reportTarget = srcReportTarget;
            // lastItemType is set before the switch helper exists, so the first rebuild already
            // has an item to return to.
            this.lastItemType = this.GetDefaultSelectedItemType();

            // The switch helper needs the controls created by InitializeComponent: the content
            // panel, every menu item, and the table that maps each item to its panel type.
            this.switchHelper = new SwitchHelper(this.modulePanel, this.CreateMenuItems(), this.CreateItemToModuleTypeDict());

            this.lblState.BackColor = LabXpertColorTable.Instance.NoOperateHintColor;
            this.lblState.Font = new Font(ThemeManager.Instance.ContentFont, FontStyle.Bold);

            this.RegisterEvents();

            // Must run before any SetMenuItems or SetCurrentModule call, because both index
            // menuMap directly and an empty map would throw KeyNotFoundException.
            this.InitMenuMap();

            //确定缩放比例
            this.AdjustSize(SizeHelper.Instance.CurSizeType, this.mainTableLayout);

            // The analyzer list is queried here once; the flags stay as they are until
            // AnalyzerChanged reads them again.
            AnalyzerInfo[] analyzerInfos = Quavito.Hematology.LabXpertServices.ClientServiceOP.Instance.AnalyzerManagerService.GetAnalyzers();
            this.isConnectHemaScanning = UIHelper.IsConnectThirdPartyScanning(analyzerInfos, AnalyzerChannelType.HemaChannel);
            this.isConnectCellaVisonScanning = UIHelper.IsConnectThirdPartyScanning(analyzerInfos, AnalyzerChannelType.CellaVisionChannel);

        }
        /// <summary>
        /// 获取报告类型
        /// </summary>
        public List<ReportType> Reports
        {
            // Returns a new empty list when no target was given, so callers can use Contains and
            // Count without a null check.
            get
            {
                if (this.reportTarget != null)
                {
                    return this.reportTarget.Reports;
                }
                return new List<ReportType>();
            }
        }
        /// <summary>
        /// 加载控件文本
        /// </summary>
        public override void LoadCtrlsText()
        {
            // The base texts load first, then the designer texts of each menu item are replaced by
            // resource strings; both scanning items use the same key.
            base.LoadCtrlsText();

            lxmPatientInfo.Text = ResManager.GetString("IDS_MENU_PATIENT_INFO");
            lxmReport.Text = ResManager.GetString("IDS_MENU_REPORT_RESULT");
            lxmResearch.Text = ResManager.GetString("IDS_SET_RUO_PARAM");
            lxmRepeat.Text = ResManager.GetString("IDS_MENU_REPEAT_RESULT");
            lxmHistoryTrend.Text = ResManager.GetString("IDS_MENU_HISTORY_TREND");
            lxmMicroCheck.Text = ResManager.GetString("IDS_TITLE_MICRO_CHECK");//镜检
            lxmQFlag.Text = ResManager.GetStrOrId("IDS_QFLAG_TITLE");//#i-message
            lxmA1cReport.Text = ResManager.GetStrOrId("IDS_HBA1C_RESULT");//糖化报告
            lxmHemaScanningResult.Text = ResManager.GetStrOrId("IDS_SCANNING_RESULT");
            lxmCellaVisionScanningResult.Text = ResManager.GetStrOrId("IDS_SCANNING_RESULT");//阅片结果
        }
        #region 公共函数

        /// <summary>
        /// 设置ViewModel
        /// </summary>
        /// <param name="model">样本ViewModel</param>
        public override void SetModel(ISampleViewModel model)
        {
            // Unsubscribes from the previous model before replacing it, so the old model stops
            // calling OnSampleModelChanged here; Dispose removes the same handler.
            if (sampleModel != null)
            {
                this.sampleModel.ViewModelChanged -= this.OnSampleModelChanged;
            }
            this.sampleModel = model;
            if (sampleModel != null)
            {
                this.sampleModel.ViewModelChanged += this.OnSampleModelChanged;
            }

            // Every module known to the switch helper gets the new model, not only the visible
            // one.
            foreach (var i in switchHelper.ItemToModuleDict)
            {
                this.SetModuleModel(i.Value);
            }
        }

        /// <summary>
        /// 设置RouteDataViewModel
        /// </summary>
        /// <param name="model">RouteDataViewModel</param>
        public override void SetModel(IRouteDataViewModel model)
        {
            // Same push to all modules as the sample overload, but no change event is subscribed
            // for the route model.
            this.routeModel = model;
            foreach (var i in switchHelper.ItemToModuleDict)
            {
                this.SetModuleModel(i.Value);
            }
        }

        /// <summary>
        /// 刷新菜单背景颜色
        /// </summary>
        /// <param name="editing"></param>
        public void RefreshMenuBarBackColor(bool editing)
        {
            // While editing, the label gets the operate hint color and the editing text; otherwise
            // it gets the idle color and an empty text.
            this.lblState.BackColor = editing ?
                LabXpertColorTable.Instance.OperateHintColor : LabXpertColorTable.Instance.NoOperateHintColor;
            this.lblState.Text = editing ? ResManager.GetStrOrId("IDS_SAMPLE_RESULT_EDITTING") : string.Empty;
        }

        /// <summary>
        /// 刷新左侧菜单条目
        /// </summary>
        public override void SetDetailPlateMenuItems()
        {
            // Rebuilds the full default list and selects the default item for the current reports
            // instead of lastItemType.
            this.SetMenuItems(this.CreateDefaulTagItemTypes(), this.GetDefaultSelectedItemType(),
                ShowType.SampleSheet);
        }


        #endregion


        #region 重载方法
        /// <summary>
        /// 设置菜单项
        /// </summary>
        /// <param name="list"></param>
        /// <param name="curItemType"></param>
        /// <param name="showType"></param>
        internal override void SetMenuItems(List<TagItemType> list = null,
            TagItemType curItemType = TagItemType.Report, ShowType showType = ShowType.SampleSheet)
        {
            
            // When called off the UI thread, the call is queued with BeginInvoke and returns at
            // once, so the rebuild runs later on the UI thread.
            if (InvokeRequired)
            {
                BeginInvoke(new Action<List<TagItemType>, TagItemType, ShowType>(this.SetMenuItems),
                    new object[] { list, curItemType, showType });
                return;
            }

            // Clear also removes btnResearch and lblState; both are added back at the end.
            this.lxmbSampleDetail.Controls.Clear();

            this.showType = showType;

            if (list == null)
            {
                list = this.CreateDefaulTagItemTypes();
            }

            // Items are placed left to right, starting 2 pixels after the research button.
            // Example: button width 24 puts the first item at 26; if NeedWidth gives 110 and 138,
            // the third item starts at 274.
            int left = this.btnResearch.Width + 2;
            foreach (var item in list)
            {
                if (this.IsShowTagItem(item))
                {
                    lxmbSampleDetail.Controls.Add(this.menuMap[item]);

                    this.menuMap[item].Left = left;
				    this.menuMap[item].MinWith = 110;
                    this.menuMap[item].Width = this.menuMap[item].NeedWidth;

                    left += this.menuMap[item].Width;
                }
            }

            // When no item passed the filter, this block is skipped and the shown module stays as
            // it was.
            if (lxmbSampleDetail.Controls.Count > 0)
            {
                // Choice order: the requested item, then the default item for the reports, then
                // the first visible item. Controls[0] is a menu item here, because the button and
                // label are added only afterwards.
                LabXpertMenuItem currentItem = this.menuMap[curItemType];
                if (!lxmbSampleDetail.Controls.Contains(currentItem))
                {
                    currentItem = this.menuMap[this.GetDefaultSelectedItemType()];
                }
                if (!lxmbSampleDetail.Controls.Contains(currentItem))
                {
                    currentItem = (LabXpertMenuItem)lxmbSampleDetail.Controls[0];
                }
                this.switchHelper.SetCurrentModule(currentItem);
            }

            // lblState fills the space left on the bar. Example: bar width 1274 and left 800 give
            // a label 472 wide at x 802.
            lxmbSampleDetail.Controls.Add(this.btnResearch);
            lxmbSampleDetail.Controls.Add(this.lblState);
            this.lblState.Width = this.lxmbSampleDetail.Width - left - 2;
            this.lblState.Left = left + 2;


        }
        /// <summary>
        /// 布局当前模块
        /// </summary>
        internal override void LayoutCurrentModule()
        {
            // Only three panel types have a LayoutPanel step; any other panel, a null panel or a
            // disposed panel is left alone.
            if (this.switchHelper.CurrentPanel != null && !this.switchHelper.CurrentPanel.IsDisposed)
            {
                ReportResultPanel reportResultPanel = this.switchHelper.CurrentPanel as ReportResultPanel;
                if (reportResultPanel != null)
                {
                    reportResultPanel.LayoutPanel();
                }

                MicroCheckResultPanel microCheckPanel = this.switchHelper.CurrentPanel as MicroCheckResultPanel;
                if (microCheckPanel != null)
                {
                    microCheckPanel.LayoutPanel();
                }

                A1cReportResultPanel a1cRReportPanel = this.switchHelper.CurrentPanel as A1cReportResultPanel;
                if (a1cRReportPanel != null)
                {
                    a1cRReportPanel.LayoutPanel();
                }
            }
        }

        /// <summary>
        /// 设置当前模块
        /// </summary>
        /// <param name="itemType">显示菜单</param>
        internal override void SetCurrentModule(TagItemType itemType)
        {
            // Asking for a hidden item falls back to the default item for the current reports, and
            // lastItemType records the item that was actually shown.
            if (this.IsShowTagItem(itemType))
            {
                this.lastItemType = itemType;
                this.switchHelper.SetCurrentModule(this.menuMap[itemType]);
            }
            else
            {
                this.lastItemType = this.GetDefaultSelectedItemType();
                this.switchHelper.SetCurrentModule(this.menuMap[this.lastItemType]);
            }
        }


        /// <summary>
        /// 加载时触发
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            // The first build of the bar happens here, after the base load.
            base.OnLoad(e);

            this.SetMenuItems(this.CreateDefaulTagItemTypes(), this.GetDefaultSelectedItemType(),
                ShowType.SampleSheet);
        }

        #endregion


        #region
        /// <summary>
        /// 获取报告类型对应的菜单类型
        /// </summary>
        /// <returns></returns>
        public override TagItemType GetDefaultSelectedItemType()
        {
            // Report is the result when Reports is empty or no report type in it has a mapped
            // item.
            TagItemType ret = TagItemType.Report;

            foreach (ReportType item in SampleModelDto.ValidReportTypes)
            {
                if (this.Reports.Contains(item) && this.defaultSelectedTagTtemType.ContainsKey(item))
                {
                    ret = this.defaultSelectedTagTtemType[item];
                    break;
                }
            }

            return ret;
        }
        #endregion

        #region tagItem显示隐藏


        /// <summary>
        /// The order of this list is the order of the items on the bar.
        /// </summary>
        private List<TagItemType> CreateDefaulTagItemTypes()
        {
            return new List<TagItemType>()
            {
                TagItemType.PatientInfo,
                TagItemType.Report,
                TagItemType.A1cReport,
                TagItemType.Research,
                TagItemType.QFlag,
                TagItemType.Repeat,
                TagItemType.HistoryTrend,        
                TagItemType.MicroCheck,
                TagItemType.HemaScanningResult,
                TagItemType.CellaVisionScanningResult
            };
        }

        /// <summary>
        /// 根据报告类型等条件判断menu是否显示
        /// </summary>
        /// <param name="itemType"></param>
        /// <returns></returns>
        private bool IsShowTagItem(TagItemType itemType)
        {
            // The rules are checked in this order: an empty Reports shows everything; A1cReport
            // needs HbA1c; an HbA1c-only sample shows only PatientInfo and A1cReport; each
            // scanning item needs BloodRoutine and its channel connected. Example: Reports =
            // {BloodRoutine} with no hema scanner hides HemaScanningResult and A1cReport and shows
            // Report.
            if (this.Reports.Count == 0)
            {
                return true;
            }
            // 当报告类型只有A1c时，CBC的tabitem全部隐藏，A1c的报告按钮显示
            if (itemType == TagItemType.A1cReport && !this.Reports.Contains(ReportType.HbA1c))
            {
                return false;
            }
            if (this.Reports.Contains(ReportType.HbA1c) && this.Reports.Count() == 1)
            {
                return itemType == TagItemType.PatientInfo || itemType == TagItemType.A1cReport;
            }
            if(itemType == TagItemType.HemaScanningResult)
            {
                if (!Reports.Contains(ReportType.BloodRoutine)||!isConnectHemaScanning)
                {
                    return false;
                }
            }
            if (itemType == TagItemType.CellaVisionScanningResult)
            {
                if (!Reports.Contains(ReportType.BloodRoutine) || !isConnectCellaVisonScanning)
                {
                    return false;
                }
            }
            return true;
        }
        #endregion
        /// <summary>
        /// 样本ViewModel改变时事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSampleModelChanged(object sender, EventArgs e)
        {
            // There are three cases. A sample with ItemType None whose current test has instrument
            // None shows only patient info. Any other ItemType None sample, including one with no
            // current test, gets five fixed items. Every other sample gets the full default list.
            if (this.showType == ShowType.SampleSheet && this.sampleModel != null
                && this.sampleModel.ViewModel != null)
            {
                SampleInfo sampleInfo = this.sampleModel.ViewModel.SampleInfo;

                if (sampleInfo != null && sampleInfo.ItemType == ItemType.None)
                {
                    TestModel test = this.sampleModel.ViewModel.CurrentTest;
                    if (test != null && test.AnalyseInfo != null
                        && test.AnalyseInfo.InstrumentType == InstrumentType.None)
                    {
                        this.SetMenuItems(new List<TagItemType>() { TagItemType.PatientInfo }, TagItemType.PatientInfo, ShowType.SampleSheet);
                    }
                    else
                    {
                        List<TagItemType> list = new List<TagItemType>()
                        {
                            TagItemType.PatientInfo,
                            TagItemType.Report,
                            TagItemType.Research,
                            TagItemType.QFlag,
                            TagItemType.Repeat
                        };
                        // A previous choice outside the five items is reset to Report, and
                        // lastItemType is overwritten in the same call.
                        if (list.Contains(this.lastItemType))
                        {
                            this.SetMenuItems(list, this.lastItemType, ShowType.SampleSheet);
                        }
                        else
                        {
                            this.SetMenuItems(list, this.lastItemType = TagItemType.Report, ShowType.SampleSheet);
                        }
                    }
                }
                else
                {
                    this.SetMenuItems(this.CreateDefaulTagItemTypes(), this.lastItemType, ShowType.SampleSheet);
                }

                // The repeat count shown on the menu item is capped at 50; for example, 73 shows
                // as 50.
                int repeatTestCount = this.sampleModel.ViewModel.GetReportRepeatTestCount(
                    ReportType.BloodRoutine,
                    new List<TestType>()
                    {
                        TestType.BloodRoutine,
                        TestType.BloodRoutine,
                        TestType.BloodRoutine
                    }
                    );

                lxmRepeat.TestCount = repeatTestCount > 50 ? 50 : repeatTestCount;
            }
            else
            {
                // Outside the sample sheet, or with no model or view model, the count is reset to
                // 0.
                lxmRepeat.TestCount = 0;
            }

            // The research button gets the model on every change, even when the model is null.
            this.btnResearch.SetViewModel(this.sampleModel);
        }

        /// <summary>
        /// 初始化菜单映射
        /// </summary>
        private void InitMenuMap()
        {
            // Clearing first lets this run again without Add throwing ArgumentException on a key
            // that is already present.
            this.menuMap.Clear();
            this.menuMap.Add(TagItemType.PatientInfo, lxmPatientInfo);
            this.menuMap.Add(TagItemType.Report, lxmReport);
            this.menuMap.Add(TagItemType.Research, lxmResearch);
            this.menuMap.Add(TagItemType.Repeat, lxmRepeat);
            this.menuMap.Add(TagItemType.HistoryTrend, lxmHistoryTrend);
            this.menuMap.Add(TagItemType.MicroCheck, lxmMicroCheck);
            this.menuMap.Add(TagItemType.QFlag, lxmQFlag);
            this.menuMap.Add(TagItemType.A1cReport, lxmA1cReport);
            this.menuMap.Add(TagItemType.HemaScanningResult, lxmHemaScanningResult);
            this.menuMap.Add(TagItemType.CellaVisionScanningResult, lxmCellaVisionScanningResult);
        }

        /// <summary>
        /// The list given to the switch helper; its order differs from the bar order in
        /// CreateDefaulTagItemTypes.
        /// </summary>
        private List<LabXpertMenuItem> CreateMenuItems()
        {
            List<LabXpertMenuItem> menuItems = new List<LabXpertMenuItem>();
            menuItems.Add(lxmPatientInfo);
            menuItems.Add(lxmReport);
            menuItems.Add(lxmResearch);
            menuItems.Add(lxmQFlag);
            menuItems.Add(lxmRepeat);
            menuItems.Add(lxmHistoryTrend);
            menuItems.Add(lxmMicroCheck);
            menuItems.Add(lxmA1cReport);
            menuItems.Add(lxmHemaScanningResult);
            menuItems.Add(lxmCellaVisionScanningResult);
            return menuItems;
        }

        /// <summary>
        /// The panels for patient info, report, research and micro check get this plate in their
        /// argument array; the other panels get none.
        /// </summary>
        private Dictionary<LabXpertMenuItem, ModulePanelTypeData> CreateItemToModuleTypeDict()
        {
            Dictionary<LabXpertMenuItem, ModulePanelTypeData> ret = new Dictionary<LabXpertMenuItem, ModulePanelTypeData>();
            ret.Add(lxmPatientInfo, new ModulePanelTypeData(typeof(PatientInfoPanel), new object[] { this }));
            ret.Add(lxmReport, new ModulePanelTypeData(typeof(ReportResultPanel), new object[] {this}));
            ret.Add(lxmResearch, new ModulePanelTypeData(typeof(ResearchResultPanel), new object[] { this }));
            ret.Add(lxmQFlag, new ModulePanelTypeData(typeof(QFlagPanel)));
            ret.Add(lxmRepeat, new ModulePanelTypeData(typeof(RepeatResultPanel)));
            ret.Add(lxmHistoryTrend, new ModulePanelTypeData(typeof(HistoryTrendPanel)));
            ret.Add(lxmMicroCheck, new ModulePanelTypeData(typeof(MicroCheckResultPanel), new object[] { this }));
            ret.Add(lxmA1cReport, new ModulePanelTypeData(typeof(A1cReportResultPanel)));
            ret.Add(lxmHemaScanningResult, new ModulePanelTypeData(typeof(ScanResultPanel)));
            ret.Add(lxmCellaVisionScanningResult, new ModulePanelTypeData(typeof(CellaVisionScanResultPanel)));
            return ret;
        }

        private void OnMenuClick(object sender, EventArgs e)
        {
            LabXpertMenuItem menuItem = sender as LabXpertMenuItem;

            // Reverse lookup of the clicked item; a sender missing from the map yields the enum's
            // default value.
            this.lastItemType = this.menuMap.FirstOrDefault(p => p.Value == menuItem).Key;

            this.switchHelper.SetCurrentModule(menuItem);
        }

        /// <summary>
        /// Rescales the main table layout to the new size type when the size setting changes.
        /// </summary>
        protected override void OnInstance_AdjustSizeChanged(object sender, SizeEventArgs e)
        {
            AdjustSize(e.SizeType, this.mainTableLayout);
        }
        /// <summary>
        /// Reads the connection flags again and rebuilds the bar with the default selection, so a
        /// hidden or newly shown scanning item takes effect at once.
        /// </summary>
        protected override void AnalyzerChanged(object sender, EventArgs e)
        {
            AnalyzerInfo[] analyzerInfos = Quavito.Hematology.LabXpertServices.ClientServiceOP.Instance.AnalyzerManagerService.GetAnalyzers();          
            this.isConnectHemaScanning = UIHelper.IsConnectThirdPartyScanning(analyzerInfos, AnalyzerChannelType.HemaChannel);
            this.isConnectCellaVisonScanning = UIHelper.IsConnectThirdPartyScanning(analyzerInfos, AnalyzerChannelType.CellaVisionChannel);
            this.SetDetailPlateMenuItems();
        }
    }
}
