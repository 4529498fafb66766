/*
 * Represents a routing action as a type word plus an argument whose runtime type must match the
 * type registered for that word, or string when the word has none. The argDescription table pairs
 * each argument type with a store function and a read function. ToStoreObject writes the type
 * under "Type" and always emits both the "Arg" and "SetContextActionArgument" keys, filling the
 * one this argument does not use with a default. ToConfigObject reads the type first and uses it
 * to pick the reader. Cloneable arguments are cloned on construction and copy, so instances do not
 * share them.
 */
using System;
using System.Globalization;
using System.Linq;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 规则命中后的路由动作。
    /// </summary>
    public class RuleRouteAction : ICloneable, IEquatable<RuleRouteAction>, ConfigService.IConfigData
    {
        private readonly string templateName = "RuleRouteAction";
        /// <summary>
        /// A default-constructed action has an empty type and an empty string argument.
        /// </summary>
        private string type = String.Empty;
        private object arg = String.Empty;

        /// <summary>
        /// 初始化RuleRouteAction的新实例。
        /// </summary>
        public RuleRouteAction()
        {

        }

        /// <summary>
        /// 创建自定义路由。
        /// </summary>
        /// <param name="srcType">路由动作类型。</param>
        /// <param name="srcArg">动作类型对应的参数。</param>
        public RuleRouteAction(string srcType, object srcArg)
        {
            if (string.IsNullOrEmpty(srcType))
            {
                throw new ArgumentNullException("srcType");
            }
            if (null == srcArg)
            {
                throw new ArgumentNullException("srcArg");
            }

            // The check is on exact runtime type, so a subclass of the expected type is rejected,
            // and a word with no registered type accepts only a string.
            Type rgstype = CommonTypes.RuleRouteActionWords.GetsActionArgType(srcType);
            rgstype = rgstype == null ? typeof(string) : rgstype;
            if (rgstype != srcArg.GetType())
            {
                throw new ArgumentException("Unexpected arg type.");
            }

            type = srcType;
            // Cloneable arguments are copied, so later changes to the caller's object do not reach
            // this action.
            arg = Clone(srcArg);
        }

        /// <summary>
        /// 拷贝构造函数。
        /// </summary>
        /// <param name="src">源RuleRouteAction对象。</param>
        public RuleRouteAction(RuleRouteAction src)
        {
            if (null == src)
            {
                throw new ArgumentNullException("src");
            }

            type = src.type;
            arg = Clone(src.arg);
        }

        /// <summary>
        /// 空操作。
        /// </summary>
        public static RuleRouteAction EmptyAction
        {
            // Each access builds a new instance, so calling ToConfigObject on one caller's copy
            // cannot change another's. Like the other factory properties, it passes an empty
            // string, which the constructor accepts only when the word maps to string or to no
            // registered type.
            get { return new RuleRouteAction("Empty", String.Empty); }
        }

        /// <summary>
        /// 自动审核动作。
        /// </summary>
        public static RuleRouteAction AutoAudit
        {
            get { return new RuleRouteAction("AutoAudit", String.Empty); }
        }

        /// <summary>
        /// 等待人工审核动作。
        /// </summary>
        public static RuleRouteAction WaitManualAudit
        {
            get { return new RuleRouteAction("WaitManualAudit", String.Empty); }
        }

        /// <summary>
        /// 等待镜检动作。
        /// </summary>
        public static RuleRouteAction WaitMicroCheck
        {
            get { return new RuleRouteAction("WaitMicroCheck", String.Empty); }
        }

        public string TemplateName
        {
            get { return this.templateName; }
        }


        /// <summary>
        /// 路由动作类型。
        /// </summary>
        public string Type
        {
            get { return type; }
        }

        /// <summary>
        /// 动作参数。
        /// </summary>
        public object Arg
        {
            get { return arg; }
        }

        /// <summary>
        /// ==运算符重载。
        /// </summary>
        /// <param name="obj1">运算符左边的A对象。</param>
        /// <param name="obj2">运算符右边的A对象。</param>
        /// <returns>相等返回true,否则返回false。</returns>
        public static bool operator ==(RuleRouteAction obj1, RuleRouteAction obj2)
        {
            return Quavito.Hematology.Utility.ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
          /// !=运算符重载。
          /// </summary>
          /// <param name="obj1">运算符左边的A对象。</param>
          /// <param name="obj2">运算符右边的A对象。</param>
          /// <returns>不相等返回true,否则返回false。</returns>
        public static bool operator !=(RuleRouteAction obj1, RuleRouteAction obj2)
        {
            return !Quavito.Hematology.Utility.ObjectHelper.Equals(obj1, obj2);
        }

        #region IConfigData 成员
        public ConfigService.ConfigStoreDictionary ToStoreObject()
        {
            // Selects the entry whose type equals the argument's runtime type; First throws
            // InvalidOperationException if no entry matches.
            Func<string, object, ConfigService.ConfigNode> stOp = argDescription.First(d => d.Type == this.arg.GetType()).StoreFunc;
            ConfigService.ConfigStoreDictionary stObj = new ConfigService.ConfigStoreDictionary();
            stObj.Add(RuleRouteAction.fieldmaps[0], new ConfigService.ConfigNode(this.type));
            // The same store function runs for both argument keys. It writes the real value under
            // its own key and a default under the other. For a string argument "x", Arg gets "x"
            // and SetContextActionArgument gets the store form of a new SetContextActionArgument.
            // For a SetContextActionArgument argument, Arg gets an empty string.
            stObj.Add(RuleRouteAction.fieldmaps[1], stOp(RuleRouteAction.fieldmaps[1], this.arg));
            stObj.Add(RuleRouteAction.fieldmaps[2], stOp(RuleRouteAction.fieldmaps[2], this.arg));
            return stObj;
        }

        public bool ToConfigObject(ConfigService.ConfigStoreDictionary storeObj)
        {
            if (null == storeObj)
            {
                throw new ArgumentNullException("storeObj");
            }

            // The type must be read before the argument, because it decides which reader runs.
            this.type = storeObj[RuleRouteAction.fieldmaps[0]].ValueNode;
            Func<ConfigService.ConfigStoreDictionary, object> readOp = argDescription.First(d => d.Type == GetsArgType(this.type)).ReadFunc;
            // A null result marks a failed read; the type assigned above stays in place even when
            // false is returned.
            this.arg = readOp(storeObj);
            if (null == this.arg)
            {
                return false;
            }
            return true;
        }
        #endregion

        #region ICloneable 成员
        public object Clone()
        {
            return new RuleRouteAction(this);
        }
        #endregion

        #region IEquatable<RuleRouteAction> 成员
        public bool Equals(RuleRouteAction other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }
            // object.Equals calls the argument's own Equals after its reference and null checks,
            // so arguments compare by value wherever their type overrides Equals.
            return this.type == other.type && object.Equals(this.arg, other.arg);
        }
        #endregion

        public override bool Equals(object obj)
        {
            return this.Equals(obj as RuleRouteAction);
        }

        public override int GetHashCode()
        {
            // Hashing only the type is consistent with Equals, which requires equal types.
            return this.type.GetHashCode();
        }

        public override string ToString()
        {
            return String.Format(CultureInfo.CurrentCulture, "RuleRouteAction(type={0}, arg={1})", this.type, this.arg);
        }

        /// <summary>
        /// One row of argDescription: an argument type, with the function that writes it into a
        /// node for a given key and the function that reads it back from a store dictionary.
        /// </summary>
        private class ArgDescription
        {
            Type type;
            Func<string, object, ConfigService.ConfigNode> storeFunc;
            Func<ConfigService.ConfigStoreDictionary, object> readFunc;
            public ArgDescription(Type srcType, Func<string, object, ConfigService.ConfigNode> srcStoreFunc, Func<ConfigService.ConfigStoreDictionary, object> srcReadFunc)
            {
                this.type = srcType;
                this.storeFunc = srcStoreFunc;
                this.readFunc = srcReadFunc;
            }
            public Type Type { get { return this.type; } }
            public Func<string, object, ConfigService.ConfigNode> StoreFunc { get { return this.storeFunc; } }
            public Func<ConfigService.ConfigStoreDictionary, object> ReadFunc { get { return this.readFunc; } }
        }

        private static Type GetsArgType(string type)
        {
            Type t = RuleRouteActionWords.GetsActionArgType(type);
            // Same fallback as the constructor: words with no registered argument type use string.
            return null == t ? typeof(string) : t;
        }

        private static object Clone(object src)
        {
            // Values that are not cloneable are returned unchanged, so that argument object is
            // shared between copies.
            ICloneable cl = src as ICloneable;
            if (null == cl)
            {
                return src;
            }
            return cl.Clone();
        }

        /// <summary>
        /// Key order is relied on: index 0 is the type, 1 the string argument and 2 the embedded
        /// SetContextActionArgument.
        /// </summary>
        private static string[] fieldmaps = 
            { 
                "Type",
                "Arg",
                "SetContextActionArgument"
            };

        private static ArgDescription[] argDescription = 
            {
                new ArgDescription(null, (@field,val)=>StoreArgString(@field,val), obj=>ReadArgString(obj)),
                new ArgDescription(typeof(string), (@field,val)=>StoreArgString(@field,val), obj=>ReadArgString(obj)),
                new ArgDescription(typeof(SetContextActionArgument),(@field,val)=>StoreArgSetContextActionArgument(@field,val), obj=>ReadArgSetContextActionArgument(obj))
            };

        private static ConfigService.ConfigNode StoreArgString(string field, object val)
        {
            // Only the Arg key receives the string; any other key gets the default from
            // StoreArgDefault.
            if (field != RuleRouteAction.fieldmaps[1])
            {
                return StoreArgDefault(field);
            }
            // val is a string here, because ToStoreObject chose this entry by the argument's
            // runtime type.
            return new ConfigService.ConfigNode((string)val);
        }

        private static object ReadArgString(ConfigService.ConfigStoreDictionary storeObj)
        {
            return storeObj[RuleRouteAction.fieldmaps[1]].ValueNode;
        }

        private static ConfigService.ConfigNode StoreArgSetContextActionArgument(string field, object val)
        {
            if (field != RuleRouteAction.fieldmaps[2])
            {
                return StoreArgDefault(field);
            }
            return new ConfigService.ConfigNode(((SetContextActionArgument)val).ToStoreObject());
        }

        private static object ReadArgSetContextActionArgument(ConfigService.ConfigStoreDictionary storeObj)
        {
            SetContextActionArgument arg = new SetContextActionArgument();
            // Reads the embedded node under the third key, and returns null to signal a failed
            // read to ToConfigObject.
            if (false == arg.ToConfigObject(storeObj[RuleRouteAction.fieldmaps[2]].EmbedNode))
            {
                return null;
            }
            return arg;
        }

        private static ConfigService.ConfigNode StoreArgDefault(string field)
        {
            // The default for the Arg key is an empty string; any other key gets the store form of
            // a newly constructed SetContextActionArgument.
            if (field == RuleRouteAction.fieldmaps[1])
            {
                return new ConfigService.ConfigNode(String.Empty);
            }

            return new ConfigService.ConfigNode(new SetContextActionArgument().ToStoreObject());            
        }
    }
}
