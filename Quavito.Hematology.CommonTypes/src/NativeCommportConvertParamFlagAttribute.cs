/*
 * Marks a field with a single char, fixed at construction and read back through NativeFlag; only
 * fields may carry it.
 */
using System;
using Quavito.Hematology.Libcommport;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// Commportåæ°æ è¯è½¬æ¢å±æ§ç±»
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Field)]
    class NativeCommportConvertParamFlagAttribute : System.Attribute
    {
        private char nativeFlag;  

        /// <summary>
        /// Any char is stored; no value is rejected.
        /// </summary>
        public NativeCommportConvertParamFlagAttribute(char srcNativeFlag)
        {
            this.nativeFlag = srcNativeFlag;
        }

        public char NativeFlag
        {
            get { return this.nativeFlag; }
        }
    }
}
