namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Quavito.Hematology.ConfigService;
    using Quavito.Hematology.Utility;

    /// <summary>
    /// Holds the units for the parameters of one analysis-mode group as an ordered list of name and
    /// unit pairs.
    /// </summary>
    public class CustomParamUnitCollection : IConfigData, IEquatable<CustomParamUnitCollection>
    {
        private static string[] fieldmap = new[] { "IVDType", "Items" };
        private readonly string templateName = "UnitCollection";
        private AnalyzeModeGroup type;
        private List<ParamUnitItem> items;

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomParamUnitCollection"/> class.
        /// </summary>
        public CustomParamUnitCollection()
        {
            items = new List<ParamUnitItem>();
        }

        /// <summary>
        /// Gets the name of the template.
        /// </summary>
        /// <value>The name of the template.</value>
        public string TemplateName
        {
            get { return templateName; }
        }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        public AnalyzeModeGroup Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// Gets or sets the custom param units.
        /// </summary>
        /// <value>The custom param units.</value>
        public Dictionary<string, string> CustomParamUnits
        {
            get
            {
                // The dictionary is built fresh on each call. Two items with the same ParamName,
                // which a loaded file can contain, make ToDictionary throw ArgumentException.
                return this.items.ToDictionary(p => p.ParamName, p => p.Unit);
            }

            set
            {
                // This replaces the whole list. A null dictionary throws ArgumentNullException.
                this.items = value.Select(p => new ParamUnitItem() { ParamName = p.Key, Unit = p.Value }).ToList();
            }
        }

        /// <summary>
        /// Implements the operator ==.
        /// </summary>
        /// <param name="obj1">The obj1.</param>
        /// <param name="obj2">The obj2.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator ==(CustomParamUnitCollection obj1, CustomParamUnitCollection obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Implements the operator !=.
        /// </summary>
        /// <param name="obj1">The obj1.</param>
        /// <param name="obj2">The obj2.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator !=(CustomParamUnitCollection obj1, CustomParamUnitCollection obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Finds the parameter unit.
        /// </summary>
        /// <param name="parameterName">Name of the parameter.</param>
        /// <returns>the parameter unit.</returns>
        public string FindParameterUnit(string parameterName)
        {
            if (string.IsNullOrEmpty(parameterName))
            {
                throw new ArgumentNullException("parameterName");
            }

            // The match is ordinal and case-sensitive. With repeated names the first item in list
            // order wins, and null is returned when nothing matches.
            var itemFound = items.FirstOrDefault(i => { return i.ParamName == parameterName; });

            if (itemFound != null)
            {
                return itemFound.Unit;
            }

            return null;
        }

        /// <summary>
        /// To the store object.
        /// </summary>
        /// <returns>Store Object.</returns>
        public ConfigStoreDictionary ToStoreObject()
        {
            var storeObject = new ConfigStoreDictionary();
            storeObject[fieldmap[0]] = new ConfigNode(type.ToString());

            storeObject[fieldmap[1]] = new ConfigNode(ConfigNodeStyle.ArrayStyle);
            // An empty item's store object serves as the element template of the stored array.
            storeObject[fieldmap[1]].ArrayDescribeNode = new ConfigNode(new ParamUnitItem().ToStoreObject());

            foreach (var dicitem in this.items)
            {
                storeObject[fieldmap[1]].ArrayNode.Add(new ConfigNode(dicitem.ToStoreObject()));
            }

            return storeObject;
        }

        /// <summary>
        /// Config the store object ,and the result is assigned to parameters.
        /// </summary>
        /// <param name="storeObject">store object</param>
        /// <returns>
        /// true , if the operation is success
        /// </returns>
        public bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (null == storeObject)
            {
                throw new ArgumentNullException("storeObject");
            }

            // Unlike the parent configuration, the group name is parsed ignoring case, and numeric
            // strings are accepted too. A failed parse resets the type to the enum default.
            if (!Enum.TryParse<AnalyzeModeGroup>(storeObject[fieldmap[0]].ValueNode, true, out type))
            {
                return false;
            }

            // The list is cleared first, so a false return leaves only the items read before the
            // failing one.
            this.items.Clear();

            foreach (var node in storeObject[fieldmap[1]].ArrayNode)
            {
                var item = new ParamUnitItem();
                if (!item.ToConfigObject(node.EmbedNode))
                {
                    return false;
                }

                this.items.Add(item);
            }

            return true;
        }

        /// <summary>
        /// Compare current instance with another instance
        /// </summary>
        /// <param name="other">other instance</param>
        /// <returns>
        ///   <c>true</c> if [is same] [the specified other]; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(CustomParamUnitCollection other)
        {
            return !ReferenceEquals(other, null)
                && this.type == other.type
                && CollectionAdditory.UniqueCollectionEquals(this.items, other.items);
        }

        /// <summary>
        /// Compare current instance with some instance
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>Same, if all parameters in instance is same ,else not same</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as CustomParamUnitCollection);
        }

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        /// <returns>hash code</returns>
        public override int GetHashCode()
        {
            // Equal collections share a type, so hashing on the type alone stays consistent with
            // Equals.
            return type.GetHashCode();
        }
    }
}
