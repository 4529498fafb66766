/*
 * Declares the contracts of the hematology core domain: interfaces for third-party scanning
 * results, tubes and tube orders, users, work-day history, prompts, operate histories, work-day
 * sample querying and IXBQCBatch quality-control batches, together with their factories and
 * repositories. It also holds a table of JSON key names, a set of enums and one delegate. Only
 * signatures appear, so all behaviour lives in the implementing types. IWorkDayService accepts a
 * WorkDay together with the prompts, operate histories and history record that their factories
 * build for that day. Across ITube and IWorkDaySamplesQuerier, a sample is addressed by work day,
 * sample id and item type together.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    // 以下内容是Quavito.Hematology.CoreDomains命名空间下的所有东西！

    public interface IThirdPartyScanningCellCategory : IEntityObject<string>
    {
        string Type { get; }

        ThirdPartyScanningCellCategoryMeasurement Measurement { get; }

        /// <summary>
        /// Frames and FrameIds are separate lists, and nothing in this interface ties them
        /// together, so callers should not assume they have equal length or a shared order.
        /// </summary>
        List<IHemaScanningCellCategoryFrame> Frames { get; }

        List<string> FrameIds { get; }
    }

    public interface IThirdPartyScanningFrame : IEntityObject<string>
    {
        ThirdPartyScanningFrameState State { get; }

        ThirdPartyScanningFrameImage Image { get; }
    }

    public interface IThirdPartyScanningObservationBase : IEntityObject<string>
    {
        string Remark { get; }

        bool IsComfirmResult { get; }
    }    

    /// <summary>
    /// Adds frames to the base observation. IThirdPartyScanningWbcObservation does not derive from
    /// this interface: its frames are reached through the test's ThirdPartyScanningWbcFrames list,
    /// and its results through per-category entries.
    /// </summary>
    public interface IThirdPartyScanningObservationWithFrames : IThirdPartyScanningObservationBase, IEntityObject<string>
    {
        List<IThirdPartyScanningFrame> Frames { get; }
    }

    public interface IThirdPartyScanningObservationWithMophology : IThirdPartyScanningObservationWithFrames, IThirdPartyScanningObservationBase, IEntityObject<string>
    {
        List<ThirdPartyScanningMophology> Mophologies { get; }
    }

    /// <summary>
    /// Listing IThirdPartyScanningObservationWithFrames, IThirdPartyScanningObservationBase and
    /// IEntityObject&lt;string&gt; again adds no members, because
    /// IThirdPartyScanningObservationWithMophology already inherits them. The only new member is
    /// the PLT BasicInfo.
    /// </summary>
    public interface IThirdPartyScanningPltObservation : IThirdPartyScanningObservationWithMophology, IThirdPartyScanningObservationWithFrames, IThirdPartyScanningObservationBase, IEntityObject<string>
    {
        ThirdPartyScanningPLTMophologyBasicInfo BasicInfo { get; }
    }

    /// <summary>
    /// Has the same shape as the PLT observation, and only the type of BasicInfo differs. Code that
    /// handles both kinds alike can work through IThirdPartyScanningObservationWithMophology.
    /// </summary>
    public interface IThirdPartyScanningRbcObservation : IThirdPartyScanningObservationWithMophology, IThirdPartyScanningObservationWithFrames, IThirdPartyScanningObservationBase, IEntityObject<string>
    {
        ThirdPartyScanningRBCMophologyBasicInfo BasicInfo { get; }
    }

    /// <summary>
    /// An implementation must satisfy ITest, both rule-process adapters and
    /// IRuleProcessDataAccessor at once, while also carrying one observation for each cell kind.
    /// </summary>
    public interface IThirdPartyScanningTest : ITest, IEntityObject<string>, ICriticalCheckRuleProcessAdapter, IReexamRuleProcessAdapter, IRuleProcessDataAccessor
    {
        string SignOperator { get; }

        /// <summary>
        /// SignTime is nullable, so readers must handle a test that has no sign time.
        /// </summary>
        DateTime? SignTime { get; }

        string ResultComment { get; }

        int ScanningModeExtraNumber { get; }

        IThirdPartyScanningWbcObservation ThirdPartyScanningWbcObservation { get; }

        IThirdPartyScanningRbcObservation ThirdPartyScanningRbcObservation { get; }

        IThirdPartyScanningPltObservation ThirdPartyScanningPltObservation { get; }

        IThirdPartyScanningOtherObservation ThirdPartyScanningOtherObservation { get; }

        /// <summary>
        /// WBC frames hang off the test itself rather than off IThirdPartyScanningWbcObservation,
        /// which exposes only categories. RBC and PLT frames come from the Frames list of their own
        /// observations.
        /// </summary>
        List<IThirdPartyScanningFrame> ThirdPartyScanningWbcFrames { get; }
    }

    public interface IThirdPartyScanningWbcObservation : IThirdPartyScanningObservationBase, IEntityObject<string>
    {
        List<IThirdPartyScanningCellCategory> Categories { get; }
    }

    public interface ITube
    {
        IAnalyzer Analyzer { get; }

        DateTime DispatchTime { get; }

        TubePosition Position { get; }

        TubeState State { get; }

        string SampleID { get; }

        string LastScanCode { get; }

        List<string> ScanCodes { get; }

        string SuggestScanCode { get; }

        TestItems ToDoItems { get; }

        ResolvedState ResolvedState { get; }

        TubeType TubeType { get; }

        List<TubeBlockModesItem> BlockedModes { get; }

        List<TubeBlockActionPolicy> BlockActionPolicy { get; }

        /// <summary>
        /// Querying status is requested per instrument serial number, so one tube may have a
        /// separate status for each instrument serial.
        /// </summary>
        TubeInstrumentQueryingStatus GetInstrumentQueryingStatus(string instrumentSerialNo);

        bool OnceStartedCount(AnalyzeModeGroup group);

        /// <summary>
        /// Takes the same day, sample id and item type triple as IWorkDaySamplesQuerier.FindSample,
        /// so a sample id alone is not enough to relate a sample to the tube.
        /// </summary>
        bool IsSampleRelatedToTube(WorkDay day, string sampleID, ItemType itemType);
    }

    public interface ITubeBasicAccess
    {
        bool IsInvalid { get; }

        SampleInfo SampleInfo { get; }

        PatientInfo PatientInfo { get; }

        SampleMode SampleMode { get; }

        BloodMode BloodMode { get; }
    }

    public interface ITubeOrder : IEntityObject<string>
    {
        IAnalyzer Owner { get; }

        PatientBasicInfo PatientInfo { get; }

        string SampleID { get; }

        string AnalyseItems { get; }

        /// <summary>
        /// RackNO and TubeNO are nullable, so an order can exist without a rack or tube position.
        /// CreateTime is not nullable, while SampleTime and SubmissionTime are.
        /// </summary>
        int? RackNO { get; }

        int? TubeNO { get; }

        bool IsAnalysed { get; }
        DateTime CreateTime { get; }

        string CreateUser { get; }

        DateTime? SampleTime { get; }

        DateTime? SubmissionTime { get; }

        string Submiter { get; }

        BloodMode BloodMode { get; }

        TubeOrderState TubeOrderState { get; }
    }

    /// <summary>
    /// Extends the authorization IUser with login state and lifecycle calls. Each operation reports
    /// its outcome as a bool.
    /// </summary>
    public interface IUser : IEntityObjectRoot<string>, Quavito.Hematology.Authorization.IUser
    {
        event EventHandler UserLogOff;

        UserInfo UserInfo { get; }

        UserStatus UserStatus { get; }

        bool Login(string password, LogOnType type);

        bool Validate(string password);

        bool Logout();

        bool Delete();

        bool Update(UserInfo userInfo);

        /// <summary>
        /// Overloads Validate(string): this version checks an AuthCode, the other a password. A
        /// string argument binds to the password form because that is an exact match.
        /// </summary>
        bool Validate(AuthCode func);

        bool TryLogout(string password);
    }

    public interface IUserFactory
    {
        IUser Create(UserInfo userInfo);
    }

    public interface IUserRepository : Quavito.Hematology.Authorization.IAuthStore
    {
        event EventHandler<UserEventArgs> UserDeleted;

        bool Add(IUser user);

        /// <summary>
        /// Query takes only a name, so user names serve as the lookup key in this repository.
        /// </summary>
        IUser Query(string name);

        IEnumerable<IUser> QueryAll();

        IEnumerable<IUser> QueryAllManualAddUsers();

        bool Update(IUser user);

        bool Delete(IUser user);
    }

    public interface IWorkDayHistory : IEntityObjectRoot<string>
    {
        DateTime Date { get; }

        int EditAutoAuditRuleCount { get; }

        int SampleCount { get; }

        int AutoAuditSampleCount { get; }

        int ManualAuditSampleCount { get; }

        int SmearSampleCount { get; }

        int ReexamSampleCount { get; }

        int ReviseSampleCount { get; }

        /// <summary>
        /// The six counts are all int and follow the same order as the properties above: sample,
        /// auto-audit, manual-audit, smear, re-exam and revise. Swapping two arguments still
        /// compiles, so keep this order when calling.
        /// </summary>
        bool UpdateWorkDayHistorySampleCount(int srcSampleCount, int srcAutoAuditSampleCount, int srcManualAuditSampleCount, int srcSmearSampleCount, int srcReexamSampleCount, int srcReviseSampleCount);

        /// <summary>
        /// Unlike the sample-count update, this takes no arguments, so the caller never supplies
        /// the new EditAutoAuditRuleCount.
        /// </summary>
        void UpdateWorkDayHistoryEditAutoAuditRuleCount();
    }

    public interface IWorkDayHistoryFactory
    {
        IWorkDayHistory Create();
    }

    public interface IWorkDayHistoryRepository
    {
        ARContainer<IWorkDayHistory> Query(DateTime startTime, DateTime endTime);

        /// <summary>
        /// This overload accepts any object. A call with a single DateTime therefore compiles
        /// against it and passes the date as an id; the range overload needs both bounds.
        /// </summary>
        IWorkDayHistory Query(object id);

        bool Add(IWorkDayHistory history);

        bool Update(IWorkDayHistory history);
    }

    public interface IWorkDayHistoryStatisticsService
    {
        /// <summary>
        /// The history record is passed in rather than looked up, so the caller chooses which
        /// record is updated, for example IWorkDayService.CurrentWorkDayHistory.
        /// </summary>
        bool UpdateWorkDayHistory(IWorkDaySamplesQuerier workDaySamples, ILis lis, IWorkDayHistory history);

        /// <summary>
        /// Takes an ARContainer, the same type that IWorkDayHistoryRepository.Query(startTime,
        /// endTime) returns, so the result of a range query can be passed straight in.
        /// </summary>
        WorkDayHistoryStatistic CalculateWorkDayHistoryStatistics(ARContainer<IWorkDayHistory> workDayHistories, StatisticType type);
    }

    public interface IWorkDayOperateHistories
    {
        event EventHandler<OperateHistoryEventArgs> OperateHistoryAdded;

        WorkDay WorkDay { get; }

        List<IOperateHistory> Histories { get; }

        bool AddOperateHistory(IOperateHistory history);

        /// <summary>
        /// The count method and FindModifyInvalidSampleIDHistories take the same instrument serial
        /// list. Their names tie them to OperateHistoryType.ModifyInvalidSampleID.
        /// </summary>
        int GetModifyInvalidSampleIDHistoryCount(IList<string> instrumentSerialNos);

        List<IOperateHistory> FindModifyInvalidSampleIDHistories(IList<string> instrumentSerialNos);
    }

    public interface IWorkDayOperateHistoriesFactory
    {
        /// <summary>
        /// Builds the per-day container from an existing history list, just as
        /// IWorkDayPromptsFactory does for prompts. IWorkDayService.Initialize accepts both
        /// results.
        /// </summary>
        IWorkDayOperateHistories Create(WorkDay workDay, IList<IOperateHistory> histories);
    }

    public interface IWorkDayPrompts
    {
        /// <summary>
        /// The three events line up with AddWorkingPrompt, ResheduleWorkingPrompt and
        /// RemoveWorkingPrompt. The method is spelled Reshedule while the event is Rescheduled, so
        /// search for both spellings when tracing.
        /// </summary>
        event EventHandler<WorkingPromptEventArgs> WorkingPromptAdded;

        event EventHandler<WorkingPromptEventArgs> WorkingPromptRescheduled;

        event EventHandler<WorkingPromptEventArgs> WorkingPromptRemoved;

        WorkDay WorkDay { get; }

        bool AddWorkingPrompt(IPrompt prompt);

        bool ResheduleWorkingPrompt(IPrompt prompt);

        bool RemoveWorkingPrompt(IPrompt prompt);

        int GetPromptsCountOnAnalyzer(IAnalyzer analyzer);

        List<IPrompt> FindPromptsOnFlowLine(IAnalyzer analyzer);

        IPrompt FindPrompt(string identifier);

        List<IPrompt> FindSamplePrompts(string sampleId);

        IPrompt FindSamplePrompt(string sampleId, PromptType type);
    }

    public interface IWorkDayPromptsFactory
    {
        IWorkDayPrompts Create(WorkDay workDay, IList<IPrompt> prompts);
    }

    /// <summary>
    /// Initialize takes a database path, a password and an ISampleRepository, and is paired with
    /// Uninitialize. Refresh takes the WorkDay to query, and the events report refreshes and
    /// per-sample changes.
    /// </summary>
    public interface IWorkDaySamplesQuerier
    {
        event EventHandler Refreshed;

        event EventHandler<WorkDaySamplesQuerierModifiedEventArgs> SampleAdded;

        event EventHandler<WorkDaySamplesQuerierModifiedEventArgs> SampleUpdated;

        event EventHandler<WorkDaySamplesQuerierModifiedEventArgs> SampleRemoved;

        WorkDay Workday { get; }

        bool Initialize(string dbpath, string password, ISampleRepository samplesRepository);

        void Uninitialize();

        void Refresh(WorkDay queryWorkday);

        /// <summary>
        /// GetSample and ToSampleSummary convert in opposite directions between ISample and
        /// ISampleSummary. Most finders below return ISampleSummary, and GetSample turns one back
        /// into an ISample.
        /// </summary>
        ISample GetSample(ISampleSummary summary);

        ISampleSummary ToSampleSummary(ISample sample);

        ISampleSummary FindSampleSummary(string identifier);

        ISampleSummary FindSampleSummary(WorkDay day, string sampleId, ItemType itemType);

        ISample FindSample(WorkDay day, string sampleId, ItemType itemType);

        IList<ISampleSummary> FindAllSamples();

        /// <summary>
        /// Adds instrument number and analyze time to the usual day, sample id and item type
        /// triple.
        /// </summary>
        ISample FindBackGroudSample(WorkDay day, string sampleId, string instrumentNo, DateTime analyzeTime, ItemType itemType);

        int GetUserAccessableInvalidSampleCount(IList<string> instrumentSerialNos);

        IList<ISampleSummary> FindUserAccessableInvalidSamples(IList<string> instrumentSerialNos);
        
        IList<ISampleSummary> FindTatCheckingSamples();

        IList<ISampleSummary> FindSamplesByTabSpecification(SampleTabSpecification sampleTabSpecification);

        IList<ISampleSummary> FindSameRackSamples(ISample sample);

        IList<ISampleSummary> FindSameTubeInvalidSamples(ISample sample);

        int GetSampleCount(SampleTabSpecification sampleTabSpecification);

        /// <summary>
        /// orders is a params array, so callers may pass any number of SampleOrderSpecification
        /// values, or none. isAsc and isUrgencySampleFirst come before it and must always be given.
        /// </summary>
        IList<SampleSummaryGroup> FindSamples(SampleTabSpecification sampleTabDetails, bool isAsc, bool isUrgencySampleFirst, params SampleOrderSpecification[] orders);

        UrgentSampleSummaryGroup FindUrgentSamples(SampleTabSpecification sampleTabDetails);

        string GetMatchSamples(SampleTabSpecification sampleTabDetails, DBQueryCondition condition);

        List<SampleTabSpecification> GetMatchSampleTabSpecifications(List<SampleTabSpecification> specificationCollection, SampleSummary sampleSummary);
    }

    public interface IWorkDaySamplesQuerierLoader
    {
        /// <summary>
        /// The event member itself is named EventHandler, so subscriptions read as
        /// loader.EventHandler += handler.
        /// </summary>
        event EventHandler<WorkDaySamplesQuerierLoaderEventArgs> EventHandler;

        void Start();

        void Stop();
    }

    /// <summary>
    /// Initialize receives the day, prompts, operate histories and history record together,
    /// matching the four Current properties. Activate and Deactivate are separate calls from
    /// Initialize and Uninitialize. WorkDayChanging carries typed event args, while WorkDayChanged
    /// is a plain EventHandler.
    /// </summary>
    public interface IWorkDayService
    {
        event EventHandler<WorkDayChangingEventArgs> WorkDayChanging;

        event EventHandler WorkDayChanged;

        event EventHandler<WorkingPromptsChangedEventArgs> CurrentPromptsChanged;

        event EventHandler<WorkingOperateHistoriesChangedEventArgs> CurrentOperateHistoriesChanged;

        WorkDay CurrentWorkDay { get; }

        IWorkDayPrompts CurrentPrompts { get; }

        IWorkDayOperateHistories CurrentOperateHistories { get; }

        IWorkDayHistory CurrentWorkDayHistory { get; }

        bool Initialize(WorkDay day, IWorkDayPrompts prompts, IWorkDayOperateHistories operateHistories, IWorkDayHistory workDayHistory);

        bool Uninitialize();

        bool Activate();

        bool Deactivate();
    }

    public interface IXBQCBatch : IQCBatchBase, IRevisableEntityObjectRoot<string>, IEntityObjectRoot<string>
    {
        int SamplesPerPoint { get; }

        IList<ParamRange> Conditions { get; }

        IList<ParamRange> ConditionsInCurrentUnit { get; }

        /// <summary>
        /// Both edit methods return bool, so the result reports whether the edit was applied.
        /// </summary>
        bool EditSamplesPerPoint(int num);

        bool EditCondition(IList<ParamRange> conditions);

        QCTestResult ToQCTestResult(Parameters parameters, string operater);
    }

    public interface IXBQCBatchFactory
    {
        /// <summary>
        /// smplesPerPoint corresponds to the SamplesPerPoint property. refLimits is keyed by
        /// CountChannelType, the same type as controlChannels, so each control channel can have its
        /// own list of reference limits.
        /// </summary>
        IXBQCBatch Create(QCInstrumentInfo instrumentInfo,
                                      string inputPerson,
                                      bool isInUse,
                                      int smplesPerPoint,
                                      IList<CountChannelType> controlChannels,
                                      Dictionary<CountChannelType, IList<QCParamRefLimit>> refLimits,
                                      IList<ParamRange> conditions);
    }

    /// <summary>
    /// Several constants share a value: Serial, LogSerial, DatSerial and StatSerial are all
    /// "Serial", and QCLotNo, ReagentLotNo, LotNo and StatLotNo are all "LotNo". Changing one
    /// constant does not change the others that spell the same key.
    /// </summary>
    internal static class JsonWords
    {
        public const string Version = "Version";

        #region QCSample
        public const string SampleArray = "QCSamples";

        public const string Serial = "Serial";

        public const string QCLotNo = "LotNo";

        public const string AnalyzeTime = "AnalyzeTime";

        /// <summary>
        /// The constant name differs from its key: SampleMoel maps to "Mode", so search by value
        /// when matching JSON text.
        /// </summary>
        public const string SampleMoel = "Mode";

        public const string HostVersion = "HostVersion";

        public const string DmuVersion = "DMUVersion";
        #endregion

        #region Param
        public const string Parameters = "Parameters";

        public const string Reagents = "Reagents";

        public const string ParamName = "Name";

        public const string Unit = "Unit";

        public const string Result = "Result";

        public const string ReagentName = "Name";

        public const string ReagentLotNo = "LotNo";
        #endregion

        #region QCLog

        public const string LogSerial = "Serial";

        public const string LogArray = "LogInfos";

        public const string LogType = "LogType";

        #region QCOperateLog
        public const string Source = "Source";

        public const string Level = "Level";

        public const string Summary = "Summary";

        public const string Detail = "Detail";

        public const string RecordTime = "RecordTime";

        public const string OptName = "OptName";
        #endregion

        #region QCErrorLog
        /// <summary>
        /// ContinueTime maps to the plural key "ContinueTimes".
        /// </summary>
        public const string ContinueTime = "ContinueTimes";
        #endregion

        #region QCRangeLog

        public const string DatSerial = "Serial";

        public const string FileName = "FileName";
        #endregion

        #region QCReagentLog

        public const string Data = "Data";

        public const string CRC = "Crc";
        #endregion
        #endregion

        #region Batch
        public const string LotNo = "LotNo";

        public const string SdiVersion = "Ver";

        public const string StatSerial = "Serial";

        public const string StatLotNo = "LotNo";

        public const string Revision = "LotRevision";

        /// <summary>
        /// Samples is "QcSamples" while SampleArray is "QCSamples", so the two keys differ only in
        /// letter case.
        /// </summary>
        public const string Samples = "QcSamples";

        public const string SdiAnalyzeTime = "AnalyzeTime";

        public const string SdiParams = "Params";

        public const string StatParamName = "ParamName";

        public const string SdiUnit = "Unit";

        public const string SdiResult = "Result";

        public const string AnalyzeRecord = "AnalyzeRecord";

        public const string GroupMean = "GroupMean";

        public const string GroupSD = "GroupSD";

        public const string SDI = "SDI";

        public const string FacilityCount = "Count";

        public const string Prompt = "Prompt";

        public const string Batches = "Batches";

        public const string Batch = "Batch";

        public const string PiLots = "LotPrecisions";

        public const string Expiry = "Expiry";

        public const string Precise = "Precisions";

        public const string PI = "PI";

        public const string InnerSD = "InnerSD";

        /// <summary>
        /// GroupAvgSD and GroupSD share the value "GroupSD".
        /// </summary>
        public const string GroupAvgSD = "GroupSD";

        public const string InvalidShowStr = "****";
        #endregion
    }

    /// <summary>
    /// Members take implicit values starting at 0, so a field of this type that is never assigned
    /// reads as InvalidOperation. Inserting or reordering members shifts those numbers.
    /// </summary>
    public enum MatchLisResult
    {
        InvalidOperation,
        Discard,
        Refreshed,
        Repeated
    }

    internal enum MeetFilterResult
    {
        None,
        True,
        False,
        Pass
    }

    public enum MergeCRPResult
    {
        None,
        CrpAdded,
        CrpRefreshed
    }

    public enum MergeSmearResult
    {
        None,
        SmearAdded,
        SmearRefreshed
    }

    public enum NavigatorCursorType
    {
        NormalProcess,
        SpecialistPrompt,
        SpecifiedNode
    }

    public enum OperateHistoryType
    {
        None,
        ModifyInvalidSampleID,
    }

    public enum OperateType
    {
        Default,
        UNotifyRefresh
    }

    public enum OrderSampleOperationType
    {
        None,
        Order,
        Reorder,
    }

    /// <summary>
    /// None is 0 and ManualSelectedByDay is the only bit, so a state is either 0 or 1.
    /// </summary>
    [Flags]
    public enum PointForQCState
    {
        None = 0,
        ManualSelectedByDay = 1
    }

    [Flags]
    public enum QCBatchRepositoryUpdateParts
    {
        /// <summary>
        /// Batch and Points are separate bits, so Batch | Points (3) selects both parts. Test for a
        /// single part with (value &amp; Points) != 0.
        /// </summary>
        None = 0,
        Batch = 1,
        Points = 2,
    }

    public enum QCBatchState
    {
        NotUse,
        InUse
    }

    public enum QCPointState
    {
        /// <summary>
        /// Complete is 0, so a QCPointState that is never assigned reads as Complete rather than
        /// InComplete.
        /// </summary>
        Complete,
        InComplete
    }

    /// <summary>
    /// Takes and returns object, so the caller must cast the result to the type it expects.
    /// </summary>
    public delegate Object QueryArobj(Object data);

    internal enum ReexamChannelType
    {
        None,
        FullControl,
        Authorize,
        Single,
        Partial
    }

    public enum RuleResult
    {
        /// <summary>
        /// Pass is member 0, so default(RuleResult) is Pass, and Unknown must be set explicitly.
        /// </summary>
        Pass,
        Fail,
        Unknown
    }

    internal enum RuleStepType
    {
        None,
        EnterNode,
        InitNode,
        LeaveNode,
        InitStatement,
        EnterCompoundStatement,
        LeaveCompoundStatement,
        ExecuteSimpleStatement
    }

    public enum SampleAutoClassifyReason
    {
        None,
        Analyze,
        ModifySampleID,
        ReviseTestItems,
    }

    [Flags]
    public enum SampleClassificationHideMask
    {
        /// <summary>
        /// DirectTransmit | NonDirectTransmit is 3, and adding NouseRackCache gives 7.
        /// </summary>
        None = 0,
        DirectTransmit = 1,
        NonDirectTransmit = 2,
        NouseRackCache = 4
    }

    public enum SampleOrderProcess
    {
        None,
        Ordering,
        RemedialOrdering
    }

    public enum ThirdPartyScanningResultMeasureType: int
    {
        /// <summary>
        /// The values 0 to 3 are plain codes, not bits: Degree (3) equals Count | Percentage.
        /// </summary>
        None = 0x0,
        Count = 0x01,
        Percentage = 0x02,
        Degree = 0x03
    }

    public enum TubeAutoConfirmState
    {
        NoNeedConfirm,
        WaitConfirm,
        Confirmed
    }

    public enum TubeState
    {
        /// <summary>
        /// None is 0, so a TubeState that is never assigned reads as None.
        /// </summary>
        None,
        Open,
        Load,
        Unload
    }

    [Flags]
    public enum WorkDaySamplesQuerierLoaderEventType
    {
        /// <summary>
        /// Each event type is its own bit, so one value can carry several; for example, Started |
        /// Finished is 18. Undefined is 0 and matches no bit test.
        /// </summary>
        Undefined   = 0,
        ToStart     = 1,
        Started     = 2,
        ToStop      = 4,
        Stoped      = 8,
        Finished    = 16,
    }
}
