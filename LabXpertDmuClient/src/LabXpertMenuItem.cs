/*
 * A toggleable menu item control that paints its own look on top of MenuItemBase: a background
 * shape, separator lines, a checked bar, a numeric count, a retest badge and an optional checkbox.
 * Property setters store state and mostly call Invalidate. Checked-state and colour setters also
 * call UpdateColor or RefreshBackGround. WinForms then repaints through OnPaintBackground followed
 * by OnPaint. StartBreath and StopBreath share one lazily created timer that flips the background
 * colour on each tick. OnMouseClick toggles the checkbox state and then raises
 * CheckBoxCheckedChanged.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Quavito.Hematology.PublicControls;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using LabXpertDmuClient.Properties;
using System.Globalization;
using System.ComponentModel;

namespace LabXpertDmuClient
{
    public class LabXpertMenuItem : MenuItemBase
    {
        /// <summary>
        /// Vertical edge lines drawn by OnPaint. The Half variants always cover the middle half of
        /// the height. The Full variants cover the whole height and are drawn only while Checked.
        /// </summary>
        public enum SepLineStyle
        {
            None,
            LeftHalf,
            RightHalf,
            BothHalf,
            LeftFull,
            RightFull,
            BothFull
        }

        /// <summary>
        /// Horizontal lines at the top edge, the bottom edge or both, each inset 3 pixels from the
        /// left and right sides.
        /// </summary>
        public enum HorizontalSepLineStyle
        {
            None,
            Top,
            Bottom,
            Both
        }

        /// <summary>
        /// Picks the colour pair for StartBreath. Only Serious is tested, so None and Mild both use
        /// the mild colours.
        /// </summary>
        public enum BreathType
        { 
            None,
            Mild,
            Serious
        }

        /// <summary>
        /// Counts above this value are drawn as "..." instead of digits: 999999 is shown, 1000000
        /// is not. Negative counts are still drawn as digits.
        /// </summary>
        private static int maxCount = 999999;

        /// <summary>
        /// Fonts are static, so every instance shares them, and they are sized in pixels. countFont
        /// is used for an unchecked count and checkedCountFont for a checked one.
        /// </summary>
        private static Font countFont = LabXpertThemeManager.GetFont("Arial", 25, FontStyle.Regular, GraphicsUnit.Pixel);
        private static Font checkedCountFont = LabXpertThemeManager.GetFont("Arial", 31, FontStyle.Bold, GraphicsUnit.Pixel);
        private static Font testCountFont = LabXpertThemeManager.GetFont("Arial", 16, FontStyle.Bold, GraphicsUnit.Pixel);
        private static Font textCountFont = LabXpertThemeManager.GetFont("Arial", 20, FontStyle.Regular, GraphicsUnit.Pixel);

        /// <summary>
        /// A shared badge image that OnPaint draws behind the retest count and that CalNeedWidth
        /// reserves room for.
        /// </summary>
        private static Image retestBD = Resources.TestRetestResults;

        private bool ischecked = false;
        private bool hasCount = true;
        private int testCount = 0;
        private int count = 0;
        /// <summary>
        /// Null by default. The slope paint skips it when it is null or empty, which is the only
        /// path that reads TextCountRect.
        /// </summary>
        private string textCount;
        private SepLineStyle sepLineStyle = LabXpertMenuItem.SepLineStyle.None;
        private HorizontalSepLineStyle horizontalSepLineStyle = LabXpertMenuItem.HorizontalSepLineStyle.None;
        private Color sepLineColor = Color.FromArgb(203, 205, 204);
        private Color horizontalSepLineColor = Color.White;
        /// <summary>
        /// The pen width of the checked bar. A value of 0 or less disables the bar.
        /// </summary>
        private int checkedBarHeight = 0;
        /// <summary>
        /// Radius and corners shape only the non-slope background fill. Their setters do not
        /// invalidate, so a change shows on the next repaint.
        /// </summary>
        private int radius;
        private Corners corners;

        private CheckedBarPositon checkBarPosition = CheckedBarPositon.Top;
        private Color checkedBarColor = Color.FromArgb(56, 94, 133);

        private Color checkedBackColor = Color.FromArgb(118, 118, 118);
        private Color uncheckedBackColor = Color.Transparent;
        private Color checkedForeColor = Color.White;
        private Color uncheckedForeColor = Color.White;
        private MenuItemStyle style = MenuItemStyle.Regular;
        /// <summary>
        /// Used only for the 2-pixel outline of the slope shape.
        /// </summary>
        private Color borderColor = Color.FromArgb(179, 192, 208);

        private static Color MildBreathingColor1 = Color.FromArgb(255, 135, 46);
        private static Color MildBreathingColor2 = Color.FromArgb(198, 120, 66);

        private static Color SeriousBreathingColor1 = Color.FromArgb(243, 77, 83);
        private static Color SeriousBreathingColor2 = Color.FromArgb(87, 0, 3);

        /// <summary>
        /// Created on the first StartBreath and reused afterwards. breathing tells whether it is
        /// running.
        /// </summary>
        System.Windows.Forms.Timer breathTimer = null;
        bool breathing = false;
        /// <summary>
        /// Flipped on each timer tick to choose which of the two breathing colours fills the
        /// background.
        /// </summary>
        bool isbreathColor1 = false;
        private Color BreathingColor1 = MildBreathingColor1;
        private Color BreathingColor2 = MildBreathingColor2;
        
        private Image uncheckedImg;
        /// <summary>
        /// Double buffering keeps the frequent Invalidate calls, such as those from the breathing
        /// timer, from flickering. UpdateColor sets the initial ForeColor from the unchecked state.
        /// </summary>
        public LabXpertMenuItem()
            : base()
        {
            this.DoubleBuffered = true;
            this.AutoSize = false;
            UpdateColor();
        }
        # region 新增

        #region 新增属性

        /// <summary>
        /// Corner radius of the checkbox square drawn by DrawCheckStateMark.
        /// </summary>
        private const int cornerRadius = 2;
        private Color CheckBoxBorderColor = Color.FromArgb(169, 173, 176);
        private Color CheckBoxIsCheckButNotAllowEditColor = Color.FromArgb(169, 173, 176);
        private Color CheckBoxIsCheckColor = Color.FromArgb(115, 199, 112);

        /// <summary>
        /// The checkbox is a 15x15 square at (8,8), so it covers x and y from 8 to 23.
        /// </summary>
        private Size CheckBoxSize = new Size(15, 15);
        private Point CheckBoxStartPoint = new Point(8, 8);

        private bool isShowCheckBox = false;


        string tips = string.Empty;
        #endregion

        #region 新增事件
        /// <summary>
        /// A public delegate field raised by OnMouseClick after the toggle, so handlers read the
        /// new IsCheckBoxChecked value. It receives the click's MouseEventArgs.
        /// </summary>
        public EventHandler<MouseEventArgs> CheckBoxCheckedChanged;

        #endregion


        #region 新增属性

        /// <summary>
        /// Hidden from the designer and editor. The setter ignores the value and always forces
        /// AutoSize off, so the control keeps the size it is given.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override bool AutoSize
        {
            get
            {
                return base.AutoSize;
            }
            set
            {
                base.AutoSize = false;
            }
        }

        /// <summary>
        /// The setter runs even when the value is unchanged. UpdateColor sets ForeColor,
        /// RefreshBackGround swaps Image for the Slope and Cap styles, and Invalidate then repaints
        /// the fill, lines and bar.
        /// </summary>
        [DefaultValue(false)]
        public bool Checked
        {
            get
            {
                return this.ischecked;
            }
            set
            {
                this.ischecked = value;
                UpdateColor();
                RefreshBackGround();
                this.Invalidate();
            }
        }

        /// <summary>
        /// When false, OnPaint skips the count text entirely.
        /// </summary>
        [DefaultValue(true)]
        public bool HasCount
        {
            get
            {
                return hasCount;
            }
            set
            {
                if (value != hasCount)
                {
                    hasCount = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// The badge with this number is drawn only when ShowRetestBD is true and the value is
        /// above 1.
        /// </summary>
        [DefaultValue(0)]
        public int TestCount
        {
            get
            {
                return testCount;
            }
            set
            {
                if (value != testCount)
                {
                    testCount = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Drawn in the top 60-pixel band by OnPaint while HasCount is true.
        /// </summary>
        [DefaultValue(0)]
        public int Count
        {
            get
            {
                return this.count;
            }
            set
            {
                if (value != this.count)
                {
                    this.count = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Painted as a pill-shaped tag only in the Slope style.
        /// </summary>
        public string TextCount
        {
            get
            {
                return textCount;
            }
            set
            {
                if (value != textCount)
                {
                    textCount = value;
                    this.Invalidate();
                }
            }
        }

       

        /// <summary>
        /// The setter always invalidates, even if the value is unchanged.
        /// </summary>
        public SepLineStyle SeprateLineStyle
        {
            get
            {
                return sepLineStyle;
            }
            set
            {
                sepLineStyle = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// The colour of the vertical lines chosen by SeprateLineStyle.
        /// </summary>
        public Color SepLineColor
        {
            get
            {
                return sepLineColor;
            }
            set
            {
                if (value != sepLineColor)
                {
                    sepLineColor = value;
                    this.Invalidate();
                }
            }
        }

        public HorizontalSepLineStyle HoriSepLineStyle
        {
            get
            {
                return horizontalSepLineStyle;
            }
            set
            {
                if (value != horizontalSepLineStyle)
                {
                    horizontalSepLineStyle = value;
                    this.Invalidate();
                }
            }
        }

        public Color HorizontalSepLineColor
        {
            get
            {
                return horizontalSepLineColor;
            }
            set
            {
                if (value != horizontalSepLineColor)
                {
                    horizontalSepLineColor = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Used as the pen width of the bar drawn along the top or bottom edge while Checked.
        /// </summary>
        [DefaultValue(0)]
        public int CheckedBarHeight
        {
            get
            {
                return checkedBarHeight;
            }
            set
            {
                if (value != checkedBarHeight)
                {
                    checkedBarHeight = value;
                    this.Invalidate();
                }
            }
        }

        [DefaultValue(CheckedBarPositon.Top)]
        public CheckedBarPositon CheckedBarPosition
        {
            get
            {
                return checkBarPosition;
            }
            set
            {
                if (value != checkBarPosition)
                {
                    checkBarPosition = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// The paint methods read the fill colour from the field. UpdateColor only resets BackColor
        /// to Transparent and sets ForeColor.
        /// </summary>
        public Color CheckedBackColor
        {
            get
            {
                return checkedBackColor;
            }
            set
            {
                if (value != checkedBackColor)
                {
                    checkedBackColor = value;
                    UpdateColor();
                }
            }
        }

        public Color UncheckedBackColor
        {
            get
            {
                return uncheckedBackColor;
            }
            set
            {
                if (value != uncheckedBackColor)
                {
                    uncheckedBackColor = value;
                    UpdateColor();
                }
            }
        }

        /// <summary>
        /// The checked and unchecked fore colours set ForeColor through UpdateColor and also colour
        /// the count text in OnPaint.
        /// </summary>
        public Color CheckedForeColor
        {
            get
            {
                return checkedForeColor;
            }
            set
            {
                if (value != CheckedForeColor)
                {
                    checkedForeColor = value;
                    UpdateColor();
                }
            }
        }

        public Color UnCheckedForeColor
        {
            get
            {
                return uncheckedForeColor;
            }
            set
            {
                if (value != uncheckedForeColor)
                {
                    uncheckedForeColor = value;
                    UpdateColor();
                }
            }
        }

        /// <summary>
        /// Used with Corners for the Regular fill and by itself for the Cap fill. A value of 0 or
        /// less, or Corners.None, gives a square fill over the full client size.
        /// </summary>
        public int Radius
        {
            get
            {
                return radius;
            }
            set
            {
                if (value != radius)
                {
                    radius = value;
                }
            }
        }

        public Corners Corners
        {
            get
            {
                return corners;
            }
            set
            {
                if (value != corners)
                {
                    corners = value;
                }
            }
        }

        /// <summary>
        /// Changing the style can switch the Image through RefreshBackGround, so both that call and
        /// a repaint follow.
        /// </summary>
        public MenuItemStyle Style
        {
            get
            {
                return style;
            }
            set
            {
                if (value != style)
                {
                    style = value;
                    this.RefreshBackGround();
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Becomes the Image for the Slope and Cap styles while the item is unchecked and enabled.
        /// </summary>
        public Image UncheckedImg
        {
            get
            {
                return uncheckedImg;
            }
            set
            {
                uncheckedImg = value;
                RefreshBackGround();
            }
        }

        /// <summary>
        /// Turns on the retest badge in OnPaint and also widens the width computed by CalNeedWidth.
        /// </summary>
        public bool ShowRetestBD
        {
            get;
            set;
        }

        /// <summary>
        /// Controls whether OnPaint draws the checkbox.
        /// </summary>
        [DefaultValue(false)]
        public bool IsShowCheckBox
        {
            get
            {
                return isShowCheckBox;
            }

            set
            {
                if (value != isShowCheckBox)
                {
                    isShowCheckBox = value;                    
                }
            }
        }

        /// <summary>
        /// The state the checkbox tick shows. Clicks toggle it only while IsAllowEditCheck is true.
        /// </summary>
        bool isCheckBoxChecked = false;
        public bool IsCheckBoxChecked
        {
            get
            {
                return isCheckBoxChecked;
            }
            set
            {
                if (value != isCheckBoxChecked)
                {
                    isCheckBoxChecked = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// When false, clicks on the checkbox are ignored and a checked box is drawn with a grey
        /// tick.
        /// </summary>
        bool isAllowEditCheck = false;
        public bool IsAllowEditCheck
        {
            get
            {
                return isAllowEditCheck;
            }
            set
            {
                if (value != isAllowEditCheck)
                {
                    isAllowEditCheck = value;
                    this.Invalidate();
                }
            }
        }

        #endregion

         #endregion

        /// <summary>
        /// A full-width band 60 pixels tall at the top, which OnPaint shrinks to the font height
        /// before drawing the count.
        /// </summary>
        private Rectangle CountRect
        {
            get
            {
                return new Rectangle(0, 0, this.Width, 60);
            }
        }

        /// <summary>
        /// Integer arithmetic. For a height of 48 the slope is 40 pixels wide.
        /// </summary>
        private int SlopeWidth
        {
            get
            {
                return 5 * this.Height / 6;
            }
        }

        /// <summary>
        /// The width is 6 plus 12 per character, with a minimum of 30, and the height is 30 centred
        /// vertically. The right edge sits at Width - SlopeWidth + 8. With Width 200, Height 48 and
        /// text "12", the width is 30 and x = 200 - 40 - 30 + 8 = 138, giving (138, 9, 30, 30).
        /// </summary>
        private Rectangle TextCountRect
        {
            get
            {
                // Reads Length, so the caller must have checked textCount for null first.
                int texyCountWidth = 6 + textCount.Length * 12;
                texyCountWidth = texyCountWidth < 30 ? 30 : texyCountWidth;
                Rectangle rect = new Rectangle(this.Width - SlopeWidth - texyCountWidth + 8, (this.Height - 30) / 2, texyCountWidth, 30);
                return rect;
            }
        }

        /// <summary>
        /// Only stored here. None of the drawing code reads it.
        /// </summary>
        public string Tips
        {
            get
            {
                return tips;
            }

            set
            {
                tips = value;
            }
        }

        /// <summary>
        /// For the Slope and Cap styles the Image follows the state. A disabled item shows
        /// InvalidImg, an enabled checked item shows AvaiableImg and an enabled unchecked item
        /// shows UncheckedImg. Other styles defer to the base logic.
        /// </summary>
        protected override void RefreshBackGround()
        {
            if (MenuItemStyle.Slope == style || MenuItemStyle.Cap == style)
            {
                if (Checked)
               {
                   this.Image = this.Enabled ? AvaiableImg : InvalidImg;
               }
               else
               {
                   this.Image = this.Enabled ? UncheckedImg : InvalidImg;
               }
            }
            else
            {
                base.RefreshBackGround();
            }
        }

        /// <summary>
        /// The colour pair is updated before the breathing guard, so a second call while breathing
        /// switches colours but keeps the first interval. The guard keeps the Tick handler from
        /// being attached twice. The Slope style ignores breathing when painting.
        /// </summary>
        public void StartBreath(int interval, BreathType breathType)
        {
            BreathingColor1 = (BreathType.Serious == breathType) ? SeriousBreathingColor1 : MildBreathingColor1;
            BreathingColor2 = (BreathType.Serious == breathType) ? SeriousBreathingColor2 : MildBreathingColor2;

            if (breathing)
            {
                return;
            }
            if (breathTimer == null)
            {
                breathTimer = new System.Windows.Forms.Timer();
            }
            breathTimer.Interval = interval;
            breathTimer.Tick += OnBreathTimerTick;
            breathing = true;
            breathTimer.Start();
            this.Invalidate();
        }

        /// <summary>
        /// Does nothing if breathing was never started. The timer is kept for reuse. isbreathColor1
        /// keeps its last phase, so a later start continues from there.
        /// </summary>
        public void StopBreath()
        {
            if (breathTimer != null)
            {
                breathTimer.Tick -= OnBreathTimerTick;
                breathing = false;
                breathTimer.Stop();
                this.Invalidate();
            }
        }

        /// <summary>
        /// Base painting runs first. The graphics container keeps the quality settings changed
        /// below from carrying over into OnPaint.
        /// </summary>
        protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs pevent)
        {
            base.OnPaintBackground(pevent);
            GraphicsContainer container = pevent.Graphics.BeginContainer();

            pevent.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            pevent.Graphics.CompositingQuality = CompositingQuality.HighQuality;
            pevent.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;

            if (MenuItemStyle.Slope == style)
            {
                // The whole area is first filled with the unchecked colour, leaving the rightmost
                // column unfilled. The slope shape is then filled in the checked colour only while
                // checked, but its outline is always drawn.
                using (SolidBrush brush = new SolidBrush(uncheckedBackColor))
                {
                    pevent.Graphics.FillRectangle(brush, new Rectangle(0, 0, this.Width - 1, this.Height));

                    brush.Color = checkedBackColor;

                    using (GraphicsPath path = CreateSlopePath())
                    {
                        if (ischecked)
                        {
                            pevent.Graphics.FillPath(brush, path);
                        }

                        using (Pen pen = new Pen(borderColor, 2))
                        {
                            pevent.Graphics.DrawPath(pen, path);
                        }
                    }

                    // The count tag is drawn over the slope as a pill filled with the table's tip
                    // colour, with white centred text.
                    if (!string.IsNullOrEmpty(textCount))
                    {
                        Rectangle rect = TextCountRect;
                        brush.Color = LabXpertColorTable.Instance.TipCountBackColor;
                        using (GraphicsPath path = CreateTextCountPath(rect))
                        {
                            pevent.Graphics.FillPath(brush, path);
                        }

                        using (StringFormat format = new StringFormat())
                        {
                            format.Alignment = StringAlignment.Center;
                            format.LineAlignment = StringAlignment.Center;
                            brush.Color = Color.White;
                            pevent.Graphics.DrawString(textCount, textCountFont, brush, rect, format);
                        }
                    }
                }
            }
            else
            {
                // While breathing, the alternating colour replaces the checked or unchecked
                // colour.
                Color color = ischecked ? checkedBackColor : uncheckedBackColor;
                if (breathing)
                {
                    color = isbreathColor1 ? BreathingColor1 : BreathingColor2;
                }
                // With square corners and a style other than Cap, the fill covers the full client
                // size. Otherwise it shrinks by one pixel so the rounded edge stays inside. For
                // example, radius 4 with Corners.All and Width 100 gives a fill 99 pixels wide.
                int borderOffset = (radius <= 0 || Corners.None == corners) && MenuItemStyle.Cap != style ? 0 : 1;
                Rectangle rect = new Rectangle(0, 0, this.Width - borderOffset, this.Height - borderOffset);

                using (SolidBrush brush = new SolidBrush(color))
                {
                    // A style other than Regular or Cap fills nothing in this branch beyond the
                    // base background.
                    if (MenuItemStyle.Regular == style)
                    {
                        using (GraphicsPath path = DrawHelper.RoundRectangle(rect, radius, corners))
                        {
                            pevent.Graphics.FillPath(brush, path);
                        }
                    }
                    else if (MenuItemStyle.Cap == style)
                    {
                        using (GraphicsPath path = DrawHelper.RoundCapRectangle(rect, radius))
                        {
                            pevent.Graphics.FillPath(brush, path);
                        }
                    }
                }
            }
           
            pevent.Graphics.EndContainer(container);
        }

        /// <summary>
        /// Drawing order matters: vertical lines, horizontal lines and the checked bar first, then
        /// the count, then the badge, and the checkbox last, on top.
        /// </summary>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Pen pen = new Pen(sepLineColor))
            {
                Point pt1 = Point.Empty;
                Point pt2 = Point.Empty;

                switch (sepLineStyle)
                {
                    case SepLineStyle.LeftHalf:
                        pt1 = new Point(0, this.Height / 4);
                        pt2 = new Point(0, 3 * this.Height / 4);
                        e.Graphics.DrawLine(pen, pt1, pt2);
                        break;
                    case SepLineStyle.RightHalf:
                        pt1 = new Point(this.Width - 1, this.Height / 4);
                        pt2 = new Point(this.Width - 1, 3 * this.Height / 4);
                        e.Graphics.DrawLine(pen, pt1, pt2);
                        break;
                    case SepLineStyle.BothHalf:
                        pt1 = new Point(0, this.Height / 4);
                        pt2 = new Point(0, 3 * this.Height / 4);
                        e.Graphics.DrawLine(pen, pt1, pt2);
                        pt1 = new Point(this.Width - 1, this.Height / 4);
                        pt2 = new Point(this.Width - 1, 3 * this.Height / 4);
                        e.Graphics.DrawLine(pen, pt1, pt2);
                        break;
                    case SepLineStyle.LeftFull:
                        // The Full line styles are drawn only while Checked, unlike the Half
                        // styles.
                        if (this.Checked)
                        {
                            pt1 = new Point(0, 0);
                            pt2 = new Point(0, this.Height);
                            e.Graphics.DrawLine(pen, pt1, pt2);
                        }
                        break;
                    case SepLineStyle.RightFull:
                        if (this.Checked)
                        {
                            pt1 = new Point(this.Width - 1, 0);
                            pt2 = new Point(this.Width - 1, this.Height);
                            e.Graphics.DrawLine(pen, pt1, pt2);
                        }
                        break;
                    case SepLineStyle.BothFull:
                        if (this.Checked)
                        {
                            pt1 = new Point(0, 0);
                            pt2 = new Point(0, this.Height);
                            e.Graphics.DrawLine(pen, pt1, pt2);
                            pt1 = new Point(this.Width - 1, 0);
                            pt2 = new Point(this.Width - 1, this.Height);
                            e.Graphics.DrawLine(pen, pt1, pt2);
                        }
                        break;
                    default:
                        break;
                }
            }

            DrawHorizontalSepLine(e.Graphics);

            // The pen is centred on the line, so at the top or bottom edge about half of its width
            // falls outside the control. A height of 4 shows about 2 pixels.
            if (this.Checked && checkedBarHeight > 0)
            {
                using (System.Drawing.Pen pen = new Pen(checkedBarColor, checkedBarHeight))
                {
                    switch (this.checkBarPosition)
                    {
                        case CheckedBarPositon.Top:
                            e.Graphics.DrawLine(pen, Point.Empty, new Point(this.Width, 0));
                            break;
                        case CheckedBarPositon.Bottom:
                            e.Graphics.DrawLine(pen, new Point(0, this.Height), new Point(this.Width, this.Height));
                            break;
                        default:
                            break;
                    }
                }

                // With the bar at the bottom, the top row from x = 1 to Width - 2 is redrawn in
                // the checked back colour. A pen width of 0 draws a single pixel.
                if (this.checkBarPosition == CheckedBarPositon.Bottom)
                {
                    using (System.Drawing.Pen pen = new Pen(this.CheckedBackColor, 0))
                    {
                        e.Graphics.DrawLine(pen, new Point(1, 0), new Point(this.Width - 2, 0));
                    }
                }
            }

            // The container limits the text rendering hint to the count drawing.
            if (hasCount)
            {
                GraphicsContainer container = e.Graphics.BeginContainer();
                e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

                Color textColor = this.Checked ? checkedForeColor : uncheckedForeColor;
                using (SolidBrush foreColorBrush = new SolidBrush(textColor))
                {
                    Rectangle rect = CountRect;
                    using (StringFormat format = new StringFormat())
                    {
                        format.Alignment = StringAlignment.Center;
                        format.LineAlignment = StringAlignment.Far;
                        format.Trimming = StringTrimming.EllipsisWord;

                        Font font = this.Checked ? checkedCountFont : countFont;
                        // CountRect is 60 tall, so a smaller font height gives a negative inflate
                        // that shrinks the band around the font height and widens it by 2 on each
                        // side. If font.Height were 30, the band would become y = 15, height 30,
                        // with the text aligned to its bottom.
                        rect.Inflate(2, (font.Height - rect.Height) / 2);
                        string text = this.count > maxCount ? "..." : this.count.ToString(CultureInfo.InvariantCulture);
                        e.Graphics.DrawString(text, font, foreColorBrush, rect, format);
                    }
                }

                e.Graphics.EndContainer(container);
            }

            // The badge sits just right of the horizontally centred Text. With Width 120 and a
            // text width of 40, x = (120 + 40) / 2 - 3 = 77. y centres the image using integer
            // division, and the test count is drawn centred on the badge.
            if (ShowRetestBD && testCount > 1)
            {
                SizeF size = e.Graphics.MeasureString(this.Text, this.Font);
                float retestBDX = (this.Width + size.Width) / 2 - 3;
                float retestBDY = (this.Height - retestBD.Height) / 2;
                RectangleF retestBDRect = new RectangleF(retestBDX, retestBDY, retestBD.Width, retestBD.Height);
                e.Graphics.DrawImage(retestBD, retestBDRect);

                GraphicsContainer container = e.Graphics.BeginContainer();
                e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

                using (SolidBrush foreColorBrush = new SolidBrush(Color.White))
                {
                    using (StringFormat format = new StringFormat())
                    {
                        format.Alignment = StringAlignment.Center;
                        format.LineAlignment = StringAlignment.Center;

                        e.Graphics.DrawString(testCount.ToString(CultureInfo.InvariantCulture), testCountFont, foreColorBrush, retestBDRect, format);
                    }
                }

                e.Graphics.EndContainer(container);
            }

            if (IsShowCheckBox)
            {
                DrawCheckStateMark(e.Graphics, IsCheckBoxChecked, IsAllowEditCheck);
            }
        }

        /// <summary>
        /// The width is 8, plus the image width when the image is not horizontally centred, plus
        /// the text width, 8 more, the horizontal padding and twice the badge width when
        /// ShowRetestBD is on, and it is never below MinWith. With no image, text 50 pixels wide
        /// and no padding, the result is 66.
        /// </summary>
        protected override int CalNeedWidth()
        {
            int offset = 8;
            int iconWidth = offset;
            if (null != base.Image &&
                base.ImageAlign != ContentAlignment.TopCenter &&
                base.ImageAlign != ContentAlignment.MiddleCenter &&
                base.ImageAlign != ContentAlignment.BottomCenter)
            {
                iconWidth = base.Image.Width + offset;
            }

            // Unbounded size measures the text on a single line. NoPrefix keeps '&' from being
            // treated as a mnemonic.
            Size size = new Size(int.MaxValue, int.MaxValue);
            TextFormatFlags fmt = TextFormatFlags.NoPrefix;
            int textWidth = TextRenderer.MeasureText(this.Text, this.Font, size, fmt).Width;

            int width = iconWidth;
            width += textWidth;

            width += offset;

            width += this.Padding.Horizontal;

            if (ShowRetestBD)
            {
                width += retestBD.Width * 2;
            }

            width = Math.Max(width, MinWith);
            return width;
        }

        /// <summary>
        /// Two half-circle arcs with a diameter equal to the rect height, the left one sweeping 90
        /// to 270 degrees and the right one 270 to 90. AddArc joins them with straight lines into a
        /// stadium shape, and a 30x30 rect gives a circle.
        /// </summary>
        private static GraphicsPath CreateTextCountPath(Rectangle rect)
        {
            GraphicsPath path = new GraphicsPath();
            path.AddArc(new Rectangle(rect.Left, rect.Top, rect.Height, rect.Height), 90, 180);
            path.AddArc(new Rectangle(rect.Right - rect.Height, rect.Top, rect.Height, rect.Height), 270, 180);
            return path;
        }

        /// <summary>
        /// BackColor is always Transparent, so the paint methods alone draw the fill. Only
        /// ForeColor depends on the checked state.
        /// </summary>
        private void UpdateColor()
        {
            if (ischecked)
            {
                this.BackColor = Color.Transparent;
                this.ForeColor = checkedForeColor;
            }
            else
            {
                this.BackColor = Color.Transparent;
                this.ForeColor = uncheckedForeColor;
            }
        }

        /// <summary>
        /// The path starts 1 pixel in with a 3-pixel rounded top-left corner and runs along the top
        /// to SlopeWidth short of the right edge. It bends 45 degrees there, and the next segment
        /// is joined straight down to the bottom-right corner. It runs back along the bottom and
        /// closes up the left side. At a height of 48 the slope begins 40 pixels from the right.
        /// </summary>
        private GraphicsPath CreateSlopePath()
        {
            GraphicsPath path = new GraphicsPath();
            Rectangle rect = new Rectangle(1, 0, this.Width - 1, this.Height);
            int width = SlopeWidth;
            path.AddArc(new Rectangle(rect.Left, rect.Top, 6, 6), 180, 90);
            path.AddLine(rect.Left + 3, rect.Top, rect.Right - width, rect.Top);
            path.AddArc(new Rectangle(rect.Right - width - 5, rect.Top, 10, 10), 270, 45);
            path.AddLine(rect.Right, rect.Bottom, rect.Left, rect.Bottom);
            path.CloseFigure();

            return path;
        }

        /// <summary>
        /// Each tick flips the colour phase and repaints, so one full breathing cycle takes two
        /// intervals.
        /// </summary>
        private void OnBreathTimerTick(object sender, EventArgs e)
        {
            isbreathColor1 = !isbreathColor1;
            this.Invalidate();
        }

        #region 新增方法
        /// <summary>
        /// Draws a 2-pixel rounded border around the 15x15 box. With the default size and position,
        /// the tick runs from (9,15) to (13,19) and then up to (22,9). The green tick is drawn
        /// first when checked. SmoothingMode is set on the caller's Graphics, which is harmless
        /// here because this is the last drawing step in OnPaint.
        /// </summary>
        private void DrawCheckStateMark(Graphics graphics, bool isCheck, bool IsAllowEditCheck)
        {
            Rectangle rect = new Rectangle(
                       CheckBoxStartPoint.X,
                       CheckBoxStartPoint.Y,
                       CheckBoxSize.Width,
                       CheckBoxSize.Height);

            using (Pen borderPen = new Pen(CheckBoxBorderColor, 2))
            {
                using (GraphicsPath roundPath = DrawHelper.RoundRectangle(rect, cornerRadius, Corners.All))
                {
                    //画正方形
                    graphics.SmoothingMode = SmoothingMode.HighQuality;
                    graphics.DrawPath(borderPen, roundPath);

                    //画对号

                    //第一点
                    Point firstPoint = new Point(CheckBoxStartPoint.X + 1, CheckBoxStartPoint.Y + CheckBoxSize.Height / 2);

                    //中间点
                    Point midPoint = new Point(CheckBoxStartPoint.X + CheckBoxSize.Height / 3,
                        CheckBoxStartPoint.Y + CheckBoxSize.Height * 3 / 4);

                    //出发点
                    Point startPoint = midPoint;

                    //末尾点
                    Point endPoint = new Point(CheckBoxStartPoint.X + CheckBoxSize.Width - 1,
                        CheckBoxStartPoint.Y + 1);

                    if (isCheck)
                    {
                        borderPen.Color = CheckBoxIsCheckColor;

                        graphics.DrawLine(borderPen, firstPoint, startPoint);
                        graphics.DrawLine(borderPen, startPoint, endPoint);
                    }
                    // A checked read-only box is ticked again in grey over the green tick, so it
                    // shows a grey tick.
                    if (isCheck && !IsAllowEditCheck)
                    {
                        borderPen.Color = CheckBoxIsCheckButNotAllowEditColor;

                        graphics.DrawLine(borderPen, firstPoint, startPoint);
                        graphics.DrawLine(borderPen, startPoint, endPoint);
                    }
                }
            }
        }

        /// <summary>
        /// Each line is inset 3 pixels on both sides. Top draws at y = 0, Bottom at y = Height, and
        /// Both draws the two.
        /// </summary>
        private void DrawHorizontalSepLine(Graphics graphics)
        {
            using (Pen pen = new Pen(horizontalSepLineColor))
            {
                Point pt1 = Point.Empty;
                Point pt2 = Point.Empty;

                switch (horizontalSepLineStyle)
                {
                    case HorizontalSepLineStyle.Top:
                        pt1 = new Point(3, 0);
                        pt2 = new Point(this.Width - 3, 0);
                        graphics.DrawLine(pen, pt1, pt2);
                        break;
                    case HorizontalSepLineStyle.Bottom:
                        pt1 = new Point(3, this.Height);
                        pt2 = new Point(this.Width - 3, this.Height);
                        graphics.DrawLine(pen, pt1, pt2);
                        break;
                    case HorizontalSepLineStyle.Both:
                        pt1 = new Point(3, 0);
                        pt2 = new Point(this.Width - 3, 0);
                        graphics.DrawLine(pen, pt1, pt2);
                        pt1 = new Point(3, this.Height);
                        pt2 = new Point(this.Width - 3, this.Height);
                        graphics.DrawLine(pen, pt1, pt2);
                        break;
                }
            }
        }
        #endregion

        #region 重写方法
        /// <summary>
        /// The base handler runs first. The hit area is the checkbox square grown by 8 on each
        /// side, (0,0) to (31,31) with the defaults. The toggle goes through the property, so it
        /// repaints before the event is raised.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            Rectangle checkBoxRect = new Rectangle(CheckBoxStartPoint, CheckBoxSize);
            checkBoxRect.Inflate(CheckBoxStartPoint.X, CheckBoxStartPoint.X);//扩大范围

            if (checkBoxRect.Contains(e.Location))
            {
                //禁止checkbox的情况不响应
                if (!IsAllowEditCheck)
                {
                    return;
                }
                IsCheckBoxChecked = !IsCheckBoxChecked;

                if (CheckBoxCheckedChanged != null)
                {
                    CheckBoxCheckedChanged(this, e);
                }
            }
        }
        #endregion
    }
}
