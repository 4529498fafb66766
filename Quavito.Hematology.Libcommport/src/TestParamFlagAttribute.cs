/*
 * Declares a marker attribute, visible only inside its assembly, that can go only on fields and
 * holds no data.
 */
using System;

namespace Quavito.Hematology.Libcommport
{
    [AttributeUsage(AttributeTargets.Field)]
    class TestParamFlagAttribute : Attribute
    {
    }
}
