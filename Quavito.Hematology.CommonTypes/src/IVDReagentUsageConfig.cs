/*
 * Holds three reagent-usage settings, two yes/no flags and one ReagentSeriesType, and converts
 * them to and from the key/value ConfigStoreDictionary used by the config service. The constructor
 * hands the new instance to ConfigKeeper straight away. ToStoreObject and ToConfigObject index the
 * same key array, so a value written under one key is read back from that same key.
 */
using System;
using Quavito.Hematology.ConfigService;

namespace Quavito.Hematology.CommonTypes
{
    public class IVDReagentUsageConfig : BaseConfigDataWithFile
    {
        /// <summary>
        /// ConfigTemplateName
        /// </summary>
        public const string ConfigTemplateName = "IVDReagentUsageConfig";
        /// <summary>
        /// Store keys by position: index 0 is the BC6200 flag, 1 the BC7500 series and 2 the
        /// BC6800Plus flag. Both conversion methods index into this array, so reordering it changes
        /// which field each stored value lands in.
        /// </summary>
        private static string[] fieldmap = { "Is6200UsingM6Reagent", "BC7500UsingReagentSeries", "Is6800PlusUsingM6Reagent" };

        private bool is6200UsingM6Reagent;
        private ReagentSeriesType bc7500UsingReagentSeries;
        private bool is68PUsingM6Reagent;

        public IVDReagentUsageConfig()
            : base(ConfigTemplateName, "ReagentUsageConfig.xml")
        {
            ConfigKeeper.GetConfigData(ConfigFileType, this);
        }

        /// <summary>
        /// 获取或设置BC6200是否使用M6试剂
        /// </summary>
        public bool Is6200UsingM6Reagent
        {
            get
            {
                return this.is6200UsingM6Reagent;
            }
            set
            {
                this.is6200UsingM6Reagent = value;
            }
        }

        /// <summary>
        /// 获取或设置BC7500使用的试剂系列
        /// </summary>
        public ReagentSeriesType BC7500UsingReagentSeries
        {
            get
            {
                return this.bc7500UsingReagentSeries;
            }
            set
            {
                this.bc7500UsingReagentSeries = value;
            }
        }

        /// <summary>
        /// 获取或设置BC6800PLUS是否使用M6试剂
        /// </summary>
        public bool Is6800PlusUsingM6Reagent
        {
            get
            {
                return this.is68PUsingM6Reagent;
            }
            set
            {
                this.is68PUsingM6Reagent = value;
            }
        }

        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("storeObject");
            }

            // Each value is parsed straight into its field through out, and the method returns at
            // the first failure, so a false result can leave earlier fields already replaced by
            // new values.
            if (!CfgConverter.TryTo(storeObject[fieldmap[0]].ValueNode, out this.is6200UsingM6Reagent))
            {
                return false;
            }

            // Enum.TryParse matches the member name that ToStoreObject writes, case-sensitively,
            // and also accepts numeric text; on failure it sets the field to the enum's default
            // before false is returned.
            if (!Enum.TryParse<ReagentSeriesType>(storeObject[fieldmap[1]].ValueNode, out this.bc7500UsingReagentSeries))
            {
                return false;
            }

            if (!CfgConverter.TryTo(storeObject[fieldmap[2]].ValueNode, out this.is68PUsingM6Reagent))
            {
                return false;
            }

            return true;
        }

        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary storeDic = new ConfigStoreDictionary();
            storeDic.Add(fieldmap[0], new ConfigNode(CfgConverter.ToString(this.is6200UsingM6Reagent)));
            storeDic.Add(fieldmap[1], new ConfigNode(this.bc7500UsingReagentSeries.ToString()));
            storeDic.Add(fieldmap[2], new ConfigNode(CfgConverter.ToString(this.is68PUsingM6Reagent)));
            return storeDic;
        }
    }
}
