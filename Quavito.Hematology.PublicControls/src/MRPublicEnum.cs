using System;

namespace Quavito.Hematology.PublicControls
{
    #region enum

    /// <summary>
    /// 滚动条点击测试区域
    /// </summary>
    public enum HTScroll
    {
        /// <summary>
        /// 无
        /// </summary>
        None = 0,

        /// <summary>
        /// 向左;一列
        /// </summary>
        LineLeft = 1,

        /// <summary>
        /// 向右一列
        /// </summary>
        LineRight = 2,

        /// <summary>
        /// 左跳一屏
        /// </summary>
        PageLeft = 3,

        /// <summary>
        /// 右跳一屏
        /// </summary>
        PageRight = 4,

        /// <summary>
        /// 水平拉条
        /// </summary>
        HThumb = 5,

        /// <summary>
        /// 向上;一行
        /// </summary>
        LineUp = 6,

        /// <summary>
        /// 向下;一行
        /// </summary>
        LineDown = 7,

        /// <summary>
        /// 向上;一屏
        /// </summary>
        PageUp = 8,

        /// <summary>
        /// 向下;一屏
        /// </summary>
        PageDown = 9,

        /// <summary>
        /// 垂直拉条
        /// </summary>
        VThumb = 10,

        /// <summary>
        /// 移动box
        /// </summary>
        SizeBox = 11,
    }

    /// <summary>
    /// 窗体标题有无样式
    /// </summary>
    public enum TitleStyle
    {
        /// <summary>
        /// 无标题
        /// </summary>
        Normal = 0,

        /// <summary>
        /// 有标题
        /// </summary>
        Title = 1
    }

    /// <summary>
    /// 用于圆角矩形显示无的方向用，暂未实现过多功能。
    /// </summary>
    public enum RoundStyle
    {
        /// <summary>
        /// 无
        /// </summary>
        None = 0,

        /// <summary>
        /// 全
        /// </summary>
        All,

        /// <summary>
        /// 左
        /// </summary>
        Left,

        /// <summary>
        /// 右
        /// </summary>
        Right,

        /// <summary>
        /// 上
        /// </summary>
        Top,

        /// <summary>
        /// 下
        /// </summary>
        Bottom,

        /// <summary>
        /// 左下
        /// </summary>
        BottomLeft,

        /// <summary>
        /// 右下
        /// </summary>
        BottomRight,

        /// <summary>
        /// 左上
        /// </summary>
        TopLeft,

        /// <summary>
        /// 右上
        /// </summary>
        TopRight
    }

    /// <summary>
    /// 阴影模式的指定方式
    /// </summary>
    public enum ShadowMode
    {
        /// <summary>
        /// 无阴影
        /// </summary>
        None = 0,

        /// <summary>
        /// 左侧阴影
        /// </summary>
        Left,

        /// <summary>
        /// 右侧阴影
        /// </summary>
        Right,

        /// <summary>
        /// 两侧都有阴影
        /// </summary>
        Both
    }

    /// <summary>
    /// 省略号(3点的符号)的输出方式
    /// </summary>
    public enum TrimMode
    {
        /// <summary>
        /// 无规定
        /// </summary>
        None = 0,

        /// <summary>
        /// 靠近开头
        /// </summary>
        Start,

        /// <summary>
        /// 靠近结尾
        /// </summary>
        End,

        /// <summary>
        /// 两端
        /// </summary>
        Both
    }

    /// <summary>
    /// 角的位置
    /// </summary>
    [Flags]
    public enum Corners
    {
        /// <summary>
        /// 默认样式
        /// </summary>
        None = 0,

        /// <summary>
        /// 西北
        /// </summary>
        NorthWest = 2,

        /// <summary>
        /// 东北
        /// </summary>
        NorthEast = 4,

        /// <summary>
        /// 东南
        /// </summary>
        SouthEast = 8,

        /// <summary>
        /// 西南
        /// </summary>
        SouthWest = 16,

        /// <summary>
        /// 全部
        /// </summary>
        All = NorthWest | NorthEast | SouthEast | SouthWest,

        /// <summary>
        /// 北;上
        /// </summary>
        North = NorthWest | NorthEast,

        /// <summary>
        /// 南;下
        /// </summary>
        South = SouthEast | SouthWest,

        /// <summary>
        /// 东
        /// </summary>
        East = NorthEast | SouthEast,

        /// <summary>
        /// 西
        /// </summary>
        West = NorthWest | SouthWest
    }

    /// <summary>
    /// 窗体显示方式
    /// </summary>
    public enum CmdShow
    {
        /// <summary>
        /// 隐藏
        /// </summary>
        Hide = 0,

        /// <summary>
        /// 正常显示
        /// </summary>
        ShowNormal = 1,

        /// <summary>
        /// 正常
        /// </summary>
        Normal = 1,

        /// <summary>
        /// 最小化显示
        /// </summary>
        ShowMinimized = 2,

        /// <summary>
        /// 最大化显示
        /// </summary>
        ShowMaxmized = 3,

        /// <summary>
        /// 显示但不激活
        /// </summary>
        ShowNoActivate = 4,

        /// <summary>
        /// 显示
        /// </summary>
        Show = 5,

        /// <summary>
        /// 最小化
        /// </summary>
        Minimize = 6,

        /// <summary>
        /// 最小化但不激活
        /// </summary>
        ShowMinNoActive = 7,

        /// <summary>
        /// 以当前状态显示
        /// </summary>
        ShowNA = 8,

        /// <summary>
        /// 还原
        /// </summary>
        Restore = 9,

        /// <summary>
        /// 默认显示
        /// </summary>
        ShowDefault = 10,

        /// <summary>
        /// 强制最小化
        /// </summary>
        ForceMinimize = 11,
    }

    /// <summary>
    /// 选择方式
    /// </summary>
    internal enum SelectionStyle
    {
        /// <summary>
        /// 无
        /// </summary>
        None = 0,

        /// <summary>
        /// 全部
        /// </summary>
        All = 1,
    }
    #endregion

    #region delegate

    /// <summary>
    /// 提供窗体拖拽，最大化/最小 窗体回调函数
    /// </summary>
    /// <param name="hwnd">窗体句柄</param>
    /// <param name="msg">windows 消息</param>
    /// <param name="wparam">windows 消息的附加消息类型</param>
    /// <param name="lparam">用于传递消息参数值的地址 </param>
    /// <returns>新的窗体是否生成</returns>
    public delegate IntPtr NewWndProc(
        IntPtr hwnd,
        int msg,
        IntPtr wparam,
        IntPtr lparam
        );

    #endregion
}
