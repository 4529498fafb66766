/*
 * Holds an application version and a host version read from version-management configuration
 * storage. The constructor asks ConfigKeeper to fill this instance and throws if that fails.
 * ToConfigObject reads the two values from a store dictionary, and ToStoreObject writes them back
 * under the same keys.
 */
using System;
using Quavito.Hematology.ConfigService;

namespace Quavito.Hematology.HostClient
{
    public class VersionConfig : BaseConfigData
    {
        /// <summary>
        /// The order of these keys matters: index 0 is the app version and index 1 the host version
        /// in both conversion methods.
        /// </summary>
        private static readonly string[] fieldmap =
            new string[]{
                "AppVersion",
                "HostVersion"
            };

        public const string ConfigVersion = "1.0.0.0";
        public const string StrIdentity = "{3CD751DB-C307-4C3E-AB10-100E40BC2690}";
        public VersionConfig()
            : base("Versions")
        {
            this.ConfigFileType = ConfigType.VersionManage;
            // When loading fails the constructor throws, so no instance is created without loaded
            // data.
            if (false == ConfigKeeper.GetConfigData(this.ConfigFileType, this))
            {
                throw new System.InvalidOperationException();
            }
        }

        public static Guid Identity
        {
            // The "B" format needs braces around the hyphenated GUID, as StrIdentity has, and the
            // string is parsed again on each access.
            get { return Guid.ParseExact(StrIdentity, "B"); }
        }

        public string AppVersion { get; private set; }

        public string HostVersion { get; private set; }

        override public bool UpdateConfig(bool update)
        {
            // A false request returns false without calling the base class.
            if (false == update)
            {
                return false;
            }
            return base.UpdateConfig(update);
        }

        override public ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary ret = new ConfigStoreDictionary();
            ret.Add(fieldmap[0], new ConfigNode(this.AppVersion));
            ret.Add(fieldmap[1], new ConfigNode(this.HostVersion));
            return ret;
        }

        override public bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (null == storeObject)
            {
                throw new ArgumentNullException("storeObject");
            }
            // If either key is missing, this returns false and leaves both properties unchanged.
            if (false == ContainKeys(fieldmap, storeObject))
            {
                return false;
            }
            this.AppVersion = storeObject[fieldmap[0]].ValueNode;
            this.HostVersion = storeObject[fieldmap[1]].ValueNode;
            return true;
        }
    }
}
