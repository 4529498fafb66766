/*
 * Relays statistics requests from a client to its IStatisticApp through
 * ClientServiceProvider.Call, keyed by client id. TAT and daily sample statistics are exposed as
 * separate begin, progress and end calls. The dispatcher holds no fields and is created per call,
 * so any state carried between those calls lives in the client's IStatisticApp.
 */
using System;
using System.ServiceModel;
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;
namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 统计服务分发器
    /// </summary>
    [ServiceBehavior(Name = "StatisticDispatchService", Namespace = "http://dispatch.example/", ConcurrencyMode = ConcurrencyMode.Multiple, InstanceContextMode = InstanceContextMode.PerCall)]
    public class StatisticDispatcher : IStatisticDispatcher
    {
        public int BeginTATStatistic(string clientid, System.DateTime begin, System.DateTime end)
        {
            // The only int-returning method here, and the only one that passes -1 as an extra
            // argument to Call.
            return ClientServiceProvider.Instance.Call<IStatisticApp, int>(clientid, s => s.BeginTATStatistic(begin, end), -1);
        }

        public bool TATStatistic(string clientid, int index)
        {
            // index is forwarded unchanged to the app's TATStatistic.
            return ClientServiceProvider.Instance.Call<IStatisticApp, bool>(clientid, s => s.TATStatistic(index));
        }

        public List<TATStatisticInfo> EndTATStatistic(string clientid)
        {
            return ClientServiceProvider.Instance.Call<IStatisticApp, List<TATStatisticInfo>>(clientid, s => s.EndTATStatistic());
        }

        public WorkDayHistoryStatistic GetWorkDayHistoryStatistics(string clientid, DateTime startTime, DateTime endTime, StatisticType type)
        {
            return ClientServiceProvider.Instance.Call<IStatisticApp, WorkDayHistoryStatistic>(clientid, s => s.GetWorkDayHistoryStatistics(startTime, endTime, type));
        }

        /// <summary>
        /// From here on the parameter is named client rather than clientid, but it is used the same
        /// way as the client id.
        /// </summary>
        public bool BeginDailySampleStatitic(string client, SampleStatisticOption statisticOption)
        {
            return ClientServiceProvider.Instance.Call<IStatisticApp, bool>(client, s => s.BeginDailySampleStatitic(statisticOption));
        }
        /// <summary>
        /// Returns the app's completion flag and does not wait, so callers check it again until it
        /// reports true.
        /// </summary>
        public bool IsDailySampleStatiticCompleted(string client)
        {
            return ClientServiceProvider.Instance.Call<IStatisticApp, bool>(client, s => s.IsDailySampleStatiticCompleted());
        }
        public DailySampleStatisticsDto EndDailySampleStatitic(string client)
        {
            return ClientServiceProvider.Instance.Call<IStatisticApp, DailySampleStatisticsDto>(client, s => s.EndDailySampleStatitic());
        }

        public bool IsSupportBackGroundStatisticInstrumentType(string client, InstrumentType type)
        {
            // The instrument type is forwarded unchanged, and the app decides the answer.
            return ClientServiceProvider.Instance.Call<IStatisticApp, bool>(client, s => s.IsSupportBackGroundStatisticInstrumentType(type));
        }
        public List<IVDInfo> GetSupportStatisticIvds(string client)
        {
            return ClientServiceProvider.Instance.Call<IStatisticApp, List<IVDInfo>>(client, s => s.GetSupportStatisticIvds());
        }
    }
}
