/*
 * Grid cell that shows a parameter result as text and, when IsDrawFlag is set, a small
 * microscopic-check icon at its right edge. Paint lets the base class draw background and borders
 * with no value, then PaintPrivate draws the formatted text itself through DrawRefString and adds
 * the icon. Editing goes through an MRTextBoxEditingControl whose length limit and selection are
 * set when it is attached.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.ClientCommonTypes;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using Quavito.Hematology.CustomControls;


namespace LabXpertDmuClient
{
    /// <summary>
    /// Provides a cell that uses a TextBox to edit its contents. Drawing process considers cell
    /// contents formatted using the FormattedValue property.
    /// </summary>
    public class DataGridViewResultCell : DataGridViewTextBoxCell
    {
        private static readonly Type DefaultValueType = typeof(string);
        public DataGridViewResultCell() : base() 
        {
            // The icon stays hidden until something sets IsDrawFlag, as MicroResultControl does
            // from a parameter's review status.
            this.IsDrawFlag = false;
        }

        public bool IsDrawFlag { get; set; }

        public override System.Type EditType
        {
            get { return typeof(MRTextBoxEditingControl); }
        }

        public override System.Type ValueType
        {
            get { return DefaultValueType; }
        }

        public override object Clone()
        {
            DataGridViewResultCell cell = (DataGridViewResultCell)base.Clone();
            return cell;
        }

        public override void InitializeEditingControl(
            int rowIndex, 
            object initialFormattedValue, 
            DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);

            MRTextBoxEditingControl tb = this.DataGridView.EditingControl as MRTextBoxEditingControl;
            if (tb != null)
            {
                // Copies the cell's MaxInputLength so the editor enforces the same limit, and
                // selects everything so typing replaces the old value.
                tb.MaxLength = MaxInputLength;
                tb.SelectAll();
            }
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            if (cellStyle == null)
            {
                throw new ArgumentNullException("cellStyle");
            }

            // Passing null value and formatted value keeps the base class from drawing text, which
            // PaintPrivate draws instead.
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState,
                null, null, errorText, cellStyle, advancedBorderStyle, paintParts);

            // Uses this cell's own RowIndex rather than the rowIndex argument, so nothing more is
            // drawn for a cell whose RowIndex is below zero, such as a shared cell.
            if (this.RowIndex >= 0)
            {
                PaintPrivate(graphics, cellBounds, cellStyle, 
                    advancedBorderStyle);
            }
        }

        /// <summary>
        /// 绘制单元格字串。
        /// </summary>
        private void DrawRefString(Graphics g, RectangleF rect, DataGridViewCellStyle cellStyle)
        {
            using (SolidBrush sb = new SolidBrush(cellStyle.ForeColor))
            {
                using (StringFormat sf = new StringFormat())
                {
                    sf.Alignment = StringAlignment.Near;
                    sf.LineAlignment = StringAlignment.Center;
                    // The container scopes the ClearType hint so EndContainer restores the grid's
                    // Graphics settings after the string is drawn.
                    System.Drawing.Drawing2D.GraphicsContainer container = g.BeginContainer();
                    g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                    g.DrawString(
                        this.FormattedValue.ToString().ToString(CultureInfo.CurrentCulture)
                        , cellStyle.Font
                        , sb
                        , rect
                        , sf);
                    g.EndContainer(container);
                }
            }
        }

        /// <summary>
        /// 绘制单元格字串，需要时绘制镜检标识。
        /// </summary>
        private Rectangle PaintPrivate(Graphics graphics, Rectangle cellBounds,        // cell bounds
            DataGridViewCellStyle cellStyle,
            DataGridViewAdvancedBorderStyle advancedBorderStyle)
        {
            // Null or empty text skips both the string and the icon, so a flagged cell without a
            // result shows nothing.
            if (this.FormattedValue != null && 
                !string.IsNullOrEmpty(this.FormattedValue.ToString()))
            {
                Rectangle borderWidths = this.BorderWidths(advancedBorderStyle);
                Rectangle resultBounds = cellBounds;

                // Shrinks the area by the border widths so text and icon stay inside the borders.
                resultBounds.Offset(borderWidths.X, borderWidths.Y);
                resultBounds.Width -= borderWidths.Right;
                resultBounds.Height -= borderWidths.Bottom;

                DrawRefString(graphics, resultBounds, cellStyle);

                // Builds a square at the right end whose side is the inner height minus 2; inner
                // bounds at X 0, width 100, height 20 give X 80, one pixel down, 18 by 18. The
                // text is drawn first, so the icon covers any text reaching that far.
                resultBounds = new Rectangle(resultBounds.X + resultBounds.Width - resultBounds.Height
                    , resultBounds.Y + 1, resultBounds.Height - 2, resultBounds.Height - 2);
                if (IsDrawFlag)
                    graphics.DrawImage(FrequentUseImages.ListStatus_Microscopic, resultBounds);
            }

            return Rectangle.Empty;
        }
    }
}
