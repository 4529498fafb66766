/*
 * Bit flags for bordered sides: SingleLine is 0x03 (top and bottom) and Simple is 0x0F (all four).
 */
using System;

namespace PrintPlatform.DrawObjs
{
    /// <summary>
    /// 边框样式：各边按位组合
    /// </summary>
    [Flags]
    public enum PrintBorderStyle
    {
        None = 0,
        Top = 0x01,
        Bottom = 0x02,
        Left = 0x04,
        Right = 0x08,
        SingleLine = Top | Bottom,
        Simple = Top | Bottom | Left | Right
    }
}
