/*
 * Declares storage for consistency samples, with single and bulk delete and three Query overloads.
 * Four events (added, deleted, updated, queried) share ConsistencySampleEventArgs.
 */
using Quavito.Hematology.CommonTypes;
using System;
using System.Collections.Generic;

namespace Quavito.Hematology.CoreDomains
{
    public interface IConsistencySampleRepository
    {
        event EventHandler<ConsistencySampleEventArgs> SampleAdded;

        event EventHandler<ConsistencySampleEventArgs> SampleDeleted;

        event EventHandler<ConsistencySampleEventArgs> SampleUpdated;

        event EventHandler<ConsistencySampleEventArgs> SampleQueryed;

        bool Add(IConsistencySample sample);

        IConsistencySample Query(object id);

        /// <summary>
        /// This overload narrows by time window, sample id and tube position and returns one
        /// sample. The two-DateTime overload returns an ARContainer of every match in the window
        /// instead.
        /// </summary>
        IConsistencySample Query(DateTime startTime, DateTime endTime, string sampleId, TubePosition tubePosition);

        ARContainer<IConsistencySample> Query(DateTime startTime, DateTime endTime);

        bool Update(IConsistencySample sample);

        bool Delete(IConsistencySample sample);

        bool DeleteSamples(List<string> sampleIdentifiers);
    }
}
