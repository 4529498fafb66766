/*
 * Tags a member with one DataTransNativeMethods.OutOfControlStatus value, read back through
 * NativeOutOfControlStatus. Without an AttributeUsage, the defaults apply: any target, at most
 * once per target, inherited by derived members.
 */
using System;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Libcommport;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// OutOfControlStatusè½¬æ¢å±æ§ç±»
    /// </summary>
    class NativeDataTransConvertOutOfControlStatusAttribute: System.Attribute
    {
        private DataTransNativeMethods.OutOfControlStatus nativeOutOfControlStatus;
       
        /// <summary>
        /// åå§åç±»çå®ä¾
        /// </summary>
        /// <param name="srcNativeOutOfControlStatus">OutOfControlStatusæ</param>
        public NativeDataTransConvertOutOfControlStatusAttribute(DataTransNativeMethods.OutOfControlStatus srcNativeOutOfControlStatus)
        {
            // Stored as given with no range check; there is no setter, so the value is fixed once
            // constructed.
            this.nativeOutOfControlStatus = srcNativeOutOfControlStatus;
        }
        
        /// <summary>
        /// è·åOutOfControlStatusæ
        /// </summary>
        public DataTransNativeMethods.OutOfControlStatus NativeOutOfControlStatus
        {
            get { return nativeOutOfControlStatus; }
        }
    }    
}
