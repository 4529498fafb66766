-- Creates the tables of Xpert.db when the server finds the file missing.

CREATE TABLE [Sample] (
    [Identifier] text,
    [CreateTime] datetime,
    [SampleID] text,
    [SerialNumber] text,
    [ItemType] int,
    [SpecimenType] text,
    [RefGroup] text,
    [RefGroupIndex] int,
    [SampleTime] datetime,
    [SubmissionTime] datetime,
    [Submiter] text,
    [IsSuggestRecheck] bool,
    [EmergencyState] text,
    [PatientType] text,
    [PatientID] text,
    [PatientName] text,
    [PatientLastName] text,
    [Gender] text,
    [Birthday] datetime,
    [Age] double,
    [AgeType] int,
    [ChargeType] text,
    [Department] text,
    [PatientArea] text,
    [BedNo] text,
    [Diagnosis] text,
    [BloodType] text,
    [OwnerName] text,
    [AnimalType] text,
    [AnimalTypeIndex] int,
    [AnimalSpecies] text,
    [GenderIDSName] text,
    [IsInvalid] bool,
    [IsDirectTransmitQC] bool,
    [RemainTestItems] text,
    [DevicePolicyRB] int,
    [DiluteRB] bool,
    [MultiQuantityRB] bool,
    [TATStartTime] datetime,
    [IsDanger] bool,
    [MeasureError] bool,
    [ResolvedState] int,
    [IsMicroChecked] bool,
    [LisQueryState] int,
    [SampleAlertFlags] int,
    [SamplePrintState] int,
    [ResearchTag] bool,
    [ResearchRemark] text,
    [CriticalTag] bool,
    [Tester] text,
    [Clinician] text,
    [Comment] text,
    [CommentTime] datetime,
    [SuggestedReexamInfo_NeedManualCheckSample] bool,
    [SuggestedReexamInfo_NeedCheckIvd] bool,
    [SuggestedReexamInfo_Mode] text,
    [SuggestedReexamInfo_Policy] int,
    [SuggestedReexamInfo_Dilute] bool,
    [SuggestedReexamInfo_MultiQuantity] bool,
    [OriginAnalyseMode] text,
    [OriginModeSource] int,
    [SampleState] int,
    [AuditState] int,
    [Auditer] text,
    [AuditTime] datetime,
    [TATState] int,
    [Remark] text,
    [A1cReportState] int,
    [A1cReportAuditState] int,
    [A1cReportAuditer] text,
    [A1cReportAuditTime] datetime,
    [A1cReportTatState] int,
    [A1cReportRemark] text,
    [SpecialistPrompt] text,
    [LisTestIdentifier] text,
    [LisTestId] text
);

CREATE TABLE [Test] (
    [SampleKey] text,
    [Identifier] text,
    [TestType] int,
    [ResultType] int,
    [SmearResult] int,
    [ItemSource] int,
    [PrintState] int,
    [TransmitState] int,
    [AnalyseMode] text,
    [AnalyseTime] datetime,
    [LaboratoryName] text,
    [InstrumentName] text,
    [InstrumentSerialNo] text,
    [InstrumentType] int,
    [Tester] text,
    [RackID] int,
    [TubeID] int,
    [RackCode] text,
    [RackIdentifier] text,
    [CRPCountChannel] int,
    [BloodMode] int,
    [SampleMode] int,
    [AnalyseFlags] text,
    [ParaVersion] int,
    [MicroCheckVerifier] text,
    [MicroCheckVerifyTime] datetime,
    [MicroCheckConclusion] bool,
    [QflagsAlarms] blob,
    [Alarms] blob,
    [LisTestIdentifier] text,
    [TestIdentifier] text,
    [ScanningSignOperator] text,
    [ScanningSignTime] datetime,
    [ScanningModeExtraNumber] int,
    [ResultComment] text
);

CREATE TABLE [ParamObject] (
    [TestKey] text,
    [Type] int,
    [Name] text,
    [FullName] text,
    [Result] text,
    [OrgResult] text,
    [Unit] text,
    [Flag] int,
    [OrgFlag] int,
    [High] double,
    [Low] double,
    [Comment] text,
    [Status] int,
    [RefResult] text,
    [RefFlag] int
);

CREATE TABLE [LisParamObject] (
    [TestKey] text,
    [Type] int,
    [Name] text,
    [FullName] text,
    [Result] text,
    [OrgResult] text,
    [Unit] text,
    [Flag] int,
    [OrgFlag] int,
    [High] double,
    [Low] double,
    [Comment] text,
    [Status] int,
    [RefResult] text,
    [RefFlag] int
);

CREATE TABLE [CustomParamObject] (
    [SampleKey] text,
    [Name] text,
    [Result] text,
    [Unit] text,
    [High] double,
    [Low] double,
    [Precision] int,
    [Status] int,
    [Formula] text
);

CREATE TABLE [ReagentObject] (
    [TestKey] text,
    [Type] int,
    [ReagentType] int,
    [Batchno] text,
    [Validdate] datetime,
    [Opendate] datetime,
    [Invaliddate] datetime,
    [Operator] text,
    [Volumn] int,
    [Validdays] int
);

CREATE TABLE [LJQCRetrospect] (
    [TestKey] text,
    [Type] int,
    [BatchNo] int,
    [LotNo] text,
    [CountChannel] int,
    [Level] int,
    [ValidDate] datetime,
    [Source] int,
    [SampleMode] int,
    [BloodMode] int,
    [AnalyzeMode] text,
    [CountDate] datetime,
    [Operator] text
);

CREATE TABLE [HemaScanningFrame] (
    [TestKey] text,
    [Identifier] text,
    [FrameOrder] int,
    [Type] int,
    [State] int,
    [ImageFormat] text
);

CREATE TABLE [HemaScanningObservation] (
    [TestKey] text,
    [Identifier] text,
    [Type] int,
    [Remark] text,
    [FrameIds] text,
    [IsConfirmResult] bool,
    [RBCBasicInfo_Count] int,
    [PLTBasicInfo_Count] int,
    [PLTBasicInfo_CountPerHPF_Common] double,
    [PLTBasicInfo_PLTRBCRatio] text,
    [PLTBasicInfo_Concentration] text,
    [PLTBasicInfo_ConcentrationUnit] text,
    [PLTBasicInfo_ConcentrationLVL] int
);

CREATE TABLE [HemaScanningCellCategory] (
    [ObservationKey] text,
    [Identifier] text,
    [Type] text,
    [Measurement_Count] text,
    [Measurement_Abs] text,
    [Measurement_AbsUnit] text,
    [Measurement_Percentage] text,
    [FrameIds] text,
    [CountHighLimit] int,
    [CountLowLimit] int,
    [PercentageHighLimit] double,
    [PercentageLowLimit] double,
    [CellCategoryRemark] text
);

CREATE TABLE [HemaScanningMophology] (
    [ObservationKey] text,
    [Type] text,
    [Count] text,
    [Percentage] text,
    [Flag] text,
    [AbsoluteValue] text,
    [AbsoluteUnit] text
);

CREATE TABLE [Log] (
    [ID] integer PRIMARY KEY AUTOINCREMENT,
    [Type] int,
    [Source] text DEFAULT '',
    [Operator] text,
    [AccessLevel] int,
    [RecordTime] timestamp,
    [Summary] text,
    [ContinueTimes] int DEFAULT 1,
    [Detail] text
);

CREATE TABLE [Prompt] (
    [Identifier] text,
    [PromptType] int,
    [FlowLineIdentify] text,
    [SampleIdentify] text,
    [SampleID] text,
    [SerialNo] text,
    [TubePos] text,
    [RackID] text,
    [CreateTime] datetime,
    [QosItemString] text,
    [DevicePolicy] int,
    [Dilute] bool,
    [MultiQuantity] bool,
    [Mode] text,
    [Reason] text,
    [Suggest] text,
    [TubePosition_RackID] int,
    [TubePosition_TubeID] int,
    [TubePosition_RackCode] text,
    [TubePosition_RackIdentifier] text
);

CREATE TABLE [OperateHistory] (
    [Identifier] text UNIQUE,
    [Type] int,
    [Time] datetime,
    [ModifyInvalidSampleID_OldSampleID] text,
    [ModifyInvalidSampleID_InstrumentSerialNo] text,
    [ModifyInvalidSampleID_AnalyzeTime] datetime,
    [ModifyInvalidSampleID_NewSampleID] text,
    [ModifyInvalidSampleID_NewSerialNo] text
);

CREATE TABLE [HCP] (
    [Identifier] text UNIQUE,
    [State] bool
);

CREATE TABLE [HCPRequests] (
    [Identifier] text,
    [HCPKey] text,
    [ResultMajorIdentifier] text,
    [ResultMinorIdentifier] text,
    [QcType] int,
    [CountChannel] int
);

CREATE TABLE [WorkDayHistory] (
    [Identifier] text UNIQUE,
    [EditAutoAuditRuleCount] int,
    [Date] datetime,
    [SampleCount] int,
    [SmearSampleCount] int,
    [AutoAuditSampleCount] int,
    [ManualAuditSampleCount] int,
    [ReexamSampleCount] int,
    [ReviseSampleCount] int
);

CREATE TABLE [HistoryGraph] (
    [SampleKey] text,
    [RecordTime] datetime,
    [GraphVersion] int,
    [ExpertId] text,
    [RouteExit] int,
    [OrderNum] int,
    [Message] text
);

CREATE TABLE [HistoryAction] (
    [SampleKey] text,
    [OrderNum] int,
    [Action] int,
    [Actor] text,
    [ActTime] datetime,
    [AnalyzeMode] text,
    [ReportType] int,
    [AnalyzeModeSource] int
);

CREATE TABLE [HistoryNode] (
    [SampleKey] text,
    [NodeGuid] text,
    [NodeId] text,
    [Result] int,
    [CfgGroupName] text
);

CREATE TABLE [HistoryRule] (
    [NodeGuid] text,
    [RuleId] text,
    [Result] int,
    [CfgGroupName] text
);

CREATE TABLE [Version] (
    [DataBaseVersion] int,
    [ModifyDate] datetime,
    [SourceDB] text,
    [Comment] text
);
-- The version these tables stand for: the last step XpertUpdateDB knows for this file.
INSERT INTO [Version] VALUES (16003, datetime('now', 'localtime'), '', '');

CREATE INDEX [IX_Sample_CreateTimeId] ON [Sample] ([CreateTime], [SampleID]);
CREATE INDEX [IX_Sample_TimeSer] ON [Sample] ([SerialNumber], [CreateTime]);
CREATE INDEX [IX_Sample_PatientID] ON [Sample] ([PatientID]);
CREATE INDEX [IX_Test_SampleKey] ON [Test] ([SampleKey]);
CREATE UNIQUE INDEX [IX_Test_Identifier] ON [Test] ([Identifier]);
CREATE INDEX [IX_LisParamObject_TestKey] ON [LisParamObject] ([TestKey]);
CREATE INDEX [IX_CustomParamObject_SampleKey] ON [CustomParamObject] ([SampleKey]);
CREATE INDEX [IX_ReagentObject_TestKey] ON [ReagentObject] ([TestKey]);
CREATE INDEX [IX_HemaScanningFrame_TestKey] ON [HemaScanningFrame] ([TestKey]);
CREATE UNIQUE INDEX [IX_HemaScanningFrame_Identifier] ON [HemaScanningFrame] ([Identifier]);
CREATE INDEX [IX_HemaScanningObservation_TestKey] ON [HemaScanningObservation] ([TestKey]);
CREATE UNIQUE INDEX [IX_HemaScanningObservation_Identifier] ON [HemaScanningObservation] ([Identifier]);
CREATE INDEX [IX_HemaScanningCellCategory_ObservationKey] ON [HemaScanningCellCategory] ([ObservationKey]);
CREATE UNIQUE INDEX [IX_HemaScanningCellCategory_Identifier] ON [HemaScanningCellCategory] ([Identifier]);
CREATE INDEX [IX_HemaScanningMophology_ObservationKey] ON [HemaScanningMophology] ([ObservationKey]);
CREATE INDEX [IX_Log_RecordTime] ON [Log] ([RecordTime] DESC);
CREATE INDEX [IX_OperateHistory_Time] ON [OperateHistory] ([Time]);
