/*
 * Loads the application version string from the version-management config as soon as an instance
 * is built. It also exposes a fixed product GUID and a config version constant. The constructor
 * calls ConfigKeeper.GetConfigData, which fills appVersion through ToConfigObject, and it throws
 * if that read fails.
 */
using System;
using Quavito.Hematology.ConfigService;
using System.Globalization;

namespace Quavito.Hematology.Applications
{
    public class VersionConfig : BaseConfigData
    {
        public const string ProductIdentityText = "{5ADF15CC-8D25-4C6A-86A0-BB52B92F202E}";
        public const string ConfigVersion = "1.33.00.10944";
        private static string[] fieldmaps = new string[] { "AppVersion" };

        private string appVersion = string.Empty;

        public VersionConfig()
            :base("Versions")
        {
            // ConfigFileType is passed to GetConfigData, so it must be set before the read.
            ConfigFileType = ConfigType.VersionManage;
            if (!ConfigKeeper.GetConfigData(ConfigFileType, this))
            {
                throw new InvalidOperationException("Read version config fail.");
            }
        }

        #region 属性

        public static Guid ProductIdentity
        {
            // The constant is parsed on every access. Format "B" requires the braced, hyphenated
            // 32-digit form that ProductIdentityText uses.
            get { return Guid.ParseExact(ProductIdentityText, "B");}
        }

        public string AppVersion
        {
            get { return appVersion; }
        }

        #endregion

        #region 公共方法

        public override bool UpdateConfig(bool update)
        {
            // With false, the base UpdateConfig is never called, and the result is false.
            if (!update)
            {
                return false;
            }

            return base.UpdateConfig(update);
        }

        #endregion

        #region 重写基类方法

        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary storeData = new ConfigStoreDictionary();
            storeData.Add(fieldmaps[0], new ConfigNode(appVersion));

            return storeData;
        }

        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("storeObject");
            }

            // No check is made on the value. Whatever the store holds under AppVersion becomes the
            // version.
            appVersion = storeObject[fieldmaps[0]].ValueNode;
            return true;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "VersionConfig(appVersion={0})", appVersion);
        }

        #endregion
    }
}
