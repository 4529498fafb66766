/*
 * Holds the IsSupportReConnectLIS flag, tied to the SpecificNeedConfig template in
 * SystemAppConfig.xml. Construction marks the file as a UserSetConfig and at once loads the flag
 * through ConfigKeeper.GetConfigData, throwing InvalidOperationException when that reports
 * failure, so no instance is returned without a successful load. ToStoreObject and ToConfigObject
 * turn the flag into a text node and back, and equality and the hash code depend on that flag
 * alone.
 */
using System;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;
using System.Globalization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 特殊需求相关配置（SystemAppConfig.xml for BC-2800 Need，XPert Order 2 C126）
    /// </summary>
    public class SpecificNeedConfig : BaseConfigDataWithFile, IEquatable<SpecificNeedConfig>
    {
        /// <summary>
        /// 初始化SpecificNeedConfig类的新实例
        /// </summary>
        public SpecificNeedConfig()
            : base("SpecificNeedConfig", "SystemAppConfig.xml")
        {
            // The file type has to be set before the load, because GetConfigData receives it as
            // its first argument.
            this.ConfigFileType = ConfigType.UserSetConfig;
            if (!ConfigKeeper.GetConfigData(ConfigFileType, this))
            {
                // Failure to load is fatal to construction, so callers should expect this
                // exception wherever they create the object.
                throw new InvalidOperationException("Read SystemApplyParam config fail.");
            }
        }

        #region 字段映射表
        /// <summary>
        /// 配置字段映射表
        /// </summary>
        private static string[] fieldmaps = new string[]
        { 
            "IsSupportReConnectLIS"
        };
        #endregion

        #region 属性和事件
        /// <summary>
        /// Defaults to false until the constructor's load sets it.
        /// </summary>
        private bool isSupportReConnectLIS;

        /// <summary>
        /// Gets / sets IsSupportReConnectLIS
        /// </summary>
        public bool IsSupportReConnectLIS
        {
            get { return isSupportReConnectLIS; }
            set { isSupportReConnectLIS = value; }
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
            // The flag is written as "True" or "False", the text ToConfigObject parses back.
            storeDict.Add(fieldmaps[0], new ConfigNode(isSupportReConnectLIS.ToString()));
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
                // A null dictionary throws, while unparsable text only returns false.
                throw new ArgumentNullException("storeObject");
            }

            // The out argument writes the field directly, so failed parsing leaves the flag false
            // and the method returns false.
            bool result = bool.TryParse(storeObject[fieldmaps[0]].ValueNode, out isSupportReConnectLIS);
           
            return result;
        }
        #endregion
       
        #region Implements of IEquatable
        /// <summary>
        /// 实现IEquatable的Equals方法
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(SpecificNeedConfig other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            // The flag is the only state compared.
            return isSupportReConnectLIS == other.isSupportReConnectLIS;
        }

        /// <summary>
        /// 重载Equals方法
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            return Equals(obj as SpecificNeedConfig);
        }

        /// <summary>
        /// 重载GetHashCode方法
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // The hash is taken from the same flag that Equals compares, so equal objects hash
            // alike.
            return IsSupportReConnectLIS.GetHashCode();                
        }
        // End Implements of IEquatable

        /// <summary>
        /// 重写格式化字符
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Uses the current culture, which for a bool does not change the text.
            return string.Format(CultureInfo.CurrentCulture,
                "SpecificNeedConfig(IsSupportReConnectLIS={0})", IsSupportReConnectLIS);
        }
        #endregion
    }
}
