-- Creates the tables of XpertBasic.db when the server finds the file missing.

CREATE TABLE [UserInfo] (
    [Identity] text,
    [Role] int,
    [UserName] text,
    [Password] text,
    [Signature] text,
    [Comments] text,
    [Guest] bool
);

CREATE TABLE [Analyzer] (
    [Identifier] text,
    [LevelType] int,
    [ParentKey] text,
    [Type] text,
    [SerialNo] text,
    [Name] text,
    [OrderNumber] int,
    [IP] text,
    [ControlDeviceType] int,
    [ProtocolType] text,
    [Port] int,
    [Channel] int,
    [InstrumentType] int,
    [ReceiveDir] text,
    [SendDir] text
);

CREATE TABLE [RackOrder] (
    [FlowLineKey] text,
    [RackType] int,
    [StartRange] int,
    [EndRange] int,
    [AnalyseItems] text,
    [Code] text,
    [IsReexamRack] bool
);

CREATE TABLE [TubeOrder] (
    [Identifier] text,
    [FlowLineKey] text,
    [SampleID] text,
    [AnalyseItems] text,
    [RackNO] int,
    [TubeNO] int,
    [IsAnalysed] bool,
    [CreateTime] datetime,
    [CreateUser] text,
    [SampleTime] datetime,
    [SubmissionTime] datetime,
    [Submiter] text,
    [BloodMode] int,
    [TubeOrderState] int,
    [PatientID] text,
    [PatientName] text,
    [PatientLastName] text,
    [Gender] text,
    [Age] double,
    [AgeType] int,
    [Department] text,
    [PatientArea] text,
    [OwnerName] text,
    [AnimalType] text,
    [AnimalSpecies] text
);

CREATE TABLE [Lis] (
    [Identifier] text,
    [IsUsing] bool,
    [SerialNoUsage] int,
    [SerialNoUsageCheckPointStartTime] datetime,
    [SerialNoUsageCheckPointUsage] int
);

CREATE TABLE [LisOrders] (
    [LisKey] text,
    [Identifier] text,
    [OrderTime] datetime,
    [SampleID] text,
    [SerialNumber] text,
    [ItemType] int,
    [SpecimenType] text,
    [RefGroup] text,
    [SampleTime] datetime,
    [SubmissionTime] datetime,
    [Submiter] text,
    [CreateTime] datetime,
    [Remark] text,
    [IsSuggestRecheck] bool,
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
    [BloodMode] int,
    [SampleMode] int,
    [AnalyseMode] text,
    [RackID] int,
    [TubeID] int
);

CREATE TABLE [Specialist] (
    [Identifier] text,
    [Usage] int,
    [GraphVersion] int,
    [GraphFile] text,
    [PromptGraphFile] text
);

CREATE TABLE [RefRange] (
    [Identify] text,
    [ReportType] int DEFAULT 1
);

CREATE TABLE [RefGroup] (
    [RefRangeKey] text,
    [Identify] text,
    [DefaultRefGroupName] text,
    [RefGroupName] text,
    [GroupType] int,
    [DefaultUpperAge] int,
    [UpperAge] int,
    [DefaultUpperAgeType] int,
    [UpperAgeType] int,
    [DefaultDownAge] int,
    [DownAge] int,
    [DefaultDownAgeType] int,
    [DownAgeType] int,
    [Gender] int,
    [DefaultGender] int
);

CREATE TABLE [RefLimit] (
    [RefGroupKey] text,
    [Name] text,
    [Unit] text,
    [High] double,
    [DefaultHigh] double,
    [Low] double,
    [DefaultLow] double
);

CREATE TABLE [Licence] (
    [Certificate] text
);

CREATE TABLE [Version] (
    [DataBaseVersion] int,
    [ModifyDate] datetime,
    [SourceDB] text,
    [Comment] text
);
-- The version these tables stand for: the last step XpertUpdateDB knows for this file.
INSERT INTO [Version] VALUES (16001, datetime('now', 'localtime'), '', '');

CREATE INDEX [IX_LisOrders_LisKey] ON [LisOrders] ([LisKey]);
