/*
 * Builds the client's main maximized window. It has a top bar of sample tabs, assist menus and
 * status lamps, an analyzer navigation column, and a module area whose panels SwitchHelper swaps
 * as menu items are clicked. The constructor sets up tabs, the switch helper, lamp keys and
 * long-lived handlers in a fixed order, and RegisterEvents and UnRegisterEvents pair up the
 * per-session subscriptions and timers so logout can drop them and re-login can restore them. A 10
 * s Windows Forms timer refreshes the analyzer and LIS lamps, the message line, user status and
 * print errors, while a pool-thread timer checks service disk space and a one-second manager polls
 * QC status. Search, locate and customization requests from sample views are routed to the query
 * tab once the current panel agrees to be left, and closing or logging out asks that panel through
 * CanLeave first, except on an application-exit close or while the form is hidden.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using LabXpertDmuClient.Properties;
using LabXpertDmuClient.View;
using LabXpertDmuClient.View.NavigationBar;
using LabXpertDmuClient.ViewModel;

using Microsoft.Win32;

using Quavito.Hematology.ClientCommonTypes;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Logger;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// 项目的主窗口，包括菜单栏和待机模块插槽
    /// </summary>
    public class LabXpertMain : MRFullWorkingAreaForm
    {
        #region Members

        /// <summary>
        /// Keys are 1-based positions in analyzerLamps and are matched against AnalyzerInfo.Order
        /// in RefreshLamp.
        /// </summary>
        private readonly Dictionary<int, CommLamp> orderAnalyzerDict = new Dictionary<int, CommLamp>();

        /// <summary>
        /// Analyzer lamps in display order. The constructor hooks every lamp's Click,
        /// InitOrderAnalyzerDict keys the lamps by position, and AdjustSize sets each lamp's
        /// visibility from the analyzer count, so all three rely on the same order.
        /// </summary>
        private readonly List<CommLamp> analyzerLamps = new List<CommLamp>();

        /// <summary>
        /// Matches the 100 px absolute width of column 0 in the designer layout.
        /// </summary>
        private readonly float navigationBarDefaultWidth = 100f;

        /// <summary>
        /// Static, so the image is loaded once for all instances. The QC tab uses this one image
        /// for all six state images, so its icon looks the same whether idle, hovered, focused,
        /// pressed or disabled.
        /// </summary>
        private static readonly Image QCMenuImage = Resources.QCMenu;

        /// <summary>
        /// Order panel tab icon, set for all six states in the same way as the QC icon.
        /// </summary>
        private static readonly Image WorklistMenuImage = Resources.WorklistMenu;

        /// <summary>
        /// Consistency tab icon, set for all six states in the same way as the QC icon.
        /// </summary>
        private static readonly Image ConsistencyMenuImage = Resources.Ico_Consistency;

        /// <summary>
        /// Maps each tab and assist menu item to a module panel description and tracks the current
        /// panel. It is built once in the constructor from the items present at that point. Logout
        /// and operator-view close empty it with Clear, and RefreshUi then asks it for the All
        /// Samples module again.
        /// </summary>
        private SwitchHelper switchHelper;

        /// <summary>
        /// A Windows Forms timer, so OnStateTimerTick runs on the UI thread and may touch controls
        /// directly. Its handler and running state belong to RegisterEvents and UnRegisterEvents.
        /// </summary>
        private readonly Timer stateTimer = new Timer();

        /// <summary>
        /// Queried on the first LIS lamp click and cached for the life of the form.
        /// </summary>
        private readonly Lazy<bool> isSupportReConnectLIS = new Lazy<bool>(() => ServerConfigDataManager.Instance.ServerConfigViewModel.QueryIsSupportReConnectLIS());

        /// <summary>
        /// Windows Forms timer for the RAID1 check. Every registration sets its interval back to 10
        /// s, and the first tick raises it to one day.
        /// </summary>
        private readonly Timer checkRAID1Timer = new Timer();

        /// <summary>
        /// True while a background licence query runs in RefreshMsg. It is read on the UI thread
        /// and written on the worker thread.
        /// </summary>
        private bool gettingLicence;

        /// <summary>
        /// True while a template print error box from CheckAndPromptPrintError is open. Only the
        /// call that set it clears it.
        /// </summary>
        private bool isPromptingPrintError;

        //检查D盘空间
        private System.Threading.Timer CheckSvcDiskFreeSpaceTimer;
        /// <summary>
        /// One box instance is reused for every disk-space prompt, so its Visible state tells
        /// ShowServiceLackFreeSpaceMsg whether a prompt is already open.
        /// </summary>
        private MRMessageBoxEx msgBoxSvcSpaceTip;
        /// <summary>
        /// Set once the user presses OK on the disk-space box and never reset.
        /// </summary>
        private bool bNoTip = false;
        /// <summary>
        /// One box instance is reused for version mismatch pop-ups. RefreshMsg can therefore
        /// replace its text while it is open and hide it once the mismatch list is empty.
        /// </summary>
        private MRMessageBoxEx msgBoxProtocolVersionDismatch;
        /// <summary>
        /// Holds the highest FlagPopup already shown. It starts at 0, so the first positive
        /// FlagPopup from the service pops up.
        /// </summary>
        private int flagProtocolVersionDismatch = 0;

        /// <summary>
        /// Tooltip on lampLis. RefreshLisLamp sets it to the pending transmission count, or clears
        /// it with an empty string.
        /// </summary>
        private MRToolTip lisTip = new MRToolTip();
        /// <summary>
        /// Tooltip on lblMsg. RefreshMsg sets it to the full version text or to the licence and
        /// analyzer message. Dispose disposes both tooltips and sets them to null.
        /// </summary>
        private MRToolTip tip = new MRToolTip();
        #endregion

        /// <summary>
        /// Handlers attached directly in this constructor stay for the form's whole life and are
        /// removed only in Dispose. Everything attached through RegisterEvents is dropped on logout
        /// and attached again after a new login.
        /// </summary>
        public LabXpertMain()
        {
            // Creates every designer control. The steps below read or move these controls, so this
            // call has to come first.
            InitializeComponent();
            // Column 0 holds the analyzer navigation bar. OnNavigationBarExtendChanged switches it
            // between this width and 0.
            mainLayoutPanel.ColumnStyles[0].Width = navigationBarDefaultWidth;
            CustomSkin = false;
            // Sizes the 'more' button from its widest possible caption and places it to the left
            // of otherPanel.
            InitializeLxmOtherCommand();
            // The tabs must exist before switchHelper is built, because CreateToolItemList and
            // CreateItemToModuleTypeDict read the bar's command items.
            InitializeSampleClassficationMenuBar();
            // The tabs just added sit in the same bar as lblMsg, so the label is raised again to
            // stay above them.
            EnsureLblMessageControlVisible();
            ImeMode = ImeMode.OnHalf;
            // switchHelper must exist before RegisterEvents, which subscribes to its
            // CurrentPanelChanged.
            switchHelper = new SwitchHelper(modulePanel, CreateToolItemList(), CreateItemToModuleTypeDict());
            // Fills the user label from the current login before the form is shown.
            LoadUserinfo();
            // Lamp keys must be filled before any refresh looks lamps up by analyzer order.
            InitOrderAnalyzerDict();
            // Stops a maximize from covering the taskbar until AdjustMaximizedBoundsAndSize sets
            // the bounds again below.
            MaximizedBounds = Screen.PrimaryScreen.WorkingArea;
            RegisterEvents();
            // Seeds the tab counts once. Later updates come from SampleCountChanged.
            RefreshSampleCount(SampleCountManager.Instance.CountViewModel);
            // Gives the 'more' button its single-colour images for all five states.
            UpdateOtherMenuImage(false);
            // Subscribed outside RegisterEvents so it survives logout. It is removed only in
            // Dispose.
            ClientServiceOP.Instance.ConnectionBreak += OnClientServiceConnectionBreak;

            // SystemEvents are static, so these handlers keep the form reachable until Dispose
            // removes them.
            SystemEvents.DisplaySettingsChanged += OnSystemEventsDisplaySettingsChanged;
            SystemEvents.UserPreferenceChanged += OnSystemEventsUserPreferenceChanged;
            SizeHelper.Instance.AdjustSizeChanged += OnInstance_AdjustSizeChanged;
            // Fits the bounds to the working area and sets the size type before the first layout.
            AdjustMaximizedBoundsAndSize();

            foreach (CommLamp lamp in analyzerLamps)
            {
                // Every analyzer lamp opens the same status dialog.
                lamp.Click += OnlampAnalyzer_Click;
            }

            lxmSimpleOperate.Click += OnLxmSimpleOperateClick;
            // The simple-operate button starts hidden, but UpdateInvalidImage still keeps its
            // badge images current.
            lxmSimpleOperate.Visible = false;
            // The LIS lamp opens the reconnect drop-down when reconnect is supported.
            lampLis.Click += lampLis_Click;

            DataBaseManage.Instance.Init(this);

            //实例化信息提示框对象
            msgBoxSvcSpaceTip = new MRMessageBoxEx();

            msgBoxProtocolVersionDismatch = new MRMessageBoxEx();

            //create content to check service free disk and register timer to time query.
            CheckSvcDiskFreeSpaceTimer = new System.Threading.Timer(TryServiceDiskForBackupFreeSpaceCheck, null, 1000 * 60, 1000 * 60);

            ShortcutModel.Instance.Init();
        }

        #region Inner properties

        /// <summary>
        /// Windows Forms reads this when the window handle is created, so the style change applies
        /// to each newly created handle, not to a window that already exists.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams createParams = base.CreateParams;
                // Clears the Win32 WS_BORDER and WS_CAPTION style bits, so the window is created
                // without a title bar or border even though the designer sets a fixed single
                // border.
                createParams.Style &= ~0x00800000 & ~0x00C00000;

                return createParams;
            }
        }

        /// <summary>
        /// Builds a new list on each read. OnCurrentPanelChanged checks the current menu against it
        /// to tell whether an assist module is open. It holds the same five items that
        /// CreateToolItemList appends after the tabs.
        /// </summary>
        private List<LabXpertMenuItem> OtherItems
        {
            get
            {
                return new List<LabXpertMenuItem>
                       {
                           assistStripDropDown.RuleMenu,
                           assistStripDropDown.SpecialistMenu,
                           assistStripDropDown.SetupMenu,
                           assistStripDropDown.StatisticMenu,
                           assistStripDropDown.LogMenu
                       };
            }
        }

        /// <summary>
        /// The Today tab's menu item, or null when no command item carries a Today spec. RefreshUi,
        /// logout and the today-locate handler all open it.
        /// </summary>
        private LabXpertMenuItem AllSamplesMenu
        {
            get
            {
                return GetTabMenu(SampleTabType.Today);
            }
        }

        /// <summary>
        /// The Query tab's menu item, or null when no command item carries a Query spec. Every
        /// search and locate path opens this tab before it searches.
        /// </summary>
        private LabXpertMenuItem SearchSamplesMenu
        {
            get
            {
                return GetTabMenu(SampleTabType.Query);
            }
        }

        #endregion

        #region Outer methods

        /// <summary>
        /// Called by the constructor and again after a successful re-login, so the label shows
        /// whoever is logged in now.
        /// </summary>
        public void LoadUserinfo()
        {
            UserInfo userInfo = ClientServiceOP.Instance.UserLoginService.LoginUserInfo;
            // With no logged-in user the name is left empty.
            lblUser.Text = userInfo != null ? userInfo.Signature : string.Empty;
        }

        /// <summary>
        /// Re-reads every caption from the resource manager. Each drop-down item gets its resource
        /// id from its own drop-down's GetIds, so the assist and LIS menus change language together
        /// with the rest of the form.
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            Text = ResManager.GetString("IDS_SOFTWARE_NAME");

            modulePanel.Text = ResManager.GetStrOrId("IDS_MENU_EXPERT_TIPS_SETUP");

            lxmOtherCommand.Text = ResManager.GetString("IDS_COMMON_MORE_MENU");

            foreach (LabXpertMenuItem assitMenuItem in assistStripDropDown.MenuItems)
            {
                string ids = assistStripDropDown.GetIds(assitMenuItem);
                assitMenuItem.Text = ResManager.GetStrOrId(ids);
            }

            foreach (LabXpertMenuItem lisMenuItem in lisDropDown.MenuItems)
            {
                string ids = lisDropDown.GetIds(lisMenuItem);
                lisMenuItem.Text = ResManager.GetStrOrId(ids);
            }
        }

        #endregion

        #region Inner methods

        #region Main window overrides

        /// <summary>
        /// Runs once before the form is first shown, after the constructor has built the tabs,
        /// switchHelper and subscriptions. The steps below need those controls and objects, so they
        /// run here and not in the constructor.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The tab bar takes the theme's menu font, the same font InitializeLxmOtherCommand
            // used to measure the 'more' captions.
            sampleClassficationMenuBar.Font = ThemeManager.Instance.MenuFont;

            // The navigation model is initialized here before its SelectedAnalyzers are handed to
            // the tab view model.
            AdjustNavigationBar();
            SetSelectedAnalyzers(AnalyzerNavigationManager.Instance.Model.SelectedAnalyzers);

            // Applies the configured tab order, visibility and names before RefreshUi opens the
            // first tab.
            AdjustMenus();

            // Called with a null sender to draw the initial badge before any count-changed event
            // arrives.
            OnOptEvtCountChanged(null, EventArgs.Empty);

            // Opens the All Samples tab and refreshes lamps and the message line without waiting
            // for the 10 s timer.
            RefreshUi();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // While the handle exists, MRMessageBox uses this window as its parent. It is cleared
            // once the handle is gone.
            MRMessageBox.ParentWindow = this;
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            MRMessageBox.ParentWindow = null;
        }

        //磁盘容量提示信息 Ok时不再进行提示 (set no longer prompt).
        private void ShowServiceLackFreeSpaceMsg()
        {
            // Visible stops a second box from stacking on an open one. bNoTip, once set by OK,
            // silences the prompt for the rest of this form's life. Cancel lets it come back on
            // the next one-minute check.
            if ((!msgBoxSvcSpaceTip.Visible) && (!bNoTip))
            {
                // ShowDialog blocks until the user answers, so bNoTip is set only after OK is
                // pressed.
                if (DialogResult.OK == msgBoxSvcSpaceTip.ShowDialog(
                    this, ResManager.GetStrOrId("IDS_SERVICE_LACK_FREE_SPACE"),
                    ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"),
                    MessageBoxButtons.OKCancel, MessageBoxIcon.None, MessageBoxDefaultButton.Button1))
                {
                    bNoTip = true;
                }
                
            }
        }

        //尝试Service盘的剩余容量检查.
        private void TryServiceDiskForBackupFreeSpaceCheck(object state)
        {
            // This runs on a System.Threading.Timer pool thread, first one minute after
            // construction and then every 60,000 ms. A true result from this check is what shows
            // the lack-of-space message.
            bool bCheckRes = ClientServiceOP.Instance.CheckDiskHasEnoughFreeSpaceForBackup();
            if (bCheckRes)
            {
                // The message box uses controls, so it is marshalled to the UI thread with a
                // blocking Invoke. Ticks that arrive while the box is open queue their own Invoke,
                // and the Visible check in ShowServiceLackFreeSpaceMsg stops a second box.
                Invoke(new MethodInvoker(ShowServiceLackFreeSpaceMsg));
            }
        }

        /// <summary>
        /// Every size change is logged with a stack trace before the window state is corrected.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            RecordSizeLog();
            // A return to Normal is turned straight back into Maximized, so the window cannot stay
            // restored. Minimized is left alone.
            if (WindowState == FormWindowState.Normal)
            {
                WindowState = FormWindowState.Maximized;
            }

            // The form is passed to the router's size-changed broadcast after the state correction
            // above, so listeners see the final state.
            ControlMethodRouter.Instance.BroadcastSizeChanged(this);
        }

        /// <summary>
        /// Builds one info entry: a newline, the maximized bounds, the current bounds and the
        /// primary working area, then the stack trace. Several size and preference handlers call
        /// it, so these entries can be frequent.
        /// </summary>
        private void RecordSizeLog()
        {
            var sb = new StringBuilder();
            sb.Append(Environment.NewLine);
            sb.Append(
                $"MaximizedBounds = {MaximizedBounds}, Bounds = {Bounds}, WorkingArea = {Screen.PrimaryScreen.WorkingArea}");
            // The stack trace is logged to show which path caused the size change.
            var trace = new StackTrace();
            sb.Append(Environment.NewLine);
            sb.Append(trace);

            TraceLogger.RecordInfo(sb.ToString());
        }

        /// <summary>
        /// AdjustMaximizedBoundsAndSize assigns MaximizedBounds only when it differs from the
        /// working area. The change it makes raises this handler once more, which then finds the
        /// values equal and stops.
        /// </summary>
        protected override void OnMaximizedBoundsChanged(EventArgs e)
        {
            base.OnMaximizedBoundsChanged(e);
            RecordSizeLog();

            AdjustMaximizedBoundsAndSize();
        }

        /// <summary>
        /// A null argument returns without calling the base method, so no FormClosing subscriber
        /// sees that call.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            // Two cases close directly, skipping confirmation, validation and CanLeave:
            // ApplicationExitCall (from Application.Exit on disconnect or kick) and a hidden
            // window (during logout).
            if ((e.CloseReason != CloseReason.ApplicationExitCall) && Visible)
            {
                // Clears any cancel request made earlier, so only the checks below decide whether
                // the close goes ahead.
                e.Cancel = false;

                // In operator view there is no quit confirmation, but the checks below still
                // apply.
                if (!LabXpertThemeManager.IsOperatorView)
                {
                    DialogResult result = MRMessageBox.Show(ResManager.GetStrOrId("IDS_NOTE_QUIT_ENSURE"), ResManager.GetStrOrId("IDS_EXIT_SYSTEM"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (result != DialogResult.Yes)
                    {
                        e.Cancel = true;
                        return;
                    }
                }

                // A failed Validate, or a current module panel that refuses CanLeave, cancels the
                // close.
                if (!Validate())
                {
                    e.Cancel = true;
                    return;
                }
                if ((switchHelper.CurrentPanel != null) && !switchHelper.CurrentPanel.IsDisposed)
                {
                    if (!switchHelper.CurrentPanel.CanLeave())
                    {
                        e.Cancel = true;
                        return;
                    }
                }

                // Operator view tears down every module panel and drops all subscriptions before
                // the base close runs. Each panel is detached before it is removed and disposed.
                if (LabXpertThemeManager.IsOperatorView)
                {
                    foreach (ModulePanel panel in switchHelper.ItemToModuleDict.Values)
                    {
                        panel.DetachApp();
                        Controls.Remove(panel);
                        panel.Dispose();
                    }
                    switchHelper.Clear();
                    UnRegisterEvents();
                }
            }

            // Reached by the direct closes and by closes that pass every check. The cancelled
            // paths above return before it, so subscribers never see a close this form refused.
            base.OnFormClosing(e);
        }

        /// <summary>
        /// Each layout pass re-anchors the controls left of otherPanel and lays out the tabs again,
        /// so they follow any resize of the form or of otherPanel.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            AnchorControlAfterOtherPanelAdjusted();
        }

        /// <summary>
        /// Runs for controls added directly to the form. EnsureLblMessageControlVisible then brings
        /// lblMsg to the front within its own parent, the tab bar.
        /// </summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            EnsureLblMessageControlVisible();
        }

        #endregion

        private void InitializeLxmOtherCommand()
        {
            // Puts the button 10 px left of otherPanel using its designer width.
            // AnchorControlAfterOtherPanelAdjusted repeats this after the width changes.
            lxmOtherCommand.Location = new Point(otherPanel.Location.X - lxmOtherCommand.Width - 10, lxmOtherCommand.Location.Y);

            // Fixed extra width added to the widest measured caption.
            const int extendWidth = 50;
            Font itemFont = ThemeManager.Instance.MenuFont;
            // Measures the caption of every assist item as well as the 'more' caption, because
            // OnCurrentPanelChanged can show any of these texts on the button.
            List<string> otherMenuItemsText = assistStripDropDown.MenuItems.Select(i => assistStripDropDown.GetIds(i)).Select(ids => ResManager.GetStrOrId(ids)).ToList();

            otherMenuItemsText.Add(ResManager.GetStrOrId("IDS_COMMON_MORE_MENU"));
            List<SizeF> otherMenuSize;
            int maxOtherItemWidth;

            // The using block disposes the Graphics object. The text is measured in the theme menu
            // font.
            using (Graphics g = CreateGraphics())
            {
                otherMenuSize = otherMenuItemsText.Select(t => g.MeasureString(t, itemFont)).ToList();
                // Takes the widest text plus 1, rounded up. For example, widths 80.3 and 61.7 give
                // ceil(81.3) = 82, so the button becomes 82 + 50 = 132 px. The list always holds
                // the "more" caption, so it is never empty here.
                maxOtherItemWidth = otherMenuSize.Count <= 0 ? 0 : (int)Math.Ceiling(otherMenuSize.Select(sz => sz.Width + 1).Max());

                lxmOtherCommand.Width = maxOtherItemWidth + extendWidth;
            }
        }

        /// <summary>
        /// Builds one command item for each non-null spec, in the order QuerySampleTabConditionInfo
        /// returns them. Only the icon set, the hover hook and HasCount depend on the tab type, and
        /// every other style value is the same for all tabs. AdjustMenus later reorders these items
        /// and hides some of them.
        /// </summary>
        private void InitializeSampleClassficationMenuBar()
        {
            sampleClassficationMenuBar.InitializeScrollerControlsDefault();

            List<SampleTabSpecification> sampleTabSpecs = SampleTabConfigManager.Instance.SampleTabViewModel.QuerySampleTabConditionInfo();

            foreach (SampleTabSpecification spec in sampleTabSpecs)
            {
                // Null specs get no command item in this bar.
                if (spec == null)
                {
                    continue;
                }

                MRCommandBarItem commandBarItem = sampleClassficationMenuBar.AddCommandItem<LabXpertMenuBarItem>();
                // GetTabCommandBarItem, AdjustMenus, RefreshSampleCount and
                // CreateItemToModuleTypeDict all read back the spec stored in Tag, so every item
                // must get one.
                commandBarItem.Tag = spec;
                commandBarItem.Name = spec.SampleTabName;

                // The command item hosts a LabXpertMenuItem, which carries the visible styling and
                // the click handler.
                LabXpertMenuItem menu = commandBarItem.GetControl<LabXpertMenuItem>();
                bool isQcMenu = spec.CusSampleTabType == SampleTabType.QC;
                bool isConsistencyMenu = spec.CusSampleTabType == SampleTabType.Consistency;
                bool isOrderPanelMenu = spec.CusSampleTabType == SampleTabType.Worklist;

                menu.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
                if (isQcMenu)
                {
                    menu.AvaiableImg = QCMenuImage;
                    menu.FloatImg = QCMenuImage;
                    menu.FocusImg = QCMenuImage;
                    menu.Image = QCMenuImage;
                    menu.InvalidImg = QCMenuImage;
                    menu.PressImg = QCMenuImage;
                    // Only the QC and order panel tabs show their Tips at the cursor on hover. The
                    // QC tip is filled by ShowOutOfControlQCStatusError.
                    menu.MouseEnter += OnMouseEnter;
                }
                else if (isConsistencyMenu)
                {
                    menu.AvaiableImg = ConsistencyMenuImage;
                    menu.FloatImg = ConsistencyMenuImage;
                    menu.FocusImg = ConsistencyMenuImage;
                    menu.Image = ConsistencyMenuImage;
                    menu.InvalidImg = ConsistencyMenuImage;
                    menu.PressImg = ConsistencyMenuImage;
                }
                else if (isOrderPanelMenu)
                {
                    menu.AvaiableImg = WorklistMenuImage;
                    menu.FloatImg = WorklistMenuImage;
                    menu.FocusImg = WorklistMenuImage;
                    menu.Image = WorklistMenuImage;
                    menu.InvalidImg = WorklistMenuImage;
                    menu.PressImg = WorklistMenuImage;
                    menu.MouseEnter += OnMouseEnter;
                }
                else
                {
                    // Other tabs show text only, with no image in any state.
                    menu.AvaiableImg = null;
                    menu.FloatImg = null;
                    menu.FocusImg = null;
                    menu.Image = null;
                    menu.InvalidImg = null;
                    menu.PressImg = null;
                }

                menu.BackColor = Color.Transparent;
                menu.BackgroundImageLayout = ImageLayout.Center;
                // Checked tabs get a filled background with white text, and unchecked tabs stay
                // transparent.
                menu.CheckedBackColor = Color.FromArgb(57, 94, 133);
                menu.CheckedForeColor = Color.White;
                menu.Corners = Corners.None;
                // Icon tabs (QC, consistency, order panel) show no count badge, so
                // RefreshSampleCount skips them.
                menu.HasCount = (!isQcMenu) && (!isConsistencyMenu) && (!isOrderPanelMenu);
                menu.Count = 0;
                menu.ForeColor = Color.White;
                menu.Identifier = null;

                //2020-11-02 增大菜单条与客户端底部的距离。
                menu.Padding = new Padding(0, 0, 0, 8);

                menu.PageRepeatPrint = false;
                menu.PrintId = null;
                menu.Radius = 0;
                menu.SepLineColor = Color.FromArgb(203, 205, 204);
                menu.SeprateLineStyle = LabXpertMenuItem.SepLineStyle.None;
                // Starting size only. AdjustMenuDisplayName sets the width again from the text
                // when AdjustMenus runs.
                menu.Size = new Size(102, 70);
                menu.Style = MenuItemStyle.Regular;
                // The spec name is looked up as a resource id, and GetStrOrId returns the display
                // text.
                menu.Text = ResManager.GetStrOrId(spec.SampleTabName);
                menu.TextAlign = ContentAlignment.BottomCenter;
                menu.UncheckedBackColor = Color.Transparent;
                menu.UnCheckedForeColor = Color.White;
                menu.UncheckedImg = null;
                menu.UseMnemonic = false;
                // Tab clicks go to OnMenuClick, which asks switchHelper to open the tab's module.
                menu.Click += OnMenuClick;
            }

            // Places the new items between the logo and lxmSimpleOperate.
            AdjustSampleClassificationMenuBarItemsLayout();
        }

        private void EnsureLblMessageControlVisible()
        {
            if (lblMsg == null)
            {
                return;
            }

            //controls added later must be artificially brought to the front to prevent it from being overwritten
            lblMsg.BringToFront();
        }

        /// <summary>
        /// Returns the menu control of the first command item with the given tab type, or null when
        /// there is none.
        /// </summary>
        private LabXpertMenuItem GetTabMenu(SampleTabType sampleTabType)
        {
            MRCommandBarItem tabCommandBarItem = GetTabCommandBarItem(sampleTabType);
            if (tabCommandBarItem == null)
            {
                return null;
            }

            return tabCommandBarItem.GetControl<LabXpertMenuItem>();
        }

        private MRCommandBarItem GetTabCommandBarItem(SampleTabType sampleTabType)
        {
            // Scans in the bar's current order, which AdjustMenus may have changed, and includes
            // hidden items.
            foreach (MRCommandBarItem commandBarItem in sampleClassficationMenuBar.CommandItems)
            {
                var tabSpec = commandBarItem.GetTag<SampleTabSpecification>();
                // Relies on every command item carrying a SampleTabSpecification tag. Returns the
                // first item of the given type, or null when none has it.
                if (tabSpec.CusSampleTabType == sampleTabType)
                {
                    return commandBarItem;
                }
            }

            return null;
        }

        /// <summary>
        /// Reorders the tab command items to match the configured main tab list, hides tabs not in
        /// that list, and renames and resizes the visible ones. Layout stays suspended for the
        /// whole rebuild, so the bar lays out once at the end.
        /// </summary>
        private void AdjustMenus()
        {
            try
            {
                sampleClassficationMenuBar.SuspendLayout();
                // The configured main tabs. Their order becomes the display order, and whether a
                // type is listed decides whether its tab is visible.
                var specs = SampleTabConfigManager.Instance.SampleTabViewModel.MainTabSpecifications;
                var commandItemDict = new Dictionary<SampleTabType, MRCommandBarItem>();
                foreach (MRCommandBarItem commandItem in sampleClassficationMenuBar.CommandItems)
                {
                    var spec = commandItem.GetTag<SampleTabSpecification>();
                    // Dictionary.Add throws on a repeated tab type, so each tab type may appear on
                    // only one command item.
                    commandItemDict.Add(spec.CusSampleTabType, commandItem);
                }

                // Items are removed and re-added: first in the order of MainTabSpecifications,
                // then the leftovers not in that list.
                sampleClassficationMenuBar.ClearCommandItems();

                // For example, with command items Today, QC and Query and a main list of Query
                // then Today, the bar becomes Query, Today, QC, with QC hidden.
                foreach (SampleTabSpecification spec in specs)
                {
                    if (commandItemDict.ContainsKey(spec.CusSampleTabType))
                    {
                        // The tag is replaced with the current spec so later name and type lookups
                        // see the new configuration.
                        commandItemDict[spec.CusSampleTabType].Tag = spec;
                        // The same command item object is re-added, so its menu control, its click
                        // handler and its entry in switchHelper stay valid.
                        sampleClassficationMenuBar.AddCommandItem(commandItemDict[spec.CusSampleTabType]);
                        commandItemDict.Remove(spec.CusSampleTabType);
                    }
                }

                // Leftover items stay in the bar after the configured ones and are hidden below.
                foreach (var kvp in commandItemDict)
                {
                    sampleClassficationMenuBar.AddCommandItem(kvp.Value);
                }

                foreach (MRCommandBarItem commandItem in sampleClassficationMenuBar.CommandItems)
                {
                    var spec = commandItem.GetTag<SampleTabSpecification>();
                    SampleTabType type = spec.CusSampleTabType;
                    LabXpertMenuItem menu = commandItem.GetControl<LabXpertMenuItem>();
                    // Visibility is checked against the configured list, not against the item's
                    // old visibility.
                    var shouldBeSet = specs.Exists(p => (p.CusSampleTabType == type));
                    // Only types listed in MainTabSpecifications are visible and get their display
                    // name and width updated.
                    commandItem.Visible = shouldBeSet;
                    if (shouldBeSet)
                    {
                        AdjustMenuDisplayName(menu, ResManager.GetStrOrId(spec.SampleTabName));
                    }
                }
            }
            finally
            {
                // finally resumes layout even if a lookup throws, so the bar is not left
                // suspended.
                sampleClassficationMenuBar.ResumeLayout();
                // Forces a layout pass so the new order and widths show at once.
                sampleClassficationMenuBar.PerformLayout(null, null);
            }
        }

        /// <summary>
        /// Init on the shared navigation model runs before the bar is bound to it. OnLoad then
        /// reads SelectedAnalyzers from the same model.
        /// </summary>
        private void AdjustNavigationBar()
        {
            AnalyzerNavigationModel navigationModel = AnalyzerNavigationManager.Instance.Model;
            navigationModel.Init();

            analyzerNavigationBar.Font = ThemeManager.Instance.MenuFont;

            analyzerNavigationBar.Init(navigationModel);
        }

        /// <summary>
        /// A display change fits the form to the new primary working area.
        /// </summary>
        private void OnSystemEventsDisplaySettingsChanged(object sender, EventArgs e)
        {
            AdjustMaximizedBoundsAndSize();
        }

        private void OnSystemEventsUserPreferenceChanged(object sender, UserPreferenceChangedEventArgs e)
        {
            // Only General preference changes re-adjust the bounds. Other categories are only
            // logged with the current sizes.
            if (UserPreferenceCategory.General == e.Category)
            {
                AdjustMaximizedBoundsAndSize();
            }
            else
            {
                TraceLogger.RecordInfo("UserPreferenceCategory = {0}", e.Category);

                RecordSizeLog();
            }
        }

        /// <summary>
        /// Raised by SizeHelper, whose size type AdjustMaximizedBoundsAndSize sets. AdjustSize is
        /// called here without analyzers, so only the first analyzer lamp is visible until the next
        /// RefreshLamp.
        /// </summary>
        private void OnInstance_AdjustSizeChanged(object sender, SizeEventArgs e)
        {
            AdjustSize();

            sampleClassficationMenuBar.PerformLayout(null, null);
        }

        /// <summary>
        /// Sets the visibility of the top-right items. Only when that changed otherPanel's size
        /// does it reset their child order and re-anchor the controls to its left. A null argument
        /// counts as zero analyzers.
        /// </summary>
        private void AdjustSize(AnalyzerInfo[] loadAnalyzersRes = null)
        {
            #region Adjust other panel

            int readyCount = loadAnalyzersRes == null ? 0 : loadAnalyzersRes.Length;

            // Captured before any visibility change, so the comparison below can tell whether
            // otherPanel resized.
            Size size = otherPanel.Size;
            lblUserImg.Visible = true;
            lblUser.Visible = true;

            int cnt = 0;
            foreach (CommLamp lamp in analyzerLamps)
            {
                // The first lamp is always shown. Lamp n (0-based) is shown only when more than n
                // analyzers were loaded, so 3 analyzers show lamps 0 to 2.
                if (cnt == 0)
                {
                    lamp.Visible = true;
                }
                else
                {
                    lamp.Visible = (loadAnalyzersRes != null) && (readyCount > cnt);
                }

                cnt++;
            }

            // The LIS lamp, the separators and the window buttons are shown on every call. Only
            // the analyzer lamps depend on the count.
            lampLis.Visible = true;
            lampLisEnd.Visible = true;
            btnAbout.Visible = true;
            btnLogout.Visible = true;

            btnMin.Visible = true;
            btnClose.Visible = true;

            // otherPanel sizes itself to its content, so a size change after toggling visibility
            // means the icons moved. Only then is the child order reset and the neighbours
            // re-anchored.
            if (size != otherPanel.Size)//icon size is changed, adjust layout
            {
                var controls = new List<Control>
                               {
                                   lblUserImg,
                                   lblUser,
                                   lampAnalyzeEnd,
                                   lampLis,
                                   lampLisEnd,
                                   btnAbout,
                                   btnLogout,
                                   btnMin,
                                   btnClose
                               };

                // SetChildIndex fixes the child order of the listed controls, with the user icon
                // at index 0 and the close button last.
                for (int i = 0; i < controls.Count; i++)
                {
                    otherPanel.Controls.SetChildIndex(controls[i], i);
                }

                AnchorControlAfterOtherPanelAdjusted();
            }
            #endregion
        }

        /// <summary>
        /// Called from OnLayout and after otherPanel resizes. It moves the 'more' and
        /// simple-operate buttons, stretches the message label, then lays out the tabs again,
        /// because the tab area's stop offset depends on lxmSimpleOperate's new position.
        /// </summary>
        private void AnchorControlAfterOtherPanelAdjusted()
        {
            // Order matters. lxmOtherCommand is placed against otherPanel first, then
            // lxmSimpleOperate against lxmOtherCommand's new position.
            AnchorControlToLeft(lxmOtherCommand, otherPanel);
            AnchorControlToLeft(lxmSimpleOperate, lxmOtherCommand);

            // lblMsg is stretched from otherPanel's left edge, which the moves above do not
            // change.
            AnchorLblMessageControl();
            AdjustSampleClassificationMenuBarItemsLayout();
        }

        /// <summary>
        /// Null controls are ignored. Only X changes, and the control keeps its Top.
        /// </summary>
        private void AnchorControlToLeft(Control control, Control relativeControl)
        {
            if (control == null || relativeControl == null)
            {
                return;
            }

            Point pos = relativeControl.Location;
            // Places the control 10 px left of the relative control's left edge, keeping its own
            // Top. For example, relative X 1526 and width 200 give X 1316.
            control.Location = new Point(pos.X - control.Width - 10, control.Top);
        }

        /// <summary>
        /// The fields are copied to locals, so the null check and the later use read the same
        /// references.
        /// </summary>
        private void AnchorLblMessageControl()
        {
            Control otherPanel = this.otherPanel;
            Control menuBar = this.sampleClassficationMenuBar;
            Control lblMsg = this.lblMsg;
            if (otherPanel == null || menuBar == null || lblMsg == null)
            {
                return;
            }

            Rectangle otherPanelRect = otherPanel.Bounds;
            // The label spans from otherPanel's left edge to the bar's right edge and keeps its
            // own top and bottom.
            var lblMsgRect = Rectangle.FromLTRB(otherPanelRect.Left, lblMsg.Top, menuBar.Right, lblMsg.Bottom);
            lblMsg.Bounds = lblMsgRect;
        }

        /// <summary>
        /// Any analyzer lamp opens the same status dialog, modal to this form.
        /// </summary>
        private void OnlampAnalyzer_Click(object sender, EventArgs e)
        {
            var showStatusDialog = new IVDStateForm();
            showStatusDialog.ShowDialog(this);
        }

        private void OnLxmSimpleOperateClick(object sender, EventArgs e)
        {
            SimpleOperateFrm.ShowFrm();
        }

        private void lampLis_Click(object sender, EventArgs e)
        {
            // Without reconnect support, clicking the LIS lamp does nothing.
            if (isSupportReConnectLIS.Value)
            {
                // The drop-down takes the theme font and the tab bar's back colour each time it
                // opens, and appears just under the lamp.
                lisDropDown.Font = ThemeManager.Instance.MenuFont;
                lisDropDown.BackColor = sampleClassficationMenuBar.BackColor;
                lisDropDown.Show(lampLis, 0, lampLis.Height);
            }
        }

        /// <summary>
        /// Makes the form cover the primary working area and picks the size type from that area's
        /// dimensions. It is called from the constructor, from display and preference changes, and
        /// from bounds changes.
        /// </summary>
        private void AdjustMaximizedBoundsAndSize()
        {
            var workingArea = Screen.PrimaryScreen.WorkingArea;

            RecordSizeLog();

            // MaximizedBounds follows the primary screen's working area, so maximizing leaves the
            // taskbar uncovered.
            if (workingArea != MaximizedBounds)
            {
                MaximizedBounds = workingArea;
            }

            // 当窗体最小化时，设置Bounds会导致显示异常
            if ((FormWindowState.Minimized != WindowState) && (Bounds != workingArea))
            {
                Bounds = workingArea;
            }

            SizeHelper sizeHelper = SizeHelper.Instance;
            // Big only when both limits are met. A 1920 x 1040 working area is Big. A 1680 x 1000
            // area is Small because its height is under 1010.
            sizeHelper.CurSizeType = (workingArea.Width >= 1680) && (workingArea.Height >= 1010)
                ? SizeType.Default
                : SizeType.Small;
        }

        /// <summary>
        /// The three flags exist only for the log line in finally, which records which path this
        /// call took.
        /// </summary>
        private void OnClientServiceConnectionBreak(object sender, EventArgs e)
        {
            // In operator view a broken connection is ignored here, with no message and no exit.
            if (LabXpertThemeManager.IsOperatorView) return;

            var isInvokeRequired = false;
            var beginInvokeSuccess = false;
            var isHandlingConnectionBreak = false;
            try
            {
                isInvokeRequired = InvokeRequired;
                if (isInvokeRequired)
                {
                    // ConnectionBreak may fire off the UI thread. The handler re-posts itself with
                    // BeginInvoke and returns. The re-posted call sees InvokeRequired false and
                    // does the work.
                    BeginInvoke(new EventHandler(OnClientServiceConnectionBreak), new object[] { sender, e });
                    beginInvokeSuccess = true;
                    return;
                }

                isHandlingConnectionBreak = true;

                //系统当前处理的所有模式窗体全部隐藏。
                FormCollection forms = Application.OpenForms;
                // Visible non-modal forms other than this one are hidden so the disconnection
                // message is not covered. Modal forms are left as they are.
                foreach (Form form in forms)
                {
                    if (!ReferenceEquals(form, this) && !form.Modal && form.Visible && !form.IsDisposed)
                    {
                        form.Visible = false;
                    }
                }

                //提示用户"客户端和后台程序异常退出，请退出并重启系统!" 点击确定后退出程序
                MRMessageBox.Show(this, ResManager.GetStrOrId("IDS_ERR_NOTE_DISCONNECTED"));
                // Application.Exit raises FormClosing with CloseReason.ApplicationExitCall, which
                // skips the quit confirmation in OnFormClosing.
                Application.Exit();
            }
            finally
            {
                TraceLogger.RecordInfo(
                    "LabXpertMain.OnclientServiceConnectionBreak:finished, sender is {0}, e is {1}, isInvokeRequired is {2}, beginInvokeSuccess is {3}, isHandlingConnectionBreak is {4}.",
                    sender, e, isInvokeRequired, beginInvokeSuccess, isHandlingConnectionBreak);

                if (!isInvokeRequired)
                {
                    isHandlingConnectionBreak = false;
                }
            }
        }

        /// <summary>
        /// Shared by OnLoad and the re-login path. It opens All Samples, then refreshes the
        /// analyzer lamps, the LIS lamp and the message line once, without waiting for a timer
        /// tick.
        /// </summary>
        private void RefreshUi()
        {
            switchHelper.SetCurrentModule(AllSamplesMenu);
            RefreshLamp();
            RefreshLisLamp();
            RefreshMsg();
        }

        /// <summary>
        /// Pairs with UnRegisterEvents: every subscription and timer started here has a matching
        /// removal or stop there. Called from the constructor and after each re-login.
        /// </summary>
        private void RegisterEvents()
        {
            // Unregistering first makes this safe to call again on re-login without doubling
            // handlers or timer ticks.
            UnRegisterEvents();

            ClientServiceOP.Instance.AnalyzerManagerService.RefreshState += OnRefreshLampState;
            stateTimer.Tick += OnStateTimerTick;

            // Lamps, the LIS lamp, the message line, user status and print errors refresh every
            // 10,000 ms (10 s) through OnStateTimerTick.
            stateTimer.Interval = 10000;
            stateTimer.Start();

            // Prompt count and invalid count changes share one handler, which adds both totals for
            // the badge.
            PromptInfoViewModel.Instance.FilterTotalPromptCountChanged += OnOptEvtCountChanged;
            InvalidSampleViewModel.Instance.InvalidCountChanged += OnOptEvtCountChanged;
            assistStripDropDown.MenuItemClick += OnMenuClick;
            assistStripDropDown.CustomSampleTabMenuItemClick += OnCustomSampleTabMenuClick;
            lisDropDown.MenuItemClick += OnLisMenuClick;
            ServerConfigDataManager.Instance.ServerConfigViewModel.DirectTransmitStateChanged += OnServerConfigViewModelDirectTransmitStateChanged;
            // These are static events on SamplesViewBase, so requests from any sample view
            // instance reach this form.
            SamplesViewBase.SimpleSearchRequest += OnSimpleSearchRequest;
            SamplesViewBase.AdvancedSearchRequest += OnAdvancedSearchRequest;
            SamplesViewBase.LocateToTodaySample += OnLoacteTodaySimple;
            SamplesViewBase.SampleTracebackSearchRequest += OnSampleTracebackSearchRequest;
            SamplesViewBase.SampleDetailViewCustomizationRequest += OnSampleDetailViewCustomizationRequest;
            SampleCountManager.Instance.CountViewModel.SampleCountChanged += OnSampleCountChanged;
            SampleTabConfigManager.Instance.SampleTabViewModel.SampleTabChanged += OnSampleTabChanged;
            sampleLocateDetector.SampleLocateRequest += OnLocateSampleRequeset;

            // The tab and count view models' own timers start here and stop in UnRegisterEvents,
            // so they run only while a user is logged in.
            SampleTabConfigManager.Instance.SampleTabViewModel.TimerStart();
            SampleCountManager.Instance.CountViewModel.TimerStart();
            // OnCurrentPanelChanged keeps the 'more' button's caption and checked state in step
            // with the open module.
            switchHelper.CurrentPanelChanged += OnCurrentPanelChanged;

            // The first RAID1 check comes after 10 s. The tick handler then stretches the interval
            // to one day.
            checkRAID1Timer.Interval = 10000;
            checkRAID1Timer.Tick += checkRAID1Timer_Tick;
            checkRAID1Timer.Start();

            // A fresh manager is created on each registration and polls the QC out-of-control
            // status every 1000 ms. UnRegisterEvents, called at the top, stops the previous one
            // first.
            timerManager = new WinFormTimerManager(1000, new List<Action> { RefreshInstrumentQCControlStatus });
            timerManager.TimerStart();

            // Both navigation events pass the model's selected analyzers to the tab view model.
            AnalyzerNavigationManager.Instance.Model.SelectedAnalyzersChanged += OnSelectedAnalyzersChanged;
            AnalyzerNavigationManager.Instance.Model.AnalyzersChanged += OnAnalyzersChanged;
        }

        /// <summary>
        /// Safe to call when nothing is attached: removing a handler that is not subscribed does
        /// nothing in C#, and stopping a stopped timer has no effect.
        /// </summary>
        private void UnRegisterEvents()
        {
            ClientServiceOP.Instance.AnalyzerManagerService.RefreshState -= OnRefreshLampState;
            stateTimer.Tick -= OnStateTimerTick;

            stateTimer.Stop();

            PromptInfoViewModel.Instance.FilterTotalPromptCountChanged -= OnOptEvtCountChanged;
            InvalidSampleViewModel.Instance.InvalidCountChanged -= OnOptEvtCountChanged;
            assistStripDropDown.MenuItemClick -= OnMenuClick;
            assistStripDropDown.CustomSampleTabMenuItemClick -= OnCustomSampleTabMenuClick;
            lisDropDown.MenuItemClick -= OnLisMenuClick;
            ServerConfigDataManager.Instance.ServerConfigViewModel.DirectTransmitStateChanged -= OnServerConfigViewModelDirectTransmitStateChanged;
            SamplesViewBase.SimpleSearchRequest -= OnSimpleSearchRequest;
            SamplesViewBase.AdvancedSearchRequest -= OnAdvancedSearchRequest;
            SamplesViewBase.LocateToTodaySample -= OnLoacteTodaySimple;
            SamplesViewBase.SampleTracebackSearchRequest -= OnSampleTracebackSearchRequest;
            SamplesViewBase.SampleDetailViewCustomizationRequest -= OnSampleDetailViewCustomizationRequest;
            SampleCountManager.Instance.CountViewModel.TimerStop();
            SampleTabConfigManager.Instance.SampleTabViewModel.TimerStop();
            // On the first call, made from RegisterEvents, this stops the instance from the field
            // initializer, so it is not null here.
            timerManager.TimerStop();
            SampleCountManager.Instance.CountViewModel.SampleCountChanged -= OnSampleCountChanged;
            SampleTabConfigManager.Instance.SampleTabViewModel.SampleTabChanged -= OnSampleTabChanged;
            sampleLocateDetector.SampleLocateRequest -= OnLocateSampleRequeset;
            switchHelper.CurrentPanelChanged -= OnCurrentPanelChanged;
            checkRAID1Timer.Tick -= checkRAID1Timer_Tick;
            checkRAID1Timer.Stop();

            AnalyzerNavigationManager.Instance.Model.SelectedAnalyzersChanged -= OnSelectedAnalyzersChanged;
            AnalyzerNavigationManager.Instance.Model.AnalyzersChanged -= OnAnalyzersChanged;
        }

        /// <summary>
        /// Reads both totals fresh on each call and does not use the sender or arguments. OnLoad
        /// calls it with a null sender.
        /// </summary>
        private void OnOptEvtCountChanged(object sender, EventArgs e)
        {
            int promptCount = PromptInfoViewModel.Instance.FilterTotalPromptCount;
            int invalidSampleCount = InvalidSampleViewModel.Instance.Total;

            // The badge counts prompts plus invalid samples.
            UpdateInvalidImage(promptCount + invalidSampleCount);
        }

        /// <summary>
        /// Creates a new badge image for each of the five button states from the matching Info_*
        /// resource and the same count text.
        /// </summary>
        private void UpdateInvalidImage(int count)
        {
            Image available = Resources.Info_Available;
            Image floatImg = Resources.Info_Float;
            Image focus = Resources.Info_Focus;
            Image invalid = Resources.Info_Invalid;
            Image press = Resources.Info_Press;

            // For example, -3 shows "0", 42 shows "42" and 150 shows "99+". The invariant culture
            // keeps the digits plain.
            string cntStr = count < 0 ? "0" : (count > 99 ? "99+" : count.ToString(CultureInfo.InvariantCulture));

            lxmSimpleOperate.AvaiableImg = UIHelper.GetInvalidSampleCountImage(available, cntStr);
            lxmSimpleOperate.FloatImg = UIHelper.GetInvalidSampleCountImage(floatImg, cntStr);
            lxmSimpleOperate.FocusImg = UIHelper.GetInvalidSampleCountImage(focus, cntStr);
            lxmSimpleOperate.InvalidImg = UIHelper.GetInvalidSampleCountImage(invalid, cntStr);
            lxmSimpleOperate.PressImg = UIHelper.GetInvalidSampleCountImage(press, cntStr);
        }

        /// <summary>
        /// Lists every menu item switchHelper can switch to: the tabs present at construction, then
        /// the assist items.
        /// </summary>
        private List<LabXpertMenuItem> CreateToolItemList()
        {
            var itemList = new List<LabXpertMenuItem>();
            // Tab items come first, then the five assist menu items. CreateItemToModuleTypeDict
            // must cover the same items.
            itemList.AddRange(sampleClassficationMenuBar.CommandItems.Select(i => i.GetControl<LabXpertMenuItem>()));
            itemList.Add(assistStripDropDown.RuleMenu);
            itemList.Add(assistStripDropDown.SpecialistMenu);
            itemList.Add(assistStripDropDown.SetupMenu);
            itemList.Add(assistStripDropDown.StatisticMenu);
            itemList.Add(assistStripDropDown.LogMenu);

            return itemList;
        }

        /// <summary>
        /// Records, for each switchable menu item, the panel type and its arguments. No panel is
        /// created here. Dictionary.Add throws if an item appears twice.
        /// </summary>
        private Dictionary<LabXpertMenuItem, ModulePanelTypeData> CreateItemToModuleTypeDict()
        {
            var itemToModuleDict = new Dictionary<LabXpertMenuItem, ModulePanelTypeData>();

            foreach (MRCommandBarItem commandBarItem in sampleClassficationMenuBar.CommandItems)
            {
                var spec = commandBarItem.GetTag<SampleTabSpecification>();
                LabXpertMenuItem menu = commandBarItem.GetControl<LabXpertMenuItem>();
                // Each tab opens the panel type for its tab type, with its spec in the argument
                // array.
                itemToModuleDict.Add(menu, new ModulePanelTypeData(GetTabPageType(spec.CusSampleTabType), new object[] { spec }));
            }

            // Assist menu items map to fixed panel types with no arguments.
            itemToModuleDict.Add(assistStripDropDown.RuleMenu, new ModulePanelTypeData(typeof(RuleSetup)));
            itemToModuleDict.Add(assistStripDropDown.SpecialistMenu, new ModulePanelTypeData(typeof(SpecialistHintSetup)));
            itemToModuleDict.Add(assistStripDropDown.SetupMenu, new ModulePanelTypeData(typeof(SystemSetup)));
            itemToModuleDict.Add(assistStripDropDown.StatisticMenu, new ModulePanelTypeData(typeof(StatisticPanel)));
            itemToModuleDict.Add(assistStripDropDown.LogMenu, new ModulePanelTypeData(typeof(LogPanel)));

            return itemToModuleDict;
        }

        /// <summary>
        /// Clearing first lets the method run again without Add throwing on keys that already
        /// exist. With three lamps the keys are 1, 2 and 3.
        /// </summary>
        private void InitOrderAnalyzerDict()
        {
            orderAnalyzerDict.Clear();
            // Keys start at 1 to match analyzer Order values.
            int cnt = 1;
            foreach (CommLamp lamp in analyzerLamps)
            {
                orderAnalyzerDict.Add(cnt, lamp);
                cnt++;
            }
        }

        /// <summary>
        /// The using block disposes the dialog once it closes.
        /// </summary>
        private void OnBtnAboutClick(object sender, EventArgs e)
        {
            using (var about = new AboutForm())
            {
                about.ShowDialog();
            }
        }

        /// <summary>
        /// Logout runs in this order: confirm, validate, ask the current panel, dispose all panels,
        /// hide the form, shut down view models and subscriptions, log out, then show the login
        /// form. A refusal at any of the first three steps leaves the session unchanged.
        /// </summary>
        private void OnLogOutClick(object sender, EventArgs e)
        {
            // Captured before the panels are disposed and switchHelper cleared. The menu item
            // itself survives and is unchecked below.
            var sampleMenu = AllSamplesMenu;
            DialogResult comfirmLogoutResult = MRMessageBox.Show(ResManager.GetStrOrId("IDS_NOTE_LOGOUT_ENSURE"), ResManager.GetStrOrId("IDS_LOGOUT"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (comfirmLogoutResult != DialogResult.Yes)
            {
                return;
            }

            if (!Validate())
            {
                return;
            }
            if ((switchHelper.CurrentPanel != null) && !switchHelper.CurrentPanel.IsDisposed)
            {
                if (!switchHelper.CurrentPanel.CanLeave())
                {
                    return;
                }
            }

            // Every module panel is detached, removed and disposed, then switchHelper.Clear
            // empties its table.
            foreach (ModulePanel panel in switchHelper.ItemToModuleDict.Values)
            {
                panel.DetachApp();
                Controls.Remove(panel);
                panel.Dispose();
            }
            switchHelper.Clear();

            sampleMenu.Checked = false;
            // Hiding the form first means a later Close passes through OnFormClosing without the
            // quit prompt or CanLeave check.
            Visible = false;

            // The view models and the auto-print timer are shut down here and restarted as the
            // same set after a successful login.
            PromptInfoViewModel.Instance.Uninit();
            InvalidSampleViewModel.Instance.Uninit();
            AnalyzerCfgModel.Instance.Uninit();
            AutoPrintSampleManager.Instace.UninitTimer();

            // Event and timer subscriptions are dropped before logout, so no handler or timer runs
            // while no user is logged in.
            UnRegisterEvents();
            // The user is logged out before this client is removed from the service.
            ClientServiceOP.Instance.UserLoginService.Logout();
            ClientServiceOP.Instance.RemoveClient();

            // A new login form is shown modally. Outside operator view it keeps its own start
            // position.
            var loginForm = new LoginForm();

            if (LabXpertThemeManager.IsOperatorView)
            {
                loginForm.StartPosition = FormStartPosition.Manual;

                var rect = SimpleOperateFrm.OperatorViewBounds;
                Point location = rect.Location;
                // In operator view the login form is centred horizontally at the top of the
                // operator view area. For example, a 1200 px area and a 400 px form give an X
                // offset of (1200 - 400) / 2 = 400.
                location.Offset((rect.Width - loginForm.Width) / 2, 0);
                loginForm.Location = location;
            }

            // On OK the session is rebuilt: first the view models and the print timer, then the
            // user label, subscriptions, visibility and the first tab.
            if (DialogResult.OK == loginForm.ShowDialog())
            {
                PromptInfoViewModel.Instance.Init();
                InvalidSampleViewModel.Instance.Init();
                AnalyzerCfgModel.Instance.Init();
                // Consistency results are synced after the view models are ready.
                ConsistencyResultViewModel.Instance.SyncConsistencyModel();
                AutoPrintSampleManager.Instace.InitTimer();

                LoadUserinfo();
                // Events are registered again before the form is shown. RefreshUi selects All
                // Samples, so CurrentPanel is set before Focus is called.
                RegisterEvents();
                Visible = true;

                RefreshUi();

                switchHelper.CurrentPanel.Focus();
            }
            else
            {
                // A cancelled login closes the main window. In operator view the application is
                // also ended.
                Close();
                if (LabXpertThemeManager.IsOperatorView)
                {
                    Application.Exit();
                }
            }
        }

        /// <summary>
        /// Minimizing is allowed, because OnSizeChanged only turns Normal back into Maximized.
        /// </summary>
        private void OnBtnMinClick(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Minimized;
        }

        private void OnBtnCloseClick(object sender, EventArgs e)
        {
            // In operator view the close button returns to the simple operate form instead of
            // closing.
            if (LabXpertThemeManager.IsOperatorView)
            {
                SimpleOperateFrm.ShowFrm();
            }
            else
            {
                Close();
            }
        }

        /// <summary>
        /// Shared by tab clicks and assist menu item clicks. A sender that is not a
        /// LabXpertMenuItem is passed on as null.
        /// </summary>
        private void OnMenuClick(object sender, EventArgs e)
        {
            var menu = sender as LabXpertMenuItem;
            switchHelper.SetCurrentModule(menu);
        }

        /// <summary>
        /// A sender that is not a menu item is ignored.
        /// </summary>
        private void OnMouseEnter(object sender, EventArgs e)
        {
            var menu = sender as LabXpertMenuItem;
            if (menu == null)
            {
                return;
            }

            MRMsgTipsHelp.Instance.ShowTipsAtCursor(menu.Tips);
        }

        /// <summary>
        /// Opened from the assist drop-down. It needs a live current panel that agrees to be left.
        /// </summary>
        private void OnCustomSampleTabMenuClick(object sender, EventArgs e)
        {
            if ((switchHelper.CurrentPanel == null) || switchHelper.CurrentPanel.IsDisposed)
            {
                return;
            }

            if (!switchHelper.CurrentPanel.CanLeave())
            {
                return;
            }

            // The current module is left while the tab customization dialog is open and re-entered
            // after it closes, whatever the dialog result.
            switchHelper.CurrentPanel.LeaveModule();
            using (var customSampleTab = new CustomSampleTabForm())
            {
                customSampleTab.ShowDialog(this);
            }
            switchHelper.CurrentPanel.EnterModule();
        }

        /// <summary>
        /// Clicking any LIS drop-down item asks the LIS service to reconnect.
        /// </summary>
        private void OnLisMenuClick(object sender, EventArgs e)
        {
            // The reconnect result is logged even if TriggerReconnect throws.
            var triggerReconnectRes = false;
            try
            {
                triggerReconnectRes = ClientServiceOP.Instance.LisManagerService.TriggerReconnect();
            }
            finally
            {
                TraceLogger.RecordInfo("LabXpertMain.OnBtnReconnectClick:finished, triggerReconnectRes is {0}.", triggerReconnectRes);
            }
        }

        /// <summary>
        /// Raised by the analyzer manager service, so the lamps can change between the 10 s ticks.
        /// </summary>
        private void OnRefreshLampState(object sender, EventArgs e)
        {
            RefreshLamp();
        }

        /// <summary>
        /// Runs every 10 s on the UI thread. CheckUserStatus and CheckAndPromptPrintError can open
        /// modal boxes, and later ticks still run while those boxes are open.
        /// </summary>
        private void OnStateTimerTick(object sender, EventArgs e)
        {
            RefreshLamp();
            RefreshLisLamp();
            RefreshMsg();
            CheckUserStatus();

            CheckAndPromptPrintError();
        }

        /// <summary>
        /// 启动10秒后检查一次raid1的状态，之后每天检查一次，当状态为警告的时候提示
        /// </summary>
        private bool isPromptingRAID1Error;
        void checkRAID1Timer_Tick(object sender, EventArgs e)
        {
            // The first tick comes 10 s after RegisterEvents. From then on the interval is 60 *
            // 1000 * 1440 = 86,400,000 ms, one day. Each re-login sets it back to 10 s through
            // RegisterEvents.
            checkRAID1Timer.Interval = 60 * 1000 * 1440;
            // The status query runs on the UI thread, as every Windows Forms timer tick does.
            RAID1Status raidStatus = ApplicationServiceOP.GetRAID1Status();
            TraceLogger.RecordInfo("Check RAID1 result is:{0}", raidStatus.ToString());
            // A Windows Forms timer keeps ticking while the modal box pumps messages, so the flag
            // stops a second warning from opening over the first.
            if (raidStatus == RAID1Status.Unhealthy && !isPromptingRAID1Error)
            {
                isPromptingRAID1Error = true;
                //请检查数据存储盘的状态，存在异常！请及时联系客服咨询
                MRMessageBox.Show(this, ResManager.GetStrOrId("IDS_RAID1_ERROR"),
                    ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.OK);
                isPromptingRAID1Error = false;
            }
        }

        /// <summary>
        /// The initializer gives RegisterEvents a non-null manager to stop on its first call. Each
        /// registration then replaces it with a new one.
        /// </summary>
        private WinFormTimerManager timerManager = new WinFormTimerManager();

        /// <summary>
        /// Polled every second by timerManager. The QC tab is looked up on each call, so the method
        /// follows tabs being reordered or hidden. When there is no QC tab, nothing changes.
        /// </summary>
        private void RefreshInstrumentQCControlStatus()
        {
            // 判断质控是否越控,闪烁质控盒
            InstrumentQCControlStautsSummary[] instrumentQCStatusSummary = ClientServiceOP.Instance.QCManagementService.GetInstumentQCOutOfControlStatus();
            // A null summary leaves the QC tab's breathing and tips as they were.
            if (instrumentQCStatusSummary == null)
            {
                return;
            }

            MRCommandBarItem qcCommandbarItem = sampleClassficationMenuBar.CommandItems.FirstOrDefault(item => {
                // Items without a spec tag are skipped.
                SampleTabSpecification spec = item.GetTag<SampleTabSpecification>();
                if (spec == null)
                {
                    return false;
                }

                return SampleTabType.QC == spec.CusSampleTabType;
            });
            if (qcCommandbarItem == null)
            {
                return;
            }

            LabXpertMenuItem menuQc = qcCommandbarItem.GetControl<LabXpertMenuItem>();
            // One status per instrument summary.
            IEnumerable<QCPointControlStatus> status = instrumentQCStatusSummary.Select(s => s.InstrumentControlStatus);

            // OutOfControl takes precedence over Abnormal. The map gives Serious and Mild, and
            // Mild is the fallback for a missing entry.
            if (status.Contains(QCPointControlStatus.LostControl))
            {
                LabXpertMenuItem.BreathType type =
                    outOfControlStutusBreathTypeMap.ContainsKey(QCPointControlStatus.LostControl) ?
                    outOfControlStutusBreathTypeMap[QCPointControlStatus.LostControl] : LabXpertMenuItem.BreathType.Mild;
                menuQc.StartBreath(LabXpertThemeManager.BreathInterval, type);
            }
            else if (status.Contains(QCPointControlStatus.Warning))
            {
                LabXpertMenuItem.BreathType type =
                    outOfControlStutusBreathTypeMap.ContainsKey(QCPointControlStatus.Warning) ?
                    outOfControlStutusBreathTypeMap[QCPointControlStatus.Warning] : LabXpertMenuItem.BreathType.Mild;
                menuQc.StartBreath(LabXpertThemeManager.BreathInterval, type);
            }
            else
            {
                menuQc.StopBreath();
            }

            // Tips are rebuilt every second, so the hover text follows the latest status.
            this.ShowOutOfControlQCStatusError(menuQc, instrumentQCStatusSummary);
        }

        /// <summary>
        /// Static map from status to breath type: Warning breathes mildly and LostControl
        /// seriously.
        /// </summary>
        private static Dictionary<QCPointControlStatus, LabXpertMenuItem.BreathType> outOfControlStutusBreathTypeMap =
            CollectionAdditory.CreateDictionary<QCPointControlStatus, LabXpertMenuItem.BreathType>(
                QCPointControlStatus.Warning, LabXpertMenuItem.BreathType.Mild,
                QCPointControlStatus.LostControl, LabXpertMenuItem.BreathType.Serious);

        /// <summary>
        /// For example, two summaries give two lines, each ended by AppendLine.
        /// </summary>
        private void ShowOutOfControlQCStatusError(LabXpertMenuItem menu, InstrumentQCControlStautsSummary[] instrumentQCStatusSummary)
        {
            var tipBuilder = new StringBuilder();
            foreach (InstrumentQCControlStautsSummary summary in instrumentQCStatusSummary)
            {
                // Each line reads instrument name, localized separator, status text. An empty
                // summary array gives empty tips.
                tipBuilder.AppendFormat("{0}{1}{2}", summary.InstrumentName, ResManager.GetStrOrId("IDS_SEPARATOR_COLON"), UIHelper.GetQCOutOfControlStatusStr(summary.InstrumentControlStatus)).AppendLine();
            }

            menu.Tips = tipBuilder.ToString();
        }

        /// <summary>
        /// Called every 10 s by the state timer. A success code returns at once.
        /// </summary>
        private void CheckAndPromptPrintError()
        {
            PrintPlatform.PrintFun.PrintErrorInfo info = PrintErrorHandler.Instance.DetectAndClearPrintError();
            bool hasError = info.Code != PrintPlatform.PrintFun.PrintErrorCode.Ok;
            if (!hasError)
            {
                return;
            }

            // Only template errors are shown. Any other non-success code returns without a prompt.
            if (info.Code != PrintPlatform.PrintFun.PrintErrorCode.TemplateError)
            {
                return;
            }

            var hasLocked = false;
            try
            {
                // The state timer keeps ticking every 10 s while this modal box is open. The flag
                // stops a later template error from opening a second box on top of it.
                if (isPromptingPrintError)
                {
                    return;
                }

                isPromptingPrintError = true;
                // hasLocked records that this call took the flag, so only this call releases it in
                // finally. The early return above leaves another call's flag untouched.
                hasLocked = true;
                // Only the file name of the reported template path goes into the message.
                string fileName = TryGetFileName(info.Details);
                string message = string.Format(ResManager.GetStrOrId("IDS_PRINT_TEMPLATE_ERROR"), fileName);
                MRMessageBox.Show(this, message, ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.OK);
            }
            finally
            {
                if (hasLocked)
                {
                    isPromptingPrintError = false;
                }
            }
        }

        /// <summary>
        /// Path.GetFileName returns null for a null path, and string.Format then shows nothing in
        /// its place.
        /// </summary>
        private static string TryGetFileName(string path)
        {
            try
            {
                // In .NET Framework 4.0 Path.GetFileName throws ArgumentException for a path with
                // invalid characters. That case is logged and the message gets an empty file name.
                return Path.GetFileName(path);
            }
            catch (ArgumentException exception)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(exception);
                return string.Empty;
            }
        }

        /// <summary>
        /// RemoveClient runs before the message, so the client is already removed while the box
        /// waits for the user.
        /// </summary>
        private void CheckUserStatus()
        {
            // Checked every 10 s. A kicked user gets a message, then Application.Exit closes
            // without the quit prompt.
            UserStatus userStatus = ClientServiceOP.Instance.UserLoginService.GetUserStatus();
            if (userStatus == UserStatus.LogOff)
            {
                ClientServiceOP.Instance.RemoveClient();
                MRMessageBox.Show(this, ResManager.GetStrOrId("IDS_NOTE_USER_KICKED"));
                Application.Exit();
            }
        }

        /// <summary>
        /// Fetches the analyzers, sets lamp visibility through AdjustSize, then gives each visible
        /// lamp its images and state. Called on each state tick, on the service's refresh event and
        /// from RefreshUi.
        /// </summary>
        private void RefreshLamp()
        {
            AnalyzerInfo[] loadAnalyzersRes = null;
            var hasError = false;

            try
            {
                loadAnalyzersRes = ClientServiceOP.Instance.AnalyzerManagerService.GetAnalyzers();
                // A null analyzer list is treated as empty. Only the first lamp stays visible, it
                // shows Off, and the failure is logged in finally.
                hasError |= (loadAnalyzersRes == null);

                AnalyzerInfo[] analyzerSafeArr = loadAnalyzersRes ?? new AnalyzerInfo[] { };
                // With an array of two analyzers, the lamps at keys 1 and 2 become visible and the
                // others are hidden.
                AdjustSize(analyzerSafeArr);

                // Hidden lamps keep whatever images and state they had.
                foreach (var kvp in orderAnalyzerDict)
                {
                    if (kvp.Value.Visible)
                    {
                        // Lamps are matched by Order, not by position in the returned array.
                        AnalyzerInfo aModel = analyzerSafeArr.FirstOrDefault(item => item.Order == kvp.Key);
                        if (aModel != null)
                        {
                            // With a control device, the lamp uses the small-line or apparatus
                            // image set and the combined state from GetLampState.
                            if (aModel.ControlDevice != null)
                            {
                                var smallLine = aModel.IsSmallLine;
                                kvp.Value.OffImage = smallLine ? FrequentUseImages.SamllLine_Unconnect : FrequentUseImages.Apparatus_Unconnect;
                                kvp.Value.OnImage = smallLine ? FrequentUseImages.SamllLine_Connect : FrequentUseImages.Apparatus_Connect;
                                kvp.Value.PartOnImage = smallLine ? FrequentUseImages.SamllLine_Part_Connect : FrequentUseImages.Apparatus_Part_Connect;
                                kvp.Value.LampState = GetLampState(aModel);
                            }
                            else
                            {
                                kvp.Value.OffImage = FrequentUseImages.IVD_Unconnect;
                                kvp.Value.OnImage = FrequentUseImages.IVD_Connect;
                                // Without a control device only the first IVD's state is used, so
                                // IVDs must hold at least one entry.
                                kvp.Value.LampState = aModel.IVDs[0].NetState == NetState.OnLine ? LampState.On : LampState.Off;
                            }
                        }
                        else
                        {
                            // A visible lamp with no analyzer of its Order shows the disconnected
                            // image and Off.
                            kvp.Value.OffImage = FrequentUseImages.IVD_Unconnect;
                            kvp.Value.OnImage = FrequentUseImages.IVD_Connect;
                            kvp.Value.LampState = LampState.Off;
                        }
                    }
                }
            }
            finally
            {
                if (hasError)
                {
                    TraceLogger.RecordInfo("LabXpertMain.RefreshLamp:fail, loadAnalyzersRes is {0}, hasError is {1}.", loadAnalyzersRes, hasError);
                }
            }
        }

        private LampState GetLampState(AnalyzerInfo amodel)
        {
            // RefreshLamp only calls this when a control device is present, but this check lets
            // the method return Off on its own.
            if (amodel == null || amodel.ControlDevice == null)
            {
                return LampState.Off;
            }

            if (amodel.IsSmallLine)
            {
                // Small line: On when every IVD is Good, PartOn when some are, Off otherwise. For
                // example, 2 of 3 Good gives PartOn. An empty IVD list counts as all Good.
                if (amodel.IVDs.All(i => i.NetState == NetState.OnLine))
                {
                    return LampState.On;
                }

                if (amodel.IVDs.Any(i => i.NetState == NetState.OnLine))
                {
                    return LampState.PartOn;
                }
            }
            else
            {
                // Otherwise the control device decides. If it is not Good, the result is Off
                // whatever the IVDs. If it is Good and any IVD is not, the result is PartOn.
                if (amodel.ControlDevice.NetState == NetState.OnLine)
                {
                    if (amodel.IVDs.All(i => i.NetState == NetState.OnLine))
                    {
                        return LampState.On;
                    }

                    return LampState.PartOn;
                }
            }

            return LampState.Off;
        }

        /// <summary>
        /// Loads the LIS model once, turns its connection, use and pending count into one lamp
        /// state, and sets the pending-count tooltip.
        /// </summary>
        private void RefreshLisLamp()
        {
            LisModel lisModel = null;
            bool isConnected = false;
            bool isUsing = false;
            int nonPostedRequestCount = 0;
            var hasError = false;

            try
            {
                // A null model is logged in finally and leaves all three values at false or 0.
                lisModel = ClientServiceOP.Instance.LisManagerService.LoadLis();
                hasError |= (lisModel == null);

                isConnected = lisModel != null && lisModel.IsConnected;
                isUsing = lisModel != null && lisModel.IsUsing;
                nonPostedRequestCount = lisModel == null ? 0 : lisModel.NonPostedRequestCount;
                // Pending posts count even while disconnected. The lamp ignores them then, but the
                // tooltip still shows the count.
                bool isBusy = nonPostedRequestCount > 0;

                // Precedence is: connected with pending posts is Busy, connected is On, in use but
                // disconnected is Error, anything else is Off. A null model counts as neither
                // connected nor in use.
                LampState state = LampState.Off;
                if (isConnected && isBusy)
                {
                    state = LampState.Busy;
                }
                else if (isConnected)
                {
                    state = LampState.On;
                }
                else if (isUsing)
                {
                    state = LampState.Error;
                }
                else
                {
                    state = LampState.Off;
                }

                lampLis.LampState = state;

                // The tooltip shows the pending count only when busy. An empty string clears it.
                string str = isBusy
                                 ? string.Format(
                                     CultureInfo.CurrentCulture, ResManager.GetStrOrId("IDS_SAMPLE_TRANS_TASK_COUNT"),
                                     nonPostedRequestCount)
                                 : string.Empty;
                lisTip.SetToolTip(lampLis, str);
            }
            finally
            {
                if (hasError)
                {
                    TraceLogger.RecordInfo("LabXpertMain.RefreshLisLamp:fail, lisModel is {0}, isConnected is {1}, nonPostedRequestCount is {2}, hasError is {3}.", lisModel, isConnected, nonPostedRequestCount, hasError);
                }
            }
        }

        /// <summary>
        /// Works in two stages. A synchronous protocol-version check comes first: when a mismatch
        /// exists, it owns the label and returns. Otherwise a background licence query runs, and
        /// its completion sets the label. Called from the state timer, from RefreshUi and on
        /// direct-transmit changes.
        /// </summary>
        private void RefreshMsg()
        {
            string strProtocolVersionDismatch;
            // Queried on the UI thread on every refresh.
            Quavito.Hematology.CoreDomains.ProtocolVersionDismatchRecord dismatchRecord = ClientServiceOP.Instance.AnalyzerManagerService.GetVersionDismatchInfo();

            //协议(下位机、上位机)不一致时
            if ((dismatchRecord != null) && (dismatchRecord.ListDismatchAnalyzer != null))
            {
                // An empty mismatch list removes the version text and closes the box, then falls
                // through to the licence check.
                bool bHasContent = (dismatchRecord.ListDismatchAnalyzer.Count > 0);
                if (bHasContent)
                {
                    // Serial numbers are joined with a comma, so two analyzers appear as
                    // "first,second" in the tip.
                    string strAnalyzerSerialNos = string.Join(",", dismatchRecord.ListDismatchAnalyzer.Values);
                    strProtocolVersionDismatch = string.Empty;
                    strProtocolVersionDismatch = string.Format(ResManager.GetStrOrId("IDS_PROTOCOL_VERSION_DISMATCH_TIP"), strAnalyzerSerialNos)
                        + ResManager.GetStrOrId("IDS_VERSION_UPGRADE_TIP");

                    this.lblMsg.ForeColor = Color.Red;
                    // The label shows only the upgrade hint. The full text with the serial numbers
                    // is in its tooltip.
                    this.lblMsg.Text = ResManager.GetStrOrId("IDS_VERSION_UPGRADE_TIP");
                    this.tip.SetToolTip(this.lblMsg, strProtocolVersionDismatch);

                    //当后位机传过来提示信息增加时，才进行弹框显示。
                    if (dismatchRecord.FlagPopup > this.flagProtocolVersionDismatch)
                    {
                        // Remembering the highest flag makes each increase pop up once. A repeated
                        // or lower value only updates the label and tooltip.
                        this.flagProtocolVersionDismatch = dismatchRecord.FlagPopup;
                        // If the box is already open, only its text is replaced.
                        if (!this.msgBoxProtocolVersionDismatch.Visible)
                        {
                            // ShowDialog blocks this call until OK is pressed. Ticks that reach
                            // this code while the box is open find it visible and take the else
                            // branch.
                            this.msgBoxProtocolVersionDismatch.ShowDialog(this, strProtocolVersionDismatch,
                            ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"),
                            MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                        }
                        else
                        {
                            //更新提示内容
                            this.msgBoxProtocolVersionDismatch.ContentText = strProtocolVersionDismatch;
                        }
                    }

                    // While a mismatch is reported, the licence and IVD message below is skipped,
                    // so the label keeps the version warning.
                    return;
                }
                else
                {
                    //清空关于协议版本的提示信息。
                    if (this.lblMsg.Text.Contains(ResManager.GetStrOrId("IDS_VERSION_UPGRADE_TIP")))
                    {
                        this.lblMsg.Text = string.Empty;
                    }

                    //关闭关于提示协议版本的弹框
                    if (this.msgBoxProtocolVersionDismatch.Visible)
                    {
                        this.msgBoxProtocolVersionDismatch.Visible = false;
                    }
                }
            }

			// Only one licence query runs at a time. A tick arriving during one skips the message
			// refresh.
			if (gettingLicence) return;

            Licence licence = null;
            // A new worker is created for each refresh. Both lambdas capture licence, so the
            // completion handler reads the value DoWork stored.
            var worker = new BackgroundWorker();
            // DoWork runs on a thread-pool thread, keeping the service call off the UI thread.
            worker.DoWork += (s, ex) =>
                             {
                                 try
                                 {
                                     gettingLicence = true;
                                     licence = LicenceServiceOP.GetLicence();
                                 }
                                 finally
                                 {
                                     gettingLicence = false;
                                 }
                             };

            // RunWorkerCompleted runs back on the UI thread because the worker is started from it,
            // so the label can be set here.
            worker.RunWorkerCompleted += (s, ex) =>
                                         {
                                             Color color = Color.White;
                                             string msg = ResManager.GetStrOrId("IDS_HOST_NO_LICENSE_TIPS");
                                             // A missing or invalid licence shows the no-licence
                                             // text in red.
                                             if (licence == null || !licence.IsValid)
                                             {
                                                 color = Color.Red;
                                             }
                                             else
                                             {
                                                 // These service calls run on the UI thread inside
                                                 // the completion handler.
                                                 string[] unknownIvds = ClientServiceOP.Instance.AnalyzerManagerService.PollUnknownIvds();
                                                 bool hasUnknownIvds = (unknownIvds != null && unknownIvds.Length > 0);
                                                 string ivdHint = (!hasUnknownIvds)
                                                                             ? string.Empty
                                                                             : string.Format(ResManager.GetStrOrId("IDS_ERROR_NOTE_ANALYSER_NOT_REGISTER"), string.Join(ResManager.GetStrOrId("IDS_COMMA"), unknownIvds));
                                                 TransmitInfo directTransmitIfo = ServerConfigDataManager.Instance.ServerConfigViewModel.QueryDirectTransmitState();
                                                 var enableDirectTransmit = directTransmitIfo.DirectTransmit;

                                                 string directTransmitString = enableDirectTransmit
                                                                         ? ResManager.GetStrOrId("IDS_SET_ENABLE_SAMPLE_DIRECT_COMM")
                                                                         : string.Empty;

                                                 string[] hints = new[] { ivdHint, directTransmitString };
                                                 var nonEmptyhint = hints.Where(p => !string.IsNullOrEmpty(p));
                                                 // Non-empty hints are joined by ";  ". With both
                                                 // hints the label reads "<ivd hint>;  <direct
                                                 // transmit text>". With neither, the label is
                                                 // cleared.
                                                 msg = string.Join(";  ", nonEmptyhint);
                                                 // Red only for unregistered analyzers. The direct
                                                 // transmit notice alone stays white.
                                                 color = hasUnknownIvds ? Color.Red : Color.White;
                                             }

                                             lblMsg.ForeColor = color;
                                             lblMsg.Text = msg;
                                             tip.SetToolTip(lblMsg, msg);
                                         };

            worker.RunWorkerAsync();
        }

        /// <summary>
        /// A direct transmit change refreshes the message at once instead of waiting for the next
        /// tick.
        /// </summary>
        private void OnServerConfigViewModelDirectTransmitStateChanged(object sender, EventArgs e)
        {
            RefreshMsg();
        }

        /// <summary>
        /// Sets each counted tab's badge from the view model and drives the rack cache tab's
        /// breathing. For example, a Today tab whose type is suggested and counts 12 shows 12, and
        /// a custom tab whose type is not suggested shows 0.
        /// </summary>
        private void RefreshSampleCount(ISampleCountViewModel countViewModel)
        {
            var countMissing = countViewModel == null;
            // A null view model gives no types, so every counted tab shows 0.
            IList<SampleTabType> types = countViewModel == null ? new SampleTabType[] { } : countViewModel.SuggestedClassifications;
            foreach (MRCommandBarItem commandItem in sampleClassficationMenuBar.CommandItems)
            {
                var spec = commandItem.GetTag<SampleTabSpecification>();
                SampleTabType type = spec.CusSampleTabType;

                LabXpertMenuItem menu = commandItem.GetControl<LabXpertMenuItem>();
                if (menu.HasCount)
                {
                    bool containsType = types.Contains(type);
                    menu.Count = (containsType && !countMissing) ? countViewModel.GetCount(type) : 0;
                    // The cache tab breathes while it holds samples and stops at 0.
                    if ((type == SampleTabType.RackCache))
                    {
                        if (menu.Count > 0)
                        {
                            menu.StartBreath(LabXpertThemeManager.BreathInterval, LabXpertMenuItem.BreathType.Mild);
                        }
                        else
                        {
                            menu.StopBreath();
                        }
                    }
                }
            }
        }

        private void OnSampleCountChanged(object sender, EventArgs e)
        {
            // The sender is expected to be the count view model. Anything else arrives as null and
            // zeroes the counts.
            var countViewModel = sender as ISampleCountViewModel;
            RefreshSampleCount(countViewModel);
        }

        /// <summary>
        /// A hidden tab counts as unchecked even if its menu item is still checked.
        /// </summary>
        private bool IsClassficationChecked(MRCommandBarItem item)
        {
            LabXpertMenuItem menu = item.GetControl<LabXpertMenuItem>();
            return item.Visible && menu.Checked;
        }

        /// <summary>
        /// Handles changes to the tab configuration. Order and visibility changes rebuild the bar,
        /// and name-only changes rename tabs in place.
        /// </summary>
        private void OnSampleTabChanged(object sender, SampleTabChangedArgs e)
        {
            // VisibleAndOrder is handled first. When it is present the TabName branch does not
            // run, but AdjustMenus also refreshes the names of visible tabs.
            if (e.TabChangedTypes.Contains(TabChangedType.VisibleAndOrder))
            {
                // Taken before AdjustMenus, which may hide the checked tab.
                bool hasChecked = sampleClassficationMenuBar.CommandItems.Any(i => IsClassficationChecked(i));

                AdjustMenus();

                if (hasChecked)
                {
                    bool visible = sampleClassficationMenuBar.CommandItems.Any(i => IsClassficationChecked(i));
                    // If a tab was checked before and none is visible and checked now, the first
                    // visible tab is opened. If no tab was checked, for example while an assist
                    // module is open, nothing is switched.
                    bool needSetModule = !visible;

                    if (needSetModule)
                    {
                        MRCommandBarItem commandBarItem = sampleClassficationMenuBar.CommandItems.FirstOrDefault(i => i.Visible);
                        if (commandBarItem != null)
                        {
                            LabXpertMenuItem menu = commandBarItem.GetControl<LabXpertMenuItem>();
                            switchHelper.SetCurrentModule(menu);
                        }
                    }
                }
            }
            else if (e.TabChangedTypes.Contains(TabChangedType.TabName))
            {
                // Only names change here. Order and visibility stay as they are, and tabs missing
                // from the list keep their text.
                List<SampleTabSpecification> specs = SampleTabConfigManager.Instance.SampleTabViewModel.MainTabSpecifications;

                foreach (MRCommandBarItem commandItem in sampleClassficationMenuBar.CommandItems)
                {
                    var spec = commandItem.GetTag<SampleTabSpecification>();
                    SampleTabType type = spec.CusSampleTabType;

                    LabXpertMenuItem menu = commandItem.GetControl<LabXpertMenuItem>();

                    SampleTabSpecification newSpec = specs.FirstOrDefault(p => (p.CusSampleTabType == type));
                    //新的list中有旧的，则修改name
                    if (null != newSpec)
                    {
                        AdjustMenuDisplayName(menu, ResManager.GetStrOrId(newSpec.SampleTabName));
                    }
                }

                // Lays the bar out again so the new widths take effect.
                sampleClassficationMenuBar.PerformLayout(null, null);
            }
        }

        /// <summary>
        /// Used by the traceback and detail customization handlers. Other handlers run the same
        /// null, disposed and CanLeave checks inline, without the catch.
        /// </summary>
        private bool LeaveCurrentPanel()
        {
            ModulePanel currentPanel = null;
            var isDisposed = false;
            var canLeave = false;
            try
            {
                currentPanel = switchHelper.CurrentPanel;
                // No panel, or a disposed one, counts as leavable.
                if (currentPanel == null)
                {
                    return true;
                }

                isDisposed = currentPanel.IsDisposed;
                if (isDisposed)
                {
                    return true;
                }

                canLeave = currentPanel.CanLeave();
                return canLeave;
            }
            catch (Exception exception)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(exception);
                // Critical exceptions are rethrown. Others are logged and treated as "cannot
                // leave".
                if (ExceptionHelper.IsCritialException(exception))
                {
                    throw;
                }
                return false;
            }
        }

        /// <summary>
        /// currentPanel is logged in finally, whichever path this call takes.
        /// </summary>
        private void SwitchToSearchSamples(DBQueryCondition condition, SearchType searchType)
        {
            ModulePanel currentPanel = null;

            try
            {
                switchHelper.SetCurrentModule(SearchSamplesMenu);
                currentPanel = switchHelper.CurrentPanel;

                // If the current panel is not a search panel after the switch, nothing is
                // searched, but the result is still logged.
                var searchedSamples = currentPanel as SearchedSamples;
                if (searchedSamples == null)
                {
                    return;
                }

                searchedSamples.RefreshSearch(condition, searchType);
            }
            finally
            {
                TraceLogger.RecordInfo("LabXpertMain.SwitchToSearchSamples:finished, searchType is {0}, currentPanel is {1}.", searchType, currentPanel);
            }
        }

        /// <summary>
        /// The using block disposes the dialog only after the switch and search, so its Condition
        /// and TraceType are read while it still exists.
        /// </summary>
        private void OnSampleTracebackSearchRequest(object sender, EventArgs args)
        {
            var leaveRes = false;
            DialogResult dlgres = DialogResult.Cancel;
            try
            {
                leaveRes = LeaveCurrentPanel();
                if (!leaveRes)
                {
                    return;
                }

                using (var conditionForm = new SampleRetrospectConditionForm())
                {
                    dlgres = conditionForm.ShowDialog();
                    if (dlgres != DialogResult.OK)
                    {
                        return;
                    }

                    DBQueryCondition condition = conditionForm.Condition;

                    SwitchToSearchSamples(condition, conditionForm.TraceType);
                }
            }
            finally
            {
                TraceLogger.RecordInfo("LabXpertMain.OnSampleTracebackSearchRequest:finished, leaveRes is {0}, dlgres is {1}.", leaveRes, dlgres);
            }
        }

        /// <summary>
        /// Empty identifiers are ignored and show no tip.
        /// </summary>
        private void OnLoacteTodaySimple(object sender, LocateToTodaySampleEventArgs args)
        {
            if (string.IsNullOrEmpty(args.SampleIdentify))
            {
                return;
            }
            switchHelper.SetCurrentModule(AllSamplesMenu);
            // Scrolls the Today tab into view, since the bar scrolls when the tabs do not fit.
            sampleClassficationMenuBar.EnsureCommandBarItemVisible(
                GetTabCommandBarItem(
                    SampleTabType.Today));

            var customSample = switchHelper.CurrentPanel as CustomSamples;
            // A failed locate, or All Samples not opening a CustomSamples panel, shows a tip at
            // the cursor.
            if ((customSample == null) || !customSample.SetCurSample(args.SampleIdentify))
            {
                MRMsgTipsHelp.Instance.ShowTipsAtCursor(ResManager.GetStrOrId("IDS_LOCATIE_TODAY_SAMPLE_ERROR"));
            }
        }

        /// <summary>
        /// In wildcard mode the search runs inside the current view. Otherwise the query tab runs a
        /// simple search.
        /// </summary>
        private void OnSimpleSearchRequest(object sender, DBQueryConditionArgs args)
        {
            if ((switchHelper.CurrentPanel != null) && !switchHelper.CurrentPanel.IsDisposed)
            {
                if (!switchHelper.CurrentPanel.CanLeave())
                {
                    return;
                }
            }

            var panel = switchHelper.CurrentPanel as SamplesViewBase;
            // Wildcard search stays in the current view. It needs both the panel's support and the
            // user's saved search type.
            bool isWildcardSearchMatchModel = (panel != null && panel.SupportSearchSetTypes.Contains(UserSearchSetType.Location));
            // The saved search mode is read on every request, so a changed setting applies at
            // once. A null config turns wildcard mode off.
            var config = ConfigProvider.ReadConfig<UserSampleSearchConfig>();

            bool wildcardSearch = isWildcardSearchMatchModel &&
                ((null != config) && (UserSearchSetType.Location == config.UserSampleSearchType));

            if (wildcardSearch)
            {
                panel.LocateSample(args.DBQueryCondition);
                return;
            }

            // Otherwise the search tab is opened, scrolled into view and refreshed with a simple
            // search.
            switchHelper.SetCurrentModule(SearchSamplesMenu);
            sampleClassficationMenuBar.EnsureCommandBarItemVisible(
                GetTabCommandBarItem(
                    SampleTabType.Query));

            // RefreshSearch and PrepareForNextSimpleSearch run only when the query tab opened a
            // SearchedSamples panel.
            if (switchHelper.CurrentPanel is SearchedSamples)
            {
                (switchHelper.CurrentPanel as SearchedSamples).RefreshSearch(args.DBQueryCondition, SearchType.None);

                (switchHelper.CurrentPanel as SearchedSamples).PrepareForNextSimpleSearch();
            }
        }

        /// <summary>
        /// A cancelled dialog leaves the current module open.
        /// </summary>
        private void OnAdvancedSearchRequest(object sender, EventArgs e)
        {
            if ((switchHelper.CurrentPanel != null) && !switchHelper.CurrentPanel.IsDisposed)
            {
                if (!switchHelper.CurrentPanel.CanLeave())
                {
                    return;
                }
            }

            var advanceSearchForm = new AdvanceSearchForm();
            if (advanceSearchForm.ShowDialog() == DialogResult.OK)
            {
                switchHelper.SetCurrentModule(SearchSamplesMenu);
                sampleClassficationMenuBar.EnsureCommandBarItemVisible(
                    GetTabCommandBarItem(
                        SampleTabType.Query));

                if (switchHelper.CurrentPanel is SearchedSamples)
                {
                    (switchHelper.CurrentPanel as SearchedSamples).RefreshSearch(advanceSearchForm.Conditon, SearchType.Advanced);
                }
            }
        }

        /// <summary>
        /// Opened by clicking lxmOtherCommand. The drop-down is styled like the tab bar and shown
        /// just under the button.
        /// </summary>
        private void OnAssistMenuClick(object sender, EventArgs e)
        {
            assistStripDropDown.Font = ThemeManager.Instance.MenuFont;
            assistStripDropDown.BackColor = sampleClassficationMenuBar.BackColor;
            assistStripDropDown.Show(lxmOtherCommand, 0, lxmOtherCommand.Height);
        }

        /// <summary>
        /// Keeps the 'more' button in step with the open module. For example, with an assist module
        /// current, the text is a newline, that module's caption and eight spaces.
        /// </summary>
        private void OnCurrentPanelChanged(object sender, PanelChangedEventArgs e)
        {
            LabXpertMenuItem currentItem = e.RelatedMenu;
            const string moreTabString = "        ";
            bool contains = OtherItems.Contains(currentItem);
            // The newline and trailing spaces place the caption within the top-right aligned text
            // area. When an assist module is current, its name replaces the "more" caption.
            lxmOtherCommand.Text = Environment.NewLine + (contains ? currentItem.Text + moreTabString : ResManager.GetString("IDS_COMMON_MORE_MENU") + moreTabString);

            // The checked state and image follow whether the current module is one of the assist
            // menus.
            lxmOtherCommand.Checked = contains;
            lxmOtherCommand.AvaiableImg = UIHelper.GetOtherMenuImage(contains ? ControlState.Checked : ControlState.Available, false);
        }

        /// <summary>
        /// Raised through sampleLocateDetector. Restores and raises the window, then searches the
        /// query tab for the given ids over the service's search date range.
        /// </summary>
        private void OnLocateSampleRequeset(object sender, SampleLocateArgs e)
        {
            // At least a sample id or a patient id is needed.
            if (string.IsNullOrEmpty(e.SampleId) && string.IsNullOrEmpty(e.PatientId))
            {
                return;
            }

            if (FormWindowState.Minimized == WindowState)
            {
                WindowState = FormWindowState.Maximized;
            }

            // The window is brought forward before any of the checks below can return.
            NativeMethods.SetForegroundWindow(Handle);

            if (!(switchHelper.CurrentPanel is SamplesViewBase))
            {
                return;
            }

            SamplesViewBase model = switchHelper.CurrentPanel as SamplesViewBase;
            // No search is made while the current view is editing a sample.
            if (model.IsSampleModelEditing)
            {
                return;
            }

            // The date range comes from the sample service on each request.
            DateTime[] range = ClientServiceOP.Instance.SampleManagerService.QuerySearschDateTimeRange();
            // The range must have at least two entries. [0] is used as the start and [1] as the
            // end.
            bool canSearch = range != null && range.Length >= 2;

            if (!canSearch)
            {
                return;
            }

            switchHelper.SetCurrentModule(SearchSamplesMenu);
            sampleClassficationMenuBar.EnsureCommandBarItemVisible(
                GetTabCommandBarItem(
                    SampleTabType.Query));

            if (switchHelper.CurrentPanel is SearchedSamples)
            {
                (switchHelper.CurrentPanel as SearchedSamples).RefreshSearch(GenerateDbQueryCondition(e, range), SearchType.Advanced);
            }
        }

        /// <summary>
        /// Builds an advanced-search condition from the locate ids and the first two entries of the
        /// range.
        /// </summary>
        private DBQueryCondition GenerateDbQueryCondition(SampleLocateArgs e, DateTime[] searchTimeRange)
        {
            // Unused text filters are empty strings. The state list fixes which sample states the
            // locate search covers.
            var condition = new DBQueryCondition
                            {
                                StartDateTime = searchTimeRange[0],
                                EndDateTime = searchTimeRange[1],
                                Department = string.Empty,
                                Remark = string.Empty,
                                Auditer = string.Empty,
                                Diagnosis = string.Empty,
                                PatientID = e.PatientId,
                                SampleID = e.SampleId,
                                PatientName = string.Empty,
                                Submiter = string.Empty,
                                Tester = string.Empty,
                                State = DBQueryCondition.GetDefaultQueryConditionSampleStates(),
                                PatientLastName = string.Empty,
                                SerialNumber = string.Empty,
                                IsFamilyNameFirst = UIHelper.IsFamilyNameFirst(),

                                ReportTypes = e.ValidateReportTypes.ToList()
                            };
            return condition;
        }

        /// <summary>
        /// twoColor affects only the Float, Focus and Press images, and Available and Invalid
        /// always use the single-colour form. The constructor passes false.
        /// </summary>
        private void UpdateOtherMenuImage(bool twoColor)
        {
            lxmOtherCommand.AvaiableImg = UIHelper.GetOtherMenuImage(ControlState.Available, false);
            lxmOtherCommand.FloatImg = UIHelper.GetOtherMenuImage(ControlState.Float, twoColor);
            lxmOtherCommand.FocusImg = UIHelper.GetOtherMenuImage(ControlState.Focus, twoColor);
            lxmOtherCommand.InvalidImg = UIHelper.GetOtherMenuImage(ControlState.Invalid, false);
            lxmOtherCommand.PressImg = UIHelper.GetOtherMenuImage(ControlState.Press, twoColor);
        }

        /// <summary>
        /// The tabs start at the logo's right edge.
        /// </summary>
        private Control GetSampleClassificationMenuBarItemsLeftAnchor()
        {
            return lblLogo;
        }

        /// <summary>
        /// The tabs end to the left of lxmSimpleOperate, which is why that hidden button is still
        /// moved in AnchorControlAfterOtherPanelAdjusted.
        /// </summary>
        private Control GetSampleClassificationMenuBarItemsRightAnchor()
        {
            return lxmSimpleOperate;
        }

        /// <summary>
        /// A null bar or null anchor leaves the layout unchanged.
        /// </summary>
        private void AdjustSampleClassificationMenuBarItemsLayout()
        {
            LabXpertScrollableMenuBar sampleClassificationMenuBar = this.sampleClassficationMenuBar;
            Control leftAnchor = GetSampleClassificationMenuBarItemsLeftAnchor();
            Control rightAnchor = GetSampleClassificationMenuBarItemsRightAnchor();
            if (sampleClassificationMenuBar == null || leftAnchor == null || rightAnchor == null)
            {
                return;
            }

            // Items start at the logo's right edge.
            sampleClassificationMenuBar.SetCommandItemsStartOffset(leftAnchor.Right, false);
            // The stop offset is the space right of lxmSimpleOperate plus 10 px. For example, a
            // 1920 px bar with lxmSimpleOperate at X 732 gives 1920 - 732 + 10 = 1198.
            sampleClassificationMenuBar.SetCommandItemsStopOffset(sampleClassificationMenuBar.Width - rightAnchor.Left + 10, false);
            sampleClassificationMenuBar.LayoutCommandBarItems();
        }

        /// <summary>
        /// Hooked to the bar's SizeChanged in InitializeComponent.
        /// </summary>
        private void OnSampleClassificationMenuBarSizeChanged(object sender, EventArgs e)
        {
            AdjustSampleClassificationMenuBarItemsLayout();
        }

        /// <summary>
        /// The sender is cast to IReportOperateTarget, may be null, and is passed to the dialog
        /// unchanged. The dialog result is only logged.
        /// </summary>
        private void OnSampleDetailViewCustomizationRequest(object sender, EventArgs args)
        {
            bool leaveRes = false;
            var dlgres = DialogResult.Cancel;

            try
            {
                leaveRes = LeaveCurrentPanel();
                if (!leaveRes)
                {
                    return;
                }

                var reportOperator = sender as IReportOperateTarget;

                using (var form = new SampleDetailViewCustomization(reportOperator))
                {
                    dlgres = form.ShowDialog();
                    if (dlgres != DialogResult.OK)
                    {
                        return;
                    }
                }
            }
            finally
            {
                TraceLogger.RecordInfo("LabXpertMain.OnSampleDetailViewCustomizationRequest:finished, leaveRes is {0}, dlgres is {1}.", leaveRes, dlgres);
            }
        }

        /// <summary>
        /// Both analyzer events push the model's selected analyzers to the tab view model. A sender
        /// that is not the model is ignored.
        /// </summary>
        private void OnAnalyzersChanged(object sender, EventArgs e)
        {
            var navigationModel = sender as AnalyzerNavigationModel;
            if (navigationModel == null)
            {
                return;
            }
            SetSelectedAnalyzers(navigationModel.SelectedAnalyzers);
        }

        private void OnSelectedAnalyzersChanged(object sender, EventArgs e)
        {
            var navigationModel = sender as AnalyzerNavigationModel;
            if (navigationModel == null)
            {
                return;
            }
            SetSelectedAnalyzers(navigationModel.SelectedAnalyzers);
        }

        private void SetSelectedAnalyzers(List<AnalyzerNavigationNode> analyzerNodes)
        {
            SampleTabConfigManager.Instance.SampleTabViewModel.SetSelectAnalyzers(analyzerNodes);
        }

        /// <summary>
        /// Column 1 is a 100 percent column, so the module panel takes the width that column 0
        /// gives up.
        /// </summary>
        private void OnNavigationBarExtendChanged(object sender, EventArgs e)
        {
            TableLayoutColumnStyleCollection columnStyles = mainLayoutPanel.ColumnStyles;
            if (columnStyles == null || columnStyles.Count == 0)
            {
                return;
            }

            ColumnStyle columnStyle = columnStyles[0];
            if (columnStyle == null)
            {
                return;
            }

            // Column 0 follows the navigation bar's visibility: 100 px when shown, 0 when hidden.
            if (analyzerNavigationBar.Visible)
            {
                columnStyle.Width = navigationBarDefaultWidth;
            }
            else
            {
                columnStyle.Width = 0f;
            }
        }
        #endregion

        #region Static methods

        /// <summary>
        /// Maps a tab type to the module panel type opened for it. Today and the five custom tabs
        /// share CustomSamples.
        /// </summary>
        private static Type GetTabPageType(SampleTabType tabType)
        {
            switch (tabType)
            {
                case SampleTabType.QC: return typeof(QCPanelMain);
                case SampleTabType.Query: return typeof(SearchedSamples);
                case SampleTabType.RackCache: return typeof(RackCacheSamples);
                case SampleTabType.Consistency: return typeof(ConsistencyPanelMain);
                case SampleTabType.Today:
                case SampleTabType.Custom1:
                case SampleTabType.Custom2:
                case SampleTabType.Custom3:
                case SampleTabType.Custom4:
                case SampleTabType.Custom5:
                    return typeof(CustomSamples);
                case SampleTabType.Worklist:
                    return typeof(OrderPanel);
                // Unknown tab types open a CustomSamples panel.
                default: return typeof(CustomSamples);
            }
        }

        /// <summary>
        /// Used by AdjustMenus and by the tab-name branch of OnSampleTabChanged.
        /// </summary>
        private static void AdjustMenuDisplayName(LabXpertMenuItem menu, string displayName)
        {
            menu.Text = displayName;
            // Tabs are at least 114 px wide and otherwise sized to NeedWidth.
            menu.MinWith = 114;
            menu.Width = menu.NeedWidth;
        }

        #endregion

        /// <summary>
        /// The unsubscriptions and the tooltip disposal run whether disposing is true or false.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Handlers on singletons and on static SystemEvents are removed here, since those
            // sources outlive the form.
            ClientServiceOP.Instance.ConnectionBreak -= OnClientServiceConnectionBreak;
            SystemEvents.DisplaySettingsChanged -= OnSystemEventsDisplaySettingsChanged;
            SystemEvents.UserPreferenceChanged -= OnSystemEventsUserPreferenceChanged;
            SizeHelper.Instance.AdjustSizeChanged -= OnInstance_AdjustSizeChanged;

            lisTip.Dispose();
            lisTip = null;

            tip.Dispose();
            tip = null;

            // Designer components are disposed only on an explicit dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // The drop-down is not registered with components in InitializeComponent, so it is
            // disposed here by hand.
            if (assistStripDropDown != null)
            {
                assistStripDropDown.Dispose();
                assistStripDropDown = null;
            }

            // Base disposal runs last, after this form's own cleanup.
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LabXpertMain));
            this.modulePanel = new MRPanel();
            this.mainLayoutPanel = new TableLayoutPanel();
            this.analyzerNavigationBar = new AnalyzerNavigationBar();
            this.sampleClassficationMenuBar = new LabXpertScrollableMenuBar();
            this.lxmSimpleOperate = new LabXpertMenuItem();
            this.otherPanel = new LabXpertFlowMenuBar();
            this.lblUserImg = new MRLabel();
            this.lblUser = new MRLabel();
            this.lampLis = new CommLamp();
            this.lampLisEnd = new LabXpertMenuItem();
            this.btnAbout = new LabXpertMenuItem();
            this.btnLogout = new LabXpertMenuItem();
            this.btnMin = new LabXpertMenuItem();
            this.btnClose = new LabXpertMenuItem();
            this.lxmOtherCommand = new LabXpertMenuItem();
            this.lblLogo = new MRLabel();
            this.lblMsg = new MRLabel();
            this.sampleLocateDetector = new SampleLocateDetector();
            this.assistStripDropDown = new AssistStripDropDown();
            this.lisDropDown = new LisDropDown();
            this.lampAnalyzeEnd = new LabXpertMenuItem();
            this.mainLayoutPanel.SuspendLayout();
            this.sampleClassficationMenuBar.SuspendLayout();
            this.otherPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // modulePanel
            // 
            this.modulePanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.modulePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.modulePanel.Location = new System.Drawing.Point(100, 0);
            this.modulePanel.Margin = new System.Windows.Forms.Padding(0);
            this.modulePanel.Name = "modulePanel";
            this.modulePanel.Size = new System.Drawing.Size(1820, 966);
            this.modulePanel.TabIndex = 3;
            // 
            // mainLayoutPanel
            // 
            this.mainLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.mainLayoutPanel.BackColor = System.Drawing.Color.Transparent;
            this.mainLayoutPanel.ColumnCount = 2;
            this.mainLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.mainLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainLayoutPanel.Controls.Add(this.modulePanel, 1, 0);
            this.mainLayoutPanel.Controls.Add(this.analyzerNavigationBar, 0, 0);
            this.mainLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainLayoutPanel.Location = new System.Drawing.Point(0, 74);
            this.mainLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.mainLayoutPanel.Name = "mainLayoutPanel";
            this.mainLayoutPanel.RowCount = 1;
            this.mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainLayoutPanel.Size = new System.Drawing.Size(1920, 966);
            this.mainLayoutPanel.TabIndex = 5;
            // 
            // analyzerNavigationBar
            // 
            this.analyzerNavigationBar.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.analyzerNavigationBar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(55)))), ((int)(((byte)(79)))));
            this.analyzerNavigationBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.analyzerNavigationBar.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.analyzerNavigationBar.Location = new System.Drawing.Point(0, 0);
            this.analyzerNavigationBar.Margin = new System.Windows.Forms.Padding(0);
            this.analyzerNavigationBar.Name = "analyzerNavigationBar";
            this.analyzerNavigationBar.Size = new System.Drawing.Size(100, 966);
            this.analyzerNavigationBar.TabIndex = 4;
            this.analyzerNavigationBar.NavigationBarExtendChanged += new System.EventHandler(this.OnNavigationBarExtendChanged);
            // 
            // sampleClassficationMenuBar
            // 
            this.sampleClassficationMenuBar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(45)))), ((int)(((byte)(66)))));
            this.sampleClassficationMenuBar.BorderLineStyle = LabXpertMenuBarPainter.LineStyle.None;
            this.sampleClassficationMenuBar.CommandItemHeightLayoutMethod = Quavito.Hematology.PublicControls.MRCommandBarItemHeightLayoutMethod.Filling;
            this.sampleClassficationMenuBar.CommandItemsBottomStopOffset = 0;
            this.sampleClassficationMenuBar.CommandItemsStartOffset = 0;
            this.sampleClassficationMenuBar.CommandItemsStopOffset = 0;
            this.sampleClassficationMenuBar.CommandItemsTopStartOffset = 0;
            this.sampleClassficationMenuBar.CommandItemWidthLayoutMethod = Quavito.Hematology.PublicControls.MRCommandBarItemWidthLayoutMethod.Filling;
            this.sampleClassficationMenuBar.Controls.Add(this.lxmSimpleOperate);
            this.sampleClassficationMenuBar.Controls.Add(this.otherPanel);
            this.sampleClassficationMenuBar.Controls.Add(this.lxmOtherCommand);
            this.sampleClassficationMenuBar.Controls.Add(this.lblLogo);
            this.sampleClassficationMenuBar.Controls.Add(this.lblMsg);
            this.sampleClassficationMenuBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.sampleClassficationMenuBar.LayoutStyle = Quavito.Hematology.PublicControls.MRCommandBarItemLayoutStyle.LeftToRight;
            this.sampleClassficationMenuBar.Location = new System.Drawing.Point(0, 0);
            this.sampleClassficationMenuBar.Name = "sampleClassficationMenuBar";
            this.sampleClassficationMenuBar.Radius = 8;
            this.sampleClassficationMenuBar.RoundStyle = Quavito.Hematology.PublicControls.Corners.None;
            this.sampleClassficationMenuBar.ScrollerHeight = 25;
            this.sampleClassficationMenuBar.ScrollerWidth = 25;
            this.sampleClassficationMenuBar.ScrollStyle = Quavito.Hematology.PublicControls.MRCommandBarScrollStyle.SingleStep;
            this.sampleClassficationMenuBar.Size = new System.Drawing.Size(1920, 74);
            this.sampleClassficationMenuBar.TabIndex = 2;
            this.sampleClassficationMenuBar.UseScroller = true;
            this.sampleClassficationMenuBar.SizeChanged += new System.EventHandler(this.OnSampleClassificationMenuBarSizeChanged);
            // 
            // lxmSimpleOperate
            // 
            this.lxmSimpleOperate.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.lxmSimpleOperate.AvaiableImg = null;
            this.lxmSimpleOperate.BackColor = System.Drawing.Color.Transparent;
            this.lxmSimpleOperate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.lxmSimpleOperate.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(94)))), ((int)(((byte)(133)))));
            this.lxmSimpleOperate.CheckedForeColor = System.Drawing.Color.White;
            this.lxmSimpleOperate.Corners = Quavito.Hematology.PublicControls.Corners.None;
            this.lxmSimpleOperate.Count = 400000;
            this.lxmSimpleOperate.FloatImg = null;
            this.lxmSimpleOperate.FocusImg = null;
            this.lxmSimpleOperate.ForeColor = System.Drawing.Color.White;
            this.lxmSimpleOperate.HasCount = false;
            this.lxmSimpleOperate.HoriSepLineStyle = LabXpertMenuItem.HorizontalSepLineStyle.None;
            this.lxmSimpleOperate.HorizontalSepLineColor = System.Drawing.Color.White;
            this.lxmSimpleOperate.Identifier = null;
            this.lxmSimpleOperate.Image = null;
            this.lxmSimpleOperate.InvalidImg = null;
            this.lxmSimpleOperate.IsAllowEditCheck = false;
            this.lxmSimpleOperate.IsCheckBoxChecked = false;
            this.lxmSimpleOperate.Location = new System.Drawing.Point(732, 10);
            this.lxmSimpleOperate.MinWith = 0;
            this.lxmSimpleOperate.Name = "lxmSimpleOperate";
            this.lxmSimpleOperate.PageRepeatPrint = false;
            this.lxmSimpleOperate.PressImg = null;
            this.lxmSimpleOperate.PrintId = null;
            this.lxmSimpleOperate.Radius = 0;
            this.lxmSimpleOperate.SepLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(205)))), ((int)(((byte)(204)))));
            this.lxmSimpleOperate.SeprateLineStyle = LabXpertMenuItem.SepLineStyle.None;
            this.lxmSimpleOperate.ShowRetestBD = false;
            this.lxmSimpleOperate.Size = new System.Drawing.Size(90, 44);
            this.lxmSimpleOperate.Style = MenuItemStyle.Regular;
            this.lxmSimpleOperate.TabIndex = 14;
            this.lxmSimpleOperate.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.lxmSimpleOperate.TextCollection = ((System.Collections.Generic.List<string>)(resources.GetObject("lxmSimpleOperate.TextCollection")));
            this.lxmSimpleOperate.TextCount = null;
            this.lxmSimpleOperate.Tips = "";
            this.lxmSimpleOperate.UncheckedBackColor = System.Drawing.Color.Transparent;
            this.lxmSimpleOperate.UnCheckedForeColor = System.Drawing.Color.White;
            this.lxmSimpleOperate.UncheckedImg = null;
            this.lxmSimpleOperate.UseMnemonic = false;
            // 
            // otherPanel
            // 
            this.otherPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.otherPanel.AutoSize = true;
            this.otherPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.otherPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(19)))), ((int)(((byte)(33)))), ((int)(((byte)(48)))));
            this.otherPanel.BorderLineStyle = LabXpertFlowMenuBar.LineStyle.None;
            this.otherPanel.Controls.Add(this.lblUserImg);
            this.otherPanel.Controls.Add(this.lblUser);
            this.otherPanel.Controls.Add(this.lampAnalyzeEnd);
            this.otherPanel.Controls.Add(this.lampLis);
            this.otherPanel.Controls.Add(this.lampLisEnd);
            this.otherPanel.Controls.Add(this.btnAbout);
            this.otherPanel.Controls.Add(this.btnLogout);
            this.otherPanel.Controls.Add(this.btnMin);
            this.otherPanel.Controls.Add(this.btnClose);
            this.otherPanel.Location = new System.Drawing.Point(1526, 0);
            this.otherPanel.Name = "otherPanel";
            this.otherPanel.Radius = 12;
            this.otherPanel.RoundStyle = Quavito.Hematology.PublicControls.Corners.NorthEast;
            this.otherPanel.Size = new System.Drawing.Size(393, 50);
            this.otherPanel.TabIndex = 0;
            // 
            // lblUserImg
            // 
            this.lblUserImg.AutoEllipsis = true;
            this.lblUserImg.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(139)))), ((int)(((byte)(154)))), ((int)(((byte)(173)))));
            this.lblUserImg.Identifier = null;
            this.lblUserImg.Image = global::LabXpertDmuClient.Properties.Resources.User;
            this.lblUserImg.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblUserImg.Location = new System.Drawing.Point(3, 10);
            this.lblUserImg.Margin = new System.Windows.Forms.Padding(3, 10, 0, 0);
            this.lblUserImg.Name = "lblUserImg";
            this.lblUserImg.PageRepeatPrint = false;
            this.lblUserImg.PrintId = null;
            this.lblUserImg.Size = new System.Drawing.Size(35, 33);
            this.lblUserImg.TabIndex = 15;
            this.lblUserImg.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblUserImg.UseMnemonic = false;
            // 
            // lblUser
            // 
            this.lblUser.AutoEllipsis = true;
            this.lblUser.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(139)))), ((int)(((byte)(154)))), ((int)(((byte)(173)))));
            this.lblUser.Identifier = null;
            this.lblUser.Image = null;
            this.lblUser.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblUser.Location = new System.Drawing.Point(41, 10);
            this.lblUser.Margin = new System.Windows.Forms.Padding(3, 10, 0, 0);
            this.lblUser.Name = "lblUser";
            this.lblUser.PageRepeatPrint = false;
            this.lblUser.PrintId = null;
            this.lblUser.Size = new System.Drawing.Size(140, 33);
            this.lblUser.TabIndex = 3;
            this.lblUser.Text = "用户";
            this.lblUser.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblUser.UseMnemonic = false;
            // 
            // lampLis
            // 
            this.lampLis.BackColor = System.Drawing.Color.Transparent;
            this.lampLis.BusyImage = global::LabXpertDmuClient.Properties.Resources.LIS_Busy;
            this.lampLis.ErrorImage = LabXpertDmuClient.Properties.Resources.LIS_Unconnect_Obvious;
            this.lampLis.Identifier = null;
            this.lampLis.Image = null;
            this.lampLis.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lampLis.LampState = LabXpertDmuClient.LampState.Off;
            this.lampLis.Location = new System.Drawing.Point(191, 10);
            this.lampLis.Margin = new System.Windows.Forms.Padding(3, 10, 3, 0);
            this.lampLis.Name = "lampLis";
            this.lampLis.OffImage = global::LabXpertDmuClient.Properties.Resources.LIS_Unconnect_Grey;
            this.lampLis.OnImage = global::LabXpertDmuClient.Properties.Resources.LIS_Connect;
            this.lampLis.PageRepeatPrint = false;
            this.lampLis.PartOnImage = null;
            this.lampLis.PrintId = null;
            this.lampLis.Size = new System.Drawing.Size(30, 30);
            this.lampLis.TabIndex = 0;
            this.lampLis.Tag = "";
            this.lampLis.UseMnemonic = false;
            // 
            // lampLisEnd
            // 
            this.lampLisEnd.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lampLisEnd.AvaiableImg = null;
            this.lampLisEnd.BackColor = System.Drawing.Color.Transparent;
            this.lampLisEnd.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.lampLisEnd.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(118)))), ((int)(((byte)(118)))), ((int)(((byte)(118)))));
            this.lampLisEnd.CheckedForeColor = System.Drawing.Color.White;
            this.lampLisEnd.Corners = Quavito.Hematology.PublicControls.Corners.None;
            this.lampLisEnd.Count = 400000;
            this.lampLisEnd.FloatImg = null;
            this.lampLisEnd.FocusImg = null;
            this.lampLisEnd.ForeColor = System.Drawing.Color.White;
            this.lampLisEnd.HasCount = false;
            this.lampLisEnd.HoriSepLineStyle = LabXpertMenuItem.HorizontalSepLineStyle.None;
            this.lampLisEnd.HorizontalSepLineColor = System.Drawing.Color.White;
            this.lampLisEnd.Identifier = null;
            this.lampLisEnd.Image = null;
            this.lampLisEnd.InvalidImg = null;
            this.lampLisEnd.IsAllowEditCheck = false;
            this.lampLisEnd.IsCheckBoxChecked = false;
            this.lampLisEnd.Location = new System.Drawing.Point(227, 0);
            this.lampLisEnd.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.lampLisEnd.MinWith = 0;
            this.lampLisEnd.Name = "lampLisEnd";
            this.lampLisEnd.PageRepeatPrint = false;
            this.lampLisEnd.PressImg = null;
            this.lampLisEnd.PrintId = null;
            this.lampLisEnd.Radius = 0;
            this.lampLisEnd.SepLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(65)))), ((int)(((byte)(74)))), ((int)(((byte)(83)))));
            this.lampLisEnd.SeprateLineStyle = LabXpertMenuItem.SepLineStyle.LeftHalf;
            this.lampLisEnd.ShowRetestBD = false;
            this.lampLisEnd.Size = new System.Drawing.Size(1, 50);
            this.lampLisEnd.Style = MenuItemStyle.Regular;
            this.lampLisEnd.TabIndex = 10;
            this.lampLisEnd.TextCollection = ((System.Collections.Generic.List<string>)(resources.GetObject("lampLisEnd.TextCollection")));
            this.lampLisEnd.TextCount = null;
            this.lampLisEnd.Tips = "";
            this.lampLisEnd.UncheckedBackColor = System.Drawing.Color.Transparent;
            this.lampLisEnd.UnCheckedForeColor = System.Drawing.Color.White;
            this.lampLisEnd.UncheckedImg = null;
            this.lampLisEnd.UseMnemonic = false;
            // 
            // btnAbout
            // 
            this.btnAbout.AvaiableImg = global::LabXpertDmuClient.Properties.Resources.Help_Available;
            this.btnAbout.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(33)))), ((int)(((byte)(49)))));
            this.btnAbout.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnAbout.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(118)))), ((int)(((byte)(118)))), ((int)(((byte)(118)))));
            this.btnAbout.CheckedForeColor = System.Drawing.Color.White;
            this.btnAbout.Corners = Quavito.Hematology.PublicControls.Corners.None;
            this.btnAbout.FloatImg = global::LabXpertDmuClient.Properties.Resources.Help_Float;
            this.btnAbout.FocusImg = global::LabXpertDmuClient.Properties.Resources.Help_Focus;
            this.btnAbout.ForeColor = System.Drawing.Color.White;
            this.btnAbout.HasCount = false;
            this.btnAbout.HoriSepLineStyle = LabXpertMenuItem.HorizontalSepLineStyle.None;
            this.btnAbout.HorizontalSepLineColor = System.Drawing.Color.White;
            this.btnAbout.Identifier = null;
            this.btnAbout.Image = global::LabXpertDmuClient.Properties.Resources.Help_Available;
            this.btnAbout.InvalidImg = global::LabXpertDmuClient.Properties.Resources.Help_Invalid;
            this.btnAbout.IsAllowEditCheck = false;
            this.btnAbout.IsCheckBoxChecked = false;
            this.btnAbout.Location = new System.Drawing.Point(233, 10);
            this.btnAbout.Margin = new System.Windows.Forms.Padding(5, 10, 5, 0);
            this.btnAbout.MinWith = 0;
            this.btnAbout.Name = "btnAbout";
            this.btnAbout.PageRepeatPrint = false;
            this.btnAbout.PressImg = global::LabXpertDmuClient.Properties.Resources.Help_Press;
            this.btnAbout.PrintId = null;
            this.btnAbout.Radius = 0;
            this.btnAbout.SepLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(205)))), ((int)(((byte)(204)))));
            this.btnAbout.SeprateLineStyle = LabXpertMenuItem.SepLineStyle.None;
            this.btnAbout.ShowRetestBD = false;
            this.btnAbout.Size = new System.Drawing.Size(30, 30);
            this.btnAbout.Style = MenuItemStyle.Regular;
            this.btnAbout.TabIndex = 11;
            this.btnAbout.TextCollection = ((System.Collections.Generic.List<string>)(resources.GetObject("btnAbout.TextCollection")));
            this.btnAbout.TextCount = null;
            this.btnAbout.Tips = "";
            this.btnAbout.UncheckedBackColor = System.Drawing.Color.Transparent;
            this.btnAbout.UnCheckedForeColor = System.Drawing.Color.White;
            this.btnAbout.UncheckedImg = null;
            this.btnAbout.UseMnemonic = false;
            this.btnAbout.Click += new System.EventHandler(this.OnBtnAboutClick);
            // 
            // btnLogout
            // 
            this.btnLogout.AvaiableImg = global::LabXpertDmuClient.Properties.Resources.Logout_Available;
            this.btnLogout.BackColor = System.Drawing.Color.Black;
            this.btnLogout.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnLogout.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(118)))), ((int)(((byte)(118)))), ((int)(((byte)(118)))));
            this.btnLogout.CheckedForeColor = System.Drawing.Color.White;
            this.btnLogout.Corners = Quavito.Hematology.PublicControls.Corners.None;
            this.btnLogout.FloatImg = global::LabXpertDmuClient.Properties.Resources.Logout_Float;
            this.btnLogout.FocusImg = global::LabXpertDmuClient.Properties.Resources.Logout_Focus;
            this.btnLogout.ForeColor = System.Drawing.Color.White;
            this.btnLogout.HasCount = false;
            this.btnLogout.HoriSepLineStyle = LabXpertMenuItem.HorizontalSepLineStyle.None;
            this.btnLogout.HorizontalSepLineColor = System.Drawing.Color.White;
            this.btnLogout.Identifier = null;
            this.btnLogout.Image = global::LabXpertDmuClient.Properties.Resources.Logout_Available;
            this.btnLogout.InvalidImg = global::LabXpertDmuClient.Properties.Resources.Logout_Invalid;
            this.btnLogout.IsAllowEditCheck = false;
            this.btnLogout.IsCheckBoxChecked = false;
            this.btnLogout.Location = new System.Drawing.Point(273, 10);
            this.btnLogout.Margin = new System.Windows.Forms.Padding(5, 10, 5, 0);
            this.btnLogout.MinWith = 0;
            this.btnLogout.Name = "btnLogout";
            this.btnLogout.PageRepeatPrint = false;
            this.btnLogout.PressImg = global::LabXpertDmuClient.Properties.Resources.Logout_Press;
            this.btnLogout.PrintId = null;
            this.btnLogout.Radius = 0;
            this.btnLogout.SepLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(205)))), ((int)(((byte)(204)))));
            this.btnLogout.SeprateLineStyle = LabXpertMenuItem.SepLineStyle.None;
            this.btnLogout.ShowRetestBD = false;
            this.btnLogout.Size = new System.Drawing.Size(30, 30);
            this.btnLogout.Style = MenuItemStyle.Regular;
            this.btnLogout.TabIndex = 12;
            this.btnLogout.TextCollection = ((System.Collections.Generic.List<string>)(resources.GetObject("btnLogout.TextCollection")));
            this.btnLogout.TextCount = null;
            this.btnLogout.Tips = "";
            this.btnLogout.UncheckedBackColor = System.Drawing.Color.Transparent;
            this.btnLogout.UnCheckedForeColor = System.Drawing.Color.White;
            this.btnLogout.UncheckedImg = null;
            this.btnLogout.UseMnemonic = false;
            this.btnLogout.Click += new System.EventHandler(this.OnLogOutClick);
            // 
            // btnMin
            // 
            this.btnMin.AvaiableImg = global::LabXpertDmuClient.Properties.Resources.Min_Available;
            this.btnMin.BackColor = System.Drawing.Color.Black;
            this.btnMin.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnMin.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(118)))), ((int)(((byte)(118)))), ((int)(((byte)(118)))));
            this.btnMin.CheckedForeColor = System.Drawing.Color.White;
            this.btnMin.Corners = Quavito.Hematology.PublicControls.Corners.None;
            this.btnMin.FloatImg = global::LabXpertDmuClient.Properties.Resources.Min_Float;
            this.btnMin.FocusImg = global::LabXpertDmuClient.Properties.Resources.Min_Focus;
            this.btnMin.ForeColor = System.Drawing.Color.Red;
            this.btnMin.HasCount = false;
            this.btnMin.HoriSepLineStyle = LabXpertMenuItem.HorizontalSepLineStyle.None;
            this.btnMin.HorizontalSepLineColor = System.Drawing.Color.White;
            this.btnMin.Identifier = null;
            this.btnMin.Image = global::LabXpertDmuClient.Properties.Resources.Min_Available;
            this.btnMin.InvalidImg = global::LabXpertDmuClient.Properties.Resources.Min_Invalid;
            this.btnMin.IsAllowEditCheck = false;
            this.btnMin.IsCheckBoxChecked = false;
            this.btnMin.Location = new System.Drawing.Point(313, 10);
            this.btnMin.Margin = new System.Windows.Forms.Padding(5, 10, 5, 0);
            this.btnMin.MinWith = 0;
            this.btnMin.Name = "btnMin";
            this.btnMin.PageRepeatPrint = false;
            this.btnMin.PressImg = global::LabXpertDmuClient.Properties.Resources.Min_Press;
            this.btnMin.PrintId = null;
            this.btnMin.Radius = 0;
            this.btnMin.SepLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(205)))), ((int)(((byte)(204)))));
            this.btnMin.SeprateLineStyle = LabXpertMenuItem.SepLineStyle.None;
            this.btnMin.ShowRetestBD = false;
            this.btnMin.Size = new System.Drawing.Size(30, 30);
            this.btnMin.Style = MenuItemStyle.Regular;
            this.btnMin.TabIndex = 14;
            this.btnMin.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnMin.TextCollection = ((System.Collections.Generic.List<string>)(resources.GetObject("btnMin.TextCollection")));
            this.btnMin.TextCount = null;
            this.btnMin.Tips = "";
            this.btnMin.UncheckedBackColor = System.Drawing.Color.Transparent;
            this.btnMin.UnCheckedForeColor = System.Drawing.Color.White;
            this.btnMin.UncheckedImg = null;
            this.btnMin.UseMnemonic = false;
            this.btnMin.Click += new System.EventHandler(this.OnBtnMinClick);
            // 
            // btnClose
            // 
            this.btnClose.AvaiableImg = global::LabXpertDmuClient.Properties.Resources.CloseAvailable;
            this.btnClose.BackColor = System.Drawing.Color.Black;
            this.btnClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnClose.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(118)))), ((int)(((byte)(118)))), ((int)(((byte)(118)))));
            this.btnClose.CheckedForeColor = System.Drawing.Color.White;
            this.btnClose.Corners = Quavito.Hematology.PublicControls.Corners.None;
            this.btnClose.FloatImg = global::LabXpertDmuClient.Properties.Resources.CloseFloat;
            this.btnClose.FocusImg = global::LabXpertDmuClient.Properties.Resources.CloseFocus;
            this.btnClose.ForeColor = System.Drawing.Color.Red;
            this.btnClose.HasCount = false;
            this.btnClose.HoriSepLineStyle = LabXpertMenuItem.HorizontalSepLineStyle.None;
            this.btnClose.HorizontalSepLineColor = System.Drawing.Color.White;
            this.btnClose.Identifier = null;
            this.btnClose.Image = global::LabXpertDmuClient.Properties.Resources.CloseAvailable;
            this.btnClose.InvalidImg = global::LabXpertDmuClient.Properties.Resources.CloseInvalid;
            this.btnClose.IsAllowEditCheck = false;
            this.btnClose.IsCheckBoxChecked = false;
            this.btnClose.Location = new System.Drawing.Point(353, 10);
            this.btnClose.Margin = new System.Windows.Forms.Padding(5, 10, 10, 0);
            this.btnClose.MinWith = 0;
            this.btnClose.Name = "btnClose";
            this.btnClose.PageRepeatPrint = false;
            this.btnClose.PressImg = global::LabXpertDmuClient.Properties.Resources.ClosePress;
            this.btnClose.PrintId = null;
            this.btnClose.Radius = 0;
            this.btnClose.SepLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(205)))), ((int)(((byte)(204)))));
            this.btnClose.SeprateLineStyle = LabXpertMenuItem.SepLineStyle.None;
            this.btnClose.ShowRetestBD = false;
            this.btnClose.Size = new System.Drawing.Size(30, 30);
            this.btnClose.Style = MenuItemStyle.Regular;
            this.btnClose.TabIndex = 1;
            this.btnClose.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnClose.TextCollection = ((System.Collections.Generic.List<string>)(resources.GetObject("btnClose.TextCollection")));
            this.btnClose.TextCount = null;
            this.btnClose.Tips = "";
            this.btnClose.UncheckedBackColor = System.Drawing.Color.Transparent;
            this.btnClose.UnCheckedForeColor = System.Drawing.Color.White;
            this.btnClose.UncheckedImg = null;
            this.btnClose.UseMnemonic = false;
            this.btnClose.Click += new System.EventHandler(this.OnBtnCloseClick);
            // 
            // lxmOtherCommand
            // 
            this.lxmOtherCommand.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
            this.lxmOtherCommand.AvaiableImg = global::LabXpertDmuClient.Properties.Resources.Arrow_Available;
            this.lxmOtherCommand.BackColor = System.Drawing.Color.Transparent;
            this.lxmOtherCommand.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.lxmOtherCommand.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(94)))), ((int)(((byte)(133)))));
            this.lxmOtherCommand.CheckedForeColor = System.Drawing.Color.White;
            this.lxmOtherCommand.Corners = Quavito.Hematology.PublicControls.Corners.None;
            this.lxmOtherCommand.FloatImg = global::LabXpertDmuClient.Properties.Resources.Arrow_Float;
            this.lxmOtherCommand.FocusImg = global::LabXpertDmuClient.Properties.Resources.Arrow_Focus;
            this.lxmOtherCommand.ForeColor = System.Drawing.Color.White;
            this.lxmOtherCommand.HasCount = false;
            this.lxmOtherCommand.HoriSepLineStyle = LabXpertMenuItem.HorizontalSepLineStyle.None;
            this.lxmOtherCommand.HorizontalSepLineColor = System.Drawing.Color.White;
            this.lxmOtherCommand.Identifier = null;
            this.lxmOtherCommand.Image = global::LabXpertDmuClient.Properties.Resources.Arrow_Available;
            this.lxmOtherCommand.ImageAlign = System.Drawing.ContentAlignment.TopRight;
            this.lxmOtherCommand.InvalidImg = global::LabXpertDmuClient.Properties.Resources.Arrow_Invalid;
            this.lxmOtherCommand.IsAllowEditCheck = false;
            this.lxmOtherCommand.IsCheckBoxChecked = false;
            this.lxmOtherCommand.Location = new System.Drawing.Point(1328, 4);
            this.lxmOtherCommand.MinWith = 0;
            this.lxmOtherCommand.Name = "lxmOtherCommand";
            this.lxmOtherCommand.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.lxmOtherCommand.PageRepeatPrint = false;
            this.lxmOtherCommand.PressImg = global::LabXpertDmuClient.Properties.Resources.Arrow_Press;
            this.lxmOtherCommand.PrintId = null;
            this.lxmOtherCommand.Radius = 0;
            this.lxmOtherCommand.SepLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(205)))), ((int)(((byte)(204)))));
            this.lxmOtherCommand.SeprateLineStyle = LabXpertMenuItem.SepLineStyle.None;
            this.lxmOtherCommand.ShowRetestBD = false;
            this.lxmOtherCommand.Size = new System.Drawing.Size(200, 70);
            this.lxmOtherCommand.Style = MenuItemStyle.Regular;
            this.lxmOtherCommand.TabIndex = 13;
            this.lxmOtherCommand.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lxmOtherCommand.TextCollection = ((System.Collections.Generic.List<string>)(resources.GetObject("lxmOtherCommand.TextCollection")));
            this.lxmOtherCommand.TextCount = null;
            this.lxmOtherCommand.Tips = "";
            this.lxmOtherCommand.UncheckedBackColor = System.Drawing.Color.Transparent;
            this.lxmOtherCommand.UnCheckedForeColor = System.Drawing.Color.White;
            this.lxmOtherCommand.UncheckedImg = null;
            this.lxmOtherCommand.UseMnemonic = false;
            this.lxmOtherCommand.Click += new System.EventHandler(this.OnAssistMenuClick);
            // 
            // lblLogo
            // 
            this.lblLogo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.lblLogo.ForeColor = System.Drawing.Color.White;
            this.lblLogo.Identifier = null;
            this.lblLogo.Image = global::LabXpertDmuClient.Properties.Resources.Logo;
            this.lblLogo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblLogo.Location = new System.Drawing.Point(3, 0);
            this.lblLogo.Name = "lblLogo";
            this.lblLogo.PageRepeatPrint = false;
            this.lblLogo.PrintId = null;
            this.lblLogo.Size = new System.Drawing.Size(97, 74);
            this.lblLogo.TabIndex = 9;
            this.lblLogo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblLogo.UseMnemonic = false;
            // 
            // lblMsg
            // 
            this.lblMsg.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMsg.AutoEllipsis = true;
            this.lblMsg.ForeColor = System.Drawing.Color.White;
            this.lblMsg.Identifier = null;
            this.lblMsg.Image = null;
            this.lblMsg.Location = new System.Drawing.Point(1369, 53);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.PageRepeatPrint = false;
            this.lblMsg.PrintId = null;
            this.lblMsg.Size = new System.Drawing.Size(548, 21);
            this.lblMsg.TabIndex = 8;
            this.lblMsg.Text = "启用样本透传";
            this.lblMsg.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lblMsg.UseMnemonic = false;
            // 
            // sampleLocateDetector
            // 
            this.sampleLocateDetector.AutoSize = true;
            this.sampleLocateDetector.Location = new System.Drawing.Point(10, 10);
            this.sampleLocateDetector.Name = "sampleLocateDetector";
            this.sampleLocateDetector.Size = new System.Drawing.Size(514, 21);
            this.sampleLocateDetector.TabIndex = 4;
            this.sampleLocateDetector.Tag = "用于样本定位器查找数据审核客户端主界面句柄，控件不能被删掉，Text不允许被更改，且只能作为数据审核客户端主窗口的直接子控件";
            this.sampleLocateDetector.Text = "SampleLocateDetector_987478F4-F1A3-47F4-A0C9-86D2F86F6661";
            // 
            // assistStripDropDown
            // 
            this.assistStripDropDown.BackColor = System.Drawing.Color.Black;
            this.assistStripDropDown.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.assistStripDropDown.Name = "assistStripDropDown1";
            this.assistStripDropDown.Size = new System.Drawing.Size(202, 154);
            // 
            // lisDropDown
            // 
            this.lisDropDown.BackColor = System.Drawing.Color.Black;
            this.lisDropDown.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.lisDropDown.Name = "lisDropDown";
            this.lisDropDown.Size = new System.Drawing.Size(202, 54);
            // 
            // lampAnalyzeEnd
            // 
            this.lampAnalyzeEnd.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lampAnalyzeEnd.AvaiableImg = null;
            this.lampAnalyzeEnd.BackColor = System.Drawing.Color.Transparent;
            this.lampAnalyzeEnd.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.lampAnalyzeEnd.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(118)))), ((int)(((byte)(118)))), ((int)(((byte)(118)))));
            this.lampAnalyzeEnd.CheckedForeColor = System.Drawing.Color.White;
            this.lampAnalyzeEnd.Corners = Quavito.Hematology.PublicControls.Corners.None;
            this.lampAnalyzeEnd.Count = 400000;
            this.lampAnalyzeEnd.FloatImg = null;
            this.lampAnalyzeEnd.FocusImg = null;
            this.lampAnalyzeEnd.ForeColor = System.Drawing.Color.White;
            this.lampAnalyzeEnd.HasCount = false;
            this.lampAnalyzeEnd.HoriSepLineStyle = LabXpertMenuItem.HorizontalSepLineStyle.None;
            this.lampAnalyzeEnd.HorizontalSepLineColor = System.Drawing.Color.White;
            this.lampAnalyzeEnd.Identifier = null;
            this.lampAnalyzeEnd.Image = null;
            this.lampAnalyzeEnd.InvalidImg = null;
            this.lampAnalyzeEnd.IsAllowEditCheck = false;
            this.lampAnalyzeEnd.IsCheckBoxChecked = false;
            this.lampAnalyzeEnd.Location = new System.Drawing.Point(184, 0);
            this.lampAnalyzeEnd.MinWith = 0;
            this.lampAnalyzeEnd.Name = "lampAnalyzeEnd";
            this.lampAnalyzeEnd.PageRepeatPrint = false;
            this.lampAnalyzeEnd.PressImg = null;
            this.lampAnalyzeEnd.PrintId = null;
            this.lampAnalyzeEnd.Radius = 0;
            this.lampAnalyzeEnd.SepLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(65)))), ((int)(((byte)(74)))), ((int)(((byte)(83)))));
            this.lampAnalyzeEnd.SeprateLineStyle = LabXpertMenuItem.SepLineStyle.LeftHalf;
            this.lampAnalyzeEnd.ShowRetestBD = false;
            this.lampAnalyzeEnd.Size = new System.Drawing.Size(1, 50);
            this.lampAnalyzeEnd.Style = MenuItemStyle.Regular;
            this.lampAnalyzeEnd.TabIndex = 10;
            this.lampAnalyzeEnd.TextCollection = ((System.Collections.Generic.List<string>)(resources.GetObject("lampAnalyzeEnd.TextCollection")));
            this.lampAnalyzeEnd.TextCount = null;
            this.lampAnalyzeEnd.Tips = "";
            this.lampAnalyzeEnd.UncheckedBackColor = System.Drawing.Color.Transparent;
            this.lampAnalyzeEnd.UnCheckedForeColor = System.Drawing.Color.White;
            this.lampAnalyzeEnd.UncheckedImg = null;
            this.lampAnalyzeEnd.UseMnemonic = false;
            // 
            // LabXpertMain
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1920, 1040);
            this.ControlBox = false;
            this.Controls.Add(this.mainLayoutPanel);
            this.Controls.Add(this.sampleClassficationMenuBar);
            this.Controls.Add(this.sampleLocateDetector);
            this.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = global::LabXpertDmuClient.Properties.Resources.LOGO1;
            this.Name = "LabXpertMain";
            this.Text = "vetXpertMain";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Controls.SetChildIndex(this.sampleLocateDetector, 0);
            this.Controls.SetChildIndex(this.sampleClassficationMenuBar, 0);
            this.Controls.SetChildIndex(this.mainLayoutPanel, 0);
            this.mainLayoutPanel.ResumeLayout(false);
            this.sampleClassficationMenuBar.ResumeLayout(false);
            this.sampleClassficationMenuBar.PerformLayout();
            this.otherPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Designer container, disposed in Dispose when disposing is true.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Holds the tab command items and, as child controls, the logo, the message label, the
        /// 'more' button, the simple-operate button and otherPanel.
        /// </summary>
        private LabXpertScrollableMenuBar sampleClassficationMenuBar;
        private LabXpertMenuItem btnClose;
        private MRPanel modulePanel;
        private MRLabel lblUser;
        /// <summary>
        /// LIS lamp. Its Busy, Error, Off and On images are set in the designer, and RefreshLisLamp
        /// picks the state.
        /// </summary>
        private CommLamp lampLis;
        /// <summary>
        /// Message line. RefreshMsg sets its text, colour and tooltip, and AnchorLblMessageControl
        /// sets its bounds.
        /// </summary>
        private MRLabel lblMsg;
        private MRLabel lblLogo;
        private LabXpertMenuItem btnAbout;
        private LabXpertMenuItem btnLogout;
        private LabXpertMenuItem lxmOtherCommand;
        private AssistStripDropDown assistStripDropDown;
        /// <summary>
        /// Auto-sized flow bar at the top right holding the user label, lamps, separators and
        /// window buttons. A change in its size makes AdjustSize reorder its children and re-anchor
        /// the controls to its left.
        /// </summary>
        private LabXpertFlowMenuBar otherPanel;
        private LabXpertMenuItem btnMin;
        private MRLabel lblUserImg;
        /// <summary>
        /// Hidden, but still positioned and badged, because it is the right anchor of the tab area.
        /// </summary>
        private LabXpertMenuItem lxmSimpleOperate;
        private LabXpertMenuItem lampLisEnd;
        /// <summary>
        /// Shown under lampLis only when LIS reconnect is supported.
        /// </summary>
        private LisDropDown lisDropDown;
        /// <summary>
        /// The designer Tag says this control lets a sample locator find the main window handle: it
        /// must not be deleted, its Text must not change, and it must stay a direct child of this
        /// form.
        /// </summary>
        private SampleLocateDetector sampleLocateDetector;
        /// <summary>
        /// Sits in column 0 of mainLayoutPanel, and its extend change toggles that column's width.
        /// </summary>
        private AnalyzerNavigationBar analyzerNavigationBar;
        /// <summary>
        /// Two columns: the navigation bar at a fixed width and the module panel taking the rest.
        /// </summary>
        private TableLayoutPanel mainLayoutPanel;
        /// <summary>
        /// One-pixel separator after the user label. AdjustSize puts it third in otherPanel's child
        /// order.
        /// </summary>
        private LabXpertMenuItem lampAnalyzeEnd;

        #endregion

    }
}
