/*
 * Keeps a WBC counter configuration for each user, keyed by the user string. The constructor loads
 * it from "MicroConfig.xml" using the base class's dictionary helpers under the WbcCounterUsers
 * element. The indexer returns clones and updates store clones, so callers never hold a reference
 * to a stored entry. A user with no entry gets a fresh default configuration.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.ConfigService;

namespace Quavito.Hematology.Applications
{
    public class WbcCounterConfig : BaseConfigDataWithFile
    {
        public const string ConfigTemplateName = "WbcCounterConfig";
        private const string ElementMark = "WbcCounterUsers";

        #region 字段

        private Dictionary<string, UserWbcCounterConfig> allConfigs = new Dictionary<string, UserWbcCounterConfig>();

        #endregion

        public WbcCounterConfig()
            : base(ConfigTemplateName, "MicroConfig.xml")
        {
            // An instance whose data failed to load is never returned.
            if (!ConfigKeeper.GetConfigData(ConfigFileType, this))
            {
                throw new InvalidOperationException();
            }
        }

        #region 公共方法

        #region 属性

        /// <summary>
        /// 获取用户WBC_COUNTER的配置
        /// 2012-06-27
        /// </summary>
        public UserWbcCounterConfig this[string user]
        {
            get
            {
                if (allConfigs.ContainsKey(user))
                {
                    return (UserWbcCounterConfig)allConfigs[user].Clone();
                }
                else
                {
                    // A user with no entry gets a new instance that holds the default key maps.
                    // Nothing is stored for that user.
                    return new UserWbcCounterConfig();
                }
            }
        }

        #endregion

        public bool UpdateUserWbcCounterConfig(string user, UserWbcCounterConfig config)
        {
            // An empty string is also rejected with ArgumentNullException.
            if (String.IsNullOrEmpty(user))
            {
                throw new ArgumentNullException("user");
            }

            if (config == null)
            {
                throw new ArgumentNullException("config");
            }

            // An existing entry for the user is replaced.
            allConfigs[user] = (UserWbcCounterConfig)config.Clone();
            return true;
        }

        public bool DeleteUserWbcCounterConfig(string user)
        {
            // Removing a user who has no entry still returns true. A null user throws from
            // ContainsKey.
            if (!allConfigs.ContainsKey(user))
            {
                return true;
            }

            allConfigs.Remove(user);

            return true;
        }

        #endregion

        #region 重写基类方法

        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary storeObject = new ConfigStoreDictionary();

            // The empty UserWbcCounterConfig is handed to the helper along with the stored
            // configs.
            AddDictinoray(ElementMark, new UserWbcCounterConfig(), ToIDictionary(allConfigs), storeObject);

            return storeObject;
        }

        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            // Entries are cleared first. allConfigs is then replaced by whatever ParseDictinoray
            // produced, even when it reports failure.
            allConfigs.Clear();
            IDictionary<string, IConfigData> result = new Dictionary<string, IConfigData>();
            bool isParse = ParseDictinoray(ElementMark, typeof(UserWbcCounterConfig), result, storeObject);

            allConfigs = FormIDictionary(result);

            return isParse;
        }

        private static IDictionary<string, IConfigData> ToIDictionary(Dictionary<string, UserWbcCounterConfig> src)
        {
            IDictionary<string, IConfigData> dest = new Dictionary<string, IConfigData>();
            if (src != null)
            {
                foreach (KeyValuePair<string, UserWbcCounterConfig> pair in src)
                {
                    // The stored instances are added as they are, without cloning.
                    dest.Add(pair.Key, pair.Value);
                }
            }

            return dest;
        }

        private static Dictionary<string, UserWbcCounterConfig> FormIDictionary( IDictionary<string, IConfigData> src)
        {
            Dictionary<string, UserWbcCounterConfig> dest = new Dictionary<string, UserWbcCounterConfig>();
            if (src != null)
            {
                foreach (KeyValuePair<string, IConfigData> pair in src)
                {
                    // This cast depends on ParseDictinoray having built UserWbcCounterConfig
                    // values, as typeof requested. Any other value type throws
                    // InvalidCastException.
                    dest.Add(pair.Key, (UserWbcCounterConfig)pair.Value);
                }
            }

            return dest;
        }

        #endregion
    }
}
