namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// There is no None member, so the default value of this enum is Hight.
    /// </summary>
    public enum QCLevel
    {
        /// <summary>
        /// 高值
        /// </summary>
        Hight,

        /// <summary>
        /// 中值
        /// </summary>
        Mid,

        /// <summary>
        /// 低值
        /// </summary>
        Low
    }
}
