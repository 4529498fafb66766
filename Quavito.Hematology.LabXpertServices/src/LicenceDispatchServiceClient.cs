namespace Quavito.Hematology.LabXpertServices {
    using System.Diagnostics;
    using System.ServiceModel;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class LicenceDispatchServiceClient : System.ServiceModel.ClientBase<Quavito.Hematology.Applications.ILicenceDispatchService>, Quavito.Hematology.Applications.ILicenceDispatchService {
        
        public LicenceDispatchServiceClient() {
        }
        
        public LicenceDispatchServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public LicenceDispatchServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public LicenceDispatchServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public LicenceDispatchServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public bool UpdateLicence(string licencePath) {
            return base.Channel.UpdateLicence(licencePath);
        }
        
        public Applications.Licence GetLicence() {
            return base.Channel.GetLicence();
        }
        
        public string GetLicenceFileExtension() {
            return base.Channel.GetLicenceFileExtension();
        }
    }
}
