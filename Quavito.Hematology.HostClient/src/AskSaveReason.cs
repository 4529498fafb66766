namespace Quavito.Hematology.HostClient
{
    /// <summary>
    /// 询问是否保存的原因分类
    /// </summary>
    public enum AskSaveReason
    {
        /// <summary>
        /// 无
        /// </summary>
        None = 0x00,

        /// <summary>
        /// 无效
        /// </summary>
        Invalid = 0x01,

        /// <summary>
        /// 已改变
        /// </summary>
        Changed = 0x02
    }
}
