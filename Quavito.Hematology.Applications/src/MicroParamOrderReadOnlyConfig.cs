/*
 * Supplies the microscopy parameter order. It starts from a built-in list in which "SplitLine"
 * entries mark the breaks between parameter groups, then lets a "defaultOrder" array read from
 * ServerGeneralConfig.xml replace it. Any exception from loading is swallowed, so the built-in
 * order stays in effect.
 */
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;
using System;
using System.Collections.Generic;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 镜检排序只读配置
    /// </summary>
    class MicroParamOrderReadOnlyConfig : BaseConfigDataWithFile
    {
        #region Fields
        private const string ConfigTemplateName = "MicroParamOrderReadOnlyConfig";
        private const string SplitLine = "SplitLine";

        static string[] fieldmap = { "defaultOrder" };
        /// <summary>
        /// The field cannot be reassigned, but DefaultOrder hands out this same list, so callers
        /// can still change its contents.
        /// </summary>
        private readonly List<string> defaultOrder = new List<string>()
        { 
            "Wbc", "NeuPercent", "LymPercent", "MonPercent", "EosPercent", "BasPercent",SplitLine,
            "Rbc","Hgb","Hct", "Mcv", "Mch", "Mchc", "RdwCV", "RdwSD" ,SplitLine,
            "Plt",SplitLine,
            "RetPercent",SplitLine,
            "NrbcPercent",
        };

        private List<string> microParamOrder = new List<string>();
        #endregion

        #region Constructor
        public MicroParamOrderReadOnlyConfig()
            : base(ConfigTemplateName, "ServerGeneralConfig.xml", true)
        {
            // Copies the defaults because loading clears microParamOrder in place, which would
            // otherwise wipe defaultOrder as well.
            this.microParamOrder = new List<string>(defaultOrder);

            // Both an exception and a false result are ignored, leaving the built-in order.
            try
            {
                ConfigKeeper.GetConfigData(this.ConfigFileType, this);
            }
            catch
            {
                //这个类中定义的属性是默认配置，不需要文件配置。如果文件不存在或者格式有问题，不影响使用
            }
        }
        #endregion

        #region Properties
        public List<string> MicroParamOrder
        {
            get
            {
                // Returns a copy, so callers cannot change the loaded order.
                return new List<string>(this.microParamOrder);
            }
        }

        public List<string> DefaultOrder
        {
            get
            {
                return this.defaultOrder;
            }
        }
        #endregion

        #region BaseConfigData 成员
        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("storeObject");
            }

            // When the key is missing the current order stays as it is and false is returned. When
            // the key is present with an empty array, the order becomes empty.
            if (storeObject.ContainsKey(fieldmap[0]))
            {
                this.microParamOrder.Clear();

                foreach (ConfigNode node in storeObject[fieldmap[0]].ArrayNode)
                {
                    this.microParamOrder.Add(node.ValueNode);
                }
            }
            else
            {
                return false;
            }

            return true;
        }

        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary ret = new ConfigStoreDictionary();

            ret.Add(fieldmap[0], new ConfigNode(ConfigNodeStyle.ArrayStyle));

            ret[fieldmap[0]].ArrayDescribeNode = new ConfigNode(string.Empty);

            foreach (string param in this.microParamOrder)
            {
                ret[fieldmap[0]].ArrayNode.Add(new ConfigNode(param));
            }
            return ret;
        }
        #endregion

        public override int GetHashCode()
        {
            return this.ToString().GetHashCode();
        }

        public override string ToString()
        {
            return string.Format("MicroParamOrderReadOnlyConfig(defaultOrder={0})", this.microParamOrder.ToString());
        }
    }
}
