/*
 * Service entry point for print settings: each operation calls ClientServiceProvider.Instance.Call
 * with the caller's client id, a lambda run against that client's IPrintApp, and a typed null or
 * false last.
 */
namespace Quavito.Hematology.Applications
{
    using Quavito.Hematology.CommonTypes;
    using System.ServiceModel;

    /// <summary>
    /// PerCall builds a new dispatcher for each request, and Multiple lets requests run at once;
    /// the class keeps no state.
    /// </summary>
    [ServiceBehavior(Name = "PrintAppDispatcher",
        Namespace = "http://service-contracts.example/",
        InstanceContextMode = InstanceContextMode.PerCall,
        ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class PrintAppDispatcher: IPrintAppDispatcher
    {
         public PrintDetails GetPrintDetails(string clientid, InstrumentType instrumentType)
        {
            return ClientServiceProvider.Instance.Call(clientid, (IPrintApp s) => s.GetPrintDetails(instrumentType), (PrintDetails)null);
        }

        public bool UpdatePrintDetails(string clientid, PrintDetails printDetails, InstrumentType instrumentType)
        {
            return ClientServiceProvider.Instance.Call(clientid, (IPrintApp s) => s.UpdatePrintDetails(printDetails, instrumentType), false);
        }
    }
}
