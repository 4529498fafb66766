/*
 * Fetches the server's version string from the remote version service through the shared
 * connection. Unlike the other wrappers it goes through ConnectionInternal.CallStatic, with
 * string.Empty as the final value.
 */
using System;
using Quavito.Hematology.ConfigService;

namespace Quavito.Hematology.LabXpertServices
{
    public class VersionServiceOP
    {
        private ClientServiceOP clientService;

        public VersionServiceOP(ClientServiceOP srcClientService)
        {
            if (null == srcClientService)
            {
                throw new ArgumentNullException("srcClientService");
            }

            this.clientService = srcClientService;
        }

        public string GetsServerVersion()
        {
            return clientService.ConnectionInternal.CallStatic(CreateClient, (c) => c.GetsServerVersion, string.Empty);
        }

        private static VersionServiceClient CreateClient()
        {
            // The endpoint path ends in VersionService; the binding and serializer behavior match
            // the other wrappers.
            return (VersionServiceClient)
                new VersionServiceClient(new BasicHttpBindingExt { MaxReceivedMessageSize = 26214400L }, ConfigProvider.ReadConfig<ServiceClientConfig>().CreateEndPoint("http://{0}:{1}/LabxpertServices/VersionService")).
                    AddBehavior(DataContractSerializerServiceOptBehavior.Instance);
        }
    }
}
