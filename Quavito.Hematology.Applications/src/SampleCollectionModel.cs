/*
 * Keeps a lab's grouped sample IDs, a rack-and-tube display cache and the current sample ID, and
 * records which samples changed so a consumer can collect those changes in batches. Outside the
 * constructor, every read or write of SampleCollectionModel's fields happens under a lock on the
 * instance, so the dirty-ID list, the added-sample map and the display-field cache share one lock.
 * AddSample, CheckAndRefresh and UpdateSampleFieldsCache record changes, and GetDirtyIdsAndClear
 * and CheckAndClearAddedSamples hand them out and reset them. Only the group IDs, the rack cache
 * and the current ID are serialized. SampleCollectionModelExtension pairs a model with a separate
 * dirty-ID list for transfer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CoreDomains;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// Data contract whose serialized state is just the three DataMember properties; change
    /// tracking and the field cache stay local to each instance.
    /// </summary>
    [DataContract(Namespace = "http://hematology-lab.example/")]
    public class SampleCollectionModel : ISampleCollectionModel
    {
        /// <summary>
        /// Starts with an empty group set and an empty rack cache, so SampleKeyIds is non-null
        /// until a caller assigns null.
        /// </summary>
        public SampleCollectionModel()
        {
            dirtyIds = new List<string>();
            sampleFieldsCache = new Dictionary<string,SampleDisplayFields>();
            addSamples = new Dictionary<string, SampleGroupType>();

            sampleKeyIds = new GroupIdsModel(new SampleSummaryGroup());
            keyIdsByRackCache = new List<RackCacheDisplayModel>();
        }

        /// <summary>
        /// Data-contract deserialization does not run the constructor, so this rebuilds the three
        /// tracking collections before members are read; without it DirtyIdsCount and the dirty or
        /// added bookkeeping would hit null fields.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            dirtyIds = new List<string>();
            sampleFieldsCache = new Dictionary<string, SampleDisplayFields>();
            addSamples = new Dictionary<string, SampleGroupType>();
        }

        #region ISampleCollectionModel Members

        /// <summary>
        /// Returns the stored instance, not a copy, so changes a caller makes through it are not
        /// covered by this object's lock.
        /// </summary>
        [DataMember]
        public GroupIdsModel SampleKeyIds
        {
            get
            {
                lock (this)
                {
                    return sampleKeyIds;
                }
            }
            set
            {
                lock (this)
                {
                    sampleKeyIds = value;
                }
            }
        }

        /// <summary>
        /// Like SampleKeyIds, this exposes the live list that FindTuebDisplayModel searches.
        /// </summary>
        [DataMember]
        public List<RackCacheDisplayModel> KeyIdsByRackCache
        {
            get
            {
                lock (this)
                {
                    return keyIdsByRackCache;
                }
            }
            set
            {
                lock (this)
                {
                    keyIdsByRackCache = value;
                }
            }
        }

        /// <summary>
        /// 当前标本号
        /// </summary>
        [DataMember]
        public string CurSampleId
        {
            get
            {
                lock (this)
                {
                    return curSampleId;
                }
            }
            set
            {
                lock (this)
                {
                    curSampleId = value;
                }
            }
        }

        /// <summary>
        /// 脏标本ID的数量
        /// 可以用于判断描述字段相关的变化
        /// </summary>
        public int DirtyIdsCount
        {
            get
            {
                lock (this)
                {
                    return dirtyIds.Count;
                }
            }
        }

        /// <summary>
        /// Builds an alarm snapshot by copying each of the five ID lists into a new list, so later
        /// edits to the group set do not show in the snapshot. A missing group set or a missing
        /// list gives a null property, not an empty list.
        /// </summary>
        public AlarmSampleModel NewAlarmModel()
        {
            lock (this)
            {
                GroupIdsModel si = sampleKeyIds;
                List<string> danger = si == null ? null : si.Danger;
                List<string> tatAlarm = si == null ? null : si.TATAlarm;
                List<string> tatWarningAlarm = si == null ? null : si.TATWarning;
                List<string> stat = si == null ? null : si.STAT;
                List<string> asap = si == null ? null : si.ASAP;
                var model = new AlarmSampleModel
                {
                    DangerSamples = danger == null ? null : new List<string>(danger),
                    TATAlarmSamples = tatAlarm == null ? null : new List<string>(tatAlarm),
                    TATWarningAlarmSamples = tatWarningAlarm == null ? null : new List<string>(tatWarningAlarm),
                    STATSamples = stat == null ? null : new List<string>(stat),
                    ASAPSamples = asap == null ? null : new List<string>(asap),
                };
                return model;
            }
        }

        /// <summary>
        /// Copies the group set through Clone and each rack cache through LightClone, then copies
        /// the current ID. Dirty IDs, added samples and the field cache come from the constructor
        /// and start empty.
        /// </summary>
        public SampleCollectionModel LightCloneWithoutCache()
        {
            lock(this)
            {
                var result = new SampleCollectionModel
                {
                    SampleKeyIds = sampleKeyIds == null ? null : (GroupIdsModel)sampleKeyIds.Clone(),
                    KeyIdsByRackCache = keyIdsByRackCache == null ? null : keyIdsByRackCache.Select(c => c.LightClone()).ToList(),
                    CurSampleId = this.curSampleId,
                };
                return result;
            }
        }

        /// <summary>
        /// 与增量标本ID集合求并集, 如果被变更的是LightClone之前的SampleCollectionModel, 这个是线程安全的
        /// </summary>
        /// <param name="increment">增量标本集合</param>
        public void Union(SampleCollectionModel increment)
        {
            lock (this)
            {
                if (increment != null)
                {
                    // Replaces General with the LINQ set union: this list's items first, then new
                    // ones from the increment, without duplicates. For example, [A,B] united with
                    // [B,C] gives [A,B,C]. Other groups are left alone and nothing is marked
                    // dirty.
                    sampleKeyIds.General = sampleKeyIds.General.Union(increment.SampleKeyIds.General).ToList();
                }
            }
        }

        /// <summary>
        /// 是否存在指定的标本
        /// </summary>
        /// <param name="sampleIdentifier">标本ID</param>
        /// <returns>是否存在标本</returns>
        public bool HasSample(string sampleIdentifier)
        {
            lock (this)
            {
                // Unlike CheckAndAddSample and UpdateSampleFieldsCache, this tolerates a null
                // group set and answers false.
                return sampleKeyIds != null && sampleKeyIds.Contains(sampleIdentifier);
            }
        }

        /// <summary>
        /// 检查是否已保存该标本，如果没有保存则添加该标本
        /// </summary>
        /// <param name="sampleIdentifier">标本ID</param>
        /// <param name="group">标本所属组</param>
        public void CheckAndAddSample(string sampleIdentifier, SampleGroupType group)
        {
            lock (this)
            {
                // The public AddSample takes the same lock again, which works because Monitor
                // locks are re-entrant.
                if (!sampleKeyIds.Contains(sampleIdentifier))
                {
                    AddSample(sampleIdentifier, group);
                }
            }
        }

        /// <summary>
        /// 获取脏标本Id集合，并清空本地集合
        /// </summary>
        /// <returns>脏标本ID集合</returns>
        public List<string> GetDirtyIdsAndClear()
        {
            lock (this)
            {
                // Copies before clearing, so the caller's list stays unaffected by later tracking.
                var ids = new List<string>(dirtyIds);
                dirtyIds.Clear();
                return ids;
            }
        }

        /// <summary>
        /// 获取脏标本Id集合
        /// </summary>
        /// <returns>脏标本ID集合</returns>
        public List<string> GetDirtyIds()
        {
            lock (this)
            {
                return new List<string>(dirtyIds);
            }
        }

        /// <summary>
        /// 获取样本描述字段集合
        /// </summary>
        public SampleDisplayFields GetSampleFields(bool isToday, string id)
        {
            // Returns a cached entry when there is one. Otherwise it builds the fields from a
            // summary and caches them.
            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentException("id");
            }

            lock(this)
            {
                if (sampleFieldsCache.ContainsKey(id))
                {
                    return sampleFieldsCache[id];
                }
            }

            // The work-day querier is asked only when isToday is true. Otherwise, or when it finds
            // nothing, the repository is queried. These lookups run outside the lock, so two
            // threads missing the same ID may both query, and the later write wins.
            ISampleSummary summary = isToday ? WorkDaySamplesQuerier.Instance.FindSampleSummary(id) : null;

            if (summary == null)
            {
                summary = QuerySummaryFromRepository(id);
            }

            lock (this)
            {
                // The summary can be null here if neither source found the sample; whatever
                // CreateSampleDisplayFields returns is still cached under the ID.
                sampleFieldsCache[id] = ApplicationsHelper.CreateSampleDisplayFields(summary);

                return sampleFieldsCache[id];
            }
        }

        /// <summary>
        /// 检查并刷新标本在架品上的图标
        /// </summary>
        /// <param name="id">标本Id</param>
        /// <param name="state">查询到的身份识别结果</param>
        public void CheckAndRefresh(string id, ResolvedState state)
        {
            if (string.IsNullOrEmpty(id))
            {
                return;
            }
            lock (this)
            {
                var tube = FindTuebDisplayModel(id);

                // The flag is true only for ResolvedState.Resolved; every other state counts as
                // unresolved.
                var isResolved = (ResolvedState.Resolved == state || ResolvedState.Resolved == state);

                // Marks the ID dirty only when a tube with that ID exists and its resolved flag
                // actually flips. An unknown ID or an unchanged state records nothing.
                if (null != tube && tube.IsResolved != isResolved)
                {
                    tube.IsResolved = isResolved;
                    if (!dirtyIds.Contains(id))
                    {
                        dirtyIds.Add(id);
                    }
                }
            }
        }

        public bool UpdateSampleFieldsCache(string id, SampleDisplayFields displayFields)
        {
            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentException("id");
            }

            if (null == displayFields)
            {
                throw new ArgumentNullException("displayFields");
            }

            // The result is true when the ID is either cached or in the group set. Dirty marking
            // is narrower: for example, a cached ID with equal fields that is not in the group set
            // returns true without being marked dirty.
            bool isNeedRepair = false;

            lock (this)
            {
                //修改缓存内容
                if (sampleFieldsCache.ContainsKey(id))
                {
                    var oldSample = sampleFieldsCache[id];

                    // Equality is SampleDisplayFields.Equals, so an unchanged value leaves the old
                    // cache entry and dirty list as they are.
                    if (!displayFields.Equals(oldSample))
                    {
                        sampleFieldsCache[id] = displayFields;

                        if (!dirtyIds.Contains(id))
                        {
                            dirtyIds.Add(id);
                        }
                    }

                    isNeedRepair = true;
                }

                //修改界面显示
                if (sampleKeyIds.Contains(id))
                {
                    if (!dirtyIds.Contains(id))
                    {
                        dirtyIds.Add(id);
                    }
                    isNeedRepair = true;
                }
            }
            return isNeedRepair;
        }

        public bool AddSample(string id, SampleGroupType type)
        {
            lock (this)
            {
                // Only a successful add is recorded in addSamples; adding an already-recorded ID
                // again successfully overwrites its stored group.
                var result = AddSample(sampleKeyIds, id, type);
                if (result)
                {
                    addSamples[id] = type;
                }
                return result;
            }
        }

        public Dictionary<string, SampleGroupType> CheckAndClearAddedSamples()
        {
            lock (this)
            {
                // Hands back a copy and empties the map, so each added sample is reported once per
                // drain.
                var result = addSamples.ToDictionary(p => p.Key, p => p.Value);
                addSamples.Clear();
                return result;
            }
        }
        #endregion

        /// <summary>
        /// Fallback source for GetSampleFields; when the repository has no sample, null is returned
        /// rather than an empty summary.
        /// </summary>
        private static ISampleSummary QuerySummaryFromRepository(string id)
        {
            var sample = ApplicationsHelper.QuerySample(id);
            return sample == null ? null : new SampleSummary(sample);
        }
        
        #region others

        private bool AddSample(GroupIdsModel group, string id, SampleGroupType type)
        {
            // A null group set counts as a failed add rather than an error.
            return group != null && group.Add(id, type);
        }

        /// <summary>
        /// Walks rack caches, then racks, then tubes in list order, skips null entries and empty
        /// lists, and returns the first tube whose Identifier equals the ID by ordinal string
        /// comparison. It returns null when nothing matches.
        /// </summary>
        private TubeDisplayModel FindTuebDisplayModel(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return null;
            }

            if (null == keyIdsByRackCache || keyIdsByRackCache.Count <= 0)
            {
                return null;
            }

            foreach (var rcCache in keyIdsByRackCache)
            {
                if (null == rcCache)
                {
                    continue;
                }

                if (null == rcCache.RackInfos || rcCache.RackInfos.Count <= 0)
                {
                    continue;
                }

                foreach (var rack in rcCache.RackInfos)
                {
                    if (null == rack)
                    {
                        continue;
                    }

                    if (null == rack.TubeInfos || rack.TubeInfos.Count <= 0)
                    {
                        continue;
                    }

                    foreach (var tubeDM in rack.TubeInfos)
                    {
                        if (null == tubeDM)
                        {
                            continue;
                        }

                        if (tubeDM.Identifier == id)
                        {
                            return tubeDM;
                        }
                    }
                }
            }

            return null;
        }
        #endregion

        private GroupIdsModel sampleKeyIds;
        private List<RackCacheDisplayModel> keyIdsByRackCache;
        private string curSampleId;
        /// <summary>
        /// Kept free of duplicates by the Contains checks before each Add; emptied only by
        /// GetDirtyIdsAndClear.
        /// </summary>
        private List<string> dirtyIds;
        private Dictionary<string, SampleGroupType> addSamples;

        /// <summary>
        /// Keyed by sample ID; no member of this class removes entries, so it only grows until
        /// replaced on deserialization or cloning.
        /// </summary>
        private Dictionary<string, SampleDisplayFields> sampleFieldsCache;
    }

    /// <summary>
    /// Wraps a model together with a dirty-ID list so both travel in one data contract.
    /// </summary>
    [DataContract(Namespace = "http://hematology-lab.example/")]
    public class SampleCollectionModelExtension
    {
        public SampleCollectionModelExtension()
        {
            sampleCollectionModel = new SampleCollectionModel();
            dirtyIds = new List<string>();
        }

        /// <summary>
        /// Stores both arguments by reference without copying, so later changes to them show
        /// through this object.
        /// </summary>
        public SampleCollectionModelExtension(SampleCollectionModel srcCollectionModel, List<string> srcDirtyIds)
        {
            sampleCollectionModel = srcCollectionModel;
            dirtyIds = srcDirtyIds;
        }

        [DataMember]
        public SampleCollectionModel SampleCollectionModel
        {
            get { return sampleCollectionModel; }
            set { sampleCollectionModel = value; }
        }
        [DataMember]
        public List<string> DirtyIds//标本增量
        {
            get { return dirtyIds; }
            set { dirtyIds = value; }
        }

        private SampleCollectionModel sampleCollectionModel;
        private List<string> dirtyIds;
    }
}
