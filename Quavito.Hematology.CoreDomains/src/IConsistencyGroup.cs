/*
 * Declares a consistency group aggregate identified by a string. It holds five lists: IVD infos,
 * sample infos, rack orders, in-control parameter ranges and related samples. It also carries a
 * creation time, a version string and a plain object for use with lock. The four bulk Update
 * methods replace configuration lists and report success as bool. The related-sample methods add,
 * update or remove samples and their test summaries, keyed by sample identifier string.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    public interface IConsistencyGroup : IEntityObjectRoot<string>
    {
        /// <summary>
        /// SyncObj is typed object, which is the form a C# lock statement accepts, so it can guard
        /// access to the list properties below.
        /// </summary>
        object SyncObj { get; }

        DateTime CreateTime { get; }

        string GroupName { get; set; }

        TargetValueType TargetValueType { get; set; }

        List<ConsistencyGroupIVDInfo> GroupIvdInfos { get; }

        List<ConsistencyGroupSampleInfo> GroupSampleInfos { get; }

        List<ConsistencyGroupRackOrder> GroupRackOrders { get; }

        List<ConsistencyGroupInControlParamRange> GroupInControlParams { get; }

        List<ConsistencyGroupRelatedSample> GroupRelatedSamples { get; }

        string Version { get; }

        bool UpdateIvdInfos(List<ConsistencyGroupIVDInfo> ivdInfos);

        bool UpdateGroupSampleInfos(List<ConsistencyGroupSampleInfo> sampleInfos);

        bool UpdateInControlParams(List<ConsistencyGroupInControlParamRange> inControlParams);

        bool UpdateRackOrders(List<ConsistencyGroupRackOrder> rackOrders);

        bool UpdateRelatedSample(ConsistencyGroupRelatedSample updateRelatedSample);

        bool RemoveRelatedSample(string sampleIdentifier);

        bool RemoveRelatedSamples(List<ConsistencyGroupRelatedSample> samplesToRemove);

        bool AddTestToRelatedSample(string sampleIdentifier, ConsistencyTestSummary newTest);

        /// <summary>
        /// Unlike its bool siblings, AddOrUpdateSample reports its outcome as a
        /// GroupRelatedSampleChangedType value and hands back the affected related sample through
        /// the out parameter.
        /// </summary>
        GroupRelatedSampleChangedType AddOrUpdateSample(string sampleIdentifier, DateTime createTime, List<ConsistencyTestSummary> newTests, out ConsistencyGroupRelatedSample sample);

        bool UpdateTestToRelatedSample(string sampleIdentifier, ConsistencyTestSummary updateTest);

        bool RemoveTestFromSample(string sampleIdentifier, string testIdentifier);

        int GetRelatedSamplesCount();

        /// <summary>
        /// The two GetGroupRelatedSamples overloads select related samples either by a DateTime
        /// window or by a list of sample ids.
        /// </summary>
        List<ConsistencyGroupRelatedSample> GetGroupRelatedSamples(DateTime startDate, DateTime endDate);

        List<ConsistencyGroupRelatedSample> GetGroupRelatedSamples(List<string> sampleIds);

        ConsistencyGroupRelatedSample GetGroupRelatedSample(string sampleIdentifier);
    }
}
