/*
 * A mutable text style of alignment and two colours; FillTextStyle lets a TextProperty override
 * only the colours its flags mark.
 */
using System.Drawing;

namespace PrintPlatform.DrawObjs
{
    /// <summary>
    /// 文本样式：对齐方式、背景色与文本颜色
    /// </summary>
    public class TextStyle
    {
        public Alignment align;
        public Color backColor;
        public Color textColor;

        public TextStyle()
        {
        }

        public TextStyle(Alignment align, Color backColor, Color textColor)
        {
            this.align = align;
            this.backColor = backColor;
            this.textColor = textColor;
        }

        /// <summary>
        /// 用文本属性中标记的颜色覆盖样式
        /// </summary>
        public void FillTextStyle(TextProperty property)
        {
            // Each flag is tested on its own, and an unmarked colour keeps its value. Example:
            // PropertyFlag 0x04 changes only textColor.
            if ((property.PropertyFlag & TextProperty.BackColorFlag) != 0)
            {
                backColor = Color.FromArgb(property.BackColor);
            }
            if ((property.PropertyFlag & TextProperty.TextColorFlag) != 0)
            {
                textColor = Color.FromArgb(property.TexTColor);
            }
        }
    }
}
