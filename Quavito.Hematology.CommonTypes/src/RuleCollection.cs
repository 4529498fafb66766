using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// Rule collection.
    /// </summary>
    public class RuleCollection : ICloneable, IEquatable<RuleCollection>,IConfigData
    {
        #region Member Variables
        /// <summary>
        /// Owned list. Both copying constructors fill it with clones, so no Rule instance is shared
        /// with the source.
        /// </summary>
        private List<Rule> rules;
        private readonly string templateName = "RuleCollection";
        #endregion

        #region Constructor and Destructor
        /// <summary>
        /// Initializes a new instance of the RuleCollection class.
        /// </summary>
        public RuleCollection()
        {
            this.rules = new List<Rule>();
        }

        /// <summary>
        /// Initializes a new instance of the RuleCollection class.
        /// </summary>
        /// <param name="srcRules">Source rules</param>
        public RuleCollection(IList<Rule> srcRules)
        {
            if (srcRules == null)
            {
                throw new ArgumentNullException("srcRules");
            }
            // Each rule goes through its Clone, so later edits to the caller's list or its rules
            // do not reach this collection. An empty source gives an empty collection.
            this.rules = srcRules.Select(r => (Rule)r.Clone()).ToList();
        }

        /// <summary>
        /// Initializes a new instance of the RuleCollection class.
        /// </summary>
        /// <param name="src">Source Rule collection</param>
        public RuleCollection(RuleCollection src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }
            this.rules = src.rules.Select(r => (Rule)r.Clone()).ToList();
        }
        #endregion

        #region Properties
        public string TemplateName
        {
            get { return this.templateName; }
        }

        /// <summary>
        /// Gets collection rules
        /// </summary>
        public IList<Rule> Rules
        {
            // Returns the live list. Adding or removing rules through it changes this collection's
            // equality and hash.
            get { return this.rules; }
        }
        #endregion

        #region Operators Overload
        /// <summary>
        /// Rule collection "Equals" operator.
        /// </summary>
        /// <param name="obj1">First rule collection</param>
        /// <param name="obj2">Second rule collection</param>
        /// <returns>Returns true if Equals, otherwise returns false.</returns>
        public static bool operator ==(RuleCollection obj1, RuleCollection obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Rule collection "NotEquals" operator
        /// </summary>
        /// <param name="obj1">First rule collection</param>
        /// <param name="obj2">Second rule collection</param>
        /// <returns>Returns true if not equals, otherwise returns false.</returns>
        public static bool operator !=(RuleCollection obj1, RuleCollection obj2)
        {
            return !ObjectHelper.Equals(obj1,obj2);
        }
        #endregion
        /// <summary>
        /// Writes one array under the "Rules" key, with one embedded entry per rule, in list order.
        /// </summary>
        public ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary rules_node = new ConfigStoreDictionary();
            foreach (var field in fieldmaps)
            {
                rules_node.Add(field, new ConfigNode(ConfigNodeStyle.ArrayStyle));
            }

            {
                // The array's describe node comes from a default Rule and is written even when the
                // collection is empty.
                rules_node[fieldmaps[0]].ArrayDescribeNode = new ConfigNode(new Rule().ToStoreObject());
            }
            {
                foreach (var item in rules)
                {
                    rules_node[fieldmaps[0]].ArrayNode.Add(new ConfigNode(item.ToStoreObject()));
                }
            }


            return rules_node;
        }

        public bool ToConfigObject(ConfigStoreDictionary storeObj)
        {
            if (null == storeObj)
            {
                throw new ArgumentNullException("storeObj");
            }

            // Existing rules are dropped before loading. If a rule fails to load, the method
            // returns false and the collection keeps only the rules read before it.
            this.rules.Clear();
            {
                foreach (var item in storeObj[fieldmaps[0]].ArrayNode)
                {
                    Rule rule = new Rule();
                    if (!rule.ToConfigObject(item.EmbedNode))
                    {
                        return false;
                    }
                    this.rules.Add(rule);
                }
            }
            return true;
        }
        #region ICloneable Members
        /// <summary>
        /// Creates a cloned object of the current rule collection object.
        /// </summary>
        /// <returns>Returns the cloned object of the current rule collection object.</returns>
        public object Clone()
        {
            return new RuleCollection(this);
        }

        #endregion

        #region IEquatable<RuleCollection> Members

        /// <summary>
        /// Determines whether the current rule collection is equal to the specified rule collection.
        /// </summary>
        /// <param name="other">Specified rule collection to compares.
        /// If null, method just returns false.</param>
        /// <returns>Returns true if the current rule collection is equal to the specified rule collection;
        ///  otherwise returns false.</returns>
        public bool Equals(RuleCollection other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // Only the rule lists are compared, since the template name is a constant.
            return CollectionAdditory.UniqueCollectionEquals(this.rules, other.rules);
        }
        #endregion

        #region Object Members
        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">Specified object to compares.
        /// If null, method just returns false.</param>
        /// <returns>Returns true if the specified object is equal to the current object;
        ///  otherwise returns false. </returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as RuleCollection);
        }

        /// <summary>
        /// Gets hash code for this Rule collection object. Overridden from System.Object type. 
        /// </summary>
        /// <returns>Returns hash code for this Rule collection object.</returns>
        public override int GetHashCode()
        {
            // The hash is only the rule count. Collections of the same size share a hash, and the
            // value shifts whenever rules are added or removed.
            return rules.Count;
        }
        #endregion

        /// <summary>
        /// Key names used by both ToStoreObject and ToConfigObject. Changing an entry changes the
        /// key looked up in data saved earlier.
        /// </summary>
        private static string[] fieldmaps = new string[]
        {
            "Rules"
        };
    }
}
