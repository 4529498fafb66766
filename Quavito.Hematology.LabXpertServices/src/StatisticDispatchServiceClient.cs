namespace Quavito.Hematology.LabXpertServices {
    using System;
    using System.Diagnostics;
    using System.ServiceModel;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class StatisticDispatchServiceClient : System.ServiceModel.ClientBase<Quavito.Hematology.LabXpertServices.StatisticDispatchService>, Quavito.Hematology.LabXpertServices.StatisticDispatchService {
        
        public StatisticDispatchServiceClient() {
        }
        
        public StatisticDispatchServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public StatisticDispatchServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public StatisticDispatchServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public StatisticDispatchServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public int BeginTATStatistic(string clientid, System.DateTime begin, System.DateTime end) {
            return base.Channel.BeginTATStatistic(clientid, begin, end);
        }
        
        public bool TATStatistic(string clientid, int index) {
            return base.Channel.TATStatistic(clientid, index);
        }
        
        public CommonTypes.TATStatisticInfo[] EndTATStatistic(string clientid) {
            return base.Channel.EndTATStatistic(clientid);
        }
        
        public CommonTypes.WorkDayHistoryStatistic GetWorkDayHistoryStatistics(string clientid, System.DateTime startTime, System.DateTime endTime, LabXpertServices.StatisticType type) {
            return base.Channel.GetWorkDayHistoryStatistics(clientid, startTime, endTime, type);
        }
        
        public bool BeginDailySampleStatitic(string client, CommonTypes.SampleStatisticOption statisticOption) {
            return base.Channel.BeginDailySampleStatitic(client, statisticOption);
        }
        
        public bool IsDailySampleStatiticCompleted(string client) {
            return base.Channel.IsDailySampleStatiticCompleted(client);
        }
        
        public CommonTypes.DailySampleStatisticsDto EndDailySampleStatitic(string client) {
            return base.Channel.EndDailySampleStatitic(client);
        }
        
        public bool IsSupportBackGroundStatisticInstrumentType(string client, CommonTypes.InstrumentType type) {
            return base.Channel.IsSupportBackGroundStatisticInstrumentType(client, type);
        }
        
        public CommonTypes.IVDInfo[] GetSupportStatisticIvds(string client) {
            return base.Channel.GetSupportStatisticIvds(client);
        }
    }
}
