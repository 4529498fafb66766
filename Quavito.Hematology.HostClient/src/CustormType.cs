namespace Quavito.Hematology.HostClient
{
    /// <summary>
    /// 自定义类型
    /// </summary>
    public enum CustormType
    {
        /// <summary>
        /// 默认
        /// </summary>
        Default = 0,

        /// <summary>
        /// Next Sample 相关
        /// </summary>
        NextSampleNo = 0x01
    }
}
