using System;
using System.Globalization;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// Holds one parameter's name, value and unit. Equality needs all three to match, while the
    /// hash uses the name alone, so equal instances always share a hash.
    /// </summary>
    public class ParameterResult :IEquatable<ParameterResult>
    {
        string name = string.Empty;
        object result = string.Empty;
        string unit = string.Empty;
        public ParameterResult(string srcName, object srcResult, string srcUnit)
        {
            name = srcName;
            result = srcResult;
            unit = srcUnit;
        }

        /// <summary>
        /// Gets or Sets 参数名字。
        /// </summary>
        public string Name { get { return name; } set { name = value; } }

        /// <summary>
        /// Gets or Sets 参数结果。
        /// </summary>
        public object Result { get { return result; } set { result = value; } }

        /// <summary>
        ///  Gets or Sets 参数单位。
        /// </summary>
        public string Unit { get { return unit; } set { unit = value; } }

        /// <inheritdoc />
        public static bool operator ==(ParameterResult obj1, ParameterResult obj2)
        {
            // ReSharper disable once RedundantNameQualifier
            return Utility.ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        ///  Compares two objects does not equals belongs to the same class.
        /// </summary>
        public static bool operator !=(ParameterResult obj1, ParameterResult obj2)
        {
            // ReSharper disable once RedundantNameQualifier
            return !Utility.ObjectHelper.Equals(obj1, obj2);
        }

        /// <inheritdoc />
        public bool Equals(ParameterResult other)
        {
            // A null other gives false. Result goes through object.Equals, so a boxed 5 equals
            // another boxed 5, but a boxed int 5 does not equal a boxed double 5.0.
            return !ReferenceEquals(other, null) && name == other.name &&
            Equals(result, other.result) && unit == other.unit;
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            return Equals(obj as ParameterResult);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Name is settable. Changing it while the instance is in a hash set or is a dictionary
            // key makes it unfindable there. A null name makes this throw.
            return name.GetHashCode();
        }

        /// <inheritdoc />
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "ParameterResult(name={0}, result={1}, unit={2})",
                new object[] {name, result, unit});
        }
    }
}
