/*
 * Upgrades stored configuration in two ways: one routine rewrites a rule-route-graph XML document
 * in place, and the rest migrate the basic database one version step at a time inside a single
 * serializable transaction. UpdateBasic reads the current version and then runs the
 * UpdateBasicToVersion/UpdatBasicToVersion steps in ascending order. Each step changes schema or
 * data through the shared DBOperation and transaction, and returns the version from
 * AddUpdateVersion, which the next step's range check then tests. The 7105 step also reads several
 * tables from the main database, and the 12118 step copies a default rule file into a dat folder
 * beside the main database. A failure in any step is logged, the basic transaction is rolled back
 * and the exception is rethrown.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Globalization;
using System.Xml;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.DataBaseService;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;

namespace Quavito.Hematology.Xpert.UpdateDB
{
    /// <summary>
    /// This application is to update old version database for BC6800.I assume that
    /// the old version db is before the 7.0
    /// </summary>
    public static partial class Program
    {

        /// <summary>
        /// Software checking micro result after Micro check complete.
        /// </summary>
        /// <param name="doc">System configure Rule File xml document. RR_Graph.rule</param>
        public static void UpgradeForceMicroCheckRerun(XmlDocument doc)
        {
            // Walks from the ForceMicroCheck graph node to the root statements its entries
            // reference, then to each root's child statements through Relations. Each child either
            // gets a replacement variable expression plus the root's actions, or gets an extra
            // smear-recheck action on its result-0 branch. After that, the root's actions are
            // reset to two empty result branches.
            try
            {
                // get nodes needed.
                XmlNode graphList = doc.SelectSingleNode("/CstmRoot/RuleRouteGraph");

                // Collections are stored as a wrapper element holding items of the same name, so
                // ./X/X selects the items. If the Nodes query finds no ForceMicroCheck node,
                // forceMicroNode is null and the SelectNodes call below throws; the catch logs and
                // rethrows that exception.
                XmlNode statementList = graphList.SelectSingleNode("./Statements");
                XmlNode ruleList = graphList.SelectSingleNode("./Rules");
                XmlNode forceMicroNode = graphList.SelectSingleNode("./Nodes/Nodes[ID=\"ForceMicroCheck\"]");

                // Each RootStatementID text is the ID of a root statement; the outer loop handles
                // one per entry.
                List<XmlNode> statementRefNodes = ToList(forceMicroNode.SelectNodes("./Entries/Entries/RootStatementID"));

                // These lists are taken once, before any edits, and all ID lookups below search
                // them instead of querying the document again.
                List<XmlNode> statementNodes = ToList(statementList.SelectNodes("./Statements/Statements"));
                List<XmlNode> relationNodes = ToList(statementList.SelectNodes("./Relations/Relations"));
                List<XmlNode> ruleNodes = ToList(ruleList.SelectNodes("./Rules/Rules"));

                foreach (var statementRefNode in statementRefNodes)
                {
                    // First throws InvalidOperationException when no statement has this ID, and
                    // that aborts the whole rewrite through the catch below.
                    XmlNode rootStatementNode = statementNodes.First(n => n.SelectSingleNode("./ID").InnerText == statementRefNode.InnerText);
                    // The relations that start at the root give the children directly under it.
                    // Only the first StatementID of each relation is compared, so a root with no
                    // outgoing relations yields an empty list and just has its actions reset.
                    List<XmlNode> childStatementIDNodes = (from r in relationNodes where r.SelectNodes("./StatementID")[0].InnerText == statementRefNode.InnerText select r.SelectSingleNode("./ChildStatementID")).ToList();

                    XmlNode actionNode = rootStatementNode.SelectSingleNode("./Actions");

                    foreach (var childStatementIDNode in childStatementIDNodes)
                    {
                        // The rule for a child is found through the relation whose StatementID is
                        // the child itself, which is the relation leading out of the child, not
                        // the one linking root to child.
                        XmlNode relationNode = relationNodes.First(n => n.SelectSingleNode("StatementID").InnerText == childStatementIDNode.InnerText);
                        var ruleIDNode = relationNode.SelectSingleNode("./RuleID");
                        XmlNode childStatementNode = statementNodes.First(n => n.SelectSingleNode("ID").InnerText == childStatementIDNode.InnerText);
                        XmlNode rule = ruleNodes.First(n => n.SelectSingleNode("ID").InnerText == ruleIDNode.InnerText);
                        XmlNode expression = rule.SelectSingleNode("./Expression");
                        XmlNode childActionNode = childStatementNode.SelectSingleNode("./Actions");

                        // An Expression with more than one child node counts as an already-defined
                        // rule. With one or no child, the expression is replaced by a test of the
                        // IDS_NEED_MICRO_RECHECK variable.
                        var success = expression.ChildNodes.Count > 1;

                        if (!success)
                        {
                            // set expressions equal so when MicroCheck rule result=0 add suggested retake smear
                            expression.InnerXml = @"<Expression><Type>Variable</Type><Val/><PatientAgeVal><Age/><Type>None</Type></PatientAgeVal><VariableExpressionVal><ID>IDS_NEED_MICRO_RECHECK</ID><Extra/></VariableExpressionVal></Expression>";
                            // Copies the root's actions into the child before the root's actions
                            // are cleared after this loop. Reversing that order would hand every
                            // child the empty result-0/result-1 template instead of the root's
                            // actions.
                            childActionNode.InnerXml = actionNode.InnerXml;
                        }
                        else
                        {
                            // Picks the action branch whose Result is 0. If the child has no such
                            // branch, result0 is null and the next line throws.
                            var result0 = childActionNode.SelectSingleNode("./Actions[Result=0]");
                            var rule0Actions = result0.SelectSingleNode("./Actions");
                            // Appending to InnerXml reparses the combined markup, adding one
                            // AddSuggestedRecheckInstruction action with argument
                            // RecheckInstructionSmear after the existing result-0 actions.
                            rule0Actions.InnerXml += @"<Actions><Type>AddSuggestedRecheckInstruction</Type><Arg>RecheckInstructionSmear</Arg><SetContextActionArgument><ID/><Val/></SetContextActionArgument></Actions>";
                        }
                    }

                    // clear action node
                    actionNode.InnerXml = @"<Actions><Result>0</Result><Actions array=""""/></Actions><Actions><Result>1</Result><Actions array=""""/></Actions>";

                }
            }
            catch (Exception ex)
            {
                // Logged here and rethrown unchanged, so the caller still sees the original
                // exception and stack.
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                throw;
            }
            finally
            {
                // Runs on both success and failure, so the finished trace appears even after an
                // exception.
                GenericLogger<TraceLogger>.RecordInfo("UpdateDB.Program.UpgradeForceMicroCheckRerun:finished.");
            }
        }
        /// <summary>
        /// Default6000RulePath
        /// </summary>
        internal static string Default6000RulePath
        {
            get
            {
                // Resolved against the application base directory, not the current working
                // directory. The same rule applies to the three rule paths below.
                return Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory,
                                      "Default_6000Rule.rule");
            }
        }

        /// <summary>
        /// Default Demo Rule path
        /// </summary>
        internal static string DefaultDemoRulePath
        {
            get
            {
                return Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory,
                                       "Default_DemoRule.rule");
            }
        }

        /// <summary>
        /// Default 6800Plus rule path
        /// </summary>
        internal static string Default6800PlusRulePath
        {
            get
            {
                return Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory,
                                       "Default_6800PlusRule.rule");
            }
        }

        /// <summary>
        /// Default 7500 rule path
        /// </summary>
        internal static string Default7500RulePath
        {
            get
            {
                // This default file is the source that the 12118 step copies into the specialist
                // directory as 7500Rule.rule.
                return Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory,
                                       "Default_7500Rule.rule");
            }
        }

        /// <summary>
        /// write Error Details To StdError, then upper layer will caught this message and show..
        /// </summary>
        /// <param name="errorDetails">ErrorDetails</param>
        private static void WriteErrorDetailsToStdError(List<string> errorDetails)
        {
            TextWriter errorStream = Console.Error;
            if (errorStream != null)
            {
                // Enumerable.Count on a null list throws ArgumentNullException, so callers must
                // pass a list, even if it is empty.
                int nDetailCount = errorDetails.Count();
                if (nDetailCount > 0)
                {
                    foreach (var info in errorDetails)
                    {
                        errorStream.WriteLine(info);
                    }
                }
                else
                {
                    // An empty list still produces one line, OK, so the reader of standard error
                    // always gets output.
                    errorStream.WriteLine("OK");
                }
            }
        }

        /// <summary>
        /// Builds the connection string for a database file path. A null or empty pd falls back to
        /// Program.password, so both databases in UpdateBasic open with the same password.
        /// FailIfMissing = True makes opening a nonexistent file fail rather than create an empty
        /// database.
        /// </summary>
        private static string BuildConnectString(string path, string pd)
        {
            if (string.IsNullOrEmpty(pd))
            {
                pd = Program.password;
            }

            // CurrentCulture has no effect here because both arguments are strings inserted as
            // they are.
            return string.Format(CultureInfo.CurrentCulture,
                                    "Data Source={0};Password={1}; FailIfMissing = True;Pooling = True",
                                    path, pd);
        }

        /// <summary>
        /// update basic.
        /// The basic db is updated step by step from its current version to the latest version.
        /// </summary>
        /// <param name="mainPath">Path of main db file</param>
        /// <param name="basicPath">Path of basic db file</param>
        /// <param name="pd">password</param>
        private static void UpdateBasic(string mainPath, string basicPath, string pd)
        {
            string fileDirectory = mainPath;
            // Both derived directories stay empty when mainPath is empty. In that case the 12118
            // step's Path.Combine gives the bare name 7500Rule.rule, which resolves against the
            // process's current directory.
            string configDirectory = string.IsNullOrEmpty(fileDirectory)
                                     ? string.Empty : Path.GetDirectoryName(fileDirectory);
            // For example, mainPath D:\data\main.db gives configDirectory D:\data and
            // specialistDirectory D:\data\.\dat\, the dat folder beside the main database.
            string specialistDirectory = string.IsNullOrEmpty(configDirectory)
                                         ? string.Empty : Path.Combine(configDirectory, @".\dat\");

            string mainConnStr = BuildConnectString(mainPath, pd);
            string basicConnStr = BuildConnectString(basicPath, pd);
            // The DBOperation is built from the basic connection string, and every step below runs
            // through it with trans, so all step writes belong to this one transaction.
            var opt = new DBOperation(basicConnStr);
            DbTransaction trans = null;
            using (var conn = DataAccess.CreateConn(basicConnStr))
            {
                try
                {
                    conn.Open();
                    // Serializable isolation wraps every step, so an exception in any step undoes
                    // all earlier schema and data changes in the basic database. The file copy
                    // done by the 12118 step is not part of this transaction.
                    trans = conn.BeginTransaction(IsolationLevel.Serializable);
                    // 获取当前数据库的版本 Get the current db version.
                    int dbVersion = ReadCurVersion(opt, trans);
                    GenericLogger<TraceLogger>.RecordInfo("Begin update basic db, version = {0}", dbVersion);
                    // 0表示没有版本概念的数据库 0 means this db have no version concept.
                    if (dbVersion > 0 && dbVersion < 7105)
                    {
                        // 版本号小于7105的数据库 data base version is less than 7105
                        dbVersion = UpdateBasicToVersion7105(opt, trans, mainConnStr);
                    }
                    // Each range check tests the version returned by the previous step, so steps
                    // chain. For example, a database at 7696 skips the first two blocks, runs the
                    // 8048 step, and then continues through every later block in order. A version
                    // of 0, a negative value, or 16001 and above matches no range, and nothing is
                    // changed.
                    if (dbVersion >= 7105 && dbVersion < 7696)
                    {
                        // 版本号大于或等于7105，小于7696. data base version is 7105 or less than 7696.
                        dbVersion = UpdateBasicToVersion7696(opt, trans);
                    }
                    if (dbVersion >= 7696 && dbVersion < 8048)
                    {
                        // 版本号大于或等于7696，小于8048. data base version is 7696 or less than 8048.
                        dbVersion = UpdateBasicToVersion8048(opt, trans);
                    }
                    if (dbVersion >= 8048 && dbVersion < 9430)
                    {
                        // 版本号大于或等于8048，小于9430. version is is 8048 or less than 9430.
                        dbVersion = UpdateBasicToVersion9430(opt, trans);
                    }
                    if (dbVersion >= 9430 && dbVersion < 10291)
                    {
                        // 版本号大于或等于9430，小于10291. version is is 9430 or less than 10291.
                        dbVersion = UpdateBasicToVersion10291(opt, trans);
                    }
                    if (dbVersion >= 10291 && dbVersion < 11586)
                    {
                        // 版本号大于或等于10291，小于11586. version is is 10291 or less than 11586.
                        dbVersion = UpdateBasicToVersion11586(opt, trans);
                    }
                    if (dbVersion >= 11586 && dbVersion < 12083)
                    {
                        // 版本号大于或等于11586，小于12083. version is is 11586 or less than 12083.
                        dbVersion = UpdateBasicToVersion12083(opt, trans);
                    }
                    // This is the only step that needs specialistDirectory, because it writes a
                    // rule file to disk as well as updating the database.
                    if (dbVersion >= 12083 && dbVersion < 12118)
                    {
                        // 版本号大于或等于12083，小于12118. version is is 12083 or less than 12118.
                        dbVersion = UpdatBasicToVersion12118(specialistDirectory, opt, trans);
                    }
                    if (dbVersion >= 12118 && dbVersion < 13516)
                    {
                        // 版本号大于或等于12118，小于13516. version is is 12118 or less than 13516.
                        dbVersion = UpdatBasicToVersion13516(opt, trans);
                    }
                    if (dbVersion >= 13516 && dbVersion < 13623)
                    {
                        // 版本号大于或等于13516，小于13623. version is is 13516 or less than 13623.
                        dbVersion = UpdatBasicToVersion13623(opt, trans);
                    }
                    if (dbVersion >= 13623 && dbVersion < 14670)
                    {
                        // 版本号大于或等于13623，小于14670. version is is 13623 or less than 14670.
                        dbVersion = UpdatBasicToVersion14670(opt, trans);
                    }
                    if (dbVersion >= 14670 && dbVersion < 14691)
                    {
                        // 版本号大于或等于14670，小于14691. version is is 14670 or less than 14691.
                        dbVersion = UpdatBasicToVersion14691(opt, trans);
                    }
                    if (dbVersion >= 14691 && dbVersion < 14718)
                    {
                        // 版本号大于或等于14691，小于14718. version is is 14691 or less than 14718.
                        dbVersion = UpdatBasicToVersion14718(opt, trans);
                    }
                    if (dbVersion >= 14718 && dbVersion < 15100)
                    {
                        // 版本号大于或等于14718，小于15100. version is is 14718 or less than 15100.
                        dbVersion = UpdatBasicToVersion15100(opt, trans);
                    }
                    if (dbVersion >= 15100 && dbVersion < 15288)
                    {
                        // 版本号大于或等于15100，小于15288. version is is 15100 or less than 15288.
                        dbVersion = UpdateBasicToVersion15288(opt, trans);
                    }
                    // This is the last step in the chain; after it, dbVersion holds whatever the
                    // 16001 step returns, and the end trace logs that value.
                    if (dbVersion >= 15288 && dbVersion < 16001)
                    {
                        // 版本号大于或等于15288，小于16001. version is is 15288 or less than 16001.
                        dbVersion = UpdateBasicToVersion16001(opt, trans);
                    }
                    GenericLogger<TraceLogger>.RecordInfo("End update basic db, version = {0}", dbVersion);
                    // Commit happens only after every applicable step has succeeded, so the basic
                    // database is never left partly upgraded.
                    trans.Commit();
                }
                catch (Exception ex)
                {
                    GenericLogger<ExceptionLogger>.RecordInfo(ex);
                    // trans is still null when Open or BeginTransaction throws, so the rollback is
                    // skipped in that case.
                    if (trans != null)
                        trans.Rollback();
                    throw;
                }
            }

        }

        /// <summary>
        /// Copies seven fixed tables from the main database into the basic database, replacing
        /// whatever the basic tables held. All reads finish and the main transaction commits before
        /// any basic write starts.
        /// </summary>
        private static int UpdateBasicToVersion7105(DBOperation opt, DbTransaction trans, string mainConnStr)
        {
            GenericLogger<TraceLogger>.RecordInfo("UpdateBasicToVersion7105");
            // Preset to this step's target version, which is then passed to AddUpdateVersion.
            int curVersion = 7105;
            List<string> lstTable = new List<string>(new string[]{"Analyzer", "Licence", "Lis", "RackOrder", "Specialist",
                                                                  "TubeOrder", "UserInfo"});
            Dictionary<string, DataTable> dicTables = new Dictionary<string, DataTable>();

            DBOperation optMain = new DBOperation(mainConnStr);
            DbTransaction transMain = null;
            using (var connMain = DataAccess.CreateConn(mainConnStr))
            {
                try
                {
                    connMain.Open();
                    // The main-database transaction only wraps the SELECTs, so they all see one
                    // consistent snapshot before it commits.
                    transMain = connMain.BeginTransaction(IsolationLevel.Serializable);
                    foreach (string tableName in lstTable)
                    {
                        // Table names come only from lstTable, never from input. Each result is
                        // stored under its table name for the insert loop.
                        string sql = string.Format("select * from {0}", tableName);
                        DataTable tb = optMain.Query(sql, transMain);
                        dicTables[tableName] = tb;
                    }
                    transMain.Commit();
                }
                catch (Exception ex)
                {
                    GenericLogger<ExceptionLogger>.RecordInfo(ex);
                    if (transMain != null)
                        transMain.Rollback();
                    throw;
                }
            }

            // Maps each column's CLR type to the DbType used for its insert parameter; double
            // columns are given DbType.Single. A column of any other type makes the dictionary
            // lookup in the loop throw KeyNotFoundException, which aborts the whole upgrade.
            Dictionary<Type, DbType> dicTypeMap = new Dictionary<Type, DbType>()
            {
                { typeof(bool),   DbType.Boolean  },
                { typeof(DateTime), DbType.DateTime  },
                { typeof(string), DbType.String  },
                { typeof(float), DbType.Single  },
                { typeof(double), DbType.Single  },
                { typeof(int),    DbType.Int32 },
            };

            try
            {// Insert to basic db.
                foreach (var p in dicTables)
                {
                    // delet data first.
                    string strSql = string.Format("delete from {0}", p.Key);
                    // Every target table is emptied before inserting, so the result is a
                    // replacement, not a merge. An empty source table leaves the basic table
                    // empty.
                    opt.ExecuteCommand(strSql, CommandType.Text, trans);

                    // insert table
                    DataTable tb = p.Value;
                    int rowsCount = tb.Rows.Count;
                    if (rowsCount > 0)
                    {
                        Dictionary<string, DbParameter> dicPara = new Dictionary<string, DbParameter>();
                        for (int i = 0; i < rowsCount; ++i)
                        {
                            // The dictionary is reused for every row, so it is cleared first;
                            // otherwise Add would throw on the second row's duplicate column
                            // names.
                            dicPara.Clear();
                            foreach (DataColumn col in tb.Columns)
                            {
                                string colName = col.ColumnName;
                                // There is one parameter per column, named @ plus the column name,
                                // and each carries that row's cell value as it is, including
                                // DBNull.
                                dicPara.Add(colName, DataAccess.CreateParameter("@" + colName,
                                    dicTypeMap[col.DataType], tb.Rows[i][col]));
                            }
                            opt.Insert(dicPara, p.Key, trans);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                throw;
            }

            // The version is recorded only after all seven tables have been copied.
            curVersion = AddUpdateVersion(opt, trans, curVersion);
            return curVersion;
        }

        /// <summary>
        /// Adds the LisOrders table and an index on its LisKey column. The CREATE statements have
        /// no IF NOT EXISTS, so a database that already has either object fails here and the whole
        /// upgrade rolls back.
        /// </summary>
        private static int UpdateBasicToVersion7696(DBOperation opt, DbTransaction trans)
        {
            int curVersion = 7696;

            // 1. Add table LisOrder for retrieving lisResults released to LIS but not retrieved from LIS.
            string sql = @"CREATE TABLE [LisOrders] (
                            [LisKey] text,
                            [Identifier] text UNIQUE,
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
                            [IsSuggestRecheck] bool NOT NULL DEFAULT 0,
                            [PatientType] text,
                            [PatientID] text,
                            [PatientName] text,
                            [PatientLastName] text,
                            [Gender] text,
                            [Birthday] datetime,
                            [Age] float,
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
                        );";
            // Identifier is declared UNIQUE, so two orders with the same non-null Identifier
            // cannot both be stored.
            opt.ExecuteCommand(sql, CommandType.Text, trans);

            sql = @"CREATE INDEX [IX_LisOrders_LisKey] On [LisOrders] ([LisKey])";
            opt.ExecuteCommand(sql, CommandType.Text, trans);

            return AddUpdateVersion(opt, trans, curVersion);
        }

        /// <summary>
        /// Adds a PatientArea column to TubeOrder. ALTER TABLE fills existing rows with NULL, so
        /// the update below sets them to an empty string instead.
        /// </summary>
        private static int UpdateBasicToVersion8048(DBOperation opt, DbTransaction trans)
        {
            int curVersion = 8048;
            opt.ExecuteCommand("ALTER TABLE TubeOrder Add PatientArea Text", CommandType.Text, trans);

            string sqlUpdate = @"Update TubeOrder set PatientArea = ''";
            opt.ExecuteCommand(sqlUpdate, CommandType.Text, trans);

            curVersion = AddUpdateVersion(opt, trans, curVersion);
            return curVersion;
        }

        /// <summary>
        /// Seeds reference data from RefGrpDefValue.xml. It writes one new RefRange, then one
        /// RefGroup per RefGrpMain row, each with the limits from the table named in that row's
        /// LimitTable column. Afterwards it adds the Guest column to UserInfo.
        /// </summary>
        private static int UpdateBasicToVersion9430(DBOperation opt, DbTransaction trans)
        {
            int curVersion = 9430;

            // 1. Ref
            string refGrpDefValuePath = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory,
                                                       "RefGrpDefValue.xml");
            DataSet dsRefData = new DataSet();
            dsRefData.Locale = CultureInfo.InvariantCulture;
            // ReadSchema takes the table layouts from the file's inline schema. A missing or
            // unreadable file throws here, before anything is written.
            dsRefData.ReadXml(refGrpDefValuePath, XmlReadMode.ReadSchema);
            DataTable dtRefGrpMain = dsRefData.Tables["RefGrpMain"];
            // Select with no filter returns every RefGrpMain row.
            DataRow[] drRefGrpMains = dtRefGrpMain.Select();

            // Set Value 'Ref' table
            string Identify = GuidCreator.NewGuid().ToString();
            // A single RefRange identifier is shared by every group created in the loop below.
            SetValueRefRangeTable(Identify, opt, trans);

            foreach (DataRow drRefGrpMain in drRefGrpMains)
            {
                // Before using Identify for [Ref], Identify is CodeName.CodeName 
                // is unique for Ref.
                // But we could not modify enum IDS_REF_SPECIFICITY_ADULT_CHARGED_AND_NATIVE, about 
                // enum IDS_REF_SPECIFICITY_ADULT_CHARGED_AND_NATIVE="Charged and Native", so we need 
                // to create a uiquely identifier.
                // We could not use RefRangeIdentify as RefGroup for different RefRange might have same name and different RefRangeIdentify,
                // Such as "Default RefGroup" may have two differect child RefGroup have same name "Charged and Native", but 
                // different RefRange Identify 

                // 2. RefGroup
                string RefGroupIdentify = GuidCreator.NewGuid().ToString();
                string LimitTableName = drRefGrpMain["LimitTable"].ToString();
                string Name = drRefGrpMain["Name"].ToString();

                // The limit rows for this group live in a separate DataSet table, named by the
                // group row's LimitTable value.
                DataTable dtRefGrpSub = dsRefData.Tables[LimitTableName];
                SetValueRefGroupTable(Identify, RefGroupIdentify, Name, drRefGrpMain, opt, trans);

                // 3. RefLimit
                SetValueRefLimitTable(RefGroupIdentify, dtRefGrpSub, opt, trans);
            }

            // 4. Add new column
            opt.ExecuteCommand("ALTER TABLE UserInfo Add Guest BOOL NOT NULL DEFAULT 0", CommandType.Text, trans);

            // Sets Guest to 0 explicitly on every existing row, in addition to the column default.
            string sqlUpdate = @"Update UserInfo set Guest = 0";
            opt.ExecuteCommand(sqlUpdate, CommandType.Text, trans);

            curVersion = AddUpdateVersion(opt, trans, curVersion);
            return curVersion;
        }

        /// <summary>
        /// Adds the IsUsing flag to Lis and sets it to 0 on every existing row.
        /// </summary>
        private static int UpdateBasicToVersion10291(DBOperation opt, DbTransaction trans)
        {
            int curVersion = 10291;
            opt.ExecuteCommand("ALTER TABLE Lis Add IsUsing BOOL NOT NULL DEFAULT 0", CommandType.Text, trans);

            string sqlUpdate = @"Update Lis set IsUsing = 0";
            opt.ExecuteCommand(sqlUpdate, CommandType.Text, trans);

            curVersion = AddUpdateVersion(opt, trans, curVersion);
            return curVersion;
        }

        /// <summary>
        /// Adds the reference groups from RefGrpDefValue_V11586.xml to the existing RefRange rather
        /// than creating a new range, using the same group-then-limits pattern as the 9430 step.
        /// </summary>
        private static int UpdateBasicToVersion11586(DBOperation opt, DbTransaction trans)
        {
            int curVersion = 11586;

            // 1. Ref
            string refGrpDefValuePath = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory,
                                                       "RefGrpDefValue_V11586.xml");
            DataSet dsRefData = new DataSet();
            dsRefData.Locale = CultureInfo.InvariantCulture;
            dsRefData.ReadXml(refGrpDefValuePath, XmlReadMode.ReadSchema);

            string Identifier = string.Empty;
            // Only the first returned RefRange row's Identify is used. If RefRange is empty,
            // Identifier stays empty and the new groups are inserted with that empty key.
            using (var dt = opt.Query("select * from RefRange", trans))
            {
                if (dt != null && dt.Rows.Count > 0)
                {
                    Identifier = dt.Rows[0]["Identify"].ToString();
                }
            }


            DataTable dtRefGrpMain = dsRefData.Tables["RefGrpMain"];
            DataRow[] drRefGrpMains = dtRefGrpMain.Select();

            foreach (DataRow drRefGrpMain in drRefGrpMains)
            {
                // 2. RefGroup
                string RefGroupIdentify = GuidCreator.NewGuid().ToString();
                string LimitTableName = drRefGrpMain["LimitTable"].ToString();
                string Name = drRefGrpMain["Name"].ToString();

                DataTable dtRefGrpSub = dsRefData.Tables[LimitTableName];
                SetValueRefGroupTable(Identifier, RefGroupIdentify, Name, drRefGrpMain, opt, trans);

                // 3. RefLimit
                SetValueRefLimitTable(RefGroupIdentify, dtRefGrpSub, opt, trans);
            }

            curVersion = AddUpdateVersion(opt, trans, curVersion);
            return curVersion;
        }

        /// <summary>
        /// Adds two CRP limits, ConCrp and HSCrp, each 0 to 4.00 mg/L, to every RefGroup with a
        /// non-empty Identify. There is no existence check, so the version gate is what keeps the
        /// rows from being duplicated. For example, 3 groups gain 6 rows.
        /// </summary>
        private static int UpdateBasicToVersion12083(DBOperation opt, DbTransaction trans)
        {
            int curVersion = 12083;

            string sqlInsertRefLimit_Crp = "Insert Into RefLimit ([RefGroupKey], [Name], [Unit], [High], [DefaultHigh], [Low], [DefaultLow]) "
                                        + "   Values(@RefGroupKey, @Name, @Unit, @High, @DefaultHigh, @Low, @DefaultLow)";

            // Query returns a DataTable despite the variable name; the using block disposes it
            // after the loop.
            using (var reader = opt.Query("select Identify from RefGroup", trans))
            {
                if (reader != null && reader.Rows.Count > 0)
                {
                    string identify = string.Empty;
                    foreach (DataRow row in reader.Rows)
                    {
                        identify = row["Identify"].ToString();
                        // Groups with an empty Identify get no CRP limits.
                        if (!String.IsNullOrEmpty(identify))
                        {
                            opt.ExecuteCommand(sqlInsertRefLimit_Crp, CommandType.Text, trans,
                                DataAccess.CreateParameter("@RefGroupKey", DbType.String, identify),
                                DataAccess.CreateParameter("@Name", DbType.String, "ConCrp"),
                                DataAccess.CreateParameter("@Unit", DbType.String, "mg/L"),
                                DataAccess.CreateParameter("@High", DbType.Double, 4.00),
                                DataAccess.CreateParameter("@DefaultHigh", DbType.Double, 4.00),
                                DataAccess.CreateParameter("@Low", DbType.Double, 0D),
                                DataAccess.CreateParameter("@DefaultLow", DbType.Double, 0D));

                            opt.ExecuteCommand(sqlInsertRefLimit_Crp, CommandType.Text, trans,
                                DataAccess.CreateParameter("@RefGroupKey", DbType.String, identify),
                                DataAccess.CreateParameter("@Name", DbType.String, "HSCrp"),
                                DataAccess.CreateParameter("@Unit", DbType.String, "mg/L"),
                                DataAccess.CreateParameter("@High", DbType.Double, 4.00),
                                DataAccess.CreateParameter("@DefaultHigh", DbType.Double, 4.00),
                                DataAccess.CreateParameter("@Low", DbType.Double, 0D),
                                DataAccess.CreateParameter("@DefaultLow", DbType.Double, 0D));
                        }
                    }
                }
            }

            curVersion = AddUpdateVersion(opt, trans, curVersion);
            return curVersion;
        }

        /// <summary>
        /// Registers the BC7500SerialsAutoAudit specialist row pointing at 7500Rule.rule, then
        /// copies the default 7500 rule file into specialistDirectory under that name so the row's
        /// GraphFile exists on disk.
        /// </summary>
        private static int UpdatBasicToVersion12118(string specialistDirectory, DBOperation opt, DbTransaction trans)
        {
            int curVersion = 12118;

            string sqlInsert_Specialist = "Insert Into [Specialist] ([Identifier], [Usage], [GraphVersion], [GraphFile], [PromptGraphFile]) "
                                        + "   Values(@Identifier, @Usage, @GraphVersion, @GraphFile, @PromptGraphFile)";

            // Insert BC7500SerialsAutoAudit
            opt.ExecuteCommand(sqlInsert_Specialist, CommandType.Text, trans,
                DataAccess.CreateParameter("@Identifier", DbType.String, "BC7500SerialsAutoAudit"),
                DataAccess.CreateParameter("@Usage", DbType.Int32, 6),
                DataAccess.CreateParameter("@GraphVersion", DbType.Int32, 1),
                DataAccess.CreateParameter("@GraphFile", DbType.String, "7500Rule.rule"),
                DataAccess.CreateParameter("@PromptGraphFile", DbType.String, string.Empty));

            // Put new specialist graph file in the target directory
            OverWriteFile(Default7500RulePath, Path.Combine(specialistDirectory, "7500Rule.rule"));

            // The version is recorded only after both the insert and the file copy have succeeded.
            curVersion = AddUpdateVersion(opt, trans, curVersion);
            return curVersion;
        }

        /// <summary>
        /// Ensures every RefGroup has a DefaultCrp limit, 0 to 4.00 mg/L, inserting one only where
        /// none exists. Unlike the 12083 step, this check makes the insert safe to repeat without
        /// creating duplicates.
        /// </summary>
        private static int UpdatBasicToVersion13516(DBOperation opt, DbTransaction trans)
        {
            int curVersion = 13516;
            string sqlQueryRefLimitKeys = @"Select * from [RefGroup]";
            List<string> refLimitKeys = new List<string>();
            using (var reader = opt.Query(sqlQueryRefLimitKeys, trans))
            {
                if (reader != null && reader.Rows.Count > 0)
                {
                    foreach (DataRow row in reader.Rows)
                    {
                        // Every RefGroup Identify is collected, including empty ones, and each is
                        // checked below.
                        refLimitKeys.Add(row["Identify"].ToString());
                    }
                }
            }
            string sqlQueryRefLimit = @"Select * from [RefLimit] Where [RefGroupKey]=@RefGroupKey and [Name]='DefaultCrp'";
            string sqlInsertRefLimit = @"Insert Into [RefLimit] ([RefGroupKey],[Name],[Unit],[High],[DefaultHigh],[Low],[DefaultLow]) "
                                        + "   Values(@RefGroupKey, @Name, @Unit, @High, @DefaultHigh,@Low,@DefaultLow)";
            foreach (var refLimitKey in refLimitKeys)
            {
                bool refLimitExiste = false;
                // There is one lookup per group, matching both the group key and the name
                // DefaultCrp. For example, with groups A and B, where A already has DefaultCrp,
                // only B gains a row.
                using(var dt = opt.Query(sqlQueryRefLimit, trans, DataAccess.CreateParameter("@RefGroupKey", DbType.String,refLimitKey)))
                {
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        refLimitExiste = true;
                    }
                }
                if (!refLimitExiste)
                {
                    opt.ExecuteCommand(sqlInsertRefLimit, CommandType.Text, trans,DataAccess.CreateParameter("@RefGroupKey", DbType.String,refLimitKey),
                                                                  DataAccess.CreateParameter("@Name", DbType.String, "DefaultCrp"),
                                                                  DataAccess.CreateParameter("@Unit", DbType.String, "mg/L"),
                                                                  DataAccess.CreateParameter("@High", DbType.Double, 4.00),
                                                                  DataAccess.CreateParameter("@DefaultHigh", DbType.Double, 4.00),
                                                                  DataAccess.CreateParameter("@Low", DbType.Double, 0D),
                                                                  DataAccess.CreateParameter("@DefaultLow", DbType.Double, 0D));
                }
            }
            // The version is recorded after every group has been checked.
            curVersion = AddUpdateVersion(opt, trans, curVersion);
            return curVersion;
        }
    }
}
