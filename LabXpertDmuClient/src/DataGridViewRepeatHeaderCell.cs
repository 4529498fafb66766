/*
 * Each setter stores its value and asks the owning grid to repaint just this cell. The Paint
 * override draws the two titles itself over the base's background and border. While IsSelected is
 * true, it uses the selection fore color and a bold font.
 */
using System.Drawing;
using System.Windows.Forms;

namespace LabXpertDmuClient
{
    /// <summary>
    /// Column header of one run in the repeat grids: the instrument on the first line, the analyse
    /// time on the second, highlighted while the run is the selected one.
    /// </summary>
    public class DataGridViewRepeatHeaderCell : DataGridViewColumnHeaderCell
    {
        private string firstTitle = string.Empty;
        private string secondTitle = string.Empty;
        private bool isSelected;

        public string FirstTitle
        {
            get { return firstTitle; }
            set { firstTitle = value ?? string.Empty; Repaint(); }
        }

        public string SecondTitle
        {
            get { return secondTitle; }
            set { secondTitle = value ?? string.Empty; Repaint(); }
        }

        public bool IsSelected
        {
            get { return isSelected; }
            set { isSelected = value; Repaint(); }
        }

        private void Repaint()
        {
            // A cell not yet in a grid, or one without a column, has nothing to invalidate. The
            // new value still shows on the next paint.
            if (this.DataGridView != null && this.ColumnIndex >= 0)
            {
                this.DataGridView.InvalidateCell(this);
            }
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates dataGridViewElementState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // The base draws background and border only; the two titles are drawn here.
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, dataGridViewElementState, value, string.Empty, errorText, cellStyle, advancedBorderStyle,
                paintParts & ~DataGridViewPaintParts.ContentForeground);

            Color foreColor = isSelected ? cellStyle.SelectionForeColor : cellStyle.ForeColor;
            // The bold font is created on every paint and freed in the finally. The style's own
            // font is left alone, since it belongs to the style.
            Font font = isSelected ? new Font(cellStyle.Font, FontStyle.Bold) : cellStyle.Font;
            try
            {
                // Integer halving gives the extra pixel of an odd height to the second line. A 41
                // pixel header gives 20 pixels to the first title and 21 to the second.
                int half = cellBounds.Height / 2;
                Rectangle firstRect = new Rectangle(cellBounds.X, cellBounds.Y, cellBounds.Width, half);
                Rectangle secondRect = new Rectangle(cellBounds.X, cellBounds.Y + half, cellBounds.Width, cellBounds.Height - half);
                TextFormatFlags flags = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis;
                TextRenderer.DrawText(graphics, firstTitle, font, firstRect, foreColor, flags);
                TextRenderer.DrawText(graphics, secondTitle, font, secondRect, foreColor, flags);
            }
            finally
            {
                if (!ReferenceEquals(font, cellStyle.Font))
                {
                    font.Dispose();
                }
            }
        }
    }
}
