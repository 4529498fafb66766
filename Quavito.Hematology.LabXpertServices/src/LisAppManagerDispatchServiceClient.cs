using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.LabXpertServices
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class LisAppManagerDispatchServiceClient : System.ServiceModel.ClientBase<LisAppManagerDispatchService>, LisAppManagerDispatchService
    {
        
        public LisAppManagerDispatchServiceClient()
        {
        }
        
        public LisAppManagerDispatchServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }
        
        public LisAppManagerDispatchServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public LisAppManagerDispatchServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public LisAppManagerDispatchServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }

        public CommunicationCatalogs GetsCommunicationCatalogs(string clientid)
        {
            return base.Channel.GetsCommunicationCatalogs(clientid);
        }

        public LisProtocolDescription[] GetsProtocolDictionary(string clientid)
        {
            return base.Channel.GetsProtocolDictionary(clientid);
        }

        public LisModel LoadLis(string clientid)
        {
            return base.Channel.LoadLis(clientid);
        }

        public bool EditLis(string clientid, LisModel lis)
        {
            return base.Channel.EditLis(clientid, lis);
        }

        public bool SupportSerialNo(string clientid)
        {
            return base.Channel.SupportSerialNo(clientid);
        }

        public bool TriggerReconnect(string clientid)
        {
            return base.Channel.TriggerReconnect(clientid);
        }

    }
}
