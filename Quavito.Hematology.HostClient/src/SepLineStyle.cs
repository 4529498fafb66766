namespace Quavito.Hematology.HostClient
{
    /// <summary>
    /// 分割线类型
    /// </summary>
    public enum SepLineStyle
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0x00,

        /// <summary>
        /// 左部一半
        /// </summary>
        LeftHalf = 0x01,

        /// <summary>
        /// 右部一半
        /// </summary>
        RightHalf = 0x02,

        /// <summary>
        /// 左右各一半
        /// </summary>
        BothHalf = 0x03,

        /// <summary>
        /// 左部全线
        /// </summary>
        LeftFull = 0x04,

        /// <summary>
        /// 右部全线
        /// </summary>
        RightFull = 0x05,

        /// <summary>
        /// 左右全线
        /// </summary>
        BothFull = 0x06
    } // End enum
}
