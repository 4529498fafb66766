namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// Stores attributes for a HemaScanningCellCategory type
    /// </summary>
    internal class HemaScanningCellCategoryTypeAttribute : ThirdPartyScanningCellCategoryTypeAttributeBase
    {
        /// <summary>
        /// Initializes a new instance of the HemaScanningCellCategoryTypeAttribute class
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
        internal HemaScanningCellCategoryTypeAttribute(ThirdPartyScanningCellCategoryGroup srcGroup, string srcIds, string srcMicroParam)
            : base(srcGroup, srcIds, srcMicroParam)
        {
        }
    }
}
