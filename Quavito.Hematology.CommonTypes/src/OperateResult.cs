using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 报告操作结果类型
    /// </summary>
    [DataContract(Namespace = "http://hematology.example/")]
    public enum OperateResult
    {
        /// <summary>
        /// 未知
        /// </summary>
        [EnumMember]
        Unknown,

        /// <summary>
        /// 成功
        /// </summary>
        [EnumMember]
        [ReportAuditOperateResult(IsAuditSuccess = true)]
        True,

        /// <summary>
        /// 失败
        /// </summary>
        [EnumMember]
        [ReportAuditOperateResult(IsAuditSuccess = false)]
        False,

        /// <summary>
        /// 过期
        /// </summary>
        [EnumMember]
        [ReportAuditOperateResult(IsAuditSuccess = false)]
        OutOfDate,

        /// <summary>
        /// 不存在
        /// </summary>
        [EnumMember]
        [ReportAuditOperateResult(IsAuditSuccess = false)]
        NotExist,

        /// <summary>
        /// 内部状态异常
        /// </summary>
        [EnumMember]
        [ReportAuditOperateResult(IsAuditSuccess = false)]
        InternalState,

        /// <summary>
        /// 权限不足
        /// </summary>
        [EnumMember]
        NoAuthority,

        /// <summary>
        /// 正在修改
        /// </summary>
        [EnumMember]
        [ReportAuditOperateResult(IsAuditSuccess = false)]
        IsEditting,

        /// <summary>
        /// 已经审核
        /// </summary>
        [EnumMember]
        [ReportAuditOperateResult(IsAuditSuccess = false)]
        Audited,

        /// <summary>
        /// 传输数据失败，但操作成功
        /// </summary>
        [EnumMember]
        [ReportAuditOperateResult(IsAuditSuccess = true)]
        CommFailedAfterAudit,

        /// <summary>
        /// 已经报告
        /// </summary>
        [EnumMember]
        Reported,

        /// <summary>
        /// 审核失败，因为存在未结束的复检
        /// </summary>
        [EnumMember]
        AuditFailedUnfinished,

        /// <summary>
        /// 非当日
        /// </summary>
        [EnumMember]
        NotToday,

        /// <summary>
        /// Lis查询失败
        /// </summary>
        [EnumMember]
        LisQueryFailed,

        /// <summary>
        /// 无效样本
        /// </summary>
        [EnumMember]
        [ReportAuditOperateResult(IsAuditSuccess = false)]
        InvalidSample
    }
}
