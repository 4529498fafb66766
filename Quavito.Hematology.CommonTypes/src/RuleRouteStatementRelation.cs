/*
 * Records a link from a parent statement id to a child statement id under a rule id. It converts
 * that link to and from a ConfigStoreDictionary using the three keys in fieldmaps. The constructor
 * requires a non-empty statement id but accepts empty child and rule ids. Equality compares all
 * three strings, and the hash code uses only the statement id.
 */
using System;
using System.Globalization;

using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// Describe the relationship from statementID to childStatementID.
    /// </summary>
    public class RuleRouteStatementRelation : ICloneable, IEquatable<RuleRouteStatementRelation>, IConfigData
    {
        #region Private Fields
        private readonly string templateName = "RuleRouteStatementRelation";

        /// <summary>
        /// All three ids start empty rather than null, so a default-constructed relation can be
        /// hashed and stored.
        /// </summary>
        private string statementID = string.Empty;
        private string childStatementID = string.Empty;
        private string ruleID = string.Empty;
        #endregion

        #region Constructors
        public RuleRouteStatementRelation()
        {
        }

        /// <summary>
        /// Only the statement id must be non-empty; an empty child or rule id passes, and only null
        /// is rejected.
        /// </summary>
        public RuleRouteStatementRelation(string srcStatementID, string srcChildStatementID, string srcRuleID)
        {
            if (string.IsNullOrEmpty(srcStatementID))
            {
                throw new ArgumentNullException("srcStatementID");
            }
            if (srcChildStatementID == null)
            {
                throw new ArgumentNullException("srcChildStatementID");
            }
            if (srcRuleID == null)
            {
                throw new ArgumentNullException("srcRuleID");
            }

            this.statementID = srcStatementID;
            this.childStatementID = srcChildStatementID;
            this.ruleID = srcRuleID;
        }

        /// <summary>
        /// Constructor of copy.
        /// </summary>
        /// <param name="src"></param>
        public RuleRouteStatementRelation(RuleRouteStatementRelation src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }
            this.statementID = src.statementID;
            this.childStatementID = src.childStatementID;
            this.ruleID = src.ruleID;
        }
        #endregion

        #region Public Properties
        public string TemplateName
        {
            get { return this.templateName; }
        }

        public string StatementID
        {
            // Read-only after construction; ToConfigObject is the only other place that assigns
            // it.
            get { return this.statementID; }
        }

        public string ChildStatementID
        {
            get { return this.childStatementID; }
            set { this.childStatementID = value; }
        }

        public string RuleID
        {
            get { return this.ruleID; }
            set { this.ruleID = value; }
        }
        #endregion

        #region Public Methods

        public static bool operator ==(RuleRouteStatementRelation obj1, RuleRouteStatementRelation obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(RuleRouteStatementRelation obj1, RuleRouteStatementRelation obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Each id is written as a plain value node under its fieldmaps key.
        /// </summary>
        public ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary objDict = new ConfigStoreDictionary();
            objDict.Add(fieldmaps[0], new ConfigNode(this.statementID));
            objDict.Add(fieldmaps[1], new ConfigNode(this.childStatementID));
            objDict.Add(fieldmaps[2], new ConfigNode(this.ruleID));
            return objDict;
        }

        /// <summary>
        /// Assigns all three ids straight from the value nodes with no checks, so an empty
        /// statement id the constructor would reject can be loaded. Every path that completes
        /// returns true.
        /// </summary>
        public bool ToConfigObject(ConfigStoreDictionary storeObj)
        {
            if (storeObj == null)
            {
                throw new ArgumentNullException("storeObj");
            }

            this.statementID = storeObj[fieldmaps[0]].ValueNode;
            this.childStatementID = storeObj[fieldmaps[1]].ValueNode;
            this.ruleID = storeObj[fieldmaps[2]].ValueNode;

            return true;
        }

        public object Clone()
        {
            return new RuleRouteStatementRelation(this);
        }

        public bool Equals(RuleRouteStatementRelation other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }
            // String equality here is ordinal and case-sensitive, so ids differing only in case
            // are different relations.
            return this.statementID == other.statementID
                && this.childStatementID == other.childStatementID
                && this.ruleID == other.ruleID;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as RuleRouteStatementRelation);
        }

        public override int GetHashCode()
        {
            // Uses only the statement id, which stays consistent with Equals because equal
            // relations share it.
            return this.statementID.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "RuleRouteStatementRelation(statementID={0}, childStatementID={1}, ruleID={2})", this.statementID, this.childStatementID, this.ruleID);
        }
        #endregion

        /// <summary>
        /// Key names for the stored form; reading and writing both index this array, so order and
        /// spelling must stay in step with stored data.
        /// </summary>
        private static readonly string[] fieldmaps = new string[]
        {
            "StatementID",
            "ChildStatementID",
            "RuleID",
        };
    }
}
