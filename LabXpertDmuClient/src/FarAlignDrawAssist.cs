/*
 * Draws a string split on single spaces across a rectangle. A string with no spaces is centered.
 * Otherwise every piece but the last is drawn left-aligned, and the rectangle is moved right past
 * each one plus an even share of the spare width. The last piece is then right-aligned in what
 * remains. All calls share one static StringFormat, and each branch sets its Alignment before
 * drawing.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace LabXpertDmuClient
{
    /// <summary>
    /// 自定义文本输出
    /// 如果文本由空格分割开, 空格数大于1,以空格分开的文本分列两边
    /// 如果文本由空格分割开，空格数小于1或者等于1,以空格分开的文本略向两侧集中
    /// </summary>
    public sealed class FarAlignDrawAssist
    {
        /// <summary>
        /// Shared by every call, and its Alignment is changed during drawing, so its value after a
        /// call depends on which branch ran last.
        /// </summary>
        private static StringFormat strformatFarAlign = CreateFarAlignStringFormat();
        private FarAlignDrawAssist()
        { 
        }

        public static void DrawTextFarAlign(Graphics graphics,
            Font font,
            Brush brush,
            Rectangle rectContent, 
            string content)
        {
            if (content == null)
            {
                throw new ArgumentNullException("content");
            }

            if (graphics == null)
            {
                throw new ArgumentNullException("graphics");
            }

            //1. 以空格切割字符串
            char[] seperator =new char[]{' '};
            // Each space is a separator, so consecutive spaces produce empty pieces. These still
            // count toward the number of gaps and take part in the layout.
            string[] strs = content.Split(seperator);
            if (strs == null || strs.Length <= 0)
            {
                return;
            }

            GraphicsContainer container = null;
            try 
            {
                // The container saves the Graphics state, so the smoothing and text-hint changes
                // below are undone by EndContainer in finally, even if drawing throws.
                container = graphics.BeginContainer();
                //设置文本抗锯齿
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

                //2. 如果只有一个文本,直接打印
                if (strs.Length <= 1)
                {
                    // A piece with no spaces is centered, and the EllipsisCharacter trimming
                    // shortens it if it is too wide.
                    strformatFarAlign.Alignment = StringAlignment.Center;
                    graphics.DrawString(strs[0], font, brush, rectContent, strformatFarAlign);
                    return;
                }



                //3.计算所有子文本的宽度、平均空格
                float textTotalWidth = 0.0f;
                for (int i = 0; i < strs.Length; i++)
                {
                    SizeF strSize = graphics.MeasureString(strs[i], font);
                    textTotalWidth += strSize.Width;
                }
                int sizeIncrease = 0;//需要增大的宽度
                int integarTextWidth = (int)textTotalWidth;
                if (integarTextWidth < rectContent.Width)
                {
                    // Spreads the spare width evenly over the gaps. Example: width 200 and pieces
                    // measuring 40, 30 and 50 give total 120 and (200-120)/2 = 40 per gap. When
                    // the text is at least as wide as the rectangle, the share stays 0.
                    sizeIncrease = (rectContent.Width - integarTextWidth) / (strs.Length - 1);
                }

                //4.输出文本
                strformatFarAlign.Alignment = StringAlignment.Near;//左对齐
                for (int i = 0; i < strs.Length - 1; i++)
                {
                    bool isIndexLast = (i == strs.Length - 2);//是否为倒数第二个索引

                    graphics.DrawString(strs[i], font, brush, rectContent, strformatFarAlign);
                    SizeF strSize = graphics.MeasureString(strs[i], font);//计算前一个字符串的宽度

                    // The piece before the last advances by its own width only, because
                    // right-aligning the last piece fills the final gap. Example above: X moves by
                    // 80, then 30, leaving 90 pixels for the last piece.
                    int offsetByTextWidth =  isIndexLast? (int)strSize.Width: (int)strSize.Width + sizeIncrease;//文本往右偏移
                    rectContent.X +=  offsetByTextWidth;
                    rectContent.Width -= offsetByTextWidth;
                }

                SizeF lastTextsize = graphics.MeasureString(strs[strs.Length - 1], font);//必须在Alignment设置为默认前计算宽度
                // If the last piece is wider than the space left, the rectangle grows to the left
                // by the difference. Example: 20 left and a 35-wide piece move X back by 15, so it
                // may overlap the previous piece.
                if ((int)lastTextsize .Width >= rectContent.Width)
                {
                    int incrementWidth=(int)lastTextsize.Width-rectContent.Width;
                    rectContent.X-=incrementWidth;
                    rectContent.Width+=incrementWidth;
                }
                //右对齐
                strformatFarAlign.Alignment = StringAlignment.Far;
                graphics.DrawString(strs[strs.Length - 1], font, brush, rectContent, strformatFarAlign);
            }
            finally
            {
                if (container != null)
                graphics.EndContainer(container);
            }
        }

     
        private static StringFormat CreateFarAlignStringFormat()
        {
            StringFormat stringFormat = new StringFormat();
            stringFormat.Alignment = StringAlignment.Center;
            stringFormat.Trimming = StringTrimming.EllipsisCharacter;
            return stringFormat;
        }
    }
}
