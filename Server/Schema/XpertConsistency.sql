-- Creates the tables of XpertConsistency.db when the server finds the file missing.

CREATE TABLE [ConsistencyGroup] (
    [Identifier] text,
    [CreateTime] datetime,
    [GroupName] text,
    [TargetValueType] int
);

CREATE TABLE [ConsistencyGroupIVDInfo] (
    [GroupKey] text,
    [IvdIndex] int,
    [SerialNo] text,
    [IsTargetIvd] bool
);

CREATE TABLE [ConsistencyGroupRackOrder] (
    [GroupKey] text,
    [RackIndex] int,
    [RackNo] int,
    [AnalyzeMode] text
);

CREATE TABLE [ConsistencyGroupSampleInfo] (
    [GroupKey] text,
    [SampleIndex] int,
    [SampleID] text,
    [AnalyzeMode] text
);

CREATE TABLE [ConsistencyGroupInControlParamRange] (
    [GroupKey] text,
    [Identifier] text,
    [ParamIndex] int,
    [ParamName] text,
    [Unit] text
);

CREATE TABLE [ConsistencyInControlParamRangeSection] (
    [GroupKey] text,
    [ParamName] text,
    [SectionIndex] int,
    [Low] double,
    [Upper] double,
    [OffsetValue] double,
    [OffsetValType] int
);

CREATE TABLE [ConsistencyGroupRelatedSample] (
    [GroupKey] text,
    [SampleIdentifier] text,
    [SampleCreateTime] datetime
);

CREATE TABLE [ConsistencyTestSummary] (
    [SampleKey] text,
    [TestIdentifier] text,
    [InstrumentSerialNo] text,
    [SelectedState] int,
    [AnalyseTime] datetime,
    [Type] int
);

CREATE TABLE [ConsistencySample] (
    [Identifier] text,
    [IsInvalid] bool,
    [SampleAlertFlags] int,
    [SampleID] text,
    [SerialNumber] text,
    [CreateTime] datetime,
    [RefGroup] text,
    [ItemType] int,
    [SpecimenType] text,
    [SampleTime] datetime,
    [SubmissionTime] datetime,
    [Submiter] text,
    [IsSuggestRecheck] bool
);

CREATE TABLE [ConsistencyTest] (
    [SampleKey] text,
    [Identifier] text,
    [TestType] int,
    [ItemSource] int,
    [SampleID] text,
    [InstrumentType] int,
    [InstrumentName] text,
    [InstrumentSerialNo] text,
    [ParaVersion] int,
    [AnalyseTime] datetime,
    [Tester] text,
    [BloodMode] int,
    [SampleMode] int,
    [AnalyseMode] text,
    [RackID] int,
    [TubeID] int,
    [RackCode] text,
    [RackIdentifier] text,
    [Alarms] blob,
    [QflagsAlarms] blob
);

CREATE TABLE [ConsistencyParamObject] (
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

CREATE TABLE [Version] (
    [DataBaseVersion] int,
    [ModifyDate] datetime,
    [SourceDB] text,
    [Comment] text
);
-- The version these tables stand for: XpertUpdateDB has no step for this file, so the 0 it reads
-- for none. The database recovery compares each file's version and refuses a file without one.
INSERT INTO [Version] VALUES (0, datetime('now', 'localtime'), '', '');
