namespace Quavito.Hematology.HostClient
{
    /// <summary>
    /// 线条类型
    /// </summary>
    public enum LineStyle
    {
        /// <summary>
        /// 无线条，填充满整个单元格
        /// </summary>
        None = 0x00,

        /// <summary>
        /// 左边线
        /// </summary>
        LeftLine = 0x01,

        /// <summary>
        /// 右边线
        /// </summary>
        RightLine = 0x02,

        /// <summary>
        /// 上边线
        /// </summary>
        TopLine = 0x03,

        /// <summary>
        /// 下边线
        /// </summary>
        BottomLine = 0x04,

        /// <summary>
        /// 水平线
        /// </summary>
        HorizontalLine = 0x05,

        /// <summary>
        /// 垂直线
        /// </summary>
        VerticalLine = 0x06,

        /// <summary>
        /// 全部线
        /// </summary>
        AllLine = 0x07
    }
}
