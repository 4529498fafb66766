/*
 * Runs the operator client's main window as a single reused instance that `ShowFrm` creates or
 * recreates. The constructor styles the form and fills the flow-line combo box, whose selection
 * becomes the bound analyzer and the guest user's signature. It then lets `SwitchHelper` swap the
 * help and order panels inside `modulePanel`. In operator view the form is pinned below a strip of
 * `CMU_HEIGHT` pixels and starts fully transparent, and a fast timer reveals it once the CMU
 * window is visible or 60 s have passed. A 5 s timer turns analyzer version mismatches and
 * unregistered IVDs into watermark text. Global mouse and keyboard hooks stop the help item's
 * breathing effect, and a broken service connection ends the application.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Linq;
using System.Windows.Forms;
using LabXpertDmuClient.Properties;
using Microsoft.Win32;
using Quavito.Hematology.ClientCommonTypes;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.CustomControls;
using Quavito.Hematology.Logger;
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using LabXpertServices = Quavito.Hematology.LabXpertServices;

namespace LabXpertDmuClient
{
    public partial class SimpleOperateFrm : MRFormFoundation
    {
        #region Constructor Destructor

        /// <summary>
        /// Initializes a new instance of the SimpleOperateFrm class.
        /// </summary>
        public SimpleOperateFrm()
        {
            // Must run first: every following step reads or changes controls created by the
            // designer code.
            InitializeComponent();
            CustomSkin = false;
            ImeMode = ImeMode.OnHalf;
            AutoScaleMode = AutoScaleMode.None;
            InitStyle();
            // `InitFlowLine` must come after `InitStyle`, because it ends by binding the selected
            // analyzer and updating the guest signature from `cboxFlowLine.SelectedItem`.
            InitFlowLine();
            InitClientView();
            // The menu items in the list and the dictionary keys must be the same
            // `LabXpertMenuItem` instances, so that clicks on them can be mapped to a panel type.
            switchHelper = new SwitchHelper(modulePanel, CreateToolItemList(),
                CreateItemToModuleTypeDict());
            // The handler is attached before the first `SetCurrentModule`, so a change raised
            // while opening the default help panel also sets the bold font.
            switchHelper.CurrentPanelChanged += new EventHandler<PanelChangedEventArgs>(OnCurrentPanelChanged);
            switchHelper.SetCurrentModule(lxmHelp);
            // This singleton event is detached in `Dispose`, not in `OnHandleDestroyed`, so it
            // stays wired across handle recreation.
            ClientServiceOP.Instance.ConnectionBreak += OnClientServiceConnectionBreak;
            // Lets `ShowFrm` reuse this form instead of constructing another one.
            instance = this;
            debugVer = false;
            // In operator view the form stays invisible until CMU is detected. `detectStartCount`
            // marks the start of the 60 s timeout, and the direct tick call reveals the form at
            // once if CMU is already visible.
            if (!debugVer && LabXpertThemeManager.IsOperatorView)
            {
                Opacity = 0d;
                detectStartCount = Environment.TickCount;
                InitDetectCmuTimer();
                OnDetectCmuTimerTick(null, EventArgs.Empty);
            }
            // The version-check timer runs in both operator and auditor views.
            InitIvdStateTimer();
            waterFrm.WaterMarkPos = WaterMarkForm.ShowPosition.CenterParent;
            UpdateGuestSignature();
            DataBaseManage.Instance.Init(this);
            ShortcutModel.Instance.Init();
        }

        #endregion

        #region Fields

        /// <summary>
        /// Height in pixels of the strip at the top of the primary screen that `OperatorViewBounds`
        /// leaves free.
        /// </summary>
        private const int CMU_HEIGHT = 570;
        /// <summary>
        /// Custom message number. It is sent to the CMU window when this form reveals itself, and
        /// `WndProc` reacts to it when it is received here.
        /// </summary>
        private const int WM_OPACITY = 0x0696;

        private static SimpleOperateFrm instance;
        /// <summary>
        /// 检测到CMU主界面出现之后显示操作员客户端。
        /// </summary>
        public event EventHandler FrmShowing;

        /// <summary>
        /// Interval of `ivdStateTimer` in milliseconds; 5000 means the analyzer versions are
        /// checked every 5 s.
        /// </summary>
        private const int StateTimerInternal = 5000;
        private SwitchHelper switchHelper; //切换面板辅助类
        private GlobalHook mouseHook;
        private GlobalHook keyboardHook;
        private WaterMarkForm waterFrm = new WaterMarkForm();
        private Timer detectCmuTimer;
        private Timer ivdStateTimer;
        /// <summary>
        /// Interval of the CMU detection timer in milliseconds. Together with `detectTimeOut`, the
        /// form becomes opaque about 60 s after construction at the latest, as long as it is
        /// visible.
        /// </summary>
        private int detectInterval = 1; //检测间隔
        private int detectTimeOut = 60000; //60 seconds
        private int detectStartCount;
        private bool debugVer;
        /// <summary>
        /// The only font field this form owns; it is disposed in `Dispose`. The regular fonts set
        /// in `OnCurrentPanelChanged` are created on each call and are not stored.
        /// </summary>
        private Font BoldFont = LabXpertThemeManager.GetLanguageFont(22f, FontStyle.Bold, GraphicsUnit.Pixel);
        private const string CmuName = "CMU";

        /// <summary>
        /// Worked example: for a 1920x1080 primary screen at (0,0), the result is x 0, y 570, width
        /// 1920 and height 510. `yTemp` is 0, so it changes nothing.
        /// </summary>
        public static Rectangle OperatorViewBounds
        {
            get
            {
                Rectangle rect = Screen.PrimaryScreen.Bounds;
                int yTemp = 0;
                return new Rectangle(rect.Left, rect.Top + CMU_HEIGHT - yTemp,
                    rect.Width, rect.Height - CMU_HEIGHT + yTemp);
            }
        }

        private void InitClientView()
        {
            // The audit-view button and its label appear only in operator view, and the close item
            // only in auditor view.
            btnShowAutiterView.Visible = LabXpertThemeManager.IsOperatorView;
            lblShowAutiterView.Visible = LabXpertThemeManager.IsOperatorView;
            btnClose.Visible = !LabXpertThemeManager.IsOperatorView;
            StartPosition = LabXpertThemeManager.IsOperatorView ? FormStartPosition.Manual : FormStartPosition.CenterScreen;
            lxmMenuBar.ViewType = LabXpertThemeManager.IsOperatorView ? ClientViewType.Operator : ClientViewType.Auditer;
            // In operator view there is no taskbar entry and no control box, and the bounds are
            // forced to `OperatorViewBounds`.
            if (LabXpertThemeManager.IsOperatorView)
            {
                ShowInTaskbar = false;
                ControlBox = false;
                SetFormBounds();
            }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams ret = base.CreateParams;
                // Adds the 0x20000 bit to the base window style. This applies every time a window
                // handle is created for the form.
                ret.Style |= 0x20000;
                return ret;
            }
        }

        private static int CmuMainHandle
        {
            get
            {
                // Looks up the CMU window through `FindWindowHelper` using `CmuName` and the text
                // "CmuChildWindow". Callers treat a value of 0 or less as "not found".
                return (int)FindWindowHelper.FindWindow(CmuName, "CmuChildWindow");
            }
        }

        private bool IsCmuShown
        {
            get
            {
                int cmuHandle = CmuMainHandle;
                // True only when a handle was found and that window is currently visible.
                return (cmuHandle > 0) && NativeMethods.IsWindowVisible(new IntPtr(cmuHandle));
            }
        }

        #endregion

        #region static

        /// <summary>
        /// 显示静态客户端界面
        /// </summary>
        public static void ShowFrm()
        {
            // Builds a new form when there is no instance, when its handle was never created, or
            // when it was disposed. An instance that was constructed but never shown is therefore
            // replaced.
            GenericLogger<TraceLogger>.RecordStackTrace();
            if (instance == null || !instance.IsHandleCreated || instance.IsDisposed)
            {
                instance = new SimpleOperateFrm();
            }
            instance.Show();
            instance.BringToFront();
            // A minimized or maximized form is put back to normal, and the old and new states are
            // logged.
            if (instance.WindowState != FormWindowState.Normal)
            {
                GenericLogger<TraceLogger>.RecordInfo("SimpleOperateFrm.ShowFrm, old WindowState is {0}", instance.WindowState);
                instance.WindowState = FormWindowState.Normal;
                GenericLogger<TraceLogger>.RecordInfo("SimpleOperateFrm.ShowFrm, new WindowState is {0}", instance.WindowState);
            }
            if (LabXpertThemeManager.IsOperatorView)
            {
                if (instance.WindowState == FormWindowState.Normal)
                {
                    int cmuHandle = CmuMainHandle;
                    GenericLogger<TraceLogger>.RecordInfo("SimpleOperateFrm.ShowFrm, cmuHandle is {0}", cmuHandle);
                    if (cmuHandle > 0)
                    {
                        // Sends message 0x0112 with 0xF120 to the CMU window and then makes that
                        // window the foreground window. Both return values are only logged.
                        int retSendMessage = NativeMethods.SendMessage(cmuHandle, 0x0112u, 0xF120, 0);
                        int retSetForegroundWindow = NativeMethods.SetForegroundWindow(new IntPtr(cmuHandle));
                        GenericLogger<TraceLogger>.RecordInfo("SimpleOperateFrm.ShowFrm, retSendMessage is {0}, retSetForegroundWindow is {1}",
                            retSendMessage, retSetForegroundWindow);
                    }
                }
            }
        }

        #endregion

        #region override method
        /// <summary>
        /// Event from ResManager to reload language and text
        /// </summary>
        public override void LoadCtrlsText()
        {
            // Base texts are loaded first. `SerPosition` runs last because the menu widths depend
            // on the newly loaded text.
            base.LoadCtrlsText();
            Text = ResManager.GetStrOrId("IDS_IVD_OPERATION_EVTINFO");
            lxmHelp.Text = ResManager.GetStrOrId("IDS_FLOW_LINE_OPERATION_NOTES");
            lxmOrder.Text = ResManager.GetStrOrId("IDS_ORDER_SET");
            lblFlowLine.Text = ResManager.GetStrOrId("IDS_ANALYZER");
            lblShowAutiterView.Text = ResManager.GetStrOrId("IDS_CLIENT_TYPE_SAMPLE_DATA_OPERATE");

            SerPosition();
        }

        /// <summary>
        /// 设置菜单的位置
        /// </summary>
        private void SerPosition()
        {
            // Lays the items out from left to right. Example: `lxmOrder` at 231 with width 170
            // puts the panel at 421. A label at 3 with width 68 puts the combo at 76, and the
            // panel width becomes 165+68+10=243.
            UIHelper.SetMenuPostion(new MenuItemBase[] { lxmHelp, lxmOrder }, true, 30);
            pnlFlowLine.Left = lxmOrder.Left + lxmOrder.Width + 20;
            cboxFlowLine.Left = lblFlowLine.Left + lblFlowLine.Width + 5;
            pnlFlowLine.Width = cboxFlowLine.Width + lblFlowLine.Width + 10;
            // Passes true here, so the audit-view button is placed 20 px to the right of the
            // panel's right edge.
            SetAnalyzeVisible(true);
        }

        /// <summary>
        /// Event to OnHandleCreated
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnHandleCreated(EventArgs e)
        {
            // Every subscription made here is removed in `OnHandleDestroyed`, so recreating the
            // handle does not subscribe twice. `SetupHook` only creates hooks whose fields are
            // null.
            base.OnHandleCreated(e);
            SystemEvents.DisplaySettingsChanged += OnDisplaySettingsChanged;
            PromptInfoViewModel.Instance.NewPromptAdded += OnNewTipAdded;
            InvalidSampleViewModel.Instance.NewSamplesAdded += OnNewTipAdded;
            PromptInfoViewModel.Instance.TodayPromptCountChanged += OnTipCountChanged;
            InvalidSampleViewModel.Instance.InvalidSamplesChanged += OnTipCountChanged;
            AnalyzerCfgModel.Instance.AlternateAnalyzersChanged += OnAlternateAnalyzersChanged;
            SetupHook();
        }

        /// <summary>
        /// Event to OnHandleDestroyed
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            // The timers are stopped and their Tick handlers detached. The timer objects
            // themselves stay in their fields.
            UninitDetectCmuTimer();
            UninitIvdStateTimer();
            SystemEvents.DisplaySettingsChanged -= OnDisplaySettingsChanged;
            PromptInfoViewModel.Instance.NewPromptAdded -= OnNewTipAdded;
            InvalidSampleViewModel.Instance.NewSamplesAdded -= OnNewTipAdded;
            PromptInfoViewModel.Instance.TodayPromptCountChanged -= OnTipCountChanged;
            InvalidSampleViewModel.Instance.InvalidSamplesChanged -= OnTipCountChanged;
            AnalyzerCfgModel.Instance.AlternateAnalyzersChanged -= OnAlternateAnalyzersChanged;
            UnloadHook();
        }

        /// <summary>
        /// Event to OnPaintBackground
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            // The container keeps the quality settings changed below from leaking into later
            // drawing on the same `Graphics`.
            GraphicsContainer container = e.Graphics.BeginContainer();
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            e.Graphics.CompositingQuality = CompositingQuality.HighQuality;
            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            // Content area from one pixel above the menu bar's bottom edge to the bottom of the
            // form. Example: with a bar bottom of 60 on a 1680x750 form, the rectangle is (0, 59,
            // 1679, 690).
            Rectangle rectangle = new Rectangle(0, lxmMenuBar.Bottom - 1, Width - 1, Height - lxmMenuBar.Bottom);
            using (GraphicsPath path = DrawHelper.RoundRectangle(rectangle, 5, Corners.NorthWest | Corners.NorthEast | Corners.SouthWest | Corners.SouthEast))
            {
                using (SolidBrush brush = new SolidBrush(LabXpertColorTable.Instance.OperatorContentBackColor))
                {
                    e.Graphics.FillPath(brush, path);
                }
            }
            e.Graphics.EndContainer(container);
        }

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // Base processing runs first. On `WM_OPACITY` the form turns opaque and raises
            // `FrmShowing` with a null sender and null arguments.
            base.WndProc(ref m);
            if (WM_OPACITY == m.Msg)
            {
                Opacity = 100d;
                if (FrmShowing != null)
                {
                    FrmShowing(null, null);
                }
            }
        }

        #endregion

        #region Method

        private void InitIvdStateTimer()
        {
            // The timer is stopped in `UninitIvdStateTimer` when the handle is destroyed.
            ivdStateTimer = new Timer();
            ivdStateTimer.Interval = StateTimerInternal;
            ivdStateTimer.Tick += OnStateTimerTick;
            ivdStateTimer.Start();
        }

        private void InitDetectCmuTimer()
        {
            detectCmuTimer = new Timer();
            detectCmuTimer.Interval = detectInterval;
            detectCmuTimer.Tick += OnDetectCmuTimerTick;
            detectCmuTimer.Start();
        }

        private void UninitDetectCmuTimer()
        {
            // Checks for null because the detection timer exists only in operator view; calling
            // this twice only stops the timer again.
            if (detectCmuTimer != null)
            {
                detectCmuTimer.Stop();
                detectCmuTimer.Tick -= OnDetectCmuTimerTick;
            }
        }

        private void UninitIvdStateTimer()
        {
            if (ivdStateTimer != null)
            {
                ivdStateTimer.Stop();
                ivdStateTimer.Tick -= OnStateTimerTick;
            }
        }

        /// <summary>
        /// CMU出现即显示操作员客户端主界面
        /// </summary>
        private void OnDetectCmuTimerTick(object sender, EventArgs e)
        {
            // Does nothing while the form is hidden, so both the timeout and detection wait until
            // the form is visible. The int subtraction of `TickCount` values still gives the right
            // elapsed time after a wrap, since C# arithmetic is unchecked by default.
            if (Visible)
            {
                if (Environment.TickCount - detectStartCount > detectTimeOut || IsCmuShown)
                {
                    int cmuHandle = CmuMainHandle;
                    if (cmuHandle > 0)
                    {
                        NativeMethods.SendMessage(cmuHandle, WM_OPACITY, 0, 0);
                    }
                    Opacity = 100d;
                    // Stopping the timer makes the reveal and the `FrmShowing` event happen once
                    // per detection run.
                    detectCmuTimer.Stop();
                    if (FrmShowing != null)
                    {
                        FrmShowing(sender, e);
                    }
                }
            }
        }

        private void OnStateTimerTick(object sender, EventArgs e)
        {
            Quavito.Hematology.CommonTypes.AnalyzerInfo[] analyzerArray = ClientServiceOP.Instance.AnalyzerManagerService.GetAnalyzers();
            // With no analyzers the watermark is cleared and hidden, and unknown IVDs are not
            // polled on this tick.
            if (analyzerArray == null || analyzerArray.Length == 0)
            {
                waterFrm.WatermarkText = string.Empty;
                waterFrm.Hide();
                return;
            }
            string ret = string.Empty;
            foreach (Quavito.Hematology.CommonTypes.AnalyzerInfo info in analyzerArray)
            {
                //过滤虚拟info
                if (info.Channel == Quavito.Hematology.CommonTypes.AnalyzerChannelType.LisChannel) continue;
                // An online control device is reported under the fixed name "CMU". Offline devices
                // contribute no text.
                if ((info.ControlDevice != null)
                    && (info.ControlDevice.NetState == Quavito.Hematology.CommonTypes.NetState.OnLine))
                {
                    ret += GetDisMatchShowText(info.ControlDevice.VersionStatus, CmuName);
                }
                if (info.IVDs != null && info.IVDs.Count > 0)
                {
                    foreach (Quavito.Hematology.CommonTypes.IVDInfo ivdinfo in info.IVDs)
                    {
                        if ((ivdinfo != null)
                            && (ivdinfo.NetState == Quavito.Hematology.CommonTypes.NetState.OnLine))
                        {
                            // Each online IVD is labelled by its `Name`, or by its `SerialNo` when
                            // the name is empty.
                            ret += GetDisMatchShowText(ivdinfo.VersionStatus, string.IsNullOrEmpty(ivdinfo.Name)
                                ? ivdinfo.SerialNo : ivdinfo.Name);
                        }
                    }
                }
            }
            // Unregistered IVDs are joined with the localized comma into one formatted line, added
            // after the version lines.
            string[] unknownIvds = ClientServiceOP.Instance.AnalyzerManagerService.PollUnknownIvds();
            if (unknownIvds != null && unknownIvds.Length > 0)
            {
                ret += string.Format(ResManager.GetStrOrId("IDS_ERROR_NOTE_ANALYSER_NOT_REGISTER"),
                    string.Join(ResManager.GetStrOrId("IDS_COMMA"), unknownIvds));
            }
            waterFrm.WatermarkText = ret;
            // Empty text means every online device matches, so the watermark is hidden. Otherwise
            // it is shown owned by this form.
            if (string.IsNullOrEmpty(ret))
            {
                waterFrm.Hide();
            }
            else
            {
                waterFrm.Show(this);
            }
        }

        private void OnDisplaySettingsChanged(object sender, EventArgs e)
        {
            // After a change to the display settings, the form is re-pinned to the new primary
            // screen's operator bounds.
            SetFormBounds();
        }

        private void OnNewTipAdded(object sender, EventArgs e)
        {
            // The breathing effect continues until any mouse click or key event is caught by a
            // global hook, or until `OnTipCountChanged` sees both counts at zero.
            lxmHelp.StartBreath(LabXpertThemeManager.BreathInterval, LabXpertMenuItem.BreathType.Mild);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // In operator view every resize is undone by `SetFormBounds`. The same happens for
            // moves in `OnLocationChanged`.
            SetFormBounds();
        }

        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            SetFormBounds();
        }

        private void SetFormBounds()
        {
            // Only operator view is pinned. A maximized form is restored first, while a minimized
            // form is left minimized and its bounds are not changed.
            if (LabXpertThemeManager.IsOperatorView)
            {
                if (FormWindowState.Maximized == WindowState)
                {
                    WindowState = FormWindowState.Normal;
                }
                if (WindowState == FormWindowState.Normal)
                {
                    Bounds = OperatorViewBounds;
                }
            }
        }

        /// <summary>
        /// InitFlowLine
        /// </summary>
        private void InitFlowLine()
        {
            List<AnalyzerInfoItem> list = new List<AnalyzerInfoItem>();
            Quavito.Hematology.Applications.AnalyzerSummaryModel summarys = AnalyzerCfgModel.Instance.SummaryModel;
            // With no summaries the list stays empty. The combo is then cleared, has no selection,
            // and the flow-line panel is hidden.
            if (summarys != null && summarys.AnalyzerSummarys != null && summarys.AnalyzerSummarys.Count > 0)
            {
                List<Quavito.Hematology.CommonTypes.AnalyzerSummary> ss = summarys.AnalyzerSummarys;
                foreach (Quavito.Hematology.CommonTypes.AnalyzerSummary s in ss)
                {
                    list.Add(new AnalyzerInfoItem(s.Identifier, s.Name));
                }
            }
            // The handler is detached so that clearing the items and setting `SelectedIndex` do
            // not bind an analyzer partway through the refill.
            cboxFlowLine.SelectedIndexChanged -= OnSelectedIndexChanged;
            cboxFlowLine.Items.Clear();
            cboxFlowLine.Items.AddRange(list.ToArray());
            // `FindIndex` returns -1 when the enabled analyzer ID is not in the list, which leaves
            // the combo with no selection.
            cboxFlowLine.SelectedIndex = list.FindIndex(p => p.ID == AnalyzerCfgModel.Instance.EnableAnalyzerID);
            cboxFlowLine.SelectedIndexChanged += OnSelectedIndexChanged;

            // The flow-line chooser is shown only when there are at least two analyzers to pick
            // from.
            bool visible = list.Count >= 2;
            pnlFlowLine.Visible = visible;
            SetAnalyzeVisible(visible);
            // Called directly so that the final selection is bound exactly once, even when the
            // index did not change.
            OnSelectedIndexChanged(cboxFlowLine, EventArgs.Empty);
        }

        private void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            AnalyzerInfoItem info = cboxFlowLine.SelectedItem as AnalyzerInfoItem;
            // With no selection an empty ID is passed to `SetBindingAnalyzer`.
            string id = info == null ? string.Empty : info.ID;
            AnalyzerCfgModel.Instance.SetBindingAnalyzer(id);
            UpdateGuestSignature();
        }

        /// <summary>
        /// 初始化工具条菜单集合
        /// </summary>
        private List<LabXpertMenuItem> CreateToolItemList()
        {
            return new List<LabXpertMenuItem>() { lxmHelp, lxmOrder };
        }

        /// <summary>
        /// 初始化菜单项与模块面板类型集合
        /// </summary>
        private Dictionary<LabXpertMenuItem, ModulePanelTypeData> CreateItemToModuleTypeDict()
        {
            // Each key must also appear in `CreateToolItemList`. Help opens `OperatePanel` and
            // order opens `OrderPanel`.
            return new Dictionary<LabXpertMenuItem, ModulePanelTypeData>
                       {
                           {lxmHelp, new ModulePanelTypeData(typeof(OperatePanel))},
                           {lxmOrder, new ModulePanelTypeData(typeof(OrderPanel))},
                       };
        }

        /// <summary>
        /// 初始化界面风格
        /// </summary>
        private void InitStyle()
        {
            BackColor = LabXpertColorTable.Instance.OperatorBackColor;
            modulePanel.BackColor = LabXpertColorTable.Instance.OperatorBackColor;

            // Replaces the designer's fixed colors with the theme colors for checked and unchecked
            // states.
            this.lxmHelp.CheckedBackColor = LabXpertColorTable.Instance.OperatorContentBackColor;
            this.lxmHelp.UncheckedBackColor = LabXpertColorTable.Instance.OperatorBackColor;
            this.lxmHelp.CheckedForeColor = LabXpertColorTable.Instance.OperatorForeColorLight;
            this.lxmHelp.UnCheckedForeColor = LabXpertColorTable.Instance.OperatorForColorLightDark;
            this.lxmOrder.CheckedBackColor = LabXpertColorTable.Instance.OperatorContentBackColor;
            this.lxmOrder.UncheckedBackColor = LabXpertColorTable.Instance.OperatorBackColor;
            this.lxmOrder.CheckedForeColor = LabXpertColorTable.Instance.OperatorForeColorLight;
            this.lxmOrder.UnCheckedForeColor = LabXpertColorTable.Instance.OperatorForColorLightDark;
            this.lblShowAutiterView.ForeColor = LabXpertColorTable.Instance.OperatorForColorLightDark;
            lblFlowLine.ForeColor = LabXpertColorTable.Instance.OperatorForColorLightDark;
            cboxFlowLine.ForeColor = LabXpertColorTable.Instance.OperatorForeColorDark;
            this.lxmMenuBar.ForeColor = LabXpertColorTable.Instance.OperatorForeColorLight;
            this.lxmMenuBar.Font = LabXpertThemeManager.GetLanguageFont(22f, FontStyle.Regular, GraphicsUnit.Pixel);
        }

        #endregion

        #region Event

        /// <summary>
        /// OnMenuClick
        /// </summary>
        private void OnMenuClick(object sender, EventArgs e)
        {
            // Only `lxmHelp` and `lxmOrder` are wired to this handler, and both are keys of the
            // `SwitchHelper` dictionary.
            LabXpertMenuItem item = sender as LabXpertMenuItem;
            switchHelper.SetCurrentModule(item);
        }

        /// <summary>
        /// OnBtnShowAutiterView
        /// </summary>
        private void OnBtnShowAutiterView(object sender, EventArgs e)
        {
            FormCollection frms = Application.OpenForms;
            foreach (Form frm in frms)
            {
                // The first visible, undisposed `LabXpertMain` found is maximized and brought to
                // the front. A new one is created only when none matches.
                if (frm is LabXpertMain
                    && frm.Visible
                    && !frm.IsDisposed)
                {
                    frm.WindowState = FormWindowState.Maximized;
                    frm.BringToFront();
                    return;
                }
            }
            LabXpertMain main = new LabXpertMain();
            main.Show();
        }

        /// <summary>
        /// OnMenuClick
        /// </summary>
        private void OnBtnCloseClick(object sender, EventArgs e)
        {
            // The current panel can veto closing through `CanLeave`; when there is no panel, the
            // form closes directly.
            if (switchHelper.CurrentPanel != null && !switchHelper.CurrentPanel.CanLeave())
            {
                return;
            }
            Close();
        }

        /// <summary>
        /// OnCurrentPanelChanged
        /// </summary>
        private void OnCurrentPanelChanged(object sender, EventArgs e)
        {
            // The checked item gets the shared bold font. The unchecked one gets a regular font
            // newly created on each call.
            lxmHelp.Font = lxmHelp.Checked ? BoldFont : LabXpertThemeManager.GetLanguageFont(22f, FontStyle.Regular, GraphicsUnit.Pixel);
            lxmOrder.Font = lxmOrder.Checked ? BoldFont : LabXpertThemeManager.GetLanguageFont(22f, FontStyle.Regular, GraphicsUnit.Pixel);
        }

        private void OnClientServiceConnectionBreak(object sender, EventArgs e)
        {
            // Auditor view ignores lost connections.
            if (!LabXpertThemeManager.IsOperatorView)
            {
                return;
            }
            bool isInvokeRequired = false;
            bool beginInvokeSuccess = false;
            bool isHandlingConnectionBreak = false;
            try
            {
                isInvokeRequired = InvokeRequired;
                // The event may come from a non-UI thread. The call is then marshalled with
                // `BeginInvoke` and this pass returns, leaving the real work to the UI-thread
                // pass.
                if (isInvokeRequired)
                {
                    BeginInvoke(new EventHandler(OnClientServiceConnectionBreak), sender, e);
                    beginInvokeSuccess = true;
                    return;
                }
                isHandlingConnectionBreak = true;
                FormCollection frms = Application.OpenForms;
                foreach (Form frm in frms)
                {
                    // Modal forms and this form stay visible, so the message box has an owner. All
                    // other visible forms are hidden before the application exits.
                    if (frm != this
                        && !frm.Modal
                        && frm.Visible
                        && !frm.IsDisposed)
                    {
                        frm.Visible = false;
                    }
                }
                MRMessageBox.Show(this, ResManager.GetStrOrId("IDS_ERR_NOTE_DISCONNECTED"));
                Application.Exit();
            }
            finally
            {
                // Runs on both passes, so both the marshalling pass and the UI-thread pass leave a
                // log line.
                GenericLogger<TraceLogger>.RecordInfo("SimeOperateFrm.OnclientServiceConnectionBreak:finished, sender is {0}, e is {1}, isInvokeRequired is {2}, beginInvokeSuccess is {3}, isHandlingConnectionBreak is {4}.",
                    sender, e, isInvokeRequired, beginInvokeSuccess, isHandlingConnectionBreak);
                if (!isInvokeRequired)
                {
                    isHandlingConnectionBreak = false;
                }
            }
        }

        private void SetupHook()
        {
            // Each hook is created only while its field is null, so repeated handle creation does
            // not stack hooks.
            if (mouseHook == null)
            {
                mouseHook = new GlobalHook(GlobalHook.HookTypes.Mouse);
                mouseHook.MouseClick += OnMouseHookMouseClick;
            }
            if (keyboardHook == null)
            {
                keyboardHook = new GlobalHook(GlobalHook.HookTypes.Keyboard);
                keyboardHook.KeyEvent += OnKeyboardHookKeyEvent;
            }
        }

        private void UnloadHook()
        {
            // Fields are set to null after disposal, so a second call from `OnHandleDestroyed` or
            // `Dispose` does nothing.
            if (mouseHook != null)
            {
                mouseHook.MouseClick -= OnMouseHookMouseClick;
                mouseHook.Unhook();
                mouseHook.Dispose();
                mouseHook = null;
            }
            if (keyboardHook != null)
            {
                keyboardHook.KeyEvent -= OnKeyboardHookKeyEvent;
                keyboardHook.Unhook();
                keyboardHook.Dispose();
                keyboardHook = null;
            }
        }

        private void OnMouseHookMouseClick(object sender, MouseEventArgs e)
        {
            lxmHelp.StopBreath();
        }

        private void OnKeyboardHookKeyEvent(object sender, KeyEventArgs e)
        {
            lxmHelp.StopBreath();
        }

        private void OnTipCountChanged(object sender, EventArgs e)
        {
            int todayPromptCount = PromptInfoViewModel.Instance.TodayPromptCount;
            int flowLineInvalidCount = InvalidSampleViewModel.Instance.FlowLineInvalidCount;
            // The breathing effect stops only when the sum of today's prompts and the flow-line
            // invalid samples is zero or less.
            if (todayPromptCount + flowLineInvalidCount <= 0)
            {
                lxmHelp.StopBreath();
            }
        }

        private void OnAlternateAnalyzersChanged(object sender, EventArgs e)
        {
            InitFlowLine();
        }

        private string GetDisMatchShowText(Quavito.Hematology.CommonTypes.VersionStatus status, string name)
        {
            // `Equal`, `None` and unknown statuses add nothing. `Low` formats the name twice and
            // `High` once, and each message ends with "\n" so several devices stack as lines.
            switch (status)
            {
                case Quavito.Hematology.CommonTypes.VersionStatus.Equal:
                case Quavito.Hematology.CommonTypes.VersionStatus.None:
                    return string.Empty;
                case Quavito.Hematology.CommonTypes.VersionStatus.Low:
                    return string.Format(ResManager.GetString("IDS_NOTE_UPDATE_IVD_VER_MISMATCH"), name, name) + "\n";
                case Quavito.Hematology.CommonTypes.VersionStatus.High:
                    return string.Format(ResManager.GetString("IDS_NOTE_UPDATE_LABXPERT_VER_MISMATCH"), name) + "\n";
                default: 
                    return string.Empty;
            }
        }

        private void UpdateGuestSignature()
        {
            // Only operator view keeps a guest signature.
            if (LabXpertThemeManager.IsOperatorView)
            {
                bool updateViewCfgRes = false;
                Quavito.Hematology.CommonTypes.UserInfo guest = null;
                LabXpertServices.UserReturnType ret = default(LabXpertServices.UserReturnType);
                string newSignature = string.Empty;
                AnalyzerInfoItem item = null;
                try
                {
                    guest = ClientServiceOP.Instance.UserService.GetGuest();
                    // Returns when the service gives no user or the user is not a guest. The
                    // finally block still runs.
                    if (guest == null
                        || !guest.Guest)
                    {
                        return;
                    }
                    item = cboxFlowLine.SelectedItem as AnalyzerInfoItem;
                    // The signature is the selected flow line's text, or a localized default when
                    // nothing is selected.
                    newSignature = item == null ? ResManager.GetStrOrId("IDS_OPERATOR_NAME_IN_LOG") : item.ToString();

                    ClientViewConfig operatorConfig = ConfigProvider.ReadConfig<ClientViewConfig>();
                    updateViewCfgRes = true;
                    // The view config is written only when its stored signature differs from the
                    // new one.
                    if (operatorConfig.Signature != newSignature)
                    {
                        operatorConfig.Signature = newSignature;
                        updateViewCfgRes = operatorConfig.UpdateConfig(false);
                    }

                    ret = LabXpertServices.UserReturnType.Succeed;
                    // The guest is updated only when its signature changed. After a successful
                    // update, the login info is refreshed in the service and in every open
                    // `LabXpertMain`.
                    if (guest.Signature != newSignature)
                    {
                        guest.Signature = newSignature;
                        ret = ClientServiceOP.Instance.UserService.UpdateGuest(guest);
                        if (LabXpertServices.UserReturnType.Succeed == ret)
                        {
                            ClientServiceOP.Instance.UserLoginService.RefreshCurrentLoginUserInfo();
                            RefreshCurrentLoginUserInfo();
                        }
                    }
                }
                finally
                {
                    // Logs only when the config write failed, the guest update did not succeed, or
                    // no user was returned.
                    GenericLogger<TraceLogger>.RecordInfoIf(!updateViewCfgRes || LabXpertServices.UserReturnType.Succeed != ret || null == guest,
                        "SimpleOperateFrm.UpdateGuestSignature failed, info is {0}, signature is {1}, updateViewCfgRes is {2}, user is {3}, ret is {4}.",
                        item, newSignature, updateViewCfgRes, guest, ret);
                }
            }
        }

        private void RefreshCurrentLoginUserInfo()
        {
            FormCollection frms = Application.OpenForms;
            if (frms != null)
            {
                // Walks the open forms by index and reloads user info in each `LabXpertMain`.
                for (int i = 0; i < frms.Count; i++)
                {
                    Form subject = frms[i];
                    if (subject is LabXpertMain)
                    {
                        ((LabXpertMain)subject).LoadUserinfo();
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// 根据流水线下拉框的显示进行布局
        /// </summary>
        /// <param name="visible">流水线是否可见</param>
        private void SetAnalyzeVisible(bool visible)
        {
            // Example: a panel at 446 with width 423 puts the button at 889. When the panel is
            // hidden, the button uses the fixed x of 700 instead.
            if (visible)
            {
                this.btnShowAutiterView.Left = this.pnlFlowLine.Left + this.pnlFlowLine.Width + 20;
            }
            else
            {
                this.btnShowAutiterView.Left = 700;
            }
            // The label always sits 10 px to the right of the button's right edge.
            this.lblShowAutiterView.Left = this.btnShowAutiterView.Left + this.btnShowAutiterView.Width + 10;
        }

        protected override void Dispose(bool disposing)
        {
            // Detaching stops the `ClientServiceOP` singleton from calling this form after
            // disposal. `UnloadHook` runs here too in case the handle was never destroyed.
            ClientServiceOP.Instance.ConnectionBreak -= OnClientServiceConnectionBreak;
            UnloadHook();
            BoldFont.Dispose();
            BoldFont = null;
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
