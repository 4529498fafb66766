/*
 * Wraps the remote reference-range service for holders of a ClientServiceOP. Each public method
 * forwards one operation through that client's ConnectionInternal.Call. Call is given the static
 * CreateClient factory, a selector for the matching client method, any argument, and a last value
 * of the result type. The only state is the ClientServiceOP reference.
 */
namespace Quavito.Hematology.LabXpertServices
{
    using System;
    using Logger;
    using Quavito.Hematology;
    using Quavito.Hematology.ConfigService;
    using Quavito.Hematology.LabXpertServices;
    using Quavito.Hematology.CommonTypes;

    public class RefRangeManagerServiceOP
    {
        /// <summary>
        /// Set once in the constructor, which rejects null, so every Call site can use it without a
        /// check.
        /// </summary>
        private ClientServiceOP clientService;

        public RefRangeManagerServiceOP(ClientServiceOP srcClientService)
        {
            if (srcClientService == null)
            {
                throw new ArgumentNullException("srcClientService");
            }
            this.clientService = srcClientService;
        }

        public RefGroupInfo[] GetRefGroupInfos()
        {
            return this.clientService.ConnectionInternal.Call<RefRangeAppManagerDispatchServiceClient, RefGroupInfo[]>(() => CreateClient(), (c) => c.GetRefGroupInfos, new RefGroupInfo[0]);
        }

        public RefGroupInfo GetCurrentRefGroup(PatientInfo patientInfo)
        {
            return this.clientService.ConnectionInternal.Call<RefRangeAppManagerDispatchServiceClient, PatientInfo, RefGroupInfo>(() => CreateClient(), (c) => c.GetCurrentRefGroup, patientInfo, null);
        }

        public bool SetRefRangeInfo(RefGroupInfo[] refGroups)
        {
            return this.clientService.ConnectionInternal.Call<RefRangeAppManagerDispatchServiceClient, RefGroupInfo[], bool>(() => CreateClient(), (c) => c.SetRefRangeInfo, refGroups, false);
        }

        public bool RecordUserModifyInfo(string modifyRecord)
        {
            // The last value here is true, while SetRefRangeInfo and SetA1cRefGroups pass false in
            // the same position.
            return this.clientService.ConnectionInternal.Call<RefRangeAppManagerDispatchServiceClient, string, bool>(() => CreateClient(), (c) => c.RecordUserModifyInfo, modifyRecord, true);
        }

        public RefGroupInfo[] GetA1cRefGroups()
        {
            return this.clientService.ConnectionInternal.Call<RefRangeAppManagerDispatchServiceClient, RefGroupInfo[]>(() => CreateClient(), (c) => c.GetA1cRefGroups, new RefGroupInfo[0]);
        }

        public bool SetA1cRefGroups(RefGroupInfo[] refGroups)
        {
            return this.clientService.ConnectionInternal.Call<RefRangeAppManagerDispatchServiceClient, RefGroupInfo[], bool>(() => CreateClient(), (c) => c.SetA1cRefGroups, refGroups, false);
        }

        private static RefRangeAppManagerDispatchServiceClient CreateClient()
        {
            BasicHttpBindingExt ext = new BasicHttpBindingExt();
            // 0x1900000 is 26,214,400 bytes, or 25 MiB, the largest reply message this binding
            // accepts.
            ext.MaxReceivedMessageSize = 0x1900000L;
            // The host and port slots {0} and {1} are left for ServiceModelHelper.CreateEndPoint
            // to fill from the ServiceClientConfig read here, so the settings are read again each
            // time a client is built.
            RefRangeAppManagerDispatchServiceClient client = new RefRangeAppManagerDispatchServiceClient(ext, ServiceModelHelper.CreateEndPoint(ConfigProvider.ReadConfig<ServiceClientConfig>(), @"http://{0}:{1}/LabxpertServices/RefRangeAppManagerDispatchService"));
            // The cast back to the concrete client type throws if AddBehavior returns an object of
            // another type.
            return (RefRangeAppManagerDispatchServiceClient)client.AddBehavior(DataContractSerializerServiceOptBehavior.Instance);
        }
    }
}
