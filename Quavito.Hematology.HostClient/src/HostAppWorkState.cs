namespace Quavito.Hematology.HostClient
{
    /// <summary>
    /// 应用程序工作状态
    /// </summary>
    public enum HostAppWorkState
    {
        /// <summary>
        /// 未经初始化
        /// </summary>
        Uninit = 0x00,
        /// <summary>
        /// 可用待工作
        /// </summary>
        Ready = 0x01,
        /// <summary>
        /// 正工作中
        /// </summary>
        Working = 0x02
    } // End enum
}
