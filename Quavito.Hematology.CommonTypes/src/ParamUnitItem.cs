namespace Quavito.Hematology.CommonTypes
{
    using System;
    using Quavito.Hematology.ConfigService;
    using Quavito.Hematology.Utility;
    using System.Globalization;

    /// <summary>
    /// Pairs one parameter name with its unit text. It is the element type of a
    /// CustomParamUnitCollection's item list.
    /// </summary>
    public class ParamUnitItem : IConfigData, IEquatable<ParamUnitItem>
    {
        private static string[] fieldmap = new[] { "ParamName", "Unit" };
        private readonly string templateName = "ParamUnitItem";
        /// <summary>
        /// Both values start empty rather than null, so a fresh item can be hashed and stored
        /// without error.
        /// </summary>
        private string paramName = string.Empty;

        private string unit = string.Empty;

        public ParamUnitItem()
        {
        }

        /// <summary>
        /// Gets the name of the template.
        /// </summary>
        /// <value>The name of the template.</value>
        public string TemplateName
        {
            get { return templateName; }
        }

        public string ParamName
        {
            get
            {
                return paramName;
            }

            set
            {
                paramName = value;
            }
        }

        public string Unit
        {
            get
            {
                return unit;
            }

            set
            {
                unit = value;
            }
        }

        /// <summary>
        /// Implements the operator ==.
        /// </summary>
        /// <param name="obj1">The obj1.</param>
        /// <param name="obj2">The obj2.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator ==(ParamUnitItem obj1, ParamUnitItem obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Implements the operator !=.
        /// </summary>
        /// <param name="obj1">The obj1.</param>
        /// <param name="obj2">The obj2.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator !=(ParamUnitItem obj1, ParamUnitItem obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// To the store object.
        /// </summary>
        /// <returns>Store Object</returns>
        public ConfigStoreDictionary ToStoreObject()
        {
            var storeObject = new ConfigStoreDictionary();
            // These keys come from fieldmap and must match the ones read back in ToConfigObject.
            storeObject[fieldmap[0]] = new ConfigNode(paramName);
            storeObject[fieldmap[1]] = new ConfigNode(unit);
            return storeObject;
        }

        /// <summary>
        /// Config the store object ,and the result is assigned to parameters.
        /// </summary>
        /// <param name="storeObject">store object.</param>
        /// <returns>true , if the operation is success</returns>
        public bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (null == storeObject)
            {
                throw new ArgumentNullException("storeObject");
            }

            // Values are taken exactly as stored, without validation, so this method always
            // returns true for a non-null store object.
            this.paramName = storeObject[fieldmap[0]].ValueNode;
            this.unit = storeObject[fieldmap[1]].ValueNode;
            return true;
        }

        /// <summary>
        /// Compare current instance with another instance
        /// </summary>
        /// <param name="other">other instance</param>
        /// <returns>
        ///   <c>true</c> if [is same] [the specified other]; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(ParamUnitItem other)
        {
            // Names and units are compared ordinally, so a difference in case makes two items
            // unequal.
            return !ReferenceEquals(other, null)
                && this.paramName == other.paramName
                && this.unit == other.unit;
        }

        /// <summary>
        /// Compare current instance with some instance
        /// </summary>
        /// <param name="obj">some instance</param>
        /// <returns>equal , if all parameters in instance is same ,else not equal</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as ParamUnitItem);
        }

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        /// <returns>hash code</returns>
        public override int GetHashCode()
        {
            // Hashing only the name stays consistent with Equals. It throws NullReferenceException
            // if ParamName has been set to null.
            return this.paramName.GetHashCode();
        }

        /// <summary>
        /// Format to string with basic values
        /// </summary>
        /// <returns>
        /// Type name with basic values
        /// </returns>
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "ParamUnitItem(paramName={0}, unit={1})", this.paramName, this.unit);
        }
    }
}
