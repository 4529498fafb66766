/*
 * Keeps an on/off flag for each QCLostRuleType and persists the flags in "QcConfig.xml" under the
 * template name "QCLostRuleConfig". The default constructor sets the built-in defaults and then
 * hands the instance to ConfigKeeper.GetConfigData; the copy constructor copies the flags without
 * touching ConfigKeeper. ToStoreObject and ToConfigObject map each rule to the fieldmap name at
 * the index of its numeric enum value. UpdateConfig writes the flags through ConfigKeeper.
 * QCLimitMagnifyExetnsion reads the multiple attached to each QCLimitMagnify field.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// Lost rule config.
    /// </summary>
    [DataContract(Namespace = "http://qc.example/")]
    public class QCLostRuleConfig : BaseConfigDataWithFile, ICloneable, IEquatable<QCLostRuleConfig>
    {
        /// <summary>
        /// Constant.
        /// </summary>
        public const string ConfigTemplateName = "QCLostRuleConfig";

        /// <summary>
        /// LostRules.
        /// </summary>
        [DataMember]
        public Dictionary<QCLostRuleType, Boolean> Lostrules
        {
            // Returns a copy, so editing the returned dictionary does not change this config; the
            // changed dictionary has to be assigned back through the setter.
            get
            {
                return new Dictionary<QCLostRuleType, bool>(lostrules);
            }
            set
            {
                // The setter copies the given dictionary as well, so the caller keeps no live
                // reference to the stored flags. A null value makes the Dictionary constructor
                // throw ArgumentNullException.
                lostrules = new Dictionary<QCLostRuleType, bool>(value);
            }
        }

        //private instance.
        private Dictionary<QCLostRuleType, Boolean> lostrules = new Dictionary<QCLostRuleType, bool>();

        /// <summary>
        /// Default ctor.
        /// </summary>
        public QCLostRuleConfig()
            : base(ConfigTemplateName, "QcConfig.xml")
        {
            // The defaults are filled in before ConfigKeeper receives the instance, so every rule
            // already has an entry when stored values are applied through ToConfigObject.
            InitLostRules();
            ConfigKeeper.GetConfigData(this.ConfigFileType, this);
        }

        /// <summary>
        /// Copy ctor.
        /// </summary>
        /// <param name="src"></param>
        public QCLostRuleConfig(QCLostRuleConfig src)
            : base(ConfigTemplateName, "QcConfig.xml")
        {
            if (null == src)
            {
                throw new ArgumentNullException("src");
            }

            // Only the flags are copied. InitLostRules and ConfigKeeper are not called, so the
            // copy holds exactly the source's keys and values.
            this.lostrules = new Dictionary<QCLostRuleType, bool>(src.lostrules);
        }

        //
        // private fields.
        //
        private static readonly string[] fieldmap = new string[]
        {
            "TwoS1",
            "ThreeS1",
            "TwoS2",
            "OneS3",
            "OneS4",
            "SevenT",
            "EightX",
            "TenX",
            "TwelveX",
            "R4S",
        };

        /// <summary>
        /// Serialize store object.
        /// </summary>
        /// <returns></returns>
        public override ConfigStoreDictionary ToStoreObject()
        {
            // 构造函数生成实例。
            ConfigStoreDictionary storeObject = new ConfigStoreDictionary();
            // 遍历所有的QCLostRuleType，然后按枚举的个数作为序号放入第几个数据的信息。
            foreach (QCLostRuleType lostRulesType in Enum.GetValues(typeof(QCLostRuleType)))
            {
                // 将对应的信息写入数据。
                storeObject.Add(fieldmap[(int)lostRulesType], new ConfigNode(CfgConverter.ToString(this.lostrules[lostRulesType])));
            }
            // Each entry's key is fieldmap[(int)rule], so the fieldmap order must follow the
            // enum's numeric values; for example, a rule whose value is 3 is written under
            // fieldmap[3], "OneS3". Values are formatted by CfgConverter.ToString.
            return storeObject;
        }

        /// <summary>
        /// Deserialize store object.
        /// </summary>
        /// <param name="storeObject"></param>
        /// <returns></returns>
        public override Boolean ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("storeObject");
            }

            // 构造一个bool类型的变量。
            Boolean lostRuleOfBool = false;
            // Walks the same enum values and the same fieldmap indexes as ToStoreObject, so each
            // stored entry reads back into the rule it was written from.
            foreach (QCLostRuleType lostRulesType in Enum.GetValues(typeof(QCLostRuleType)))
            {
                // When an entry fails to parse, the method returns false at once, but rules
                // handled earlier in the loop have already been updated in place, so the flags may
                // end up partly loaded.
                if (!CfgConverter.TryTo(storeObject[fieldmap[(int)lostRulesType]].ValueNode, out lostRuleOfBool))
                {
                    return false;
                }
                this.lostrules[lostRulesType] = lostRuleOfBool;
            }


            return true;
        }

        #region ICloneable Members

        /// <summary>
        /// Clone instance.
        /// </summary>
        /// <returns></returns>
        public Object Clone()
        {
            // Goes through the copy constructor, so the clone holds an independent copy of the
            // flags and does not reload from the file.
            return new QCLostRuleConfig(this);
        }
        /// <summary>
        /// If ConfigKeeper refuses the update, the instance is handed back to
        /// ConfigKeeper.GetConfigData so its flags are reloaded from storage, and the call returns
        /// false.
        /// </summary>
        public bool UpdateConfig()
        {
            if (!ConfigKeeper.UpdateConfigData(this.ConfigFileType, this))
            {
                ConfigKeeper.GetConfigData(this.ConfigFileType, this);
                return false;
            }

            return true;
        }
        public static bool operator ==(QCLostRuleConfig obj1, QCLostRuleConfig obj2)
        {
            return ObjectHelper.Equals<QCLostRuleConfig>(obj1, obj2);
        }

        public static bool operator !=(QCLostRuleConfig obj1, QCLostRuleConfig obj2)
        {
            return !ObjectHelper.Equals<QCLostRuleConfig>(obj1, obj2);
        }

        #endregion

        #region IEquatable<QCLostRuleConfig> Members

        /// <summary>
        /// Equality depends only on the rule flags, compared by
        /// CollectionAdditory.DictionaryEquals; the file and template names are not compared.
        /// </summary>
        public Boolean Equals(QCLostRuleConfig other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            return CollectionAdditory.DictionaryEquals(lostrules, other.lostrules);
        }

        #endregion

        public override int GetHashCode()
        {
            int hash = 0;
            foreach (KeyValuePair<QCLostRuleType, Boolean> rule in lostrules)
            {
                // XOR makes the result independent of enumeration order. For example, an entry
                // whose key hashes to 2 with the value true contributes 2*31+1 = 63.
                hash ^= rule.Key.GetHashCode() * 31 + rule.Value.GetHashCode();
            }

            return hash;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as QCLostRuleConfig);
        }

        private void InitLostRules()
        {
            // Clear keeps the later Add calls from throwing on a key that is already present.
            lostrules.Clear();
            // 遍历所有的枚举类型，将默认值全部设置为false。
            foreach (QCLostRuleType lostRulesType in Enum.GetValues(typeof(QCLostRuleType)))
            {
                lostrules.Add(lostRulesType, false);
            }

            // 将默认值为true的项进行初始化。
            lostrules[QCLostRuleType.TwoS1] = true;
            // Only TwoS1 and ThreeS1 start on; they are the two rules that QCLostRules names as
            // the warning rule and the inactive lost-control rule.
            lostrules[QCLostRuleType.ThreeS1] = true;
        }
    }

    public static class QCLimitMagnifyExetnsion
    {
        private static Dictionary<QCLimitMagnify, QCLimitMagnifyAttibute> magnifyAttributes
            = ReflectionHelper.ReadStaticAttributes<QCLimitMagnify, QCLimitMagnifyAttibute>(typeof(QCLimitMagnify));

        /// <summary>
        /// A QCLimitMagnify value with no QCLimitMagnifyAttibute on its field throws
        /// InvalidOperationException instead of returning a default multiple.
        /// </summary>
        public static int GetMultiple(this QCLimitMagnify magnify)
        {
            if (!magnifyAttributes.ContainsKey(magnify))
            {
                throw new InvalidOperationException("Invalid magnify.");
            }

            return magnifyAttributes[magnify].Multiple;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    internal class QCLimitMagnifyAttibute : Attribute
    {
        private int multiple;

        public QCLimitMagnifyAttibute(int srcMultiple)
        {
            this.multiple = srcMultiple;
        }

        public int Multiple
        {
            get { return multiple; }
        }
    }
}
