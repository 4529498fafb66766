-- Creates the tables of XpertQC.db when the server finds the file missing.

CREATE TABLE [LJQCBatch] (
    [Identifier] text,
    [Revision] text,
    [BatchNo] int,
    [InstrumentSerialNo] text,
    [InstrumentQCChannelType] int,
    [State] int,
    [InputPerson] text,
    [SampleID] text,
    [LisID] text,
    [MaterialLotNo] text,
    [MaterialValidDate] datetime,
    [MaterialLevel] int,
    [MaterialSource] int,
    [SampleMode] int,
    [BloodMode] int,
    [AnalyzeMode] text
);

CREATE TABLE [LJQCBatchChannel] (
    [BatchKey] text,
    [Identifier] text,
    [Type] int,
    [State] int
);

CREATE TABLE [LJQCBatchChannelRefLimit] (
    [BatchKey] text,
    [ChannelKey] text,
    [ParamName] text,
    [RefValue] double,
    [LimitValue] double,
    [Unit] text,
    [RefStatus] int,
    [LimitStatus] int
);

CREATE TABLE [LJQCBatchChannelPredefineValue] (
    [BatchKey] text,
    [ChannelKey] text,
    [Name] text,
    [Mean] double,
    [SD] double,
    [Unit] text
);

CREATE TABLE [LJQCBatchChannelLimit] (
    [BatchKey] text,
    [ChannelKey] text,
    [Name] text,
    [Mean] double,
    [SD] double,
    [Unit] text
);

CREATE TABLE [LJQCBatchChannelMonthlyLimit] (
    [BatchKey] text,
    [ChannelKey] text,
    [Name] text,
    [Mean] double,
    [SD] double,
    [Unit] text
);

CREATE TABLE [LJQCBatchChannelOutOfControlConclusion] (
    [BatchKey] text,
    [ChannelKey] text,
    [Name] text,
    [Condition] int,
    [Time] datetime,
    [Conclusion] text
);

CREATE TABLE [LJQCBatchPoint] (
    [ChannelKey] text,
    [Identifier] text,
    [Revision] text,
    [State] int,
    [Time] datetime,
    [IsNewBottle] bool,
    [PointForQCState] int
);

CREATE TABLE [LJQCBatchTest] (
    [ChannelKey] text,
    [PointKey] text,
    [Identifier] text,
    [TestTime] datetime,
    [Operater] text
);

CREATE TABLE [LJQCBatchTestResults] (
    [ChannelKey] text,
    [TestKey] text,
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

CREATE TABLE [XBQCBatch] (
    [Identifier] text,
    [Revision] text,
    [BatchNo] int,
    [InstrumentSerialNo] text,
    [InputPerson] text,
    [State] int,
    [SamplesPerPoint] int
);

CREATE TABLE [XBQCBatchChannel] (
    [BatchKey] text,
    [Identifier] text,
    [Type] int,
    [State] int
);

CREATE TABLE [XBQCBatchChannelRefLimit] (
    [BatchKey] text,
    [ChannelKey] text,
    [ParamName] text,
    [RefValue] double,
    [LimitValue] double,
    [Unit] text,
    [RefStatus] int,
    [LimitStatus] int
);

CREATE TABLE [XBQCBatchPoint] (
    [ChannelKey] text,
    [Identifier] text,
    [Revision] text,
    [State] int,
    [Time] datetime,
    [IsNewBottle] bool,
    [PointForQCState] int
);

CREATE TABLE [XBQCBatchPointFinalResult] (
    [ChannelKey] text,
    [PointKey] text,
    [Name] text,
    [Result] text,
    [Unit] text
);

CREATE TABLE [XBQCBatchTest] (
    [ChannelKey] text,
    [PointKey] text,
    [Identifier] text,
    [TestTime] datetime,
    [Operater] text
);

CREATE TABLE [XBQCBatchTestResults] (
    [ChannelKey] text,
    [TestKey] text,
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

CREATE TABLE [XBQCBatchConditions] (
    [BatchKey] text,
    [ParamName] text,
    [LowValue] double,
    [HighValue] double,
    [Unit] text
);

CREATE TABLE [Version] (
    [DataBaseVersion] int,
    [ModifyDate] datetime,
    [SourceDB] text,
    [Comment] text
);
-- The version these tables stand for: the last step XpertUpdateDB knows for this file.
INSERT INTO [Version] VALUES (13485, datetime('now', 'localtime'), '', '');

CREATE INDEX [IX_LJQCBatchChannelMonthlyLimit_BatchKey] ON [LJQCBatchChannelMonthlyLimit] ([BatchKey]);
CREATE INDEX [IX_LJQCBatchChannelMonthlyLimit_ChannelKey] ON [LJQCBatchChannelMonthlyLimit] ([ChannelKey]);
CREATE INDEX [IX_LJQCBatchTestResults_Name] ON [LJQCBatchTestResults] ([Name]);
CREATE INDEX [IX_XBQCBatchConditions_BatchKey] ON [XBQCBatchConditions] ([BatchKey]);
CREATE INDEX [IX_XBQCBatchChannelRefLimit_BatchKey] ON [XBQCBatchChannelRefLimit] ([BatchKey]);
CREATE INDEX [IX_XBQCBatchChannelRefLimit_ChannelKey] ON [XBQCBatchChannelRefLimit] ([ChannelKey]);
CREATE INDEX [IX_XBQCBatchChannel_BatchKey] ON [XBQCBatchChannel] ([BatchKey]);
CREATE INDEX [IX_XBQCBatchPoint_ChannelKey] ON [XBQCBatchPoint] ([ChannelKey]);
CREATE INDEX [IX_XBQCBatchPointFinalResult_ChannelKey] ON [XBQCBatchPointFinalResult] ([ChannelKey]);
CREATE INDEX [IX_XBQCBatchPointFinalResult_PointKey] ON [XBQCBatchPointFinalResult] ([PointKey]);
CREATE INDEX [IX_XBQCBatchTest_ChannelKey] ON [XBQCBatchTest] ([ChannelKey]);
CREATE INDEX [IX_XBQCBatchTest_PointKey] ON [XBQCBatchTest] ([PointKey]);
CREATE INDEX [IX_XBQCBatchTestResults_ChannelKey] ON [XBQCBatchTestResults] ([ChannelKey]);
CREATE INDEX [IX_XBQCBatchTestResults_TestKey] ON [XBQCBatchTestResults] ([TestKey]);
