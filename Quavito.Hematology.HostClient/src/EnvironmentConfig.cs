/*
 * Holds the host client's environment settings (display language, host IP, and a hot key made of a
 * modifier and a key) and converts them to and from a ConfigStoreDictionary keyed by the fieldmap
 * names. The default constructor fills the values through InitDefaultValue, while the copy
 * constructor and Clone duplicate another instance field by field. Value equality compares the
 * four settings, and == and != go through a private static Equals that settles reference and null
 * cases before calling the instance Equals.
 */
using System;
using Quavito.Hematology.ConfigService;
using System.Windows.Forms;

namespace Quavito.Hematology.HostClient
{
    public sealed class EnvironmentConfig : BaseConfigDataWithFile, ICloneable, IEquatable<EnvironmentConfig>
    {
        /// <summary>
        /// Store keys by position: 0 is the language, 1 the host IP, 2 the modifier and 3 the key.
        /// ToStoreObject and ToConfigObject both index by this order, so reordering the entries
        /// would swap which property each key feeds.
        /// </summary>
        private static readonly string[] fieldmap = new[] {
            "CurrentLanguage",
            "HostIp",
            "HotCtrlKey",
            "HotVirtKey"
        };

        /// <summary>
        /// 用户界面的显示文本语言类型
        /// </summary>
        private LanguageType currLanguage;

        /// <summary>
        /// 构造默认对象
        /// </summary>
        public EnvironmentConfig()
            : base("HostClientEnvironmentConfig", "HostClientEnvironmentConfig")
        {
            InitDefaultValue();
        }

        /// <summary>
        /// This copy constructor skips InitDefaultValue and takes every value from src, including
        /// ConfigFileType. A null src throws ArgumentNullException.
        /// </summary>
        public EnvironmentConfig(EnvironmentConfig src)
            : base("HostClientEnvironmentConfig", "HostClientEnvironmentConfig")
        {
            if (null == src)
            {
                throw new ArgumentNullException("src");
            }

            this.ConfigFileType = src.ConfigFileType;
            this.currLanguage = src.currLanguage;
            this.HostIp = src.HostIp;
            this.HotCtrlKey = src.HotCtrlKey;
            this.HotVirtKey = src.HotVirtKey;
        }

        /// <summary>
        /// 用户界面的显示文本语言类型
        /// </summary>
        public LanguageType CurrLanguage
        {
            get
            {
                return this.currLanguage;
            }

            set
            {
                this.currLanguage = value;
            }
        }

        /// <summary>
        /// 主机IP地址
        /// </summary>
        public string HostIp
        {
            get;
            set;
        }

        /// <summary>
        /// 热键控制
        /// </summary>
        public KeyModifiers HotCtrlKey
        {
            get;
            set;
        }

        /// <summary>
        /// 热键内容
        /// </summary>
        public Keys HotVirtKey
        {
            get;
            set;
        }

        public static bool operator ==(EnvironmentConfig obj1, EnvironmentConfig obj2)
        {
            return EnvironmentConfig.Equals(obj1, obj2);
        }

        public static bool operator !=(EnvironmentConfig obj1, EnvironmentConfig obj2)
        {
            return !EnvironmentConfig.Equals(obj1, obj2);
        }

        /// <summary>
        /// Writes each setting as a string node. The enums are stored by their ToString names, so a
        /// HotVirtKey of Keys.F5 is stored as the text F5.
        /// </summary>
        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary store = new ConfigStoreDictionary();

            store.Add(fieldmap[0], new ConfigNode(this.CurrLanguage.ToString()));
            store.Add(fieldmap[1], new ConfigNode(this.HostIp));
            store.Add(fieldmap[2], new ConfigNode(this.HotCtrlKey.ToString()));
            store.Add(fieldmap[3], new ConfigNode(this.HotVirtKey.ToString()));

            return store;
        }

        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (null == storeObject)
            {
                throw new ArgumentNullException("storeObject");
            }

            // If the store lacks the fieldmap keys, no property is changed and false tells the
            // caller the stored data was not applied.
            if (!ContainKeys(fieldmap, storeObject))
            {
                return false;
            }

            // Each enum text is converted with its own fallback value passed in: Chinese for the
            // language, None for the modifier and F5 for the key.
            this.currLanguage = CfgConverter.ToEnum(storeObject[fieldmap[0]].ValueNode, LanguageType.Chinese);
            this.HostIp = storeObject[fieldmap[1]].ValueNode;
            this.HotCtrlKey = CfgConverter.ToEnum(storeObject[fieldmap[2]].ValueNode, KeyModifiers.None);
            this.HotVirtKey = CfgConverter.ToEnum(storeObject[fieldmap[3]].ValueNode, Keys.F5);

            return true;
        }

        public object Clone()
        {
            return new EnvironmentConfig(this);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as EnvironmentConfig);
        }

        /// <summary>
        /// Compares only language, host IP, modifier and key. ConfigFileType takes no part, so two
        /// objects that differ only in file type are equal.
        /// </summary>
        public bool Equals(EnvironmentConfig other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            bool result = this.currLanguage.Equals(other.currLanguage);

            result = result && this.HostIp == other.HostIp;
            result = result && this.HotCtrlKey == other.HotCtrlKey;
            result = result && this.HotVirtKey == other.HotVirtKey;

            return result;
        }

        /// <summary>
        /// Two nulls or the same reference give true, and exactly one null gives false. This keeps
        /// == from dereferencing a null left operand.
        /// </summary>
        private static bool Equals(EnvironmentConfig obj1, EnvironmentConfig obj2)
        {
            if (object.ReferenceEquals(obj1, obj2))
            {
                return true;
            }

            if (object.ReferenceEquals(obj1, null) || object.ReferenceEquals(obj2, null))
            {
                return false;
            }

            return obj1.Equals(obj2);
        }

        /// <summary>
        /// 初始化默认值
        /// </summary>
        private void InitDefaultValue()
        {
            // Default file type for a fresh config is UserSetWithFileConfig.
            ConfigFileType = ConfigType.UserSetWithFileConfig;

            // Picks the language from the current system culture and falls back to English when
            // that culture is not supported. For example, a zh-TW system maps to Chinese and an
            // fr-FR system to English.
            this.currLanguage = MultiLanguageMap.GetLangTypeBySystem(LanguageType.English);
            this.HostIp = "10.0.0.12";
            this.HotCtrlKey = KeyModifiers.None;
            this.HotVirtKey = Keys.F5;
        }
    }
}
