/*
 * Marks a field with a fixed string that is read back through NativeParam; only fields may carry
 * it.
 */
using System;
using Quavito.Hematology.Libcommport;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// Commportåæ°è½¬æ¢å±æ§ç±»
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Field)]
    class NativeCommportConvertParamAttribute : System.Attribute
    {
        private string nativeParam = string.Empty;

        public NativeCommportConvertParamAttribute(string srcNativeParam)
        {
            // A null argument throws ArgumentNullException, so NativeParam never returns null; an
            // empty string is accepted as is.
            if (null == srcNativeParam)
            {
                throw new System.ArgumentNullException("srcNativeParam");
            }

            this.nativeParam = srcNativeParam;
        }

        public string NativeParam
        {
            get { return this.nativeParam; }
        }
    }
}
