/*
 * Returns every HandlePosition enum value as an array, ordered by underlying value.
 */
using System;
using System.Linq;

namespace PrintPlatform.DrawObjs
{
    public static class HandlePositionHelper
    {
        public static HandlePosition[] GetSupportHandlePosition()
        {
            return System.Enum.GetValues(typeof(HandlePosition)).Cast<HandlePosition>().ToArray();
        }
    }
}
