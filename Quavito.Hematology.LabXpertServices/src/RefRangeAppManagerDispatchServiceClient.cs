/*
 * Client proxy for the reference range contract. Each method passes its arguments unchanged to the
 * channel that ClientBase opens for the binding and address given to the constructor, and returns
 * the service's reply as it comes. Apart from what ClientBase holds, the proxy keeps no state of
 * its own.
 */
namespace Quavito.Hematology.LabXpertServices
{
    using Quavito.Hematology.CommonTypes;

    public class RefRangeAppManagerDispatchServiceClient : System.ServiceModel.ClientBase<RefRangeAppManagerDispatchService>, RefRangeAppManagerDispatchService
    {
        /// <summary>
        /// Binding and address come from the caller rather than from configuration, so the binding
        /// must match the one the service exposes.
        /// </summary>
        public RefRangeAppManagerDispatchServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
        {
        }

        public RefGroupInfo[] GetRefGroupInfos(string clientid)
        {
            // A fault or communication failure on the channel reaches the caller as an exception
            // from this call, not as a null or false result.
            return base.Channel.GetRefGroupInfos(clientid);
        }

        public RefGroupInfo GetCurrentRefGroup(string clientid, PatientInfo patientInfo)
        {
            return base.Channel.GetCurrentRefGroup(clientid, patientInfo);
        }

        public bool SetRefRangeInfo(string clientid, RefGroupInfo[] refGroups)
        {
            return base.Channel.SetRefRangeInfo(clientid, refGroups);
        }

        public bool RecordUserModifyInfo(string clientid, string modifyRecord)
        {
            return base.Channel.RecordUserModifyInfo(clientid, modifyRecord);
        }

        public RefGroupInfo[] GetA1cRefGroups(string clientid)
        {
            return base.Channel.GetA1cRefGroups(clientid);
        }

        public bool SetA1cRefGroups(string clientid, RefGroupInfo[] refGroups)
        {
            return base.Channel.SetA1cRefGroups(clientid, refGroups);
        }
    }
}
