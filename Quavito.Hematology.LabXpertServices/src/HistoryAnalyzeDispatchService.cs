namespace Quavito.Hematology.LabXpertServices {
    using System;
    using System.ServiceModel;
    using System.CodeDom.Compiler;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://labcenter.example/", ConfigurationName="Quavito.Hematology.LabXpertServices.HistoryAnalyzeDispatchService")]
    public interface HistoryAnalyzeDispatchService {
        [System.ServiceModel.OperationContractAttribute(Action="http://labcenter.example/HistoryAnalyzeDispatchService/SampleRouteTrace", ReplyAction="http://labcenter.example/HistoryAnalyzeDispatchService/SampleRouteTraceResponse")]
        Quavito.Hematology.Applications.RouteDataModel SampleRouteTrace(string id, string samplekey);
    }
}
