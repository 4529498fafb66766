/*
 * Holds one piece of text with the color to draw it in; the default constructor starts with an
 * empty string and Color.Empty, while the two-argument constructor rejects null text with
 * ArgumentNullException. The properties read and write the fields directly.
 */
using System; 
using System.Windows.Forms; 
using System.Drawing; 
using System.Diagnostics.CodeAnalysis;



namespace LabXpertDmuClient
{
	/// <summary>
	/// 绘图对象文本信息包含文本内容和文本颜色
	/// </summary>
	public class DrawLineTextData
	{
		private string text = string.Empty;
		private System.Drawing.Color color = System.Drawing.Color.Empty;

        public DrawLineTextData()
        {
        }
		
        /// <summary>
        /// 构造函数
        /// </summary>
		public DrawLineTextData(string srcText,System.Drawing.Color srcColor)
		{
			if( null == srcText )
			{
				throw new ArgumentNullException("srcText");
			}
			text = srcText;
			color = srcColor;
		}

        /// <summary>
        /// 文本内容
        /// </summary>
		public string Text 
		{
			get
			{
				return text;
			}
            set
            {
                text = value;
            }
		}

        /// <summary>
        /// 文本颜色
        /// </summary>
		public Color Color
		{
			get
			{
				return color;
			}
            set
            {
                color = value;
            }
		}
	}
}
