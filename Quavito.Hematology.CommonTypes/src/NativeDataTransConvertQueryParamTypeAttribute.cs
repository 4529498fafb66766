/*
 * Marks a field with one DataTransNativeMethods.IvdQueryParamType value, read back through
 * NativeType; only fields may carry it.
 */
using System;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Libcommport;


namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// IvdQueryParamTypeè½¬æ¢å±æ§ç±»
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Field)]
    class NativeDataTransConvertQueryParamTypeAttribute : System.Attribute
    {
        /// <summary>
        /// The (IvdQueryParamType)(-1) initializer is overwritten by the only constructor, so
        /// NativeType always returns the argument passed to it.
        /// </summary>
        private Libcommport.DataTransNativeMethods.IvdQueryParamType nativeType = (DataTransNativeMethods.IvdQueryParamType)(-1);

        /// <summary>
        /// åå§åç±»çå®ä¾
        /// </summary>
        /// <param name="srcNativeType"> IvdQueryParamTypeæ</param>
        public NativeDataTransConvertQueryParamTypeAttribute(DataTransNativeMethods.IvdQueryParamType srcNativeType)
        {
            // No check is made on the value.
            this.nativeType = srcNativeType;
        }

        /// <summary>
        /// IvdQueryParamTypeæ
        /// </summary>
        public DataTransNativeMethods.IvdQueryParamType NativeType
        {
            get { return nativeType; }
        }
    }
}
