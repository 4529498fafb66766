using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Quavito.Hematology.ConfigService;

namespace Quavito.Hematology.ClientCommonTypes
{
    /// <summary>
    /// Configuration for maintain the application version
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:验证公共方法的参数", Justification = "<挂起>")]
    public class VersionConfig : BaseConfigData
    {
        /// <summary>
        /// System mark (Unified identification information for all projects running on the system)
        /// </summary>
        public const string ProductIdentityText = "{6C2175D5-506B-4E31-B05C-0EEF66DAFD46}";

        /// <summary>
        /// Now the version number of the config file, [xx.xx.xx.xxxapp]
        /// </summary>
        public const string ConfigVersion = "1.33.00.6886";

        /// <summary>
        /// Returns the ProductGuid property value
        /// </summary>
        public static Guid ProductIdentity
        {
            // Parsed on every read. Format B requires the braced form, so text without braces
            // makes ParseExact throw FormatException.
            [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "System not define specified exception.")]
            get
            {
                return Guid.ParseExact(ProductIdentityText, "B");
            }
        }

        public VersionConfig()
            : base("Versions")
        {
            this.ConfigFileType = ConfigType.VersionManage;
            // A failed read throws, so construction only completes after the stored values were
            // read.
            if (!ConfigKeeper.GetConfigData(this.ConfigFileType, this))
            {
                throw new InvalidOperationException("Read version config fail.");
            }
        }

        private static string[] fieldmaps = { "AppVersion" };

        private string appVersion = string.Empty;

        /// <summary>
        /// Gets the version of the process
        /// </summary>
        public string AppVersion
        {
            // No setter, so ToStoreObject writes back the value that was read.
            get { return this.appVersion; }
        }

        /// <summary>
        /// Updates the configuration of the version
        /// </summary>
        /// <param name="update">isforced</param>
        /// <returns>bool</returns>
        public override bool UpdateConfig(bool update)
        {
            // Writes only when called with true. False returns false without calling the base.
            if (!update) return false;

            return base.UpdateConfig(update);
        }

        /// <summary>
        /// Converts the current object to a store format object
        /// </summary>
        /// <returns>object used internal for the store format</returns>
        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary storeObject = new ConfigStoreDictionary();
            storeObject.Add(fieldmaps[0], new ConfigNode(this.appVersion));
            return storeObject;
        }

        /// <summary>
        /// Converts from a store format object to the config object
        /// </summary>
        /// <param name="storeObject">store info</param>
        /// <returns>converted object</returns>
        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("storeObject");
            }
            this.appVersion = storeObject[fieldmaps[0]].ValueNode;
            return true;
        }

        /// <summary>
        /// Returns a text describing the stored application version.
        /// </summary>
        /// <returns>the description text.</returns>
        public override string ToString()
        {
            return String.Format(
                CultureInfo.CurrentCulture,
                "VersionConfig(appVersion={0})",
                this.appVersion);
        }
    }
}
