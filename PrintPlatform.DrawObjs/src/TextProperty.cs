/*
 * Print text colours stored as int ARGB values, with PropertyFlag bits marking which apply;
 * TextStyle.FillTextStyle tests BackColorFlag and TextColorFlag, and Empty returns a new instance
 * each time.
 */
namespace PrintPlatform.DrawObjs
{
    /// <summary>
    /// 打印文本属性：PropertyFlag标记哪些属性有效（0x02背景色，0x04文本颜色），颜色为ARGB值
    /// </summary>
    public class TextProperty
    {
        /// <summary>
        /// Bit 0x01 is not defined here.
        /// </summary>
        public const uint BackColorFlag = 0x02;
        public const uint TextColorFlag = 0x04;

        public uint PropertyFlag { get; set; }

        public int BackColor { get; set; }

        public int TexTColor { get; set; }

        /// <summary>
        /// 没有任何属性被标记
        /// </summary>
        public bool IsEmpty
        {
            get { return PropertyFlag == 0; }
        }

        /// <summary>
        /// 空属性，每次取得一个新实例
        /// </summary>
        public static TextProperty Empty
        {
            get { return new TextProperty(); }
        }
    }
}
