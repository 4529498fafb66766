namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 顺序类型枚举。
    /// </summary>
    public enum OrderType
    {
        /// <summary>
        /// 正常优先
        /// </summary>
        Normal,

        /// <summary>
        /// 一致性优先
        /// </summary>
        Consistency,
    }    
}
