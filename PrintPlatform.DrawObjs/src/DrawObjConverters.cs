/*
 * Concrete property-grid converters and editors for drawing-object properties. Each select-item
 * converter pairs a fixed array of values with a static Names array of display texts, and the two
 * must be filled in the same order. While Names is null, SelectItemTypeConvertor shows each
 * value's own name instead. The remaining classes only derive from StringConverter,
 * ExpandableObjectConverter or UITypeEditor and add no members.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;

namespace PrintPlatform.DrawObjs
{
    /// <summary>
    /// 布尔值显示文本，Names依次为真、假
    /// </summary>
    public class BoolValueConverter : SelectItemTypeConvertor
    {
        /// <summary>
        /// Static and shared by all instances; index 0 is shown for true and index 1 for false.
        /// </summary>
        public static string[] Names;

        protected override string[] ItemSource
        {
            get { return Names; }
        }

        protected override Array Values
        {
            get { return new object[] { true, false }; }
        }
    }

    /// <summary>
    /// 线型显示文本，Names依次为Custom、Dash、DashDot、DashDotDot、Dot、Solid
    /// </summary>
    public class DashStyleConverter : SelectItemTypeConvertor
    {
        public static string[] Names;

        protected override string[] ItemSource
        {
            get { return Names; }
        }

        protected override Array Values
        {
            get
            {
                // This order must match Names, and it includes DashStyle.Custom.
                return new object[] { DashStyle.Custom, DashStyle.Dash, DashStyle.DashDot,
                    DashStyle.DashDotDot, DashStyle.Dot, DashStyle.Solid };
            }
        }
    }

    /// <summary>
    /// 行对齐显示文本，Names依次为Near、Center、Far
    /// </summary>
    public class LineAlignmentConverter : SelectItemTypeConvertor
    {
        public static string[] Names;

        protected override string[] ItemSource
        {
            get { return Names; }
        }

        protected override Array Values
        {
            // Names[0] maps to Near, Names[1] to Center and Names[2] to Far.
            get { return new object[] { StringAlignment.Near, StringAlignment.Center, StringAlignment.Far }; }
        }
    }

    /// <summary>
    /// 文本截断方式显示文本，Names依次为None、Character、Word、EllipsisCharacter、EllipsisWord、EllipsisPath
    /// </summary>
    public class TrimmingConverter : SelectItemTypeConvertor
    {
        public static string[] Names;

        protected override string[] ItemSource
        {
            get { return Names; }
        }

        protected override Array Values
        {
            get
            {
                return new object[] { StringTrimming.None, StringTrimming.Character, StringTrimming.Word,
                    StringTrimming.EllipsisCharacter, StringTrimming.EllipsisWord, StringTrimming.EllipsisPath };
            }
        }
    }

    /// <summary>
    /// With no display texts and no Values, the list becomes every value of the property's enum
    /// type, each shown by name.
    /// </summary>
    public class ColumnDisplayStyleConverter : SelectItemTypeConvertor
    {
        protected override string[] ItemSource
        {
            get { return null; }
        }
    }

    /// <summary>
    /// Same fallback: TableGroupColumnFillDirection values are shown by their enum names.
    /// </summary>
    public class GroupColumnFillDirectionConverter : SelectItemTypeConvertor
    {
        protected override string[] ItemSource
        {
            get { return null; }
        }
    }

    /// <summary>
    /// 打印ID：以文本编辑
    /// </summary>
    public class PrintIDConverter : StringConverter
    {
    }

    public class TableBaseConverter : ExpandableObjectConverter
    {
    }

    public class ParamTableExConverter : ExpandableObjectConverter
    {
    }

    public class TableStyleConverter : ExpandableObjectConverter
    {
    }

    public class GroupColumnConverter : ExpandableObjectConverter
    {
    }

    public class HeaderStyleConverter : ExpandableObjectConverter
    {
    }

    /// <summary>
    /// 名称编辑：以文本编辑
    /// </summary>
    public class NameEditor : UITypeEditor
    {
    }

    /// <summary>
    /// 标签名称编辑，LabelNameFilter为标签名的筛选文字
    /// </summary>
    public class LabelNameEditor : NameEditor
    {
        /// <summary>
        /// Static, so one filter is shared by every LabelNameEditor.
        /// </summary>
        public static string LabelNameFilter;
    }
}
