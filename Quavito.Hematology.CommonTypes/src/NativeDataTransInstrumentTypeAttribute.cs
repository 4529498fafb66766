/*
 * Attaches to a field of InstrumentType the matching DataTransNativeMethods.InstrumentType value,
 * exposed read-only through NativeType; the constructor argument is the only way to set it.
 */
using System;
using Quavito.Hematology.Libcommport;

namespace Quavito.Hematology.CommonTypes
{
    [AttributeUsage(AttributeTargets.Field)]
    class NativeDataTransInstrumentTypeAttribute : Attribute
    {
        private DataTransNativeMethods.InstrumentType nativeType;

        public NativeDataTransInstrumentTypeAttribute(DataTransNativeMethods.InstrumentType srcNativeType)
        {
            this.nativeType = srcNativeType;
        }

        public DataTransNativeMethods.InstrumentType NativeType
        {
            get { return nativeType; }
        }
    }
}
