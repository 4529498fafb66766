/*
 * Represents one reference group of a reference range. It holds the group's settings, tests
 * whether a patient's age falls inside the group's age window, and reports whether the group
 * differs from its defaults. All reads and writes lock the owning range's SyncObj. Settings pass
 * in and out only as clones, so changes to a returned RefGroupInfo do not reach the group.
 */
using System;
using System.Globalization;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CoreDomains
{
    internal class RefGroup : EntityObject<string>
      , IRefGroup
    {
        #region fields

        /// <summary>
        /// Owning range; it is never null after construction, and its SyncObj guards every access.
        /// </summary>
        private IRefRange owner;
        private RefGroupInfo refGrpInfo = new RefGroupInfo();
        #endregion

        #region ctor
        public RefGroup(IRefRange srcRefRange, string srcId)
            : base(srcId)
        {
            if (srcRefRange == null)
            {
                throw new ArgumentNullException("srcRefRange");
            }

            owner = srcRefRange;
        }
        #endregion

        #region IRefGroup Members
        public IRefRange Owner
        {
            get { return owner; }
        }
        public RefGroupInfo RefGrpInfo
        {
            get
            {
                lock (owner.SyncObj)
                {
                    return (RefGroupInfo)refGrpInfo.Clone();
                }
            }
            set
            {
                // A null value throws ArgumentNullException; otherwise a clone is stored, so the
                // caller keeps no handle to internal state.
                lock (owner.SyncObj)
                {
                    if (null == value)
                    {
                        throw new ArgumentNullException("value");
                    }
                    refGrpInfo = (RefGroupInfo)value.Clone();
                }
            }
        }

        /// <summary>
        /// A missing age is never in range. The lower bound is exclusive and the upper bound
        /// inclusive. Each bound is compared by PatientAgeCalculator after the age types are
        /// mapped, so ages in different units can be compared. With DownAge 0 and UpperAge 18 in
        /// the same unit, age 0 is rejected and age 18 is accepted.
        /// </summary>
        public bool IsAgeInRange(double? age, AgeType ageType)
        {
            if (!age.HasValue)
            {
                return false;
            }
            lock (owner.SyncObj)
            {
                // Patient.age > RefGroupInfo.RefGrpBasic.DownAge
                PatientAgeCalculator.CompareResultType compareResult1 = PatientAgeCalculator.CompareAge((double)age, AgeOpt.GetPatientAgeCalculatorAgeType(ageType), refGrpInfo.RefGrpBasic.DownAge, AgeOpt.GetPatientAgeCalculatorAgeType(refGrpInfo.RefGrpBasic.DownAgeType));
                // Patient.age =< RefGroupInfo.RefGrpBasic.UpperAge
                PatientAgeCalculator.CompareResultType compareResult2 = PatientAgeCalculator.CompareAge((double)age, AgeOpt.GetPatientAgeCalculatorAgeType(ageType), refGrpInfo.RefGrpBasic.UpperAge, AgeOpt.GetPatientAgeCalculatorAgeType(refGrpInfo.RefGrpBasic.UpperAgeType));
                return (compareResult1 == PatientAgeCalculator.CompareResultType.Bigger
                    && (compareResult2 == PatientAgeCalculator.CompareResultType.Equal
                    || compareResult2 == PatientAgeCalculator.CompareResultType.Less));
            }
        }

        /// <summary>
        /// Custom1 to Custom5 groups always count as in use. Any other group counts only when at
        /// least one of its six basic fields (down age and type, gender, name, upper age and type)
        /// differs from its default value.
        /// </summary>
        public bool IsInUse()
        {
            lock (owner.SyncObj)
            {
                if (refGrpInfo.GroupType.Equals(RefGroupType.Custom1) ||
                    refGrpInfo.GroupType.Equals(RefGroupType.Custom2) ||
                    refGrpInfo.GroupType.Equals(RefGroupType.Custom3) ||
                    refGrpInfo.GroupType.Equals(RefGroupType.Custom4) ||
                    refGrpInfo.GroupType.Equals(RefGroupType.Custom5))
                {
                    return true;
                }
                return ((refGrpInfo.RefGrpBasic.DefaultDownAge.Equals(refGrpInfo.RefGrpBasic.DownAge)
                    && refGrpInfo.RefGrpBasic.DefaultDownAgeType.Equals(refGrpInfo.RefGrpBasic.DownAgeType)
                    && refGrpInfo.RefGrpBasic.DefaultGenderType.Equals(refGrpInfo.RefGrpBasic.GenderType)
                    && refGrpInfo.RefGrpBasic.DefaultRefGroupName.Equals(refGrpInfo.RefGrpBasic.RefGroupName)
                    && refGrpInfo.RefGrpBasic.DefaultUpperAge.Equals(refGrpInfo.RefGrpBasic.UpperAge)
                    && refGrpInfo.RefGrpBasic.DefaultUpperAgeType.Equals(refGrpInfo.RefGrpBasic.UpperAgeType)) == false);

            }
        }

        /// <summary>
        /// Each RefGrpInfo read takes the lock and makes a fresh clone, so building this string
        /// makes six clones.
        /// </summary>
        public override string ToString()
        {
            return
                string.Format(
                    CultureInfo.CurrentCulture,
                    "RefGroup(Identifier={0}, RefGroupName={1},UpperAge={2},UpperAgeType={3},DownAge={4},DownAgeType={5},GenderType={6})",
                    this.Identifier,
                    this.RefGrpInfo.RefGrpBasic.RefGroupName,
                    this.RefGrpInfo.RefGrpBasic.UpperAge,
                    this.RefGrpInfo.RefGrpBasic.UpperAgeType,
                    this.RefGrpInfo.RefGrpBasic.DownAge,
                    this.RefGrpInfo.RefGrpBasic.DownAgeType,
                    this.RefGrpInfo.RefGrpBasic.GenderType);
        }
        #endregion
    }
}
