/*
 * Declares the contract a specialist view is bound to: three change events, the usages in effect,
 * the current operate mode and models, and the dry-run calls. BeginDryRun returns an int and
 * DryRunReturnFormattedSample takes an int index, and CommitDryRun and EndDryRun each report
 * success as a bool.
 */
using System;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// SpecialistDMU View公Model接口
    /// </summary>
	public interface ISpecialistViewModel
    {
        /// <summary>
        /// 操作模式改变事件
        /// </summary>
        event EventHandler OperateModeChanged;

        /// <summary>
        /// 操作模式的模型更新事件
        /// </summary>
        event EventHandler OperatingModelUpdated;

        /// <summary>
        /// 当前生效模型
        /// </summary>
        event EventHandler ActiveModelUpdated;

        // 所有生效的Usages
        SpecialistUsage[] EffectiveUsages { get; }

        // 当前项目是否可以编辑信息
        bool CanEdit { get; }
        
        // 当前操作模式
        SpecialistOperateMode OperateMode { get; set; }

        // 当前操作中的模型
        AutoAuditRulesModel OperatingModel { get; }

        /// <summary>
        /// Exposed as its own member beside OperatingModel, so the model being worked on and the
        /// model in effect can be read separately.
        /// </summary>
        AutoAuditRulesModel CurrentActiveModel { get; }

        // 干运行流程是否已开启但是尚未提交
        bool IsDryRunUncommited { get; }

        // 当前项目是否支持复制
        bool SupportCopy { get; }

        // 刷新当前模型(模型丢失会重建)
        void Poll();

        // 设置当前操作模型
        void ChangeOperatingModel(SpecialistUsage usage);

        // 更新模型
        bool UpdateModel(AutoAuditRulesModel model);

        // 启动干运行
        int BeginDryRun(DateTime begin, DateTime end);
        
        // 获取干运行结果样本格式化后的结果
        SpecialistDryRunResult DryRunReturnFormattedSample(int index);        

        /// <summary>
        /// Returns the header text that goes with the formatted sample results from
        /// DryRunReturnFormattedSample.
        /// </summary>
        string GetDryRunFormattedSampleHeader();        

        /// <summary>
        /// Returns the header text for the first line of the dry-run output.
        /// </summary>
        string GetDryRunFirstLineHeader();

        // 提交干运行
        bool CommitDryRun();

        // 结束干运行
        bool EndDryRun();
    }
}
