/*
 * Lists the in-process analyzer management operations, with no WCF attributes and no client id
 * parameter. IAnalyzerAppManagerDispatchService exposes the same methods remotely, with a client
 * id added in front. Order, rack and tube calls name their target by an analyzer or flow-line id
 * passed on each call.
 */
namespace Quavito.Hematology.Applications
{
	using System.Collections.Generic;
	using Quavito.Hematology.Applications;
	using Quavito.Hematology.CommonTypes;
    using Quavito.Hematology.CoreDomains;

	public interface IAnalyzerManagerApp
	{
		CellaVisionCommunicationSpecification GetCellaVisionCommunicationConfig();

		bool SetCellaVisionCommunicationConfig(CellaVisionCommunicationSpecification spec);

		string GetsDefaultAnalyzerProtocol();

		List<AnalyzerInfo> GetAnalyzers();

		bool SetAnalyzers(List<AnalyzerInfo> list, bool isActivelyChanged);

		List<int> GetServerOccupiedTCPPort();

		int GetCellaVisionCommucationDefaultPort();

		List<AnalyzerInfo> SearchAnalyzers();

		List<RackOrder> GetRackOrders(string analyzerID);

		bool UpdateRackOrders(string flowLineID, List<RackOrder> list);

		List<TubeOrderData> GetTubeOrders(string analyzerID);

		TubeOrderData AddTubeOrder(string analyzerID, TubeOrderData order);

		/// <summary>
		/// Takes an array, unlike the other collection arguments here, which are Lists. It returns
		/// a bool rather than the added orders.
		/// </summary>
		bool AddTubeOrders(string analyzerID, TubeOrderData[] orders);

		TubeOrderData UpdateTubeOrder(string analyzerID, TubeOrderData order);

		TubeOrderData RedoTubeOrder(string analyzerID, TubeOrderData order);

		bool DeleteTubeOrder(string analyzerID, List<string> ids);

		string[] AutoCreateTubeOrdersSmpleIDs(string startSampleId, int sampleCount);

		TubePosition[] AutoCreateTubeOrdersTubePos(int? rackNo, int? tubeNo, int sampleCount);

		List<string> GetSupportRBModes(string analyzerID);

		List<string> GetSupportModes(InstrumentType instrumentType);

		List<string> GetCustomSampleTabAnalyzeModeCollection(List<string> analyzerIds);

		bool PollAnalyzerSummary(string version);

		AnalyzerSummaryModel GetAnalyzerSummaryModel();

		/// <summary>
		/// Like GetInstrumentTypesBySerialAlias, this returns IList rather than List, so callers
		/// may rely only on IList members.
		/// </summary>
		IList<string> PollUnknownIvds();

		bool DetectAndAuthorize();

		IList<InstrumentType> GetInstrumentTypesBySerialAlias(InstrumentSerialAlias alias);

		bool IsMulInstrumentQCChannel(InstrumentType instrumentType);

		int GetDataChannelDefautPort();

		bool IsSupportSuggestedSampleNo(string analyzerID);

		string GetFlowLineNameByAnalyzerID(string analyzerID);

		Dictionary<string, int> GetAnimalSpeciesByInstrumentType(InstrumentType instrumentType);

		ProtocolVersionDismatchRecord GetVersionDismatchInfo();

    }
}
