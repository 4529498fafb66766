/*
 * WCF client proxy for the ApplicationDispatchService contract. The constructor hands the binding
 * and address to ClientBase. Each method forwards over base.Channel with no logic of its own and
 * returns the reply unchanged. Channel failures surface as exceptions, not as return values.
 */
namespace Quavito.Hematology.LabXpertServices
{
    public class ApplicationDispatchServiceClient : System.ServiceModel.ClientBase<ApplicationDispatchService>, ApplicationDispatchService
    {
        public ApplicationDispatchServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
        {
        }

        public Quavito.Hematology.LabXpertServices.AppStatus GetAppStatus()
        {
            return base.Channel.GetAppStatus();
        }

        public string[] GetAutoFixDamagedDataBases()
        {
            return base.Channel.GetAutoFixDamagedDataBases();
        }

        public Quavito.Hematology.Applications.RAID1Status GetRAID1Status()
        {
            return base.Channel.GetRAID1Status();
        }
    }
}
