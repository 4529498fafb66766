/*
 * Forwards loading and editing of the client's HCPModel to the HCPManagementDispatcher contract
 * over the ClientBase channel. EditHCP's bool comes straight from the service, and channel
 * failures raise exceptions instead.
 */
namespace Quavito.Hematology.LabXpertServices
{
    public class HCPManagementDispatcherClient : System.ServiceModel.ClientBase<HCPManagementDispatcher>, HCPManagementDispatcher
    {
        public HCPManagementDispatcherClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
        {
        }

        public Quavito.Hematology.CommonTypes.HCPModel LoadHCP(string clientid)
        {
            return base.Channel.LoadHCP(clientid);
        }

        public bool EditHCP(string clientid, Quavito.Hematology.CommonTypes.HCPModel hcp)
        {
            return base.Channel.EditHCP(clientid, hcp);
        }
    }
}
