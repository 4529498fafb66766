/*
 * Extends MultipleType with a check that accepts only values declared as enum members.
 */
namespace Quavito.Hematology.CommonTypes
{
    using System;

    static class MultipleTypeHelper
    {
        public static bool IsValid(this MultipleType type)
        {
            return Enum.IsDefined(typeof(MultipleType), type);
        }
    }
}
