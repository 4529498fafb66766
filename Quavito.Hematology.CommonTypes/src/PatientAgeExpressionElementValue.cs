/*
 * Holds one age-and-unit operand of a patient-age condition and converts it to and from a
 * ConfigStoreDictionary keyed by the names in fieldmap. ToStoreObject writes the age as
 * invariant-culture text, or an empty string when it is null, and writes the type as its enum
 * name. ToConfigObject reads the same two keys back, so a stored object reloads to an equal one.
 * Equality compares both fields, while the hash uses only the type, so equal objects still get
 * equal hashes. Clone and the copy constructor produce a separate instance with the same two
 * values.
 */
using System;
using System.Globalization;
using System.Linq;
using Quavito.Hematology.ConfigService;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 患者年龄条件表达式的元素值
    /// </summary>
    public class PatientAgeExpressionElementValue : ConfigService.IConfigData, IEquatable<PatientAgeExpressionElementValue>, System.ICloneable
    {
        /// <summary>
        /// Store keys shared by ToStoreObject and ToConfigObject: index 0 holds the age and index 1
        /// the age type, and reordering them swaps what each key reads.
        /// </summary>
        private static string[] fieldmap = 
            {
                "Age",
                "Type"
            };

        /// <summary>
        /// Null means no age value; it round-trips through the store as an empty string.
        /// </summary>
        private double? age;
        private AgeType type;
        //Template name
        private readonly string templateName = "PatientAgeExpressionElementValue";

        /// <summary>
        /// 创建一个新的 PatientAgeExpressionElementValue 类实例
        /// </summary>
        public PatientAgeExpressionElementValue()
        { }

        /// <summary>
        /// 使用指定的参数创建一个新的 PatientAgeExpressionElementValue 类实例
        /// </summary>
        /// <param name="srcAge">年龄值</param>
        /// <param name="srcType">年龄类型</param>
        public PatientAgeExpressionElementValue(double? srcAge, AgeType srcType)
        {
            this.age = srcAge;
            this.type = srcType;
        }

        /// <summary>
        /// 拷贝构造函数
        /// </summary>
        /// <param name="src">要拷贝的 PatientAgeExpressionElementValue 对象</param>
        public PatientAgeExpressionElementValue(PatientAgeExpressionElementValue src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            // Copies the age value, or leaves null when the source has none.
            this.age = src.age.HasValue? new Nullable<double>(src.age.Value):default(Nullable<double>);
            this.type = src.type;

        }

        #region IConfigData 成员

        /// <summary>
        /// 模板名称
        /// </summary>
        public string TemplateName
        {
            get
            {
                return this.templateName;
            }
        }

        #endregion

        /// <summary>
        /// 年龄值
        /// </summary>
        public double? Age
        {
            get
            {
                return this.age;
            }
            set
            {
                this.age = value;
            }
        }

        /// <summary>
        /// 年龄类型
        /// </summary>
        public AgeType Type
        {
            get
            {
                return this.type;
            }
            set
            {
                this.type = value;
            }
        }

        /// <summary>
        /// ==运算符重载。
        /// </summary>
        /// <param name="obj1">运算符左边的A对象。</param>
        /// <param name="obj2">运算符右边的A对象。</param>
        /// <returns>相等返回true,否则返回false。</returns>
        public static bool operator ==(PatientAgeExpressionElementValue obj1, PatientAgeExpressionElementValue obj2)
        {
            return Quavito.Hematology.Utility.ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// !=运算符重载。
        /// </summary>
        /// <param name="obj1">运算符左边的A对象。</param>
        /// <param name="obj2">运算符右边的A对象。</param>
        /// <returns>不相等返回true,否则返回false。</returns>
        public static bool operator !=(PatientAgeExpressionElementValue obj1, PatientAgeExpressionElementValue obj2)
        {
            return !Quavito.Hematology.Utility.ObjectHelper.Equals(obj1, obj2);
        }

        #region IConfigData 成员

        /// <summary>
        /// 为当前对象创建一个 ConfigStoreDictionary 副本
        /// </summary>
        /// <returns>当前对象的数据成员数据副本</returns>
        public ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary stDict = new ConfigStoreDictionary();
            // A null age is written as an empty string, and a value uses invariant culture, so 2.5
            // is stored as "2.5" whatever the current locale is.
            stDict.Add(PatientAgeExpressionElementValue.fieldmap[0], new ConfigNode(this.age.HasValue ? this.age.Value.ToString(CultureInfo.InvariantCulture) : string.Empty));
            // The enum is stored by name, which ToConfigObject parses back with Enum.TryParse.
            stDict.Add(PatientAgeExpressionElementValue.fieldmap[1], new ConfigNode(this.type.ToString()));
            return stDict;
        }

        /// <summary>
        /// 为当前对象会话一个和 ConfigStoreDictionary 中数据相同的对象
        /// </summary>
        /// <param name="storeObj">包含当前类数据的 ConfigStoreDictionary 副本</param>
        /// <returns>如果将当前对象重置为与具有指定数据副本的对象数据相同则返回 true, 反之返回 false</returns>
        public bool ToConfigObject(ConfigStoreDictionary storeObj)
        {
            if (null == storeObj)
            {
                throw new ArgumentNullException("storeObj");
            }

            double ageVal = 0;
            // Any text that does not parse, including the empty string written for a null age,
            // yields null rather than a failure: "2.5" gives 2.5 and "" gives null.
            // NumberStyles.Any also accepts signs, thousands separators and currency symbols.
            this.age = double.TryParse(storeObj[PatientAgeExpressionElementValue.fieldmap[0]].ValueNode, System.Globalization.NumberStyles.Any, CultureInfo.InvariantCulture, out ageVal) ? new Nullable<double>(ageVal) : null;

            // Parses case-sensitively straight into the field. On failure the type becomes the
            // enum's default and false is returned, while the age set just above stays changed.
            if (!Enum.TryParse(storeObj[PatientAgeExpressionElementValue.fieldmap[1]].ValueNode, out this.type))
            {
                return false;
            }

            return true;
        }

        #endregion

        #region ICloneable 成员

        /// <summary>
        /// 创建一个新对象，該对象是当前实例的副本
        /// </summary>
        /// <returns>新对象是作为此实例的副本返回的</returns>
        public object Clone()
        {
            return new PatientAgeExpressionElementValue(this);
        }

        #endregion

        #region IEquatable<PatientAgeExpressionElementValue> 成员

        /// <summary>
        /// 判断当前类是否和另一个类相等
        /// </summary>
        /// <param name="other">另一个同类型类的实例</param>
        /// <returns>如果当前类实例等于指定的对象返回 true, 反之返回 false</returns>
        public bool Equals(PatientAgeExpressionElementValue other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // Nullable comparison: two null ages are equal, and a null age never equals a value.
            return this.age == other.age && this.type == other.type;
        }

        #endregion

        /// <summary>
        /// 判断当前类是否和另一个类相等
        /// </summary>
        /// <param name="obj">另一个同类型类的实例</param>
        /// <returns>如果当前类实例等于指定的对象返回 true, 反之返回 false</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as PatientAgeExpressionElementValue);
        }

        /// <summary>
        /// 计算对象的 hash 值
        /// </summary>
        /// <returns>返回当前对象的 hash 值</returns>
        public override int GetHashCode()
        {
            // Hashing only the type stays consistent with Equals, because equal objects always
            // share the same type.
            return this.type.GetHashCode();
        }

        /// <summary>
        /// 获取当前类实例的字符串表示
        /// </summary>
        /// <returns>当前类实例的字符串表示</returns>
        public override string ToString()
        {
            // Uses the current culture, so the age text here can differ from the invariant form
            // stored in config.
            return string.Format(CultureInfo.CurrentCulture, "PatientAgeExpressionElementValue(age={0}, type={1})", this.age, this.type);
        }


    }
}
