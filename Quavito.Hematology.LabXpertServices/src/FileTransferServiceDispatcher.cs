namespace Quavito.Hematology.LabXpertServices {
    using System.Diagnostics;
    using System.ServiceModel;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="FileData", WrapperNamespace="http://labcenter.example/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class FileData {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://labcenter.example/")]
        public string ClientID;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://labcenter.example/")]
        public string Name;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://labcenter.example/", Order=0)]
        public System.IO.Stream Data;
        
        public FileData() {
        }
        
        public FileData(string ClientID, string Name, System.IO.Stream Data) {
            this.ClientID = ClientID;
            this.Name = Name;
            this.Data = Data;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="FileTransferResult", WrapperNamespace="http://labcenter.example/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class FileTransferResult {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://labcenter.example/", Order=0)]
        public bool Result;
        
        public FileTransferResult() {
        }
        
        public FileTransferResult(bool Result) {
            this.Result = Result;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class FileTransferServiceDispatcherClient : System.ServiceModel.ClientBase<Quavito.Hematology.LabXpertServices.FileTransferServiceDispatcher>, Quavito.Hematology.LabXpertServices.FileTransferServiceDispatcher {
        
        public FileTransferServiceDispatcherClient() {
        }
        
        public FileTransferServiceDispatcherClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public FileTransferServiceDispatcherClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public FileTransferServiceDispatcherClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public FileTransferServiceDispatcherClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        LabXpertServices.FileTransferResult LabXpertServices.FileTransferServiceDispatcher.UploadFile(LabXpertServices.FileData request) {
            return base.Channel.UploadFile(request);
        }
        
        public bool UploadFile(string ClientID, string Name, System.IO.Stream Data) {
            LabXpertServices.FileData inValue = new LabXpertServices.FileData();
            inValue.ClientID = ClientID;
            inValue.Name = Name;
            inValue.Data = Data;
            LabXpertServices.FileTransferResult retVal = ((LabXpertServices.FileTransferServiceDispatcher)(this)).UploadFile(inValue);
            return retVal.Result;
        }
        
        public System.IO.Stream DownLoadFile(string clientID, string fileName) {
            return base.Channel.DownLoadFile(clientID, fileName);
        }
        
        public System.IO.Stream DownClient() {
            return base.Channel.DownClient();
        }
        
        public System.IO.Stream DownPrintTemplate(string clientid) {
            return base.Channel.DownPrintTemplate(clientid);
        }
        
        public System.IO.Stream DownLoadLogoFile(string clientid, string fileName) {
            return base.Channel.DownLoadLogoFile(clientid, fileName);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        LabXpertServices.FileTransferResult LabXpertServices.FileTransferServiceDispatcher.UploadLogoFile(LabXpertServices.FileData request) {
            return base.Channel.UploadLogoFile(request);
        }
        
        public bool UploadLogoFile(string ClientID, string Name, System.IO.Stream Data) {
            LabXpertServices.FileData inValue = new LabXpertServices.FileData();
            inValue.ClientID = ClientID;
            inValue.Name = Name;
            inValue.Data = Data;
            LabXpertServices.FileTransferResult retVal = ((LabXpertServices.FileTransferServiceDispatcher)(this)).UploadLogoFile(inValue);
            return retVal.Result;
        }
    }
}
