using PrintPlatform.Common;

namespace PrintPlatform.DrawObjs
{
    /// <summary>
    /// 表格列显示样式
    /// </summary>
    public enum ColumnDisplayStyle : int
    {
        /// <summary>
        /// 仅文本
        /// </summary>
        Text = 0,

        /// <summary>
        /// 仅图形
        /// </summary>
        Graph,

        /// <summary>
        /// 先显示文本再显示图形
        /// </summary>
        MixtureGraphFront,

        /// <summary>
        /// 先显示图形再显示文本
        /// </summary>
        MixtureGraphBehind,

        /// <summary>
        /// 文本在图形中间
        /// </summary>
        MixtureGraphMid,
    }
}
