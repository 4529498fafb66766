/*
 * Tags a member with one DataTransNativeMethods.SampleMode value, read back through NativeMode; no
 * AttributeUsage is declared, so any target may carry it.
 */
using System;
using Quavito.Hematology.Libcommport;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// æ¬æ¨¡å¼è½¬æ¢å±æ§ç±»
    /// </summary>
    class NativeDataTransConvertSampleModeAttribute : System.Attribute
    {
        /// <summary>
        /// The (SampleMode)(-1) initializer is always replaced by the constructor's argument before
        /// the attribute can be read.
        /// </summary>
        private DataTransNativeMethods.SampleMode nativeMode = (DataTransNativeMethods.SampleMode)(-1);

        /// <summary>
        /// åå§åç±»çå®ä¾
        /// </summary>
        /// <param name="srcNativeMode">æ¬æ¨¡å¼æ</param>
        public NativeDataTransConvertSampleModeAttribute(DataTransNativeMethods.SampleMode srcNativeMode)
        {
            this.nativeMode = srcNativeMode;
        }

        /// <summary>
        /// è·åæ¬æ¨¡å¼æ
        /// </summary>
        public DataTransNativeMethods.SampleMode NativeMode
        {
            get { return nativeMode; }
        }
    }
}
