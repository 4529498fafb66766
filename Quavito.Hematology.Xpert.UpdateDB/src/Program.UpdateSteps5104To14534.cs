using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;

using Quavito.Hematology.ConfigService;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.DataBaseService;

namespace Quavito.Hematology.Xpert.UpdateDB
{
    public static partial class Program
    {
        #region Update 5.1.0.4

        /// <summary>
        /// Rebuilds Analyzer so that InstrumentType is computed from the old IVDType and
        /// InstrumentType pair. The new table has no IVDType column, so that column and any other
        /// column not listed in Analyzer1 is gone once the step finishes.
        /// </summary>
        private static int UpdateToVersion5104(DBOperation opt, DbTransaction trans)
        {
            int toVersionNum = 5104;

            // The four statements must run in this order: create the copy, fill it, drop the
            // original, then rename. Dropping earlier would lose the rows, and renaming earlier
            // would fail because the name Analyzer is still taken.
            string sql = "CREATE TABLE Analyzer1(" +
                                "[Identifier] text," +
                                "[ParentKey] text," +
                                "[LevelType] int," +
                                "[Name] text," +
                                "[OrderNumber] int," +
                                "[IP] text," +
                                "[SerialNo] text," +
                                "[Port] int DEFAULT 0," +
                                "[Channel] int DEFAULT 0," +
                                "[InstrumentType] int DEFAULT 0)";
            opt.ExecuteCommand(sql, CommandType.Text, trans);

            // GetInstrumentFun is called once per Analyzer row inside SQLite, so it must be
            // available on the connection when this statement runs; the other nine columns are
            // copied unchanged.
            sql = "insert into Analyzer1" +
                        "(Identifier,ParentKey,LevelType,Name,OrderNumber,IP,SerialNo,Port,Channel,InstrumentType) select " +
                        "Identifier,ParentKey,LevelType,Name,OrderNumber,IP,SerialNo,Port,Channel,GetInstrumentFun(IVDType,InstrumentType) from Analyzer";
            opt.ExecuteCommand(sql, CommandType.Text, trans);

            sql = "Drop Table Analyzer";
            opt.ExecuteCommand(sql, CommandType.Text, trans);

            sql = "alter table Analyzer1 rename to Analyzer";
            opt.ExecuteCommand(sql, CommandType.Text, trans);

            // The version recorded is the number AddUpdateVersion returns, and that number, not
            // the literal, is what the method returns.
            toVersionNum = AddUpdateVersion(opt, trans, toVersionNum);

            return toVersionNum;
        }

        #endregion
        
        #region Update 5.1.5.0

        /// <summary>
        /// Has no WHERE clause, so every Test row has its QflagsAlarms value passed through
        /// GetQflagsAlarmsFun, including rows where the value is NULL.
        /// </summary>
        private static int UpdateToVersion5150(DBOperation opt, DbTransaction trans)
        {
            int toVersionNum = 5150;

            // update Test table
            string sql = "update Test set QflagsAlarms=GetQflagsAlarmsFun(QflagsAlarms)";
            opt.ExecuteCommand(sql, CommandType.Text, trans);

            toVersionNum = AddUpdateVersion(opt, trans, toVersionNum);

            return toVersionNum;
        }

        #endregion

        #region Update 5.2.2.8

        /// <summary>
        /// Replaces the single-row Specialist table with a four-row table keyed by Identifier and
        /// Usage, and moves the old rule data and auditor setting to their new places. File and
        /// config writes here are not part of trans, so a rollback of the database changes leaves
        /// them in place.
        /// </summary>
        private static int UpdateToVersion5228(
            string specialistDirectory,
            DBOperation opt,
            DbTransaction trans)
        {
            int toVersionNum = 5228;

            // Only the first row is read, and the step expects at least one: Rows[0] throws on an
            // empty table. Its GraphVersion, Identifier and AuditerInternal are cast directly, so
            // a DBNull in any of them throws InvalidCastException.
            DataTable dt = opt.Query("SELECT * FROM Specialist", trans);
            DataRow oldr = dt.Rows[0];

            // sql first holds the temporary table name, which is spliced into both the CREATE and
            // INSERT texts, and is reused later for the RENAME statement.
            string sql = "SpecialistTemp";

            opt.ExecuteCommand(
            "CREATE TABLE " + sql + "(" +
                "[Identifier] text, [Usage] int, " +
                "[GraphVersion] int, " +
                "[GraphFile] text, [PromptGraphFile] text)",
                CommandType.Text, trans);

            // One parameterized INSERT is reused for all four rows. Usage runs 1 to 4, and each
            // row names either a GraphFile or a PromptGraphFile, with the other left as an empty
            // string.
            var addCommand =
                "Insert Into [" + sql +
                "] ([Identifier], [Usage], [GraphVersion], [GraphFile], [PromptGraphFile]) " +
                "Values(@Identifier, @Usage, @GraphVersion, @GraphFile, @PromptGraphFile)";

            opt.ExecuteCommand(addCommand, CommandType.Text, trans,
                DataAccess.CreateParameter("@Identifier", DbType.String, "Prompt"),
                DataAccess.CreateParameter("@Usage", DbType.Int32, 1),
                DataAccess.CreateParameter("@GraphVersion", DbType.Int32, 1),
                DataAccess.CreateParameter("@GraphFile", DbType.String, string.Empty),
                DataAccess.CreateParameter("@PromptGraphFile", DbType.String, "PromptRule.rule"));

            opt.ExecuteCommand(addCommand, CommandType.Text, trans,
                DataAccess.CreateParameter("@Identifier", DbType.String, "DemoAutoAudit"),
                DataAccess.CreateParameter("@Usage", DbType.Int32, 2),
                DataAccess.CreateParameter("@GraphVersion", DbType.Int32, 1),
                DataAccess.CreateParameter("@GraphFile", DbType.String, "DemoRule.rule"),
                DataAccess.CreateParameter("@PromptGraphFile", DbType.String, string.Empty));

            // This is the only row that keeps the old table's GraphVersion; the other three start
            // at 1.
            opt.ExecuteCommand(addCommand, CommandType.Text, trans,
                DataAccess.CreateParameter("@Identifier", DbType.String, "BC6800SerialsAutoAudit"),
                DataAccess.CreateParameter("@Usage", DbType.Int32, 3),
                DataAccess.CreateParameter("@GraphVersion", DbType.Int32, (int)oldr["GraphVersion"]),
                DataAccess.CreateParameter("@GraphFile", DbType.String, "Rule.rule"),
                DataAccess.CreateParameter("@PromptGraphFile", DbType.String, string.Empty));

            opt.ExecuteCommand(addCommand, CommandType.Text, trans,
                DataAccess.CreateParameter("@Identifier", DbType.String, "BC6000SerialsAutoAudit"),
                DataAccess.CreateParameter("@Usage", DbType.Int32, 4),
                DataAccess.CreateParameter("@GraphVersion", DbType.Int32, 1),
                DataAccess.CreateParameter("@GraphFile", DbType.String, "6000Rule.rule"),
                DataAccess.CreateParameter("@PromptGraphFile", DbType.String, string.Empty));

            // Copies the default rule files to the names given by the DemoAutoAudit and
            // BC6000SerialsAutoAudit rows inserted above, so each row's GraphFile has a file
            // behind it.
            OverWriteFile(
                DefaultDemoRulePath,
                Path.Combine(specialistDirectory, "DemoRule.rule"));
            OverWriteFile(
                Default6000RulePath,
                Path.Combine(specialistDirectory, "6000Rule.rule"));

            // The old rule data sits under a path named after the old row's Identifier and is
            // moved to a path named after the new BC6800SerialsAutoAudit identifier.
            var oldRulePath = Path.Combine(
                specialistDirectory,
                (string)oldr["Identifier"]);
            MoveFile(
                oldRulePath,
                Path.Combine(specialistDirectory, "BC6800SerialsAutoAudit"));

            // The auditor name comes from the old table, and UseReexamRulesOnly gets the Rule.rule
            // path plus the name Rule.xml. The config is saved through UpdateConfig(false) before
            // the old table is dropped.
            var cfg = ConfigProvider.New<AutoAuditConfig>();
            cfg.Auditor = (string)oldr["AuditerInternal"];
            cfg.UseReexamRulesOnly = UseReexamRulesOnly(
                Path.Combine(specialistDirectory, "Rule.rule"),
                "Rule.xml");
            cfg.UpdateConfig(false);

            // The drop happens only after oldr has been read and all file work is done. The rename
            // then gives the new rows the Specialist name.
            opt.ExecuteCommand("DROP TABLE [Specialist]", CommandType.Text, trans);

            sql = "ALTER TABLE " + sql + " RENAME TO Specialist";
            opt.ExecuteCommand(sql, CommandType.Text, trans);

            // Every HistoryGraph row, with no filter, is pointed at BC6800SerialsAutoAudit, the
            // row that carries over the old GraphVersion.
            sql = "Update HistoryGraph SET ExpertId = @SpecialistId";
            opt.ExecuteCommand(
                sql, CommandType.Text, trans,
                DataAccess.CreateParameter("@SpecialistId", DbType.String, "BC6800SerialsAutoAudit"));

            toVersionNum = AddUpdateVersion(opt, trans, toVersionNum);

            return toVersionNum;
        }

        #endregion

        #region Update 5.2.5.5

        /// <summary>
        /// Re-points flow-line references from each Analyzer row's Identifier to its ParentKey. For
        /// example, a row with Identifier A and ParentKey P turns RackOrder and TubeOrder
        /// FlowLineKey A, and Prompt FlowLineIdentify A, into P.
        /// </summary>
        private static int UpdateToVersion5255(DBOperation opt, DbTransaction trans)
        {
            int toVersionNum = 5255;
            DataTable analyzerTable = opt.Query(@"select * from Analyzer ", trans);
            // When the query returns null or no rows, nothing is rewritten, but the version is
            // still recorded below.
            if (analyzerTable != null && analyzerTable.Rows != null && analyzerTable.Rows.Count > 0)
            {
                // Maps Identifier to ParentKey. A NULL value is read as an empty string, and rows
                // with an empty identifier or parent key are skipped. A repeated identifier keeps
                // the parent key of the last such row.
                Dictionary<string, string> keys = new Dictionary<string, string>();
                string identifier, parentKey;
                foreach (DataRow row in analyzerTable.Rows)
                {
                    identifier = row["Identifier"] == DBNull.Value ? string.Empty : (string)row["Identifier"];
                    parentKey = row["ParentKey"] == DBNull.Value ? string.Empty : (string)row["ParentKey"];
                    if (!string.IsNullOrEmpty(identifier) && !string.IsNullOrEmpty(parentKey))
                    {
                        keys[identifier] = parentKey;
                    }
                }
                string sql;
                // The three UPDATEs run once per pair, in dictionary order. A value written by one
                // pair can be rewritten again by a later pair whose key equals it: with A to P and
                // then P to Q, A ends as Q, but in the opposite order A ends as P.
                foreach(KeyValuePair<string, string> pair in keys)
                {
                    sql = "Update RackOrder set FlowLineKey = @NewKey where FlowLineKey = @OldKey";
                    opt.ExecuteCommand(sql, CommandType.Text, trans,
                        DataAccess.CreateParameter("@NewKey", DbType.String, pair.Value),
                        DataAccess.CreateParameter("@OldKey", DbType.String, pair.Key));
                    sql = "Update TubeOrder set FlowLineKey = @NewKey where FlowLineKey = @OldKey";
                    opt.ExecuteCommand(sql, CommandType.Text, trans,
                        DataAccess.CreateParameter("@NewKey", DbType.String, pair.Value),
                        DataAccess.CreateParameter("@OldKey", DbType.String, pair.Key));
                    sql = "Update Prompt set FlowLineIdentify = @NewKey where FlowLineIdentify = @OldKey";
                    opt.ExecuteCommand(sql, CommandType.Text, trans,
                        DataAccess.CreateParameter("@NewKey", DbType.String, pair.Value),
                        DataAccess.CreateParameter("@OldKey", DbType.String, pair.Key));
                }

            }

            toVersionNum = AddUpdateVersion(opt, trans, toVersionNum);

            return toVersionNum;
        }

        #endregion

        #region Update 5.3.8.3

        /// <summary>
        /// Every Licence row's Certificate is rewritten in place through the SQL function
        /// GetCertificate, with no filter.
        /// </summary>
        private static int UpdateToVersion5383(DBOperation opt, DbTransaction trans)
        {
            int toVersionNum = 5383;
            string sql = "update Licence set Certificate=GetCertificate(Certificate)";
            opt.ExecuteCommand(sql, CommandType.Text, trans);

            toVersionNum = AddUpdateVersion(opt, trans, toVersionNum);
            return toVersionNum;
        }

        #endregion

        #region Update 5.4.7.4

        /// <summary>
        /// Adds ControlDeviceType with default 0 and then sets it only on LevelType 1 rows; other
        /// levels keep 0.
        /// </summary>
        private static int UpdateToVersion5474(DBOperation opt, DbTransaction trans)
        {
            int toVersionNum = 5474;
            opt.ExecuteCommand("ALTER TABLE Analyzer Add [ControlDeviceType] int DEFAULT 0", CommandType.Text, trans, null);
            // Assigns 1 when IP is non-empty and 2 when IP is empty. A NULL IP makes length(IP)
            // NULL, so neither condition matches and that row keeps 0.
            opt.ExecuteCommand("Update Analyzer set ControlDeviceType=1 where LevelType=1 and length(IP)>0", CommandType.Text, trans, null);
            opt.ExecuteCommand("Update Analyzer set ControlDeviceType=2 where LevelType=1 and length(IP)=0", CommandType.Text, trans, null);

            toVersionNum = AddUpdateVersion(opt, trans, toVersionNum);
            return toVersionNum;
        }

        #endregion

        #region Update 5.4.9.1

        //增加MultiQuantityRB,SuggestedReexamInfo_MultiQuantity,MultiQuantity字段
        private static int UpdateToVersion5491(DBOperation opt, DbTransaction trans)
        {
            int toVersionNum = 5491;

            // SQLite accepts an added NOT NULL column only with a non-null default, and existing
            // Sample rows read 0 for both new flags.
            opt.ExecuteCommand("ALTER TABLE [Sample] Add [MultiQuantityRB] bool NOT NULL DEFAULT 0", CommandType.Text, trans);
            opt.ExecuteCommand("ALTER TABLE [Sample] Add [SuggestedReexamInfo_MultiQuantity] bool NOT NULL DEFAULT 0", CommandType.Text, trans);
            // Prompt.MultiQuantity is nullable, unlike the two Sample columns, but existing rows
            // still read the default 0.
            opt.ExecuteCommand("ALTER TABLE [Prompt] Add [MultiQuantity] bool DEFAULT 0", CommandType.Text, trans);

            toVersionNum = AddUpdateVersion(opt, trans, toVersionNum);

            return toVersionNum;
        }

        #endregion
        
        #region Update 5.6.0.7
        
        //增加LisQueryState字段
        private static int UpdateToVersion5607(DBOperation opt, DbTransaction trans)
        {
            int toVersionNum = 5607;
            // The UPDATE sets LisQueryState to 0 on every existing Sample row right after the
            // column is added.
            opt.ExecuteCommand("ALTER TABLE [Sample] Add [LisQueryState] int DEFAULT 0", CommandType.Text, trans);
            opt.ExecuteCommand("Update [Sample] set [LisQueryState] = 0", CommandType.Text, trans);

            toVersionNum = AddUpdateVersion(opt, trans, toVersionNum);
            return toVersionNum;
        }
        #region Update 5.8.1.6
        /// <summary>
        /// Adds a fifth Specialist row, Usage 5, and copies its default rule file. It relies on the
        /// Specialist column layout created by step 5228.
        /// </summary>
        private static int UpdateToVersion5816(
            string specialistDirectory,
            DBOperation opt,
            DbTransaction trans)
        {
            int toVersionNum = 5816;

            var addCommand =
                "Insert Into [Specialist] (" +
                "[Identifier], [Usage], " +
                "[GraphVersion], [GraphFile], " +
                "[PromptGraphFile]) Values(" +
                "@Identifier, @Usage, @GraphVersion, " +
                "@GraphFile, @PromptGraphFile)";

            // The row uses GraphVersion 1 and an empty PromptGraphFile, like the other auto-audit
            // rows inserted by step 5228.
            opt.ExecuteCommand(addCommand, CommandType.Text, trans,
                DataAccess.CreateParameter(
                "@Identifier", DbType.String, "BC6800PlusSerialsAutoAudit"),
                DataAccess.CreateParameter("@Usage", DbType.Int32, 5),
                DataAccess.CreateParameter("@GraphVersion", DbType.Int32, 1),
                DataAccess.CreateParameter(
                "@GraphFile", DbType.String, "6800PlusRule.rule"),
                DataAccess.CreateParameter(
                "@PromptGraphFile", DbType.String, string.Empty));

            // The target file name must match the GraphFile value inserted above,
            // 6800PlusRule.rule.
            OverWriteFile(
                Default6800PlusRulePath,
                Path.Combine(specialistDirectory, "6800PlusRule.rule"));


            toVersionNum = AddUpdateVersion(opt, trans, toVersionNum);

            return toVersionNum;
        }
        #endregion
        #endregion

        #region Update 5.8.7.2

        /// <summary>
        /// Only LevelType 2 rows with Channel 0 and Port still 0 get Port 10800. A row already set
        /// to any other port, such as 5000, is left as it is.
        /// </summary>
        private static int UpdateToVersion5872(DBOperation opt, DbTransaction trans)
        {
            int toVersionNum = 5872;

            //BC800的连接设置修改为新的默认值
            opt.ExecuteCommand("Update [Analyzer] " +
                "set [Port]=10800 where [LevelType]=2 and [Channel]=0 and [Port]=0",
                CommandType.Text, trans);

            toVersionNum = AddUpdateVersion(opt, trans, toVersionNum);
            return toVersionNum;
        }

        #endregion

        #region Update 6.0.8.9

        // 添加名称索引
        private static int UpdateToVersion6089(DBOperation opt, DbTransaction trans)
        {
            int toVersionNum = 6089;
            // There is no existence check before creating the index, unlike the steps from 12557
            // on, so the name must not exist yet when this runs.
            string sql = "CREATE INDEX [IX_LJQCBatchTestResults_Name] On [LJQCBatchTestResults] ([Name])";
            opt.ExecuteCommand(sql, CommandType.Text, trans);
            toVersionNum = AddUpdateVersion(opt, trans, toVersionNum);
            return toVersionNum;
        }

        #endregion

        #region Update 6.9.3.0

        private static int UpdateToVersion6930(DBOperation opt, DbTransaction trans)
        {
            int toVersionNum = 6930;

            // LJQC
            opt.ExecuteCommand("ALTER TABLE [LJQCBatchPoint] ADD [PointForQCState] INT NOT NULL DEFAULT 0", CommandType.Text, trans);
            // The same NOT NULL column with default 0 is added to both QC point tables, and every
            // existing row is then set to 0 explicitly.
            opt.ExecuteCommand("UPDATE [LJQCBatchPoint] SET [PointForQCState] = 0", CommandType.Text, trans);

            // XBQC
            opt.ExecuteCommand("ALTER TABLE [XBQCBatchPoint] ADD [PointForQCState] INT NOT NULL DEFAULT 0", CommandType.Text, trans);
            opt.ExecuteCommand("UPDATE [XBQCBatchPoint] SET [PointForQCState] = 0", CommandType.Text, trans);

            toVersionNum = AddUpdateVersion(opt, trans, toVersionNum);

            return toVersionNum;
        }

        #endregion

        #region Update 7.6.6.6

        // 添加Test项目的ItemSource字段
        private static int UpdateToVersion7666(DBOperation opt, DbTransaction trans)
        {
            int toVersionNum = 7666;
            // NOT NULL needs the default 0 for SQLite to accept the column on a table that already
            // has rows.
            opt.ExecuteCommand("ALTER TABLE [Test] ADD [ItemSource] INT NOT NULL DEFAULT 0", CommandType.Text, trans);
            toVersionNum = AddUpdateVersion(opt, trans, toVersionNum);
            return toVersionNum;
        }

        #endregion

        #region Update 8.2.5.0

        // 添加Test项目的PrintState字段
        private static int UpdateToVersion8250(DBOperation opt, DbTransaction trans)
        {
            int toVersionNum = 8250;
            // PrintState is nullable, but existing rows read the default 0.
            opt.ExecuteCommand("ALTER TABLE [Test] ADD [PrintState] INT DEFAULT 0", CommandType.Text, trans);
            toVersionNum = AddUpdateVersion(opt, trans, toVersionNum);
            return toVersionNum;
        }

        #endregion

        #region Update 10.2.0.9

        // 添加Test项目的TransmitState字段
        private static int UpdateToVersion10209(DBOperation opt, DbTransaction trans)
        {
            int toVersionNum = 10209;
            opt.ExecuteCommand("ALTER TABLE [Test] ADD [TransmitState] INT DEFAULT 0", CommandType.Text, trans);
            // TransmitState is set to 0 on every existing Test row after the column is added.
            opt.ExecuteCommand("UPDATE [Test] SET [TransmitState] = 0", CommandType.Text, trans);
            toVersionNum = AddUpdateVersion(opt, trans, toVersionNum);
            return toVersionNum;
        }

        #endregion

        #region Update 10.7.7.6
        // 添加HistoryGraph项目的OrderNum字段
        private static int UpdateToVersion10776(DBOperation opt, DbTransaction trans)
        {
            int toVersionNum = 10776;
            // Existing HistoryGraph rows read OrderNum as 0.
            opt.ExecuteCommand("ALTER TABLE [HistoryGraph] ADD [OrderNum] INT DEFAULT 0", CommandType.Text, trans);
            toVersionNum = AddUpdateVersion(opt, trans, toVersionNum);
            return toVersionNum;
        }

        #endregion

        #region Update 11.2.9.3

        // 添加Sample项目的IsDirectTransmitQC字段
        private static int UpdateToVersion11293(DBOperation opt, DbTransaction trans)
        {
            int toVersionNum = 11293;
            // Existing Sample rows read IsDirectTransmitQC as 0.
            opt.ExecuteCommand("ALTER TABLE [Sample] ADD [IsDirectTransmitQC] bool NOT NULL DEFAULT 0", CommandType.Text, trans);
            toVersionNum = AddUpdateVersion(opt, trans, toVersionNum);
            return toVersionNum;
        }

        #endregion

        #region Update 12.1.8.7

        // 更新Test项目的InstrumentType字段, 添加LJQCBatch的InstrumentQCChannelType字段
        private static int UpdateToVersion12187(DBOperation opt, DbTransaction trans)
        {
            int toVersionNum = 12187;
            // Update Test set InstrumentType==9 where TestType==2
            string sql = string.Format("update Test set [InstrumentType] = {0} where [TestType]={1} and [InstrumentType] is null", (int)SoftWareType.BC5380, (int)LegacyTestType.BF);
            // The values are formatted from enum casts. Only rows whose InstrumentType is NULL are
            // filled, so rows that already have an instrument type keep it.
            opt.ExecuteCommand(sql, CommandType.Text, trans);

            // Update Test set InstrumentType==10 where TestType==3
            sql = string.Format("update Test set [InstrumentType] = {0} where [TestType]={1} and [InstrumentType] is null", 10, (int)LegacyTestType.NRBC);
            // Same filter as above for the second legacy test type, using the literal 10 as the
            // instrument type.
            opt.ExecuteCommand(sql, CommandType.Text, trans);

            // LJQCBatch  table 增加 InstrumentQCChannelType
            opt.ExecuteCommand("ALTER TABLE [LJQCBatch] ADD [InstrumentQCChannelType] int NOT NULL DEFAULT 1", CommandType.Text, trans);
            
            // Update LJQCBatch set InstrumentQCChannelType=0 where AnalyzeMode=''
            string sql1 = string.Format("update LJQCBatch set InstrumentQCChannelType = {0} where AnalyzeMode = ''", (int)InstrumentQCChannelType.None);
            // All LJQCBatch rows start at 1 from the column default. This statement moves rows
            // with an empty AnalyzeMode to None, and it must run before the CRP update, which then
            // takes back the empty-mode rows at a CRP material level.
            opt.ExecuteCommand(sql1, CommandType.Text, trans);
            
            // Update LJQCBatch set InstrumentQCChannelType=2 where AnalyzeMode='CRP'
            sql1 = String.Format(CultureInfo.InvariantCulture, "update LJQCBatch set InstrumentQCChannelType = {0} where (AnalyzeMode = 'CRP') or (AnalyzeMode = '' and ((MaterialLevel = {1}) or (MaterialLevel = {2})))", (int)InstrumentQCChannelType.CRP, Material.CRP_Low, Material.CRP_High);
            // Sets CRP both for AnalyzeMode 'CRP' and for empty-mode rows at either CRP material
            // level, formatted with the invariant culture. Rows with any other non-empty mode keep
            // the default 1.
            opt.ExecuteCommand(sql1, CommandType.Text, trans);
            // Runs after the channel updates, so those empty-mode CRP-level rows still match the
            // AnalyzeMode = '' tests above. Their AnalyzeMode becomes 'CRP' and their SampleMode
            // becomes Manual.
            sql1 = String.Format(CultureInfo.InvariantCulture, "update LJQCBatch set AnalyzeMode = 'CRP', SampleMode = {0} where AnalyzeMode = '' and ((MaterialLevel = {1}) or (MaterialLevel = {2}))", (int)SampleMode.Manual, Material.CRP_Low, Material.CRP_High);
            opt.ExecuteCommand(sql1, CommandType.Text, trans);

            toVersionNum = AddUpdateVersion(opt, trans, toVersionNum);

            return toVersionNum;
        }

        #endregion

        #region Update 12.5.5.7
        // 添加Sample项目的SampleAlertFlags字段
        private static int UpdateToVersion12557(DBOperation opt, DbTransaction trans)
        {
            int toVersionNum = 12557;

            DataTable columns = opt.Query("PRAGMA table_info([Sample])", trans);
            if (columns.Select("name = 'SampleAlertFlags'").Length <= 0)
            {
                string sqlCommand = string.Format("ALTER TABLE [Sample] ADD [SampleAlertFlags] int NOT NULL DEFAULT {0}", (int)AlertFlags.None);
                opt.ExecuteCommand(sqlCommand, CommandType.Text, trans);
            }

            toVersionNum = AddUpdateVersion(opt, trans, toVersionNum);
            return toVersionNum;
        }

        #endregion

        #region Update 13.1.2.0
        // 添加Sample项目的SamplePrintState字段
        private static int UpdateToVersion13120(DBOperation opt, DbTransaction trans)
        {
            int toVersionNum = 13120;

            // Same check-then-add pattern as 12557, with the default taken from
            // PrintSamplingState.NotPrint.
            DataTable columns = opt.Query("PRAGMA table_info([Sample])", trans);
            if (columns.Select("name = 'SamplePrintState'").Length <= 0)
            {
                string sqlCommand = string.Format("ALTER TABLE [Sample] ADD [SamplePrintState] int NOT NULL DEFAULT {0}", (int)PrintSamplingState.NotPrint);
                opt.ExecuteCommand(sqlCommand, CommandType.Text, trans);
            }
            
            toVersionNum = AddUpdateVersion(opt, trans, toVersionNum);
            return toVersionNum;
        }

        #endregion

        #region Update 13.4.8.5
        private static int UpdateToVersion13485(DBOperation opt, DbTransaction trans)
        {
            int toVersionNum = 13485;

            //LisParamObject
            string sql = @"SELECT name FROM SQLITE_MASTER WHERE TYPE = 'table' AND name = 'LisParamObject'";
            // SQLITE_MASTER lists tables and indexes by type and name. The table is created only
            // when no row matches; a null result skips creation.
            DataTable dt = opt.Query(sql, trans);
            if (dt != null && dt.Rows.Count <= 0)
            {
                string sqlCommand = @"CREATE TABLE [LisParamObject] (" +
                                    "[TestKey] text," +
                                    "[Type] int," +
                                    "[Name] text," +
                                    "[FullName] text," +
                                    "[Result] text," +
                                    "[OrgResult] text," +
                                    "[Unit] text," +
                                    "[Flag] int," +
                                    "[OrgFlag] int," +
                                    "[High] float," +
                                    "[Low] float," +
                                    "[Comment] text," +
                                    "[Status] int," +
                                    "[RefResult] text, " +
                                    "[RefFlag] int);"; 
                opt.ExecuteCommand(sqlCommand, CommandType.Text, trans);
            }

            // The index is checked separately, so a database that already has the table but no
            // index still gets the index, and the table exists by this point in either case.
            sql = @"SELECT name FROM SQLITE_MASTER WHERE TYPE = 'index' AND name = 'IX_LisParamObject_TestKey'";
            dt = opt.Query(sql, trans);
            if (dt != null && dt.Rows.Count <= 0)
            {
                string sqlCommand = @"CREATE INDEX [IX_LisParamObject_TestKey] ON [LisParamObject] ([TestKey]);";
                opt.ExecuteCommand(sqlCommand, CommandType.Text, trans);
            }
         
            // Sample
            DataTable columns = opt.Query("PRAGMA table_info([Sample])", trans);
            if (columns.Select("name = 'LisTestIdentifier'").Length <= 0)
            {
                string sqlCommand = @"ALTER TABLE [Sample] ADD [LisTestIdentifier] text DEFAULT ''";
                opt.ExecuteCommand(sqlCommand, CommandType.Text, trans);
            }
          
            if (columns.Select("name = 'LisTestId'").Length <= 0)
            {
                string sqlCommand = @"ALTER TABLE [Sample] ADD [LisTestId] text DEFAULT ''";
                opt.ExecuteCommand(sqlCommand, CommandType.Text, trans);
            }
            
            // Test
            columns = opt.Query("PRAGMA table_info([Test])", trans);
            // Test columns are queried anew because the earlier result describes Sample.
            if (columns.Select("name = 'LisTestIdentifier'").Length <= 0)
            {
                string sqlCommand = @"ALTER TABLE [Test] ADD [LisTestIdentifier] text DEFAULT ''";
                opt.ExecuteCommand(sqlCommand, CommandType.Text, trans);
            }

            if (columns.Select("name = 'TestIdentifier'").Length <= 0)
            {
                string sqlCommand = @"ALTER TABLE [Test] ADD [TestIdentifier] text DEFAULT ''";
                opt.ExecuteCommand(sqlCommand, CommandType.Text, trans);
            }

            toVersionNum = AddUpdateVersion(opt, trans, toVersionNum);
            return toVersionNum;
        }
        #endregion

        #region Update 14.3.0.8

        // Sample
        private static int UpdateToVersion14308(DBOperation opt, DbTransaction trans)
        {
            int toVersionNum = 14308;

            DataTable columns = opt.Query("PRAGMA table_info([Sample])", trans);
            if (columns.Select("name = 'A1cReportState'").Length <= 0)
            {
                string sqlCommand = @"ALTER TABLE [Sample] ADD [A1cReportState] int DEFAULT 0";
                opt.ExecuteCommand(sqlCommand, CommandType.Text, trans);
            }
            if (columns.Select("name = 'A1cReportAuditState'").Length <= 0)
            {
                string sqlCommand = @"ALTER TABLE [Sample] ADD [A1cReportAuditState] int DEFAULT 0";
                opt.ExecuteCommand(sqlCommand, CommandType.Text, trans);
            }
            if (columns.Select("name = 'A1cReportAuditer'").Length <= 0)
            {
                string sqlCommand = @"ALTER TABLE [Sample] ADD [A1cReportAuditer] text DEFAULT ''";
                opt.ExecuteCommand(sqlCommand, CommandType.Text, trans);
            }
            if (columns.Select("name = 'A1cReportAuditTime'").Length <= 0)
            {
                // This column has no default, so existing Sample rows read NULL for
                // A1cReportAuditTime, while the other new columns read 0 or an empty string.
                string sqlCommand = @"ALTER TABLE [Sample] ADD [A1cReportAuditTime] datetime";
                opt.ExecuteCommand(sqlCommand, CommandType.Text, trans);
            }
            if (columns.Select("name = 'A1cReportTatState'").Length <= 0)
            {
                string sqlCommand = @"ALTER TABLE [Sample] ADD [A1cReportTatState] int DEFAULT 0";
                opt.ExecuteCommand(sqlCommand, CommandType.Text, trans);
            }
            if (columns.Select("name = 'A1cReportRemark'").Length <= 0)
            {
                string sqlCommand = @"ALTER TABLE [Sample] ADD [A1cReportRemark] text DEFAULT ''";
                opt.ExecuteCommand(sqlCommand, CommandType.Text, trans);
            }

            // The version is recorded even when every column already existed and nothing was
            // altered.
            toVersionNum = AddUpdateVersion(opt, trans, toVersionNum);

            return toVersionNum;
        }
        #endregion

        #region Update 14.5.3.4
        // 添加HistoryAction项目的ReportType,AnalyzeMode字段
        private static int UpdateToVersion14534(DBOperation opt, DbTransaction trans)
        {
            int toVersionNum = 14534;

            DataTable columns = opt.Query("PRAGMA table_info([HistoryAction])", trans);
            if (columns.Select("name = 'ReportType'").Length <= 0)
            {
                string sqlCommand = @"ALTER TABLE [HistoryAction] ADD [ReportType] int DEFAULT 0";
                opt.ExecuteCommand(sqlCommand, CommandType.Text, trans);
            }

            if (columns.Select("name = 'AnalyzeMode'").Length <= 0)
            {
                string sqlCommand = @"ALTER TABLE [HistoryAction] ADD [AnalyzeMode] text DEFAULT ''";
                opt.ExecuteCommand(sqlCommand, CommandType.Text, trans);
            }
            // As in every step here, the returned number comes from AddUpdateVersion, after all of
            // this step's changes have run in trans.
            toVersionNum = AddUpdateVersion(opt, trans, toVersionNum);
            return toVersionNum;
        }
        #endregion
    }
}
