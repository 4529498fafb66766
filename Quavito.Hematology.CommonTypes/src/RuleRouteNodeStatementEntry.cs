using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// Describe the precondition and root statement id to excute.
    /// </summary>
    public class RuleRouteNodeStatementEntry : IEquatable<RuleRouteNodeStatementEntry>, ICloneable, IConfigData
    {
        /// <summary>
        /// Used for specific config data value converting.
        /// </summary>
        private static string[] fieldmaps = new string[]
        {
            "Precondition",
            "RootStatementID",
        };

        /// <summary>
        /// Used for identifying the IConfigData is RuleRouteNodeStatementEntry or descendant object, this is the name C++ program known.
        /// </summary>
        private readonly string templateName = "RuleRouteNodeStatementEntry";

        #region Properties

        // The precondition expression list: every precondition is a element describe {variable,operator,constant} only.
        private List<ExpressionElement> precondition = new List<ExpressionElement>();

        // The statement ID to route.
        private string rootStatementID = string.Empty;

        #endregion Properties

        #region Construct

        /// <summary>
        /// Constructed the RuleRouteNodeStatementEntry the empty instance.
        /// </summary>
        public RuleRouteNodeStatementEntry()
        {
        }

        /// <summary>
        /// Constructed the RuleRouteNodeStatementEntry by the specific argument.
        /// </summary>
        /// <param name="srcPrecondition">The precondition statement list.</param>
        /// <param name="srcRootStatementID">The root statement ID.</param>
        public RuleRouteNodeStatementEntry(IList<ExpressionElement> srcPrecondition, string srcRootStatementID)
        {
            // A null precondition list is rejected, but an empty list is allowed.
            if (srcPrecondition == null)
            {
                throw new ArgumentNullException("srcPrecondition");
            }

            // The root statement ID must be non-empty here. The setter and ToConfigObject do not
            // enforce this.
            if (string.IsNullOrEmpty(srcRootStatementID))
            {
                throw new ArgumentNullException("srcRootStatementID");
            }

            // Preconditions are cloned so this entry does not share elements with the caller's
            // list.
            this.precondition.AddRange(srcPrecondition.Select<ExpressionElement, ExpressionElement>(e => (ExpressionElement)e.Clone()));
            this.rootStatementID = srcRootStatementID;
        }

        /// <summary>
        /// Copy constructor: construct the RuleRouteNodeStatementEntry object by a specific one.
        /// </summary>
        /// <param name="src">The RuleRouteNodeStatementEntry to clone.</param>
        public RuleRouteNodeStatementEntry(RuleRouteNodeStatementEntry src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }
            // The copy constructor skips the root ID check, so an empty default entry can still be
            // cloned.
            this.precondition.AddRange(src.precondition.Select<ExpressionElement, ExpressionElement>(e => (ExpressionElement)e.Clone()));
            this.rootStatementID = src.rootStatementID;
        }

        #endregion Construct

        #region Other Methods

        /// <summary>
        /// Get the property templateName value.
        /// </summary>
        public string TemplateName
        {
            get { return this.templateName; }
        }

        /// <summary>
        /// Get the property Precondition reference.It's a readonly property.
        /// </summary>
        public IList<ExpressionElement> Precondition
        {
            // This is the live list exposed as IList. Changes made through it alter this entry and
            // its equality.
            get { return this.precondition; }
        }

        /// <summary>
        /// Gets or sets the statement ID to route.
        /// </summary>
        public string RootStatementID
        {
            get { return this.rootStatementID; }
            set { this.rootStatementID = value; }
        }

        #region Equality Operator Overloading

        public static bool operator ==(RuleRouteNodeStatementEntry obj1, RuleRouteNodeStatementEntry obj2)
        {
            return ObjectHelper.Equals<RuleRouteNodeStatementEntry>(obj1, obj2);
        }

        public static bool operator !=(RuleRouteNodeStatementEntry obj1, RuleRouteNodeStatementEntry obj2)
        {
            return !ObjectHelper.Equals<RuleRouteNodeStatementEntry>(obj1, obj2);
        }

        #endregion Equality Operator Overloading

        #region ICloneable Members

        /// <summary>
        /// Clone the RuleRouteNodeStatementEntry deeply.
        /// </summary>
        /// <returns>return a object that same to current instance.</returns>
        public object Clone()
        {
            return new RuleRouteNodeStatementEntry(this);
        }

        #endregion

        #region IConfigData Members

        /// <summary>
        /// Convert current RuleRouteNodeStatementEntry object to store object.
        /// </summary>
        /// <returns>return the store object that described the current RuleRouteNodeStatementEntry.</returns>
        public ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary ret = new ConfigStoreDictionary();

            // The precondition array is written first, then the root ID. Keys come from fieldmaps
            // by index, and ToConfigObject reads the same indexes.
            ret.Add(fieldmaps[0], new ConfigNode(ConfigNodeStyle.ArrayStyle));
            // The describe node is built from an empty ExpressionElement and is written even when
            // there are no preconditions.
            ret[fieldmaps[0]].ArrayDescribeNode = new ConfigNode(new ExpressionElement().ToStoreObject());
            this.precondition.ForEach(e => ret[fieldmaps[0]].ArrayNode.Add(new ConfigNode(e.ToStoreObject())));

            ret.Add(fieldmaps[1], new ConfigNode(this.rootStatementID));

            return ret;
        }

        /// <summary>
        /// Convert the store object to the current RuleRouteNodeStatementEntry config object.
        /// </summary>
        /// <param name="storeObj">The store object is described the RuleRouteNodeStatementEntry config object.</param>
        /// <returns>return whether succeed to convert.</returns>
        public bool ToConfigObject(ConfigStoreDictionary storeObj)
        {
            if (storeObj == null)
            {
                throw new ArgumentNullException("storeObj");
            }

            // The root statement ID is read only after every element converts. On a false return
            // it keeps its previous value, while the precondition list holds only the elements
            // read before the failure.
            this.precondition.Clear();
            foreach (var obj in storeObj[fieldmaps[0]].ArrayNode)
            {
                ExpressionElement element = new ExpressionElement();
                if (!element.ToConfigObject(obj.EmbedNode))
                {
                    return false;
                }

                this.precondition.Add(element);
            }

            this.rootStatementID = storeObj[fieldmaps[1]].ValueNode;

            return true;
        }

        #endregion

        #region IEquatable<RuleRouteNodeStatementEntry> Members

        /// <summary>
        /// Indicates whether the current RuleRouteNodeStatementEntry object is equal to another RuleRouteNodeStatementEntry object of the same type.
        /// </summary>
        /// <param name="other">An RuleRouteNodeStatementEntry object to compare with this RuleRouteNodeStatementEntry.</param>
        /// <returns>return true if the current RuleRouteNodeStatementEntry object is equal to the other parameter; otherwise, false.</returns>
        public bool Equals(RuleRouteNodeStatementEntry other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }
            else
            {
                // Preconditions must match element by element in the same order.
                return this.precondition.SequenceEqual(other.precondition)
                    && this.rootStatementID == other.rootStatementID;
            }
        }

        #endregion

        #region Overridding Methods

        /// <summary>
        /// Compare current instance with the other object.
        /// </summary>
        /// <param name="obj">The object to compare with
        /// current instance.</param>
        /// <returns>return whether the current instance is equal to the
        /// specifiled object.</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as RuleRouteNodeStatementEntry);
        }

        /// <summary>
        /// Calculate the hash code of current instance. It's necessary to override the method when override operator Equals.
        /// </summary>
        /// <returns>The hash code of current instance.</returns>
        public override int GetHashCode()
        {
            // Only the root ID feeds the hash. Entries equal under Equals share a root ID, so
            // their hashes agree.
            return this.rootStatementID.GetHashCode();
        }

        /// <summary>
        /// Returns a System.String that represents the current RuleRouteNodeStatementEntry.
        /// </summary>
        /// <returns>return the string that describe the RuleRouteNodeStatementEntry.</returns>
        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, 
                "RuleRouteNodeStatementEntry(this.precondition={0}, rootStatementID={1})", 
                Rule.ToExpressionText(this.precondition), this.rootStatementID);
        }

        #endregion Overridding Methods

        #endregion Other Methods
    }
}
