namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// TabControl通知类型
    /// </summary>
    public static class TabControlNotifyCode
    {
        /// <summary>
        /// 第一个值
        /// </summary>
        internal const uint TcnFirst = 4294966746;

        /// <summary>
        /// 已更改
        /// </summary>
        public const uint TcnSelChange = 4294966745;

        /// <summary>
        /// 将更改
        /// </summary>
        public const uint TcnSelChanging = 4294966744;
    }
}
