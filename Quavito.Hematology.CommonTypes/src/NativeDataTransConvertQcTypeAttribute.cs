/*
 * Marks a field with one DataTransNativeMethods.QcType value, fixed by the constructor and read
 * back through NativeQCType; only fields may carry it, and ToString prints the value for
 * diagnostics.
 */
using System;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Libcommport;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// å¨æºç®¡çè´¨æ§ç±»åè½¬æ¢å±æ§ç±»
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Field)]
    class NativeDataTransConvertQcTypeAttribute : System.Attribute
    {
        /// <summary>
        /// åæ¬å¨æ¡åæ°æ®æ¥å£å®ä¹çè´¨æ§çç±»å
        /// </summary>
        private DataTransNativeMethods.QcType nativeQCType;

        /// <summary>
        /// åå§åç±»çå®ä¾
        /// </summary>
        /// <param name="srcNativeQCType">åæ¬å¨æ¡åæ°æ®æ¥å£å®ä¹çè´¨æ§çç±»å</param>
        public NativeDataTransConvertQcTypeAttribute(DataTransNativeMethods.QcType srcNativeQCType)
        {
            // Stored without checks, so a cast number with no named QcType member is kept.
            this.nativeQCType = srcNativeQCType;
        }

        /// <summary>
        /// è·åæ¬å¨æ¡åæ°æ®æ¥å£å®ä¹çè´¨æ§çç±»å
        /// </summary>
        public DataTransNativeMethods.QcType NativeQCType
        {
            get { return nativeQCType; }
        }

        /// <summary>
        ///  è¿åå½åå¯¹è±¡çå­ç¬¦ä¸²æè¿°
        /// </summary>
        /// <returns>
        /// å½åå¯¹è±¡çå­ç¬¦ä¸²æè¿°
        /// </returns>
        public override string ToString()
        {
            // The label is a fixed literal spelled NativeDataTransConvertQCTypeAttribute, not read
            // from the type, and the enum prints as its member name or, when none matches, as its
            // number.
            return string.Format(System.Globalization.CultureInfo.CurrentCulture,
                "NativeDataTransConvertQCTypeAttribute(nativeQCType={0})",
                this.nativeQCType);
        }
    }
}
