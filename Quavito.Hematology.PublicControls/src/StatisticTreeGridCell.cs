using System.Drawing;
using System.Windows.Forms;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// Text cell of a StatisticDataGridView tree column. Its text is indented by the node level,
    /// and a colour block in the cell's fore colour sits in front of the text.
    /// </summary>
    public class StatisticTreeGridCell : MRDataGridViewTextBoxCell
    {
        private const int IndentWidth = 16;
        private const int ColorBlockSize = 10;
        private const int ColorBlockMargin = 4;

        private int level;

        /// <summary>
        /// Width in pixels left of the text: the level indent plus the colour block.
        /// </summary>
        public int LeftPadding
        {
            get { return this.Level * IndentWidth + ColorBlockSize + 2 * ColorBlockMargin; }
        }

        /// <summary>
        /// The colour block, relative to the cell's top-left corner.
        /// </summary>
        public Rectangle ColorBlockBounds
        {
            get
            {
                int height = this.OwningRow == null ? 0 : this.OwningRow.Height;
                return new Rectangle(this.Level * IndentWidth + ColorBlockMargin, (height - ColorBlockSize) / 2,
                    ColorBlockSize, ColorBlockSize);
            }
        }

        private int Level
        {
            get
            {
                StatisticDataGridViewRow row = this.OwningRow as StatisticDataGridViewRow;
                return row == null ? this.level : row.Level;
            }
        }

        /// <summary>
        /// The row is in a grid: the text moves right of the indent and the colour block.
        /// </summary>
        internal void Sited()
        {
            this.level = this.Level;
            Padding padding = this.Style.Padding;
            this.Style.Padding = new Padding(this.LeftPadding, padding.Top, padding.Right, padding.Bottom);
        }

        internal void UNSited()
        {
            Padding padding = this.Style.Padding;
            this.Style.Padding = new Padding(0, padding.Top, padding.Right, padding.Bottom);
        }

        public override object Clone()
        {
            StatisticTreeGridCell cell = (StatisticTreeGridCell)base.Clone();
            cell.level = this.level;
            return cell;
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates cellState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle,
            DataGridViewPaintParts paintParts)
        {
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText,
                cellStyle, advancedBorderStyle, paintParts);

            Rectangle block = this.ColorBlockBounds;
            block.Offset(cellBounds.Location);
            block.Y = cellBounds.Top + (cellBounds.Height - ColorBlockSize) / 2;
            using (SolidBrush brush = new SolidBrush(cellStyle.ForeColor))
            {
                graphics.FillRectangle(brush, block);
            }
        }
    }
}
