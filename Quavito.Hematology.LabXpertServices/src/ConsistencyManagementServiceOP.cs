/*
 * Exposes the operations of a remote consistency-management service as plain synchronous methods.
 * Each public method passes four things to the shared connection of the ClientServiceOP it was
 * built with: a factory that makes a dispatcher client, a selector for one operation on that
 * client, that operation's arguments and a trailing value of the result type. It then returns
 * whatever Call yields. CreateClient is the factory used throughout, and it builds binding,
 * endpoint and behavior from configuration whenever it is invoked. Archiving, repository deletion,
 * sample deletion and export are each split into Begin, Is...Completed and End methods taking no
 * job identifier.
 */
namespace Quavito.Hematology.LabXpertServices
{
    using System;
    using System.ServiceModel;
    using Quavito.Hematology.ConfigService;
    using Quavito.Hematology.Applications;
    using Quavito.Hematology.CommonTypes;

    public class ConsistencyManagementServiceOP
    {
        /// <summary>
        /// Only state this class keeps, and every public method reaches the remote service through
        /// this object's ConnectionInternal.
        /// </summary>
        private ClientServiceOP clientService;

        public ConsistencyManagementServiceOP(ClientServiceOP srcClientService)
        {
            // Rejecting null here makes a missing client service fail at construction, rather than
            // on the first remote call.
            if (srcClientService == null)
            {
                throw new ArgumentNullException("srcClientService");
            }
            this.clientService = srcClientService;
        }

        #region public func

        public ConsistencyGroupModel[] QueryConsistencyGroupModelSet()
        {
            // Type arguments are written out because the trailing null has no type of its own to
            // infer them from.
            return this.clientService.ConnectionInternal.Call<ConsistencyManagementDispatcherClient, ConsistencyGroupModel[]>(() => CreateClient(), c => c.QueryConsistencyGroupModelSet, null);
        }

        public bool UpdateConsistencyGroupModel(ConsistencyGroupModel groupInfo)
        {
            // Here the compiler infers the type arguments from CreateClient's return type and the
            // bool value false, so none are spelled out.
            return this.clientService.ConnectionInternal.Call(() => CreateClient(), c => c.UpdateConsistencyGroupModel, groupInfo, false);
        }

        public bool DeleteConsistencyGroupModel(ConsistencyGroupModel groupInfo)
        {
            return this.clientService.ConnectionInternal.Call(() => CreateClient(), c => c.DeleteConsistencyGroupModel, groupInfo, false);
        }

        public string[] GetAllReportParamsByInstruments(InstrumentType[] instrumentTypes)
        {
            // The instrument types array is passed through to the remote operation as given.
            return this.clientService.ConnectionInternal.Call<ConsistencyManagementDispatcherClient, InstrumentType[], string[]>(() => CreateClient(), c => c.GetAllReportParamsByInstruments, instrumentTypes, null);
        }

        public ConsistencyGroupModel[] CreateDefaultConsistencyGroupModelSet()
        {
            return this.clientService.ConnectionInternal.Call<ConsistencyManagementDispatcherClient, ConsistencyGroupModel[]>(() => CreateClient(), c => c.CreateDefaultConsistencyGroupModelSet, null);
        }

        public string[] CopyCurGroupContentToTargetGroups(ConsistencyGroupModel[] targetGroups, ConsistencyGroupModel curSelectedGroupModel)
        {
            // Arguments go to Call in the remote operation's order: target groups first, then the
            // group whose content is copied, then the trailing null.
            return this.clientService.ConnectionInternal.Call<ConsistencyManagementDispatcherClient, ConsistencyGroupModel[], ConsistencyGroupModel, string[]>(() => CreateClient(), c => c.CopyCurGroupContentToTargetGroups, targetGroups, curSelectedGroupModel, null);
        }

        public ConsistencyIVDType GetConsistencyIVDsCommonType(ConsistencyGroupIVDInfoDto[] ivdSet)
        {
            // The trailing value is ConsistencyIVDType.None rather than null because the result
            // type is an enum.
            return this.clientService.ConnectionInternal.Call(() => CreateClient(), c => c.GetConsistencyIVDsCommonType, ivdSet, ConsistencyIVDType.None);
        }

        public string[] GetAllAnalyseModes(InstrumentType[] instrumentTypes)
        {
            return this.clientService.ConnectionInternal.Call<ConsistencyManagementDispatcherClient, InstrumentType[], string[]>(() => CreateClient(), c => c.GetAllAnalyseModes, instrumentTypes, null);
        }

        // 质控组中是否存在数据
        public bool IsGroupExistsConsisData(ConsistencyGroupModel groupModel)
        {
            // Same shape as UpdateConsistencyGroupModel: one argument, with false as the trailing
            // bool.
            return this.clientService.ConnectionInternal.Call(() => CreateClient(), c => c.IsGroupExistsConsisData, groupModel, false);
        }

        /// <summary>
        /// 取得曾保存过质控数据的仪器ivd信息
        /// </summary>
        public IVDInfo[] GetConsistencyAnalyzersIvdsSet()
        {
            // IVDInfo[] has to be named explicitly since the trailing value is null.
            return this.clientService.ConnectionInternal.Call<ConsistencyManagementDispatcherClient, IVDInfo[]>(() => CreateClient(), c => c.GetConsistencyAnalyzersIvdsSet, null);
        }

        /// <summary>
        /// 开始归档
        /// </summary>
        /// <param name="groupLocation"></param>
        /// <param name="endDateTime"></param>
        public bool BeginArchiveAsync(ConsistencyGroupLoaction groupLocation, DateTime endDateTime)
        {
            // Two arguments, the group location and the end date time, are forwarded ahead of the
            // trailing false.
            return this.clientService.ConnectionInternal.Call(() => CreateClient(), c => c.BeginArchiveAsync, groupLocation, endDateTime, false);
        }

        public bool IsAsyncArchiveCompleted()
        {
            // No argument names the archive being polled, so this call and EndArchiveAsync relate
            // to BeginArchiveAsync only through call order.
            return this.clientService.ConnectionInternal.Call(() => CreateClient(), c => c.IsAsyncArchiveCompleted, false);
        }

        public bool EndArchiveAsync()
        {
            // Completes the archive sequence that BeginArchiveAsync starts and
            // IsAsyncArchiveCompleted polls.
            return this.clientService.ConnectionInternal.Call(() => CreateClient(), c => c.EndArchiveAsync, false);
        }

        /// <summary>
        /// 开始异步删除仪器的归档库
        /// </summary>
        /// <param name="groupLocation"></param>
        public bool BeginDeleteConsistencyRepositoryAsync(ConsistencyGroupLoaction groupLocation)
        {
            // First of the Begin, IsAsync...Completed and End trio for repository deletion, which
            // takes only the group location.
            return this.clientService.ConnectionInternal.Call(() => CreateClient(), c => c.BeginDeleteConsistencyRepositoryAsync, groupLocation, false);
        }

        public bool IsAsyncDeleteConsistencyRepositoryCompleted()
        {
            // Carries no location, so it cannot tell which deletion it is asked about.
            return this.clientService.ConnectionInternal.Call(() => CreateClient(), c => c.IsAsyncDeleteConsistencyRepositoryCompleted, false);
        }

        public bool EndDeleteConsistencyRepository()
        {
            return this.clientService.ConnectionInternal.Call(() => CreateClient(), c => c.EndDeleteConsistencyRepository, false);
        }

        public bool SwitchConsistencyGroup(ConsistencyFilterCondition condition)
        {
            // Both this method and UpdateConsistencyFilterConditon send a
            // ConsistencyFilterCondition and receive a bool.
            return this.clientService.ConnectionInternal.Call(() => CreateClient(), c => c.SwitchConsistencyGroup, condition, false);
        }

        public bool UpdateConsistencyFilterConditon(ConsistencyFilterCondition condition)
        {
            return this.clientService.ConnectionInternal.Call(() => CreateClient(), c => c.UpdateConsistencyFilterConditon, condition, false);
        }

        public ConsistencySampleDto[] GetConsistencySampleDtos(DateTime start, DateTime end)
        {
            // The start and end dates are sent in that order, and the four type arguments list the
            // client, both DateTime parameters and the result.
            return this.clientService.ConnectionInternal.Call<ConsistencyManagementDispatcherClient, DateTime, DateTime, ConsistencySampleDto[]>(() => CreateClient(), c => c.GetConsistencySampleDtos, start, end, null);
        }

        public bool BeginAsyncDeleteSample(ConsistencyGroupLoaction loaction, string[] sampleIds)
        {
            // Sample deletion is scoped by group location plus the sample ids, and the trio
            // continues with IsAsyncDeleteSample and EndAsyncDeleteSample.
            return this.clientService.ConnectionInternal.Call(() => CreateClient(), c => c.BeginAsyncDeleteSample, loaction, sampleIds, false);
        }

        public bool IsAsyncDeleteSample()
        {
            return this.clientService.ConnectionInternal.Call(() => CreateClient(), c => c.IsAsyncDeleteSample, false);
        }

        public bool EndAsyncDeleteSample()
        {
            return this.clientService.ConnectionInternal.Call(() => CreateClient(), c => c.EndAsyncDeleteSample, false);
        }

        public ConsistencySampleDetailDto FindConsistencySampleDetail(ConsistencyGroupLoaction loaction, string identifier)
        {
            // The sample is addressed by group location and identifier, and its detail result type
            // is spelled out because the trailing value is null.
            return this.clientService.ConnectionInternal.Call<ConsistencyManagementDispatcherClient, ConsistencyGroupLoaction, string, ConsistencySampleDetailDto>(() => CreateClient(), c => c.FindConsistencySampleDetail, loaction, identifier, null);
        }

        public bool UpdateConsistencySample(ConsistencyGroupLoaction loaction, string identifier, string[] deletedTestIds, ConsistencyTestSummary[] tests)
        {
            // Four arguments go through in one call: location, identifier, the ids of tests
            // removed and the tests to store.
            return this.clientService.ConnectionInternal.Call(() => CreateClient(), c => c.UpdateConsistencySample, loaction, identifier, deletedTestIds, tests, false);
        }

        public bool BeginAsyncExport(DateTime start, DateTime end)
        {
            // The export is bounded by a start and end date, like GetConsistencySampleDtos.
            return this.clientService.ConnectionInternal.Call(() => CreateClient(), c => c.BeginAsyncExport, start, end, false);
        }

        public bool IsAsyncExporCompleted()
        {
            return this.clientService.ConnectionInternal.Call(() => CreateClient(), c => c.IsAsyncExporCompleted, false);
        }

        public string EndAsyncExport()
        {
            // The result is a string, and its trailing value is string.Empty rather than null.
            return this.clientService.ConnectionInternal.Call(() => CreateClient(), c => c.EndAsyncExport, string.Empty);
        }

        public ConsistencySampleDto[] QueryBatchConsistencySample(string[] ids)
        {
            // A batch lookup by an array of sample ids.
            return this.clientService.ConnectionInternal.Call<ConsistencyManagementDispatcherClient, string[], ConsistencySampleDto[]>(() => CreateClient(), c => c.QueryBatchConsistencySample, ids, null);
        }

        public ConsistencyModel RefreshCurrentConsistencyModel()
        {
            return this.clientService.ConnectionInternal.Call<ConsistencyManagementDispatcherClient, ConsistencyModel>(() => CreateClient(), c => c.RefreshCurrentConsistencyModel, null);
        }

        public ConsistencyGroupLoaction[] GetConsistencyGroups()
        {
            // Returns group locations, the same type the archive, delete and sample methods take
            // as input.
            return this.clientService.ConnectionInternal.Call<ConsistencyManagementDispatcherClient, ConsistencyGroupLoaction[]>(() => CreateClient(), c => c.GetConsistencyGroups, null);
        }

        public ConsistencyPollResult PollConsistencyCollectionData()
        {
            // Builds a new result object each time the method runs, with State set to False, as
            // the trailing value.
            return this.clientService.ConnectionInternal.Call(() => CreateClient(), c => c.PollConsistencyCollectionData, new ConsistencyPollResult() { State = CommonTypes.ConsistencyFreshState.False });
        }

        public string[] ObtainConsistencyDirtySamples()
        {
            // Takes no argument, and its string[] result type is named explicitly because of the
            // trailing null.
            return this.clientService.ConnectionInternal.Call<ConsistencyManagementDispatcherClient, string[]>(() => CreateClient(), c => c.ObtainConsistencyDirtySamples, null);
        }

        #endregion//public func

        #region private func

        /// <summary>
        /// Static, so it touches no instance state and can serve as the factory in every call
        /// above.
        /// </summary>
        private static ConsistencyManagementDispatcherClient CreateClient()
        {
            BasicHttpBindingExt httpBindingEx = new BasicHttpBindingExt();
            // 104857600 bytes is 100 × 1024 × 1024, so received messages may be up to 100 MiB,
            // which matters for large result arrays.
            httpBindingEx.MaxReceivedMessageSize = 104857600L;
            // Reads ServiceClientConfig and hands it to CreateEndPoint with an address template
            // whose {0} and {1} placeholders are left open. It wraps the binding and endpoint in a
            // dispatcher client, adds DataContractSerializerServiceOptBehavior, and casts the
            // object AddBehavior returns back to the dispatcher client type.
            return (ConsistencyManagementDispatcherClient)ClientBaseExt.AddBehavior(new ConsistencyManagementDispatcherClient(httpBindingEx, ServiceModelHelper.CreateEndPoint(ConfigProvider.ReadConfig<ServiceClientConfig>(), "http://{0}:{1}/LabxpertServices/ConsistencyManagementDispatcherService")), DataContractSerializerServiceOptBehavior.Instance);
        }

        #endregion//private func
    }
}
