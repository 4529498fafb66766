/*
 * Holds one abnormal-alert result, an AbnormalAlert value plus free-text comments, on top of the
 * rule-run statistics kept by RuleRunStatist. The typed Equals compares the base part first and
 * then Alert and Comments. Equals(object) routes back to that comparison, while == and != delegate
 * to ObjectHelper.Equals. Clone builds its copy through the copy constructor, so a clone carries
 * exactly the fields that constructor copies.
 */
using System;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// AlertModel
    /// </summary>
    [DataContract(Namespace = "http://contracts.example/")]
    public class AlertModel : RuleRunStatist, ICloneable, IEquatable<AlertModel>
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public AlertModel()
        {
            // The default instance holds AbnormalAlert.Invalid and an empty comment rather than
            // null, which matches the non-null Comments that the parameterized constructor
            // requires.
            this.Alert = AbnormalAlert.Invalid;
            this.Comments = string.Empty;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public AlertModel(AbnormalAlert srcAlert,
                          string srcComment,
                          double srcUsedRate,
                          double srcPassRate,
                          string srcRuleModelID,
                          string srcRelatedNodeID,
                          string srcRelateCfgGroup)
            : base(srcUsedRate, srcPassRate, srcRuleModelID, srcRelatedNodeID, srcRelateCfgGroup)
        {
            // An empty comment is accepted; only null is rejected, after the base constructor has
            // already taken the statistics arguments.
            if (null == srcComment)
            {
                throw new ArgumentNullException("srcComment");
            }

            this.Alert = srcAlert;
            this.Comments = srcComment;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public AlertModel(AlertModel src)
            : base(src)
        {
            // The base copy constructor has already been given src by the time this check runs.
            if (null == src)
            {
                throw new ArgumentNullException("src");
            }

            this.Alert = src.Alert;
            this.Comments = src.Comments;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Get or set Alert.
        /// </summary>
        [DataMember]
        public AbnormalAlert Alert { get; set; }

        /// <summary>
        /// Get or set Comments.
        /// </summary>
        [DataMember]
        public string Comments { get; set; }

        #endregion

        #region Methods
        /// <summary>
        /// ==
        /// </summary>
        public static bool operator ==(AlertModel obj1, AlertModel obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// !=
        /// </summary>
        public static bool operator !=(AlertModel obj1, AlertModel obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Clone
        /// </summary>
        public override object Clone()
        {
            return new AlertModel(this);
        }

        /// <summary>
        /// Equals By IEquatable&lt;AlertModel&gt;
        /// </summary>
        public bool Equals(AlertModel other)
        {
            if (object.ReferenceEquals(null, other))
            {
                return false;
            }

            // Comments is compared with string ==, which is ordinal and case-sensitive, so
            // comments "High" and "high" make two models unequal even when their Alert values
            // match.
            return base.Equals(other)
                && this.Alert == other.Alert
                && this.Comments == other.Comments;
        }

        /// <summary>
        /// Equals
        /// </summary>
        public override bool Equals(object obj)
        {
            // The as cast yields null for any object that is not an AlertModel, and the typed
            // overload turns that null into false.
            return this.Equals(obj as AlertModel);
        }

        /// <summary>
        /// GetHashCode
        /// </summary>
        public override int GetHashCode()
        {
            // Hashing only Alert keeps equal models hashing alike, since equality requires
            // matching Alert values; models that differ only in Comments or base statistics get
            // the same hash.
            return this.Alert.GetHashCode();
        }
        #endregion
    }
}
