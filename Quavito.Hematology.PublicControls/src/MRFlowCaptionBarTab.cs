/*
 * Paints a caption-bar tab using images and colors from the shared ThemeManager. A checked tab
 * draws the three-part "selected" background, a hovered one the three-part "float" background, and
 * any other tab draws no background at all. When there is text, it is drawn inside the padded area
 * in the menu font and trimmed with an ellipsis. The text color depends on Enabled: the bright
 * color when enabled, the disabled color otherwise.
 */
namespace Quavito.Hematology.PublicControls
{
    using System.Drawing;
    using System.Windows.Forms;

    public class MRFlowCaptionBarTab : MRToolItem
    {
        public override void OnPaint(PaintEventArgs e)
        {
            if (e == null)
            {
                return;
            }
            // Bounds in the surface being painted; e.g. bounds (10, 0, 100, 30) with padding 5 on
            // every side give a text area of (15, 5, 90, 20).
            Rectangle rect = this.Bounds;
            Rectangle rectText = new Rectangle(rect.Left + this.Padding.Left, rect.Top + this.Padding.Top, rect.Width - this.Padding.Horizontal, rect.Height - this.Padding.Vertical);
            // Checked is tested first, so a tab that is both checked and hovered shows the
            // selected background.
            if (this.Checked)
            {
                DrawHelper.Draw3Combination(e.Graphics, ThemeManager.Instance.CaptionBarImageTable.SelectedLeft, ThemeManager.Instance.CaptionBarImageTable.SelectedMiddle, ThemeManager.Instance.CaptionBarImageTable.SelectedRight, rect);
            }
            else if (this.Hovering)
            {
                DrawHelper.Draw3Combination(e.Graphics, ThemeManager.Instance.CaptionBarImageTable.FloatLeft, ThemeManager.Instance.CaptionBarImageTable.FloatMiddle, ThemeManager.Instance.CaptionBarImageTable.FloatRight, rect);
            }
            if (!string.IsNullOrEmpty(this.Text))
            {
                using (StringFormat format = new StringFormat())
                {
                    format.Trimming = StringTrimming.EllipsisCharacter;
                    // Only whole lines are shown; a partly visible last line is left out rather
                    // than clipped.
                    format.FormatFlags = StringFormatFlags.LineLimit;
                    ContentAlignmentHelper.SetStringFormatAlign(format, this.TextAlign);
                    Color fcolor = this.Enabled ? ThemeManager.Instance.ColorTable.TextBright : ThemeManager.Instance.ColorTable.TextBrightDisable;
                    using (SolidBrush SolidBrush = new SolidBrush(fcolor))
                    {
                        e.Graphics.DrawString(this.Text, ThemeManager.Instance.MenuFont, SolidBrush, rectText, format);
                    }
                }
            }
        }
    }
}
