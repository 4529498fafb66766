/*
 * Pairs a parameter ID with its unit text and converts that pair to and from a
 * ConfigStoreDictionary. ToStoreObject writes the two values under the keys in fieldmap, and
 * ToConfigObject reads them back under the same keys, so the names and order in fieldmap tie the
 * two methods together. Clone goes through the copy constructor, and equality and hashing are
 * decided by the two strings.
 */
using System;
using System.Globalization;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;
using IConfigData = Quavito.Hematology.ConfigService.IConfigData;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// <para>参数单位对象</para>
    /// </summary>
    public class ParameterUnit : IConfigData, IEquatable<ParameterUnit>, ICloneable
    {
        #region IConfigData Members
        /// <summary>
        /// Fixed name returned through TemplateName for the IConfigData contract.
        /// </summary>
        private readonly String templateName = @"ParameterUnit";

        /// <summary>
        /// 数据项目
        /// </summary>
        public String TemplateName
        {
            get { return templateName; }
        }
        #endregion IConfigData Members

        #region 构造

        /// <summary>
        /// 构造函数
        /// </summary>
        public ParameterUnit()
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="srcID"></param>
        /// <param name="srcUnit"></param>
        public ParameterUnit(string srcID, string srcUnit)
        {
            // The ID must be non-empty, but the unit may be an empty string; only a null unit is
            // rejected.
            if (String.IsNullOrEmpty(srcID))
            {
                throw new ArgumentNullException("srcID");
            }
            if (srcUnit == null)
            {
                throw new ArgumentNullException("srcUnit");
            }

            id = srcID;
            unit = srcUnit;
        }

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="src"></param>
        public ParameterUnit(ParameterUnit src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            // Reads the source's fields directly, so no validation runs on the copy.
            id = src.id;
            unit = src.unit;
        }
        #endregion 构造

        #region 公共属性

        /// <summary>
        /// Starts empty, so a parameterless instance does not return null. The setter accepts any
        /// value, null included.
        /// </summary>
        private String id = String.Empty;

        /// <summary>
        /// 参数ID
        /// </summary>
        public String ID
        {
            get
            {
                return id;
            }

            set
            {
                id = value;
            }
        }

        private String unit = String.Empty;

        /// <summary>
        /// 单位
        /// </summary>
        public String Unit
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
        #endregion 公共属性

        #region Operators

        /// <summary>
        /// Equality
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <returns></returns>
        public static bool operator ==(ParameterUnit obj1, ParameterUnit obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Inequality
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <returns></returns>
        public static bool operator !=(ParameterUnit obj1, ParameterUnit obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }
        #endregion Operators
        #region IConfigData Members

        /// <summary>
        /// 转为存储格式
        /// </summary>
        /// <returns></returns>
        public ConfigStoreDictionary ToStoreObject()
        {
            var t = new ConfigStoreDictionary();
            // Key order follows fieldmap: index 0 holds the ID and index 1 the unit.
            t.Add(fieldmap[0], new ConfigNode(id));
            t.Add(fieldmap[1], new ConfigNode(unit));
            return t;
        }

        /// <summary>
        /// Shared by ToStoreObject and ToConfigObject, so renaming a key here changes both the
        /// written layout and the expected layout.
        /// </summary>
        static String[] fieldmap = new[] { @"ID", @"Unit" };

        /// <summary>
        /// 转为配置格式
        /// </summary>
        /// <param name="storeObject"></param>
        /// <returns></returns>
        public bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException(@"storeObject");
            }

            // Both keys are read through the dictionary indexer. The method returns true whenever
            // it gets past the null check.
            id = storeObject[fieldmap[0]].ValueNode;
            unit = storeObject[fieldmap[1]].ValueNode;

            return true;
        }
        #endregion

        #region ICloneable Members

        /// <summary>
        /// Clone
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            return new ParameterUnit(this);
        }
        #endregion

        #region IEquatable<ParameterUnit> Members

        /// <summary>
        /// Compare to another ParameterUnit object
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(ParameterUnit other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            // Compares both fields ordinally and case-sensitively. Two parameterless instances are
            // equal because both start with empty strings.
            return id == other.id && unit == other.unit;
        }
        #endregion

        #region Object Members

        /// <summary>
        /// Compare to another object
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            return Equals(obj as ParameterUnit);
        }

        /// <summary>
        /// ToString
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return String.Format(CultureInfo.CurrentCulture, @"ParameterUnit(id={0}, unit={1})", id, unit);
        }

        /// <summary>
        /// HashCode
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Hashes the ID only, which agrees with Equals. The ID must be non-null for this call.
            return id.GetHashCode();
        }
        #endregion
    }
}
