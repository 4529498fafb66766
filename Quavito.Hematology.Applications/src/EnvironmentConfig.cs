/*
 * Holds three environment settings (the current language, whether exhibit mode is on, and the
 * instrument type used in exhibit mode) and converts them to and from a ConfigStoreDictionary
 * keyed by the names in fieldmaps. ToStoreObject writes each value as its ToString text, and
 * ToConfigObject parses the same keys back into the fields. Equality compares the three settings,
 * and the == and != operators route through the private static Equals. Clone builds a copy through
 * the copy constructor.
 */
using System;
using Quavito.Hematology.Utility;
using Quavito.Hematology.ConfigService;

namespace Quavito.Hematology.Applications
{
    public sealed class EnvironmentConfig : BaseConfigData, ICloneable, IEquatable<EnvironmentConfig>
    {
        /// <summary>
        /// Store keys by position: index 0 is the language, 1 the exhibit switch and 2 the exhibit
        /// type. ToStoreObject and ToConfigObject both index this array, so reordering it changes
        /// which value lands under which key.
        /// </summary>
        private static string[] fieldmaps = new string[]{ "CurrentLanguage", "ExhibitMode", "ExhibitModeType" };

        private MRLanguageType currLanguage;
        private bool exhibitMode;
        private ExhibitModeType exhibitModeType;

        public EnvironmentConfig() : base("EnvironmentConfig")
        {
          ConfigFileType = ConfigService.ConfigType.EnvironmentConfig;
        }

        /// <summary>
        /// Copy constructor used by Clone. It copies the config file type and all three settings
        /// from src, and throws for null rather than producing defaults.
        /// </summary>
        public EnvironmentConfig(EnvironmentConfig src) : base("EnvironmentConfig")
        {
            if (null == src)
            {
                throw new ArgumentNullException("src");
            }

            ConfigFileType = src.ConfigFileType;
            currLanguage = src.currLanguage;
            exhibitMode = src.exhibitMode;
            exhibitModeType = src.exhibitModeType;
        }

        /// <summary>
        /// 当前语言
        /// </summary>
        public MRLanguageType CurrLanguage
        {
            get { return currLanguage; }
            set { currLanguage = value; }
        }

        /// <summary>
        /// 展示模式的开关
        /// </summary>
        public bool ExhibitMode 
        {
            get { return exhibitMode; }
            set { exhibitMode = value; }
        }

        /// <summary>
        /// 展示模式中，仪器意式
        /// </summary> 
        public ExhibitModeType ExhibitModeType 
        {
            get { return exhibitModeType; }
            set { exhibitModeType = value; }
        }


        /// <summary>
        /// Resolves to the private static Equals below, so two nulls compare equal and a null
        /// compared with an instance gives false.
        /// </summary>
        public static bool operator ==(EnvironmentConfig obj1, EnvironmentConfig obj2)
        {
            return Equals(obj1, obj2);
        }

        public static bool operator !=(EnvironmentConfig obj1, EnvironmentConfig obj2)
        {
            return !Equals(obj1, obj2);
        }

        #region override methods

        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary storeObject = new ConfigStoreDictionary();
            storeObject.Add(EnvironmentConfig.fieldmaps[0], new ConfigNode(CurrLanguage.ToString()));
            storeObject.Add(EnvironmentConfig.fieldmaps[1], new ConfigNode(ExhibitMode.ToString()));
            storeObject.Add(EnvironmentConfig.fieldmaps[2], new ConfigNode(this.ExhibitModeType.ToString()));
            
            return storeObject;
            
        }

        /// <summary>
        /// Returns false without reading anything if the three keys are not all present. The
        /// language is assigned before the exhibit flag is parsed, so a false return from the flag
        /// step leaves the newly read language in place.
        /// </summary>
        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (null == storeObject)
            {
                throw new ArgumentNullException("storeObject");
            }
            if (!ContainKeys(fieldmaps, storeObject))
            {
                return false;
            }

            //类型的转化
            currLanguage = CfgConverter.ToEnum<MRLanguageType>(storeObject[fieldmaps[0]].ValueNode, default(MRLanguageType));

            // Boolean.TryParse accepts the "True"/"False" text written by ToStoreObject, ignoring
            // case. Any other text makes the whole load fail, unlike the two enums, which fall
            // back to defaults.
            if (!Boolean.TryParse(storeObject[fieldmaps[1]].ValueNode, out exhibitMode))
            {
                return false;
            }

            // An unreadable type falls back to CAL8000 rather than to the enum default used for
            // the language.
            exhibitModeType = CfgConverter.ToEnum<ExhibitModeType>(storeObject[fieldmaps[2]].ValueNode, ExhibitModeType.CAL8000);
       
            return true;
        }

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            return new EnvironmentConfig(this);
        }
        #endregion

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as EnvironmentConfig);
        }

        public bool Equals(EnvironmentConfig other)
        {
            // Compares only the three settings; ConfigFileType does not take part.
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            return this.currLanguage.Equals(other.currLanguage) &&
                this.exhibitMode == other.exhibitMode &&
                this.exhibitModeType == other.exhibitModeType;
        }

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
    }
}
