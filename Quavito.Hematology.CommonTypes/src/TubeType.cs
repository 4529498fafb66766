namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 试管类型
    /// </summary>
    public enum TubeType
    {
        /// <summary>
        /// 正常
        /// </summary>
        Normal = 0,
        /// <summary>
        /// 一致型
        /// </summary>
        Consistent
    }
}
