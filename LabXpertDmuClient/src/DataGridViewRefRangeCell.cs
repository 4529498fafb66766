/*
 * A grid column and cell that paint a reference range graphic with text. Each cell stores a low
 * limit, a measured value and an upper limit through SetData. Painting clears the cell interior
 * and then passes the drawing to RefRangeCustomDraw. Nothing more is drawn while the low limit is
 * negative.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PrintPlatform.DrawObjs;

namespace LabXpertDmuClient
{
    public class DataGridViewRefRangeColumn : DataGridViewImageColumn
    {
        public DataGridViewRefRangeColumn()
        {
            this.CellTemplate = new DataGridViewRefRangeCell();
        }

        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }
            set
            {
                // Null passes through. Otherwise the value's runtime type must be one that a
                // DataGridViewRefRangeCell can be assigned to, or the setter throws.
                if ((value != null) && !value.GetType().IsAssignableFrom(typeof(DataGridViewRefRangeCell)))
                {
                    throw new InvalidCastException("Must be a DataGridViewRefRangeCell");
                }
                base.CellTemplate = value;
            }
        }
    }


    public class DataGridViewRefRangeCell : DataGridViewImageCell
    {

        /// <summary>
        /// -1 marks that no data is set. Paint draws only the background until SetData supplies a
        /// low limit of zero or more.
        /// </summary>
        private float upRangeValue = -1f;
        private float lowRangeValue = -1f;
        private float measureValue = -1f;
        private int fmtValue = 3;
        private float lenMaxUpLow = 10f;
        public Font TextFont { get; set; }
        /// <summary>
        /// Null is ignored. The previous font is disposed after the swap, so the cell owns any font
        /// handed to it, and a caller's font is disposed on the next replacement.
        /// </summary>
        public void SetTextFont(Font font)
        {
            if (font == null)
            {
                return;
            }
            Font textFont = this.TextFont;
            this.TextFont = font;
            if (textFont != null)
            {
                textFont.Dispose();
            }
        }

        public void SetDigitFmt(int value)
        {
            this.fmtValue = value;
        }
        public void SetMaxUpLowLen(float value)
        {
            this.lenMaxUpLow = value;
        }

        public void SetData(float lowValue,float sampValue,float upValue)
        {
            this.lowRangeValue = lowValue;
            this.upRangeValue = upValue;
            this.measureValue = sampValue;
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates elementState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
            Rectangle r = cellBounds;
            Brush brush = new SolidBrush(Color.Black);
            // Shrinks the rectangle one pixel on each side, so the fill covers the base image but
            // leaves the grid lines.
            r.Inflate(-1, -1);
            graphics.FillRectangle(new SolidBrush(this.Selected ? cellStyle.SelectionBackColor : cellStyle.BackColor), r);

            try
            {
                if (this.lowRangeValue >= 0)
                {
                    // TextFont only supplies the size here. If TextFont is null this throws, and
                    // the empty catch leaves the cell showing just its background.
                    RefRangeDrawInfo drawInfo = new RefRangeDrawInfo(this.lowRangeValue,
                        this.measureValue , this.upRangeValue ,this.fmtValue, new Font("宋体", this.TextFont.Size, FontStyle.Regular));
                    // Rounded up to whole pixels, e.g. 10.2 becomes 11.
                    drawInfo.UpLowValueWidth = (int)Math.Ceiling(lenMaxUpLow);
                    RefRangeCustomDraw.CustomDrawRefRangeRectImageAndText(graphics, r, drawInfo, CustomStyle.CustomStyle_Lab,
                        RefRangeDrawType.GraphicAfterText,false);
                }
            }
            catch (Exception)
            {
            }
        }

    }
}
