/*
 * Holds one 2000-millisecond threshold constant shared within this assembly.
 */
namespace Quavito.Hematology.Libcommport
{
    using System;

    internal static class CommportHandleConst
    {
        public const Int32 LongTimeHandleThreshold = 2000; // 2000 毫秒
    }
}
