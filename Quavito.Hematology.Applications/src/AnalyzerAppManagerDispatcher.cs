/*
 * Forwards each analyzer-related request from a remote client to the IAnalyzerManagerApp instance
 * tied to that client id. Every method makes one call to ClientServiceProvider.Instance.Call,
 * typed by the service interface and the result type. The lambda invokes the operation of the same
 * name, and the last argument is chosen per method. The class keeps no state of its own: the
 * shared provider singleton resolves the client's service. The lambdas capture the method's other
 * parameters, and that is how those values reach the service.
 */
using Quavito.Hematology.CommonTypes;
using System.Collections.Generic;
using System.ServiceModel;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// Analyzer相关操作的应用服务调度器
    /// </summary>
    public class AnalyzerAppManagerDispatcher : IAnalyzerAppManagerDispatchService
    {
        #region IAnalyzerAppManagerDispatchService 成员

        public CellaVisionCommunicationSpecification GetCellaVisionCommunicationConfig(string clientid)
        {
            return ClientServiceProvider.Instance.Call<IAnalyzerManagerApp, CellaVisionCommunicationSpecification>(clientid,
                                s => s.GetCellaVisionCommunicationConfig(), null);
        }

        public bool SetCellaVisionCommunicationConfig(string clientid, CellaVisionCommunicationSpecification spec)
        {
            // spec is captured by the lambda and handed unchanged to the service; false is the
            // value given to Call for this boolean operation, as for every bool method here.
            return ClientServiceProvider.Instance.Call<IAnalyzerManagerApp, bool>(clientid, s => s.SetCellaVisionCommunicationConfig(spec), false);
        }

        public string GetsDefaultAnalyzerProtocol(string clientid)
        {
            // string.Empty, not null, is given as Call's last argument for the string-returning
            // operations, matching GetFlowLineNameByAnalyzerID below.
            return ClientServiceProvider.Instance.Call<IAnalyzerManagerApp, string>(clientid, c => c.GetsDefaultAnalyzerProtocol(), string.Empty);
        }

        public List<AnalyzerInfo> GetAnalyzers(string clientid)
        {
            return ClientServiceProvider.Instance.Call<IAnalyzerManagerApp, List<AnalyzerInfo>>(clientid, s => s.GetAnalyzers(), null);
        }

        public bool SetAnalyzers(string clientid, List<AnalyzerInfo> list, bool isActivelyChanged)
        {
            // list and isActivelyChanged are both captured and forwarded as they are; the
            // dispatcher does not inspect or validate the list before passing it on.
            return ClientServiceProvider.Instance.Call<IAnalyzerManagerApp, bool>(clientid, s => s.SetAnalyzers(list, isActivelyChanged), false);
        }

        public List<int> GetServerOccupiedTCPPort(string clientid)
        {
            return ClientServiceProvider.Instance.Call<IAnalyzerManagerApp, List<int>>(clientid, s => s.GetServerOccupiedTCPPort(), null);
        }

        public int GetCellaVisionCommucationDefaultPort(string clientid)
        {
            // 7001 is the last argument given to Call for this port query, while
            // GetDataChannelDefautPort passes 0, so the two port methods differ in what Call
            // receives.
            return ClientServiceProvider.Instance.Call<IAnalyzerManagerApp, int>(clientid, s => s.GetCellaVisionCommucationDefaultPort(), 7001);
        }

        public List<AnalyzerInfo> SearchAnalyzers(string clientid)
        {
            return ClientServiceProvider.Instance.Call<IAnalyzerManagerApp, List<AnalyzerInfo>>(clientid, s => s.SearchAnalyzers(), null);
        }

        public List<RackOrder> GetRackOrders(string clientid, string analyzerID)
        {
            // Rack orders are read by analyzerID here, but UpdateRackOrders below is keyed by
            // flowLineID; each id is forwarded as given, so callers must pass the matching kind to
            // each method.
            return ClientServiceProvider.Instance.Call<IAnalyzerManagerApp, List<RackOrder>>(clientid, s => s.GetRackOrders(analyzerID), null);
        }

        public bool UpdateRackOrders(string clientid, string flowLineID, List<RackOrder> list)
        {
            return ClientServiceProvider.Instance.Call<IAnalyzerManagerApp, bool>(clientid, s => s.UpdateRackOrders(flowLineID, list), false);
        }

        public List<TubeOrderData> GetTubeOrders(string clientid, string analyzerID)
        {
            return ClientServiceProvider.Instance.Call<IAnalyzerManagerApp, List<TubeOrderData>>(clientid, s => s.GetTubeOrders(analyzerID), null);
        }

        public TubeOrderData AddTubeOrder(string clientid, string analyzerID, TubeOrderData order)
        {
            // The single-order add returns a TubeOrderData with null as Call's last argument,
            // whereas AddTubeOrders returns only a bool; use the single form when the caller needs
            // the stored order back.
            return ClientServiceProvider.Instance.Call<IAnalyzerManagerApp, TubeOrderData>(clientid, s => s.AddTubeOrder(analyzerID, order), null);
        }

        public bool AddTubeOrders(string clientid, string analyzerID, TubeOrderData[] orders)
        {
            return ClientServiceProvider.Instance.Call<IAnalyzerManagerApp, bool>(clientid, s => s.AddTubeOrders(analyzerID, orders), false);
        }

        public TubeOrderData UpdateTubeOrder(string clientid, string analyzerID, TubeOrderData order)
        {
            return ClientServiceProvider.Instance.Call<IAnalyzerManagerApp, TubeOrderData>(clientid, s => s.UpdateTubeOrder(analyzerID, order), null);
        }

        public TubeOrderData RedoTubeOrder(string clientid, string analyzerID, TubeOrderData order)
        {
            return ClientServiceProvider.Instance.Call<IAnalyzerManagerApp, TubeOrderData>(clientid, s => s.RedoTubeOrder(analyzerID, order), null);
        }

        public bool DeleteTubeOrder(string clientid, string analyzerID, List<string> ids)
        {
            return ClientServiceProvider.Instance.Call<IAnalyzerManagerApp, bool>(clientid, s => s.DeleteTubeOrder(analyzerID, ids), false);
        }

        public string[] AutoCreateTubeOrdersSmpleIDs(string clientid, string startSampleId, int sampleCount)
        {
            // startSampleId and sampleCount are forwarded without any check here, so an empty id
            // or a zero or negative count reaches the service as is.
            return ClientServiceProvider.Instance.Call<IAnalyzerManagerApp, string[]>(clientid, s => s.AutoCreateTubeOrdersSmpleIDs(startSampleId, sampleCount), null);
        }

        public TubePosition[] AutoCreateTubeOrdersTubePos(string clientid, int? rackNo, int? tubeNo, int sampleCount)
        {
            // rackNo and tubeNo are nullable and are forwarded as null when the caller has no
            // starting position; interpreting a missing value is left to the service.
            return ClientServiceProvider.Instance.Call<IAnalyzerManagerApp, TubePosition[]>(clientid, s => s.AutoCreateTubeOrdersTubePos(rackNo, tubeNo, sampleCount), null);
        }

        public List<string> GetSupportRBModes(string clientid, string analyzerID)
        {
            // These mode queries pass a newly built empty list as Call's last argument, unlike
            // GetAnalyzers, which passes null. C# evaluates arguments before the call runs, so a
            // new list is allocated on every request, even when the service answers.
            return ClientServiceProvider.Instance.Call<IAnalyzerManagerApp, List<string>>(clientid, s => s.GetSupportRBModes(analyzerID), new List<string>());
        }

        public List<string> GetSupportModes(string clientid, InstrumentType instrumentType)
        {
            return ClientServiceProvider.Instance.Call<IAnalyzerManagerApp, List<string>>(clientid, s => s.GetSupportModes(instrumentType), new List<string>());
        }

        public List<string> GetCustomSampleTabAnalyzeModeCollection(string clientid, List<string> analyzerIds)
        {
            return ClientServiceProvider.Instance.Call<IAnalyzerManagerApp, List<string>>(clientid,
                s => s.GetCustomSampleTabAnalyzeModeCollection(analyzerIds), new List<string>());
        }
        public bool PollAnalyzerSummary(string clientid, string version)
        {
            // version is forwarded unchanged to the service, and false is what Call is given here.
            return ClientServiceProvider.Instance.Call<IAnalyzerManagerApp, bool>(clientid, s => s.PollAnalyzerSummary(version), false);
        }

        public AnalyzerSummaryModel GetAnalyzerSummaryModel(string clientid)
        {
            return ClientServiceProvider.Instance.Call<IAnalyzerManagerApp, AnalyzerSummaryModel>(clientid, s => s.GetAnalyzerSummaryModel(), null);
        }
        public IList<string> PollUnknownIvds(string clientid)
        {
            return ClientServiceProvider.Instance.Call<IAnalyzerManagerApp, IList<string>>(clientid, s => s.PollUnknownIvds(), null);
        }

        public bool DetectAndAuthorize(string clientid)
        {
            return ClientServiceProvider.Instance.Call<IAnalyzerManagerApp, bool>(clientid, s => s.DetectAndAuthorize(), false);
        }

        public IList<InstrumentType> GetInstrumentTypesBySerialAlias(string clientid, InstrumentSerialAlias alias)
        {
            return ClientServiceProvider.Instance.Call<IAnalyzerManagerApp, IList<InstrumentType>>(clientid, s => s.GetInstrumentTypesBySerialAlias(alias), null);
        }

        public bool IsMulInstrumentQCChannel(string clientid, InstrumentType instrumentType)
        {
            return ClientServiceProvider.Instance.Call<IAnalyzerManagerApp, bool>(clientid, s => s.IsMulInstrumentQCChannel(instrumentType), false);
        }

        public int GetDataChannelDefautPort(string clientid)
        {
            // 0 is given as Call's last argument for the data channel port, in contrast with the
            // 7001 used for the CellaVision port above.
            return ClientServiceProvider.Instance.Call<IAnalyzerManagerApp, int>(clientid, s => s.GetDataChannelDefautPort(), 0);
        }

        public bool IsSupportSuggestedSampleNo(string clientid, string analyzerID)
        {
            return ClientServiceProvider.Instance.Call<IAnalyzerManagerApp, bool>(clientid, s => s.IsSupportSuggestedSampleNo(analyzerID), false);
        }

        public string GetFlowLineNameByAnalyzerID(string clientid, string analyzerID)
        {
            // analyzerID is forwarded; string.Empty is Call's last argument, as in
            // GetsDefaultAnalyzerProtocol.
            return ClientServiceProvider.Instance.Call<IAnalyzerManagerApp, string>(clientid, s => s.GetFlowLineNameByAnalyzerID(analyzerID), string.Empty);
        }

        public Dictionary<string, int> GetAnimalSpeciesByInstrumentType(string clientid, InstrumentType instrumentType)
        {
            // A new empty dictionary is built for each request as Call's last argument, so no
            // instance is shared between callers.
            return ClientServiceProvider.Instance.Call<IAnalyzerManagerApp, Dictionary<string, int>>(clientid,
                s => s.GetAnimalSpeciesByInstrumentType(instrumentType), new Dictionary<string, int>());
        }

        public CoreDomains.ProtocolVersionDismatchRecord GetVersionDismatchInfo(string clientid)
        {
            // A fresh CoreDomains.ProtocolVersionDismatchRecord is constructed on every call as
            // Call's last argument, because arguments are evaluated before Call runs.
            return ClientServiceProvider.Instance.Call<IAnalyzerManagerApp, CoreDomains.ProtocolVersionDismatchRecord>(clientid, s => s.GetVersionDismatchInfo(), new CoreDomains.ProtocolVersionDismatchRecord());
        }

        #endregion IAnalyzerAppManagerDispatchService 成员
    }
}
