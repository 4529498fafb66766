/*
 * Kinds of analysis the instrument can run, each member tagged with attributes that declare its
 * capabilities: auto re-examination, parameters, main-test status, alarm flags and alarm support,
 * its analyze-mode group, audit methods, table columns, dry-run export and suggested micro-check.
 * Members are serialized by name through the data contract, while their numeric values follow
 * declaration order from Unknown = 0 up to SAA = 6, so inserting a member shifts every later
 * value.
 */
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 检验方法
    /// </summary>
    [DataContract(Namespace = "http://labxpert.example/")]
    public enum TestType
    {
        /// <summary>
        /// Unknown sets every capability flag to false and uses SupportAlarm(false, 0); it has no
        /// TestTypeAttribute, TableDisplayFields, DryRun or SuggestedMicroCheck attribute.
        /// </summary>
        [AutoReexamTest(false), HasParam(false), MainTestAttribue(false), SupportAlarmFlag(false), DefaultReportLatestResultTestType(false), SupportAlarm(false, 0)]
        [EnumMember]
        Unknown = 0,

        /// <summary>
        /// BloodRoutine (value 1) is the only member that lists both Manual and MicroCheck as audit
        /// methods. It is also one of two members, with SAA, that have AutoReexamTest true. Its
        /// SupportAlarm number is 3, and among alarm-supporting members these numbers are 1 to 4,
        /// each used once.
        /// </summary>
        [AutoReexamTest(true), HasParam(true), MainTestAttribue(true), SupportAlarmFlag(true), DefaultReportLatestResultTestType(false), SupportAlarm(true, 3)]
        [TestTypeAttribute(
            Mode = AnalyzeModeGroup.BloodRoutine,
            ConcernPrintReport = true, ConcernAbnormalAlarm = true,
            AuditMethods=new UserAuditMethod[]{UserAuditMethod.Manual, UserAuditMethod.MicroCheck},
            IsSupportCustomParamCommunication = true
        ),
        TableDisplayFields(
            ShowAnalyzeMode=true,
            ShowReagents=true,
            ShowRepeatNo=true,
            ShowBloodMode=true,
            ShowSampleMode=true
         ),
        DryRun(
           ExportAnalyzeMode=true
        ),
        SuggestedMicroCheck(
            SuggestedMicroCheck=false
        )]
        [EnumMember]
        BloodRoutine,

        /// <summary>
        /// Crp is not a main test and does not auto re-examine. It shares
        /// DefaultReportLatestResultTestType(true) only with SAA, and sets no AuditMethods.
        /// </summary>
        [AutoReexamTest(false), SupportAlarmFlag(true), DefaultReportLatestResultTestType(true), HasParam(true), MainTestAttribue(false), SupportAlarm(true,1)]
        [TestTypeAttribute(
            Mode=AnalyzeModeGroup.Crp,
            ConcernPrintReport = true, ConcernAbnormalAlarm = true,
            IsSupportCustomParamCommunication = true
         ),
        TableDisplayFields(
            ShowAnalyzeMode = true,
            ShowReagents = true,
            ShowRepeatNo = true,
            ShowBloodMode = true,
            ShowSampleMode = true
         ),
        DryRun(
            ExportAnalyzeMode = true
        ),
        SuggestedMicroCheck(
            SuggestedMicroCheck = false
        )
        ]
        [EnumMember]
        Crp,

        /// <summary>
        /// Smear turns off every capability flag, table column and dry-run export. Its only audit
        /// method is MicroCheck, and it is one of two members, with ThirdPartyScanning, where
        /// SuggestedMicroCheck is true.
        /// </summary>
        [AutoReexamTest(false), SupportAlarmFlag(false), DefaultReportLatestResultTestType(false), HasParam(false), MainTestAttribue(false), SupportAlarm(false, 0)]
        [TestTypeAttribute(
            Mode=AnalyzeModeGroup.Smear,
            ConcernPrintReport = false, ConcernAbnormalAlarm = false,
            AuditMethods=new UserAuditMethod[]{UserAuditMethod.MicroCheck},
            IsSupportCustomParamCommunication = false
         ),
        TableDisplayFields(
            ShowAnalyzeMode = false,
            ShowReagents = false,
            ShowRepeatNo = false,
            ShowBloodMode = false,
            ShowSampleMode = false
         ),
        DryRun(
           ExportAnalyzeMode = false
        ),
        SuggestedMicroCheck(
            SuggestedMicroCheck = true
        )]
        [EnumMember]
        Smear,

        /// <summary>
        /// HbA1c is a main test with alarm support (4) but has no alarm flag, no auto
        /// re-examination and no custom parameter communication, and it sets no AuditMethods.
        /// </summary>
        [AutoReexamTest(false), SupportAlarmFlag(false), DefaultReportLatestResultTestType(false), HasParam(true), MainTestAttribue(true), SupportAlarm(true, 4)]
        [TestTypeAttribute(
            Mode=AnalyzeModeGroup.A1c,
            ConcernPrintReport = true, ConcernAbnormalAlarm = true,
            IsSupportCustomParamCommunication = false
         ),
        TableDisplayFields(
            ShowAnalyzeMode = true,
            ShowReagents = true,
            ShowRepeatNo = true,
            ShowBloodMode = true,
            ShowSampleMode = true
         ),
        DryRun(
            ExportAnalyzeMode = true
        ),
        SuggestedMicroCheck(
            SuggestedMicroCheck = false
        )
        ]
        [EnumMember]
        HbA1c,

        /// <summary>
        /// ThirdPartyScanning carries no TableDisplayFields or DryRun attribute. All of its flags
        /// are false, and SuggestedMicroCheck is true.
        /// </summary>
        [AutoReexamTest(false), SupportAlarmFlag(false), DefaultReportLatestResultTestType(false), HasParam(false), MainTestAttribue(false), SupportAlarm(false, 0)]
        [TestTypeAttribute(
            Mode=AnalyzeModeGroup.Scanning,
            ConcernPrintReport = false, ConcernAbnormalAlarm = false,
            IsSupportCustomParamCommunication = false
         ),
        SuggestedMicroCheck(
            SuggestedMicroCheck = true
        )
        ]
        [EnumMember]
        ThirdPartyScanning,


        /// <summary>
        /// SAA has the same settings as Crp except for AutoReexamTest(true) and SupportAlarm number
        /// 2.
        /// </summary>
        [AutoReexamTest(true), SupportAlarmFlag(true), DefaultReportLatestResultTestType(true), HasParam(true), MainTestAttribue(false), SupportAlarm(true, 2)]
        [TestTypeAttribute(
            Mode=AnalyzeModeGroup.Saa,
            ConcernPrintReport = true, ConcernAbnormalAlarm = true,
            IsSupportCustomParamCommunication = true
         ),
        TableDisplayFields(
            ShowAnalyzeMode = true,
            ShowReagents = true,
            ShowRepeatNo = true,
            ShowBloodMode = true,
            ShowSampleMode = true
         ),
        DryRun(
            ExportAnalyzeMode = true
        ),
        SuggestedMicroCheck(
            SuggestedMicroCheck = false
        )
        ]
        [EnumMember]
        SAA
    }
}
