namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 传输原因
    /// </summary>
    public enum TransmitReason
    {
        /// <summary>
        /// 默认
        /// </summary>
        Default = 0,
        /// <summary>
        /// 修改参数
        /// </summary>
        EditParameter,
        /// <summary>
        /// 手动
        /// </summary>
        Manual,
        /// <summary>
        /// 审核后重传
        /// </summary>
        CommAfterAudit
    }
}
