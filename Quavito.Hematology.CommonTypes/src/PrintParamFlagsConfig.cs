/*
 * Loads and saves the six print-flag switches of a PrintParamFlagsSpecification as separate keys
 * in a ConfigStoreDictionary, using the key names in fieldsmap. ToConfigObject writes stored
 * values into the held specification in place, and ToStoreObject produces a new dictionary from
 * it. Equality, hashing and text all delegate to that specification. The base class receives the
 * template name and the file name PrintConfig.xml.
 */
using System;
using System.Globalization;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 使用于打印的项目参数配置信息
    /// </summary>
    public class PrintParamFlagsConfig : BaseConfigDataWithFile
    {
        /// <summary>
        /// 配置信息模板名称
        /// </summary>
        public const string ConfigTemplateName = "PrintParamFlagsConfig";

        /// <summary>
        /// 单独配置字段匹配
        /// </summary>
        public static string[] fieldsmap = new string[]
        { 
            "PrintingHighlowFlag", "PrintingTemperatureFlag", "PrintingCorrectFlag", 
            "PrintingEditFlag", "PrintingOverlimitFlag", "PrintingDubitableFlag"
        }; 


        /// <summary>
        /// Starts as the default specification. The Details setter can store null, and both
        /// conversion methods handle that by substituting a default.
        /// </summary>
        private PrintParamFlagsSpecification details = PrintParamFlagsSpecification.CreateDefaultSpecification();
        /// <summary>
        /// 构造函数
        /// </summary>
        public PrintParamFlagsConfig()
            : base(ConfigTemplateName, "PrintConfig.xml")
        { }

        /// <summary>
        /// 详细的配置说明
        /// </summary>
        public PrintParamFlagsSpecification Details
        {
            get { return details; }
            set { details = value; }
        }

        #region 重载操作
        /// <summary>
        /// 重载==
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <returns></returns>
        public static bool operator ==(PrintParamFlagsConfig obj1, PrintParamFlagsConfig obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 重载!=
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <returns></returns>
        public static bool operator !=(PrintParamFlagsConfig obj1, PrintParamFlagsConfig obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }
        #endregion

        #region 注册与反注册操作

        /// <summary>
        /// 将具体的配置信息转换带存储数据中
        /// </summary>
        /// <param name="storeObject"></param>
        /// <returns></returns>
        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            // A null store returns false and leaves details untouched.
            if (storeObject == null)
                return false;
            // Replaced with a default first, so the six assignments below have an object to write
            // into.
            if (details == null)
                details = PrintParamFlagsSpecification.CreateDefaultSpecification();
            // Values are written into the existing object, so anyone holding it through Details
            // sees the change. fieldsmap index i must pair with the same flag here and in
            // ToStoreObject, because keys are picked by position.
            details.PrintingHighlowFlag = CfgConverter.To(storeObject[fieldsmap[0]].ValueNode, true);
            details.PrintingTemperatureFlag = CfgConverter.To(storeObject[fieldsmap[1]].ValueNode, true);
            details.PrintingCorrectFlag = CfgConverter.To(storeObject[fieldsmap[2]].ValueNode, true);
            details.PrintingEditFlag = CfgConverter.To(storeObject[fieldsmap[3]].ValueNode, true);
            details.PrintingOverlimitFlag = CfgConverter.To(storeObject[fieldsmap[4]].ValueNode, true);
            details.PrintingDubitableFlag = CfgConverter.To(storeObject[fieldsmap[5]].ValueNode, true);
            return true;
        }

        /// <summary>
        /// 将配置的信息转换成存储 Node格式
        /// </summary>
        /// <returns></returns>
        public override ConfigStoreDictionary ToStoreObject()
        {
            var ret = new ConfigStoreDictionary();
            // The local shadows the field. A null field is written out as the default flags but
            // stays null on this object.
            var details = this.details;
            if (details == null)
                details = PrintParamFlagsSpecification.CreateDefaultSpecification();
            // bool.ToString gives True or False as the stored text.
            ret.Add(fieldsmap[0], new ConfigNode(details.PrintingHighlowFlag.ToString()));
            ret.Add(fieldsmap[1], new ConfigNode(details.PrintingTemperatureFlag.ToString()));
            ret.Add(fieldsmap[2], new ConfigNode(details.PrintingCorrectFlag.ToString()));
            ret.Add(fieldsmap[3], new ConfigNode(details.PrintingEditFlag.ToString()));
            ret.Add(fieldsmap[4], new ConfigNode(details.PrintingOverlimitFlag.ToString()));
            ret.Add(fieldsmap[5], new ConfigNode(details.PrintingDubitableFlag.ToString()));
            return ret;
        }
        #endregion

        #region 覆盖继承的操作

        /// <summary>
        /// 判断是否相等
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(PrintParamFlagsConfig other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            // Compares only the specifications, through their == operator. Base-class state plays
            // no part.
            return this.details == other.details;
        }

        /// <summary>
        /// 判断是否相等
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as PrintParamFlagsConfig);
        }

        /// <summary>
        /// GetHashCode
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Zero for a null specification, otherwise the specification's hash. This matches
            // Equals, which also looks only at details.
            return this.details == null ? 0 : this.details.GetHashCode();
        }

        /// <summary>
        /// 字符显示
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Shows the specification's marks, for example HL Ee ? with the defaults. A null
            // specification gives an empty string.
            return string.Format(CultureInfo.CurrentCulture, "{0}", this.details);
        }
        #endregion
    }
}
