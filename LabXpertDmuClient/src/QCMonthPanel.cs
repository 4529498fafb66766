/*
 * Builds and drives the monthly quality-control view: a condition bar (channel, parameter, level,
 * QC point, date range, data range and draw method), per-level lot, expiry, mean and SD fields,
 * and a MonthlyQCCtrl graph. The constructor runs a fixed setup sequence. The first OnEnter loads
 * the stored display info, restores the last-used parameter and level, and pushes the current
 * conditions into the QCLJMonthlyGraphicViewModel singleton. Read-only properties turn combobox
 * selections into condition enums for that view model. SetModel subscribes to two view-model
 * singletons, and OnHandleDestroyed removes the same handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Quavito.Hematology.CustomControls;
using Quavito.Hematology.Utility;
using Quavito.Hematology.ClientCommonTypes;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.PublicControls;


using System.Drawing;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// 具体质控界面上质控项内容控件
    /// </summary>
    public partial class QCMonthPanel : QCPanelBase
    {
        /// <summary>
        /// Extra width handed to UIHelper.ComputeSuggestedWidth on top of the measured item text
        /// when sizing the level combobox.
        /// </summary>
        const Int32 ComboBoxReservedWidth = 25;
        // 从布局上最上层控件的经测量的最小尺寸
        const Int32 topLayoutMinHeight = 45;
        /// <summary>
        /// Standard .NET numeric format with one decimal place, so 12.34 formats as "12.3".
        /// </summary>
        const String CVFmt = "F1";
        /// <summary>
        /// 流水号Graphic的开始时间
        /// </summary>
        const Int32 InitYear = 2010;
        const Int32 AddDigit = 1;
        const Int32 InitMaxMonth = 12;
        const Int32 InitMinMonth = 1;
        /// <summary>
        /// Suggested combobox widths are filled once during construction by the
        /// Compute...SuggestedLength calls, before any layout pass uses them.
        /// </summary>
        Int32 levelComboxSuggestedWidth;
        Int32 qcpointComboBoxSuggestedWidth;
        Int32 qcgraphDrawTypesComboBoxSuggestedWidth;
        Int32 qcgraphDisplayTypesComboBoxSuggestedWidth;

        /// <summary>
        /// displayInfo is fetched from the QC management service on the first OnEnter only.
        /// initDisplayInfo records that this first load finished, and OnInstrumentChanged skips its
        /// refresh while it is still false.
        /// </summary>
        QCMonthGraphDisplayInfo displayInfo;
        Boolean initDisplayInfo = false;
        MRTextBox lastGotFocusTextBox;

        IContainer components;
        MRTableLayoutPanel tblMain;
        MRFlowLayoutPanel panelCondition;
        MRLabel lblChannel;
        MRComboBox cbxChannel;
        MRLabel lblQCMonth;
        MRLabel lblParam;
        MRLabel lblLevel;
        MRLabel lblQCPoint;
        MRCustomDtp dtpEnd;
        MRComboBox cbxParam;
        MRComboBox cbxLevel;
        MRComboBox cbxQCPoint;
        MRLabel lblHigh;
        MRLabel lblNormal;
        MRLabel lblLow;
        MRLabel lblHighLot1;
        MRLabel lblHighLot2;
        MRLabel lblNormalLot1;
        MRLabel lblNormalLot2;
        MRLabel lblLowlLot1;
        MRLabel lblLowlLot2;
        MRComboBox cbxHighLot1;
        MRComboBox cbxHighLot2;
        MRComboBox cbxNormalLot1;
        MRComboBox cbxNormalLot2;
        MRComboBox cbxLowLot1;
        MRComboBox cbxLowLot2;
        MRLabel lblHighValidate1;
        MRLabel lblHighValidate2;
        MRLabel lblNormalValidate1;
        MRLabel lblNormalValidate2;
        MRLabel lblLowValidate1;
        MRLabel lblLowValidate2;
        MRLabel lblHighValidateContent1;
        MRLabel lblHighValidateContent2;
        MRLabel lblNormalValidateContent1;
        MRLabel lblNormalValidateContent2;
        MRLabel lblLowValidateContent2;
        MRLabel lblHighMean1;
        MRLabel lblNormalMean1;
        MRLabel lblHighMean2;
        MRLabel lblNormalMean2;
        MRLabel lblLowMean1;
        MRLabel lblLowMean2;
        MRTextBox tbxHighMean1;
        MRTextBox tbxHighMean2;
        MRTextBox tbxNormalMean1;
        MRTextBox tbxNormalMean2;
        MRTextBox tbxLowMean1;
        MRTextBox tbxLowMean2;
        MRLabel lblHighSD1;
        MRLabel lblHighSD2;
        MRLabel lblNormalSD1;
        MRLabel lblNormalSD2;
        MRLabel lblLowSD2;
        MRLabel lblLowSD1;
        MRTextBox tbxHighSD1;
        MRTextBox tbxHighSD2;
        MRTextBox tbxNormalSD1;
        MRTextBox tbxNormalSD2;
        MRTextBox tbxLowSD1;
        MRTextBox tbxLowSD2;
        MRLabel lblLowValidateContent1;
        MonthlyQCCtrl monthQCCtrl;
        MRLabel lblQCYear;
        MRCustomDtp dtpStart;
        MRLabel lblQcDisplayType;
        MRComboBox cbxQcDisplayType;
        MRLabel lblQcGraphDrawType;
        MRComboBox cbxQcGraphDrawType;
        MRComboBox cmbBloodChannel;
        MRFlowLayoutPanel panelQcDisplayType;
        FlowLayoutPanel panelQcGraphDrawType;

        /// <summary>
        /// 月质控界面菜单
        /// </summary>
        CommandMenuItem lxmPrint = new CommandMenuItem();
        /// <summary>
        /// The three menu items are created with the panel and labelled in LoadCtrlsText.
        /// AllMenuItems sets the order in which they are exposed.
        /// </summary>
        CommandMenuItem lxmPreview = new CommandMenuItem();
        CommandMenuItem lxmLostControl = new CommandMenuItem();

        /// <summary>
        /// 所有level项目
        /// </summary>
        Dictionary<QCMonthPanelDisplayType, Dictionary<string, QCMaterialLevel[]>> AllLevelItems = CollectionAdditory.CreateDictionary<QCMonthPanelDisplayType, Dictionary<string, QCMaterialLevel[]>>
            (QCMonthPanelDisplayType.Blood, BloodLevelItems, QCMonthPanelDisplayType.CRP, CrpLevelItems, QCMonthPanelDisplayType.A1c, A1cLevelItems);

        /// <summary>
        /// QCPoint项
        /// </summary>
        string[] QCPointItemIds = new string[] { "IDS_QC_ONE_PER_DAY", "IDS_QC_ONE_PER_DAY_SINGLE", "IDS_LOG_ALL" };

        /// <summary>
        /// QCGraphDrawType项
        /// </summary>
        string[] QCGraphDrawTypeIds = new string[] { "IDS_QC_DRAW_SINGLE_GRAPH", "IDS_QC_DRAW_MULTI_GRAPH" };

        /// <summary>
        /// QCGraphDisplayType项
        /// </summary>
        string[] QCGraphDisplayTypeIds = new string[] { "IDS_QC_MONTH_GRAPH_DATA_WHOLE_BATCH", "IDS_QC_MONTH_GRAPH_DATA_CURRENT_MONTH" };

        /// <summary>
        /// 保存控件的初始大小
        /// 在未选中上次记录的Level，PointSelectCondition以及InstrumentType以前
        /// </summary>
        Dictionary<RangeInfoType, RangeInfo> orgRangeInfo = new Dictionary<RangeInfoType, RangeInfo>();

        /// <summary>
        /// 创建散点图的参数
        /// </summary>
        QCPointSelectCondition lastPointSelectCondition = QCPointSelectCondition.One;
        String lastGotFocusText = String.Empty;
        /// <summary>
        /// curParaName feeds CurrentParamFmt and CurrentParamUnit; while it is empty both format
        /// properties return an empty string.
        /// </summary>
        String curParaName = String.Empty;
        /// <summary>
        /// Key, together with instrumentType, for finding the last-used config entry, and passed to
        /// the view model as the channel condition.
        /// </summary>
        InstrumentQCChannelType curQcChannelType;
        /// <summary>
        /// Picks the level dictionary in AllLevelItems, enables channel resolution only in CRP
        /// mode, and forces Month display for CRP.
        /// </summary>
        QCMonthPanelDisplayType curPanelDisplayType;

        public QCMonthPanel()
        {
            // InitializeComponent has to run first because every later call, for example the width
            // computation that measures cbxLevel, reads or writes the designer-created controls.
            InitializeComponent();
            InitControlToQCLevelDict();
            InitializeMenuItems();
            InitCmbBloodChanel();
            ComputeLevelComboBoxSuggestedLength();
            ComputeQCPointComboBoxSuggestedLength();
            ComputeQCGraphDrawTypesComboBoxSuggestedLength();
            ComputeQCGraphDisplayTypesComboBoxSuggestedLength();
            InitMonthControl();
            InitCmbPoint();
            InitCmbGraphDrawType();
            InitCmbQcType();
            RefreshYearAndMonthComboxItems();
            ClearBaseInfo();
            RefreshBaseInfoControls();
            // The graph font is requested from the theme manager for the current language at 9.75
            // pt regular, so it follows the UI language rather than a fixed face.
            monthQCCtrl.SqcFont = LabXpertThemeManager.GetLanguageFont(9.75f, FontStyle.Regular, GraphicsUnit.Point);
            panelQcDisplayType.AutoSize = true;
            panelQcGraphDrawType.AutoSize = true;
        }

        /// <summary>
        /// A new list is built on every read. The order lost-control, print, preview is the order
        /// GetMenus hands out.
        /// </summary>
        List<CommandMenuItem> AllMenuItems
        {
            get
            {
                return (new CommandMenuItem[] { lxmLostControl, lxmPrint, lxmPreview }).ToList();
            }
        }

        /// <summary>
        /// True when there is no view-model instance, no DTO, or no parameter or level text.
        /// Otherwise the DTO's own batch-empty check decides, so an empty selection never reaches
        /// the DTO.
        /// </summary>
        Boolean IsDtoEmpty
        {
            get
            {
                QCLJMonthlyGraphicViewModel viewModel = QCLJMonthlyGraphicViewModel.Instance;
                if (viewModel == null || viewModel.QCLjMonthlyGraphModelDto == null || String.IsNullOrEmpty(cbxParam.Text) || String.IsNullOrEmpty(cbxLevel.Text))
                {
                    return true;
                }
                return viewModel.QCLjMonthlyGraphModelDto.IsLJQCBatchModelEmpty();
            }
        }
        /// <summary>
        /// 特殊标记1，如Bloo模式下的第一个材料
        /// </summary>
        String SpecailOne
        {
            // Suffix for first-material labels. It is "(1#)" only when CurDisplayType is Month,
            // which includes every CRP case, so a lot label reads as the lot text followed by
            // "(1#)"; in Lot mode it is empty.
            get
            {
                if (CurDisplayType == QcMonthDisplayType.Month)
                {
                    return "(1#)";
                }
                return String.Empty;
            }
        }
        /// <summary>
        /// 特殊标记2，如Bloo模式下的第二个材料
        /// </summary>
        String SpecialTwo
        {
            // Second-material counterpart of SpecailOne: "(2#)" in Month display, empty otherwise.
            get
            {
                if (CurDisplayType == QcMonthDisplayType.Month)
                {
                    return "(2#)";
                }
                return String.Empty;
            }
        }

        /// <summary>
        /// Differs from CurrentMonthlyControParamFmt only in passing 1 instead of 0 as the last
        /// argument to GetResultFormat. Both use the current parameter's unit.
        /// </summary>
        String CurrentParamFmt
        {
            get
            {
                String paramName = curParaName;
                if (String.IsNullOrEmpty(paramName))
                {
                    return String.Empty;
                }
                else
                {
                    return ParamResultHelper.GetResultFormat(paramName, CurrentParamUnit, 1);
                }
            }
        }

        String CurrentMonthlyControParamFmt
        {
            get
            {
                String paramName = curParaName;
                if (String.IsNullOrEmpty(paramName))
                {
                    return String.Empty;
                }
                else
                {
                    return ParamResultHelper.GetResultFormat(paramName, CurrentParamUnit, 0);
                }
            }
        }

        /// <summary>
        /// Resolves the unit from curParaName on every read rather than caching it.
        /// </summary>
        string CurrentParamUnit
        {
            get
            {
                return this.GetCurrentParaUnit(this.curParaName);
            }
        }

        CountChannelType CurChannelType
        {
            get
            {
                // Every display type except CRP returns Default without looking at the controls.
                // Only CRP mode works out the channel from the channel combobox text and the
                // selected parameter name, and it passes an empty name when no parameter is
                // selected.
                Boolean notBlood = !(curPanelDisplayType == QCMonthPanelDisplayType.CRP);
                if (notBlood)
                {
                    return CountChannelType.Default;
                }
                String characterChannel = cbxChannel.Text;
                ParamComboxItem paramCmb = cbxParam.SelectedItem == null ? null : (ParamComboxItem)cbxParam.SelectedItem;
                return GetChannelTypeEnum(characterChannel, paramCmb == null ? String.Empty : paramCmb.ParamName);
            }
        }

        /// <summary>
        /// CRP mode, or a display config that disallows choosing, always yields Month. Otherwise
        /// the combobox index is matched against the enum's integer values, and any other index,
        /// such as -1 with nothing selected, falls back to Lot.
        /// </summary>
        QcMonthDisplayType CurDisplayType
        {
            get
            {
                if (curPanelDisplayType == QCMonthPanelDisplayType.CRP || (!DisplayConfigHelper.Instance.AllowSelectQcMonthType))
                {
                    return QcMonthDisplayType.Month;
                }
                QcMonthDisplayType displaytype = QcMonthDisplayType.Lot;
                switch (cbxQcDisplayType.SelectedIndex)
                {
                    case (Int32)QcMonthDisplayType.Lot:
                        displaytype = QcMonthDisplayType.Lot;
                        break;
                    case (Int32)QcMonthDisplayType.Month:
                        displaytype = QcMonthDisplayType.Month;
                        break;
                }
                return displaytype;
            }
        }


        /// <summary>
        /// 曲线图选择条件
        /// </summary>
        QCMonthDisplayInfo CurDisplayInfo
        {
            get
            {
                // The constructor's MinValue times are placeholders that are overwritten below.
                QCMonthDisplayInfo qcmonthinfo = new QCMonthDisplayInfo(CurDisplayType, DateTime.MinValue, DateTime.MinValue);
                qcmonthinfo.DisPlaytype = CurDisplayType;

                DateTime curTime = dtpStart.Value;
                // Time of day is dropped from both pickers. The start becomes 00:00:00 and the end
                // 23:59:59.999 of its day, so a picker showing 14:30 still includes that entire
                // end day in the range.
                qcmonthinfo.BeginTime = new DateTime(curTime.Year, curTime.Month, curTime.Day, 0, 0, 0);
                curTime = dtpEnd.Value;
                qcmonthinfo.EndTime = new DateTime(curTime.Year, curTime.Month, curTime.Day, 23, 59, 59, 999);

                return qcmonthinfo;
            }
        }

        /// <summary>
        /// 控件的实际选项，和ParamComboxItem公用一个值
        /// </summary>
        QCPointSelectCondition CurPointSelectCondition
        {
            get
            {
                // Indices 0 and 1 both map to One, because this condition does not separate the
                // single variant. An unmatched index, such as -1, stays All.
                // ControlPointSelectCondition keeps 0 and 1 apart.
                QCPointSelectCondition pointCondition = QCPointSelectCondition.All;
                switch (cbxQCPoint.SelectedIndex)
                {
                    case 0:
                    case 1:
                        pointCondition = QCPointSelectCondition.One;
                        break;
                    case 2:
                        pointCondition = QCPointSelectCondition.All;
                        break;
                }
                return pointCondition;
            }
        }

        Boolean ShowNotParticipateInPoint
        {
            get
            {
                // Compares the localized text of the second QC-point option with the selected
                // item. The result is false only when that option is chosen, and true when nothing
                // is selected, since a null item never equals the string.
                return ResManager.GetStrOrId(QCPointItemIds[1]) != ((String)cbxQCPoint.SelectedItem);
            }
        }

        MonthlyQCPoint ControlPointSelectCondition
        {
            get
            {
                // Maps the same three indices to the graph control's own enum. Any other index
                // defaults to All.
                MonthlyQCPoint pointCondition = MonthlyQCPoint.All;
                switch (cbxQCPoint.SelectedIndex)
                {
                    case 0:
                        pointCondition = MonthlyQCPoint.OnePointPerDay;
                        break;
                    case 1:
                        pointCondition = MonthlyQCPoint.OnePointPerDaySingle;
                        break;
                    case 2:
                        pointCondition = MonthlyQCPoint.All;
                        break;
                }
                return pointCondition;
            }
        }

        Boolean ShowOnOneGraph
        {
            get
            {
                // True only when the combobox text equals the localized text of the first
                // draw-type option, so the result depends on the loaded language strings.
                return ResManager.GetStrOrId(QCGraphDrawTypeIds[0]) == cbxQcGraphDrawType.Text;
            }
        }

        SingleQCDataType DataRangeType
        {
            get
            {
                // Month display maps to Month data and Lot display maps to SpanMonth. The default
                // branch repeats Month for any other value.
                switch (CurDisplayType)
                {
                    case QcMonthDisplayType.Month:
                        return SingleQCDataType.Month;
                    case QcMonthDisplayType.Lot:
                        return SingleQCDataType.SpanMonth;
                    default:
                        return SingleQCDataType.Month;
                }
            }
        }

        /// <summary>
        /// 加入了ParamHigh的常数值
        /// </summary>
        double ParamShowHigh
        {
            get
            {
                // Read from DictionaryServiceOP on each access and not cached here.
                return DictionaryServiceOP.ParamConstValues.ParamHigh;
            }
        }

        /// <summary>
        /// 加入了ParamLow的常数值
        /// </summary>
        double ParamShowLow
        {
            get
            {
                return DictionaryServiceOP.ParamConstValues.ParamLow;
            }
        }

        Boolean IsContentChanged
        {
            get
            {
                // An empty DTO or empty parameter or level selection always counts as unchanged,
                // so IsInputChanged runs only when there is data to compare.
                if (this.IsDtoEmpty)
                {
                    return false;
                }
                return IsInputChanged();
            }
        }

        // 上次选择的项的Level和参数
        private QCMonthPanel.LastDisplayCfgItem LastDisplayInfo
        {
            get
            {
                // The config is read again on every access. With no instrument selected the lookup
                // is skipped, and List.Find returns null when no entry matches both instrument and
                // channel, leaving both names empty.
                QCMonthLastUsedConfig config = ConfigProvider.ReadConfig<QCMonthLastUsedConfig>();
                QCMonthLastUsedItem lastUsed = instrumentType == InstrumentType.None ? null
                    : config.LastUsedItems.Find(p => p.Instrument == instrumentType && p.QcChannelType == curQcChannelType);

                String lastParamName = String.Empty;
                String lastLevel = String.Empty;

                if (lastUsed != null)
                {
                    lastParamName = lastUsed.LastParam;

                    if (this.AllLevelItems.ContainsKey(curPanelDisplayType))
                    {
                        Dictionary<String, QCMaterialLevel[]> currentLevelItems = this.AllLevelItems[curPanelDisplayType];
                        // Reverse lookup: the level key is the one whose material-level array
                        // equals the stored LastLevel under UniqueCollectionEquals. If none
                        // matches, FirstOrDefault yields a default pair, so lastLevel becomes null
                        // rather than empty.
                        lastLevel = currentLevelItems.FirstOrDefault(p => CollectionAdditory.UniqueCollectionEquals(p.Value, lastUsed.LastLevel)).Key;
                    }
                }
                return new QCMonthPanel.LastDisplayCfgItem(curQcChannelType, lastParamName, lastLevel);
            }
        }

        /// <summary>
        /// 界面标签的显示文本
        /// </summary>
        public override void LoadCtrlsText()
        {
            // Suffixes come from SpecailOne and SpecialTwo at call time, so the labels show the
            // display type that was current when this ran.
            base.LoadCtrlsText();

            lxmPrint.Text = ResManager.GetStrOrId("IDS_MENU_PRINT");
            lxmPreview.Text = ResManager.GetStrOrId("IDS_MENU_PREVIEW");
            lxmLostControl.Text = ResManager.GetStrOrId("IDS_QC_LOSECONTROLRULE");

            lblLevel.Text = ResManager.GetStrOrId("IDS_LABEL_LEVEL");
            lblQCPoint.Text = ResManager.GetStrOrId("IDS_QC_POINT");   // "质控点"
            lblParam.Text = ResManager.GetStrOrId("IDS_TITLE_PARAMETER");
            lblQCMonth.Text = ResManager.GetStrOrId("-");
            lblQCYear.Text = ResManager.GetStrOrId("IDS_SET_DEBUG_TIME_RANGE");

            lblHighValidate1.Text = ResManager.GetStrOrId("IDS_LICENCE_EXPIRYDATE") + this.SpecailOne;
            lblHighValidate2.Text = ResManager.GetStrOrId("IDS_LICENCE_EXPIRYDATE") + this.SpecialTwo;
            lblNormalValidate1.Text = ResManager.GetStrOrId("IDS_LICENCE_EXPIRYDATE") + this.SpecailOne;
            lblNormalValidate2.Text = ResManager.GetStrOrId("IDS_LICENCE_EXPIRYDATE") + this.SpecialTwo;
            lblLowValidate1.Text = ResManager.GetStrOrId("IDS_LICENCE_EXPIRYDATE") + this.SpecailOne;
            lblLowValidate2.Text = ResManager.GetStrOrId("IDS_LICENCE_EXPIRYDATE") + this.SpecialTwo;

            lblHighLot1.Text = ResManager.GetStrOrId("IDS_LOT_NO") + this.SpecailOne;
            lblHighLot2.Text = ResManager.GetStrOrId("IDS_LOT_NO") + this.SpecialTwo;
            lblNormalLot1.Text = ResManager.GetStrOrId("IDS_LOT_NO") + this.SpecailOne;
            lblNormalLot2.Text = ResManager.GetStrOrId("IDS_LOT_NO") + this.SpecialTwo;
            lblLowlLot1.Text = ResManager.GetStrOrId("IDS_LOT_NO") + this.SpecailOne;
            lblLowlLot2.Text = ResManager.GetStrOrId("IDS_LOT_NO") + this.SpecialTwo;

            lblHighMean1.Text = ResManager.GetStrOrId("IDS_QC_XBAR") + this.SpecailOne;
            lblHighMean2.Text = ResManager.GetStrOrId("IDS_QC_XBAR") + this.SpecialTwo;
            lblNormalMean1.Text = ResManager.GetStrOrId("IDS_QC_XBAR") + this.SpecailOne;
            lblNormalMean2.Text = ResManager.GetStrOrId("IDS_QC_XBAR") + this.SpecialTwo;
            lblLowMean1.Text = ResManager.GetStrOrId("IDS_QC_XBAR") + this.SpecailOne;
            lblLowMean2.Text = ResManager.GetStrOrId("IDS_QC_XBAR") + this.SpecialTwo;

            lblHighSD1.Text = ResManager.GetStrOrId("IDS_LJ_QC_SD") + this.SpecailOne;
            lblHighSD2.Text = ResManager.GetStrOrId("IDS_LJ_QC_SD") + this.SpecialTwo;
            lblNormalSD1.Text = ResManager.GetStrOrId("IDS_LJ_QC_SD") + this.SpecailOne;
            lblNormalSD2.Text = ResManager.GetStrOrId("IDS_LJ_QC_SD") + this.SpecialTwo;
            lblLowSD1.Text = ResManager.GetStrOrId("IDS_LJ_QC_SD") + this.SpecailOne;
            lblLowSD2.Text = ResManager.GetStrOrId("IDS_LJ_QC_SD") + this.SpecialTwo;

            // The graph control gets its operator, SD, sequence and value captions here, alongside
            // the panel labels.
            lblChannel.Text = ResManager.GetStrOrId("IDS_OPT_GAIN_CAL_CHANNAL");

            //////////////// 初始化图形控件界面

            monthQCCtrl.OperatorStr = ResManager.GetStrOrId("IDS_OPERATOR");
            monthQCCtrl.SDStr = ResManager.GetStrOrId("IDS_LJ_QC_SD");
            monthQCCtrl.SeqStr = ResManager.GetStrOrId("IDS_SEQ_NUM");
            monthQCCtrl.ValueStr = ResManager.GetStrOrId("IDS_SINGLE_QC_VALUE");

            //////////////// 初始化图形控件界面结束

            lblQcDisplayType.Text = ResManager.GetString("IDS_QC_MONTH_GRAPH_DATA_RANGE");
            lblQcGraphDrawType.Text = ResManager.GetStrOrId("IDS_QC_DRAW_METHOD");
        }
        /// <summary>
        /// 返回菜单
        /// </summary>
        /// <returns></returns>
        public override List<QCCommandBarItem> GetMenus()
        {
            List<CommandMenuItem> menuItems = AllMenuItems;

            // Every menu item is wrapped with the same true flag passed to CreateCommandBarItem.
            return menuItems.Select(c => CreateCommandBarItem(c, true)).ToList();
        }
        public override bool CanLeave()
        {
            // The last-used selection is written before the save prompt, so it is stored even if
            // AttentionSave refuses to leave.
            UpdateLastUsedItems();
            return AttentionSave();
        }
        #region 从外部获取的事件处理

        /// <summary>
        /// 取得保存最后 点击时间，并保存进入每一个用户最后进入的界面
        /// </summary>      
        protected override void OnEnter()
        {
            base.OnEnter();
            if (!initDisplayInfo)
            {
                // LastDisplayInfo is read only after RefreshQCChannel and RefreshLevelTips, and
                // its lookup is keyed on curQcChannelType.
                displayInfo = ClientServiceOP.Instance.QCManagementService.GetQCMonthGraphDisplayInfo();
                this.RefreshQCChannel();
                this.RefreshLevelTips();
                QCMonthPanel.LastDisplayCfgItem lastShowCfg = LastDisplayInfo;
                // 这两个函数中会触发cbxParam_selectedIndexChanged进而调用cbxParam_selectedIndexChanged_FF1。因此注意他们调用关系
                RefreshParamComboxItems(lastShowCfg.ParamName);
                RefreshLevelComboxItems(lastShowCfg.Level);
                // The view model receives its conditions after the parameter and level comboboxes
                // are restored, so it sees the restored selection.
                this.InitQCMonthGraphDisplayInfo();
                QCLJMonthlyGraphicViewModel.Instance.SetQCLJMonthlyGraphicModelCondition(CurPointSelectCondition, this.CurDisplayInfo, curQcChannelType, true);
                // The flag is set only at the end, so a failure partway leaves the panel to retry
                // the full load on the next OnEnter.
                initDisplayInfo = true;
            }
        }

        /// <summary>
        /// 离开标签页面时要存储每一个用户最后操作的界面
        /// </summary>
        protected override void OnLeave()
        {
            base.OnLeave();
            // Persists the current display info each time the tab is left.
            SetQCMonthGraphDisplayInfo();
        }

        /// <summary>
        /// 当在仪器权限表里面的仪器选择切换时，调用此方法刷新相关数据
        /// </summary>
        protected override void OnInstrumentChanged()
        {
            base.OnInstrumentChanged();

            // The channel combobox is refreshed even before the first entry. The rest of the
            // refresh needs the display info loaded in OnEnter.
            this.RefreshCmbChannel();
            if (!initDisplayInfo)
            {
                return;
            }

            RefreshQCChannel();
            QCMonthPanel.LastDisplayCfgItem lastShowCfg = LastDisplayInfo;
            RefreshParamComboxItems(lastShowCfg.ParamName);
            RefreshLevelComboxItems(lastShowCfg.Level);
            // Unlike OnEnter, this uses RefreshViewModel with two false flags. Tips, base info and
            // graphics are then redrawn from the refreshed model.
            QCLJMonthlyGraphicViewModel.Instance.RefreshViewModel(this.CurPointSelectCondition, this.CurDisplayInfo, curQcChannelType, false, false);

            this.RefreshLevelTips();
            this.RefreshBaseInfo();
            this.RefreshGraphics();
        }

        /// <summary>
        /// 订阅视图模型的变化事件
        /// </summary>
        protected override void SetModel()
        {
            // Both handlers attach to singletons that outlive the panel, so they are detached in
            // OnHandleDestroyed.
            QCLJMonthlyGraphicViewModel.Instance.LJQCMonthlyGraphicViewModelChanged += new EventHandler(OnInstanceLJQCMonthlyGraphicViewModelChanged);
            LJMultiQCViewModel.Instance.ViewDisplayParamChanged += new EventHandler(OnQCDisplayParamChanged);
            
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            // Removing with a new delegate instance works because delegate equality compares the
            // target object and method, not the instance.
            QCLJMonthlyGraphicViewModel.Instance.LJQCMonthlyGraphicViewModelChanged -= new EventHandler(OnInstanceLJQCMonthlyGraphicViewModelChanged);
            LJMultiQCViewModel.Instance.ViewDisplayParamChanged -= new EventHandler(OnQCDisplayParamChanged);
        }
        #endregion // 从外部获取的事件处理


        /// <summary>
        /// 重MRUserControl类的OnLayout(LayoutEventArgs levent)方法载
        /// 调整自身布局
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            // The condition bar is re-laid out after the base layout has sized the panel.
            this.LayoutPanelCondition();
        }
        private void ComputeLevelComboBoxSuggestedLength()
        {
            // Level names from all display modes (Blood, CRP, A1c) are merged, so one width fits
            // the widest name in any mode and switching modes does not need a resize.
            List<String> levels = this.AllLevelItems.Values.SelectMany(p => p.Keys).ToList();
            Int32 levelSuggestedWidth = UIHelper.ComputeSuggestedWidth(cbxLevel, levels, ComboBoxReservedWidth);
            this.levelComboxSuggestedWidth = levelSuggestedWidth;
        }
    }
}
