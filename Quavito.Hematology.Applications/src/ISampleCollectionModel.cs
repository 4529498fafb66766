/*
 * Holds the list state behind a sample tab: grouped key ids, rack-cache rows, the current sample
 * id, pending dirty ids with a count readable without taking them, per-id display field cache, and
 * added samples returned by group type through a check-and-clear call.
 */
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.Applications
{
    public interface ISampleCollectionModel
    {
        GroupIdsModel SampleKeyIds { get; set; }
        List<RackCacheDisplayModel> KeyIdsByRackCache { get; set; }

        string CurSampleId { get; set; }
        int DirtyIdsCount { get; }
        List<string> GetDirtyIdsAndClear();

        SampleDisplayFields GetSampleFields(bool isToday, string id);
        bool UpdateSampleFieldsCache(string id, SampleDisplayFields displayFields);

        void CheckAndRefresh(string id, ResolvedState state);
        bool AddSample(string id, SampleGroupType type);

        Dictionary<string,SampleGroupType> CheckAndClearAddedSamples();
    }
}
