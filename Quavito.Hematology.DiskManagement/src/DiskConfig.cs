using System;
using System.Globalization;
using Quavito.Hematology.ConfigService;

namespace Quavito.Hematology.DiskManagement
{
    /// <summary>
    /// Disk check configuration
    /// </summary>
    public class DiskConfig : BaseConfigData, ICloneable, IEquatable<DiskConfig>
    {

        #region Static Properties
        /// <summary>
        /// Store keys. Index 0 is the interval and index 1 the enable flag, and ToStoreObject and
        /// ToConfigObject both rely on that order.
        /// </summary>
        private static readonly string[] fieldmap = 
        { 
            "DiskCheckInterval", "IsEnableDiskCheck"
        };
        #endregion

        #region Implement Properties
        /// <summary>
        /// Milliseconds. The default is 4 * 60 * 60 * 1000 = 14,400,000, four hours.
        /// </summary>
        int checkInterval = 4 * 60 * 60 * 1000;
        /// <summary>
        /// Checking is on unless the stored setting turns it off.
        /// </summary>
        bool isEnableDiskCheck = true;
        #endregion

        #region Implement Construction
        /// <summary>
        /// Initializes a new instance of the DiskConfig class.
        /// </summary>
        public DiskConfig()
            : base("DiskConfig")
        {
            this.ConfigFileType = ConfigType.UserSetConfig;
        }

        /// <summary>
        /// Copy DiskConfig
        /// </summary>
        /// <param name="src">source object</param>
        /// <exception cref="System.ArgumentNullException"></exception>
        public DiskConfig(DiskConfig src)
            : base("DiskConfig")
        {
            if (null == src)
            {
                throw new ArgumentNullException("src");
            }

            this.ConfigFileType = src.ConfigFileType;
            this.checkInterval = src.checkInterval;
            this.isEnableDiskCheck = src.isEnableDiskCheck;
        }
        #endregion

        #region Implement ServiceContracts
        public int CheckInterval
        {
            get { return checkInterval; }
            set { checkInterval = value; }
        }

        public bool IsEnableDiskCheck
        {
            get { return isEnableDiskCheck; }
            set { isEnableDiskCheck = value; }
        }

        #endregion

        #region Implement equality wrappers
        /// <summary>
        /// Equal comparara between two obj
        /// </summary>
        /// <param name="obj1">first one</param>
        /// <param name="obj2">sencond one</param>
        /// <returns>return true if equal,otherwise return false</returns>
        public static bool operator ==(DiskConfig obj1, DiskConfig obj2)
        {
            // Goes through the static helper, which uses ReferenceEquals, so comparing with null
            // does not recurse into this operator.
            return Equals(obj1, obj2);
        }

        /// <summary>
        /// Not equal comparara between two obj
        /// </summary>
        /// <param name="obj1">first one</param>
        /// <param name="obj2">sencond one</param>
        /// <returns>return false if equal,otherwise return true</returns>
        public static bool operator !=(DiskConfig obj1, DiskConfig obj2)
        {
            return !Equals(obj1, obj2);
        }

        #endregion

        #region Implement interface ICloneable
        /// <summary>
        /// Converts the configuration to its store representation
        /// </summary>
        /// <returns>store dictionary of DiskConfig</returns>
        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary configStore = new ConfigStoreDictionary();
            configStore.Add(fieldmap[0], new ConfigNode(CheckInterval.ToString()));
            configStore.Add(fieldmap[1], new ConfigNode(IsEnableDiskCheck.ToString()));
            return configStore;
        }

        /// <summary>
        /// Returns false if either key is missing or fails to parse. The interval is assigned
        /// before the flag is parsed, so a bad flag value still leaves the new interval in place.
        /// </summary>
        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (null == storeObject)
            {
                throw new ArgumentNullException("storeObject");
            }

            if (!ContainKeys(fieldmap, storeObject))
            {
                return false;
            }
            int checkIntervalInt = 0;
            // Parsed with the invariant culture. Zero and negative values are accepted here, and
            // DiskCheckManageApp.Init then keeps its own default.
            if (!int.TryParse(storeObject[fieldmap[0]].ValueNode, NumberStyles.Integer, CultureInfo.InvariantCulture, out checkIntervalInt))
            {
                return false;
            }
            this.checkInterval = checkIntervalInt;

            bool isEnableDiskCheckbool = false;
            // bool.TryParse accepts "True" or "False" in any case, matching what ToStoreObject
            // writes through bool.ToString.
            if (!bool.TryParse(storeObject[fieldmap[1]].ValueNode, out isEnableDiskCheckbool))
            {
                return false;
            }
            this.isEnableDiskCheck = isEnableDiskCheckbool;

            return true;
        }

        public object Clone()
        {
            return new DiskConfig(this);
        }

        #endregion

        #region Implement IEquatable<DiskConfig> Members

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Equal comparara between two obj
        /// </summary>
        /// <param name="obj">sencond one</param>
        /// <returns>return true if equal,otherwise return false</returns>
        public override bool Equals(object obj)
        {
            // An object that is not a DiskConfig becomes null and compares unequal.
            return Equals(obj as DiskConfig);
        }

        /// <summary>
        /// Equal comparara between two obj
        /// </summary>
        /// <param name="other">sencond one</param>
        /// <returns>return true if equal,otherwise return false</returns>
        public bool Equals(DiskConfig other)
        {
            if (object.ReferenceEquals(other, null)) return false;
            return (this.checkInterval == other.checkInterval)
                && (this.isEnableDiskCheck == other.isEnableDiskCheck);
        }

        /// <summary>
        /// Equal comparara between two DiskConfig
        /// </summary>
        /// <param name="obj1">first obj</param>
        /// <param name="obj2">sencond obj</param>
        /// <returns>return true if equal,otherwise return false</returns>
        static bool Equals(DiskConfig obj1, DiskConfig obj2)
        {
            // The same reference, including both null, is equal. Exactly one null is not equal.
            if (object.ReferenceEquals(obj1, obj2)) return true;
            if (object.ReferenceEquals(obj1, null)
                || object.ReferenceEquals(obj2, null)) return false;
            return obj1.Equals(obj2);
        }
        #endregion
    }
}
