namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// Result of an audit attempt; only OK (0) means success.
    /// </summary>
    public enum UserAuditStateError
    {
        /// <summary>
        /// OK
        /// </summary>
        OK=0,
        /// <summary>
        /// 已经审核
        /// </summary>
        AlreadyAudited,
        /// <summary>
        /// 不允许审核
        /// </summary>
        LimitAudit,
        /// <summary>
        /// 非法操作
        /// </summary>
        InvalidOperation
    }

}
