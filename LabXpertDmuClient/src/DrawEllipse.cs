/*
 * Draws an ellipse inscribed in the rectangle inherited from DrawRectangle, using the focused or
 * normal fill, border, text color and border width, with optional text centered inside. Hit
 * testing, bounds and normalizing are inherited unchanged, so a click anywhere in the bounding
 * rectangle, corners included, counts as a hit.
 */
using System.Windows.Forms; 
using System.Drawing; 
using System.Drawing.Drawing2D;
using System.Diagnostics.CodeAnalysis;


namespace LabXpertDmuClient
{ 
	public class DrawEllipse : DrawRectangle 
	{
        public DrawEllipse()
            : this(0, 0, 1, 1)
        {
        } 

		public DrawEllipse(int x, int y, int width, int height) 
		{
            // The base default constructor has already set 0,0,1,1; this replaces it through the
            // protected Rectangle property.
            Rectangle = new Rectangle(x,y,width,height);
        }

        /// <summary>
        /// 构造的椭圆对象
        /// </summary>
		public override DrawObject Clone()
		{ 
			DrawEllipse drawObject = new DrawEllipse(); 
            drawObject.Rectangle = this.Rectangle;
			this.FillDrawObjectFields(drawObject); 
			return drawObject; 
		}

		public override void Draw(Graphics g) 
        {
            Color fillColor = this.Focused ? this.FocusedFillColor : this.FillColor;
            Color borderColor = this.Focused ? this.FocusedBorderColor : this.BorderColor;
            Color textColor = this.Focused ? this.FocusedTextColor : this.TextColor;
            int borderWidth = this.Focused ? this.FocusedBorderWidth : this.BorderWidth;

            using (SolidBrush brush = new SolidBrush(fillColor))
            {
                // Normalizing first lets a rectangle stored with negative width or height still
                // fill and outline correctly.
                Rectangle r = GetNormalizedRectangle(Rectangle);

                g.FillEllipse(brush, r);

                if (!string.IsNullOrEmpty(this.Text))
                {
                    // The container limits the text rendering hint change to the text; the border
                    // is drawn last so it sits over both fill and text.
                    GraphicsContainer graphContainer = g.BeginContainer();

                    g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                    using (StringFormat format = new StringFormat())
                    {
                        format.Alignment = StringAlignment.Center;
                        format.LineAlignment = StringAlignment.Center;

                        brush.Color = textColor;

                        g.DrawString(Text, Font, brush, r, format);
                    }

                    g.EndContainer(graphContainer);
                }

                using (Pen pen = new Pen(borderColor, (float)borderWidth))
                {
                    g.DrawEllipse(pen, r);
                }
            }
        }
    }

}
