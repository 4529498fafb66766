/*
 * Instance wrapper over the group quality dispatch service that borrows the connection of the
 * ClientServiceOP given at construction. Every public method passes ConnectionInternal.Call a
 * factory for a new GroupQualityManageDispatcherClient, a selector for the matching remote
 * operation, its own arguments in order, and a default result. That default is null for the
 * methods that return data and false for the ones that return bool. CreateClient builds each
 * client with a 25 MiB receive limit, an endpoint from ServiceClientConfig and the
 * DataContractSerializer behavior.
 */
namespace Quavito.Hematology.LabXpertServices
{
    using System;
    using Quavito.Hematology.Applications;
    using Quavito.Hematology.CommonTypes;

    public class GroupQualityServiceOP
    {
        /// <summary>
        /// Owner of the connection used by every call; set once in the constructor and never null
        /// afterwards.
        /// </summary>
        private ClientServiceOP clientService;

        public GroupQualityServiceOP(ClientServiceOP srcClientService)
        {
            // Rejecting null here keeps every later ConnectionInternal access from failing with a
            // NullReferenceException.
            if (srcClientService == null)
            {
                throw new ArgumentNullException("srcClientService");
            }
            clientService = srcClientService;
        }

        public bool SetCurrentInstrument(string serial)
        {
            return clientService.ConnectionInternal.Call<GroupQualityManageDispatcherClient, string, bool>(
                CreateClient, c => c.SetCurrentInstrument, serial, false);
        }

        public GroupInfo[] GetLabGroups()
        {
            return clientService.ConnectionInternal.Call<GroupQualityManageDispatcherClient, GroupInfo[]>(
                CreateClient, c => c.GetLabGroups, null);
        }

        public GroupSdiStatModel GetGroupSdiStat(string lotNo, string groupId)
        {
            // The generic arguments list the argument types and then the result type, so the two
            // strings map to lotNo and groupId and a GroupSdiStatModel comes back.
            return clientService.ConnectionInternal.Call<GroupQualityManageDispatcherClient, string, string, GroupSdiStatModel>(
                CreateClient, c => c.GetGroupSdiStat, lotNo, groupId, null);
        }

        public GroupPiStatModel GetGroupPreciseStat(QCMaterialLevel level, string groupId)
        {
            return clientService.ConnectionInternal.Call<GroupQualityManageDispatcherClient, QCMaterialLevel, string, GroupPiStatModel>(
                CreateClient, c => c.GetGroupPreciseStat, level, groupId, null);
        }

        public bool PollGroupSdiStat(string lotNo, string groupId, string oldVer)
        {
            // oldVer is passed through unchanged as the third string argument of the remote
            // PollGroupSdiStat.
            return clientService.ConnectionInternal.Call<GroupQualityManageDispatcherClient, string, string, string, bool>(
                CreateClient, c => c.PollGroupSdiStat, lotNo, groupId, oldVer, false);
        }

        public bool PollGroupPiStat(QCMaterialLevel level, string groupId, string oldVer)
        {
            return clientService.ConnectionInternal.Call<GroupQualityManageDispatcherClient, QCMaterialLevel, string, string, bool>(
                CreateClient, c => c.PollGroupPiStat, level, groupId, oldVer, false);
        }

        private static GroupQualityManageDispatcherClient CreateClient()
        {
            BasicHttpBindingExt binding = new BasicHttpBindingExt();
            binding.MaxReceivedMessageSize = 26214400L;
            GroupQualityManageDispatcherClient client = new GroupQualityManageDispatcherClient(
                binding,
                ServiceModelHelper.CreateEndPoint(
                    Quavito.Hematology.ConfigService.ConfigProvider.ReadConfig<ServiceClientConfig>(),
                    "http://{0}:{1}/LabxpertServices/GroupQualityManageDispatchService"));
            return (GroupQualityManageDispatcherClient)ClientBaseExt.AddBehavior<GroupQualityManageDispatcher>(
                client, DataContractSerializerServiceOptBehavior.Instance);
        }
    }
}
