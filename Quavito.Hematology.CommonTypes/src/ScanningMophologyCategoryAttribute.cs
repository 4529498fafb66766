namespace Quavito.Hematology.CommonTypes
{
    using System;

    /// <summary>
    /// Attribute of Mophology category.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    internal class ScanningMophologyCategoryAttribute: Attribute
    {
        /// <summary>
        /// Initializes a new instance of the ScanningMophologyCategoryAttribute class.
        /// </summary>
        public ScanningMophologyCategoryAttribute()
        {
        }
    }
}
