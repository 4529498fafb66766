namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// Stores attributes for a ThirdPartyScanningCellCategory type
    /// </summary>
    internal class CVScanningCellCategoryTypeAttribute : ThirdPartyScanningCellCategoryTypeAttributeBase
    {
        /// <summary>
        /// CBC Param Name used by limited judgment LeftInterFlag.RelatedCorrectBloodRoutineParam
        /// </summary>
        private string relatedCorrectBloodRoutineParam = string.Empty;

        /// <summary>
        /// Initializes a new instance of the CVScanningCellCategoryTypeAttribute class
        /// </summary>
        /// <param name="srcGroup">
        /// The cell category group
        /// </param>
        /// <param name="srcIds">
        /// Ids text
        /// </param>
        /// <param name="srcMicroParam">
        /// The classification judge param for microscopic check
        /// </param>
        /// <param name="srcRelatedCorrectBloodRoutineParam">
        /// The param in CBC for the CTR param which support manual calculation
        /// </param>
        internal CVScanningCellCategoryTypeAttribute(ThirdPartyScanningCellCategoryGroup srcGroup, string srcIds, string srcMicroParam, string srcRelatedCorrectBloodRoutineParam)
            : base(srcGroup, srcIds, srcMicroParam)
        {
            // The value is stored as given, so a null argument replaces the empty-string default
            // and the property then returns null.
            this.relatedCorrectBloodRoutineParam = srcRelatedCorrectBloodRoutineParam;
        }

        /// <summary>
        /// Gets or sets the CBC param for the CTR param which support manual calculation
        /// </summary>
        public string RelatedCorrectBloodRoutineParam
        {
            // Returns whatever was last stored, with no fallback when it is null.
            get
            {
                return this.relatedCorrectBloodRoutineParam;
            }

            // The setter lets this value be replaced after construction and accepts any value,
            // including null or empty.
            set
            {
                this.relatedCorrectBloodRoutineParam = value;
            }
        }
    }
}
