/*
 * Holds the IsSaveFrCrpDefaultType flag, tied to the SystemAppParamConfig template in
 * SystemAppConfig.xml. The constructor marks the file as a UserSetConfig and loads the flag
 * through ConfigKeeper.GetConfigData right away, throwing InvalidOperationException when the load
 * reports failure. ToStoreObject and ToConfigObject turn the flag into a single text node and
 * back, and Equals and GetHashCode depend only on it.
 */
using System;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;
using System.Globalization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 新增设备系统配置（SystemAppConfig.xml for BC-2800 Increase Save Default Mode，XPert Order2 C126）
    /// </summary>
    public class SystemAppParamConfig : BaseConfigDataWithFile, IEquatable<SystemAppParamConfig>
    {
        /// <summary>
        /// 初始化SystemAppParamConfig类的新实例
        /// </summary>
        public SystemAppParamConfig()
            : base("SystemAppParamConfig", "SystemAppConfig.xml")
        {
            // Set before loading, since ConfigFileType is the first argument that GetConfigData
            // receives.
            this.ConfigFileType = ConfigType.UserSetConfig;
            if (!ConfigKeeper.GetConfigData(ConfigFileType, this))
            {
                // Construction itself fails when the load fails, so a created instance always
                // carries loaded data.
                throw new InvalidOperationException("Read SystemApplyParam config fail.");
            }
        }

        #region 字段映射表
        /// <summary>
        /// 配置字段映射表
        /// </summary>
        private static string[] fieldmaps = new string[]
        { 
            "IsSaveFrCrpDefaultType"
        };
        #endregion

        #region 属性和事件
        /// <summary>
        /// False until the constructor's load assigns it.
        /// </summary>
        private bool isSaveFrCrpDefaultType;

        /// <summary>
        /// Gets / sets IsSaveFrCrpDefaultType
        /// </summary>
        public bool IsSaveFrCrpDefaultType
        {
            get { return isSaveFrCrpDefaultType; }
            set { isSaveFrCrpDefaultType = value; }
        }
 
        #endregion

        #region 实现模板虚方法
        /// <summary>
        /// 实现模板ToStoreObject方法
        /// </summary>
        /// <returns></returns>
        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary storeDict = new ConfigStoreDictionary();
            // bool.ToString gives "True" or "False", which bool.TryParse accepts on the way back
            // in.
            storeDict.Add(fieldmaps[0], new ConfigNode(isSaveFrCrpDefaultType.ToString()));
            return storeDict;
        }

        /// <summary>
        /// 实现模板ToConfigObject方法
        /// </summary>
        /// <param name="storeObject"></param>
        /// <returns></returns>
        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                // A null dictionary is treated as a caller error and throws instead of returning
                // false.
                throw new ArgumentNullException("storeObject");
            }

            // Parses straight into the field through out, so on failure the field becomes false as
            // well as the method returning false.
            bool result = bool.TryParse(storeObject[fieldmaps[0]].ValueNode, out isSaveFrCrpDefaultType);
           
            return result;
        }
        #endregion
       
        #region Implements of IEquatable
        /// <summary>
        /// 实现IEquatable的Equals方法
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(SystemAppParamConfig other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            // Two instances are equal exactly when their flags match.
            return isSaveFrCrpDefaultType == other.isSaveFrCrpDefaultType;
        }

        /// <summary>
        /// 重载Equals方法
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            return Equals(obj as SystemAppParamConfig);
        }

        /// <summary>
        /// 重载GetHashCode方法
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Hash and equality both come from the flag, so equal instances share a hash code.
            return IsSaveFrCrpDefaultType.GetHashCode();                
        }
        // End Implements of IEquatable

        /// <summary>
        /// 重写格式化字符
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The current culture has no effect on how a bool is written.
            return string.Format(CultureInfo.CurrentCulture,
                "SystemAppParamConfig(IsSaveFrCrpDefaultType={0})", IsSaveFrCrpDefaultType);
        }
        #endregion
    }
}
