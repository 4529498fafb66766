/*
 * Keeps the result-transmission settings held in one TransmitInfo and tied to the
 * ServerTransmitConfig template in LisConfig.xml. ToStoreObject writes its seven members as text
 * nodes keyed by the fieldmap names. ToConfigObject parses those nodes back in the same order and
 * replaces the held TransmitInfo only when every one of them parses. Equality and the hash code
 * both depend on TransmitInfo, while the == and != operators go through ObjectHelper.Equals.
 */
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;
using System;
using System.Globalization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 描述LIS结果通信相关配置
    /// </summary>
    public class ServerTransmitConfig : BaseConfigDataWithFile, IEquatable<ServerTransmitConfig>        
    {        
        #region 字段定义

        /// <summary>
        /// 配置文件模板关键字
        /// </summary>
        public const string ConfigTemplateName = "ServerTransmitConfig";

        /// <summary>
        /// LIS结果通信成员
        /// </summary> 
        private TransmitInfo transmitInfo = new TransmitInfo() { DirectTransmit = false, CommAfterEdit = false, CommAfterComplete = true, CommInvalid = true, ReCommAfterCRPCorrect = false, ReceivingSampleResultFromLIS = false, AutoCommOccasion = AutoCommOccasion.CommAfterSampleComplete };

        #endregion

        #region 构造、解析、序列化函数

        /// <summary>
        /// 构造函数
        /// </summary>       
        public ServerTransmitConfig()
            : base("ServerTransmitConfig", "LisConfig.xml")
        {
            
        }

        #endregion

        #region 字段映射表

        /// <summary>
        /// 配置字段映射表
        /// </summary>
        private static string[] fieldmap = new string[]
        { 
            "DirectTransmit",
            "CommAfterEdit",
            "CommAfterComplete",
            "CommInvalid",
            "ReCommAfterCRPCorrect",
            "ReceivingSampleResultFromLIS",
            "AutoCommOccasion"
        };

        #endregion


        #region 属性和事件
        
        /// <summary>
        /// 结果通信参数
        /// </summary>
        public TransmitInfo TransmitInfo
        {
            // The setter swaps the whole TransmitInfo, and Equals, GetHashCode and ToStoreObject
            // then work on the new one.
            get { return transmitInfo; }
            set { transmitInfo = value; }
        }
        
        #endregion

        #region IComparable Support
        /// <summary>
        /// 重载运算符==
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <returns></returns>
        public static bool operator ==(ServerTransmitConfig obj1, ServerTransmitConfig obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 重载运算符!=
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <returns></returns>
        public static bool operator !=(ServerTransmitConfig obj1, ServerTransmitConfig obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        #endregion

        #region 实现模板虚方法

        /// <summary>
        /// 实现模板ToConfigObject方法
        /// </summary>
        /// <param name="storeObject"></param>
        /// <returns></returns>
        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            // A missing store dictionary is a caller error and throws, whereas a badly formed
            // value only returns false.
            if (storeObject == null)
            {
                throw new ArgumentNullException("storeObject");
            }

            // Values are parsed into a fresh TransmitInfo, so a failure partway through leaves the
            // current settings untouched.
            TransmitInfo tConfig = new TransmitInfo();

            // bool.TryParse accepts "True" and "False" in any letter case, which matches the text
            // ToStoreObject writes.
            if (!bool.TryParse(storeObject[fieldmap[0]].ValueNode, out tConfig.DirectTransmit))
            {
                return false;
            }

            if (!bool.TryParse(storeObject[fieldmap[1]].ValueNode, out tConfig.CommAfterEdit))
            {
                return false;
            }

            if (!bool.TryParse(storeObject[fieldmap[2]].ValueNode, out tConfig.CommAfterComplete))
            {
                return false;
            }

            if (!bool.TryParse(storeObject[fieldmap[3]].ValueNode, out tConfig.CommInvalid))
            {
                return false;
            }

            if (!bool.TryParse(storeObject[fieldmap[4]].ValueNode, out tConfig.ReCommAfterCRPCorrect))
            {
                return false;
            }

            if (!bool.TryParse(storeObject[fieldmap[5]].ValueNode, out tConfig.ReceivingSampleResultFromLIS))
            {
                return false;
            }

            // Enum.TryParse accepts the member name that ToStoreObject writes, and also numeric
            // text.
            if (!Enum.TryParse<AutoCommOccasion>(storeObject[fieldmap[6]].ValueNode, out tConfig.AutoCommOccasion))
            {
                return false;
            }

            // Reached only after all seven fields parsed, so the settings are replaced all at once
            // or not at all.
            transmitInfo = tConfig;

            return true;
        }

        /// <summary>
        /// 实现模板ToStoreObject方法
        /// </summary>
        /// <returns></returns>
        public override ConfigStoreDictionary ToStoreObject()
        {
            // Keys come from fieldmap by index, and ToConfigObject reads the same indexes, so
            // reordering the array changes which key each member uses in both directions.
            ConfigStoreDictionary storeDict = new ConfigStoreDictionary();

            // bool.ToString produces "True" or "False", which bool.TryParse reads back.
            storeDict.Add(fieldmap[0], new ConfigNode(transmitInfo.DirectTransmit.ToString()));
            storeDict.Add(fieldmap[1], new ConfigNode(transmitInfo.CommAfterEdit.ToString()));
            storeDict.Add(fieldmap[2], new ConfigNode(transmitInfo.CommAfterComplete.ToString()));
            storeDict.Add(fieldmap[3], new ConfigNode(transmitInfo.CommInvalid.ToString()));
            storeDict.Add(fieldmap[4], new ConfigNode(transmitInfo.ReCommAfterCRPCorrect.ToString()));
            storeDict.Add(fieldmap[5], new ConfigNode(transmitInfo.ReceivingSampleResultFromLIS.ToString()));
            // The enum is stored by its member name, as given by ToString.
            storeDict.Add(fieldmap[6], new ConfigNode(transmitInfo.AutoCommOccasion.ToString()));

            return storeDict;
        }

        #endregion

        #region Implements of IEquatable
        /// <summary>
        /// 实现IEquatable的Equals方法
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(ServerTransmitConfig other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            // The comparison is left to TransmitInfo's == operator rather than being made member
            // by member here.
            return transmitInfo == other.transmitInfo;
        }

        /// <summary>
        /// 重载Equals方法
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            return Equals(obj as ServerTransmitConfig);
        }

        /// <summary>
        /// 重载GetHashCode方法
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Hashes the same TransmitInfo that Equals compares, so equal configs get equal hash
            // codes when TransmitInfo itself keeps that rule.
            return transmitInfo.GetHashCode();
        }
        // End Implements of IEquatable

        /// <summary>
        /// 重写格式化字符
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The settings text comes from TransmitInfo's own ToString.
            return string.Format(CultureInfo.CurrentCulture, "ServerTransmitConfig({0})", transmitInfo);
        }
        #endregion
    }
}
