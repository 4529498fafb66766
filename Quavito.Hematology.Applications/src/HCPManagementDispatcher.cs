/*
 * Forwards loading and editing of the client's HCPModel to its IHCPApp through
 * ClientServiceProvider.Instance.Call, with null and false as the fallbacks.
 */
using Quavito.Hematology.CommonTypes;
using System.ServiceModel;
using Quavito.Hematology.CoreDomains;
namespace Quavito.Hematology.Applications
{
    [ServiceBehavior(Name = "HCPManagementDispatcher",
              Namespace = "http://service.example/",
              ConcurrencyMode = ConcurrencyMode.Multiple,
              InstanceContextMode = InstanceContextMode.PerCall)]
    public class HCPManagementDispatcher:IHCPManagementDispatcher
    {
        public HCPModel LoadHCP(string clientid)
        {
            return ClientServiceProvider.Instance.Call<IHCPApp, HCPModel>(
                clientid,
                s=>s.LoadHCP(),
                null
                );
        }
        /// <summary>
        /// The whole model is sent, so the app receives every field as the caller holds it, not
        /// only the changed ones.
        /// </summary>
        public bool EditHCP(string clientid, HCPModel hcp)
        {
            return ClientServiceProvider.Instance.Call<IHCPApp, bool>(
                clientid,
                s=>s.EditHCP(hcp),
                false
                );
        }
    }
}
