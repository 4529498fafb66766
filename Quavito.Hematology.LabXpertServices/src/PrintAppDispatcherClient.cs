/*
 * Forwards reads and updates of print details to the IPrintAppDispatcher contract through the
 * ClientBase channel. Each call is keyed by the client id and an instrument type, and replies are
 * returned unchanged.
 */
namespace Quavito.Hematology.LabXpertServices
{
    using Quavito.Hematology.Applications;
    using Quavito.Hematology.CommonTypes;

    public class PrintAppDispatcherClient : System.ServiceModel.ClientBase<IPrintAppDispatcher>, IPrintAppDispatcher
    {
        public PrintAppDispatcherClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
        {
        }

        public PrintDetails GetPrintDetails(string clientid, InstrumentType instrumentType)
        {
            return base.Channel.GetPrintDetails(clientid, instrumentType);
        }

        /// <summary>
        /// Details read with GetPrintDetails for one instrument type can be sent back here together
        /// with that same type.
        /// </summary>
        public bool UpdatePrintDetails(string clientid, PrintDetails printDetails, InstrumentType instrumentType)
        {
            return base.Channel.UpdatePrintDetails(clientid, printDetails, instrumentType);
        }
    }
}
