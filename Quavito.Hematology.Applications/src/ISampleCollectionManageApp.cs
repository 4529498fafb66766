/*
 * Declares the in-process sample-list and search operations, each one matching a dispatch
 * operation of the same name on ISampleAppManagerDispatchService without its client id. The Begin,
 * check and End sequences for id export, sample count, search and file export keep the same order
 * as on the service side, and their End and check methods take no arguments at all.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.Applications
{
    public interface ISampleCollectionManageApp
    {
        /// <summary>
        /// Returns plain bool, whereas the matching dispatch operation returns bool?, so a dispatch
        /// implementation forwarding to this method never yields null from it.
        /// </summary>
        bool IsShowSampleTabRackCache(List<string> filterAnalyzerID);

        #region 样本管理（样本筛选）页面

        bool SetCurrentSample(SampleTabType SampleTabType, string id);

        CollectionPollResult PollCollectionData(SampleTabType SampleTabType);

        CollectionState PollAlarmSampleCollectionData(SampleTabType SampleTabType);

        AlarmSampleModel RefreshAlarmSamples(SampleTabType SampleTabType, SampleOrderField orderColumn);

        SampleDisplayFields QuerySampleFields(SampleTabType SampleTabType, string id);

        TableDisplayFields QueryTableFields(string id);

        List<TableDisplayFields> QueryBatchTableFields(List<string> ids);

        List<string> GetDirtySamples(SampleTabType SampleTabType);

        SampleCollectionModelExtension RefreshSpecificOrderSamples(SampleTabType SampleTabType,
                                                                   SampleOrderField orderColumn);

        int GetSamplesCount(SampleTabType sampleTabType);

        /// <summary>
        /// Start of the export id query; IsAsyncQueryExportSampleIdsCompleted reports whether it is
        /// done, and EndExportSampleIdsQuery, taking no arguments, returns the ids, so all three go
        /// to the same instance.
        /// </summary>
        bool BeginExportSampleIdsQuery(SampleTabSpecification sampleTabDetails, DBQueryCondition condition,
                                       SearchType type, List<string> filterSerialNos);

        bool IsAsyncQueryExportSampleIdsCompleted();

        List<string> EndExportSampleIdsQuery();


        #endregion
        #region 样本导出状态

        /// <summary>
        /// Export runs as PrepareBatchExportSample with a file name, then BeginBatchExportSample or
        /// BeginBatchExportSampleByTime with the file name and options, then EndBatchExportSamples
        /// with no arguments.
        /// </summary>
        bool PrepareBatchExportSample(string fileName);

        bool BeginBatchExportSample(string[] id, string fileName, SampleExportOptions options);

        bool BeginBatchExportSampleByTime(string fileName, SampleExportOptions options);

        bool EndBatchExportSamples();
        #endregion

        #region 样本导入状态

        StreamResultType BeginBatchImport(string fileName);

        StreamResultType PollBatchImport();

        #endregion

        #region 异常样本锁定

        List<AbnormalSampleModel> QueryAbnormalSamples(string analyzerID);

        int QueryAbnormalSamplesCount(string analyzerID);

        #endregion

        #region 样本日志查询

        /// <summary>
        /// BeginSearchQuery and EndSearchQuery take no arguments; the condition goes to
        /// BeginSearchSampleCount or BeginExeSearchQuery, whose results come back from
        /// EndSearchSampleCount and EndExeSearchQuery.
        /// </summary>
        bool BeginSearchQuery();

        bool EndSearchQuery();

        DateTime[] QuerySearschDateTimeRange();

        bool BeginSearchSampleCount(DBQueryCondition condition, SearchType type, List<string> filterSerialNos);

        int EndSearchSampleCount();

        bool BeginExeSearchQuery(DBQueryCondition condition, SearchType type, SampleOrderField order,
                                 List<string> filterSerialNos);

        bool IsAsyncQueryCompleted();

        bool IsAsyncExportSampleCompleted();

        SampleCollectionModel EndExeSearchQuery();

        List<AnalyzerInfo> GetFilterAutoAnalyzers();

        #endregion

        #region 性能验证设置

        PerformanceVerifySpecification GetPerformanceVerifySpecification();

        bool SetPerformanceVerifySpecification(PerformanceVerifySpecification specification);

        #endregion

        #region 自动匹配选取样本
        string GetMatchSample(SampleTabType SampleTabType, DBQueryCondition condition);
        #endregion

        #region 样本日志高级查询存储历史的记录
        List<AdvanceSearchHistoryDto> PrepareUserAdvanceSearchHistory();

        bool UpdateUserAdvanceSearchHistory(AdvanceSearchHistoryDto changedSearchHistory);

        #endregion
    }
}
