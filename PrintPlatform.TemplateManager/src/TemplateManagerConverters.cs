/*
 * Supplies the selectable values and their display texts for print type and paper direction to the
 * base converter. Names is static and shared by every instance, and entry i labels Values[i], so
 * it must be filled in the same order as Values before use.
 */
using System;
using PrintPlatform.DrawObjs;

namespace PrintPlatform.TemplateManager
{
    /// <summary>
    /// 打印模式显示文本，Names依次为Paginal、Serial
    /// </summary>
    public class PrintTypeConverter : SelectItemTypeConvertor
    {
        public static string[] Names;

        protected override string[] ItemSource
        {
            get { return Names; }
        }

        protected override Array Values
        {
            get { return new object[] { PrintType.Paginal, PrintType.Serial }; }
        }
    }

    /// <summary>
    /// 纸张方向显示文本，Names依次为Horizontal、Vertical
    /// </summary>
    public class DirectionConverter : SelectItemTypeConvertor
    {
        public static string[] Names;

        protected override string[] ItemSource
        {
            get { return Names; }
        }

        protected override Array Values
        {
            get { return new object[] { Direction.Horizontal, Direction.Vertical }; }
        }
    }
}
