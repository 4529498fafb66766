namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 重复检测类型
    /// </summary>
    public enum ReexamType
    {
        /// <summary>
        /// 自动
        /// </summary>
        Auto,
        /// <summary>
        /// 手动
        /// </summary>
        Manual
    }
}
