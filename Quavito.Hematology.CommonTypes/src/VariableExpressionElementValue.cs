/*
 * Pairs an analysis-variable ID with an extra value whose required type depends on the ID's group.
 * IDs in the four delta-check and alert-delta groups need an int; every other ID needs a string.
 * The constructors enforce this pairing. ToStoreObject and ToConfigObject persist the pair in a
 * ConfigStoreDictionary under the keys in fieldmap. Both pick their write and parse functions from
 * extraDescriptions by the type the ID requires. Equality compares both ID and extra, while the
 * hash uses the ID alone.
 */
namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Globalization;
    using System.Linq;
    using ConfigService;
    using Utility;

    /// <summary>
    /// 流程控制表达式元素的附加信息值子类型.
    /// </summary>
    public class VariableExpressionElementValue : IConfigData, IEquatable<VariableExpressionElementValue>, ICloneable
    {
        /// <summary>
        /// 模板名子.
        /// </summary>
        private readonly string templateName = "VariableExpressionElementValue";

        /// <summary>
        /// 分析变量ID.
        /// </summary>
        private string id = string.Empty;

        /// <summary>
        /// 附加信息.
        /// </summary>
        private object extra = string.Empty;

        /// <summary>
        /// Initializes a new instance of the VariableExpressionElementValue class.
        /// </summary>
        public VariableExpressionElementValue()
        {
        }

        /// <summary>
        /// Initializes a new instance of the VariableExpressionElementValue class.
        /// </summary>
        /// <param name="srcID">变量ID.</param>
        public VariableExpressionElementValue(string srcID)
        {
            // An empty ID is rejected the same way as null, with ArgumentNullException.
            if (string.IsNullOrEmpty(srcID))
            {
                throw new ArgumentNullException("srcID");
            }

            // This overload leaves extra as string.Empty, so it accepts only IDs that need a
            // string extra. An ID in an int group has to use the two-argument constructor.
            if (GetsExtaType(srcID) != null)
            {
                throw new ArgumentException("Unmatch extra type.");
            }

            this.id = srcID;
        }

        /// <summary>
        /// Initializes a new instance of the VariableExpressionElementValue class.
        /// </summary>
        /// <param name="srcID">变量ID.</param>
        /// <param name="srcExtra">额外值.</param>
        public VariableExpressionElementValue(string srcID, object srcExtra)
        {
            if (string.IsNullOrEmpty(srcID))
            {
                throw new ArgumentNullException("srcID");
            }

            if (srcExtra == null)
            {
                throw new ArgumentNullException("srcExtra");
            }

            Type type = GetsExtaType(srcID);
            // A null from GetsExtaType means the ID expects a string. For example, a
            // ParamDeltaCheckCV ID requires an int such as 3, while any other ID requires a
            // string.
            type = type == null ? typeof(string) : type;
            // The match must be exact: a boxed long or short for an int-group ID fails, and so
            // does an int for a string-group ID.
            if (type != srcExtra.GetType())
            {
                throw new ArgumentException("Unmatch extra type.");
            }

            this.id = srcID;
            this.extra = srcExtra;
        }

        /// <summary>
        /// Initializes a new instance of the VariableExpressionElementValue class.
        /// </summary>
        /// <param name="src">原对象.</param>
        public VariableExpressionElementValue(VariableExpressionElementValue src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            this.id = src.id;
            // extra is copied by reference. The constructors and ToConfigObject only ever set an
            // int or a string, both immutable, so the copy is independent.
            this.extra = src.extra;
        }

        #region 属性

        /// <summary>
        /// 获取模板名字.
        /// </summary>
        public string TemplateName
        {
            get
            {
                return this.templateName;
            }
        }

        /// <summary>
        /// 获取分析变量ID.
        /// </summary>
        public string ID
        {
            get { return this.id; }
        }

        /// <summary>
        /// 获取额外值.
        /// </summary>
        public object Extra
        {
            get { return this.extra; }
        }

        #endregion

        public static bool operator ==(VariableExpressionElementValue obj1, VariableExpressionElementValue obj2)
        {
            return ObjectHelper.Equals<VariableExpressionElementValue>(obj1, obj2);
        }

        public static bool operator !=(VariableExpressionElementValue obj1, VariableExpressionElementValue obj2)
        {
            return !ObjectHelper.Equals<VariableExpressionElementValue>(obj1, obj2);
        }

        #region ICloneable接口实现

        /// <summary>
        /// 克隆一个对象.
        /// </summary>
        /// <returns>克隆的对象.</returns>
        public object Clone()
        {
            return new VariableExpressionElementValue(this);
        }
        #endregion

        #region IConfigData接口实现

        /// <summary>
        /// 将自身存储到字典中.
        /// </summary>
        /// <returns>自身.</returns>
        public ConfigStoreDictionary ToStoreObject()
        {
            var dataDictionary = new ConfigStoreDictionary();
            // fieldmap[0] is the "ID" key and fieldmap[1] is the "Extra" key. Writing and reading
            // use the same table, so the keys stay in step.
            dataDictionary.Add(fieldmap[0], new ConfigNode(this.id));

            Type extraType = GetsExtaType(this.id);
            // The ID decides the type. A null type, meaning a string ID, matches the last entry,
            // whose Type is null, so string extras are written with StoreExtraString.
            ExtraDescription description = extraDescriptions.FirstOrDefault(d => d.Type == extraType);

            // For an int-group ID the value is written as invariant-culture text, so 12 becomes
            // "12". Any other ID has its string written as is.
            dataDictionary.Add(fieldmap[1], description.StoreFunc(fieldmap[1], this.extra));

            return dataDictionary;
        }

        /// <summary>
        /// 将文件字典转化为对象的各属性.
        /// </summary>
        /// <param name="storeObj">原文件字典.</param>
        /// <returns>读取是否成功!.</returns>
        public bool ToConfigObject(ConfigStoreDictionary storeObj)
        {
            if (storeObj == null)
            {
                throw new ArgumentNullException("storeObj");
            }

            // The ID is read first because its group decides how the Extra node is parsed.
            this.id = storeObj[fieldmap[0]].ValueNode;
            Type extraType = GetsExtaType(this.id);
            ExtraDescription description = extraDescriptions.FirstOrDefault(d => d.Type == extraType);

            // For an int-group ID, text that int.TryParse rejects comes back as null. The string
            // reader returns the stored text as is.
            object extraValue = description.ReadFunc(storeObj);
            // On failure, id has already been overwritten while extra keeps its previous value.
            // The method reports this by returning false rather than throwing.
            if (extraValue == null)
            {
                return false;
            }
            else
            {
                this.extra = extraValue;
                return true;
            }
        }
        #endregion

        #region IEquatable<VariableExpressionElementValue> 成员

        /// <summary>
        /// 判断两个对象是否相等.
        /// </summary>
        /// <param name="other">另一个对象.</param>
        /// <returns>True(相等)/False(不相等).</returns>
        public bool Equals(VariableExpressionElementValue other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // object.Equals compares the boxed values, so two separately boxed ints of 5 are
            // equal, and two strings are compared by content.
            return this.id == other.id && object.Equals(this.extra, other.extra);
        }

        #endregion

        #region Object 重载函数

        /// <summary>
        /// 重载Object.Equals方法，判断是否与目标对象相等。
        /// </summary>
        /// <param name="obj">指定的要比较的对象。</param>
        /// <returns>如果指定对象与当前对象相等，则为true；否则为false。</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as VariableExpressionElementValue);
        }

        /// <summary>
        /// 重载Object.GetHashCode方法，返回当前对象的哈希代码。
        /// </summary>
        /// <returns>当前对象的哈希代码。</returns>
        public override int GetHashCode()
        {
            // Objects that Equals calls equal always share an id, so hashing on id alone keeps the
            // hash contract.
            return id.GetHashCode();
        }

        /// <summary>
        /// Converts the value of this instance to a string.
        /// </summary>
        /// <returns>String version of the VariableExpressionElementValue.</returns>
        public override string ToString()
        {
            return string.Format(
                CultureInfo.CurrentCulture,
                "VariableExpressionElementValue(id={0}, extra={1})",
                this.id,
                this.extra);
        }

        #endregion

        private static Type GetsExtaType(string id)
        {
            ExpressionVariableGroup group = ExpressionVariableWords.GetsVariableGroup(id);
            // These are the only groups that take an int extra. Every other group returns null,
            // which the callers treat as string.
            if (group == ExpressionVariableGroup.ParamDeltaCheckCV ||
                group == ExpressionVariableGroup.ParamDeltaCheckSD ||
                group == ExpressionVariableGroup.AlertDelta ||
                group == ExpressionVariableGroup.ParamDeltaCheckExistence)
            {
                return typeof(int);
            }

            return null;
        }

        private static ConfigNode StoreExtraInt(string field, object val)
        {
            return new ConfigNode(((int)val).ToString(CultureInfo.InvariantCulture));
        }

        private static object ReadExtraInt(ConfigStoreDictionary storeObj)
        {
            int resultInt = 0;
            // int.TryParse here uses the current culture. The null return is what ToConfigObject
            // treats as a read failure.
            if (!int.TryParse(storeObj[fieldmap[1]].ValueNode, out resultInt))
            {
                return null;
            }
            else
            {
                return resultInt;
            }
        }

        private static ConfigNode StoreExtraString(string field, object val)
        {
            return new ConfigNode((string)val);
        }

        private static object ReadExtraString(ConfigStoreDictionary storeObj)
        {
            // Returns the stored Extra text unchanged.
            return storeObj[fieldmap[1]].ValueNode;
        }

        /// <summary>
        /// Binds a required extra type to the functions that write it to a ConfigNode and parse it
        /// back from the dictionary.
        /// </summary>
        private class ExtraDescription
        {
            private Type type;
            private Func<string, object, ConfigNode> storeFunc;
            private Func<ConfigStoreDictionary, object> readFunc;
            public ExtraDescription(Type srcType, Func<string, object, ConfigNode> srcStoreFunc, Func<ConfigStoreDictionary, object> srcReadFunc)
            {
                this.type = srcType;
                this.storeFunc = srcStoreFunc;
                this.readFunc = srcReadFunc;
            }

            public Type Type
            {
                get { return this.type; }
            }

            public Func<string, object, ConfigNode> StoreFunc
            {
                get { return this.storeFunc; }
            }

            public Func<ConfigStoreDictionary, object> ReadFunc
            {
                get { return this.readFunc; }
            }
        }

        /// <summary>
        /// Searched with FirstOrDefault on Type: typeof(int) serves int-group IDs, and the
        /// null-typed entry serves every ID with no required type.
        /// </summary>
        private static ExtraDescription[] extraDescriptions = 
        {
            new ExtraDescription(typeof(int), StoreExtraInt, ReadExtraInt),
            new ExtraDescription(typeof(string), StoreExtraString, ReadExtraString),
            new ExtraDescription(null, StoreExtraString, ReadExtraString),
        };

        /// <summary>
        /// Key names shared by writing and reading: index 0 is the ID node and index 1 is the Extra
        /// node.
        /// </summary>
        private static string[] fieldmap = 
        {
            "ID", "Extra"
        };
    }
}
