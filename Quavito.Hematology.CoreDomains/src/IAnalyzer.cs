/*
 * Declares the contract for one analyzer, keyed by a string through IEntityObjectRoot<string>.
 * Callers start it with a data directory and stop it, read its state, control device and IVD list,
 * and manage its rack and tube orders through add, update, delete and query calls keyed by work
 * day, sample ID, rack code and tube number. Events report what the analyzer sends back, such as
 * results, QC results, tube dispatches, net state and carrier unmounts. Other methods push
 * commands to the analyzer, such as time sync, QC control status, resolve-state notices and tube
 * dispatching info.
 */
using System;
using System.Collections.Generic;

using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Libcommport;


namespace Quavito.Hematology.CoreDomains
{
    public interface IAnalyzer : IEntityObjectRoot<string>
    {
        event EventHandler AutoAuthorize;
        /// <summary>
        /// 根据位置号进行找到样本
        /// </summary>
        event EventHandler<AnalyzerRelateSampleToTubeEventArgs> RelateSampleToTubeByPosition;
        event EventHandler<AnalyzerRelateSampleToTubeEventArgs> RelateSampleToTube;
        event EventHandler<AnalyzerIvdDirectOrderEventArgs> IvdDirectOrder;
        event EventHandler<AnalyzerResultEventArgs> ResultArrived;
        event EventHandler<AnalyzerResultsEventArgs> ResultsArrived;
        event EventHandler<DataCenterHandleBloodQcSingleSetArrivedEventArgs> QCSingleSetArrived;
        event EventHandler<TubeOrderChangedEventArgs> TubeOrderStateChanged;
        event EventHandler<AnalyzerQCResultEventArgs> QCResultArrived;
        event EventHandler<AnalyzerAutoOptEventArgs> AutoOpted;
        event EventHandler<CRPResultEventArgs> CRPArrived;
        event EventHandler<QueryParamResultEventArgs> QueryParamResult;
        event EventHandler<SmearResultEventArgs> SmearResultArrived;
        event EventHandler<InstrumentTypeChangedEventArgs> InstrumentTypeChanged;

        event EventHandler RackCacheDispatched;
        event EventHandler<AnalyzerTubeEventArgs> SynchronizeTube;

        event EventHandler<DataCenterHandleA1cIvdCapabilityArrivedEventArgs> A1cIvdCapabilityArrived;
        event EventHandler<AnalyzerThirdPartyScanningQueryEventArgs> AnalyzerThirdPartyScanningQueryWorkSheet;

        event EventHandler<CarrierUnmountEventArgs> CarrierUnmounted;

        event EventHandler<TubeOrderEventArgs> TubeOrderPutInUse;

        event EventHandler<AnalyzerDispatchTubeEventArgs> TubeDispatched;

        event EventHandler<NetStateEventArgs> AnalyzerNetStateChanged;

        event EventHandler SyncInstrumentStatus;

        /// <summary>
        ///  --- 正在执行的诸如 更新设置，更新点量，重做样本 等...
        /// </summary>
        bool IsAutoAuthorized { get; }
        bool IsSupportRackOrders { get; }
        bool IsSupportSuggestSampleNo { get; }

        bool SupportAutoReexam { get; }
        bool SupportManualReexam { get; }
        AnalyzerState State { get; }
        string Name { get; }
        int Order { get; }
        IControlDevice ControlDevice { get; }
        List<IIVD> IVDs { get; }
        bool IsAutoSystem { get; }

        bool IsPhaseOneDmu { get; }
        bool HasRackCache { get; }
        bool RackCacheUsed { get; }

        List<RackOrder> RackOrders { get; }
        List<ITubeOrder> TubeOrders { get; }

        /// <summary>
        /// Start takes the data directory path and Stop takes no arguments; both return a bool.
        /// </summary>
        bool Start(String dataDirPath);
        bool Stop();

        bool UpdateAnalyzerInfo(AnalyzerInfo info);
        AnalyzerInfo GetAnalyzerInfo();

        bool CanShowInFlowLine();

        /// <summary>
        /// Looks up a single tube by position; FindRackTubes returns the tubes of a rack as a list.
        /// </summary>
        ITube FindTube(TubePosition position);
        List<ITube> FindRackTubes(IRack rack);

        void Reset();

        /// <summary>
        /// deadline is the cutoff time passed to the out-of-date resolution.
        /// </summary>
        void ResolveOutOfDateTubes(DateTime deadline);

        bool SendResovleStateNotify(AutoExamChannelNativeMethods.ResolveState state);

        bool SynchronizeQCControlStatus(QCInstumentOutOfControlStatus instrumntQCStatus);

        ReasonResult UpdateLJSet(QCLJSetData data);

        /// <summary>
        /// The return type is nullable, so the call can yield no acknowledgement at all.
        /// </summary>
        DataTransNativeMethods.AckCorrectCrp? CorrectCrpResult(DataTransNativeMethods.CmdCorrectCrp cmd);

        /// <summary>
        /// 同步时间 
        /// </summary>
        Boolean SynchronizeTime();

        /// <summary>
        /// Returns a nullable ack and also hands back realCmuAckInfo, a second nullable ack, so
        /// callers must check both for null; source and isManualUpdate state where the update came
        /// from.
        /// </summary>
        AutoExamChannelNativeMethods.AckUpdateTubeDispatchingInfo? UpdateTubeDispatchingInfo(WorkDay workDay, String sampleId, ItemType itemType, TestItems testItems, List<TubeBlockModesItem> addBlockModes, ITube tube, AutoExamChannelNativeMethods.ExamSource source, bool isManualUpdate, out AutoExamChannelNativeMethods.AckUpdateTubeDispatchingInfo? realCmuAckInfo);
        void AddTubeBlockedActionPolicy(ITube tube, TubeBlockActionPolicy newPolicy);
        void RemoveLimitPolicyOnManualRevise(ITube tube);

        bool UpdateRackOrders(List<RackOrder> list);
        /// <summary>
        /// AddTubeOrder returns the created ITubeOrder, while the update, delete and no-use calls
        /// that follow return only a bool.
        /// </summary>
        ITubeOrder AddTubeOrder(TubeOrderData order);
        bool UpdateTubeOrder(TubeOrderData order);
        bool UpdateTubeOrderIncludeState(TubeOrderData order);
        bool DeleteTubeOrder(String id);
        bool DeleteNoWorkDayTubeOrder(WorkDay day);
        bool PutTubeOrderNoUse(ITubeOrder order);
        /// <summary>
        /// Both checks test a mode group against this analyzer; CanRerun also takes the reexam
        /// type.
        /// </summary>
        bool CanRerun(AnalyzeModeGroup group, ReexamType reexamType);
        bool CanRun(AnalyzeModeGroup group);

        /// <summary>
        /// Applies the requested ResolvedState to a tube and hands back another ResolvedState
        /// through oriResolvedState, alongside the bool result.
        /// </summary>
        bool Resolve(ITube tube, out ResolvedState oriResolvedState, ResolvedState state);

        bool HasRackCacheBlock(ITube tube);

        RackOrder QueryRackOrder(String rackCode);
        /// <summary>
        /// tubeNO is nullable, so an order can be queried without a tube number; QueryUsableOrder
        /// takes the same keys in a different order and returns an OrderResult.
        /// </summary>
        ITubeOrder QueryTubeOrder(string sampleID, string rackCode, Int32? tubeNO, WorkDay day);
        OrderResult QueryUsableOrder(WorkDay day, String sampleID, String rackCode, Int32? tubeNO);
        ITubeOrder QueryTubeOrderByPosition(WorkDay day, TubePosition tubePosition);

        IList<String> QueryUnknownIvds();

        IIVD FindIVDBySerialNo(String serialNo);

        /// <summary>
        /// One call sends a special-carrier order notice; the other tests a rack code against
        /// special-carrier orders.
        /// </summary>
        bool SendSpecialCarrierOrderNotify(AutoExamChannelNativeMethods.EvtSyncSpecialCarrierOrder order);
        bool IsSpecialCarrierOrder(RackCode rack);
    }
}
