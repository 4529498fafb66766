/*
 * Defines database upgrade steps for fixed version numbers. Each step runs on a transaction
 * supplied by the caller, passes its version to AddUpdateVersion at the end and returns what that
 * call gives back. The steps add columns to RefRange and Analyzer, and seed a reference range with
 * one group and six limits. They also add RackOrder rows for parent analyzers found in the
 * Analyzer table, add an SAA limit to the groups of one reference range, and rescale the default
 * upper limits of CRP-type parameters by each row's unit. Every statement goes through the same
 * DBOperation and DbTransaction, so a query later in a step sees rows written earlier in that
 * step; the helpers check and insert RackOrder rows, convert and write one DefaultHigh, and create
 * and fill the RefRange and RefGroup tables.
 */
namespace Quavito.Hematology.Xpert.UpdateDB
{
    #region using

    using System;
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Data.SQLite;
    using System.Linq;
    using Quavito.Hematology.CommonTypes;
    using Quavito.Hematology.ConfigService;
    using Quavito.Hematology.DataBaseService;
    using Quavito.Hematology.Logger;
    using Quavito.Hematology.Utility;
    using System.Data;
    #endregion

    /// <summary>
    /// 为所有的DB升级版本提供操作方法
    /// </summary>
    public static partial class Program
    {
        /// <summary>
        /// 更新人员数据库，增加简易报告标记
        /// </summary>
        /// <param name="opt">
        /// 数据库操作工具
        /// </param>
        /// <param name="trans">
        /// 公用事务
        /// </param>
        /// <returns>
        /// 返回版本号
        /// </returns>
        private static int UpdatBasicToVersion13623(DBOperation opt, DbTransaction trans)
        {
            // Version stamped by this step; it goes through AddUpdateVersion at the end, and the
            // value that call returns becomes the method's result.
            int version = 13623;
            // Must run before the inserts below because they name ReportType. NOT NULL with
            // DEFAULT 1 gives every RefRange row already present the value 1, and the lookup in
            // version 15100 filters on that value.
            opt.ExecuteCommand("ALTER TABLE RefRange Add ReportType INT NOT NULL DEFAULT 1", CommandType.Text, trans);

            #region  保存人员项目信息
            // The new range row is inserted with ReportType 2, so it stays distinct from the
            // existing rows that received the column default 1.
            string insertQ = "Insert Into RefRange ([Identify], [ReportType]) Values(@Identify, @ReportType)";
            string refRangeKey;
            string refGroupKey;
            string ratioSql;
            string refLimitSql;
            // insert RefRange
            refRangeKey = GuidCreator.NewGuid().ToString();
            // The freshly generated key becomes this row's Identify, and below it also becomes the
            // RefRangeKey of the new group, which is what ties the group to this range.
            opt.ExecuteCommand(
                insertQ,
                CommandType.Text,
                trans,
                DataAccess.CreateParameter("@Identify", DbType.String, refRangeKey),
                DataAccess.CreateParameter("@ReportType", DbType.Int32, 2));

            // 简易报告参考组和项目表格
            refGroupKey = GuidCreator.NewGuid().ToString();
            // One group spanning age 0 with AgeType.None up to 999 years, with gender Unknown and
            // GroupType Common. Each default column gets the same value as its working column, and
            // its Identify, refGroupKey, is what every RefLimit row below points to.
            ratioSql = "Insert Into RefGroup ([RefRangeKey], [Identify], [DefaultRefGroupName], [RefGroupName], [GroupType], [DefaultUpperAge], [UpperAge], [DefaultUpperAgeType], [UpperAgeType], [DefaultDownAge], [DownAge], [DefaultDownAgeType], [DownAgeType], [Gender], [DefaultGender]) Values(@RefRangeKey, @Identify, @DefaultRefGroupName, @RefGroupName, @GroupType, @DefaultUpperAge, @UpperAge, @DefaultUpperAgeType, @UpperAgeType, @DefaultDownAge, @DownAge, @DefaultDownAgeType, @DownAgeType, @Gender, @DefaultGender)";
            opt.ExecuteCommand(
                ratioSql,
                CommandType.Text,
                trans,
                DataAccess.CreateParameter("@RefRangeKey", DbType.String, refRangeKey),
                DataAccess.CreateParameter("@Identify", DbType.String, refGroupKey),
                DataAccess.CreateParameter("@DefaultRefGroupName", DbType.String, "IDS_STATE_HBA1C"),
                DataAccess.CreateParameter("@RefGroupName", DbType.String, "IDS_STATE_HBA1C"),
                DataAccess.CreateParameter("@GroupType", DbType.Int32, (int)RefGroupType.Common),
                DataAccess.CreateParameter("@DefaultUpperAge", DbType.Int32, 999),
                DataAccess.CreateParameter("@UpperAge", DbType.Int32, 999),
                DataAccess.CreateParameter("@DefaultUpperAgeType", DbType.Int32, (int)AgeType.Year), 
                DataAccess.CreateParameter("@UpperAgeType", DbType.Int32, (int)AgeType.Year),
                DataAccess.CreateParameter("@DefaultDownAge", DbType.Int32, 0),
                DataAccess.CreateParameter("@DownAge", DbType.Int32, 0),
                DataAccess.CreateParameter("@DefaultDownAgeType", DbType.Int32, (int)AgeType.None),
                DataAccess.CreateParameter("@DownAgeType", DbType.Int32, (int)AgeType.None),
                DataAccess.CreateParameter("@Gender", DbType.Int32, (int)GenderType.Unknown),
                DataAccess.CreateParameter("@DefaultGender", DbType.Int32, (int)GenderType.Unknown));

            // The same statement text is reused for six limit rows. Each passes the same
            // refGroupKey with its own Name, Unit, High and Low, and sets the Default columns
            // equal to the working ones.
            refLimitSql = "Insert Into RefLimit ([RefGroupKey], [Name], [Unit], [High], [DefaultHigh], [Low], [DefaultLow]) Values(@RefGroupKey, @Name, @Unit, @High, @DefaultHigh, @Low, @DefaultLow)";

            // Hba1cIfcc limits run from 20 to 42 in mmol/mol.
            opt.ExecuteCommand(
                refLimitSql,
                CommandType.Text,
                trans,
                DataAccess.CreateParameter("@RefGroupKey", DbType.String, refGroupKey),
                DataAccess.CreateParameter("@Name", DbType.String, "Hba1cIfcc"),
                DataAccess.CreateParameter("@Unit", DbType.String, "mmol/mol"),
                DataAccess.CreateParameter("@High", DbType.Double, 42d), 
                DataAccess.CreateParameter("@DefaultHigh", DbType.Double, 42),
                DataAccess.CreateParameter("@Low", DbType.Double, 20),
                DataAccess.CreateParameter("@DefaultLow", DbType.Double, 20));

            // Hba1cNgsp limits run from 4 to 6 in %(NGSP).
            opt.ExecuteCommand(
                refLimitSql,
                CommandType.Text,
                trans,
                DataAccess.CreateParameter("@RefGroupKey", DbType.String, refGroupKey),
                DataAccess.CreateParameter("@Name", DbType.String, "Hba1cNgsp"),
                DataAccess.CreateParameter("@Unit", DbType.String, "%(NGSP)"),
                DataAccess.CreateParameter("@High", DbType.Double, 6),
                DataAccess.CreateParameter("@DefaultHigh", DbType.Double, 6),
                DataAccess.CreateParameter("@Low", DbType.Double, 4),
                DataAccess.CreateParameter("@DefaultLow", DbType.Double, 4));

            // Hba1cMonos limits run from 2.9 to 5 in %(Mono-S).
            opt.ExecuteCommand(
                refLimitSql,
                CommandType.Text,
                trans,
                DataAccess.CreateParameter("@RefGroupKey", DbType.String, refGroupKey),
                DataAccess.CreateParameter("@Name", DbType.String, "Hba1cMonos"),
                DataAccess.CreateParameter("@Unit", DbType.String, "%(Mono-S)"),
                DataAccess.CreateParameter("@High", DbType.Double, 5),
                DataAccess.CreateParameter("@DefaultHigh", DbType.Double, 5),
                DataAccess.CreateParameter("@Low", DbType.Double, 2.9),
                DataAccess.CreateParameter("@DefaultLow", DbType.Double, 2.9));

            // Hbf and the Hba1 row below share the band 0 to 99.9 in percent.
            opt.ExecuteCommand(
                refLimitSql,
                CommandType.Text,
                trans,
                DataAccess.CreateParameter("@RefGroupKey", DbType.String, refGroupKey),
                DataAccess.CreateParameter("@Name", DbType.String, "Hbf"),
                DataAccess.CreateParameter("@Unit", DbType.String, "%"),
                DataAccess.CreateParameter("@High", DbType.Double, 99.9),
                DataAccess.CreateParameter("@DefaultHigh", DbType.Double, 99.9),
                DataAccess.CreateParameter("@Low", DbType.Double, 0d),
                DataAccess.CreateParameter("@DefaultLow", DbType.Double, 0d));
            
            opt.ExecuteCommand(
                refLimitSql,
                CommandType.Text,
                trans,
                DataAccess.CreateParameter("@RefGroupKey", DbType.String, refGroupKey),
                DataAccess.CreateParameter("@Name", DbType.String, "Hba1"),
                DataAccess.CreateParameter("@Unit", DbType.String, "%"),
                DataAccess.CreateParameter("@High", DbType.Double, 99.9),
                DataAccess.CreateParameter("@DefaultHigh", DbType.Double, 99.9),
                DataAccess.CreateParameter("@Low", DbType.Double, 0d),
                DataAccess.CreateParameter("@DefaultLow", DbType.Double, 0d));

            // Eag is the only limit here in mmol/L, spanning 0 to 55.5.
            opt.ExecuteCommand(
                refLimitSql,
                CommandType.Text,
                trans,
                DataAccess.CreateParameter("@RefGroupKey", DbType.String, refGroupKey),
                DataAccess.CreateParameter("@Name", DbType.String, "Eag"),
                DataAccess.CreateParameter("@Unit", DbType.String, "mmol/L"),
                DataAccess.CreateParameter("@High", DbType.Double, 55.5),
                DataAccess.CreateParameter("@DefaultHigh", DbType.Double, 55.5),
                DataAccess.CreateParameter("@Low", DbType.Double, 0d),
                DataAccess.CreateParameter("@DefaultLow", DbType.Double, 0d));

            #endregion
             // The version is recorded last, after every insert above has been issued on the same
             // transaction.
             version = Program.AddUpdateVersion(opt, trans, version);
             return version;
        }

        /// <summary>
        /// 更新操作仪器数据库，为仪器增加A1c任务
        /// </summary>
        /// <param name="opt">
        /// 数据库操作工具
        /// </param>
        /// <param name="trans">
        /// 公用事务
        /// </param>
        /// <returns>
        ///代表当前版本号
        /// </returns>
        private static int UpdatBasicToVersion14670(DBOperation opt, DbTransaction trans)
        {
            int version = 14670;

            #region 在Rackorder中，为每台仪器增加A1c任务
            // Collects the distinct ParentKey values of Analyzer rows whose LevelType is 1; these
            // keys become the FlowLineKey values that may receive the new RackOrder row.
            List<string> analyzersList = new List<string>();
            string levelType;
            string cloneParent;
            using (DataTable sysSR = opt.Query("select * from Analyzer", trans))
            {
                if (sysSR != null && sysSR.Rows.Count > 0)
                {
                    foreach (DataRow tmpKeyRow in sysSR.Rows)
                    {
                        // LevelType is compared by its string form, so the cell must read back as
                        // the text 1.
                        levelType = tmpKeyRow["LevelType"].ToString();
                        if (levelType == "1")
                        {
                            // A database NULL arrives as DBNull rather than null, so the ToString
                            // branch runs and yields an empty string, which the next check skips.
                            cloneParent = tmpKeyRow["ParentKey"] == null ? string.Empty : tmpKeyRow["ParentKey"].ToString();

                            // Contains keeps the list free of duplicates, so several child rows
                            // under one parent lead to at most one insert for that parent.
                            if (!string.IsNullOrEmpty(cloneParent) && !analyzersList.Contains(cloneParent))
                            {
                                analyzersList.Add(cloneParent);
                            }
                        }
                    }
                }
            }

            // Insert text for one RackOrder row; the loop below uses it only for analyzers that
            // lack a matching row.
            string valueQuery3 = "Insert Into RackOrder ([FlowLineKey], [RackType], [StartRange], [EndRange], [AnalyseItems], [Code], [IsReexamRack]) Values(@FlowLineKey, @RackType, @StartRange, @EndRange, @AnalyseItems, @Code, @IsReexamRack)";
            bool isFound;
            int rackType;
            string tmpRackType;
            foreach (var tmpGivenAnalyzerId in analyzersList)
            {
                // isFound and rackType are reset for each analyzer. A match needs FlowLineKey
                // equal to the analyzer, RackType equal to RackType.Default as integer text, and
                // Code 008.
                isFound = false;
                rackType = (int)RackType.Default;
                tmpRackType = rackType.ToString();
                // RackOrder is read again for every analyzer, so the scan also sees rows inserted
                // by earlier iterations of this loop on the same transaction.
                using (DataTable table = opt.Query("select * from RackOrder", trans))
                {
                    if (table != null && table.Rows.Count > 0)
                    {
                        foreach (DataRow row in table.Rows)
                        {
                            string givenAnalyzerId = row["FlowLineKey"].ToString();
                            string givenRackType = row["RackType"].ToString();
                            if (tmpGivenAnalyzerId == givenAnalyzerId && tmpRackType == givenRackType)
                            {
                                string givenTaskItemCode = row["Code"].ToString();
                                // The scan does not stop at a hit and only ever sets isFound to
                                // true, so a single matching row is enough to skip the insert.
                                if (givenTaskItemCode == "008")
                                {
                                    isFound = true;
                                }
                            }
                        }
                    }
                }

                // The inserted row has StartRange and EndRange 0, items A1C, code 008 and
                // IsReexamRack false. Its code and rack type are exactly what the check above
                // looks for, so running the step again adds no second copy.
                if (!isFound)
                {
                    opt.ExecuteCommand(
                   valueQuery3,
                   CommandType.Text,
                   trans,
                   DataAccess.CreateParameter("@FlowLineKey", DbType.String, tmpGivenAnalyzerId),
                   DataAccess.CreateParameter("@RackType", DbType.Int32, rackType),
                   DataAccess.CreateParameter("@StartRange", DbType.Int32, 0),
                   DataAccess.CreateParameter("@EndRange", DbType.Int32, 0),
                   DataAccess.CreateParameter("@AnalyseItems", DbType.String, "A1C"),
                   DataAccess.CreateParameter("@Code", DbType.String, "008"),
                   DataAccess.CreateParameter("@IsReexamRack", DbType.Boolean, false));
                }
            }
            #endregion

            version = Program.AddUpdateVersion(opt, trans, version);
            return version;
        }

        /// <summary>
        /// 更新操作仪器数据库，为Analyzer增加Receivedir和Senddir两个字段
        /// </summary>
        /// <param name="opt">
        /// 数据库操作工具
        /// </param>
        /// <param name="trans">
        /// 公用事务
        /// </param>
        /// <returns>
        ///代表当前版本号
        /// </returns>
        private static int UpdatBasicToVersion14691(DBOperation opt, DbTransaction trans)
        {
            int version = 14691;
            // SQLite's ALTER TABLE ADD takes one column per statement, hence two commands; rows
            // already in Analyzer get an empty string in both new columns.
            opt.ExecuteCommand("ALTER TABLE Analyzer Add ReceiveDir Text DEFAULT ''", CommandType.Text, trans);
            opt.ExecuteCommand("ALTER TABLE Analyzer Add SendDir Text DEFAULT ''", CommandType.Text, trans);

            version = Program.AddUpdateVersion(opt, trans, version);
            return version;
        }

        /// <summary>
        /// 更新操作仪器数据库，增加CDR、SMST和A1c任务
        /// </summary>
        /// <param name="opt">
        /// 数据库操作工具
        /// </param>
        /// <param name="trans">
        /// 公用事务
        /// </param>
        /// <returns>
        ///代表当前版本号
        /// </returns>
        private static int UpdatBasicToVersion14718(DBOperation opt, DbTransaction trans)
        {
            int version = 14718;
            // Parents collected here belong to Analyzer rows with LevelType 2 on channel 0, unlike
            // the LevelType 1 filter of version 14670.
            List<string> analyzersList = new List<string>();

            using (DataTable sysSR = opt.Query("Select * from Analyzer", trans))
            {
                // tmpChannel stays 0 and is compared as the text "0" against each row's Channel
                // value.
                int tmpChannel = 0;
                if (sysSR != null && sysSR.Rows.Count > 0)
                {
                    string cloneParent;
                    string cloneLevelType;
                    string cloneChannel;
                    foreach (DataRow tmpKeyRow in sysSR.Rows)
                    {
                        // As in version 14670, a NULL ParentKey turns into an empty string through
                        // DBNull.ToString and fails the IsNullOrEmpty test.
                        cloneParent = tmpKeyRow["ParentKey"] == null ? string.Empty : tmpKeyRow["ParentKey"].ToString();
                        cloneLevelType = tmpKeyRow["LevelType"].ToString();
                        cloneChannel = tmpKeyRow["Channel"].ToString();
                        if (!string.IsNullOrEmpty(cloneParent) && cloneLevelType == "2"
                            && cloneChannel == tmpChannel.ToString() && !analyzersList.Contains(cloneParent))
                        {
                            analyzersList.Add(cloneParent);
                        }
                    }
                }
            }

            // RackOrder is read only once for all analyzers. The analyzer list holds no duplicates
            // and each insert below uses a different code, so no later check depends on a row
            // added inside this loop.
            using (DataTable table = opt.Query("Select * from RackOrder", trans))
            {
                foreach (var givenAnalyzerId in analyzersList)
                {
                    //check whether CDR exist, add it if not exist
                    if (!CheckFactoryRackOrderExist(table, givenAnalyzerId, "001"))
                    {
                        // Each of the three codes is checked and inserted on its own, so an
                        // analyzer that lacks only SMST gets just that one row.
                        AddFactoryRackOrder(opt, trans, givenAnalyzerId, "CDR", "001");
                    }

                    //check whether SMST exist, add it if not exist
                    if (!CheckFactoryRackOrderExist(table, givenAnalyzerId, "005"))
                    {
                        AddFactoryRackOrder(opt, trans, givenAnalyzerId, "SMST", "005");
                    }

                    //check whether A1c exist, add it if not exist
                    if (!CheckFactoryRackOrderExist(table, givenAnalyzerId, "008"))
                    {
                        AddFactoryRackOrder(opt, trans, givenAnalyzerId, "A1C", "008");
                    }
                }
            }

            version = Program.AddUpdateVersion(opt, trans, version);
            return version;
        }

        /// <summary>
        /// 更新人员数据库，为RefLimit增加SAA项目
        /// </summary>
        /// <param name="opt">
        /// 数据库操作工具
        /// </param>
        /// <param name="trans">
        /// 公用事务
        /// </param>
        /// <returns>
        /// 返回版本号
        /// </returns>
        private static int UpdatBasicToVersion15100(DBOperation opt, DbTransaction trans)
        {
            int version = 15100;
            string refRangeKey = string.Empty;

            #region 获取默认报告类型的refRangeKey
            // ReportType 1 is the default that version 13623 gave to rows already in RefRange,
            // while the range inserted there carries 2, so that range is not picked here.
            string sql = "SELECT * FROM [RefRange] WHERE ReportType=@ReportType";
            using (DataTable reportInfo = opt.Query(sql, trans, DataAccess.CreateParameter("@ReportType", DbType.Int32, 1)))
            {
                if (reportInfo != null && reportInfo.Rows.Count > 0)
                {
                    // Only the first matching row is used; if several ranges carry ReportType 1,
                    // only the groups of that first one get SAA limits.
                    refRangeKey = reportInfo.Rows[0]["Identify"].ToString();
                }
            }
            #endregion

            #region 为所有的参考组插入SAA任务
            string refGroupSql = "Select * from [RefGroup] WHERE RefRangeKey=@RefRangeKey";
            // Group keys are copied into a list so that the group DataTable is disposed before the
            // per-group queries and inserts run.
            List<string> refGroupKeys = new List<string>();
            using (DataTable refGroupInfo = opt.Query(refGroupSql, trans, DataAccess.CreateParameter("@RefRangeKey", DbType.String, refRangeKey)))
            {
                if (refGroupInfo != null && refGroupInfo.Rows.Count > 0)
                {
                    foreach (DataRow row in refGroupInfo.Rows)
                    {
                        refGroupKeys.Add(row["Identify"].ToString());
                    }
                }
            }

            foreach (var refGroupKey in refGroupKeys)
            {
                bool isFound = false;

                // The existence check is done per group, so a group that already has an SAA row is
                // left untouched and rerunning the step adds nothing twice.
                string findRefLimitSql = "Select * from [RefLimit] Where [RefGroupKey]=@RefGroupKey and [Name]='SAA'";
                using (DataTable refGroup = opt.Query(findRefLimitSql, trans, DataAccess.CreateParameter("@RefGroupKey", DbType.String, refGroupKey)))
                {
                    if (refGroup != null && refGroup.Rows.Count > 0)
                    {
                        isFound = true;
                    }
                }

                if (!isFound)
                {
                    // SAA starts at 0 to 10 mg/L, with the Default columns matching the working
                    // ones.
                    string insertSql = "Insert Into [RefLimit] ([RefGroupKey],[Name],[Unit],[High],[DefaultHigh],[Low],[DefaultLow]) Values(@RefGroupKey, @Name, @Unit, @High, @DefaultHigh,@Low,@DefaultLow)";
                    opt.ExecuteCommand(
                        insertSql,
                        CommandType.Text,
                        trans,
                        DataAccess.CreateParameter("@RefGroupKey", DbType.String, refGroupKey),
                        DataAccess.CreateParameter("@Name", DbType.String, "SAA"),
                        DataAccess.CreateParameter("@Unit", DbType.String, "mg/L"),
                        DataAccess.CreateParameter("@High", DbType.Double, 10d),
                        DataAccess.CreateParameter("@DefaultHigh", DbType.Double, 10d),
                        DataAccess.CreateParameter("@Low", DbType.Double, 0d),
                        DataAccess.CreateParameter("@DefaultLow", DbType.Double, 0d));
                }
            }
            #endregion
            
            version = Program.AddUpdateVersion(opt, trans, version);
            return version;
        }

        /// <summary>
        /// 按各参考组的单位更新CRP类参数的默认上限
        /// </summary>
        /// <param name="opt">
        /// 数据库操作工具
        /// </param>
        /// <param name="trans">
        /// 公用事务
        /// </param>
        /// <returns>
        /// 版本号
        /// </returns>
        private static int UpdateBasicToVersion15288(DBOperation opt, DbTransaction trans)
        {
            int version = 15288;

            //参数名对应升级后的默认上限值及其单位
            var paramsName2Info = CollectionAdditory.CreateDictionary<string, Pair<double, string>>("Crp", new Pair<double, string>(6, "mg/L"),
                "ConCrp", new Pair<double, string>(6, "mg/L"),
                "HSCrp", new Pair<double, string>(1, "mg/L"),
                "DefaultCrp", new Pair<double, string>(6, "mg/L"));

            using (DataTable refLimit = opt.Query("SELECT * FROM RefLimit", trans))
            {
                // A missing or empty RefLimit table is only logged and no row changes, but the
                // version is still recorded below.
                if (refLimit == null || refLimit.Rows.Count <= 0)
                {
                    TraceLogger.RecordInfo("Program.UpdatBasicToVersion15288:DataTable refLimit is {0}", refLimit);
                }
                else
                {
                    // Select with no filter returns every row; the rows are copied into a list so
                    // that it can be filtered once per parameter name.
                    List<DataRow> refLimitRows = refLimit.Select().ToList();

                    var paramsName = paramsName2Info.ToList();

                    paramsName.ForEach(info =>
                    {
                        string paramName = info.Key;
                        double upgradeDefaulthigh = info.Value.First;
                        string upgradeUnit = info.Value.Second;
                        // Name matching uses C# string equality, so it is exact and
                        // case-sensitive: a row named crp would not match Crp.
                        var matchedRows = refLimitRows.Where(reflimit => reflimit["Name"].ToString() == paramName);

                        //同一参数可能存在不同单位，按各行的单位换算后更新
                        foreach (var row in matchedRows)
                        {
                            // The dictionary's unit is passed as the source unit and the row's own
                            // unit as the target. For example, a Crp row stored in mg/L asks for 6
                            // converted from mg/L to mg/L. The boolean result is not used.
                            UpdateDefaultHighByUnit(row["RefGroupKey"].ToString(), paramName, upgradeUnit, row["Unit"].ToString(), opt, trans, upgradeDefaulthigh);
                        }
                    });
                }
            }

            version = Program.AddUpdateVersion(opt, trans, version);
            return version;
        }

        /// <summary>
        /// 更新指定分析物指定组的单元范围
        /// </summary>
        /// <param name="groupKey">
        /// 组ID
        /// </param>
        /// <param name="name">
        /// 分析物
        /// </param>
        /// <param name="srcUnit">
        /// 源单位
        /// </param>
        /// <param name="dstUnit">
        /// 目标单位
        /// </param>
        /// <param name="opt">
        /// 操作数据库对象
        /// </param>
        /// <param name="trans">
        /// Db 事务
        /// </param>
        /// <param name="upgradeDefaulthigh">
        /// 矫正前的值
        /// </param>
        /// <returns>
        /// 是否修改
        /// </returns>
        private static bool UpdateDefaultHighByUnit(string groupKey, string name, string srcUnit, string dstUnit, DBOperation opt, DbTransaction trans, double upgradeDefaulthigh)
        {
            // Converts the upgraded default high from srcUnit into dstUnit for the given analyte;
            // the result comes back as object, so the type test below decides whether a usable
            // number was returned.
            object converted = UnitConvertor.UnitConvert(name, srcUnit, dstUnit, upgradeDefaulthigh, null);
            // Any result that is not a double, null included, falls through to the log line and
            // returns false without touching the database.
            if (converted != null && converted is double)
            {
                DbParameter para2 = DataAccess.CreateParameter("@DefaultHigh", DbType.Double, (double)converted);

                // Only DefaultHigh is listed for update, so High, Low and DefaultLow keep their
                // current values.
                Dictionary<string, DbParameter> paramList = new Dictionary<string, DbParameter>();
                paramList.Add("DefaultHigh", para2);

                // The filter matches on name and group, so every RefLimit row sharing both
                // receives the same converted value. The table name is written Reflimit, which
                // SQLite resolves to the same table because table names are case-insensitive.
                opt.Update(paramList,
                    "Name = @name and RefGroupKey = @groupKey",
                    "Reflimit",
                    trans,
                    DataAccess.CreateParameter("@name", DbType.String, name),
                    DataAccess.CreateParameter("@groupKey", DbType.String, groupKey));

                return true;
            }

            // Logs the group key, the analyte name and the row's unit (dstUnit) for a value that
            // could not be written.
            TraceLogger.RecordInfo("Program.UpdateDefaultHighByUnit:The Unit is not expected,refGroupKey is {0},name is {1},unit is {2}", groupKey, name, dstUnit);
            return false;
        }

        /// <summary>
        /// 判断Rackorder表中对应工厂初始化RackOrder是否存在
        /// 给定三个参数条件：仪器Id， RackType和Code，其中RackType入参设置死，已经为样本仓，无需开发者提供
        /// </summary>
        /// <param name="givenAnalyzerId">
        /// 仪器Id
        /// </param>
        /// <param name="code">
        /// 工厂任务
        /// </param>
        /// <returns>
        /// 存在与否
        /// </returns>
        private static bool CheckFactoryRackOrderExist(DataTable table, string givenAnalyzerId, string code)
        {
            // Scans a RackOrder table that was read earlier instead of querying again, so it only
            // sees rows present when that table was loaded. A null or empty table gives false.
            bool isExist = false;

            // Rack type is fixed to RackType.Default, so callers supply only the analyzer and the
            // code.
            int rackType = (int)RackType.Default;//只处理样本仓非常规位置
            if (table != null && table.Rows.Count > 0)
            {
                foreach (DataRow row in table.Rows)
                {
                    string tableFlowLineKey = row["FlowLineKey"].ToString();
                    string tableRackType = row["RackType"].ToString();
                    // A match needs FlowLineKey, the rack type's integer text and Code to agree.
                    // The loop keeps scanning after a hit, but the result can only move from false
                    // to true.
                    if (tableFlowLineKey == givenAnalyzerId && tableRackType == rackType.ToString())
                    {
                        string taskCode = row["Code"].ToString();
                        if (taskCode == code)
                        {
                            isExist = true;
                        }
                    }
                }
            }

            return isExist;
        }

        /// <summary>
        /// Inserts one RackOrder row for the analyzer with the given items and code, rack type
        /// Default, StartRange and EndRange 0, and IsReexamRack false. It does no existence check
        /// itself, which is why version 14718 calls CheckFactoryRackOrderExist first.
        /// </summary>
        private static void AddFactoryRackOrder(DBOperation opt, DbTransaction trans, string givenAnalyzerId, string analyseItems, string code)
        {
            string valueQuery2 = "Insert Into RackOrder ([FlowLineKey], [RackType], [StartRange], [EndRange], [AnalyseItems], [Code], [IsReexamRack]) Values(@FlowLineKey, @RackType, @StartRange, @EndRange, @AnalyseItems, @Code, @IsReexamRack)";
            int rackType = (int)RackType.Default;
            opt.ExecuteCommand(
                valueQuery2,
                CommandType.Text,
                trans,
                DataAccess.CreateParameter("@FlowLineKey", DbType.String, givenAnalyzerId),
                DataAccess.CreateParameter("@RackType", DbType.Int32, rackType),
                DataAccess.CreateParameter("@StartRange", DbType.Int32, 0),
                DataAccess.CreateParameter("@EndRange", DbType.Int32, 0),
                DataAccess.CreateParameter("@AnalyseItems", DbType.String, analyseItems),
                DataAccess.CreateParameter("@Code", DbType.String, code),
                DataAccess.CreateParameter("@IsReexamRack", DbType.Boolean, false));
        }

        /// <summary>
        /// Creates RefRange with a single Identify column only when the table is absent, then
        /// inserts one row with the given key. If the table already exists with further columns,
        /// such as ReportType, those columns take their defaults.
        /// </summary>
        private static void SetValueRefRangeTable(string refRangeKey, DBOperation opt, DbTransaction trans)
        {
            string refRangeTableName = "RefRange";
            string createRefRangeTableSql = "CREATE TABLE IF NOT EXISTS " + refRangeTableName + "([Identify] text)";
            opt.ExecuteCommand(createRefRangeTableSql, CommandType.Text, trans);

            // The table name is spliced in with String.Format, while the key value stays a bound
            // parameter.
            string refRangeValueQuery = String.Format(@"Insert Into [{0}] ([Identify]) Values(@Identify)", refRangeTableName);
            opt.ExecuteCommand(
                refRangeValueQuery,
                CommandType.Text,
                trans,
                DataAccess.CreateParameter("@Identify", DbType.String, refRangeKey));
        }

        /// <summary>
        /// Creates RefGroup if it is missing, then inserts one group tied to refRangeKey. Ages, age
        /// units and gender come from the source row r, and each value is written to both its
        /// Default and working column.
        /// </summary>
        private static void SetValueRefGroupTable(string refRangeKey, string refGroupKey, string refGrpType, DataRow r, DBOperation opt, DbTransaction trans)
        {
            string refGroupTableName = "RefGroup";
            // The CREATE has no effect when RefGroup already exists, so this column list only
            // shapes a newly created table.
            string createRefRangeItemTableSql = "CREATE TABLE IF NOT EXISTS " + refGroupTableName + "([RefRangeKey] text, [Identify] text, [DefaultRefGroupName] text, [RefGroupName] text, [GroupType] int, [DefaultUpperAge] int, [UpperAge] int, [DefaultUpperAgeType] int, [UpperAgeType] int, [DefaultDownAge] int, [DownAge] int, [DefaultDownAgeType] int, [DownAgeType] int, [Gender] int, [DefaultGender] int)";
            opt.ExecuteCommand(createRefRangeItemTableSql, CommandType.Text, trans);

            String refGroupValueQuery = String.Format(@"Insert Into [{0}] ([RefRangeKey], [Identify], [DefaultRefGroupName], [RefGroupName], [GroupType], [DefaultUpperAge], [UpperAge], [DefaultUpperAgeType], [UpperAgeType], [DefaultDownAge], [DownAge], [DefaultDownAgeType], [DownAgeType], [Gender], [DefaultGender]) Values(@RefRangeKey, @Identify, @DefaultRefGroupName, @RefGroupName, @GroupType, @DefaultUpperAge, @UpperAge, @DefaultUpperAgeType, @UpperAgeType, @DefaultDownAge, @DownAge, @DefaultDownAgeType, @DownAgeType, @Gender, @DefaultGender)",
                refGroupTableName);
            // Both group name columns come from GetRefGroupTypeIDS of the row's Name. Enum.Parse
            // throws ArgumentException when refGrpType, UpUnit, DnUnit or Gender does not name a
            // member or value of its enum. The (int) casts on UpAge and DnAge throw
            // InvalidCastException unless those cells hold boxed Int32 values, and in either case
            // the insert is not issued.
            opt.ExecuteCommand(refGroupValueQuery, CommandType.Text, trans,
                DataAccess.CreateParameter("@RefRangeKey", DbType.String, refRangeKey),
                DataAccess.CreateParameter("@Identify", DbType.String, refGroupKey),
                DataAccess.CreateParameter("@DefaultRefGroupName", DbType.String, GetRefGroupTypeIDS(r["Name"].ToString())),
                DataAccess.CreateParameter("@RefGroupName", DbType.String, GetRefGroupTypeIDS(r["Name"].ToString())),
                DataAccess.CreateParameter("@GroupType", DbType.Int32, Enum.Parse(typeof(RefGroupType), refGrpType)),
                DataAccess.CreateParameter("@DefaultUpperAge", DbType.Int32, (int)r["UpAge"]),
                DataAccess.CreateParameter("@UpperAge", DbType.Int32, (int)r["UpAge"]),
                DataAccess.CreateParameter("@DefaultUpperAgeType", DbType.Int32, Enum.Parse(typeof(AgeType), r["UpUnit"].ToString())),
                DataAccess.CreateParameter("@UpperAgeType", DbType.Int32, Enum.Parse(typeof(AgeType), r["UpUnit"].ToString())),
                DataAccess.CreateParameter("@DefaultDownAge", DbType.Int32, (int)r["DnAge"]),
                DataAccess.CreateParameter("@DownAge", DbType.Int32, (int)r["DnAge"]),
                DataAccess.CreateParameter("@DefaultDownAgeType", DbType.Int32, Enum.Parse(typeof(AgeType), r["DnUnit"].ToString())),
                DataAccess.CreateParameter("@DownAgeType", DbType.Int32, Enum.Parse(typeof(AgeType), r["DnUnit"].ToString())),
                DataAccess.CreateParameter("@Gender", DbType.Int32, Enum.Parse(typeof(GenderType), r["Gender"].ToString())),
                DataAccess.CreateParameter("@DefaultGender", DbType.Int32, Enum.Parse(typeof(GenderType), r["Gender"].ToString()))
            );
        }
    }
}
