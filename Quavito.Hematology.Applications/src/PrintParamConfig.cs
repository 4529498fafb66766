/*
 * Loads and stores a list of print parameter nodes under one array key, using the same file name
 * as BloodCellPrintTemplateConfig. After loading, any node not flagged as modified has its report
 * settings reset to defaults. Only nodes flagged as modified keep the values they were loaded
 * with.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Applications
{
    public class PrintParamConfig : BaseConfigDataWithFile
    {

        #region 配置字段

        public const String ConfigTemplateName = "PrintParamConfig";

        public List<PrintParamNode> printParamNodes = new List<PrintParamNode>();

        public List<PrintParamNode> PrintParamNodes
        {
            get { return printParamNodes; }
            set { printParamNodes = value; }
        }
        #endregion

        public PrintParamConfig()
            : base(ConfigTemplateName, "ParamDisplayConfig.xml")
        {
            ConfigKeeper.GetConfigData(ConfigFileType, this);
            // InitDefaultReportSet replaces the Blood, Body and A1c entries with new objects, so
            // an unmodified node's loaded settings for those types are not kept.
            foreach (var item in PrintParamNodes)
            {
                if (item.Modify == false)
                    item.InitDefaultReportSet();
            }
        }
        private static String[] fieldmap = { "PrintParamNode" };
        #region IConfigData Members

        public override Boolean ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("storeObject");
            }

            PrintParamNodes.Clear();
            foreach (var item in storeObject[fieldmap[0]].ArrayNode)
            {
                PrintParamNode node = new PrintParamNode();
                // A node that fails to parse ends the load with false, and the nodes added before
                // it stay in the list.
                if (!node.ToConfigObject(item.EmbedNode))
                {
                    return false;
                }
                PrintParamNodes.Add(node);
            }
            return true;
        }

        public override ConfigStoreDictionary ToStoreObject()
        {
            var store = new ConfigStoreDictionary();

            store.Add(fieldmap[0], new ConfigNode(ConfigNodeStyle.ArrayStyle));
            // The describe node comes from a newly constructed PrintParamNode, which already holds
            // default report settings.
            store[fieldmap[0]].ArrayDescribeNode = new ConfigNode(new PrintParamNode().ToStoreObject());
            foreach (var item in PrintParamNodes)
            {
                store[fieldmap[0]].ArrayNode.Add(new ConfigNode(item.ToStoreObject()));
            }

            return store;
        }

        #endregion
    }
}
