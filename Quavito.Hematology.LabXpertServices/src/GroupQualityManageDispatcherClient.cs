/*
 * Proxy for the GroupQualityManageDispatcher contract. Each method forwards its arguments, client
 * id first, over the ClientBase channel and returns the reply unchanged. Failures come back as
 * channel exceptions.
 */
namespace Quavito.Hematology.LabXpertServices
{
    public class GroupQualityManageDispatcherClient : System.ServiceModel.ClientBase<GroupQualityManageDispatcher>, GroupQualityManageDispatcher
    {
        public GroupQualityManageDispatcherClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
        {
        }

        public bool SetCurrentInstrument(string clientid, string serial)
        {
            return base.Channel.SetCurrentInstrument(clientid, serial);
        }

        public Quavito.Hematology.CommonTypes.GroupInfo[] GetLabGroups(string clientid)
        {
            return base.Channel.GetLabGroups(clientid);
        }

        public Quavito.Hematology.Applications.GroupSdiStatModel GetGroupSdiStat(string clientid, string lotNo, string groupId)
        {
            return base.Channel.GetGroupSdiStat(clientid, lotNo, groupId);
        }

        /// <summary>
        /// Sends the same lotNo and groupId as GetGroupSdiStat, plus oldVer. Only a bool comes
        /// back, so the statistics themselves must be fetched with GetGroupSdiStat.
        /// </summary>
        public bool PollGroupSdiStat(string clientid, string lotNo, string groupId, string oldVer)
        {
            return base.Channel.PollGroupSdiStat(clientid, lotNo, groupId, oldVer);
        }

        public Quavito.Hematology.Applications.GroupPiStatModel GetGroupPreciseStat(string clientid, Quavito.Hematology.LabXpertServices.QCMaterialLevel level, string groupId)
        {
            return base.Channel.GetGroupPreciseStat(clientid, level, groupId);
        }

        /// <summary>
        /// Pairs with GetGroupPreciseStat in the same way, keyed by QC material level instead of
        /// lot number.
        /// </summary>
        public bool PollGroupPiStat(string clientid, Quavito.Hematology.LabXpertServices.QCMaterialLevel level, string groupId, string oldVer)
        {
            return base.Channel.PollGroupPiStat(clientid, level, groupId, oldVer);
        }
    }
}
