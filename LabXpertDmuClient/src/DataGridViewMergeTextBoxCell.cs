/*
 * Draws a text box cell whose content can span a block of merged cells. This happens when the
 * owning grid is a HistoryTrendAllInfoDataGridView and that grid reports the column as mergeable.
 * Paint first fills the cell's own background. For merge columns it then lays out a string or
 * image against the merge rectangle that the grid returns, clipped to this cell's bounds, so every
 * cell of the block paints its own slice of one shared picture. Other value types, other columns
 * and other grids fall back to base painting. Last, right and bottom grid lines are drawn along
 * the merge rectangle, or along the cell when it isn't merged, again clipped to the cell.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;

namespace LabXpertDmuClient
{
    /// <summary>
    /// 表格可合并单元格类
    /// </summary>
    /// <remarks>
    /// 1、此类继承自TextBoxCell类
    /// 2、此类的工作流程是
    ///		（1）Paint通知需要绘制，可能会向Datagridview内滚动时需要重绘，也可能是Datagridview重新绘制了，此时该主型的Value值也需要重绘
    ///		（2）从表格取得合并后的矩形
    ///		（3）判断给出的矩形区域的情况，找到和当前cellBounds相关的矩形情况
    /// </remarks>
    public class DataGridViewMergeTextBoxCell : DataGridViewTextBoxCell
    {
        /// <summary>
        /// 自定义表格支持合并单元格类构造函数
        /// </summary>
        public DataGridViewMergeTextBoxCell()
            : base()
        {
            
        }
       
        /// <summary>
        /// 绘制单元格
        /// </summary>
        /// <see cref="System.Windows.Forms.DataGridViewTextBoxCell"/>
        /// <param name="graphics">当前Graphics</param>
        /// <param name="clipBounds">绘制的小矩形区域，主要用于滚动到半行的情况</param>
        /// <param name="cellBounds">当前单元格的矩形，是在drawgridview上的绝对位置</param>
        /// <param name="rowIndex">单元格的行索引号</param>
        /// <param name="cellState">当前单元格的状态</param>
        /// <param name="value">单元格绘制值object类型</param>
        /// <param name="formattedValue">当前单元格的格式化的值</param>
        /// <param name="errorText">单元格的错误文字</param>
        /// <param name="cellStyle">单元格的类型</param>
        /// <param name="advancedBorderStyle">单元格边框类型</param>
        /// <param name="paintParts">绘制的部分</param>
        protected override void Paint(Graphics graphics,
            Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates cellState, object value,
            object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle,
            DataGridViewAdvancedBorderStyle advancedBorderStyle,
            DataGridViewPaintParts paintParts)
        {

            #region 1 绘制单元格
            // The background covers only this cell's bounds in the style's back color, merged or
            // not, and is painted first so content and lines land on top of it.
            if ((paintParts &
                DataGridViewPaintParts.Background) != 0)
            {
                using (SolidBrush cellBackground =
                    new SolidBrush(cellStyle.BackColor))
                {
                    graphics.FillRectangle(cellBackground, cellBounds);
                }
            }
            #endregion

            // Declared outside the content branch because the border step reuses them; when
            // ContentForeground isn't requested they stay false and empty, and borders then follow
            // cellBounds.
            bool onRectangle = false;
            Rectangle mergeRectangle = Rectangle.Empty;
            if ((paintParts & DataGridViewPaintParts.ContentForeground) != 0)
            {
                #region 2 绘制单元格的Value值
                HistoryTrendAllInfoDataGridView gridView = DataGridView as HistoryTrendAllInfoDataGridView;
                // Merging needs both a HistoryTrendAllInfoDataGridView owner and that grid's
                // approval of the column; any other owner takes the base painting path.
                onRectangle = gridView != null && gridView.CheckColumnNeedMerge(ColumnIndex);
                if (onRectangle)
                {
                    // This is the whole merged block's rectangle for this cell; content is
                    // measured against it, while the clip set below limits what this cell actually
                    // paints.
                    mergeRectangle = gridView.GetMergeRectangle(ColumnIndex, RowIndex);
                    // 保存当前的状态，以备后续还原
                    GraphicsContainer savedState = graphics.BeginContainer();

                    // 将剪切区域设置为原先的矩形，其主要是为了向下滚动半行的问题存在
                    graphics.SetClip(cellBounds);
                    // Set inside the container, so EndContainer reverts these quality settings
                    // together with the clip.
                    graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                    graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

                    // Insets the merge rectangle horizontally by the style padding and keeps its
                    // full height; e.g. Left 100, Width 80, padding left 2 and right 3 give X 102
                    // and width 75.
                    Rectangle contentBounds = new System.Drawing.Rectangle(mergeRectangle.Left
                        + cellStyle.Padding.Left, mergeRectangle.Top,
                        mergeRectangle.Width - cellStyle.Padding.Horizontal,
                        mergeRectangle.Height);

                    if (value is string)
                    {
                        // 根据不同矩形状态，使用不同的画string的方法
                        bool multiLineString = cellBounds != mergeRectangle;
                        using (StringFormat sFormat = new StringFormat())
                        {
                            sFormat.Alignment = StringAlignment.Near;
                            // Text too long for the content rectangle is cut with an ellipsis
                            // instead of spilling past it.
                            sFormat.Trimming = StringTrimming.EllipsisCharacter;
                            // A cell whose bounds differ from the merge rectangle belongs to a
                            // larger block, so text is top-aligned in an area 10 pixels shorter
                            // (merge height 60 gives 50); a block of one cell centers its text
                            // vertically instead.
                            if (multiLineString)
                            {
                                contentBounds = new Rectangle(contentBounds.Location,
                                    new Size(contentBounds.Width, contentBounds.Height - 10));
                                sFormat.LineAlignment = StringAlignment.Near;
                            }
                            else
                            {
                                sFormat.LineAlignment = StringAlignment.Center;
                            }

                            using (System.Drawing.SolidBrush foreBrush = new System.Drawing.SolidBrush(cellStyle.ForeColor))
                            {
                                // Every cell in the block draws the same string at the same place,
                                // and the clip shows only its own part, so the pieces line up into
                                // one piece of text.
                                graphics.DrawString(value.ToString(), cellStyle.Font, foreBrush, contentBounds, sFormat);
                            }
                        }
                    }
                    else if (value is Image) // 当为图片单元格时
                    {
                        Image image = value as Image;
                        // An image is centered within the padded merge bounds and, like text,
                        // clipped to this cell.
                        DrawHelper.DrawImage(graphics, image, contentBounds, ContentAlignment.MiddleCenter);
                    }
                    else
                    {
                        // 其实同基类一样，没有必要，这样给一个回退的地方吧
                        base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
                    }
                    // Pairs with the BeginContainer above and restores the clip and rendering
                    // settings for whatever paints after this cell.
                    graphics.EndContainer(savedState);
                }
                else
                {
                    // Cells in columns the grid doesn't merge are painted entirely by the base
                    // class.
                    base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState,
                        value, formattedValue, errorText,
                        cellStyle, advancedBorderStyle, paintParts);
                }
                #endregion
            }
            else
            {
                base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
            }

            #region 3 绘制边框粗线
            if ((paintParts &
                DataGridViewPaintParts.Border) != 0)
            {
                Rectangle borderRect;
                // Borders use the merge rectangle only when the merge path ran and gave a
                // non-empty rectangle.
                if (onRectangle && !mergeRectangle.IsEmpty) 
                {
                    borderRect = mergeRectangle;
                }
                else
                {
                    borderRect = cellBounds;
                }
                HistoryTrendAllInfoDataGridView gridView = DataGridView as HistoryTrendAllInfoDataGridView;
                // True only when this cell is in the grid's current row and in a merge column.
                bool belongtoCurrentLocation = DataGridView.CurrentRow != null
                    && DataGridView.CurrentRow.Index == rowIndex && gridView != null
                    && gridView.CheckColumnNeedMerge(ColumnIndex);
                // Asks the grid whether this cell is the last one of its merged block.
                bool isLine = gridView != null && gridView.IsMergeRectLastCell(ColumnIndex, RowIndex);
		        // The bottom line is left out only for a current-row merge cell that isn't its
		        // block's last cell; every other cell gets it.
		        bool needDrawBottom = belongtoCurrentLocation && !isLine;

                // Clipping to cellBounds means a line traced along the merge rectangle shows only
                // where it crosses this cell, e.g. the block's right edge appears only in cells
                // touching that edge.
                GraphicsContainer graphics_container = graphics.BeginContainer();
                graphics.SetClip(cellBounds);
                using (Pen pen = new Pen(DataGridView.GridColor, 1))
                {
                    // Right and Bottom are exclusive, so the lines sit on Right - 1 and Bottom - 1
                    // to stay inside the rectangle.
                    graphics.DrawLine(pen, borderRect.Right - 1, borderRect.Top,
                        borderRect.Right - 1, borderRect.Bottom - 1);
                    if (!needDrawBottom)
                    {
                        graphics.DrawLine(pen, borderRect.Left, borderRect.Bottom - 1,
                            borderRect.Right - 1, borderRect.Bottom - 1);
                    }
                }
                graphics.EndContainer(graphics_container);
            }
            #endregion

        }
    }
}
