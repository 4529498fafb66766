/*
 * Upgrades an existing SQLite-style database, together with data files stored beside it, step by
 * step to the newest schema version inside one serializable transaction. Update reads the highest
 * number in the Version table and runs a chain of range-guarded UpdateToVersionN methods. Each
 * method makes its schema or file changes and then records its own number through
 * AddUpdateVersion, so the next guard sees the raised version. Every step shares the same
 * DBOperation and DbTransaction. Some steps also rewrite, compress or delete XML and rule files
 * under the dat folder, and those file changes are not part of the database transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Xml;
using Quavito.Hematology.Logger;
using Quavito.Hematology.DataBaseService;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Xpert.UpdateDB
{
    public static partial class Program
    {        
        /// <summary>
        /// Creates the RefLimit table if it does not exist and inserts one row per row of
        /// dtRefLimit, all tagged with refGroupKey. The current and default limits start out equal:
        /// High and DefaultHigh both come from UpLimit, and Low and DefaultLow both come from
        /// DnLimit. Rows are inserted as given, so calling this twice for the same key stores
        /// duplicates.
        /// </summary>
        private static void SetValueRefLimitTable(string refGroupKey, DataTable dtRefLimit, DataBaseService.DBOperation opt, DbTransaction trans)
        {
            string tableName= "RefLimit";
            string createAddTableCmd = "CREATE TABLE IF NOT EXISTS " + tableName + "("
                    + "[RefGroupKey] text, "
                    + "[Name] text, "
                    + "[Unit] text, "
                    + "[High] double, "
                    + "[DefaultHigh] double, "
                    + "[Low] double, "
                    + "[DefaultLow] double"
                    + ")";
            // IF NOT EXISTS lets this run against a database that already has the table without
            // failing. It runs in the caller's transaction, so a later failure rolls the table
            // back with everything else.
            opt.ExecuteCommand(createAddTableCmd, CommandType.Text, trans);
            //Insert
            string addCmd = "Insert Into [" + tableName + "]" +
                            " ([RefGroupKey], [Name], [Unit], [High], [DefaultHigh], [Low], [DefaultLow])" +
                            " Values(@RefGroupKey, @Name, @Unit, @High, @DefaultHigh, @Low, @DefaultLow)";
            // An empty dtRefLimit still creates the table but inserts nothing.
            foreach (DataRow rowVector in dtRefLimit.Rows)
            {
                // The (double) casts unbox directly, so UpLimit and DnLimit must hold boxed
                // doubles. A DBNull or any other numeric type throws InvalidCastException and
                // aborts the caller's transaction. Name and DefUnit go through ToString, so a
                // DBNull there becomes an empty string.
                opt.ExecuteCommand(addCmd, CommandType.Text, trans,
                    DataAccess.CreateParameter("@RefGroupKey", DbType.String, refGroupKey),
                    DataAccess.CreateParameter("@Name", DbType.String, rowVector["Name"].ToString()),
                    DataAccess.CreateParameter("@Unit", DbType.String, rowVector["DefUnit"].ToString()),
                    DataAccess.CreateParameter("@High", DbType.Double, (double)rowVector["UpLimit"]),
                    DataAccess.CreateParameter("@DefaultHigh", DbType.Double, (double)rowVector["UpLimit"]),
                    DataAccess.CreateParameter("@Low", DbType.Double, (double)rowVector["DnLimit"]),
                    DataAccess.CreateParameter("@DefaultLow", DbType.Double, (double)rowVector["DnLimit"]));
            }
        }

        /// <summary>
        /// Maps a RefGroupType name to the IDS_ resource key for that reference group. For example,
        /// "Woman" parses to RefGroupType.Woman and returns "IDS_SAMPLE_INFO_REF_GROUP_FEMALE".
        /// </summary>
        private static string GetRefGroupTypeIDS(string RefGroupTypeStr)
        {
            string refGroupTypeIDS = string.Empty;

            // Enum.Parse is case-sensitive and throws ArgumentException for a null, empty or
            // unknown name. A numeric string such as "99" parses without error even when no member
            // has that value.
            RefGroupType refGroupType = (RefGroupType)Enum.Parse(typeof(RefGroupType), RefGroupTypeStr);

            switch (refGroupType)
            {
                case RefGroupType.Common:
                    refGroupTypeIDS = "IDS_SAMPLE_INFO_REF_GROUP_GENERAL";
                    break;
                case RefGroupType.Man:
                    refGroupTypeIDS = "IDS_SAMPLE_INFO_REF_GROUP_MALE";
                    break;
                case RefGroupType.Woman:
                    refGroupTypeIDS = "IDS_SAMPLE_INFO_REF_GROUP_FEMALE";
                    break;
                case RefGroupType.Child:
                    refGroupTypeIDS = "IDS_SAMPLE_INFO_REF_GROUP_CHILD";
                    break;
                case RefGroupType.Baby:
                    refGroupTypeIDS = "IDS_SAMPLE_INFO_REF_GROUP_NEONATE";
                    break;
                case RefGroupType.Custom1:
                    refGroupTypeIDS = "IDS_SAMPLE_INFO_REF_GROUP_CUSTOM_1";
                    break;
                case RefGroupType.Custom2:
                    refGroupTypeIDS = "IDS_SAMPLE_INFO_REF_GROUP_CUSTOM_2";
                    break;
                case RefGroupType.Custom3:
                    refGroupTypeIDS = "IDS_SAMPLE_INFO_REF_GROUP_CUSTOM_3";
                    break;
                case RefGroupType.Custom4:
                    refGroupTypeIDS = "IDS_SAMPLE_INFO_REF_GROUP_CUSTOM_4";
                    break;
                case RefGroupType.Custom5:
                    refGroupTypeIDS = "IDS_SAMPLE_INFO_REF_GROUP_CUSTOM_5";
                    break;
                case RefGroupType.Custom6:
                    refGroupTypeIDS = "IDS_SAMPLE_INFO_REF_GROUP_CUSTOM_6";
                    break;
                case RefGroupType.Custom7:
                    refGroupTypeIDS = "IDS_SAMPLE_INFO_REF_GROUP_CUSTOM_7";
                    break;
                case RefGroupType.Custom8:
                    refGroupTypeIDS = "IDS_SAMPLE_INFO_REF_GROUP_CUSTOM_8";
                    break;
                case RefGroupType.Custom9:
                    refGroupTypeIDS = "IDS_SAMPLE_INFO_REF_GROUP_CUSTOM_9";
                    break;
                case RefGroupType.Custom10:
                    refGroupTypeIDS = "IDS_SAMPLE_INFO_REF_GROUP_CUSTOM_10";
                    break;
                case RefGroupType.Custom11:
                    refGroupTypeIDS = "IDS_SAMPLE_INFO_REF_GROUP_CUSTOM_11";
                    break;
                case RefGroupType.Custom12:
                    refGroupTypeIDS = "IDS_SAMPLE_INFO_REF_GROUP_CUSTOM_12";
                    break;
                case RefGroupType.Custom13:
                    refGroupTypeIDS = "IDS_SAMPLE_INFO_REF_GROUP_CUSTOM_13";
                    break;
                case RefGroupType.Custom14:
                    refGroupTypeIDS = "IDS_SAMPLE_INFO_REF_GROUP_CUSTOM_14";
                    break;
                case RefGroupType.Custom15:
                    refGroupTypeIDS = "IDS_SAMPLE_INFO_REF_GROUP_CUSTOM_15";
                    break;
                case RefGroupType.Custom16:
                    refGroupTypeIDS = "IDS_SAMPLE_INFO_REF_GROUP_CUSTOM_16";
                    break;
                case RefGroupType.Custom17:
                    refGroupTypeIDS = "IDS_SAMPLE_INFO_REF_GROUP_CUSTOM_17";
                    break;
                case RefGroupType.Custom18:
                    refGroupTypeIDS = "IDS_SAMPLE_INFO_REF_GROUP_CUSTOM_18";
                    break;
                case RefGroupType.Custom19:
                    refGroupTypeIDS = "IDS_SAMPLE_INFO_REF_GROUP_CUSTOM_19";
                    break;
                case RefGroupType.Custom20:
                    refGroupTypeIDS = "IDS_SAMPLE_INFO_REF_GROUP_CUSTOM_20";
                    break;
                // Any value without a case, including a numeric string that parsed to an undefined
                // value, leaves the result as an empty string rather than throwing.
                default:
                    break;
            }
            return refGroupTypeIDS
                ;
        }

        /// <summary>
        /// 用于更新整个数据库
        /// </summary>
        private static bool Update(string path, string pd)
        {
            // Derives the data folders from the database file path. For "C:\App\db.dat" this gives
            // "C:\App", then dataDir "C:\App\.\dat\" and analyzerdatdir "C:\App\.\dat\Analyzer\".
            // An empty path makes all three empty. Specialist files are therefore read from the
            // dat folder itself, not from the database's own folder.
            string specialistdatdir = string.IsNullOrEmpty(path) ? string.Empty : Path.GetDirectoryName(path);
            string dataDir = string.IsNullOrEmpty(specialistdatdir) ? string.Empty : Path.Combine(specialistdatdir, @".\dat\");
            string analyzerdatdir = string.IsNullOrEmpty(dataDir) ? string.Empty : Path.Combine(dataDir, @".\Analyzer\");
            // This reassignment is what later steps see: every step that takes specialistdatdir
            // works in the dat folder.
            specialistdatdir = dataDir;

            string connectionString = string.Empty;

            // update the whole database to have 4K alignment
            UpdateTo4K(path);

            // UpdateTo4K runs before the connection opens and outside the try block. An exception
            // from it is not logged or rolled back here and goes straight to the caller.
            connectionString = BuildConnectString(path, pd);

            DBOperation opt = new DBOperation(connectionString);

            DbTransaction trans = null;

            using (DbConnection conn = DataAccess.CreateConn(connectionString))
            {
                try
                {
                    conn.Open();
                    // Serializable isolation plus one transaction for the whole chain means the
                    // database either reaches the final version or keeps its original version if
                    // any step throws.
                    trans = conn.BeginTransaction(System.Data.IsolationLevel.Serializable);

                    // A database with no Version row reads as 0. Every guard below needs at least
                    // 1, so none of the steps run in that case and the method returns false.
                    int curVersion = ReadCurVersion(opt, trans);
                    int lastVersion, beginVersion;
                    lastVersion = beginVersion = curVersion;

                    // Each guard covers the range from the previous target up to just below its
                    // own target, and each step returns the version it wrote. A database can
                    // therefore enter at any point and flow through every later step in order. For
                    // example, starting at 2050, the chain runs 2113, then 2297, and continues all
                    // the way to 16003. The order of the blocks matters, because many steps depend
                    // on columns added by earlier ones.
                    if (curVersion > 0 && curVersion < 1558)
                    {
                        curVersion = UpdateToVersion1558(opt, trans);
                    }
					
					 if (curVersion >= 1558 && curVersion < 1654)
                    {
                        curVersion = UpdateToVersion1654(opt, trans);
                    }
					
					if (curVersion >= 1654 && curVersion < 1752)
                    {
                        curVersion = UpdateToVersion1752(analyzerdatdir, opt, trans);
                    }

                    if (curVersion >= 1752 && curVersion < 1755)
                    {
                        curVersion = UpdateToVersion1755(opt, trans);
                    }

                    if (curVersion >= 1755 && curVersion < 1764)
                    {
                        curVersion = UpdateToVersion1764(opt, trans);
                    }

                    if (curVersion >= 1764 && curVersion < 1769)
                    {
                        curVersion = UpdateToVersion1769(opt, trans);
                    }

                    if (curVersion >= 1769 && curVersion < 1815)
                    {
                        curVersion = UpdateToVersion1815(specialistdatdir, opt, trans);
                    }

                    if (curVersion >= 1815 && curVersion < 1829)
                    {
                        curVersion = UpdateToVersion1829(opt, trans);
                    }

                    if (curVersion >= 1829 && curVersion < 1845)
                    {
                        curVersion = UpdateToVersion1845(opt, trans);
                    }

                    if (curVersion >= 1845 && curVersion < 1989)
                    {
                        curVersion = UpdateToVersion1989(opt, trans);
                    }

                    // This guard's upper bound is 1995 while the step writes 1996, and the next
                    // guard starts at 1996.
                    if (curVersion >= 1989 && curVersion < 1995)
                    {
                        curVersion = UpdateToVersion1996(specialistdatdir, opt, trans);
                    }

                    if (curVersion >= 1996 && curVersion < 2021)
                    {
                        curVersion = UpdateToVersion2021(specialistdatdir, opt, trans);
                    }

                    if (curVersion >= 2021 && curVersion < 2032)
                    {
                        curVersion = UpdateToVersion2032(opt, trans);
                    }

                    if (curVersion >= 2032 && curVersion < 2050)
                    {
                        curVersion = UpdateToVersion2050(opt, trans);
                    }

                    if (curVersion >= 2050 && curVersion < 2113)
                    {
                        curVersion = UpdateToVersion2113(opt, trans);
                    }

                    if (curVersion >= 2113 && curVersion < 2297)
                    {
                        curVersion = UpdateToVersion2297(specialistdatdir, opt, trans);
                    }

                    if (curVersion >= 2297 && curVersion < 2305)
                    {
                        curVersion = UpdateToVersion2305(specialistdatdir, opt, trans);
                    }

                    if (curVersion >= 2305 && curVersion < 2313)
                    {
                        curVersion = UpdateToVersion2313(opt, trans);
                    }

                    if (curVersion >= 2313 && curVersion < 2411)
                    {
                        curVersion = UpdateToVersion2411(opt, trans);
                    }

                    if (curVersion >= 2411 && curVersion < 2502)
                    {
                        curVersion = UpdateToVersion2502(opt, trans);
                    }
                    
                    if (curVersion >= 2502 && curVersion < 2575)
                    {
                        curVersion = UpdateToVersion2575(opt, trans);
                    }
                    
                    if (curVersion >= 2575 && curVersion < 2611)
                    {
                        curVersion = UpdateToVersion2611(opt, trans);
                    }

                    if (curVersion >= 2611 && curVersion < 3681)
                    {
                        curVersion = UpdateToVersion3681(opt, trans);
                    }

                    if (curVersion >= 3681 && curVersion < 3830)
                    {
                        curVersion = UpdateToVersion3830(opt, trans);
                    }

                    if (curVersion >= 3830 && curVersion < 3860)
                    {
                        curVersion = UpdateToVersion3860(opt, trans);
                    }

                    if (curVersion >= 3860 && curVersion < 4180)
                    {
                        curVersion = UpdateToVersion4180(opt, trans);
                    }
                    //3.1.0.451
                    if (curVersion >= 4180 && curVersion < 4239)
                    {
                        curVersion = UpdateToVersion4239(opt, trans);
                    }
                    if (curVersion >= 4239 && curVersion < 4262)
                    {
                        curVersion = UpdateToVersion4262(opt, trans);
                    }
                    if (curVersion >= 4262 && curVersion < 4422)
                    {
                        curVersion = UpdateToVersion4422(opt, trans);
                    }
                    if (curVersion >= 4422 && curVersion < 4482)
                    {
                        curVersion = UpdateToVersion4482(opt, trans);
                    }
                    if (curVersion >= 4482 && curVersion < 4501)
                    {
                        curVersion = UpdateToVersion4501(opt, trans);
                    }
                    if (curVersion >= 4501 && curVersion < 4514)
                    {
                        curVersion = UpdateToVersion4514(opt, trans);
                    }
                    if (curVersion >= 4514 && curVersion < 4544)
                    {
                        curVersion = UpdateToVersion4544(opt, trans);
                    }
                    if (curVersion >= 4544 && curVersion < 4589)
                    {
                        curVersion = UpdateToVersion4589(opt, trans);
                    }
                    if (curVersion >= 4589 && curVersion < 4720)
                    {
                        curVersion = UpdateToVersion4720(opt, trans);
                    }
                    if (curVersion >= 4720 && curVersion < 4723)
                    {
                        curVersion = UpdateToVersion4723(opt, trans);
                    }
                    if (curVersion >= 4723 && curVersion < 4870)
                    {
                        curVersion = UpdateToVersion4870(opt, trans);
                    }
                    //3.1.0.814
                    if (curVersion >= 4870 && curVersion < 4897)
                    {
                        curVersion = UpdateToVersion4897(opt, trans);
                    }
                    if (curVersion >= 4897 && curVersion < 4907)
                    {
                        curVersion = UpdateToVersion4907(opt, trans);
                    }
                    if (curVersion >= 4907 && curVersion < 5014)
                    {
                        curVersion = UpdateToVersion5014(opt, trans);
                    }
                    if (curVersion >= 5014 && curVersion < 5104)
                    {
                        curVersion = UpdateToVersion5104(opt, trans);
                    }
                    if (curVersion >= 5104 && curVersion < 5150)
                    {
                        curVersion = UpdateToVersion5150(opt, trans);
                    }
                    if (curVersion >= 5150 && curVersion < 5228)
                    {
                        curVersion = UpdateToVersion5228(specialistdatdir, opt, trans);
                    }
                    if (curVersion >= 5228 && curVersion < 5255)
                    {
                        curVersion = UpdateToVersion5255(opt, trans);
                    }
                    if (curVersion >= 5255 && curVersion < 5383)
                    {
                        curVersion = UpdateToVersion5383(opt, trans);
                    }
                    //4.0.3.0
                    if (curVersion >= 5383 && curVersion < 5474)
                    {
                        curVersion = UpdateToVersion5474(opt, trans);
                    }
                    if (curVersion >= 5474 && curVersion < 5491)
                    {
                        curVersion = UpdateToVersion5491(opt, trans);
                    }
                    if (curVersion >= 5491 && curVersion < 5607)
                    {
                        curVersion = UpdateToVersion5607(opt, trans);
                    }
                    //4.0.5.0
                    if (curVersion >= 5607 && curVersion < 5816)
                    {
                        curVersion = UpdateToVersion5816(specialistdatdir, opt, trans);
                    }
                    if (curVersion >= 5816 && curVersion < 5872)
                    {
                        curVersion = UpdateToVersion5872(opt, trans);
                    }
                    //4.0.5.3
                    if (curVersion >= 5872 && curVersion < 6089)
                    {
                        curVersion = UpdateToVersion6089(opt, trans);
                    }
                    //4.0.5.6
                    if (curVersion >= 6089 && curVersion < 6930)
                    {
                        curVersion = UpdateToVersion6930(opt, trans);
                    }
                    //4.0.5.Beta-20150429
                    if (curVersion >= 6930 && curVersion < 7666)
                    {
                        curVersion = UpdateToVersion7666(opt, trans);
                    }
                    //4.0.6.Beta-20150429
                    if (curVersion >= 7666 && curVersion < 8250)
                    {
                        curVersion = UpdateToVersion8250(opt, trans);
                    }
                    //4.0.6.0
                    if (curVersion >= 8250 && curVersion < 10209)
                    {
                        curVersion = UpdateToVersion10209(opt, trans);
                    }
                    //4.0.7.0
                    if (curVersion >= 10209 && curVersion < 10776)
                    {
                        curVersion = UpdateToVersion10776(opt, trans);
                    }
                    if (curVersion >= 10776 && curVersion < 11293)
                    {
                        curVersion = UpdateToVersion11293(opt, trans);
                    }
                    if (curVersion >= 11293 && curVersion < 12187)
                    {
                        curVersion = UpdateToVersion12187(opt, trans);
                    }
                    if (curVersion >= 12187 && curVersion < 12557)
                    {
                        curVersion = UpdateToVersion12557(opt, trans);
                    }
                    if (curVersion >= 12557 && curVersion < 13120)
                    {
                        curVersion = UpdateToVersion13120(opt, trans);
                    }
                    if (curVersion >= 13120 && curVersion < 13485)
                    {
                        curVersion = UpdateToVersion13485(opt, trans);
                    }
                    //4.0.8.0
                    if (curVersion >= 13485 && curVersion < 14308)
                    {
                        curVersion = UpdateToVersion14308(opt, trans);
                    }
                    if (curVersion >= 14308 && curVersion < 14534)
                    {
                        curVersion = UpdateToVersion14534(opt, trans);
                	}
                    if (curVersion >= 14534 && curVersion < 14706)
                    {
                        curVersion = UpdateToVersion14706(opt, trans);
                	}
                    //4.0.8.Beta-20150731
                    //20150810
                    if (curVersion >= 14706 && curVersion < 14876)
                    {
                        curVersion = UpdateToVersion14876(opt, trans);
                    }
                    //4.0.9.Beta-20150810
                    //20150831
                    if (curVersion >= 14876 && curVersion < 15219)
                    {
                        curVersion = UpdateToVersion15219(opt, trans);
                    }
                    //20150926
                    if (curVersion >= 15219 && curVersion < 15349)
                    {
                        curVersion = UpdateToVersion15349(opt, trans);
                    }
                    //4.1.6.Beta_20151022
                    if (curVersion >= 15349 && curVersion < 15859)
                    {
                        curVersion = UpdateToVersion15859(opt, trans);
                    }
                    //4.1.7.Beta_20151207
                    if (curVersion >= 15859 && curVersion < 16000)
                    {
                        curVersion = UpdateToVersion16000(opt, trans);
                    }
                    if (curVersion >= 16000 && curVersion < 16002)
                    {
                        curVersion = UpdateToVersion16002(opt, trans);
                    }
                    //6.0.1.Beta_20170221
                    if (curVersion >= 16002 && curVersion < 16003)
                    {
                        curVersion = UpdateToVersion16003(opt, trans);
                    }
                    
                    // Both the trace log and the re-read below see the chain's uncommitted writes,
                    // because the query runs inside the same transaction.
                    GenericLogger<TraceLogger>.RecordInfo("Program.Update:Update DB version to {0}", curVersion);

                    //20170221 升级后再读一次版本号看看是否成功升级
                    lastVersion = ReadCurVersion(opt, trans);

                    // Commit happens only after every step and the re-read succeed. A throw
                    // anywhere before this leaves the catch block to roll back.
                    trans.Commit();

                    // Returns true when at least one step wrote a new version row, and false when
                    // the database was already current or had no version.
                    return (lastVersion != beginVersion);
                }
                catch (Exception e)
                {
                    // The exception is logged and rolled back, then rethrown unchanged to the
                    // caller. Files already rewritten, compressed or deleted by earlier steps are
                    // not restored by the rollback.
                    GenericLogger<ExceptionLogger>.RecordInfo(e);

                    if (trans != null)
                    {
                        trans.Rollback();
                    }
                    throw;
                }
                
            }           
        }

        /// <summary>
        /// 用于更新8.3版本数据库img。
        /// </summary>
        /// <param name="connectionString"></param>
        private static void UpgradeDBImage(string connectionString)
        {
            // Delegates to DbImageService.UpdateImage and always logs the outcome. If UpdateImage
            // throws, the finally block logs false and the exception still propagates.
            bool upgradeRes = false;
            try
            {
                upgradeRes = DbImageService.UpdateImage(connectionString);
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("Program.UpgradeDBImage:finished, upgradeRes is {0}.", upgradeRes);
            }
        }

        /// <summary>
        /// 读取当前软件的数据库版本
        /// </summary>
        /// <param name="opt"></param>
        /// <param name="trans"></param>
        /// <returns></returns>
        private static int ReadCurVersion(DBOperation opt, DbTransaction trans)
        {
            // Returns the highest DataBaseVersion in the Version table, since rows are sorted
            // descending and limited to one. A null result or an empty table gives 0, which Update
            // treats as an unversioned database.
            int ver = 0;
            DataTable resultTab = opt.Query("Select DataBaseVersion From Version Order by DataBaseVersion Desc Limit 1", trans, null);
            if (resultTab != null && resultTab.Rows.Count == 1)
            {
                // This unboxing cast needs the provider to return the column as a boxed Int32. Any
                // other type throws InvalidCastException, which fails the whole update.
                ver = (int)resultTab.Rows[0][0];
            }

            return ver;
        }

        /// <summary>
        /// 写入一条新的数据库版本记录
        /// </summary>
        /// <param name="opt"></param>
        /// <param name="trans"></param>
        /// <param name="ver"></param>
        /// <returns></returns>
        private static int AddUpdateVersion(DBOperation opt, DbTransaction trans, int ver)
        {
            // Appends a new row to Version rather than overwriting one, so the table keeps one row
            // per applied step and ReadCurVersion picks the largest. ModifyDate uses local time.
            // Returning ver lets each step finish with a single assignment.
            Dictionary<string, DbParameter> stuVersion = new Dictionary<string, DbParameter>();
            stuVersion.Add("DataBaseVersion", DataAccess.CreateParameter("@DataBaseVersion", DbType.Int32, ver));
            stuVersion.Add("ModifyDate", DataAccess.CreateParameter("@ModifyDate", DbType.DateTime, DateTime.Now));

            opt.Insert(stuVersion, "Version", trans);
            return ver;
        }
    

        /// <summary>
        /// 数据库版本为1558对应4.5.0.2
        /// </summary>
        /// <param name="opt"></param>
        /// <returns></returns>
        private static int UpdateToVersion1558(DBOperation opt, DbTransaction trans)
        {
            // Creates the Log table with its RecordTime index and adds OrgResult and OrgFlag
            // columns to ParamObject. The CREATE statements have no IF NOT EXISTS, so a database
            // that already has this table or index fails here and the whole update rolls back.
            int ver = 1558;
            /*背景:第3次软件审核的时候，审核的要求是：
                    1、所有数据库表都需要压缩改为4K
                    2、增加log表。
              2012.01.04。
            */
            // Add [Log] table
            string addTableCmd = "CREATE TABLE " + "[Log]" + " ("
                + "ID integer PRIMARY KEY AUTOINCREMENT,"
                + "Type int, "
                + "Source text Default '', "
                + "Operator text,"
                + "AccessLevel int, "
                + "RecordTime timestamp,"
                + "Summary text,"
                + "ContinueTimes int default 1,"
                + "Detail text)";
            opt.ExecuteCommand(addTableCmd, CommandType.Text, trans, null);

            // The descending index serves newest-first reads of log entries by RecordTime.
            string indexCmd = "CREATE INDEX [IX_Log_RecordTime] On [Log] ([RecordTime] DESC)";
            opt.ExecuteCommand(indexCmd, CommandType.Text, trans, null);

            string specMarkModifyCmd = "ALTER TABLE ParamObject Add OrgResult Text ";
            opt.ExecuteCommand(specMarkModifyCmd, CommandType.Text, trans, null);

            specMarkModifyCmd = "ALTER TABLE ParamObject Add OrgFlag int ";
            opt.ExecuteCommand(specMarkModifyCmd, CommandType.Text, trans, null);

            ver = AddUpdateVersion(opt, trans, ver);

            return ver;
        }

        /// <summary>
        /// 数据库版本为1654对应4.5.2.2
        /// </summary>
        /// <param name="opt"></param>
        /// <returns></returns>
        private static int UpdateToVersion1654(DBOperation opt, DbTransaction trans)
        {
            // Overwrites UserName and Password on the UserInfo row whose Identity is 'admin' with
            // fixed stored values. If no such row exists, the statement changes nothing and the
            // step still records its version.
            int ver = 1654;


            //兼容数据库4.5.1版的密码为先前的默认密码admin（64编码效力必须的字段）。
            opt.ExecuteCommand("update UserInfo set UserName = 'admin', Password = '4PWfK2g6MIObiWrzstNPAewzk351DYSU' where Identity = 'admin'", CommandType.Text, trans, null);


            ver = AddUpdateVersion(opt, trans, ver);

            return ver;
        }

        
        /// <summary>
        /// 数据库版本为1752对应4.5.4.0
        /// 更改协议HL7v5->HL7v6
        /// </summary>
        /// <param name="opt"></param>
        /// <returns></returns>
        private static int UpdateToVersion1752(string analyzerdatdir, DBOperation opt, DbTransaction trans)
        {
            // For every row in Analyzer, opens the XML file named after the row's Identifier in
            // the Analyzer folder and sets its single ProtocolVersion node to "BC6800HL7V6". A
            // missing file makes Load throw, which also aborts the update.
            int ver = 1752;

            using (var table = opt.Query("select * from Analyzer ", trans))
            {
                foreach (DataRow row in table.Rows)
                {
                    var filepath = Path.Combine(analyzerdatdir, (string)row["Identifier"] + ".xml");
                    XmlDocument doc = new XmlDocument();
                    // A null XmlResolver stops the document from loading external resources while
                    // parsing. PreserveWhitespace keeps the file's original formatting when it is
                    // saved back.
                    doc.XmlResolver = null;
                    doc.PreserveWhitespace = true;
                    doc.Load(filepath);
                    var nodes = doc.SelectNodes("/CstmRoot/CommunicationInfo/ProtocolVersion");
                    // Anything other than exactly one matching node throws, which rolls back the
                    // database work. Files saved for earlier rows in this loop stay changed.
                    if (nodes.Count != 1)
                    {
                        throw new InvalidOperationException("Corrupted analyzer file.");
                    }
                    nodes[0].InnerText = "BC6800HL7V6";
                    doc.Save(filepath);
                }
            }

            ver = AddUpdateVersion(opt, trans, ver);

            return ver;
        }

        /// <summary>
        /// 数据库版本为1755对应4.5.4.0
        /// Sample table add [SerialNumber] text.
        /// </summary>
        /// <param name="opt"></param>
        /// <returns></returns>
        private static int UpdateToVersion1755(DBOperation opt, DbTransaction trans)
        {
            // Adds SerialNumber to Sample with an empty-string default, so existing rows read ''
            // instead of NULL. The index created in UpdateToVersion1989 relies on this column.
            int ver = 1755;
            string updateCmd = "alter table Sample add [SerialNumber] text default '' ";

            opt.ExecuteCommand(updateCmd, CommandType.Text, trans, null);

            ver = AddUpdateVersion(opt, trans, ver);

            return ver;
        }

        /// <summary>
        /// 数据库版本为1764对应4.5.4.0
        /// Test table add [InstrumentName] text.
        /// </summary>
        /// <param name="opt"></param>
        /// <returns></returns>
        private static int UpdateToVersion1764(DBOperation opt, DbTransaction trans)
        {
            // Adds InstrumentName to Test with an empty-string default for existing rows.
            int ver = 1764;
            string updateCmd = "alter table Test add [InstrumentName] text default ''";

            opt.ExecuteCommand(updateCmd, CommandType.Text, trans, null);

            ver = AddUpdateVersion(opt, trans, ver);

            return ver;
        }

        /// <summary>
        /// 数据库版本为1769对应4.5.4.1
        /// Test table add [ParaVersion] int.
        /// </summary>
        /// <param name="opt"></param>
        /// <returns></returns>
        private static int UpdateToVersion1769(DBOperation opt, DbTransaction trans)
        {
            // Existing Test rows receive the integer value of ParaVersion.BC6800ParaV1 as their
            // ParaVersion. UpdateToVersion1829 relies on this value to fill InstrumentType.
            int ver = 1769;

            string updateCmd = string.Format("alter table Test add [ParaVersion] int default {0}", 
                                (int)ParaVersion.BC6800ParaV1);
            opt.ExecuteCommand(updateCmd, CommandType.Text, trans, null);

            ver = AddUpdateVersion(opt, trans, ver);

            return ver;
        }



        /// <summary>
        /// 数据库版本为1815对应4.5.5.0
        /// Upgrade graph file expression format and use a custom parameter as input variable.
        /// => And Update Debug graph file.
        /// </summary>
        /// <param name="opt"></param>
        /// <returns></returns>
        private static int UpdateToVersion1815(string specialistdatdir, DBOperation opt, DbTransaction trans)
        {
            // For every Specialist row, passes both the GraphFile and PromptGraphFile paths,
            // resolved against the dat folder, to UpgradeExpressionParameterVariableName. A DBNull
            // in either column makes the string cast throw.
            int ver = 1815;

            using (var table = opt.Query("select * from Specialist", trans))
            {
                foreach (DataRow row in table.Rows)
                {
                    var filepath1 = Path.Combine(specialistdatdir, (string)row["GraphFile"]);
                    var filepath2 = Path.Combine(specialistdatdir, (string)row["PromptGraphFile"]);
                    UpgradeExpressionParameterVariableName(filepath1);
                    UpgradeExpressionParameterVariableName(filepath2);
                }
            }
            
            ver = AddUpdateVersion(opt, trans, ver);

            return ver;
        }


        /// <summary>
        /// 数据库版本为1829对应4.5.5.5
        /// Upgrade Test table. Add [InstrumentType]
        /// </summary>
        /// <param name="opt"></param>
        /// <returns></returns>
        private static int UpdateToVersion1829(DBOperation opt, DbTransaction trans)
        {
            // Adds InstrumentType to Test and fills it from ParaVersion for three known values,
            // using AnalyseInfoHelper.GetsInstrumentType. Rows with any other ParaVersion keep a
            // NULL InstrumentType. This step needs the ParaVersion column from
            // UpdateToVersion1769.
            int ver = 1829;

            string updateCmd = "alter table Test add [InstrumentType] int";
            opt.ExecuteCommand(updateCmd, CommandType.Text, trans);

            foreach (var pv in new ParaVersion[]{ParaVersion.BC6800ParaV1, ParaVersion.BC6800ParaV2, ParaVersion.BC7500ParaV1})
            {
                var inst = AnalyseInfoHelper.GetsInstrumentType(pv);
                var updateCmd2 = string.Format(
                    "update Test set [InstrumentType] = {0} where [ParaVersion]={1}", (int)inst, (int)pv);
                opt.ExecuteCommand(updateCmd2, CommandType.Text, trans);
            }

            ver = AddUpdateVersion(opt, trans, ver);

            return ver;
        }

        /// <summary>
        /// 数据库版本为1845对应4.6.0.4
        /// Upgrade Sample table. Add [IsSuggestRecheck]
        /// </summary>
        /// <param name="opt"></param>
        /// <returns></returns>
        private static int UpdateToVersion1845(DBOperation opt, DbTransaction trans)
        {
            // Adds IsSuggestRecheck to Sample. The default of 0 makes existing rows read as false.
            int ver = 1845;

            string updateCmd = "alter table Sample add [IsSuggestRecheck] bool default 0";
            opt.ExecuteCommand(updateCmd, CommandType.Text, trans);

            ver = AddUpdateVersion(opt, trans, ver);

            return ver;
        }

        /// <summary>
        /// 数据库版本为1989对应4.1.1.3003
        /// Comp and equals found are very slow in Sample Table
        /// </summary>
        /// <param name="opt"></param>
        /// <returns></returns>
        private static int UpdateToVersion1989(DBOperation opt, DbTransaction trans)
        {
            // Adds two composite indexes on Sample. Column order decides which lookups they help:
            // IX_Sample_TimeId leads with CreateTime, and IX_Sample_TimeSer leads with
            // SerialNumber. The second index needs the SerialNumber column from
            // UpdateToVersion1755.
            int ver = 1989;

            // Add index [IX_Sample_TimeId]
            string updateCmd = "CREATE INDEX [IX_Sample_TimeId] On [Sample] ([CreateTime] ,[SampleID])";
            opt.ExecuteCommand(updateCmd, CommandType.Text, trans);

            // Add index [IX_Sample_TimeSer]
            updateCmd = "CREATE INDEX [IX_Sample_TimeSer] On [Sample] ([SerialNumber],[CreateTime])";
            opt.ExecuteCommand(updateCmd, CommandType.Text, trans);

            ver = AddUpdateVersion(opt, trans, ver);

            return ver;
        }

        /// <summary>
        /// 数据库版本为1996对应4.6.0.8
        /// Make XML rule graphs size smaller. Compress XML graphs.
        /// </summary>
        /// <param name="opt"></param>
        /// <returns></returns>
        private static int UpdateToVersion1996(string specialistdatdir, DBOperation opt, DbTransaction trans)
        {
            // For every Specialist row, compresses GraphFile into "Rule.rule" and PromptGraphFile
            // into "PromptRule.rule" in the dat folder. It then deletes the XML files and points
            // every Specialist row at the two compressed names. Every row writes to the same two
            // target paths.
            int ver = 1996;

            // For each specialist, compress its graphs into Rule.rule and PromptRule.rule.
            using (var table = opt.Query("select * from Specialist", trans))
            {
                foreach (DataRow row in table.Rows)
                {
                    var filepath1 = Path.Combine(specialistdatdir, (string)row["GraphFile"]);
                    var filepath2 = Path.Combine(specialistdatdir, (string)row["PromptGraphFile"]);
                    var zipper = new ZipCompression();
                    zipper.CompressFile(filepath1, Path.Combine(specialistdatdir, "Rule.rule"));
                    zipper.CompressFile(filepath2, Path.Combine(specialistdatdir, "PromptRule.rule"));
                }
            }

            // Delete all .xml of specialist graph.
            var deletefilelist = Directory.GetFiles(specialistdatdir, "*.xml");
            foreach (var delfile in deletefilelist)
            {
                // A failed delete is only logged and does not stop the update, so leftover XML
                // files can remain on disk.
                if (!FileSystemOperator.DeleteFile(delfile))
                {
                    GenericLogger<TraceLogger>.RecordInfo("Program.UpdateToVersion1996:delete {0} fail.", delfile);
                }
            }

            // Switch to new compressed graph files on db.
            opt.ExecuteCommand(
                "update Specialist set GraphFile = 'Rule.rule', PromptGraphFile = 'PromptRule.rule' ",
                CommandType.Text, trans, null);

            ver = AddUpdateVersion(opt, trans, ver);

            return ver;
        }

        /// <summary>
        /// 数据库版本为2021对应4.6.0.7
        /// 质控TV值即使为0，也是某个指标的有效质控数据
        /// </summary>
        /// <param name="opt"></param>
        /// <returns></returns>
        private static int UpdateToVersion2021(string specialistdatdir, DBOperation opt, DbTransaction trans)
        {
            // For every Specialist row, runs UpgradeParamCheckRuleStrictly on the GraphFile path
            // only; PromptGraphFile is not touched. After UpdateToVersion1996, that path resolves
            // to the dat folder's "Rule.rule".
            int ver = 2021;

            // For each specialist, upgrade the parameter check rules of its graph.
            using (var table = opt.Query("select * from Specialist", trans))
            {
                foreach (DataRow row in table.Rows)
                {
                    var filepath1 = Path.Combine(specialistdatdir, (string)row["GraphFile"]);

                    UpgradeParamCheckRuleStrictly(filepath1);
                }
            }

            ver = AddUpdateVersion(opt, trans, ver);

            return ver;
        }

        /// <summary>
        /// 数据库版本为2032对应4.6.0.7
        /// ADD RESEARCH FIELDS TO SAMPLE TABLE
        /// </summary>
        /// <param name="opt"></param>
        /// <returns></returns>
        private static int UpdateToVersion2032(DBOperation opt, DbTransaction trans)
        {
            // Adds ResearchTag and ResearchRemark to Sample. NOT NULL works on ADD COLUMN here
            // only because it comes with a non-null default, which existing rows receive.
            int ver = 2032;
            string updateCmd = "ALTER TABLE Sample Add ResearchTag bool NOT NULL DEFAULT 0";
            opt.ExecuteCommand(updateCmd, CommandType.Text, trans);

            updateCmd = "ALTER TABLE Sample Add ResearchRemark Text DEFAULT ''";
            opt.ExecuteCommand(updateCmd, CommandType.Text, trans);

            ver = AddUpdateVersion(opt, trans, ver);

            return ver;
        }

        /// <summary>
        /// 数据库版本为2050对应4.6.0.7
        /// ADD DANGER SIGN TO SAMPLE TABLE
        /// </summary>
        /// <param name="opt"></param>
        /// <returns></returns>
        private static int UpdateToVersion2050(DBOperation opt, DbTransaction trans)
        {
            // Adds IsDanger, TATStartTime and TATState to Sample. Existing rows get false, NULL
            // and 0 respectively.
            int ver = 2050;
            string updateCmd = "ALTER TABLE Sample Add IsDanger bool NOT NULL DEFAULT 0";
            opt.ExecuteCommand(updateCmd, CommandType.Text, trans);

            updateCmd = "ALTER TABLE Sample Add TATStartTime datetime";
            opt.ExecuteCommand(updateCmd, CommandType.Text, trans);

            updateCmd = "ALTER TABLE Sample Add TATState int DEFAULT 0";
            opt.ExecuteCommand(updateCmd, CommandType.Text, trans);

            ver = AddUpdateVersion(opt, trans, ver);

            return ver;
        }
        /// <summary>
        /// 数据库版本为2113对应4.6.1.2
        /// ADD CRITICAL TAG, TESTER, CLINICIAN AND COMMENT TO SAMPLE TABLE
        /// </summary>
        /// <param name="opt"></param>
        /// <returns></returns>
        private static int UpdateToVersion2113(DBOperation opt, DbTransaction trans)
        {
            // Adds CriticalTag, Tester, Clinician, Comment and CommentTime to Sample. Existing
            // rows get false for the tag, empty strings for the text columns and NULL for
            // CommentTime.
            int ver = 2113;
            string updateCmd = "ALTER TABLE Sample Add CriticalTag bool NOT NULL DEFAULT 0";
            opt.ExecuteCommand(updateCmd, CommandType.Text, trans);

            updateCmd = "ALTER TABLE Sample Add Tester Text DEFAULT ''";
            opt.ExecuteCommand(updateCmd, CommandType.Text, trans);
            updateCmd = "ALTER TABLE Sample Add Clinician Text DEFAULT ''";
            opt.ExecuteCommand(updateCmd, CommandType.Text, trans);
            updateCmd = "ALTER TABLE Sample Add Comment Text DEFAULT ''";
            opt.ExecuteCommand(updateCmd, CommandType.Text, trans);
            updateCmd = "ALTER TABLE Sample Add CommentTime datetime";
            opt.ExecuteCommand(updateCmd, CommandType.Text, trans);

            ver = AddUpdateVersion(opt, trans, ver);

            return ver;
        }

        /// <summary>
        /// 数据库版本为2297对应4.6.2.1
        /// rename: GRAPHROOT => CRITERION; 
        /// add node: CRITERION => ORSUCCESSOR; 
        /// ORSUCCESSOR => GOTO; 
        /// add attr: GOTO.ConditionIndex.
        /// </summary>
        /// <param name="opt"></param>
        /// <returns></returns>
        private static int UpdateToVersion2297(string specialistdatdir, DBOperation opt, DbTransaction trans)
        {
            // For each Specialist row, opens both rule files through UpgradeRuleContext.Begin and
            // applies UpgradeMultiBranchGraph to the loaded document. UpgradeRuleContext.End then
            // writes the result back to the same path. Begin takes the inner entry name,
            // "Rule.xml" or "PromptRule.xml", that matches each file.
            int ver = 2297;

            // For each specialist
            using (var table = opt.Query("select * from Specialist", trans))
            {
                foreach (DataRow row in table.Rows)
                {
                    var filepath1 = Path.Combine(specialistdatdir, (string)row["GraphFile"]);

                    var doc1 = UpgradeRuleContext.Begin(filepath1, "Rule.xml");
                    UpgradeMultiBranchGraph(doc1.Doc);
                    // End must follow each Begin with the same context and path, otherwise the
                    // edited document is not written back to the file.
                    UpgradeRuleContext.End(doc1, filepath1);

                    var filepath2 = Path.Combine(specialistdatdir, (string)row["PromptGraphFile"]);

                    var doc2 = UpgradeRuleContext.Begin(filepath2, "PromptRule.xml");
                    UpgradeMultiBranchGraph(doc2.Doc);
                    UpgradeRuleContext.End(doc2, filepath2);
                }
            }
            
            ver = AddUpdateVersion(opt, trans, ver);

            return ver;
        }

	}
}
