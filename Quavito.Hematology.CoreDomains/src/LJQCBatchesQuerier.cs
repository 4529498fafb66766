/*
 * Loads and caches quality-control (QC) batch summaries for an instrument, and builds the data for
 * one monthly QC chart channel, from a database reached through DBOptService. Initialize stores a
 * connection string and a batch repository and subscribes to the repository's add and update
 * events. QueryByInstrument then fills summaryCache per instrument serial number, and those events
 * patch the cached lists in place. The set-summary and monthly queries read the database on every
 * call. QueryChannelInfo loads one channel with its points, tests and results, then works out
 * ranges and out-of-control status through OutOfControlService and QCStatisticsService. Shared
 * state is guarded by lock(this), and Uninitialize resets it so Initialize can be called again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Common;
using System.Data;
using System.Globalization;
using System.Text;

using Quavito.Hematology.Logger;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.DataBaseService;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// 表示质控批号查询器。可以查询质控批摘要。
    /// </summary>
    public class LJQCBatchesQuerier : ILJQCBatchesQuerier
    {
        /// <summary>
        /// 使用该类的单实例。
        /// </summary>
        private static LJQCBatchesQuerier instance = new LJQCBatchesQuerier();

        #region 数据成员

        /// <summary> 用户质控数据仓库 </summary>
        private ILJQCBatchRepository repository;
        /// <summary> 保存批号查询的摘要信息缓存 </summary>
        private Dictionary<string, List<QCBatchSummary>> summaryCache = new Dictionary<string, List<QCBatchSummary>>();

        /// <summary>
        /// An empty value means "not initialized". Initialize and Uninitialize both use
        /// string.IsNullOrEmpty on this field as the initialized flag, and they read and write it
        /// only under lock(this).
        /// </summary>
        private string connectionString = string.Empty;

        /// <summary> 表示通道键的列的名称。 </summary>
        private string resultsChannelKeyColumnName = "ChannelKey";
        /// <summary> 表示测试键的列的名称。 </summary>
        private string resultsTestKeyColumnName = "TestKey";
        /// <summary> 表示参数名称的列的名称。 </summary>
        private string resultsNameColumnName = "Name";
        /// <summary> 表示参数全称的列的名称。 </summary>
        private string resultsFullNameColumnName = "FullName";
        /// <summary> 表示结果的列的名称。 </summary>
        private string resultsResultColumnName = "Result";
        /// <summary> 表示原始结果的列的名称。 </summary>
        private string resultsOrgResultColumnName = "OrgResult";
        /// <summary> 表示单位的列的名称。 </summary>
        private string resultsUnitColumnName = "Unit";
        /// <summary> 表示标志的列的名称。 </summary>
        private string resultsFlagColumnName = "Flag";
        /// <summary> 表示原始标志的列的名称。 </summary>
        private string resultsOrgFlagColumnName = "OrgFlag";
        /// <summary> 表示上限的列的名称。 </summary>
        private string resultsHighColumnName = "High";
        /// <summary> 表示下限的列的名称。 </summary>
        private string resultsLowColumnName = "Low";
        /// <summary> 表示注释的列的名称。 </summary>
        private string resultsCommentColumnName = "Comment";
        /// <summary> 表示状态的列的名称。 </summary>
        private string resultsStatusColumnName = "Status";
        /// <summary> 表示参考结果的列的名称。 </summary>
        private string resultsRefResultColumnName = "RefResult";
        /// <summary> 表示参考标志的列的名称。 </summary>
        private string resultsRefFlagColumnName = "RefFlag";
        #endregion

        #region 构造函数、单实例
        /// <summary>
        /// 隐藏构造函数。
        /// </summary>
        private LJQCBatchesQuerier()
        {
        }

        /// <summary>
        /// 获取类的单实例。
        /// </summary>
        public static ILJQCBatchesQuerier Instance
        {
            // Returns the instance created by the static field initializer. The constructor is
            // private, so this is the only instance, and its cache, connection string and
            // repository are shared by every caller.
            get { return instance; }
        }
        #endregion

        #region 属性
        /// <summary>
        /// 质控数据仓库
        /// </summary>
        internal ILJQCBatchRepository Repository
        {
            get { return repository; }
        }

        /// <summary> 数据库连接字符串。 </summary>
        internal string ConnectionString
        {
            get
            {
                // Monitor locks are reentrant, so QueryByInstrument and QueryMonthBatchSummary can
                // read this property while they already hold lock(this) without deadlocking.
                lock (this)
                {
                    return connectionString;
                }
            }
        }
        #endregion

        #region 公共方法

        /// <summary>
        /// 执行初始化。
        /// </summary>
        /// <param name="dbpath"> 数据库文件路径。 </param>
        /// <param name="password"> 数据库文件访问密码。 </param>
        /// <param name="qcbatchRepository">质控数据仓库</param>
        /// <returns> 布尔值，指示执行初始化是否成功。</returns>
        public bool Initialize(string dbpath, string password, ILJQCBatchRepository qcbatchRepository)
        {
            // An empty path is rejected like a null one. The password may be empty but not null.
            if (string.IsNullOrEmpty(dbpath))
            {
                throw new ArgumentNullException("dbpath");
            }
            if (null == password)
            {
                throw new ArgumentNullException("password");
            }
            if (null == qcbatchRepository)
            {
                throw new ArgumentNullException("qcbatchRepository");
            }

            bool isAlreadyInitialized = false;
            bool isSuccess = false;
            try
            {
                lock (this)
                {
                    // The assignment records whether a connection string was already present. A
                    // second call before Uninitialize returns false and keeps the first connection
                    // string and repository; the new arguments are ignored.
                    if (false == (isAlreadyInitialized = !string.IsNullOrEmpty(connectionString)))
                    {
                        connectionString = GenerateConnectionString(dbpath, password);
                        repository = qcbatchRepository;
                        // Subscribing inside the lock means the cache-maintenance handler is
                        // attached exactly when the connection string and repository become valid
                        // together.
                        RegisterRepositoryEvents(repository);
                        isSuccess = true;
                    }
                    return isSuccess;
                }
            }
            finally
            {
                // The finally block logs the outcome whether the method returned normally or the
                // repository registration threw.
                GenericLogger<TraceLogger>.RecordInfo("LJQCBatchesQuerier.Initialize:finished, dbpath is {0}, samplesRepository is {1}, isAlreadyInitialized is {2}, isSuccess is {3}.", dbpath, qcbatchRepository, isAlreadyInitialized, isSuccess);
            }
        }

        /// <summary>
        /// 执行清理。
        /// </summary>
        public void Uninitialize()
        {
            bool isInitialized = false;
            try
            {
                lock (this)
                {
                    // This is captured only for the trace message. The reset below runs whether or
                    // not Initialize had succeeded.
                    isInitialized = !string.IsNullOrEmpty(connectionString);

                    // The connection string is cleared, the repository unhooked and summaryCache
                    // emptied, so a later Initialize queries every instrument again.
                    connectionString = string.Empty;
                    summaryCache.Clear();
                    // Unsubscribing before repository is set to null stops the old repository from
                    // calling OnRepositoryBatchUpdated against a cleared cache. When repository is
                    // already null, UnregisterRepositoryEvents returns at once.
                    UnregisterRepositoryEvents(repository);
                    repository = null;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("LJQCBatchesQuerier.Uninitialize:finished, isInitialized is {0}.", isInitialized);
            }
        }



        /// <summary>
        /// 查询指定的仪器下所有的质控批号摘要信息。
        /// </summary>
        /// <param name="serialNo"> 仪器序列号。 </param>
        /// <param name="qcChannelType"> 质控通道类型。 </param>
        /// <returns> 返回有效的质控批号摘要组成的链表。 </returns>
        public List<QCBatchSummary> QueryByInstrument(string serialNo, InstrumentQCChannelType qcChannelType)
        {
            List<QCBatchSummary> retSummaries = new List<QCBatchSummary>();
            bool querySummariesSuccess = false;
            try
            {
                lock (this)
                {
                    // A null or empty serial number skips both the database and the cache, so the
                    // method returns an empty list.
                    if (!string.IsNullOrEmpty(serialNo))
                    {
                        // The database is queried only on a cache miss. After that the cached list
                        // is kept current by OnRepositoryBatchUpdated rather than by querying
                        // again.
                        if (!summaryCache.ContainsKey(serialNo))
                        {
                            string conn = ConnectionString;
                            // The lock is held for the whole database query, so concurrent callers
                            // and repository event handlers wait until this instrument's summaries
                            // are loaded.
                            System.Data.DataTable table = QueryByInstrument(conn, serialNo);
                            // A null table means the private query failed. In that case nothing is
                            // cached, so the next call for this serial number tries the database
                            // again.
                            if ((querySummariesSuccess = (null != table)) == true)
                            {
                                foreach (DataRow row in table.Rows)
                                {
                                    retSummaries.Add(ToQCBatchSummary(row, true));
                                }
                            }
                            if (querySummariesSuccess)
                            {
                                // The cache holds summaries of every channel type for the
                                // instrument. Channel filtering happens afterwards, so one cached
                                // list serves calls with any qcChannelType.
                                summaryCache[serialNo] = retSummaries;
                            }
                        }

                        List<InstrumentQCChannelType> channelTypes = QCChannelTypeConvertor.ToSeparateQCChannelType(qcChannelType);

                        // Filters the cached list, or the fresh empty list after a failed query,
                        // down to the separated channel types. Example: a cache holding summaries
                        // of types X and Y, with channelTypes [X], yields only the X summaries.
                        retSummaries = (summaryCache.ContainsKey(serialNo) ? summaryCache[serialNo] : retSummaries).FindAll(p =>
                        {
                            return channelTypes.Contains(p.QCChannelType);
                        });
                    }

                    // Returns a new list so callers cannot add to or remove from the list stored
                    // in summaryCache. The summary objects themselves are still shared with the
                    // cache.
                    return new List<QCBatchSummary>(retSummaries);
                }
            }
            finally
            {
                // querySummariesSuccess is set only on a cache miss, so cache hits and empty
                // serial numbers are logged here as well as failed queries.
                GenericLogger<TraceLogger>.RecordInfoIf(!querySummariesSuccess, "LJQCBatchesQuerier.QueryByInstrument:finished, ret is {0}, summary Count is {1}, querySummariesSuccess is {2}.", retSummaries, retSummaries.Count, querySummariesSuccess);
            }
        }

        /// <summary>
        /// 从调用者提供的行中复制信息到给定的质控通道实例。
        /// </summary>
        /// <param name="channel"> 需要设置的通道。 </param>
        /// <param name="row"> 表格中的行，从中获取通道的信息。 </param>
        private void SetObjectValues(QCChannel channel, DataRow row)
        {
            // Type and State are stored as integer columns and unboxed as int before the enum
            // cast.
            channel.Type = (CountChannelType)(int)row["Type"];
            channel.State = (QCChannelState)(int)row["State"];
        }

        /// <summary> 质控范围中表示参数名称的列的名称。 </summary>
        protected string paramVariableRangeNameColumnName = "Name";

        /// <summary> 质控范围中表示平均值的列的名称。 </summary>
        protected string paramVariableRangeMeanColumnName = "Mean";

        /// <summary> 质控范围中表示标准差(SD)的列的名称。 </summary>
        protected string paramVariableRangeSDColumnName = "SD";

        /// <summary> 质控范围中表示单位的列的名称。 </summary>
        protected string paramVariableRangeUnitColumnName = "Unit";




        /// <summary>
        /// 从提供的表中复制数据到质控范围。
        /// </summary>
        /// <param name="range"> 目标质控范围。 </param>
        /// <param name="row"> 从中取数据的表格中的行。 </param>
        private void SetObjectValues(QCParamVariableRange range, DataRow row)
        {
            // Mean and SD may be NULL in the database. They are read first so the DBNull check can
            // map them to null doubles.
            object mean = row[paramVariableRangeMeanColumnName];
            object sd = row[paramVariableRangeSDColumnName];

            // Name and Unit are cast straight to string, so a NULL in either column raises
            // InvalidCastException. QueryOneChannel's catch then turns that into a null channel.
            range.Name = (string)row[paramVariableRangeNameColumnName];
            range.Mean = mean == DBNull.Value ? (double?)null : (double)mean;
            range.SD = sd == DBNull.Value ? (double?)null : (double)sd;
            range.Unit = (string)row[paramVariableRangeUnitColumnName];
        }

        /// <summary>
        /// 从调用者提供的行中复制信息到质控元素对象。
        /// </summary>
        /// <param name="point"> 要复制的信息。 </param>
        /// <param name="row"> 包含模型数据的行。 </param>
        private void SetObjectValues(QCPoint point, DataRow row)
        {
            // The Time column must hold a DateTime and IsNewBottle a bool. PointForQCState is
            // unboxed directly to the enum rather than through int like State.
            point.State = (QCPointState)(int)row["State"];
            point.Time = (DateTime)row["Time"];
            point.IsNewBottle = (bool)row["IsNewBottle"];
            point.PointForQCState = (PointForQCState)row["PointForQCState"];
        }

        /// <summary>
        /// 从调用者提供的行中复制信息到质控测试。
        /// </summary>
        /// <param name="test"> 包含被填充信息的质控测试对象。 </param>
        /// <param name="row"> 包含初始化数据的数据行。 </param>
        private void SetObjectValues(QCTest test, DataRow row)
        {
            test.TestTime = (DateTime)row["TestTime"];
            test.Operater = (string)row["Operater"];
        }

        /// <summary>
        /// 从调用者提供的行中复制信息到样本参数对象。
        /// </summary>
        /// <param name="param"> 样本参数结果对象。 </param>
        /// <param name="row"> 含有对象信息的数据行。 </param>
        private void SetObjectValues(ParamObject param, DataRow row)
        {
            // Every column is cast directly, so a NULL in any of them throws. Only the three
            // result columns go through ToParamResult, which may yield a double or the original
            // string.
            param.Name = (string)row[resultsNameColumnName];
            param.FullName = (string)row[resultsFullNameColumnName];

            // Result, OrgResult and RefResult are stored as text. Parsing them here means numeric
            // results arrive as double and non-numeric markers stay as strings.
            param.Result = ToParamResult((string)row[resultsResultColumnName]);
            param.OrgResult = ToParamResult((string)row[resultsOrgResultColumnName]);

            param.Unit = (string)row[resultsUnitColumnName];
            param.Flag = (ParamFlag)(int)row[resultsFlagColumnName];
            param.OrgFlag = (ParamFlag)(int)row[resultsOrgFlagColumnName];
            param.High = (double)row[resultsHighColumnName];
            param.Low = (double)row[resultsLowColumnName];
            param.Comment = (string)row[resultsCommentColumnName];
            param.Status = (ParamObjectStatus)row[resultsStatusColumnName];
            param.RefResult = ToParamResult((string)row[resultsRefResultColumnName]);
            param.RefFlag = (ParamFlag)(int)row[resultsRefFlagColumnName];
        }

        /// <summary>
        /// 由字符转换为质控测试值，只有成功的时候转换才是成功，否则就是返回字符。
        /// </summary>
        /// <param name="result"> 质控测试值字符串。 </param>
        /// <returns> 质控测试结果值或者字符。 </returns>
        private static object ToParamResult(string result)
        {
            // The parse uses the invariant culture with leading/trailing white space, sign,
            // decimal point, thousands separators and exponent allowed. Examples: " -3.2e1 "
            // becomes -32.0, "1,234.5" becomes 1234.5, and "N/A" fails to parse and is returned
            // unchanged as a string.
            double number = 0;
            bool isNumberResult = double.TryParse(result, NumberStyles.AllowLeadingWhite
                                                    | NumberStyles.AllowTrailingWhite
                                                    | NumberStyles.AllowLeadingSign
                                                    | NumberStyles.AllowDecimalPoint
                                                    | NumberStyles.AllowThousands
                                                    | NumberStyles.AllowExponent,
                                                    CultureInfo.InvariantCulture, out number);
            if (isNumberResult)
                return number;
            else
                return result;
        }

        /// <summary>
        /// 查询指定仪器下的质控设置摘要信息。
        /// </summary>
        /// <param name="serialNo"> 仪器序列号。 </param>
        /// <param name="instrumentQCChannelType"> 质控通道类型。 </param>
        /// <returns> 质控设置摘要组成的链表。 </returns>
        public List<QCSetSummary> QuerySetSummaries(string serialNo, InstrumentQCChannelType instrumentQCChannelType)
        {
            List<QCSetSummary> retSummaries = new List<QCSetSummary>();
            bool querySummariesSuccess = false;
            DBOptHandle handle = null;
            try
            {
                // An empty serial number returns an empty list without opening a database
                // operation.
                if (!string.IsNullOrEmpty(serialNo))
                {
                    string conn = ConnectionString;
                    // One read-only handle serves the main query and every GetPointCount call
                    // below, and it is closed by FinishOperated on the normal path.
                    handle = DBOptService.BeginOperating(DBOptType.OnlyRead, conn);
                    // Returns null when the channel type cannot be split or the query fails. The
                    // method then returns an empty list after finishing the handle.
                    DataTable table = QuerySetSummaries(handle, serialNo, instrumentQCChannelType);
                    if ((querySummariesSuccess = (null != table)) == true)
                    {
                        foreach (DataRow row in table.Rows)
                        {
                            retSummaries.Add(ToQCSetSummary(row));
                        }
                        // CurrentNo is filled in a second pass, one extra query per summary. A
                        // GetPointCount failure gives 0 for that summary instead of failing the
                        // whole list.
                        foreach (QCSetSummary summary in retSummaries)
                        {
                            summary.CurrentNo = GetPointCount(handle, summary.Identifier);
                        }
                    }
                    DBOptService.FinishOperated(handle);
                }

                return retSummaries;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                // The handle is given to ProcessException on any exception. Critical exceptions,
                // as judged by ExceptionHelper, are rethrown; all others produce an empty list.
                DBOptService.ProcessException(handle);
                if (ExceptionHelper.IsCritialException(ex))
                    throw;

                return new List<QCSetSummary>();
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!querySummariesSuccess, "LJQCBatchesQuerier.QuerySetSummaries:finished, ret is {0}, summary Count is {1}, querySummariesSuccess is {2}, handle is {3}.", retSummaries, retSummaries.Count, querySummariesSuccess, handle);
            }
        }

        /// <summary>
        /// 查询指定仪器下用于同步的质控设置摘要信息（包含通道及参考限值）。
        /// </summary>
        /// <param name="serialNo"> 仪器序列号。 </param>
        /// <param name="instrumentQCChannelType"> 质控通道类型。 </param>
        /// <returns> 同步质控设置摘要组成的链表。 </returns>
        public List<SyncQCSetSummary> QuerySyncSetSummaries(string serialNo, InstrumentQCChannelType instrumentQCChannelType)
        {
            List<SyncQCSetSummary> retSummaries = new List<SyncQCSetSummary>();
            bool querySummariesSuccess = false;
            DBOptHandle handle = null;
            try
            {
                // Same contract as QuerySetSummaries: an empty serial number returns an empty list
                // without touching the database.
                if (!string.IsNullOrEmpty(serialNo))
                {
                    string conn = ConnectionString;
                    handle = DBOptService.BeginOperating(DBOptType.OnlyRead, conn);
                    // The joined query yields one row per batch, channel and reference-limit
                    // combination, so a batch usually spans several rows and must be regrouped
                    // here.
                    DataTable table = QuerySyncSetSummaries(handle, serialNo, instrumentQCChannelType);
                    if ((querySummariesSuccess = (null != table)) == true)
                    {
                        List<DataRow> rows = table.Rows.Cast<DataRow>().ToList();
                        // Collects each batch identifier once. Each identifier then gets one
                        // SyncQCSetSummary built from all rows that carry it.
                        List<string> identifiers = rows.Select(m => (string)m["Identifier"]).Distinct().ToList();
                        foreach (string identifier in identifiers)
                        {
                            // A linear scan per identifier. The cost grows with batches times
                            // rows, but rows of different batches can never be mixed.
                            List<DataRow> batchRows = rows.FindAll(m => string.Equals((string)m["Identifier"], identifier));
                            retSummaries.Add(ToSyncQCSetSummary(identifier, batchRows));
                        }
                        foreach (SyncQCSetSummary summary in retSummaries)
                        {
                            // As in QuerySetSummaries, CurrentNo comes from a separate count of
                            // Complete points per batch on the same read handle.
                            summary.CurrentNo = GetPointCount(handle, summary.Identifier);
                        }
                    }
                    DBOptService.FinishOperated(handle);
                }

                return retSummaries;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                DBOptService.ProcessException(handle);
                if (ExceptionHelper.IsCritialException(ex))
                    throw;

                return new List<SyncQCSetSummary>();
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!querySummariesSuccess, "LJQCBatchesQuerier.QuerySyncSetSummaries:finished, ret is {0}, summary Count is {1}, querySummariesSuccess is {2}, handle is {3}.", retSummaries, retSummaries.Count, querySummariesSuccess, handle);
            }
        }
        #endregion

        #region 内部接口
        /// <summary>
        /// 生成数据库连接字符串。
        /// </summary>
        /// <param name="dbpath"> 数据库文件路径。 </param>
        /// <param name="password"> 数据库文件访问密码。 </param>
        /// <returns> 数据库连接字符串。 </returns>
        private static string GenerateConnectionString(string dbpath, string password)
        {
            // Builds the connection string through DataAccess.CreateConnStr, passing true and
            // SynchronizationModes.Off along with the path and password.
            return DataAccess.CreateConnStr(dbpath, password, true, SynchronizationModes.Off);
        }

        /// <summary>
        /// 由数据行生成质控批号摘要。
        /// </summary>
        /// <param name="row"> 数据行。 </param>
        /// <param name="isDetailed"> 是否填充详细信息。 </param>
        /// <returns> 质控批号摘要。 </returns>
        private static QCBatchSummary ToQCBatchSummary(DataRow row, bool isDetailed)
        {
            QCMaterialInfo materialInfo = new QCMaterialInfo()
            {
                LotNo = (string)row["MaterialLotNo"],
                ValidDate = (DateTime)row["MaterialValidDate"],
                Level = (QCMaterialLevel)(int)row["MaterialLevel"],
                Source = (QCMaterialSource)(int)row["MaterialSource"]
            };

            QCBatchSummary summary = new QCBatchSummary()
            {
                Identifier = (string)row["Identifier"],
                BatchNo = (int)row["BatchNo"],
                QCMaterialInfo = materialInfo,
                QCChannelType = (InstrumentQCChannelType)row["InstrumentQCChannelType"]
            };

            if (isDetailed)
            {
                // These columns are selected by the QueryByInstrument SQL, which is why
                // QueryByInstrument passes true.
                summary.QCCountInfo = new QCCountInfo((SampleMode)(int)row["SampleMode"], (BloodMode)(int)row["BloodMode"], (string)row["AnalyzeMode"]);
                summary.InputPerson = (string)row["InputPerson"];
                summary.SampleID = (string)row["SampleID"];
                // Useable is true only when State is exactly 1. Any other stored value counts as
                // not usable.
                summary.Useable = 1 == (int)row["State"];
            }

            return summary;
        }

        /// <summary>
        /// 由数据行生成质控设置摘要。
        /// </summary>
        /// <param name="row"> 数据行。 </param>
        /// <returns> 质控设置摘要。 </returns>
        private static QCSetSummary ToQCSetSummary(DataRow row)
        {
            // Reads the columns selected by the private QuerySetSummaries; InUse there is an alias
            // of LJQCBatch.State.
            QCInstrumentInfo instrumentInfo = new QCInstrumentInfo((string)row["InstrumentSerialNo"], (InstrumentQCChannelType)(int)row["InstrumentQCChannelType"]);
            QCMaterialInfo materialInfo = new QCMaterialInfo((string)row["MaterialLotNo"], (DateTime)row["MaterialValidDate"], (QCMaterialLevel)(int)row["MaterialLevel"], (QCMaterialSource)(int)row["MaterialSource"]);
            QCCountInfo countInfo = new QCCountInfo((SampleMode)(int)row["SampleMode"], (BloodMode)(int)row["BloodMode"], (string)row["AnalyzeMode"]);
            QCUserIdentifier userIdentifier = new QCUserIdentifier((string)row["SampleID"], (string)row["LisID"]);

            QCSetSummary summary = new QCSetSummary()
            {
                Identifier = (string)row["Identifier"],
                BatchNo = (int)row["BatchNo"],
                QCInstrumentInfo = instrumentInfo,
                QCMaterialInfo = materialInfo,
                QCCountInfo = countInfo,
                QCUserIdentifier = userIdentifier,
                InputPerson = (string)row["InputPerson"],
                Useable = 1 == (int)row["InUse"],
                Total = 372
            };

            return summary;
        }

        /// <summary>
        /// 由同一批号的数据行生成同步质控设置摘要。
        /// </summary>
        /// <param name="identifier"> 批号标识。 </param>
        /// <param name="rows"> 该批号的数据行。 </param>
        /// <returns> 同步质控设置摘要。 </returns>
        private static SyncQCSetSummary ToSyncQCSetSummary(string identifier, List<DataRow> rows)
        {
            // An empty identifier yields null, which the caller adds to its result list as is.
            if (string.IsNullOrEmpty(identifier))
            {
                GenericLogger<TraceLogger>.RecordInfo("LJQCBatchesQuerier.ToSyncQCSetSummary:fail, identifier is Null Or Empty 。");
                return null;
            }

            SyncQCSetSummary summary = new SyncQCSetSummary() { Identifier = identifier };
            // With no rows, only the identifier is filled in, and Channels and RefLimits keep
            // whatever defaults SyncQCSetSummary gives them.
            if (null == rows || 0 >= rows.Count)
            {
                return summary;
            }

            // Batch-level columns repeat on every joined row of the same batch, so the first row
            // is enough for them.
            DataRow first = rows[0];
            QCInstrumentInfo instrumentInfo = new QCInstrumentInfo((string)first["InstrumentSerialNo"], (InstrumentQCChannelType)(int)first["InstrumentQCChannelType"]);
            QCMaterialInfo materialInfo = new QCMaterialInfo((string)first["MaterialLotNo"], (DateTime)first["MaterialValidDate"], (QCMaterialLevel)(int)first["MaterialLevel"], (QCMaterialSource)(int)first["MaterialSource"]);
            QCCountInfo countInfo = new QCCountInfo((SampleMode)(int)first["SampleMode"], (BloodMode)(int)first["BloodMode"], (string)first["AnalyzeMode"]);
            QCUserIdentifier userIdentifier = new QCUserIdentifier((string)first["SampleID"], (string)first["LisID"]);

            summary.BatchNo = (int)first["BatchNo"];
            summary.QCInstrumentInfo = instrumentInfo;
            summary.QCMaterialInfo = materialInfo;
            summary.QCCountInfo = countInfo;
            summary.QCUserIdentifier = userIdentifier;
            summary.InputPerson = (string)first["InputPerson"];
            summary.Useable = 1 == (int)first["InUse"];
            summary.Total = 372;

            // A batch with no channel still produces a joined row with a NULL Type; those become
            // null here and are removed. Example: Type values 1, 1, 2 and NULL give channels [1,
            // 2].
            List<int?> channelTypes = rows.Select(m => DBNull.Value.Equals(m["Type"]) ? (int?)null : (int)m["Type"]).Distinct().ToList();
            channelTypes.RemoveAll(m => !m.HasValue);
            summary.Channels = channelTypes.Select(m => (CountChannelType)m.Value).ToList();
            // Reference limits are grouped per channel from the same rows; see GetRefLimits.
            summary.RefLimits = GetRefLimits(rows);

            return summary;
        }

        /// <summary>
        /// 由数据行获取各通道的参考限值。
        /// </summary>
        /// <param name="rows"> 同一批号的数据行。 </param>
        /// <returns> 键为通道类型，值为该通道参考限值的字典。 </returns>
        private static Dictionary<CountChannelType, IList<QCParamRefLimit>> GetRefLimits(List<DataRow> rows)
        {
            Dictionary<CountChannelType, IList<QCParamRefLimit>> refLimits = new Dictionary<CountChannelType, IList<QCParamRefLimit>>();
            if (null == rows || 0 >= rows.Count)
            {
                return refLimits;
            }

            // Batches without channels contribute NULL channel identifiers, which map to the empty
            // string and are skipped below.
            List<string> channelIdentifiers = rows.Select(m => DBNull.Value.Equals(m["ChannelIdentifier"]) ? string.Empty : (string)m["ChannelIdentifier"]).Distinct().ToList();
            foreach (string identifier in channelIdentifiers)
            {
                if (string.IsNullOrEmpty(identifier))
                {
                    continue;
                }

                IList<QCParamRefLimit> limits = new List<QCParamRefLimit>();
                // The channel type is taken from the first row of that channel. Every row of one
                // channel carries the same LJQCBatchChannel.Type, so any of them would give the
                // same value.
                CountChannelType channelType = (CountChannelType)rows.Find(m => string.Equals(DBNull.Value.Equals(m["ChannelIdentifier"]) ? string.Empty : (string)m["ChannelIdentifier"], identifier))["Type"];
                // ChannelKey is NULL on rows where a channel has no reference limits, so such a
                // channel gets an empty limit list instead of a limit built from NULL columns.
                List<DataRow> limitRows = rows.FindAll(m => string.Equals(m["ChannelKey"] is DBNull ? string.Empty : (string)m["ChannelKey"], identifier));

                foreach (DataRow row in limitRows)
                {
                    object refValue = row["RefValue"];
                    object limitValue = row["LimitValue"];

                    QCParamRefLimit limit = new QCParamRefLimit();
                    limit.ParamName = (string)row["ParamName"];
                    // RefValue and LimitValue may be NULL and become null doubles. ParamName, Unit
                    // and the two status columns are cast directly and must not be NULL on a limit
                    // row.
                    limit.RefValue = DBNull.Value.Equals(refValue) ? (double?)null : (double)refValue;
                    limit.Limit = DBNull.Value.Equals(limitValue) ? (double?)null : (double)limitValue;
                    limit.Unit = (string)row["Unit"];
                    limit.RefStatus = (QCParamRefLimitStatus)(int)row["RefStatus"];
                    limit.LimitStatus = (QCParamRefLimitStatus)(int)row["LimitStatus"];
                    limits.Add(limit);
                }

                // Dictionary.Add throws if two channels of one batch share a Type. The exception
                // reaches QuerySyncSetSummaries, whose catch returns an empty list for
                // non-critical errors.
                refLimits.Add(channelType, limits);
            }

            return refLimits;
        }

        /// <summary>
        /// 查询给定批号标识中的统计信息。
        /// </summary>
        /// <param name="connectionString">数据库连接字符串。</param>
        /// <param name="serialNo"> 查询所用的仪器序列号。 </param>
        /// <returns> 表示给定仪器下所有摘要信息的数据表 </returns>
        private static System.Data.DataTable QueryByInstrument(string connectionString, string serialNo)
        {
            DataTable table = null;
            bool querySummarieSuccess = false;
            try
            {
                // Selects exactly the columns that ToQCBatchSummary reads in detailed mode, for
                // every batch of the instrument regardless of channel type.
                string sql = "SELECT LJQCBatch.Identifier AS Identifier, LJQCBatch.BatchNo AS BatchNo, LJQCBatch.MaterialLotNo AS MaterialLotNo, LJQCBatch.MaterialValidDate AS MaterialValidDate, LJQCBatch.MaterialLevel AS MaterialLevel, LJQCBatch.MaterialSource AS MaterialSource, LJQCBatch.State AS State, LJQCBatch.InputPerson AS InputPerson, LJQCBatch.SampleID AS SampleID, LJQCBatch.SampleMode AS SampleMode, LJQCBatch.BloodMode AS BloodMode, LJQCBatch.AnalyzeMode AS AnalyzeMode, LJQCBatch.InstrumentQCChannelType AS InstrumentQCChannelType FROM LJQCBatch" + " WHERE InstrumentSerialNo = @InstrumentSerialNo";

                // SingleFind is given the connection string rather than a handle, so this query
                // does not share an operation with the other queries.
                table = DBOptService.SingleFind(connectionString, sql,
                    DataAccess.CreateParameter("@InstrumentSerialNo", System.Data.DbType.String, serialNo)
                    );

                return table;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                    throw;

                return null;
            }
            finally
            {
                // The success flag is assigned inside the condition, so the trace is written only
                // when no table came back.
                GenericLogger<TraceLogger>.RecordInfoIf(!(querySummarieSuccess = table != null), "QCBatchesQuerier.QueryByInstrument:fail, serialNo is {0}, ret is {1}.", serialNo, table);
            }
        }

        /// <summary>
        /// 查询指定单位某一个月的质控批号摘要信息
        /// 这个摘要不会缓存，所以不存在更新的问题
        /// </summary>
        /// <param name="connectionString">数据库连接字符串。</param>
        /// <param name="serialNo">仪器序列号。</param>
        /// <param name="qcChannelType">质控通道类型。</param>
        /// <param name="level">质控水平</param>
        /// <param name="beginTime">开始时间</param>
        /// <param name="endTime">结束时间</param>
        /// <returns> 在质控批号摘要组成的链表。</returns>
        public DataTable QueryMonthBatchSummary(string connectionString, string serialNo, InstrumentQCChannelType qcChannelType, QCMaterialLevel level, DateTime beginTime, DateTime endTime)
        {
            DataTable table = null;
            bool querySummaryResult = false;
            try
            {
                // The joins keep only batches that have at least one point with Time between
                // beginTime and endTime, both inclusive. GROUP BY Batch.Identifier collapses the
                // many matching points into one row per batch.
                string sql = "SELECT Batch.Identifier AS Identifier, Batch.BatchNo AS BatchNo, Batch.MaterialLotNo AS MaterialLotNo, Batch.MaterialValidDate AS MaterialValidDate, Batch.MaterialLevel AS MaterialLevel, Batch.MaterialSource AS MaterialSource, Batch.InstrumentQCChannelType AS InstrumentQCChannelType" + " FROM LJQCBatch as Batch, LJQCBatchChannel as Channel, LJQCBatchPoint as Point" + " WHERE (Batch.InstrumentSerialNo = @InstrumentSerialNo)"
                    + " AND (Batch.InstrumentQCChannelType = @InstrumentQCChannelType)"
                    + " AND (Batch.MaterialLevel = @MaterialLevel)"
                    + " AND (Batch.Identifier = Channel.BatchKey)"
                    + " AND (Channel.Identifier = Point.ChannelKey)"
                    + " AND (Point.Time >= @BeginTime)"
                    + " AND (Point.Time <= @EndTime)"
                    + " Group By Batch.Identifier";

                // The channel type and material level are bound as Int32 casts of the enums.
                // Unlike QuerySetSummaries, the channel type is not split, so only batches stored
                // with exactly this value match.
                table = DBOptService.SingleFind(connectionString, sql, DataAccess.CreateParameter("@InstrumentSerialNo", DbType.String, serialNo),
                                                DataAccess.CreateParameter("@InstrumentQCChannelType", DbType.Int32, (int)qcChannelType),
                                                DataAccess.CreateParameter("@MaterialLevel", DbType.Int32, (int)level),
                                                DataAccess.CreateParameter("@BeginTime", System.Data.DbType.DateTime, beginTime),
                                                DataAccess.CreateParameter("@EndTime", System.Data.DbType.DateTime, endTime));

                return table;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                    throw;

                return null;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!(querySummaryResult = table != null),
                                                        "QCBatchesQuerier.QueryMonthBatchSummary:fail, serialNo is {0}, qcChannelType is {1}, level is {2}, beginTime is {3}, endTime is {4}, ret is {5}.",
                                                        serialNo, qcChannelType, level, beginTime, endTime, table);
            }
        }

        /// <summary>
        /// 查询给定仪器下的质控设置信息。
        /// </summary>
        /// <param name="handle"> 执行查询所用的操作句柄。 </param>
        /// <param name="serialNo"> 仪器序列号。 </param>
        /// <param name="instrumentQCChannelType"> 质控通道类型。 </param>
        /// <returns> 表示质控设置汇总信息的数据表。 </returns>
        private static DataTable QuerySetSummaries(DBOptHandle handle, string serialNo, InstrumentQCChannelType instrumentQCChannelType)
        {
            System.Data.DataTable table = null;
            bool querySummarieSuccess = false;
            try
            {
                string columnNames = "LJQCBatch.Identifier AS Identifier, LJQCBatch.BatchNo AS BatchNo, LJQCBatch.InstrumentSerialNo AS InstrumentSerialNo, LJQCBatch.InputPerson AS InputPerson, LJQCBatch.State AS InUse, LJQCBatch.SampleID AS SampleID, LJQCBatch.LisID AS LisID, LJQCBatch.MaterialLotNo AS MaterialLotNo, LJQCBatch.MaterialValidDate AS MaterialValidDate, LJQCBatch.MaterialLevel AS MaterialLevel, LJQCBatch.MaterialSource AS MaterialSource, LJQCBatch.SampleMode AS SampleMode, LJQCBatch.BloodMode AS BloodMode, LJQCBatch.AnalyzeMode AS AnalyzeMode, LJQCBatch.InstrumentQCChannelType AS InstrumentQCChannelType";

                // A combined channel type is split into its separate types. Each separate type
                // becomes one OR branch below; an empty split means there is nothing to query, and
                // null is returned.
                List<InstrumentQCChannelType> channelTypes = QCChannelTypeConvertor.ToSeparateQCChannelType(instrumentQCChannelType);
                if (channelTypes == null || channelTypes.Count == 0)
                {
                    GenericLogger<TraceLogger>.RecordInfo("QCBatchesQuerier.QuerySetSummaries:fail, channelType is {0}.", channelTypes);
                    return null;
                }

                List<DbParameter> parameters = new List<DbParameter>();

                QuerySentence sentence = new QuerySentence(columnNames, "LJQCBatch");

                //添加Where选项
                sentence.Where = new StringBuilder();
                // For two channel types the clause reads "InstrumentSerialNo = @InstrumentSerialNo
                // And InstrumentQCChannelType = @InstrumentQCChannelType0 OR InstrumentSerialNo =
                // @InstrumentSerialNo And InstrumentQCChannelType = @InstrumentQCChannelType1".
                // AND binds tighter than OR in SQL, so each branch pairs the serial number with
                // one type.
                for (int i = 0; i < channelTypes.Count; i++)
                {
                    sentence.Where.Append(i == 0 ? string.Empty : " OR ");
                    sentence.Where.Append("InstrumentSerialNo = @InstrumentSerialNo And InstrumentQCChannelType = @InstrumentQCChannelType").Append(i.ToString());

                    parameters.Add(DataAccess.CreateParameter("@InstrumentQCChannelType" + i.ToString(), System.Data.DbType.Int32, (int)channelTypes[i]));
                }
                // A single serial-number parameter serves every OR branch because they all share
                // the name @InstrumentSerialNo.
                parameters.Add(DataAccess.CreateParameter("@InstrumentSerialNo", System.Data.DbType.String, serialNo));

                table = DBOptService.Find(handle, sentence, parameters.ToArray());

                return table;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                    throw;

                return null;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!(querySummarieSuccess = table != null), "QCBatchesQuerier.QuerySetSummaries:fail, serialNo is {0}, ret is {1}.", serialNo, table);
            }
        }

        /// <summary>
        /// 查询给定仪器下用于同步的质控设置信息（包含通道及参考限值）。
        /// </summary>
        /// <param name="handle"> 执行查询所用的操作句柄。 </param>
        /// <param name="serialNo"> 仪器序列号。 </param>
        /// <param name="instrumentQCChannelType"> 质控通道类型。 </param>
        /// <returns> 表示质控设置汇总信息的数据表。 </returns>
        private static DataTable QuerySyncSetSummaries(DBOptHandle handle, string serialNo, InstrumentQCChannelType instrumentQCChannelType)
        {
            System.Data.DataTable table = null;
            bool querySummarieSuccess = false;
            try
            {
                string columnNames = "LJQCBatch.Identifier AS Identifier, LJQCBatch.BatchNo AS BatchNo, LJQCBatch.InstrumentSerialNo AS InstrumentSerialNo, LJQCBatch.InputPerson AS InputPerson, LJQCBatch.State AS InUse, LJQCBatch.SampleID AS SampleID, LJQCBatch.LisID AS LisID, LJQCBatch.MaterialLotNo AS MaterialLotNo, LJQCBatch.MaterialValidDate AS MaterialValidDate, LJQCBatch.MaterialLevel AS MaterialLevel, LJQCBatch.MaterialSource AS MaterialSource, LJQCBatch.SampleMode AS SampleMode, LJQCBatch.BloodMode AS BloodMode, LJQCBatch.AnalyzeMode AS AnalyzeMode, LJQCBatchChannel.Identifier AS ChannelIdentifier, LJQCBatchChannel.Type AS Type, LJQCBatchChannel.State AS State, LJQCBatchChannelRefLimit.ChannelKey AS ChannelKey, LJQCBatchChannelRefLimit.ParamName AS ParamName, LJQCBatchChannelRefLimit.RefValue AS RefValue, LJQCBatchChannelRefLimit.LimitValue AS LimitValue, LJQCBatchChannelRefLimit.Unit AS Unit, LJQCBatchChannelRefLimit.RefStatus AS RefStatus, LJQCBatchChannelRefLimit.LimitStatus AS LimitStatus, LJQCBatch.InstrumentQCChannelType AS InstrumentQCChannelType";

                List<InstrumentQCChannelType> channelTypes = QCChannelTypeConvertor.ToSeparateQCChannelType(instrumentQCChannelType);
                if (channelTypes == null || channelTypes.Count == 0)
                {
                    GenericLogger<TraceLogger>.RecordInfo("QCBatchesQuerier.QuerySetSummaries:fail, channelType is {0}.", channelTypes);
                    return null;
                }

                List<DbParameter> parameters = new List<DbParameter>();

                QuerySentence sentence = new QuerySentence(columnNames, "LJQCBatch");

                // Nested LEFT JOINs keep batches that have no channels, and channels that have no
                // reference limits, with NULLs in the missing columns. ToSyncQCSetSummary and
                // GetRefLimits expect these NULLs.
                sentence.From += " LEFT JOIN (LJQCBatchChannel LEFT JOIN LJQCBatchChannelRefLimit ON LJQCBatchChannel.Identifier=LJQCBatchChannelRefLimit.ChannelKey) ON LJQCBatch.Identifier=LJQCBatchChannel.BatchKey";

                //添加Where选项
                sentence.Where = new StringBuilder();
                // Builds the same OR-of-pairs clause as QuerySetSummaries, one numbered
                // channel-type parameter per separated type.
                for (int i = 0; i < channelTypes.Count; i++)
                {
                    sentence.Where.Append(i == 0 ? string.Empty : " OR ");
                    sentence.Where.Append("InstrumentSerialNo = @InstrumentSerialNo And InstrumentQCChannelType = @InstrumentQCChannelType").Append(i.ToString());

                    parameters.Add(DataAccess.CreateParameter("@InstrumentQCChannelType" + i.ToString(), System.Data.DbType.Int32, (int)channelTypes[i]));
                }
                parameters.Add(DataAccess.CreateParameter("@InstrumentSerialNo", System.Data.DbType.String, serialNo));

                table = DBOptService.Find(handle, sentence, parameters.ToArray());

                return table;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                    throw;

                return null;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!(querySummarieSuccess = table != null), "QCBatchesQuerier.QuerySetSummaries:fail, serialNo is {0}, ret is {1}, handle is {2}.", serialNo, table, handle);
            }
        }

        /// <summary>
        /// 获取批号标识指示的批中可用质控测试的最大数
        /// </summary>
        /// <param name="handle"> 执行查询所用的操作句柄。 </param>
        /// <param name="batchId"> 批号标识字符串。 </param>
        /// <returns> 返回批号标识指示的批中可用质控测试的最大数。如，返回0表示质控批不存在或者该批对应的质控信号通道为空，否则表示该批中具有Complete状态的点的最大个数。</returns>
        private static int GetPointCount(DBOptHandle handle, string batchId)
        {
            System.Data.DataTable table = null;
            bool isSuccess = false;
            try
            {
                // Joins each channel of the batch to its points. The WHERE clause keeps only rows
                // whose point State equals the Complete value, so channels without complete points
                // drop out.
                QuerySentence sql = new QuerySentence("LJQCBatchPoint.ChannelKey, LJQCBatchPoint.Identifier", "LJQCBatchChannel");
                sql.From += " LEFT JOIN LJQCBatchPoint ON LJQCBatchChannel.Identifier = LJQCBatchPoint.ChannelKey";
                sql.Where = new StringBuilder(" LJQCBatchChannel.BatchKey = @BatchKey and LJQCBatchPoint.State == @State");

                table = DBOptService.Find(handle, sql,
                    DataAccess.CreateParameter("@BatchKey", System.Data.DbType.String, batchId),
                    DataAccess.CreateParameter("@State", System.Data.DbType.Int32, QCPointState.Complete));

                // No rows means an unknown batch, no channels, or no complete points; all of these
                // count as 0.
                if (null == table || table.Rows.Count <= 0)
                {
                    return 0;
                }

                // Counts the complete points per channel key. The result is the largest count,
                // e.g. channel A with 5 complete points and channel B with 3 gives 5.
                Dictionary<string, int> channelPointIdentifierCount = new Dictionary<string, int>();
                foreach (DataRow row in table.Rows)
                {
                    string channelKey = (string)row["ChannelKey"];
                    if (channelPointIdentifierCount.ContainsKey(channelKey))
                    {
                        ++channelPointIdentifierCount[channelKey];
                    }
                    else
                    {
                        channelPointIdentifierCount[channelKey] = 1;
                    }
                }
                isSuccess = true;
                return channelPointIdentifierCount.Values.Max();
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                    throw;

                // Non-critical failures also give 0, so one bad batch does not fail the whole
                // summary query.
                return 0;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "QCBatchesQuerier.GetPointCount:fail, handle is {0}, batchId is {1}.", handle, batchId);
            }
        }
        #endregion

        #region 辅助函数

        /// <summary>
        /// 令该实例注册数据仓库事件响应函数。
        /// </summary>
        /// <param name="reps">质控数据仓库</param>
        private void RegisterRepositoryEvents(ILJQCBatchRepository reps)
        {
            // Unsubscribing first keeps repeated registration from attaching the handler twice,
            // which would otherwise apply each event twice to the cache.
            UnregisterRepositoryEvents(reps);

            bool isSuccess = false;
            try
            {
                if (null == reps)
                {
                    return;
                }

                // Both added and updated batches go to the same handler, because the cache treats
                // both as "replace or insert this batch's summary".
                reps.BatchAdded += OnRepositoryBatchUpdated;
                reps.BatchUpdated += OnRepositoryBatchUpdated;

                isSuccess = true;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "LJQCBatchesQuerier.RegisterRepositoryEvents:fail, reps is {0}.", reps);
            }
        }

        /// <summary>
        /// 令该实例注销数据仓库事件响应函数。
        /// </summary>
        /// <param name="reps">质控数据仓库</param>
        private void UnregisterRepositoryEvents(ILJQCBatchRepository reps)
        {
            bool isSuccess = false;
            try
            {
                if (null == reps)
                {
                    return;
                }

                reps.BatchAdded -= OnRepositoryBatchUpdated;
                reps.BatchUpdated -= OnRepositoryBatchUpdated;

                isSuccess = true;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "LJQCBatchesQuerier.UnregisterRepositoryEvents:fail, reps is {0}.", reps);
            }
        }

        /// <summary>
        /// 数据仓库批号更新时的响应函数
        /// </summary>
        /// <param name="sender">事件发送者</param>
        /// <param name="e">批号更新事件数据</param>
        private void OnRepositoryBatchUpdated(object sender, QCBatchRepositoryEventArgs<ILJQCBatch> e)
        {
            // removeCount -1 and updateSummary false are left unchanged when the event is ignored,
            // which the trace shows.
            QCBatchSummary summary = null;
            int removeCount = -1;
            bool updateSummary = false;

            try
            {
                lock (this)
                {
                    // Events are ignored for instruments not yet in summaryCache. Their summaries
                    // will be read from the database on the first QueryByInstrument call, so there
                    // is nothing to patch yet.
                    if (null != e.Batch
                        && null != e.Batch.InstrumentInfo
                        && summaryCache.ContainsKey(e.Batch.InstrumentInfo.SerialNo))
                    {
                        // The summary is rebuilt from the batch object rather than the database.
                        // Useable follows QCBatchState.InUse here, while the database path uses
                        // State == 1.
                        summary = new QCBatchSummary();
                        summary.Identifier = e.Batch.Identifier;
                        summary.BatchNo = e.Batch.BatchNo;
                        summary.QCMaterialInfo = e.Batch.MaterialInfo;
                        summary.InputPerson = e.Batch.InputPerson;
                        summary.QCCountInfo = e.Batch.CountInfo;
                        summary.SampleID = e.Batch.UserIdentifier.SampleID;
                        summary.Useable = e.Batch.State == QCBatchState.InUse;
                        summary.QCChannelType = e.Batch.InstrumentInfo.InstrumentQCChannelType;
                        List<QCBatchSummary> sumaries = summaryCache[e.Batch.InstrumentInfo.SerialNo];

                        // summary is a new object that is not yet in the list, so every cached
                        // entry with this identifier is removed. Example: one stale entry gives
                        // removeCount 1, and the following Exists check is false.
                        removeCount = sumaries.RemoveAll(s => s.Identifier == e.Batch.Identifier && s != summary);
                        // After the removal above the identifier is absent, so the new summary is
                        // always appended. An update therefore moves the batch to the end of the
                        // cached list.
                        if (!sumaries.Exists(s => s.Identifier == e.Batch.Identifier))
                        {
                            updateSummary = true;
                            sumaries.Add(summary);
                        }
                    }
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("LJQCBatchesQuerier.OnRepositoryBatchUpdated: QCBatchSummary is {0}, removeCount is {1}, updateSummary is {2}", summary, removeCount, updateSummary);
            }
        }

        /// <summary>
        /// 查询指定的仪器下所有的质控批号摘要信息(包含人工录入的数据)
        /// </summary>
        /// <param name="serialNo"> 仪器序列号。 </param>
        /// <param name="qcChannelType"> 质控通道类型。 </param>
        /// <param name="level">质控水平</param>
        /// <param name="beginTime">开始时间</param>
        /// <param name="endTime">结束时间</param>
        /// <returns> 返回有效的质控批号摘要组成的链表。 </returns>
        public List<QCBatchSummary> QueryMonthBatchSummary(string serialNo, InstrumentQCChannelType qcChannelType, QCMaterialLevel level, DateTime beginTime, DateTime endTime)
        {
            List<QCBatchSummary> retSummaries = new List<QCBatchSummary>();
            bool querySummariesSuccess = false;
            try
            {
                lock (this)
                {
                    // An empty serial number returns an empty list. Unlike QueryByInstrument,
                    // nothing is cached, so every call queries the database under the lock.
                    if (!string.IsNullOrEmpty(serialNo))
                    {
                        string conn = ConnectionString;
                        DataTable table = QueryMonthBatchSummary(conn, serialNo, qcChannelType, level, beginTime, endTime);
                        if ((querySummariesSuccess = (null != table)) == true)
                        {
                            foreach (DataRow row in table.Rows)
                            {
                                // false is required because the monthly SQL selects only identity,
                                // material and channel-type columns; detailed mode would look up
                                // columns that are not in the table and throw.
                                retSummaries.Add(ToQCBatchSummary(row, false));
                            }
                        }
                    }

                    return retSummaries;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!querySummariesSuccess,
                                                        "LJQCBatchesQuerier.QueryMonthBatchSummary:finished, ret is {0}, summary Count is {1}, querySummariesSuccess is {2}.",
                                                        retSummaries, retSummaries.Count, querySummariesSuccess);
            }
        }

        /// <summary>
        /// 获取质控信号通道信息
        /// </summary>
        /// <param name="batchIdentifier">质控批唯一标识</param>
        /// <param name="channelType">质控信号类型</param>
        /// <param name="paramName">质控参数名称</param>
        /// <param name="paramUnit">质控参数单位</param>
        /// <param name="displayInfo">显示的相关参数</param>
        /// <param name="pointSelectCondition">选中点的相关参数</param>
        /// <returns>月质控中使用的质控信号通道信息，包括月质控设置的质控范围，显示填所有的质控点，选中点相关的失控规则等信息</returns>
        public QCChannelInfo QueryChannelInfo(string batchIdentifier, CountChannelType channelType, string paramName, string paramUnit, QCMonthDisplayInfo displayInfo, QCPointSelectCondition pointSelectCondition)
        {
            // A null channel from the load step (no batch identifier, not exactly one channel row,
            // or a load error) makes CreateMonthChannelInfo return null.
            QCChannel channel = QueryOneChannel(batchIdentifier, channelType, paramName, paramUnit);

            return CreateMonthChannelInfo(channel, paramName, paramUnit, displayInfo, pointSelectCondition);
        }

        /// <summary>
        /// 获取质控信号通道信息
        /// </summary>
        /// <param name="info">质控参数信息</param>
        /// <returns>月质控中使用的质控信号通道信息，包括月质控设置的质控范围，显示填所有的质控点，选中点相关的失控规则等信息</returns>
        public QCChannelInfo QueryChannelInfo(QCMonthlyGraphiclParamRangeInfo info)
        {
            // Only a named range with HasVariableRange true is charted. Otherwise null is returned
            // without touching the database.
            if (null == info || null == info.Range || string.IsNullOrEmpty(info.Range.Name) || !info.Range.HasVariableRange)
            {
                return null;
            }

            QCChannel channel = QueryOneChannel(info.Identifier, info.ChannelType, info.Range.Name, info.Range.Unit);

            // This overload uses the caller's range as the control range instead of merging the
            // stored monthly limit with computed statistics.
            return CreateMonthChannelInfo(channel, info);
        }

        /// <summary>
        /// 获取特定项目的信号通道
        /// </summary>
        /// <param name="batchIdentifier">质控批唯一标识</param>
        /// <param name="channelType">质控信号类型(输血前，电阻)</param>
        /// <param name="paramName">质控参数名称</param>
        /// <param name="paramUnit">质控参数单位</param>
        /// <returns>有质控数据的信号通道</returns>
        private QCChannel QueryOneChannel(string batchIdentifier, CountChannelType channelType, string paramName, string paramUnit)
        {
            QCChannel channel = null;
            System.Data.DataTable table = null;
            bool querySummaryResult = false;
            DBOptHandle handle = null;

            try
            {
                // An empty batch identifier returns null before a database handle is opened.
                if (string.IsNullOrEmpty(batchIdentifier))
                {
                    return channel;
                }
                string conn = ConnectionString;
                handle = DBOptService.BeginOperating(DBOptType.OnlyRead, conn);

                //查询通道信息
                QuerySentence sentence = new QuerySentence("*", "LJQCBatchChannel");
                // Channel lookup is by batch key and channel type. Exactly one matching row is
                // expected, and zero or several are both treated as "no channel".
                DbParameter[] param = new DbParameter[] {
                    sentence.AddCondition(LogicOptType.And, DBCompareOpt.Equal, new DBFieldInfo { Table = "LJQCBatchChannel", Column = "BatchKey", DataType = DbType.String }, batchIdentifier),
                    sentence.AddCondition(LogicOptType.And, DBCompareOpt.Equal, new DBFieldInfo { Table = "LJQCBatchChannel", Column = "Type", DataType = DbType.Int32 }, channelType)
                };
                table = DBOptService.Find(handle, sentence, param);
                if (null == table || 1 != table.Rows.Count)
                {
                    // The handle is finished before the early return, because the normal
                    // FinishOperated call at the end is not reached on this path.
                    DBOptService.FinishOperated(handle);
                    return channel;
                }
                DataRow dataRowChannel = table.Rows[0];

                channel = new QCChannel((string)dataRowChannel["Identifier"]);
                // The owner is a new LJQCBatch built from the batch identifier and an empty
                // string, not a full batch read from the database.
                channel.Owner = new LJQCBatch(batchIdentifier, string.Empty);//这里返回通道，故需要重新赋值Owner
                SetObjectValues(channel, dataRowChannel);


                //查询月质控限制阀
                sentence = new QuerySentence("*", "LJQCBatchChannelMonthlyLimit");
                // Monthly limits are filtered by channel key and parameter name, using the shared
                // ChannelKey and Name column-name fields.
                param = new DbParameter[] {
                    sentence.AddCondition(LogicOptType.And, DBCompareOpt.Equal, new DBFieldInfo { Table = "LJQCBatchChannelMonthlyLimit", Column = resultsChannelKeyColumnName, DataType = DbType.String }, channel.Identifier),
                    sentence.AddCondition(LogicOptType.And, DBCompareOpt.Equal, new DBFieldInfo { Table = "LJQCBatchChannelMonthlyLimit", Column = resultsNameColumnName, DataType = DbType.String }, paramName)
                };
                table = DBOptService.Find(handle, sentence, param);
                List<QCParamVariableRange> limits = new List<QCParamVariableRange>();
                // A limit is used only when exactly one row matches. It is converted to paramUnit
                // before being stored, and otherwise MonthlyLimits is an empty list.
                if ((null != table) && (1 == table.Rows.Count))
                {
                    dataRowChannel = table.Rows[0];
                    QCParamVariableRange limit = new QCParamVariableRange();
                    SetObjectValues(limit, dataRowChannel);
                    UnitConvertor.ConvertUnit(limit, paramUnit);
                    limits.Add(limit);
                }
                channel.MonthlyLimits = limits;


                //查询质控点
                sentence = new QuerySentence("*", "LJQCBatchPoint");
                // Points are sorted by Time ascending, so the points list and everything built
                // from it are in chronological order.
                sentence.AddSortOrder("Time", DBSortOrder.Asc);
                param = new DbParameter[] {sentence.AddCondition(LogicOptType.And, DBCompareOpt.Equal,
                                new DBFieldInfo { Table = "LJQCBatchPoint", Column = resultsChannelKeyColumnName, DataType = DbType.String }, channel.Identifier)};
                table = DBOptService.Find(handle, sentence, param);
                List<QCPoint> pts = new List<QCPoint>();
                if (null != table && table.Rows.Count > 0)
                {
                    foreach (DataRow row in table.Rows)
                    {
                        // Each point is created with its Identifier, its Revision and a
                        // back-reference to this channel.
                        QCPoint newPoint = new QCPoint((string)row["Identifier"], (string)row["Revision"], channel);
                        SetObjectValues(newPoint, row);

                        pts.Add(newPoint);
                    }
                }


                //查询测试
                sentence = new QuerySentence("*", "LJQCBatchTest");
                // Tests are sorted by TestTime ascending and added to their points in that order,
                // so a point's first test is its earliest one.
                sentence.AddSortOrder("TestTime", DBSortOrder.Asc);
                param = new DbParameter[] {sentence.AddCondition(LogicOptType.And, DBCompareOpt.Equal,
                                new DBFieldInfo { Table = "LJQCBatchTest", Column = resultsChannelKeyColumnName, DataType = DbType.String }, channel.Identifier)};
                table = DBOptService.Find(handle, sentence, param);
                // ToDictionary throws on a duplicate point identifier. The catch below then
                // returns null for the whole channel.
                Dictionary<string, QCPoint> rowIdPoints = pts.ToDictionary(pt => pt.Identifier);
                List<QCTest> tests = new List<QCTest>();
                if (null != table && table.Rows.Count > 0)
                {
                    foreach (DataRow row in table.Rows)
                    {
                        string pointKey = (string)row["PointKey"];
                        QCPoint point = null;
                        // Tests whose PointKey matches no loaded point are skipped, so only tests
                        // of this channel's points are kept.
                        rowIdPoints.TryGetValue(pointKey, out point);
                        if (null != point)
                        {
                            QCTest newTest = new QCTest((string)row["Identifier"], point);
                            SetObjectValues(newTest, row);

                            point.TestsInternal.Add(newTest);

                            tests.Add(newTest);
                        }
                    }
                }

                //查询结果
                sentence = new QuerySentence("*", "LJQCBatchTestResults");
                // Only results for the requested parameter are loaded, so each test ends up
                // holding at most the rows for paramName.
                param = new DbParameter[] {
                    sentence.AddCondition(LogicOptType.And, DBCompareOpt.Equal, new DBFieldInfo { Table = "LJQCBatchTestResults", Column = resultsChannelKeyColumnName, DataType = DbType.String }, channel.Identifier),
                    sentence.AddCondition(LogicOptType.And, DBCompareOpt.Equal, new DBFieldInfo { Table = "LJQCBatchTestResults", Column = resultsNameColumnName, DataType = DbType.String }, paramName)
                };
                table = DBOptService.Find(handle, sentence, param);
                Dictionary<string, QCTest> pkTests = tests.ToDictionary(t => t.Identifier);
                if (null != table && table.Rows.Count > 0)
                {
                    foreach (DataRow row in table.Rows)
                    {
                        string testKey = (string)row["TestKey"];
                        QCTest test = null;
                        pkTests.TryGetValue(testKey, out test);
                        if (null != test)
                        {
                            ParamObject newResult = new ParamObject();
                            SetObjectValues(newResult, row);
                            // Each result is converted to paramUnit, the same unit the monthly
                            // limit was converted to, so limits and results can be compared
                            // directly.
                            UnitConvertor.ConvertParamToSpecificUnit(newResult, paramUnit);

                            test.ResultsInternal.Add(newResult);
                        }
                    }
                }

                // Points are published on the channel only after their tests and results are
                // attached, so the returned channel is fully populated.
                channel.Points = pts.Cast<IQCPoint>().ToList();

                DBOptService.FinishOperated(handle);

                return channel;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                // The handle, possibly still null if BeginOperating itself threw, is passed to
                // ProcessException before a critical exception is rethrown.
                DBOptService.ProcessException(handle);

                if (ExceptionHelper.IsCritialException(ex))
                    throw;

                return null;
            }
            finally
            {
                // querySummaryResult stays false in this method, so this trace is written on every
                // call, successful or not.
                GenericLogger<TraceLogger>.RecordInfoIf(!querySummaryResult, "LJQCBatchesQuerier.QueryOneChannel:finished, channel is {0}, batchIdentifier is {1}, channelType is {2}, paramName is {3}.", channel, batchIdentifier, channelType, paramName);
            }
        }

        /// <summary>
        /// 获取月质控相关的显示信息
        /// </summary>
        /// <param name="channel">质控信号通道</param>
        /// <param name="paramName">质控项目名称</param>
        /// <param name="paramUnit">质控项目单位</param>
        /// <param name="displayInfo">显示填的相关参数</param>
        /// <param name="pointSelectCondition">选中点的相关参数</param>
        /// <returns>月质控相关的显示信息</returns>
        private QCChannelInfo CreateMonthChannelInfo(IQCChannel channel, string paramName, string paramUnit, QCMonthDisplayInfo displayInfo, QCPointSelectCondition pointSelectCondition)
        {
            if (null == channel)
            {
                return null;
            }
            try
            {
                //创建月质控相关的通道显示信息
                QCChannelInfo monthChannelInfo = new QCChannelInfo();

                //创建质控项目
                List<string> channelParams = new List<string>() { paramName };

                //显示点选中所有点质控下的数据
                List<IQCPoint> showAllPoints = OutOfControlService.InstanceInternal.CreateQCLJGraphStatisticsPoints(channel, displayInfo, QCPointSelectCondition.All);

                //选择质控点(根据选中点的条件获取的数据)
                List<IQCPoint> computePoints = OutOfControlService.InstanceInternal.CreateQCLJGraphStatisticsPoints(channel, displayInfo, pointSelectCondition);

                //设置月质控相关通道的相关信息
                //设置状态
                monthChannelInfo.State = channel.State;
                //设置类型
                monthChannelInfo.Type = channel.Type;

                //设置月质控限制阀信息
                Dictionary<string, QCParamVariableRange> channelParamRangeInfo = CreateQCLJGraphParamRangeInfo(channel, channelParams);
                // ParamRangeInfo reports the user's stored monthly limit. Its value for paramName
                // may be null when no limit was set.
                monthChannelInfo.ParamRangeInfo = channelParamRangeInfo;

                //设置统计范围
                Dictionary<string, QCParamVariableRange> statisticsParamRanges = CreateQCLJStatisticsParamRangeInfo(paramName, paramUnit, computePoints);
                monthChannelInfo.StatisticsParamRangeInfo = statisticsParamRanges;

                //合并质控范围
                Dictionary<string, QCParamVariableRange> computeParamRangeInfo = CreateQCLJMergeParamRangeInfo(channelParamRangeInfo, statisticsParamRanges, channelParams);

                //计算控制状态
                Dictionary<string, QCCalculateControlStatusResult> calculateResult = CreateQCLJCalculateControlStatusResult(computePoints, computeParamRangeInfo, channelParams);

                //设置质控点
                monthChannelInfo.TestPoints = CreateQCLJGraphQCPointsInfo(channelParams, computeParamRangeInfo, showAllPoints, computePoints, calculateResult);

                //设置参数失控规则标示
                monthChannelInfo.ParamLostRuleCode = CreateQCLJGraphQCParamLostRuleCode(calculateResult, channelParams, pointSelectCondition);

                //设置参数控制状态
                monthChannelInfo.ParamControlState = CreateQCLJParamControlState(calculateResult, channelParams);

                return monthChannelInfo;

            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                    throw;

                return null;
            }
        }

        /// <summary>
        /// 获取月质控相关的显示信息
        /// </summary>
        /// <param name="channel">质控信号通道</param>
        /// <param name="info">质控参数范围及显示、选中点的相关信息</param>
        /// <returns>月质控相关的显示信息</returns>
        private QCChannelInfo CreateMonthChannelInfo(IQCChannel channel, QCMonthlyGraphiclParamRangeInfo info)
        {
            if (null == channel
                || null == info || null == info.Range || string.IsNullOrEmpty(info.Range.Name))
            {
                return null;
            }

            string paramName = info.Range.Name;
            string paramUnit = info.Range.Unit;

            QCMonthDisplayInfo displayInfo = info.Display;
            QCPointSelectCondition pointSelectCondition = info.PointSelectCondition;

            try
            {
                //创建月质控相关的通道显示信息
                QCChannelInfo monthChannelInfo = new QCChannelInfo();

                //创建质控项目
                List<string> channelParams = new List<string>() { paramName };

                //显示点选中所有点质控下的数据
                List<IQCPoint> showAllPoints = OutOfControlService.InstanceInternal.CreateQCLJGraphStatisticsPoints(channel, displayInfo, QCPointSelectCondition.All);

                //选择质控点(根据选中点的条件获取的数据)
                List<IQCPoint> computePoints = OutOfControlService.InstanceInternal.CreateQCLJGraphStatisticsPoints(channel, displayInfo, pointSelectCondition);

                //设置月质控相关通道的相关信息
                //设置状态
                monthChannelInfo.State = channel.State;
                //设置类型
                monthChannelInfo.Type = channel.Type;

                //设置统计范围
                Dictionary<string, QCParamVariableRange> statisticsParamRanges = new Dictionary<string, QCParamVariableRange>();
                // The caller's range serves as the displayed range and as the evaluation range. No
                // statistics are computed and StatisticsParamRangeInfo is not set.
                statisticsParamRanges.Add(info.Range.Name, info.Range);
                monthChannelInfo.ParamRangeInfo = statisticsParamRanges;

                //计算控制状态
                Dictionary<string, QCCalculateControlStatusResult> calculateResult = CreateQCLJCalculateControlStatusResult(computePoints, statisticsParamRanges, channelParams);

                //设置质控点
                monthChannelInfo.TestPoints = CreateQCLJGraphQCPointsInfo(channelParams, statisticsParamRanges, showAllPoints, computePoints, calculateResult);

                //设置参数失控规则标示
                monthChannelInfo.ParamLostRuleCode = CreateQCLJGraphQCParamLostRuleCode(calculateResult, channelParams, info.PointSelectCondition);

                //设置参数控制状态
                monthChannelInfo.ParamControlState = CreateQCLJParamControlState(calculateResult, channelParams);

                return monthChannelInfo;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                    throw;

                return null;
            }
        }

        /// <summary>
        /// 获取月质控范围。
        /// </summary>
        /// <param name="channel">质控信号通道。</param>
        /// <param name="channelParams">质控项目名称。</param>
        /// <returns>用户设置的月质控范围，键为质控项目名称，值为月质控范围对象，值为Null表示用户没有设置。</returns>
        private Dictionary<string, QCParamVariableRange> CreateQCLJGraphParamRangeInfo(IQCChannel channel, List<string> channelParams)
        {
            Dictionary<string, QCParamVariableRange> paramRanges = new Dictionary<string, QCParamVariableRange>();
            try
            {
                foreach (string param in channelParams)
                {
                    // GetMonthlyParamLimit may return null. Null is stored as the value to mean
                    // "no user limit", and CreateQCLJMergeParamRangeInfo relies on that.
                    paramRanges.Add(param, channel.GetMonthlyParamLimit(param));
                }

                return paramRanges;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                    throw;

                return new Dictionary<string, QCParamVariableRange>();
            }
        }

        /// <summary>
        /// 根据给定的点计算统计信息。
        /// </summary>
        /// <param name="paramName">给定的质控项目名称。</param>
        /// <param name="paramUnit">给定的质控项目单位。</param>
        /// <param name="points">给定的质控点。</param>
        /// <returns>根据给定的点计算出的统计信息。</returns>
        private Dictionary<string, QCParamVariableRange> CreateQCLJStatisticsParamRangeInfo(string paramName, string paramUnit, List<IQCPoint> points)
        {
            Dictionary<string, QCParamVariableRange> statisticsParamRanges = new Dictionary<string, QCParamVariableRange>();
            QCParamVariableRange statisticsParamRange = new QCParamVariableRange();
            try
            {
                // Without a parameter name the dictionary stays empty, and the merge step then
                // falls back to a null range.
                if (string.IsNullOrEmpty(paramName))
                {
                    GenericLogger<TraceLogger>.RecordInfo("QCManagementApp:CreateQCLJStatisticsParamRangeInfo paramName is null");
                    return statisticsParamRanges;
                }

                // The statistics range is computed by QCStatisticsService from the selected points
                // in the requested unit.
                statisticsParamRange = QCStatisticsService.Instance.CalculateVariableRange(paramName, points, paramUnit);
                statisticsParamRanges.Add(paramName, statisticsParamRange);

                return statisticsParamRanges;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                    throw;

                return new Dictionary<string, QCParamVariableRange>();
            }
        }

        /// <summary>
        /// 创建月质控质控通道的质控点信息。
        /// </summary>
        /// <param name="channelParams">质控项目名称。</param>
        /// <param name="range">质控范围信息。</param>
        /// <param name="allPoints">显示的质控点信息。</param>
        /// <param name="computePoints">选中点的相关质控点信息。</param>
        /// <param name="calculateResult">统计相关结果。</param>
        /// <returns>质控通道的质控点信息。</returns>
        private List<QCPointInfo> CreateQCLJGraphQCPointsInfo(List<string> channelParams, Dictionary<string, QCParamVariableRange> range, List<IQCPoint> allPoints, List<IQCPoint> computePoints, Dictionary<string, QCCalculateControlStatusResult> calculateResult)
        {
            List<QCPointInfo> infos = new List<QCPointInfo>();
            try
            {
                infos = new List<QCPointInfo>();

                //参数状态
                Dictionary<IQCPoint, Dictionary<string, QCPointControlStatus>> paramStatus = CreateQCLJGraphParamControlStatus(computePoints, range, channelParams, calculateResult);

                //质控点
                foreach (IQCPoint point in allPoints)
                {
                    QCPointInfo pointInfo = new QCPointInfo();
                    pointInfo.Time = point.Time;
                    // The operator is taken from the point's first test. For channels loaded by
                    // QueryOneChannel that is the earliest test; a point with no tests gets an
                    // empty string.
                    pointInfo.Operater = point.Tests.Count > 0 ? point.Tests[0].Operater : string.Empty;
                    pointInfo.IsNewBottle = point.IsNewBottle;
                    pointInfo.Identifier = point.Identifier;

                    pointInfo.ParamResults = CreateLJSingleGraphParamFinalResult(point, channelParams);

                    // Points present in paramStatus use the status from the whole-series
                    // evaluation. Others get a status computed from the point alone, so every
                    // drawn point carries a status for each parameter.
                    pointInfo.ParamControlStatus = paramStatus.Keys.Contains(point) ? paramStatus[point] : CreateQCLJDefaultPointControlStatus(channelParams, range, point);
                    // Show is true when a point with the same identifier is in the selected set,
                    // so unselected points are still returned but marked hidden.
                    pointInfo.Show = computePoints.FindIndex(n => n.Identifier == point.Identifier) >= 0;
                    infos.Add(pointInfo);
                }

                return infos;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                    throw;

                return new List<QCPointInfo>();
            }
        }

        /// <summary>
        /// 当没有失控规则时，获取默认的质控点控制状态
        /// </summary>
        /// <param name="channelParams">质控项目</param>
        /// <param name="range">质控范围</param>
        /// <param name="point">质控点</param>
        /// <returns>给定点在质控范围内失控状态</returns>
        private Dictionary<string, QCPointControlStatus> CreateQCLJDefaultPointControlStatus(List<string> channelParams, Dictionary<string, QCParamVariableRange> range, IQCPoint point)
        {
            Dictionary<string, QCPointControlStatus> paramStatus = new Dictionary<string, QCPointControlStatus>();

            List<IQCPoint> computePoints = new List<IQCPoint>();
            computePoints.Add(point);

            // The rule list is fetched outside the try, so a failure there propagates to the
            // caller instead of yielding Invalid statuses.
            List<QCLostRuleType> IQClostRuleType = OutOfControlService.InstanceInternal.GetQCLJLostRule();
            try
            {
                foreach (string paramName in channelParams)
                {
                    // Parameters without a range entry are Invalid. A key that is present with a
                    // null range is still passed to CalculateInactiveLostControlStatus.
                    if (!range.Keys.Contains(paramName))
                    {
                        paramStatus.Add(paramName, QCPointControlStatus.Invalid);
                    }
                    else
                    {
                        Dictionary<IQCPoint, QCPointControlStatus> pointControlStatus;
                        // The rules run on a one-point series, so only rules that a single point
                        // can trigger can affect this status.
                        pointControlStatus = OutOfControlService.Instance.CalculateInactiveLostControlStatus(IQClostRuleType, range[paramName], computePoints);

                        if (null == pointControlStatus)
                        {
                            paramStatus.Add(paramName, QCPointControlStatus.Invalid);
                        }
                        else
                        {
                            paramStatus.Add(paramName, pointControlStatus[point]);
                        }
                    }
                }

                return paramStatus;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                    throw;

                // On a non-critical error every parameter is reported as Invalid rather than
                // leaving partial results.
                paramStatus.Clear();
                channelParams.ForEach(n => paramStatus.Add(n, QCPointControlStatus.Invalid));

                return paramStatus;
            }
        }

        /// <summary>
        /// 根据给定的点和质控范围，计算点的失控信息。
        /// </summary>
        /// <param name="channelPoints">质控通道质控点。</param>
        /// <param name="channelParamsRanges">项目质控范围。</param>
        /// <param name="channelParams">质控项目。</param>
        /// <returns>获取给定质控点的失控结果。</returns>
        private Dictionary<string, QCCalculateControlStatusResult> CreateQCLJCalculateControlStatusResult(List<IQCPoint> channelPoints, Dictionary<string, QCParamVariableRange> channelParamsRanges, List<string> channelParams)
        {
            Dictionary<string, QCCalculateControlStatusResult> calculateControlStatusResult = new Dictionary<string, QCCalculateControlStatusResult>();
            try
            {
                if (null == channelPoints || null == channelParamsRanges || null == channelParams)
                {
                    GenericLogger<TraceLogger>.RecordInfo("QCManagementApp:CreateQCLJCalculateControlStatusResult input is wrong");
                    return new Dictionary<string, QCCalculateControlStatusResult>();
                }

                foreach (string param in channelParams)
                {
                    // Parameters with a missing or null range are left out, so downstream methods
                    // treat "no entry" as "no range to evaluate against".
                    if (channelParamsRanges.Keys.Contains(param)
                        && !(null == channelParamsRanges[param]))
                    {
                        QCCalculateControlStatusResult item;
                        item = OutOfControlService.Instance.CalculateControlStatus(OutOfControlService.InstanceInternal.GetQCLJLostRule(), channelParamsRanges[param], channelPoints);
                        // A null result from CalculateControlStatus is also left out, with the
                        // same meaning as a missing range.
                        if (null != item)
                        {
                            calculateControlStatusResult.Add(param, item);
                        }
                    }
                }

                return calculateControlStatusResult;

            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                    throw;

                return new Dictionary<string, QCCalculateControlStatusResult>();
            }
        }

        /// <summary>
        /// 生成项目是否失控
        /// </summary>
        /// <param name="calculateResult">统计结果，其中为Null的表示参数没有控制范围</param>
        /// <param name="channelParams">月质控通道质控项目</param>
        /// <returns>项目是否失控</returns>
        private Dictionary<string, bool> CreateQCLJParamControlState(Dictionary<string, QCCalculateControlStatusResult> calculateResult, List<string> channelParams)
        {
            Dictionary<string, bool> paramState = new Dictionary<string, bool>();
            try
            {
                if (null == calculateResult || null == channelParams)
                {
                    GenericLogger<TraceLogger>.RecordInfo("QCManagementApp:CreateQCLJParamControlState input is wrong");
                    return new Dictionary<string, bool>();
                }

                foreach (string param in channelParams)
                {
                    // Only parameters that have a calculation result appear; the rest get no
                    // lost-control flag at all.
                    if (calculateResult.Keys.Contains(param)
                        && null != calculateResult[param])
                    {
                        paramState.Add(param, calculateResult[param].IsLostControl);
                    }

                }
                return paramState;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                    throw;

                return new Dictionary<string, bool>();
            }
        }

        /// <summary>
        /// 创建质控参数的失控规则代号
        /// </summary>
        /// <param name="calculateResult">统计结果</param>
        /// <param name="channelParams">质控项目名称</param>
        /// <param name="pointCondition">选中点条件</param>
        /// <returns>月质控参数的失控规则代号</returns>
        private List<QCParamLostRuleCode> CreateQCLJGraphQCParamLostRuleCode(Dictionary<string, QCCalculateControlStatusResult> calculateResult, List<string> channelParams, QCPointSelectCondition pointCondition)
        {
            List<QCParamLostRuleCode> lostRuleCodeList = new List<QCParamLostRuleCode>();
            try
            {
                foreach (string param in channelParams)
                {
                    // Every parameter gets an entry, with QCLostRuleCode.None when no calculation
                    // result exists for it.
                    QCParamLostRuleCode lostRuleCode = new QCParamLostRuleCode(param, pointCondition, QCLostRuleCode.None);
                    if (calculateResult.Keys.Contains(param)
                        && null != calculateResult[param])
                    {
                        lostRuleCode = new QCParamLostRuleCode(param, pointCondition, calculateResult[param].LostControlCode);
                    }
                    lostRuleCodeList.Add(lostRuleCode);
                }
                return lostRuleCodeList;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                    throw;

                return new List<QCParamLostRuleCode>();
            }
        }

        /// <summary>
        /// 获取月质控质控通道质控点的参数控制状态
        /// </summary>
        /// <param name="points">质控点</param>
        /// <param name="paramRangeInfo">参数质控范围信息</param>
        /// <param name="channelParams">质控参数名称</param>
        /// <param name="calculateControlStatusResults">质控点结果</param>
        /// <returns>返回质控点的质控信息，键为质控点的标示，值为质控项目控制状态</returns>
        private Dictionary<IQCPoint, Dictionary<string, QCPointControlStatus>> CreateQCLJGraphParamControlStatus(List<IQCPoint> points, Dictionary<string, QCParamVariableRange> paramRangeInfo, List<string> channelParams, Dictionary<string, QCCalculateControlStatusResult> calculateControlStatusResults)
        {
            Dictionary<IQCPoint, Dictionary<string, QCPointControlStatus>> pointControlStatus = new Dictionary<IQCPoint, Dictionary<string, QCPointControlStatus>>();
            try
            {
                foreach (string param in channelParams)
                {
                    //如果有质控范围则更新质控点的质控点控制状态
                    QCCalculateControlStatusResult calResult = calculateControlStatusResults.Keys.Contains(param) ? calculateControlStatusResults[param] : null;
                    // The range indexer throws KeyNotFoundException if paramRangeInfo lacks the
                    // parameter; the catch then returns an empty map. Both callers pass a range
                    // dictionary keyed by every parameter in channelParams.
                    if (null != paramRangeInfo[param] && null != calResult)
                    {
                        SetQCGraphPointControlStatus(pointControlStatus, points, calResult, param);
                    }
                    else//如果质控范围为Null则设置质控点为未定义状态
                    {
                        // Without a range or result, every selected point is marked Invalid for
                        // this parameter.
                        SetQCGraphPointControlStatus(pointControlStatus, points, QCPointControlStatus.Invalid, param);
                    }
                }
                return pointControlStatus;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                    throw;

                return new Dictionary<IQCPoint, Dictionary<string, QCPointControlStatus>>();
            }
        }

        /// <summary>
        /// 设置单项目的相关质控点的失控状态
        /// </summary>
        /// <param name="allPointControlStatus">所有质控点的控制状态</param>
        /// <param name="points">单个项目相关的质控点</param>
        /// <param name="result">计算结果</param>
        /// <param name="param">项目名称</param>
        private void SetQCGraphPointControlStatus(Dictionary<IQCPoint, Dictionary<string, QCPointControlStatus>> allPointControlStatus, List<IQCPoint> points, QCCalculateControlStatusResult result, string param)
        {
            try
            {
                foreach (IQCPoint point in points)
                {
                    // Points the calculation did not classify are marked Invalid rather than left
                    // without a status.
                    if (result.InControlStatus.Keys.Contains(point))
                    {
                        SetQCGraphPointControlStatus(allPointControlStatus, result.InControlStatus[point], param, point);
                    }
                    else
                    {
                        SetQCGraphPointControlStatus(allPointControlStatus, QCPointControlStatus.Invalid, param, point);
                    }
                }
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                    throw;
            }
        }

        /// <summary>
        /// 设置单项目其质控点的失控状态
        /// </summary>
        /// <param name="allPointControlStatus">所有质控点的控制状态</param>
        /// <param name="points">单个项目相关的质控点</param>
        /// <param name="status">质控点和质控范围的关系</param>
        /// <param name="param">项目</param>
        private void SetQCGraphPointControlStatus(Dictionary<IQCPoint, Dictionary<string, QCPointControlStatus>> allPointControlStatus, List<IQCPoint> points, QCPointControlStatus status, string param)
        {
            try
            {
                foreach (IQCPoint point in points)
                {
                    SetQCGraphPointControlStatus(allPointControlStatus, status, param, point);
                }
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                    throw;
            }
        }

        /// <summary>
        /// 设置一个项目在单个质控点的状态。
        /// </summary>
        /// <param name="pointControlStatus">质控点和参数质控数据字典。</param>
        /// <param name="status">质控点和质控范围的关系。</param>
        /// <param name="param">给定的项目。</param>
        /// <param name="point">给定的点。</param>
        private void SetQCGraphPointControlStatus(Dictionary<IQCPoint, Dictionary<string, QCPointControlStatus>> pointControlStatus, QCPointControlStatus status, string param, IQCPoint point)
        {
            try
            {
                // The first status written for a point and parameter wins. A second write for the
                // same pair is logged and ignored.
                if (!pointControlStatus.Keys.Contains(point))
                {
                    Dictionary<string, QCPointControlStatus> items = new Dictionary<string, QCPointControlStatus>();
                    items.Add(param, status);
                    pointControlStatus.Add(point, items);
                }
                else if (!pointControlStatus[point].Keys.Contains(param))
                {
                    pointControlStatus[point].Add(param, status);
                }
                else
                {
                    GenericLogger<TraceLogger>.RecordInfo("QCManagementApp:SetQCpointControlStatus input wrong param is {0}", param);
                }
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                    throw;
            }
        }

        /// <summary>
        /// 创建月质控质控通道质控参数质控范围，创建的范围为用户设置值与统计值的合并，统计值肯定有不为Null的值，用户值可能为Null
        /// </summary>
        /// <param name="userRange">用户设置值。</param>
        /// <param name="computeRange">统计值，统计值肯定有不为Null的值。</param>
        /// <param name="channelParams">质控项目名称。</param>
        /// <returns>月质控参数质控范围。</returns>
        private Dictionary<string, QCParamVariableRange> CreateQCLJMergeParamRangeInfo(Dictionary<string, QCParamVariableRange> userRange, Dictionary<string, QCParamVariableRange> computeRange, List<string> channelParams)
        {
            Dictionary<string, QCParamVariableRange> outRange = new Dictionary<string, QCParamVariableRange>();
            foreach (string param in channelParams)
            {
                // The user's limit takes priority over the computed statistics. Example: user null
                // and statistics S gives S; user U and statistics S gives U; both missing gives
                // null.
                if (userRange.Keys.Contains(param)
                    && !(null == userRange[param]))
                {
                    outRange.Add(param, userRange[param]);
                }
                else if (computeRange.Keys.Contains(param)
                    && !(null == computeRange[param]))
                {
                    outRange.Add(param, computeRange[param]);
                }
                else
                {
                    outRange.Add(param, null);
                }
            }

            return outRange;
        }

        /// <summary>
        /// 创建联合质控项目的结果信息。
        /// </summary>
        /// <param name="point">质控点。</param>
        /// <param name="pointParams">质控项目。</param>
        /// <returns>联合质控项目的结果信息</returns>
        private List<QCPointParamFinalResult> CreateLJSingleGraphParamFinalResult(IQCPoint point, List<string> pointParams)
        {
            List<QCPointParamFinalResult> paramResult = new List<QCPointParamFinalResult>();
            // Parameters are taken from the point's first test only. A point without tests returns
            // an empty list.
            if (point.Tests.Count > 0)
            {
                IQCTest test = point.Tests[0];

                foreach (ParamObject item in test.Results)
                {
                    if (pointParams.Contains(item.Name))
                    {
                        // The reported value is the point's final result for the parameter, which
                        // GetFinalResult derives on the point, not the raw row of the first test.
                        QCPointParamFinalResult pointInfo = point.GetFinalResult(item.Name);
                        paramResult.Add(pointInfo);
                    }
                }
            }

            return paramResult;
        }

        
        /// <summary>
        /// 设置单项目的相关质控点的失控状态
        /// </summary>
        /// <param name="allPointControlStatus">所有质控点的控制状态</param>
        /// <param name="points">单个项目相关的质控点</param>
        /// <param name="result">计算结果</param>
        /// <param name="param">项目名称</param>
        private void SetQCpointControlStatus(Dictionary<IQCPoint, Dictionary<string, QCPointControlStatus>> allPointControlStatus, List<IList<IQCPoint>> points, QCCalculateControlStatusResult result, string param)
        {
            try
            {
                // Walks a list of point lists. Points not classified by the calculation get
                // Invalid, as in SetQCGraphPointControlStatus.
                foreach (IList<IQCPoint> pointList in points)
                {
                    foreach (IQCPoint point in pointList)
                    {
                        if (result.InControlStatus.Keys.Contains(point))
                        {
                            SetQCpointControlStatus(allPointControlStatus, result.InControlStatus[point], param, point);
                        }
                        else
                        {
                            SetQCpointControlStatus(allPointControlStatus, QCPointControlStatus.Invalid, param, point);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                    throw;
            }
        }

        /// <summary>
        /// 设置一个项目在单个质控点的状态。
        /// </summary>
        /// <param name="allPointControlStatus">质控点和参数质控数据字典。</param>
        /// <param name="status">质控点和质控范围的关系。</param>
        /// <param name="param">给定的项目。</param>
        /// <param name="point">给定的点。</param>
        private void SetQCpointControlStatus(Dictionary<IQCPoint, Dictionary<string, QCPointControlStatus>> allPointControlStatus, QCPointControlStatus status, string param, IQCPoint point)
        {
            try
            {
                // The first status for a point and parameter wins. Later writes for the same pair
                // are dropped silently, without a trace.
                if (!allPointControlStatus.Keys.Contains(point))
                {
                    Dictionary<string, QCPointControlStatus> items = new Dictionary<string, QCPointControlStatus>();
                    items.Add(param, status);
                    allPointControlStatus.Add(point, items);
                }
                else if (!allPointControlStatus[point].Keys.Contains(param))
                {
                    allPointControlStatus[point].Add(param, status);
                }
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                    throw;
            }
        }
        #endregion
    }
}
