/*
 * Exposes consistency-management operations as a WCF service and routes each one to the
 * IConsistencyManagementApp that belongs to the caller's client id. Every method except
 * PollConsistencyCollectionData is a one-line wrapper over ClientServiceProvider.Instance.Call.
 * Each wrapper passes the client id, a lambda that invokes the matching app operation with the
 * caller's arguments, and a fallback value of the result type. A new dispatcher serves each call
 * and keeps no fields, so state between calls is held by the client's app and reached again
 * through the client id. Examples are a started archive, deletion or export.
 */
using Quavito.Hematology.CommonTypes;
using System;
using System.Collections.Generic;
using System.ServiceModel;

using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.Logger;

namespace Quavito.Hematology.Applications
{
    [ServiceBehavior(Name = "ConsistencyManagementDispatcher",
                  Namespace = "http://service.example/",
                  ConcurrencyMode = ConcurrencyMode.Multiple,
                  InstanceContextMode = InstanceContextMode.PerCall)]
    public class ConsistencyManagementDispatcher : IConsistencyManagementDispatcher
    {

        /// <summary>
        /// The fallback is null, not an empty list, so a caller that iterates the result without a
        /// null check fails whenever Call yields the fallback.
        /// </summary>
        public List<ConsistencyGroupModel> QueryConsistencyGroupModelSet(string clientid)
        {
            return ClientServiceProvider.Instance.Call<IConsistencyManagementApp, List<ConsistencyGroupModel>>(
                clientid,
                s => s.QueryConsistencyGroupModelSet(),
                null
                );
        }

        /// <summary>
        /// Takes no arguments besides the client id, so what the default set contains is decided
        /// entirely by the client's app; the list comes back unchanged.
        /// </summary>
        public List<ConsistencyGroupModel> CreateDefaultConsistencyGroupModelSet(string clientid)
        {
            return ClientServiceProvider.Instance.Call<IConsistencyManagementApp, List<ConsistencyGroupModel>>(
                clientid,
                s => s.CreateDefaultConsistencyGroupModelSet(),
                null
                );
        }

        /// <summary>
        /// Update and Delete both send the whole group model rather than an id, so the app receives
        /// every field as the caller filled it; false is the fallback for both.
        /// </summary>
        public bool UpdateConsistencyGroupModel(string clientid,ConsistencyGroupModel groupInfo)
        {
            return ClientServiceProvider.Instance.Call<IConsistencyManagementApp, bool>(
                clientid,
                s => s.UpdateConsistencyGroupModel(groupInfo),
                false
                );
        }

        public bool DeleteConsistencyGroupModel(string clientid,ConsistencyGroupModel groupInfo)
        {
            return ClientServiceProvider.Instance.Call<IConsistencyManagementApp, bool>(
                clientid,
                s => s.DeleteConsistencyGroupModel(groupInfo),
                false
                );
        }

        /// <summary>
        /// The call goes to the app's GetAllReportParams, and the instrument type array is passed
        /// through unchanged, whatever it holds.
        /// </summary>
        public List<string> GetAllReportParamsByInstruments(string clientid,InstrumentType[] instrumentTypes)
        {
            return ClientServiceProvider.Instance.Call<IConsistencyManagementApp, List<string>>(
                clientid,
                s => s.GetAllReportParams(instrumentTypes),
                null
                );
        }

        /// <summary>
        /// The source group and the target groups go to the app in the same order as they arrive,
        /// and the returned string list is passed back as is.
        /// </summary>
        public List<string> CopyCurGroupContentToTargetGroups(string clientid,ConsistencyGroupModel[] targetGroups, ConsistencyGroupModel curSelectedGroupModel)
        {
            return ClientServiceProvider.Instance.Call<IConsistencyManagementApp, List<string>>(
                clientid,
                s => s.CopyCurGroupContentToTargetGroups(targetGroups,curSelectedGroupModel),
                null
                );
        }

        /// <summary>
        /// Unlike the list wrappers, the fallback is the enum member ConsistencyIVDType.None, so a
        /// fallback result looks the same as an app that really answers None.
        /// </summary>
        public ConsistencyIVDType GetConsistencyIVDsCommonType(string clientid,ConsistencyGroupIVDInfoDto[] ivdSet)
        {
            return ClientServiceProvider.Instance.Call<IConsistencyManagementApp, ConsistencyIVDType>(
                clientid,
                s => s.GetConsistencyIVDsCommonType(ivdSet),
                ConsistencyIVDType.None
                );
        }

        /// <summary>
        /// Same shape as GetAllReportParamsByInstruments: instrument types in, string list out,
        /// null as fallback.
        /// </summary>
        public List<string> GetAllAnalyseModes(string clientid,InstrumentType[] instrumentTypes)
        {
            return ClientServiceProvider.Instance.Call<IConsistencyManagementApp, List<string>>(
                clientid,
                s => s.GetAllAnalyseModes(instrumentTypes),
                null
                );
        }

        /// <summary>
        /// 判断项目长期数据集是否存在
        /// </summary>
        /// <param name="groupModel"></param>
        /// <returns></returns>
        public bool IsGroupExistsConsisData(string clientid,ConsistencyGroupModel groupModel)
        {
            // clientid only picks which client's app answers. A false result covers both a genuine
            // false from the app and the fallback case.
            return ClientServiceProvider.Instance.Call<IConsistencyManagementApp, bool>(
                clientid,
                s => s.IsGroupExistsConsisData(groupModel),
                false
                );
        }

        /// <summary>
        /// With no input beyond the client id, which IVD records come back depends wholly on the
        /// state held by that client's app.
        /// </summary>
        public List<IVDInfo> GetConsistencyAnalyzersIvdsSet(string clientid)
        {
            return ClientServiceProvider.Instance.Call<IConsistencyManagementApp, List<IVDInfo>>(
                clientid,
                s => s.GetConsistencyAnalyzersIvdsSet(),
                null
                );
        }

        /// <summary>
        /// The begin, poll and end archive calls carry only the client id after this one, so they
        /// must use the same client id that started the archive. The group location and endDateTime
        /// are sent only here.
        /// </summary>
        public bool BeginArchiveAsync(string clientid,ConsistencyGroupLoaction groupLocation, DateTime endDateTime)
        {
            return ClientServiceProvider.Instance.Call<IConsistencyManagementApp, bool>(
                clientid,
                s => s.BeginArchiveAsync(groupLocation, endDateTime),
                false
                );
        }

        /// <summary>
        /// False is the fallback, so a failed call reads the same as an archive that has not
        /// completed.
        /// </summary>
        public bool IsAsyncArchiveCompleted(string clientid)
        {
            return ClientServiceProvider.Instance.Call<IConsistencyManagementApp, bool>(
                clientid,
                s => s.IsAsyncArchiveCompleted(),
                false
                );
        }

        public bool EndArchiveAsync(string clientid)
        {
            return ClientServiceProvider.Instance.Call<IConsistencyManagementApp, bool>(
                clientid,
                s => s.EndArchiveAsync(),
                false
                );
        }

        /// <summary>
        /// Follows the same three-step pattern as the archive: the location is given once at the
        /// start, and the follow-up calls rely on the client id alone.
        /// </summary>
        public bool BeginDeleteConsistencyRepositoryAsync(string clientid,ConsistencyGroupLoaction groupLocation)
        {
            return ClientServiceProvider.Instance.Call<IConsistencyManagementApp, bool>(
                clientid,
                s => s.BeginDeleteConsistencyRepositoryAsync(groupLocation),
                false
                );
        }

        public bool IsAsyncDeleteConsistencyRepositoryCompleted(string clientid)
        {
            return ClientServiceProvider.Instance.Call<IConsistencyManagementApp, bool>(
                clientid,
                s => s.IsAsyncDeleteConsistencyRepositoryCompleted(),
                false
                );
        }

        public bool EndDeleteConsistencyRepository(string clientid)
        {
            return ClientServiceProvider.Instance.Call<IConsistencyManagementApp, bool>(
                clientid,
                s => s.EndDeleteConsistencyRepository(),
                false
                );
        }

        /// <summary>
        /// Switch and UpdateConsistencyFilterConditon both send a full ConsistencyFilterCondition.
        /// Nothing is compared or checked here, and each returns the app's bool or false.
        /// </summary>
        public bool SwitchConsistencyGroup(string clientid,ConsistencyFilterCondition condition)
        {
            return ClientServiceProvider.Instance.Call<IConsistencyManagementApp, bool>(
                clientid,
                s => s.SwitchConsistencyGroup(condition),
                false
                );
        }

        public bool UpdateConsistencyFilterConditon(string clientid,ConsistencyFilterCondition condition)
        {
            return ClientServiceProvider.Instance.Call<IConsistencyManagementApp, bool>(
                clientid,
                s => s.UpdateConsistencyFilterConditon(condition),
                false
                );
        }

        /// <summary>
        /// start and end pass through unchanged; no check that start precedes end is made here.
        /// </summary>
        public List<ConsistencySampleDto> GetConsistencySampleDtos(string clientid,DateTime start, DateTime end)
        {
            return ClientServiceProvider.Instance.Call<IConsistencyManagementApp, List<ConsistencySampleDto>>(
                clientid,
                s => s.GetConsistencySampleDtos(start, end),
                null
                );
        }

        /// <summary>
        /// Sample deletion is another begin, poll and end sequence. The sample id list travels only
        /// with this begin call.
        /// </summary>
        public bool BeginAsyncDeleteSample(string clientid,ConsistencyGroupLoaction loaction, List<string> sampleIds)
        {
            return ClientServiceProvider.Instance.Call<IConsistencyManagementApp, bool>(
                clientid,
                s => s.BeginAsyncDeleteSample(loaction, sampleIds),
                false
                );
        }

        public bool IsAsyncDeleteSample(string clientid)
        {
            return ClientServiceProvider.Instance.Call<IConsistencyManagementApp, bool>(
                clientid,
                s => s.IsAsyncDeleteSample(),
                false
                );
        }

        public bool EndAsyncDeleteSample(string clientid)
        {
            return ClientServiceProvider.Instance.Call<IConsistencyManagementApp, bool>(
                clientid,
                s => s.EndAsyncDeleteSample(),
                false
                );
        }

        /// <summary>
        /// null is the fallback, so callers must handle a null detail.
        /// </summary>
        public ConsistencySampleDetailDto FindConsistencySampleDetail(string clientid,ConsistencyGroupLoaction loaction, string identifier)
        {
            return ClientServiceProvider.Instance.Call<IConsistencyManagementApp, ConsistencySampleDetailDto>(
                clientid,
                s => s.FindConsistencySampleDetail(loaction, identifier),
                null
                );
        }

        /// <summary>
        /// Removed test ids and new test summaries travel together in one call. How and in what
        /// order they are applied is up to the app.
        /// </summary>
        public bool UpdateConsistencySample(string clientid,ConsistencyGroupLoaction loaction, string identifier, List<string> deletedTestIds, List<ConsistencyTestSummary> tests)
        {
            return ClientServiceProvider.Instance.Call<IConsistencyManagementApp, bool>(
                clientid,
                s => s.UpdateConsistencySample(loaction, identifier, deletedTestIds, tests),
                false
                );
        }

        /// <summary>
        /// Export follows the same begin, poll and end pattern, but its end step returns a string
        /// instead of a bool.
        /// </summary>
        public bool BeginAsyncExport(string clientid,DateTime start, DateTime end)
        {
            return ClientServiceProvider.Instance.Call<IConsistencyManagementApp, bool>(
                clientid,
                s => s.BeginAsyncExport(start, end),
                false
                );
        }

        public bool IsAsyncExporCompleted(string clientid)
        {
            return ClientServiceProvider.Instance.Call<IConsistencyManagementApp, bool>(
                clientid,
                s => s.IsAsyncExporCompleted(),
                false
                );
        }

        /// <summary>
        /// The fallback is string.Empty rather than null, so callers that want to detect it should
        /// test for an empty string.
        /// </summary>
        public string EndAsyncExport(string clientid)
        {
            return ClientServiceProvider.Instance.Call<IConsistencyManagementApp, string>(
                clientid,
                s => s.EndAsyncExport(),
                string.Empty
                );
        }

        /// <summary>
        /// Batch lookup keyed by sample ids instead of the time range that GetConsistencySampleDtos
        /// uses.
        /// </summary>
        public List<ConsistencySampleDto> QueryBatchConsistencySample(string clientid, List<string> ids)
        {
            return ClientServiceProvider.Instance.Call<IConsistencyManagementApp, List<ConsistencySampleDto>>(
                clientid,
                s => s.QueryBatchConsistencySample(ids),
                null
                );
        }

        /// <summary>
        /// Hands back the app's current filter condition and sample collection together in one
        /// message.
        /// </summary>
        public ConsistencyModel RefreshCurrentConsistencyModel(string clientid)
        {
            return ClientServiceProvider.Instance.Call<IConsistencyManagementApp, ConsistencyModel>(
                clientid,
                s => s.RefreshCurrentConsistencyModel(),
                null
                );
        }

        /// <summary>
        /// Returns values of the same location type that BeginArchiveAsync,
        /// FindConsistencySampleDetail and the other location-taking methods accept.
        /// </summary>
        public List<ConsistencyGroupLoaction> GetConsistencyGroups(string clientid)
        {
            return ClientServiceProvider.Instance.Call<IConsistencyManagementApp, List<ConsistencyGroupLoaction>>(
                clientid,
                s => s.GetConsistencyGroups(),
                null
                );
        }

        /// <summary>
        /// Resolves the app directly instead of through Call. GetServiceAndRefreshCallTimer also
        /// refreshes that client's call timer on each poll.
        /// </summary>
        public ConsistencyPollResult PollConsistencyCollectionData(string clientid)
        {
            // Both locals start in their failure state, so the finally block logs if the lookup
            // throws before isSuccess is set.
            IConsistencyManagementApp serviceApp = null;
            bool isSuccess = false;
            try
            {
                serviceApp = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<IConsistencyManagementApp>(clientid);
                if (serviceApp == null)
                {
                    // With no app for this client, the reply carries State False and leaves
                    // AddSamples at its default of null.
                    return new ConsistencyPollResult { State = ConsistencyFreshState.False };
                }
                // Set before the app is polled, so an exception from PollConsistencyCollectionData
                // itself is not logged here. Only a null or throwing lookup is logged, and with no
                // catch any exception still propagates.
                isSuccess = true;
                return serviceApp.PollConsistencyCollectionData();
            }
            finally
            {
                if (!isSuccess)
                {
                    TraceLogger.RecordInfo("ConsistencyManagementDispatcher.PollConsistencyCollectionData:fail, clientid is {0}, isSuccess is {1}.", clientid, isSuccess);
                }
            }
        }

        /// <summary>
        /// Returns the app's dirty sample identifiers, with null as the fallback.
        /// </summary>
        public List<string> ObtainConsistencyDirtySamples(string clientid)
        {
            return ClientServiceProvider.Instance.Call<IConsistencyManagementApp, List<string>>(
                clientid,
                s => s.ObtainConsistencyDirtySamples(),
                null
                );
        }
    }
}
