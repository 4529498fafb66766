/*
 * Marks a field with one DataTransNativeMethods.AgeUnit value, set by the constructor and read
 * back unchanged through NativeUnit; only fields may carry it.
 */
using System;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Libcommport;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// å¹´é¾åä½éå¼è½¬æ¢å±æ§ç±»
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    class NativeDataTransConvertAgeUnitAttribute : System.Attribute
    {
        private DataTransNativeMethods.AgeUnit nativeUnit;

        /// <summary>
        /// åå§åç±»çå®ä¾
        /// </summary>
        /// <param name="srcNativeUnit">å¹´é¾åä½</param>
        public NativeDataTransConvertAgeUnitAttribute(DataTransNativeMethods.AgeUnit srcNativeUnit)
        {
            // The value is stored as given, so a number cast to AgeUnit that matches no named
            // member is kept too.
            this.nativeUnit = srcNativeUnit;
        }


        /// <summary>
        /// è·åå¹´é¾åä½
        /// </summary>
        public DataTransNativeMethods.AgeUnit NativeUnit
        {
            get { return nativeUnit; }
        }
    }
}
