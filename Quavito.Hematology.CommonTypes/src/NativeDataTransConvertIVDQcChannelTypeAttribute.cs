/*
 * Marks a field with one DataTransNativeMethods.IVDQcChannelType value, fixed by the constructor
 * and read back through NativeQCChannelType; only fields may carry it, and ToString prints the
 * stored value for diagnostics.
 */
using System;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Libcommport;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// è¡æ¸¸ç¦»éæ£å¸¸æ¨¡å¼çè´¨æ§ç±»åè½¬æ¢å±æ§ç±»
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Field)]
    class NativeDataTransConvertIVDQcChannelTypeAttribute : System.Attribute
    {
        /// <summary>
        /// åæ¬å¨æ¡åæ°æ®æ¥å£å®ä¹çè´¨æ§çç±»å
        /// </summary>
        private DataTransNativeMethods.IVDQcChannelType nativeQCChannelType;

        /// <summary>
        /// åå§åç±»çå®ä¾
        /// </summary>
        /// <param name="srcNativeQCChannelType">åæ¬å¨æ¡åæ°æ®æ¥å£å®ä¹çè´¨æ§çç±»å</param>
        public NativeDataTransConvertIVDQcChannelTypeAttribute(DataTransNativeMethods.IVDQcChannelType srcNativeQCChannelType)
        {
            // Stored without checks, so a cast number outside the enum's named members is kept.
            this.nativeQCChannelType = srcNativeQCChannelType;
        }

        /// <summary>
        /// è·åæ¬å¨æ¡åæ°æ®æ¥å£å®ä¹çè´¨æ§çç±»å
        /// </summary>
        public DataTransNativeMethods.IVDQcChannelType NativeQCChannelType
        {
            get { return nativeQCChannelType; }
        }

        /// <summary>
        ///  è¿åå½åå¯¹è±¡çå­ç¬¦ä¸²æè¿°
        /// </summary>
        /// <returns>
        /// å½åå¯¹è±¡çå­ç¬¦ä¸²æè¿°
        /// </returns>
        public override string ToString()
        {
            // Formats with the current culture, and the enum prints as its member name or, when no
            // member matches, as its number, e.g.
            // NativeDataTransConvertIVDQcChannelTypeAttribute(nativeQCChannelType=5) for an
            // unnamed 5.
            return string.Format(System.Globalization.CultureInfo.CurrentCulture,
                "NativeDataTransConvertIVDQcChannelTypeAttribute(nativeQCChannelType={0})",
                this.nativeQCChannelType);
        }
    }
}
