/*
 * Declares the statistics features twice: IStatisticApp for in-process use, and
 * IStatisticDispatcher as a WCF contract in which each app method has the same name with a client
 * id added first. TAT statistics and daily sample statistics each run in three steps: Begin, then
 * a per-step or status call, then an End call that returns the results. Work-day history comes
 * back from a single call.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.Applications
{
    #region Interfaces

    public interface IStatisticApp
    {
        #region TAT统计

        int BeginTATStatistic(DateTime begin, DateTime end);
        /// <summary>
        /// Takes an int index, the same type BeginTATStatistic returns, and reports each step as a
        /// bool.
        /// </summary>
        bool TATStatistic(int index);
        List<TATStatisticInfo> EndTATStatistic();

        #endregion

        #region 工作天数历史数据统计

        /// <summary>
        /// 获取工作天数相关的历史记录
        /// </summary>
        WorkDayHistoryStatistic GetWorkDayHistoryStatistics(DateTime startTime, DateTime endTime, StatisticType type);

        #endregion

        #region 每日样本统计

        /// <summary>
        /// 开始每日样本统计
        /// </summary>
        /// <param name="statisticOption">样本状态统计选项</param>
        /// <returns></returns>
        bool BeginDailySampleStatitic(SampleStatisticOption statisticOption);

        /// <summary>
        /// 是否自动每日样本统计已经完成
        /// </summary>
        /// <returns></returns>
        bool IsDailySampleStatiticCompleted();

        /// <summary>
        /// 停止每日样本统计
        /// </summary>
        /// <returns></returns>
        DailySampleStatisticsDto EndDailySampleStatitic();

        #endregion
        
        /// <summary>
        /// Answers for one InstrumentType at a time, while GetSupportStatisticIvds returns the list
        /// of IVDInfo entries.
        /// </summary>
        bool IsSupportBackGroundStatisticInstrumentType(InstrumentType type);

        List<IVDInfo> GetSupportStatisticIvds();
    }

    #endregion

    #region DispatchInterface
    [ServiceContract(Name = "StatisticDispatchService", Namespace = "http://dispatch.example/")]
    public interface IStatisticDispatcher
    {       
        [OperationContract]
        int BeginTATStatistic(string clientid, DateTime begin, DateTime end);
        [OperationContract]
        bool TATStatistic(string clientid, int index);
        [OperationContract]
        List<TATStatisticInfo> EndTATStatistic(string clientid);
        [OperationContract]
        WorkDayHistoryStatistic GetWorkDayHistoryStatistics(string clientid, DateTime startTime, DateTime endTime, StatisticType type);
        [OperationContract]
        bool BeginDailySampleStatitic(string client, SampleStatisticOption statisticOption);
        /// <summary>
        /// A caller can poll this between Begin and End. Its parameter is named client here, not
        /// clientid, and that name appears in the message.
        /// </summary>
        [OperationContract]
        bool IsDailySampleStatiticCompleted(string client);
        [OperationContract]
        DailySampleStatisticsDto EndDailySampleStatitic(string client);
        [OperationContract]
        bool IsSupportBackGroundStatisticInstrumentType(string client, InstrumentType type);
        /// <summary>
        ///  需要统计的仪器
        /// </summary>
        /// <param name="client"></param>
        /// <returns></returns>
        [OperationContract]
        List<IVDInfo> GetSupportStatisticIvds(string client);
    }
    #endregion
}
