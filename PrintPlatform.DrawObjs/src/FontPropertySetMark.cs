/*
 * Bit flags that mark which font properties a font change should apply; combine them with bitwise
 * OR, and None means no property.
 */
using System;

namespace PrintPlatform.DrawObjs
{
    /// <summary>
    /// 字体设置需要用到的属性标志
    /// </summary>
    [FlagsAttribute]
    public enum FontPropertySetMark : uint
    {
        None = 0x00,
        Size = 0x01,
        Bold = 0x02,
        Italic = 0x04,
        StrikeOut = 0x08,
        Underline = 0x10,
        Name = 0x20
    }
}
