namespace Quavito.Hematology.LabXpertServices
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://dispatch.example/", ConfigurationName="Quavito.Hematology.LabXpertServices.StatisticDispatchService")]
    public interface StatisticDispatchService {
        [System.ServiceModel.OperationContractAttribute(Action="http://dispatch.example/StatisticDispatchService/BeginTATStatistic", ReplyAction="http://dispatch.example/StatisticDispatchService/BeginTATStatisticResponse")]
        int BeginTATStatistic(string clientid, System.DateTime begin, System.DateTime end);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dispatch.example/StatisticDispatchService/TATStatistic", ReplyAction="http://dispatch.example/StatisticDispatchService/TATStatisticResponse")]
        bool TATStatistic(string clientid, int index);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dispatch.example/StatisticDispatchService/EndTATStatistic", ReplyAction="http://dispatch.example/StatisticDispatchService/EndTATStatisticResponse")]
        Quavito.Hematology.CommonTypes.TATStatisticInfo[] EndTATStatistic(string clientid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dispatch.example/StatisticDispatchService/GetWorkDayHistoryStatistics", ReplyAction="http://dispatch.example/StatisticDispatchService/GetWorkDayHistoryStatistics" +
            "Response")]
        Quavito.Hematology.CommonTypes.WorkDayHistoryStatistic GetWorkDayHistoryStatistics(string clientid, System.DateTime startTime, System.DateTime endTime, Quavito.Hematology.LabXpertServices.StatisticType type);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dispatch.example/StatisticDispatchService/BeginDailySampleStatitic", ReplyAction="http://dispatch.example/StatisticDispatchService/BeginDailySampleStatitic" +
            "Response")]
        bool BeginDailySampleStatitic(string client, Quavito.Hematology.CommonTypes.SampleStatisticOption statisticOption);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dispatch.example/StatisticDispatchService/IsDailySampleStatiticCompleted", ReplyAction="http://dispatch.example/StatisticDispatchService/IsDailySampleStatiticC" +
            "ompletedResponse")]
        bool IsDailySampleStatiticCompleted(string client);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dispatch.example/StatisticDispatchService/EndDailySampleStatitic", ReplyAction="http://dispatch.example/StatisticDispatchService/EndDailySampleStatitic" +
            "Response")]
        Quavito.Hematology.CommonTypes.DailySampleStatisticsDto EndDailySampleStatitic(string client);
        
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dispatch.example/StatisticDispatchService/IsSupportBackGroundStatisticInstrum" +
            "entType", ReplyAction="http://dispatch.example/StatisticDispatchService/IsSupportBackGroundStatistic" +
            "InstrumentTypeResponse")]
        bool IsSupportBackGroundStatisticInstrumentType(string client, Quavito.Hematology.CommonTypes.InstrumentType type);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dispatch.example/StatisticDispatchService/GetSupportStatisticIvds", ReplyAction="http://dispatch.example/StatisticDispatchService/GetSupportStatisticIvdsRespo" +
            "nse")]
        Quavito.Hematology.CommonTypes.IVDInfo[] GetSupportStatisticIvds(string client);
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="StatisticType", Namespace="http://datacontracts.example/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum StatisticType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Month = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Year = 1,
    }
}
