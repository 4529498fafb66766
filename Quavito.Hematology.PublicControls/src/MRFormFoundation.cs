/*
 * Turns a WinForms form into a borderless, theme-drawn window that draws its own title bar,
 * caption buttons, rounded outline and shadow from images, fonts and sizes supplied by
 * ThemeManager. CreateParams strips the native caption and sizing frame, and WndProc then restores
 * dragging and resizing by answering hit tests itself. It also swaps the maximize and restore
 * images and clears the non-client area for the shadow. Paint overrides draw a nine-part
 * background and the caption text, while OnInvalidated clips the window to a rounded Region. Theme
 * events are subscribed only while a window handle exists, and derived forms hook in through
 * LoadCtrlsText, OnAttachApp and OnDetachApp.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Resources;
using System.Windows.Forms;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.PublicControls
{
    public class MRFormFoundation : Form, ILocalizable, IAppViewBinding
    {
        /// <summary>
        /// Width in pixels of the edge band, measured from each side of the form, that OnNCHitTest
        /// reports as a resize border.
        /// </summary>
        private const int BorderSize = 8;
        /// <summary>
        /// Image-table keys for the nine pieces that Draw9Combination stitches into the background:
        /// three for the title bar row and six for the content area.
        /// </summary>
        private const string StrBoxTitleBar1 = "BoxTitleBar1";
        private const string StrBoxTitleBar2 = "BoxTitleBar2";
        private const string StrBoxTitleBar3 = "BoxTitleBar3";
        private const string StrContentBox4 = "ContentBox4";
        private const string StrContentBox5 = "ContentBox5";
        private const string StrContentBox6 = "ContentBox6";
        private const string StrContentBox7 = "ContentBox7";
        private const string StrContentBox8 = "ContentBox8";
        private const string StrContentBox9 = "ContentBox9";

        /// <summary>
        /// Image-table keys for each button state; InitCaptionBtns and SetMaxResotreBtnImg load
        /// them into the Normal, Float, Focus, Press and Disable images.
        /// </summary>
        private const string StrCloseAvaiable = "CloseAvailable";
        private const string StrCloseFloat = "CloseFloat";
        private const string StrCloseFocus = "CloseFocus";
        private const string StrCloseInvalid = "CloseInvalid";
        private const string StrClosePress = "ClosePress";

        private const string StrMinimumAvailable = "MinimumAvailable";
        private const string StrMinimumFloat = "MinimumFloat";
        private const string StrMinimumFocus = "MinimumFocus";
        private const string StrMinimumInvalid = "MinimumInvalid";
        private const string StrMinimumPress = "MinimumPress";

        private const string StrMaximizeAvailable = "MaximizeAvailable";
        private const string StrMaximizeFloat = "MaximizeFloat";
        private const string StrMaximizeFocus = "MaximizeFocus";
        private const string StrMaximizeInvalid = "MaximizeInvalid";
        private const string StrMaximizePress = "MaximizePress";

        private const string StrRestoreAvailable = "RestoreDownAvailable";
        private const string StrRestoreFloat = "RestoreDownFloat";
        private const string StrRestoreFocus = "RestoreDownFocus";
        private const string StrRestoreInvalid = "RestoreDownInvalid";
        private const string StrRestorePress = "RestoreDownPress";

        private System.ComponentModel.IContainer components = null;
        private MRBackImgButton closeBtn;
        private MRBackImgButton minBtn;
        private MRBackImgButton maxRestoreBtn;

        /// <summary>
        /// Set each time CreateParams is read; WM_NCPAINT later reads it to choose the
        /// desktop-composition shadow over the class drop shadow.
        /// </summary>
        private bool areoEnabled = false;
        /// <summary>
        /// Theme metrics read once per instance, when the field initializers run; a later theme
        /// change does not refresh them. shadowFlag turns the shadow on only when it equals 1, and
        /// roundRadius rounds the corners only when it is above zero.
        /// </summary>
        private int captionHeight = ThemeManager.Instance.ImageTable.GetSize("FormCaptionHeight");
        private int captionLeft = ThemeManager.Instance.ImageTable.GetSize("FormCaptionLeft");
        private int shadowFlag = ThemeManager.Instance.ImageTable.GetSize("FormShadowEnabled");
        private int roundRadius = ThemeManager.Instance.ImageTable.GetSize("FormRoundRadius");
        private int btnTop = ThemeManager.Instance.ImageTable.GetSize("FormBtnTop");
        private int btnRight = ThemeManager.Instance.ImageTable.GetSize("FormBtnRight");
        /// <summary>
        /// When false, the native frame is kept and all custom painting, hit testing and caption
        /// buttons are turned off.
        /// </summary>
        private bool customSkin = true;
        private DialogResult ecsKeyDialogResult = DialogResult.None;
        /// <summary>
        /// While above zero, OnInvalidated skips rebuilding the rounded Region;
        /// RefreshSystemNCBounds raises it for the length of its own Invalidate call.
        /// </summary>
        private int formInvalidateAppCounter = 0;

        public MRFormFoundation()
        {
            // InitializeComponent must run first because it creates the three buttons that
            // InitCaptionBtns styles. Assigning Size.Empty to MinimumSize goes through the
            // override below, so the real minimum becomes 160x120.
            InitializeComponent();
            InitCaptionBtns();
            this.DoubleBuffered = true;
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.MaximizedBounds = Screen.PrimaryScreen.WorkingArea;
            this.MinimumSize = Size.Empty;
        }

        /// <summary>
        /// Dialog result set when Escape is pressed with no Ctrl or Alt held; None turns off
        /// closing on Escape.
        /// </summary>
        [DefaultValue(typeof(DialogResult), "None")]
        public DialogResult EcsKeyDialogResult
        {
            get { return ecsKeyDialogResult; }
            set { this.ecsKeyDialogResult = value; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Image BackgroundImage
        {
            get { return base.BackgroundImage; }
            set { base.BackgroundImage = value; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Boolean AutoScroll
        {
            get { return base.AutoScroll; }
            // The setter ignores the value and always writes false, so the form never scrolls.
            set { base.AutoScroll = false; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Size MinimumSize
        {
            get { return base.MinimumSize; }
            // Clamps each dimension to at least 160 by 120, one at a time. For example, a value of
            // 100x200 becomes 160x200, and Size.Empty becomes 160x120.
            set
            {
                Size tmpSize = new Size(160, 120);
                tmpSize.Width = tmpSize.Width < value.Width ? value.Width : tmpSize.Width;
                tmpSize.Height = tmpSize.Height < value.Height ? value.Height : tmpSize.Height;
                base.MinimumSize = tmpSize;
            }
        }

        /// <summary>
        /// True between AttachApp and DetachApp; both hooks run while it is true.
        /// </summary>
        public bool IsAttachApp { get; private set; }

        protected override CreateParams CreateParams
        {
            get
            {
                // Desktop composition is checked again each time the window is created, so a
                // recreated handle picks up the current state.
                this.areoEnabled = CheckAeroEnabled();
                CreateParams cp = base.CreateParams;

                if (customSkin)
                {
                    cp.Style = cp.Style & ~0x00080000; // remove  WS_SYSMENU 
                    cp.Style = cp.Style & ~0x00C00000; // remove  WS_CAPTION、WS_BOX 
                    cp.Style = cp.Style & ~0x00040000; // remove   WS_SIZEBOX

                    // Without composition, the shadow comes from the window class; with
                    // composition on, WM_NCPAINT extends the frame to draw it instead.
                    if (this.shadowFlag == 1 && !areoEnabled)
                    {
                        cp.ClassStyle = cp.ClassStyle | 0x00020000; // set CS_DROPSHADOW   
                    }
                }

                return cp;
            }
        }

        private static bool CheckAeroEnabled()
        {
            // DWM composition exists only from major OS version 6 on, so older systems report
            // false without calling into the native method.
            if (Environment.OSVersion.Version.Major >= 6)
            {
                int enabled = 0;
                NativeMethods.DwmIsCompositionEnabled(ref enabled);
                return (enabled == 1) ? true : false;
            }
            return false;
        }

        protected bool CustomSkin
        {
            get { return this.customSkin; }
            set { this.customSkin = value; }
        }

        /// <summary>
        /// Resizing from the edges is allowed only for a Normal window with a Sizable or
        /// SizableToolWindow border; a maximized or minimized form reports false.
        /// </summary>
        private bool Sizable
        {
            get
            {
                if (FormWindowState.Normal == this.WindowState)
                {
                    if (FormBorderStyle.Sizable == this.FormBorderStyle
                        || FormBorderStyle.SizableToolWindow == this.FormBorderStyle)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        private Rectangle DrawRect
        {
            get { return new Rectangle(0, 0, this.Width, this.Height); }
        }

        private Rectangle CaptionRect
        {
            get { return new Rectangle(0, 0, this.Width, this.captionHeight); }
        }

        private Rectangle CaptionTextRect
        {
            get
            {
                // Text begins at captionLeft and is centred vertically in the caption band by
                // splitting the leftover height evenly. For example, captionHeight 30 and a font
                // 14 high give a top of 8.
                return new Rectangle(this.captionLeft,
                                     (this.captionHeight - ThemeManager.Instance.MenuFont.Height) / 2,
                                     this.Width - 21 - 98,
                                     ThemeManager.Instance.MenuFont.Height);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Empty hook that OnLoad calls before the Load event, for derived forms to fill in
        /// localized control text.
        /// </summary>
        public virtual void LoadCtrlsText()
        {
        }

        public void AttachApp()
        {
            // The flag is set before the hook and cleared after it, so OnAttachApp and OnDetachApp
            // both see IsAttachApp as true.
            IsAttachApp = true;
            OnAttachApp();
        }

        public void DetachApp()
        {
            OnDetachApp();
            IsAttachApp = false;
        }

        protected virtual void OnAttachApp()
        {
        }

        protected virtual void OnDetachApp()
        {
        }

        /// <summary>
        /// Theme subscriptions follow the handle's lifetime, so each subscribe is matched by an
        /// unsubscribe when the handle is destroyed.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            AttachEventHandler();
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            DetachEventHandler();
        }

        protected override void OnLoad(EventArgs e)
        {
            // The font and control text are set before base.OnLoad, so Load handlers already see
            // them.
            this.Font = ThemeManager.Instance.ContentFont;
            LoadCtrlsText();
            base.OnLoad(e);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            //lets handle the caption button placement here  
            Size sizeClose = GetButtonSize(this.closeBtn);
            Size sizeMaxMin = GetButtonSize(this.maxRestoreBtn);
            Size sizeMin = GetButtonSize(this.minBtn);

            this.closeBtn.Bounds = new Rectangle(this.Width - this.btnRight - sizeClose.Width, this.btnTop, sizeClose.Width, sizeClose.Height);
            this.maxRestoreBtn.Bounds = new Rectangle(this.Width - this.btnRight + 1 - this.closeBtn.Width - sizeMaxMin.Width, this.btnTop, sizeMaxMin.Width, sizeMaxMin.Height);
            this.minBtn.Bounds = new Rectangle(this.Width - this.btnRight + 2 - sizeClose.Width - sizeMaxMin.Width - sizeMin.Width, this.btnTop, sizeMin.Width, sizeMin.Height);
        }

        private Size GetButtonSize(MRBackImgButton btn)
        {
            // A button with no normal image gets Size.Empty, so it takes up zero width in the
            // layout.
            if (btn != null && btn.NormalImg != null)
            {
                return btn.NormalImg.Size;
            }
            return Size.Empty;
        }

        protected override void OnInvalidated(InvalidateEventArgs e)
        {
            // The window is clipped to a rounded rectangle the size of the form on each
            // invalidation, unless RefreshSystemNCBounds is running or the radius is zero.
            if (this.formInvalidateAppCounter <= 0 && this.customSkin && this.roundRadius > 0)
            {
                using (GraphicsPath rectPath = DrawHelper.RoundRectangle(this.DrawRect,
                                                 this.roundRadius,
                                                 Corners.All))
                {
                    this.Region = new Region(rectPath);
                }
            }
            base.OnInvalidated(e);
        }

        protected override void OnStyleChanged(EventArgs e)
        {
            base.OnStyleChanged(e);

            // Style changes, such as new ControlBox, MaximizeBox or border settings, set the
            // caption buttons' visibility and enabled state again.
            SetCaptionBtnsState();
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);

            if (e != null && this.customSkin)
            {
                // The rectangle is grown by 2 pixels on every side, so 400x300 becomes
                // (-2,-2,404,304). The nine-part images then reach past the form's edges.
                Rectangle roundRect = this.DrawRect;
                roundRect.Inflate(2, 2);
                DrawHelper.Draw9Combination(e.Graphics,
                    StrBoxTitleBar1, StrBoxTitleBar2, StrBoxTitleBar3,
                    StrContentBox4, StrContentBox5, StrContentBox6,
                    StrContentBox7, StrContentBox8, StrContentBox9,
                    roundRect);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (this.customSkin)
                DrawCaptionText(e);
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            //屏蔽Alt+F4关闭窗体  
            if ((keyData & Keys.Alt) == Keys.Alt && (keyData & Keys.F4) == Keys.F4)
            {
                return true;
            }

            //支持弹出窗体Esc键关闭窗体  
            if ((keyData & (Keys.Control | Keys.Alt)) == Keys.None)
            {
                Keys key = keyData & Keys.KeyCode;
                if (key == Keys.Escape && ecsKeyDialogResult != DialogResult.None)
                {
                    this.DialogResult = ecsKeyDialogResult;
                    this.Close();
                    return true;
                }
            }

            return base.ProcessDialogKey(keyData);
        }

        protected override void WndProc(ref Message m)
        {
            // The custom handling runs before base.WndProc: a hit test the form answers returns
            // early, and the max/restore images are swapped before the default position change is
            // processed.
            if (this.customSkin)
            {
                switch (m.Msg)
                {
                    case NativeMethods.WM_NCHITTEST:
                        {
                            if (OnNCHitTest(ref m))
                            {
                                return;
                            }
                        }
                        break;
                    case NativeMethods.WM_WINDOWPOSCHANGED:
                        {
                            SetMaxResotreBtnImg();
                        }
                        break;
                    case NativeMethods.WM_NCPAINT:
                        {
                            // With composition on, non-client rendering is enabled and the frame
                            // is extended by one pixel on each side, which lets DWM draw its
                            // shadow around the borderless window.
                            if (this.shadowFlag == 1 && this.areoEnabled)
                            {
                                int ncHitPolicyEnabled = 2; // DWMNCHP_ENABLED  
                                NativeMethods.DwmSetWindowAttribute(this.Handle, 2, ref ncHitPolicyEnabled, 4);
                                NativeMethods.MARGINS margins = new NativeMethods.MARGINS();
                                margins.bottomHeight = 1;
                                margins.leftWidth = 1;
                                margins.rightWidth = 1;
                                margins.topHeight = 1;
                                NativeMethods.DwmExtendFrameIntoClientArea(this.Handle, ref margins);
                            }
                        }
                        break;
                }
            }

            base.WndProc(ref m);

            // Runs after the default handling on every position change, whatever customSkin is;
            // derived forms may override it.
            switch (m.Msg)
            {
                case NativeMethods.WM_WINDOWPOSCHANGED:
                    {
                        PostHandleWindowPosChanged();
                    }
                    break;
            }
        }

        protected virtual void PostHandleWindowPosChanged()
        {
            if (!this.customSkin)
            {
                return;
            }
            RefreshSystemNCBounds();
        }

        /// <summary>
        /// Redraws the form and its children without recomputing the Region, because the scope's
        /// two delegates raise and lower formInvalidateAppCounter around the Invalidate call.
        /// </summary>
        private void RefreshSystemNCBounds()
        {
            using (var invalidateScope = ObjectAccessScope<object>.Enter(new object(),
                o => this.formInvalidateAppCounter++,
                o => this.formInvalidateAppCounter--))
            {
                this.Invalidate(true);
            }
        }

        private bool OnNCHitTest(ref Message m)
        {
            // LParam holds the pointer's screen position as low and high words; taking off the
            // form's Left and Top turns it into form coordinates.
            int xy = m.LParam.ToInt32();
            Point p = new Point(NativeMethods.LOWord(xy), NativeMethods.HIWord(xy));
            p.Offset(-this.Left, -this.Top);

            // Corners are tested first, then the sides, the top and bottom bands, and finally the
            // caption. For example, with Width 400, Height 300 and captionHeight 30, the point
            // (5,150) gives HTLEFT and (200,20) gives HTCAPTION. Anything else stays -1.
            int cmd = -1;
            if (p.X <= BorderSize)
            {
                if (p.Y <= BorderSize)
                {
                    cmd = NativeMethods.HTTOPLEFT;
                }
                else if (p.Y > Height - BorderSize)
                {
                    cmd = NativeMethods.HTBOTTOMLEFT;
                }
                else
                {
                    cmd = NativeMethods.HTLEFT;
                }
            }
            else if (p.X >= Width - BorderSize)
            {
                if (p.Y <= BorderSize)
                {
                    cmd = NativeMethods.HTTOPRIGHT;
                }
                else if (p.Y >= Height - BorderSize)
                {
                    cmd = NativeMethods.HTBOTTOMRIGHT;
                }
                else
                {
                    cmd = NativeMethods.HTRIGHT;
                }
            }
            else if (p.Y <= BorderSize)
            {
                cmd = NativeMethods.HTTOP;
            }
            else if (p.Y >= Height - BorderSize)
            {
                cmd = NativeMethods.HTBOTTOM;
            }
            else if (p.Y <= captionHeight)
            {
                cmd = NativeMethods.HTCAPTION;
            }

            // A sizable form returns any edge, corner or caption code. Otherwise the top edges and
            // caption all report HTCAPTION, so the form can be dragged but not resized, and other
            // hits go to base.WndProc.
            if (Sizable)
            {
                if (-1 != cmd)
                {
                    m.Result = (IntPtr)cmd;
                    return true;
                }
            }
            else
            {
                if (NativeMethods.HTCAPTION == cmd || NativeMethods.HTTOP == cmd
                    || NativeMethods.HTTOPLEFT == cmd || NativeMethods.HTTOPRIGHT == cmd)
                {
                    m.Result = (IntPtr)NativeMethods.HTCAPTION;
                    return true;
                }
            }
            return false;
        }

        private void InitCaptionBtns()
        {
            // None of the caption buttons is selectable, so they never take keyboard focus from
            // the form's own controls.
            ControlStyleHelper.SetStyle(this.closeBtn, ControlStyles.Selectable, false);
            this.closeBtn.NormalImg = ThemeManager.Instance.ImageTable.GetImage(StrCloseAvaiable);
            this.closeBtn.FloatImg = ThemeManager.Instance.ImageTable.GetImage(StrCloseFloat);
            this.closeBtn.FocusImg = ThemeManager.Instance.ImageTable.GetImage(StrCloseFocus);
            this.closeBtn.PressImg = ThemeManager.Instance.ImageTable.GetImage(StrClosePress);
            this.closeBtn.DisableImg = ThemeManager.Instance.ImageTable.GetImage(StrCloseInvalid);

            ControlStyleHelper.SetStyle(this.maxRestoreBtn, ControlStyles.Selectable, false);
            SetMaxResotreBtnImg();

            ControlStyleHelper.SetStyle(this.minBtn, ControlStyles.Selectable, false);
            this.minBtn.NormalImg = ThemeManager.Instance.ImageTable.GetImage(StrMinimumAvailable);
            this.minBtn.FloatImg = ThemeManager.Instance.ImageTable.GetImage(StrMinimumFloat);
            this.minBtn.FocusImg = ThemeManager.Instance.ImageTable.GetImage(StrMinimumFocus);
            this.minBtn.PressImg = ThemeManager.Instance.ImageTable.GetImage(StrMinimumPress);
            this.minBtn.DisableImg = ThemeManager.Instance.ImageTable.GetImage(StrMinimumInvalid);
        }

        /// <summary>
        /// Called at construction and on every WM_WINDOWPOSCHANGED, so the button shows restore
        /// images only while maximized and maximize images in every other state.
        /// </summary>
        private void SetMaxResotreBtnImg()
        {
            if (FormWindowState.Maximized == this.WindowState)
            {
                this.maxRestoreBtn.NormalImg = ThemeManager.Instance.ImageTable.GetImage(StrRestoreAvailable);
                this.maxRestoreBtn.FloatImg = ThemeManager.Instance.ImageTable.GetImage(StrRestoreFloat);
                this.maxRestoreBtn.FocusImg = ThemeManager.Instance.ImageTable.GetImage(StrRestoreFocus);
                this.maxRestoreBtn.PressImg = ThemeManager.Instance.ImageTable.GetImage(StrRestorePress);
                this.maxRestoreBtn.DisableImg = ThemeManager.Instance.ImageTable.GetImage(StrRestoreInvalid);
            }
            else
            {
                this.maxRestoreBtn.NormalImg = ThemeManager.Instance.ImageTable.GetImage(StrMaximizeAvailable);
                this.maxRestoreBtn.FloatImg = ThemeManager.Instance.ImageTable.GetImage(StrMaximizeFloat);
                this.maxRestoreBtn.FocusImg = ThemeManager.Instance.ImageTable.GetImage(StrMaximizeFocus);
                this.maxRestoreBtn.PressImg = ThemeManager.Instance.ImageTable.GetImage(StrMaximizePress);
                this.maxRestoreBtn.DisableImg = ThemeManager.Instance.ImageTable.GetImage(StrMaximizeInvalid);
            }
        }

        private void SetCaptionBtnsState()
        {
            // With the native frame in use, all three custom buttons are hidden so they do not
            // duplicate the system ones.
            if (!this.customSkin)
            {
                this.closeBtn.Visible = false;
                this.maxRestoreBtn.Visible = false;
                this.minBtn.Visible = false;
                return;
            }

            // Each button is enabled exactly when it is visible. Close needs only a ControlBox and
            // some border, while maximize and minimize also need a non-tool-window border and
            // their own MaximizeBox or MinimizeBox.
            this.closeBtn.Visible = this.ControlBox
                && (FormBorderStyle.None != this.FormBorderStyle);
            this.closeBtn.Enabled = this.ControlBox
               && (FormBorderStyle.None != this.FormBorderStyle);

            this.maxRestoreBtn.Visible = this.ControlBox
                && (FormBorderStyle.None != this.FormBorderStyle)
                && FormBorderStyle.FixedToolWindow != this.FormBorderStyle
                && FormBorderStyle.SizableToolWindow != this.FormBorderStyle
                && this.MaximizeBox;
            this.maxRestoreBtn.Enabled = this.ControlBox &&
                (FormBorderStyle.None != this.FormBorderStyle)
                && FormBorderStyle.FixedToolWindow != this.FormBorderStyle
                && FormBorderStyle.SizableToolWindow != this.FormBorderStyle
                && this.MaximizeBox;

            this.minBtn.Visible = this.ControlBox
                && (FormBorderStyle.None != this.FormBorderStyle)
                && FormBorderStyle.FixedToolWindow != this.FormBorderStyle
                && FormBorderStyle.SizableToolWindow != this.FormBorderStyle
                && this.MinimizeBox;
            this.minBtn.Enabled = this.ControlBox &&
                (FormBorderStyle.None != this.FormBorderStyle)
                && FormBorderStyle.FixedToolWindow != this.FormBorderStyle
                && FormBorderStyle.SizableToolWindow != this.FormBorderStyle
                && this.MinimizeBox;
        }

        private void DrawCaptionText(PaintEventArgs e)
        {
            if (e != null)
            {
                using (SolidBrush textBrush = new SolidBrush(ThemeManager.Instance.ColorTable.FormCaptionColor))
                {
                    using (StringFormat fmt = new StringFormat())
                    {
                        ContentAlignmentHelper.SetStringFormatAlign(fmt, ContentAlignment.MiddleLeft);
                        fmt.Trimming = StringTrimming.EllipsisCharacter;
                        // The graphics container keeps the high-quality smoothing and ClearType
                        // settings from reaching later painting in the same Paint pass.
                        GraphicsContainer container = e.Graphics.BeginContainer();
                        e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
                        e.Graphics.CompositingQuality = CompositingQuality.HighQuality;
                        e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                        // Text that is too long for CaptionTextRect ends in an ellipsis instead of
                        // running under the caption buttons.
                        e.Graphics.DrawString(this.Text, ThemeManager.Instance.FormCaptionFont, textBrush, this.CaptionTextRect, fmt);
                        e.Graphics.EndContainer(container);
                    }
                }
            }
        }

        #region theme
        private void AttachEventHandler()
        {
            ThemeManager.Instance.ContentFontChanged += OnContentFontChanged;
            ThemeManager.Instance.ColorTableChanged += OnThemeChanged;
            ThemeManager.Instance.ImageTableChanged += OnThemeChanged;
        }

        private void DetachEventHandler()
        {
            ThemeManager.Instance.ContentFontChanged -= OnContentFontChanged;
            ThemeManager.Instance.ColorTableChanged -= OnThemeChanged;
            ThemeManager.Instance.ImageTableChanged -= OnThemeChanged;
        }

        private void OnContentFontChanged(object sender, EventArgs e)
        {
            // Only the form's Font is replaced; the caption uses FormCaptionFont and is not
            // affected.
            this.Font = ThemeManager.Instance.ContentFont;
        }

        private void OnThemeChanged(object sender, EventArgs e)
        {
            // Colour and image changes repaint the form and all its children, but the button
            // images already loaded are not reloaded.
            this.Invalidate(true);
        }
        #endregion

        #region Caption btn events
        private void OnClostBtnClick(object sender, EventArgs e)
        {
            this.Close();
        }

        private void OnMinBtnClick(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }

        private void OnMaxRestoreBtnClick(object sender, EventArgs e)
        {
            // A minimized form matches neither branch, so clicking leaves its state as it is.
            if (FormWindowState.Maximized == this.WindowState)
            {
                this.WindowState = FormWindowState.Normal;
            }
            else if (FormWindowState.Normal == this.WindowState)
            {
                this.WindowState = FormWindowState.Maximized;
            }
        }
        #endregion

        /// <summary>
        /// Creates the three caption buttons, applies their resources and click handlers, then adds
        /// them to the form's controls. The buttons get their real positions and images later, in
        /// InitCaptionBtns and OnShown.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MRFormFoundation));
            this.maxRestoreBtn = new Quavito.Hematology.PublicControls.MRBackImgButton();
            this.minBtn = new Quavito.Hematology.PublicControls.MRBackImgButton();
            this.closeBtn = new Quavito.Hematology.PublicControls.MRBackImgButton();
            this.SuspendLayout();
            // 
            // maxRestoreBtn
            // 
            resources.ApplyResources(this.maxRestoreBtn, "maxRestoreBtn");
            this.maxRestoreBtn.CausesValidation = false;
            this.maxRestoreBtn.Name = "maxRestoreBtn";
            this.maxRestoreBtn.UseVisualStyleBackColor = false;
            this.maxRestoreBtn.Click += new System.EventHandler(this.OnMaxRestoreBtnClick);
            // 
            // minBtn
            // 
            resources.ApplyResources(this.minBtn, "minBtn");
            this.minBtn.CausesValidation = false;
            this.minBtn.Name = "minBtn";
            this.minBtn.UseVisualStyleBackColor = false;
            this.minBtn.Click += new System.EventHandler(this.OnMinBtnClick);
            // 
            // closeBtn
            // 
            resources.ApplyResources(this.closeBtn, "closeBtn");
            this.closeBtn.Name = "closeBtn";
            this.closeBtn.UseVisualStyleBackColor = false;
            this.closeBtn.Click += new System.EventHandler(this.OnClostBtnClick);
            // 
            // MRFormFoundation
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(82)))), ((int)(((byte)(82)))), ((int)(((byte)(82)))));
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.maxRestoreBtn);
            this.Controls.Add(this.minBtn);
            this.Controls.Add(this.closeBtn);
            this.Name = "MRFormFoundation";
            this.ResumeLayout(false);

        }
    }
}
