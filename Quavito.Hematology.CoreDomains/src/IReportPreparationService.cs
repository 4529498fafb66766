using System.Collections.Generic;
using System;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains {
  /// <summary>
  /// Each event marks one stage of sample preparation: query, result arrival, history, order,
  /// reorder or invalid order.
  /// </summary>
  public interface IReportPreparationService {
    event EventHandler<QueryingSamplePrepareEventArgs> PrepareQueryingOrderSample;
    event EventHandler<ResultArrivingPrepareEventArgs> PrepareResultArrivingSample;
    event EventHandler<SampleHistoryPrepareEventArgs> PreparingSampleHistory;
    event EventHandler<SampleOrderEventArgs> OrderingSample;
    event EventHandler<SampleReorderEventArgs> ReorderingSample;
    event EventHandler<InvalidSampleOrderEventArgs> OrderingInvalidSample;
    /// <summary>
    /// Returns a lock object per sample ID. Work on one sample from several paths can serialise on
    /// it.
    /// </summary>
    object GetSampleLock(object sampleID);
    /// <summary>
    /// 四个输入从分析仪/LIS得到: query, relateTube, analyzer, lis。其中query包含从分析仪得到的所有信息。
    /// 自己用sampleID，自己用aspIdex当rackID，在本系统查找符合融合条件的样本，
    /// 找到返回成功获得的新样本(需要插入数据库), 没找到则新建, 出现错误返回null。
    /// 若数据库已经存在相同 testIdentifier 的 Test，则认为是相同的检测(此前假设新收到的结果一定是和数据库相同，所以直接返回数据库的test执行updatetest，不会出现相同的test)，返回error。
    /// 若数据库中并存在该条test 数据，则在在返回的新 sample 中增加test实体(test状态和原始数据由过滤器决定，与这里的返回无关)
    /// 若出现数据库操作类错误，包括但不限于：因约束错误(数据的数据库约束)不能执行操作、试图执行不存在的函数等，返回 null。
    /// 不允许抛出异常。
    /// </summary>
    /// <param name="createTime"></param>
    /// <param name="query"></param>
    /// <param name="analyzer"></param>
    /// <param name="tube"></param>
    /// <param name="lis"></param>
    /// <param name="isMatchRefGroup"></param>
    /// <param name="orderUserState"></param>
    /// <returns></returns>
    OrderSampleOperationResult Order(DateTime createTime, AnalyzerQuery query, IAnalyzer analyzer, ITube tube, ILis lis, bool isMatchRefGroup, IOrderUserState orderUserState);

    /// <summary>
    /// Unlike Order, this takes no analyzer, creation time, ref-group flag or order user state.
    /// </summary>
    OrderInvalidSampleOperationResult OrderInvalid(AnalyzerQuery query, ITube tube, ILis lis);

    /// <summary>
    /// 提交测试结果处理。
    /// Prepare Sample for test results arriving.
    /// reportLatestTube： T: 过滤条件描述里的(情形1)， F: 过滤条件描述里的(情形2/3/4/5)
    /// </summary>
    /// <param name="results">New Results</param>
    /// <param name="analyzer">the Analyzer associated by this new sample</param>
    /// <param name="isReportLatestResult">筛选条件</param>
    /// <returns></returns>
    ISample PrepareMatchSample(AnalyzerResults results, ITube relateTube, IAnalyzer analyzer, bool isReportLatestResult, out List<ITest> matchedTests, out bool isContainBlood);
 }
}
