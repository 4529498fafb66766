namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// Stores attributes for a HemaScanningMophologyType type
    /// </summary>
    internal class HemaScanningMophologyTypeAttribute : ScanningMophologyTypeAttribute
    {
        /// <summary>
        /// Initializes a new instance of the HemaScanningMophologyTypeAttribute class.
        /// </summary>
        /// <param name="srcGroup">
        /// Mophology group.
        /// </param>
        /// <param name="srcCategory">
        /// Mophology category.
        /// </param>
        /// <param name="srcIsAbnormal">
        /// Whether is abnormal type.
        /// </param>
        /// <param name="srcIds">
        /// Param Ids.
        /// </param>
        internal HemaScanningMophologyTypeAttribute(ScanningMophologyGroup srcGroup, string srcCategory, bool srcIsAbnormal, string srcIds)
            : base(srcGroup, srcCategory, srcIsAbnormal, srcIds)
        {
        }
    }
}
