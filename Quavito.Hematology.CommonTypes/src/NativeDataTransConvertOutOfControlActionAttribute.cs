/*
 * Tags a member with one DataTransNativeMethods.OutOfControlAction value, read back through
 * NativeOutOfControlAction. With no AttributeUsage declared, the defaults apply: any target, at
 * most once per target, inherited.
 */
using System;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Libcommport;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// OutOfControlActionè½¬æ¢å±æ§ç±»
    /// </summary>
    class NativeDataTransConvertOutOfControlActionAttribute : System.Attribute
    {
        private DataTransNativeMethods.OutOfControlAction nativeOutOfControlAction;

        /// <summary>
        /// åå§åç±»çå®ä¾
        /// </summary>
        /// <param name="srcNativeOutOfControlAction"> OutOfControlActionæ</param>
        public NativeDataTransConvertOutOfControlActionAttribute(DataTransNativeMethods.OutOfControlAction srcNativeOutOfControlAction)
        {
            // The value is stored unchecked and cannot change afterwards, as
            // NativeOutOfControlAction has no setter.
            this.nativeOutOfControlAction = srcNativeOutOfControlAction;
        }

        /// <summary>
        /// è·åOutOfControlActionæ
        /// </summary>
        public DataTransNativeMethods.OutOfControlAction NativeOutOfControlAction
        {
            get { return nativeOutOfControlAction; }
        }
    }
}
