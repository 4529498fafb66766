/*
 * Runs statistics for one client session. TAT statistics follow a three-step protocol sharing
 * statisticSamples, statisticList and tatInfo. BeginTATStatistic queries sample indexes and seeds
 * the result rows, then the caller calls TATStatistic once for each index from 0 to the returned
 * count minus one, and EndTATStatistic turns stage counts into percentages and ends the run. Daily
 * sample statistics run in the background on a NoReentryTaskWorker: started by
 * BeginDailySampleStatitic, polled with IsDailySampleStatiticCompleted and collected with
 * EndDailySampleStatitic. Work-day statistics are a single query handed to
 * WorkDayHistoryStatisticsService.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.ServiceModel;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Logger;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 统计应用类。
    /// </summary>
    internal class StatisticApp : SampleFilterAppBase, IStatisticApp
    {
        /// <summary>
        /// 参与TAT统计的样本索引
        /// </summary>
        private List<string> statisticSamples;

        /// <summary>
        /// TAT配置
        /// </summary>
        private TATInfo tatInfo;

        /// <summary>
        /// TAT统计结果列表
        /// </summary>
        private List<TATStatisticInfo> statisticList = new List<TATStatisticInfo>();

        /// <summary>
        /// 每日样本统计的后台任务
        /// </summary>
        private NoReentryTaskWorker dailySampleStatisticTaskWorker = new NoReentryTaskWorker();

        /// <summary>
        /// <see cref="Quavito.Hematology.Applications.StatisticApp"/>
        /// </summary>
        /// <param name="srcContext"></param>
        public StatisticApp(ClientServiceProviderContextBase srcContext)
            : base(srcContext)
        { 
        }

        #region TAT统计相关
        /// <summary>
        /// 开始TAT统计。
        /// </summary>
        /// <param name="begin"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public int BeginTATStatistic(DateTime begin, DateTime end)
        {
            // The whole setup runs under lock(this), so the locked accumulation in TATStatistic
            // and EndTATStatistic never see statisticList half cleared or reseeded.
            lock (this)
            {
                ISampleRepository reps = null;
                ARContainer<ISample> queryRes = null;
                int count = 0;
                bool isSuccess = false;

                try
                {
                    reps = RepositoryFactory.GetRepository(typeof(ISample)) as ISampleRepository;
                    // -1 signals that no repository or TAT config is available; 0 or more is the
                    // number of indexes to feed to TATStatistic.
                    if (null == reps)
                    {
                        return -1;
                    }

                    tatInfo = ConfigProvider.ReadConfig<TATInfo>();
                    if (null == tatInfo)
                    {
                        return -1;
                    }

                    // Cleared only after both lookups succeed, so an early -1 leaves the previous
                    // run's results in place.
                    statisticList.Clear();

                    DBQueryCondition queryCondition = new DBQueryCondition();

                    // Whole days: the range runs from midnight at the start of begin's day to
                    // midnight after end's day, whatever the time parts are.
                    queryCondition.StartDateTime = begin.Date;
                    queryCondition.EndDateTime = end.AddDays(1).Date;
                    queryCondition.State = new List<SampleState>(new SampleState[] { SampleState.Reported, SampleState.Reported });
                    // The first query collects the failed samples; the second, with TATState.OK,
                    // appends the on-time ones to the same index list, so failed samples come
                    // first.
                    queryCondition.TATStates = new List<TATState>(new TATState[] { TATState.Fail });
                    queryCondition.FilterIvds = this.FilterSerialNos;
                    queryCondition.ReportTypes = ReportTypes;

                    queryRes = reps.Query(queryCondition);

                    statisticSamples = queryRes.QueryIndex;

                    int overTimeCount = statisticSamples.Count;

                    queryCondition.TATStates = new List<TATState>(new TATState[] { TATState.OK });

                    queryRes = reps.Query(queryCondition);

                    statisticSamples.AddRange(queryRes.QueryIndex);

                    count = statisticSamples.Count;

                    if (count > 0)
                    {
                        // Share of failed samples; e.g. 3 failed and 9 OK give count 12 and 3 *
                        // 100.0 / 12 = 25.0.
                        double percent = ((overTimeCount) * 100.0) / count;

                        // Total, Sign, Analyze and Reporte rows are seeded with zero counts so the
                        // First lookups in EndTATStatistic find them; with count 0 no rows are
                        // seeded and EndTATStatistic skips that step.
                        statisticList.Add(new TATStatisticInfo()
                        {
                            RegionType = RegionType.Total,
                            Count = 0,
                            UseTime = 0,
                            Percent = percent,
                        });

                        statisticList.Add(new TATStatisticInfo()
                        {
                            RegionType = RegionType.Sign,
                            Count = 0,
                            UseTime = 0,
                            Percent = 0,
                        });

                        statisticList.Add(new TATStatisticInfo()
                        {
                            RegionType = RegionType.Analyze,
                            Count = 0,
                            UseTime = 0,
                            Percent = 0,
                        });

                        statisticList.Add(new TATStatisticInfo()
                        {
                            RegionType = RegionType.Reporte,
                            Count = 0,
                            UseTime = 0,
                            Percent = 0,
                        });
                    }
                    isSuccess = true;

                    return count;
                }
                finally
                {
                    // Only failing paths are logged, including the -1 returns and exceptions from
                    // the queries, which still propagate.
                    if (!isSuccess)
                    {
                        GenericLogger<TraceLogger>.RecordInfo(
                            "StatisticApp.BeginTATStatistic:fail, begin is {0}, end is {1}, reps is {2}, queryRes is {3}, count is {4}, isSuccess is {5}.",
                            begin, end, reps, queryRes, count, isSuccess);
                    }
                }
            }
        }

        /// <summary>
        /// TAT统计。
        /// </summary>
        /// <param name="index">样本编号索引。</param>
        /// <returns></returns>
        public bool TATStatistic(int index)
        {
            // statisticSamples is null before BeginTATStatistic and after EndTATStatistic or
            // Dispose, so calls outside a run return false.
            bool hasRunSamples = null != statisticSamples;

            if (!hasRunSamples)
            {
                return false;
            }

            // Valid indexes are 0 to count - 1, where count is the value BeginTATStatistic
            // returned.
            if (index < 0 || index >= statisticSamples.Count)
            {
                throw new ArgumentOutOfRangeException("index");
            }

            ISampleHistoryRepository reps = null;
            ISampleHistory history = null;
            bool isSuccess = false;

            try
            {
                reps = RepositoryFactory.GetRepository(typeof(ISampleHistory)) as ISampleHistoryRepository;
                if (null == reps)
                {
                    return false;
                }

                // Each index selects a sample key from the Begin queries; a sample without history
                // returns false and adds nothing.
                history = reps.QuerySampleHistory(statisticSamples[index]);

                if (null == history)
                {
                    return false;
                }

                // Only the accumulation into statisticList is locked; the repository and history
                // lookups above run outside the lock.
                lock (this)
                {
                    KeyValuePair<RegionType, double> regionKvp;

                    // Each history call returns a stage and its time; the stage key decides which
                    // row the time is added to.
                    regionKvp = history.GetTotalUseTime();

                    TATStatistic(regionKvp);

                    // Stages depend on the TAT config: the sign stage only when both collect and
                    // sign times are used; then sign-to-analyze when sign time is used, else
                    // collect-to-analyze when collect time is used, and no analyze-stage time when
                    // neither is set.
                    if (tatInfo.UseCollectTime && tatInfo.UseSignTime)
                    {
                        regionKvp = history.GetSignUseTime();

                        TATStatistic(regionKvp);
                    }

                    if (tatInfo.UseSignTime)
                    {
                        regionKvp = history.GetSign2AnalyzeUseTime();

                        TATStatistic(regionKvp);
                    }
                    else if (tatInfo.UseCollectTime)
                    {
                        regionKvp = history.GetCollect2AnalyzeUseTime();

                        TATStatistic(regionKvp);
                    }

                    // Audit and report times are added for every sample.
                    regionKvp = history.GetAuditUseTime();

                    TATStatistic(regionKvp);

                    regionKvp = history.GetReporteUseTime();

                    TATStatistic(regionKvp);

                    isSuccess = true;
                    return isSuccess;
                }
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("SpecialistApp.DryRun:fail, index is {0}, reps is {1},  hasRunSamples is {2},  history is {3},  isSuccess is {4}.",
                        index, reps, hasRunSamples, history, isSuccess);
                }
            }
        }

        /// <summary>
        /// 统计一个样本的某个测试阶段并记录下来。
        /// </summary>
        /// <param name="kvp">测试阶段和用时的结构。</param>
        private void TATStatistic(KeyValuePair<RegionType, double> kvp)
        {
            //负值是错误的，可能是机器时间被修改引起的，不用计算。
            if (kvp.Value >= 0)
            {
                // Rows are matched by RegionType; a stage with no existing row gets a new one
                // starting at Count 1 and that sample's time.
                TATStatisticInfo info = statisticList.FirstOrDefault(p => p.RegionType == kvp.Key);

                if (null == info)
                {
                    info = new TATStatisticInfo()
                    {
                        RegionType = kvp.Key,
                        Count = 1,
                        UseTime = kvp.Value
                    };
                    statisticList.Add(info);
                }
                else
                {
                    // E.g. a row with Count 2 and UseTime 30 plus a value of 12 becomes Count 3
                    // and UseTime 42; Percent is left untouched here.
                    info.Count += 1;
                    info.UseTime += kvp.Value;
                }
            }
        }

        /// <summary>
        /// 结束TAT统计。并返回统计列表。
        /// </summary>
        /// <returns></returns>
        public List<TATStatisticInfo> EndTATStatistic()
        {
            lock (this)
            {
                bool isSuccess = false;

                bool hasDryRunSamples = false;

                try
                {
                    hasDryRunSamples = null != statisticSamples;
                    if (!hasDryRunSamples)
                    {
                        // Returns null when no run is active, i.e. Begin was not called or the run
                        // already ended.
                        return null;
                    }

                    // Percentages are recomputed only for the Sign, Analyze and Reporte rows, each
                    // as its share of their combined count; e.g. counts 4, 4 and 2 give 40, 40 and
                    // 20. The Total row keeps the failed-sample percent from Begin.
                    if (statisticSamples.Count > 0)
                    {
                        // First throws if a row is missing; Begin seeds all three whenever the
                        // sample count is above zero.
                        TATStatisticInfo preAnalysisInfo = statisticList.First(p => p.RegionType == RegionType.Sign);
                        TATStatisticInfo analysisInfo = statisticList.First(p => p.RegionType == RegionType.Analyze);
                        TATStatisticInfo reportReviewInfo = statisticList.First(p => p.RegionType == RegionType.Reporte);

                        int totalCount = preAnalysisInfo.Count + analysisInfo.Count + reportReviewInfo.Count;

                        if (totalCount > 0)
                        {
                            preAnalysisInfo.Percent = (preAnalysisInfo.Count * 100.0) / totalCount;
                            analysisInfo.Percent = (analysisInfo.Count * 100.0) / totalCount;
                            reportReviewInfo.Percent = (reportReviewInfo.Count * 100.0) / totalCount;
                        }
                    }

                    // Clearing statisticSamples ends the run, so later TATStatistic calls return
                    // false until the next Begin.
                    statisticSamples = null;
                    isSuccess = true;

                    // The field itself is returned, and the next BeginTATStatistic clears this
                    // same list.
                    return statisticList;
                }
                finally
                {
                    if (!isSuccess)
                    {
                        GenericLogger<TraceLogger>.RecordInfo("StatisticApp.EndTATStatistic:fail, hasDryRunSamples is {0}, isSuccess is {1}.",
                            hasDryRunSamples, isSuccess);
                    }
                }
            }
        }

        /// <summary>
        /// 释放资源。
        /// </summary>
        /// <param name="isDisposing"></param>
        protected override void Dispose(bool isDisposing)
        {
            base.Dispose(isDisposing);
            lock (this)
            {
                // After Dispose, statisticSamples is null, so TATStatistic and EndTATStatistic
                // return early.
                this.statisticSamples = null;
                this.statisticList = null;
                this.tatInfo = null;
            }
        }
        #endregion

        #region 每日样本统计相关
        /// <summary>
        /// 收集全部进样统计任务类型
        /// </summary>
        private List<ReportType> ReportTypes
        {
            get
            {
                // A fresh list on every read, holding only BloodRoutine, used as the report-type
                // filter of the TAT queries.
                return new List<ReportType>()
                {
                    ReportType.BloodRoutine
                };
            }
        }
        /// <summary>
        /// 开始每日统计任务
        /// </summary>
        /// <returns></returns>
        public bool BeginDailySampleStatitic(SampleStatisticOption statisticOption)
        {
            if (null == statisticOption)
            {
                return false;
            }
            // The option is captured by the lambda and passed to ExecuteSampleStatistic when the
            // worker runs the task; the StartTask result is returned as is.
            return this.dailySampleStatisticTaskWorker.StartTask(n => ExecuteSampleStatistic(n, statisticOption));
        }
        
        /// <summary>
        /// 用于后台执行统计任务(具体执行)
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        public DailySampleStatisticsDto ExecuteSampleStatistic(CancellationTokenSource token, SampleStatisticOption option)
        {
            // Supported IVDs are looked up when the statistic runs, not when the task is started.
            List<IVDInfo> supportIvds = GetSupportStatisticIvds();
            return SampleStatisticQuerier.Instance.ExecuteSampleStatistic(option, supportIvds);
        }

        /// <summary>
        /// 获取的每日统计任务是否完成
        /// </summary>
        /// <returns></returns>
        public bool IsDailySampleStatiticCompleted()
        {
            return this.dailySampleStatisticTaskWorker.TaskCompleted();
        }

        /// <summary>
        /// 结束每日统计任务
        /// </summary>
        /// <returns></returns>
        public DailySampleStatisticsDto EndDailySampleStatitic()
        {
            // The as cast yields null when the task's result is not a DailySampleStatisticsDto.
            return this.dailySampleStatisticTaskWorker.EndTask() as DailySampleStatisticsDto;
        }
        
        /// <summary>
        /// 获取支持后台统计的拥有子通道的IVD列表
        /// </summary>
        /// <returns></returns>
        public List<IVDInfo> GetSupportStatisticIvds()
        {
            List<IVDInfo> result = new List<IVDInfo>();
            List<IAnalyzer> analyzers = AnalyzerActivateService.Instance.Analyzers;
            // A null or empty analyzer list gives an empty list rather than null.
            if (null == analyzers || analyzers.Count <= 0)
            {
                return result;
            }
            result = SampleStatisticQuerier.Instance.GetSupportStatisticIvds(analyzers);
            return result;
        }

        /// <summary>
        /// 判断指定仪器类型是否支持后台统计
        /// </summary>
        /// <returns></returns>
        public bool IsSupportBackGroundStatisticInstrumentType(InstrumentType type)
        {
            return InstrumentService.Instance.IsSupportBackGroundStatisticInstrumentType(type);
        }
        #endregion 每日样本统计相关

        /// <summary>
        /// 工作日统计
        /// </summary>
        /// <returns></returns>
        public WorkDayHistoryStatistic GetWorkDayHistoryStatistics(DateTime startTime,DateTime endTime, StatisticType type)
        {
            IWorkDayHistoryRepository reps = null;
            ARContainer<IWorkDayHistory> workDayHistories = null;
            try
            {
                reps = RepositoryFactory.GetRepository(typeof(IWorkDayHistory)) as IWorkDayHistoryRepository;
                // Returns null when the repository is missing or a non-critical exception occurs;
                // critical exceptions are rethrown.
                if (null == reps)
                {
                    return null;
                }
                workDayHistories = reps.Query(startTime, endTime);
                return WorkDayHistoryStatisticsService.Instance.CalculateWorkDayHistoryStatistics(workDayHistories, type);
            }
            catch(Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return null;
            }
            finally
            {
                // Logged on every call, successful or not, with the repository and query result.
                GenericLogger<TraceLogger>.RecordInfo(
                    "StatisticApp.GetWorkDayHistoryStatistics:reps is {0}, workDayHistories is {1}.",
                        reps, workDayHistories);
            }
        }
    }
}
