/*
 * Applies numbered schema changes to a SQLite database and can rebuild the database file with
 * 4096-byte pages. Each UpdateToVersionN step runs inside the caller's transaction, records its
 * version through AddUpdateVersion and returns that call's result. The steps from 15349 onward add
 * columns through InsertColumn, which skips columns already present. Earlier steps mostly run
 * CREATE and ALTER unconditionally. Steps 14876 and 16000 also backfill new columns from existing
 * rows. UpdateTo4K uses CheckPageSize, then CopyDB, which builds a copy in three ordered passes
 * (tables, rows, indexes) before the copy replaces the original file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.DataBaseService;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using System.Data.SQLite;

namespace Quavito.Hematology.Xpert.UpdateDB
{
    public static partial class Program
    {
        /// <summary>
        /// Updates the database to version 14706.
        /// </summary>
        private static int UpdateToVersion14706(DBOperation opt, DbTransaction trans)
        {
            int updateToVersion;

            #region 增加自动密度选图功能

            // Each step sets its target version first and passes it to AddUpdateVersion at the
            // end; the method returns AddUpdateVersion's result, not this local constant.
            updateToVersion = 14706;

            // SQLite rejects CREATE TABLE when the table already exists, so this step expects none
            // of the four HemaScanning tables to be present yet. Only CustomParamObject below uses
            // IF NOT EXISTS.
            string command = "CREATE TABLE \"HemaScanningFrame\"(" +
                             "[TestKey] text," +
                             "[Identifier] text," +
                             "[FrameOrder] int,[Type] int,[State] int,[ImageFormat] text)";

            opt.ExecuteCommand(command, CommandType.Text, trans);

            command = "CREATE TABLE \"HemaScanningObservation\"(" +
                             "[TestKey] text," +
                             "[Identifier] text," +
                             "[Type] int," +
                             "[Remark] text," +
                             "[FrameIds] text," +
                             "[RBCBasicInfo_Count] int," +
                             "[PLTBasicInfo_Count] int," +
                             "[PLTBasicInfo_CountPerHPF] int," +
                             "[PLTBasicInfo_PLTRBCRatio] text," +
                             "[PLTBasicInfo_Concentration] text," +
                             "[PLTBasicInfo_ConcentrationUnit] text)";

            opt.ExecuteCommand(command, CommandType.Text, trans);

            // Rows here link to HemaScanningObservation through ObservationKey; the CREATE
            // statements do not declare a foreign key for this link.
            command = "CREATE TABLE \"HemaScanningCellCategory\"(" +
                             "[ObservationKey] text," +
                             "[Identifier] text," +
                             "[Type] text," +
                             "[Measurement_Count] text," +
                             "[Measurement_Abs] text," +
                             "[Measurement_AbsUnit] text," +
                             "[Measurement_Percentage] text," +
                             "[FrameIds] text)";

            opt.ExecuteCommand(command, CommandType.Text, trans);

            // Has no Identifier column, so it gets only a non-unique ObservationKey index below.
            command = "CREATE TABLE \"HemaScanningMophology\" (" +
                             "[ObservationKey] text," +
                             "[Type] text," +
                             "[Count] text," +
                             "[Percentage] text," +
                             "[Flag] text," +
                             "[AbsoluteValue] text," +
                             "[AbsoluteUnit] text)";

            opt.ExecuteCommand(command, CommandType.Text, trans);

            //add CustomParamObject
            command = "CREATE TABLE IF NOT EXISTS [CustomParamObject] ( " +
                             "[SampleKey] text," +
                             "[Name] text," +
                             "[Result] text," +
                             "[Unit] text," +
                             "[High] double," +
                             "[Low] double," +
                             "[Precision] int," +
                             "[Status] int," +
                             "[Formula] text)";

            // IF NOT EXISTS makes this statement a no-op when CustomParamObject already exists,
            // but the plain CREATE INDEX for it further down still fails if that index exists.
            opt.ExecuteCommand(command, CommandType.Text, trans);

            // Indexes are created after all tables, because each CREATE INDEX needs its table to
            // exist in the same transaction.
            command = "CREATE INDEX [IX_HemaScanningFrame_TestKey] ON [HemaScanningFrame] ([TestKey])";

            opt.ExecuteCommand(command, CommandType.Text, trans);

            // The UNIQUE index means a second row with the same Identifier is rejected. The later
            // backfills that update by Identifier therefore touch at most one row each.
            command = "CREATE UNIQUE INDEX [IX_HemaScanningFrame_Identifier] ON [HemaScanningFrame] ([Identifier])";

            opt.ExecuteCommand(command, CommandType.Text, trans);

            command = "CREATE INDEX [IX_HemaScanningObservation_TestKey] ON [HemaScanningObservation] ([TestKey])";

            opt.ExecuteCommand(command, CommandType.Text, trans);

            command = "CREATE UNIQUE INDEX [IX_HemaScanningObservation_Identifier] ON [HemaScanningObservation] ([Identifier])";

            opt.ExecuteCommand(command, CommandType.Text, trans);

            command = "CREATE INDEX [IX_HemaScanningCellCategory_ObservationKey] ON [HemaScanningCellCategory] ([ObservationKey])";

            opt.ExecuteCommand(command, CommandType.Text, trans);

            command = "CREATE UNIQUE INDEX [IX_HemaScanningCellCategory_Identifier] ON [HemaScanningCellCategory] ([Identifier])";

            opt.ExecuteCommand(command, CommandType.Text, trans);

            command = "CREATE INDEX [IX_HemaScanningMophology_ObservationKey] ON [HemaScanningMophology] ([ObservationKey])";

            opt.ExecuteCommand(command, CommandType.Text, trans);

            command = "CREATE INDEX [IX_CustomParamObject_SampleKey] ON [CustomParamObject] ([SampleKey])";

            opt.ExecuteCommand(command, CommandType.Text, trans);

            // Recording the version inside the same transaction keeps the schema change and its
            // version entry together if the caller rolls back.
            updateToVersion = AddUpdateVersion(opt, trans, updateToVersion);

            return updateToVersion;

            #endregion
        }

        /// <summary>
        /// Updates the database to version 14876.
        /// </summary>
        private static int UpdateToVersion14876(DBOperation opt, DbTransaction trans)
        {
            int updateToVersion;

            #region 增加检查报告相关扩展功能

            updateToVersion = 14876;

            // The plain ALTER TABLE ADD fails if the column already exists, because SQLite rejects
            // duplicate column names. Existing rows read the DEFAULT value for each new column.
            opt.ExecuteCommand("ALTER TABLE [Test] ADD [ScanningSignOperator] text default ''", CommandType.Text, trans);

            opt.ExecuteCommand("ALTER TABLE [Test] ADD [ScanningSignTime] datetime default '0001-01-01 00:00:00'", CommandType.Text, trans);

            opt.ExecuteCommand("ALTER TABLE [Test] ADD [ScanningModeExtraNumber] int default 0", CommandType.Text, trans);

            opt.ExecuteCommand("ALTER TABLE [Test] ADD [LaboratoryName] text default ''", CommandType.Text, trans);

            opt.ExecuteCommand("ALTER TABLE [Test] ADD [ResultComment] text default ''", CommandType.Text, trans);

            opt.ExecuteCommand("ALTER TABLE [HemaScanningObservation] ADD [IsConfirmResult] bool default 0", CommandType.Text, trans);

            opt.ExecuteCommand("ALTER TABLE [HemaScanningObservation] ADD [PLTBasicInfo_ConcentrationLVL] int default 0", CommandType.Text, trans);

            // This column has no DEFAULT, so every existing row holds NULL until the loop below
            // fills it.
            opt.ExecuteCommand("ALTER TABLE [HemaScanningObservation] ADD [PLTBasicInfo_CountPerHPF_Common] double", CommandType.Text, trans);

            // Reads every observation once; the using block disposes the DataTable after the
            // per-row updates.
            using (DataTable allTable = opt.Query("select [Identifier],[PLTBasicInfo_CountPerHPF] from [HemaScanningObservation]", trans))
            {
                foreach (DataRow row in allTable.Rows)
                {
                    // A NULL PLTBasicInfo_CountPerHPF is skipped, so that row keeps NULL in the
                    // new double column instead of a converted value.
                    if (row["PLTBasicInfo_CountPerHPF"] is DBNull)
                    {
                        continue;
                    }

                    // Example: CountPerHPF 12 with Identifier a'b produces "update ... set
                    // [PLTBasicInfo_CountPerHPF_Common] = 12 where [Identifier] = 'a''b'".
                    // Doubling the quote keeps the identifier inside one SQL string literal.
                    string cmd = string.Format(
                        "update [HemaScanningObservation] set [PLTBasicInfo_CountPerHPF_Common] = {0} where [Identifier] = '{1}'",
                        Convert.ToDouble((int)row["PLTBasicInfo_CountPerHPF"]),
                        row["Identifier"].ToString().Replace("'", "''")
                        );

                    opt.ExecuteCommand(cmd, CommandType.Text, trans);
                }
            }

            // The four limit columns default to 0 and the remark to an empty string, so existing
            // cell categories read these values.
            opt.ExecuteCommand("ALTER TABLE [HemaScanningCellCategory] ADD [CountHighLimit] int default 0", CommandType.Text, trans);

            opt.ExecuteCommand("ALTER TABLE [HemaScanningCellCategory] ADD [CountLowLimit] int default 0", CommandType.Text, trans);

            opt.ExecuteCommand("ALTER TABLE [HemaScanningCellCategory] ADD [PercentageHighLimit] double default 0.0", CommandType.Text, trans);

            opt.ExecuteCommand("ALTER TABLE [HemaScanningCellCategory] ADD [PercentageLowLimit] double default 0.0", CommandType.Text, trans);

            opt.ExecuteCommand("ALTER TABLE [HemaScanningCellCategory] ADD [CellCategoryRemark] text default ''", CommandType.Text, trans);

            updateToVersion = AddUpdateVersion(opt, trans, updateToVersion);

            return updateToVersion;

            #endregion
        }

        /// <summary>
        /// Updates the database to version 15219.
        /// </summary>
        private static int UpdateToVersion15219(DBOperation opt, DbTransaction trans)
        {
            int updateToVersion;

            #region 副规则增加标志符数据库字段

            updateToVersion = 15219;

            DataTable tableInfo = opt.Query("PRAGMA table_info([Test])", trans);

            // This check lets the step run on a Test table that already has AnalyseFlags. Step
            // 15859 repeats the same check through InsertColumn and only logs when the column is
            // there.
            if (tableInfo.Select("name = 'AnalyseFlags'").Length <= 0)
            {
                string command = "ALTER TABLE [Test] ADD [AnalyseFlags] text DEFAULT ''";

                opt.ExecuteCommand(command, CommandType.Text, trans);
            }

            updateToVersion = AddUpdateVersion(opt, trans, updateToVersion);

            return updateToVersion;

            #endregion
        }

        /// <summary>
        /// Updates the database to version 15349.
        /// </summary>
        private static int UpdateToVersion15349(DBOperation opt, DbTransaction trans)
        {
            int updateToVersion;

            #region 样本分析模式增加来源

            updateToVersion = 15349;

            string namesOfTable = "Sample";

            // Both Sample columns are checked against one table_info snapshot taken inside
            // InsertColumn.
            List<InsertColumnObject> insertColumnObjects = new List<InsertColumnObject>()
            {
                new InsertColumnObject {ColumnName = "OriginAnalyseMode", InsertCmd = "ALTER TABLE [Sample] ADD [OriginAnalyseMode] text DEFAULT ''"},
                new InsertColumnObject {ColumnName = "OriginModeSource", InsertCmd = "ALTER TABLE [Sample] ADD [OriginModeSource] int DEFAULT 0"}
            };

            InsertColumn(opt, trans, namesOfTable, insertColumnObjects);

            namesOfTable = "HistoryAction";

            // The list is reused. Clearing it stops the Sample entries from being checked again
            // against HistoryAction.
            insertColumnObjects.Clear();

            insertColumnObjects.Add(new InsertColumnObject() { ColumnName = "AnalyzeModeSource", InsertCmd = "ALTER TABLE [HistoryAction] ADD [AnalyzeModeSource] int DEFAULT 0" });

            InsertColumn(opt, trans, namesOfTable, insertColumnObjects);

            updateToVersion = AddUpdateVersion(opt, trans, updateToVersion);

            return updateToVersion;

            #endregion
        }

        /// <summary>
        /// Updates the database to version 15859.
        /// </summary>
        private static int UpdateToVersion15859(DBOperation opt, DbTransaction trans)
        {
            int updateToVersion;

            #region 增加AnalyseFlags 以及 EmergencyState 字段

            updateToVersion = 15859;

            string namesOfTable = "Test";

            List<InsertColumnObject> insertColumnObjects = new List<InsertColumnObject>()
            {
                new InsertColumnObject {ColumnName = "AnalyseFlags", InsertCmd = "ALTER TABLE [Test] ADD [AnalyseFlags] text DEFAULT ''"}
            };

            InsertColumn(opt, trans, namesOfTable, insertColumnObjects);

            namesOfTable = "Sample";

            insertColumnObjects.Clear();

            insertColumnObjects.Add(new InsertColumnObject() { ColumnName = "EmergencyState", InsertCmd = "ALTER TABLE [Sample] ADD [EmergencyState] text DEFAULT ''" });

            InsertColumn(opt, trans, namesOfTable, insertColumnObjects);

            updateToVersion = AddUpdateVersion(opt, trans, updateToVersion);

            return updateToVersion;

            #endregion
        }

        /// <summary>
        /// Gets the animal species dictionary by the type of instrument
        /// </summary>
        /// <param name="instrumentType">instrumentType</param>
        /// <returns>the animal species dictionary</returns>
        public static Dictionary<string, int> GetAnimalSpeciesByInstrumentType(
            InstrumentType instrumentType = InstrumentType.None)
        {
            // Any exception while reading the configuration is swallowed, and a freshly
            // constructed InstrumentMapAnimalConfig is used instead. The caller always gets the
            // indexer's result rather than an exception from the read.
            InstrumentMapAnimalConfig instrumentMapAnimalConfig = null;

            try
            {
                instrumentMapAnimalConfig = ConfigProvider.ReadConfig<InstrumentMapAnimalConfig>();
            }
            catch
            {
                instrumentMapAnimalConfig = new InstrumentMapAnimalConfig();
            }

            // The indexer maps the instrument type to a species-name-to-index dictionary; with no
            // argument the key is InstrumentType.None.
            return instrumentMapAnimalConfig[instrumentType];
        }

        /// <summary>
        /// Updates the database to version 16000.
        /// </summary>
        private static int UpdateToVersion16000(DBOperation opt, DbTransaction trans)
        {
            int updateToVersion;

            #region 增加AnimalTypeIndex 以及 RefGroupIndex 字段

            updateToVersion = 16000;

            string namesOfTable = "Sample";

            // Both new columns default to NULL, so samples that the loop below does not match keep
            // no AnimalTypeIndex.
            List<InsertColumnObject> insertColumnObjects = new List<InsertColumnObject>()
            {
                new InsertColumnObject {ColumnName = "RefGroupIndex", InsertCmd = "ALTER TABLE [Sample] ADD [RefGroupIndex] int DEFAULT null"}
            };

            InsertColumn(opt, trans, namesOfTable, insertColumnObjects);

            // Re-reading table_info in a second InsertColumn call means the check for
            // AnimalTypeIndex sees the RefGroupIndex column just added.
            namesOfTable = "Sample";

            insertColumnObjects.Clear();

            insertColumnObjects.Add(new InsertColumnObject() { ColumnName = "AnimalTypeIndex", InsertCmd = "ALTER TABLE [Sample] ADD [AnimalTypeIndex] int DEFAULT null" });

            InsertColumn(opt, trans, namesOfTable, insertColumnObjects);

            // The query runs before the try block, and the DataTable is disposed in finally even
            // if the configuration lookup or an update throws.
            DataTable allTable = opt.Query("select [Identifier],[AnimalSpecies] from [Sample]", trans);

            try
            {
                // Called with the default InstrumentType.None, so the mapping does not depend on
                // the connected instrument.
                Dictionary<string, int> animalSpeciesOfInstrument = GetAnimalSpeciesByInstrumentType();

                foreach (DataRow row in allTable.Rows)
                {
                    // AnimalSpecies text is matched exactly as a dictionary key. A NULL species
                    // becomes "" through ToString and matches only if "" is a key. Example: a
                    // dictionary entry "X" -> 3 turns a sample with species X into AnimalTypeIndex
                    // = 3.
                    if (animalSpeciesOfInstrument.ContainsKey(row["AnimalSpecies"].ToString()))
                    {
                        string cmd = string.Format(
                            "update [Sample] set [AnimalTypeIndex] = {0} where [Identifier] = '{1}'",
                            animalSpeciesOfInstrument[row["AnimalSpecies"].ToString()],
                            row["Identifier"].ToString().Replace("'", "''")
                            );

                        opt.ExecuteCommand(cmd, CommandType.Text, trans);
                    }
                }
            }
            finally
            {
                if (allTable != null) allTable.Dispose();
            }

            updateToVersion = AddUpdateVersion(opt, trans, updateToVersion);

            return updateToVersion;

            #endregion
        }

        /// <summary>
        /// Updates the database to version 16001.
        /// </summary>
        private static int UpdateBasicToVersion16001(DBOperation opt, DbTransaction trans)
        {
            int updateToVersion;

            #region 方案二 代码

            updateToVersion = 16001;

            string namesOfTable = "Analyzer";

            List<InsertColumnObject> insertColumnObjects = new List<InsertColumnObject>
            {
                new InsertColumnObject {ColumnName = "ProtocolType", InsertCmd = "ALTER TABLE [Analyzer] ADD [ProtocolType] text DEFAULT ''"}
            };

            InsertColumn(opt, trans, namesOfTable, insertColumnObjects);

            // In SQLite, "x NOT NULL" is the postfix form of "x IS NOT NULL". Only analyzers with
            // a serial number get this ProtocolType value; the others keep the empty default.
            string command = "update [Analyzer] set [ProtocolType] = 'vetXpert' where [SerialNo] not null";

            opt.ExecuteCommand(command, CommandType.Text, trans);


            namesOfTable = "TubeOrder";

            insertColumnObjects.Clear();

            // The five TubeOrder columns are checked one by one against a single snapshot.
            // BloodMode defaults to 1 and TubeOrderState to 0 for existing orders.
            insertColumnObjects.Add(new InsertColumnObject() { ColumnName = "SampleTime", InsertCmd = "ALTER TABLE [TubeOrder] ADD [SampleTime] datetime" });
            insertColumnObjects.Add(new InsertColumnObject() { ColumnName = "SubmissionTime", InsertCmd = "ALTER TABLE [TubeOrder] ADD [SubmissionTime] datetime" });
            insertColumnObjects.Add(new InsertColumnObject() { ColumnName = "Submiter", InsertCmd = "ALTER TABLE [TubeOrder] ADD [Submiter] text DEFAULT ''" });
            insertColumnObjects.Add(new InsertColumnObject() { ColumnName = "BloodMode", InsertCmd = "ALTER TABLE [TubeOrder] ADD [BloodMode] int DEFAULT 1" });
            insertColumnObjects.Add(new InsertColumnObject() { ColumnName = "TubeOrderState", InsertCmd = "ALTER TABLE [TubeOrder] ADD [TubeOrderState] int DEFAULT 0" });

            InsertColumn(opt, trans, namesOfTable, insertColumnObjects);

            updateToVersion = AddUpdateVersion(opt, trans, updateToVersion);

            return updateToVersion;

            #endregion
        }

        /// <summary>
        /// Updates the database to version 16002.
        /// </summary>
        private static int UpdateToVersion16002(DBOperation opt, DbTransaction trans)
        {
            int updateToVersion;

            updateToVersion = 16002;

            #region Smear_Pre Alert结果的确认标识

            string namesOfTable = "Test";

            List<InsertColumnObject> insertColumnObjects = new List<InsertColumnObject>
            {
                new InsertColumnObject {ColumnName = "MicroCheckVerifier", InsertCmd = "ALTER TABLE [Test] ADD [MicroCheckVerifier] text DEFAULT ''"}
            };

            // The verifier and the verify time are added in two InsertColumn calls, each reading
            // table_info afresh.
            InsertColumn(opt, trans, namesOfTable, insertColumnObjects);

            namesOfTable = "Test";

            insertColumnObjects.Clear();

            insertColumnObjects.Add(new InsertColumnObject() { ColumnName = "MicroCheckVerifyTime", InsertCmd = "ALTER TABLE [Test] ADD [MicroCheckVerifyTime] datetime" });

            InsertColumn(opt, trans, namesOfTable, insertColumnObjects);

            #endregion

            updateToVersion = AddUpdateVersion(opt, trans, updateToVersion);

            return updateToVersion;
        }

        /// <summary>
        /// Updates the database to version 16003.
        /// </summary>
        private static int UpdateToVersion16003(DBOperation opt, DbTransaction trans)
        {
            int updateToVersion;

            #region 增加MicroCheckConclusion 字段

            updateToVersion = 16003;

            string namesOfTable = "Test";

            List<InsertColumnObject> insertColumnObjects = new List<InsertColumnObject>
            {
                new InsertColumnObject {ColumnName = "MicroCheckConclusion", InsertCmd = "ALTER TABLE [Test] ADD [MicroCheckConclusion] bool DEFAULT 0"}
            };

            // Existing tests read MicroCheckConclusion as 0 through the DEFAULT.
            InsertColumn(opt, trans, namesOfTable, insertColumnObjects);

            updateToVersion = AddUpdateVersion(opt, trans, updateToVersion);

            return updateToVersion;

            #endregion
        }

        /// <summary>
        /// 增加LisRequest表
        /// </summary>
        private static void AddLisRequestsTableForV1(DBOperation opt, DbTransaction trans)
        {
            #region 增加LisRequest表

            // IF NOT EXISTS on both the table and its index lets this be called on a database that
            // already has them without failing.
            string cmd = "CREATE TABLE IF NOT EXISTS [LisRequests] " +
                         "([LisKey] text, " +
                         "[Identifier] text, " +
                         "[RequestTime] datetime, " +
                         "[Type] int, " +
                         "[ResultMajorIdentifier] text, " +
                         "[ResultMinorIdentifier] text, " +
                         "[IsDirectTransmit] bool, " +
                         "[QcType] int, " +
                         "[CountChannel] int, " +
                         "[TransmitItemType] int)";

            opt.ExecuteCommand(cmd, CommandType.Text, trans);

            cmd = "CREATE INDEX IF NOT EXISTS [IX_LisRequests_LisKey] ON [LisRequests] ([LisKey])";

            opt.ExecuteCommand(cmd, CommandType.Text, trans);

            #endregion
        }

        /// <summary>
        /// 更改Sample表添加最外层是否通过微检查
        /// </summary>
        private static bool AlterSampleTableForV1(DBOperation opt, DbTransaction trans)
        {
            #region 为微检查临时更新

            // The always-false WHERE clause returns no rows but still yields the full column
            // schema for the Contains check.
            string cmd = "select * from [Sample] where 0 = 1";

            DataTable dtSample = opt.Query(cmd, trans);

            bool isContainsColumn = dtSample.Columns.Contains("IsMicroChecked");

            if (!isContainsColumn)
            {
                // SQLite only allows adding a NOT NULL column when a non-NULL DEFAULT is given,
                // which is why DEFAULT 0 is part of the statement.
                opt.ExecuteCommand("ALTER TABLE [Sample] ADD [IsMicroChecked] bool NOT NULL DEFAULT 0", CommandType.Text, trans);
                opt.ExecuteCommand("UPDATE [Sample] SET [IsMicroChecked] = 0", CommandType.Text, trans);
            }

            // Returns true only when this call added IsMicroChecked, and false when the column was
            // already there.
            return !isContainsColumn;

            #endregion
        }

        /// <summary>
        /// 更改表IsReexamRect表RackOrder表
        /// </summary>
        private static void AlterRackOrderTableForV1(DBOperation opt, DbTransaction trans)
        {
            #region 为微检查临时更新

            // Same zero-row schema probe as in AlterSampleTableForV1, here for the RackOrder
            // table.
            string cmd = "SELECT * FROM [RackOrder] WHERE 0 = 1";

            DataTable dtRackOrder = opt.Query(cmd, trans);

            bool isContainsColumn = dtRackOrder.Columns.Contains("IsReexamRack");

            if (!isContainsColumn)
            {
                // The NOT NULL column needs its DEFAULT 0 to be accepted on a table that may
                // already have rows.
                opt.ExecuteCommand("ALTER TABLE [RackOrder] ADD [IsReexamRack] bool NOT NULL DEFAULT 0", CommandType.Text, trans);
                opt.ExecuteCommand("UPDATE [RackOrder] SET [IsReexamRack] = 0", CommandType.Text, trans);
            }

            #endregion
        }

        /// <summary>
        /// 用户表修正
        /// </summary>
        private static void UpdateUserTableForV1(DBOperation opt, DbTransaction trans)
        {
            // Only rows whose UserName equals 'admin' or 'Service' are touched; their Comments get
            // these fixed identifier strings.
            opt.ExecuteCommand("UPDATE [UserInfo] SET [Comments] = 'IDS_DEFAULT_ADMIN_USER' WHERE [UserName] = 'admin'", CommandType.Text, trans);
            opt.ExecuteCommand("UPDATE [UserInfo] SET [Comments] = 'IDS_DEFAULT_SERVICE_USER' WHERE [UserName] = 'Service'", CommandType.Text, trans);
        }

        /// <summary>
        /// 将Xml节点列表转换为一般类型列表
        /// </summary>
        private static List<XmlNode> ToList(XmlNodeList nodes)
        {
            // Copies the nodes in enumeration order into a List so that List and LINQ methods can
            // be used on them.
            List<XmlNode> list = new List<XmlNode>();
            foreach (XmlNode node in nodes)
            {
                list.Add(node);
            }
            return list;
        }

        /// <summary>
        /// DB页大小等于或高于4096
        /// </summary>
        private static bool CheckPageSize(string dbfile)
        {
            var connectstr = string.Format("Data Source={0};Password={1};synchronous=Off", dbfile, password);
            using (var dbconnect = new SQLiteConnection(connectstr))
            {
                dbconnect.Open();
                int pagesize = 0;
                var version = GetDbPragmaResult(dbconnect, "Pragma page_size");

                if (int.TryParse(version, out pagesize))
                {
                    return pagesize >= 4096;

                }
            }
            return false;

        }

        /// <summary>
        /// 获取数据库某个pragma的内容
        /// </summary>
        private static string GetDbPragmaResult(SQLiteConnection connection, string pragmaGetCmd)
        {
            // The loop returns on the first row, so only the first column of the first result row
            // is read. The using blocks dispose the reader and command on that return.
            using (SQLiteCommand dbcommand = new SQLiteCommand(connection))
            {
                dbcommand.CommandText = pragmaGetCmd;
                using (SQLiteDataReader dbreader = dbcommand.ExecuteReader())
                {
                    while (dbreader.Read())
                    {
                        return dbreader.GetValue(0).ToString();
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// 将数据库文件复制为4k页大小的新数据库文件
        /// </summary>
        private static bool CopyDB(string srcPath, string dstPath)
        {
            try
            {
                // Any failure in the three passes below is logged and rethrown by the catch, so
                // CopyDB either returns true or throws.
                GenericLogger<TraceLogger>.RecordInfo(string.Format("Begin Copy {0}", srcPath));
                var connectstr = string.Format("Data Source={0};Password={1};synchronous=Off", srcPath, password);
                using (var dbconnect = new SQLiteConnection(connectstr))
                {
                    dbconnect.Open();
                    GenericLogger<TraceLogger>.RecordInfo("Begin Create DB");
                    //create tmp.db
                    if (File.Exists(dstPath))
                    {
                        FileSystemOperator.DeleteFile(dstPath);
                    }
                    SQLiteConnection.CreateFile(dstPath);
                    // Opened without a password so the page size is set before ChangePassword
                    // encrypts the file with the same password as the source.
                    using (var newdbconnect = new SQLiteConnection(string.Format("Data Source={0};", dstPath)))
                    {
                        newdbconnect.Open();
                        //create table
                        var readschemasql = "Pragma page_size = 4096;Pragma foreign_keys=false;";
                        using (SQLiteCommand dbcommand = new SQLiteCommand(readschemasql, newdbconnect))
                        {
                            dbcommand.ExecuteNonQuery();
                            newdbconnect.ChangePassword(password);
                            GenericLogger<TraceLogger>.RecordInfo("Begin Create Table");
                            // Pass one: the CREATE TABLE text of every non-internal source table
                            // is replayed on the new file. NULL or empty sql entries are skipped.
                            readschemasql = "select sql from sqlite_master where type='table' and name not like 'sqlite_%'";
                            using (SQLiteCommand dbreadsqlcommand = new SQLiteCommand(readschemasql, dbconnect))
                            {
                                var sqltable = new DataTable();
                                sqltable.Load(dbreadsqlcommand.ExecuteReader());
                                foreach (DataRow row in sqltable.Rows)
                                {
                                    if (!(row[0] is DBNull))
                                    {
                                        var sql = (string)row[0];
                                        if (!string.IsNullOrEmpty(sql))
                                        {
                                            //create table
                                            dbcommand.CommandText = sql;
                                            dbcommand.ExecuteNonQuery();
                                        }
                                    }
                                }
                            }
                            GenericLogger<TraceLogger>.RecordInfo("Finish Create Table");
                        }

                        //begin copy data.
                        //open srcDb and read config so firest is generate table for target db
                        //second, read table to attach srcdb and copy data.
                        //最后创建索引
                    }
                    GenericLogger<TraceLogger>.RecordInfo("Finish Create DB");
                    GenericLogger<TraceLogger>.RecordInfo("Begin Copy DB");
                    // Pass two runs on the source connection. The table names are loaded into a
                    // DataTable before CommandText is changed, because the same command object is
                    // reused.
                    using (var dbreadsqlcommand = new SQLiteCommand(string.Format("select name from sqlite_master where type='table' and name not like 'sqlite_%'", dstPath), dbconnect))
                    {
                        //use SQLiteCommad.
                        var sqltable = new DataTable();
                        sqltable.Load(dbreadsqlcommand.ExecuteReader());
                        // Attaching the destination as BDB with its key lets one INSERT ... SELECT
                        // per table move rows between the files. Single quotes in the path and
                        // password are doubled for the SQL literals.
                        dbreadsqlcommand.CommandText = string.Format("attach database '{0}' as BDB key '{1}';", dstPath.Replace("'", "''"), password.Replace("'", "''"));
                        dbreadsqlcommand.ExecuteNonQuery();
                        foreach (DataRow row in sqltable.Rows)
                        {
                            if (!(row[0] is DBNull))
                            {
                                var tableName = (string)row[0];
                                if (!string.IsNullOrEmpty(tableName))
                                {
                                    GenericLogger<TraceLogger>.RecordInfo(string.Format("Begin Copy Data From Table {0}", tableName));
                                    // Brackets quote the table name, and any ']' inside it is
                                    // doubled so the name stays one identifier.
                                    var quotedTableName = "[" + tableName.Replace("]", "]]") + "]";
                                    // The zero-row query returns only the source table's column
                                    // list.
                                    dbreadsqlcommand.CommandText = string.Format("select * from {0} where 1=0;", quotedTableName);
                                    var sqltable1 = new DataTable();
                                    sqltable1.Load(dbreadsqlcommand.ExecuteReader());
                                    StringBuilder sb = new StringBuilder();
                                    foreach (DataColumn col in sqltable1.Columns)
                                    {
                                        if (sb.Length > 0)
                                        {
                                            sb.Append(",");
                                        }
                                        sb.Append("[" + col.ColumnName.Replace("]", "]]") + "]");
                                    }

                                    // Example: a table Sample with columns Identifier and
                                    // AnimalSpecies gives "insert into BDB.[Sample]
                                    // ([Identifier],[AnimalSpecies]) select
                                    // [Identifier],[AnimalSpecies] from [Sample];". The explicit
                                    // list matches the columns by name.
                                    dbreadsqlcommand.CommandText = string.Format("insert into BDB.{0} ({1}) select {1} from {0};", quotedTableName, sb.ToString());
                                    dbreadsqlcommand.ExecuteNonQuery();
                                    GenericLogger<TraceLogger>.RecordInfo(string.Format("Finish Copy Data From Table {0}", tableName));
                                }
                            }
                        }
                    }
                    GenericLogger<TraceLogger>.RecordInfo("Finish Copy DB");
                    //read index
                    //创建完索引后，修改其他操作带来的数据库修改不影响索引
                    using (var cnn = new SQLiteConnection(string.Format("Data Source={0};Password={1};", dstPath, password)))
                    {
                        cnn.Open();
                        using (var dbcommand = new SQLiteCommand(cnn))
                        {
                            GenericLogger<TraceLogger>.RecordInfo("Begin Create Index");
                            // Indexes named sqlite_% are excluded; SQLite creates those itself
                            // from the UNIQUE and PRIMARY KEY clauses already replayed in pass
                            // one.
                            var readschemasql = "select sql from sqlite_master where type='index' and name not like 'sqlite_%'";
                            using (SQLiteCommand dbreadsqlcommand = new SQLiteCommand(readschemasql, dbconnect))
                            {
                                var sqltable = new DataTable();
                                sqltable.Load(dbreadsqlcommand.ExecuteReader());
                                foreach (DataRow row in sqltable.Rows)
                                {
                                    if (!(row[0] is DBNull))
                                    {
                                        var sql = (string)row[0];
                                        if (!string.IsNullOrEmpty(sql))
                                        {
                                            //create index
                                            dbcommand.CommandText = sql;
                                            dbcommand.ExecuteNonQuery();
                                        }
                                    }
                                }
                            }

                            GenericLogger<TraceLogger>.RecordInfo("Finish Create Index");
                        }
                    }
                }
                GenericLogger<TraceLogger>.RecordInfo(string.Format("End Copy {0}", srcPath));
            }
            catch (Exception ex)
            {
                // Logged as an exception and rethrown unchanged, so UpdateTo4K never reaches its
                // delete-and-move step after a failed copy.
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                throw;
            }
            return true;
        }

        /// <summary>
        /// 将数据库页大小更新为4096
        /// </summary>
        private static void UpdateTo4K(string srcPath)
        {
            //1.read page size
            if (CheckPageSize(srcPath))
            {
                // A file that already has a page size of 4096 or more is left untouched.
                return;
            }

            // The copy goes to tmp.db beside the source. CopyDB deletes any tmp.db already there
            // first.
            var tmpPath = Path.Combine(Path.GetDirectoryName(srcPath), "tmp.db");
            if (CopyDB(srcPath, tmpPath))
            {
                // The original is deleted only after the copy finished; then tmp.db is moved into
                // its place and given full-control permissions for everyone.
                FileSystemOperator.DeleteFile(srcPath);

                FileSystemOperator.Move(tmpPath, srcPath);

                FileSystemOperator.SetFileEveryoneFullCtrl(srcPath);
            }

            return;
        }


        private static void CheckAndRollback(DbTransaction trans)
        {
            // A null transaction means there is nothing to undo, so the call does nothing.
            if (trans != null)
            {
                trans.Rollback();
            }
        }

        /// <summary>
        /// Insert the new columns.
        /// </summary>
        /// <param name="opt">DataBase operation object.</param>
        /// <param name="trans">DataBase transaction.</param>
        /// <param name="tableName">The table name that need to be inserted.</param>
        /// <param name="insertColumnObjects">The List for inserting columns.</param>
        private static void InsertColumn(DBOperation opt, DbTransaction trans, string tableName, List<InsertColumnObject> insertColumnObjects)
        {
            DataTable tableInfo = opt.Query("PRAGMA table_info([" + tableName + "])", trans);

            foreach (InsertColumnObject insertColumnObject in insertColumnObjects)
            {
                // The DataTable.Select filter counts the snapshot rows whose "name" equals the
                // column name. Only missing columns get their ALTER command.
                if (tableInfo.Select("name = '" + insertColumnObject.ColumnName + "'").Length <= 0)
                {
                    opt.ExecuteCommand(insertColumnObject.InsertCmd, CommandType.Text, trans);
                }
                else
                {
                    // An existing column is not treated as an error: it is logged and the
                    // remaining entries are still processed.
                    GenericLogger<TraceLogger>.RecordInfo("Insert column failed, column name existed!");
                }
            }
        }


        #region 数据库修改功能，创建数据库

        /// <summary>
        /// 覆盖复制文件，目标文件已存在时先删除
        /// </summary>
        internal static bool OverWriteFile(String sourceFileName, String destFileName)
        {
            try
            {
                // If already exists, remove the file to force copy.
                if (File.Exists(destFileName))
                {
                    // File.Copy without an overwrite flag throws when the destination exists, so
                    // the destination is deleted first. TrySetFileCanWrite runs before the delete
                    // because File.Delete throws on a read-only file.
                    FileSystemOperator.TrySetFileCanWrite(destFileName);
                    File.Delete(destFileName);
                }

                File.Copy(sourceFileName, destFileName);

                return true;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                // Exceptions that ExceptionHelper.IsCritialException accepts are rethrown. All
                // others end with false after being logged.
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return false;
            }
        }


        #endregion
    }
}
