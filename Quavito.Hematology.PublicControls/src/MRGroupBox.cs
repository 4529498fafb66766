using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// This GroupBox supports customized look.
    /// </summary>
    public class MRGroupBox : GroupBox
    {
        /// <summary>
        /// The height of caption.
        /// </summary>
        protected const int CaptionHeight = 28;
        /// <summary>
        /// The left margin of title.
        /// </summary>
        protected const int TitleLeftStart = 20;
        /// <summary>
        /// The bottom margin of title.
        /// </summary>
        protected const int TitleBottomEnd = 7;
        /// <summary>
        /// The nine GroupBox names are handed to DrawHelper.Draw9Combination in this order whenever
        /// TitleStyle is Normal or any value other than Title.
        /// </summary>
        private const string StrGroupBox1 = "GroupBox1";
        private const string StrGroupBox2 = "GroupBox2";
        private const string StrGroupBox3 = "GroupBox3";
        private const string StrGroupBox4 = "GroupBox4";
        private const string StrGroupBox5 = "GroupBox5";
        private const string StrGroupBox6 = "GroupBox6";
        private const string StrGroupBox7 = "GroupBox7";
        private const string StrGroupBox8 = "GroupBox8";
        private const string StrGroupBox9 = "GroupBox9";

        /// <summary>
        /// The nine ClassificationBox names are used in the same order, but only when TitleStyle is
        /// Title.
        /// </summary>
        private const string StrClassificationBox1 = "ClassificationBox1";
        private const string StrClassificationBox2 = "ClassificationBox2";
        private const string StrClassificationBox3 = "ClassificationBox3";
        private const string StrClassificationBox4 = "ClassificationBox4";
        private const string StrClassificationBox5 = "ClassificationBox5";
        private const string StrClassificationBox6 = "ClassificationBox6";
        private const string StrClassificationBox7 = "ClassificationBox7";
        private const string StrClassificationBox8 = "ClassificationBox8";
        private const string StrClassificationBox9 = "ClassificationBox9";

        private bool customSkin = true;

        /// <summary>
        /// Constructs an instance.
        /// </summary>
        public MRGroupBox()
        {
            // OnPaint repaints the whole client area on every pass, so double buffering keeps
            // resizes from flickering.
            DoubleBuffered = true;
            BackColor = Color.Transparent;
        }

        /// <summary>
        /// Indicates whether use the customized skins.
        /// </summary>
        [DefaultValue(true)]
        public bool CustomSkin
        {
            get { return customSkin; }
            set
            {
                // Repaints only on a real change, so assigning the current value costs nothing.
                if (value != customSkin)
                {
                    customSkin = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Hides the BackgroundImage property from the Visual Studio Properties window at design time.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override Image BackgroundImage
        {
            get { return base.BackgroundImage; }
            set { base.BackgroundImage = value; }
        }

        /// <summary>
        /// Hides the BackColor property from the Visual Studio Properties window at design time.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override Color BackColor
        {
            get { return base.BackColor; }
            set
            {
                // The setter changes nothing unless customSkin is true, and then it always stores
                // Transparent, whatever value was passed.
                if (customSkin)
                {
                    base.BackColor = Color.Transparent;
                }
            }
        }

        private Rectangle TitleRect
        {
            // The title's bottom edge sits TitleBottomEnd above CaptionHeight. With a 15 px menu
            // font and Width 200, this gives y = 28 - 15 - 7 = 6, width = 200 - 2 * 20 = 160 and
            // height 15.
            get { return new Rectangle(TitleLeftStart, CaptionHeight - ThemeManager.Instance.MenuFont.Height - TitleBottomEnd, Width - 2 * TitleLeftStart, ThemeManager.Instance.MenuFont.Height); }
        }

        /// <summary>
        /// Gets the default padding.
        /// </summary>
        protected override Padding DefaultPadding
        {
            get
            {
                // Reserves the title height at the top only for the skinned Title style, so child
                // controls start below the caption.
                if (customSkin && TitleStyle.Title == TitleStyle)
                {
                    return new Padding(0, TitleRect.Height, 0, 0);
                }
                return base.DefaultPadding;
            }
        }

        /// <summary>
        /// Gets or sets the title style.
        /// </summary>
        [DefaultValue(TitleStyle.Normal)]
        public TitleStyle TitleStyle { get; set; }

        /// <summary>
        /// Draws the title.
        /// </summary>
        /// <param name="graphics">
        /// The graphics to paint with.
        /// </param>
        /// <param name="rect">
        /// The rectangle to paint in.
        /// </param>
        /// <param name="text">
        /// The title text.
        /// </param>
        protected static void PaintTitle(Graphics graphics, Rectangle rect, string text)
        {
            // A null Graphics or a null or empty text draws nothing.
            if (null == graphics || string.IsNullOrEmpty(text))
            {
                return;
            }
            using (SolidBrush brush = new SolidBrush(ThemeManager.Instance.ColorTable.TextDark))
            {
                using (StringFormat format = new StringFormat())
                {
                    format.Trimming = StringTrimming.EllipsisCharacter;
                    format.Alignment = StringAlignment.Near;
                    format.LineAlignment = StringAlignment.Center;
                    // The container limits the quality settings below to this text. EndContainer
                    // restores the caller's Graphics state.
                    GraphicsContainer container = graphics.BeginContainer();
                    graphics.SmoothingMode = SmoothingMode.HighQuality;
                    graphics.CompositingQuality = CompositingQuality.HighQuality;
                    graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
                    graphics.DrawString(text, ThemeManager.Instance.MenuFont, brush, rect, format);
                    graphics.EndContainer(container);
                }
            }
        }

        /// <summary>
        /// Raises the <see cref="Control.PaddingChanged"/> event.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
        protected override void OnPaddingChanged(EventArgs e)
        {
            if (customSkin && TitleStyle.Title == TitleStyle)
            {
                Padding padding = Padding;
                // Raises Top to at least the title height. Assigning Padding runs this method
                // again, but Top then equals the height, so it stops after one extra pass.
                if (padding.Top < TitleRect.Height)
                {
                    padding.Top = TitleRect.Height;
                    Padding = padding;
                }
            }
            base.OnPaddingChanged(e);
        }

        /// <summary>
        /// Raises the <see cref="Control.Paint"/> event.
        /// </summary>
        /// <param name="e">E.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // base.OnPaint is skipped when skinned, so the stock frame and caption are never drawn
            // over the skin. The background is painted first so the title lands on top of it.
            if (customSkin)
            {
                PaintBackground(e);
                PaintTitle(e);
            }
            else
            {
                base.OnPaint(e);
            }
        }

        /// <summary>
        /// Paints the background.
        /// </summary>
        /// <param name="e">
        /// A <see cref="PaintEventArgs"/> that contains the event data.
        /// </param>
        protected virtual void PaintBackground(PaintEventArgs e)
        {
            if (null == e)
            {
                return;
            }
            switch (TitleStyle)
            {
                case TitleStyle.Title:
                    DrawHelper.Draw9Combination(e.Graphics, StrClassificationBox1, StrClassificationBox2, StrClassificationBox3,
                        StrClassificationBox4, StrClassificationBox5, StrClassificationBox6, StrClassificationBox7, StrClassificationBox8, StrClassificationBox9, new Rectangle(0, 0, Width, Height));
                    break;
                case TitleStyle.Normal:
                default:
                    DrawHelper.Draw9Combination(e.Graphics, StrGroupBox1, StrGroupBox2, StrGroupBox3,
                        StrGroupBox4, StrGroupBox5, StrGroupBox6, StrGroupBox7, StrGroupBox8, StrGroupBox9, new Rectangle(0, 0, Width, Height));
                    break;
            }
        }

        /// <summary>
        /// Paints the title.
        /// </summary>
        /// <param name="e">
        /// A <see cref="PaintEventArgs"/> that contains the event data.
        /// </param>
        protected virtual void PaintTitle(PaintEventArgs e)
        {
            if (null == e)
            {
                return;
            }
            // Uses the control's Text. A null or empty Text leaves the caption blank.
            PaintTitle(e.Graphics, TitleRect, Text);
        }
    }
}
