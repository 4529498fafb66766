/*
 * Read-only configuration section that holds the application version string. The constructor loads
 * the section through ConfigKeeper and throws if the read fails, so every constructed instance has
 * been filled by ToConfigObject. The class also exposes fixed product identity and configuration
 * version constants.
 */
namespace Quavito.Hematology.Applications
{
    using System;
    using System.Globalization;
    using Quavito.Hematology.ConfigService;

    public class VersionConfig : BaseConfigData
    {
        private static string[] fieldmaps = { "AppVersion"};

       
        public const string ProductIdentityText = @"{5ADF15CC-8D25-4C6A-86A0-BB52B92F202E}";
        public const string ConfigVersion = @"1.33.00.10944";

        private String appVersion = string.Empty;

        
        public VersionConfig()
            : base("Versions")
        {
            // The storage type is set before the read because it is passed to
            // ConfigKeeper.GetConfigData.
            this.ConfigFileType = ConfigType.ReadOnly;//只读配置
            if (!ConfigKeeper.GetConfigData(this.ConfigFileType, this))
            {
                throw new InvalidOperationException("Read version config fail.");
            }
        }
        /// <summary>
        /// the current product identity
        /// </summary>
        public static Guid ProductIdentity
        {
            get
            {
                // Parsed again on every access. The "B" format requires the braced form used by
                // ProductIdentityText.
                return Guid.ParseExact(ProductIdentityText, "B");
            }
        }


        /// <summary>
        /// 软件版本
        /// </summary>
        public String AppVersion
        {
            get
            {
                return this.appVersion;
            }
        }

        /// <summary>
        /// A false argument returns false at once, without calling the base class. Only true is
        /// passed on to the base update.
        /// </summary>
        public override bool UpdateConfig(bool update)
        {
            if (update == false)
            {
                return false;
            }

            return base.UpdateConfig(update);
        }

        #region IConfigData Members

        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary dic = new ConfigStoreDictionary();

            dic.Add(fieldmaps[0], new ConfigNode(this.appVersion));

            return dic;
        }

        /// <summary>
        /// The "AppVersion" key is read without checking that it exists. The method returns true
        /// whenever the lookup succeeds.
        /// </summary>
        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (null == storeObject)
            {
                throw new ArgumentNullException("storeObject");
            }

            this.appVersion = storeObject[fieldmaps[0]].ValueNode;

            return true;
        }

        #endregion

        /// <summary>
        /// Formats with the current culture, for example "VersionConfig(appVersion=…)" followed by
        /// the loaded version text.
        /// </summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture,
                "VersionConfig(appVersion={0})",
                this.appVersion);
        }
    }
}
