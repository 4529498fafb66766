/*
 * Extends DimensionType with a check that rejects both undeclared numeric values and the Invalid
 * member.
 */
namespace Quavito.Hematology.CommonTypes
{
    using System;

    internal static class DimensionTypeHelper
    {
        public static bool IsValid(this DimensionType type)
        {
            return Enum.IsDefined(typeof(DimensionType), type) && !(type == DimensionType.Invalid);
        }
    }
}
