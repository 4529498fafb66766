/*
 * Static wrappers for the licence dispatch service. Each public method hands CallStatic the
 * CreateClient factory, a lambda picking the operation, its arguments and a default result, and
 * returns whatever CallStatic gives back.
 */
using Quavito.Hematology.Applications;

namespace Quavito.Hematology.LabXpertServices
{
    /// <summary>
    /// All members are static. Each method builds its own ServiceConnection, so no connection is
    /// kept between calls.
    /// </summary>
    public class LicenceServiceOP
    {
        /// <summary>
        /// licencePath is passed to the service unchanged. false is the default result handed to
        /// CallStatic.
        /// </summary>
        public static bool UpdateLicence(string licencePath)
        {
            ServiceConnection connection = new ServiceConnection();
            return connection.CallStatic<LicenceDispatchServiceClient, string, bool>(
                CreateClient, c => c.UpdateLicence, licencePath, false);
        }

        /// <summary>
        /// null is the default here, so callers must handle a missing licence.
        /// </summary>
        public static Licence GetLicence()
        {
            ServiceConnection connection = new ServiceConnection();
            return connection.CallStatic<LicenceDispatchServiceClient, Licence>(
                CreateClient, c => c.GetLicence, null);
        }

        public static string GetLicenceFileExtension()
        {
            ServiceConnection connection = new ServiceConnection();
            // The default result here is string.Empty rather than null.
            return connection.CallStatic<LicenceDispatchServiceClient, string>(
                CreateClient, c => c.GetLicenceFileExtension, string.Empty);
        }

        /// <summary>
        /// Builds a new binding and client on every call and reads ServiceClientConfig again each
        /// time.
        /// </summary>
        private static LicenceDispatchServiceClient CreateClient()
        {
            BasicHttpBindingExt binding = new BasicHttpBindingExt();
            // 25 MiB receive cap (26214400 = 25 × 1024 × 1024), as in the other dispatch clients.
            binding.MaxReceivedMessageSize = 26214400L;
            LicenceDispatchServiceClient client = new LicenceDispatchServiceClient(
                binding,
                ServiceModelHelper.CreateEndPoint(
                    Quavito.Hematology.ConfigService.ConfigProvider.ReadConfig<ServiceClientConfig>(),
                    "http://{0}:{1}/LabxpertServices/LicenceDispatchService"));
            // AddBehavior takes the ILicenceDispatchService contract as its type argument, so its
            // result is cast back to the concrete client.
            return (LicenceDispatchServiceClient)ClientBaseExt.AddBehavior<ILicenceDispatchService>(
                client, DataContractSerializerServiceOptBehavior.Instance);
        }
    }
}
