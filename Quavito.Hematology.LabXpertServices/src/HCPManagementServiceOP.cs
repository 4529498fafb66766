/*
 * Instance wrapper that loads and edits the HCP model through the HCP management dispatch service,
 * using the connection of the ClientServiceOP passed to the constructor; each call builds a new
 * client through CreateClient with a 25 MiB receive limit and the configured endpoint.
 */
namespace Quavito.Hematology.LabXpertServices
{
    using System;
    using Quavito.Hematology.CommonTypes;

    public class HCPManagementServiceOP
    {
        private ClientServiceOP clientService;

        public HCPManagementServiceOP(ClientServiceOP srcClientService)
        {
            if (srcClientService == null)
            {
                throw new ArgumentNullException("srcClientService");
            }
            clientService = srcClientService;
        }

        public HCPModel LoadHCP()
        {
            return clientService.ConnectionInternal.Call<HCPManagementDispatcherClient, HCPModel>(
                CreateClient, c => c.LoadHCP, null);
        }

        public bool EditHCP(HCPModel hcp)
        {
            // Returns whatever Call yields for the remote EditHCP, with false passed as the
            // default result; hcp is not checked here before being forwarded.
            return clientService.ConnectionInternal.Call<HCPManagementDispatcherClient, HCPModel, bool>(
                CreateClient, c => c.EditHCP, hcp, false);
        }

        private static HCPManagementDispatcherClient CreateClient()
        {
            BasicHttpBindingExt binding = new BasicHttpBindingExt();
            binding.MaxReceivedMessageSize = 26214400L;
            // The endpoint is rebuilt from a ServiceClientConfig read afresh on every client
            // creation, so each call picks up the values read at that moment.
            HCPManagementDispatcherClient client = new HCPManagementDispatcherClient(
                binding,
                ServiceModelHelper.CreateEndPoint(
                    Quavito.Hematology.ConfigService.ConfigProvider.ReadConfig<ServiceClientConfig>(),
                    "http://{0}:{1}/LabxpertServices/HCPManagementDispatchService"));
            return (HCPManagementDispatcherClient)ClientBaseExt.AddBehavior<HCPManagementDispatcher>(
                client, DataContractSerializerServiceOptBehavior.Instance);
        }
    }
}
