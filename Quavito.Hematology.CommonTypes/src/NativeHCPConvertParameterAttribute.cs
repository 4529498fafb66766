/*
 * Marks a field with a string set through NativeParam rather than a constructor argument; only
 * fields may carry it.
 */
using System;
using Quavito.Hematology.Libcommport;

namespace Quavito.Hematology.CommonTypes
{
    [AttributeUsage(AttributeTargets.Field)]
    class NativeHCPConvertParameterAttribute : System.Attribute
    {
        private string nativeParam = string.Empty;

        public NativeHCPConvertParameterAttribute()
        {
        }

        public string NativeParam
        {
            get { return nativeParam; }
            // Null is stored as given, replacing the string.Empty default.
            set { nativeParam = value; }
        }
    }
}
