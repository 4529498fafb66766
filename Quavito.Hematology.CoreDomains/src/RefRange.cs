/*
 * Keeps the reference groups that make up one reference range and, for blood routine samples,
 * picks the group that applies to a given age and gender. Every read or change of the group list
 * locks on the instance itself, which SyncObj also exposes so outside code can take the same lock.
 * UpdateRefRange pushes new group info into groups already present, matched by group type.
 * PriorCustomRefGroupInUse builds the in-use groups in priority order, and
 * MatchBloodRoutineRefGroup walks that order, falling back to the Common group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.Utility;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    class RefRange : ARWithSnapShot<string, DataSetSnapshot>, IRefRange
    {
        private ReportType reportType;
        List<RefGroup> refGroups = new List<RefGroup>();

        public RefRange(string srcId)
            : base(srcId)
        { }

        /// <summary>
        /// The getter hands out a new list each time, so callers can reorder or trim it without
        /// touching the stored list, though the group objects are shared. The setter's Cast throws
        /// InvalidCastException if any element is not a RefGroup.
        /// </summary>
        public List<IRefGroup> RefGroups
        {
            get
            {
                lock (this)
                {
                    return refGroups == null ? null :
                    refGroups.ToList<IRefGroup>();
                }
            }
            set
            {
                lock (this)
                {
                    refGroups = value == null ? null
                        : value.Cast<RefGroup>().ToList();
                }
            }
        }

        public ReportType ReportType
        {
            get { return reportType; }
            set { reportType = value; }
        }

        /// <summary>
        /// Returns the same object the class locks on, so callers holding it block every locked
        /// member here.
        /// </summary>
        public object SyncObj
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// Only replaces the info of groups that already exist with the same group type; infos with
        /// no matching group are dropped. If several infos share a type, the last one wins.
        /// </summary>
        public void UpdateRefRange(List<RefGroupInfo> refGrpInfos)
        {
            if (refGrpInfos == null)
            {
                throw new ArgumentNullException("refGrpInfos");
            }

            lock (this)
            {
                RefGroup grp;
                foreach (RefGroupInfo info in refGrpInfos)
                {
                    grp = refGroups.Find(r => r.RefGrpInfo.GroupType.Equals(info.GroupType));
                    if (grp != null)
                    {
                        grp.RefGrpInfo = info;
                    }
                }
            }
        }

        public IRefGroup MatchRefGroup(double? age, AgeType ageType, string gender)
        {
            return null;
        }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "RefRange(Identifier={0})", Identifier);
        }

        /// <summary>
        /// Only groups reporting IsInUse are kept. Custom6 to Custom20 come first, then Common to
        /// Woman, each ordered by enum value, so this relies on the enum's numeric order. Taking
        /// the lock again inside RefGroups is fine because .NET locks are reentrant.
        /// </summary>
        internal List<IRefGroup> PriorCustomRefGroupInUse()
        {
            List<IRefGroup> result = new List<IRefGroup>();
            lock (this)
            {
                List<IRefGroup> customRefs = RefGroups.Where(r => r.IsInUse()).ToList();
                IOrderedEnumerable<IRefGroup> vetRefs = customRefs.Where(r => (r.RefGrpInfo.GroupType >= RefGroupType.Custom6)
                && (r.RefGrpInfo.GroupType <= RefGroupType.Custom20)).OrderBy(r => r.RefGrpInfo.GroupType);
                IOrderedEnumerable<IRefGroup> bcRefs = customRefs.Where(r => (r.RefGrpInfo.GroupType >= RefGroupType.Common)
                    && (r.RefGrpInfo.GroupType <= RefGroupType.Woman)).OrderBy(r => r.RefGrpInfo.GroupType);
                result.AddRange(vetRefs);
                result.AddRange(bcRefs);
            }
            return result;
        }

        /// <summary>
        /// If the gender text does not parse, the Common group is returned.
        /// </summary>
        private IRefGroup MatchBloodRoutineRefGroup(double? age, AgeType ageType, string gender)
        {
            lock (this)
            {
                List<IRefGroup> priorCustomRefs = PriorCustomRefGroupInUse();
                GenderType genderType = GenderType.None;
                if (!GenderConvertor.EnumParseGender(gender, out genderType))
                {
                    return this.RefGroups.Find(r => r.RefGrpInfo.GroupType.Equals(RefGroupType.Common));
                }

                List<IRefGroup> matchedRefGroups = new List<IRefGroup>();
                matchedRefGroups.Clear();
                // A custom group whose gender equals the patient's returns at once. A custom group
                // with no gender, or a Man or Woman group matching the sex, only becomes a
                // candidate. For example, for a male patient with an in-range Custom6 of gender
                // None and an in-range Man group, Custom6 is collected first and wins, unless a
                // later custom group set to Male returns first.
                foreach (IRefGroup refGrp in priorCustomRefs)
                {
                    if (!refGrp.IsAgeInRange(age, ageType))
                    {
                        continue;
                    }

                    if (CommonTypes.RefGroupHelper.IsCustomRefGroup(refGrp.RefGrpInfo.GroupType))
                    {
                        if (refGrp.RefGrpInfo.RefGrpBasic.GenderType.Equals(genderType))
                        {
                            return refGrp;
                        }
                        else if (refGrp.RefGrpInfo.RefGrpBasic.GenderType.Equals(GenderType.None))
                        {
                            matchedRefGroups.Add(refGrp);
                        }
                    }
                    else
                    {
                        if ((refGrp.RefGrpInfo.GroupType.Equals(RefGroupType.Man) && genderType.Equals(GenderType.Male))
                            || (refGrp.RefGrpInfo.GroupType.Equals(RefGroupType.Woman) && genderType.Equals(GenderType.Female)))
                        {
                            matchedRefGroups.Add(refGrp);
                        }
                        if (refGrp.RefGrpInfo.RefGrpBasic.GenderType.Equals(genderType))
                        {
                            matchedRefGroups.Add(refGrp);
                        }
                    }
                }

                // The earliest collected candidate wins, following the priority order.
                if (matchedRefGroups != null && matchedRefGroups.Count != 0)
                {
                    return matchedRefGroups[0];
                }

                // normal
                return this.RefGroups.Find(r => r.RefGrpInfo.GroupType.Equals(RefGroupType.Common));
            }
        }

        /// <summary>
        /// Treated as a single range: the first stored group, or null when the list is null or
        /// empty.
        /// </summary>
        private IRefGroup MatchA1cRefGroup()
        {
            lock (this)
            {
                // one range
                if (refGroups != null && refGroups.Count > 0)
                {
                    return refGroups[0];
                }

                return null;
            }
        }
    }
}
