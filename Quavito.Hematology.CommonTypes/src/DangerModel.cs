/*
 * Describes one danger-range rule result: a named item with optional lower and upper limits and
 * comments, added to the rule-run statistics of RuleRunStatist. The parameterized constructor
 * requires a non-empty name and non-null comments, while the default one starts with empty strings
 * and no limits. The typed Equals compares the base part first and then every own field.
 * Equals(object) funnels into it, == and != delegate to ObjectHelper.Equals, and Clone reuses the
 * copy constructor.
 */
using System;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// DangerModel
    /// </summary>
     [DataContract(Namespace = "http://contracts.example/")]
    public class DangerModel : RuleRunStatist, ICloneable, IEquatable<DangerModel>
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public DangerModel()
        {
            this.Name = string.Empty;
            // Both limits start as null, and Equals treats two null limits as equal.
            this.UpperLimit = null;
            this.LowerLimit = null;
            this.Comments = string.Empty;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public DangerModel(string srcName,
                           double? srcLowerLimit,
                           double? srcUpperLimit,
                           string srcComments,
                           double srcUsedRate,
                           double srcPassRate,
                           string srcRuleModelID,
                           string srcRelatedNodeID,
                           string srcRelateCfgGroup)
            : base(srcUsedRate, srcPassRate, srcRuleModelID, srcRelatedNodeID, srcRelateCfgGroup)
        {
            // Name must be non-empty here, whereas Comments below may be empty but not null; an
            // empty name also throws ArgumentNullException.
            if (string.IsNullOrEmpty(srcName))
            {
                throw new ArgumentNullException("srcName");
            }

            if (null == srcComments)
            {
                throw new ArgumentNullException("srcComments");
            }

            this.Name = srcName;
            // The limits are stored as given: either or both may be null, and their relative order
            // is not checked here.
            this.LowerLimit = srcLowerLimit;
            this.UpperLimit = srcUpperLimit;
            this.Comments = srcComments;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public DangerModel(DangerModel src)
            : base(src)
        {
            // The base copy constructor has already been given src by the time this check runs.
            if (null == src)
            {
                throw new ArgumentNullException("src");
            }

            this.Name = src.Name;
            this.UpperLimit = src.UpperLimit;
            this.LowerLimit = src.LowerLimit;
            this.Comments = src.Comments;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Name
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// UpperLimit
        /// </summary>
        [DataMember]
        public double? UpperLimit { get; set; }

        /// <summary>
        /// LowerLimit
        /// </summary>
        [DataMember]
        public double? LowerLimit { get; set; }

        /// <summary>
        /// Comments
        /// </summary>
        [DataMember]
        public string Comments { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// ==
        /// </summary>
        public static bool operator ==(DangerModel obj1, DangerModel obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// !=
        /// </summary>
        public static bool operator !=(DangerModel obj1, DangerModel obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Clone
        /// </summary>
        public override object Clone()
        {
            return new DangerModel(this);
        }

        /// <summary>
        /// Equals By IEquatable&lt;DangerModel&gt;
        /// </summary>
        public bool Equals(DangerModel other)
        {
            if (object.ReferenceEquals(null, other))
            {
                return false;
            }

            // Nullable == compares the limits by value. Null equals null and 5.0 equals 5.0, but
            // 5.0 against null gives false, so a model with LowerLimit 5.0 differs from one with
            // no lower limit.
            return base.Equals(other)
                && this.Name == other.Name
                && this.LowerLimit == other.LowerLimit
                && this.UpperLimit == other.UpperLimit
                && this.Comments == other.Comments;
        }

        /// <summary>
        /// Equals
        /// </summary>
        public override bool Equals(object obj)
        {
            // The as cast yields null for any object that is not a DangerModel, and the typed
            // overload turns that null into false.
            return this.Equals(obj as DangerModel);
        }

        /// <summary>
        /// GetHashCode
        /// </summary>
        public override int GetHashCode()
        {
            // Only Name feeds the hash; equal models must share a Name, so their hashes match,
            // while models with the same Name but different limits or comments get the same hash.
            return this.Name.GetHashCode();
        }
        #endregion
    }
}
