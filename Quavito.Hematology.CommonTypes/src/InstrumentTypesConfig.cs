/*
 * Keeps a list of instrument types loaded from a config file and converts it to and from an
 * array-style entry in a ConfigStoreDictionary, one enum name per element. The list field is
 * initialized at its declaration, which runs before the base constructor, so it already exists
 * when the constructor body passes this object to ConfigKeeper.
 */
namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Globalization;
    using System.Collections.Generic;
    using Quavito.Hematology.ConfigService;
    using System.Linq;

    /// <summary>
    /// Initializes a new instance of the InstrumentTypesConfig class...
    /// </summary>
    public class InstrumentTypesConfig : BaseConfigDataWithFile
    {
        /// <summary>
        /// ConfigTemplateName
        /// </summary>
        public const string ConfigTemplateName = "InstrumentTypesConfig";

        // the fieldmap
        private static string[] fieldmaps = { "InstrumentTypes" };

        // the instrument types
        private List<InstrumentType> instrumentTypes = new List<InstrumentType>();

        /// <summary>
        /// Initializes a new instance of the InstrumentTypesConfig class
        /// </summary>
        public InstrumentTypesConfig()
            : base(ConfigTemplateName, "ParamDisplayConfig.xml")
        {
            ConfigKeeper.GetConfigData(this.ConfigFileType, this);
        }

        /// <summary>
        /// 获取或设置instrumentTypes的属性
        /// </summary>
        public List<InstrumentType> InstrumentTypes
        {
            get
            {
                // Each read builds a new duplicate-free list, so callers can change the result
                // without touching the stored types.
                return this.instrumentTypes.Distinct().ToList();
            }
            set
            {
                // A null value is ignored and the previous list is kept; otherwise duplicates are
                // dropped, keeping first occurrences in their order.
                if (value != null)
                {
                    this.instrumentTypes = value.Distinct().ToList();
                }
            }
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "InstrumentTypesConfig(instrumentTypes=({0}))", string.Join(", ", instrumentTypes));
        }

        /// <summary>
        /// 转换成保存的对象
        /// </summary>
        /// <returns>保存的对象</returns>
        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary storeDic = new ConfigStoreDictionary();
           
            storeDic.Add(
                    fieldmaps[0],
                    new ConfigNode(ConfigNodeStyle.ArrayStyle));  
            storeDic[fieldmaps[0]].ArrayDescribeNode = new ConfigNode(string.Empty);

            // 填充字典
            foreach (InstrumentType instrument in instrumentTypes)
            {
                // Writes the enum name of each type in list order.
                storeDic[fieldmaps[0]].ArrayNode.Add(new ConfigNode(instrument.ToString()));
            }
            
            return storeDic;
        }

        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("storeObject");
            }

            // Returns false before reading anything when the base ContainKeys check finds the
            // InstrumentTypes key missing.
            if (!ContainKeys(fieldmaps, storeObject))
            {
                return false;
            }

            foreach (ConfigNode instrument in storeObject[fieldmaps[0]].ArrayNode)
            {
                // Adds to the existing list rather than replacing it, with InstrumentType.None
                // passed to the converter as the fallback value.
                this.instrumentTypes.Add(CfgConverter.ToEnum<InstrumentType>(instrument.ValueNode, InstrumentType.None));
            }
            
            return true;
        }
    }
}
