/*
 * Holds a variable name and value as the argument of a SetContextValue action, and converts it to
 * and from a ConfigStoreDictionary with an ID entry and a Val entry. A private table of
 * ValDescription records links each supported value type, bool or string, to an expression element
 * type and a pair of store and read delegates. Writing picks the delegates by the value's runtime
 * type. Reading cannot see that type, so it asks ExpressionVariableWords for the variable's
 * expression type and falls back to string. Equality, hashing, cloning and ToString all work on
 * the id and value pair.
 */
using System;
using System.Globalization;
using System.Linq;

using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// SetContext Action的参数类.
    /// </summary>
    public class SetContextActionArgument : IConfigData, ICloneable, IEquatable<SetContextActionArgument>
    {
        #region fieds
        /// <summary>
        /// Fixed for every instance and exposed through TemplateName. Nothing in the class changes
        /// it.
        /// </summary>
        private readonly string templateName = "SetcontextActionArgument"; // 序列化和反序列化的模块名.
        private string id = string.Empty;                                  // 变量名.
        /// <summary>
        /// Never null: it starts as string.Empty, the two-argument constructor rejects null, and
        /// ToConfigObject assigns only non-null results. A default-constructed instance therefore
        /// stores its value as text.
        /// </summary>
        private object val = string.Empty;                                 // 变量值.

        // 变量值信息表.
        private static ValDescription[] valdesctiptions = new ValDescription[]
        {
            new ValDescription(
                typeof(bool),
                ExpressionElementType.Bool,
                StoreValBool,
                ReadValBool),
            new ValDescription(
                typeof(string),
                ExpressionElementType.Text,
                StoreValString,
                ReadValString),
        };

        // 存储格式中的字段名.
        private static string[] fieldmaps = new string[]
        {
            "ID",
            "Val"
        };
        #endregion

        #region method
        /// <summary>
        /// Constructor.
        /// </summary>
        public SetContextActionArgument()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="srcID">变量名.</param>
        /// <param name="srcVal">变量值.</param>
        public SetContextActionArgument(string srcID, object srcVal)
        {
            // Both arguments are required here, but the default and copy constructors skip this
            // check, so an instance can still carry an empty id.
            if (string.IsNullOrEmpty(srcID))
            {
                throw new ArgumentNullException("srcID");
            }

            if (srcVal == null)
            {
                throw new ArgumentNullException("srcVal");
            }

            this.id = srcID;
            this.val = srcVal;
        }

        /// <summary>
        /// Copy Constructor.
        /// </summary>
        /// <param name="src">被拷贝对象.</param>
        public SetContextActionArgument(SetContextActionArgument src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            // Copies references only. When the value is a bool or string, both immutable, neither
            // instance can change the value the other sees.
            this.id = src.id;
            this.val = src.val;
        }

        #region property
        /// <summary>
        /// 获取模块名.
        /// </summary>
        public string TemplateName
        {
            get
            {
                return this.templateName;
            }
        }

        /// <summary>
        /// 获取变量名.
        /// </summary>
        public string ID
        {
            get
            {
                return this.id;
            }
        }

        /// <summary>
        /// 获取变量值.
        /// </summary>
        public object Val
        {
            get
            {
                return this.val;
            }
        }

        /// <summary>
        /// == 操作.
        /// </summary>
        /// <param name="obj1">操作1.</param>
        /// <param name="obj2">操作2.</param>
        /// <returns>相等返回true,不相等返回false.</returns>
        public static bool operator ==(SetContextActionArgument obj1, SetContextActionArgument obj2)
        {
            return ObjectHelper.Equals<SetContextActionArgument>(obj1, obj2);
        }


        /// <summary>
        /// != 操作.
        /// </summary>
        /// <param name="obj1">操作1.</param>
        /// <param name="obj2">操作2.</param>
        /// <returns>不相等返回true,相等返回false.</returns>
        public static bool operator !=(SetContextActionArgument obj1, SetContextActionArgument obj2)
        {
            return !ObjectHelper.Equals<SetContextActionArgument>(obj1, obj2);
        }
        #endregion

        /// <summary>
        /// 将当前对象转换为存储格式对象.
        /// </summary>
        /// <returns>转换后的存储格式对象.</returns>
        public ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary result = new ConfigStoreDictionary();
            result.Add(fieldmaps[0], new ConfigNode(this.id));
            // Finds the description by the exact runtime type of val, so the value must be a bool
            // or a string, the only two types in the table.
            ValDescription d = valdesctiptions.FirstOrDefault(x => x.Type == this.val.GetType());
            // A bool is written with bool.ToString, giving "True" or "False". ReadValBool parses
            // that text back with bool.TryParse, so a bool value round-trips.
            result.Add(fieldmaps[1], d.StoreFunc(fieldmaps[1], this.val));
            return result;
        }

        /// <summary>
        /// 存储格式对象转换为变量形式.
        /// </summary>
        /// <param name="storeObj">存储格式对象.</param>
        /// <returns>转换成功返回true,转换失败返回false.</returns>
        public bool ToConfigObject(ConfigStoreDictionary storeObj)
        {
            if (storeObj == null)
            {
                throw new ArgumentNullException("storeObj");
            }

            // The id is assigned before the value is parsed. On a false return the instance keeps
            // the new id together with its previous value.
            this.id = storeObj[fieldmaps[0]].ValueNode;
            // The value's type comes from the variable's expression type, not from the stored
            // text: an id whose expression type is Bool is read as bool, and any other id as
            // string. GetsValType only returns types present in the table, so d is always found.
            ValDescription d = valdesctiptions.FirstOrDefault(x => x.Type == GetsValType(this.id));
            object val = d.ReadFunc(storeObj);
            // Only ReadValBool can yield null. For example, stored text "yes" for a Bool variable
            // fails TryParse and the method returns false, whereas "true" or "True" parse to true.
            if (val == null)
            {
                return false;
            }

            this.val = val;
            return true;
        }

        /// <summary>
        /// 对象拷贝.
        /// </summary>
        /// <returns>拷贝后的对象.</returns>
        public object Clone()
        {
            return new SetContextActionArgument(this);
        }

        /// <summary>
        /// 判断相等操作.
        /// </summary>
        /// <param name="other">比较对象.</param>
        /// <returns>相等返回true, 不相等返回false.</returns>
        public bool Equals(SetContextActionArgument other)
        {
            if (object.ReferenceEquals(null, other))
            {
                return false;
            }

            // Both parts must match. A bool true and the string "True" are not equal, because
            // object.Equals compares the boxed bool with the string and the types differ.
            return this.id == other.id
                && object.Equals(this.val, other.val);
        }
        /// <summary>
        /// 判断相等操作.
        /// </summary>
        /// <param name="obj">比较对象.</param>
        /// <returns>相等返回true, 不相等返回false.</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as SetContextActionArgument);
        }
        /// <summary>
        /// 获取哈希码.
        /// </summary>
        /// <returns>哈希码.</returns>
        public override int GetHashCode()
        {
            // Hashes only the id. This stays consistent with Equals, because equal instances
            // always have equal ids.
            return this.id.GetHashCode();
        }
        /// <summary>
        /// 获取字符信息.
        /// </summary>
        /// <returns>字符信息.</returns>
        public override string ToString()
        {
            // Formats with the current culture; a bool value prints as True or False.
            return string.Format(CultureInfo.CurrentCulture, "SetContextActionArgument(id={0}, val={1})", this.id, this.val);
        }

        /// <summary>
        /// Maps a variable id to the CLR type it should be read as, via its ExpressionElementType.
        /// Only Bool and Text have table entries, and any other expression type falls back to
        /// string.
        /// </summary>
        private static Type GetsValType(string id)
        {
            ExpressionElementType expressionType = ExpressionVariableWords.GetsVariableExpressionType(id);
            ValDescription result = valdesctiptions.FirstOrDefault(x => x.ExpressionElementType == expressionType);
            if (result != null)
            {
                return result.Type;
            }

            return typeof(string);
        }
        #endregion

        #region reflection functions
        private static ConfigNode StoreValString(string field, object val)
        {
            return new ConfigNode((string)val);
        }
        /// <summary>
        /// Both read helpers look up the Val entry by its fixed name from fieldmaps, not by a field
        /// argument.
        /// </summary>
        private static object ReadValString(ConfigStoreDictionary storeObj)
        {
            return storeObj[fieldmaps[1]].ValueNode;
        }

        private static ConfigNode StoreValBool(string field, object val)
        {
            return new ConfigNode(((bool)val).ToString());
        }
        private static object ReadValBool(ConfigStoreDictionary storeObj)
        {
            bool result = false;
            // bool.TryParse accepts "true" and "false" in any letter case. On failure the method
            // returns null so that ToConfigObject can report false.
            if (!bool.TryParse(storeObj[fieldmaps[1]].ValueNode, out result))
            {
                return null;
            }

            return result;
        }
        #endregion

        /// <summary>
        /// Immutable record tying a CLR value type to its expression element type and to the
        /// delegates that write and read it. The table is searched by Type when storing and by
        /// ExpressionElementType when resolving a variable's type.
        /// </summary>
        private class ValDescription
        {
            public ValDescription(
                Type srcType, 
                ExpressionElementType srcExpressionType, 
                Func<string, object, ConfigNode> srcStoreFunc, 
                Func<ConfigStoreDictionary, object> srcReadFunc)
            {
                this.type = srcType;
                this.expressionElementType = srcExpressionType;
                this.storeFunc = srcStoreFunc;
                this.readFunc = srcReadFunc;
            }

            public Type Type
            {
                get
                {
                    return this.type;
                }
            }
            public ExpressionElementType ExpressionElementType
            {
                get
                {
                    return this.expressionElementType;
                }
            }
            public Func<string, object, ConfigNode> StoreFunc
            {
                get
                {
                    return this.storeFunc;
                }
            }
            public Func<ConfigStoreDictionary, object> ReadFunc
            {
                get
                {
                    return this.readFunc;
                }
            }

            private Type type;
            private ExpressionElementType expressionElementType;
            private Func<string, object, ConfigNode> storeFunc;
            private Func<ConfigStoreDictionary, object> readFunc;
        }
    }
}
