/*
 * Declares the shared enumerations of the hematology sample workflow: report and run types, sample
 * audit, print and query states, sample-tab kinds, rule-route results and rerun policies, plus one
 * small class of constants. Most enums are marked DataContract with EnumMember on each value, so
 * the data contract serializer writes them by member name. Many members also carry custom
 * attributes that attach per-value metadata, such as test-type lists, resource string ids, audit
 * target states or a matching native enum value. The enums refer to one another inside those
 * attributes, so ReportType, SampleState, RouteResult and the report-type lists are cross-linked
 * and must be edited together.
 */
using System;
using System.Runtime.Serialization;
using Quavito.Hematology.Libcommport;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// Unknown is the zero value, so a default ReportType reads as Unknown. Each real report type
    /// carries five attributes. The first takes three booleans, the test types and analyze-mode
    /// groups it covers, a resource string id and a final flag. The display, LIS-communication and
    /// print attributes each take a one-element test-type array followed by a longer list that
    /// begins with TestType.Unknown.
    /// </summary>
    [DataContract(Namespace = "http://datacontracts.example/")]
    public enum ReportType
    {
        [EnumMember]
        Unknown = 0,
        /// <summary>
        /// The five test types and the five analyze-mode groups are listed in the same order,
        /// ThirdPartyScanning beside Scanning and SAA beside Saa. The second lists narrow from
        /// display to print: display accepts all five plus Unknown, LIS communication drops Smear,
        /// and print also drops ThirdPartyScanning. Only the print attribute sets
        /// MicroCheckPrintTests. The lists are independent, so a new test type has to be added to
        /// each one where it should appear.
        /// </summary>
        [EnumMember]
        [ReportType(true, true, true, new[] { TestType.BloodRoutine, TestType.Crp, TestType.Smear, TestType.ThirdPartyScanning, TestType.SAA },
            new[] { AnalyzeModeGroup.BloodRoutine, AnalyzeModeGroup.Crp, AnalyzeModeGroup.Smear, AnalyzeModeGroup.Scanning, AnalyzeModeGroup.Saa }, "IDS_BLOOD_TYPE_TITLE", true)]
        [ReportTypeDisplay(new[] { TestType.BloodRoutine }, new[] { TestType.Unknown, TestType.BloodRoutine, TestType.Crp, TestType.Smear, TestType.ThirdPartyScanning, TestType.SAA })]
        [ReportTypeLisCommunication(new[] { TestType.BloodRoutine }, new[] { TestType.Unknown, TestType.BloodRoutine, TestType.Crp, TestType.ThirdPartyScanning, TestType.SAA })]
        [ReportTypePrint(new[] { TestType.BloodRoutine }, new[] { TestType.Unknown, TestType.BloodRoutine, TestType.Crp, TestType.SAA }, MicroCheckPrintTests = new[] { TestType.BloodRoutine })]
        BloodRoutine = 1,
        /// <summary>
        /// Passes false for all four booleans where BloodRoutine passes true, and covers only the
        /// HbA1c test and the A1c group; each of its other three attributes lists just Unknown and
        /// HbA1c.
        /// </summary>
        [EnumMember]
        [ReportType(false, false, false, new [] { TestType.HbA1c }, new[] { AnalyzeModeGroup.A1c }, "IDS_STATE_HBA1C", false)]
        [ReportTypeDisplay(new [] { TestType.HbA1c }, new [] { TestType.Unknown, TestType.HbA1c })]
        [ReportTypeLisCommunication(new [] { TestType.HbA1c }, new [] { TestType.Unknown, TestType.HbA1c })]
        [ReportTypePrint(new [] { TestType.HbA1c }, new [] { TestType.Unknown, TestType.HbA1c })]
        HbA1c = 2,
    }

    /// <summary>
    /// None carries no SpecialistUsage attribute, so reading that attribute from it finds nothing.
    /// Prompt is the only member with ReportType.Unknown and a non-empty third string. Every
    /// AutoAudit member names BloodRoutine with a non-empty second string and an empty third one,
    /// so each entry fills exactly one of the two strings.
    /// </summary>
    [DataContract(Namespace = "http://datacontracts.example/")]
    public enum SpecialistUsage
    {
        [EnumMember]
        None,
        [EnumMember]
        [SpecialistUsage(ReportType.Unknown, "", "PromptRule")]
        Prompt,
        [EnumMember]
        [SpecialistUsage(ReportType.BloodRoutine, "DemoRule", "")]
        DemoAutoAudit,
        [EnumMember]
        [SpecialistUsage(ReportType.BloodRoutine, "Rule", "")]
        BC6800SerialsAutoAudit,
        [EnumMember]
        [SpecialistUsage(ReportType.BloodRoutine, "6000Rule", "")]
        BC6000SerialsAutoAudit,
        [EnumMember]
        [SpecialistUsage(ReportType.BloodRoutine, "6800PlusRule", "")]
        BC6800PlusSerialsAutoAudit,
        [EnumMember]
        [SpecialistUsage(ReportType.BloodRoutine, "7500Rule", "")]
        BC7500SerialsAutoAudit
    }

    /// <summary>
    /// Unknown is the zero value and therefore the default for an unset TATState.
    /// </summary>
    [DataContract(Namespace = "http://datacontracts.example/")]
    public enum TATState
    {
        [EnumMember]
        Unknown,
        [EnumMember]
        Running,
        [EnumMember]
        Warning,
        [EnumMember]
        Fail,
        [EnumMember]
        OK,
        [EnumMember]
        NonTAT
    }

    [DataContract(Namespace = "http://datacontracts.example/")]
    public enum SampleOrderField
    {
        [EnumMember]
        SampleId,
        [EnumMember]
        SerialNo,
        [EnumMember]
        Time,
        [EnumMember]
        TubePos,
        [EnumMember]
        PatientID,
        [EnumMember]
        PatientName,
        [EnumMember]
        InstrumentName,
    }

    /// <summary>
    /// Pairs each run type with an AnalyzeModeGroup and a ReportType. CRP, SAA and Smear all map to
    /// the BloodRoutine report, matching the groups listed on ReportType.BloodRoutine; only HbA1c
    /// maps to the HbA1c report, with group A1c. Values are implicit from 0, so a default RunType
    /// reads as BloodRoutine and HbA1c is 4.
    /// </summary>
    [DataContract(Namespace = "http://datacontracts.example/")]
    public enum RunType
    {
        [EnumMember]
        [RunType(AnalyzeModeGroup.BloodRoutine, ReportType.BloodRoutine)]
        BloodRoutine,
        [EnumMember]
        [RunType(AnalyzeModeGroup.Crp, ReportType.BloodRoutine)]
        CRP,
        [EnumMember]
        [RunType(AnalyzeModeGroup.Saa, ReportType.BloodRoutine)]
        SAA,
        [EnumMember]
        [RunType(AnalyzeModeGroup.Smear, ReportType.BloodRoutine)]
        Smear,
        [EnumMember]
        [RunType(AnalyzeModeGroup.A1c, ReportType.HbA1c)]
        HbA1c
    }
    
    /// <summary>
    /// Each audited or pending state passes three booleans and then two pairs of arrays: test-item
    /// actions with a state array, and audit methods with a state array. In every entry each pair
    /// has equal lengths, so they line up by position; a new member must keep those lengths
    /// matched.
    /// </summary>
    [DataContract(Namespace = "http://datacontracts.example/")]
    public enum SampleState
    {
        /// <summary>
        /// None and Initial use only the three-boolean form of the attribute, all false, with no
        /// arrays.
        /// </summary>
        [EnumMember]
        [SampleState(false, false, false)]
        None,
        /// <summary>
        /// The explicit 3 leaves 1 and 2 unused. Later members count up from here: WaitManualAudit
        /// is 4, Initial 9, UnCompleted 10 and UnCompletedReported 13. Inserting a member before
        /// the end shifts every later integer value.
        /// </summary>
        [EnumMember]
        [SampleState(true, false, true, new []{ ReviseReportTestItemAction.AddTestItemOnCompleteReport }, new []{ SampleState.UnCompletedAudited }, new UserAuditMethod[] { }, new SampleState[] { })]
        AutoAudited = 3,
        /// <summary>
        /// Both Auto and Manual methods pair with ManualAudited, and the add-test-item action pairs
        /// with UnCompleted.
        /// </summary>
        [EnumMember]
        [SampleState(true, true, false, new []{ ReviseReportTestItemAction.AddTestItemOnCompleteReport }, new []{ SampleState.UnCompleted }, new [] { UserAuditMethod.Auto, UserAuditMethod.Manual }, new [] { SampleState.ManualAudited, SampleState.ManualAudited })]
        WaitManualAudit,
        /// <summary>
        /// Like WaitManualAudit, but MicroCheck replaces Manual and both methods pair with
        /// MicroCheckAudited.
        /// </summary>
        [EnumMember]
        [SampleState(true, false, false, new[] { ReviseReportTestItemAction.AddTestItemOnCompleteReport }, new[] { SampleState.UnCompleted }, new[] { UserAuditMethod.Auto, UserAuditMethod.MicroCheck }, new[] { SampleState.MicroCheckAudited, SampleState.MicroCheckAudited })]
        WaitMicroCheckAudit,
        /// <summary>
        /// Empty method and state arrays give the audited states no audit-method pairings; their
        /// add-test-item action pairs with UnCompletedAudited.
        /// </summary>
        [EnumMember]
        [SampleState(true, false, true, new []{ ReviseReportTestItemAction.AddTestItemOnCompleteReport }, new []{ SampleState.UnCompletedAudited }, new UserAuditMethod[] { }, new SampleState[] { })]
        ManualAudited,
        [EnumMember]
        [SampleState(true, false, true, new[] { ReviseReportTestItemAction.AddTestItemOnCompleteReport }, new[] { SampleState.UnCompletedAudited }, new UserAuditMethod[] { }, new SampleState[] { })]
        MicroCheckAudited,
        /// <summary>
        /// Unlike the audited states, its add-test-item action pairs with UnCompletedReported.
        /// </summary>
        [EnumMember]
        [SampleState(true, false, false, new []{ ReviseReportTestItemAction.AddTestItemOnCompleteReport }, new []{ SampleState.UnCompletedReported }, new UserAuditMethod[] { }, new SampleState[] { })]
        Reported,
        [EnumMember]
        [SampleState(false, false, false)]
        Initial,
        /// <summary>
        /// The only state that uses RemoveTestItemToCompleteReport, which it pairs with Completed,
        /// while Completed pairs AddTestItemOnCompleteReport back to UnCompleted. All three audit
        /// methods pair with UnCompletedAudited.
        /// </summary>
        [EnumMember]
        [SampleState(true, false, false, new[] { ReviseReportTestItemAction.RemoveTestItemToCompleteReport }, new[] { SampleState.Completed }, new[] { UserAuditMethod.Auto, UserAuditMethod.Manual, UserAuditMethod.MicroCheck }, new[] { SampleState.UnCompletedAudited, SampleState.UnCompletedAudited, SampleState.UnCompletedAudited })]
        UnCompleted,
        [EnumMember]
        [SampleState(false, false, false, new[] { ReviseReportTestItemAction.AddTestItemOnCompleteReport }, new[] { SampleState.UnCompleted }, new UserAuditMethod[] { }, new SampleState[] { })]
        Completed,
        /// <summary>
        /// This and UnCompletedReported are the only states with empty action arrays. They are also
        /// the only ones that set RequestCompleteBeforeAudit and NonCompleteForbidError, both with
        /// AlreadyAudited. Here all three methods pair with ManualAudited; in UnCompletedReported
        /// they pair with Reported.
        /// </summary>
        [EnumMember]
        [SampleState(
            true, true, true, new ReviseReportTestItemAction[] { }, new SampleState[] { },
            new[] { UserAuditMethod.Auto, UserAuditMethod.Manual, UserAuditMethod.MicroCheck },
            new[] { SampleState.ManualAudited, SampleState.ManualAudited, SampleState.ManualAudited },
            RequestCompleteBeforeAudit = true,
            NonCompleteForbidError = UserAuditStateError.AlreadyAudited)]
        UnCompletedAudited,
        [EnumMember]
        [SampleState(
            true, true, false, new ReviseReportTestItemAction[] { }, new SampleState[] { },
            new[] {UserAuditMethod.Auto, UserAuditMethod.Manual, UserAuditMethod.MicroCheck},
            new[] {SampleState.Reported, SampleState.Reported, SampleState.Reported},
            RequestCompleteBeforeAudit = true,
            NonCompleteForbidError = UserAuditStateError.AlreadyAudited)]
        UnCompletedReported
    }

    /// <summary>
    /// A Flags enum without DataContract. OK is 0, the value with no bits set, and HasFlag(OK) is
    /// true for any value, so checking for OK needs an equality test. Example: AllFailed | Querying
    /// is 0x06; masking it with LisQueryFailMask (0x03) gives 0x02, which is nonzero.
    /// </summary>
    [Flags]
    public enum SampleQueryState
    {
        /// <summary>
        /// PatientOnly and AllFailed also pass (true, false), while Querying and QueryBreak pass
        /// (false, true); the two mask members carry no attribute.
        /// </summary>
        [SampleQueryState(true, false)]
        OK = 0,
        [SampleQueryState(true, false)]
        PatientOnly = 0x01,
        [SampleQueryState(true, false)]
        AllFailed = 0x02,
        [SampleQueryState(false, true)]
        Querying = 0x04,
        [SampleQueryState(false, true)]
        QueryBreak = 0x08,
        /// <summary>
        /// Both masks equal 0x03, the PatientOnly and AllFailed bits. Sharing one value, they
        /// cannot be told apart at run time, and ToString of 0x03 yields a single name for both.
        /// </summary>
        LisQueryFailMask = AllFailed | PatientOnly,
        OrderResultMask = AllFailed | PatientOnly,
    }

    [DataContract(Namespace = "http://datacontracts.example/")]
    public enum SamplePrintState
    {
        [EnumMember]
        None,
        [EnumMember]
        NotPrinted,
        [EnumMember]
        HasPrinted
    }

    /// <summary>
    /// It has the same members in the same order as SamplePrintState, so their integer values
    /// match. They remain distinct types, and converting between them needs an explicit cast.
    /// </summary>
    [DataContract(Namespace = "http://datacontracts.example/")]
    public enum TestPrintState
    {
        [EnumMember]
        None,
        [EnumMember]
        NotPrinted,
        [EnumMember]
        HasPrinted
    }

    [DataContract(Namespace = "http://datacontracts.example/")]
    public enum SampleScanState
    {
        [EnumMember]
        None,
        [EnumMember]
        ScanOK,
        [EnumMember]
        ScanFail
    }

    [DataContract(Namespace = "http://datacontracts.example/")]
    public enum SmearResult
    {
        [EnumMember]
        None,
        [EnumMember]
        Succeed,
        [EnumMember]
        Fail
    }

    /// <summary>
    /// Every member maps to a native DataTransNativeMethods.SampleMode value. None has no
    /// SampleMode attribute. Manual lists only BloodRoutine, while Close and Auto list both report
    /// types, so HbA1c appears only in the Close and Auto lists.
    /// </summary>
    [DataContract(Namespace = "http://datacontracts.example/")]
    public enum SampleMode
    {
        [EnumMember]
        [NativeDataTransConvertSampleMode(DataTransNativeMethods.SampleMode.SAMPLEMODE_INVALID)]
        None,
        [EnumMember]
        [SampleMode(Ids = "IDS_INMODE", ReportTypes = new[] { ReportType.BloodRoutine })]
        [NativeDataTransConvertSampleMode(DataTransNativeMethods.SampleMode.SAMPLEMODE_MN)]
        Manual,
        [EnumMember]
        [SampleMode(Ids = "IDS_INMODE_CLOSE", ReportTypes = new[] { ReportType.BloodRoutine, ReportType.HbA1c })]
        [NativeDataTransConvertSampleMode(DataTransNativeMethods.SampleMode.SAMPLEMODE_CL)]
        Close,
        [EnumMember]
        [SampleMode(Ids = "IDS_INMODE_AUTO", ReportTypes = new[] { ReportType.BloodRoutine, ReportType.HbA1c })]
        [NativeDataTransConvertSampleMode(DataTransNativeMethods.SampleMode.SAMPLEMODE_AT)]
        Auto
    }

    /// <summary>
    /// Invalid is -1, so the zero default is Unlimit, and the rest count up from there:
    /// PriorDiffrentDevice is 1 and SameDevice is 4. Each member maps to its own native
    /// RerunInstrumentPolicy value, but the resource ids are shared. Both different-device policies
    /// use the change-instrument string, both same-device ones use the same-instrument string, and
    /// Invalid and Unlimit pass an empty string.
    /// </summary>
    [DataContract(Namespace = "http://datacontracts.example/")]
    public enum RerunDevicePolicy
    {
        [EnumMember]
        [RerunDevicePolicy("")]
        [NativeRerunDevicePolicyConvert(AutoExamChannelNativeMethods.RerunInstrumentPolicy.RERUNINSTRUMENTPOLICY_INVALID)]
        Invalid = -1,

        [EnumMember]
        [RerunDevicePolicy("")]
        [NativeRerunDevicePolicyConvert(AutoExamChannelNativeMethods.RerunInstrumentPolicy.RERUNINSTRUMENTPOLICY_NOLIMIT)]
        Unlimit = 0,
        [EnumMember]
        [RerunDevicePolicy("IDS_REEXAM_RESULT_CHANGE_INSTRUMENT")]
        [NativeRerunDevicePolicyConvert(AutoExamChannelNativeMethods.RerunInstrumentPolicy.RERUNINSTRUMENTPOLICY_PRIOR_DIFFERENTINSTRUMENT)]
        PriorDiffrentDevice,
        [EnumMember]
        [RerunDevicePolicy("IDS_REEXAM_RESULT_SAME_INSTRUMENT")]
        [NativeRerunDevicePolicyConvert(AutoExamChannelNativeMethods.RerunInstrumentPolicy.RERUNINSTRUMENTPOLICY_PRIOR_SAMEINSTRUMENT)]
        PriorSameDevice,
        [EnumMember]
        [RerunDevicePolicy("IDS_REEXAM_RESULT_CHANGE_INSTRUMENT")]
        [NativeRerunDevicePolicyConvert(AutoExamChannelNativeMethods.RerunInstrumentPolicy.RERUNINSTRUMENTPOLICY_DIFFERENTINSTRUMENT)]
        DiffrentDevice,
        [EnumMember]
        [RerunDevicePolicy("IDS_REEXAM_RESULT_SAME_INSTRUMENT")]
        [NativeRerunDevicePolicyConvert(AutoExamChannelNativeMethods.RerunInstrumentPolicy.RERUNINSTRUMENTPOLICY_SAMEINSTRUMENT)]
        SameDevice
    }

    /// <summary>
    /// SampleTabState, Style is important.
    /// If more than one state is true, only the first one will be displayed 
    /// </summary>    
    [DataContract(Namespace = "http://datacontracts.example/")]
    public enum SampleTabCommunicationState
    {
        [EnumMember]
        None,
        [EnumMember]
        HasCommunicate,
        [EnumMember]
        NotCommunicate,
        [EnumMember]
        Fail
    }

    /// <summary>
    /// None has no attribute. AutoAudited, MicroCheckAudited and WaitMicroCheckAudit list
    /// BloodRoutine only; every other member lists both BloodRoutine and HbA1c.
    /// </summary>
    [DataContract(Namespace = "http://datacontracts.example/")]
    public enum SampleTabSampleState
    {
        [EnumMember]
        None,
        [EnumMember]
        [SampleTabSampleState(ReportType.BloodRoutine)]
        AutoAudited,
        [EnumMember]
        [SampleTabSampleState(ReportType.BloodRoutine, ReportType.HbA1c)]
        ManualAudited,
        [EnumMember]
        [SampleTabSampleState(ReportType.BloodRoutine)]
        MicroCheckAudited,
        [EnumMember]
        [SampleTabSampleState(ReportType.BloodRoutine, ReportType.HbA1c)]
        PreAudited,
        [EnumMember]
        [SampleTabSampleState(ReportType.BloodRoutine, ReportType.HbA1c)]
        WaitManualAudit,
        [EnumMember]
        [SampleTabSampleState(ReportType.BloodRoutine)]
        WaitMicroCheckAudit,
        [EnumMember]
        [SampleTabSampleState(ReportType.BloodRoutine, ReportType.HbA1c)]
        WaitComm,
        [EnumMember]
        [SampleTabSampleState(ReportType.BloodRoutine, ReportType.HbA1c)]
        Uncomplete,
        [EnumMember]
        [SampleTabSampleState(ReportType.BloodRoutine, ReportType.HbA1c)]
        PreComm
    }

    /// <summary>
    /// SampleTabState, Style is important.
    /// If more than one state is true, only the first one will be displayed 
    /// </summary>    
    [DataContract(Namespace = "http://datacontracts.example/")]
    public enum SampleTabTATState
    {
        [EnumMember]
        None,
        [EnumMember]
        Warning,
        [EnumMember]
        Fail
    }

    /// <summary>
    /// SampleTabState, Style is important.
    /// If more than one state is true, only the first one will be displayed 
    /// </summary>    
    [DataContract(Namespace = "http://datacontracts.example/")]
    public enum SampleTabDangerState
    {
        [EnumMember]
        None,
        [EnumMember]
        Danger,
        [EnumMember]
        General
    }

    [DataContract(Namespace = "http://datacontracts.example/")]
    public enum SampleTabEmergencyState
    {
        [EnumMember]
        None,
        [EnumMember]
        STAT,
        [EnumMember]
        ASAP,
        [EnumMember]
        Routine
    }

    /// <summary>
    /// SampleTabState, Style is important.
    /// If more than one state is true, only the first one will be displayed 
    /// </summary>    
    [DataContract(Namespace = "http://datacontracts.example/")]
    public enum SampleTabPrintState
    {
        [EnumMember]
        None,
        [EnumMember]
        HasPrinted,
        [EnumMember]
        NotPrinted
    }

    /// <summary>
    /// NotAllowed is the zero value and therefore the default level.
    /// </summary>
    [DataContract(Namespace = "http://datacontracts.example/")]
    public enum SampleTabAllowCustomizedLevel
    {
        [EnumMember]
        NotAllowed,
        [EnumMember]
        AllAllowed,
        [EnumMember]
        OnlyRackInfoAboveAllowed
    }

    /// <summary>
    /// Every tab kind except None takes a flag and a customization level. Today alone uses
    /// OnlyRackInfoAboveAllowed. Query, RackCache and QC pair false with NotAllowed, Consistency
    /// pairs true with NotAllowed, and Worklist pairs false with AllAllowed, so the flag and the
    /// level vary independently.
    /// </summary>
    [DataContract(Namespace = "http://datacontracts.example/")]
    public enum SampleTabType
    {
        [EnumMember]
        None,
        [EnumMember]
        [SampleTabType(true, SampleTabAllowCustomizedLevel.OnlyRackInfoAboveAllowed)]
        Today,
        [EnumMember]
        [SampleTabType(false, SampleTabAllowCustomizedLevel.NotAllowed)]
        Query,
        [EnumMember]
        [SampleTabType(false, SampleTabAllowCustomizedLevel.NotAllowed)]
        RackCache,
        [EnumMember]
        [SampleTabType(false, SampleTabAllowCustomizedLevel.NotAllowed)]
        QC,
        [EnumMember]
        [SampleTabType(true, SampleTabAllowCustomizedLevel.AllAllowed)]
        Custom1,
        [EnumMember]
        [SampleTabType(true, SampleTabAllowCustomizedLevel.AllAllowed)]
        Custom2,
        [EnumMember]
        [SampleTabType(true, SampleTabAllowCustomizedLevel.AllAllowed)]
        Custom3,
        [EnumMember]
        [SampleTabType(true, SampleTabAllowCustomizedLevel.AllAllowed)]
        Custom4,
        [EnumMember]
        [SampleTabType(true, SampleTabAllowCustomizedLevel.AllAllowed)]
        Custom5,
        [EnumMember]
        [SampleTabType(true, SampleTabAllowCustomizedLevel.NotAllowed)]
        Consistency,
        [EnumMember]
        [SampleTabType(true, SampleTabAllowCustomizedLevel.AllAllowed)]
        HbA1c,
        [EnumMember]
        [SampleTabType(false, SampleTabAllowCustomizedLevel.AllAllowed)]
        Worklist,
    }

    [DataContract(Namespace = "http://datacontracts.example/")]
    public enum RuleGraphElementType
    {
        [EnumMember]
        NormalLine,
        [EnumMember]
        FailLine,
        [EnumMember]
        ManualLine,
        [EnumMember]
        RerunLine,
        [EnumMember]
        MicroCheckLine,
        [EnumMember]
        AutoAudited,
        [EnumMember]
        WaitMicroCheck,
        [EnumMember]
        WaitManualAudit,
        [EnumMember]
        Rerun,
        [EnumMember]
        SampleAbnormal,
        [EnumMember]
        CrisisValue,
        [EnumMember]
        FlagParamRange,
        [EnumMember]
        AbnormalDltCheck,
        [EnumMember]
        NormalDltCheck,
        [EnumMember]
        ForceNegitive,
        [EnumMember]
        ForcePositive,
        [EnumMember]
        ForceMicroCheck
    }

    /// <summary>
    /// Each named result is a single bit, so results combine: ManualAudit | Rerun is 0x0A, and None
    /// (0) has no bits set.
    /// </summary>
    [DataContract(Namespace = "http://datacontracts.example/")]
    [Flags]
    public enum RouteResult
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        AutoAudit = 0x01,
        [EnumMember]
        ManualAudit = 0x02,
        [EnumMember]
        MicroAudit = 0x04,
        [EnumMember]
        Rerun = 0x08
    }

    /// <summary>
    /// Each final state names one RouteResult bit and a second RouteResult. ManualAuditWithoutRerun
    /// is the only one whose second argument is Rerun rather than None; None carries no attribute.
    /// </summary>
    [DataContract(Namespace = "http://datacontracts.example/")]
    public enum RouteFinalStat
    {
        [EnumMember]
        None,
        [EnumMember]
        [RouteFinalStat(RouteResult.AutoAudit, RouteResult.None)]
        AutoAudit,
        [EnumMember]
        [RouteFinalStat(RouteResult.ManualAudit, RouteResult.Rerun)]
        ManualAuditWithoutRerun,
        [EnumMember]
        [RouteFinalStat(RouteResult.Rerun, RouteResult.None)]
        Rerun,
        [EnumMember]
        [RouteFinalStat(RouteResult.MicroAudit, RouteResult.None)]
        MicroCheck
    }

    /// <summary>
    /// Pass is the zero value, so a default RunResult reads as Pass.
    /// </summary>
    [DataContract(Namespace = "http://datacontracts.example/")]
    public enum RunResult
    {
        [EnumMember]
        Pass,
        [EnumMember]
        Fail
    }

    [DataContract(Namespace = "http://datacontracts.example/")]
    public enum ResultType
    {
        [EnumMember]
        None,
        [EnumMember]
        Matched,
        [EnumMember]
        Repeated
    }

    [DataContract(Namespace = "http://datacontracts.example/")]
    public enum StatisticType
    {
        [EnumMember]
        Month,
        [EnumMember]
        Year
    }

    [DataContract(Namespace = "http://datacontracts.example/")]
    public enum SampleOperateState
    {
        [EnumMember]
        Idle,
        [EnumMember]
        Editing,
        [EnumMember]
        Deleting
    }

    /// <summary>
    /// Accepted is the zero value, so an unset result reads as Accepted, and Unknown is the last
    /// member, not the first.
    /// </summary>
    [DataContract(Namespace = "http://datacontracts.example/")]
    public enum ReviseTestItemsResult
    {
        [EnumMember]
        Accepted,
        [EnumMember]
        Unloaded,
        [EnumMember]
        NotExist,
        [EnumMember]
        Disconnected,
        [EnumMember]
        Audited,
        [EnumMember]
        AutoSysBusy,
        [EnumMember]
        ModeLimit,
        [EnumMember]
        ManualDispatch,
        [EnumMember]
        Unknown
    }

    public enum ResolvedState
    {
        [EnumMember]
        None,
        [EnumMember]
        Resolved,
        [EnumMember]
        UnResolved
    }

    /// <summary>
    /// Values are implicit from 0, running from AutoAudited at 0 to QueryOriginModes at 20.
    /// Appending keeps the existing numbers, while inserting a member shifts every later one.
    /// </summary>
    [DataContract(Namespace = "http://datacontracts.example/")]
    public enum SampleDoneAction
    {
        [EnumMember]
        AutoAudited,
        [EnumMember]
        ManualAudit,
        [EnumMember]
        MicroCheckAudit,
        [EnumMember]
        UnAudit,
        [EnumMember]
        Reported,
        [EnumMember]
        Analyzed,
        [EnumMember]
        ToMicroAudit,
        [EnumMember]
        ToManualAudit,
        [EnumMember]
        Collect,
        [EnumMember]
        Sign,
        [EnumMember]
        ForceAudit,
        [EnumMember]
        Smear,
        [EnumMember]
        LisQueryFailed,
        [EnumMember]
        PartialAudit,
        [EnumMember]
        ManualReviseTestItem,
        [EnumMember]
        ReQueryOrder,
        [EnumMember]
        QueryOrder,
        [EnumMember]
        LisFaultTolerant,
        [EnumMember]
        SameModeReexam,
        [EnumMember]
        Scan,
        [EnumMember]
        QueryOriginModes
    }

    /// <summary>
    /// Several names share a value: Pass and Result0 are both 0, and Fail and Result1 are both 1.
    /// Equal values compare equal, so 1 is both Fail and Result1 and ToString may return either
    /// name. default(RuleRouteStatementResult) is 0 and reads as Pass, while NonDetermined (-2) and
    /// Unknown (-1) sit below all the numbered results.
    /// </summary>
    public enum RuleRouteStatementResult
    {
        Result3 = 3,
        Result2 = 2,
        Result1 = 1,
        NonDetermined = -2,
        Unknown = -1,
        Pass = 0,
        Fail = 1,
        Result0 = 0
    }

    public enum ScanningResultNotifyType
    {
        None,
        Sending,
        Cancel
    }
    
    public enum RuleRouteStatementType
    {
        None,
        Simple,
        CompoundAnd, 
        CompoundOr,
        CompoundPrecendance
    }

    public enum StatResultType
    {
        None,
        SdiStat,
        PiStat
    }

    /// <summary>
    /// Declared with no access modifier, so it is internal to this assembly. The attributes on the
    /// public SampleState enum still use it, which compiles because they live in the same assembly.
    /// </summary>
    enum ReviseReportTestItemAction
    {
        None,
        AddTestItemOnCompleteReport,
        RemoveTestItemToCompleteReport
    }

    [DataContract(Namespace = "http://datacontracts.example/")]
    public enum TargetValueType
    {
        [EnumMember]
        None,
        [EnumMember]
        TargetIvdResult,
        [EnumMember]
        IvdsMeanValue
    }

    /// <summary>
    /// The max historical sample count sent home.
    /// This number is dependent on the slave controller's.
    /// </summary>
    public static class SampleHistoryWords
    {
        /// <summary>
        /// Being const, both values are copied into each assembly that reads them when it is
        /// compiled, so changing them requires rebuilding those assemblies as well.
        /// </summary>
        public const int MaxHistorySamples = 30;
        public const int DisplayHistorySamples = 2;
    }

    public enum SystemAutoRemarkType
    {
        ReexamAudit,
        MircroCheckAudit
    }

    /// <summary>
    /// Hidden Define, can not use it directly
    /// Fix 6000 scanning flag
    /// </summary>
    internal enum ScanningMophologyGroup
    {
        /// <summary>
        /// None is 0, RBC 1 and PLT 2; the enum is internal, so only this assembly can use it.
        /// </summary>
        None = 0,
        RBC,
        PLT
    }
}
