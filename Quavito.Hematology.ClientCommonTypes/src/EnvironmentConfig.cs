/*
 * Holds the user's current language as a configuration object that the config service converts to
 * and from a ConfigStoreDictionary keyed by CurrentLanguage. ToStoreObject writes the enum name as
 * text, and ToConfigObject reads it back but refuses a dictionary that lacks the key. Both Equals
 * overloads and the == and != operators decide equality by the language alone. Clone goes through
 * the copy constructor, so a copy keeps the source's file type and language.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.ClientCommonTypes
{

    /// <summary>
    /// User environment configuration
    /// </summary>
    public sealed class EnvironmentConfig
        : BaseConfigData
            , ICloneable
            , IEquatable<EnvironmentConfig>
    {
        /// <summary>
        /// Index 0 is the language entry, and both conversion methods and the ContainKeys check
        /// rely on it.
        /// </summary>
        private static string[] fieldmap = { "CurrentLanguage" };
        /// <summary>
        /// Chinese is both the initial value and the value passed to CfgConverter.ToEnum in
        /// ToConfigObject.
        /// </summary>
        private MRLanguageType currLanguage = MRLanguageType.Chinese;

        /// <summary>
        /// user environment configuration constructors
        /// </summary>
        public EnvironmentConfig()
            : base("EnvironmentConfig")
        {
            this.ConfigFileType = ConfigType.EnvironmentConfig;  // kept in the environment configuration file
        }

        /// <summary>
        /// user environment configuration class copy constructor
        /// </summary>
        /// <param name="src">original objects</param>
        public EnvironmentConfig(EnvironmentConfig src)
            : base ("EnvironmentConfig")
        {
            if (null == src)
            {
                throw new ArgumentNullException("src");
            }
            // The copy takes the source's file type rather than resetting it, so a clone keeps any
            // change made to ConfigFileType on the source.
            this.ConfigFileType = src.ConfigFileType;
            this.currLanguage = src.currLanguage;
        }
        /// <summary>
        /// Acquire or set current language.
        /// </summary>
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
            // An argument that is not an EnvironmentConfig becomes null through the as cast, and
            // the typed overload answers that with false.
            return this.Equals(obj as EnvironmentConfig);
        }

        /// <summary>
        /// Only the language is compared and ConfigFileType is ignored, so two instances with
        /// different file types still compare equal.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2231:OverloadOperatorEqualsOnReferenceTypes",
        Justification = "It will override the == and != operator.")]
        [SuppressMessage("Microsoft.Design", "CA1062:验证公共方法的参数", Justification = "<挂起>")]
        public bool Equals(EnvironmentConfig other)
        {
            // If parameter is null, return false.
            if (Object.ReferenceEquals(other, null))
            {
                return false;
            }

            // Return true if the fields match
            return currLanguage.Equals(other.currLanguage);
        }

        public static bool operator ==(EnvironmentConfig obj1, EnvironmentConfig obj2)
        {
            // This call binds to the private static Equals below, because its EnvironmentConfig
            // parameters match more closely than object.Equals(object, object).
            return Equals(obj1, obj2);
        }

        public static bool operator !=(EnvironmentConfig obj1, EnvironmentConfig obj2)
        {
            return !(Equals(obj1, obj2));
        }

        private static bool Equals(EnvironmentConfig obj1, EnvironmentConfig obj2)
        {
            // Reference equality first covers both the same instance and the case where both sides
            // are null, so null == null is true.
            if (Object.ReferenceEquals(obj1, obj2))
            {
                return true;
            }
            if (Object.ReferenceEquals(obj1, null) || Object.ReferenceEquals(obj2, null))
            {
                return false;
            }
            return obj1.Equals(obj2);
        }

        // get EnvironmentConfig store object
        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary storeObject = new ConfigStoreDictionary();

            storeObject.Add(fieldmap[0], new ConfigNode(this.CurrLanguage.ToString()));

            return storeObject;
        }

        // get EnvironmentConfig from store object
        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("storeObject");
            }
            // When the key is missing the method returns false before touching the field, so the
            // current language is kept.
            if (!ContainKeys(fieldmap, storeObject))
            {
                return false;
            }

            this.currLanguage = CfgConverter.ToEnum(storeObject[fieldmap[0]].ValueNode, MRLanguageType.Chinese);

            return true;
        }
    }

}
