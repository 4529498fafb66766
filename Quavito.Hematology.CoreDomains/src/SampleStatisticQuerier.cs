/*
 * Counts analysed blood tests per day and per blood-mode/analyse-mode key over a date range, for
 * the instruments a caller picks or for every instrument found in the data or installed.
 * ExecuteSampleStatistic runs three steps in order: QuerySampleStatisticTests reads matching test
 * rows with a read-only database handle, FillInitialStatisticResult builds a zeroed result for
 * every day and key, and StatisticQueryDatas adds one to the day and the running total for each
 * row that matches. Initialize must store a connection string before any query can reach the
 * database. One shared instance is exposed through Instance, and the connection string is its only
 * state that changes.
 */
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.DataBaseService;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// 样本统计器
    /// </summary>
    public class SampleStatisticQuerier : ISampleStatisticQuerier
    {
        // 数据库连接
        private string connectionString = string.Empty;  
        // 查询超过阈值，记录日志
        private int LongOptTimeThreshold = 2000; 
        
        // 表名
        private readonly string sampleTable = "Sample";
		/// <summary>
		/// Test rows are the unit being counted; the Sample table is only joined in to read the
		/// sample ID and the animal type index.
		/// </summary>
		private readonly string testTable = "Test";

        // 分析仪类型
        private readonly string sampleInfoClassFullName = typeof(SampleInfo).ToString(); // "Quavito.Hematology.CommonTypes.SampleInfo";
        private readonly string testInfoClassFullName = typeof(AnalyseInfo).ToString();// "Quavito.Hematology.CommonTypes.AnalyseInfo";

        // 列名
        private readonly string sampleIdColumn = "SampleID";
        /// <summary>
        /// Selected and aliased as TestId in the query; the counting loop never reads it.
        /// </summary>
        private readonly string testIdColumn = "Identifier";
        private readonly string testResultTypeColumn = "ResultType";
        private readonly string testAnalyseTimeColumn = "AnalyseTime";
		/// <summary>
		/// Filter column for the serial numbers in the option; several serials are OR'd together.
		/// </summary>
		private readonly string testInstrumentSerialNoColumn = "InstrumentSerialNo";
        /// <summary>
        /// The instrument type is read back as text and parsed with Enum.TryParse, so a stored enum
        /// name or number both work.
        /// </summary>
        private readonly string testInstrumentTypeColumn = "InstrumentType";
        private readonly string testBloodModeColumn = "BloodMode";
        private readonly string testAnalyseModeColumn = "AnalyseMode";
        /// <summary>
        /// Compared against "-1" to drop wastewater samples unless the option asks for background
        /// samples.
        /// </summary>
        private readonly string animalTypeIndexColumn = "AnimalTypeIndex";

        /// <summary>
        /// Created once when the type is first used; every caller shares this object and its
        /// connection string.
        /// </summary>
        private static SampleStatisticQuerier instance = new SampleStatisticQuerier();
        public static ISampleStatisticQuerier Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// 数据库连接
        /// </summary>
        public string ConnectionString
        {
            get
            {
                return connectionString;
            }
        }

        /// <summary>
        /// 根据给定的数据库连接字符串，初始化管理器
        /// </summary>
        /// <param name="dbConnectionString">数据库连接字符串</param>
        /// <returns>true/false-成功/失败</returns>
        public bool Initialize(string dbConnectionString)
        {
            // A null or empty string is rejected before the lock, because an empty
            // connectionString is what marks the object as not initialized.
            if (string.IsNullOrEmpty(dbConnectionString))
            {
                throw new ArgumentNullException("dbConnectionString");
            }

            bool isAlreadyInitialized = false, isSuccess = false;
            try
            {
                // Reading the current string and setting it happen under one lock, so two
                // concurrent calls cannot both succeed.
                lock (this)
                {
                    isAlreadyInitialized = !string.IsNullOrEmpty(connectionString);
                    if (isAlreadyInitialized)
                    {
                        // A second call returns false and keeps the first connection string;
                        // Uninitialize must run before another string can be set.
                        return false;
                    }

                    connectionString = dbConnectionString;
                    
                    isSuccess = true;
                    return true;
                }
            }
            finally
            {
                // The finally block logs on every exit, including the early false return and any
                // exception.
                TraceLogger.RecordInfo("SampleStatisticQuerier.Initialize:finished, dbConnectionString is {0}, isAlreadyInitialized is {1}, isSuccess is {2}.",
                            dbConnectionString, isAlreadyInitialized, isSuccess);
            }
        }

        /// <summary>
        /// Clears the connection string so Initialize can accept a new one; calling it when not
        /// initialized is allowed and only changes what is logged.
        /// </summary>
        public void Uninitialize()
        {
            bool isInitialized = false;
            try
            {
                lock (this)
                {
                    // Recorded before clearing so the log shows whether there was anything to
                    // undo.
                    isInitialized = !string.IsNullOrEmpty(connectionString);

                    connectionString = string.Empty;

                    return;
                }
            }
            finally
            {
                // 记日志
                TraceLogger.RecordInfo("SampleStatisticQuerier.Uninitialize:finished, isInitialized is {0}.",
                            isInitialized);
            }
        }

        /// <summary>
        /// 执行统计工作：返回查询的每天对应的每台仪器的统计数
        /// </summary>
        /// <param name="statisticOption">统计条件</param>
        /// <returns>查询的每天对应的每台仪器的统计数</returns>
        public DailySampleStatisticsDto ExecuteSampleStatistic(SampleStatisticOption statisticOption, List<IVDInfo> activeIvds)
        {
            // 废水样本统计器也不需要该函数，这时option为null,直接返回
            if (null == statisticOption)
            {
                return new DailySampleStatisticsDto();
            }

            // 执行流程：
            //      1，查询符合条件的数据库
            //      2，初始化统计结果
            //      3，进行统计
            try
            {
                // The order matters: the keys and days come from the query result and the
                // installed IVDs, and counting only adds to entries that already exist.
                DailySampleStatisticsDto resultDto = new DailySampleStatisticsDto();
                // 查询符合统计条件的数据
                DataTable table = QuerySampleStatisticTests(statisticOption);

                // 填充统计结果：创建初始的每天的统计结构
                FillInitialStatisticResult(statisticOption, resultDto, table, activeIvds);

                // 开始统计
                StatisticQueryDatas(table, resultDto);

                return resultDto;
            }
            catch(Exception e)
            {
                // Non-critical exceptions are logged and turned into an empty result; critical
                // ones are rethrown after logging.
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                if (ExceptionHelper.IsCritialException(e)) throw;
                
                return new DailySampleStatisticsDto(); 
            }
        }

        /// <summary>
        /// Collects the IVDs of every analyzer whose IsPhaseOneDmu is false, keeping only those
        /// whose instrument type IsSupportStatInstrumentType accepts. Duplicates across analyzers
        /// are not removed, and a null list gives an empty list.
        /// </summary>
        public List<IVDInfo> GetSupportStatisticIvds(List<IAnalyzer> analyzers)
        {
            if (analyzers == null)
            {
                return new List<IVDInfo>();
            }

            var analyzerInfos = analyzers.Where(a => !a.IsPhaseOneDmu).Select(analyzer => analyzer.GetAnalyzerInfo()).ToList();

            List<IVDInfo> supportStatisticIvds = new List<IVDInfo>();
            foreach (var analyzerInfo in analyzerInfos)
            {
                supportStatisticIvds.AddRange(analyzerInfo.IVDs.Where(ivd => IsSupportStatInstrumentType(ivd.InstrumentType)));
            }
            
            return supportStatisticIvds;
        }
        #region 私有函数

        /// <summary>
        /// 填充初始统计结果：根据查询的最终数据库中的数据，每天对应那些统计项目
        /// </summary>
        /// <param name="statisticOption">统计条件</param>
        /// <param name="resultDto">统计结果</param>
        /// <param name="table">查询结果</param>
        /// <param name="activeIvds">已安装的IVD信息列表：若没有指定仪器SN号，仪器列表是从数据库查询结果中获得的，但数据库中可能没有某个已安装的仪器的检测数据，应显示出来让用户手动统计</param>
        private void FillInitialStatisticResult(SampleStatisticOption statisticOption, DailySampleStatisticsDto resultDto, DataTable table, List<IVDInfo> activeIvds)
        {
            // A null result object is logged and skipped; the caller still receives whatever it
            // passed in.
            if (null == resultDto)
            {
                TraceLogger.RecordInfo("SampleStatisticQuerier.FillInitialStatisticResult: null == resultDto");
                return;
            }

            // 填充初始的统计条件
            resultDto.StatisticOption = (SampleStatisticOption)statisticOption.Clone();

            // 统计查询到的数据中出现的所有的统计项目
            resultDto.StatisticItems = GetDailySampleStatisticKeys(statisticOption, table, activeIvds);
            // When there are no keys the method stops before building any days, so no per-day
            // entries are created.
            if (null == resultDto.StatisticItems)
            {
                TraceLogger.RecordInfo("SampleStatisticQuerier.FillInitialStatisticResult: null == resultDto.StatisticItems");
                return;
            }

            // 统计查询到的数据中出现的所有的统计日期（这样做的目的是为了显示这段时间的全部日期）
            // 为每天的每台仪器的统计结果，初始化默认统计结果（为0）
            if (null == statisticOption.BeginDate || null == statisticOption.EndDate)
            {
                // Without both dates there is no range to walk, so StatisticResults stays empty
                // and every row later fails its day lookup.
                TraceLogger.RecordInfo("SampleStatisticQuerier.FillInitialStatisticResult: null == statisticOption.BeginDate || null == statisticOption.EndDate");
                return;
            }
            // Time of day is dropped, so the range covers whole days: a begin date on day 3 and an
            // end date on day 5 give three entries, for days 3, 4 and 5, even if no test ran on
            // some of them.
            DateTime statisticDate = statisticOption.BeginDate.Value.Date;
            SingleDaySampleStatisticResult singleDayResult;
            for (; statisticDate <= statisticOption.EndDate.Value.Date; statisticDate = statisticDate.AddDays(1))
            {
                singleDayResult = new SingleDaySampleStatisticResult();

                singleDayResult.StatisticDate = statisticDate;
                foreach (var sampleStatisticKey in resultDto.StatisticItems)
                {
                    // Every key starts at zero on every day, so days and instruments with no tests
                    // still show up in the result.
                    singleDayResult.SingleDayStatisticResults[sampleStatisticKey] = 0;
                    // The all-days total is reset to zero once per day in the loop; it ends at
                    // zero for each key before counting starts.
                    resultDto.StaticItemAllDaysSum[sampleStatisticKey] = 0;
                }

                resultDto.StatisticResults.Add(singleDayResult);
            }
        }

        /// <summary>
        /// 统计查询到的数据中出现的所有的统计项目
        /// </summary>
        /// <param name="statisticOption">统计条件</param>
        /// <param name="table">数据库查询结果</param>
        /// <returns>
        /// 若没有指定仪器SN号（统计全部），仪器列表从 查询结果数据集 和 已安装仪器列表 中综合得到，并显示出来；
        /// 若指定了仪器SN号，仪器列表从 查询条件 中得到
        /// </returns>
        private List<DailySampleStatisticKey> GetDailySampleStatisticKeys(SampleStatisticOption statisticOption, DataTable table, List<IVDInfo> activeIvds)
        {
            // The only caller passes the non-null option that ExecuteSampleStatistic already
            // checked.
            if (null == statisticOption)
            {
                return new List<DailySampleStatisticKey>();
            }

            // 每天某台仪器的统计结果
            List<DailySampleStatisticKey> sampleStatisticKeys = new List<DailySampleStatisticKey>();

            // 待查的仪器类型列表
            InstrumentType[] instrumentTypes = null;
            // 若用户已指定查询仪器信息（这种情况用于补充统计），则只用查询条件中的仪器类型即可进行统计
            if (statisticOption.StatisticInstrumentType.Count > 0)
            {
                // When types are given, rows in the data of other types do not add keys, and those
                // rows later fail the key check.
                instrumentTypes = statisticOption.StatisticInstrumentType.ToArray();
            }
            else // 若用户未指定查询仪器信息，需从数据库和已安装列表中综合获得，因为有部分已安装仪器可能没有检测记录数据
            {
                // With no types given, the types come from the rows and from installed IVDs, so an
                // installed instrument with no tests still gets its zeroed keys.
                instrumentTypes = GetAllInstrumentTypesFromQueryResults(table, activeIvds).ToArray();
            }

            // 获取信息（BloodMode、AnalyzeMode）组合：仪器类型和血样模式升降返。对于没有配置检测数据的仪器，也能初始化一套统计结果（需要如此显示）
            var list = InstrumentService.Instance.GetBloodModeAnalyseModeCombine(instrumentTypes);
            // Each pair's key together with each of its values makes one key, in the same form
            // StatisticQueryDatas builds from a row's blood mode and translated analyse mode; only
            // rows whose key matches one built here are counted.
            foreach (var pair in list)
            {
                sampleStatisticKeys.AddRange(
                    pair.Value.Select(
                        analyzeMode => new DailySampleStatisticKey(pair.Key, analyzeMode)));
            }

            return sampleStatisticKeys;
        }
  
        private List<InstrumentType> GetAllInstrumentTypesFromQueryResults(DataTable table, List<IVDInfo> activeIvds)
        {
            // A null table, for example after a failed query, leaves only the installed IVDs as
            // the source of types.
            if (null == table)
            {
                return new List<InstrumentType>();
            }

            List<InstrumentType> instrumentTypes = new List<InstrumentType>();
            foreach (DataRow dr in table.Rows)
            {
                InstrumentType instrumentType = InstrumentType.None;
                // Rows whose type does not parse, is already in the list, or is not supported are
                // skipped, so the list holds each supported type at most once.
                bool isParseSuccess = Enum.TryParse(Convert.ToString(dr[testInstrumentTypeColumn], CultureInfo.InvariantCulture), out instrumentType);
                if (isParseSuccess
                    && !instrumentTypes.Contains(instrumentType)
                    && IsSupportStatInstrumentType(instrumentType))
                {
                    instrumentTypes.Add(instrumentType);
                }
            }

            List<InstrumentType> installedIvds = new List<InstrumentType>();
            if (activeIvds != null)
            {
                // Installed types do not go through the support check here; Union below removes
                // any type found in both lists.
                installedIvds = activeIvds.Select(n => n.InstrumentType).Distinct().ToList();
            }

            return instrumentTypes.Union(installedIvds).ToList();
        }

        private bool IsSupportStatInstrumentType(InstrumentType instrumentType)
        {
            // None is the default value of a failed parse and is never counted.
            if (InstrumentType.None == instrumentType)
            {
                return false;
            }

            AnalyzeModeGroup[] analyeModeGroup = InstrumentTypeHelper.GetAnalyeModeGroup(instrumentType);
            // A type is counted when its analyse mode groups include BloodRoutine or Scanning; any
            // other group mix returns false.
            if (analyeModeGroup.Contains(AnalyzeModeGroup.BloodRoutine)
                || analyeModeGroup.Contains(AnalyzeModeGroup.BloodRoutine)
                || analyeModeGroup.Contains(AnalyzeModeGroup.Scanning)
                )
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 执行统计
        /// </summary>
        /// <param name="table">数据库中查询结果</param>
        /// <param name="resultDto">统计结果</param>
        internal void StatisticQueryDatas(DataTable table, DailySampleStatisticsDto resultDto)
        {
            // A null table means the query failed or returned nothing, so the zeroed result is
            // kept as it is.
            if (null == table)
            {
                TraceLogger.RecordInfo("SampleStatisticQuerier.StatisticQueryDatas: null == table");
                return;
            }

            if (null == resultDto)
            {
                TraceLogger.RecordInfo("SampleStatisticQuerier.StatisticQueryDatas: null == resultDto");
                return;
            }
            
            // 考虑到性能，先根据日期构建一个查询Dictionary
            var singleDayResults = resultDto.StatisticResults.ToDictionary(d => d.StatisticDate, d => d);

            // 统计行数
            Dictionary<DailySampleStatisticKey, int> staticItemAllDaysSum = resultDto.StaticItemAllDaysSum;
            // Counts rows that fail to parse, fall outside the day range or match no key; they are
            // only logged, not reported to the caller.
            int failedCount = 0;
            foreach (DataRow dr in table.Rows)
            {
                // A null or missing sample ID becomes an empty string here, which never equals
                // "0".
                string sampleId = dr[sampleIdColumn].ToString();

                // 转换仪器类型
                InstrumentType instrumentType = InstrumentType.None;
                bool isParseSuccess = Enum.TryParse<InstrumentType>(Convert.ToString(dr[testInstrumentTypeColumn], CultureInfo.InvariantCulture), out instrumentType);
                if (!isParseSuccess)
                {
                    // An unparsed type counts as a failure, while a parsed but unsupported type
                    // below is skipped without counting.
                    failedCount++;
                    continue;
                }

                // 若该仪器不用统计，跳过
                if (!IsSupportStatInstrumentType(instrumentType))
                {
                    continue;
                }

                // BC-6800进样器的空样本检测结果不统计进去
                if (sampleId == "0" && InstrumentSerials.BC68Serial.HasInstrument(instrumentType))
                {
                    // A row with sample ID "0" from an instrument in the BC68 series is skipped
                    // and is not counted as a failure.
                    continue;
                }

                // 转换时间
                DateTime analyseTime = DateTime.MinValue;
                // The time is parsed from its text form with the current culture, so a value the
                // culture cannot read counts as a failure.
                if (!DateTime.TryParse(dr[testAnalyseTimeColumn].ToString(), out analyseTime))
                {
                    failedCount++;
                    continue;
                }

                // 检索该条检测记录对应的统计日期的统计结果
                DateTime? key = analyseTime.Date;
                // The dictionary key is a nullable DateTime because StatisticDate is nullable; a
                // row at any time on day 4 looks up the entry for day 4 at midnight.
                SingleDaySampleStatisticResult singleDayStatisticResult = singleDayResults.ContainsKey(key) ? singleDayResults[key] : null;
                if (null == singleDayStatisticResult)
                {
                    // Rows outside the day range have no entry; because the range runs to the end
                    // of EndDate, this mostly catches results with no days at all.
                    failedCount++;
                    continue;
                }

                // 转换血样模式
                BloodMode bloodMode = BloodMode.None;
                isParseSuccess = Enum.TryParse<BloodMode>(Convert.ToString(dr[testBloodModeColumn], CultureInfo.InvariantCulture), out bloodMode);
                if (!isParseSuccess)
                {
                    failedCount++;
                    continue;
                }

                // Tiny whole-blood results are counted under the whole-blood key, so both modes
                // share one total.
                if (bloodMode == BloodMode.TinyWholeBlood)
                {
                    bloodMode = BloodMode.WholeBlood;
                }

                // 获取分析模式
                string analyseMode = TranslateAnalyseMode(instrumentType, dr[testAnalyseModeColumn].ToString());

                // 根据该条检测记录的信息生成统计键值
                DailySampleStatisticKey sampleStatisticKey = new DailySampleStatisticKey(bloodMode, analyseMode);
                // Only keys set up by FillInitialStatisticResult are counted; any other
                // combination is treated as a failure.
                if (!resultDto.StatisticItems.Contains(sampleStatisticKey))
                {
                    failedCount++;
                    continue;
                }

                // 更新当天查询结果
                if (singleDayStatisticResult.SingleDayStatisticResults.ContainsKey(sampleStatisticKey))
                {
                    // Keys from StatisticItems already exist with zero, so this branch is the
                    // usual path; the else branch only guards against a missing entry.
                    singleDayStatisticResult.SingleDayStatisticResults[sampleStatisticKey]++;
                }
                else
                {
                    singleDayStatisticResult.SingleDayStatisticResults[sampleStatisticKey] = 1;
                }

                // 更新当天统计总和
                if (staticItemAllDaysSum.ContainsKey(sampleStatisticKey))
                {
                    // The all-days total grows together with the day count, so each total equals
                    // the sum of that key over all days.
                    staticItemAllDaysSum[sampleStatisticKey]++;
                }
                else
                {
                    staticItemAllDaysSum[sampleStatisticKey] = 1;
                }
            }

            // 记录日志
            TraceLogger.RecordInfoIf(failedCount > 0,
                "failedCount = {0}", failedCount);

            // The list is rebuilt from the dictionary and sorted by date because the order of
            // Dictionary.Values is not guaranteed.
            resultDto.StatisticResults = new List<SingleDaySampleStatisticResult>(singleDayResults.Values);
            resultDto.StatisticResults.Sort(CompareTime);
        }

        /// <summary>
        /// 在涉及分析模式翻译过程涉及：
        /// 这里是根据具体需求，做的一些分析模式转换
        /// </summary>
        /// <param name="srcAnalyseMode">待转换的分析模式</param>
        /// <returns>转换后的分析模式</returns>
        private string TranslateAnalyseMode(InstrumentType instrumentType, string srcAnalyseMode)
        {
            // Null or empty modes are returned unchanged; they then form a key that matches
            // nothing built from the combinations unless one of them uses that value too.
            if (string.IsNullOrEmpty(srcAnalyseMode))
            {
                return srcAnalyseMode;
            }

            // 非超微系列
            if (false == InstrumentSerials.BC68Serial.HasInstrument(instrumentType))
            {
                // For instruments outside the BC68 series the N is dropped from these three codes,
                // so a "CDNR" row is counted under "CDR"; any other code passes through unchanged.
                switch (srcAnalyseMode)
                {
                    case "CDN":
                        return "CD";
                    case "CN":
                        return "C";
                    case "CDNR":
                        return "CDR";
                    default:
                        return srcAnalyseMode;
                }
            }
            else// 超微系列：统计没有做任何转换
            {
                // BC68 series codes are kept as they are, so their keys must match the combination
                // list without any change.
                return srcAnalyseMode;
            }
        }

        /// <summary>
        /// Used by List.Sort to put days in ascending order; StatisticDate is always set by
        /// FillInitialStatisticResult, so Value is safe for entries it built.
        /// </summary>
        private int CompareTime(SingleDaySampleStatisticResult x, SingleDaySampleStatisticResult y)
        {
            return DateTime.Compare(x.StatisticDate.Value, y.StatisticDate.Value);
        }
        /// <summary>
        /// 查询数据库
        /// </summary>
        /// <param name="staticOption">统计条件</param>
        /// <returns>统计结果</returns>
        internal DataTable QuerySampleStatisticTests(SampleStatisticOption staticOption)
        {
            // Declared outside the try so the finally block can report the row count; it stays
            // null when the query throws.
            DataTable table = null;
            DBOptHandle dbHandle = null;
            Stopwatch s = new Stopwatch();
            s.Start();
            try
            {
                // The select names Sample.SampleID by table because the column exists only in
                // Sample; the other columns are read from Test.
                QuerySentence queryStce = new QuerySentence(
                    string.Format("Sample.SampleID,Test.{0} as TestId,{1},{2},{3},{4},{5},{6}",
                    testIdColumn,
                    testResultTypeColumn,
                    testAnalyseTimeColumn,
                    testInstrumentSerialNoColumn,
					testBloodModeColumn, testAnalyseModeColumn,
					testInstrumentTypeColumn),
                    testTable);

                // A LEFT JOIN keeps tests that have no matching sample row; their SampleID and
                // AnimalTypeIndex come back null.
                queryStce.From += " LEFT JOIN " + sampleTable + " ON Sample.Identifier = Test.SampleKey";
                // Tests with no analyse time are dropped here, so the counting loop only sees rows
                // that have a time.
                queryStce.Where = new StringBuilder("Test.AnalyseTime is not null");

                List<DbParameter> paramList = new List<DbParameter>();

                DBFieldInfo testAnalyseTimeField = new DBFieldInfo()
                {
                    Table = testTable,
                    Column = testAnalyseTimeColumn,
                    DataType = DbType.DateTime
                };

                // Both date bounds are gathered in a sub-sentence that is ANDed as one group onto
                // the main condition.
                if (staticOption.BeginDate != null || staticOption.EndDate != null)
                {
                    QuerySentence beginEndDateStce = new QuerySentence(testIdColumn, testTable);
                    if (staticOption.BeginDate != null)
                    {
                        paramList.Add(
                            beginEndDateStce.AddCondition(
                                LogicOptType.And,
                                DBCompareOpt.BiggerOrEqual,
                                testAnalyseTimeField,
                                staticOption.BeginDate.Value));
                    }

                    if (staticOption.EndDate != null)
                    {
                        // LessThan with EndDate plus one day makes the end day inclusive: an end
                        // date at midnight of day 5 becomes the bound "before midnight of day 6",
                        // so every test from day 5 is kept.
                        paramList.Add(
                            beginEndDateStce.AddCondition(
                                LogicOptType.And,
                                DBCompareOpt.LessThan,
                                testAnalyseTimeField,
                                staticOption.EndDate.Value.AddDays(1d)));
                    }
                    queryStce.AddCondition(LogicOptType.And, beginEndDateStce);
                }

                List<string> ivds = staticOption.StatisticInstrumentSerialNo;
                if (ivds != null && ivds.Any())
                {
                    QuerySentence serialNoStce = new QuerySentence();
                    DBFieldInfo serialNoField = new DBFieldInfo() 
                    {
                        Table = testTable,
                        Column = testInstrumentSerialNoColumn,
                        DataType = DbType.String
                    };
                    // AddCondition returns the DbParameter it creates, so each serial's parameter
                    // is collected; the serials are OR'd inside their group, so a test from any
                    // listed instrument matches.
                    paramList.AddRange(ivds.Select(ivd => serialNoStce.AddCondition(
                        LogicOptType.Or,
                        DBCompareOpt.Equal,
                        serialNoField,
                        ivd)));
                    queryStce.AddCondition(LogicOptType.And, serialNoStce);
                }

                // Unless repeat results are wanted, only tests whose ResultType equals
                // ResultType.Matched are kept.
                if (!staticOption.ContainRepeatResult)
                {
                    QuerySentence resultTypeStce = new QuerySentence();

                    DBFieldInfo resultTypeField = new DBFieldInfo()
                    {
                        Table = testTable,
                        Column = testResultTypeColumn,
                        DataType = DbType.Int32
                    };

                    paramList.Add(
                        resultTypeStce.AddCondition(
                            LogicOptType.And,
                            DBCompareOpt.Equal,
                            resultTypeField,
                            (int)ResultType.Matched));
                    queryStce.AddCondition(LogicOptType.And, resultTypeStce);
                }

                if (!staticOption.ContainBackGroundSample)//不包含背景样本
                {
                    QuerySentence animalTypeStce = new QuerySentence();
                    DBFieldInfo animalTypeField = new DBFieldInfo()
                    {
                        Table = sampleTable,
                        Column = animalTypeIndexColumn,
                        DataType = DbType.String
                    };

                    // Both exclusions on the animal type index are ANDed in one group, so a sample
                    // is dropped if its index matches either value.
                    paramList.Add(animalTypeStce.AddCondition(LogicOptType.And,
                        DBCompareOpt.NotEqual,
                        animalTypeField, ""));
                    paramList.Add(animalTypeStce.AddCondition(LogicOptType.And,
                        DBCompareOpt.NotEqual,
                        animalTypeField, "-1"));//废水
                    queryStce.AddCondition(LogicOptType.And, animalTypeStce);
                }
                // The handle is opened just before the read and finished right after it, so an
                // exception while building the query never opens a handle.
                dbHandle = DBOptService.BeginOperating(DBOptType.OnlyRead, connectionString);
                table = DBOptService.Find(dbHandle, queryStce, paramList.ToArray());
                DBOptService.FinishOperated(dbHandle);
                return table;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                // ProcessException is given the handle so the failed operation is closed;
                // non-critical errors then return null, which the later steps treat as no rows.
                DBOptService.ProcessException(dbHandle);
                if (ExceptionHelper.IsCritialException(ex)) throw;
                return null;
            }
            finally
            {
                s.Stop();
                // Only slow queries are logged, those taking at least LongOptTimeThreshold
                // milliseconds, with the row count and the option; this runs after the return
                // value is set.
                if (s.ElapsedMilliseconds >= LongOptTimeThreshold)
                {
                    TraceLogger.RecordInfo(
                        "SampleStatisticQuerier.QuerySampleStatisticTests(SampleStatisticOption): sw = {0}, Count = {1}, staticOption = {2}",
                        s.ElapsedMilliseconds, table == null ? 0 : table.Rows.Count, staticOption.ToString());
                }
            }
        }
        #endregion
    }

}
