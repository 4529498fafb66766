namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 时间范围类型
    /// </summary>
    public enum TimeRangeType
    {
        /// <summary>
        /// 时间在时间范围内
        /// </summary>
        InTimeRange = 0,
        /// <summary>
        /// 时间为交叉点
        /// </summary>
        InCrossTimeRange,
        /// <summary>
        /// 时间超出时间范围
        /// </summary>
        OutTimeRange
    }
}
