using System.Runtime.Serialization;
using Quavito.Hematology.Authorization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 权限项
    /// </summary>
    [DataContract(Name = "AuthCode", Namespace = "http://hemalab.example/")]
    public enum AuthCode
    {
        /// <summary>
        /// 人工审核结果
        /// </summary>
        [Auth(0, Domain.Dmu, false, Owner.NormalAbove, "ManualAudit")]
        [EnumMember]
        ManualAudit,

        /// <summary>
        /// 解除审核结果
        /// </summary>
        [EnumMember]
        [Auth(1, Domain.Dmu, false, Owner.NormalAbove, "Unaudit")]
        Unaudit,

        /// <summary>
        /// 修改“设置立刻通讯到Server”
        /// </summary>
        [Auth(2, Domain.Dmu, false, Owner.AdminAbove, "SetsServerDirectTransmitState")]
        [EnumMember]
        SetsServerDirectTransmitState,

        /// <summary>
        /// 修改visit的范围
        /// </summary>
        [EnumMember]
        [Auth(3, Domain.Dmu, false, Owner.AdminAbove, "SetsVisitRange")]
        SetsVisitRange,

        /// <summary>
        /// 修改自动审核员设置
        /// </summary>
        [Auth(4, Domain.Dmu, false, Owner.AdminAbove, "SetsAutoAuditor")]
        [EnumMember]
        SetsAutoAuditor,

        /// <summary>
        /// 修改规则解释器
        /// </summary>
        [Auth(5, Domain.Dmu, false, Owner.AdminAbove, "EditRule")]
        [EnumMember]
        EditRule,

        /// <summary>
        /// 修改自动通讯
        /// </summary>
        [EnumMember]
        [Auth(6, Domain.Dmu, false, Owner.AdminAbove, "SetAutoComm")]
        SetAutoComm,

        /// <summary>
        /// 修改自动审核设置
        /// </summary>
        [Auth(7, Domain.Dmu, false, Owner.AdminAbove, "AutoAuditSetup")]
        [EnumMember]
        AutoAuditSetup,

        /// <summary>
        /// 查看xpert后台各个lib的版本
        /// </summary>
        [Auth(8, Domain.Dmu, false, Owner.DevelpAbove, "LibVersion")]
        [EnumMember]
        LibVersion,

        /// <summary>
        /// 修改高速显示设置
        /// </summary>
        [EnumMember]
        [Auth(9, Domain.Dmu, false, Owner.AdminAbove, "QcMonthDisplayTypeSetup")]
        QcMonthDisplayTypeSetup,

        /// <summary>
        /// 修改质控范围
        /// </summary>
        [Auth(10, Domain.Dmu, false, Owner.AdminAbove, "QcEQCSetup")]
        [EnumMember]
        QcEQCSetup,

        /// <summary>
        /// 批设置质控靶值
        /// </summary>
        [EnumMember]
        [Auth(11, Domain.Dmu, false, Owner.AdminAbove, "SyncQcSet")]
        SyncQcSet,

        /// <summary>
        /// 任意性能验证
        /// </summary>
        [EnumMember]
        [Auth(12, Domain.Dmu, false, Owner.AdminAbove, "PerformanceVerify")]
        PerformanceVerify,

        /// <summary>
        /// 导入样本
        /// </summary>
        [EnumMember]
        [Auth(13, Domain.Dmu, false, Owner.AdminAbove, "ImportSample")]
        ImportSample,

        /// <summary>
        /// 设置样本分析配置
        /// </summary>
        [Auth(14, Domain.Dmu, false, Owner.AdminAbove, "SetSampleAnlayzeConfig")]
        [EnumMember]
        SetSampleAnlayzeConfig,

        /// <summary>
        /// 规则列表详情显示
        /// </summary>
        [Auth(15, Domain.Dmu, false, Owner.AdminAbove, "RuleDetailShow")]
        [EnumMember]
        RuleDetailShow,

        /// <summary>
        /// 允许重新下单
        /// </summary>
        [EnumMember]
        [Auth(16, Domain.Dmu, false, Owner.AdminAbove, "AllowReOrder")]
        AllowReOrder,

        /// <summary>
        /// 设置更新结果表删除天数
        /// </summary>
        [Auth(17, Domain.Dmu, false, Owner.AdminAbove, "SetLisOrderKeepDays")]
        [EnumMember]
        SetLisOrderKeepDays,

        /// <summary>
        /// 快捷设置修改
        /// </summary>
        [EnumMember]
        [Auth(18, Domain.Dmu, false, Owner.AdminAbove, "EditShortcutCfg")]
        EditShortcutCfg,

        /// <summary>
        /// 修改微量全血模式的样本复查
        /// </summary>
        [EnumMember]
        [Auth(19, Domain.Dmu, false, Owner.AdminAbove, "AllowTinyWholeBloodReexam")]
        AllowTinyWholeBloodReexam,

        /// <summary>
        /// 报告规范化设置
        /// </summary>
        [EnumMember]
        [Auth(20, Domain.Dmu, false, Owner.AdminAbove, "ReportSpecification")]
        ReportSpecification,

        /// <summary>
        /// 其他功能设置
        /// </summary>
        [EnumMember]
        [Auth(21, Domain.Dmu, false, Owner.AdminAbove, "OtherSet")]
        OtherSet,

        /// <summary>
        /// 修改复检定义
        /// </summary>
        [Auth(22, Domain.Dmu, false, Owner.AdminAbove, "SetFirstTimeHitRange")]
        [EnumMember]
        SetFirstTimeHitRange,

        /// <summary>
        /// 修改全片红细胞分析规则
        /// </summary>
        [EnumMember]
        [Auth(23, Domain.Dmu, false, Owner.AdminAbove, "AllSmear")]
        AllSmear,

        /// <summary>
        /// 允许原分析模式复测
        /// </summary>
        [EnumMember]
        [Auth(24, Domain.Dmu, false, Owner.AdminAbove, "AllowOriginAnalyseModeReexam")]
        AllowOriginAnalyseModeReexam,

        /// <summary>
        /// 自动审核点评设置
        /// </summary>
        [Auth(25, Domain.Dmu, false, Owner.AdminAbove, "AutoCommentSetup")]
        [EnumMember]
        AutoCommentSetup
    }
}
