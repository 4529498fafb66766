/*
 * Static client for the application dispatch service: each public method hands the shared
 * ServiceConnection a factory for a fresh ApplicationDispatchServiceClient, a selector for the
 * remote operation and a default result, and returns what CallStatic yields.
 */
using Quavito.Hematology.Applications;

namespace Quavito.Hematology.LabXpertServices
{
    public class ApplicationServiceOP
    {
        /// <summary>
        /// Shared by all three status methods; as a static field it is created once per process,
        /// not once per caller.
        /// </summary>
        private static ServiceConnection serviceConnection = new ServiceConnection();

        public static AppStatus GetAppStatus()
        {
            return serviceConnection.CallStatic<ApplicationDispatchServiceClient, AppStatus>(
                CreateClient, c => c.GetAppStatus, AppStatus.LicenceInvalid);
        }

        public static string[] GetAutoFixDamagedDataBases()
        {
            return serviceConnection.CallStatic<ApplicationDispatchServiceClient, string[]>(
                CreateClient, c => c.GetAutoFixDamagedDataBases, null);
        }

        public static RAID1Status GetRAID1Status()
        {
            return serviceConnection.CallStatic<ApplicationDispatchServiceClient, RAID1Status>(
                CreateClient, c => c.GetRAID1Status, RAID1Status.None);
        }

        private static ApplicationDispatchServiceClient CreateClient()
        {
            BasicHttpBindingExt binding = new BasicHttpBindingExt();
            // 26214400 bytes is 25 × 1048576, so one received reply may be up to 25 MiB.
            binding.MaxReceivedMessageSize = 26214400L;
            ApplicationDispatchServiceClient client = new ApplicationDispatchServiceClient(
                binding,
                ServiceModelHelper.CreateEndPoint(
                    Quavito.Hematology.ConfigService.ConfigProvider.ReadConfig<ServiceClientConfig>(),
                    "http://{0}:{1}/LabxpertServices/ApplicationDispatchService"));
            // The cast requires AddBehavior to hand back an ApplicationDispatchServiceClient; any
            // other type would throw InvalidCastException here.
            return (ApplicationDispatchServiceClient)ClientBaseExt.AddBehavior<ApplicationDispatchService>(
                client, DataContractSerializerServiceOptBehavior.Instance);
        }
    }
}
