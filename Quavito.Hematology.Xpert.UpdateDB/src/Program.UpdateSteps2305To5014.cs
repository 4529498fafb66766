/*
 * Moves the database schema and data forward one version at a time. Each step runs its SQL through
 * DBOperation on the transaction the caller passes in, then hands its own version number to
 * AddUpdateVersion and returns that method's result. The steps must run in ascending order because
 * later ones depend on earlier ones: 4422 renames the table made in 3830, 4723 and 5014 alter the
 * renamed [Prompt], 4501 fills columns added in 4482, and 4907 rebuilds Test and rekeys
 * ReagentObject from 2575. The 2305 step also rewrites a Rule.xml document for every Specialist
 * row, so it needs the specialist data directory as well as the database.
 */
using Quavito.Hematology.Applications;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.DataBaseService;
using Quavito.Hematology.Xpert.UpdateDB;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Linq;

namespace Quavito.Hematology.Xpert.UpdateDB
{
    public static partial class Program
    {
        /// <summary>
        /// 版本2.3.0.5变更的数据库内容
        /// </summary>
        private static int UpdateToVersion2305(string specialistdatdir, DBOperation opt, DbTransaction trans)
        {
            // The local starts as this step's number and is passed to AddUpdateVersion; the value
            // that call returns replaces it and is what the caller receives, and the later steps
            // follow the same pattern.
            var version = 2305;
            // Reads every Specialist row inside the same transaction; the using block disposes the
            // DataTable after the loop, and an empty table skips straight to the version update.
            using (var dt = opt.Query("select * from Specialist", trans))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // The cast to string throws InvalidCastException if GraphFile holds DBNull.
                    // Path.Combine returns the second argument unchanged when it is already
                    // rooted, so an absolute GraphFile ignores specialistdatdir.
                    var graphPath = Path.Combine(specialistdatdir, (string)dr["GraphFile"]);
                    // The calls must run in this order: Begin with the graph path and "Rule.xml",
                    // UpgradeForceMicroCheckRerun on context.Doc, then End with the same context
                    // and path. With no try/finally, an exception in the middle skips End for that
                    // row and leaves the loop.
                    var context = UpgradeRuleContext.Begin(graphPath, "Rule.xml");
                    UpgradeForceMicroCheckRerun(context.Doc);
                    UpgradeRuleContext.End(context, graphPath);
                }
            }
            //更新数据库的版本
            version = AddUpdateVersion(opt, trans, version);
            return version;
        }

        /// <summary>
        /// 版本2.3.0.13
        /// </summary>
        private static int UpdateToVersion2313(DBOperation opt, DbTransaction trans)
        {
            var version = 2313;
            // Only rows whose RouteExit is 3 change, to 4. Once no 3s are left, a second run
            // matches nothing, so repeating this statement has no further effect.
            opt.ExecuteCommand("update HistoryGraph set RouteExit = 4 where RouteExit = 3",
                CommandType.Text, trans);
            //更新数据库的版本
            version = AddUpdateVersion(opt, trans, version);
            return version;
        }

        /// <summary>
        /// 版本2.4.1.1
        /// </summary>
        private static int UpdateToVersion2411(DBOperation opt, DbTransaction trans)
        {
            var version = 2411;

            //Test表添加新字段InstrumentSerialNo
            string cmd = "ALTER TABLE Test Add [InstrumentSerialNo] text";
            // In SQLite, ALTER TABLE ADD with no default leaves existing rows NULL, and running it
            // again fails because the column already exists.
            opt.ExecuteCommand(cmd, CommandType.Text, trans);
            // Replaces the NULLs with an empty string on every existing Test row so readers of
            // InstrumentSerialNo see text rather than NULL.
            cmd = "UPDATE [Test] SET [InstrumentSerialNo] = ''";
            opt.ExecuteCommand(cmd, CommandType.Text, trans);
            //更新数据库的版本
            version = AddUpdateVersion(opt, trans, version);
            return version;
        }

        /// <summary>
        /// 版本2.5.0.2
        /// </summary>
        private static int UpdateToVersion2502(DBOperation opt, DbTransaction trans)
        {
            var version = 2502;

            //Sample表添加新字段TestStateRB(整型,DEFAULT 0)
            string cmd = "ALTER TABLE Sample Add [TestStateRB] int DEFAULT 0";
            // DEFAULT 0 makes existing Sample rows read 0 for the new column, so no separate
            // UPDATE is needed here, unlike the 2411 step.
            opt.ExecuteCommand(cmd, CommandType.Text, trans);
            //Sample表添加新字段SmearState(整型,DEFAULT 0)
            cmd = "ALTER TABLE Sample Add [SmearState] int DEFAULT 0";
            opt.ExecuteCommand(cmd, CommandType.Text, trans);
            //更新数据库的版本
            version = AddUpdateVersion(opt, trans, version);
            return version;
        }

        /// <summary>
        /// 版本2.5.7.5
        /// </summary>
        private static int UpdateToVersion2575(DBOperation opt, DbTransaction trans)
        {
            var version = 2575;
            // TestKey links a reagent record to a test. The 4907 step later deletes or suffixes
            // these keys for Type 1 rows, so rows created here change shape then.
            string cmd = "CREATE TABLE [ReagentObject] ([TestKey] text, [Type] int, [ReagentType] int, [Batchno] text, [Validdate] datetime, [Opendate] datetime, [Invaliddate] datetime, [Operator] text, [Volumn] int, [Validdays] int);";
            opt.ExecuteCommand(cmd, CommandType.Text, trans);
            cmd = "CREATE INDEX [IX_ReagentObject_TestKey] ON [ReagentObject] ([TestKey]);";
            opt.ExecuteCommand(cmd, CommandType.Text, trans);
            //更新数据库的版本
            version = AddUpdateVersion(opt, trans, version);
            return version;
        }

        /// <summary>
        /// 版本2.6.1.1
        /// </summary>
        private static int UpdateToVersion2611(DBOperation opt, DbTransaction trans)
        {
            var version = 2611;

            //Sample表添加新字段MeasureError
            string cmd = "ALTER TABLE Sample Add [MeasureError] bool NOT NULL DEFAULT 0";
            // SQLite only accepts a NOT NULL column in ALTER TABLE ADD when it has a non-null
            // default; DEFAULT 0 meets that and fills existing rows with 0.
            opt.ExecuteCommand(cmd, CommandType.Text, trans);
            //更新数据库版本
            version = AddUpdateVersion(opt, trans, version);
            return version;
        }

        /// <summary>
        /// 设备授权：版本3.6.8.1
        /// </summary>
        private static int UpdateToVersion3681(DBOperation opt, DbTransaction trans)
        {
            var version = 3681;
            //创建Licence表
            string cmd = "CREATE TABLE [Licence] (Certificate text)";
            // Creates the table with a single text column and no rows; running the step again
            // fails because the CREATE has no IF NOT EXISTS.
            opt.ExecuteCommand(cmd, CommandType.Text, trans);
            //更新数据库版本
            version = AddUpdateVersion(opt, trans, version);
            return version;
        }

        /// <summary>
        /// 个性化数据库字段变更：版本5.2.0
        /// </summary>
        private static int UpdateToVersion3830(DBOperation opt, DbTransaction trans)
        {
            var version = 3830;
            // IF NOT EXISTS lets this statement pass when SamplePrompt is already there, but the
            // two ALTERs that follow are unguarded and fail if Reason or Suggest already exist.
            // The 4422 step renames this table to [Prompt].
            string cmd = "CREATE TABLE IF NOT EXISTS [SamplePrompt] ("
                + "[Identifier] TEXT NOT NULL,"
                + "[PromptType] INT DEFAULT 0,"
                + "[FlowLineIdentify] TEXT,"
                + "[SampleIdentify] TEXT NOT NULL,"
                + "[SampleID] TEXT,"
                + "[TubePos] TEXT,"
                + "[RackID] TEXT,"
                + "[CreateTime] DATETIME,"
                + "[QosItemString] TEXT,"
                + "[DevicePolicy] INT DEFAULT (-1),"
                + "[Dilute] BOOL DEFAULT 0,"
                + "[Mode] TEXT)";
            opt.ExecuteCommand(cmd, CommandType.Text, trans);
            //SamplePrompt表新增字段
            var commands = new[] { "ALTER TABLE [SamplePrompt] add [Reason] text default ''",
                        "ALTER TABLE [SamplePrompt] add [Suggest] text default ''",
                        };
            // Runs the ALTERs in array order; an exception from the first stops the second and
            // propagates to the caller with the transaction still open.
            commands.ToList().ForEach(command => opt.ExecuteCommand(command, CommandType.Text, trans));
            //更新数据库版本
            version = AddUpdateVersion(opt, trans, version);
            return version;
        }

        /// <summary>
        /// 修改部分数据库字段和格式：版本3.8.6.0,3.8.6.1,3.8.6.2,3.8.6.3
        /// </summary>
        private static int UpdateToVersion3860(DBOperation opt, DbTransaction trans)
        {
            var version = 3860;
            //Analyzer表中增加新的列代表机型
            string cmd = "ALTER TABLE Analyzer Add [InstrumentType] int DEFAULT 0";
            // Existing Analyzer rows get InstrumentType 0 from the default; only the rows matched
            // below are changed to 1.
            opt.ExecuteCommand(cmd, CommandType.Text, trans);
            //设置主机机型的初始值
            var param = DataAccess.CreateParameter("@InstrumentType", DbType.Int32, "1");
            var fields = new Dictionary<string, DbParameter>();
            fields.Add("InstrumentType", param);
            // Sets InstrumentType to 1 only where IVDType is 1 and LevelType is 2, using the
            // trailing @type and @Level parameters. For example, a row with IVDType 1 and
            // LevelType 1 keeps 0.
            opt.Update(fields, "IVDType = @type and LevelType = @Level", "Analyzer", trans,
                DataAccess.CreateParameter("@type", DbType.Int32, "1"),
                DataAccess.CreateParameter("@Level", DbType.Int32, "2"));

            // These helpers all run in the same transaction, and the Sample alteration must come
            // before the user-table update because its result decides whether that update runs.
            AddLisRequestsTableForV1(opt, trans);
            var sampleTableAltered = AlterSampleTableForV1(opt, trans);
            AlterRackOrderTableForV1(opt, trans);
            // UpdateUserTableForV1 runs only when AlterSampleTableForV1 returns true; when it
            // returns false, the user table is left as it is.
            if (sampleTableAltered)
            {
                UpdateUserTableForV1(opt, trans);
            }

            //更新数据库版本
            version = AddUpdateVersion(opt, trans, version);
            return version;
        }

        /// <summary>
        /// 重新计算: 版本4.1.8.0
        /// </summary>
        private static int UpdateToVersion4180(DBOperation opt, DbTransaction trans)
        {
            var version = 4180;
            //增加操作历史记录表[OperateHistory]
            string cmd = "CREATE TABLE [OperateHistory] ("
                + "[Identifier] TEXT NOT NULL UNIQUE,"
                + "[Type] int,"
                + "[Time] datetime"
                + ",[ModifyInvalidSampleID_OldSampleID] TEXT"
                + ",[ModifyInvalidSampleID_InstrumentSerialNo] TEXT"
                + ",[ModifyInvalidSampleID_AnalyzeTime] datetime"
                + ",[ModifyInvalidSampleID_NewSampleID] TEXT"
                + ",[ModifyInvalidSampleID_NewSerialNo] TEXT"
                + ")";
            // Identifier is UNIQUE, so each operation record needs a distinct key. The
            // ModifyInvalidSampleID_ columns carry one kind of operation's old and new sample
            // identity as flat columns.
            opt.ExecuteCommand(cmd, CommandType.Text, trans);
            // Indexes Time so lookups and ordering by operation time do not scan the whole table.
            string cmd_index = "CREATE INDEX [IX_OperateHistory_Time] ON [OperateHistory] ([Time])";
            opt.ExecuteCommand(cmd_index, CommandType.Text, trans);
            //更新数据库版本
            version = AddUpdateVersion(opt, trans, version);
            return version;
        }

        /// <summary>
        /// 版本4.2.3.9
        /// </summary>
        private static int UpdateToVersion4239(DBOperation opt, DbTransaction trans)
        {
            var version = 4239;

            //删除本月限值表
            string cmd = "Drop Table If Exists [LJQCBatchChannelMonthlyLimit]";
            // Dropping first discards every stored monthly limit row, and IF EXISTS lets this work
            // whether or not the table was there before; the table is then rebuilt empty.
            opt.ExecuteCommand(cmd, CommandType.Text, trans);
            //重新建立本月限值表
            cmd = "CREATE TABLE [LJQCBatchChannelMonthlyLimit] ([BatchKey] text NOT NULL,[ChannelKey] text NOT NULL,[Name] text,[Mean] double,[SD] double,[Unit] text);";
            // BatchKey and ChannelKey are NOT NULL, so every limit row must belong to a batch and
            // a channel; both get their own index just below.
            opt.ExecuteCommand(cmd, CommandType.Text, trans);
            cmd = "CREATE INDEX [IX_LJQCBatchChannelMonthlyLimit_BatchKey] On [LJQCBatchChannelMonthlyLimit] ([BatchKey])";
            opt.ExecuteCommand(cmd, CommandType.Text, trans);
            cmd = "CREATE INDEX [IX_LJQCBatchChannelMonthlyLimit_ChannelKey] On [LJQCBatchChannelMonthlyLimit] ([ChannelKey])";
            opt.ExecuteCommand(cmd, CommandType.Text, trans);
            //更新数据库版本
            version = AddUpdateVersion(opt, trans, version);
            return version;
        }

        /// <summary>
        /// 版本4.2.6.2
        /// </summary>
        private static int UpdateToVersion4262(DBOperation opt, DbTransaction trans)
        {
            var version = 4262;
            // The CREATE TABLE entries come before the CREATE INDEX entries because each index
            // needs its table to exist. Reordering the array so an index comes first would make
            // that statement fail.
            var commands = new[] {
                "CREATE TABLE [XBQCBatch] ([Identifier] text NOT NULL UNIQUE, [Revision] text, [BatchNo] int, [InstrumentSerialNo] text, [InputPerson] text, [State] int, [SamplesPerPoint] int)",
                "CREATE TABLE [XBQCBatchChannel] ([BatchKey] text NOT NULL,[Identifier] text NOT NULL UNIQUE,[Type] int,[State] int)",
                "CREATE TABLE [XBQCBatchChannelRefLimit] ([BatchKey] text NOT NULL, [ChannelKey] text, [ParamName] text, [RefValue] double, [LimitValue] double, [Unit] text, [RefStatus] int, [LimitStatus] int)",
                "CREATE TABLE [XBQCBatchPoint] ([ChannelKey] text NOT NULL,[Identifier] text NOT NULL UNIQUE,[Revision] text,[State] int,[Time] timestamp,[IsNewBottle] bool NOT NULL DEFAULT 0)",
                "CREATE TABLE [XBQCBatchPointFinalResult] ([ChannelKey] text NOT NULL,[PointKey] text NOT NULL,[Name] text,[Result] text,[Unit] text)",
                "CREATE TABLE [XBQCBatchTest] ([ChannelKey] text NOT NULL, [PointKey] text NOT NULL, [Identifier] text NOT NULL UNIQUE, [TestTime] timestamp, [Operater] text)",
                "CREATE TABLE [XBQCBatchTestResults] ([ChannelKey] text NOT NULL,[TestKey] text NOT NULL,[Name] text,[FullName] text,[Result] text,[OrgResult] text,[Unit] text,[Flag] int,[OrgFlag] int,[High] float,[Low] float,[Comment] text,[Status] int)",
                "CREATE TABLE [XBQCBatchConditions] ([BatchKey] text NOT NULL,[ParamName] text,[LowValue] float,[HighValue] float,[Unit] text)",
                "CREATE INDEX [IX_XBQCBatchConditions_BatchKey] On [XBQCBatchConditions] ([BatchKey])",
                "CREATE INDEX [IX_XBQCBatchChannelRefLimit_BatchKey] On [XBQCBatchChannelRefLimit] ([BatchKey])",
                "CREATE INDEX [IX_XBQCBatchChannelRefLimit_ChannelKey] On [XBQCBatchChannelRefLimit] ([ChannelKey])",
                "CREATE INDEX [IX_XBQCBatchChannel_BatchKey] On [XBQCBatchChannel] ([BatchKey])",
                "CREATE INDEX [IX_XBQCBatchPoint_ChannelKey] On [XBQCBatchPoint] ([ChannelKey])",
                "CREATE INDEX [IX_XBQCBatchPointFinalResult_ChannelKey] On [XBQCBatchPointFinalResult] ([ChannelKey])",
                "CREATE INDEX [IX_XBQCBatchPointFinalResult_PointKey] On [XBQCBatchPointFinalResult] ([PointKey])",
                "CREATE INDEX [IX_XBQCBatchTest_ChannelKey] On [XBQCBatchTest] ([ChannelKey])",
                "CREATE INDEX [IX_XBQCBatchTest_PointKey] On [XBQCBatchTest] ([PointKey])",
                "CREATE INDEX [IX_XBQCBatchTestResults_ChannelKey] On [XBQCBatchTestResults] ([ChannelKey])",
                "CREATE INDEX [IX_XBQCBatchTestResults_TestKey] On [XBQCBatchTestResults] ([TestKey])",
            };
            // Executes the array in order; the first failure stops the rest and propagates, and
            // nothing here skips tables that already exist.
            commands.ToList().ForEach(cmd => opt.ExecuteCommand(cmd, CommandType.Text, trans));
            //更新数据库版本
            version = AddUpdateVersion(opt, trans, version);
            return version;
        }

        /// <summary>
        /// 版本4.4.2.2
        /// </summary>
        private static int UpdateToVersion4422(DBOperation opt, DbTransaction trans)
        {
            int version = 4422;

            //重命名SamplePrompt表名
            string cmd = "ALTER TABLE [SamplePrompt] RENAME TO [Prompt]";
            // Later steps (4723, 5014) alter [Prompt], so they only work after this rename has
            // run.
            opt.ExecuteCommand(cmd, CommandType.Text, trans);

            cmd = "CREATE TABLE [HCP] ([Identifier] text UNIQUE)";
            // Identifier is UNIQUE, so the single fixed row inserted next cannot be inserted
            // twice.
            opt.ExecuteCommand(cmd, CommandType.Text, trans);

            cmd = "Insert  Into [HCP] ([Identifier]) Values(\"6C0FF4B2-7E04-4132-BD12-8F88E57A1BB6\")";
            // Inserts exactly one row holding a fixed identifier; running this again violates the
            // UNIQUE constraint and throws.
            opt.ExecuteCommand(cmd, CommandType.Text, trans);

            //更新数据库版本
            version = AddUpdateVersion(opt, trans, version);
            return version;
        }

        /// <summary>
        /// 版本4.4.8.2
        /// </summary>
        private static int UpdateToVersion4482(DBOperation opt, DbTransaction trans)
        {
            int version = 4482;

            //增加新表HCPRequests(用于皮质醇测试)
            string cmd = "CREATE TABLE [HCPRequests]("
                + "[Identifier] text,"
                + "[HCPKey] text,"
                + "[ResultMajorIdentifier] text,"
                + "[ResultMinorIdentifier] text,"
                + "[QcType] int,"
                + "[CountChannel] int);";
            opt.ExecuteCommand(cmd, CommandType.Text, trans);
            //表中新增参考值和参考值的阴阳符号
            List<String> commands = new List<string> { "ALTER TABLE ParamObject Add [RefResult] text",
                        "ALTER TABLE ParamObject Add [RefFlag] int",
                        "ALTER TABLE LJQCBatchTestResults Add [RefResult] text",
                        "ALTER TABLE LJQCBatchTestResults Add [RefFlag] int",
                        "ALTER TABLE XBQCBatchTestResults Add [RefResult] text",
                        "ALTER TABLE XBQCBatchTestResults Add [RefFlag] int",
                        };
            commands.ForEach(command => opt.ExecuteCommand(command, CommandType.Text, trans));

            //更新数据库版本
            version = AddUpdateVersion(opt, trans, version);
            return version;
        }

        /// <summary>
        /// 版本4.5.0.1
        /// </summary>
        private static int UpdateToVersion4501(DBOperation opt, DbTransaction trans)
        {
            int version = 4501;

            // Neither UPDATE has a WHERE clause, so every row in both QC result tables is set to
            // '0.0' and 0, including any row that already holds a value.
            List<String> commands = new List<string> { 
                        "update LJQCBatchTestResults set RefResult = '0.0', RefFlag = 0",
                        "update XBQCBatchTestResults set RefResult = '0.0', RefFlag = 0",
                        };
            commands.ForEach(cmd => opt.ExecuteCommand(cmd, CommandType.Text, trans));

            //更新数据库版本
            version = AddUpdateVersion(opt, trans, version);
            return version;
        }

        /// <summary>
        /// 版本4.5.1.4
        /// </summary>
        private static int UpdateToVersion4514(DBOperation opt, DbTransaction trans)
        {
            int version = 4514;

            // The NOT NULL DEFAULT 0 already gives existing rows 0, so the UPDATE that follows
            // writes the same value again rather than changing data.
            opt.ExecuteCommand("ALTER TABLE [HCP] Add [State] bool NOT NULL DEFAULT 0", CommandType.Text, trans);
            opt.ExecuteCommand("update [HCP] set State = 0", CommandType.Text, trans);

            //更新数据库版本
            version = AddUpdateVersion(opt, trans, version);
            return version;
        }

        /// <summary>
        /// 版本4.5.4.4
        /// </summary>
        private static int UpdateToVersion4544(DBOperation opt, DbTransaction trans)
        {
            int version = 4544;

            // Each of the five columns is NOT NULL with a default, which SQLite requires for ALTER
            // TABLE ADD. Mode defaults to an empty string and Policy to -1 instead of 0.
            string cmd = "ALTER TABLE [Sample] Add [SuggestedReexamInfo_NeedManualCheckSample] bool NOT NULL DEFAULT 0";
            opt.ExecuteCommand(cmd, CommandType.Text, trans);

            cmd = "ALTER TABLE [Sample] Add [SuggestedReexamInfo_NeedCheckIvd] bool NOT NULL DEFAULT 0";
            opt.ExecuteCommand(cmd, CommandType.Text, trans);

            cmd = "ALTER TABLE [Sample] Add [SuggestedReexamInfo_Mode] text NOT NULL DEFAULT ''";
            opt.ExecuteCommand(cmd, CommandType.Text, trans);

            cmd = "ALTER TABLE [Sample] Add [SuggestedReexamInfo_Policy] int NOT NULL DEFAULT -1";
            opt.ExecuteCommand(cmd, CommandType.Text, trans);

            cmd = "ALTER TABLE [Sample] Add [SuggestedReexamInfo_Dilute] bool NOT NULL DEFAULT 0";
            opt.ExecuteCommand(cmd, CommandType.Text, trans);

            // Writes the same values as the defaults into every Sample row, for example Policy -1
            // and Mode ''. Any of these columns already holding other data would be overwritten.
            cmd = "UPDATE [Sample] SET [SuggestedReexamInfo_NeedManualCheckSample] = 0, [SuggestedReexamInfo_NeedCheckIvd] = 0, [SuggestedReexamInfo_Mode] = '', [SuggestedReexamInfo_Policy] = -1, [SuggestedReexamInfo_Dilute] = 0";
            opt.ExecuteCommand(cmd, CommandType.Text, trans);

            //更新数据库版本
            version = AddUpdateVersion(opt, trans, version);
            return version;
        }

        /// <summary>
        /// 自动审核推荐迁移到MCU：版本4.5.8.9
        /// </summary>
        private static int UpdateToVersion4589(DBOperation opt, DbTransaction trans)
        {
            // Unlike earlier steps, the version is a const and the result of AddUpdateVersion is
            // returned directly without reassigning a local.
            const int version = 4589;
            //在Sample表中新增字段AuditState
            string cmd = "ALTER TABLE [Sample] Add [AuditState] int DEFAULT 0";
            // AuditState defaults to 0, so every existing sample starts in state 0 after the
            // upgrade.
            opt.ExecuteCommand(cmd, CommandType.Text, trans);
            //新建表WorkDayHistory
            cmd = "CREATE TABLE IF NOT EXISTS [WorkDayHistory] ("
                + "[Identifier]  text UNIQUE NOT NULL,"
                + "[EditAutoAuditRuleCount] int DEFAULT 0,"
                + "[Date] datetime,"
                + "[SampleCount] int DEFAULT 0,"
                + "[SmearSampleCount] int DEFAULT 0,"
                + "[AutoAuditSampleCount] int DEFAULT 0,"
                + "[ManualAuditSampleCount] int DEFAULT 0,"
                + "[ReexamSampleCount] int DEFAULT 0,"
                + "[ReviseSampleCount] int DEFAULT 0)";
            opt.ExecuteCommand(cmd, CommandType.Text, trans);
            //更新数据库版本
            return AddUpdateVersion(opt, trans, version);
        }

        /// <summary>
        /// 数据库变更: 版本5.1.8.20
        /// </summary>
        private static int UpdateToVersion4720(DBOperation opt, DbTransaction trans)
        {
            const int version = 4720;
            string cmd = "ALTER TABLE [Lis] Add [SerialNoUsage] int DEFAULT 0";
            // These three Lis columns only have meaning together, and the UPDATE at the end writes
            // all three at once.
            opt.ExecuteCommand(cmd, CommandType.Text, trans);
            //为条码使用节点时间新增字段
            cmd = "ALTER TABLE [Lis] Add [SerialNoUsageCheckPointStartTime] datetime DEFAULT '0001-01-01 00:00:00'";
            // The default is a fixed datetime text literal, and the UPDATE below writes the same
            // literal explicitly into existing rows.
            opt.ExecuteCommand(cmd, CommandType.Text, trans);
            //为条码节点使用比例新增字段
            cmd = "ALTER TABLE [Lis] Add [SerialNoUsageCheckPointUsage] int DEFAULT 0";
            opt.ExecuteCommand(cmd, CommandType.Text, trans);
            //初始化数据
            cmd = "UPDATE [Lis] SET [SerialNoUsage] = 0, [SerialNoUsageCheckPointStartTime] = '0001-01-01 00:00:00', [SerialNoUsageCheckPointUsage] = 0";
            // Sets all three new columns on every Lis row with no WHERE clause, so existing rows
            // end up with the same values the defaults would give.
            opt.ExecuteCommand(cmd, CommandType.Text, trans);
            //更新数据库版本
            return AddUpdateVersion(opt, trans, version);
        }

        /// <summary>
        /// 个性化数据库字段变更：5.2.3
        /// </summary>
        private static int UpdateToVersion4723(DBOperation opt, DbTransaction trans)
        {
            const int version = 4723;
            //在提示信息表中新增条码字段
            string cmd = "ALTER TABLE [Prompt] Add [SerialNo] text";
            // [Prompt] exists only after the 4422 rename; on a database that skipped that step,
            // this ALTER fails.
            opt.ExecuteCommand(cmd, CommandType.Text, trans);
            cmd = "UPDATE [Prompt] SET [SerialNo] = ''";
            // Fills the new column with an empty string so existing prompts read '' instead of
            // NULL.
            opt.ExecuteCommand(cmd, CommandType.Text, trans);
            //更新数据库版本
            return AddUpdateVersion(opt, trans, version);
        }

        /// <summary>
        /// 版本4.8.7.0
        /// </summary>
        private static int UpdateToVersion4870(DBOperation opt, DbTransaction trans)
        {
            const int version = 4870;
            string cmd = "Drop Index  If Exists [IX_Sample_TimeId]";
            // Each drop uses IF EXISTS, so the step runs whether or not a given index exists.
            // IX_Sample_PatientID is dropped and then recreated, which leaves its definition as
            // the one below.
            opt.ExecuteCommand(cmd, CommandType.Text, trans);
            cmd = "Drop Index  If Exists [IX_Sample_TimeSer]";
            opt.ExecuteCommand(cmd, CommandType.Text, trans);
            cmd = "Drop Index  If Exists [IX_Sample_SampleDateState]";
            opt.ExecuteCommand(cmd, CommandType.Text, trans);
            cmd = "Drop Index  If Exists [IX_Sample_DateIdItem]";
            opt.ExecuteCommand(cmd, CommandType.Text, trans);
            cmd = "Drop Index  If Exists [IX_Sample_PatientID]";
            opt.ExecuteCommand(cmd, CommandType.Text, trans);
            cmd = "CREATE INDEX [IX_Sample_PatientID] On [Sample] ([PatientID])";
            opt.ExecuteCommand(cmd, CommandType.Text, trans);
            // The composite index on (CreateTime, SampleID) can also serve queries that filter on
            // CreateTime alone, because CreateTime is its leftmost column.
            cmd = "CREATE INDEX [IX_Sample_CreateTimeId] On [Sample] ([CreateTime] ,[SampleID])";
            opt.ExecuteCommand(cmd, CommandType.Text, trans);
            //更新数据库版本
            return AddUpdateVersion(opt, trans, version);
        }

        /// <summary>
        /// 版本5.1.8.97
        /// </summary>
        private static int UpdateToVersion4897(DBOperation opt, DbTransaction trans)
        {
            const int version = 4897;
            string cmd = "ALTER TABLE [Sample] ADD [ResolvedState] int NOT NULL DEFAULT 0";
            // Rows added after this step get 0 from the default, while the UPDATE below marks
            // every row that existed at upgrade time as 1. A sample present now reads 1, and a
            // sample created later reads 0.
            opt.ExecuteCommand(cmd, CommandType.Text, trans);
            cmd = "UPDATE [Sample] SET [ResolvedState] = 1";
            opt.ExecuteCommand(cmd, CommandType.Text, trans);
            //更新数据库版本
            return AddUpdateVersion(opt, trans, version);
        }

        /// <summary>
        /// 版本5.1.9.7
        /// </summary>
        private static int UpdateToVersion4907(DBOperation opt, DbTransaction trans)
        {
            const int version = 4907;
            // Builds the replacement Test layout in a new table so the old Test stays readable
            // while rows are copied and related tables are rekeyed.
            string cmd = "CREATE TABLE Test1("
                + "[SampleKey] text,"
                + "[Identifier] text,"
                + "[ResultType] int,"
                + "[AnalyseTime] datetime,"
                + "[InstrumentType] int,"
                + "[InstrumentName] text,"
                + "[InstrumentSerialNo] text,"
                + "[ParaVersion] int,"
                + "[Tester] text,"
                + "[BloodMode] int,"
                + "[SampleMode] int,"
                + "[AnalyseMode] text,"
                + "[RackID] int,"
                + "[TubeID] int,"
                + "[RackCode] text,"
                + "[RackIdentifier] text,"
                + "[QflagsAlarms] binary,"
                + "[Alarms] binary,"
                + "[SmearResult] int NOT NULL DEFAULT 0,"
                + "[CRPCountChannel] int DEFAULT 0,"
                + "[TestType] int)";
            // The SmearResult and CRPCountChannel defaults matter because each insert below only
            // fills its own columns; the others fall back to 0.
            opt.ExecuteCommand(cmd, CommandType.Text, trans);//建新表
            //填充流程信息
            cmd = "insert into Test1 (samplekey,Identifier,ResultType,AnalyseTime,InstrumentType,InstrumentName,InstrumentSerialNo,ParaVersion,Tester,BloodMode,SampleMode,AnalyseMode,RackID,TubeID,RackCode,RackIdentifier,QflagsAlarms,Alarms,TestType) "
                + "select samplekey,Identifier,ResultType,AnalyseTime,InstrumentType,InstrumentName,InstrumentSerialNo,ParaVersion,Tester,BloodMode,SampleMode,AnalyseMode,RackID,TubeID,RackCode,RackIdentifier,QflagsAlarms,GetBloodRoutineAlarmFun(Alarms),1 from test "
                + "where length(AnalyseMode)>0 or AnalyseTime is not null";//WBC流程
            opt.ExecuteCommand(cmd, CommandType.Text, trans);
            // Only rows with ResultType 1 get a CRP row, with TestType 2 and the Identifier
            // suffixed 'crp'. A test "A" with CrpAnalyseTime set produces both "A" and "Acrp".
            cmd = "insert into Test1 (samplekey,Identifier,ResultType,AnalyseTime,InstrumentName,InstrumentSerialNo,Tester,AnalyseMode,RackID,TubeID,RackCode,RackIdentifier,Alarms,CRPCountChannel,TestType) "
                + "select samplekey,Identifier||'crp',ResultType,CrpAnalyseTime,CrpInstrumentName,CrpInstrumentSerialNo,CrpTester,CrpAnalyseMode,CrpRackID,CrpTubeID,CrpRackCode,CrpRackIdentifier,GetCrpAlarmFun(Alarms),CRPCountChannel,2 from test "
                + "where ResultType=1 and (length(CrpAnalyseMode)>0 or CrpAnalyseTime is not null)";//C反应蛋白流程
            opt.ExecuteCommand(cmd, CommandType.Text, trans);
            // Same pattern for smear: the Identifier is suffixed 'smear' and TestType is 3. The
            // suffixes keep the up to three rows of one test distinct under the unique index
            // created later.
            cmd = "insert into Test1 (samplekey,Identifier,ResultType,AnalyseTime,InstrumentName,InstrumentSerialNo,Tester,AnalyseMode,RackID,TubeID,RackCode,RackIdentifier,SmearResult,TestType) "
                + "select samplekey,Identifier||'smear',ResultType,SmearAnalyseTime,SmearInstrumentName,SmearInstrumentSerialNo,SmearTester,SmearAnalyseMode,SmearRackID,SmearTubeID,SmearRackCode,SmearRackIdentifier,SmearResult,3 from test "
                + "where ResultType=1 and (length(SmearAnalyseMode)>0 or SmearAnalyseTime is not null)";//涂片流程
            opt.ExecuteCommand(cmd, CommandType.Text, trans);
            //修正参数表
            cmd = "delete from Paramobject where TestKey in (select t.[Identifier] from Test as t where t.[ResultType] <> 1 and (length(CrpAnalyseMode)>0 or CrpAnalyseTime is not null)) and Name like '%Crp'";
            opt.ExecuteCommand(cmd, CommandType.Text, trans);
            // Appends 'crp' to the TestKey of every remaining parameter whose Name ends with Crp,
            // so it matches the 'crp' identifiers inserted above. SQLite LIKE ignores ASCII case
            // by default.
            cmd = "update Paramobject set TestKey=TestKey||'crp' where Name like '%Crp'";
            opt.ExecuteCommand(cmd, CommandType.Text, trans);
            //修正质控回顾 Type 1=CRP
            cmd = "delete from LJQCRetrospect where TestKey in (select t.[Identifier] from Test as t where t.[ResultType] <> 1 and (length(CrpAnalyseMode)>0 or CrpAnalyseTime is not null)) and Type=1";
            // Applies the same delete-then-suffix rule to QC retrospect rows whose Type is 1.
            opt.ExecuteCommand(cmd, CommandType.Text, trans);
            cmd = "update LJQCRetrospect set TestKey=TestKey||'crp' where Type=1";
            opt.ExecuteCommand(cmd, CommandType.Text, trans);
            //修正试剂对象 Type 1=CRP
            cmd = "delete from ReagentObject where TestKey in (select t.[Identifier] from Test as t where t.[ResultType] <> 1 and (length(CrpAnalyseMode)>0 or CrpAnalyseTime is not null)) and Type=1";
            // Applies the same rule to reagent records of Type 1, the table created in the 2575
            // step.
            opt.ExecuteCommand(cmd, CommandType.Text, trans);
            cmd = "update ReagentObject set TestKey=TestKey||'crp' where Type=1";
            opt.ExecuteCommand(cmd, CommandType.Text, trans);
            //替换Test表
            cmd = "Drop Table Test";
            // Dropping the old Test must come after all the statements above, because they read
            // the old Test's Crp columns in their subqueries.
            opt.ExecuteCommand(cmd, CommandType.Text, trans);
            cmd = "alter table Test1 rename to Test";
            opt.ExecuteCommand(cmd, CommandType.Text, trans);
            //修正索引结构
            cmd = "Drop Index If Exists [IX_Test_Identifier];"
                + "CREATE UNIQUE INDEX [IX_Test_Identifier] On [Test] ([Identifier] );"
                + "Drop Index If Exists [IX_Test_SampleKey];"
                + "CREATE INDEX [IX_Test_SampleKey] On [Test] ([SampleKey] );";
            opt.ExecuteCommand(cmd, CommandType.Text, trans);
            //变更LiS请求表
            cmd = "Drop Table If Exists [LisRequests];"
                + "CREATE TABLE [LisRequests]("
                + "[LisKey] text,"
                + "[Identifier] text,"
                + "[RequestTime] datetime,"
                + "[Type] int,"
                + "[ResultMajorIdentifier] text,"
                + "[ResultMinorIdentifier] text,"
                + "[IsDirectTransmit] bool,"
                + "[QcType] int, "
                + "[CountChannel] int, "
                + "[IsValidated] bool);";
            opt.ExecuteCommand(cmd, CommandType.Text, trans);
            // IF EXISTS lets this statement run whether or not the index survived the drop of its
            // table.
            cmd = "Drop Index If Exists [IX_LisRequests_LisKey];"
                + "CREATE INDEX [IX_LisRequests_LisKey] ON [LisRequests] ([LisKey])";
            opt.ExecuteCommand(cmd, CommandType.Text, trans);
            //更新数据库版本
            return AddUpdateVersion(opt, trans, version);
        }

        /// <summary>
        /// 版本5.2.2.10
        /// </summary>
        private static int UpdateToVersion5014(DBOperation opt, DbTransaction trans)
        {
            const int version = 5014;
            //在提示信息表中新增管位字段
            string cmd = "ALTER TABLE [Prompt] ADD [TubePosition_RackID] int";
            // RackID and TubeID have no default and are left NULL on existing prompts; only the
            // two text columns are initialised.
            opt.ExecuteCommand(cmd, CommandType.Text, trans);
            cmd = "ALTER TABLE [Prompt] ADD [TubePosition_TubeID] int";
            opt.ExecuteCommand(cmd, CommandType.Text, trans);
            cmd = "ALTER TABLE [Prompt] ADD [TubePosition_RackCode] text Default ''";
            opt.ExecuteCommand(cmd, CommandType.Text, trans);
            cmd = "ALTER TABLE [Prompt] ADD [TubePosition_RackIdentifier] text Default ''";
            opt.ExecuteCommand(cmd, CommandType.Text, trans);
            // Writes '' into the two text columns for existing rows, matching their declared
            // default so reads see the same value for old and new prompts.
            cmd = "UPDATE [Prompt] SET [TubePosition_RackCode] = '', [TubePosition_RackIdentifier] = ''";
            opt.ExecuteCommand(cmd, CommandType.Text, trans);
            //更新数据库版本
            return AddUpdateVersion(opt, trans, version);
        }
    }
}
