/*
 * Holds the print paper size and an ordered list of print template nodes, and maps them to and
 * from a ConfigStoreDictionary. The constructor registers the template name and file with the base
 * class, then passes itself to ConfigKeeper.GetConfigData. Each template node reads and writes its
 * own embedded dictionary, so this class handles only the paper value and the array around the
 * nodes.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;
using System.Runtime.Serialization;
using Quavito.Hematology.ConfigService;

namespace Quavito.Hematology.Applications
{
    public class BloodCellPrintTemplateConfig : BaseConfigDataWithFile
    {
        #region 配置字段

        public const String ConfigTemplateName = "BloodCellPrintTemplateConfig";

        private PrintPaper paper;

        [DataMember]
        public PrintPaper Paper
        {
            get { return paper; }
            set { paper = value; }
        }

        /// <summary>
        /// Initialized inline, so the list exists before the constructor body calls ConfigKeeper;
        /// ToConfigObject depends on that when it calls Clear.
        /// </summary>
        public List<BloodCellPrintTemplateNode> printTemplateNodes = new List<BloodCellPrintTemplateNode>();

        public List<BloodCellPrintTemplateNode> PrintTemplateNodes
        {
            get { return printTemplateNodes; }
            set { printTemplateNodes = value; }
        }
        #endregion

        public BloodCellPrintTemplateConfig()
            : base(ConfigTemplateName, "ParamDisplayConfig.xml")
        {
            ConfigKeeper.GetConfigData(ConfigFileType, this);
        }
        /// <summary>
        /// Stored keys: index 0 holds the paper name and index 1 the node array. The array key is
        /// not the same as the property name PrintTemplateNodes.
        /// </summary>
        private static String[] fieldmap = { "Paper", "BloodCellPrintTemplateNode" };

        #region IConfigData Members
        public override Boolean ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("storeObject");
            }
            // A4 is passed to ToEnum as the default paper value.
            Paper = CfgConverter.ToEnum<PrintPaper>(storeObject[fieldmap[0]].ValueNode, PrintPaper.A4);
            printTemplateNodes.Clear();
            foreach (var item in storeObject[fieldmap[1]].ArrayNode)
            {
                BloodCellPrintTemplateNode node = new BloodCellPrintTemplateNode();
                // Parsing stops at the first node that fails and returns false, and the nodes read
                // before it stay in the list.
                if (!node.ToConfigObject(item.EmbedNode))
                {
                    return false;
                }
                printTemplateNodes.Add(node);
            }
            return true;
        }

        public override ConfigStoreDictionary ToStoreObject()
        {
            var store = new ConfigStoreDictionary();

            store.Add(fieldmap[0], new ConfigNode(Paper.ToString()));
            store.Add(fieldmap[1], new ConfigNode(ConfigNodeStyle.ArrayStyle));
            // The array's describe node is built from a default-constructed node, so its layout
            // follows BloodCellPrintTemplateNode.ToStoreObject.
            store[fieldmap[1]].ArrayDescribeNode = new ConfigNode(new BloodCellPrintTemplateNode().ToStoreObject());
            foreach (var item in printTemplateNodes)
            {
                store[fieldmap[1]].ArrayNode.Add(new ConfigNode(item.ToStoreObject()));
            }

            return store;
        }
        #endregion
    }
}
