/*
 * Replaces the default text-cell painting with three steps: draw the border, fill the area inside
 * it, then fill the padded content area and pass the formatted text to FarAlignDrawAssist for
 * space-separated alignment. The background and content passes both shrink the cell rectangle by
 * BorderWidths, and the content pass also removes cell padding. Brushes come from a static cache
 * keyed by color and shared by every instance, so each distinct color creates one SolidBrush that
 * later paints reuse.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
namespace LabXpertDmuClient
{
    /// <summary>
    /// 自定义列，显示要求：
    /// 如果文本由空格分割开, 空格数大于1,以空格分开的文本分列两边
    /// 如果文本由空格分割开，空格数小于1或者等于1,以空格分开的文本略向两侧集中
    /// </summary>
    public class FarAlignDataGridViewCell : DataGridViewTextBoxCell
    {
        /// <summary>
        /// Keyed by Color value. Color equality also compares the name, so a named color and an
        /// equal ARGB color get separate brushes.
        /// </summary>
        private static Hashtable cachedBrushes=new Hashtable();
        public FarAlignDataGridViewCell() { }
        /// <summary>
        /// The order matters because later steps paint over earlier ones, and base.Paint is never
        /// called, so these three steps are everything this cell draws.
        /// </summary>
        protected override void Paint(
                Graphics graphics,
                Rectangle clipBounds,
                Rectangle cellBounds,
                int rowIndex,
                DataGridViewElementStates cellState,
                object value,
                object formattedValue,
                string errorText,
                DataGridViewCellStyle cellStyle,
                DataGridViewAdvancedBorderStyle advancedBorderStyle,
                DataGridViewPaintParts paintParts)
        {
            //画边框
            PaintBorder(graphics, clipBounds, cellBounds, cellStyle, advancedBorderStyle);
            
            //画背景
            PaintBackgroud(graphics, clipBounds, cellBounds, cellState,
                cellStyle, advancedBorderStyle, paintParts);
            //画内容
            PaintContent(graphics, clipBounds, cellBounds, cellState, value, formattedValue,cellStyle, advancedBorderStyle, paintParts);
        }
        /// <summary>
        /// 画单元格背景
        /// </summary>
        protected virtual void PaintBackgroud(
            Graphics graphics,
            Rectangle clipBounds,
            Rectangle cellBounds,
            DataGridViewElementStates cellState,
            DataGridViewCellStyle cellStyle,
            DataGridViewAdvancedBorderStyle advanceBorderStyle,
            DataGridViewPaintParts paintParts)
        {
            // Returns unless both Background and SelectionBackground are requested, so a paint
            // call asking for only one of them fills nothing here.
            if (((paintParts & DataGridViewPaintParts.Background) == 0) || ((paintParts & DataGridViewPaintParts.SelectionBackground) == 0))
            {
                return;
            }
            Color backColor = cellStyle.BackColor;
            if((cellState & DataGridViewElementStates.Selected)!=0)
            {
                backColor = cellStyle.SelectionBackColor;
            }

            // Fills only the rectangle inside the border, so the border drawn first by Paint stays
            // visible.
            Rectangle bounds = CalcCellWithoutBorderRectangle(cellBounds, advanceBorderStyle);
            Brush backgroudBrush = GetCachedBrush(backColor);
            graphics.FillRectangle(backgroudBrush,  bounds);
        }

        /// <summary>
        /// Fills the padded content rectangle with the state-dependent back color, then draws the
        /// text. formattedValue must be non-null because ToString is called on it directly.
        /// </summary>
        protected virtual void PaintContent(
            Graphics graphics,
            Rectangle clipBound,
            Rectangle cellBound,
            DataGridViewElementStates cellState,
            object value,
            object formattedValue,
            DataGridViewCellStyle cellStyle,
            DataGridViewAdvancedBorderStyle advanceBorderStyle,
            DataGridViewPaintParts paintParts)
        {
            Rectangle valueBound = CalcContentRectangle(cellBound, cellStyle, advanceBorderStyle);

            Color backColor = cellStyle.BackColor;
            Color foreColor = cellStyle.ForeColor;
            //设置选中的颜色
            if((cellState&DataGridViewElementStates.Selected)!=0)
            {
                backColor=cellStyle.SelectionBackColor;
                foreColor = cellStyle.SelectionForeColor;
            }

            //按要求显示文本
            if ((paintParts & DataGridViewPaintParts.ContentBackground) != 0)
            {
                // Fills only the padded area, so padding keeps the colour PaintBackgroud gave it
                // while the text area takes the selection colour when selected.
                Brush backgroundBrush = GetCachedBrush(backColor);
                graphics.FillRectangle(backgroundBrush, valueBound);
            }

            if ((paintParts & DataGridViewPaintParts.ContentForeground) != 0)
            {
                //按要求重画文本
                FarAlignDrawAssist.DrawTextFarAlign(graphics, cellStyle.Font,
                    GetCachedBrush(foreColor),
                    valueBound, formattedValue.ToString());
            }
        }
        
        /// <summary>
        /// Looks the brush up by color and, on a miss, creates a SolidBrush and stores it, so later
        /// calls with the same color return the same instance.
        /// </summary>
        private static Brush GetCachedBrush(Color clr)
        {
            Brush brush = cachedBrushes[clr] as Brush;
            if (brush != null)
            {
                return brush;
            }
            brush = new SolidBrush(clr);
            cachedBrushes[clr] = brush;

            return brush;
        }

        /// <summary>
        /// Example: a 100x20 area inside the border with Padding(2,3,4,5) is offset by (2,3) and
        /// shrinks to 94x12. With no padding, the area inside the border is returned unchanged.
        /// </summary>
        private Rectangle CalcContentRectangle(Rectangle cellBound,
            DataGridViewCellStyle cellStyle,
            DataGridViewAdvancedBorderStyle advanceBorderStyle)
        {
            Rectangle valueBound = CalcCellWithoutBorderRectangle(cellBound, advanceBorderStyle);
           
            //计算valueBound
            if (cellStyle.Padding == Padding.Empty)
            {
                return valueBound;
            }

            Padding padding = cellStyle.Padding;
            valueBound.Offset(padding.Left, cellStyle.Padding.Top);
            valueBound.Width -= cellStyle.Padding.Horizontal;
            valueBound.Height -= cellStyle.Padding.Vertical;
            return valueBound;
        }

        /// <summary>
        /// BorderWidths packs the left, top, right and bottom widths into X, Y, Width and Height,
        /// so Right and Bottom are left+right and top+bottom. Example: cell (0,0,100,22) with
        /// 1-pixel borders on all sides gives (1,1,98,20).
        /// </summary>
        private Rectangle CalcCellWithoutBorderRectangle(Rectangle cellBounds, DataGridViewAdvancedBorderStyle advanceBorderStyle)
        {
            Rectangle borderWidths = this.BorderWidths(advanceBorderStyle);
            Rectangle valueBounds = cellBounds;
            valueBounds.Offset(borderWidths.X, borderWidths.Y);
            valueBounds.Width -= borderWidths.Right;
            valueBounds.Height -= borderWidths.Bottom;
            return valueBounds;
        }
    }
}
