/*
 * A plain holder for print font settings; PropertyFlag marks which ones apply, IsEmpty is true
 * only when it is FontPropertySetMark.None, and Empty returns a new instance each time, so
 * changing it never affects other callers.
 */
namespace PrintPlatform.DrawObjs
{
    /// <summary>
    /// 打印字体属性：PropertyFlag标记哪些属性有效，字号为磅值
    /// </summary>
    public class FontProperty
    {
        public FontPropertySetMark PropertyFlag { get; set; }

        public float Size { get; set; }

        public bool Bold { get; set; }

        public bool Italic { get; set; }

        public bool StrikeOut { get; set; }

        public bool Underline { get; set; }

        public string Name { get; set; }

        public bool IsEmpty
        {
            get { return PropertyFlag == FontPropertySetMark.None; }
        }

        /// <summary>
        /// 空属性，每次取得一个新实例
        /// </summary>
        public static FontProperty Empty
        {
            get { return new FontProperty(); }
        }
    }
}
