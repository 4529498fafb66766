/*
 * Lets the user edit the filter conditions of one custom sample-list tab on a scrollable WinForms
 * panel. The constructor builds every filter row's controls once into filterTypeControlsDic.
 * OnLoad places the rows whose options apply to the selected report types, and FillItemContent
 * marks the options stored in the source SampleTabSpecification. Each option carries a
 * ControlContentTag whose IsSelected flag is the state read back later, and each row's All label
 * is kept selected while none of that row's options is. OnPaint draws the borders and separators
 * from point fields that the layout code computes and shifts. CanLeave rebuilds and validates a
 * specification from the controls and raises SampleTabPanelChanged when it differs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Logger;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    //自定义页签面板
    public partial class CustomSampleTabDetailPanel : ModulePanel
    {
        #region Sample Tab Data Controls

        // 页面上显示规则的标准高像素
        private const int OneRowHeight = 45;
       
        // 页面上显示规则的标准宽像素
        private const int OneColumnWidth = 165; 

        // 预留标签底部高度
        private const int ReservedLabelBottomHeight = 5;

        // 页面上按键的标准宽
        private const int BtnItemWidth = 155;

        // 页面上按键的标准高
        private const int BtnItemHeight = 35;

        // 页面上“添加”按键的标准高
        private const int AddRackRangeBtnItemHeight = 35;

        // 页面上架号上下限文本框的标准宽
        private const int RackRangeTxbWidth = 75;

        // 页面上架号上下限文本框的标准高
        private const int RackRangeTxbHeight = 28;

        // 页面上架号上下限文本框与厂商添加标签的间隔线的标准高
        private const int RackRangeLine = 5;     

        // 标本打印状态的组合框名称
        private const string ComboBoxSamplePrintStateName = "cbxSamplePrintState";

        // 标本扫描状态的组合框名称
        private const string ComboBoxSampleScanStateName = "cbxSampleScanState";

        // 标本危急状态的组合框名称
        private const string ComboBoxSampleDangerStateName = "cbxSampleDangerState";

        //血液分析仪展示HbA1c检测页签的特殊项
        private const string showHbA1cTabOption = "ShowHbA1cTab";

        //标本过滤条件类型字典
        private static Dictionary<FilterType, SampleTabFilterType> sampleTabFilterType =
            ReflectionHelper.ReadStaticAttributes<FilterType, SampleTabFilterType>(typeof(FilterType));

        //项目类型集合，不需要支持"定标"的。
        private static Dictionary<ItemType, string> ProjectTypeCollection = InitItemCollection<ItemType>(
            new List<ItemType>() { ItemType.None}, UIHelper.GetItemTypeString);

        /// <summary>
        /// Unknown is not offered as a report type, matching None in the item types above.
        /// </summary>
        private static Dictionary<ReportType, string> ReportTypeCollection = InitItemCollection<ReportType>(
            new List<ReportType>() { ReportType.Unknown }, UIHelper.GetReportTypeString);

        /// <summary>
        /// Every reexam state that carries an EnumMember attribute becomes an option, because the
        /// exclusion list is empty. Its label comes from UIHelper.GetReexamStateString.
        /// </summary>
        private static Dictionary<ReexamState, string> ReexamStateCollection = InitItemCollection<ReexamState>(
            new List<ReexamState>() { }, UIHelper.GetReexamStateString);

        /// <summary>
        /// Options for the sample-state row. Nothing is excluded, and IsShowSpecificSampleStateCtrl
        /// hides any button whose value is not a key here.
        /// </summary>
        private static Dictionary<SampleTabSampleState, string> SampleTabSampleStateCollection  = InitItemCollection<SampleTabSampleState>(
            new List<SampleTabSampleState>() { }, UIHelper.GetSampleTabSampleStateString);

        /// <summary>
        /// Dropdown entries for the scan-state selector in the More row. FillItemContent and
        /// ConditionMoreRestore index this collection directly, so each value they pass, including
        /// SampleScanState.None, must be a key or the indexer throws KeyNotFoundException.
        /// </summary>
        private static Dictionary<SampleScanState, string> SampleScanStateCollection  = InitItemCollection<SampleScanState>(
            new List<SampleScanState>() { }, UIHelper.GetSampleScanStateString);

        /// <summary>
        /// Dropdown entries for the print-state selector. As with the scan state,
        /// SampleTabPrintState.None and any stored value must be keys, because the restore and fill
        /// code index them directly.
        /// </summary>
        private static Dictionary<SampleTabPrintState, string> SamplePrintStateCollection  = InitItemCollection<SampleTabPrintState>(
            new List<SampleTabPrintState>() { }, UIHelper.GetSamplePrintStateString);

        /// <summary>
        /// Dropdown entries for the danger-state selector. SampleTabDangerState.None must be
        /// present because ConditionMoreRestore looks it up to reset the selector.
        /// </summary>
        private static Dictionary<SampleTabDangerState, string> SampleDangerStateCollection  = InitItemCollection<SampleTabDangerState>(
            new List<SampleTabDangerState>() { }, UIHelper.GetSampleDangerStateString);

        /// <summary>
        /// Options for the communication row. IsShowCustomButton has no rule for
        /// CommunicationConditon, so these buttons are shown whatever report types are selected.
        /// </summary>
        private static Dictionary<SampleTabCommunicationState, string> TransmitStateCollection  = InitItemCollection<SampleTabCommunicationState>(
            new List<SampleTabCommunicationState>() { }, UIHelper.GetTransmitStateString);

        /// <summary>
        /// Options for the alert row. Its buttons are always shown once the row is placed, but
        /// ReLayoutControls places the row only when blood routine is selected or no report type
        /// is.
        /// </summary>
        private static Dictionary<AbnormalAlertType, string> AbnormalAlertTypeCollection  = InitItemCollection<AbnormalAlertType>(
            new List<AbnormalAlertType>() { }, UIHelper.GetAbnormalAlertTypeString);

        //血模状态
        private static Dictionary<BloodMode, string> BloodModeCollection  = InitItemCollection<BloodMode>(
            new List<BloodMode>() { BloodMode.None }, UIHelper.GetBloodModeString );

        /// <summary>
        /// SampleMode.None is excluded, so it never becomes a button. IsShowSpecificSampleModeCtrl
        /// also hides any button whose value is not a key here.
        /// </summary>
        private static Dictionary<SampleMode, string> SampleModeCollection  = InitItemCollection<SampleMode>(
            new List<SampleMode>() { SampleMode.None }, UIHelper.GetSampleModeString );

        /// <summary>
        /// Static, so all panels share one instance. Every constructor replaces it through
        /// InitAnalyzeModeCollection before the analyze-mode row is built from it.
        /// </summary>
        private static Dictionary<string, string> analyzeModeCollection = new Dictionary<string, string>();
        #endregion Sample Tab Data Controls

        // 来自页签管理配置文件中一个页签的信息
        private SampleTabSpecification srcSampleTabSpecification;

        // 条件边框的初始位置（屏幕坐标系）
        private Point ConditionBorderStartPoint;

        // 条件边框的终点位置（屏幕坐标系）
        private Point ConditionBorderEndPoint;

        // 仪器部分与条件部分的边框间隔线的起始位置（屏幕坐标系）条件部分以此类推
        private Point ConditionBorderSeparateLevelLineStartPointMachinePart;
        /// <summary>
        /// Y of the separator above the item-type row. ReLayoutControls sets it, and
        /// OnBtnClickAddRackRange and RecoverRackRangeControlState shift it along with the rows.
        /// DrawTodayTabBorderLines also uses it as the bottom end of the side lines.
        /// </summary>
        private Point ConditionBorderSeparateLevelLineStartPointItemTypePart;
        /// <summary>
        /// Set to true by ReLayoutControls only when the item-type row is laid out. DrawAllLines
        /// draws the item-type separator only while the flag is true.
        /// </summary>
        private bool ShowConditionBorderSeparateLevelLineStartPointItemTypePart = false;
        /// <summary>
        /// Top of the state section. DrawAllLines draws a separator here and the IDS_TITLE_STATE
        /// caption 20 px above it.
        /// </summary>
        private Point ConditionBorderSeparateLevelLineStartPointStatePart;
        /// <summary>
        /// Top of the mode section. DrawAllLines draws a separator here and the IDS_BLOODMODE
        /// caption 20 px above it.
        /// </summary>
        private Point ConditionBorderSeparateLevelLineStartPointModePart;

        // 条件边框的初始面板高度
        private int InitConditionBorderEndheight;

        // 正在清除布局控件
        private bool isClearingLayoutControl;

        // 页面上选项的”全部“标签字体颜色
        private Color DefaultAllLabelFontColor = Color.FromArgb(0, 0, 0);

        // 页面上选中按键的背景色
        private Color SelectedBtnBackColor = Color.FromArgb(224, 240, 255);

        // 页面上选中按键的边线颜色
        private Color SelectedBtnBorderColor = Color.FromArgb(115, 199, 112);

        // 页面上条件边框颜色
        private Color ConditionOuterBorderColor = Color.FromArgb(231, 232, 238);

        // 页面上条件内部间隔线颜色
        private Color ConditionInnerLineColor = Color.FromArgb(242, 242, 242);

        // 页面上条件边框的右边距
        private int ConditionBorderRightMargin = 22;

        // 页面上条件标题与间隔线的间隔高
        private int ConditionBorderSeparateLevelLineSpaceHeight = 20;

        // 页面上条件标题的高
        private int ConditionBorderTitleHeight = 30;

        // 页面上条件标题的背景色
        private Color ConditionBorderTitleBackGroudColor = Color.FromArgb(235, 241, 247);

        // “更多”标签子菜单“样本扫描状态”、“样本打印状态”、“样本危急状态”对应的可选择的报告类型
        private static Dictionary<string, ReportType[]> moreConditionCtrlReportTypeMap =
            CollectionAdditory.CreateDictionary<string, ReportType[]>(new object[]
            {
                ComboBoxSampleScanStateName,new ReportType[]{ReportType.BloodRoutine,ReportType.BloodRoutine},
                ComboBoxSamplePrintStateName,new ReportType[]{ReportType.BloodRoutine,ReportType.BloodRoutine},
                ComboBoxSampleDangerStateName,new ReportType[]{ReportType.BloodRoutine}
            });

        // 生成条件TAB内部背景内容的名称时，中间符号使用的下划线
        private string ReservedLabelName = "lblReservedLabel";
        /// <summary>
        /// Name of the "+" button that appends a lower/upper rack-range text-box pair. Layout and
        /// shifting code find the button by this name, and skip it when moving rows down.
        /// </summary>
        private string AddRackRangeButtonName = "btnAddRackRanges";
        /// <summary>
        /// Name of the rack row's title label. RecoverRackRangeControlState reads this label's Y to
        /// rebuild the row on one line.
        /// </summary>
        private string RackRangeLableName = "lblRackRangeLable";
        /// <summary>
        /// Name of the empty-rack toggle button, and also its tag content. The button's IsSelected
        /// becomes RackInfo.IsOpenRack.
        /// </summary>
        private string BtnOpenRackRangeName = "btnOpenRackRangeName";

        //生成条件TAB内部背景内容的标题名称
        private string lblReportTypesConditionName = "lblReportTypesConditionName";
        /// <summary>
        /// Each of these names identifies one row's title label. LayoutFilterTypeCtrls matches a
        /// label by name to put it at that row's start point.
        /// </summary>
        private string lblFilterMachineConditionName = "lblFilterMachineConditionName";
        private string lblItemTypeConditionName = "lblItemTypeConditionName";
        private string lblReexamStateConditionName = "lblReexamStateConditionName";
        private string lblSampleStateConditionName = "lblSampleStateConditionName";
        private string lblCommunicationConditonName = "lblCommunicationConditonName";
        private string lblTATConditonName = "lblTATConditonName";
        private string lblEmergencyName = "lblEmergencyName";
        private string lblMoreConditionName = "lblMoreConditionName";
        private string lblAbnormalAlertConditionName = "lblAbnormalAlertConditionName";
        private string lblBloodModeCondition = "lblBloodModeConditionName";
        private string lblSampleModeConditionName = "lblSampleModeConditionName";

        /// <summary>
        /// Title label name for the analyze-mode row, which is the last row ReLayoutControls
        /// places.
        /// </summary>
        private string lblAnalyzeModeConditionName = "lblAnalyzeModeConditionName"; 

        // 各过滤类型对应的控件集合
        private Dictionary<FilterType, List<Control>> filterTypeControlsDic = new Dictionary<FilterType, List<Control>>();

        /// <summary>
        /// Nothing is put on the panel here. The controls built by the constructor are placed
        /// later, in OnLoad.
        /// </summary>
        public CustomSampleTabDetailPanel(SampleTabSpecification currentSampleTabSpecification)
        {
            // The analyze-mode collection must be filled before CreateFilterTypeContrrolsDic,
            // which builds the analyze-mode buttons from it.
            analyzeModeCollection = InitAnalyzeModeCollection();
            // User painting with double buffering and redraw on resize, because OnPaint draws the
            // condition frame itself and its right edge depends on Width.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            srcSampleTabSpecification = currentSampleTabSpecification;
            // Creates the designer controls, including the hidden benchmark labels whose locations
            // fix the X columns used by every layout method.
            InitializeComponent();
            // Creates every row's controls once. Later layout passes only place and re-add these
            // same objects, so the selection state in their tags survives a relayout.
            filterTypeControlsDic = CreateFilterTypeContrrolsDic(srcSampleTabSpecification);
        }

        /// <summary>
        /// 切换页签前用来检查当前页面的设置是否有效，根据有效无效的结果二处理页面以及页面切换操作
        /// </summary>
        /// <returns>true为有效，false为无效</returns>
        public override bool CanLeave()
        {
            // A tab that allows no customisation has nothing to validate, so it can always be
            // left.
            if (GetTabAllowCustomizedLevel(srcSampleTabSpecification) == SampleTabAllowCustomizedLevel.NotAllowed)
            {
                return true;
            }
            var isCurrentSetValid = false;
            // Rebuilds a specification from the controls. The out flag turns false when the name
            // is empty or repeated, or when a rack range has lower > upper; in each of those cases
            // a tip has already been shown to the user.
            var currentSampleTab = GetCurrentSampleTabSpecification(out isCurrentSetValid);
            if (isCurrentSetValid == false)
            {
                return false;
            }
            // Compared with SampleTabSpecification's != operator. Only a difference raises
            // SampleTabPanelChanged, and the event carries the rebuilt specification.
            if (currentSampleTab != srcSampleTabSpecification)
            {
                DelegateHelper.RaiseEvent<SampleTabPanelChangedArgs>(SampleTabPanelChanged, this, new SampleTabPanelChangedArgs(currentSampleTab));
            }
            return true;
        }

        // 当页签发生改变时刷新
        public event EventHandler<SampleTabPanelChangedArgs> SampleTabPanelChanged;

        // 判断当前修改的页签的名称是否有效
        public event EventHandler<SampleTabNameIsValidArgs> SampleTabNameValidate;

        //点击下拉框事件
        public EventHandler StateDropDownClick;
        /// <summary>
        /// 初始化解析仪，进样模式，分析模式相关的集合
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string> InitAnalyzeModeCollection()
        {
            // Maps each analyze-mode key returned for the current analyzers to its display text. A
            // repeated key keeps a single entry, because the indexer overwrites it.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            var analyzers = ClientServiceOP.Instance.AnalyzerManagerService.GetAnalyzers();
            if (analyzers == null)
            {
                // When there are no analyzers, an empty identifier array is still passed to the
                // service.
                analyzers = new AnalyzerInfo[] { };
            }
            string[] identifiers = analyzers.Select(p => p.Identifier).ToArray();
            var analyzeModes = ClientServiceOP.Instance.AnalyzerManagerService.GetCustomSampleTabAnalyzeModeCollection(identifiers);
            // The mode string is the key, and UIHelper.GetAnalyzeModeString supplies the text
            // shown on its button.
            analyzeModes.ToList().ForEach(t => dic[t] = UIHelper.GetAnalyzeModeString(t));
            return dic;
        }
        /// <summary>
        /// 按照枚举类型创建过滤项标签
        /// </summary>
        /// <typeparam name="T">枚举类型</typeparam>
        /// <returns>枚举值作为key的标签对照字典</returns>
        public static Dictionary<T, string> InitItemCollection<T>(List<T> excludeItem, Func<T, string> func)
        {
            // Keys come only from enum members that carry EnumMemberAttribute. Members without
            // that attribute never become options.
            var itemDictionary = ReflectionHelper.ReadStaticAttributes<T, EnumMemberAttribute>(typeof(T));
            if (itemDictionary == null)
            {
                return new Dictionary<T, string>();
            }
            var projectTypeCollection = new Dictionary<T,string>();
            //需要取出过滤的内容
            var keys=itemDictionary.Keys.ToList();
            // List.Remove drops the first match and ignores a value that is not present, so an
            // exclusion without the attribute has no effect.
            foreach (var item in excludeItem)
            {
                keys.Remove(item);
            }
            // Example: ItemType with exclusion None yields every attributed ItemType except None,
            // each labelled by func, in the order the keys were read.
            keys.ForEach(t => projectTypeCollection[t] = func(t));

            return projectTypeCollection;
        }
        #region 事件驱动函数
        /// <summary>
        /// The order of these steps matters. Static texts are set first. Layout then runs with
        /// isInitial true, so report types come from the source specification rather than from
        /// buttons not yet on the panel. FillItemContent runs last because it can only mark
        /// controls that are already in Controls.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            InitStaticCtrls();
            ReLayoutControls(srcSampleTabSpecification,true);
            FillItemContent(srcSampleTabSpecification);
        }

        /// <summary>
        /// Draws only the background geometry; buttons and labels are child controls. Every Y is
        /// offset by AutoScrollPosition.Y, which is zero or negative, so the lines scroll together
        /// with the controls.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // BeginContainer and EndContainer restore the smoothing, text and pixel-offset modes
            // changed below, on every return path.
            var graphicContainer = e.Graphics.BeginContainer();
            try
            {
                var allowCustomizedLevel = GetTabAllowCustomizedLevel(srcSampleTabSpecification);
                // ReLayoutControls placed nothing for a NotAllowed tab, so a filled box with the
                // IDS_CURRENT_TAB_NO_FILTER_CONDITION message is drawn instead.
                if (allowCustomizedLevel == SampleTabAllowCustomizedLevel.NotAllowed)
                {
                    var startPoint = AutoScrollPosition;
                    int rectStartX = lblTabNameBenchMark.Location.X;
                    // With the designer size 1260×860 and no scrolling: X = 18, Y = 10, width =
                    // 1260 − 36 − 2 = 1222, height = 860 − 20 = 840.
                    int rectStartY =
                        ConditionBorderSeparateLevelLineSpaceHeight / 2 + startPoint.Y;
                    int rectWidth = this.Width -
                                    2 * rectStartX - 2;

                    var height = this.Height - ConditionBorderSeparateLevelLineSpaceHeight;

                    using (Pen blue = new Pen(this.ConditionOuterBorderColor, 2))
                    {
                        Rectangle rect = new Rectangle(rectStartX, rectStartY, rectWidth, height);

                        e.Graphics.DrawRectangle(blue, rect);

                        using (SolidBrush brush = new SolidBrush(Color.FromArgb(241, 242, 245)))
                        {
                            e.Graphics.FillRectangle(brush, rect);
                        }

                        var noAnyFilterConditionTabString = ResManager.GetStrOrId("IDS_CURRENT_TAB_NO_FILTER_CONDITION");

                        var width =
                            (int)e.Graphics.MeasureString(noAnyFilterConditionTabString, Font).Width;

                        // The message is centred horizontally in the box. Vertically it starts at
                        // half the box height plus the scroll offset, for example Y 420 when the
                        // height is 840.
                        var point = new Point(rectStartX + rectWidth / 2 - width / 2,
                            height / 2 +
                            startPoint.Y);

                        e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
                        e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
                        e.Graphics.PixelOffsetMode = PixelOffsetMode.HighSpeed;

                        e.Graphics.DrawString(noAnyFilterConditionTabString, Font, Brushes.Black, point);
                    }

                    return;
                }

                // Today tabs get the short frame whose sides end at the item-type separator. Other
                // tabs get the full frame with section separators and captions. The dashes between
                // rack boxes are drawn in both cases.
                if (srcSampleTabSpecification.CusSampleTabType == SampleTabType.Today)
                {
                    DrawTodayTabBorderLines(e.Graphics);
                    DrawRackRangeLine(e.Graphics);
                }
                else
                {
                    DrawRackRangeLine(e.Graphics);
                    DrawAllLines(e.Graphics);
                }
            }
            finally
            {
                e.Graphics.EndContainer(graphicContainer);
            }
        }

        /// <summary>
        /// 获取要显示的过滤条件项
        /// </summary>
        private Dictionary<T, string> GetFilterStateCollection<T>(List<T> excludeState, Func<T, string> getFilterString)
        {
            // Unlike InitItemCollection, every enum value counts here whether or not it has an
            // attribute. A null function or exclusion list gives an empty collection.
            if (getFilterString == null || excludeState == null)
            {
                return new Dictionary<T, string>();
            }
            var filterStates = Enum.GetValues(typeof(T)).Cast<T>().Except(excludeState);
            if (filterStates != null)
            {
                // Example: for SampleTabTATState with exclusion None, the result maps every other
                // TAT value to the text from UIHelper.GetTATStateString.
                return filterStates.ToDictionary(c => c, c => getFilterString(c));
            }

            return new Dictionary<T, string>();
        }

        /// <summary>
        /// Copies a specification's selections onto the laid-out controls, one row at a time: the
        /// stored values' buttons are marked selected, then the row's All label is recomputed.
        /// Button names are rebuilt with GetControlName, so a stored value whose button was not
        /// laid out is skipped without error.
        /// </summary>
        private void FillItemContent(SampleTabSpecification specification)
        {
            //布局报告类型上的条件摆设
            var reportTypeCondition = specification.ReportTypes != null ? specification.ReportTypes.ToList() : new List<ReportType>();
            // Example: ReportType.BloodRoutine is looked up as the button named
            // "ReportTypeCondition.ReportType.BloodRoutine".
            SetItemButtonBackColorAndSelectedState(reportTypeCondition.Select(s => GetControlName<ReportType>(s, FilterType.ReportTypeCondition)).ToList(), true);
            //添加"全部"Label
            SetAllLabel(GetControlName<FilterType>(FilterType.ReportTypeCondition, FilterType.ReportTypeCondition));
            //布局选择所需要的仪器上面的选项
            var instrumentConditions = specification.FilterMachines != null ? specification.FilterMachines.SelectMany(f => f.FilterIVD != null ? f.FilterIVD : new string[] { }).Where(f => !string.IsNullOrEmpty(f)).ToList() : new List<string>();
            // Machines are stored per analyzer as arrays of FilterIVD serial numbers. They are
            // flattened, empty serials are dropped, and the rest are matched against buttons named
            // after the serial numbers.
            SetItemButtonBackColorAndSelectedState(instrumentConditions.Select(s => GetControlName<string>(s, FilterType.FilterMachineCondition)).ToList(), true);
            //添加"全部"lable
            SetAllLabel(GetControlName<FilterType>(FilterType.FilterMachineCondition, FilterType.FilterMachineCondition));
            //布局条件架号上面的选项
            var fliterConditionRackNoPageIDS = new List<string>() { BtnOpenRackRangeName };
            // The empty-rack button is selected from RackInfo.IsOpenRack. The rack text boxes were
            // already filled from RackRanges when CreateRackRangeControl built them.
            SetItemButtonBackColorAndSelectedState(fliterConditionRackNoPageIDS, specification.RackInfo != null ? specification.RackInfo.IsOpenRack : false);
            // The rack All label is forced selected only when there is no rack info, or no ranges
            // and no open-rack flag. SetAllLabel is not used for this row, because the rack
            // label's tag content is null rather than a list of names.
            if (specification.RackInfo == null || (specification.RackInfo.RackRanges == null && !specification.RackInfo.IsOpenRack))
            {
                SetAllLabelFontColorAndSelectedState(GetControlName<FilterType>(FilterType.RackRangeCondition, FilterType.RackRangeCondition), 0);
            }
            //布局项目类型上面的选项
            var projectTypeCondition = specification.ProjectTypes != null ? specification.ProjectTypes.ToList() : new List<ItemType>();
            SetItemButtonBackColorAndSelectedState(projectTypeCondition.Select(s => GetControlName<ItemType>(s, FilterType.ItemTypeCondition)).ToList(), true);
            //添加"全部"Label
            SetAllLabel(GetControlName<FilterType>(FilterType.ItemTypeCondition, FilterType.ItemTypeCondition));
            //布局复检状态上面的选项
            var reexamStateCondition = specification.ReexamTypes != null ? specification.ReexamTypes.ToList() : new List<ReexamState>();
            SetItemButtonBackColorAndSelectedState(reexamStateCondition.Select(s => GetControlName<ReexamState>(s, FilterType.ReexamStateCondition)).ToList(), true);
            //添加"全部"Lable
            SetAllLabel(GetControlName<FilterType>(FilterType.ReexamStateCondition, FilterType.ReexamStateCondition));
            //布局是否已审核上面的选项
            var isSampleReviewedConditon = specification.SampleTabSampleState != null ? specification.SampleTabSampleState.ToList() : new List<SampleTabSampleState>();
            SetItemButtonBackColorAndSelectedState(isSampleReviewedConditon.Select(s => GetControlName<SampleTabSampleState>(s, FilterType.SampleStateCondition)).ToList(), true);
            //添加"全部"lable
            SetAllLabel(GetControlName<FilterType>(FilterType.SampleStateCondition, FilterType.SampleStateCondition));
            //布局通讯状态上面的选项
            var communicationCondition = specification.TransmitState != null ? specification.TransmitState.ToList() : new List<SampleTabCommunicationState>();
            SetItemButtonBackColorAndSelectedState(communicationCondition.Select(s => GetControlName<SampleTabCommunicationState>(s, FilterType.CommunicationConditon)).ToList(), true);
            //添加"全部"Label
            SetAllLabel(GetControlName<FilterType>(FilterType.CommunicationConditon, FilterType.CommunicationConditon));
            //布局SampleScanState上的选项
            var sampleScanState = specification.SampleScanState;
            // The scan, print and danger selectors are dropdowns, so their values are set
            // directly. Each stored value must be a key of its collection, or the indexer throws.
            SetComboBoxValue(ComboBoxSampleScanStateName, new CustomButton.CustomButtonDropDownItem(sampleScanState, SampleScanStateCollection[sampleScanState]));
            //布局SamplePrintState上的选项
            var samplePrintState = specification.PrintState;
            SetComboBoxValue(ComboBoxSamplePrintStateName, new CustomButton.CustomButtonDropDownItem(samplePrintState, SamplePrintStateCollection[samplePrintState]));
            //布局SampleDangerState上的选项
            var sampleDangerState = specification.SampleTabDangerState;
            SetComboBoxValue(ComboBoxSampleDangerStateName, new CustomButton.CustomButtonDropDownItem(sampleDangerState, SampleDangerStateCollection[sampleDangerState]));
            // The More row's All label is forced selected only when all three selectors are None.
            if (sampleScanState == SampleScanState.None && samplePrintState == SampleTabPrintState.None && sampleDangerState == SampleTabDangerState.None)
            {
                SetAllLabelFontColorAndSelectedState(GetControlName<FilterType>(FilterType.MoreCondition, FilterType.MoreCondition), 0);
            }
            //布局TAT上的选项
            var tatStateCondition = specification.SampleTabTATStates != null ? specification.SampleTabTATStates.ToList() : new List<SampleTabTATState>();
            SetItemButtonBackColorAndSelectedState(tatStateCondition.Select(s => GetControlName<SampleTabTATState>(s, FilterType.TATCondition)).ToList(), true);
            //布局"全部"Label
            SetAllLabel(GetControlName<FilterType>(FilterType.TATCondition, FilterType.TATCondition));
            //布局Emergency上的选项
            var emergencyStateCondition = specification.SampleTabEmergencyStates != null ? specification.SampleTabEmergencyStates.ToList() : new List<SampleTabEmergencyState>();
            SetItemButtonBackColorAndSelectedState(emergencyStateCondition.Select(s => GetControlName<SampleTabEmergencyState>(s, FilterType.EmergencyCondition)).ToList(), true);
            //布局"全部"Label
            SetAllLabel(GetControlName<FilterType>(FilterType.EmergencyCondition, FilterType.EmergencyCondition));
            //布局AbnormalAlert上的选项
            var alertFlagStateCondition = specification.SampleAlertFlags != null ? specification.SampleAlertFlags.ToList() : new List<AbnormalAlertType>();
            SetItemButtonBackColorAndSelectedState(alertFlagStateCondition.Select(s => GetControlName<AbnormalAlertType>(s, FilterType.AbnormalAlertCondition)).ToList(), true);
            //布局"全部"Label
            SetAllLabel(GetControlName<FilterType>(FilterType.AbnormalAlertCondition, FilterType.AbnormalAlertCondition));
            //布局BloodMode上的选项
            var bloodModeCondition = specification.BloodModes != null ? specification.BloodModes.ToList() : new List<BloodMode>();
            SetItemButtonBackColorAndSelectedState(bloodModeCondition.Select(s => GetControlName<BloodMode>(s, FilterType.BloodModeCondition)).ToList(), true);
            //布局"全部"Label
            SetAllLabel(GetControlName<FilterType>(FilterType.BloodModeCondition, FilterType.BloodModeCondition));
            //布局SampleMode_SampleMode上的选项
            var sampleModeCondition = specification.SamleModes != null ? specification.SamleModes.ToList() : new List<SampleMode>();
            SetItemButtonBackColorAndSelectedState(sampleModeCondition.Select(s => GetControlName<SampleMode>(s, FilterType.SampleModeCondition)).ToList(), true);
            //布局"全部"Label
            SetAllLabel(GetControlName<FilterType>(FilterType.SampleModeCondition, FilterType.SampleModeCondition));
            //布局Analyze Mode上的选项
            var analyzeModeCondition = specification.AnalyzeModes != null ? specification.AnalyzeModes.Select(a => a.ToString()).ToList() : new List<string>();
            // Analyze modes are matched as strings, so button names are built from each mode's
            // ToString text.
            SetItemButtonBackColorAndSelectedState(analyzeModeCondition.Select(s => GetControlName<string>(s, FilterType.AnalyzeModeCondition)).ToList(), true);
            //布局"全部"Label
            SetAllLabel(GetControlName<FilterType>(FilterType.AnalyzeModeCondition, FilterType.AnalyzeModeCondition));
        }

        /// <summary>
        /// 设置一行条件值按键的选中状态和背景色
        /// </summary>
        /// <param name="items">条件值按键的名称集合</param>
        /// <param name="isSelected">需要被设置的选中状态</param>
        private void SetItemButtonBackColorAndSelectedState(List<string> items, bool isSelected)
        {
            // Names that are not on the panel are skipped. But a named control that is not a
            // CustomButton, or a button without a ControlContentTag, ends the whole loop, and
            // later names stay unchanged.
            foreach (var item in items)
            {
                if (!Controls.ContainsKey(item))
                {
                    continue;
                }
                var ctrl = Controls[item] as CustomButton;
                if (ctrl == null)
                {
                    return;
                }

                var tag = ctrl.Tag as ControlContentTag;

                if (tag == null)
                {
                    return;
                }
                // Both the button's visual state and its tag are set, because GetCondition reads
                // only the tag.
                tag.IsSelected = ctrl.IsSelected = isSelected;
            }
        }

        /// <summary>
        /// Forces a row's All label to selected, with green SelectedBtnBorderColor text, when the
        /// count is 0; otherwise the label is unselected with black text. Every caller in this
        /// class passes 0.
        /// </summary>
        private void SetAllLabelFontColorAndSelectedState(string name, int samleConditonControlsCount)
        {
            // The Controls indexer gives null for a missing name, so a row that was not laid out
            // is left alone.
            var allLabel = Controls[name] as MRLabel;
            if (allLabel == null)
            {
                return;
            }
            var allLabelTag = allLabel.Tag as ControlContentTag;
            if (allLabelTag == null)
            {
                return;
            }
            if (samleConditonControlsCount == 0)
            {
                allLabel.ForeColor = SelectedBtnBorderColor;
                allLabelTag.IsSelected = true;
                return;
            }
            allLabel.ForeColor = DefaultAllLabelFontColor;
            allLabelTag.IsSelected = false;
        }

        /// <summary>
        /// Scrolling moves the child controls but not the painted lines.
        /// </summary>
        protected override void OnScroll(ScrollEventArgs se)
        {
            base.OnScroll(se);

            //需要重新把背景内容处理过
            Invalidate(new Rectangle(0, 0, Width, Height));
        }

        #endregion

        #region 条件设置函数

        #region 绘图函数
        /// <summary>
        /// Draws the short frame: top and bottom lines, the two sides down to the item-type
        /// separator, and the machine separator in the lighter inner colour. It then draws the
        /// title band and the IDS_FILTER_CONDITION caption.
        /// </summary>
        private void DrawTodayTabBorderLines(Graphics graphics)
        {
            var startPoint = AutoScrollPosition;
            using (Pen blue = new Pen(ConditionOuterBorderColor, 2))
            {
                graphics.DrawLine(blue, new Point(ConditionBorderStartPoint.X, ConditionBorderStartPoint.Y + startPoint.Y), new Point(Width - ConditionBorderRightMargin, ConditionBorderStartPoint.Y + startPoint.Y));
                graphics.DrawLine(blue, new Point(ConditionBorderEndPoint.X, ConditionBorderEndPoint.Y + startPoint.Y), new Point(Width - ConditionBorderRightMargin, ConditionBorderEndPoint.Y + startPoint.Y));
                graphics.DrawLine(blue, new Point(ConditionBorderStartPoint.X, ConditionBorderStartPoint.Y + startPoint.Y), new Point(ConditionBorderSeparateLevelLineStartPointItemTypePart.X, ConditionBorderSeparateLevelLineStartPointItemTypePart.Y + startPoint.Y));
                // The right edge is Width − 22, so the frame follows the panel width, and
                // ResizeRedraw repaints it when the panel is resized.
                graphics.DrawLine(blue, new Point(Width - ConditionBorderRightMargin, ConditionBorderStartPoint.Y + startPoint.Y), new Point(Width - ConditionBorderRightMargin, ConditionBorderSeparateLevelLineStartPointItemTypePart.Y + startPoint.Y));

                blue.Color = ConditionInnerLineColor;
                graphics.DrawLine(blue, new Point(ConditionBorderSeparateLevelLineStartPointMachinePart.X, ConditionBorderSeparateLevelLineStartPointMachinePart.Y + startPoint.Y), new Point(Width - ConditionBorderRightMargin, ConditionBorderSeparateLevelLineStartPointMachinePart.Y + startPoint.Y));

                using (SolidBrush brush = new SolidBrush(ConditionBorderTitleBackGroudColor))
                {
                    // The 30 px title band is filled after the lines are drawn, in the space
                    // between the top border and the machine separator, which lies exactly 30 px
                    // lower.
                    graphics.FillRectangle(brush, ConditionBorderStartPoint.X, ConditionBorderStartPoint.Y + startPoint.Y, Width - ConditionBorderRightMargin - ConditionBorderStartPoint.X, ConditionBorderTitleHeight);
                }

                graphics.SmoothingMode = SmoothingMode.HighQuality;
                graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
                graphics.PixelOffsetMode = PixelOffsetMode.HighSpeed;

                // The caption Y is the separator Y minus 20, which is 10 px below the top border.
                graphics.DrawString(ResManager.GetStrOrId("IDS_FILTER_CONDITION"), Font, Brushes.Black, new PointF(ConditionBorderSeparateLevelLineStartPointMachinePart.X, ConditionBorderSeparateLevelLineStartPointMachinePart.Y - ConditionBorderSeparateLevelLineSpaceHeight + startPoint.Y));
            }
        }

        /// <summary>
        /// Draws the full frame down to ConditionBorderEndPoint. It then draws light separators for
        /// the machine, item-type, state and mode sections, and the captions of the filter, state
        /// and blood-mode sections, each 20 px above its separator.
        /// </summary>
        private void DrawAllLines(Graphics graphics)
        {
            var startPoint = AutoScrollPosition;
            using (Pen blue = new Pen(ConditionOuterBorderColor, 2))
            {
                graphics.DrawLine(blue,
                    new Point(ConditionBorderStartPoint.X, ConditionBorderStartPoint.Y + startPoint.Y),
                    new Point(Width - ConditionBorderRightMargin, ConditionBorderStartPoint.Y + startPoint.Y));
                graphics.DrawLine(blue,
                    new Point(ConditionBorderEndPoint.X, ConditionBorderEndPoint.Y + startPoint.Y),
                    new Point(Width - ConditionBorderRightMargin, ConditionBorderEndPoint.Y + startPoint.Y));
                graphics.DrawLine(blue,
                    new Point(ConditionBorderStartPoint.X, ConditionBorderStartPoint.Y + startPoint.Y),
                    new Point(ConditionBorderStartPoint.X, ConditionBorderEndPoint.Y + startPoint.Y));
                graphics.DrawLine(blue,
                    new Point(Width - ConditionBorderRightMargin, ConditionBorderStartPoint.Y + startPoint.Y),
                    new Point(Width - ConditionBorderRightMargin, ConditionBorderEndPoint.Y + startPoint.Y));
                blue.Color = ConditionInnerLineColor;
                graphics.DrawLine(blue,
                    new Point(ConditionBorderSeparateLevelLineStartPointMachinePart.X,
                        ConditionBorderSeparateLevelLineStartPointMachinePart.Y + startPoint.Y),
                    new Point(Width - ConditionBorderRightMargin,
                        ConditionBorderSeparateLevelLineStartPointMachinePart.Y + startPoint.Y));

                // The item-type separator is drawn only when ReLayoutControls actually placed that
                // row in this pass.
                if (ShowConditionBorderSeparateLevelLineStartPointItemTypePart)
                {
                    graphics.DrawLine(blue,
                        new Point(ConditionBorderSeparateLevelLineStartPointItemTypePart.X,
                            ConditionBorderSeparateLevelLineStartPointItemTypePart.Y + startPoint.Y),
                        new Point(Width - ConditionBorderRightMargin,
                            ConditionBorderSeparateLevelLineStartPointItemTypePart.Y + startPoint.Y));
                }

                graphics.DrawLine(blue,
                    new Point(ConditionBorderSeparateLevelLineStartPointStatePart.X,
                        ConditionBorderSeparateLevelLineStartPointStatePart.Y + startPoint.Y),
                    new Point(Width - ConditionBorderRightMargin,
                        ConditionBorderSeparateLevelLineStartPointStatePart.Y + startPoint.Y));

                graphics.DrawLine(blue, new Point(ConditionBorderSeparateLevelLineStartPointModePart.X, ConditionBorderSeparateLevelLineStartPointModePart.Y + startPoint.Y), new Point(Width - ConditionBorderRightMargin, ConditionBorderSeparateLevelLineStartPointModePart.Y + startPoint.Y));

                using (SolidBrush brush = new SolidBrush(ConditionBorderTitleBackGroudColor))
                {
                    graphics.FillRectangle(brush, ConditionBorderStartPoint.X, ConditionBorderStartPoint.Y + startPoint.Y, Width - ConditionBorderRightMargin - ConditionBorderStartPoint.X, ConditionBorderTitleHeight);
                }

                graphics.SmoothingMode = SmoothingMode.HighQuality;
                graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
                graphics.PixelOffsetMode = PixelOffsetMode.HighSpeed;

                graphics.DrawString(ResManager.GetStrOrId("IDS_FILTER_CONDITION"), Font, Brushes.Black, new PointF(ConditionBorderSeparateLevelLineStartPointMachinePart.X, ConditionBorderSeparateLevelLineStartPointMachinePart.Y - ConditionBorderSeparateLevelLineSpaceHeight + startPoint.Y));
                graphics.DrawString(ResManager.GetStrOrId("IDS_TITLE_STATE"), Font, Brushes.Black, new PointF(ConditionBorderSeparateLevelLineStartPointStatePart.X, ConditionBorderSeparateLevelLineStartPointStatePart.Y - ConditionBorderSeparateLevelLineSpaceHeight + startPoint.Y));
                graphics.DrawString(ResManager.GetStrOrId("IDS_BLOODMODE"), Font, Brushes.Black, new PointF(ConditionBorderSeparateLevelLineStartPointModePart.X, ConditionBorderSeparateLevelLineStartPointModePart.Y - ConditionBorderSeparateLevelLineSpaceHeight + startPoint.Y));
            }
        }

        /// <summary>
        /// Handles the "+" button. It inserts an empty lower/upper pair where the button stands and
        /// moves the button to the next column. If the button has to wrap to a new row, every
        /// control, separator and border end below is pushed down one 45 px row.
        /// </summary>
        private void OnBtnClickAddRackRange(object sender, EventArgs e)
        {
            var ctrl = sender as CustomButton;
            if (ctrl == null)
            {
                return;
            }
            var preYPosition = ctrl.Location.Y;
            // The button's Tag is an int holding the next pair index, first set when the rack row
            // was built.
            var addRackRangeCtrlTotalNumIndex = (int)ctrl.Tag;
            try
            {
                SuspendLayout();
                // The lower box goes at the button's X and the upper box 80 px to the right (75 +
                // 5). Both start selected and visible. The returned point is the lower box's
                // location.
                var rackRangeCtrlStartPoint =
                    AddRackRangeControl(ctrl.Location.X, ctrl.Location.X + RackRangeTxbWidth + 5, ctrl.Location.Y, null,
                        addRackRangeCtrlTotalNumIndex, true);
                int nextRowXPosition = -1;
                int nextRowYPosition = -1;
                // The button wraps when one more column would pass the right edge. Example with
                // width 1260: a pair at X 1072 gives next X 1237, and 1237 + 155 > 1260, so the
                // button moves to X 247 one row lower.
                if (CheckOutOfBorder(rackRangeCtrlStartPoint.X + OneColumnWidth, BtnItemWidth))
                {
                    nextRowXPosition = btnItemBenchMark.Location.X;
                    nextRowYPosition = rackRangeCtrlStartPoint.Y + OneRowHeight;
                }
                else
                {
                    nextRowXPosition = rackRangeCtrlStartPoint.X + OneColumnWidth;
                    nextRowYPosition = rackRangeCtrlStartPoint.Y;
                }
                addRackRangeCtrlTotalNumIndex++;
                ctrl.Location = new Point(nextRowXPosition, nextRowYPosition);
                ctrl.IsSelected = false;
                // The incremented index means the next pair gets a new value. That value is what
                // pairs a lower box with its upper box in FindMatchLowerOrUpperTextBoxControl and
                // GetRackRangeCondition.
                ctrl.Tag = addRackRangeCtrlTotalNumIndex;
                //取消架号的全选状态
                var rackRangeLabel = Controls[GetControlName<FilterType>(FilterType.RackRangeCondition, FilterType.RackRangeCondition)] as MRLabel;
                var rackRangeLabelTag = (ControlContentTag)(rackRangeLabel.Tag);
                if (rackRangeLabelTag != null)
                {
                    rackRangeLabel.ForeColor = DefaultAllLabelFontColor;
                    rackRangeLabelTag.IsSelected = false;
                }

                // Without a wrap the height of the layout is unchanged, so nothing below needs to
                // move.
                if (ctrl.Location.Y == preYPosition)
                {
                    return;
                }

                //布局"添加"按键之下的标签和按键，并做相应的XY坐标调整
                foreach (Control item in Controls)
                {
                    // Only controls strictly below the old button row move. The new pair sits on
                    // that row, the "+" button has already been placed, and the reserved label is
                    // handled separately below.
                    if (item.Location.Y > preYPosition && !item.Name.Equals(this.ReservedLabelName)
                        && !item.Name.Equals(this.AddRackRangeButtonName))
                    {
                        item.Location = new Point(item.Location.X,
                            item.Location.Y + OneRowHeight);
                    }
                }
                // The painted separators and the border end move by the same 45 px as the shifted
                // controls, so the frame stays around them.
                ConditionBorderSeparateLevelLineStartPointItemTypePart.Y =
                    ConditionBorderSeparateLevelLineStartPointItemTypePart.Y + OneRowHeight;
                ConditionBorderSeparateLevelLineStartPointStatePart.Y =
                    ConditionBorderSeparateLevelLineStartPointStatePart.Y + OneRowHeight;
                ConditionBorderSeparateLevelLineStartPointModePart.Y =
                    ConditionBorderSeparateLevelLineStartPointModePart.Y + OneRowHeight;

                ConditionBorderEndPoint.Y = ConditionBorderEndPoint.Y + OneRowHeight;

                var reservedLable = Controls[ReservedLabelName] as Label;
                if (reservedLable != null)
                {
                    // The reserved label sits 2 px below the old border end, so it is moved unless
                    // it already lies below the new end.
                    if (reservedLable.Location.Y < ConditionBorderEndPoint.Y)
                    {
                        reservedLable.Location = new Point(
                            reservedLable.Location.X,
                            reservedLable.Location.Y + OneRowHeight);
                    }
                }
            }
            finally
            {
                // Invalidate repaints the moved lines. ResumeLayout and PerformLayout apply the
                // control moves made while layout was suspended.
                this.Invalidate();
                this.ResumeLayout();
                this.PerformLayout(null, null);
            }
        }
        #endregion
        #region 条件各行控件的布局函数定义

        //根据控件类型创建不同的初始界面
        private Dictionary<FilterType, List<Control>> CreateFilterTypeContrrolsDic(SampleTabSpecification specification)
        {
            // One entry per filter row. Controls are only created here, none is added to the
            // panel, and the titles come from resource strings.
            var conditionContent = new Dictionary<FilterType, List<Control>>();

            //创建报告类型过滤项
            conditionContent.Add(FilterType.ReportTypeCondition,
                CreateFilterControls(lblReportTypesConditionName,
                ResManager.GetStrOrId("IDS_REPORTTYPE"), FilterType.ReportTypeCondition, ReportTypeCollection));
            //创建上机仪器过滤项
            conditionContent.Add(FilterType.FilterMachineCondition, CreateFilterControls(
                lblFilterMachineConditionName, ResManager.GetStrOrId("IDS_SAMPLE_ANALYSIS_INSTRUMENT"),FilterType.FilterMachineCondition,GetMachineMap()));


            //创建架号过滤项
            var droppedRackRange =
                specification.RackInfo != null && specification.RackInfo.RackRanges != null
                    ? specification.RackInfo.RackRanges.ToList()
                    : new List<RackRange>();
            // The rack row's text boxes are built in advance from the source specification's
            // ranges, one pair per range.
            conditionContent.Add(FilterType.RackRangeCondition, CreateRackRangeFilterTypeControls(ResManager.GetStrOrId("IDS_SHELFNO"),
                FilterType.RackRangeCondition, droppedRackRange));
            //创建项目类型过滤项
            conditionContent.Add(FilterType.ItemTypeCondition, CreateFilterControls(
                lblItemTypeConditionName,ResManager.GetStrOrId("IDS_ITEMTYPE"),FilterType.ItemTypeCondition,ProjectTypeCollection));
            //创建复检类型过滤项
            conditionContent.Add(FilterType.ReexamStateCondition,
                CreateFilterControls(lblReexamStateConditionName,
                ResManager.GetStrOrId("IDS_REEXAM_MODE"),FilterType.ReexamStateCondition,
                ReexamStateCollection));
            //创建标本状态过滤项
            conditionContent.Add(FilterType.SampleStateCondition, CreateFilterControls(
                lblSampleStateConditionName, ResManager.GetStrOrId("IDS_SAMPLE_STATE"),
                FilterType.SampleStateCondition,
                SampleTabSampleStateCollection));
            //创建通讯状态过滤项
            conditionContent.Add(FilterType.CommunicationConditon, CreateFilterControls(
                lblCommunicationConditonName, ResManager.GetStrOrId("IDS_COMMUNATION_STATE"),
                FilterType.CommunicationConditon,
                TransmitStateCollection));
            //创建更多过滤项
            conditionContent.Add(FilterType.MoreCondition,
                CreateMoreFilterTypeControls(ResManager.GetStrOrId("IDS_MORE_CONDITION"),
                    FilterType.MoreCondition));
            //创建异常报警过滤项
            conditionContent.Add(FilterType.AbnormalAlertCondition, CreateFilterControls(
                lblAbnormalAlertConditionName, ResManager.GetStrOrId("IDS_TITLE_FLAG"),
                FilterType.AbnormalAlertCondition,
                AbnormalAlertTypeCollection));
            //创建时间距离过滤项
            conditionContent.Add(FilterType.TATCondition, CreateFilterControls(
                lblTATConditonName, ResManager.GetStrOrId("IDS_ALERT_SAMPLE_TAT_STATE"),
                FilterType.TATCondition,
                GetFilterStateCollection<SampleTabTATState>(
                    new List<SampleTabTATState>() { SampleTabTATState.None }, UIHelper.GetTATStateString)));
            //创建是否急诊过滤项
            conditionContent.Add(FilterType.EmergencyCondition, CreateFilterControls(
                lblEmergencyName, ResManager.GetStrOrId("IDS_ALERT_SAMPLE_URGENT_STATE"),
                FilterType.EmergencyCondition,
                GetFilterStateCollection<SampleTabEmergencyState>(
                    new List<SampleTabEmergencyState>() { SampleTabEmergencyState.None }, UIHelper.GetEmergencyStateString)));
            //创建血模状态过滤项
            conditionContent.Add(FilterType.BloodModeCondition, CreateFilterControls(
                lblBloodModeCondition, ResManager.GetStrOrId("IDS_TITLE_BLOOD_MODE"),
                FilterType.BloodModeCondition,
                BloodModeCollection));
            //创建进样模式过滤项
            conditionContent.Add(FilterType.SampleModeCondition, CreateFilterControls(
                lblSampleModeConditionName, ResManager.GetStrOrId("IDS_MODE_SAMPLING"),
                FilterType.SampleModeCondition,
                SampleModeCollection));

            // The analyze-mode buttons are built from the static analyzeModeCollection filled in
            // the constructor.
            conditionContent.Add(FilterType.AnalyzeModeCondition, CreateFilterControls(lblAnalyzeModeConditionName, ResManager.GetStrOrId("IDS_ANALYSIS_MODE"), FilterType.AnalyzeModeCondition, analyzeModeCollection));

            return conditionContent;
        }//生成标本过滤项的标签和按键

        /// <summary>
        /// Places one row's pre-built controls: the title label at startLayoutPos, the All label at
        /// X 172, and each button that passes IsShowCustomButton in 165 px columns from X 247,
        /// wrapping every 45 px. Returns X 18 and the Y of the last placed button, or the start Y
        /// if none was placed. Callers step 45 px down from that point for the next row.
        /// </summary>
        private Point LayoutFilterTypeCtrls(Point startLayoutPos, FilterType filterType, string lblFilterTypeName, bool isInitial, FilterConnditionShowContext filterTypeShowContext)
        {
            // A filter type without an entry places nothing and returns the start point unchanged.
            if (!filterTypeControlsDic.ContainsKey(filterType))
            {
                return startLayoutPos;
            }

            var conditionControls = filterTypeControlsDic[filterType];
            var oneRowItemIndex = 0;
            var addRowTotalCount = 0;
            var oneRowLastIndexPositionY = startLayoutPos.Y;
            var conditionCtrlCollection = new List<string>();
            foreach (Control item in conditionControls)
            {
                if (item is MRLabel && item.Name == lblFilterTypeName)
                {
                    item.Location = new Point(startLayoutPos.X, startLayoutPos.Y);
                    this.Controls.Add(item);
                }
                else if (item is MRLabel && item.Name == GetControlName<FilterType>(filterType, filterType))
                {
                    item.Location = new Point(lblAllBenchMark.Location.X, startLayoutPos.Y);
                    this.Controls.Add(item);
                }
                else if ((item is CustomButton) && IsShowCustomButton(filterType, item, isInitial, filterTypeShowContext))
                {
                    // CalculateItemControlStartPosition treats its first ref argument as the
                    // column index and its second as the rows wrapped so far. This method passes
                    // addRowTotalCount first, so that variable counts columns and is incremented
                    // after each button, while oneRowItemIndex accumulates wrapped rows.
                    var ctrlStartPos = CalculateItemControlStartPosition(ref addRowTotalCount, ref oneRowItemIndex, startLayoutPos.Y);
                    item.Location = new Point(ctrlStartPos.X, ctrlStartPos.Y);
                    this.Controls.Add(item);
                    oneRowLastIndexPositionY = item.Location.Y;
                    addRowTotalCount++;
                    conditionCtrlCollection.Add(item.Name);
                }
            }

            // The All label's tag is replaced with the names of the buttons actually placed.
            // SetAllLabel and ConditionOtherButtonRestore therefore only look at buttons on the
            // panel. This also resets the label to unselected.
            RefreshAllLabelTag(filterType, conditionCtrlCollection);
            return new Point(lblTabNameBenchMark.Location.X, oneRowLastIndexPositionY);
        }

        /// <summary>
        /// Only the control named GetControlName(filterType, filterType) receives the new tag, and
        /// its IsSelected starts false until SetAllLabel or a restore sets it.
        /// </summary>
        private void RefreshAllLabelTag(FilterType filterType, List<string> conditionCtrlCollection)
        {
            if (!filterTypeControlsDic.ContainsKey(filterType))
            {
                return;
            }
            var conditionControls = filterTypeControlsDic[filterType];

            foreach (Control item in conditionControls)
            {
                if (item is MRLabel && item.Name == GetControlName<FilterType>(filterType, filterType))
                {
                    item.Tag = new ControlContentTag(conditionCtrlCollection, false, filterType);
                }
            }
        }

        /// <summary>
        /// Chooses a visibility rule for each row. Machine, analyze-mode, blood-mode, sample-state,
        /// reexam and sample-mode buttons depend on the selected report types through service
        /// dictionaries. More dropdowns depend on them through moreConditionCtrlReportTypeMap.
        /// Every other row's buttons are always shown.
        /// </summary>
        private bool IsShowCustomButton(FilterType filterType, Control ctrl, bool isInitial,
            FilterConnditionShowContext filterTypeShowContext)
        {
            if (filterType == FilterType.FilterMachineCondition)  //这个要放在前面,就是把仪器相关的项目全部排除在外
            {
                return IsShowSpecificMachineCtrl(ctrl, isInitial, filterTypeShowContext);
            }

            if (filterType == FilterType.AnalyzeModeCondition)
            {
                return IsShowSpecificAnalyzeModeCtrl(ctrl, isInitial);
            }

            if (filterType == FilterType.BloodModeCondition)
            {
                return IsShowSpecificBloodModeCtrl(ctrl, isInitial);
            }

            if (filterType == FilterType.SampleStateCondition)
            {
                return IsShowSpecificSampleStateCtrl(ctrl, isInitial);
            }

            if (filterType == FilterType.ReexamStateCondition)
            {
                return IsShowSpecificReexamStateCtrl(ctrl, isInitial);
            }

            if (filterType == FilterType.SampleModeCondition)
            {
                return IsShowSpecificSampleModeCtrl(ctrl, isInitial);
            }

            if (filterType == FilterType.MoreCondition)
            {
                return IsShowSpecificMoreCtrl(ctrl, isInitial);
            }

            return true;
        }

        /// <summary>
        /// Lays out the rack row in the order its list was built. Title and All label come first,
        /// then the empty-rack button in the first column. Each lower box takes the next column
        /// with its upper box 80 px to its right. The "+" follows the last pair. Returns X 18 and
        /// the Y of the last item placed, normally the "+".
        /// </summary>
        private Point LayoutRackRangeFilterTypeCtrls(Point startLayoutPos, FilterType filterType)
        {
            //内部没有条件则退出不作布局处理同时返回对应点
            if (!filterTypeControlsDic.ContainsKey(filterType))
            {
                return startLayoutPos;
            }
            var conditionControls = filterTypeControlsDic[filterType];

            //按键所在行的布局初始化
            var oneRowItemIndex = 0;
            var addRowTotalCount = 0;
            var oneRowLastIndexControlStartPos = new Point(startLayoutPos.X, startLayoutPos.Y);
            foreach (Control item in conditionControls)
            {
                if (item is MRLabel && item.Name == RackRangeLableName)
                {
                    item.Location = new Point(startLayoutPos.X, startLayoutPos.Y);
                    this.Controls.Add(item);
                }
                else if (item is MRLabel && item.Name == GetControlName<FilterType>(filterType, filterType))
                {
                    item.Location = new Point(lblAllBenchMark.Location.X, startLayoutPos.Y);
                    this.Controls.Add(item);
                }
                else if (item is CustomButton && item.Name == BtnOpenRackRangeName)
                {
                    // The counters have the same roles as in LayoutFilterTypeCtrls:
                    // addRowTotalCount is the column, oneRowItemIndex is the number of wrapped
                    // rows.
                    var ctrlStartPos = CalculateItemControlStartPosition(ref addRowTotalCount, ref oneRowItemIndex, startLayoutPos.Y);
                    item.Location = new Point(ctrlStartPos.X, ctrlStartPos.Y);
                    this.Controls.Add(item);
                    addRowTotalCount++;
                }
                else
                {

                    // In this list only the rack text boxes carry a ControlContentTag holding
                    // ItemContent<RackRangeNumberType>. The "+" button's Tag is an int, so the
                    // as-cast gives null for it.
                    var tag = item.Tag as ControlContentTag;
                    if (tag != null)
                    {
                        var content = (ItemContent<RackRangeNumberType>)tag.Content;
                        var rackRangeCtrlType = content.ItemType;
                        if (rackRangeCtrlType == RackRangeNumberType.Lower)
                        {
                            oneRowLastIndexControlStartPos = CalculateItemControlStartPosition(ref addRowTotalCount, ref oneRowItemIndex, startLayoutPos.Y);
                            item.Location = new Point(oneRowLastIndexControlStartPos.X, oneRowLastIndexControlStartPos.Y);
                            this.Controls.Add(item);
                            addRowTotalCount++;
                        }

                        else if (rackRangeCtrlType == RackRangeNumberType.Upper)
                        {
                            // The upper box never takes a column of its own; it shares the lower
                            // box's slot. Two 75 px boxes and the 5 px gap fill the 155 px button
                            // width (75 + 5 + 75).
                            var ctrlStartPos = oneRowLastIndexControlStartPos.X + RackRangeTxbWidth + 5;
                            item.Location = new Point(ctrlStartPos, oneRowLastIndexControlStartPos.Y);
                            this.Controls.Add(item);
                        }
                    }
                    else if (item is CustomButton && item.Name == AddRackRangeButtonName)
                    {
                        // temp starts at 0 so the "+" is measured from the last pair's row, not
                        // from the row start. It moves to the following row only if its column
                        // would overflow.
                        var temp = 0;
                        var ctrlStartPos = CalculateItemControlStartPosition(ref addRowTotalCount, ref temp, oneRowLastIndexControlStartPos.Y);
                        item.Location = new Point(ctrlStartPos.X, ctrlStartPos.Y);
                        this.Controls.Add(item);
                        oneRowLastIndexControlStartPos = ctrlStartPos;
                    }
                }
            }
            return new Point(lblTabNameBenchMark.Location.X, oneRowLastIndexControlStartPos.Y);
        }

        /// <summary>
        /// The name box shows the localized text of SampleTabName, and
        /// GetCurrentSampleTabSpecification later compares against that text. The name fields are
        /// hidden for NotAllowed and Today tabs. The restore button is hidden only for NotAllowed
        /// tabs.
        /// </summary>
        private void InitStaticCtrls()
        {
            btnRestore.Text = ResManager.GetStrOrId("IDS_RESET");
            lblTabName.Text = ResManager.GetStrOrId("IDS_LIST_PAGE_TITLE");
            txbTabName.Text = ResManager.GetStrOrId(this.srcSampleTabSpecification.SampleTabName);
            var allowCustomizedLevel = GetTabAllowCustomizedLevel(srcSampleTabSpecification);
            var visible = allowCustomizedLevel == SampleTabAllowCustomizedLevel.NotAllowed ? false : true;
            lblTabName.Visible = visible && (srcSampleTabSpecification.CusSampleTabType != SampleTabType.Today);
            txbTabName.Visible = visible && (srcSampleTabSpecification.CusSampleTabType != SampleTabType.Today);
            btnRestore.Visible = visible;
        }

        /// <summary>
        /// Places the rows from top to bottom and records the geometry of the painted border. With
        /// isInitial true the report types come from the source specification; otherwise they come
        /// from the report-type buttons on the panel, which is why the report-type row is placed
        /// first. Rows are 45 px apart, and a new section adds the 30 px title and a 20 px gap.
        /// </summary>
        private void ReLayoutControls(SampleTabSpecification specification, bool isInitial)
        {
            // Analyzer and instrument report-type data are fetched before the NotAllowed check, so
            // these service calls run even for a tab that lays out nothing.
            var ivdInfos = GetCurIvdInfos();
            var instrumentReportTypes = ClientServiceOP.Instance.SampleManagerService.GetInstrumentReportTypes(ivdInfos.Select(n => n.InstrumentType).ToArray());

            FilterConnditionShowContext filterTypeShowContext = new FilterConnditionShowContext(ivdInfos, instrumentReportTypes);

            //不支持任何条件过滤的情况直接退出
            var allowCustomizedLevel = GetTabAllowCustomizedLevel(specification);
            var visible = allowCustomizedLevel == SampleTabAllowCustomizedLevel.NotAllowed ? false : true;
            if (visible == false)
            {
                return;
            }

            //布局页眉部分条件
            //布局页签名
            var sampleTabNameStartPoint = lblTabNameBenchMark.Location;
            // Worked positions with the designer layout: the tab-name benchmark at (18, 5) gives
            // boundary (18, 50) and border start (16, 61). The machine separator is at Y 91, and
            // the first row (report types if shown, otherwise machines) starts at Y 68 + 45 = 113.
            var boundaryLinePoint = new Point(sampleTabNameStartPoint.X,
                lblTabNameBenchMark.Location.Y + OneRowHeight);
            //布局条件tab中的条件按键
            ConditionBorderStartPoint = new Point(boundaryLinePoint.X - 2,
                boundaryLinePoint.Y + 11);

            //设置条件边框的开始和间隔线的起始点，同时计算出后右下角十字分割线的交点位置
            ConditionBorderSeparateLevelLineStartPointMachinePart = new Point(
                ConditionBorderStartPoint.X,
                ConditionBorderStartPoint.Y + ConditionBorderTitleHeight);

            //仪器过滤项之前横线的高度位置
            var startXLinePosition = lblTabName.Location.Y + ConditionBorderTitleHeight +
                                     ConditionBorderSeparateLevelLineSpaceHeight;
            //左上角标题开始坐标
            var conditionStartPosition = new Point(boundaryLinePoint.X,
                startXLinePosition);

            // The report-type row appears only when the HbA1c tab option is configured. Without it
            // no report-type button is ever on the panel, so every later relayout sees an empty
            // selection, and an empty selection shows every option.
            if (this.IsLayoutReportTypesCtrl())
            {
                conditionStartPosition = LayoutFilterTypeCtrls(new Point(boundaryLinePoint.X, conditionStartPosition.Y + OneRowHeight), FilterType.ReportTypeCondition, lblReportTypesConditionName, isInitial, filterTypeShowContext);
            }
            //布局上机仪器类型
            conditionStartPosition = LayoutFilterTypeCtrls(new Point(conditionStartPosition.X, conditionStartPosition.Y + OneRowHeight), FilterType.FilterMachineCondition, lblFilterMachineConditionName, isInitial, filterTypeShowContext);

            //布局架号
            conditionStartPosition = LayoutRackRangeFilterTypeCtrls(new Point(conditionStartPosition.X, conditionStartPosition.Y + OneRowHeight), FilterType.RackRangeCondition);

            // With AllAllowed the layout stops after the rack row. The item-type separator and the
            // border end then coincide 45 px below the last rack row, which is also where
            // DrawTodayTabBorderLines ends the side lines.
            var itemTypeAndResultPrintLineHeight = conditionStartPosition.Y + OneRowHeight;
            if (allowCustomizedLevel == SampleTabAllowCustomizedLevel.AllAllowed)
            {
                ConditionBorderSeparateLevelLineStartPointItemTypePart =
                    new Point(ConditionBorderStartPoint.X, itemTypeAndResultPrintLineHeight);
                ConditionBorderEndPoint =
                    new Point(ConditionBorderSeparateLevelLineStartPointItemTypePart.X,
                        ConditionBorderSeparateLevelLineStartPointItemTypePart.Y);
                AddReservedLabel(ConditionBorderEndPoint.Y + 2);
                return;
            }

            // Cleared first because a relayout after a report-type change may leave out the
            // item-type row.
            this.ShowConditionBorderSeparateLevelLineStartPointItemTypePart = false;

            //布局项目类型
            if (this.IsSelectedBloodRoutineReportType(isInitial))
            {
                // The item-type row is placed only when blood routine is among the report types or
                // none is selected. It starts after an extra 20 px gap below the rack row.
                conditionStartPosition = LayoutFilterTypeCtrls(new Point(conditionStartPosition.X,
                    conditionStartPosition.Y + ConditionBorderSeparateLevelLineSpaceHeight + OneRowHeight),
                    FilterType.ItemTypeCondition, lblItemTypeConditionName, isInitial, filterTypeShowContext);

                ConditionBorderSeparateLevelLineStartPointItemTypePart =
                    new Point(ConditionBorderStartPoint.X, itemTypeAndResultPrintLineHeight);

                this.ShowConditionBorderSeparateLevelLineStartPointItemTypePart = true;
            }

            //布局状态　文本摆放处理
            this.ConditionBorderSeparateLevelLineStartPointStatePart = new Point(
                ConditionBorderStartPoint.X,
                conditionStartPosition.Y + ConditionBorderTitleHeight + OneRowHeight);

            //布局复检状态
            conditionStartPosition = LayoutFilterTypeCtrls(new Point(conditionStartPosition.X, conditionStartPosition.Y + ConditionBorderTitleHeight + ConditionBorderSeparateLevelLineSpaceHeight + OneRowHeight), FilterType.ReexamStateCondition, lblReexamStateConditionName, isInitial, filterTypeShowContext);
            //布局已审核 
            conditionStartPosition = LayoutFilterTypeCtrls(new Point(conditionStartPosition.X, conditionStartPosition.Y + OneRowHeight), FilterType.SampleStateCondition, lblSampleStateConditionName, isInitial, filterTypeShowContext);
            //布局通讯状态
            conditionStartPosition = LayoutFilterTypeCtrls(new Point(conditionStartPosition.X, conditionStartPosition.Y + OneRowHeight), FilterType.CommunicationConditon, lblCommunicationConditonName, isInitial, filterTypeShowContext);

            //布局更多状态
            conditionStartPosition = LayoutFilterTypeCtrls(new Point(conditionStartPosition.X,
                conditionStartPosition.Y + OneRowHeight), FilterType.MoreCondition, lblMoreConditionName, isInitial, filterTypeShowContext);
            //布局异常状态
            if (this.IsSelectedBloodRoutineReportType(isInitial))
            {
                // The alert row follows the same blood-routine rule as the item-type row.
                conditionStartPosition = LayoutFilterTypeCtrls(new Point(conditionStartPosition.X, conditionStartPosition.Y + OneRowHeight), FilterType.AbnormalAlertCondition, lblAbnormalAlertConditionName, isInitial, filterTypeShowContext);
            }

            // IsConcernTAT applies the same test: blood routine selected, or no report type
            // selected.
            if (this.IsConcernTAT(isInitial))
            {
                //布局TAT状态
                conditionStartPosition = LayoutFilterTypeCtrls(new Point(conditionStartPosition.X, conditionStartPosition.Y + OneRowHeight), FilterType.TATCondition, lblTATConditonName, isInitial, filterTypeShowContext);
            }

            //布局是否急查
            conditionStartPosition = LayoutFilterTypeCtrls(new Point(conditionStartPosition.X, conditionStartPosition.Y + OneRowHeight), FilterType.EmergencyCondition, lblEmergencyName, isInitial, filterTypeShowContext);
            //布局血模状态 布局标题状态的值之后再开始布局
            ConditionBorderSeparateLevelLineStartPointModePart = new Point(
                ConditionBorderStartPoint.X,
                conditionStartPosition.Y + OneRowHeight + ConditionBorderTitleHeight);

            //布局血模状态按键之前的高度
            var startYPosition = (conditionStartPosition.Y + ConditionBorderTitleHeight +
                                  ConditionBorderSeparateLevelLineSpaceHeight + OneRowHeight);

            //布局血模状态
            conditionStartPosition = LayoutFilterTypeCtrls(new Point(conditionStartPosition.X, startYPosition), FilterType.BloodModeCondition, lblBloodModeCondition, isInitial, filterTypeShowContext);

            //布局进样模式
            conditionStartPosition = LayoutFilterTypeCtrls(new Point(conditionStartPosition.X, conditionStartPosition.Y + OneRowHeight), FilterType.SampleModeCondition, lblSampleModeConditionName, isInitial, filterTypeShowContext);

            //布局分析模式
            conditionStartPosition = LayoutFilterTypeCtrls(new Point(conditionStartPosition.X, conditionStartPosition.Y + OneRowHeight), FilterType.AnalyzeModeCondition, lblAnalyzeModeConditionName, isInitial, filterTypeShowContext);
            // The border bottom is one row below the last row placed. For example, an analyze-mode
            // row at Y 900 gives end Y 945 and a reserved label at Y 947.
            ConditionBorderEndPoint = new Point(conditionStartPosition.X,
                conditionStartPosition.Y + OneRowHeight);
            // AutoScroll sizes its scroll range from child controls, so this empty 50×7 label
            // keeps the painted bottom border reachable by scrolling.
            AddReservedLabel(ConditionBorderEndPoint.Y + 2);
        }

        /// <summary>
        /// 是否布局报告类型过滤项
        /// </summary>
        /// <returns></returns>
        private bool IsLayoutReportTypesCtrl()
        {
            // A missing SampleTabDisplayConfig is logged and hides the report-type row. Otherwise
            // the row appears only when OpenTabOptions contains "ShowHbA1cTab".
            var sampleTabDisplayCfg = ConfigProvider.ReadConfig<SampleTabDisplayConfig>();
            if (null == sampleTabDisplayCfg)
            {
                GenericLogger<TraceLogger>.RecordInfo("SampleTabViewModel.CheckAndUpdateHbA1cTabShow(): null == sampleTabDisplayCfg");
                return false;
            }
            return sampleTabDisplayCfg.OpenTabOptions.Contains(showHbA1cTabOption);
        }

        private bool IsSelectedBloodRoutineReportType(bool isInitial)
        {
            // An empty selection means no report-type restriction, so it counts as including blood
            // routine.
            var reportType = GetCurSelectedReportTypes(isInitial);
            return reportType.Contains(ReportType.BloodRoutine) || reportType.Count == 0;
        }

        private bool IsConcernTAT(bool isInitial)
        {
            // Same rule as IsSelectedBloodRoutineReportType; this one decides whether the TAT row
            // is placed.
            var reportType = GetCurSelectedReportTypes(isInitial);
            return reportType != null && (reportType.Contains(ReportType.BloodRoutine) || reportType.Count == 0);
        }

        private List<ReportType> GetCurSelectedReportTypes(bool isInitial)
        {
            // Returns an empty list, never null, when nothing is selected.
            ReportType[] reportTypes = null;
            if (isInitial)
            {
                reportTypes = this.srcSampleTabSpecification.ReportTypes != null ? this.srcSampleTabSpecification.ReportTypes : null;
            }
            else
            {
                // GetCondition reads the tags of the report-type buttons currently on the panel,
                // and returns null when none is selected.
                reportTypes = this.GetCondition<ReportType>(FilterType.ReportTypeCondition);
            }
            if (reportTypes != null)
            {
                return reportTypes.ToList();
            }
            return new List<ReportType>();
        }

        /// <summary>
        /// 根据"分析模式"按键的文本内容判断,当前"分析模式"按键是否显示在当前页签
        /// </summary>
        /// <param name="analyzeModeCtrl"></param>
        /// <param name="isInitial"></param>
        /// <returns></returns>
        private bool IsShowSpecificAnalyzeModeCtrl(Control analyzeModeCtrl, bool isInitial)
        {
            if (analyzeModeCtrl == null)
            {
                return false;
            }

            var curSelectedReportTypeTypes = this.GetCurSelectedReportTypes(isInitial);
            // Two service dictionaries are needed: one from mode to group, and one from report
            // type to the groups that report type supports. If either is missing the button is
            // hidden.
            var analyzeModeGroupDic = DictionaryServiceOP.AnalyzeModeToGroupDict;
            if (analyzeModeGroupDic == null)
            {
                return false;
            }
            var reportTypeAnalyzeModeGroupses = DictionaryServiceOP.ReportTypeAnalyzeModeGroupses;
            if (reportTypeAnalyzeModeGroupses == null)
            {
                return false;
            }
            // The button's tag content is the analyze-mode key string. Only modes that are still
            // keys of analyzeModeCollection can be shown.
            var controlTag = analyzeModeCtrl.Tag as ControlContentTag;            if (controlTag == null)            {                return false;            }
            var controlContent = (string)controlTag.Content;            if (!analyzeModeCollection.ContainsKey(controlContent))            {                return false;            }
            return IsShowAnalyzeModeCtrl(curSelectedReportTypeTypes, controlContent, analyzeModeGroupDic, reportTypeAnalyzeModeGroupses);
        }

        private bool IsShowAnalyzeModeCtrl(List<ReportType> curSelectedReportTypeTypes, string analyzeMode, Dictionary<string, AnalyzeModeGroup> analyzeModeGroupDic, Dictionary<ReportType, AnalyzeModeGroup[]> reportTypeAnalyzeModeGroupses)
        {            
            // A mode missing from the group dictionary is always hidden, even when no report type
            // is selected.
            if (curSelectedReportTypeTypes == null || string.IsNullOrEmpty(analyzeMode)
                || analyzeModeGroupDic == null || !analyzeModeGroupDic.ContainsKey(analyzeMode)
                || reportTypeAnalyzeModeGroupses == null)
            {
                return false;
            }
            // When nothing is selected every known mode is shown. Otherwise the mode is shown if
            // any selected report type lists its group. Example: with selection [BloodRoutine] and
            // a mode in group G, the button shows only if BloodRoutine's group array contains G.
            if (curSelectedReportTypeTypes.Count == 0)
            {
                return true;
            }
            bool result = false;
            foreach (var reportType in curSelectedReportTypeTypes)
            {
                if (reportTypeAnalyzeModeGroupses.ContainsKey(reportType) && reportTypeAnalyzeModeGroupses[reportType].Contains(analyzeModeGroupDic[analyzeMode]))
                {
                    result = true;
                    break;
                }
            }
            return result;
            
        }

        /// <summary>
        /// 根据"已审核"按键的文本内容判断,当前"已审核"按键是否显示在当前页签
        /// </summary>
        /// <param name="sampleStateCtrl"></param>
        /// <param name="isInitial"></param>
        /// <returns></returns>
        private bool IsShowSpecificSampleStateCtrl(Control sampleStateCtrl, bool isInitial)
        {
            if (sampleStateCtrl == null)
            {
                return false;
            }

            var curSelectedReportTypeTypes = GetCurSelectedReportTypes(isInitial);
            // Maps each sample state to the report types that support it. A null dictionary hides
            // every sample-state button.
            var smapleStateToSupportReportTypesDict = DictionaryServiceOP.SampleTabSampleStateReportTypeInfo;
            if (smapleStateToSupportReportTypesDict == null)
            {
                return false;
            }
            var controlTag = sampleStateCtrl.Tag as ControlContentTag;

            if (controlTag == null)
            {
                return false;
            }
            // The tag content is the enum value itself, as stored by CreateFilterControls for this
            // row.
            var controlContent = (SampleTabSampleState)controlTag.Content;
            if (!SampleTabSampleStateCollection.ContainsKey(controlContent))
            {
                return false;
            }
            return IsShowFilterTypeCtrl(curSelectedReportTypeTypes,
                controlContent,
                smapleStateToSupportReportTypesDict);
        }

        private bool IsShowSpecificReexamStateCtrl(Control reexamStateCtrl, bool isInitial)
        {
            // Same pattern as the sample-state check, using the reexam dictionary. The button is
            // hidden when the dictionary is missing, when its value is not in
            // ReexamStateCollection, or when no selected report type supports it; it is shown for
            // an empty selection.
            if (reexamStateCtrl == null)
            {
                return false;
            }

            var curSelectedReportTypeTypes = GetCurSelectedReportTypes(isInitial);
            var reexamStateToSupportReportTypesDict = DictionaryServiceOP.ReexamStateReportTypeInfo;
            if (reexamStateToSupportReportTypesDict == null)
            {
                return false;
            }
            var controlTag = reexamStateCtrl.Tag as ControlContentTag;

            if (controlTag == null)
            {
                return false;
            }
            var controlContent = (ReexamState)controlTag.Content;
            if (!ReexamStateCollection.ContainsKey(controlContent))
            {
                return false;
            }
            return IsShowFilterTypeCtrl(curSelectedReportTypeTypes,
                controlContent,
                reexamStateToSupportReportTypesDict);
        }

        /// <summary>
        /// 根据"上机仪器"按键的文本内容判断,当前"上机仪器"按键是否显示在当前页签
        /// </summary>
        /// <param name="instrumentTypeCtrl"></param>
        /// <param name="isInitial"></param>
        /// <returns></returns>
        private bool IsShowSpecificMachineCtrl(Control instrumentTypeCtrl, bool isInitial, FilterConnditionShowContext filterTypeShowContext)
        {
            // Machine buttons are tagged with an IVD serial number. The IVD is looked up in the
            // context gathered at the start of ReLayoutControls, and a serial that is no longer
            // reported hides the button.
            if (instrumentTypeCtrl == null || filterTypeShowContext == null || filterTypeShowContext.Ivds == null)
            {
                return false;
            }

            var curSelectedReportTypeTypes = GetCurSelectedReportTypes(isInitial);

            var controlTag = instrumentTypeCtrl.Tag as ControlContentTag;
            if (controlTag == null)
            {
                return false;
            }
            var controlContent = (string)controlTag.Content;
            var ivd = filterTypeShowContext.Ivds.FirstOrDefault(n => n.SerialNo.Equals(controlContent));
            if (ivd == null)
            {
                return false;
            }
            // Visibility is decided by the IVD's instrument type, not by its serial number.
            return IsShowInstrumentCtrl(curSelectedReportTypeTypes, ivd.InstrumentType, filterTypeShowContext);
        }

        /// <summary>
        /// 根据"更多"按键的文本内容判断,当前"更多"按键是否显示在当前页签
        /// </summary>
        /// <param name="moreCtrl"></param>
        /// <param name="isInitial"></param>
        /// <returns></returns>
        private bool IsShowSpecificMoreCtrl(Control moreCtrl, bool isInitial)
        {
            if (moreCtrl == null)
            {
                return false;
            }

            // More dropdowns are matched by control name against moreConditionCtrlReportTypeMap,
            // so a name not in the map is hidden.
            var curSelectedReportTypeTypes = this.GetCurSelectedReportTypes(isInitial);

            return IsShowFilterTypeCtrl(curSelectedReportTypeTypes, moreCtrl.Name,moreConditionCtrlReportTypeMap);
        }

        //根据最新收集的仪器类型和仪器集合确认仪器类型控件是否显示
        private bool IsShowInstrumentCtrl(List<ReportType> curSelectedReportTypeTypes, InstrumentType instrument, FilterConnditionShowContext filterTypeShowContext)
        {
            // An instrument type missing from InstrumentReportTypes is hidden even when no report
            // type is selected. Otherwise an empty selection shows it, and a non-empty selection
            // shows it if the instrument produces any of the selected types.
            if (curSelectedReportTypeTypes == null)
            {
                return false;
            }

            if (filterTypeShowContext.InstrumentReportTypes == null || !filterTypeShowContext.InstrumentReportTypes.ContainsKey(instrument))
            {
                return false;
            }

            if (curSelectedReportTypeTypes.Count == 0)
            {
                return true;
            }

            return curSelectedReportTypeTypes.Any(n => filterTypeShowContext.InstrumentReportTypes[instrument].Contains(n));
        }

        //根据最新的报告类型及需要相关的映射字典来判断是否显示
        private bool IsShowFilterTypeCtrl<T>(List<ReportType> curSelectedReportTypeTypes, T filterCondition, Dictionary<T, ReportType[]> filterConditionToSupportReportTypesDict)
        {
            // Generic form of the visibility rule. A value with no dictionary entry is hidden.
            // With an empty selection it is shown; otherwise it is shown when any selected report
            // type is in the value's list. Example: supported [BloodRoutine] with selection
            // [BloodRoutine, another type] is shown; selection [another type] alone is hidden.
            if (curSelectedReportTypeTypes == null || filterConditionToSupportReportTypesDict == null
                || !filterConditionToSupportReportTypesDict.ContainsKey(filterCondition))
            {
                return false;
            }

            if (curSelectedReportTypeTypes.Count == 0)
            {
                return true;
            }
            return curSelectedReportTypeTypes.Any(n => filterConditionToSupportReportTypesDict[filterCondition].Contains(n));
        }

        /// <summary>
        /// 根据"血模状态"按键的文本内容判断,当前"血模状态"按键是否显示在当前页签
        /// </summary>
        /// <param name="bloodModeCtrl"></param>
        /// <param name="isInitial"></param>
        /// <returns></returns>
        private bool IsShowSpecificBloodModeCtrl(Control bloodModeCtrl, bool isInitial)
        {
            if (bloodModeCtrl == null)
            {
                return false;
            }

            var curSelectedReportTypeTypes = this.GetCurSelectedReportTypes(isInitial);

            // The blood-mode dictionary lists the report types that support each mode. If it is
            // missing, every blood-mode button is hidden.
            var bloodModeToSupportReportTypesDict = DictionaryServiceOP.BloodModeToSupportReportTypesDict;
            if (bloodModeToSupportReportTypesDict == null)
            {
                return false;
            }
            var controlTag = bloodModeCtrl.Tag as ControlContentTag;

            if (controlTag == null)
            {
                return false;
            }
            // The tag content is the BloodMode value, and only values kept in BloodModeCollection,
            // which excludes None, can be shown.
            var controlContent = (BloodMode)controlTag.Content;
            if (!BloodModeCollection.ContainsKey(controlContent))
            {
                return false;
            }

            return IsShowFilterTypeCtrl(curSelectedReportTypeTypes, controlContent, bloodModeToSupportReportTypesDict);
        }

        /// <summary>
        /// 根据"进样模式"按键的文本内容判断,当前"进样模式"按键是否显示在当前页签
        /// </summary>
        /// <param name="sampleModeCtrl"></param>
        /// <param name="isInitial"></param>
        /// <returns></returns>
        private bool IsShowSpecificSampleModeCtrl(Control sampleModeCtrl, bool isInitial)
        {
            if (sampleModeCtrl == null)
            {
                return false;
            }

            var curSelectedReportTypeTypes = GetCurSelectedReportTypes(isInitial);

            // The sample-mode dictionary plays the same role for sampling modes. A missing
            // dictionary or a value outside SampleModeCollection hides the button.
            var sampleModeToSupportReportTypesDict = DictionaryServiceOP.SampleModeToSupportReportTypesDict;
            if (sampleModeToSupportReportTypesDict == null)
            {
                return false;
            }
            var controlTag = sampleModeCtrl.Tag as ControlContentTag;

            if (controlTag == null)
            {
                return false;
            }
            var controlContent = (SampleMode)controlTag.Content;
            if (!SampleModeCollection.ContainsKey(controlContent))
            {
                return false;
            }

            return IsShowFilterTypeCtrl(curSelectedReportTypeTypes, controlContent, sampleModeToSupportReportTypesDict);
        }

        /// <summary>
        /// 根据最新收集的报告类型和血模状态与支持的报告类型集合映射关系，确认血模状态控件是否显示
        /// </summary>
        /// <param name="curSelectedReportTypeTypes"></param>
        /// <param name="bloodMode"></param>
        /// <param name="bloodModeToSupportReportTypesDict"></param>
        /// <returns></returns>
        private bool IsShowBloodModeCtrl(List<ReportType> curSelectedReportTypeTypes, BloodMode bloodMode, Dictionary<BloodMode, ReportType[]> bloodModeToSupportReportTypesDict)
        {
            if (curSelectedReportTypeTypes == null || bloodModeToSupportReportTypesDict == null
                || !bloodModeToSupportReportTypesDict.ContainsKey(bloodMode))
            {
                return false;
            }

            if (curSelectedReportTypeTypes.Count == 0)
            {
                return true;
            }
            return curSelectedReportTypeTypes.Any(n => bloodModeToSupportReportTypesDict[bloodMode].Contains(n));
        }

        private SampleTabAllowCustomizedLevel GetTabAllowCustomizedLevel(SampleTabSpecification specification)
        {
            // A missing AllowCustomizedTabsInfos dictionary, or a tab type absent from it, counts
            // as NotAllowed. That level switches off layout, validation, and the name and restore
            // controls.
            var extraInfo = DictionaryServiceOP.AllowCustomizedTabsInfos;
            if (extraInfo == null)
            {
                return SampleTabAllowCustomizedLevel.NotAllowed;
            }
            if (!extraInfo.ContainsKey(specification.CusSampleTabType))
            {
                return SampleTabAllowCustomizedLevel.NotAllowed;
            }
            return extraInfo[specification.CusSampleTabType];
        }
        private Dictionary<string, string> GetMachineMap()
        {
            // Builds the machine-row options as IVD serial number to display name. The serial
            // itself is used when the name is empty. A serial already seen on an earlier analyzer
            // keeps its first name.
            var analyzers = ClientServiceOP.Instance.AnalyzerManagerService.GetAnalyzers();
            if (analyzers == null)
            {
                return new Dictionary<string, string>();
            }
            var map = new Dictionary<string, string>();

            //一台分析仪上可能包含多个IVD
            foreach (var analyzer in analyzers)
            {
                if (analyzer == null)
                {
                    continue;
                }

                foreach (var IVDInfo in analyzer.IVDs)
                {
                    if (!map.ContainsKey(IVDInfo.SerialNo))
                    {
                        map[IVDInfo.SerialNo] = string.IsNullOrEmpty(IVDInfo.Name) ? IVDInfo.SerialNo : IVDInfo.Name;
                    }
                }
            }
            return map;
        }
        private List<IVDInfo> GetCurIvdInfos()
        {
            // Collects each distinct non-null IVD of every analyzer. Duplicates are found with
            // List.Contains, which uses IVDInfo's Equals.
            var analyzers = ClientServiceOP.Instance.AnalyzerManagerService.GetAnalyzers();
            if (analyzers == null)
            {
                return new List<IVDInfo>();
            }

            List<IVDInfo> ivds = new List<IVDInfo>();

            //一台分析仪上可能包含多个IVD
            foreach (var analyzer in analyzers)
            {
                if (analyzer == null)
                {
                    continue;
                }

                foreach (var IVDInfo in analyzer.IVDs)
                {
                    if (IVDInfo != null && !ivds.Contains(IVDInfo))
                    {
                        ivds.Add(IVDInfo);
                    }
                }
            }
            return ivds;
        }
        #endregion

        #region 条件架号模块

        /// <summary>
        /// Creates a lower/upper text-box pair and adds it directly to the panel, not to
        /// filterTypeControlsDic. Both boxes accept whole numbers from 0 to 9999, carry the pair
        /// index as a string in their tags, start selected, and commit their value on LostFocus.
        /// With a null rackRange both boxes start empty.
        /// </summary>
        private Point AddRackRangeControl(int rackRangeCtrlLowX, int rackRangeCtrlUpX,
            int rackRangeCtrlYPoint, RackRange rackRange, int rackRangeTotalNumIndex, bool visible)
        {
            var mrtxtLowCtrl = new MRTextBox
            {
                Text = (null != rackRange && rackRange.StartRange.HasValue) ? rackRange.StartRange.ToString() : string.Empty,
                Size = new Size(RackRangeTxbWidth, RackRangeTxbHeight),
                Location = new Point(rackRangeCtrlLowX, rackRangeCtrlYPoint),
                BackColor = this.SelectedBtnBackColor
            };
            mrtxtLowCtrl.AdvancedProperty.DecimalDigits = 0;
            mrtxtLowCtrl.AdvancedProperty.InputType = InputControl.DigitalOnly;
            mrtxtLowCtrl.AdvancedProperty.Maxvalue = 9999;
            mrtxtLowCtrl.AdvancedProperty.Minvalue = 0;
            mrtxtLowCtrl.LostFocus += this.OnTxtBoxLostFocus;
            mrtxtLowCtrl.Tag = new ControlContentTag(new ItemContent<RackRangeNumberType>(RackRangeNumberType.Lower,
                rackRangeTotalNumIndex.ToString()), true, FilterType.RackRangeCondition);
            mrtxtLowCtrl.Visible = visible;
            this.Controls.Add(mrtxtLowCtrl);
            // The new lower box gets focus so the user can type straight away. When focus later
            // leaves it, OnTxtBoxLostFocus runs.
            mrtxtLowCtrl.Focus();

            //生成架号范围上限输入框
            var txtUpCtrl = new MRTextBox
            {
                Text = (null != rackRange && rackRange.EndRange.HasValue) ? rackRange.EndRange.ToString() : string.Empty,
                Size = new Size(RackRangeTxbWidth, RackRangeTxbHeight),
                Location = new Point(rackRangeCtrlUpX, rackRangeCtrlYPoint),
                BackColor = this.SelectedBtnBackColor
            };

            txtUpCtrl.AdvancedProperty.DecimalDigits = 0;
            txtUpCtrl.AdvancedProperty.InputType = InputControl.DigitalOnly;
            txtUpCtrl.AdvancedProperty.Maxvalue = 9999;
            txtUpCtrl.AdvancedProperty.Minvalue = 0;
            txtUpCtrl.LostFocus += this.OnTxtBoxLostFocus;
            txtUpCtrl.Tag = new ControlContentTag(new ItemContent<RackRangeNumberType>(RackRangeNumberType.Upper,
                rackRangeTotalNumIndex.ToString()), true, FilterType.RackRangeCondition);
            txtUpCtrl.Visible = visible;
            this.Controls.Add(txtUpCtrl);

            return mrtxtLowCtrl.Location;
        }

        /// <summary>
        /// Draws a 5 px dash between the two boxes of each pair, at the lower box's mid-height.
        /// Example: a box at Y 200 with height 28 has Bottom 228, so the dash is at Y 214 from X +
        /// 75 to X + 80, the gap before the upper box.
        /// </summary>
        private void DrawRackRangeLine(Graphics graphics)
        {
            foreach (var control in this.Controls)
            {
                var tb = control as MRTextBox;
                if (tb != null)
                {
                    var tag = tb.Tag as ControlContentTag;
                    if (tag != null && tag.FilterCondition == FilterType.RackRangeCondition)
                    {
                        var item = (ItemContent<RackRangeNumberType>)tag.Content;
                        var rackRangeCtrlType = item.ItemType;
                        if (rackRangeCtrlType == RackRangeNumberType.Lower)
                        {
                            var startX = tb.Location.X + RackRangeTxbWidth;
                            // Control locations already include the scroll offset, so unlike the
                            // border lines no AutoScrollPosition is added here.
                            var startY = (tb.Location.Y + tb.Bottom) / 2;
                            var endX = startX + RackRangeLine;
                            var endY = startY;
                            using (var blackPen = new Pen(Color.Black, 1))
                            {
                                graphics.DrawLine(blackPen, new Point(startX, startY), new Point(endX, endY));
                            }
                        }
                    }
                }
            }
        }

        private void OnTxtBoxLostFocus(object sender, EventArgs e)
        {
            // Removing a focused box during a relayout raises LostFocus; the flag set by
            // ClearOldLayoutCtrls makes this handler do nothing then.
            if (isClearingLayoutControl)
            {
                return;
            }

            var ctrl = sender as MRTextBox;
            if (ctrl == null)
            {
                return;
            }
            var temp = 0;
            // Normalises the text. Example: " 007 " becomes "7", and text that does not parse as
            // an int is cleared.
            if (int.TryParse(ctrl.Text.Trim(), out temp))
            {
                ctrl.Text = temp.ToString();
            }
            else
            {
                ctrl.Text = string.Empty;
            }
            // The casts expect the sender to be a rack box tagged by AddRackRangeControl or
            // CreateRackRangeControl.
            var ctrlTag = (ControlContentTag)ctrl.Tag;
            var content = (ItemContent<RackRangeNumberType>)ctrlTag.Content;
            var rackRangeTotalIndex = content.Item;

            var rackRangeCtrlType = content.ItemType;
            var rackRangeCtrlMatchPattern = rackRangeCtrlType == RackRangeNumberType.Lower ?
                RackRangeNumberType.Upper : RackRangeNumberType.Lower;
            var matchPairTxtBox = FindMatchLowerOrUpperTextBoxControl(rackRangeTotalIndex,
                rackRangeCtrlMatchPattern);
            if (matchPairTxtBox == null)
            {
                return;
            }

            // When focus moves from one box of a pair to the other, the handler stops here. The
            // pair is committed only once focus goes somewhere else.
            if (ctrl.Focused || matchPairTxtBox.Focused)
            {
                return;
            }

            //显示这俩个按钮选中状态
            ctrl.BackColor = SelectedBtnBackColor;
            ctrlTag.IsSelected = true;
            var matchTag = (ControlContentTag)matchPairTxtBox.Tag;
            matchPairTxtBox.BackColor = SelectedBtnBackColor;
            matchTag.IsSelected = true;

            SetAllLabelOfRackRange();
        }

        private void SetAllLabelOfRackRange()
        {
            // The rack All label is selected only when no rack text box is selected and the
            // empty-rack button is not. Every rack box is created selected, so any box on the
            // panel keeps the label unselected.
            var isAllContentSelected = false;
            foreach (var control in this.Controls)
            {
                var tb = control as MRTextBox;
                if (tb != null)
                {
                    var tag = tb.Tag as ControlContentTag;
                    if (tag != null && tag.FilterCondition == FilterType.RackRangeCondition)
                    {
                        isAllContentSelected = isAllContentSelected | tag.IsSelected;
                    }
                }
            }

            var btnOpenRackRangeCtrl = Controls[BtnOpenRackRangeName] as CustomButton;
            if (btnOpenRackRangeCtrl == null)
            {
                return;
            }
            var btnOpenRackRangeCtrlTag = btnOpenRackRangeCtrl.Tag as ControlContentTag;
            if (btnOpenRackRangeCtrlTag == null)
            {
                return;
            }
            var rackRangeAllStateCtrl = Controls[GetControlName<FilterType>(FilterType.RackRangeCondition, FilterType.RackRangeCondition)] as MRLabel;
            if (rackRangeAllStateCtrl == null)
            {
                return;
            }
            var rackRangeAllStateCtrlTag = (ControlContentTag)rackRangeAllStateCtrl.Tag;
            if (isAllContentSelected || btnOpenRackRangeCtrlTag.IsSelected)
            {
                rackRangeAllStateCtrl.ForeColor = this.DefaultAllLabelFontColor;
                rackRangeAllStateCtrlTag.IsSelected = false;
            }
            else
            {
                rackRangeAllStateCtrl.ForeColor = SelectedBtnBorderColor;
                rackRangeAllStateCtrlTag.IsSelected = true;
            }
        }

        private MRTextBox FindMatchLowerOrUpperTextBoxControl(string txtBoxPairIndentifier,
            RackRangeNumberType rackRangeNumberType)
        {
            // Returns the first rack box with the given pair index and lower/upper kind. An empty
            // index matches a box of any pair.
            foreach (var control in Controls)
            {
                var tb = control as MRTextBox;
                if (tb == null)
                {
                    continue;
                }
                var tag = tb.Tag as ControlContentTag;

                if (tag == null || tag.FilterCondition != FilterType.RackRangeCondition)
                {
                    continue;
                }

                var item = tag.Content as ItemContent<RackRangeNumberType>;
                if ((null == item)
                    || !string.IsNullOrEmpty(txtBoxPairIndentifier) && item.Item != txtBoxPairIndentifier
                    || item.ItemType != rackRangeNumberType)
                {
                    continue;
                }
                return tb;
            }
            return null;
        }
        #endregion
        #region 点击按键执行的事件函数

        private Point AddButtom(string text, string btnName, Point startPosition, EventHandler func)
        {
            // Adds a 130×35 flat MRButton anchored top-right with func as its click handler. The
            // returned point is the given start, unchanged.
            var btn = new MRButton()
            {
                Text = text,
                Anchor = (AnchorStyles.Top | AnchorStyles.Right),
                TextAlign = ContentAlignment.MiddleCenter,
                Location = new Point(startPosition.X, startPosition.Y),
                Size = new System.Drawing.Size(130, 35),
                Image = null
            };
            btn.FlatAppearance.BorderSize = 0;
            btn.BackgroundImageLayout = ImageLayout.Center;
            btn.FlatAppearance.CheckedBackColor = Color.Transparent;
            btn.FlatStyle = FlatStyle.Flat;
            btn.Name = btnName;
            btn.UseVisualStyleBackColor = true;

            btn.Click += func;
            Controls.Add(btn);
            return startPosition;
        }

        private void AddComboBox<T>(Dictionary<T, string> items, string defWarterText, Point comboBoxPosition, string cbxName, List<string> sameConditionControlNameCollection, bool visible)
        {
            // Same dropdown setup as CreateComboBox, except that the control is placed at the
            // given point with the given visibility and added to the panel at once. Its name is
            // appended to the caller's list for the All label.
            var cbxContr = new CustomButton
            {
                Name = cbxName,
                Size = new Size(BtnItemWidth, BtnItemHeight),
                Location = new Point(comboBoxPosition.X, comboBoxPosition.Y)
            };
            var dataCollection = new List<CustomButton.CustomButtonDropDownItem>();
            foreach (var pair in items)
            {
                dataCollection.Add(new CustomButton.CustomButtonDropDownItem(pair.Key, pair.Value));
            }
            cbxContr.IsDropDownStayle = true;
            cbxContr.DropDownDefText = defWarterText;
            cbxContr.Visible = visible;
            cbxContr.DropDownItemSelected += OnDropDownItemSelected;

            cbxContr.Tag = dataCollection;
            this.Controls.Add(cbxContr);
            sameConditionControlNameCollection.Add(cbxContr.Name);
        }

        private void OnDropDownItemSelected(object sender, EventArgs e)
        {
            // Any dropdown selection recomputes the More row's All label.
            this.UpdateMoreLableButtonState();
        }
        #endregion
        #region 键件创建函数
        private Point AddReservedLabel(int currentRowYPosition)
        {
            // An empty spacer label at X 18. ClearOldLayoutCtrls removes it with the other
            // laid-out controls, and OnBtnClickAddRackRange finds it by name to move it.
            var reservedLable = new MRLabel { Name = ReservedLabelName, Text = string.Empty, Size = new Size(50, 7), Location = new Point(lblTabNameBenchMark.Location.X, currentRowYPosition), Visible = true };
            this.Controls.Add(reservedLable);
            return reservedLable.Location;
        }

        private Point AddLabelAll(FilterType filterType, int currentRowFirstLabelYPosition, bool visible)
        {
            // Creates the All label, places it at X 172 and adds it in one step, unlike
            // CreateAllLabel, whose label is placed later. The caller sets the tag.
            var lblContr = new MRLabel { Name = GetControlName<FilterType>(filterType, filterType), Text = ResManager.GetStrOrId("IDS_SET_ALL"), Size = new Size(73, 20) };
            lblContr.Click += OnLabelClickAllContent;

            lblContr.Location = new Point(lblAllBenchMark.Location.X, currentRowFirstLabelYPosition);
            lblContr.Visible = visible;
            this.Controls.Add(lblContr);
            return lblContr.Location;
        }

        private string GetControlName<T>(T type, FilterType filter)
        {
            //类型枚举名+选项枚举值枚举名，这样保证不会出现重名名字
            var optionType = type.GetType();
            return filter.ToString() + "." + optionType.Name + "." + type.ToString();
        }

        private Point LayoutRackRange(string conditionName, FilterType filterType, List<RackRange> item, Point lastRowFirstControlStartPosition, bool visible)
        {
            // Builds and places a rack row in one pass. The title goes one row below the given
            // start, followed by the All label. The empty-rack button takes the first slot, each
            // range gets a pair, and the "+" is tagged with the pair count. Returns X 18 and the
            // "+" row's Y.
            var boundaryPoint = new Point();
            //架号range编号自动增长id
            var rackRangeTotalNumIndex = 0;
            var lblContr = new MRLabel
            {
                Text = conditionName,
                Name = RackRangeLableName,
                Size = new Size(160, 20),
                Location =
                    new Point(lastRowFirstControlStartPosition.X,
                        lastRowFirstControlStartPosition.Y + OneRowHeight),
                Visible = visible
            };
            this.Controls.Add(lblContr);
            //添加"全部"label
            var lblAllConditionstartPosition = this.AddLabelAll(filterType, lblContr.Location.Y, visible);

            boundaryPoint = new Point(lblTabNameBenchMark.Location.X + OneColumnWidth, lblAllConditionstartPosition.Y);
            var oneRowItemIndex = 0;
            var addRowTotalCount = 0;

            // Loops Count + 1 times because slot 0 is the empty-rack button; slot i holds range i
            // − 1 with pair index i − 1.
            for (int addRackRangeIndex = 0; addRackRangeIndex < item.Count + 1; addRackRangeIndex++)
            {

                var connectPagePos = CalculateItemControlStartPosition(ref addRowTotalCount, ref oneRowItemIndex, lblContr.Location.Y);
                var rackRangeBtnItemWidth = connectPagePos.X + RackRangeTxbWidth + 5;

                //显示空架的按键
                if (addRackRangeIndex == 0)
                {
                    var openRackBtn = new CustomButton
                    {
                        Text = ResManager.GetStrOrId("IDS_EMPTY_RACK"),
                        Tag = new ControlContentTag(this.BtnOpenRackRangeName, false, filterType),
                        Name = this.BtnOpenRackRangeName,
                        Location = new Point(connectPagePos.X, connectPagePos.Y),
                        Size = new Size(BtnItemWidth, BtnItemHeight),
                        Visible= visible
                    };
                    openRackBtn.Click += this.OnButtonItemClicked;
                    Controls.Add(openRackBtn);
                }
                else
                {
                    //显示架号长隔中的按键
                    boundaryPoint = AddRackRangeControl(connectPagePos.X, rackRangeBtnItemWidth,
                        connectPagePos.Y, item[addRackRangeIndex - 1], rackRangeTotalNumIndex, visible);
                    rackRangeTotalNumIndex++;
                }
                addRowTotalCount++;
            }
            var emptyTag = 0;
            // emptyTag starts at 0 so the "+" is measured from the last pair's row
            // (boundaryPoint). With no ranges it is measured from the All label's row.
            var addRackRangeBtnPosition = CalculateItemControlStartPosition(ref addRowTotalCount, ref emptyTag, boundaryPoint.Y);

            var addrackRangeBtn = new CustomButton
            {
                Text = "+",
                Name = AddRackRangeButtonName,
                Size = new Size(35, 35),
                Location = new Point(addRackRangeBtnPosition.X, addRackRangeBtnPosition.Y),
                Tag = rackRangeTotalNumIndex,
                Visible = visible
            };
            addrackRangeBtn.Click += OnBtnClickAddRackRange;
            Controls.Add(addrackRangeBtn);

            var conditionLabel = Controls[GetControlName<FilterType>(filterType, filterType)] as MRLabel;
            // The rack All label's tag content is null, not a list of names.
            conditionLabel.Tag = new ControlContentTag(null, false, filterType);
            return new Point(lblTabNameBenchMark.Location.X,
                addrackRangeBtn.Location.Y);
        }
        private bool CheckOutOfBorder(int startXPosition, int controlLength)
        {
            // True when a control starting at startXPosition would end past Width. Example: 1237 +
            // 155 = 1392 > 1260.
            if (startXPosition + controlLength > this.Width)
            {
                return true;
            }
            return false;
        }
        private Point CalculateItemControlStartPosition(ref int oneRowItemIndex, ref int addRowTotalCount, int currentRowYPosition)
        {
            // Computes the next slot in a wrapping grid of 165 px columns from X 247 and 45 px
            // rows. On overflow the column index resets to 0 and one row is added; the caller
            // advances the column after placing. With width 1260, columns 0 to 5 (X 247 to 1072)
            // fit, so the seventh item lands at X 247 one row lower.
            var controlX = -1;
            var controlY = -1;

            var curItemStartX = btnItemBenchMark.Location.X + OneColumnWidth * oneRowItemIndex;

            //因为一行的控件个数不固定，采用先计算在该位置开始的控件是否会超过屏幕的位置，如果超过则该应该是下一行的起点
            if (CheckOutOfBorder(curItemStartX, BtnItemWidth))
            {
                oneRowItemIndex = 0;
                addRowTotalCount += 1;
                controlX = btnItemBenchMark.Location.X;
            }
            else
            {
                controlX = curItemStartX;
            }
            // Y is counted from the row's base Y plus all wrapped rows, not from the previous
            // item.
            controlY = currentRowYPosition + OneRowHeight * addRowTotalCount;
            return new Point(controlX, controlY);
        }

        private Point LayoutOneRow<T>(string conditionName, FilterType filterType, Dictionary<T, string> item, Point lastRowFirstControlStartPosition, bool visible)
        {
            // Builds, places and adds one button row at once. The title goes one row below the
            // given start, then the All label, then one button per dictionary entry in order, and
            // the All-label tag lists the button names. Returns X 18 and the last button's Y.
            var lblContr = new MRLabel { Text = conditionName, Size = new Size(160, 20) };

            lblContr.Location = new Point(lastRowFirstControlStartPosition.X, lastRowFirstControlStartPosition.Y + OneRowHeight);
            lblContr.Visible = visible;
            this.Controls.Add(lblContr);


            //添加"全部"label
            var lastRowFirstControlPosition = this.AddLabelAll(filterType, lblContr.Location.Y, visible);
            var conditionCtrlCollection = new List<string>();
            var oneRowLastIndexPositionY = lastRowFirstControlPosition.Y;
            var oneRowItemIndex = 0;
            var addRowTotalCount = 0;
            for (int index = 0; index < item.Count; index++)
            {

                //计算按键开始的XY坐标
                var itemControlStartPos = CalculateItemControlStartPosition(ref addRowTotalCount, ref oneRowItemIndex, lblContr.Location.Y);

                // Keys and Values are enumerated in matching order, so index i pairs a key with
                // its label. Both lists are rebuilt on every pass.
                var btn = new CustomButton
                {
                    Location = new Point(itemControlStartPos.X, itemControlStartPos.Y),
                    Size = new System.Drawing.Size(BtnItemWidth, BtnItemHeight),
                    Text = item.Values.ToList()[index],
                    Tag = new ControlContentTag(item.Keys.ToList()[index], false, filterType),
                    Name = GetControlName<T>(item.Keys.ToList()[index], filterType),
                    Visible = visible
                };

                btn.Click += this.OnButtonItemClicked;
                {
                    oneRowLastIndexPositionY = btn.Location.Y;
                    this.Controls.Add(btn);

                    conditionCtrlCollection.Add(btn.Name);
                    addRowTotalCount++;
                }
            }

            var runConditionLabel = Controls[GetControlName<FilterType>(filterType, filterType)] as MRLabel;
            runConditionLabel.Tag = new ControlContentTag(conditionCtrlCollection, false, filterType);

            //返回本行的起点位置
            return new Point(lblTabNameBenchMark.Location.X, oneRowLastIndexPositionY);
        }

        private List<Control> CreateFilterControls<T>(string conditionName, string conditionText, FilterType filterType, Dictionary<T, string> item)
        {
            // Creates a row's controls without placing them: a title label, an All label, then one
            // button per entry, named by GetControlName and tagged unselected with its key. The
            // list order is the order in which LayoutFilterTypeCtrls walks them.
            var createFilterControlsCollection = new List<Control>();
            var labelCtrl = new MRLabel
            {
                Name = conditionName,
                Text = conditionText,
                Size = new System.Drawing.Size(157, 20)
            };

            createFilterControlsCollection.Add(labelCtrl);
            //添加过滤状态Label之后还要添加条件全部选中的"全部"label
            var allCtrl = CreateAllLabel(filterType);
            createFilterControlsCollection.Add(allCtrl);

            //创建条件按键值
            var conditionCtrlCollection = new List<string>();
            for (var i = 0; i < item.Count; i++)
            {
                var btn = new CustomButton
                {
                    Size = new System.Drawing.Size(BtnItemWidth, BtnItemHeight),
                    Text = item.Values.ToList()[i],
                    Tag = new ControlContentTag(item.Keys.ToList()[i], false, filterType),
                    Name = GetControlName<T>(item.Keys.ToList()[i], filterType)
                };

                btn.Click += this.OnButtonItemClicked;
                {
                    createFilterControlsCollection.Add(btn);
                    conditionCtrlCollection.Add(btn.Name);
                }
            }

            //把该"类型"下的按键名称集合存在"全部"Label的Tag属性值中，方便该类型下存在全部选中时，统一处理
            allCtrl.Tag = new ControlContentTag(conditionCtrlCollection, false, filterType);
            return createFilterControlsCollection;
        }

        private MRLabel CreateAllLabel(FilterType filterType)
        {
            // Named from the filter type, so any code can find a row's All label with
            // GetControlName(filterType, filterType). Clicks go to OnLabelClickAllContent, and the
            // caller sets the tag.
            var allLabelControl = new MRLabel
            {
                Name = GetControlName<FilterType>(filterType, filterType),
                Text = ResManager.GetStrOrId("IDS_SET_ALL"),
                Size = new System.Drawing.Size(73, 20)
            };

            allLabelControl.Click += this.OnLabelClickAllContent;
            return allLabelControl;
        }

        private List<Control> CreateRackRangeControl(RackRange rackRange, int rackRangeTotalNumIndex)
        {
            // Builds an unplaced pair for a stored range, like AddRackRangeControl but without
            // location, focus, visibility or adding it to the panel. A null range gives no boxes,
            // though the caller still uses up an index for it.
            var rackRangeCtrlList = new List<Control>();
            if (null == rackRange)
            {
                return rackRangeCtrlList;
            }

            //生成架号下限输入框
            var txtLowCtrl = new MRTextBox
            {
                Text = rackRange.StartRange.HasValue ? rackRange.StartRange.ToString() : string.Empty,
                Size = new Size(RackRangeTxbWidth, RackRangeTxbHeight),
                BackColor = SelectedBtnBackColor

            };
            txtLowCtrl.AdvancedProperty.DecimalDigits = 0;
            txtLowCtrl.AdvancedProperty.InputType = InputControl.DigitalOnly;
            txtLowCtrl.AdvancedProperty.Maxvalue = 9999;
            txtLowCtrl.AdvancedProperty.Minvalue = 0;
            txtLowCtrl.LostFocus += this.OnTxtBoxLostFocus;
            txtLowCtrl.Tag = new ControlContentTag(new ItemContent<RackRangeNumberType>(RackRangeNumberType.Lower, rackRangeTotalNumIndex.ToString()), true, FilterType.RackRangeCondition);
            rackRangeCtrlList.Add(txtLowCtrl);

            //生成架号范围上限输入框
            var txtUpCtrl = new MRTextBox
            {
                Text = rackRange.EndRange.HasValue ? rackRange.EndRange.ToString() : string.Empty,
                Size = new Size(RackRangeTxbWidth, RackRangeTxbHeight),
                BackColor = SelectedBtnBackColor
            };
            txtUpCtrl.AdvancedProperty.DecimalDigits = 0;
            txtUpCtrl.AdvancedProperty.InputType = InputControl.DigitalOnly;
            txtUpCtrl.AdvancedProperty.Maxvalue = 9999;
            txtUpCtrl.AdvancedProperty.Minvalue = 0;
            txtUpCtrl.LostFocus += this.OnTxtBoxLostFocus;
            txtUpCtrl.Tag = new ControlContentTag(new ItemContent<RackRangeNumberType>(RackRangeNumberType.Upper, rackRangeTotalNumIndex.ToString()), true, FilterType.RackRangeCondition);
            rackRangeCtrlList.Add(txtUpCtrl);
            return rackRangeCtrlList;
        }
        private List<Control> CreateRackRangeFilterTypeControls(string conditionName, FilterType filterType, List<RackRange> item)
        {
            // The list order is title, All label, empty-rack button, pairs, then "+".
            // LayoutRackRangeFilterTypeCtrls depends on this order, because it places each upper
            // box from the last lower box it met.
            var createSpecialAreaControlCollection = new List<Control>();

            //生成架号标签
            var rackRangeLableCtrl = new MRLabel
            {
                Text = conditionName,
                Name = RackRangeLableName,
                Size = new Size(157, 20)
            };
            createSpecialAreaControlCollection.Add(rackRangeLableCtrl);

            //添加过滤状态Label之后还要添加条件全部选中的"全部"label
            var allCtrl = CreateAllLabel(filterType);
            createSpecialAreaControlCollection.Add(allCtrl);

            //点击按键添加空架相关按键
            var emptyRackCtrl = new CustomButton
            {
                Text = ResManager.GetStrOrId("IDS_EMPTY_RACK"),
                Tag = new ControlContentTag(this.BtnOpenRackRangeName, false, filterType),
                Name = this.BtnOpenRackRangeName,
                Size = new Size(BtnItemWidth, BtnItemHeight)
            };

            emptyRackCtrl.Click += this.OnButtonItemClicked;
            createSpecialAreaControlCollection.Add(emptyRackCtrl);

            //添加所有已有的架号范围输入框
            var rackRangeTotalNumIndex = 0;
            for (var i = 0; i < item.Count; i++)
            {
                createSpecialAreaControlCollection.AddRange(this.CreateRackRangeControl(item[i], rackRangeTotalNumIndex));
                rackRangeTotalNumIndex++;
            }

            //处理架号"+"号按键
            var addRackRangeCtrl = new CustomButton
            {
                Text = "+",
                Name = AddRackRangeButtonName,
                EnableSelected = false,
                Size = new Size(35, 35),
                Tag = rackRangeTotalNumIndex
            };
            // The "+" button's Tag is an int holding the next pair index, for example 2 after two
            // stored ranges.
            addRackRangeCtrl.Click += OnBtnClickAddRackRange;
            createSpecialAreaControlCollection.Add(addRackRangeCtrl);

            // This label holds no list of names, so its state is handled by SetAllLabelOfRackRange
            // and ConditionRackRangeRestore instead of SetAllLabel.
            allCtrl.Tag = new ControlContentTag(null, false, filterType);
            return createSpecialAreaControlCollection;
        }
        private List<Control> CreateMoreFilterTypeControls(string conditionText, FilterType filterType)
        {
            // The More row holds three dropdowns (scan, print and danger state) instead of toggle
            // buttons. Their names go into the All label's tag for UpdateMoreLableButtonState.
            var createMoreFilterControlsCollection = new List<Control>();
            var labelCtrl = new MRLabel
            {
                Name = lblMoreConditionName,
                Text = conditionText,
                Size = new System.Drawing.Size(157, 20)
            };

            createMoreFilterControlsCollection.Add(labelCtrl);
            //添加过滤状态Label之后还要添加条件全部选中的"全部"label
            var allCtrl = CreateAllLabel(filterType);
            createMoreFilterControlsCollection.Add(allCtrl);

            //创建条件按键值
            var conditionCtrlCollection = new List<string>();
            createMoreFilterControlsCollection.AddRange(
                CreateComboBox(SampleScanStateCollection,
                    ResManager.GetStrOrId("IDS_BARCODE_SCAN_STATE"),
                    CustomSampleTabDetailPanel.ComboBoxSampleScanStateName, conditionCtrlCollection));
            createMoreFilterControlsCollection.AddRange(
                CreateComboBox(SamplePrintStateCollection,
                    ResManager.GetStrOrId("IDS_PRINT_STATE"),
                    CustomSampleTabDetailPanel.ComboBoxSamplePrintStateName, conditionCtrlCollection));
            createMoreFilterControlsCollection.AddRange(
                CreateComboBox(SampleDangerStateCollection,
                    ResManager.GetStrOrId("IDS_ALERT_SAMPLE_PANIC_STATE"),
                    CustomSampleTabDetailPanel.ComboBoxSampleDangerStateName, conditionCtrlCollection));

            // "全部"按键存储"样本扫描状态、样本打印状态、样本危急状态"共同选项的Tag
            allCtrl.Tag = new ControlContentTag(conditionCtrlCollection, false, filterType);
            return createMoreFilterControlsCollection;
        }

        /// <summary>
        /// 创建下拉选择按键
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="items"></param>
        /// <param name="controlText"></param>
        /// <param name="cbxName"></param>
        /// <param name="sameConditionControlNameCollection"></param>
        /// <returns></returns>
        private List<Control> CreateComboBox<T>(Dictionary<T, string> items, string controlText, string cbxName, List<string> sameConditionControlNameCollection)
        {
            // The dropdown's Tag is the list of items, not a ControlContentTag. GetCondition and
            // the button-restore code pass over it, and its value is read through DropDownData.
            var createMoreFilterControlsCollection = new List<Control>();

            //添加下拉ComboBox控件
            var cbxContr = new CustomButton
            {
                Name = cbxName,
                Size = new System.Drawing.Size(BtnItemWidth, BtnItemHeight)
            };
            //添加其值对应的映射值
            var dataCollection = new List<CustomButton.CustomButtonDropDownItem>();
            foreach (var pair in items)
            {
                dataCollection.Add(new CustomButton.CustomButtonDropDownItem(pair.Key, pair.Value));
            }
            cbxContr.IsDropDownStayle = true;
            cbxContr.DropDownDefText = controlText;
            cbxContr.DropDownItemSelected += OnDropDownItemSelected;

            cbxContr.Tag = dataCollection;

            createMoreFilterControlsCollection.Add(cbxContr);
            sameConditionControlNameCollection.Add(cbxContr.Name);
            return createMoreFilterControlsCollection;
        }

        private void SetAllLabel(string lblName)
        {
            // Recomputes a button row's All label: selected with green text when no listed button
            // is selected, black otherwise. A missing name, a dropdown or an untagged button ends
            // the method early with the label unchanged, so it is not used for the More row. It is
            // not used for the rack row either, whose label content is null.
            var warningPageAllLabel = Controls[lblName] as MRLabel;
            if (warningPageAllLabel == null)
            {
                return;
            }
            var tag = warningPageAllLabel.Tag as ControlContentTag;
            if (tag == null)
            {
                return;
            }
            //针对页签管理界面，存在全部按键选中的情况
            var isAllConditionItemSelected = false;
            var rackRangeConditionCtrlCollection = (List<string>)tag.Content;
            foreach (var item in rackRangeConditionCtrlCollection)
            {
                var itemCtrl = Controls[item] as CustomButton;
                if (itemCtrl == null || itemCtrl.IsDropDownStayle)
                {
                    return;
                }
                var conditonTag = itemCtrl.Tag as ControlContentTag;
                if (conditonTag == null)
                {
                    return;
                }
                // The OR over all listed buttons becomes true as soon as one of them is selected.
                isAllConditionItemSelected = isAllConditionItemSelected | conditonTag.IsSelected;
            }
            //如果其中有一项没有选中则取消选中
            if (isAllConditionItemSelected)
            {
                warningPageAllLabel.ForeColor = DefaultAllLabelFontColor;
                tag.IsSelected = false;
            }
            else
            {
                warningPageAllLabel.ForeColor = SelectedBtnBorderColor;
                tag.IsSelected = true;
            }
        }

        private void OnButtonItemClicked(object sender, EventArgs e)
        {
            // Copies the clicked button's IsSelected into its tag, which GetCondition reads later,
            // then updates the row's All label. A report-type click also rebuilds the layout,
            // because report types decide which other options are shown.
            var ctrl = sender as CustomButton;
            if (ctrl == null || ctrl.IsDropDownStayle)
            {
                return;
            }
            var tag = ctrl.Tag as ControlContentTag;
            if (tag == null)
            {
                return;
            }
            tag.IsSelected = ctrl.IsSelected;

            //布局全部Lb 的选中状态
            if (tag.FilterCondition == FilterType.RackRangeCondition)
            {
                SetAllLabelOfRackRange();
            }
            else
            {
                this.SetAllLabel(GetControlName<FilterType>(tag.FilterCondition, tag.FilterCondition));
            }

            if (tag.FilterCondition == FilterType.ReportTypeCondition)
            {
                this.OnReportTypeChanged();
                // Focus returns to the clicked button, which was removed and added again during
                // the relayout.
                ctrl.Focus();
            }
        }

        private void OnReportTypeChanged()
        {
            // A report-type change always runs the full reset of the dependent rows.
            this.ResetFilterConditionByReportTypes();
        }

        private void ResetFilterConditionByReportTypes()
        {
            // Clears the panel and lays it out again from the current report-type selection, then
            // resets the rack row, the More row and every other row except report types to its All
            // state. Selections in those rows are lost on each report-type change. Report-type
            // selections survive because their buttons and tags are reused.
            this.RemoveOldLayoutCtrls();
            ReLayoutControls(srcSampleTabSpecification, false);
            this.ConditionRackRangeRestore();
            this.ConditionMoreRestore();
            // Iterates the filter types read from FilterType's SampleTabFilterType attributes, so
            // only those keys are reset.
            foreach (var key in sampleTabFilterType.Keys)
            {
                switch (key)
                {
                    case FilterType.RackRangeCondition:
                    case FilterType.MoreCondition:
                    case FilterType.ReportTypeCondition:
                        break;
                    default:
                        this.ConditionOtherButtonRestore(key);
                        break;
                }
            }
        }

        private void RemoveOldLayoutCtrls()
        {
            // Removes every laid-out control below the border start and drops the rack text boxes
            // from filterTypeControlsDic, with layout suspended. After this the next layout shows
            // the rack row with only the empty-rack button and the "+".
            if (this.filterTypeControlsDic == null || !this.filterTypeControlsDic.ContainsKey(FilterType.RackRangeCondition))
            {
                return;
            }
            try
            {
                SuspendLayout();
                this.ClearOldLayoutCtrls();
                this.RemoveRackRangeTxbsInDict();
            }
            finally
            {
                this.Invalidate();
                this.ResumeLayout();
                this.PerformLayout(null, null);
            }
        }
        //清除上次生成的控件                        
        private void ClearOldLayoutCtrls()
        {
            if (Controls == null)
            {
                return;
            }
            try
            {
                isClearingLayoutControl = true;
                // Every control whose Y is below ConditionBorderStartPoint.Y (61 with the designer
                // layout) is removed. This keeps the name, restore and benchmark controls at the
                // top. The list is built first because Controls cannot change while it is being
                // enumerated.
                List<Control> removedList = Controls.Cast<Control>().Where((ctrl) => ctrl.Location.Y > ConditionBorderStartPoint.Y).ToList();

                foreach (var item in removedList)
                {
                    this.Controls.Remove(item);
                }
            }
            finally
            {
                isClearingLayoutControl = false;
            }
        }

        //清除字典中架号的上下限文本框，并重置"+"按键的计数
        private void RemoveRackRangeTxbsInDict()
        {
            if (this.filterTypeControlsDic == null || !this.filterTypeControlsDic.ContainsKey(FilterType.RackRangeCondition))
            {
                return;
            }
            var removedItemCollection = new List<Control>();
            //还原架号中上下限文本框
            foreach (var item in this.filterTypeControlsDic[FilterType.RackRangeCondition])
            {

                if (item is CustomButton && item.Name == AddRackRangeButtonName)
                {
                    // The "+" tag goes back to 0, so new pairs start again at index 0. The boxes
                    // to remove are collected first because the list cannot change during foreach.
                    item.Tag = 0;
                    continue;
                }
                var mrTxt = item as MRTextBox;
                if (mrTxt != null)
                {
                    removedItemCollection.Add(item);
                }
            }

            foreach (var item in removedItemCollection)
            {
                this.filterTypeControlsDic[FilterType.RackRangeCondition].Remove(item);
            }
        }
        //根据下拉按键的选中状态来更新More下的Lable状态
        private void UpdateMoreLableButtonState()
        {

            // Same rule as SetAllLabel, applied to the More row: only dropdown buttons count, and
            // the label is selected when none of them reports IsSelected.
            var runconditionLabel = Controls[GetControlName<FilterType>(FilterType.MoreCondition, FilterType.MoreCondition)] as MRLabel;
            if (runconditionLabel == null)
            {
                return;
            }
            var tag = runconditionLabel.Tag as ControlContentTag;
            if (tag == null)
            {
                return;
            }
            var conditionCtrlCollection = (List<string>)tag.Content;
            if (conditionCtrlCollection == null)
            {
                return;
            }
            //针对页签管理界面，存在全部按键选中的情况
            var isAllConditionItemSelected = false;
            foreach (var item in conditionCtrlCollection)
            {
                var itemCtrl = Controls[item] as CustomButton;
                if (itemCtrl == null || !itemCtrl.IsDropDownStayle)
                {
                    continue;
                }
                isAllConditionItemSelected = isAllConditionItemSelected | itemCtrl.IsSelected;
            }
            //如果其中有一项没有选中则取消选中
            if (isAllConditionItemSelected)
            {
                runconditionLabel.ForeColor = DefaultAllLabelFontColor;
                tag.IsSelected = false;
            }
            else
            {
                runconditionLabel.ForeColor = SelectedBtnBorderColor;
                tag.IsSelected = true;
            }

        }

        private SampleTabSpecification GetCurrentSampleTabSpecification(out bool isCurrentSetValid)
        {
            // Builds a new specification from the panel state in a fixed order. It returns early
            // and partly filled, with isCurrentSetValid false, when the name or a rack range is
            // invalid. Each list condition is null when nothing in its row is selected.
            var sampleSpecification = new SampleTabSpecification();
            //页签类型直接复制
            sampleSpecification.CusSampleTabType = this.srcSampleTabSpecification.CusSampleTabType;

            var currentPageSampleTabName = txbTabName.Text.Trim();
            var isCurSampleTabNameValid = IsCurSampleTabNameValid(currentPageSampleTabName);
            if (!isCurSampleTabNameValid)
            {
                isCurrentSetValid = false;
                return sampleSpecification;
            }
            // Keeps the resource id when the box still shows its localized text, so an unchanged
            // built-in name stays translatable. Any edit stores the typed text instead.
            sampleSpecification.SampleTabName =
                ResManager.GetStrOrId(this.srcSampleTabSpecification.SampleTabName) == txbTabName.Text.Trim() ? this.srcSampleTabSpecification.SampleTabName : (txbTabName.Text.Trim());
            //取得上机仪器
            sampleSpecification.FilterMachines = GetFilterMachine();
            //取得架号
            var isCurrentRackRangeValid = false;
            sampleSpecification.RackInfo = GetRackInfo(out isCurrentRackRangeValid);
            if (!isCurrentRackRangeValid)
            {
                isCurrentSetValid = false;
                return sampleSpecification;
            }
            //取得项目类型
            sampleSpecification.ProjectTypes = this.GetCondition<ItemType>(FilterType.ItemTypeCondition);

            //取得报告类型
            if (this.IsLayoutReportTypesCtrl())
            {
                // When the report-type row is shown, an empty selection is stored as an empty
                // array, not null.
                var reportTypes = this.GetCondition<ReportType>(FilterType.ReportTypeCondition);
                sampleSpecification.ReportTypes = reportTypes != null ? reportTypes : new ReportType[] { };
            }
            else
            {
                // When that row is not shown, the source specification's report types are kept
                // unchanged.
                sampleSpecification.ReportTypes = this.srcSampleTabSpecification.ReportTypes;
            }
            //取得复检类型
            sampleSpecification.ReexamTypes = this.GetCondition<ReexamState>(FilterType.ReexamStateCondition);
            //取得是否已审核
            sampleSpecification.SampleTabSampleState = this.GetCondition<SampleTabSampleState>(FilterType.SampleStateCondition);
            //取得通讯状态
            sampleSpecification.TransmitState = this.GetCondition<SampleTabCommunicationState>(FilterType.CommunicationConditon);
            //取得更多状态
            sampleSpecification.SampleScanState = GetComboBoxCondition(ComboBoxSampleScanStateName, SampleScanState.None);
            sampleSpecification.PrintState = GetComboBoxCondition(ComboBoxSamplePrintStateName, SampleTabPrintState.None);
            sampleSpecification.SampleTabDangerState = GetComboBoxCondition(ComboBoxSampleDangerStateName, SampleTabDangerState.None);
            //取得TAT状态
            sampleSpecification.SampleTabTATStates = this.GetCondition<SampleTabTATState>(FilterType.TATCondition);
            //取得急诊状态
            sampleSpecification.SampleTabEmergencyStates = this.GetCondition<SampleTabEmergencyState>(FilterType.EmergencyCondition);
            //取得异常状态
            sampleSpecification.SampleAlertFlags = this.GetCondition<AbnormalAlertType>(FilterType.AbnormalAlertCondition);
            //取得血模状态
            sampleSpecification.BloodModes = this.GetCondition<BloodMode>(FilterType.BloodModeCondition);
            //取得进样模式

            sampleSpecification.SamleModes = this.GetCondition<SampleMode>(FilterType.SampleModeCondition);
            // Analyze modes are read as strings, matching the string keys of the analyze-mode
            // buttons.
            sampleSpecification.AnalyzeModes = this.GetCondition<string>(FilterType.AnalyzeModeCondition);
            isCurrentSetValid = true;

            return sampleSpecification;
        }

        //根据名称是否为空，是否重复来验证是否可以切换页签
        private bool IsCurSampleTabNameValid(string curSampleTabName)
        {
            // The name arrives already trimmed. An empty name shows a tip next to the name box and
            // fails.
            if (string.IsNullOrEmpty(curSampleTabName))
            {
                MRMsgTipsHelp.Instance.ShowTips(this.txbTabName, "IDS_LIST_PAGE_TITLE_CANNOT_NULL");
                return false;
            }

            var args = new SampleTabNameIsValidArgs(curSampleTabName, this.srcSampleTabSpecification);
            // Finding duplicates is left to the SampleTabNameValidate handlers, which set
            // IsCurrentTabNameRepeat on the shared args.
            DelegateHelper.RaiseEvent(this.SampleTabNameValidate, this, args);

            var isCurrentTabNameRepeat = args.IsCurrentTabNameRepeat;
            if (isCurrentTabNameRepeat)
            {
                MRMsgTipsHelp.Instance.ShowTips(this.txbTabName, "IDS_LIST_PAGE_TITLE_CANNOT_REPEAT");
                return false;
            }
            return true;
        }

        //根据需求，取得仪器这个部分获得当前选中的仪器
        private FilterMachine[] GetFilterMachine()
        {
            // Groups the selected IVD serials by analyzer. Each analyzer with at least one
            // selected serial becomes a FilterMachine holding its identifier and those serials.
            // Returns null when nothing is selected, no analyzers are reported, or no serial
            // matches.
            var curSelectedIVDIds = this.GetCondition<string>(FilterType.FilterMachineCondition);
            var analyzeInfos = ClientServiceOP.Instance.AnalyzerManagerService.GetAnalyzers();
            if (analyzeInfos == null || curSelectedIVDIds == null)
            {
                return null;
            }

            var filterAnalyzeCollection = new List<FilterMachine>();
            foreach (var analyzeInfo in analyzeInfos)
            {
                var subAnalyzeInfo = new FilterMachine();
                subAnalyzeInfo.AnalyzerIdentifier = analyzeInfo.Identifier;
                var ivdIdLimitCollection = new List<string>();
                foreach (var ivdInfo in analyzeInfo.IVDs)
                {
                    if (curSelectedIVDIds.Contains(ivdInfo.SerialNo))
                    {
                        ivdIdLimitCollection.Add(ivdInfo.SerialNo);
                    }
                }
                if (ivdIdLimitCollection.Count == 0)
                {
                    continue;
                }
                subAnalyzeInfo.FilterIVD = ivdIdLimitCollection.ToArray();
                filterAnalyzeCollection.Add(subAnalyzeInfo);
            }
            return filterAnalyzeCollection.Count == 0 ? null : filterAnalyzeCollection.ToArray();
        }

        //根据确认的架号结果生成带有架号信息的信息
        private RackInfo GetRackInfo(out bool isRackRangeValid)
        {
            // Returns null when there is no range and the empty-rack button is off, so a rack row
            // without restrictions stores no RackInfo. The validity flag comes from
            // GetRackRangeCondition.
            isRackRangeValid = false;
            var rackInfo = new RackInfo();
            rackInfo.RackRanges = GetRackRangeCondition(out isRackRangeValid);

            var openRackBtn = Controls[this.BtnOpenRackRangeName] as CustomButton;
            if (openRackBtn == null || openRackBtn.IsDropDownStayle)
            {
                rackInfo.IsOpenRack = false;
                return rackInfo;
            }
            var openRackBtnTag = (ControlContentTag)openRackBtn.Tag;
            if (openRackBtnTag == null)
            {
                rackInfo.IsOpenRack = false;
                return rackInfo;
            }
            rackInfo.IsOpenRack = openRackBtnTag.IsSelected;

            return (rackInfo.RackRanges == null && !rackInfo.IsOpenRack) ? null : rackInfo;
        }

        //获得同架号相关的信息包括上下限值
        private RackRange[] GetRackRangeCondition(out bool isRackRangeValid)
        {
            //先把架号范围的值加载
            isRackRangeValid = true;
            // Collects the selected rack boxes by pair index: the lower box fills the start and
            // the upper box fills the end. Stops at the first pair whose start is greater than its
            // end, shows IDS_INVALID_INPUT on that box and marks the result invalid. Example:
            // lower 10 and upper 5 fail; lower 10 with an empty upper gives start 10 and end null.
            var rackRangeTotalIndex = new Dictionary<string, RackRange>();
            foreach (Control item in Controls)
            {
                //获取架号部分的Tag判断是否选中----
                var itemTag = item.Tag as ControlContentTag;
                if (itemTag == null)
                {
                    continue;
                }

                if (!itemTag.IsSelected || itemTag.FilterCondition != FilterType.RackRangeCondition)
                {
                    continue;
                }

                //根据该标签的唯一标记（key)添加相应的上下限有值情况

                var content = itemTag.Content as ItemContent<RackRangeNumberType>;
                if (null == content)
                {
                    continue;
                }
                //获取到其中的架号，同时判断该架号是上限值还是下限值
                var customTextCtrl = item as MRTextBox;
                var rackRangeCtrlType = content.ItemType;
                var rangeKey = content.Item;
                // The pair's second box updates the RackRange created for its first box, whichever
                // of the two comes first in Controls order.
                if (rackRangeTotalIndex.ContainsKey(rangeKey))
                {
                    FillRackRange(rackRangeCtrlType, customTextCtrl.Text.Trim(), rackRangeTotalIndex[rangeKey]);
                }
                else
                {
                    rackRangeTotalIndex[rangeKey] = FillRackRange(rackRangeCtrlType, customTextCtrl.Text.Trim(), null);
                }

                if (rackRangeTotalIndex[rangeKey].StartRange != null &&
                    rackRangeTotalIndex[rangeKey].EndRange != null &&
                      (rackRangeTotalIndex[rangeKey].StartRange > rackRangeTotalIndex[rangeKey].EndRange))
                {
                    isRackRangeValid = false;
                    MRMsgTipsHelp.Instance.ShowTips(item, "IDS_INVALID_INPUT");
                    break;
                }
            }

            //取出有效的架号控制框
            var rackRangeCollection = rackRangeTotalIndex.Values.ToList().Where(r => r.StartRange.HasValue || r.EndRange.HasValue);
            {
                // Pairs with neither value are dropped; when none is left the result is null.
                var rackRangeCollectionSelected = rackRangeCollection.ToList();
                return rackRangeCollectionSelected.Count == 0 ? null : rackRangeCollectionSelected.ToArray();
            }
        }

        //根据父类里面架号限制条件以及最新的对应架号条件填充该架号限制条件
        private RackRange FillRackRange(RackRangeNumberType rackRangeNumberType, string valueStr, RackRange rackRange)
        {
            // Sets only the side named by rackRangeNumberType, and creates the range when none is
            // passed. Text that does not parse as an int sets that side to null. The same object
            // is returned, so the dictionary entry is updated in place.
            RackRange fillRackRange = null;
            if (null == rackRange)
            {
                fillRackRange = new RackRange();
            }
            else
            {
                fillRackRange = rackRange;
            }

            var tempStartRange = -1;

            //处理需要填充的对应的数据
            if (rackRangeNumberType == RackRangeNumberType.Lower)
            {
                if (!int.TryParse(valueStr, out tempStartRange))
                {
                    fillRackRange.StartRange = null;
                }
                else
                {
                    fillRackRange.StartRange = tempStartRange;
                }
            }

            var tempEndRange = -1;
            if (rackRangeNumberType == RackRangeNumberType.Upper)
            {
                if (!int.TryParse(valueStr, out tempEndRange))
                {
                    fillRackRange.EndRange = null;
                }
                else
                {
                    fillRackRange.EndRange = tempEndRange;
                }
            }
            return fillRackRange;
        }//根据父类里面架号限制条件以及上下限类型和文本内容来填充和返回上限还是下限范围
        #endregion
        #region 根据用户的选择来再次计算相关的

        /// <summary>
        /// 获取"样本扫描状态、样本打印状态、样本危急状态"条件
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="controlName"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        private T GetComboBoxCondition<T>(string controlName, T defaultValue)
        {
            // Returns defaultValue when the control is absent, is not a dropdown, or has no
            // selection. Otherwise the selected item's Data is cast to T, so T must match the type
            // the items were built with.
            var cbx = Controls[controlName] as CustomButton;
            if (cbx == null || !cbx.IsDropDownStayle)
            {
                return defaultValue;
            }
            var value = cbx.DropDownData;
            if (value == null)
            {
                return defaultValue;
            }
            return (T)value.Data;
        }

        /// <summary>
        /// Only acts on a dropdown that is already on the panel. The item's Data must have the type
        /// GetComboBoxCondition will later cast it to.
        /// </summary>
        private void SetComboBoxValue(string controlName, CustomButton.CustomButtonDropDownItem selectedItem)
        {
            if (!Controls.ContainsKey(controlName))
            {
                return;
            }
            var cbx = Controls[controlName] as CustomButton;
            if (cbx == null || !cbx.IsDropDownStayle)
            {
                return;
            }
            cbx.DropDownData = selectedItem;
        }

        //根据各个条件框是否选中来获取用于筛选的条件
        private T[] GetCondition<T>(FilterType type)
        {
            // Collects the tag contents of the selected non-dropdown buttons of one filter type
            // among the controls on the panel, so buttons hidden by the visibility rules never
            // count. Returns null, not an empty array, when nothing is selected.
            var curSelectedConditionValueCollection = new List<T>();
            foreach (Control item in Controls)
            {
                //使用下拉ComboBox的时候需要特殊处理
                var condition = item as CustomButton;
                if (condition == null || condition.IsDropDownStayle)
                {
                    continue;
                }

                var conditionTag = item.Tag as ControlContentTag;
                if (conditionTag == null)
                {
                    continue;
                }
                if (conditionTag.IsSelected == true && conditionTag.FilterCondition == type)
                {
                    curSelectedConditionValueCollection.Add((T)conditionTag.Content);
                }
            }
            return curSelectedConditionValueCollection.Count == 0 ? null : curSelectedConditionValueCollection.ToArray();
        }

        /// <summary>
        /// 还原架号范围文本框为一行且隐藏指定文本框
        /// </summary>
        private void RecoverRackRangeControlState()
        {
            // Puts the rack row back on a single line. The existing "+" and every rack box are
            // removed, and a new "+" with index 0 goes in the second column of the title row. If
            // the old "+" was on a later row, everything below it moves up by the difference.
            // Example: title at Y 200 and old "+" at Y 290 give a distance of 90.
            var removedSameConditionCtrlCollection = new List<Control>();
            var addRackRangeStartYpos = -1;
            // Stays a blank button if no "+" is found; then its Y is 0, so no shifting happens
            // unless the title label is also at a non-zero Y.
            CustomButton addRackRangeBtn = new CustomButton();
            var lastAddRackRangeBtnVisibity = false;
            try
            {
                SuspendLayout();
                //处理文本信息框
                foreach (Control item in Controls)
                {
                    //获取架号部分的“+”按键和架号范围的Label的Y坐标
                    if (item is CustomButton && item.Name.Equals(this.AddRackRangeButtonName))
                    {
                        lastAddRackRangeBtnVisibity = item.Visible;
                        addRackRangeBtn = (item as CustomButton);

                        removedSameConditionCtrlCollection.Add(item);
                    }
                    else if (item is MRLabel && item.Name.Equals(this.RackRangeLableName))
                    {
                        addRackRangeStartYpos = item.Location.Y;
                    }
                    else
                    {
                        //获取架号部分的Tag判断是否选中----
                        var itemTag = item.Tag as ControlContentTag;
                        if (itemTag != null &&
                            itemTag.FilterCondition == FilterType.RackRangeCondition)
                        {
                            var tb = item as MRTextBox;
                            if (tb != null)
                            {
                                removedSameConditionCtrlCollection.Add(tb);
                            }
                        }
                    }
                }
                // Without the rack title label on the panel, nothing is rebuilt or removed.
                if (addRackRangeStartYpos != -1)
                {
                    var hasAddedRackRangeCtrlNum = 0;

                    //添加架号范围的添加架号的按钮
                    var addRackRangeCtrl = new CustomButton
                    {
                        Text = "+",
                        Name = AddRackRangeButtonName,
                        Size = new Size(35, 35),
                        EnableSelected = false
                    };
                    addRackRangeCtrl.Click += OnBtnClickAddRackRange;

                    var addRackRangeCtrlXPosition = btnItemBenchMark.Location.X + OneColumnWidth;
                    addRackRangeCtrl.Location = new Point(addRackRangeCtrlXPosition,
                        addRackRangeStartYpos);
                    addRackRangeCtrl.Tag = hasAddedRackRangeCtrlNum;
                    addRackRangeCtrl.Visible = lastAddRackRangeBtnVisibity;
                    var tempStartY = addRackRangeCtrl.Location.Y;
                    // The separators and the border end move up by the same distance as the
                    // controls, so the painted frame follows the shorter row.
                    if (tempStartY != addRackRangeBtn.Location.Y)
                    {
                        var lastCancelSelStartY = addRackRangeBtn.Location.Y;
                        var distanceHeight = lastCancelSelStartY - tempStartY;
                        for (int i = 0; i < Controls.Count; i++)
                        {
                            if (Controls[i].Location.Y > addRackRangeBtn.Location.Y)
                            {
                                Controls[i].Location = new Point(Controls[i].Location.X,
                                    Controls[i].Location.Y - distanceHeight);
                            }
                        }
                        ConditionBorderSeparateLevelLineStartPointItemTypePart.Y =
                            ConditionBorderSeparateLevelLineStartPointItemTypePart.Y - distanceHeight;
                        ConditionBorderSeparateLevelLineStartPointStatePart.Y =
                            ConditionBorderSeparateLevelLineStartPointStatePart.Y - distanceHeight;
                        ConditionBorderSeparateLevelLineStartPointModePart.Y =
                            ConditionBorderSeparateLevelLineStartPointModePart.Y - distanceHeight;
                        ConditionBorderEndPoint.Y = ConditionBorderEndPoint.Y - distanceHeight;
                    }
                    this.Controls.Add(addRackRangeCtrl);
                    foreach (var item in removedSameConditionCtrlCollection)
                    {
                        Controls.Remove(item);
                    }
                }
            }
            finally
            {
                this.Invalidate();
                this.ResumeLayout();
                this.PerformLayout(null, null);
            }
        }

        //架号范围文本框的背景和状态还原
        private void SetRackRangeControlBackColorAndSelectedState(bool isSelected, Color backColor)
        {
            // Applies one colour and one selection state to every rack text box on the panel. The
            // selection state also decides whether GetRackRangeCondition reads a box.
            foreach (Control item in this.Controls)
            {
                var tag = item.Tag as ControlContentTag;
                if (tag == null)
                {
                    continue;
                }
                if (tag.FilterCondition != FilterType.RackRangeCondition)
                {
                    continue;
                }
                var rackRangeCtrl = item as MRTextBox;
                if (rackRangeCtrl == null)
                {
                    continue;
                }
                rackRangeCtrl.BackColor = backColor;
                tag.IsSelected = isSelected;
            }
        }

        private void OnLabelClickAllContent(object sender, EventArgs e)
        {
            // Clicking an All label that is already selected does nothing. Otherwise the rack row
            // is rebuilt, dropping entered ranges and the empty-rack choice. The More row resets
            // its dropdowns to None. Any other row deselects its buttons, and for report types the
            // whole layout is redone.
            var label = sender as MRLabel;
            var labelTag = (ControlContentTag)label.Tag;
            if (labelTag.IsSelected)
            {
                return;
            }

            if (label.Name == GetControlName<FilterType>(FilterType.RackRangeCondition, FilterType.RackRangeCondition))
            {
                // The relayout removes the added rack boxes. ConditionRackRangeRestore then clears
                // the empty-rack button and selects the All label.
                this.RemoveOldLayoutCtrls();
                ReLayoutControls(srcSampleTabSpecification, false);
                ConditionRackRangeRestore();
            }
            else if (label.Name == GetControlName<FilterType>(FilterType.MoreCondition, FilterType.MoreCondition))
            {
                this.ConditionMoreRestore();
            }
            else
            {
                this.ConditionOtherButtonRestore(labelTag.FilterCondition);
                if (labelTag.FilterCondition == FilterType.ReportTypeCondition)
                {
                    this.OnReportTypeChanged();
                }
            }
        }
        #endregion

        #region 过滤条件还原函数
        private void OnBtnClickRestore(object sender, EventArgs e)
        {
            // Clears the report-type selection first, when that type is among the attribute keys.
            // The reset that follows then lays out for no report type, which shows every option
            // the service dictionaries know, and returns every row to its All state.
            foreach (var key in sampleTabFilterType.Keys)
            {
                switch (key)
                {
                    case FilterType.ReportTypeCondition:
                        this.ConditionOtherButtonRestore(key);
                        break;
                    default:
                        break;
                }
            }
            this.ResetFilterConditionByReportTypes();
        }

        private void ConditionMoreRestore()
        {
            // Sets each More dropdown to its None entry and forces the More All label selected,
            // matching how FillItemContent treats three None values.
            SetComboBoxValue(ComboBoxSampleScanStateName, new CustomButton.CustomButtonDropDownItem(SampleScanState.None, SampleScanStateCollection[SampleScanState.None]));
            SetComboBoxValue(ComboBoxSamplePrintStateName, new CustomButton.CustomButtonDropDownItem(SampleTabPrintState.None, SamplePrintStateCollection[SampleTabPrintState.None]));
            SetComboBoxValue(ComboBoxSampleDangerStateName, new CustomButton.CustomButtonDropDownItem(SampleTabDangerState.None, SampleDangerStateCollection[SampleTabDangerState.None]));
            SetAllLabelFontColorAndSelectedState(GetControlName<FilterType>(FilterType.MoreCondition, FilterType.MoreCondition), 0);
        }

        private void ConditionRackRangeRestore()
        {
            // Deselects the empty-rack button and forces the rack All label selected. The rack
            // text boxes are not changed here.
            this.SetItemButtonBackColorAndSelectedState(new List<string>() { BtnOpenRackRangeName }, false);
            this.SetAllLabelFontColorAndSelectedState(GetControlName<FilterType>(FilterType.RackRangeCondition, FilterType.RackRangeCondition), 0);
        }

        private void ConditionOtherButtonRestore(FilterType filterType)
        {
            // Deselects every button named in the row's All-label tag, then SetAllLabel recomputes
            // the label, which becomes selected. The tag content must be a list of names, so this
            // does not apply to the rack row.
            var lblName = GetControlName<FilterType>(filterType, filterType);
            if (string.IsNullOrEmpty(lblName))
            {
                return;
            }
            var warningPageAllLabel = Controls[lblName] as MRLabel;
            if (warningPageAllLabel == null)
            {
                return;
            }
            var tag = warningPageAllLabel.Tag as ControlContentTag;
            if (tag == null)
            {
                return;
            }
            var rackRangeConditionCtrlCollection = (List<string>)tag.Content;

            this.SetItemButtonBackColorAndSelectedState(rackRangeConditionCtrlCollection, false);
            this.SetAllLabel(GetControlName<FilterType>(filterType, filterType));
        }
        #endregion
        #endregion
    }
}
