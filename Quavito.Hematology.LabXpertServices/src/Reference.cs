using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Serialization;
using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.LabXpertServices
{
	[DataContract(Name = "SampleModelDto", Namespace = "http://labdata.example/")]
	[DebuggerStepThrough]
	[GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
	public partial class SampleModelDto : IExtensibleDataObject
	{
		private ExtensionDataObject extensionDataField;
		private TubePosition[] AllTubePositionField;
		private bool AllowShiftAuditWayField;
		private AnalyzeTestModel[] AnalyzeTestsField;
		private DateTime? AnalyzerTimeField;
		private bool CanReexamCmdField;
		private CriticalCommet CriticalCommetField;
		private Dictionary<ReportType, TestModel> CurrentTestsField;
		private ParamModel[] CustomParamResultField;
		private ParamModel[] CustomParametersField;
		private HistoryInfo[] HistoryResultsField;
		private string IdentifierField;
		private bool IsBackgroundField;
		private bool IsInvalidField;
		private TubePosition LatestTubePositionField;
		private ParamModel[] MicroCheckResultField;
		private ParamModel[] MorphologyCheckResultField;
		private char ParamFlagHighCharField;
		private char ParamFlagLowCharField;
		private PatientInfo PatientInfoField;
		private AnalyzeModeGroup[] ReexamGroupsField;
		private ReportModel[] ReportsField;
		private ResearchInfo ResearchInfoField;
		private SampleInfo SampleInfoField;
		private SampleOperaterModel SampleOperateModelField;
		private string[] SpecialistPromptField;
		private string[] SupportRBModesField;
		private TestModel[] TestsField;
		private string VersionField;

		public ExtensionDataObject ExtensionData
		{
			get { return extensionDataField; }
			set { extensionDataField = value; }
		}

		[DataMember]
		public TubePosition[] AllTubePosition
		{
			get { return AllTubePositionField; }
			set { AllTubePositionField = value; }
		}

		[DataMember]
		public bool AllowShiftAuditWay
		{
			get { return AllowShiftAuditWayField; }
			set { AllowShiftAuditWayField = value; }
		}

		[DataMember]
		public AnalyzeTestModel[] AnalyzeTests
		{
			get { return AnalyzeTestsField; }
			set { AnalyzeTestsField = value; }
		}

		[DataMember]
		public DateTime? AnalyzerTime
		{
			get { return AnalyzerTimeField; }
			set { AnalyzerTimeField = value; }
		}

		[DataMember]
		public bool CanReexamCmd
		{
			get { return CanReexamCmdField; }
			set { CanReexamCmdField = value; }
		}

		[DataMember]
		public CriticalCommet CriticalCommet
		{
			get { return CriticalCommetField; }
			set { CriticalCommetField = value; }
		}

		[DataMember]
		public Dictionary<ReportType, TestModel> CurrentTests
		{
			get { return CurrentTestsField; }
			set { CurrentTestsField = value; }
		}

		[DataMember]
		public ParamModel[] CustomParamResult
		{
			get { return CustomParamResultField; }
			set { CustomParamResultField = value; }
		}

		[DataMember]
		public ParamModel[] CustomParameters
		{
			get { return CustomParametersField; }
			set { CustomParametersField = value; }
		}

		[DataMember]
		public HistoryInfo[] HistoryResults
		{
			get { return HistoryResultsField; }
			set { HistoryResultsField = value; }
		}

		[DataMember]
		public string Identifier
		{
			get { return IdentifierField; }
			set { IdentifierField = value; }
		}

		[DataMember]
		public bool IsBackground
		{
			get { return IsBackgroundField; }
			set { IsBackgroundField = value; }
		}

		[DataMember]
		public bool IsInvalid
		{
			get { return IsInvalidField; }
			set { IsInvalidField = value; }
		}

		[DataMember]
		public TubePosition LatestTubePosition
		{
			get { return LatestTubePositionField; }
			set { LatestTubePositionField = value; }
		}

		[DataMember]
		public ParamModel[] MicroCheckResult
		{
			get { return MicroCheckResultField; }
			set { MicroCheckResultField = value; }
		}

		[DataMember]
		public ParamModel[] MorphologyCheckResult
		{
			get { return MorphologyCheckResultField; }
			set { MorphologyCheckResultField = value; }
		}

		[DataMember]
		public char ParamFlagHighChar
		{
			get { return ParamFlagHighCharField; }
			set { ParamFlagHighCharField = value; }
		}

		[DataMember]
		public char ParamFlagLowChar
		{
			get { return ParamFlagLowCharField; }
			set { ParamFlagLowCharField = value; }
		}

		[DataMember]
		public PatientInfo PatientInfo
		{
			get { return PatientInfoField; }
			set { PatientInfoField = value; }
		}

		[DataMember]
		public AnalyzeModeGroup[] ReexamGroups
		{
			get { return ReexamGroupsField; }
			set { ReexamGroupsField = value; }
		}

		[DataMember]
		public ReportModel[] Reports
		{
			get { return ReportsField; }
			set { ReportsField = value; }
		}

		[DataMember]
		public ResearchInfo ResearchInfo
		{
			get { return ResearchInfoField; }
			set { ResearchInfoField = value; }
		}

		[DataMember]
		public SampleInfo SampleInfo
		{
			get { return SampleInfoField; }
			set { SampleInfoField = value; }
		}

		[DataMember]
		public SampleOperaterModel SampleOperateModel
		{
			get { return SampleOperateModelField; }
			set { SampleOperateModelField = value; }
		}

		[DataMember]
		public string[] SpecialistPrompt
		{
			get { return SpecialistPromptField; }
			set { SpecialistPromptField = value; }
		}

		[DataMember]
		public string[] SupportRBModes
		{
			get { return SupportRBModesField; }
			set { SupportRBModesField = value; }
		}

		[DataMember]
		public TestModel[] Tests
		{
			get { return TestsField; }
			set { TestsField = value; }
		}

		[DataMember]
		public string Version
		{
			get { return VersionField; }
			set { VersionField = value; }
		}
	}

	[DebuggerStepThrough]
	[GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
	[DataContract(Name = "SampleDisplayFieldsBase", Namespace = "http://quavito.labxpert.com/")]
	public partial class SampleDisplayFieldsBase : IExtensibleDataObject
	{
		private ExtensionDataObject extensionDataField;
		private string EmergencyStateField;
		private bool IsDangerField;
		private bool IsDirectTransmitQCField;
		private Dictionary<ReportType, SampleState> ReportAuditStateField;
		private Dictionary<ReportType, SamplePrintState> ReportPrintStateField;
		private Dictionary<ReportType, SampleState> ReportStatesField;
		private Dictionary<ReportType, TATState> ReportTatStateField;
		private Dictionary<ReportType, TransmitState> ReportTransmitStateField;
		private ReportType[] ReportTypesField;
		private string SampleAlertFlagField;
		private string SampleIDField;

		public ExtensionDataObject ExtensionData
		{
			get { return extensionDataField; }
			set { extensionDataField = value; }
		}

		[DataMember]
		public string EmergencyState
		{
			get { return EmergencyStateField; }
			set { EmergencyStateField = value; }
		}

		[DataMember]
		public bool IsDanger
		{
			get { return IsDangerField; }
			set { IsDangerField = value; }
		}

		[DataMember]
		public bool IsDirectTransmitQC
		{
			get { return IsDirectTransmitQCField; }
			set { IsDirectTransmitQCField = value; }
		}

		[DataMember]
		public Dictionary<ReportType, SampleState> ReportAuditState
		{
			get { return ReportAuditStateField; }
			set { ReportAuditStateField = value; }
		}

		[DataMember]
		public Dictionary<ReportType, SamplePrintState> ReportPrintState
		{
			get { return ReportPrintStateField; }
			set { ReportPrintStateField = value; }
		}

		[DataMember]
		public Dictionary<ReportType, SampleState> ReportStates
		{
			get { return ReportStatesField; }
			set { ReportStatesField = value; }
		}

		[DataMember]
		public Dictionary<ReportType, TATState> ReportTatState
		{
			get { return ReportTatStateField; }
			set { ReportTatStateField = value; }
		}

		[DataMember]
		public Dictionary<ReportType, TransmitState> ReportTransmitState
		{
			get { return ReportTransmitStateField; }
			set { ReportTransmitStateField = value; }
		}

		[DataMember]
		public ReportType[] ReportTypes
		{
			get { return ReportTypesField; }
			set { ReportTypesField = value; }
		}

		[DataMember]
		public string SampleAlertFlag
		{
			get { return SampleAlertFlagField; }
			set { SampleAlertFlagField = value; }
		}

		[DataMember]
		public string SampleID
		{
			get { return SampleIDField; }
			set { SampleIDField = value; }
		}
	}
}
