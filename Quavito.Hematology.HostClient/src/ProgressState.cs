namespace Quavito.Hematology.HostClient
{
    /// <summary>
    /// 工作进度的状态
    /// </summary>
    public enum ProgressState
    {
        /// <summary>
        /// 正在开始准备，在此阶段可以被取消
        /// </summary>
        Preparing = 0x00,

        /// <summary>
        /// 工作过程中
        /// </summary>
        Working = 0x01,

        /// <summary>
        /// 暂停工作过程
        /// </summary>
        Pause = 0x02,

        /// <summary>
        /// 取消工作，该状态不会设置到状态中去
        /// </summary>
        Cancel = 0x03
    }
}
