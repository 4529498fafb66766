/*
 * A DataGridView check-box column whose cells can hide their check box and draw a description
 * string to the right of it. The column constructor installs a CheckBoxCell as template, and the
 * CellTemplate setter rejects templates of other types. Each cell lets the base class draw the
 * check box first, optionally paints over it with the background colour, then draws its
 * description text in the remaining area.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace LabXpertDmuClient
{
    public class CheckBoxColumn : DataGridViewCheckBoxColumn
    {
        public CheckBoxColumn()
        {
            this.CellTemplate = new CheckBoxCell();
        }

        public override DataGridViewCell CellTemplate
        {
            get => base.CellTemplate;
            set
            {
                // A null template passes; any other value whose type CheckBoxCell cannot be
                // assigned to raises InvalidCastException.
                if (value != null && !value.GetType().IsAssignableFrom(typeof(CheckBoxCell)))
                {
                    throw new InvalidCastException("Must be a CheckBoxCell");
                }
                base.CellTemplate = value;
            }
        }
    }

    public class CheckBoxCell : DataGridViewCheckBoxCell
    {
        /// <summary>
        /// Starts false, so by default the painted check box is covered until ShowCheckBox is set
        /// to true.
        /// </summary>
        private bool showCheckBox;
        
        private string descText = string.Empty;

        /// <summary>
        /// Text layout shared by every Paint call: left-aligned, vertically centred, cut with an
        /// ellipsis when the description is wider than the space left.
        /// </summary>
        private StringFormat sf = new StringFormat();

        /// <summary>
        /// Reused across paints; its colour is reset to the cell style's ForeColor each time rather
        /// than allocating a brush per paint.
        /// </summary>
        private SolidBrush generalBrush = new SolidBrush(Color.Black);

        public CheckBoxCell()
            : base()
        {
            this.sf.Alignment = StringAlignment.Near;
            this.sf.LineAlignment = StringAlignment.Center;
            this.sf.Trimming = StringTrimming.EllipsisCharacter;
        }

        public string DescText
        {
            get => this.descText;
            set
            {
                // Only a real change repaints; setting either property requires the cell to belong
                // to a grid, because DataGridView is dereferenced here.
                if (this.descText != value)
                {
                    this.descText = value;
                    this.DataGridView.InvalidateCell(this);
                }
            }
        }

        public bool ShowCheckBox
        {
            get => this.showCheckBox;
            set
            {
                if (this.showCheckBox != value)
                {
                    this.showCheckBox = value;
                    this.DataGridView.InvalidateCell(this);
                }
            }
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates elementState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            //checkbox
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);

            Rectangle rect = cellBounds;

            // With the check box hidden, the area inset by one pixel (keeping the grid border) is
            // filled with the selection or normal back colour, erasing the box the base call drew.
            if (!this.showCheckBox)
            {
                rect.Inflate(-1, -1);
                graphics.FillRectangle(new SolidBrush(this.Selected ? cellStyle.SelectionBackColor : cellStyle.BackColor), rect);
            }

            // The text starts 20 pixels in to clear the check box. Example: cell X=0, Width=100
            // gives text X=20, Width=80; when the box is hidden the inset applies first, giving
            // X=21, Width=78.
            int ckbSize = 20;
            rect.Width -= ckbSize;
            rect.X += ckbSize;

            this.generalBrush.Color = cellStyle.ForeColor;

            // The container isolates the TextRenderingHint change so it is undone by EndContainer
            // and does not leak into later painting on the same Graphics.
            GraphicsContainer container = graphics.BeginContainer();

            graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            
            //desc
            graphics.DrawString(this.descText, cellStyle.Font, this.generalBrush, rect, this.sf);
            graphics.EndContainer(container);
        }
    }
}
