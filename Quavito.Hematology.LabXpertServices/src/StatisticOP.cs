/*
 * Forwards statistics requests to the remote statistic dispatch service through the shared
 * connection held by the supplied ClientServiceOP. Each public method hands
 * ConnectionInternal.Call four things: the static CreateClient factory, a selector that picks the
 * matching client operation, that operation's arguments, and a final value of the result type. The
 * class keeps no state of its own between calls. Any ordering of the Begin, step and End calls for
 * TAT and daily sample statistics is therefore left to the caller and the service.
 */
using System;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.LabXpertServices
{
    public class StatisticOP
    {
        private ClientServiceOP clientService;

        /// <summary>
        /// Rejecting null here lets every later call use clientService without checking it again.
        /// </summary>
        public StatisticOP(ClientServiceOP srcClientService)
        {
            if (null == srcClientService)
            {
                throw new ArgumentNullException("srcClientService");
            }

            this.clientService = srcClientService;
        }

        public int BeginTATStatistic(DateTime begin, DateTime end)
        {
            // The trailing -1 is the int value given to Call alongside begin and end.
            return clientService.ConnectionInternal.Call(CreateClient, (c) => c.BeginTATStatistic, begin, end, -1);
        }

        public bool TATStatistic(int index)
        {
            return clientService.ConnectionInternal.Call(CreateClient, (c) => c.TATStatistic, index, false);
        }

        public TATStatisticInfo[] EndTATStatistic()
        {
            // The null is cast so the compiler can infer the array result type for the generic
            // Call.
            return clientService.ConnectionInternal.Call(CreateClient, (c) => c.EndTATStatistic, (TATStatisticInfo[])null);
        }

        public WorkDayHistoryStatistic GetWorkDayHistoryStatistics(DateTime startTime, DateTime endTime, StatisticType type)
        {
            return clientService.ConnectionInternal.Call(CreateClient, (c) => c.GetWorkDayHistoryStatistics, startTime, endTime, type, (WorkDayHistoryStatistic)null);
        }

        public bool BeginDailySampleStatitic(SampleStatisticOption statisticOption)
        {
            return clientService.ConnectionInternal.Call(CreateClient, (c) => c.BeginDailySampleStatitic, statisticOption, false);
        }

        public bool IsDailySampleStatiticCompleted()
        {
            return clientService.ConnectionInternal.Call(CreateClient, (c) => c.IsDailySampleStatiticCompleted, false);
        }

        public DailySampleStatisticsDto EndDailySampleStatitic()
        {
            return clientService.ConnectionInternal.Call(CreateClient, (c) => c.EndDailySampleStatitic, (DailySampleStatisticsDto)null);
        }

        public bool IsSupportBackGroundStatisticInstrumentType(InstrumentType type)
        {
            return clientService.ConnectionInternal.Call(CreateClient, (c) => c.IsSupportBackGroundStatisticInstrumentType, type, false);
        }


        public IVDInfo[] GetSupportStatisticIvds()
        {
            return clientService.ConnectionInternal.Call(CreateClient, (c) => c.GetSupportStatisticIvds, (IVDInfo[])null);
        }

        private static StatisticDispatchServiceClient CreateClient()
        {
            // The binding raises the receive limit to 26214400 bytes, which is 25 × 1024 × 1024,
            // so large statistic results can arrive in one message. The endpoint is built from the
            // URL template by the config that ConfigProvider reads.
            return (StatisticDispatchServiceClient)
                new StatisticDispatchServiceClient(new BasicHttpBindingExt { MaxReceivedMessageSize = 26214400L }, ConfigProvider.ReadConfig<ServiceClientConfig>().CreateEndPoint("http://{0}:{1}/LabxpertServices/StatisticDispatchService")).
                    AddBehavior(DataContractSerializerServiceOptBehavior.Instance);
        }
    }
}
