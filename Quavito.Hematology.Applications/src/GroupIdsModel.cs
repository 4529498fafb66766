/*
 * Holds the sample identifiers of one grouping in six lists split by alarm or urgency state. The
 * lists come from one of four sources: a copy of another model, a SampleSummaryGroup's sample
 * collections, a GroupARContainer's per-group QueryIndex lists, or a single ARContainer whose
 * whole index goes to General. Any list may be null, and Count, Contains and FirstOrDefault treat
 * a null list as empty, while Add creates the list on first use. FirstOrDefault and Contains walk
 * the groups in a fixed priority order that puts STAT and ASAP ahead of General. Equality compares
 * the six lists pairwise, while the hash uses only the General count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 样本分组数据模型。
    /// </summary>
    [DataContract(Namespace = ApplicationsNameSpace.ClientServiceBasicNameSpace)]
    public class GroupIdsModel : ICloneable, IEquatable<GroupIdsModel>
    {
        /// <summary>
        /// 获取或设置已报警样本。
        /// </summary>
        [DataMember]
        public List<string> Danger { get; set; }

        /// <summary>
        /// 获取或设置TAT分析警告样本。
        /// </summary>
        [DataMember]
        public List<string> TATAlarm { get; set; }

        /// <summary>
        /// 获取或设置TAT分析警示样本。
        /// </summary>
        [DataMember]
        public List<string> TATWarning { get; set; }

        /// <summary>
        /// 获取或设置常规样本。
        /// </summary>
        [DataMember]
        public List<string> General { get; set; }

        /// <summary>
        /// 获取或设置急诊样本。
        /// </summary>
        [DataMember]
        public List<string> STAT { get; set; }

        /// <summary>
        /// 获取或设置需尽快处理样本。
        /// </summary>
        [DataMember]
        public List<string> ASAP { get; set; }

        /// <summary>
        /// 获取样本总量。
        /// </summary>
        public int Count
        {
            // Null lists add nothing, so Danger with two ids, General with three and the rest null
            // gives 5; an id held by two groups is counted twice.
            get
            {
                int result = 0;
                if (Danger != null) { result += Danger.Count; }
                if (TATAlarm != null) { result += TATAlarm.Count; }
                if (TATWarning != null) { result += TATWarning.Count; }
                if (General != null) { result += General.Count; }
                if (STAT != null) { result += STAT.Count; }
                if (ASAP != null) { result += ASAP.Count; }
                return result;
            }
        }

        /// <summary>
        /// Copy constructor behind Clone: each non-null list is copied into a new List so a later
        /// Add on either model leaves the other's lists untouched, while null lists stay null.
        /// </summary>
        public GroupIdsModel(GroupIdsModel src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            Danger = src.Danger == null ? null : new List<string>(src.Danger);
            TATAlarm = src.TATAlarm == null ? null : new List<string>(src.TATAlarm);
            TATWarning = src.TATWarning == null ? null : new List<string>(src.TATWarning);
            General = src.General == null ? null : new List<string>(src.General);
            STAT = src.STAT == null ? null : new List<string>(src.STAT);
            ASAP = src.ASAP == null ? null : new List<string>(src.ASAP);
        }

        /// <summary>
        /// Projects each sample collection of the group to its Identifier, keeping the collection's
        /// order; a null group throws before any field is set.
        /// </summary>
        public GroupIdsModel(SampleSummaryGroup group)
        {
            if (group == null)
            {
                throw new ArgumentNullException("group");
            }

            Danger = group.DangerSamples.Select(s => s.Identifier).ToList();
            TATAlarm = group.TatAlarmSamples.Select(s => s.Identifier).ToList();
            TATWarning = group.TatWarningSamples.Select(s => s.Identifier).ToList();
            General = group.GeneralSamples.Select(s => s.Identifier).ToList();
            STAT = group.STATSamples.Select(s => s.Identifier).ToList();
            ASAP = group.ASAPSamples.Select(s => s.Identifier).ToList();
        }

        /// <summary>
        /// Takes each group's QueryIndex as the list of the matching field; a null container or a
        /// null group inside it makes this throw NullReferenceException.
        /// </summary>
        public GroupIdsModel(GroupARContainer groupARContainer)
        {
            Danger = groupARContainer.Danger.QueryIndex;
            TATAlarm = groupARContainer.TATAlarm.QueryIndex;
            TATWarning = groupARContainer.TATWarning.QueryIndex;
            General = groupARContainer.General.QueryIndex;
            STAT = groupARContainer.STAT.QueryIndex;
            ASAP = groupARContainer.ASAP.QueryIndex;
        }

        /// <summary>
        /// Puts the whole index of the single container into General and gives the other five
        /// groups empty lists rather than null.
        /// </summary>
        public GroupIdsModel(ARContainer<ISample> aRContainer)
        {
            Danger = new List<string>();
            TATAlarm = new List<string>();
            TATWarning = new List<string>();
            General = aRContainer.QueryIndex;
            STAT = new List<string>();
            ASAP = new List<string>();
        }

        #region 重载操作符 ==, != 方法
        /// <summary>
        ///  ==
        /// </summary>
        public static bool operator ==(GroupIdsModel obj1, GroupIdsModel obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        ///  !=
        /// </summary>
        public static bool operator !=(GroupIdsModel obj1, GroupIdsModel obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }
        #endregion

        #region Equals、GetHashCode、Clone方法
        public object Clone()
        {
            return new GroupIdsModel(this);
        }

        public bool Equals(GroupIdsModel other)
        {
            // Rejects null, then compares the six list pairs through
            // CollectionAdditory.OrderEqualsIncludingNull, stopping at the first pair that fails.
            return (!ReferenceEquals(other, null))
                && CollectionAdditory.OrderEqualsIncludingNull(this.Danger, other.Danger)
                && CollectionAdditory.OrderEqualsIncludingNull(this.TATAlarm, other.TATAlarm)
                && CollectionAdditory.OrderEqualsIncludingNull(this.TATWarning, other.TATWarning)
                && CollectionAdditory.OrderEqualsIncludingNull(this.General, other.General)
                && CollectionAdditory.OrderEqualsIncludingNull(this.STAT, other.STAT)
                && CollectionAdditory.OrderEqualsIncludingNull(this.ASAP, other.ASAP);
        }

        public override bool Equals(object obj)
        {
            // The as cast turns an argument of another type into null, which the typed Equals
            // rejects.
            return Equals(obj as GroupIdsModel);
        }

        public override int GetHashCode()
        {
            // Models that differ only in the other five groups, or hold different General ids of
            // the same count, share a hash; a null General gives 0.
            if (this.General != null)
            {
                return this.General.Count;
            }

            return 0;
        }
        #endregion

        /// <summary>
        /// 判断指定分组下是否有某样本。
        /// </summary>
        /// <param name="id">样本Id。</param>
        /// <returns>是否包含。</returns>
        public bool Contains(string id)
        {
            // Returns true at the first group holding the id, in the same order FirstOrDefault
            // uses; null groups are skipped and each check is a linear scan of the list.
            if (Danger != null && Danger.Contains(id))
            {
                return true;
            }
            if (TATAlarm != null && TATAlarm.Contains(id))
            {
                return true;
            }
            if (TATWarning != null && TATWarning.Contains(id))
            {
                return true;
            }
            if (STAT != null && STAT.Contains(id))
            {
                return true;
            }
            if (ASAP != null && ASAP.Contains(id))
            {
                return true;
            }
            if (General != null && General.Contains(id))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 获得当前分组的样本。
        /// </summary>
        /// <returns>样本。</returns>
        public string FirstOrDefault()
        {
            // Picks the first id of the first non-empty group in the order Danger, TATAlarm,
            // TATWarning, STAT, ASAP, General, which differs from the declaration order. With
            // Danger empty, STAT holding S1 and General holding G1, the result is S1. Null comes
            // back when every group is null or empty.
            if (Danger != null && Danger.Count > 0)
            {
                return Danger.FirstOrDefault();
            }
            if (TATAlarm != null && TATAlarm.Count > 0)
            {
                return TATAlarm.FirstOrDefault();
            }
            if (TATWarning != null && TATWarning.Count > 0)
            {
                return TATWarning.FirstOrDefault();
            }
            if (STAT != null && STAT.Count > 0)
            {
                return STAT.FirstOrDefault();
            }
            if (ASAP != null && ASAP.Count > 0)
            {
                return ASAP.FirstOrDefault();
            }
            if (General != null && General.Count > 0)
            {
                return General.FirstOrDefault();
            }

            return null;
        }

        /// <summary>
        /// 向指定类型分组中添加标识。
        /// </summary>
        /// <param name="id">标识码。</param>
        /// <param name="type">分组类型。</param>
        /// <returns>添加结果。true:成功，false:失败。</returns>
        public bool Add(string id, SampleGroupType type)
        {
            // Starts as (false, null), so a type matched by no case returns false and leaves every
            // group unchanged.
            KeyValuePair<bool, List<string>> pair = new KeyValuePair<bool, List<string>>(false, null);

            switch (type)
            {
                case SampleGroupType.General:
                    // Each case writes pair.Value back because the helper may have created a new
                    // list for a null group; without the assignment the first id added to that
                    // group would be lost.
                    pair = Add(this.General, id);
                    this.General = pair.Value;
                    break;
                case SampleGroupType.Danger:
                    pair = Add(this.Danger, id);
                    this.Danger = pair.Value;
                    break;
                case SampleGroupType.TatAlarm:
                    pair = Add(this.TATAlarm, id);
                    this.TATAlarm = pair.Value;
                    break;
                case SampleGroupType.TatWarning:
                    pair = Add(this.TATWarning, id);
                    this.TATWarning = pair.Value;
                    break;
                case SampleGroupType.STAT:
                    pair = Add(this.STAT, id);
                    this.STAT = pair.Value;
                    break;
                case SampleGroupType.ASAP:
                    pair = Add(this.ASAP, id);
                    this.ASAP = pair.Value;
                    break;
            }

            return pair.Key;
        }

        /// <summary>
        /// 往数值列表中添加元素。
        /// </summary>
        /// <param name="list">数值列表。</param>
        /// <param name="id">样本Id。</param>
        /// <returns>[Key, Value]: Key-是否成功添加，Value-数值列表。</returns>
        private KeyValuePair<bool, List<string>> Add(List<string> list, string id)
        {
            // Works on the passed reference: an existing list is changed in place, while a null
            // one is replaced by a new list that only the returned Value carries back to the
            // field.
            bool isChanged = false;

            if (list == null)
            {
                list = new List<string>();
            }
            // Keeps each group free of repeats: adding A to [A, B] returns (false, [A, B]) and
            // adding C returns (true, [A, B, C]), so false from Add also means the id was already
            // there.
            if (!list.Contains(id))
            {
                list.Add(id);
                isChanged = true;
            }

            return new KeyValuePair<bool, List<string>>(isChanged, list);
        }
    }
}
