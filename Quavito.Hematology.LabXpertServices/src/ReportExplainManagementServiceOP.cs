/*
 * Gives holders of a ClientServiceOP access to the remote report-explanation service. Callers can
 * read and update the explanation for an instrument type and list the supported instrument types.
 * Each method forwards through ConnectionInternal.Call with the static CreateClient factory, a
 * selector for the client method, its arguments and a last value of the result type.
 */
namespace Quavito.Hematology.LabXpertServices
{
    using System;
    using Logger;
    using Quavito.Hematology;
    using Quavito.Hematology.ConfigService;
    using Quavito.Hematology.LabXpertServices;
    using Quavito.Hematology.Applications;
    using Quavito.Hematology.CommonTypes;
    using ReportExplainInfo = Quavito.Hematology.Applications.ReportExplainInfo;

    public class ReportExplainManagementServiceOP
    {
        /// <summary>
        /// Checked for null in the constructor and never reassigned afterwards.
        /// </summary>
        private ClientServiceOP clientService;

        public ReportExplainManagementServiceOP(ClientServiceOP srcClientService)
        {
            if (srcClientService == null)
            {
                throw new ArgumentNullException("srcClientService");
            }
            this.clientService = srcClientService;
        }

        public ReportExplainInfo GetReportExplainInfo(string instrumentType)
        {
            return this.clientService.ConnectionInternal.Call<ReportExplainAppDispatcherClient, string, ReportExplainInfo>(() => CreateClient(), (c) => c.GetReportExplainInfo, instrumentType, null);
        }

        public bool UpdateReportExplainInfo(ReportExplainInfo reportExplainInfo, string instrumentType)
        {
            // The two arguments go to Call in the order the type parameters list them: the
            // explanation first, then the instrument type.
            return this.clientService.ConnectionInternal.Call<ReportExplainAppDispatcherClient, ReportExplainInfo, string, bool>(() => CreateClient(), (c) => c.UpdateReportExplainInfo, reportExplainInfo, instrumentType, false);
        }

        public InstrumentType[] GetSupportInstrumentType()
        {
            return this.clientService.ConnectionInternal.Call<ReportExplainAppDispatcherClient, InstrumentType[]>(() => CreateClient(), (c) => c.GetSupportInstrumentType, null);
        }

        private static ReportExplainAppDispatcherClient CreateClient()
        {
            BasicHttpBindingExt ext = new BasicHttpBindingExt();
            // This is the same 25 MiB reply limit (0x1900000 = 26,214,400 bytes) that the
            // reference-range client uses.
            ext.MaxReceivedMessageSize = 0x1900000L;
            ReportExplainAppDispatcherClient client = new ReportExplainAppDispatcherClient(ext, ServiceModelHelper.CreateEndPoint(ConfigProvider.ReadConfig<ServiceClientConfig>(), @"http://{0}:{1}/LabxpertServices/ReportExplainAppDispatcherService"));
            return (ReportExplainAppDispatcherClient)client.AddBehavior(DataContractSerializerServiceOptBehavior.Instance);
        }
    }
}
