using System;
using System.Drawing;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// 颜色表，通过接口实现,目前包含各个控件默认的颜色值
    /// </summary>
    public interface IColorTable
    {
        /// <summary>
        /// 主窗体背景色
        /// </summary>
        Color MainFormBack
        {
            // Every member is get-only. A theme supplies fixed colors, and callers cannot change
            // them through this interface.
            get;
        }

        /// <summary>
        /// TabControl背景色
        /// </summary>
        Color TabControlBack
        {
            get;
        }

        /// <summary>
        /// 窗体标题块颜色
        /// </summary>
        Color FormCaptionColor
        {
            get;
        }

        /// <summary>
        /// 内置亮色文本颜色
        /// </summary>
        Color TextBright
        {
            get;
        }

        /// <summary>
        /// 内置暗色文本颜色
        /// </summary>
        Color TextDark
        {
            // The member name TextDark matches the string in ThemeConst.ColorTextDark.
            get;
        }

        /// <summary>
        /// 内置亮色禁用文本颜色
        /// </summary>
        Color TextBrightDisable
        {
            get;
        }

        /// <summary>
        /// 树型控件节点连线颜色
        /// </summary>
        Color TreeNodeLine
        {
            get;
        }

        /// <summary>
        /// 内置亮色只读背景色
        /// </summary>
        Color ReadOnlyBkg
        {
            get;
        }

        /// <summary>
        /// 分割线暗色线条
        /// </summary>
        Color SepLineDark
        {
            // Separators come in Dark and Light members, one pair for each kind: general, group
            // box vertical and horizontal, and sort bar vertical.
            get;
        }

        /// <summary>
        /// 分割线亮色线条
        /// </summary>
        Color SepLineLight
        {
            get;
        }

        /// <summary>
        /// 分组框垂直分割线暗色线条
        /// </summary>
        Color GroupBoxVSepLineDark
        {
            get;
        }

        /// <summary>
        /// 分组框垂直分割线亮色线条
        /// </summary>
        Color GroupBoxVSepLineLight
        {
            get;
        }

        /// <summary>
        /// 分组框水平分割线暗色线条
        /// </summary>
        Color GroupBoxHSepLineDark
        {
            get;
        }

        /// <summary>
        /// 分组框水平分割线亮色线条
        /// </summary>
        Color GroupBoxHSepLineLight
        {
            get;
        }

        /// <summary>
        /// 排序栏垂直分割线暗色线条
        /// </summary>
        Color SortBarVSepLineDark
        {
            get;
        }

        /// <summary>
        /// 排序栏垂直分割线亮色线条
        /// </summary>
        Color SortBarVSepLineLight
        {
            get;
        }

        /// <summary>
        /// 主机状态内置标题颜色
        /// </summary>
        Color HostStatusTitle
        {
            get;
        }

        /// <summary>
        /// 主机状态内置单元颜色
        /// </summary>
        Color HostStatusUnit
        {
            get;
        }

        /// <summary>
        /// 主机状态内置故障颜色
        /// </summary>
        Color HostStatusFault
        {
            get;
        }

        /// <summary>
        /// 表格选中颜色
        /// </summary>
        Color DgvSelection
        {
            get;
        }

        /// <summary>
        /// 表格文本颜色
        /// </summary>
        Color DgvText
        {
            get;
        }

        /// <summary>
        /// 表格当前单元格边框颜色
        /// </summary>
        Color DgvCurrentCellFrame
        {
            get;
        }

        /// <summary>
        /// Row header未选择时的亮色线条
        /// </summary>
        Color DgvRowHeaderLight
        {
            // The row header also uses a Dark and Light pair, applied when the row is not
            // selected.
            get;
        }

        /// <summary>
        /// Row header未选择时的暗色线条
        /// </summary>
        Color DgvRowHeaderDark
        {
            get;
        }

        /// <summary>
        /// 斑马线奇数行颜色
        /// </summary>
        Color ZebraLight
        {
            get;
        }

        /// <summary>
        /// 斑马线偶数行颜色
        /// </summary>
        Color ZebraDark
        {
            get;
        }

        /// <summary>
        /// 非编辑状态背景
        /// </summary>
        Color DgvBkg
        {
            get;
        }

        /// <summary>
        /// 滚动条通用背景
        /// </summary>
        Color GeneralBkg
        {
            get;
        }

        /// <summary>
        /// 滚动条暗色拉条
        /// </summary>
        Color TrackDrark
        {
            // TrackDrark and TrackLight are the dark and light variants of the scroll bar track.
            get;
        }

        /// <summary>
        /// 滚动条亮色拉条
        /// </summary>
        Color TrackLight
        {
            get;
        }

        /// <summary>
        /// 参考范围指示线颜色
        /// </summary>
        Color AssociationLine
        {
            get;
        }

        /// <summary>
        /// 翻页面板背景色
        /// </summary>
        Color TabPanelBack
        {
            get;
        }

        /// <summary>
        /// 搜索框的FLOAT背景颜色
        /// </summary>
        Color SearchFloat
        {
            // The Search colors follow the Float, Focus, Press and Invalid state names of
            // CtrlState, plus an available state that CtrlState has no value for.
            get;
        }

        /// <summary>
        /// 搜索框的FOCUS背景颜色
        /// </summary>
        Color SearchFocus
        {
            get;
        }

        /// <summary>
        /// 搜索框的PRESSED背景颜色
        /// </summary>
        Color SearchPress
        {
            get;
        }

        /// <summary>
        /// 搜索框的INVALID背景颜色
        /// </summary>
        Color SearchInvalid
        {
            get;
        }

        /// <summary>
        /// 搜索框的Available背景颜色
        /// </summary>
        Color SearchAvaiable
        {
            get;
        }
    }

    /// <summary>
    /// 控件的状态
    /// </summary>
    [CLSCompliant(true)]
    public enum CtrlState : int
    {
        /// <summary>
        /// 选中，默认
        /// </summary>
        SelectedNomal = 0,

        /// <summary>
        /// 选中，悬浮
        /// </summary>
        SelectedFloat = 1,

        /// <summary>
        /// 选中，有焦点
        /// </summary>
        SelectedFocus = 2,

        /// <summary>
        /// 选中，无效
        /// </summary>
        SelectedInvalid = 3,

        /// <summary>
        /// 选中，按压
        /// </summary>
        SelectedPress = 4,

        /// <summary>
        /// 未选中，默认
        /// </summary>
        UnselectedNomal = 5,

        /// <summary>
        /// 未选中，悬浮
        /// </summary>
        UnselectedFloat = 6,

        /// <summary>
        /// 未选中，悬浮有焦点
        /// </summary>
        UnselectedFocus = 7,

        /// <summary>
        /// 未选中，无效
        /// </summary>
        UnselectedInvalid = 8,

        /// <summary>
        /// 未选中，按压
        /// </summary>
        UnselectedPress = 9,

        /// <summary>
        /// 混合型，默认
        /// </summary>
        ComplexNomal = 10,

        /// <summary>
        /// 混合型，悬浮
        /// </summary>
        ComplexFloat = 11,

        /// <summary>
        /// 混合型，有焦点
        /// </summary>
        ComplexFocus = 12,

        /// <summary>
        /// 混合型，无效
        /// </summary>
        ComplexInvalid = 13,

        /// <summary>
        /// 混合型，按压
        /// </summary>
        ComplexPress = 14
    }
}
