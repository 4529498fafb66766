namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Globalization;
    using Quavito.Hematology.Libcommport;

    /// <summary>
    /// NativeCommportConvertItemTypeAttribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    internal class NativeCommportConvertItemTypeAttribute : Attribute
    {
        private CommportGenericNativeDefine.SampleItemType nativeType;

        /// <summary>
        /// Initializes a new instance of the <see cref="NativeCommportConvertItemTypeAttribute"/> class.
        /// </summary>
        /// <param name="srcNativeType">Native type</param>
        public NativeCommportConvertItemTypeAttribute(CommportGenericNativeDefine.SampleItemType srcNativeType)
        {
            // Ties the attributed field to a native sample item type. The value is fixed at
            // construction and only a getter exposes it.
            this.nativeType = srcNativeType;
        }

        /// <summary>
        /// Gets NativeType.
        /// </summary>
        public CommportGenericNativeDefine.SampleItemType NativeType
        {
            get
            {
                return this.nativeType;
            }
        }

        /// <summary>
        /// Convert to string.
        /// </summary>
        /// <returns>String of native type</returns>
        public override string ToString()
        {
            // Current culture is used, so the text is for diagnostics only.
            return string.Format(CultureInfo.CurrentCulture, "NativeDataTransConvertItemType(nativeType={0})", this.nativeType);
        }
    }
}
