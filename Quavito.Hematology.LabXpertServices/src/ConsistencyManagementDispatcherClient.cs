/*
 * Forwards consistency management operations to the ConsistencyManagementDispatcher contract
 * through the channel that ClientBase keeps, adding no logic of its own, and every operation takes
 * the client id first. Four long tasks (archive, repository delete, sample delete and export) are
 * each split by name into a begin call, a completion poll and an end call. The poll and end calls
 * carry only the client id, so the client id is the only thing that tells the service which task
 * is meant. The proxy enforces no order between these calls, and each one is sent as it is made.
 */
namespace Quavito.Hematology.LabXpertServices
{
    using Quavito.Hematology.Applications;
    using Quavito.Hematology.CommonTypes;

    public class ConsistencyManagementDispatcherClient : System.ServiceModel.ClientBase<ConsistencyManagementDispatcher>, ConsistencyManagementDispatcher
    {
        /// <summary>
        /// The binding and address go straight to ClientBase; no channel is opened here, because
        /// ClientBase builds it when base.Channel is first used.
        /// </summary>
        public ConsistencyManagementDispatcherClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
        {
        }

        /// <summary>
        /// Returns the service's array unchanged; CreateDefaultConsistencyGroupModelSet returns the
        /// same type, so either result can feed the same caller.
        /// </summary>
        public ConsistencyGroupModel[] QueryConsistencyGroupModelSet(string clientid)
        {
            return base.Channel.QueryConsistencyGroupModelSet(clientid);
        }

        public ConsistencyGroupModel[] CreateDefaultConsistencyGroupModelSet(string clientid)
        {
            return base.Channel.CreateDefaultConsistencyGroupModelSet(clientid);
        }

        public bool UpdateConsistencyGroupModel(string clientid, ConsistencyGroupModel groupInfo)
        {
            return base.Channel.UpdateConsistencyGroupModel(clientid, groupInfo);
        }

        public bool DeleteConsistencyGroupModel(string clientid, ConsistencyGroupModel groupInfo)
        {
            return base.Channel.DeleteConsistencyGroupModel(clientid, groupInfo);
        }

        public string[] GetAllReportParamsByInstruments(string clientid, InstrumentType[] instrumentTypes)
        {
            return base.Channel.GetAllReportParamsByInstruments(clientid, instrumentTypes);
        }

        /// <summary>
        /// targetGroups comes before curSelectedGroupModel, matching the contract's parameter
        /// order; both are ConsistencyGroupModel based, so keep the order when editing calls.
        /// </summary>
        public string[] CopyCurGroupContentToTargetGroups(string clientid, ConsistencyGroupModel[] targetGroups, ConsistencyGroupModel curSelectedGroupModel)
        {
            return base.Channel.CopyCurGroupContentToTargetGroups(clientid, targetGroups, curSelectedGroupModel);
        }

        public ConsistencyIVDType GetConsistencyIVDsCommonType(string clientid, ConsistencyGroupIVDInfoDto[] ivdSet)
        {
            return base.Channel.GetConsistencyIVDsCommonType(clientid, ivdSet);
        }

        public string[] GetAllAnalyseModes(string clientid, InstrumentType[] instrumentTypes)
        {
            return base.Channel.GetAllAnalyseModes(clientid, instrumentTypes);
        }

        public bool IsGroupExistsConsisData(string clientid, ConsistencyGroupModel groupModel)
        {
            return base.Channel.IsGroupExistsConsisData(clientid, groupModel);
        }

        public IVDInfo[] GetConsistencyAnalyzersIvdsSet(string clientid)
        {
            return base.Channel.GetConsistencyAnalyzersIvdsSet(clientid);
        }

        /// <summary>
        /// Starts the archive for the given group location up to endDateTime. The bool answers only
        /// this start request. The later steps, IsAsyncArchiveCompleted and EndArchiveAsync, pass
        /// nothing but the client id.
        /// </summary>
        public bool BeginArchiveAsync(string clientid, ConsistencyGroupLoaction groupLocation, System.DateTime endDateTime)
        {
            return base.Channel.BeginArchiveAsync(clientid, groupLocation, endDateTime);
        }

        public bool IsAsyncArchiveCompleted(string clientid)
        {
            return base.Channel.IsAsyncArchiveCompleted(clientid);
        }

        public bool EndArchiveAsync(string clientid)
        {
            return base.Channel.EndArchiveAsync(clientid);
        }

        /// <summary>
        /// Repository delete follows the same begin, poll and end naming, but its end call is
        /// EndDeleteConsistencyRepository, without the Async suffix.
        /// </summary>
        public bool BeginDeleteConsistencyRepositoryAsync(string clientid, ConsistencyGroupLoaction groupLocation)
        {
            return base.Channel.BeginDeleteConsistencyRepositoryAsync(clientid, groupLocation);
        }

        public bool IsAsyncDeleteConsistencyRepositoryCompleted(string clientid)
        {
            return base.Channel.IsAsyncDeleteConsistencyRepositoryCompleted(clientid);
        }

        public bool EndDeleteConsistencyRepository(string clientid)
        {
            return base.Channel.EndDeleteConsistencyRepository(clientid);
        }

        public bool SwitchConsistencyGroup(string clientid, ConsistencyFilterCondition condition)
        {
            return base.Channel.SwitchConsistencyGroup(clientid, condition);
        }

        public bool UpdateConsistencyFilterConditon(string clientid, ConsistencyFilterCondition condition)
        {
            return base.Channel.UpdateConsistencyFilterConditon(clientid, condition);
        }

        public ConsistencySampleDto[] GetConsistencySampleDtos(string clientid, System.DateTime start, System.DateTime end)
        {
            return base.Channel.GetConsistencySampleDtos(clientid, start, end);
        }

        /// <summary>
        /// Sample delete sends the group location and the sample ids only at begin;
        /// IsAsyncDeleteSample and EndAsyncDeleteSample send just the client id.
        /// </summary>
        public bool BeginAsyncDeleteSample(string clientid, ConsistencyGroupLoaction loaction, string[] sampleIds)
        {
            return base.Channel.BeginAsyncDeleteSample(clientid, loaction, sampleIds);
        }

        public bool IsAsyncDeleteSample(string clientid)
        {
            return base.Channel.IsAsyncDeleteSample(clientid);
        }

        public bool EndAsyncDeleteSample(string clientid)
        {
            return base.Channel.EndAsyncDeleteSample(clientid);
        }

        /// <summary>
        /// loaction and identifier select the sample here and again in UpdateConsistencySample,
        /// which also carries deletedTestIds and the tests array.
        /// </summary>
        public ConsistencySampleDetailDto FindConsistencySampleDetail(string clientid, ConsistencyGroupLoaction loaction, string identifier)
        {
            return base.Channel.FindConsistencySampleDetail(clientid, loaction, identifier);
        }

        public bool UpdateConsistencySample(string clientid, ConsistencyGroupLoaction loaction, string identifier, string[] deletedTestIds, ConsistencyTestSummary[] tests)
        {
            return base.Channel.UpdateConsistencySample(clientid, loaction, identifier, deletedTestIds, tests);
        }

        public bool BeginAsyncExport(string clientid, System.DateTime start, System.DateTime end)
        {
            return base.Channel.BeginAsyncExport(clientid, start, end);
        }

        public bool IsAsyncExporCompleted(string clientid)
        {
            return base.Channel.IsAsyncExporCompleted(clientid);
        }

        /// <summary>
        /// Unlike the bool-returning end calls of the other three task sequences, the export end
        /// call returns a string from the service.
        /// </summary>
        public string EndAsyncExport(string clientid)
        {
            return base.Channel.EndAsyncExport(clientid);
        }

        public ConsistencySampleDto[] QueryBatchConsistencySample(string clientid, string[] ids)
        {
            return base.Channel.QueryBatchConsistencySample(clientid, ids);
        }

        public ConsistencyModel RefreshCurrentConsistencyModel(string clientid)
        {
            return base.Channel.RefreshCurrentConsistencyModel(clientid);
        }

        public ConsistencyGroupLoaction[] GetConsistencyGroups(string clientid)
        {
            return base.Channel.GetConsistencyGroups(clientid);
        }

        /// <summary>
        /// A single call returns a ConsistencyPollResult object, not the bool that the task polls
        /// return.
        /// </summary>
        public ConsistencyPollResult PollConsistencyCollectionData(string clientid)
        {
            return base.Channel.PollConsistencyCollectionData(clientid);
        }

        public string[] ObtainConsistencyDirtySamples(string clientid)
        {
            return base.Channel.ObtainConsistencyDirtySamples(clientid);
        }
    }
}
