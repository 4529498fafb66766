/*
 * Client proxy for the report explanation dispatcher. It reads and updates the explanation info
 * for one instrument type and lists the supported instrument types. Each call goes straight
 * through the WCF channel built from the given binding and address.
 */
namespace Quavito.Hematology.LabXpertServices
{
    using Quavito.Hematology.Applications;

    public class ReportExplainAppDispatcherClient : System.ServiceModel.ClientBase<ReportExplainAppDispatcher>, ReportExplainAppDispatcher
    {
        public ReportExplainAppDispatcherClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
        {
        }

        public ReportExplainInfo GetReportExplainInfo(string clientid, string instrumentType)
        {
            return base.Channel.GetReportExplainInfo(clientid, instrumentType);
        }

        /// <summary>
        /// The bool returned is the service's own answer; the proxy adds no check of its own.
        /// </summary>
        public bool UpdateReportExplainInfo(string clientid, ReportExplainInfo reportExplainInfo, string instrumentType)
        {
            return base.Channel.UpdateReportExplainInfo(clientid, reportExplainInfo, instrumentType);
        }

        public CommonTypes.InstrumentType[] GetSupportInstrumentType(string clientid)
        {
            return base.Channel.GetSupportInstrumentType(clientid);
        }
    }
}
