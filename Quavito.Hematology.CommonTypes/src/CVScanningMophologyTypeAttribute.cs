namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// Stores attributes for a CVScanningMophologyType type
    /// </summary>
    internal class CVScanningMophologyTypeAttribute : ScanningMophologyTypeAttribute
    {
        /// <summary>
        /// Initializes a new instance of the CVScanningMophologyTypeAttribute class.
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
        /// Param Ids string.
        /// </param>
        internal CVScanningMophologyTypeAttribute(ScanningMophologyGroup srcGroup, string srcCategory, bool srcIsAbnormal, string srcIds)
            : base(srcGroup, srcCategory, srcIsAbnormal, srcIds)
        {
        }
    }
}
