namespace Quavito.Hematology.HostClient
{
    /// <summary>
    /// 热键Id类
    /// </summary>
    public sealed class HotKeyId
    {
        /// <summary>
        /// 显示下一个样本的热键ID
        /// </summary>
        public static readonly int ShowNextSample = 1;
        /// <summary>
        /// 设置下一个样本为当前样本
        /// </summary>
        public static readonly int SetNextSampple = 2;
    }
}
