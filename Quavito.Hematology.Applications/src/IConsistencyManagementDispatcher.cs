/*
 * Declares the WCF contract that exposes consistency management to remote clients. Each operation
 * takes a client id first and otherwise follows the matching IConsistencyManagementApp method. Two
 * exceptions: report parameters are fetched under the name GetAllReportParamsByInstruments, and no
 * operation returns the filter condition. Archive, repository delete, sample delete and export run
 * as Begin, IsCompleted, End sequences. The Is and End calls carry only the client id, so the job
 * they refer to is found from that id alone.
 */
namespace Quavito.Hematology.Applications
{
	using System;
	using System.Collections.Generic;
	using System.ServiceModel;
	using Quavito.Hematology.Applications;
	using Quavito.Hematology.CommonTypes;
	using Quavito.Hematology.CoreDomains;

	/// <summary>
	/// Namespace, Name, method names and parameter names together form the published contract;
	/// renaming any of them breaks generated clients.
	/// </summary>
	[ServiceContract(Namespace = "http://labcenter.example/", Name = "ConsistencyManagementDispatcher")]
	public interface IConsistencyManagementDispatcher
	{
		[OperationContract]
		List<ConsistencyGroupModel> QueryConsistencyGroupModelSet(string clientid);

		[OperationContract]
		List<ConsistencyGroupModel> CreateDefaultConsistencyGroupModelSet(string clientid);

		[OperationContract]
		bool UpdateConsistencyGroupModel(string clientid, ConsistencyGroupModel groupInfo);

		[OperationContract]
		bool DeleteConsistencyGroupModel(string clientid, ConsistencyGroupModel groupInfo);

		[OperationContract]
		List<string> GetAllReportParamsByInstruments(string clientid, InstrumentType[] instrumentTypes);

		[OperationContract]
		List<string> CopyCurGroupContentToTargetGroups(string clientid, ConsistencyGroupModel[] targetGroups, ConsistencyGroupModel curSelectedGroupModel);

		[OperationContract]
		ConsistencyIVDType GetConsistencyIVDsCommonType(string clientid, ConsistencyGroupIVDInfoDto[] ivdSet);

		[OperationContract]
		List<string> GetAllAnalyseModes(string clientid, InstrumentType[] instrumentTypes);

		[OperationContract]
		bool IsGroupExistsConsisData(string clientid, ConsistencyGroupModel groupModel);

		[OperationContract]
		List<IVDInfo> GetConsistencyAnalyzersIvdsSet(string clientid);

		/// <summary>
		/// Starts an archive. Poll IsAsyncArchiveCompleted and then call EndArchiveAsync with the
		/// same client id, since no other value links the three calls.
		/// </summary>
		[OperationContract]
		bool BeginArchiveAsync(string clientid, ConsistencyGroupLoaction groupLocation, DateTime endDateTime);

		[OperationContract]
		bool IsAsyncArchiveCompleted(string clientid);

		[OperationContract]
		bool EndArchiveAsync(string clientid);

		[OperationContract]
		bool BeginDeleteConsistencyRepositoryAsync(string clientid, ConsistencyGroupLoaction groupLocation);

		[OperationContract]
		bool IsAsyncDeleteConsistencyRepositoryCompleted(string clientid);

		[OperationContract]
		bool EndDeleteConsistencyRepository(string clientid);

		[OperationContract]
		bool SwitchConsistencyGroup(string clientid, ConsistencyFilterCondition condition);

		[OperationContract]
		bool UpdateConsistencyFilterConditon(string clientid, ConsistencyFilterCondition condition);

		[OperationContract]
		List<ConsistencySampleDto> GetConsistencySampleDtos(string clientid, DateTime start, DateTime end);

		/// <summary>
		/// Sample ids travel as a List of strings, with one group location given for the whole
		/// list. IsAsyncDeleteSample and EndAsyncDeleteSample follow with only the client id.
		/// </summary>
		[OperationContract]
		bool BeginAsyncDeleteSample(string clientid, ConsistencyGroupLoaction loaction, List<string> sampleIds);

		[OperationContract]
		bool IsAsyncDeleteSample(string clientid);

		[OperationContract]
		bool EndAsyncDeleteSample(string clientid);

		[OperationContract]
		ConsistencySampleDetailDto FindConsistencySampleDetail(string clientid, ConsistencyGroupLoaction loaction, string identifier);

		/// <summary>
		/// deletedTestIds and tests are sent in one call, so removals and updated test summaries
		/// for one sample arrive together.
		/// </summary>
		[OperationContract]
		bool UpdateConsistencySample(string clientid, ConsistencyGroupLoaction loaction, string identifier, List<string> deletedTestIds, List<ConsistencyTestSummary> tests);

		[OperationContract]
		bool BeginAsyncExport(string clientid, DateTime start, DateTime end);

		[OperationContract]
		bool IsAsyncExporCompleted(string clientid);

		[OperationContract]
		string EndAsyncExport(string clientid);

		[OperationContract]
		List<ConsistencySampleDto> QueryBatchConsistencySample(string clientid, List<string> ids);

		[OperationContract]
		ConsistencyModel RefreshCurrentConsistencyModel(string clientid);

		[OperationContract]
		List<ConsistencyGroupLoaction> GetConsistencyGroups(string clientid);

		[OperationContract]
		ConsistencyPollResult PollConsistencyCollectionData(string clientid);

		[OperationContract]
		List<string> ObtainConsistencyDirtySamples(string clientid);
	}
}
