namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// 画不同样式的线条
    /// </summary>
    public enum LineStyle
    {
        /// <summary>
        /// 斜线
        /// </summary>
        Italic,

        /// <summary>
        /// 横向线条
        /// </summary>
        Horizontal,

        /// <summary>
        /// 纵向线条
        /// </summary>
        Vertical
    }

    /// <summary>
    /// 命令菜单滚动方式
    /// </summary>
    public enum MRCommandBarScrollStyle
    {
        /// <summary>
        /// 单步滚动
        /// </summary>
        SingleStep,

        /// <summary>
        /// 页滚动
        /// </summary>
        Page
    }

    /// <summary>
    /// 命令菜单滚动控制类型
    /// </summary>
    public enum MRCommandBarScrollerControlType
    {
        /// <summary>
        /// 向上控制条
        /// </summary>
        Backward,

        /// <summary>
        /// 向下控制条
        /// </summary>
        Forward
    }

    /// <summary>
    /// 布局方式
    /// </summary>
    public enum MRCommandBarItemLayoutStyle
    {
        /// <summary>
        /// 从左向右
        /// </summary>
        LeftToRight,

        /// <summary>
        /// 从上向下
        /// </summary>
        TopToBottom
    }

    /// <summary>
    /// 布局原因
    /// </summary>
    public enum MRCommandBarItemLayoutReason
    {
        /// <summary>
        /// 无
        /// </summary>
        None,

        /// <summary>
        /// 控件调用
        /// </summary>
        PerformLayout,

        /// <summary>
        /// 其他
        /// </summary>
        Application
    }

    /// <summary>
    /// 宽度布局方式
    /// </summary>
    public enum MRCommandBarItemWidthLayoutMethod
    {
        /// <summary>
        /// 充满
        /// </summary>
        Filling,

        /// <summary>
        /// 中央
        /// </summary>
        Middle,

        /// <summary>
        /// 左边
        /// </summary>
        Left,

        /// <summary>
        /// 右边
        /// </summary>
        Right
    }

    /// <summary>
    /// 高度布局方式
    /// </summary>
    public enum MRCommandBarItemHeightLayoutMethod
    {
        /// <summary>
        /// 充满
        /// </summary>
        Filling,

        /// <summary>
        /// 中央
        /// </summary>
        Middle,

        /// <summary>
        /// 上边;顶端
        /// </summary>
        Top,

        /// <summary>
        /// 底部;下边
        /// </summary>
        Bottom
    }

    /// <summary>
    /// 键盘事件标示
    /// </summary>
    public enum ProcessResult
    {
        /// <summary>
        /// 未处理;默认
        /// </summary>
        Default = 0,

        /// <summary>
        /// 由虚拟键盘处理
        /// </summary>
        Processed,
    }

    /// <summary>
    /// 停靠类型
    /// </summary>
    public enum ToolBarDirection
    {
        /// <summary>
        /// 水平
        /// </summary>
        Horizontal,

        /// <summary>
        /// 垂直
        /// </summary>
        Vertical
    }

    /// <summary>
    /// 指示灯状态
    /// </summary>
    public enum LampState
    {
        /// <summary>
        /// 关闭状态;无
        /// </summary>
        Off,

        /// <summary>
        /// 绿灯
        /// </summary>
        Green,

        /// <summary>
        /// 黄灯
        /// </summary>
        Yellow,

        /// <summary>
        /// 红灯
        /// </summary>
        Red,

        /// <summary>
        /// 绿灯闪烁
        /// </summary>
        GreenBlink,

        /// <summary>
        /// 黄灯闪烁
        /// </summary>
        YellowBlink,

        /// <summary>
        /// 红灯闪烁
        /// </summary>
        RedBlink
    }
}
