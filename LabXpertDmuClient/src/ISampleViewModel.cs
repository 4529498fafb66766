using System;
using System.Collections.Generic;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// 样本详情View接口
    /// </summary>
    public interface ISampleViewModel
    {
        /// <summary>
        /// VM改变事件  VM会随着点击不同样本而改变
        /// </summary>
        event EventHandler ViewModelChanged;
        /// <summary>
        /// VM样本状态改变事件 修改后状态发生改变
        /// </summary>
        event EventHandler SampleStateChanged;
        /// <summary>
        /// SampleViewModel开始被修改事件通知
        /// </summary>
        event EventHandler BeginEdited;
        /// <summary>
        /// SampleViewModel结束被修改事件通知
        /// </summary>
        event EventHandler EndEdited;
        /// <summary>
        /// 更改显微编辑参数表更新POCTataGridView事件
        /// </summary>
        event EventHandler UpdateMicroParams;
        /// <summary>
        /// 样本操作信息改变事件
        /// </summary>
        event EventHandler<StringEventArgs> SampleOptInfoChanged;
        /// <summary>
        /// 刷新样本列表事件
        /// </summary>
        event EventHandler RefreshSampleCollection;

        /// <summary>
        /// 当前界面显示的样本对应的Vm
        /// </summary>
        SampleModelDto ViewModel { get; }
        /// <summary>
        /// 当前VM的趋势历史数据
        /// </summary>
        HistoryInfo[] TrendHistoryInfos { get; }

        /// <summary>
        /// 编辑结果的附加信息，包括TestID,SampleID,SeqNO等
        /// </summary>
        EditedParamResult EditedParamResult { get; }

        /// <summary>
        /// 是否正在编辑
        /// </summary>
        bool IsEditing { get; }

        /// <summary>
        /// 开始编辑成功的ReportType列表
        /// </summary>
        List<ReportType> BeginEditOKReportTypes { get; }
        /// <summary>
        /// 显微镜编辑审核信息开始编辑是否成功
        /// </summary>
        bool IsPatientInfoBeginEditOK { get; }
        /// <summary>
        /// 保存每种reporttype审核批注的Dictionary
        /// </summary>
        Dictionary<ReportType, string> ReportRemarks { get; }

        /// <summary>
        /// 样本是否重新选择过参考组
        /// </summary>
        bool IsRefGroupChanged { get; set; }

        /// <summary>
        /// 处理每种ReportType编辑状态
        /// </summary>
        /// <param name="reportType"></param>
        void HandleReportTypeEditStatus(ReportType reportType);
        /// <summary>
        /// 处理显微镜审核信息编辑状态
        /// </summary>
        void HandlePatientInfoEditStatus();
        /// <summary>
        /// 获取当前ReportType的批注
        /// </summary>
        /// <returns></returns>
        string GetRemark(ReportType reportType);
        /// <summary>
        /// 开始编辑 按ReportType开始编辑
        /// </summary>
        /// <param name="reportTypes"></param>
        /// <returns></returns>
        bool BeginEdit(List<ReportType> reportTypes);
        /// <summary>
        /// 开始编辑(可选编辑框严格验证)
        /// </summary>
        /// <param name="reportTypes"></param>
        /// <param name="needCheckSamplePatientInfoLimit"></param>
        /// <returns></returns>
        bool BeginEdit(List<ReportType> reportTypes, bool needCheckSamplePatientInfoLimit);
        /// <summary>
        /// 结束编辑
        /// </summary>
        /// <param name="isFresh">是否刷新界面</param>
        /// <returns></returns>
        bool EndEdit(bool isFresh = true);
        /// <summary>
        /// 修改血常规参数
        /// </summary>
        /// <returns></returns>
        EditedParamResult EditTestParameters();
        /// <summary>
        ///  编辑显微审核检查合格/不合格信息
        /// </summary>
        /// <returns></returns>
        bool EditMicroCheckVerifyInfo();
        /// <summary>
        /// 编辑显微测量参数项
        /// </summary>
        /// <returns></returns>
        bool EditMicroParameters();
        /// <summary>
        /// 设置修改VM里数据的依据里哪组数据
        /// </summary>
        /// <param name="testID"></param>
        /// <returns></returns>
        bool SetCurrentTest(string testID);

        /// <summary>
        /// 修改参考值之后调用，底层在修改参考值后直接刷新参考值限
        /// </summary>
        /// <returns></returns>
        bool UpdateTestsParamRefLimits();

        /// <summary>
        /// 判断样本能否签发 -警戒值等参考值编辑优先改为C# 编辑为准的模式
        /// </summary>
        /// <param name="reportTypes"></param>
        /// <returns></returns>
        bool IsReadyForAudit(ReportType[] reportTypes);

        /// <summary>
        /// 编辑镜检参数
        /// </summary>
        /// <returns></returns>
        bool EditMorphologyParameters();

        /// <summary>
        /// 审核样本/审核样本批次
        /// </summary>
        /// <param name="targetState"></param>
        /// <returns></returns>
        OperateResult ShiftAuditMethod(SampleState targetState);
        /// <summary>
        /// 编辑科研信息
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        OperateResult EditResearchInfo(ResearchInfo info);
        /// <summary>
        /// 编辑危急值评论
        /// </summary>
        /// <param name="comment"></param>
        /// <returns></returns>
        OperateResult EditCriticalComment(CriticalCommet comment);

        /// <summary>
        /// 取消编辑样本
        /// </summary>
        void CancelEdit();
        /// <summary>
        /// 刷新VM数据（调用为取消编辑样本意思相同真-数据库刷新数据）
        /// 场景: 1.样本审核元数据修改 2.样本审核仪器元数据报告修改
        /// </summary>
        void ReFreshViewModel();
        /// <summary>
        /// 恢复原始设置
        /// </summary>
        /// <returns></returns>
        bool Recover();
        /// <summary>
        /// 设置是否使用参考组
        /// </summary>
        /// <returns></returns>
        bool UseRefResult();
        /// <summary>
        /// VM状态改变,调用该接口触发StateChanged事件
        /// </summary>
        void RaiseSampleStateChanged();
        /// <summary>
        /// 刷新列表
        /// </summary>
         void RaiseRefreshSampleCollection();
         /// <summary>
         /// 得到所有样本修正参数
         /// </summary>
         /// <param name="reportType">报告类型</param>
         /// <param name="newParams">原始参数</param>
        void MicroCorrectParams(ReportType reportType, ParamModel[] newParams);
        /// <summary>
        /// 所有样尝试修改
        /// </summary>
        /// <param name="testItem"></param>
        /// <returns></returns>
        ReviseTestItemsResult TryReviseTestItems(TestItems testItem);
        /// <summary>
        /// 样本详情当中是否有进架子缓存管
        /// </summary>
        /// <returns></returns>
        bool HasRackCacheBlock();
        /// <summary>
        /// 得到报告
        /// </summary>
        /// <returns></returns>
        SeriesGroupParam[][] GetReportDisplayParamGroups();
        /// <summary>
        /// 当前页签自定义参数表结构批量修改自定义结构
        /// </summary>
        /// <param name="sampleTabSpecification"></param>
        void UpdateSampleTabSpecification(SampleTabSpecification sampleTabSpecification);
    }
}
