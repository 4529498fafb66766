/*
 * Builds one WCF ServiceHost per dispatcher type listed in CreateParams, opens each one, and later
 * shuts them all down. Param derives each service address and its /mex metadata address from one
 * format string, and Streamed widens the size and time limits for bulk transfers. Open turns each
 * parameter set into a BasicHttpBindingExt endpoint with serializer, error and metadata behaviors,
 * then opens it. Every host, opened or not, goes into the shared static list so that Close can
 * close or abort it.
 */
namespace Quavito.Hematology.Applications
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.ServiceModel;
    using System.ServiceModel.Description;

    using Quavito.Hematology.LabXpertServices;
    using Quavito.Hematology.Logger;
    using Quavito.Hematology.Utility;

    /// <summary>
    /// Opens one WCF host for each dispatcher, at the address its client in LabXpertServices
    /// calls: "http://{address}:{port}/LabxpertServices/{name}".
    /// </summary>
    public static class ServiceHostManager
    {
        /// <summary>
        /// Open fills this list and Close empties it; calling Open twice without a Close in between
        /// keeps both sets of hosts here.
        /// </summary>
        private static readonly List<ServiceHost> hosts = new List<ServiceHost>();

        private static ServiceHostCreateParam Param(Type type, string name, bool useFileTransferPort = false)
        {
            // In the format, {0} takes the address and {1} the port, and the service name ends the
            // path; the metadata address is the same path with /mex appended.
            string uriFormat = "http://{0}:{1}/LabxpertServices/" + name;
            return new ServiceHostCreateParam(type, uriFormat, uriFormat + "/mex", useFileTransferPort);
        }

        /// <summary>
        /// Files and scan images travel streamed, with the size and timeouts their clients use.
        /// </summary>
        private static ServiceHostCreateParam Streamed(ServiceHostCreateParam param)
        {
            param.TransferMode = TransferMode.Streamed;
            // 10737418240 bytes is 10 × 1024³, so one streamed message may be up to 10 GiB; both
            // timeouts allow an hour for such a transfer.
            param.MaxReceivedMessageSize = 10737418240L;
            param.ReceiveTimeout = TimeSpan.FromHours(1.0);
            param.SendTimeout = TimeSpan.FromHours(1.0);
            return param;
        }

        private static ServiceHostCreateParam[] CreateParams()
        {
            // Each entry becomes one host in Open. The name ends the address path, so it has to
            // match what the client calls. Only the two Streamed entries get the larger limits.
            return new[]
            {
                Param(typeof(AnalyzerAppManagerDispatcher), "AnalyzerAppManagerDispatchService"),
                Param(typeof(ApplicationDispatcher), "ApplicationDispatchService"),
                Param(typeof(ClientServiceDispatcher), "ClientService"),
                Param(typeof(ConsistencyManagementDispatcher), "ConsistencyManagementDispatcherService"),
                Param(typeof(DictionaryService), "DictionaryService"),
                Streamed(Param(typeof(FileTransferServiceDispatcher), "FileTransferServiceDispatcher")),
                Param(typeof(GroupQualityManageDispatcher), "GroupQualityManageDispatchService"),
                Param(typeof(HCPManagementDispatcher), "HCPManagementDispatchService"),
                Param(typeof(HistoryAnalyzeDispatcher), "HistoryAnalyzeDispatchService"),
                Param(typeof(LicenceDispatcher), "LicenceDispatchService"),
                Param(typeof(LisAppManagerDispatcher), "LisAppManagerDispatchService"),
                Param(typeof(LogAppDispatcher), "LogAppDispatchService"),
                Param(typeof(PrintAppDispatcher), "PrintAppDispatcherService"),
                Param(typeof(QCManagementDispatcher), "QCManagementDispatcherService"),
                Param(typeof(RefRangeAppManagerDispatch), "RefRangeAppManagerDispatchService"),
                Param(typeof(ReportExplainAppDispatcher), "ReportExplainAppDispatcherService"),
                Param(typeof(SampleAppManagerDispatcher), "SampleAppManagerDispatchService"),
                Streamed(Param(typeof(SampleScanImageManageDispatcher), "SampleScanImageManageDispatchService", true)),
                Param(typeof(ServerConfigDispatcher), "ServerConfigDispatchService"),
                Param(typeof(SpecialistServiceDispatcher), "SpecialistDispatchService"),
                Param(typeof(StatisticDispatcher), "StatisticDispatchService"),
                Param(typeof(UserDispatcher), "UserDispatchService"),
                Param(typeof(UserLoginDispatcher), "UserLoginDispatchService"),
                Param(typeof(VersionServiceProvider), "VersionService"),
            };
        }

        /// <summary>
        /// Opens every host; the file-transfer services listen on port + 1, as the clients'
        /// FileTransferPort. Returns false when any host failed to open (the failure is logged).
        /// </summary>
        public static bool Open(string address, int port)
        {
            bool allOpened = true;
            foreach (ServiceHostCreateParam param in CreateParams())
            {
                // Only the scan-image entry is created with useFileTransferPort set, so it alone
                // listens on port + 1 (8001 when port is 8000). The streamed file-transfer
                // dispatcher stays on the base port.
                int hostPort = param.UseFileTransferPort ? port + 1 : port;
                BasicHttpBindingExt binding = new BasicHttpBindingExt
                {
                    MaxReceivedMessageSize = param.MaxReceivedMessageSize,
                    TransferMode = param.TransferMode,
                    ReceiveTimeout = param.ReceiveTimeout,
                    SendTimeout = param.SendTimeout,
                };

                // The contract is the service-contract interface the dispatcher implements, or the
                // class itself where it carries the contract.
                Type contract = param.Type.GetInterfaces().FirstOrDefault(i => i.IsDefined(typeof(ServiceContractAttribute), false)) ?? param.Type;

                ServiceHost host = new ServiceHost(param.Type, new Uri(param.GetUri(address, hostPort)));
                // An empty relative address places the endpoint at the host's base address, which
                // is the URI built from the parameter.
                ServiceEndpoint endpoint = host.AddServiceEndpoint(contract, binding, string.Empty);
                endpoint.Behaviors.Add(DataContractSerializerServiceOptBehavior.Instance);
                host.Description.Behaviors.Add(new ServiceErrorBehavior());
                ServiceMetadataBehavior metadata = WCFHelper.GetServiceBehavior<ServiceMetadataBehavior>(host);
                metadata.HttpGetEnabled = true;
                metadata.HttpGetUrl = new Uri(param.GetMetaUri(address, hostPort));

                bool opened = WCFHelper.Open(host);
                GenericLogger<TraceLogger>.RecordInfo("ServiceHostManager.Open: {0} at {1}, opened is {2}.", param.Type.Name, param.GetUri(address, hostPort), opened);
                // One failed host makes the result false, but the loop still goes on to open the
                // rest.
                allOpened = allOpened && opened;
                // The host is kept whether or not it opened, so Close can abort the ones that were
                // left unopened.
                hosts.Add(host);
            }

            return allOpened;
        }

        public static void Close()
        {
            foreach (ServiceHost host in hosts)
            {
                // Only a host in the Opened state is closed normally; a host in any other state,
                // such as Created or Faulted, is aborted instead.
                if (host.State == CommunicationState.Opened)
                {
                    WCFHelper.Close(host);
                }
                else
                {
                    host.Abort();
                }
            }

            // Emptying the list lets a later Open start afresh rather than handle these hosts a
            // second time.
            hosts.Clear();
        }
    }
}
