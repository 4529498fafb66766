/*
 * Relays report explanation requests from a client to its IReportExplainApp through
 * ClientServiceProvider.Call, keyed by client id. instrumentType is passed unchanged to both the
 * read and the update.
 */
using System.ServiceModel;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 报告附加信息方法分配器
    /// </summary>
    [ServiceBehavior(Name = "ReportExplainAppDispatcher", Namespace = "http://dispatch.example/", ConcurrencyMode = ConcurrencyMode.Multiple, InstanceContextMode = InstanceContextMode.PerCall)]
    public class ReportExplainAppDispatcher : IReportExplainAppDispatcher
    {
        public ReportExplainInfo GetReportExplainInfo(string clientid, string instrumentType)
        {
            return ClientServiceProvider.Instance.Call<IReportExplainApp, ReportExplainInfo>(clientid, s => s.GetReportExplainInfo(instrumentType));
        }

        public bool UpdateReportExplainInfo(string clientid, ReportExplainInfo reportExplainInfo, string instrumentType)
        {
            // Unlike the setters in the reference-range dispatcher, no extra argument is given to
            // Call here.
            return ClientServiceProvider.Instance.Call<IReportExplainApp, bool>(clientid, s => s.UpdateReportExplainInfo(reportExplainInfo, instrumentType));
        }

        public InstrumentType[] GetSupportInstrumentType(string clientid)
        {
            // Returns InstrumentType values, while the other two methods take instrumentType as a
            // string.
            return ClientServiceProvider.Instance.Call<IReportExplainApp, InstrumentType[]>(clientid, s => s.GetSupportInstrumentType());
        }

    }
}
