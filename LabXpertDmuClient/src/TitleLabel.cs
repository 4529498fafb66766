/*
 * Paints a vertical list of title/text entries inside a label. Each entry gets a small square
 * marker at the left edge and a bold title. Its text goes either on the title's own line, after a
 * run of spaces as wide as the title, or on the following lines, wrapped to the content width.
 * GetCanShowItem first lays out the entries from the top to find those whose title has room.
 * OnPaint then repeats the same layout for those entries and, for the last one shown, may replace
 * its text with "......". Both passes must apply the same spacing rules, and layout can set an
 * item's TextNewLine to true on the caller's objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.PublicControls ; 
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D ; 


namespace LabXpertDmuClient
{
    public class TitleLabel:MRLabel
    {
        /// <summary>
        /// The marker square is 5 pixels on each side; with the 4-pixel gap below, content starts 9
        /// pixels right of Padding.Left.
        /// </summary>
        private int signWidth = 5;
        private int signContentSpace = 4;
        private Color signColor = Color.FromArgb(95, 129, 190);
        
        List<TitleLabelItem> items ;
        /// <summary>
        /// The list is kept by reference, not copied; Invalidate schedules a repaint with the new
        /// entries.
        /// </summary>
        public void SetData(List<TitleLabelItem> data)
        {
            this.items = data ; 
            this.Invalidate() ; 
        }

        private Font TitleFont
        {
            get
            {
                // A new Font is made on every read, so each caller owns it and must dispose it, as
                // OnPaint, GetCanShowItem and GetReplaceSpaceString do.
                return new Font(Font.FontFamily,15,FontStyle.Bold,GraphicsUnit.Pixel) ; 
            }
        }

        private Font TextFont
        {
            get
            {
                return new Font(Font.FontFamily, 15, FontStyle.Regular, GraphicsUnit.Pixel);
            }
        }
 
        /// <summary>
        /// 标题的左侧
        /// </summary>
        private int ContentLeft
        {
            // Example: Padding.Left 3 gives a content left edge of 3 + 5 + 4 = 12.
            get { return Padding.Left + signWidth + signContentSpace; }
        }

        private int ContentWidth
        {
            get
            {
                // Example: Width 200, Padding.Right 3 and a content left of 12 leave 185 pixels
                // for wrapped text.
                return Width - Padding.Right - ContentLeft;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The container restores the Graphics state, including the TextRenderingHint set
            // below, when EndContainer runs.
            GraphicsContainer cont = e.Graphics.BeginContainer();
            
            if( items!=null && items.Count>0)
            {
                 int top = Padding.Top ; 
                 int left = ContentLeft ; 
                int contentWidth = ContentWidth;
                // Offset of the marker below the top of its title line.
                int signTop = 6;
                int _space = 3 ; 
                Font titleFont =TitleFont ; 
                Font textFont = TextFont;  
                using (titleFont)
                using (textFont)
                using (Brush signBrush = new SolidBrush(signColor))
                using (Brush titleBrush = new SolidBrush(ForeColor))
                {
                    e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                    // Holds the top of the current title line, so an ellipsis can be drawn beside
                    // the title after top has moved down to a text line.
                    int lastY = top;

                    List<TitleLabelItem> canShowItems = GetCanShowItem(e);
                    foreach (TitleLabelItem item in canShowItems)
                    {
                        // Isspace adds a 10-pixel gap above the item; GetCanShowItem adds the same
                        // gap so the two passes agree.
                        if (item.Isspace == true)
                            top += 10;
                        e.Graphics.FillRectangle(signBrush, GetSignRectangle(top + signTop));
                        e.Graphics.DrawString(item.Title, titleFont, titleBrush, left, top);
                        
                        lastY = top;

                        // The leading spaces push same-line text past the bold title, because text
                        // is drawn from the same left edge as the title.
                        string drawText = GetReplaceSpaceString(e.Graphics, item.Title) + item.Text;
                        // When the combined line is wider than the content area, TextNewLine is
                        // set on the item itself and nothing here clears it again.
                        if (item.AdaptiveLineFeed)
                        {
                            if (contentWidth < e.Graphics.MeasureString(drawText, textFont).Width)
                                item.TextNewLine = true;
                        }
                        if (item.TextNewLine)
                        {
                            // Moving to a new line advances top by the title height plus the
                            // 3-pixel gap, and the text is drawn without the space prefix.
                            top += _space + (int)e.Graphics.MeasureString(item.Title, titleFont).Height;
                            drawText = item.Text;  
                        }
                        drawText = string.IsNullOrEmpty(drawText) ? string.Empty : drawText;
                         if (!string.IsNullOrEmpty(drawText))
                        {
                            // Only the last item that got room can be cut short; earlier ones are
                            // drawn in full.
                            if (item == canShowItems.Last())
                            {
                                //最后一行文字
                                if (item == items.Last())
                                {
                                    //如果最后一行文本能够完全显示
                                    SizeF textSize = e.Graphics.MeasureString(item.Text, textFont, contentWidth);
                                    // The full text is drawn only if this is also the final entry
                                    // of the whole list and its wrapped height, measured on Text
                                    // alone, fits above the bottom padding.
                                    if (top + textSize.Height <= Height - Padding.Bottom)
                                    {
                                        e.Graphics.DrawString(drawText, textFont, titleBrush,
                                            new RectangleF(left, top, contentWidth, 1000));
                                    }
                                    else
                                    {
                                        // Otherwise the ellipsis goes on the title line, at lastY,
                                        // after the title-width spaces.
                                        string endText = GetReplaceSpaceString(e.Graphics, item.Title) + "......";
                                        e.Graphics.DrawString(endText, textFont, titleBrush,
                                            new RectangleF(left, lastY, contentWidth, 1000));
                                    }
                                }
                                else
                                {

                                    // A later entry was left out, so the ellipsis is drawn even
                                    // when this entry's own text would fit.
                                    string endText = GetReplaceSpaceString(e.Graphics, item.Title) + "......";
                                    e.Graphics.DrawString(endText, textFont, titleBrush, new RectangleF(left, lastY, contentWidth, 1000)); 

                                }
                            }
                            else
                            {

                                e.Graphics.DrawString(drawText, textFont, titleBrush, new RectangleF(left, top, contentWidth, 1000));
                            }
                        
                            // The advance uses the same 1000-pixel-high layout box as the draw
                            // call, so wrapped text adds its full wrapped height.
                            top += _space + (int)e.Graphics.MeasureString(drawText, textFont, new SizeF(contentWidth, 1000)).Height;
                        }
                       
                    }
                   
                }

            }
            e.Graphics.EndContainer(cont);
        }

        /// <summary>
        /// 获取可以绘制的区域.
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>

        private List<TitleLabelItem> GetCanShowItem(PaintEventArgs e)
        {
            // Requires items to be non-null; OnPaint checks that before calling.
            int top = Padding.Top;
            int contentWidth = ContentWidth;
            Font textFont = TextFont;  
            Font titleFont = TitleFont;
            int _space = 3; 
            List<TitleLabelItem> result = new List<TitleLabelItem>() ;
            using (textFont)
            using (titleFont)
            using (Brush signBrush = new SolidBrush(signColor))
             using (Brush titleBrush = new SolidBrush(ForeColor))
             {
                 e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                 foreach (TitleLabelItem item in this.items)
                 {
                     if (item.Isspace)
                         top += 10;


                     SizeF titleSize = e.Graphics.MeasureString(item.Title, titleFont, contentWidth);
                     // The pass stops at the first entry whose title would cross the bottom
                     // padding; an entry whose title fits is included even if its text does not,
                     // which is the case OnPaint cuts short.
                     if (top + titleSize.Height > Height - Padding.Bottom)
                     {
                         break;
                     }

                     string drawText = GetReplaceSpaceString(e.Graphics, item.Title) + item.Text;
                     if (item.AdaptiveLineFeed)
                     {
                         // Same adaptive line-break rule as OnPaint, so TextNewLine may already be
                         // set by this pass before drawing begins.
                         if (contentWidth < e.Graphics.MeasureString(drawText, textFont).Width)
                             item.TextNewLine = true;
                     }
                     if (item.TextNewLine)
                     {
                         top += _space + (int)e.Graphics.MeasureString(item.Title, titleFont).Height;
                         drawText = item.Text;
                     }
                     drawText = string.IsNullOrEmpty(drawText) ? string.Empty : drawText;

                     if (!string.IsNullOrEmpty(drawText))
                     {
                         top += _space + (int)e.Graphics.MeasureString(drawText, textFont, new SizeF(contentWidth, 1000)).Height;
                     }
                     result.Add(item); 
                 }
             }
             return result; 
        }


        /// <summary>
        /// 获取替换文本
        /// </summary>
        /// <returns></returns>
        private string GetReplaceSpaceString(Graphics graphics,string title)
        {
            // Starts with one space, so a non-empty title gets one space more than the loop adds;
            // a null or empty title gets no prefix at all.
            string result = " ";
            if (string.IsNullOrEmpty(title) )
                return string.Empty;
              
            Font needFont = TitleFont;
            Font textFont =TextFont ; 
            SizeF titleSize = graphics.MeasureString(title, needFont);

            float titleWidth = titleSize.Width;
            // Measuring two strings that differ by one leading space and subtracting their widths
            // isolates the width of that space in the text font.
            SizeF oneSpaceSize = graphics.MeasureString(" a", textFont);
            float oneWidth = oneSpaceSize.Width;
            float twoWidth = graphics.MeasureString("  a", textFont).Width;
            float spaceWidth = twoWidth - oneWidth;
            float curWidth = 0;
            // Example: a 40-pixel title with 4.5-pixel spaces adds 9 spaces (reaching 40.5),
            // giving 10 spaces in all.
            while (curWidth < titleWidth)
            {
                result += " ";
                curWidth += spaceWidth;
            }
            needFont.Dispose();
            textFont.Dispose();
            return result;
        }

        private Rectangle GetSignRectangle(int ypos)
        {
            // The marker is a square of side signWidth at the left padding edge.
            return new Rectangle(Padding.Left, ypos, signWidth, signWidth); 
        }
    }

    public class TitleLabelItem
    {
        public TitleLabelItem(string title, string text, bool textNewLine ,bool Isspace , bool adaptiveLineFeed)
        {
            Title = title;
            Text = text;
            TextNewLine = textNewLine;
            this.Isspace = Isspace;
            AdaptiveLineFeed = adaptiveLineFeed;
        }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }
        /// <summary> 
        /// 显示文本
        /// </summary>
        public String Text { get; set; }

        /// <summary>
        /// 是否显示到下一行
        /// </summary>
        public bool TextNewLine { get; set; }

        /// <summary>
        /// When true, both layout passes leave a 10-pixel gap above this item.
        /// </summary>
        public bool Isspace { get; set; }

        /// <summary>
        /// When true, layout switches TextNewLine on if the title-width spaces plus the text are
        /// wider than the content area.
        /// </summary>
        public bool AdaptiveLineFeed { get; set; }
    }
}
