namespace Quavito.Hematology.CommonTypes
{
    using System;
    using Quavito.Hematology.Libcommport;

    /// <summary>
    /// The attribute to specify which type of Dimension in native type it corresponds to.<br/>
    /// One field can have only one such attribute. It will self check the datatype.
    /// </summary>
    internal class NativeDataTransConvertDimessionAttribute : Attribute
    {
        /// <summary>
        /// The type of Dimension in native type.
        /// </summary>
        private DataTransNativeMethods.SCATTER_DIMENSION_TYPE dimension;

        /// <summary>
        /// Initializes a new instance of the NativeDataTransConvertDimessionAttribute class.
        /// </summary>
        /// <param name="src">The Dimension in native type.</param>
        public NativeDataTransConvertDimessionAttribute(DataTransNativeMethods.SCATTER_DIMENSION_TYPE src)
        {
            // The value is stored as given, without any check. No AttributeUsage is declared, so
            // the defaults apply: any target, at most one per target, and inherited by derived
            // members.
            this.dimension = src;
        }

        /// <summary>
        /// Gets the Dimension in native type.
        /// </summary>
        public DataTransNativeMethods.SCATTER_DIMENSION_TYPE NativeDimension
        {
            get { return this.dimension; }
        }
    }
}
