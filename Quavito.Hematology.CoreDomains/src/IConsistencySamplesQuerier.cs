/*
 * Declares a querier over consistency data. Initialize receives a group repository, a sample
 * repository and an archiver; the querier exposes its own SampleRepository and GroupRepository
 * properties and three modification events. Queries run per ConsistencyGroupLoaction and DateTime
 * range. Several methods also take a string-to-string dictionary of current units.
 */
using Quavito.Hematology.CommonTypes;
using System;
using System.Collections.Generic;

namespace Quavito.Hematology.CoreDomains
{
    public interface IConsistencySamplesQuerier
    {
        event EventHandler<ConsistencySamplesQuerierModifiedEventArgs> SampleAdded;

        event EventHandler<ConsistencySamplesQuerierModifiedEventArgs> SampleUpdated;

        event EventHandler<ConsistencySamplesQuerierModifiedEventArgs> SampleRemoved;

        IConsistencySampleRepository SampleRepository { get; }

        IConsistencyGroupRepository GroupRepository { get; }

        bool Initialize(IConsistencyGroupRepository masterGroupRepository, IConsistencySampleRepository masterSampleRepository, IConsistencyRepositoryArchiver srcArchiver);

        void Uninitialize();

        List<ConsistencyGroupLoaction> QueryAllGroupLoaction();

        List<ConsistencySampleModel> FillConsitencySampleModels(ConsistencyFilterCondition condition, Dictionary<string, string> curUints);

        /// <summary>
        /// QueryConsitencySamples returns only string ids. These, together with the same location,
        /// can be passed to QueryConsitencySampleDto to get full DTOs.
        /// </summary>
        List<string> QueryConsitencySamples(ConsistencyGroupLoaction loaction, DateTime start, DateTime end);

        List<ConsistencySampleDto> QueryConsitencySampleDto(ConsistencyGroupLoaction loaction, List<string> ids, Dictionary<string, string> curUints);

        /// <summary>
        /// Checks one sample and its related-sample entry against a filter condition and returns
        /// bool.
        /// </summary>
        bool IsConformConsistencyCondition(IConsistencySample sample, ConsistencyGroupRelatedSample relatedSample, ConsistencyFilterCondition condition, Dictionary<string, string> curUnits);

        void Refresh(DateTime newDate);

        bool NotifyConsistencySampleAdded(IConsistencySample sample);

        bool NotifyConsistencySampleUpdated(IConsistencySample sample);

        IConsistencySample FindConsistencySampleByPosition(TubePosition tubePosition);

        /// <summary>
        /// createTime is nullable, so callers may pass null when no time is known.
        /// </summary>
        IConsistencySample FindConsistencySample(string sampleId, TubePosition tubePosition, DateTime? createTime);

        IConsistencyGroup FindConsistencyGroup(string sampleId, TubePosition tubePosition);

        List<IConsistencyGroup> GetConsistencyGroups();
    }
}
