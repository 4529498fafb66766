/*
 * Runs the rule-setup screen: a command bar, a clickable rule-route graph on the left and, on the
 * right, an editor panel for the graph node that has focus. Data flows from the
 * ISpecialistViewModel's operating model into the graph (InitRuleGraph), the node panel
 * (GetNextModule and SetData) and the rate labels drawn on graph lines (RefreshRate). Edits flow
 * back through ConfirmAndLeaveCurrentPanel, which compares the panel and the auto-audit checkbox
 * with the model, asks the user in normal mode, and writes the result with UpdateData and the view
 * model. One editor per node type is cached in nodeElementDict, and currentPanel, the focused draw
 * object and the checkbox are kept in step as the user moves between nodes and usages. In dry-run
 * mode a DryrunWorker replays samples over a chosen date range and writes rows to a temporary file
 * that can later be exported as CSV; leaving the module or changing usage is refused until that
 * mode is exited.
 */
using Quavito.Hematology.ClientCommonTypes;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.DryrunRuleStatistics;
using Quavito.Hematology.Logger;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Windows.Forms;
using System.Threading.Tasks;
using Quavito.Hematology.Utility;
using Quavito.Hematology.PublicControls;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// Module panel that the host enters through OnEnter and asks CanLeave before switching away.
    /// Its handlers share the fields below and mostly re-read mode, operating model and edit rights
    /// from viewModel at the moment they run, instead of keeping their own copies.
    /// </summary>
    public class RuleSetup : SizeSensoryModulePanel
    {
        #region Nest Types

        /// <summary>
        /// Tag attached to every command-bar item created in InitializeCommandBar.
        /// GetCommandBarItem finds an item only by comparing this Type, so each type may be used by
        /// one item only.
        /// </summary>
        private class RuleCommandBarItemTag
        {
            private RuleCommandBarItemType type;

            public RuleCommandBarItemType Type
            {
                get { return type; }
                set { type = value; }
            }
            /// <summary>
            /// Gives a readable form when a tag appears in logs or the debugger, for example
            /// RuleCommandBarItem(type=Copy).
            /// </summary>
            public override string ToString()
            {
                return string.Format(CultureInfo.CurrentCulture, "RuleCommandBarItem(type={0})", type);
            }
        }

        /// <summary>
        /// Wraps a SpecialistUsage for the usage combo box, so that items show localized text and
        /// compare by usage value. RefillUsages relies on this value equality to reselect the
        /// previous usage after the list has been rebuilt from new wrapper objects.
        /// </summary>
        private class SpecialistUsageComboBoxItem:IEquatable<SpecialistUsageComboBoxItem>
        {
            private SpecialistUsage usage;

            public SpecialistUsageComboBoxItem(SpecialistUsage srcUsage)
            {
                usage = srcUsage;
            }

            public SpecialistUsage Usage
            {
                get { return usage; }
            }

            /// <summary>
            /// Compares through ObjectHelper.Equals; applying == to the operands inside this
            /// operator would call the operator again.
            /// </summary>
            public static bool operator ==(SpecialistUsageComboBoxItem obj1, SpecialistUsageComboBoxItem obj2)
            {
                return ObjectHelper.Equals(obj1, obj2);
            }

            public static bool operator !=(SpecialistUsageComboBoxItem obj1, SpecialistUsageComboBoxItem obj2)
            {
                return !ObjectHelper.Equals(obj1, obj2);
            }

            #region IEquatable<SpecialistUsageComboBoxItem> Members

            /// <summary>
            /// Two items are equal when they wrap the same usage value. A null argument gives
            /// false, so a missing old selection never matches a new item.
            /// </summary>
            public bool Equals(SpecialistUsageComboBoxItem other)
            {
                if (ReferenceEquals(other, null))
                {
                    return false;
                }
                return usage == other.usage;
            }

            #endregion

            public override bool Equals(object obj)
            {
                return Equals(obj as SpecialistUsageComboBoxItem);
            }

            /// <summary>
            /// The hash is the usage enum value cast to int, which agrees with Equals: equal usages
            /// give equal hashes.
            /// </summary>
            public override int GetHashCode()
            {
                return (int)usage;
            }

            /// <summary>
            /// The combo box shows the localized name that UIHelper returns for the usage.
            /// </summary>
            public override string ToString()
            {
                return UIHelper.GetString(usage);
            }
        }

        /// <summary>
        /// Identifies each command-bar item. InitializeCommandBar assigns every value except None
        /// to exactly one item, which is what lets the accessor properties find their item.
        /// </summary>
        private enum RuleCommandBarItemType
        {
            None,
            ComboBoxUsage,
            CheckUseAutoAudit,
            ExportDebugResult,
            TimeSetting,
            StartDryRun,
            CommitDryRun,
            RuleStatistics,
            DryRunModeControl,
            Import,
            Export,
            Copy
        }

        /// <summary>
        /// Flags returned by IsModelEdited. RuleGraph marks a changed auto-audit checkbox and
        /// RuleNode a changed node panel. Both can be set together, giving 3, and None (0) means
        /// there is nothing to save.
        /// </summary>
        [Flags]
        private enum SpecialistModelEditParts
        {
            None,
            RuleGraph = 0x1,
            RuleNode = 0x2
        }

        #endregion

        //规则调试样本临时文件管理器
        private readonly TempFileManager dryRunSampleTempFileManager;

        //专家规则ViewModel
        private ISpecialistViewModel viewModel;
        //专家规则调试器
        private DryrunWorker dryrunWorker;
        //当前节点模块面板
        private SetupBase currentPanel;
        //规则ToBeDebug调试背景色
        private Color debugModeColor = Color.FromArgb(253, 238, 33);
        //规则Effective背景色
        private Color effetiveModeColor = Color.FromArgb(235, 236, 241);
        //规则调试规则时间范围起始
        private DateTime dryRunBegin = DateTime.MinValue;
        //规则调试规则时间范围结束
        private DateTime dryRunEnd = DateTime.MinValue;
        //指示正在处理checkbox值变化事件
        private bool isHandlingChkUseAutoAuditCheckedChanged = false;
        //专家规则节点DrawObject与RuleGraphElementType映射
        private Dictionary<DrawObject, RuleGraphElementType> drawObjDict = new Dictionary<DrawObject, RuleGraphElementType>();
        //规则节点连接线与下游DrawObject映射
        private Dictionary<LineType, DrawObject> drawLineDic = new Dictionary<LineType, DrawObject>();
        //节点模块面板与RuleGraphElementType映射
        private Dictionary<RuleGraphElementType, SetupBase> nodeElementDict = new Dictionary<RuleGraphElementType, SetupBase>();
        //节点模块面板类型与RuleGraphElementType映射
        private Dictionary<RuleGraphElementType, Type> nodeTypeDict = new Dictionary<RuleGraphElementType, Type>();
        /// <summary>
        /// 组件设计器变量
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 调用构造
        /// </summary>
        public RuleSetup()
        {
            // InitializeComponent must run first, because InitializeCommandBar adds items to
            // commandBar and AdjustSize resizes ruleGraph, and both controls are created there.
            // The node-type map is filled before any GetNextModule call can read it.
            InitializeComponent();
            InitializeCommandBar();
            InitNodeTypeToModuleTypeDict();
            viewModel = new SpecialistViewModel();
            AdjustSize();
            // Dry-run sample rows go to a temp file under the user data root.
            // OnBtnStartDryRunClick begins writing, OnDryrunWorkerFinished ends it, and
            // btnExportDbgRes_Click copies it to a CSV file the user picks.
            dryRunSampleTempFileManager = new TempFileManager(
                Path.Combine(ApplicationEnvironment.UserDataRootDir, "dryrunsample.tmp"),
                10
                );
        }

        #region Properties

        /// <summary>
        /// 获取ruleGraph容器的边界大小
        /// </summary>
        /// <returns></returns>
        private Rectangle ContentBound
        {
            // Area of panelEdit at the origin; ShowModule assigns it as the bounds of the panel it
            // shows. For example, a 987x700 panelEdit gives (0,0,987,700).
            get
            {
                return new Rectangle(0, 0, panelEdit.Width, panelEdit.Height);
            }
        }

        /// <summary>
        /// True only while a DryrunWorker exists. The field is set just before the worker starts
        /// and cleared in OnDryrunWorkerFinished, so CanLeave and the button states treat the whole
        /// run, including a pending cancellation, as running.
        /// </summary>
        private bool IsDryRunning
        {
            get { return dryrunWorker != null; }
        }

        /// <summary>
        /// The accessors below search the command bar by tag type on each call and then take the
        /// hosted control. They depend on InitializeCommandBar having added every item.
        /// </summary>
        private MRCommandBarItem CheckUseAutoAuditCommandItem
        {
            get
            {
                return GetCommandBarItem(RuleCommandBarItemType.CheckUseAutoAudit);
            }
        }

        private MRCheckBox CheckUseAutoAudit
        {
            get
            {
                return CheckUseAutoAuditCommandItem.GetControl<MRCheckBox>();
            }
        }

        private MRCommandBarItem CmbUsageItem
        {
            get
            {
                return GetCommandBarItem(RuleCommandBarItemType.ComboBoxUsage);
            }
        }

        private MRComboBox CmbUsage
        {
            get
            {
                return CmbUsageItem.GetControl<MRComboBox>();
            }
        }

        private MRCommandBarItem BtnExportDebugResultCommandItem
        {
            get
            {
                return GetCommandBarItem(RuleCommandBarItemType.ExportDebugResult);
            }
        }

        private MRButton BtnExportDebugResult
        {
            get
            {
                return BtnExportDebugResultCommandItem.GetControl<MRButton>();
            }
        }

        private MRCommandBarItem BtnTimeSettingItem
        {
            get
            {
                return GetCommandBarItem(RuleCommandBarItemType.TimeSetting);
            }
        }

        private MRButton BtnTimeSetting
        {
            get
            {
                return BtnTimeSettingItem.GetControl<MRButton>();
            }
        }

        private MRCommandBarItem BtnStartDryRunItem
        {
            get
            {
                return GetCommandBarItem(RuleCommandBarItemType.StartDryRun);
            }
        }

        private MRButton BtnStartDryRun
        {
            get
            {
                return BtnStartDryRunItem.GetControl<MRButton>();
            }
        }

        private MRCommandBarItem BtnCommitDryRunItem
        {
            get
            {
                return GetCommandBarItem(RuleCommandBarItemType.CommitDryRun);
            }
        }

        /// <summary>
        /// 规则调试上线按钮
        /// </summary>
        public MRButton BtnCommitDryRun
        {
            get
            {
                return BtnCommitDryRunItem.GetControl<MRButton>();
            }
        }

        private MRCommandBarItem BtnRuleStatisticsItem
        {
            get
            {
                return GetCommandBarItem(RuleCommandBarItemType.RuleStatistics);
            }
        }

        /// <summary>
        /// 规则统计按钮
        /// </summary>
        public MRButton BtnRuleStatistics
        {
            get
            {
                return BtnRuleStatisticsItem.GetControl<MRButton>();
            }
        }

        private MRCommandBarItem BtnDryRunModeControlItem 
        {
            get
            {
                return GetCommandBarItem(RuleCommandBarItemType.DryRunModeControl);
            }
        }

        private MRButton BtnDryRunModeControl
        {
            get
            {
                return BtnDryRunModeControlItem.GetControl<MRButton>();
            }
        }

        private MRCommandBarItem BtnImportItem
        {
            get
            {
                return GetCommandBarItem(RuleCommandBarItemType.Import);
            }
        }

        private MRButton BtnImport
        {
            get
            {
                return BtnImportItem.GetControl<MRButton>();
            }
        }

        private MRCommandBarItem BtnExportItem
        {
            get
            {
                return GetCommandBarItem(RuleCommandBarItemType.Export);
            }
        }

        private MRButton BtnExport
        {
            get
            {
                return BtnExportItem.GetControl<MRButton>();
            }
        }

        private MRCommandBarItem BtnCopyItem
        {
            get
            {
                return GetCommandBarItem(RuleCommandBarItemType.Copy);
            }
        }

        private MRButton BtnCopy
        {
            get
            {
                return BtnCopyItem.GetControl<MRButton>();
            }
        }


        #endregion

        #region Events Proccessing
        /// <summary>
        /// 控件创建时订阅事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleCreated(EventArgs e)
        {
            // Subscriptions are made once the handle exists and are removed in OnHandleDestroyed.
            // A re-created handle therefore subscribes again exactly once, and a control without a
            // handle gets no view-model callbacks.
            base.OnHandleCreated(e);
            this.viewModel.OperateModeChanged += OnSpecialistViewModelOperateModeChanged;
            this.viewModel.OperatingModelUpdated += OnSpecialistViewModelOperatingModelUpdated;
            this.viewModel.ActiveModelUpdated += OnSpecialistViewModelActiveModelUpdated;
        }

        /// <summary>
        /// 控件销毁时取消订阅事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            this.viewModel.OperateModeChanged -= OnSpecialistViewModelOperateModeChanged;
            this.viewModel.OperatingModelUpdated -= OnSpecialistViewModelOperatingModelUpdated;
            this.viewModel.ActiveModelUpdated -= OnSpecialistViewModelActiveModelUpdated;
        }

        /// <summary>
        /// 离开此模块之前检查
        /// </summary>
        /// <returns></returns>
        public override bool CanLeave()
        {
            // Leaving is always refused in dry-run mode. The tip only tells apart a run still in
            // progress from a finished run whose mode must still be exited.
            var mode = viewModel.OperateMode;
            if (mode == SpecialistOperateMode.DryRun)
            {
                //调试模式下不能离开，调试进行中时提示先停止调试
                bool isRunning = IsDryRunning;
                string msg = isRunning ?
                    ResManager.GetStrOrId("IDS_SET_DEBUG_STOP_FIRST_NOTE") :
                    ResManager.GetStrOrId("IDS_SET_DEBUG_EXIT_MODE_NOTE");
                MRMsgTipsHelp.Instance.ShowTipsAtCursor(msg);
                return false;
            }

            // The node panel's own CanLeave runs before any confirmation, so invalid panel data
            // stops the leave before a save prompt appears.
            if (currentPanel != null && !currentPanel.IsDisposed)
            {
                //调试模式之外表现为专家规则修改
                if (!currentPanel.CanLeave()) return false;
            }

            // May show a Yes/No/Cancel prompt and save the operating model. Only Cancel makes it
            // return false.
            return ConfirmAndLeaveCurrentPanel(mode);
        }

        /// <summary>
        /// 加载控件语言
        /// </summary>
        public override void LoadCtrlsText()
        {
            // Replaces the '#'-prefixed texts set in InitializeCommandBar and InitializeComponent
            // with resource strings. RefreshRuleGraphTitle and RefreshControlButtonState later set
            // the title and the mode-button text again according to the mode.
            base.LoadCtrlsText();
            lblTitle.Text = ResManager.GetStrOrId("IDS_SET_EFFECTIVE_RULE_TREE");
            BtnDryRunModeControl.Text = ResManager.GetStrOrId("IDS_SET_DEBUG_MODE");
            BtnTimeSetting.Text = ResManager.GetStrOrId("IDS_SET_DEBUG_TIME_RANGE");
            BtnStartDryRun.Text = ResManager.GetStrOrId("IDS_SET_DEBUG_RULE_START");
            BtnCommitDryRun.Text = ResManager.GetStrOrId("IDS_SET_DEBUG_RULE_SET_EFFECTIVE");
            BtnRuleStatistics.Text = ResManager.GetStrOrId("IDS_RULE_STAT_RULE_STAT");
            BtnImport.Text = ResManager.GetString("IDS_MENU_IMPORT");
            BtnExport.Text = ResManager.GetString("IDS_MENU_EXPROT");
            CheckUseAutoAudit.Text = ResManager.GetStrOrId("IDS_SET_USE_AUTO_VALIDATION_RULE");
            BtnCopy.Text = ResManager.GetStrOrId("IDS_BUTTONTEXT_DUPLICATE");
            BtnExportDebugResult.Text = ResManager.GetStrOrId("IDS_EXPORT_RESULT");
        }

        /// <summary>
        /// 装载规则设置时初始化一些控件数据
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The default dry-run range is the 30 days ending at today's midnight: if today at
            // 00:00 is D, dryRunBegin is D minus 30 days at 00:00 and dryRunEnd is D.
            // OnBtnTimeSettingClick can replace both values.
            dryRunEnd = DateTimeHelper.Now.Date;
            dryRunBegin = dryRunEnd.Subtract(new TimeSpan(30, 0, 0, 0));
            // The auto-audit checkbox is shown only when UserService validation succeeds for
            // AuthCode.EditRule.
            CheckUseAutoAuditCommandItem.Visible =
                    ClientServiceOP.Instance.UserService.Validate(AuthCode.EditRule);
        }

        /// <summary>
        /// 切换到规则模块时的处理
        /// </summary>
        protected override void OnEnter()
        {
            // Order matters: RefillUsages fills the combo box and sets the operating usage on the
            // view model before Poll runs, and every refresh below reads the model that results
            // from both.
            base.OnEnter();
            RefillUsages();
            viewModel.Poll();

            SpecialistOperateMode mode = viewModel.OperateMode;
            AutoAuditRulesModel rulesModel = viewModel.OperatingModel;
            bool canEdit = viewModel.CanEdit;
            // With no operating model, for example when there are no effective usages, the graph,
            // the panels and the disclaimer dialog are all skipped.
            if (rulesModel == null)
            {
                return;
            }

            // The graph has to be built before ShowModule, because SyncDrawObject looks for the
            // focused node among the draw objects created here.
            InitRuleGraph(rulesModel);
            RefreshUseAutoAudit(rulesModel);
            RefreshRuleGraphTitle(mode);
            RefreshControlButtonState(canEdit, mode);
            RefreshDryRunControlEnableState(canEdit, IsDryRunning);
            // Dry-run figures are shown only in dry-run mode. Passing null makes RefreshRate draw
            // only the active model's figures.
            AutoAuditRulesModel dryrunRulesModel =
                mode == SpecialistOperateMode.DryRun ? rulesModel : null;
            RefreshRate(dryrunRulesModel, viewModel.CurrentActiveModel);
            RefreshCurrentPanel(rulesModel);

            // The first node depends on the model: with auto audit allowed the editor opens on
            // SampleAbnormal, otherwise on ForceMicroCheck. A modal disclaimer dialog then follows
            // on every entry that has a model.
            RuleGraphElementType defaultModuleType =
                rulesModel.AllowAutoAudit() ?
                    RuleGraphElementType.SampleAbnormal : RuleGraphElementType.ForceMicroCheck;
            ShowModule(GetNextModule(defaultModuleType, rulesModel), canEdit);

            (new DisclaimerForm()).ShowDialog(this);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);

            // Paints a 4-pixel frame: the whole area in the second-level menu colour, then white
            // inset by 4 on each side. At 1526x755, for example, the white rectangle is
            // (4,4,1518,747).
            using (SolidBrush brush = new SolidBrush(LabXpertColorTable.Instance.SecondLevelMenuBackColor))
            {
                Rectangle rc = new Rectangle(0, 0, this.Width, this.Height);
                e.Graphics.FillRectangle(brush, rc);
                brush.Color = Color.White;
                rc.Inflate(-4, -4);
                e.Graphics.FillRectangle(brush, rc);
            }
        }

        protected override void OnSizeHelperAdjustSizeChanged(object sender, SizeEventArgs e)
        {
            base.OnSizeHelperAdjustSizeChanged(sender, e);
            // Re-applies the graph docking and the current panel's scrolling and minimum size each
            // time the size helper reports a new size type.
            AdjustSize();
        }
        #endregion

        #region CommandBar Relative

        private void InitializeCommandBar()
        {
            RuleCommandBarItemTag tag;
            RuleCommandBarItem item;

            #region CheckUseAutoAudit

            // Each item gets a tag carrying its RuleCommandBarItemType, which is the only way
            // GetCommandBarItem and the accessor properties can find it later. The display texts
            // given here are overwritten in LoadCtrlsText.
            tag = new RuleCommandBarItemTag() { Type = RuleCommandBarItemType.CheckUseAutoAudit };
            item = commandBar.AddCommandItem<RuleCommandBarItem, MRCheckBox>(
                CreateCommandBarCheckBox(
                    "chkUseAutoAudit",
                    new Size(134, 16),
                    "#使用自动审核规则",
                    OnChkUseAutoAuditCheckedChanged
                )
            );
            item.Tag = tag;

            #endregion

            #region CmbUsage

            // Usage selector. Its selection handlers are attached only in RefillUsages, so
            // choosing an entry has no effect until OnEnter has run once.
            tag = new RuleCommandBarItemTag() { Type = RuleCommandBarItemType.ComboBoxUsage };
            item = commandBar.AddCommandItem<RuleCommandBarItem, MRComboBox>(
                CreateCommandBarComboBox(
                    "cmbUsage",
                    new Size(161, 31)
                )
            );
            item.Tag = tag;

            #endregion

            #region BtnDryRunModeControl

            tag = new RuleCommandBarItemTag() { Type = RuleCommandBarItemType.DryRunModeControl };
            item = commandBar.AddCommandItem<RuleCommandBarItem, MRButton>(
                CreateCommandBarButton(
                    "btnDryRunModeControl",
                    true,
                    new Size(187, 34),
                    "#调试模式",
                    OnBtnDryRunModeControlClick
                )
            );
            item.Tag = tag;

            #endregion

            #region BtnExportDebugResult

            // The dry-run result export starts disabled. OnDryrunWorkerFinished enables it only
            // when EndDryRun succeeds, and starting a new run disables it again.
            tag = new RuleCommandBarItemTag() { Type = RuleCommandBarItemType.ExportDebugResult };
            item = commandBar.AddCommandItem<RuleCommandBarItem, MRButton>(
                CreateCommandBarButton(
                    "btnExportDbgRes",
                    false,
                    new Size(136, 34),
                    "#导出结果",
                    btnExportDbgRes_Click
                )
            );
            item.Tag = tag;

            #endregion

            #region BtnTimeSetting

            // The time-range, start, commit and export-result buttons belong to dry-run mode;
            // RefreshControlButtonState hides them in every other mode.
            tag = new RuleCommandBarItemTag() { Type = RuleCommandBarItemType.TimeSetting };
            item = commandBar.AddCommandItem<RuleCommandBarItem, MRButton>(
                CreateCommandBarButton(
                    "btnTimeSetting",
                    true,
                    new Size(127, 34),
                    "#时间设置",
                    OnBtnTimeSettingClick
                )
            );
            item.Tag = tag;

            #endregion

            #region BtnStartDryRun

            tag = new RuleCommandBarItemTag() { Type = RuleCommandBarItemType.StartDryRun };
            item = commandBar.AddCommandItem<RuleCommandBarItem, MRButton>(
                CreateCommandBarButton(
                    "btnStartDryRun",
                    true,
                    new Size(143, 34),
                    "#开始调试",
                    OnBtnStartDryRunClick
                )
            );
            item.Tag = tag;

            #endregion

            #region BtnCommitDryRun

            tag = new RuleCommandBarItemTag() { Type = RuleCommandBarItemType.CommitDryRun };
            item = commandBar.AddCommandItem<RuleCommandBarItem, MRButton>(
                CreateCommandBarButton(
                    "btnCommitDryRun",
                    true,
                    new Size(112, 34),
                    "#上线",
                    OnBtnCommitDryRunClick
                )
            );
            item.Tag = tag;

            #endregion

            #region BtnImport

            tag = new RuleCommandBarItemTag() { Type = RuleCommandBarItemType.Import };
            item = commandBar.AddCommandItem<RuleCommandBarItem, MRButton>(
                CreateCommandBarButton(
                    "btnImport",
                    true,
                    new Size(121, 34),
                    "#导入",
                    OnBtnImportClick
                )
            );
            item.Tag = tag;

            #endregion

            #region BtnExport

            tag = new RuleCommandBarItemTag() { Type = RuleCommandBarItemType.Export };
            item = commandBar.AddCommandItem<RuleCommandBarItem, MRButton>(
                CreateCommandBarButton(
                    "btnExport",
                    true,
                    new Size(121, 34),
                    "#导出",
                    OnBtnExportClick
                )
            );
            item.Tag = tag;

            #endregion

            #region BtnCopy

            tag = new RuleCommandBarItemTag() { Type = RuleCommandBarItemType.Copy };
            item = commandBar.AddCommandItem<RuleCommandBarItem, MRButton>(
                CreateCommandBarButton(
                    "btnCopy",
                    true,
                    new Size(121, 34),
                    "#复制",
                    OnBtnCopyClick
                )
            );
            item.Tag = tag;

            #endregion

            #region BtnRuleStatistics

            tag = new RuleCommandBarItemTag() { Type = RuleCommandBarItemType.RuleStatistics };
            item = commandBar.AddCommandItem<RuleCommandBarItem, MRButton>(
                CreateCommandBarButton(
                    "btnRuleStatistics",
                    true,
                    new Size(143, 34),
                    "#规则统计",
                    OnBtnRuleStatisticsClick
                )
            );
            item.Tag = tag;

            #endregion

            // Sets the start offset of the item row to 10, replacing the 0 set in
            // InitializeComponent.
            commandBar.CommandItemsStartOffset = 10;
        }

        private MRCheckBox CreateCommandBarCheckBox(
            string name,
            Size size,
            string text,
            EventHandler checkChangedHandler
        )
        {
            MRCheckBox checkBox = new MRCheckBox();
            checkBox.AutoSize = true;
            checkBox.Image = null;
            checkBox.Name = name;
            checkBox.Padding = new Padding(4, 0, 4, 0);
            checkBox.Size = size;
            checkBox.Text = text;
            checkBox.UseVisualStyleBackColor = true;
            // The handler is attached only here. OnChkUseAutoAuditCheckedChanged protects itself
            // against the Checked changes this class makes in code through
            // isHandlingChkUseAutoAuditCheckedChanged.
            checkBox.CheckedChanged += checkChangedHandler;
            return checkBox;
        }

        private MRComboBox CreateCommandBarComboBox(
            string name,
            Size size
                )
        {
            // The DropDownList style with owner-drawn items of fixed 25-pixel height lets the user
            // pick only a listed usage and never type one.
            MRComboBox comboBox = new MRComboBox()
            {
                AdvancedProperty = { 
                    AutoSizeDropDownWith = true,
                    DeselectInUnfocusedState = true,
                    DeselectOnFontChanged = true,
                    ForbidKeyboardChgeSelect = false,
                    NormalBackColor = SystemColors.Window,
                    ReadOnlyBackColor = SystemColors.Control,
                    Trim = TrimMode.Both
                },
                DrawMode = DrawMode.OwnerDrawFixed,
                DropDownStyle = ComboBoxStyle.DropDownList,
                FormattingEnabled = true,
                ItemHeight = 25,
                Name = name,
                ReadOnly = false,
                Size = size
            };
            return comboBox;
        }

        private MRButton CreateCommandBarButton(
            string name,
            bool enabled,
            Size size,
            string text,
            EventHandler clickHandler
        )
        {
            // Transparent flat look with no border and a fixed height of 34, which matches the
            // 34-pixel heights that InitializeCommandBar passes. The enabled state is set
            // separately for each button.
            MRButton button = new MRButton();
            button.BackColor = System.Drawing.Color.Transparent;
            button.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            button.ConstHeight = 34;
            button.Enabled = enabled;
            button.FlatAppearance.BorderSize = 0;
            button.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            button.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            button.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            button.Image = null;
            button.Name = name;
            button.Size = size;
            button.Text = text;
            button.UseVisualStyleBackColor = false;
            button.Click += clickHandler;
            return button;
        }

        /// <summary>
        /// Linear search over the bar's items by tag type. It returns null when no item carries
        /// that type, so callers depend on InitializeCommandBar having added every type.
        /// </summary>
        private MRCommandBarItem GetCommandBarItem(RuleCommandBarItemType type)
        {
            foreach (MRCommandBarItem item in commandBar.CommandItems)
            {
                RuleCommandBarItemTag tag = item.GetTag<RuleCommandBarItemTag>();
                if (tag.Type == type)
                {
                    return item;
                }
            }
            return null;
        }

        #endregion

        #region UI Relative

        #region Common UI

        /// <summary>
        /// 刷新当前应用概要相关combobox的可选项列表
        /// </summary>
        private void RefillUsages()
        {
            // A null usage list from the view model is treated as empty.
            var cmbBox = CmbUsage;
            SpecialistUsage[] usages = null;
            int count = 0;
            try
            {
                usages = viewModel.EffectiveUsages;
                usages = usages == null ? new SpecialistUsage[] { } : usages;
                count = usages.Length;
                //暂时移除事件处理--手动调用后续处理
                cmbBox.SelectedIndexChanged -= OnCmbUsageSelectIndexChanged;
                cmbBox.SelectedIndexChanging -= OnCmbUsageSelectIndexChanging;
                // The old selection is read before Clear so the same usage can be selected again
                // in the rebuilt list. The wrappers are new objects, so the match relies on value
                // equality.
                SpecialistUsageComboBoxItem oldSelection = cmbBox.SelectedItem as SpecialistUsageComboBoxItem;
                var items = usages.Select(u => new SpecialistUsageComboBoxItem(u)).ToArray();
                cmbBox.Items.Clear();
                cmbBox.Items.AddRange(items.Cast<Object>().ToArray());
                // With no usages the box stays empty and the operating model is left unchanged.
                // Otherwise the previous usage is kept when it is still present, else the first
                // item is taken. For example, with the old usage missing from [U1, U2], U1 is
                // selected. ChangeOperatingModel is then called directly because the handlers are
                // detached.
                if (count > 0)
                {
                    var find = items.FirstOrDefault(i => i.Equals(oldSelection));
                    var newSelection = find != null ? find : items[0];
                    cmbBox.SelectedItem = newSelection;
                    viewModel.ChangeOperatingModel(newSelection.Usage);
                }
            }
            finally
            {
                // Each handler is removed before it is added, so exactly one subscription remains
                // whether or not the try block reached its own removal.
                cmbBox.SelectedIndexChanged -= OnCmbUsageSelectIndexChanged;
                cmbBox.SelectedIndexChanged += OnCmbUsageSelectIndexChanged;
                cmbBox.SelectedIndexChanging -= OnCmbUsageSelectIndexChanging;
                cmbBox.SelectedIndexChanging += OnCmbUsageSelectIndexChanging;
            }
        }

        //应用概要修改
        private void OnCmbUsageSelectIndexChanged(object sender, EventArgs e)
        {
            // The locals start at failure values and are logged together in finally whenever the
            // handler does not reach its end.
            SpecialistUsageComboBoxItem selection = null;
            bool showModuleRes = false;
            SpecialistOperateMode mode = default(SpecialistOperateMode);
            bool canEdit = false;
            bool isSuccess = false;

            try
            {
                selection = CmbUsage.SelectedItem as SpecialistUsageComboBoxItem;
                if (selection == null)
                {
                    return;
                }

                SpecialistUsage usage = selection.Usage;
                // The view model switches its operating model first; the checkbox, graph and panel
                // below are all rebuilt from the model it returns afterwards.
                viewModel.ChangeOperatingModel(usage);
                AutoAuditRulesModel operatingModel = viewModel.OperatingModel;
                bool useAutoAudit = operatingModel.AllowAutoAudit();
                // The checkbox follows the new model; its change handler is kept out of this.
                isHandlingChkUseAutoAuditCheckedChanged = true;
                try
                {
                    RefreshUseAutoAudit(operatingModel);
                }
                finally
                {
                    isHandlingChkUseAutoAuditCheckedChanged = false;
                }
                mode = viewModel.OperateMode;
                canEdit = viewModel.CanEdit;
                // The graph is rebuilt for the new model before a node is shown, because
                // SyncDrawObject inside ShowModule needs the new draw objects.
                InitRuleGraph(operatingModel);
                // The start node follows the model's auto-audit setting, as in OnEnter. If the
                // cached panel for that node is already current, ShowModule only re-syncs the
                // focus, but SetData inside GetNextModule has still reloaded it with the new
                // usage's data.
                showModuleRes = useAutoAudit ?
                    ShowModule(
                        GetNextModule(
                            RuleGraphElementType.SampleAbnormal,
                            operatingModel),
                        canEdit) :
                    ShowModule(
                        GetNextModule(
                            RuleGraphElementType.ForceMicroCheck,
                            operatingModel),
                        canEdit);
                // False means no usable panel could be shown. Rates and buttons then stay as they
                // were and the failure is logged.
                if (!showModuleRes)
                {
                    return;
                }
                RefreshRate(
                    mode == SpecialistOperateMode.DryRun ? operatingModel : null,
                    viewModel.CurrentActiveModel
                );
                RefreshControlButtonState(viewModel.CanEdit, mode);
                isSuccess = true;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess,
                    "RuleSetup.OnCmbUsageSelectIndexChanged:fail, selection is {0}, showModuleRes is {1}, mode is {2}, canEdit is {3}.",
                    selection, showModuleRes, mode, canEdit
                );
            }
        }

        //应用概要修改验证
        private void OnCmbUsageSelectIndexChanging(object sender, CancelEventArgs e)
        {
            // Runs the module-level CanLeave before the selection moves, so dry-run mode blocks a
            // usage change and edited node data is confirmed or saved against the old usage first.
            // Cancelling keeps the old selection.
            bool canLeave = false;
            try
            {
                canLeave = CanLeave();
                e.Cancel = !canLeave;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!canLeave,
                    "RuleSetup.OnCmbUsageSelectIndexChanging:cannot leave");
            }
        }

        //自动审核开/关操作
        //即此处由开启自动审核规则变更为不开启自动审核规则使用微观审核规则
        private void OnChkUseAutoAuditCheckedChanged(object sender, EventArgs e)
        {
            // The checkbox value is read before any work, so the log records what the user
            // clicked.
            MRCheckBox chk = CheckUseAutoAudit;
            bool isChecked = chk.Checked;

            bool isCurrentHandlingEvent = false;
            bool needRestoreHainginEvent = false;
            bool allowUseAutoAudit = false;
            bool isSuccess = false;
            SpecialistOperateMode mode = default(SpecialistOperateMode);
            bool canChangeModule = false;
            bool showModuleRes = false;
            bool canEdit = false;
            AutoAuditRulesModel rulesModel = null;

            try
            {
                // Guard against re-entry. RefreshUseAutoAudit and the Checked assignment below
                // change the box in code while the flag is set, and the nested events they raise
                // return here without acting.
                isCurrentHandlingEvent = isHandlingChkUseAutoAuditCheckedChanged;
                if (isCurrentHandlingEvent)
                {
                    return;
                }

                rulesModel = viewModel.OperatingModel;
                if (rulesModel == null)
                {
                    //数据模型没有提供则表示不可编辑设置状态
                    return;
                }

                // The flag is raised only after the early returns, and needRestoreHainginEvent
                // records that this call set it, so the finally block clears only a flag it raised
                // itself.
                isHandlingChkUseAutoAuditCheckedChanged = true;
                needRestoreHainginEvent = true;

                //离开前确认并提交面板数据--此方法是有副作用的
                canEdit = viewModel.CanEdit;
                mode = viewModel.OperateMode;
                // ConfirmAndLeaveCurrentPanel sees a checkbox that differs from the model as a
                // RuleGraph edit. On Yes, or in dry-run mode, UpdateEditContents stores the new
                // state; on No or Cancel the model keeps the old one.
                canChangeModule = ConfirmAndLeaveCurrentPanel(mode);
                bool allowChecked = rulesModel.AllowAutoAudit();
                // The box is then set from the model, so it shows what the model now holds. For
                // example, model false and the user checks the box: after Yes it stays checked,
                // after No or Cancel it is cleared again.
                chk.Checked = allowChecked;
                if (!canChangeModule)
                {
                    //用户取消则不再继续
                    return;
                }

                // The graph is rebuilt because the route itself depends on the setting:
                // RuleRouteGraph with auto audit, ForceMicroRuleRouteGrahp without it.
                InitRuleGraph(rulesModel);
                showModuleRes = allowChecked ?
                    ShowModule(
                        GetNextModule(
                            RuleGraphElementType.SampleAbnormal,
                            rulesModel),
                        canEdit) :
                    ShowModule(
                        GetNextModule(
                            RuleGraphElementType.ForceMicroCheck,
                            rulesModel),
                        canEdit);
                if (!showModuleRes)
                {
                    return;
                }
                RefreshRate(
                    mode == SpecialistOperateMode.DryRun ? rulesModel : null,
                    viewModel.CurrentActiveModel
                );
                RefreshControlButtonState(viewModel.CanEdit, mode);
                isSuccess = true;
            }
            finally
            {
                //无论按钮的值变化事件是怎样结束的，是成功或者失败，isHandlingChkUseAutoAuditCheckedChanged都要归还值
                if (needRestoreHainginEvent)
                {
                    isHandlingChkUseAutoAuditCheckedChanged = false;
                }
                // Every early return, including a user's Cancel, is logged here with the state
                // reached so far.
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "RuleSetup.OnChkAutoAuditCheckedChanged:fail, isChecked is {0}, isCurrentHandlingEvent is {1}, needRestoreHainginEvent is {2}, allowUseAutoAudit is {3}, mode is {4}, canChangeModule is {5}, showModuleRes is {6}, isSuccess is {7}.",
                         isChecked, isCurrentHandlingEvent, needRestoreHainginEvent, allowUseAutoAudit, mode, canChangeModule, showModuleRes, isSuccess
                    );
                }
            }
        }

        private void RefreshUseAutoAudit(AutoAuditRulesModel model)
        {
            // Setting Checked raises OnChkUseAutoAuditCheckedChanged when the value changes;
            // OnCmbUsageSelectIndexChanged raises the guard flag first so that no save path runs.
            CheckUseAutoAudit.Checked = model.AllowAutoAudit();
        }

        private void RefreshRuleGraphTitle(SpecialistOperateMode mode)
        {
            // The title and the title-bar colour mark the mode: the yellow debug colour in dry-run
            // mode, the grey effective colour otherwise.
            lblTitle.Text = mode == SpecialistOperateMode.DryRun ?
                ResManager.GetStrOrId("IDS_SET_DEBUG_RULE_TREE") :
                ResManager.GetStrOrId("IDS_SET_EFFECTIVE_RULE_TREE");
            titleBar.BackColor = mode == SpecialistOperateMode.DryRun ? debugModeColor : effetiveModeColor;
        }

        /// <summary>
        /// 根据专家规则调试状态调节各种按钮的可用状态
        /// </summary>
        /// <param name="canEdit">是否拥有专家编辑权限</param>
        /// <param name="mode">调试状态</param>
        private void RefreshControlButtonState(bool canEdit, SpecialistOperateMode mode)
        {
            // One button toggles between the modes, so its text names the mode it will switch to.
            BtnDryRunModeControl.Text = mode == SpecialistOperateMode.DryRun ?
                ResManager.GetStrOrId("IDS_SET_EXIT_DEBUG_MODE") :
                ResManager.GetStrOrId("IDS_SET_DEBUG_MODE");

            //调试模式下修改自动审核开关没有意义
            CheckUseAutoAudit.Enabled = mode != SpecialistOperateMode.DryRun;
            
            //非调试模式时不可见的按钮
            BtnTimeSettingItem.Visible = mode == SpecialistOperateMode.DryRun;
            BtnStartDryRunItem.Visible = mode == SpecialistOperateMode.DryRun;
            BtnCommitDryRunItem.Visible = mode == SpecialistOperateMode.DryRun;
            BtnExportDebugResultCommandItem.Visible = mode == SpecialistOperateMode.DryRun;

            // Import needs edit rights and a mode other than dry-run; export needs only a mode
            // other than dry-run; copy also needs the view model's SupportCopy.
            BtnImportItem.Visible = viewModel != null && viewModel.CanEdit && mode != SpecialistOperateMode.DryRun;
            BtnExportItem.Visible = mode != SpecialistOperateMode.DryRun;
            BtnCopyItem.Visible =
                (mode != SpecialistOperateMode.DryRun) && viewModel != null && viewModel.CanEdit && viewModel.SupportCopy;

            // Rule statistics appear only outside dry-run mode, with edit rights, and when the
            // configured client language is Chinese.
            Quavito.Hematology.ClientCommonTypes.EnvironmentConfig envConfig = ConfigProvider.ReadConfig<Quavito.Hematology.ClientCommonTypes.EnvironmentConfig>();
            BtnRuleStatisticsItem.Visible =
                (mode != SpecialistOperateMode.DryRun) && viewModel != null && viewModel.CanEdit
                && (envConfig.CurrLanguage == MRLanguageType.Chinese);
        }

        /// <summary>
        /// 调节支持调试模式各个按钮的可用状态
        /// </summary>
        /// <param name="canEdit">是否拥有专家编辑权限</param>
        /// <param name="isDryRunning">专家规则调试是否正在进行中</param>
        private void RefreshDryRunControlEnableState(bool canEdit, bool isDryRunning)
        {
            //调试进行过程中不可用按钮
            BtnDryRunModeControl.Enabled = canEdit && !isDryRunning;
            // Time range, commit and statistics do not depend on edit rights here but are locked
            // while a run is in progress; the mode button also needs edit rights. The start button
            // is not touched, so it remains available to cancel a run.
            BtnTimeSetting.Enabled = !isDryRunning;
            BtnCommitDryRun.Enabled = !isDryRunning;
            BtnRuleStatistics.Enabled = !isDryRunning;
        }

        private void RefreshCurrentPanel(AutoAuditRulesModel model)
        {
            SetupBase panel = currentPanel;
            bool isPanelDisposed = false;
            bool beginUpdateRes = false;
            bool endUpdateRes = false;
            bool isSuccess = false;

            try
            {
                // A missing or disposed panel ends the method early, and that case is logged as a
                // failure.
                if (panel == null) return;
                isPanelDisposed = panel.IsDisposed;
                if (isPanelDisposed) return;
                // BeginUpdate and EndUpdate bracket SetData so the panel is not redrawn while its
                // contents are replaced, and Refresh then repaints it once. Success requires both
                // native calls to return true.
                beginUpdateRes = NativeMethods.BeginUpdate(panel);
                SetData(currentPanel, model);
                endUpdateRes = NativeMethods.EndUpdate(panel);
                currentPanel.Refresh();
                isSuccess = beginUpdateRes && endUpdateRes;
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "RuleSetup.RefreshCurrentPanel:fail, model is {0}, panel is {1}, isPanelDisposed is {2}, beginUpdateRes is {3}, endUpdateRes is {4}, isSuccess is {5}.",
                        model, panel, isPanelDisposed, beginUpdateRes, endUpdateRes, isSuccess
                    );
                }
            }
        }

        /// <summary>
        /// 刷新连接线文本显示的规则通过率
        /// </summary>
        /// <param name="dryrunRulesModel">专家规则调试的临时规则 相当于 专家规则数据</param>
        /// <param name="activeRulesModel">专家规则当前生效规则</param>
        private void RefreshRate(AutoAuditRulesModel dryrunRulesModel, AutoAuditRulesModel activeRulesModel)
        {
            // Either model may be null; a null model leaves its figures as empty strings.
            SpecialistModel mdlDryrun = dryrunRulesModel == null ? null : dryrunRulesModel.Rules;
            SpecialistModel mdlActive = activeRulesModel == null ? null : activeRulesModel.Rules;

            // One pass per graph line. Each key is the (pre-link node, line type) pair that
            // InitRuleGraph registered.
            foreach (var key in drawLineDic.Keys)
            {
                // Per-node statistics are found through the node the line leaves from, and the
                // first match is used.
                NodeModel oriModelDryrun = mdlDryrun == null ? null :
                    mdlDryrun.NodeRunStatist.FirstOrDefault(n => n.NodeElementType == key.PreLink);
                NodeModel oriModelActive = mdlActive == null ? null :
                    mdlActive.NodeRunStatist.FirstOrDefault(n => n.NodeElementType == key.PreLink);
                string valueDryrun = string.Empty;
                string valueActive = string.Empty;
                // Only the fail line leaving SampleAbnormal gets the bracketed mode captions,
                // which label the dry-run figure and the normal figure.
                bool isMicroStat = key.PreLink == RuleGraphElementType.SampleAbnormal &&
                        key.Result == RuleGraphElementType.FailLine;
                string titleMircroStatDryRun = isMicroStat
                     ? string.Format(CultureInfo.CurrentCulture, "({0})", ResManager.GetStrOrId("IDS_SET_DEBUG_MODE_STATISTIC"))
                     : string.Empty;
                string titleMircroStatActive = isMicroStat
                     ? string.Format(CultureInfo.CurrentCulture, "({0})", ResManager.GetStrOrId("IDS_SET_NORMAL_MODE_STATISTIC"))
                     : string.Empty;

                // Fail lines show the source node's fail rate. Manual, rerun and micro-check lines
                // show whole-model route shares from FinalStat, independent of the source node.
                // Any other line, such as NormalLine, shows the source node's pass rate.
                switch (key.Result)
                {
                    case RuleGraphElementType.FailLine:
                        valueDryrun = oriModelDryrun == null ? string.Empty : RuleInputHelper.FormatRate(oriModelDryrun.FailRate);
                        valueActive = oriModelActive == null ? string.Empty : RuleInputHelper.FormatRate(oriModelActive.FailRate);
                        break;
                    case RuleGraphElementType.ManualLine:
                        valueDryrun = mdlDryrun == null ? string.Empty : RuleInputHelper.FormatRate(mdlDryrun.FinalStat[RouteFinalStat.ManualAuditWithoutRerun]);
                        valueActive = mdlActive == null ? string.Empty : RuleInputHelper.FormatRate(mdlActive.FinalStat[RouteFinalStat.ManualAuditWithoutRerun]);
                        break;
                    case RuleGraphElementType.RerunLine:
                        valueDryrun = mdlDryrun == null ? string.Empty : RuleInputHelper.FormatRate(mdlDryrun.FinalStat[RouteFinalStat.Rerun]);
                        valueActive = mdlActive == null ? string.Empty : RuleInputHelper.FormatRate(mdlActive.FinalStat[RouteFinalStat.Rerun]);
                        break;
                    case RuleGraphElementType.MicroCheckLine:
                        valueDryrun = mdlDryrun == null ? string.Empty : RuleInputHelper.FormatRate(mdlDryrun.FinalStat[RouteFinalStat.MicroCheck]);
                        valueActive = mdlActive == null ? string.Empty : RuleInputHelper.FormatRate(mdlActive.FinalStat[RouteFinalStat.MicroCheck]);
                        break;
                    default:
                        valueDryrun = oriModelDryrun == null ? string.Empty : RuleInputHelper.FormatRate(oriModelDryrun.PassRate);
                        valueActive = oriModelActive == null ? string.Empty : RuleInputHelper.FormatRate(oriModelActive.PassRate);
                        break;
                }
                // The cast holds because only lines are stored in drawLineDic, and
                // CreateDrawObject builds a DrawLine for every line type.
                DrawLine lineModel = (DrawLine)drawLineDic[key];
                // With a dry-run model the label is a 2x2 grid: row 0 is the active value in black
                // with its grey caption, row 1 the dry-run value in blue with its caption. A
                // SampleAbnormal fail line, for example, shows the active rate above the dry-run
                // rate, each tagged with its mode. Without a dry-run model it is a single black
                // active value.
                if (mdlDryrun != null)
                {
                    lineModel.TextData = new DrawLineTextData[2, 2];
                    lineModel.TextData[0, 0] = new DrawLineTextData(valueActive, Color.Black);
                    lineModel.TextData[0, 1] = new DrawLineTextData(titleMircroStatActive, Color.Gray);
                    lineModel.TextData[1, 0] = new DrawLineTextData(valueDryrun, Color.Blue);
                    lineModel.TextData[1, 1] = new DrawLineTextData(titleMircroStatDryRun, Color.Gray);
                }
                else
                {
                    lineModel.TextData = new DrawLineTextData[1, 1];
                    lineModel.TextData[0, 0] = new DrawLineTextData(valueActive, Color.Black);
                }
            }
            // One Invalidate after all lines are updated makes the graph repaint with the new
            // text.
            ruleGraph.Invalidate();
        }

        /// <summary>
        /// 初始化专家规则引擎节点名称与类型映射
        /// </summary>
        private void InitNodeTypeToModuleTypeDict()
        {
            // Maps each editable node type to the panel class that GetNextModule creates.
            // SyncDrawObject reads the same map in reverse, so each panel type may appear only
            // once.
            nodeTypeDict.Clear();
            nodeTypeDict.Add(RuleGraphElementType.SampleAbnormal, typeof(ExceptionSetup));
            nodeTypeDict.Add(RuleGraphElementType.CrisisValue, typeof(DangerSetupPanel));
            nodeTypeDict.Add(RuleGraphElementType.FlagParamRange, typeof(ParamAndAlertPanel));
            nodeTypeDict.Add(RuleGraphElementType.AbnormalDltCheck, typeof(AbnormalDeltaCheckPanel));
            nodeTypeDict.Add(RuleGraphElementType.ForceNegitive, typeof(NegativeCheckPanel));
            nodeTypeDict.Add(RuleGraphElementType.NormalDltCheck, typeof(DeltaCheckPanel));
            nodeTypeDict.Add(RuleGraphElementType.ForcePositive, typeof(PositiveCheckPanel));
            nodeTypeDict.Add(RuleGraphElementType.ForceMicroCheck, typeof(MicroCheckPanel));
        }

        /// <summary>
        /// 初始化专家规则规则引擎节点及连接线DrawObject
        /// </summary>
        /// <param name="rulesModel"></param>
        private void InitRuleGraph(AutoAuditRulesModel rulesModel)
        {
            // A null rules model or null Rules leaves the previous graph on screen.
            SpecialistModel model = rulesModel == null ? null : rulesModel.Rules;
            if (model == null)
            {
                return;
            }

            bool useAutoAudit = rulesModel.AllowAutoAudit();
            // Models that allow auto audit use RuleRouteGraph; all others use
            // ForceMicroRuleRouteGrahp.
            List<RuleGraphElementDescription> graph =
                useAutoAudit ?
                    model.RuleRouteGraph : model.ForceMicroRuleRouteGrahp;
            GraphicsList newGraphList = new GraphicsList();
            // Both maps are cleared because the old draw objects go away with the old
            // GraphicsList; stale entries would send clicks and rate text to objects that are no
            // longer drawn.
            drawLineDic.Clear();
            drawObjDict.Clear();
            for (int i = 0; i < graph.Count; i++)
            {
                DrawObject newObject = CreateDrawObject(graph[i]);
                newGraphList.Add(newObject);
                // Node rectangles are registered for click handling, lines are keyed for
                // RefreshRate, and end-state ellipses are only drawn. Dictionary.Add throws on a
                // repeated key, so a graph must not list the same node twice or the same
                // (pre-link, line type) pair twice.
                switch (graph[i].ElementType)
                {
                    case RuleGraphElementType.SampleAbnormal:
                    case RuleGraphElementType.CrisisValue:
                    case RuleGraphElementType.FlagParamRange:
                    case RuleGraphElementType.AbnormalDltCheck:
                    case RuleGraphElementType.NormalDltCheck:
                    case RuleGraphElementType.ForceNegitive:
                    case RuleGraphElementType.ForcePositive:
                    case RuleGraphElementType.ForceMicroCheck:
                        drawObjDict.Add(newObject, graph[i].ElementType);
                        newObject.MouseClick += new EventHandler<MouseEventArgs>(OnDrawObjectMouseClick);
                        break;
                    case RuleGraphElementType.NormalLine:
                    case RuleGraphElementType.FailLine:
                    case RuleGraphElementType.ManualLine:
                    case RuleGraphElementType.RerunLine:
                    case RuleGraphElementType.MicroCheckLine:
                        drawLineDic.Add(new LineType(graph[i].PreLinkElement, graph[i].ElementType), newObject);
                        break;
                }
            }
            // Assigning the new list replaces all drawn objects in one step.
            ruleGraph.GraphicsList = newGraphList;
            ruleGraph.Invalidate();
        }

        private DrawObject CreateDrawObject(RuleGraphElementDescription description)
        {
            // The element kind decides the shape: lines, node rectangles or end-state ellipses.
            // Any other element type gives null.
            switch (description.ElementType)
            {
                case RuleGraphElementType.NormalLine:
                case RuleGraphElementType.FailLine:
                case RuleGraphElementType.ManualLine:
                case RuleGraphElementType.RerunLine:
                case RuleGraphElementType.MicroCheckLine:
                    DrawLine newLine = new DrawLine();
                    newLine.Font = LabXpertThemeManager.GetLanguageFont(10, FontStyle.Bold, GraphicsUnit.Point);
                    newLine.BorderColor = GetElementBorderColor(description.ElementType);
                    newLine.FocusedBorderColor = GetElementFocusedBorderColor(description.ElementType);
                    newLine.BorderWidth = GetLineWidth(description.ElementType);
                    newLine.FocusedBorderWidth = GetFocusedLineWidth(description.ElementType);
                    newLine.Focused = false;
                    newLine.Text = string.Empty;
                    newLine.TextColor = GetElementTextColor(description.ElementType);
                    newLine.FocusedTextColor = GetElementFocusedTextColor(description.ElementType);
                    // Every point is copied, so a line can bend at any number of vertices.
                    List<Point> pList = new List<Point>();
                    for (int i = 0; i < description.Points.Count(); i++)
                    {
                        pList.Add(new Point(description.Points[i].X, description.Points[i].Y));
                    }
                    newLine.Points = pList;
                    return newLine;
                case RuleGraphElementType.SampleAbnormal:
                case RuleGraphElementType.CrisisValue:
                case RuleGraphElementType.FlagParamRange:
                case RuleGraphElementType.AbnormalDltCheck:
                case RuleGraphElementType.NormalDltCheck:
                case RuleGraphElementType.ForceNegitive:
                case RuleGraphElementType.ForcePositive:
                case RuleGraphElementType.ForceMicroCheck:
                    DrawRectangle newRectangle = new DrawRectangle();
                    newRectangle.BorderColor = GetElementBorderColor(description.ElementType);
                    newRectangle.FocusedBorderColor = GetElementFocusedBorderColor(description.ElementType);
                    newRectangle.BorderWidth = GetLineWidth(description.ElementType);
                    newRectangle.FocusedBorderWidth = GetFocusedLineWidth(description.ElementType);
                    newRectangle.FillColor = GetElementFillColor(description.ElementType);
                    newRectangle.FocusedFillColor = GetElementFocusedFillColor(description.ElementType);
                    newRectangle.Font = LabXpertThemeManager.GetLanguageFont(11, FontStyle.Bold, GraphicsUnit.Point);
                    newRectangle.Text = GetElementText(description.ElementType);
                    newRectangle.TextColor = GetElementTextColor(description.ElementType);
                    newRectangle.FocusedTextColor = GetElementFocusedTextColor(description.ElementType);
                    // The first two points are opposite corners: (10,20) and (110,70) give a
                    // rectangle at (10,20) sized 100x50.
                    Rectangle bounds = Rectangle.FromLTRB(
                        description.Points[0].X, description.Points[0].Y, description.Points[1].X, description.Points[1].Y);
                    newRectangle.SetRectangle(bounds.X, bounds.Y, bounds.Width, bounds.Height);
                    return newRectangle;
                case RuleGraphElementType.AutoAudited:
                case RuleGraphElementType.WaitMicroCheck:
                case RuleGraphElementType.WaitManualAudit:
                case RuleGraphElementType.Rerun:
                    // Ellipses mark the route's end states and use the same two-corner layout as
                    // the node rectangles.
                    DrawEllipse newEllipse = new DrawEllipse();
                    newEllipse.BorderColor = GetElementBorderColor(description.ElementType);
                    newEllipse.FocusedBorderColor = GetElementFocusedBorderColor(description.ElementType);
                    newEllipse.BorderWidth = GetLineWidth(description.ElementType);
                    newEllipse.FocusedBorderWidth = GetFocusedLineWidth(description.ElementType);
                    newEllipse.FillColor = GetElementFillColor(description.ElementType);
                    newEllipse.FocusedFillColor = GetElementFocusedFillColor(description.ElementType);
                    newEllipse.Font = LabXpertThemeManager.GetLanguageFont(11, FontStyle.Bold, GraphicsUnit.Point);
                    newEllipse.Text = GetElementText(description.ElementType);
                    newEllipse.TextColor = GetElementTextColor(description.ElementType);
                    newEllipse.FocusedTextColor = GetElementFocusedTextColor(description.ElementType);
                    Rectangle boundsF = Rectangle.FromLTRB(
                        description.Points[0].X, description.Points[0].Y, description.Points[1].X, description.Points[1].Y);
                    newEllipse.SetRectangle(boundsF.X, boundsF.Y, boundsF.Width, boundsF.Height);
                    return newEllipse;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Node text is dark grey and turns white when focused against the blue focused fill; end
        /// states keep dark blue in both states, and lines use black.
        /// </summary>
        private Color GetElementTextColor(RuleGraphElementType type)
        {
            switch (type)
            {
                case RuleGraphElementType.SampleAbnormal:
                case RuleGraphElementType.CrisisValue:
                case RuleGraphElementType.FlagParamRange:
                case RuleGraphElementType.AbnormalDltCheck:
                case RuleGraphElementType.NormalDltCheck:
                case RuleGraphElementType.ForceNegitive:
                case RuleGraphElementType.ForcePositive:
                case RuleGraphElementType.ForceMicroCheck:
                      return Color.FromArgb(75, 84, 93);
                case RuleGraphElementType.AutoAudited:
                case RuleGraphElementType.WaitMicroCheck:
                case RuleGraphElementType.WaitManualAudit:
                case RuleGraphElementType.Rerun:
                    return Color.FromArgb(20, 40, 97);
                case RuleGraphElementType.NormalLine:
                case RuleGraphElementType.FailLine:
                case RuleGraphElementType.ManualLine:
                case RuleGraphElementType.RerunLine:
                case RuleGraphElementType.MicroCheckLine:
                    return Color.Black;
                default:
                    return Color.Transparent;
            }
        }

        private Color GetElementFocusedTextColor(RuleGraphElementType type)
        {
            switch (type)
            {
                case RuleGraphElementType.SampleAbnormal:
                case RuleGraphElementType.CrisisValue:
                case RuleGraphElementType.FlagParamRange:
                case RuleGraphElementType.AbnormalDltCheck:
                case RuleGraphElementType.NormalDltCheck:
                case RuleGraphElementType.ForceNegitive:
                case RuleGraphElementType.ForcePositive:
                case RuleGraphElementType.ForceMicroCheck:
                      return Color.FromArgb(255, 255, 255);
                case RuleGraphElementType.AutoAudited:
                case RuleGraphElementType.WaitMicroCheck:
                case RuleGraphElementType.WaitManualAudit:
                case RuleGraphElementType.Rerun:
                    return Color.FromArgb(20, 40, 97);
                case RuleGraphElementType.NormalLine:
                case RuleGraphElementType.FailLine:
                case RuleGraphElementType.ManualLine:
                case RuleGraphElementType.RerunLine:
                case RuleGraphElementType.MicroCheckLine:
                      return Color.Black;
                default:
                    return Color.Transparent;
            }
        }

        /// <summary>
        /// Nodes are white and turn blue when focused. End-state fills are green for auto-audited,
        /// yellow for manual audit and rerun, and red-orange for micro-check, and they stay the
        /// same when focused.
        /// </summary>
        private Color GetElementFillColor(RuleGraphElementType type)
        {
            switch (type)
            {
                case RuleGraphElementType.SampleAbnormal:
                case RuleGraphElementType.CrisisValue:
                case RuleGraphElementType.FlagParamRange:
                case RuleGraphElementType.AbnormalDltCheck:
                case RuleGraphElementType.NormalDltCheck:
                case RuleGraphElementType.ForceNegitive:
                case RuleGraphElementType.ForcePositive:
                case RuleGraphElementType.ForceMicroCheck:
                    return Color.FromArgb(255, 255, 255);
                case RuleGraphElementType.AutoAudited:
                    return Color.FromArgb(154, 201, 105);
                case RuleGraphElementType.WaitManualAudit:
                case RuleGraphElementType.Rerun:
                    return Color.FromArgb(255, 242, 114);
                case RuleGraphElementType.WaitMicroCheck:
                    return Color.FromArgb(255, 134, 107);
                default:
                    return Color.Transparent;
            }
        }

        private Color GetElementFocusedFillColor(RuleGraphElementType type)
        {
            switch (type)
            {
                case RuleGraphElementType.SampleAbnormal:
                case RuleGraphElementType.CrisisValue:
                case RuleGraphElementType.FlagParamRange:
                case RuleGraphElementType.AbnormalDltCheck:
                case RuleGraphElementType.NormalDltCheck:
                case RuleGraphElementType.ForceNegitive:
                case RuleGraphElementType.ForcePositive:
                case RuleGraphElementType.ForceMicroCheck:
                     return Color.FromArgb(56, 166, 255);
                case RuleGraphElementType.AutoAudited:
                    return Color.FromArgb(154, 201, 105);
                case RuleGraphElementType.WaitManualAudit:
                case RuleGraphElementType.Rerun:
                    return Color.FromArgb(255, 242, 114);
                case RuleGraphElementType.WaitMicroCheck:
                    return Color.FromArgb(255, 134, 107);
                default:
                    return Color.Transparent;
            }
        }

        /// <summary>
        /// Border colours group lines by outcome: green for the normal path, amber for fail, manual
        /// and rerun, red for micro-check. Nodes get a darker blue border when focused, end states
        /// a white border.
        /// </summary>
        private Color GetElementBorderColor(RuleGraphElementType type)
        {
            switch (type)
            {
                case RuleGraphElementType.SampleAbnormal:
                case RuleGraphElementType.CrisisValue:
                case RuleGraphElementType.FlagParamRange:
                case RuleGraphElementType.AbnormalDltCheck:
                case RuleGraphElementType.NormalDltCheck:
                case RuleGraphElementType.ForceNegitive:
                case RuleGraphElementType.ForcePositive:
                case RuleGraphElementType.ForceMicroCheck:
                    return Color.FromArgb(145, 170, 201);
                case RuleGraphElementType.AutoAudited:
                case RuleGraphElementType.WaitMicroCheck:
                case RuleGraphElementType.WaitManualAudit:
                case RuleGraphElementType.Rerun:
                    return Color.FromArgb(255, 255, 255);
                case RuleGraphElementType.NormalLine:
                    return Color.FromArgb(154, 201, 105);
                case RuleGraphElementType.FailLine:
                case RuleGraphElementType.RerunLine:
                case RuleGraphElementType.ManualLine:
                    return Color.FromArgb(255, 183, 0);
                case RuleGraphElementType.MicroCheckLine:
                    return Color.FromArgb(254, 0, 0);
                default:
                    return Color.Transparent;
            }
        }

        private Color GetElementFocusedBorderColor(RuleGraphElementType type)
        {
            switch (type)
            {
                case RuleGraphElementType.SampleAbnormal:
                case RuleGraphElementType.CrisisValue:
                case RuleGraphElementType.FlagParamRange:
                case RuleGraphElementType.AbnormalDltCheck:
                case RuleGraphElementType.NormalDltCheck:
                case RuleGraphElementType.ForceNegitive:
                case RuleGraphElementType.ForcePositive:
                case RuleGraphElementType.ForceMicroCheck:
                    return Color.FromArgb(71, 118, 172);
                case RuleGraphElementType.AutoAudited:
                case RuleGraphElementType.WaitMicroCheck:
                case RuleGraphElementType.WaitManualAudit:
                case RuleGraphElementType.Rerun:
                    return Color.FromArgb(255, 255, 255);
                case RuleGraphElementType.NormalLine:
                    return Color.FromArgb(154, 201, 105);
                case RuleGraphElementType.FailLine:
                case RuleGraphElementType.RerunLine:
                case RuleGraphElementType.ManualLine:
                    return Color.FromArgb(255, 183, 0);
                case RuleGraphElementType.MicroCheckLine:
                    return Color.FromArgb(254, 0, 0);
                default:
                    return Color.Transparent;
            }
        }

        private int GetLineWidth(RuleGraphElementType type)
        {
            switch (type)
            {
                case RuleGraphElementType.SampleAbnormal:
                case RuleGraphElementType.CrisisValue:
                case RuleGraphElementType.FlagParamRange:
                case RuleGraphElementType.AbnormalDltCheck:
                case RuleGraphElementType.NormalDltCheck:
                case RuleGraphElementType.ForceNegitive:
                case RuleGraphElementType.ForcePositive:
                case RuleGraphElementType.ForceMicroCheck:
                    return 1;
                case RuleGraphElementType.AutoAudited:
                case RuleGraphElementType.WaitMicroCheck:
                case RuleGraphElementType.WaitManualAudit:
                case RuleGraphElementType.Rerun:
                    return 2;
                case RuleGraphElementType.NormalLine:
                    return 5;
                case RuleGraphElementType.FailLine:
                case RuleGraphElementType.ManualLine:
                case RuleGraphElementType.RerunLine:
                case RuleGraphElementType.MicroCheckLine:
                    return 2;
                default:
                    return 1;
            }
        }

        private int GetFocusedLineWidth(RuleGraphElementType type)
        {
            switch (type)
            {
                case RuleGraphElementType.SampleAbnormal:
                case RuleGraphElementType.CrisisValue:
                case RuleGraphElementType.FlagParamRange:
                case RuleGraphElementType.AbnormalDltCheck:
                case RuleGraphElementType.NormalDltCheck:
                case RuleGraphElementType.ForceNegitive:
                case RuleGraphElementType.ForcePositive:
                case RuleGraphElementType.ForceMicroCheck:
                    return 2;
                case RuleGraphElementType.AutoAudited:
                case RuleGraphElementType.WaitMicroCheck:
                case RuleGraphElementType.WaitManualAudit:
                case RuleGraphElementType.Rerun:
                      return 2;
                case RuleGraphElementType.NormalLine:
                    return 5;
                case RuleGraphElementType.FailLine:
                case RuleGraphElementType.ManualLine:
                case RuleGraphElementType.RerunLine:
                case RuleGraphElementType.MicroCheckLine:
                    return 2;
                default:
                    return 1;
            }
        }

        /// <summary>
        /// Node and end-state captions come from resources. Lines get no caption here; RefreshRate
        /// supplies their text.
        /// </summary>
        private string GetElementText(RuleGraphElementType type)
        {
            switch (type)
            {
                case RuleGraphElementType.SampleAbnormal:
                    return ResManager.GetString("IDS_SET_SAMPLE_ABNORMAL_CHECK");
                case RuleGraphElementType.CrisisValue:
                    return ResManager.GetString("IDS_SET_CRISIS");
                case RuleGraphElementType.FlagParamRange:
                    return ResManager.GetString("IDS_SET_FLAG_GRAPH_PARAMRANGE");
                case RuleGraphElementType.AbnormalDltCheck:
                    return ResManager.GetString("IDS_SET_ABNORMAL_DELTACHECK");
                case RuleGraphElementType.ForceNegitive:
                    return ResManager.GetString("IDS_SET_FORCE_NEGATIVE");
                case RuleGraphElementType.NormalDltCheck:
                    return ResManager.GetString("IDS_SET_NORMAL_DELTACHECK");
                case RuleGraphElementType.ForcePositive:
                    return ResManager.GetString("IDS_SET_FORCE_POSITIVE");
                case RuleGraphElementType.ForceMicroCheck:
                    return ResManager.GetString("IDS_SET_FORCE_MICROCHECK");
                case RuleGraphElementType.AutoAudited:
                    return ResManager.GetString("IDS_SET_AUTO_AUDIT");
                case RuleGraphElementType.WaitManualAudit:
                    return ResManager.GetString("IDS_SET_MANUAL_AUDIT");
                case RuleGraphElementType.Rerun:
                    return ResManager.GetString("IDS_SAMPLE_STATUS_REANALYSIS");
                case RuleGraphElementType.WaitMicroCheck:
                    return ResManager.GetString("IDS_SET_MICROCHECK_AUDIT");
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Only node rectangles lose focus here, since lines and end states are not in drawObjDict.
        /// </summary>
        private void ClearDrawObjectFocus()
        {
            foreach (var item in drawObjDict.Keys)
            {
                item.Focused = false;
            }
        }

        /// <summary>
        /// The rule panels list the service's alerts in their client form.
        /// </summary>
        private static Dictionary<RuleAlertGroup, AbnormalAlert[]> ToPanelAlerts(Dictionary<RuleAlertGroup, Quavito.Hematology.CommonTypes.AbnormalAlert[]> alerts)
        {
            // A null dictionary gives null and a null array stays null. Otherwise each alert is
            // cast one by one into a new array under the same group key.
            return alerts == null ? null : alerts.ToDictionary(p => p.Key, p => p.Value == null ? null : p.Value.Select(a => (AbnormalAlert)a).ToArray());
        }

        /// <summary>
        /// 此方法仅负责模块面板内容初始化与数据有效性保证 
        /// </summary>
        /// <param name="modulePanel"></param>
        /// <param name="rulesModel"></param>
        private void SetData(SetupBase modulePanel, AutoAuditRulesModel rulesModel)
        {
            // Does nothing when either the panel or the model's rules are missing.
            SpecialistModel model = rulesModel == null ? null : rulesModel.Rules;
            if (modulePanel == null || model == null)
            {
                return;
            }

            // Dispatch compares the exact runtime type, so a subclass of one of these panels would
            // receive no data. Each branch hands over the supporting lists (alerts, parameters,
            // recheck instructions) before the rule data.
            Type type = modulePanel.GetType();

            //设定专家规则模块面板数据
            if (typeof(ExceptionSetup) == type)
            {
                ((ExceptionSetup)modulePanel).SetSupportException(rulesModel.SupportAbnAlerts == null ? null : rulesModel.SupportAbnAlerts.Select(a => (AbnormalAlert)a).ToArray());
                modulePanel.SetData(model.ExceptionCfgGrpModels.ExceptionModels.ToArray());
            }
            else if (typeof(DangerSetupPanel) == type)
            {
                ((DangerSetupPanel)modulePanel).SetSupportParamters(rulesModel.SupportParameters);
                modulePanel.SetData(model.DangerCfgGroupModels.ToArray());
            }
            else if (typeof(ParamAndAlertPanel) == type)
            {
                ((ParamAndAlertPanel)modulePanel).SetSupportParamtersAndAlerts(rulesModel.SupportParameters, ToPanelAlerts(rulesModel.SupportAlerts));
                modulePanel.SetData(model.ParamAndAlertCfgGroupModels.ToArray());
            }
            else if (typeof(AbnormalDeltaCheckPanel) == type)
            {
                ((AbnormalDeltaCheckPanel)modulePanel).SetSupportParamtersAndAlerts(rulesModel.SupportParameters, ToPanelAlerts(rulesModel.SupportAlerts));
                modulePanel.SetData(model.ExceptionDeltaCheckCfgGroupModels.ToArray());
            }
            else if (typeof(NegativeCheckPanel) == type)
            {
                ((NegativeCheckPanel)modulePanel).SetSupportItems(
                    rulesModel.SupportParameters, ToPanelAlerts(rulesModel.SupportAlerts), rulesModel.SupportRecheckInstructions);
                modulePanel.SetData(model.ForceNegative.ForceNegativeModels.ToArray());
            }
            else if (typeof(DeltaCheckPanel) == type)
            {
                ((DeltaCheckPanel)modulePanel).SetSupportParametersAndAlerts(
                    rulesModel.SupportParameters, ToPanelAlerts(rulesModel.SupportAlerts));
                // DeltaCheckPanel receives the DeltaCheckModels object itself rather than an
                // array, and UpdateData reads it back as that same type.
                modulePanel.SetData(model.NormalDeltaCheckModels);
            }
            else if (typeof(PositiveCheckPanel) == type)
            {
                ((PositiveCheckPanel)modulePanel).SetSupportItems(
                    rulesModel.SupportParameters, ToPanelAlerts(rulesModel.SupportAlerts), rulesModel.SupportRecheckInstructions);
                modulePanel.SetData(model.ForcePositive.ForcePositiveModels.ToArray());
            }
            else if (typeof(MicroCheckPanel) == type)
            {
                ((MicroCheckPanel)modulePanel).SetSupportItems(
                    rulesModel.SupportParameters, ToPanelAlerts(rulesModel.SupportAlerts), rulesModel.SupportRecheckInstructions);
                modulePanel.SetData(model.ForceMicroCheck.ForceMicroCheckModels.ToArray());
            }
        }


        /// <summary>
        /// 获得面板数据放到规则模型对象中
        /// 必须在规则有效性规则检测完成之后调用
        /// </summary>
        /// <param name="modulePanel"></param>
        /// <param name="rulesModel"></param>
        private void UpdateData(SetupBase modulePanel, AutoAuditRulesModel rulesModel)
        {
            // Reverse of SetData: the panel's GetData result is cast to the type SetData supplied
            // and stored back, as a list where SetData passed an array, replacing the model's
            // previous collection for that node.
            SpecialistModel model = rulesModel == null ? null : rulesModel.Rules;
            if (modulePanel == null)
            {
                return;
            }

            Type type = modulePanel.GetType();

            if (typeof(ExceptionSetup) == type)
            {
                model.ExceptionCfgGrpModels.ExceptionModels = ((ExceptionModel[])modulePanel.GetData()).ToList();
            }
            else if (typeof(DangerSetupPanel) == type)
            {
                model.DangerCfgGroupModels = ((DangerCfgGroupModel[])modulePanel.GetData()).ToList();
            }
            else if (typeof(ParamAndAlertPanel) == type)
            {
                model.ParamAndAlertCfgGroupModels = ((ParamAndAlertCfgGroupModel[])modulePanel.GetData()).ToList();
            }
            else if (typeof(AbnormalDeltaCheckPanel) == type)
            {
                model.ExceptionDeltaCheckCfgGroupModels = ((DeltaCheckCfgGroupModel[])modulePanel.GetData()).ToList();
            }
            else if (typeof(NegativeCheckPanel) == type)
            {
                model.ForceNegative.ForceNegativeModels = ((RuleCtrModel[])modulePanel.GetData()).ToList();
            }
            else if (typeof(DeltaCheckPanel) == type)
            {
                model.NormalDeltaCheckModels = (DeltaCheckModels)modulePanel.GetData();
            }
            else if (typeof(PositiveCheckPanel) == type)
            {
                model.ForcePositive.ForcePositiveModels = ((RuleCtrModel[])modulePanel.GetData()).ToList();
            }
            else if (typeof(MicroCheckPanel) == type)
            {
                model.ForceMicroCheck.ForceMicroCheckModels = ((RuleCtrModel[])modulePanel.GetData()).ToList();
            }
        }

        /// <summary>
        /// 根据规则引擎节点类型初始化对应节点类型规则设置面板
        /// </summary>
        /// <param name="eleType"></param>
        /// <returns></returns>
        private SetupBase GetNextModule(RuleGraphElementType eleType, AutoAuditRulesModel model)
        {
            // Panels are cached per node type in nodeElementDict, but SetData below reloads the
            // panel from the model on every call, so unsaved panel contents do not survive a
            // return to the node.
            SetupBase setupBase = null;

            if (!nodeElementDict.ContainsKey(eleType))
            {
                //第一次加载该模块面板
                setupBase = (SetupBase)Activator.CreateInstance(nodeTypeDict[eleType]);
                nodeElementDict.Add(eleType, setupBase);
            }
            else
            {
                //重复加载模块面板时
                setupBase = nodeElementDict[eleType];
                // A cached panel that has been disposed is replaced by a new instance of the same
                // type.
                if (null == setupBase || setupBase.IsDisposed)
                {
                    nodeElementDict.Remove(eleType);
                    setupBase = (SetupBase)Activator.CreateInstance(nodeTypeDict[eleType]);
                    nodeElementDict.Add(eleType, setupBase);
                }
            }

            // Data is loaded on every call, including for a cached panel.
            SetData(setupBase, model);

            return setupBase;
        }

        /// <summary>
        ///完成规则引擎Node的切换显示
        /// </summary>
        private bool ShowModule(SetupBase panel, bool canEdit)
        {
            // Showing the current panel again only re-syncs the graph focus and counts as success.
            // False is returned only for a null or disposed panel.
            if(panel == currentPanel)
            {
                SyncDrawObject();
                return true;
            }
            if (panel == null || panel.IsDisposed)
            {
                return false;
            }


            // Read-only state is applied on each show, so a change in edit rights takes effect the
            // next time a node is shown.
            panel.SetReadonly(!canEdit);
            if (panel.Parent != panelEdit)
            {
                panel.Parent = panelEdit;
            }
            // The scroll position is reset before placing the panel so it starts at the top-left
            // of panelEdit.
            panelEdit.AutoScrollPosition = Point.Empty;
            panel.BackColor = Color.White;
            panel.Bounds = ContentBound;
            panel.Visible = true;
            AdjustPanelEditSize(SizeHelper.Instance.CurSizeType, panel);
            panel.BringToFront();

            // The previous panel is hidden and told to leave only after the new one is in front;
            // it stays in the cache for reuse.
            if (currentPanel != null && !currentPanel.IsDisposed)
            {
                currentPanel.Visible = false;
                currentPanel.LeaveModule();
            }

            // currentPanel must be updated before SyncDrawObject, which focuses the node that
            // matches currentPanel's type.
            currentPanel = panel;
            SyncDrawObject();
            panel.EnterModule();
            panel.Focus();
            return true;
        }

        private void SyncDrawObject()
        {
            // Focus is cleared first, so at most one node is focused afterwards.
            ClearDrawObjectFocus();
            if (currentPanel == null || currentPanel.IsDisposed)
            {
                return;
            }

            Type type = currentPanel.GetType();
            RuleGraphElementType nodeElementType = RuleGraphElementType.SampleAbnormal;
            bool find = false;
            // Reverse lookup from panel type to node type through nodeTypeDict.
            foreach (KeyValuePair<RuleGraphElementType, Type> pair in nodeTypeDict)
            {
                if (type == pair.Value)
                {
                    nodeElementType = pair.Key;
                    find = true;
                    break;
                }
            }
            // An unmapped panel type, or a graph without the matching node, throws
            // ArgumentException with the panel type name. Callers must therefore build the graph
            // with InitRuleGraph before showing a panel of that node.
            if (!find)
            {
                throw new ArgumentException(currentPanel.GetType().ToString());
            }
            DrawObject drawEle = null;
            foreach (KeyValuePair<DrawObject, RuleGraphElementType> pair in drawObjDict)
            {
                if (nodeElementType == pair.Value)
                {
                    drawEle = pair.Key;
                    break;
                }
            }
            if (drawEle == null)
            {
                throw new ArgumentException(currentPanel.GetType().ToString());
            }
            drawEle.Focused = true;
            ruleGraph.Invalidate();
        }

        /// <summary>
        /// 使用现在状态的专家规则数据包含依据模块面板中的数据包含必要变更
        /// 更新专家规则模型对象中的数据
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        private bool UpdateEditContents(AutoAuditRulesModel model)
        {
            bool saveRes = false;
            bool isSuccess = false;

            try
            {
                // The auto-audit flag is copied from the checkbox before the panel data, and then
                // the whole model goes to the view model. The panel is reloaded from the model
                // afterwards whether or not the save worked.
                model.SetAllowAutoAudit(CheckUseAutoAudit.Checked);
                //设定面板数据到专家数据模型
                UpdateData(currentPanel, model);
                saveRes = viewModel.UpdateModel(model);
                RefreshCurrentPanel(model);
                isSuccess = saveRes;
                return isSuccess;
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "RuleSetup.UpdateEditContents:fail, model is {0}, saveRes is {1}, isSuccess is {2}.",
                         model, saveRes, isSuccess
                    );
                }
            }
        }

        private bool CanLeaveCurrentPanel()
        {
            SetupBase panel = currentPanel;
            bool panelDisposed = false;
            bool canLeaveRes = false;
            bool isSuccess = false;
            try
            {
                // No panel or a disposed one counts as not leavable, which blocks mode switches
                // and dry-runs until a node panel has been shown.
                if (panel == null)
                {
                    return false;
                }
                panelDisposed = panel.IsDisposed;
                if (panelDisposed)
                {
                    return false;
                }
                canLeaveRes = panel.CanLeave();
                isSuccess = true;
                return canLeaveRes;
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "RuleSetup.CanLeaveCurrentPanel:fail, panel is {0}, isPanelDisposed is {1}, canLeaveRes is {2}, isSuccess is {3}.",
                        panel, panelDisposed, canLeaveRes, isSuccess
                    );
                }
            }
        }

        /// <summary>
        /// 按模块面板中的数据判断专家模型对象中的数据是否被修改过
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        private SpecialistModelEditParts IsModelEdited(AutoAuditRulesModel model)
        {
            // For example, with the box differing from the model and the panel reporting changed
            // data, the result is RuleGraph | RuleNode, value 3.
            bool useAutoAuditStateEdited = model.AllowAutoAudit() != CheckUseAutoAudit.Checked;
            bool nodeDataEdited = currentPanel != null && currentPanel.IsDataChanged();
            SpecialistModelEditParts editParts = SpecialistModelEditParts.None;
            editParts = editParts | (useAutoAuditStateEdited ? SpecialistModelEditParts.RuleGraph : SpecialistModelEditParts.None);
            editParts = editParts | (nodeDataEdited ? SpecialistModelEditParts.RuleNode : SpecialistModelEditParts.None);
            return editParts;
        }

        /// <summary>
        /// 离开当前模块面板以专家规则编辑模式或未知模式
        /// </summary>
        /// <returns></returns>
        private bool ConfirmAndLeaveCurrentPanel(SpecialistOperateMode mode)
        {
            SpecialistModelEditParts editParts = SpecialistModelEditParts.None; 
            DialogResult userConfigChangeRes = DialogResult.None;
            bool updateRes = false;
            bool hasError = false;

            try
            {
                AutoAuditRulesModel model = viewModel.OperatingModel;
                                           
                // Without a model there is nothing to save, so leaving is allowed.
                if (model == null )
                {
                    //当前没有数据这种情况应该不存在
                    return true;
                }

                editParts = IsModelEdited(model);
                if (editParts == SpecialistModelEditParts.None)
                {
                    return true;
                }

                bool shouldUpdate = false;
                // Only normal mode asks the user. In any other mode, including dry-run, edits are
                // stored without a prompt.
                if (mode == SpecialistOperateMode.Normal)
                {
                    userConfigChangeRes = MRMessageBox.Show(
                        ResManager.GetString("IDS_SET_NOTE_RULE_UPDATE"),
                        ResManager.GetString("IDS_SET_TIP_CAPTION_HINT"),
                        MessageBoxButtons.YesNoCancel);
                    if (userConfigChangeRes == DialogResult.Cancel)
                    {
                        //取消操作
                        return false;
                    }
                    shouldUpdate = userConfigChangeRes == DialogResult.Yes;
                }
                else
                {
                    shouldUpdate = true;
                }

                // The result is true after Yes or No even when saving fails; a failed save is only
                // logged, so callers cannot tell it apart from success.
                if (shouldUpdate)
                {
                    updateRes = UpdateEditContents(model);
                    hasError = hasError || !updateRes;
                }
                else
                {
                    //如果是否按钮则将面板内容复位
                    SetData(currentPanel, viewModel.OperatingModel);
                }

                return true;
            }
            finally
            {
                if (hasError)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "RuleSetup.ConfirmAndLeaveCurrentPanel:fail, mode is {0}, editParts is {1}, userConfigChangeRes is {2}, updateRes is {3}, hasError is {4}.",
                         mode, editParts, userConfigChangeRes, updateRes, hasError);
                }
            }
        }

        /// <summary>
        /// A change of the operating model refreshes the rate labels and reloads the current panel
        /// from the new data.
        /// </summary>
        private void OnSpecialistViewModelOperatingModelUpdated(object sender, EventArgs e)
        {
            SpecialistOperateMode mode = viewModel.OperateMode;
            AutoAuditRulesModel operatingModel = viewModel.OperatingModel;
            AutoAuditRulesModel dryrunRulesModel =
                        mode == SpecialistOperateMode.DryRun ? operatingModel : null;

            RefreshRate(dryrunRulesModel, viewModel.CurrentActiveModel);
            RefreshCurrentPanel(operatingModel);
        }

        /// <summary>
        /// A change of the active model refreshes the rates only in dry-run mode, where the active
        /// figures are shown next to the dry-run ones.
        /// </summary>
        private void OnSpecialistViewModelActiveModelUpdated(object sender, EventArgs e)
        {
            SpecialistOperateMode mode = viewModel.OperateMode;
            if (mode == SpecialistOperateMode.DryRun)
            {
                AutoAuditRulesModel operatingModel = viewModel.OperatingModel;
                AutoAuditRulesModel dryrunRulesModel =
                            mode == SpecialistOperateMode.DryRun ? operatingModel : null;
                RefreshRate(dryrunRulesModel, viewModel.CurrentActiveModel);
            }
        }

        /// <summary>
        /// 根据屏幕大小调整界面
        /// </summary>
        private void AdjustSize()
        {
            // When the primary screen's working area is less than 984 pixels tall, the graph is
            // undocked with a 529x830 minimum so that its scrolling container, mrPanel, scrolls
            // instead of shrinking it. Taller screens let the graph fill its container.
            SizeType sizeType = SizeHelper.Instance.CurSizeType;
            int screentHeight = Screen.PrimaryScreen.WorkingArea.Height;
            if (screentHeight < 984)
            {
                ruleGraph.Dock = DockStyle.None;
                ruleGraph.MinimumSize = new Size(529, 830);
            }
            else
            {
                ruleGraph.Dock = DockStyle.Fill;
            }


            AdjustPanelEditSize(sizeType, currentPanel);
        }

        private void AdjustPanelEditSize(SizeType sizeType, SetupBase panel)
        {
            if (panel == null)
            {
                return;
            }
            // In the small size type, panels other than ExceptionSetup and DangerSetupPanel get a
            // 1148x935 minimum and panelEdit scrolls. Otherwise the panel fills panelEdit and
            // scrolling is off.
            if (sizeType == SizeType.Small && (!(panel is ExceptionSetup)) && (!(panel is DangerSetupPanel)))
            {
                panelEdit.AutoScroll = true;
                panel.Dock = DockStyle.None;
                panel.MinimumSize = new Size(1148, 935);
                panel.Location = new System.Drawing.Point(0, 0);
            }
            else
            {
                panelEdit.AutoScroll = false;
                panel.Dock = DockStyle.Fill;
            }
        }

        private void OnSpecialistViewModelOperateModeChanged(object sender, EventArgs e)
        {
            // Button visibility is refreshed only when an operating model exists; the title and
            // the run-state enables are refreshed in every case.
            SpecialistOperateMode mode = viewModel.OperateMode;
            bool canEdit = viewModel.CanEdit;
            RefreshRuleGraphTitle(mode);
            if (viewModel.OperatingModel != null)
            {
                RefreshControlButtonState(canEdit, mode);
            }
            RefreshDryRunControlEnableState(canEdit, IsDryRunning);
        }

        private void OnDrawObjectMouseClick(object sender, MouseEventArgs e)
        {
            // Clicking the node that already has focus does nothing. Only node rectangles
            // subscribe to this handler in InitRuleGraph, so the drawObjDict lookups below find
            // the sender.
            DrawObject drawObj = sender as DrawObject;
            if (drawObj == null || drawObj.Focused)
            {
                return;
            }

            // Panel validation runs before the save prompt, so invalid data keeps the user on the
            // current node.
            if (currentPanel != null && !currentPanel.IsDisposed && !currentPanel.CanLeave())
            {
                return;
            }

            if (null == nodeTypeDict[drawObjDict[drawObj]])
            {
                return;
            }

            SpecialistOperateMode mode = viewModel.OperateMode;
            if (!ConfirmAndLeaveCurrentPanel(mode))
            {
                return;
            }

            // The next panel is loaded from the operating model after the confirm step, so it sees
            // any data that was just saved.
            SetupBase nextModule = GetNextModule(drawObjDict[drawObj], viewModel.OperatingModel);
            ShowModule(nextModule, viewModel.CanEdit);
        }

        private void OnDryrunWorkerReportProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            bool dryRunStarted = false;
            int maxCount = 0;
            bool isSuccess = false;
            try
            {
                // A report that arrives after the worker field was cleared is ignored and logged.
                dryRunStarted = dryrunWorker != null;
                if (!dryRunStarted)
                {
                    return;
                }
                maxCount = dryrunWorker.Count;
                // ProgressPercentage is treated as a zero-based sample index, not as a percentage:
                // index 4 with 120 samples shows item 5 of 120 under the debug title.
                int itemNumber = e.ProgressPercentage + 1;
                string processRatio = string.Format(CultureInfo.CurrentCulture,
                    ResManager.GetStrOrId("IDS_SET_DEBUG_PROCESSING_RATIO"),
                    itemNumber,
                    maxCount);
                lblTitle.Text = ResManager.GetStrOrId("IDS_SET_DEBUG_RULE_TREE")
                    + Environment.NewLine + processRatio;
                isSuccess = true;
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "RuleSetup.OnDryrunWorkerProgressChanged:failed, sender is {0}, e is {1}, isDryRunning is {2}, count is {3}, isSuccess is {4}.",
                         sender, e, dryRunStarted, maxCount, isSuccess
                    );
                }
            }
        }

        private void OnDryrunWorkerFinished(object sender, RunWorkerCompletedEventArgs e)
        {
            bool dryRunStarted = false;
            bool endDryRunRes = false;
            bool isSuccess = false;
            try
            {
                // EndDryRun runs first, and its result decides below whether the result export
                // becomes available.
                endDryRunRes = viewModel.EndDryRun();

                dryRunStarted = dryrunWorker != null;
                if (dryrunWorker != null)
                {
                    // Handlers are detached and the worker disposed before the field is cleared.
                    // After that IsDryRunning is false and a new run may start.
                    dryrunWorker.RunWorkerCompleted -= OnDryrunWorkerFinished;
                    dryrunWorker.ProgressChanged -= OnDryrunWorkerReportProgressChanged;
                }

                DryrunWorker bgwDryrun = dryrunWorker;
                dryrunWorker = null;
                if (bgwDryrun != null)
                {
                    bgwDryrun.Dispose();
                    bgwDryrun = null;
                }

                //恢复按钮等状态
                BtnStartDryRun.Text = ResManager.GetStrOrId("IDS_SET_DEBUG_RULE_START");
                // The start button, title, enables and editor panel return to their idle state,
                // whether the run completed or was cancelled.
                lblTitle.Text = ResManager.GetStrOrId("IDS_SET_DEBUG_RULE_TREE");
                RefreshDryRunControlEnableState(viewModel.CanEdit, false);
                panelEdit.Enabled = true;

                //结束写入文件，将导出结果功能设置为可用
                dryRunSampleTempFileManager.EndWrite();
                // EndWrite closes the sample file before the export button is enabled, so an
                // export reads a finished file.
                BtnExportDebugResult.Enabled = endDryRunRes;
                isSuccess = endDryRunRes;
            }
            finally
            {
                // A completion with no known worker is logged as unexpected, as is a failed
                // EndDryRun.
                bool unexpected = !dryRunStarted;
                if (unexpected || !isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "RuleSetup dry-run fail, sender is {0}, e is {1}, isDryRunning is {2}, endDryRunRes is {3}, isSuccess is {4}, unexpected is {5}.",
                        sender, e, dryRunStarted, endDryRunRes, isSuccess, unexpected
                    );
                }
            }
        }

        //调试模式点击响应
        private void OnBtnDryRunModeControlClick(object sender, EventArgs e)
        {
            SpecialistOperateMode mode = default(SpecialistOperateMode);
            bool canLeaveRes = false;
            bool confirmRes = false;

            bool isUncommited = false;
            bool commitRes = false;
            bool hasError = false;

            try
            {
                //从正常模式切换到调试模式
                //从调试模式切换到正常模式

                //取得当前状态
                mode = viewModel.OperateMode;

                //如果当前模块数据不合法则阻止切换模式
                canLeaveRes = this.CanLeaveCurrentPanel();
                // Invalid panel data stops the switch in either direction.
                if (!canLeaveRes)
                {
                    return;
                }

                //确认并提交当前面板的修改
                confirmRes = this.ConfirmAndLeaveCurrentPanel(mode);

                // In normal mode, Cancel at the save prompt keeps normal mode. In dry-run mode
                // ConfirmAndLeaveCurrentPanel saves without asking and returns true.
                if (mode == SpecialistOperateMode.Normal)
                {
                    //正常模式--切换到调试模式
                    //用户取消了修改确认则不切换
                    if (!confirmRes)
                    {
                        return;
                    }
                    viewModel.OperateMode = SpecialistOperateMode.DryRun;
                }
                else
                {
                    //调试模式--切换到正常模式
                    isUncommited = viewModel.IsDryRunUncommited;
                    // Uncommitted dry-run changes lead to a Yes/No/Cancel prompt: Cancel stays in
                    // dry-run mode, Yes commits and then switches, No switches without committing.
                    // A failed commit is logged, but the mode still switches.
                    if (isUncommited)
                    {
                        //存在工作态和当前活动规则内容不一致
                        //提示用户是否确定将当前工作态内容设定为活动内容
                        DialogResult userChoice =
                            MRMessageBox.Show(this,
                                 ResManager.GetStrOrId("IDS_SET_DEBUG_ASK_SET_EFFECTIVE"),
                                 ResManager.GetString("IDS_SET_TIP_CAPTION_HINT"),
                                 MessageBoxButtons.YesNoCancel);
                        if (userChoice == DialogResult.Cancel)
                        {
                            return;
                        }
                        if (userChoice == DialogResult.Yes)
                        {
                            commitRes = viewModel.CommitDryRun();
                            hasError = hasError || !commitRes;
                        }
                    }
                    //切换到正常模式
                    viewModel.OperateMode = SpecialistOperateMode.Normal;
                }

            }
            finally
            {
                if (hasError)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "OnBtnDryRunModeControlClick:fail, sender is {0}, e is {1}, mode is {2}, canLeaveRes is {3}, confirmRes is {4}, isUncommited is {5}, commitRes is {6}, hasError is {7}.",
                        sender, e,  mode,  canLeaveRes, confirmRes, isUncommited, commitRes, hasError);
                }
            }
        }


        /// <summary>
        /// 开始规则调试，调试进行中时作为取消按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnBtnStartDryRunClick(object sender, EventArgs e)
        {
            bool isDryRunning = false;
            SpecialistOperateMode mode = default(SpecialistOperateMode);
            bool canLeaveRes = false;
            bool confirmAndLeaveRes = false;
            int exeCount = -1;
            bool isSuccess = false;

            try
            {
                // While a run exists the button acts as stop: it only requests cancellation, and
                // OnDryrunWorkerFinished does the cleanup when the worker completes.
                isDryRunning = dryrunWorker != null;
                if (isDryRunning)
                {
                    dryrunWorker.CancelAsync();
                    isSuccess = true;
                    return;
                }

                //取得当前模式
                mode = viewModel.OperateMode;

                //判断当前模块数据是否合法来阻止开始调试
                canLeaveRes = this.CanLeaveCurrentPanel();
                // Both panel validation and save confirmation have to pass, so the run uses the
                // edits that were just stored.
                if (!canLeaveRes)
                {
                    return;
                }

                //确认并提交当前面板的修改到VM中
                confirmAndLeaveRes = this.ConfirmAndLeaveCurrentPanel(mode);
                if (!confirmAndLeaveRes)
                {
                    return;
                }

                //开始
                exeCount = viewModel.BeginDryRun(dryRunBegin, dryRunEnd);
                if (exeCount < 0)
                {
                    return;
                }

                // The UI is locked for the run: the button becomes stop, the editor is disabled,
                // and the result export stays off until completion.
                BtnStartDryRun.Text = ResManager.GetStrOrId("IDS_SET_DEBUG_RULE_STOP");
                RefreshDryRunControlEnableState(viewModel.CanEdit, true);
                panelEdit.Enabled = false;
                BtnExportDebugResult.Enabled = false;
                // The file starts with the two header lines from the view model, and the worker
                // then appends sample rows.
                dryRunSampleTempFileManager.BeginWrite();

                //写入规则调试抬头行与字段行
                string firstLineHeader = viewModel.GetDryRunFirstLineHeader();
                dryRunSampleTempFileManager.WriteLine(firstLineHeader);
                string fieldHeader = viewModel.GetDryRunFormattedSampleHeader();
                dryRunSampleTempFileManager.WriteLine(fieldHeader);
                //开启一个线程去写入规则调试文本到文件
                dryrunWorker = new DryrunWorker(sender as Control, exeCount, viewModel,dryRunSampleTempFileManager);
                dryrunWorker.RunWorkerCompleted += OnDryrunWorkerFinished;
                dryrunWorker.ProgressChanged += OnDryrunWorkerReportProgressChanged;
                dryrunWorker.RunWorkerAsync();
                isSuccess = true;
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "RuleSetup.OnBtnStartDryRunClick:fail, sender is {0}, e is {1}, isDryRuning is {2}, mode is {3}, canLeaveRes is {4}, confirmAndLeaveRes is {5}, beginDryrunRes is {6}, isSuccess is {7}.",
                        sender, e, isDryRunning, mode, canLeaveRes, confirmAndLeaveRes, exeCount, isSuccess);
                }
            }
        }

        private void OnBtnCommitDryRunClick(object sender, EventArgs e)
        {
            DialogResult dlgRes = DialogResult.Cancel;
            bool commitRes = false;
            bool isSuccess = false;

            try
            {
                // Only Yes commits. No ends without a log entry, while a failed commit is logged.
                dlgRes = MRMessageBox.Show(
                    ResManager.GetStrOrId("IDS_SET_DEBUG_SET_EFFECTIVE_NOTE"),
                    ResManager.GetString("IDS_SET_TIP_CAPTION_HINT"),
                    MessageBoxButtons.YesNo);
                if (dlgRes != System.Windows.Forms.DialogResult.Yes)
                {
                    isSuccess = true;
                    return;
                }

                commitRes = viewModel.CommitDryRun();
                if (!commitRes)
                {
                    return;
                }

                isSuccess = true;
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "RuleSetup.OnBtnCommitDryRunClick:fail, sender is {0}, e is {1}, dlgres is {2}, commitRes is {3}, isSuccess is {4}.",
                        sender, e, dlgRes, commitRes, isSuccess
                    );
                }
            }
        }

        private void OnBtnRuleStatisticsClick(object sender, EventArgs e)
        {
            // The statistics form is shown modally and disposed when it closes.
            using (DryrunRuleStatisticForm dryrunRuleStatHost = new DryrunRuleStatisticForm())
            {
                dryrunRuleStatHost.ShowDialog();
            }
        }

        private void OnBtnTimeSettingClick(object sender, EventArgs e)
        {
            DialogResult drsltTimeRangeSelect = DialogResult.None;

            // The dialog starts with the current range, and only OK stores the new dates, which
            // the next BeginDryRun then uses.
            using (DryrunRangeSelectionForm timePicker = new DryrunRangeSelectionForm())
            {
                timePicker.BeginDate = this.dryRunBegin;
                timePicker.EndDate = this.dryRunEnd;
                drsltTimeRangeSelect = timePicker.ShowDialog();
                if (drsltTimeRangeSelect == DialogResult.OK)
                {
                    this.dryRunBegin = timePicker.BeginDate;
                    this.dryRunEnd = timePicker.EndDate;
                }
            }
        }

        private void OnBtnImportClick(object sender, EventArgs e)
        {
            // The user must first confirm that importing overwrites the rules.
            DialogResult drsltMsgFirmUpdate = MRMessageBox.Show(ResManager.GetStrOrId("IDS_NOTE_OVERWRITE_RULE_IMPORT"),
                ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"),
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question);
            if (drsltMsgFirmUpdate == DialogResult.Yes)
            {
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.Filter = "(*.rule)|*.rule";
                if (DialogResult.OK == openFileDialog.ShowDialog())
                {
                    AutoAuditRulesModel rulesActive = viewModel.OperatingModel;
                    if (rulesActive != null)
                    {
                        // The service receives the file name without its folder, the operating
                        // model's auto-audit flag and a stream of the file contents.
                        Stream stream = FileIOHelper.GetStreamFromFile(openFileDialog.FileName);
                        bool importRes = ClientServiceOP.Instance.SpecialistService.ImportRule(
                            Path.GetFileName(openFileDialog.FileName), rulesActive.AllowAutoAudit(), stream);
                        // On success OnEnter reloads usages, model, graph and panel, and shows the
                        // disclaimer again. A missing operating model or a failed import shows the
                        // failure message instead.
                        if (importRes)
                        {
                            OnEnter();
                            return;
                        }
                    }
                    MRMessageBox.Show(ResManager.GetStrOrId("IDS_NOTE_IMPORT_FAIL"),
                    ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
                }
            }
        }

        private void OnBtnCopyClick(object sender, EventArgs e)
        {
            try
            {
                // Copying needs at least two effective usages: the current one as the source and
                // at least one target. For example, usages [A, B, C] with A selected offer [B, C].
                var items = viewModel.EffectiveUsages;
                var haltCopy = items == null;
                items = items == null ? new SpecialistUsage[] { } : items;
                var count = items.Length;
                haltCopy = count < 2;
                if (haltCopy) return;
                var myitem = CmbUsage.SelectedItem as SpecialistUsageComboBoxItem;
                if (null == myitem) return;

                // Except removes the current usage by value and also drops any duplicates.
                items = items.ToList().Except(new List<SpecialistUsage> { myitem.Usage }).ToArray();
                SelectAutoAuditSpecialist selectForm = new SelectAutoAuditSpecialist(items.ToList());
                if (DialogResult.OK == selectForm.ShowDialog())
                {
                    List<SpecialistUsage> selectedUsages = selectForm.SelectedUsages;
                    AutoAuditRulesModel rulesActive =
                        viewModel.OperatingModel;

                    if (selectedUsages == null || selectedUsages.Count <= 0 || rulesActive == null)
                    {
                        return;
                    }

                    int copyErrorCount = 0;
                    // Each selected usage is copied separately; failures are counted and the loop
                    // continues.
                    foreach (SpecialistUsage usage in selectedUsages)
                    {
                        if (!ClientServiceOP.Instance.SpecialistService.CopyAutoAuditSpecialist(rulesActive, usage))
                        {
                            copyErrorCount++;
                        }
                    }

                    // Only a fully successful copy reloads the module; any failure shows a single
                    // message and leaves the screen unchanged.
                    if (copyErrorCount <= 0)
                    {
                        OnEnter();
                        return;
                    }
                    MRMessageBox.Show(ResManager.GetStrOrId("IDS_QC_COPY_FAIL"),
                         ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
                }
            }
            catch(Exception ep)
            {
                // Exceptions are logged, and ExceptionHelper decides which are rethrown.
                GenericLogger<ExceptionLogger>.RecordInfo(ep);
                if (ExceptionHelper.IsCritialException(ep))
                {
                    throw;
                }
            }
        }

        private void OnBtnExportClick(object sender, EventArgs e)
        {
            AutoAuditRulesModel rulesActive = null;
            bool isSuccess = false;

            try
            {
                rulesActive = viewModel.OperatingModel;
                if (rulesActive == null)
                {
                    return;
                }
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Filter = "(*.rule)|*.rule";
                // The default name joins usage text, a resource label and the current time with
                // underscores, for example <usage>_<label>_yyyy_MM_dd_HH_mm_ss.
                saveFileDialog.FileName = string.Join("_",
                        new string[] { UIHelper.GetString((SpecialistUsage)rulesActive.Usage),
                                       ResManager.GetStrOrId("IDS_QC_SINGLE_RULE"),
                                       DateTimeHelper.Now.ToString("yyyy_MM_dd_HH_mm_ss") }
                        );
                if (DialogResult.OK == saveFileDialog.ShowDialog())
                {
                    // The service receives the chosen path and returns a content stream, which is
                    // then written to that path. A null stream or a failed write shows the failure
                    // message.
                    Stream contentStream = ClientServiceOP.Instance.SpecialistService.ExportRule(saveFileDialog.FileName);
                    if (contentStream != null && FileIOHelper.SaveFromStream(saveFileDialog.FileName, contentStream))
                    {
                        MRMessageBox.Show(ResManager.GetStrOrId("IDS_NOTE_EXPORT_COMPLETE"),
                            ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
                        return;
                    }
                    MRMessageBox.Show(ResManager.GetStrOrId("IDS_NOTE_EXPORT_FAIL"),
                        ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
                }

                // Reached after the dialog whether or not the export worked, so the log entry
                // records only a missing model or an exception.
                isSuccess = true;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess,
                        "RuleSetup.OnBtnExportClick:fail, rules is {0}.", rulesActive);
            }
        }

        private void btnExportDbgRes_Click(object sender, EventArgs e)
        {
            //显示结果数据对话框
            SaveFileDialog saveDialog = new SaveFileDialog();
            // Offers a CSV target; the content is the temp file filled during the last dry-run.
            saveDialog.Filter = "(*.csv)|*.csv";
            saveDialog.FileName = ResManager.GetStrOrId("IDS_EXPORT_RULE_RESULT") + ".csv";
            if (saveDialog.ShowDialog() == DialogResult.OK)
            {
                bool ret = false;
                //规则结果导出比较耗时后台写结果文件
                Task.Factory.StartNew(() =>
                {
                    // Runs off the UI thread: it shows a progress form for this control, copies
                    // the temp file with ExportTo, closes the progress form, and then posts the
                    // result message through Invoke so that the message box runs on the UI thread.
                    try
                    {
                        //显示进度条 ms
                        ProgressForm.ShowProgress(ResManager.GetString("IDS_MENU_EXPROT"), this, 2000);
                        ret = dryRunSampleTempFileManager.ExportTo(saveDialog.FileName);
                        ProgressForm.CloseProgress(this);
                        this.Invoke(new MethodInvoker(delegate
                        {
                            MRMessageBox.Show(ret? ResManager.GetStrOrId("IDS_NOTE_EXPORT_COMPLETE"):
                                    ResManager.GetStrOrId("IDS_NOTE_EXPORT_FAIL"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
                        }));
                    }
                    finally
                    {
                        // The flag stays false if ExportTo fails or throws, and both cases are
                        // logged.
                        GenericLogger<TraceLogger>.RecordInfoIf(!ret,
                         "dryRunSampleTempFileManager.ExportTo:fail");
                    }
                });
            }

        }

        #endregion

        #endregion

        #region Windows Form Designer generated code

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose( bool disposing )
        {
            // Disposes the component container only when disposing is true, then lets the base
            // class release the control.
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.panelEdit = new Quavito.Hematology.PublicControls.MRPanel();
            this.panelGraph = new Quavito.Hematology.PublicControls.MRPanel();
            this.mrPanel = new Quavito.Hematology.PublicControls.MRPanel();
            this.ruleGraph = new LabXpertDmuClient.DrawArea();
            this.titleBar = new LabXpertDmuClient.LabXpertMenuBar();
            this.lblTitle = new Quavito.Hematology.PublicControls.MRLabel();
            this.commandBar = new LabXpertDmuClient.RuleCommandBar();
            this.panelGraph.SuspendLayout();
            this.mrPanel.SuspendLayout();
            this.titleBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelEdit
            // 
            this.panelEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelEdit.AutoScrollToActiveControl = false;
            this.panelEdit.BackColor = System.Drawing.Color.Azure;
            this.panelEdit.Location = new System.Drawing.Point(535, 51);
            this.panelEdit.Margin = new System.Windows.Forms.Padding(0);
            this.panelEdit.Name = "panelEdit";
            this.panelEdit.Size = new System.Drawing.Size(987, 700);
            this.panelEdit.TabIndex = 0;
            // 
            // panelGraph
            // 
            this.panelGraph.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.panelGraph.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(241)))), ((int)(((byte)(241)))));
            this.panelGraph.Controls.Add(this.mrPanel);
            this.panelGraph.Controls.Add(this.titleBar);
            this.panelGraph.Location = new System.Drawing.Point(4, 51);
            this.panelGraph.Margin = new System.Windows.Forms.Padding(0);
            this.panelGraph.Name = "panelGraph";
            this.panelGraph.Size = new System.Drawing.Size(530, 700);
            this.panelGraph.TabIndex = 1;
            // 
            // mrPanel
            // 
            this.mrPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right));
            this.mrPanel.AutoScroll = true;
            this.mrPanel.Controls.Add(this.ruleGraph);
            this.mrPanel.Location = new System.Drawing.Point(0, 60);
            this.mrPanel.Margin = new System.Windows.Forms.Padding(0);
            this.mrPanel.Name = "mrPanel";
            this.mrPanel.Size = new System.Drawing.Size(529, 640);
            this.mrPanel.TabIndex = 5;
            // 
            // ruleGraph
            // 
            this.ruleGraph.AutoScroll = true;
            this.ruleGraph.BackColor = System.Drawing.Color.Transparent;
            this.ruleGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ruleGraph.GraphicsList = null;
            this.ruleGraph.Location = new System.Drawing.Point(0, 0);
            this.ruleGraph.Margin = new System.Windows.Forms.Padding(0);
            this.ruleGraph.Name = "ruleGraph";
            this.ruleGraph.Size = new System.Drawing.Size(529, 640);
            this.ruleGraph.TabIndex = 2;
            // 
            // titleBar
            // 
            this.titleBar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(241)))));
            this.titleBar.BorderLineStyle = LabXpertDmuClient.LabXpertMenuBarPainter.LineStyle.BottomLine;
            this.titleBar.Controls.Add(this.lblTitle);
            this.titleBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.titleBar.Location = new System.Drawing.Point(0, 0);
            this.titleBar.Name = "titleBar";
            this.titleBar.Radius = 8;
            this.titleBar.RoundStyle = Quavito.Hematology.PublicControls.Corners.None;
            this.titleBar.Size = new System.Drawing.Size(530, 46);
            this.titleBar.TabIndex = 0;
            // 
            // lblTitle
            // 
            this.lblTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTitle.Identifier = null;
            this.lblTitle.Image = null;
            this.lblTitle.Location = new System.Drawing.Point(17, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.PageRepeatPrint = false;
            this.lblTitle.PrintId = null;
            this.lblTitle.Size = new System.Drawing.Size(511, 45);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "#规则树(当前生效规则)";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblTitle.UseMnemonic = false;
            // 
            // commandBar
            // 
            this.commandBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.commandBar.CommandItemHeightLayoutMethod = Quavito.Hematology.PublicControls.MRCommandBarItemHeightLayoutMethod.Filling;
            this.commandBar.CommandItemsStartOffset = 0;
            this.commandBar.CommandItemsStopOffset = 0;
            this.commandBar.Location = new System.Drawing.Point(4, 4);
            this.commandBar.Name = "commandBar";
            this.commandBar.ScrollerWidth = 25;
            this.commandBar.Size = new System.Drawing.Size(1519, 41);
            this.commandBar.TabIndex = 7;
            this.commandBar.UseScroller = false;
            // 
            // RuleSetup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.commandBar);
            this.Controls.Add(this.panelGraph);
            this.Controls.Add(this.panelEdit);
            this.Name = "RuleSetup";
            this.Size = new System.Drawing.Size(1526, 755);
            this.panelGraph.ResumeLayout(false);
            this.mrPanel.ResumeLayout(false);
            this.titleBar.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Right-hand host for the node editors; ShowModule parents each panel here, and
        /// ContentBound reads its size.
        /// </summary>
        private Quavito.Hematology.PublicControls.MRPanel panelEdit;
        /// <summary>
        /// Rule graph canvas inside the scrollable mrPanel. InitRuleGraph swaps its GraphicsList,
        /// and RefreshRate and SyncDrawObject invalidate it.
        /// </summary>
        private DrawArea ruleGraph;
        private Quavito.Hematology.PublicControls.MRPanel panelGraph;
        /// <summary>
        /// Title strip above the graph, whose colour RefreshRuleGraphTitle changes by mode.
        /// </summary>
        private LabXpertMenuBar titleBar;
        private Quavito.Hematology.PublicControls.MRLabel lblTitle;
        private Quavito.Hematology.PublicControls.MRPanel mrPanel;
        /// <summary>
        /// Top bar that holds the items built in InitializeCommandBar.
        /// </summary>
        private RuleCommandBar commandBar;
        #endregion
    }
}
