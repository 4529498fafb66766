/*
 * Hosts the main window: a caption bar, a content panel that shows one module at a time (the
 * next-sample editor or the settings view), and a tip strip painted into the bottom padding of the
 * background panel. A separate topmost next-sample form is kept docked above the window, and
 * either window moving repositions the other. The form attaches to the shared app when shown:
 * view-model, reporter and hot-key events update three tip strings, and each change invalidates
 * the background so the Paint handler redraws them. The isSwitchingView flag stops show-mode
 * changes raised during a switch or the exit dialog from being handled again. Closing asks for
 * confirmation, lets the current module refuse, and pumps messages while the app shuts down on a
 * worker thread, then disposes both modules.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Quavito.Hematology.Logger;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.HostClient
{
    /// <summary>
    /// title view, and content view
    /// </summary>
    public partial class MainFormView : MRFormFoundation
    {
        /// <summary>
        /// Used to measure and draw the tip strings in OnBackgroundPaint. It is independent of the
        /// form Font, which LoadCtrlsText replaces with the theme's menu font.
        /// </summary>
        private readonly Font TipFont = new Font("微软雅黑", 11);
        private NextSampleEditor nextSampleEditor = new NextSampleEditor();
        private SystemMainSetting normalSeting = new SystemMainSetting();
        private NextSampleForm nextsampleView = new NextSampleForm();
        private ModuleTitlePanel currentPanel;
        /// <summary>
        /// Slot 0 holds the hot key 1 tip, slot 1 the hot key 2 tip and slot 2 the operate tip.
        /// Slots stay null until their setter first runs.
        /// </summary>
        private string[] mainTips = new string[3];
        /// <summary>
        /// When true, the Paint handler fills an orange shape behind the operate tip to mark it as
        /// a fault message.
        /// </summary>
        private bool isErrorOperateTips;
        /// <summary>
        /// Set while the exit dialog is open or a show-mode switch is running, so
        /// OnMinShowModelChanged ignores model events raised during that time.
        /// </summary>
        private bool isSwitchingView;
        /// <summary>
        /// Once set, any further close request is cancelled. DoEvents in the shutdown wait loop can
        /// deliver such a request.
        /// </summary>
        private bool isClosing;
        /// <summary>
        /// Widest hot-key tip measured so far, in pixels. Painting only lets it grow;
        /// OnHotKey1Registed sets it back to 1 so the left tip column can shrink again.
        /// </summary>
        private float maxHotKeyWidth = 10f;

        public MainFormView()
        {
            InitializeComponent();
            this.MaximizeBox = false;
            // Because the next-sample form is topmost, its LocationChanged handler drags the main
            // form along with it.
            nextsampleView.TopMost = true;
            nextsampleView.LocationChanged += OnNextSampleView_LocationChanged;
            nextSampleEditor.Dock = DockStyle.Fill;
            normalSeting.Dock = DockStyle.Fill;
            normalSeting.ViewReqireExit += OnExitSeting_ViewReqireExit;
            // Starts on the editor; ShowModel adds it to mrPanel and enters it.
            ShowModel(nextSampleEditor);
        }

        /// <summary>
        /// 用于显示Title内容
        /// </summary>
        public string Title
        {
            get { return lblTitle.Text; }
            set
            {
                // Sets both the caption label and the window text, so the taskbar shows the same
                // title.
                lblTitle.Text = value;
                this.Text = value;
            }
        }

        /// <summary>
        /// use for sample compoment
        /// </summary>
        public bool BtnCloseVisible
        {
            get { return btnClose.Visible; }
            set { btnClose.Visible = value; }
        }

        /// <summary>
        /// Gets or sets the tips for hot key 1
        /// </summary>
        protected string HotKeyTips1
        {
            get { return mainTips[0]; }
            set
            {
                // Null is treated as empty, so switching between null and empty causes no repaint;
                // the background is invalidated only when the visible text changes.
                string newValue = string.IsNullOrEmpty(value) ? string.Empty : value;
                if (newValue != mainTips[0])
                {
                    mainTips[0] = newValue;
                    DrawBackground();
                }
            }
        }

        /// <summary>
        /// Gets or sets the tips for hot key 2
        /// </summary>
        protected string HotKeyTips2
        {
            get { return mainTips[1]; }
            set
            {
                string newValue = string.IsNullOrEmpty(value) ? string.Empty : value;
                if (newValue != mainTips[1])
                {
                    mainTips[1] = newValue;
                    DrawBackground();
                }
            }
        }

        /// <summary>
        /// Gets or sets the operate tips, which to tell user now host what to do
        /// </summary>
        protected string OperateTips
        {
            get { return mainTips[2]; }
            set
            {
                string newValue = string.IsNullOrEmpty(value) ? string.Empty : value;
                if (newValue != mainTips[2])
                {
                    mainTips[2] = newValue;
                    DrawBackground();
                }
            }
        }

        /// <summary>
        /// Load English or internatational text
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            GenericLogger<TraceLogger>.RecordInfo("LoadCtrlsText");
            // In the designer, returns before touching the theme, the resources or the child
            // modules.
            if (DesignerHelper.IsDesignTime)
            {
                return;
            }

            Font newFont = ThemeManager.Instance.MenuFont;
            // Only the family and size are copied from the menu font, so the form font is always
            // regular style.
            this.Font = new Font(newFont.FontFamily, newFont.Size);
            nextSampleEditor.LoadCtrlsText();
            normalSeting.LoadCtrlsText();
            btnSeting.ToolTip = ResManager.GetStrOrId("IDS_MENU_SET");
            UpdateTitle();
            UpdateHotKeyTips();
            // Font and text changes can change sizes, so the next-sample form is positioned above
            // the main form again.
            MoveNextSampleForm();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            GenericLogger<TraceLogger>.RecordInfo("OnShown begin");
            this.AttachApp();
            // Showing it with this form as owner keeps it above the main form and ties it to the
            // owner's lifetime.
            nextsampleView.Show(this);
            Focus();
            GenericLogger<TraceLogger>.RecordInfo("OnShown end");
        }



        /// <summary>
        /// Raise the <see cref="Form.FormClosing"/> event.
        /// </summary> 
        /// <param name="e">A <see cref="FormClosingEventArgs"/> that contains the event data.</param> 
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            // Another handler has already cancelled the close, so the form skips the dialog and
            // all shutdown work.
            if (e.Cancel)
            {
                return;
            }

            if (isClosing)
            {
                e.Cancel = true;
                return;
            }

            try
            {
                // Model show-mode events raised while the confirmation dialog is open are ignored
                // until the finally block clears this flag.
                isSwitchingView = true;
                DialogResult result = MsgTipsHelp.Instance.ShowMessage(this, "IDS_EXIT_CONFIRM", "IDS_SET_NOTE", MessageBoxButtons.OKCancel);
                if (DialogResult.OK != result)
                {
                    e.Cancel = true;
                    return;
                }

                // Any of these vetoes cancels the close. An early return skips CloseAllModule and
                // base.OnFormClosing, but the finally block still runs.
                if (!IsAllowLogOff())
                {
                    e.Cancel = true;
                    return;
                }

                if (!this.Validate())
                {
                    e.Cancel = true;
                    return;
                }

                if (currentPanel != null)
                {
                    currentPanel.LeaveModule();
                }

                // After this point the close is committed: input is disabled and the saving tip is
                // shown, so nothing can start new work during shutdown.
                isClosing = true;
                btnSeting.Enabled = false;
                btnMin.Enabled = false;
                btnClose.Enabled = false;
                mrPanel.Enabled = false;
                isErrorOperateTips = false;
                OperateTips = ResManager.GetStrOrId("IDS_COMM_EXITING_SAVETIPS");
                // Refresh paints at once, so the exiting tip is visible before the blocking wait
                // below.
                this.Refresh();
                nextsampleView.DetachApp();
                nextsampleView.Close();
                nextsampleView.Dispose();
                MethodHandle mh = () =>
                {
                    NextSampleApp.Intstance.Unint();
                    
                };
                // Uninit runs on a thread-pool thread. The loop wakes every 500 ms and pumps
                // messages so the window keeps painting until Uninit returns.
                IAsyncResult ar = mh.BeginInvoke(null, null);
                while (!ar.AsyncWaitHandle.WaitOne(500))
                {
                    Application.DoEvents();
                }
               
            }
            finally
            {
                isSwitchingView = false;
            }

            // Reached only when every check passed. Modules are disposed before the base method
            // raises FormClosing.
            CloseAllModule();
            base.OnFormClosing(e);
        }

        protected override void OnAttachApp()
        {
            base.OnAttachApp();
            nextSampleEditor.AttachApp();
            normalSeting.AttachApp();
            RegisteEvents();
            // Sets the orange fault highlight to match whether a fault was already reported at
            // attach time.
            isErrorOperateTips = !string.IsNullOrEmpty(NextSampleApp.Intstance.ViewModel.FaultTips);
            OperateTips = NextSampleApp.Intstance.ViewModel.FaultTips;
            UpdateTitle();
        }

        protected override void OnDetachApp()
        {
            base.OnDetachApp();
            // Events are removed before the modules detach, so model events no longer reach
            // modules that are being detached.
            UnregisteEvents();
            nextSampleEditor.DetachApp();
            normalSeting.DetachApp();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // The window never stays minimized or maximized. Minimizing switches the app into mini
            // show mode instead, and either state is reset to Normal.
            if (this.WindowState != FormWindowState.Normal)
            {
                if (this.WindowState == FormWindowState.Minimized)
                {
                    NextSampleApp.Intstance.ChangeShowModel(true);
                }

                this.WindowState = FormWindowState.Normal;
            }

            // The tip strip geometry depends on the background panel size, so every resize
            // repaints it.
            DrawBackground();
            base.OnSizeChanged(e);
        }

        protected override void OnActivated(EventArgs e)
        {
            // Activating the main window while the next-sample form is in mini mode asks the app
            // to leave mini mode.
            if (nextsampleView.IsMiniShow)
            {
                NextSampleApp.Intstance.ChangeShowModel(false);
            }

            base.OnActivated(e);
        }

        private bool IsAllowLogOff()
        {
            // The host being busy blocks closing outright and shows a tip at the mouse position.
            if (NextSampleApp.Intstance.IsWorking)
            {
                MsgTipsHelp.Instance.ShowTipsAtCursor("IDS_WKC_NOTICE_HOST_RUNNING");
                return false;
            }

            // A disposed module is skipped; a live one may refuse to be left.
            if (currentPanel != null && !currentPanel.IsDisposed)
            {
                if (!currentPanel.CanLeave())
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// close all module
        /// </summary>
        private void CloseAllModule()
        {
            // Detaching first unhooks the model events before the modules are disposed. Setting
            // Parent to null takes each module out of whichever container holds it.
            DetachApp();
            this.Controls.Remove(normalSeting);
            normalSeting.Parent = null;
            normalSeting.Dispose();
            this.Controls.Remove(nextSampleEditor);
            nextSampleEditor.Parent = null;
            nextSampleEditor.Dispose();
        }

        /// <summary>
        /// 注册事件到模型上
        /// </summary>
        private void RegisteEvents()
        {
            // Removing the handlers first means repeated attaches never subscribe twice; removing
            // a handler that is not subscribed has no effect in C#.
            UnregisteEvents();
            IHostViewModel model = NextSampleApp.Intstance.ViewModel;
            model.FaultTipsChanged += OnModel_FaultTipsChanged;
            model.CanAppUsedChanged += OnCanAppUsedChanged;
            model.HostInfoChanged += OnHostInfoChanged;
            model.MinShowModelChanged += OnMinShowModelChanged;
            NextSampleApp.Intstance.Reporter.WorkPrepare += OnReporter_WorkPrepare;
            NextSampleApp.Intstance.Reporter.WorkBegin += OnReporter_WorkBegin;
            NextSampleApp.Intstance.Reporter.WorkEnd += OnReporter_WorkEnd;
            HotKeyManager.Instance.HotKeyRegisted += OnHotKey1Registed;
        }

        private void UnregisteEvents()
        {
            IHostViewModel model = NextSampleApp.Intstance.ViewModel;
            model.FaultTipsChanged -= OnModel_FaultTipsChanged;
            model.CanAppUsedChanged -= OnCanAppUsedChanged;
            model.HostInfoChanged -= OnHostInfoChanged;
            model.MinShowModelChanged -= OnMinShowModelChanged;
            NextSampleApp.Intstance.Reporter.WorkPrepare -= OnReporter_WorkPrepare;
            NextSampleApp.Intstance.Reporter.WorkBegin -= OnReporter_WorkBegin;
            NextSampleApp.Intstance.Reporter.WorkEnd -= OnReporter_WorkEnd;
            HotKeyManager.Instance.HotKeyRegisted -= OnHotKey1Registed;
        }

        /// <summary>
        /// 移动用户输入窗体，跟随主窗体
        /// </summary>
        private void MoveNextSampleForm()
        {
            Point newLocation = this.Location;
            // Centers the next-sample form horizontally and places it so it overlaps the main form
            // by 6 px. Example: main width 380 and next-sample width 300 give an X offset of 40.
            // MoveMainForm applies the exact inverse, so the LocationChanged round trip computes
            // the same main position.
            newLocation.X += (this.Width - nextsampleView.Width) / 2;
            newLocation.Y -= (nextsampleView.Height - 6);
            nextsampleView.Location = newLocation;
        }

        /// <summary>
        /// 移动主窗体，跟随用户输入窗体
        /// </summary>
        private void MoveMainForm()
        {
            Point newLocation = nextsampleView.Location;
            newLocation.X -= (this.Width - nextsampleView.Width) / 2;
            newLocation.Y += (nextsampleView.Height - 6);
            this.Location = newLocation;
        }

        /// <summary>
        /// 显示标题文本
        /// </summary>
        private void UpdateTitle()
        {
            IHostViewModel model = NextSampleApp.Intstance.ViewModel;
            // The base title is the host show name while the app is usable, otherwise a default
            // title. A module title is appended after a localized colon, or used alone when the
            // base is empty.
            string temp = model.CanAppUsed ? model.ShowName : ResManager.GetString("IDS_COMMON_DEFAULT_TITLE");
            if (currentPanel != null && !string.IsNullOrEmpty(currentPanel.TitleText))
            {
                if (string.IsNullOrEmpty(temp))
                {
                    temp = currentPanel.TitleText;
                }
                else
                {
                    string colon = ResManager.GetString("IDS_COMMON_COLON");
                    temp += colon + currentPanel.TitleText;
                }
            }

            Title = temp;
        }

        private void UpdateHotKeyTips()
        {
            // The Enter-key hint shows only while the editor is the current module; any other
            // module clears it.
            if (currentPanel != nextSampleEditor)
            {
                HotKeyTips2 = string.Empty;
                return;
            }

            HotKeyTips2 = ResManager.GetString("IDS_SET_HOTKEY_ENTERTIP");
        }

        private void ShowModel(ModuleTitlePanel module)
        {
            // Choosing the module that is already current only refocuses it, without leave or
            // enter calls.
            if (currentPanel == module)
            {
                currentPanel.ActiveFocus();
                return;
            }

            if (currentPanel != null)
            {
                // The old module is hidden and left before the new one enters. It stays in
                // mrPanel, so showing it later makes it visible and brings it to the front.
                currentPanel.Visible = false;
                currentPanel.LeaveModule();
                currentPanel = null;
            }

            if (module != null)
            {
                module.Visible = true;
                mrPanel.Controls.Add(module);
                currentPanel = module;
                module.BringToFront();
                currentPanel.EnterModule();
            }

            // Title and hot-key tips depend on currentPanel, so they are refreshed after every
            // switch, including a switch to null.
            UpdateTitle();
            UpdateHotKeyTips();
        }

        private void DrawBackground()
        {
            // Tip setters can run after disposal, so the guard skips it then. Invalidate only
            // queues a Paint of the background panel.
            if (mrPanleBack != null && !mrPanleBack.IsDisposed)
            {
                mrPanleBack.Invalidate();
            }
        }

        private void OnNextSampleView_LocationChanged(object sender, EventArgs e)
        {
            MoveMainForm();
        }

        private void OnCaptionBar_MouseDown(object sender, MouseEventArgs e)
        {
            // The caption drag moves the window natively only when the next-sample form is gone or
            // has no handle; otherwise the main form follows that form instead.
            if (nextsampleView.IsDisposed || !nextsampleView.IsHandleCreated)
            {
                WindowsNativeMethods.MoveWindow(this.Handle);
            }
        }

        private void OnBackgroundPaint(object sender, PaintEventArgs e)
        {
            int radius = 10;
            // With the designer's 380x512 panel and bottom padding of 55, circleRect spans X 3 to
            // 377, top is 509 and bottom is 460, and line starts at 190.
            Rectangle circleRect = new Rectangle(new Point(0, 0), mrPanleBack.Size);
            circleRect.Inflate(-3, 0);
            int top = circleRect.Bottom - 3;
            int bottom = circleRect.Bottom - mrPanleBack.Padding.Bottom + 3;
            int line = circleRect.X + circleRect.Width / 2;
            // The container saves the graphics state, so EndContainer undoes the text rendering
            // hint changed below.
            GraphicsContainer state = e.Graphics.BeginContainer();
            SizeF size1 = e.Graphics.MeasureString(HotKeyTips1, TipFont);
            SizeF size2 = e.Graphics.MeasureString(HotKeyTips2, TipFont);
            // The cast truncates, and the width can only grow until a new hot key resets it.
            maxHotKeyWidth = (int)Math.Max(maxHotKeyWidth, size1.Width);
            maxHotKeyWidth = (int)Math.Max(maxHotKeyWidth, size2.Width);
            // The split line between the tip columns is the smaller of the panel center and the
            // widest hot-key tip plus 20.5. Example: a width of 100 gives 120, so line becomes
            // 120. It is never less than 60.
            line = Math.Min(line, (int)(maxHotKeyWidth + radius
                + 10.5));
            line = line < 60 ? 60 : line;
            using (GraphicsPath path = new GraphicsPath())
            {
                // The outline covers the area above bottom and a tab below it running from line to
                // the right edge. It is filled in the content panel's color, so the operate tip
                // appears inside an extension of the content area.
                path.AddArc(circleRect.Right - radius, top - radius, radius, radius, 0, 90);
                path.AddArc(line, top - radius, radius, radius, 90, 90);
                path.AddArc(line - radius * 3, bottom, radius, radius, 0, -90);
                path.AddArc(circleRect.X, bottom - radius, radius, radius, 90, 90);
                path.AddLine(circleRect.X, circleRect.Y, circleRect.Right, circleRect.Y);
                path.CloseFigure();
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(57, 94, 133)))
                {
                    e.Graphics.FillPath(brush, path);
                    if (isErrorOperateTips)
                    {
                        // The fault overlay reuses the path, drawn inside the tab and inset by 3
                        // px, and is filled orange.
                        path.Reset();
                        path.AddArc(circleRect.Right - radius - 3, top - radius - 3, radius, radius, 0, 90);
                        path.AddArc(line + 3, top - radius - 3, radius, radius, 90, 90);
                        path.AddArc(line + 4 - radius * 2, bottom, radius / 2, radius / 2, 135, 135);
                        path.AddArc(circleRect.Right - radius - 3, bottom, radius, radius, 270, 90);
                        path.CloseFigure();
                        brush.Color = Color.FromArgb(255, 145, 64);
                        e.Graphics.FillPath(brush, path);
                    }
                }
            }

            e.Graphics.TextRenderingHint =
                System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            using (SolidBrush brush = new SolidBrush(Color.White))
            {
                // Hot key 2 goes on the first 20 px row and hot key 1 on the second, both clipped
                // to the left column of width line.
                e.Graphics.DrawString(HotKeyTips2, TipFont, brush, new Rectangle(circleRect.X, bottom + 3, line, 20));
                e.Graphics.DrawString(HotKeyTips1, TipFont, brush, new Rectangle(circleRect.X, bottom + 3 + 20, line, 20));
                using (StringFormat sf = new StringFormat())
                {
                    sf.Trimming = StringTrimming.EllipsisCharacter;
                    // The operate tip gets a two-row box to the right of line and is cut off with
                    // an ellipsis when too long.
                    Rectangle rect = new Rectangle(line + 1, bottom + 3, circleRect.Width - line, 40);
                    e.Graphics.DrawString(OperateTips, TipFont, brush, rect, sf);
                }
            }
            e.Graphics.EndContainer(state);

        }

        private void OnBtnMouseHover(object sender, EventArgs e)
        {
            MPCommonMenuItem mnubtn = sender as MPCommonMenuItem;
            if (mnubtn != null)
            {
                // Shows the button's own ToolTip text. The settings button's text is loaded in
                // LoadCtrlsText.
                MsgTipsHelp.Instance.ShowTips(mnubtn, mnubtn.ToolTip);
            }
        }

        private void OnHotKey1Registed(object sender, SingleEventArgs<string> e)
        {
            // The width is reset so the new tip is measured from scratch. The resource string is a
            // format that takes the hot key text, and an empty hot key clears the tip.
            maxHotKeyWidth = 1f;
            string tmp = ResManager.GetStrOrId("IDS_SET_HOTKEY_SHOWTIP");
            HotKeyTips1 = string.IsNullOrEmpty(e.ArgValue)
                ? string.Empty : string.Format(tmp, e.ArgValue);
        }

        private void OnMinShowModelChanged(object sender, EventArgs e)
        {
            // Ignores the event if it was raised by a switch already in progress, including the
            // one started below.
            if (isSwitchingView)
            {
                return;
            }

            try
            {
                isSwitchingView = true;
                if (NextSampleApp.Intstance.ViewModel.IsMinShowModel)
                {
                    // Mini mode hides the main window with zero opacity rather than closing or
                    // minimizing it, and moves focus to the next-sample form.
                    this.Opacity = 0;
                    nextsampleView.IsMiniShow = true;
                    nextsampleView.Focus();
                }
                else
                {
                    this.WindowState = FormWindowState.Normal;
                    nextsampleView.IsMiniShow = false;
                    // Leaving mini mode puts the main window back under the next-sample form
                    // before it becomes visible and active.
                    MoveMainForm();
                    this.Opacity = 1;
                    this.Activate();
                    // Returns to the editor unless another module is current and refuses to be
                    // left. If the editor is already current, ShowModel only refocuses it.
                    if (!(currentPanel == nextSampleEditor || currentPanel.CanLeave()))
                    {
                        return;
                    }

                    ShowModel(nextSampleEditor);
                }
            }
            finally
            {
                isSwitchingView = false;
            }
        }

        private void OnbtnCloseClick(object sender, EventArgs e)
        {
            this.Close();
        }

        private void OnbtnMin_Click(object sender, EventArgs e)
        {
            // Does not minimize the window; the app switches to mini mode, and the change comes
            // back through OnMinShowModelChanged.
            NextSampleApp.Intstance.ChangeShowModel(true);
        }

        private void OnbtnSeting_Click(object sender, EventArgs e)
        {
            ShowModel(normalSeting);
        }

        /// <summary>
        /// 退出设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnExitSeting_ViewReqireExit(object sender, EventArgs e)
        {
            ShowModel(nextSampleEditor);
        }

        private void OnCanAppUsedChanged(object sender, EventArgs e)
        {
            UpdateTitle();
        }

        private void OnHostInfoChanged(object sender, EventArgs e)
        {
            UpdateTitle();
        }

        private void OnReporter_WorkPrepare(object sender, PrepareWorkEventArgs e)
        {

        }

        private void OnReporter_WorkBegin(object sender, BeginWorkEventArgs e)
        {
            // Only progress of changing the next sample number is shown in the operate tip.
            if (e.ProgressID != ProgressIDType.ChangingNextSampleNo)
            {
                return;
            }

            IHostViewModel model = NextSampleApp.Intstance.ViewModel;
            // A pending fault message takes priority over the progress caption.
            OperateTips = string.IsNullOrEmpty(model.FaultTips)
                ? e.Caption : model.FaultTips;
        }

        private void OnReporter_WorkEnd(object sender, WorkEndEventArgs e)
        {
            if (e.ProgressID != ProgressIDType.ChangingNextSampleNo)
            {
                return;
            }

            IHostViewModel model = NextSampleApp.Intstance.ViewModel;
            // Clears the tip when the work ends unless a fault message is pending.
            OperateTips = string.IsNullOrEmpty(model.FaultTips)
                ? string.Empty : model.FaultTips;
        }

        private void OnModel_FaultTipsChanged(object sender, EventArgs e)
        {
            IHostViewModel model = NextSampleApp.Intstance.ViewModel;
            if (!string.IsNullOrEmpty(model.FaultTips))
            {
                // A fault turns on the orange highlight. Clearing it falls back to the caption of
                // any next-sample-number work still running, or to empty.
                isErrorOperateTips = true;
                OperateTips = model.FaultTips;
            }
            else
            {
                isErrorOperateTips = false;
                ProgressData newProgress = NextSampleApp.Intstance.Reporter.GetCurrentWorkData(ProgressIDType.ChangingNextSampleNo);
                OperateTips = newProgress != null ? newProgress.Caption : string.Empty;
            }
        }
    }
}
