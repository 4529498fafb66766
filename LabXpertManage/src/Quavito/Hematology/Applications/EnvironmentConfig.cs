/*
 * Holds the local environment settings: the UI language, whether exhibit mode is on, and which
 * exhibit mode type applies. ToStoreObject writes the three values under fixed keys in a
 * ConfigStoreDictionary. ToConfigObject reads them back, checking that every key is present. Clone
 * uses the copy constructor. The == and != operators, both Equals overloads and Clone all rely on
 * the same three fields.
 */
namespace Quavito.Hematology.Applications
{
    using System;
    using Quavito.Hematology.ConfigService;
    using Quavito.Hematology.Utility;

    public sealed class EnvironmentConfig : BaseConfigData, ICloneable, IEquatable<EnvironmentConfig>
    {
        /// <summary>
        /// The index order binds keys to fields: 0 is the language, 1 is the exhibit mode flag and
        /// 2 is the mode type. ToStoreObject and ToConfigObject both depend on this order.
        /// </summary>
        private static string[] fieldmaps = { "CurrentLanguage", "ExhibitMode","ExhibitModeType" };

        private MRLanguageType currLanguage;
        private bool exhibitMode;
        private ExhibitModeType exhibitModeType;

        public EnvironmentConfig()
            : base(@"EnvironmentConfig")
        {
            // New instances are stored as a local configuration.
            this.ConfigFileType = ConfigType.Local;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="src"></param>
        public EnvironmentConfig(EnvironmentConfig src)
            : base(@"EnvironmentConfig")
        {
            if (null == src)
            {
                throw new ArgumentNullException("src");
            }

            // Copies the storage type as well as the three settings, so a clone is stored the same
            // way as its source.
            this.ConfigFileType = src.ConfigFileType;
            this.currLanguage = src.currLanguage;
            this.exhibitMode = src.exhibitMode;
            this.exhibitModeType = src.exhibitModeType;
        }

        public MRLanguageType CurrLanguage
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

        public bool ExhibitMode
        {
            get
            {
                return this.exhibitMode;
            }
            set
            {
                this.exhibitMode = value;
            }
        }

        public ExhibitModeType ExhibitModeType
        {
            get 
            {
                return this.exhibitModeType;
            }
            set
            {
                this.exhibitModeType = value;
            }
        }


        /// <summary>
        /// Both operators go through the private static Equals, which handles nulls. Two null
        /// references compare equal, and null against an instance compares unequal.
        /// </summary>
        public static bool operator ==(EnvironmentConfig obj1, EnvironmentConfig obj2)
        {
            return Equals(obj1, obj2);
        }

        public static bool operator !=(EnvironmentConfig obj1, EnvironmentConfig obj2)
        {
            return !Equals(obj1, obj2);
        }

        #region IConfigData Members

        /// <summary>
        /// The public method to Convert EnvironmentConfig object to store to xml.
        /// </summary>
        /// <returns></returns>
        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary dic = new ConfigStoreDictionary();
            dic.Add(fieldmaps[0], new ConfigNode(this.CurrLanguage.ToString()));
            // bool.ToString writes "True" or "False", which the bool.TryParse call in
            // ToConfigObject reads back.
            dic.Add(fieldmaps[1], new ConfigNode(this.ExhibitMode.ToString())); 
            dic.Add(fieldmaps[2], new ConfigNode(this.ExhibitModeType.ToString()));
            return dic;
        }

        /// <summary>
        /// The public method to restore EnvironmentConfig Object from xml.
        /// </summary>
        /// <param name="storeObject">the xml object</param>
        /// <returns>if the value is not valid return false</returns>
        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (null == storeObject)
            {
                throw new ArgumentNullException("storeObject");
            }

            // If any of the three keys is missing, the method returns false before any field is
            // changed.
            if (!ContainKeys(fieldmaps, storeObject))
            {
                return false;
            }
            // en_US is passed to CfgConverter.ToEnum as the default value when the stored language
            // cannot be read.
            this.currLanguage = CfgConverter.ToEnum(storeObject[fieldmaps[0]].ValueNode, MRLanguageType.en_US);
            // 解析展示模式
            if (!bool.TryParse(storeObject[fieldmaps[1]].ValueNode, out this.exhibitMode))
            {
                return false;
            }

            // CAL8000 is passed as the default mode type for CfgConverter.ToEnum.
            this.exhibitModeType = CfgConverter.ToEnum(storeObject[fieldmaps[2]].ValueNode, ExhibitModeType.CAL8000);
            return true;
        }

        #endregion

        #region ICloneable members

        public object Clone()
        {
            return new EnvironmentConfig(this);
        }

        #endregion

        #region  IEquatable members

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // Any object that is not an EnvironmentConfig becomes null through the cast and
            // compares unequal.
            return this.Equals(obj as EnvironmentConfig);
        }

        public bool Equals(EnvironmentConfig other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            // The storage type is not compared, so configurations with different ConfigFileType
            // values but the same three settings are equal.
            return (this.currLanguage.Equals(other.currLanguage)
                   && this.exhibitMode == other.exhibitMode
                   && this.exhibitModeType ==other.exhibitModeType);

        }

        private static bool Equals(EnvironmentConfig obj1, EnvironmentConfig obj2)
        {
            if (ReferenceEquals(obj1, obj2))
            {
                return true;
            }

            if (ReferenceEquals(obj1, null) || ReferenceEquals(obj2, null))
            {
                return false;
            }

            return obj1.Equals(obj2);
        }

        #endregion
    }
}
