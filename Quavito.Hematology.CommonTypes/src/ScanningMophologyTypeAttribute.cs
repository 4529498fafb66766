namespace Quavito.Hematology.CommonTypes
{
    using System;

    /// <summary>
    /// Stores attributes for a mophology type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    internal class ScanningMophologyTypeAttribute : Attribute
    {
        /// <summary>
        /// Stores the group of the mophology type.
        /// </summary>
        private ScanningMophologyGroup group;

        /// <summary>
        /// Stores the category of the mophology type.
        /// </summary>
        private string category = string.Empty;

        /// <summary>
        /// Stores whether the mophology type is abnormal.
        /// </summary>
        private bool isAbnormal = true;

        /// <summary>
        /// Stores ids of the mophology type.
        /// </summary>
        private string ids;

        /// <summary>
        /// Initializes a new instance of the ScanningMophologyTypeAttribute class.
        /// </summary>
        /// <param name="srcGroup">Mophology group.</param>
        /// <param name="srcCategory">Mophology category.</param>
        /// <param name="srcIsAbnormal">Whether is abnormal type.</param>
        /// <param name="srcIds">Ids String.</param>
        internal ScanningMophologyTypeAttribute(ScanningMophologyGroup srcGroup, string srcCategory, bool srcIsAbnormal, string srcIds)
        {
            // An empty category is rejected as well as null, both with ArgumentNullException.
            // Attribute constructors run when the attributes are read by reflection, so a bad
            // category shows up then, not at compile time.
            if (string.IsNullOrEmpty(srcCategory))
            {
                throw new ArgumentNullException("srcCategory");
            }

            this.group = srcGroup;
            this.category = srcCategory;
            // Always overwrites the field's default of true.
            this.isAbnormal = srcIsAbnormal;
            // Ids are not checked. A null or empty value is stored as given and ends up as the
            // value in the param id maps.
            this.ids = srcIds;
        }

        /// <summary>
        /// Gets group of the mophology type.
        /// </summary>
        public ScanningMophologyGroup Group
        {
            get
            {
                return this.group;
            }
        }

        /// <summary>
        /// Gets category of the mophology type.
        /// </summary>
        public string Category
        {
            get
            {
                return this.category;
            }
        }

        /// <summary>
        /// Gets whether is abnormal type of the mophology type.
        /// </summary>
        public bool IsAbormal
        {
            get
            {
                return this.isAbnormal;
            }
        }

        /// <summary>
        /// Gets ids of the mophology type.
        /// </summary>
        public string Ids
        {
            get
            {
                return this.ids;
            }
        }
    }
}
