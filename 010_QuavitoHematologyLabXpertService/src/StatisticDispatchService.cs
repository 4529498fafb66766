namespace Quavito.Hematology.LabXpertServices
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://quavito.labxpert.com/", ConfigurationName="Quavito.Hematology.LabXpertServices.StatisticDispatchService")]
    public interface StatisticDispatchService {
        [System.ServiceModel.OperationContractAttribute(Action="http://quavito.labxpert.com/StatisticDispatchService/BeginTATStatistic", ReplyAction="http://quavito.labxpert.com/StatisticDispatchService/BeginTATStatisticResponse")]
        int BeginTATStatistic(string clientid, System.DateTime begin, System.DateTime end);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://quavito.labxpert.com/StatisticDispatchService/TATStatistic", ReplyAction="http://quavito.labxpert.com/StatisticDispatchService/TATStatisticResponse")]
        bool TATStatistic(string clientid, int index);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://quavito.labxpert.com/StatisticDispatchService/EndTATStatistic", ReplyAction="http://quavito.labxpert.com/StatisticDispatchService/EndTATStatisticResponse")]
        Quavito.Hematology.CommonTypes.TATStatisticInfo[] EndTATStatistic(string clientid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://quavito.labxpert.com/StatisticDispatchService/GetWorkDayHistoryStatistics", ReplyAction="http://quavito.labxpert.com/StatisticDispatchService/GetWorkDayHistoryStatistics" +
            "Response")]
        Quavito.Hematology.CommonTypes.WorkDayHistoryStatistic GetWorkDayHistoryStatistics(string clientid, System.DateTime startTime, System.DateTime endTime, Quavito.Hematology.LabXpertServices.StatisticType type);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://quavito.labxpert.com/StatisticDispatchService/BeginDailySampleStatitic", ReplyAction="http://quavito.labxpert.com/StatisticDispatchService/BeginDailySampleStatitic" +
            "Response")]
        bool BeginDailySampleStatitic(string client, Quavito.Hematology.CommonTypes.SampleStatisticOption statisticOption);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://quavito.labxpert.com/StatisticDispatchService/IsDailySampleStatiticCompleted", ReplyAction="http://quavito.labxpert.com/StatisticDispatchService/IsDailySampleStatiticC" +
            "ompletedResponse")]
        bool IsDailySampleStatiticCompleted(string client);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://quavito.labxpert.com/StatisticDispatchService/EndDailySampleStatitic", ReplyAction="http://quavito.labxpert.com/StatisticDispatchService/EndDailySampleStatitic" +
            "Response")]
        Quavito.Hematology.CommonTypes.DailySampleStatisticsDto EndDailySampleStatitic(string client);
        
        
        [System.ServiceModel.OperationContractAttribute(Action="http://quavito.labxpert.com/StatisticDispatchService/IsSupportBackGroundStatisticInstrum" +
            "entType", ReplyAction="http://quavito.labxpert.com/StatisticDispatchService/IsSupportBackGroundStatistic" +
            "InstrumentTypeResponse")]
        bool IsSupportBackGroundStatisticInstrumentType(string client, Quavito.Hematology.CommonTypes.InstrumentType type);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://quavito.labxpert.com/StatisticDispatchService/GetSupportStatisticIvds", ReplyAction="http://quavito.labxpert.com/StatisticDispatchService/GetSupportStatisticIvdsRespo" +
            "nse")]
        Quavito.Hematology.CommonTypes.IVDInfo[] GetSupportStatisticIvds(string client);
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="StatisticType", Namespace="http://quavito.labxpert.com/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum StatisticType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Month = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Year = 1,
    }
}
