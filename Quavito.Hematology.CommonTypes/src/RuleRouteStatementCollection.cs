using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// Holds route statements and the relations between them. Copies are deep, and it can be saved
    /// to and loaded from configuration.
    /// </summary>
    public class RuleRouteStatementCollection : ICloneable, IEquatable<RuleRouteStatementCollection>, IConfigData
    {
        /// <summary>
        /// Used for specific config data value converting.
        /// </summary>
        private static string[] fieldmaps = new string[]
        {
            "Statements",
            "Relations",
        };

        /// <summary>
        /// Used for identifying the IConfigData is RuleRouteStatementCollection or descendant object, this is the name C++ program known.
        /// </summary>
        private readonly string templateName = "RuleRouteStatementCollection";

        #region Properties

        // The statements list that will be referenced be RuleRouteStatementRelation in Relations property. StatementID's string.Empty is identified the start statement.
        private List<RuleRouteStatement> statements;

        // The RuleRouteStatementRelation list: StatementID1 is the Source Statement, StatementID2 is the target Statement, the value of ExpectResult is identified the target Statement can belong to.
        // But in every case, if the RuleRouteStatementResult value of target Statement is equal with ExpectResult, the Source Statement is fail.
        private List<RuleRouteStatementRelation> relations;

        #endregion Properties

        #region Construct

        /// <summary>
        /// Constructed the RuleRouteStatementCollection the empty instance.
        /// </summary>
        public RuleRouteStatementCollection()
        {
            // The fields have no initializers, so every constructor must create both lists. The
            // other members dereference them without null checks.
            this.statements = new List<RuleRouteStatement>();
            this.relations = new List<RuleRouteStatementRelation>();
        }

        /// <summary>
        /// Constructed the RuleRouteStatementCollection by the specific argument.
        /// </summary>
        /// <param name="srcStatements">The source statements list.</param>
        /// <param name="srcRelations">The source relation list.</param>
        public RuleRouteStatementCollection(IList<RuleRouteStatement> srcStatements, IList<RuleRouteStatementRelation> srcRelations)
        {
            // Both lists are required, though either may be empty.
            if (srcStatements == null)
            {
                throw new ArgumentNullException("srcStatements");
            }

            if (srcRelations == null)
            {
                throw new ArgumentNullException("srcRelations");
            }

            // Statements and relations are cloned one by one, so the caller's lists and items stay
            // independent of this collection.
            this.statements = srcStatements.Select<RuleRouteStatement, RuleRouteStatement>(s => (RuleRouteStatement)s.Clone()).ToList();
            this.relations = srcRelations.Select<RuleRouteStatementRelation, RuleRouteStatementRelation>(r => (RuleRouteStatementRelation)r.Clone()).ToList();
        }

        /// <summary>
        /// Copy constructor: construct the RuleRouteStatementCollection object by a specific one.
        /// </summary>
        /// <param name="src">The RuleRouteStatementCollection object to clone.</param>
        public RuleRouteStatementCollection(RuleRouteStatementCollection src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            this.statements = src.statements.Select<RuleRouteStatement, RuleRouteStatement>(s => (RuleRouteStatement)s.Clone()).ToList();
            this.relations = src.relations.Select<RuleRouteStatementRelation, RuleRouteStatementRelation>(r => (RuleRouteStatementRelation)r.Clone()).ToList();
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
        ///  Get the property Statements reference.It's a readonly property.
        /// </summary>
        public List<RuleRouteStatement> Statements
        {
            // This returns the live list. Callers change the collection's contents through it.
            get { return this.statements; }
        }

        /// <summary>
        /// Get the property Relations reference.It's a readonly property.
        /// </summary>
        public List<RuleRouteStatementRelation> Relations
        {
            get { return this.relations; }
        }

        #region Equality Operator Overloading

        public static bool operator ==(RuleRouteStatementCollection obj1, RuleRouteStatementCollection obj2)
        {
            return ObjectHelper.Equals<RuleRouteStatementCollection>(obj1, obj2);
        }

        public static bool operator !=(RuleRouteStatementCollection obj1, RuleRouteStatementCollection obj2)
        {
            return !ObjectHelper.Equals<RuleRouteStatementCollection>(obj1, obj2);
        }

        #endregion Equality Operator Overloading

        #region IConfigData Members

        /// <summary>
        /// Convert emed config object to store config object.
        /// </summary>
        /// <returns>return RuleRouteStatementCollection store object.</returns>
        public ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary obj = new ConfigStoreDictionary();

            // Statements are written before relations. Keys come from fieldmaps by index, and
            // ToConfigObject reads them back the same way.
            obj.Add(fieldmaps[0], new ConfigNode(ConfigNodeStyle.ArrayStyle));
            obj[fieldmaps[0]].ArrayDescribeNode = new ConfigNode(new RuleRouteStatement().ToStoreObject());
            foreach (var statement in this.statements)
            {
                obj[fieldmaps[0]].ArrayNode.Add(new ConfigNode(statement.ToStoreObject()));
            }

            obj.Add(fieldmaps[1], new ConfigNode(ConfigNodeStyle.ArrayStyle));
            obj[fieldmaps[1]].ArrayDescribeNode = new ConfigNode(new RuleRouteStatementRelation().ToStoreObject());
            foreach (var relation in this.relations)
            {
                obj[fieldmaps[1]].ArrayNode.Add(new ConfigNode(relation.ToStoreObject()));
            }

            return obj;
        }

        /// <summary>
        /// Convert the store config object to the emed one.
        /// </summary>
        /// <param name="storeObj">The StoreObject.</param>
        /// <returns>return whether succeed to convert.</returns>
        public bool ToConfigObject(ConfigStoreDictionary storeObj)
        {
            if (storeObj == null)
            {
                throw new ArgumentNullException("storeObj");
            }

            // Statements are reloaded before relations. If a relation fails to convert, the
            // statements are already replaced while relations are only partly loaded.
            this.statements.Clear();
            foreach (var obj in storeObj[fieldmaps[0]].ArrayNode)
            {
                RuleRouteStatement uniqueStatement = new RuleRouteStatement();
                if (!uniqueStatement.ToConfigObject(obj.EmbedNode))
                {
                    return false;
                }

                this.statements.Add(uniqueStatement);
            }

            this.relations.Clear();
            foreach (var obj in storeObj[fieldmaps[1]].ArrayNode)
            {
                RuleRouteStatementRelation statementRelation = new RuleRouteStatementRelation();
                if (!statementRelation.ToConfigObject(obj.EmbedNode))
                {
                    return false;
                }

                this.relations.Add(statementRelation);
            }

            return true;
        }

        #endregion IConfigData Members

        #region ICloneable Members

        /// <summary>
        /// Clone the RuleRouteStatementCollection deeply.
        /// </summary>
        /// <returns>return a object that same to current instance.</returns>
        public object Clone()
        {
            return new RuleRouteStatementCollection(this);
        }

        #endregion ICloneable Members

        #region IEquatable<RuleRouteStatementCollection> Members

        /// <summary>
        /// Compare current instance with the other RuleRouteStatementCollection object.
        /// </summary>
        /// <param name="other">The object to compare with
        /// current instance.</param>
        /// <returns>return whether the current instance is equal to the
        /// specifiled object.</returns>
        public bool Equals(RuleRouteStatementCollection other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }
            else
            {
                // Statements and relations must both match for the collections to be equal.
                return CollectionAdditory.UniqueCollectionEquals<RuleRouteStatement>(this.statements, other.statements)
                    && CollectionAdditory.UniqueCollectionEquals<RuleRouteStatementRelation>(this.relations, other.relations);
            }
        }

        #endregion IEquatable<RuleRouteStatementCollection> Members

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
            return this.Equals(obj as RuleRouteStatementCollection);
        }

        /// <summary>
        /// Calculate the hash code of current instance. It's necessary to override the method when override operator Equals.
        /// </summary>
        /// <returns>The hash code of current instance.</returns>
        public override int GetHashCode()
        {
            // The hash depends only on the two counts. For example, 3 statements with 2 relations
            // and 1 statement with 4 relations both give 5. It changes whenever either list grows
            // or shrinks.
            return this.statements.Count + this.relations.Count;
        }

        #endregion Overridding Methods

        #endregion Other Methods
    }
}
