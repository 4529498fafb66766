namespace Quavito.Hematology.LabXpertServices {
    using System;
    using System.Diagnostics;
    using System.ServiceModel;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class LogAppDispatchServiceClient : System.ServiceModel.ClientBase<Quavito.Hematology.Applications.ILogAppDispatchService>, Quavito.Hematology.Applications.ILogAppDispatchService {
        
        public LogAppDispatchServiceClient() {
        }
        
        public LogAppDispatchServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public LogAppDispatchServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public LogAppDispatchServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public LogAppDispatchServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public System.Collections.Generic.Dictionary<long, int> QueryIndex(string clientId, System.DateTime start, System.DateTime end) {
            return base.Channel.QueryIndex(clientId, start, end);
        }
        
        public CommonTypes.UserLogInfo QueryData(string clientId, long id) {
            return base.Channel.QueryData(clientId, id);
        }
        
        public bool RecordUserOtherLog(string clientid, string summary, string details) {
            return base.Channel.RecordUserOtherLog(clientid, summary, details);
        }
    }
}
