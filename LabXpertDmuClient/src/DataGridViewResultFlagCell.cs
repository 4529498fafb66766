/*
 * Draws result-flag text in a grid cell. Paint lets the base text box cell draw first.
 * PaintPrivate then refills the area inside the borders with the back color and, unless the cell
 * is being edited, calls DrawRefString to draw the cell's Value. A value of exactly HintCount
 * characters is spread over equal-width slots, one character each; any other value is drawn as one
 * horizontally centered, bottom-aligned line. Back-color brushes are cached in a static dictionary
 * shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Globalization;
using System.Windows.Forms;

namespace LabXpertDmuClient
{
    public class DataGridViewResultFlagCell : DataGridViewTextBoxCell
    {
        #region Fields

        /// <summary>
        /// Returned by ValueType, so the grid treats the values of this cell as strings.
        /// </summary>
        private static readonly Type DefaultValueType = typeof(string);

        /// <summary>
        /// Exact character count that switches DrawRefString from one centered line to one slot per
        /// character.
        /// </summary>
        private const int HintCount = 4;

        /// <summary>
        /// Keyed by Color.ToArgb of the cell back color. Each distinct back color adds one brush,
        /// which stays in the dictionary and is reused by every cell of this type.
        /// </summary>
        private static readonly Dictionary<int, SolidBrush> DicBrushes = new Dictionary<int, SolidBrush>();


        #endregion Fields

        #region Constructor

        public DataGridViewResultFlagCell()
        {
        }

        #endregion Constructor

        #region Properties
        public override Type ValueType
        {
            get
            {
                return DefaultValueType;
            }
        }
        #endregion Properties

        #region Methods

        /// <summary>
        /// The cell keeps no instance fields of its own, so the base clone only needs casting to
        /// the derived type.
        /// </summary>
        public override object Clone()
        {
            var dgvcell = (DataGridViewResultFlagCell)base.Clone();
            return dgvcell;
        }
        #endregion Methods

        #region Overriden Methods

        protected override void Paint(Graphics graphics,
            Rectangle clipBounds,
            Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates cellState,
            object value, object formattedValue,
            string errorText, DataGridViewCellStyle cellStyle,
            DataGridViewAdvancedBorderStyle advancedBorderStyle,
            DataGridViewPaintParts paintParts)
        {
            if (cellStyle == null)
            {
                throw new ArgumentNullException("cellStyle");
            }
            // The base paint runs first and draws the borders. PaintPrivate then fills the area
            // inside them, covering the base text, and draws its own text on top.
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState,
                value, formattedValue, errorText, cellStyle,
                advancedBorderStyle, paintParts);
            // A cell of a shared row reports RowIndex -1, so such a cell gets only the base
            // painting.
            if (this.RowIndex >= 0)
            {
                this.PaintPrivate(graphics, cellBounds, rowIndex, formattedValue, cellStyle, advancedBorderStyle, false, true);
            }
        }
        private void DrawRefString(Graphics g, Rectangle rect, DataGridViewCellStyle cellStyle)
        {
            // Draws Value rather than the formatted value; a null Value draws as an empty string.
            string result = Value == null ? string.Empty : Value.ToString();

            using (SolidBrush brush = new SolidBrush(cellStyle.ForeColor))
            {
                using (StringFormat sf = new StringFormat())
                {
                    sf.Alignment = StringAlignment.Center;
                    sf.LineAlignment = StringAlignment.Far;
                    // The container saves the graphics state, so EndContainer undoes the smoothing
                    // and text-hint changes before later painting on the same Graphics.
                    var gc = g.BeginContainer();
                    g.SmoothingMode = SmoothingMode.HighQuality;
                    g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
                    if (result.Length == HintCount)
                    {
                        // Integer division drops any remainder. Example: a rect 82 wide gives
                        // perIQC 20, so the slots start at Left-3, Left+17, Left+37 and Left+57,
                        // each 26 wide. Each slot overlaps its neighbours by 3 pixels on each
                        // side, and the last 2 pixels of the rect are left unused.
                        int perIQC = rect.Width / HintCount;
                        var startX = rect.Left;
                        foreach (var item in result)
                        {
                            var slotRect = new Rectangle(startX - 3, rect.Y, perIQC + 6, rect.Height);
                            g.DrawString(item.ToString(CultureInfo.CurrentCulture), cellStyle.Font, brush, slotRect, sf);
                            startX += perIQC;
                        }
                    }
                    else
                    {
                        g.DrawString(result, cellStyle.Font, brush, rect, sf);
                    }
                    g.EndContainer(gc);
                }
            }
        }

        /// <summary>
        /// Computes the content rectangle and draws into it. The only caller passes
        /// computeContentBounds false and paint true, and the returned rectangle is always Empty.
        /// </summary>
        private Rectangle PaintPrivate(Graphics graphics,
            Rectangle cellBounds,
            int rowIndex,
            object formattedValue,
            DataGridViewCellStyle cellStyle,
            DataGridViewAdvancedBorderStyle advancedBorderStyle,
            bool computeContentBounds,
            bool paint)
        {
            SolidBrush dgvCellBrush;
            Rectangle resultBounds = Rectangle.Empty;
            // BorderWidths carries the left and top widths in X and Y and the right and bottom
            // widths in Width and Height. The rect is therefore moved past the left and top
            // borders and shrunk by the right and bottom ones.
            var borderWidths = this.BorderWidths(advancedBorderStyle);
            Rectangle valBounds = cellBounds;
            valBounds.Offset(borderWidths.X, borderWidths.Y);
            valBounds.Width -= borderWidths.Right;
            valBounds.Height -= borderWidths.Bottom;
            var currentCell = this.DataGridView.CurrentCellAddress;
            var atCurrentCell = (currentCell.X == this.ColumnIndex && currentCell.Y == rowIndex);
            // The text is suppressed only while this cell is current and an editing control
            // exists, so the editor is not overdrawn.
            bool cellCurrent = (atCurrentCell && this.DataGridView.EditingControl != null);

            if (!DicBrushes.TryGetValue(cellStyle.BackColor.ToArgb(), out dgvCellBrush))
            {
                dgvCellBrush = new SolidBrush(cellStyle.BackColor);
                DicBrushes.Add(cellStyle.BackColor.ToArgb(), dgvCellBrush);
            }
            graphics.FillRectangle(dgvCellBrush, valBounds);

            if (cellStyle.Padding != Padding.Empty)
            {
                // With right-to-left layout, the leading padding is the Right value.
                int left = this.DataGridView.RightToLeft == RightToLeft.Yes ? cellStyle.Padding.Right : cellStyle.Padding.Left;
                valBounds.Offset(left, cellStyle.Padding.Top);
                valBounds.Width = valBounds.Width - cellStyle.Padding.Horizontal;
                valBounds.Height = valBounds.Height - cellStyle.Padding.Vertical;
            }
            // Nothing is drawn unless the formatted value is a string, even though DrawRefString
            // then draws Value.
            string formattedString = formattedValue as string;
            if (formattedString != null)
            {
                if ((paint && !cellCurrent) || computeContentBounds)
                {
                    // Example: a content height of 22 without wrapping moves down 2 and shrinks by
                    // 3, to 19.
                    int yoffset = (cellStyle.WrapMode == DataGridViewTriState.True) ? 1 : 2;
                    valBounds.Offset(0, yoffset);
                    valBounds.Height -= yoffset + 1;
                    if (valBounds.Width > 0 && valBounds.Height > 0)
                    {
                        this.DrawRefString(graphics, valBounds, cellStyle);
                    }
                }
            }
            return resultBounds;
        }

        #endregion Overriden Methods
    }
}
