namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 指定分类规则组
    /// </summary>
    public enum RefGroupTypeGroup
    {
        /// <summary>
        /// 无
        /// </summary>
        None,
        /// <summary>
        /// General Rule（默认组）
        /// </summary>
        Default,
        /// <summary>
        /// Custom Rule（自定义组）
        /// </summary>
        Custom,
    }
}
