namespace Quavito.Hematology.LabXpertServices {
    using System.Diagnostics;
    using System.ServiceModel;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ClientServiceClient : System.ServiceModel.ClientBase<Quavito.Hematology.LabXpertServices.ClientService>, Quavito.Hematology.LabXpertServices.ClientService {
        
        public ClientServiceClient() {
        }
        
        public ClientServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ClientServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ClientServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ClientServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public LabXpertServices.ClientOperateResult ValidateClientVersion(string clientVersion) {
            return base.Channel.ValidateClientVersion(clientVersion);
        }
        
        public LabXpertServices.VersionCompareResult CompareClientVersion(string clientVersion) {
            return base.Channel.CompareClientVersion(clientVersion);
        }
        
        public Applications.AddClientResult AddClient(string clientVersion) {
            return base.Channel.AddClient(clientVersion);
        }
        
        public Applications.AddClientResult AddIosClient(string clientVersion) {
            return base.Channel.AddIosClient(clientVersion);
        }
        
        public LabXpertServices.ClientOperateResult KeepAlive(string clientId) {
            return base.Channel.KeepAlive(clientId);
        }
        
        public LabXpertServices.ClientOperateResult RemoveClient(string clientId) {
            return base.Channel.RemoveClient(clientId);
        }
        
        public LabXpertServices.DiskForDBFreeSpaceResult CheckDiskSpace(string clientId) {
            return base.Channel.CheckDiskSpace(clientId);
        }
        
        public Applications.AnalyzerProtocolCfgInfo QueryAnalyzerProtocolCfgInfo(string clientId) {
            return base.Channel.QueryAnalyzerProtocolCfgInfo(clientId);
        }
    }
}
