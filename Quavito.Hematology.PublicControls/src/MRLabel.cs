/*
 * A label that is also an IPrint element. Draw paints its background and text into a target
 * rectangle, with a font size scaled by the ratio of target width to the label's own width.
 * SetDrawData replaces the text with the data to print.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// 标签控件，可作为打印元素输出其文本
    /// </summary>
    public class MRLabel : Label, IPrint
    {
        public MRLabel()
            : base()
        {
        }

        [DefaultValue("")]
        public string Identifier { get; set; }

        [DefaultValue("")]
        public string PrintId { get; set; }

        [DefaultValue(false)]
        public bool HasSetData { get; set; }

        [DefaultValue(true)]
        public bool PageRepeatPrint { get; set; }

        [DefaultValue(false)]
        public bool IsPrintBorderLine { get; set; }

        public virtual Rectangle Rect
        {
            // Bounds are in the parent's client coordinates.
            get { return this.Bounds; }
        }

        /// <summary>
        /// Prints the text with the label's font, scaled to the target width, and its alignment.
        /// </summary>
        public virtual void Draw(ILogicGraphics gphs, Rectangle rect)
        {
            // The check on the label's own width also guards the division that computes the scale
            // below.
            if (gphs == null || rect.Width <= 0 || rect.Height <= 0 || this.Width <= 0)
            {
                return;
            }

            // A transparent background is not painted, so whatever is already on the page shows
            // through.
            if (this.BackColor != Color.Transparent)
            {
                gphs.FillRectangle(this.BackColor, rect);
            }

            if (string.IsNullOrEmpty(this.Text))
            {
                return;
            }

            using (StringFormat drawFormat = new StringFormat())
            {
                drawFormat.Trimming = StringTrimming.EllipsisCharacter;
                ContentAlignmentHelper.SetStringFormatAlign(drawFormat, this.TextAlign);
                // Example: a 200-pixel-wide label with a 12-point font, printed into a 400-wide
                // rectangle, gives scale 2 and a 24-point font. Only the width ratio counts; the
                // target height plays no part.
                float scale = (float)rect.Width / (float)this.Width;
                using (Font printFont = new Font(this.Font.FontFamily, scale * this.Font.Size, this.Font.Style))
                {
                    gphs.DrawString(this.Text, printFont, this.ForeColor, rect, drawFormat);
                }
            }
        }

        /// <summary>
        /// A string (or any object) becomes the label's text.
        /// </summary>
        public virtual void SetDrawData(object data)
        {
            // Null data leaves both the text and HasSetData as they were.
            if (data != null)
            {
                this.Text = data.ToString();
                this.HasSetData = true;
            }
        }
    }
}
