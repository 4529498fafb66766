/*
 * Defines a tab-like menu item control with its own painting, drawn on top of the base painting in
 * a fixed order. It draws separator lines, then a bar along the top edge when checked, then a
 * centered count number. UpdateColor switches the colors by checked state, and when unchecked the
 * back color is transparent so the parent shows through. AutoSize is pinned to false so the layout
 * size set by the caller always holds.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Globalization;
using System.Windows.Forms;
namespace Quavito.Hematology.HostClient {
    public class MPCommonMenuItem : MPMenuItemBase {
		private IContainer components;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion

        private bool ischecked;
        /// <summary>
        /// With these defaults a new item shows the count and reads "0".
        /// </summary>
        private bool hasCount = true;
        private int count;

        /// <summary>
        /// A height of zero or less means OnPaint draws no checked bar.
        /// </summary>
        private int checkedBarHeight = 0;
        private SepLineStyle sepLineStyle;
        private Color sepLineColor = Color.FromArgb(203, 205, 204);
        private Color checkedBarColor = Color.FromArgb(56, 94, 133);
        private Color checkedBackColor = Color.FromArgb(118, 118, 118);
        private Color checkedForeColor = Color.White;
        private Color uncheckedForeColor = Color.White;

        //数量很多的时候显示...
        private static int maxCount = 400000;
        /// <summary>
        /// These fonts are static and shared by every instance. Checked items use the larger bold
        /// font.
        /// </summary>
        private static Font countFont = new Font("Arial Narrow", 20F);
        private static Font checkedCountFont = new Font("Arial Narrow", 28F, FontStyle.Bold);


        private string toolTip = string.Empty;

        public MPCommonMenuItem() {
            InitializeComponent();
            //为了解决拖动鼠标的时候尾巴拖动的问题
            this.DoubleBuffered = true;
            //强制控件不会自动大小
            this.AutoSize = false;
            UpdateColor();
        }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]//强制控件不会自动大小
        public override bool AutoSize {
            get { return base.AutoSize; }
            // The assigned value is ignored and false is always stored, so neither the designer
            // nor code can turn AutoSize on.
            set {
                base.AutoSize = false;
            }
        }

        [DefaultValue(false)]
        public bool Checked {
            get {
                return ischecked;
            }
            set {
                ischecked = value;
                UpdateColor();
                base.Invalidate();
            }
        }

        [DefaultValue(true)]
        public bool HasCount {
            get { return hasCount; }
            set {
                if (value != hasCount) {
                    hasCount = value;
                    base.Invalidate();
                }
            }
        }

        [DefaultValue(false)]
        public int Count {
            get { return count; }
            set {
                if (value != count) {
                    count = value;
                    base.Invalidate();
                }
            }
        }

        /// <summary>
        /// This setter repaints on every assignment, even when the style is unchanged.
        /// </summary>
        public SepLineStyle SeprateLineStyle {
            get { return sepLineStyle; }
            set {
                sepLineStyle = value;
                base.Invalidate();
            }
        }

        public Color SepLineColor {
            get { return sepLineColor; }
            set {
                if (value != sepLineColor) {
                    sepLineColor = value;
                    base.Invalidate();
                }
            }
        }

        [DefaultValue(0)]
        public int CheckedBarHeight {
            get {
                return this.checkedBarHeight;
            }
            set {
                if (value != checkedBarHeight) {
                    checkedBarHeight = value;
                    base.Invalidate();
                }
            }
        }

        public Color CheckedBackColor {
            get { return checkedBackColor; }
            set {
                // UpdateColor assigns BackColor at once, so the new color is visible immediately
                // only while the item is checked.
                if (value != checkedBackColor) {
                    checkedBackColor = value;
                    UpdateColor();
                }
            }
        }

        public Color CheckedForeColor {
            get { return checkedForeColor; }
            set {
                if (value != CheckedForeColor) {
                    checkedForeColor = value;
                    UpdateColor();
                }
            }
        }

        public Color UNCheckedForeColor {
            get { return uncheckedForeColor; }
            set {
                if (value != uncheckedForeColor) {
                    uncheckedForeColor = value;
                    UpdateColor();
                }
            }
        }

        /// <summary>
        /// The count is laid out in a full-width band covering the top 60 pixels.
        /// </summary>
        private Rectangle CountRect {
            get {
                return new Rectangle(0, 0, base.Width, 60);
            }
        }

        public string ToolTip {
            get { return toolTip; }
            set {
                toolTip = value;
            }
        }

        protected override void OnPaint(PaintEventArgs e) {
            if (e == null) return;
            base.OnPaint(e);
            using (Pen linePen = new Pen(this.sepLineColor)) {
                Point p1 = Point.Empty, p2 = Point.Empty;
                // Half styles are drawn always, from a quarter to three quarters of the height;
                // for example, a height of 40 gives a line from y=10 to y=30. Full styles are
                // drawn only while the item is checked and span the whole height. Right-side lines
                // use Width-1 so they stay inside the client area.
                switch (this.sepLineStyle) {
                    case SepLineStyle.LeftHalf:
                        p1 = new Point(0, base.Height / 4);
                        p2 = new Point(0, 3 * base.Height / 4);
                        e.Graphics.DrawLine(linePen, p1, p2);
                        break;
                    case SepLineStyle.RightHalf:
                        p1 = new Point(base.Width - 1, base.Height / 4);
                        p2 = new Point(base.Width - 1, 3 * base.Height / 4);
                        e.Graphics.DrawLine(linePen, p1, p2);
                        break;
                    case SepLineStyle.BothHalf:
                        p1 = new Point(0, base.Height / 4);
                        p2 = new Point(0, 3 * base.Height / 4);
                        e.Graphics.DrawLine(linePen, p1, p2);
                        p1 = new Point(base.Width - 1, base.Height / 4);
                        p2 = new Point(base.Width - 1, 3 * base.Height / 4);
                        e.Graphics.DrawLine(linePen, p1, p2);
                        break;
                    case SepLineStyle.LeftFull:
                        if (this.Checked) {
                            p1 = new Point(0, 0);
                            p2 = new Point(0, base.Height);
                            e.Graphics.DrawLine(linePen, p1, p2);
                        }
                        break;
                    case SepLineStyle.RightFull:
                        if (this.Checked) {
                            p1 = new Point(base.Width - 1, 0);
                            p2 = new Point(base.Width - 1, base.Height);
                            e.Graphics.DrawLine(linePen, p1, p2);
                        }
                        break;
                    case SepLineStyle.BothFull:
                        if (this.Checked) {
                            p1 = new Point(0, 0);
                            p2 = new Point(0, base.Height);
                            e.Graphics.DrawLine(linePen, p1, p2);
                            p1 = new Point(base.Width - 1, 0);
                            p2 = new Point(base.Width - 1, base.Height);
                            e.Graphics.DrawLine(linePen, p1, p2);
                        }
                        break;
                    default:
                        break;
                }
            }

            // The pen runs along y=0 with the bar height as its width. GDI+ centers a pen on its
            // line by default, so only about the lower half of that thickness lands inside the
            // control.
            if (Checked && checkedBarHeight > 0) {
                using (Pen barPen = new Pen(checkedBarColor, checkedBarHeight)) {
                    e.Graphics.DrawLine(barPen, Point.Empty, new Point(base.Width, 0));
                }
            }

            //画数量
            if (this.hasCount) {
                // The container scopes the TextRenderingHint change, so EndContainer restores the
                // previous setting for any later painting.
                GraphicsContainer container = e.Graphics.BeginContainer();
                e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
                Color color = Checked ? checkedForeColor : uncheckedForeColor;
                using (SolidBrush brush = new SolidBrush(color)) {
                    Rectangle rect = CountRect;
                    using (StringFormat format = new StringFormat()) {
                        format.Alignment = StringAlignment.Center;
                        // Far line alignment places the number at the bottom of the text
                        // rectangle.
                        format.LineAlignment = StringAlignment.Far;
                        format.Trimming = StringTrimming.EllipsisWord;
                        Font countPaintFont = Checked ? checkedCountFont : countFont;
                        // This widens the band by 2 pixels on each side and resizes it around its
                        // center to the font height. For example, a font height of 32 gives
                        // dy=(32-60)/2=-14, so the rectangle spans y=14 to 46. Integer division
                        // truncates, so an odd difference leaves the height one pixel larger.
                        rect.Inflate(2, (countPaintFont.Height - rect.Height) / 2);
                        // Invariant culture keeps the digits free of culture-specific formatting.
                        string sCount = this.count > maxCount ? "..." : this.count.ToString(CultureInfo.InvariantCulture);
                        e.Graphics.DrawString(sCount, countPaintFont, brush, rect, format);
                    }
                }
                e.Graphics.EndContainer(container);
            }

        }

        private void UpdateColor() {
            if (ischecked) {
                BackColor = checkedBackColor;
                ForeColor = checkedForeColor;
            } else {
                BackColor = Color.Transparent;
                ForeColor = uncheckedForeColor;
            }
        }


	}
}
