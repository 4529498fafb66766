/*
 * Lists the in-process operations for consistency groups: group definitions, filter conditions,
 * samples and their tests, and long-running archive, delete and export jobs. Each job follows a
 * Begin, IsCompleted, End triple with no handle passed between the calls. The job state therefore
 * lives in the implementer, and a caller can track only one job of each kind through these
 * methods. IConsistencyManagementDispatcher mirrors most of these methods with a client id added.
 */
namespace Quavito.Hematology.Applications
{
	using System;
	using System.Collections.Generic;
	using Quavito.Hematology.Applications;
	using Quavito.Hematology.CommonTypes;
	using Quavito.Hematology.CoreDomains;

	public interface IConsistencyManagementApp
	{
		List<ConsistencyGroupModel> QueryConsistencyGroupModelSet();

		List<ConsistencyGroupModel> CreateDefaultConsistencyGroupModelSet();

		bool UpdateConsistencyGroupModel(ConsistencyGroupModel groupmodel);

		bool DeleteConsistencyGroupModel(ConsistencyGroupModel groupmodel);

		List<string> GetAllReportParams(InstrumentType[] instrumentTypes);

		List<string> CopyCurGroupContentToTargetGroups(ConsistencyGroupModel[] targetGroups, ConsistencyGroupModel curSelectedGroupModel);

		ConsistencyIVDType GetConsistencyIVDsCommonType(ConsistencyGroupIVDInfoDto[] ivdSet);

		List<string> GetAllAnalyseModes(InstrumentType[] instrumentTypes);

		bool IsGroupExistsConsisData(ConsistencyGroupModel groupModel);

		List<IVDInfo> GetConsistencyAnalyzersIvdsSet();
     
		/// <summary>
		/// The Begin call returns only a bool; the job's outcome is read later from
		/// EndArchiveAsync.
		/// </summary>
		bool BeginArchiveAsync(ConsistencyGroupLoaction groupLocation, DateTime endDateTime);

		bool IsAsyncArchiveCompleted();

		bool EndArchiveAsync();

		bool BeginDeleteConsistencyRepositoryAsync(ConsistencyGroupLoaction groupLocation);

		bool IsAsyncDeleteConsistencyRepositoryCompleted();

		bool EndDeleteConsistencyRepository();

		/// <summary>
		/// Has no counterpart in IConsistencyManagementDispatcher, so remote clients cannot read
		/// the filter condition through that contract.
		/// </summary>
		ConsistencyFilterCondition GetConsistencyFilterConditon();
		
		bool SwitchConsistencyGroup(ConsistencyFilterCondition condition);

		bool UpdateConsistencyFilterConditon(ConsistencyFilterCondition condition);

		List<ConsistencySampleDto> GetConsistencySampleDtos(DateTime start, DateTime end);

		bool BeginAsyncDeleteSample(ConsistencyGroupLoaction loaction, List<string> sampleIds);

		bool IsAsyncDeleteSample();

		bool EndAsyncDeleteSample();

		ConsistencySampleDetailDto FindConsistencySampleDetail(ConsistencyGroupLoaction loaction, string identifier);

		bool UpdateConsistencySample(ConsistencyGroupLoaction loaction, string identifier, List<string> deletedTestIds, List<ConsistencyTestSummary> tests);

		bool BeginAsyncExport(DateTime start, DateTime end);

		bool IsAsyncExporCompleted();

		/// <summary>
		/// Unlike the other End calls, this returns a string rather than a bool.
		/// </summary>
		string EndAsyncExport();
		
		List<ConsistencySampleDto> QueryBatchConsistencySample(List<string> ids);

		ConsistencyModel RefreshCurrentConsistencyModel();

		List<ConsistencyGroupLoaction> GetConsistencyGroups();

		ConsistencyPollResult PollConsistencyCollectionData();

		List<string> ObtainConsistencyDirtySamples();
	}
}
