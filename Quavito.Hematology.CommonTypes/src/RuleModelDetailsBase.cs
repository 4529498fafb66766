/*
 * Rule-detail models that are copied deeply and compared by value. RuleModelDetailsBase holds a
 * list of test identifiers, and BloodRoutineRuleModelDetails adds a message list and eleven typed
 * rule lists. The copy constructors chain: the base copies the identifiers, then the derived class
 * rebuilds each list by cloning every element, and Clone simply calls that constructor. Equality
 * is order-sensitive: every list is compared element by element with SequenceEqual, using the
 * element types' own Equals. Hash codes come from a single list's count, which keeps them
 * consistent with that equality.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// Base class that is not itself marked as a data contract. Its TestsIdentifier list carries no
    /// DataMember attribute.
    /// </summary>
    public class RuleModelDetailsBase : IEquatable<RuleModelDetailsBase>
    {
        private List<string> testsIdentifier;
        public RuleModelDetailsBase()
        {
            testsIdentifier = new List<string>();
        }
        /// <summary>
        /// Select(t =&gt; t).ToList() builds a new list holding the same string instances. Strings
        /// are immutable, so the two objects never affect each other's contents. A null
        /// src.TestsIdentifier would make Select throw ArgumentNullException.
        /// </summary>
        public RuleModelDetailsBase(RuleModelDetailsBase src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }
            TestsIdentifier = src.TestsIdentifier.Select(t => t).ToList();
        }
        public List<string> TestsIdentifier
        {
            get { return testsIdentifier; }
            set { testsIdentifier = value; }
        }
        public static bool operator ==(RuleModelDetailsBase obj1, RuleModelDetailsBase obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }
        public static bool operator !=(RuleModelDetailsBase obj1, RuleModelDetailsBase obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }
        #region IEquatable<RuleModelDetailsBase> Members
        /// <summary>
        /// SequenceEqual is order-sensitive, so ["a","b"] and ["b","a"] are not equal. It also
        /// throws ArgumentNullException if either TestsIdentifier list has been set to null.
        /// </summary>
        public bool Equals(RuleModelDetailsBase other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            return TestsIdentifier.SequenceEqual(other.TestsIdentifier);
        }
        #endregion
        #region Overrides of Object
        public override bool Equals(object obj)
        {
            return Equals(obj as RuleModelDetailsBase);
        }
        /// <summary>
        /// The count is used as the hash: equal lists have equal counts, so this agrees with
        /// Equals. Any two objects with, say, three identifiers share hash 3.
        /// </summary>
        public override int GetHashCode()
        {
            return TestsIdentifier == null ? 0 : TestsIdentifier.Count;
        }
        #endregion
    }

    /// <summary>
    /// The full rule set for a blood-routine check. Messages and eleven rule lists are grouped as
    /// parameter-range, alert, danger and exception models, abnormal and normal-check delta checks,
    /// and force-negative, force-positive and force-micro-check controls.
    /// </summary>
    [DataContract(Namespace = "http://labsystems.example/")]
    public class BloodRoutineRuleModelDetails : RuleModelDetailsBase, ICloneable, IEquatable<BloodRoutineRuleModelDetails>
    {
        /// <summary>
        /// Each list starts empty, so a constructed object can be read without null checks.
        /// Deserialized objects, however, take these values only from the payload.
        /// </summary>
        private List<string> message = new List<string>();
        private List<ExceptionModel> exceptionModelDetails = new List<ExceptionModel>();
        private List<DangerModel> dangerModelDetails = new List<DangerModel>();
        private List<ParamRangeModel> paramRangeModelDetails = new List<ParamRangeModel>();
        private List<AlertModel> alertModelDetails = new List<AlertModel>();
        private List<ParamDeltaCheckModel> paramAbnormalDeltaCheckModelDetails = new List<ParamDeltaCheckModel>();
        private List<AlertDeltaCheckModel> alertAbnormalDeltaCheckModelDetails = new List<AlertDeltaCheckModel>();
        private List<RuleCtrModel> forceNegativeModelDetails = new List<RuleCtrModel>();
        private List<ParamDeltaCheckModel> normalCheckParamDeltaCheckModelDetails = new List<ParamDeltaCheckModel>();
        private List<AlertDeltaCheckModel> normalCheckAlertDeltaCheckModelDetails = new List<AlertDeltaCheckModel>();
        private List<RuleCtrModel> forcePositiveModelDetails = new List<RuleCtrModel>();
        private List<RuleCtrModel> forceMicroCheckModelDetails = new List<RuleCtrModel>();

        public BloodRoutineRuleModelDetails()
        {
        }

        /// <summary>
        /// base(src) runs first and copies TestsIdentifier, then each list below is rebuilt from
        /// copies of its elements. Each element's Clone result is cast back to the element type, so
        /// a Clone that returned another type would throw InvalidCastException. A null element or a
        /// null source list would throw during the copy.
        /// </summary>
        public BloodRoutineRuleModelDetails(BloodRoutineRuleModelDetails src)
            : base(src)
        {
            if (null == src)
            {
                throw new ArgumentNullException("src");
            }
            // string.Clone returns the same instance. Since strings are immutable, only the list
            // itself is new.
            Messages = src.Messages.Select(m => (string)m.Clone()).ToList();
            ExceptionModelDetails = src.ExceptionModelDetails.Select(e => (ExceptionModel)e.Clone()).ToList();
            DangerModelDetails = src.DangerModelDetails.Select(d => (DangerModel)d.Clone()).ToList();
            ParamRangeModelDetails = src.ParamRangeModelDetails.Select(p => (ParamRangeModel)p.Clone()).ToList();
            AlertModelDetails = src.AlertModelDetails.Select(a => (AlertModel)a.Clone()).ToList();
            ParamAbnormalDeltaCheckModelDetails = src.ParamAbnormalDeltaCheckModelDetails.Select(p => (ParamDeltaCheckModel)p.Clone()).ToList();
            AlertAbnormalDeltaCheckModelDetails = src.AlertAbnormalDeltaCheckModelDetails.Select(a => (AlertDeltaCheckModel)a.Clone()).ToList();
            ForceNegativeModelDetails = src.ForceNegativeModelDetails.Select(f => (RuleCtrModel)f.Clone()).ToList();
            NormalCheckParamDeltaCheckModelDetails = src.NormalCheckParamDeltaCheckModelDetails.Select(n => (ParamDeltaCheckModel)n.Clone()).ToList();
            NormalCheckAlertDeltaCheckModelDetails = src.NormalCheckAlertDeltaCheckModelDetails.Select(a => (AlertDeltaCheckModel)a.Clone()).ToList();
            ForcePositiveModelDetails = src.ForcePositiveModelDetails.Select(f => (RuleCtrModel)f.Clone()).ToList();
            ForceMicroCheckModelDetails = src.ForceMicroCheckModelDetails.Select(f => (RuleCtrModel)f.Clone()).ToList();
        }
        [DataMember]
        public List<string> Messages
        {
            get { return message; }
            set { message = value; }
        }

        [DataMember]
        public List<ExceptionModel> ExceptionModelDetails
        {
            get { return exceptionModelDetails; }
            set { exceptionModelDetails = value; }
        }
        [DataMember]
        public List<DangerModel> DangerModelDetails
        {
            get { return dangerModelDetails; }
            set { dangerModelDetails = value; }
        }
        [DataMember]
        public List<ParamRangeModel> ParamRangeModelDetails
        {
            get { return paramRangeModelDetails; }
            set { paramRangeModelDetails = value; }
        }
        [DataMember]
        public List<AlertModel> AlertModelDetails
        {
            get { return alertModelDetails; }
            set { alertModelDetails = value; }
        }
        [DataMember]
        public List<ParamDeltaCheckModel> ParamAbnormalDeltaCheckModelDetails
        {
            get { return paramAbnormalDeltaCheckModelDetails; }
            set { paramAbnormalDeltaCheckModelDetails = value; }
        }
        [DataMember]
        public List<AlertDeltaCheckModel> AlertAbnormalDeltaCheckModelDetails
        {
            get { return alertAbnormalDeltaCheckModelDetails; }
            set { alertAbnormalDeltaCheckModelDetails = value; }
        }
        [DataMember]
        public List<RuleCtrModel> ForceNegativeModelDetails
        {
            get { return forceNegativeModelDetails; }
            set { forceNegativeModelDetails = value; }
        }
        [DataMember]
        public List<ParamDeltaCheckModel> NormalCheckParamDeltaCheckModelDetails
        {
            get { return normalCheckParamDeltaCheckModelDetails; }
            set { normalCheckParamDeltaCheckModelDetails = value; }
        }
        [DataMember]
        public List<AlertDeltaCheckModel> NormalCheckAlertDeltaCheckModelDetails
        {
            get { return normalCheckAlertDeltaCheckModelDetails; }
            set { normalCheckAlertDeltaCheckModelDetails = value; }
        }
        [DataMember]
        public List<RuleCtrModel> ForcePositiveModelDetails
        {
            get { return forcePositiveModelDetails; }
            set { forcePositiveModelDetails = value; }
        }
        [DataMember]
        public List<RuleCtrModel> ForceMicroCheckModelDetails
        {
            get { return forceMicroCheckModelDetails; }
            set { forceMicroCheckModelDetails = value; }
        }

        /// <summary>
        /// This delegates to the copy constructor, so the clone shares no list with this object,
        /// and each element is a Clone of the source element.
        /// </summary>
        public Object Clone()
        {
            return new BloodRoutineRuleModelDetails(this);
        }

        /// <summary>
        /// The base identifiers are checked first, then all twelve lists in turn, and evaluation
        /// stops at the first mismatch. Each comparison is order-sensitive and relies on the
        /// element types' Equals. Every list on both sides must be non-null, because SequenceEqual
        /// throws on a null source.
        /// </summary>
        public bool Equals(BloodRoutineRuleModelDetails other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            return base.Equals(other) &&
                Messages.SequenceEqual(other.Messages) &&
                ExceptionModelDetails.SequenceEqual(other.ExceptionModelDetails) &&
                DangerModelDetails.SequenceEqual(other.DangerModelDetails) &&
                ParamRangeModelDetails.SequenceEqual(other.ParamRangeModelDetails) &&
                AlertModelDetails.SequenceEqual(other.AlertModelDetails) &&
                ParamAbnormalDeltaCheckModelDetails.SequenceEqual(other.ParamAbnormalDeltaCheckModelDetails) &&
                AlertAbnormalDeltaCheckModelDetails.SequenceEqual(other.AlertAbnormalDeltaCheckModelDetails) &&
                ForceNegativeModelDetails.SequenceEqual(other.ForceNegativeModelDetails) &&
                NormalCheckParamDeltaCheckModelDetails.SequenceEqual(other.NormalCheckParamDeltaCheckModelDetails) &&
                NormalCheckAlertDeltaCheckModelDetails.SequenceEqual(other.NormalCheckAlertDeltaCheckModelDetails) &&
                ForceMicroCheckModelDetails.SequenceEqual(other.ForceMicroCheckModelDetails) &&
                ForcePositiveModelDetails.SequenceEqual(other.ForcePositiveModelDetails);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as BloodRoutineRuleModelDetails);
        }

        /// <summary>
        /// Only the force-micro-check count feeds the hash. Equal objects have equal lists, so
        /// their counts match too. Rule sets that differ elsewhere but have the same number of
        /// force-micro-check entries collide and are then separated by Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return ForceMicroCheckModelDetails == null ? 0 : ForceMicroCheckModelDetails.Count;
        }
    }
}
