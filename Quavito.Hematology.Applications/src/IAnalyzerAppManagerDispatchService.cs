/*
 * Declares the WCF contract that lets remote clients manage analyzers: CellaVision link settings,
 * the analyzer list and its ports, rack and tube orders, supported modes, summary polling and
 * instrument-type lookups. Every operation takes a client id string first. Apart from that, each
 * has the same name, parameters and return type as the matching method of IAnalyzerManagerApp.
 * Every argument and return type crosses the wire, so WCF must be able to serialize it.
 */
namespace Quavito.Hematology.Applications
{
	using System.Collections.Generic;
	using System.ServiceModel;
	using Quavito.Hematology.Applications;
	using Quavito.Hematology.CommonTypes;
	using Quavito.Hematology.CoreDomains;

	/// <summary>
	/// Namespace and Name, together with each method name and each parameter name, form the
	/// contract that clients are generated against. Renaming any of them, spelling included, breaks
	/// existing clients.
	/// </summary>
	[ServiceContract(Namespace = "http://labcenter.example/", Name = "AnalyzerAppManagerDispatchService")]
	public interface IAnalyzerAppManagerDispatchService
	{
		[OperationContract]
		CellaVisionCommunicationSpecification GetCellaVisionCommunicationConfig(string clientid);

		[OperationContract]
		bool SetCellaVisionCommunicationConfig(string clientid, CellaVisionCommunicationSpecification spec);

		[OperationContract]
		string GetsDefaultAnalyzerProtocol(string clientid);

		[OperationContract]
		List<AnalyzerInfo> GetAnalyzers(string clientid);

		[OperationContract]
		bool SetAnalyzers(string clientid, List<AnalyzerInfo> list, bool isActivelyChanged);

		[OperationContract]
		List<int> GetServerOccupiedTCPPort(string clientid);

		[OperationContract]
		int GetCellaVisionCommucationDefaultPort(string clientid);

		[OperationContract]
		List<AnalyzerInfo> SearchAnalyzers(string clientid);

		[OperationContract]
		List<RackOrder> GetRackOrders(string clientid, string analyzerID);

		/// <summary>
		/// GetRackOrders reads orders by analyzerID, but this call writes them back by flowLineID,
		/// so a caller needs both ids for one round trip.
		/// </summary>
		[OperationContract]
		bool UpdateRackOrders(string clientid, string flowLineID, List<RackOrder> list);

		[OperationContract]
		List<TubeOrderData> GetTubeOrders(string clientid, string analyzerID);

		/// <summary>
		/// This single add returns a TubeOrderData, while the batch form AddTubeOrders returns only
		/// a bool.
		/// </summary>
		[OperationContract]
		TubeOrderData AddTubeOrder(string clientid, string analyzerID, TubeOrderData order);

		[OperationContract]
		bool AddTubeOrders(string clientid, string analyzerID, TubeOrderData[] orders);

		[OperationContract]
		TubeOrderData UpdateTubeOrder(string clientid, string analyzerID, TubeOrderData order);

		[OperationContract]
		TubeOrderData RedoTubeOrder(string clientid, string analyzerID, TubeOrderData order);

		[OperationContract]
		bool DeleteTubeOrder(string clientid, string analyzerID, List<string> ids);

		[OperationContract]
		string[] AutoCreateTubeOrdersSmpleIDs(string clientid, string startSampleId, int sampleCount);

		/// <summary>
		/// rackNo and tubeNo are nullable, so a client may send either one as absent. The contract
		/// sets no range for sampleCount.
		/// </summary>
		[OperationContract]
		TubePosition[] AutoCreateTubeOrdersTubePos(string clientid, int? rackNo, int? tubeNo, int sampleCount);

		[OperationContract]
		List<string> GetSupportRBModes(string clientid, string analyzerID);

		[OperationContract]
		List<string> GetSupportModes(string clientid, InstrumentType instrumentType);

		[OperationContract]
		List<string> GetCustomSampleTabAnalyzeModeCollection(string clientid, List<string> analyzerIds);

		/// <summary>
		/// Takes a version string and returns only a bool; the summary model itself comes from
		/// GetAnalyzerSummaryModel.
		/// </summary>
		[OperationContract]
		bool PollAnalyzerSummary(string clientid, string version);

		[OperationContract]
		AnalyzerSummaryModel GetAnalyzerSummaryModel(string clientid);

		[OperationContract]
		IList<string> PollUnknownIvds(string clientid);

		[OperationContract]
		bool DetectAndAuthorize(string clientid);

		[OperationContract]
		IList<InstrumentType> GetInstrumentTypesBySerialAlias(string clientid, InstrumentSerialAlias alias);

		[OperationContract]
		bool IsMulInstrumentQCChannel(string clientid, InstrumentType instrumentType);

		[OperationContract]
		int GetDataChannelDefautPort(string clientid);

		[OperationContract]
		bool IsSupportSuggestedSampleNo(string clientid, string analyzerID);

		[OperationContract]
		string GetFlowLineNameByAnalyzerID(string clientid, string analyzerID);

		[OperationContract]
		Dictionary<string, int> GetAnimalSpeciesByInstrumentType(string clientid, InstrumentType instrumentType);

        [OperationContract]
        ProtocolVersionDismatchRecord GetVersionDismatchInfo(string clientid);

    }
}
