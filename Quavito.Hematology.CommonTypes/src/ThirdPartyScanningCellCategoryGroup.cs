namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// Category group of a scanned cell; None (0) is the unset default.
    /// </summary>
    public enum ThirdPartyScanningCellCategoryGroup
    {
        /// <summary>
        /// 空
        /// </summary>
        None = 0,
        /// <summary>
        /// 白细胞
        /// </summary>
        Leukocytes,
        /// <summary>
        /// 非白细胞
        /// </summary>
        NonLeukocytes,
        /// <summary>
        /// 未分类
        /// </summary>
        NotClassed
    }
}
