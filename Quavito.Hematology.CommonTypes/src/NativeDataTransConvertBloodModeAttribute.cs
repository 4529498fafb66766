/*
 * Marks a field with one DataTransNativeMethods.BloodMode value, read back unchanged through
 * NativeMode; only fields may carry it.
 */
using System;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Libcommport;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// è¡æ¨¡å¼è½¬æ¢å±æ§ç±»
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    class NativeDataTransConvertBloodModeAttribute : System.Attribute
    {
        /// <summary>
        /// The (BloodMode)(-1) initializer runs before the constructor body, which then always
        /// replaces it with the argument, so NativeMode returns the passed value.
        /// </summary>
        private DataTransNativeMethods.BloodMode nativeMode = (DataTransNativeMethods.BloodMode)(-1);

        /// <summary>
        /// åå§åç±»çå®ä¾
        /// </summary>
        /// <param name="srcNativeMode">è¡æ¨¡å¼æ</param>
        public NativeDataTransConvertBloodModeAttribute(DataTransNativeMethods.BloodMode srcNativeMode)
        {
            this.nativeMode = srcNativeMode;
        }

        /// <summary>
        /// è·åè¡æ¨¡å¼æ
        /// </summary>
        public DataTransNativeMethods.BloodMode NativeMode
        {
            get { return nativeMode; }
        }
    }
}
