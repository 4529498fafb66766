/*
 * Declares the sample-analysis contract that links samples to analyzer tubes and tube orders. Its
 * methods query and classify orders for a scanned tube, relate samples and consistency samples to
 * tubes or unrelate them, update testing info from analyzer results, revise or resmear test items,
 * and resolve tubes. Events report outcomes such as a failed LIS query or a sample needing a
 * manual check. Two delegates let callers supply factories that build the test list for a sample
 * or for a consistency sample. Several query methods return their tube order through out
 * parameters alongside the response.
 */
using System;
using System.Collections.Generic;

using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Libcommport;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// Internal factory signature: it receives the owning consistency sample and returns the list
    /// of consistency tests built for it.
    /// </summary>
    internal delegate List<IConsistencyTest> CreateConsistencyTestsFunc(IConsistencySample owner);

    /// <summary>
    /// Public counterpart of the delegate above for ordinary samples; the owner is passed in so the
    /// factory can build tests for that specific sample.
    /// </summary>
    public delegate List<ITest> CreateTestsFunc(ISample owner);

    public interface IAnalyzeService
    {
        event EventHandler<SampleNeedManualCheckEventArgs> SampleNeedManualCheck;
        event EventHandler<SyncTubeModeWhenRelateSampleEventArgs> SyncTubeModeWhenRelateSample;

        event EventHandler<SampleUpdateTestingInfoEventArgs> SampleTestingInfoUpdated;

        event EventHandler<CheckValidationEventArgs> CheckRelateSampleValidation;

        /// <summary>
        /// 通过LIS查询失败,<see cref="LisConnectEventType"/> of <see cref="LisConnectEventArgs"/> is not Success
        /// </summary>
        event EventHandler<LisQueryFailEventArgs> LisQueryFail;

        /// <summary>
        /// 找到与关联与指定tube，且id和itemType相同的sample
        /// </summary>
        /// <param name="tube">this.TubeId与spec.TubeId匹配(如不为null)的sample。如不为null，但没有找到，返回null</param>
        /// <param name="sampleID">spec.Id(如不为null) and spec.FromWhere(如不为null)的sample</param>
        /// <param name="itemType">spec.Type(如不为null)的sample</param>
        ISample FindRelateSample(ITube relateTube, string sampleID, ItemType itemType);

        /// <summary>
        /// 由only预稀释质控真阳性使用
        /// </summary>
        ITubeOrder RelateTubeOrderToTube(ITubeOrder tubeOrder, ITube tube);

        /// <summary>
        /// 将sample关联于tube。
        /// 当tube中原本关联了其他sample，则先将其他sample及其关联的所有sample清空，即[先解关联，再关联]。
        /// 关联后的realCheckMode按如下规则刷新：
        ///             （1）打印过暂不刷新，防止显示内容前后不一致；
        ///             （2）参考sample及其关联样本的实际拉样时间与DCP查询反馈的时间的先后顺序
        /// 在某些场景下会自动将tube切换至手工模式，如整管关联。
        /// 返回关联后试管模式是否改变(主要用于决定发送的Smear参数后ST显示事件FBC柱子信息)
        /// BS300/BS360 - N33 因应该只在反应结果到达时才有机会进优化
        /// </summary>
        bool RelateSampleToTube(ISample sample, ITube tube, TubeInstrumentQueryingStatus statusBefore, bool addExtraSmear, bool skipAnalyze, bool isDirectOrder);
       
        /// <summary>
        /// 解除sample关联于tube。
        /// 若tube提取结果涂片数等于1时调用，将tube内样本相关试管信息清除，并置为-1
        /// </summary>
        void UnrelateSampleToTube(ISample sample, IAnalyzer analyzer);

        /// <summary>
        /// Consistency-sample counterpart of AutoUpdateTestingInfo below. It takes the same
        /// analyzer and exam source but no mode, user or active-analyzer list, and it returns a
        /// bool.
        /// </summary>
        bool AutoUpdateConsistencyTestingInfo(IConsistencySample consistencySample, IAnalyzer analyzer, AutoExamChannelNativeMethods.ExamSource source);

        /// <summary>
        /// 看似根据试管的的信息刷新关联的样本的结果。
        /// 事实上，本身带有数据矫正的功能（例如OT量进入新分类）
        /// 不仅自动刷新关联结果的入口需要调用，手工刷新结果的入口，也是需要调用的。
        /// 不然试管和结果的各种矫正，无法实现。（例如真实的分析模式；原本的Rerun模式等）
        /// </summary>
        void AutoUpdateTestingInfo(ISample sample, IAnalyzer analyzer, string mode, AutoExamChannelNativeMethods.ExamSource source, UserInfo user, List<IAnalyzer> activeAnalyzers);

        /// <summary>
        /// Manual path for changing a sample's test items on an analyzer. isManualTriggered
        /// separates user-initiated calls from other calls, and the outcome comes back as the same
        /// ReviseTestItemsResult type that CheckAndResmear returns.
        /// </summary>
        ReviseTestItemsResult ManualReviseTestItems(ISample sample, IAnalyzer analyzer, TestItems testItems, bool isManualTriggered, UserInfo user, ISampleHistory sampleHistory);

        /// <summary>
        /// 根据检查结果检查检测项目是否缺失(除CBC,CBC+DIFF,CBC+DIFF+S,CBC+S以外的情况都是Cell检测失败，重新发起涂片分析)
        /// </summary>
        /// <returns>是否发送了重做申请，检查的情况再涂片分析时以涂片检查失败返回</returns>
        ReviseTestItemsResult CheckAndResmear(ISample sample, IAnalyzer analyzer);

        /// <summary>
        /// 接收保密信息的单向流水线工作单信息,然后给出应答信息
        /// </summary>
        AnalyzerThirdPartyScanningResponse QueryThirdPartyScanningOrder(AnalyzerThirdPartyScanningQuery query, ISample sample, CellaVisionOrderSetupConfig cellaVisionOrderSetupConfig);

        /// <summary>
        /// 根据传入的位置试管信息，查询试管对应样本具体信息，根据样本信息返回样本能否可以分析，
        /// </summary>
        /// <returns>如果能按试管位置查询得到试管结果信息，返回Tube位置查询结果能否分析信息，否则返回试管模式选择信息</returns>
        AnalyzerResponse QueryOrderByPosition(AnalyzerQuery query, IAnalyzer analyzer, ITube tube, out ITubeOrder tubeOrder);

        /// <summary>
        /// 根据
        /// 条码、
        /// 创建时间、
        /// LIS模式(WorkListMode)、
        /// 计数方式(CountingMode)
        /// 返回
        /// 样本分类(SampleTypes.Whole/SampleTypes.Prediluted/SampleTypes.Prepared/SampleTypes.OffMachine)
        /// 项目类型(ItemTypes.Sample/ItemTypes.QC/ItemTypes.Calibration/ItemTypes.Repeatability)
        /// </summary>
        /// <param name="query">查询信息（包含条码等）</param>
        /// <param name="workSheets">LIS样本信息（LIS样本信息）</param>
        /// <param name="lisQueryState">查询结果和请求设置的模式没有匹配则返回为样本为treatOnOut</param>
        /// <param name="manualOrders">工作单样本信息</param>
        /// <returns>查询是否成功（根据查询到的已经存在工作单，工作单可用性设置，
        /// 1）不存在工作单，但是可以按照推出制备样本进行设置时；
        /// 2) 找到的工作单可以分析 
        /// 返回样本成功，
        /// 3）存在工作单但不可分析返回样本失败）</returns>
        AnalyzerResponse QueryOrder(AnalyzerQuery query, IAnalyzer analyzer, ITube tube, ILis lis, DateTime createTime, IOrderUserState orderUserState, ISampleHistory sampleHistory,
            out ITubeOrder tubeOrder, out SampleQueryState lisQueryState);

        /// <summary>
        /// Resolves one tube for a sample and returns a bool; ResolveConsistencyTube is the
        /// matching call for consistency samples.
        /// </summary>
        bool ResolveTube(ISample sample, ITube tube);

        /// <summary>
        /// Reorders a sample from a tube order the caller already holds, whereas ReOrder looks the
        /// order up itself and hands it back through an out parameter.
        /// </summary>
        void ReorderByPosition(ISample sample, ITube tube, ITubeOrder tubeOrder);

        /// <summary>
        /// 根据条码号、创建时间查LIS样本信息和工作单信息
        /// 根据LIS模式和空试管样本二次计数模式判断样本是否对本机有效
        /// 若本机无效则判断下一台机器（后台分析时）
        /// 确定扫描条码是新增还是二次计数，
        /// 若本机有效则确定新增数据应出结果代码；
        /// 若未新增数据存在结果找上次出结果代码
        /// 合并与match数据
        /// </summary>
        /// <param name="lisQueryState">没有设置工作单，但是自动推出制备样本反回false, null = LIS关闭 </param>
        /// <param name="queryType">Old, One, LastNotUsed, Scan, Manual </param>
        /// <returns>是否需要重发范围信息</returns>
        bool ReOrder(ISample sample, ITube tube, IAnalyzer analyzer, ILis lis, AnalyzerQuery query, IOrderUserState orderUserState, ISampleHistory sampleHistory,
            out ITubeOrder tubeOrder, out bool lisFailed);

        /// <summary>
        /// 得到一个Sample的所有Tube的信息(TubeInfo)
        /// </summary>
        List<TubeInfo> GetAllAnalyseTubeInfo(ISample sample);

        /// <summary>
        /// Returns a ManualCheckStatus for one sample; see also the SampleNeedManualCheck event.
        /// </summary>
        ManualCheckStatus DetermineNeedManualCheck(ISample sample);

        void ChangeRelateTubes(ISample sample, IAnalyzer analyzer);

        /// <summary>
        /// Finds the tube on the given analyzer for a sample, whereas IAnalyzer.FindTube looks a
        /// tube up by position.
        /// </summary>
        ITube FindTube(IAnalyzer analyzer, ISample sample);

        /// <summary>
        /// Returns the sample's test items that have not yet started on that analyzer, as one
        /// TestItems value.
        /// </summary>
        TestItems GetRemainingNotStartedTestItems(IAnalyzer analyzer, ISample sample);

        /// <summary>
        /// Takes a list of analyzers, so the check covers every analyzer given rather than a single
        /// one.
        /// </summary>
        bool HasNoRunningMode(ISample sample, List<IAnalyzer> analyzers);

        /// <summary>
        /// Builds sampleCount sample IDs starting from startSampleId, meant to pair with
        /// AutoCreateTubeOrdersTubePos for the same count.
        /// </summary>
        string[] AutoCreateTubeOrdersSmpleIDs(string startSampleId, int sampleCount);

        /// <summary>
        /// Builds sampleCount tube positions; rackNo and tubeNo are nullable, so a caller may leave
        /// out either starting coordinate.
        /// </summary>
        TubePosition[] AutoCreateTubeOrdersTubePos(int? rackNo, int? tubeNo, int sampleCount);

        /// <summary>
        /// Consistency variant of QueryOrder. It takes no analyzer, no LIS and no out order;
        /// instead the candidate consistency groups are passed in.
        /// </summary>
        AnalyzerResponse QueryConsistencyOrder(AnalyzerQuery query, ITube tube, DateTime createTime, List<IConsistencyGroup> groups);

        /// <summary>
        /// The caller sets ruleCalculateResolvedState to choose whether rules compute the resolved
        /// state; the LIS, auto-audit config, analyzer and tube supply the context.
        /// </summary>
        void Resolve(ISample sample, bool ruleCalculateResolvedState, ILis lis, 
            AutoAuditConfig cfg, IAnalyzer analyzer, ITube tube);

        /// <summary>
        /// Sample-level form of IAnalyzer.HasRackCacheBlock, which takes a tube.
        /// </summary>
        bool HasRackCacheBlock(ISample sample, IAnalyzer analyzer);

        /// <summary>
        /// Classifies an order from its sample ID, item type and position, with LIS, analyzers,
        /// groups and instrument serial as context; createTime is nullable and may be absent.
        /// </summary>
        OrderType ClassifyOrder(string sampleId, ItemType projectType, TubePosition tubePosition,
            ILis lis, List<IAnalyzer> analyzers, List<IConsistencyGroup> groups, string instrumetnSerialNo, DateTime? createTime);

        /// <summary>
        /// Consistency counterpart of RelateSampleToTube: it takes an explicit analyse mode and has
        /// no extra-smear or direct-order flags.
        /// </summary>
        bool RelateConsistencyGroupToTube(IConsistencySample sample, ITube tube, TubeInstrumentQueryingStatus statusBefore, bool skipAnalyze, string analyseMode);

        bool ResolveConsistencyTube(IConsistencySample sample, ITube tube);

        /// <summary>
        /// Consistency counterpart of FindRelateSample, taking the same tube, ID and item-type
        /// inputs.
        /// </summary>
        IConsistencySample FindRelateConsistencySample(ITube relateTube, string sampleID, ItemType itemType);

        AbnormalAlarm GetRelateSampleCurrentBloodRoutineAlarms(ISample sample);

        /// <summary>
        /// Both scanning helpers read the same scanning query and order setup config; this one
        /// yields the analyze mode string and the next yields an extra number.
        /// </summary>
        String GetScanningAnalyzeMode(AnalyzerThirdPartyScanningQuery query, CellaVisionOrderSetupConfig config);

        int GetScanningModeExtraNumber(AnalyzerThirdPartyScanningQuery query, CellaVisionOrderSetupConfig config);
    }
}
