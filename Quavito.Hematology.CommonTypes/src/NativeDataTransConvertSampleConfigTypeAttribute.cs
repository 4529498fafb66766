/*
 * Marks a field with one DataTransNativeMethods.SampleConfigType value, set once by the
 * constructor and read back unchanged through NativeType; only fields may carry it.
 */
using System;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Libcommport;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// æ ·åæºæ¶²çæ§å¶æ¨¡å¼è½¬æ¢å±æ§ç±»
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Field)]
    class NativeDataTransConvertSampleConfigTypeAttribute : System.Attribute
    {
        private DataTransNativeMethods.SampleConfigType nativeType;

        public NativeDataTransConvertSampleConfigTypeAttribute(DataTransNativeMethods.SampleConfigType srcNativeType)
        {
            // Stored as given; the type has no setter, so the value never changes.
            this.nativeType = srcNativeType;
        }

        public DataTransNativeMethods.SampleConfigType NativeType
        {
            get { return nativeType; }
        }
    }
}
