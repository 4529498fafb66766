/*
 * Holds report explanation settings: an instrument type string and an ordered list of
 * ReportExplainInfoNode entries, each carrying an alarm key, an alarm print key, cat, dog and
 * other explanation keys, and a print switch. The static DefaultReportExplainInfo property builds
 * a fixed default set. The public ToConfigObject and ToStoreObject convert the whole object from
 * and to a ConfigStoreDictionary. For each list entry they call protected static per-node
 * converters, and all of them read key names from the shared arrays fieldmapParent and fieldmap.
 * Loading clears and refills this instance's list rather than creating a new object.
 */
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.CommonTypes;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System;
using System.Linq;
namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// Only the two DataMember properties are serialized. The private fields behind them carry the
    /// data.
    /// </summary>
    [DataContract(Namespace = "http://contracts.example/")]
    public class ReportExplainInfo
    {
        #region Member
        [DataMember] public string InstrumentType { get { return instrumentType; } set { instrumentType = value; } }
        [DataMember] public List<ReportExplainInfoNode> LstReportExplain { get { return lstReportExplain; } set { lstReportExplain = value; } }

        /// <summary>
        /// DataContractSerializer does not run constructors or field initializers, so these
        /// non-null defaults apply only to instances created with new.
        /// </summary>
        private string instrumentType = string.Empty;
        private List<ReportExplainInfoNode> lstReportExplain = new List<ReportExplainInfoNode>();

        #endregion
        /// <summary>
        /// Nothing to set here, because the field initializers already give an empty type string
        /// and an empty list.
        /// </summary>
        public ReportExplainInfo()
        {
        }


        /// <summary>
        /// 默认的报告解释设置
        /// </summary>
        public static ReportExplainInfo DefaultReportExplainInfo
        {
            // Each read of this property builds a new instance, so a caller may edit the returned
            // list without changing later defaults.
            get
            {
                // LstReportExplain = { ... } is a collection initializer. It calls Add on the list
                // already created by the field initializer instead of assigning a new list, and
                // the entries keep the order written here.
                return new ReportExplainInfo()
                {
                    InstrumentType = "System",
                    LstReportExplain = { new ReportExplainInfoNode("IDS_ALERT_ERYTHROCYTOSIS", "IDS_REPORT_EXPLAIN_POLYCYTHEMIA_DOG", "IDS_REPORT_EXPLAIN_POLYCYTHEMIA_CAT",
                                   "IDS_REPORT_EXPLAIN_POLYCYTHEMIA_OTHER",  null, true) ,
                                new ReportExplainInfoNode("IDS_ALERT_ANEMIA", "IDS_REPORT_EXPLAIN_ANEMIA_DOG", "IDS_REPORT_EXPLAIN_ANEMIA_CAT",
                                   "IDS_REPORT_EXPLAIN_ANEMIA_OTHER",  null, true) ,
                                new ReportExplainInfoNode("IDS_ALERT_MACROCYTOSIS", "IDS_REPORT_EXPLAIN_MACROCYTOSIS_DOG", "IDS_REPORT_EXPLAIN_MACROCYTOSIS_CAT",
                                   "IDS_REPORT_EXPLAIN_MACROCYTOSIS_OTHER",  null, true) ,
                                new ReportExplainInfoNode("IDS_ALERT_MICROCYTOSIS", "IDS_REPORT_EXPLAIN_MICROCYTOSIS_DOG", "IDS_REPORT_EXPLAIN_MICROCYTOSIS_CAT",
                                   "IDS_REPORT_EXPLAIN_MICROCYTOSIS_OTHER",  null, true) ,
                                new ReportExplainInfoNode("IDS_FLAG_HIGH_MCHC", "IDS_REPORT_EXPLAIN_HIGH_MCHC_DOG", "IDS_REPORT_EXPLAIN_HIGH_MCHC_CAT",
                                   "IDS_REPORT_EXPLAIN_HIGH_MCHC_OTHER",  null, true) ,
                                new ReportExplainInfoNode("IDS_FLAG_LOW_MCHC", "IDS_REPORT_EXPLAIN_LOW_MCHC_DOG", "IDS_REPORT_EXPLAIN_LOW_MCHC_CAT",
                                   "IDS_REPORT_EXPLAIN_LOW_MCHC_OTHER",  null, true) ,
                                new ReportExplainInfoNode("IDS_ALERT_LEUCOCYTOSIS", "IDS_REPORT_EXPLAIN_LEUCOCYTOSIS_DOG", "IDS_REPORT_EXPLAIN_LEUCOCYTOSIS_CAT",
                                   "IDS_REPORT_EXPLAIN_LEUCOCYTOSIS_OTHER",  null, true) ,
                                new ReportExplainInfoNode("IDS_ALERT_LEUCOPENIA", "IDS_REPORT_EXPLAIN_LEUCOPENIA_DOG", "IDS_REPORT_EXPLAIN_LEUCOPENIA_CAT",
                                   "IDS_REPORT_EXPLAIN_LEUCOPENIA_OTHER",  null, true) ,
                                new ReportExplainInfoNode("IDS_ALERT_NEUTROPHILIA", "IDS_REPORT_EXPLAIN_NEUTROPHILIA_DOG", "IDS_REPORT_EXPLAIN_NEUTROPHILIA_CAT",
                                   "IDS_REPORT_EXPLAIN_NEUTROPHILIA_OTHER",  null, true) ,
                                new ReportExplainInfoNode("IDS_ALERT_NEUTROPENIA", "IDS_REPORT_EXPLAIN_NEUTROPENIA_DOG", "IDS_REPORT_EXPLAIN_NEUTROPENIA_CAT",
                                   "IDS_REPORT_EXPLAIN_NEUTROPENIA_OTHER",  null, true) ,
                                new ReportExplainInfoNode("IDS_ALERT_LYMPHOCYTOSIS", "IDS_REPORT_EXPLAIN_LYMPHOCYTOSIS_DOG", "IDS_REPORT_EXPLAIN_LYMPHOCYTOSIS_CAT",
                                   "IDS_REPORT_EXPLAIN_LYMPHOCYTOSIS_OTHER",  null, true) ,
                                new ReportExplainInfoNode("IDS_ALERT_LYMPHOPENIA", "IDS_REPORT_EXPLAIN_LYMPHOPENIA_DOG", "IDS_REPORT_EXPLAIN_LYMPHOPENIA_CAT",
                                   "IDS_REPORT_EXPLAIN_LYMPHOPENIA_OTHER",  null, true) ,
                                new ReportExplainInfoNode("IDS_ALERT_MONOCYTOSIS", "IDS_REPORT_EXPLAIN_MONOCYTOSIS_DOG", "IDS_REPORT_EXPLAIN_MONOCYTOSIS_CAT",
                                   "IDS_REPORT_EXPLAIN_MONOCYTOSIS_OTHER",  null, true) ,
                                new ReportExplainInfoNode("IDS_ALERT_EOSINOPHILIA", "IDS_REPORT_EXPLAIN_EOSINOPHILIA_DOG", "IDS_REPORT_EXPLAIN_EOSINOPHILIA_CAT",
                                   "IDS_REPORT_EXPLAIN_EOSINOPHILIA_OTHER",  null, true) ,
                                new ReportExplainInfoNode("IDS_ALERT_BASOPHILIA", "IDS_REPORT_EXPLAIN_BASOPHILIA_DOG", "IDS_REPORT_EXPLAIN_BASOPHILIA_CAT",
                                   "IDS_REPORT_EXPLAIN_BASOPHILIA_OTHER",  null, true) ,
                                new ReportExplainInfoNode("IDS_ALERT_THROMBOCYTOSIS", "IDS_REPORT_EXPLAIN_THROMBOCYTOSIS_DOG", "IDS_REPORT_EXPLAIN_THROMBOCYTOSIS_CAT",
                                   "IDS_REPORT_EXPLAIN_THROMBOCYTOSIS_OTHER",  null, true) ,
                                new ReportExplainInfoNode("IDS_ALERT_THROMBOCYTOPENIA", "IDS_REPORT_EXPLAIN_THROMBOCYTOPENIA_DOG", "IDS_REPORT_EXPLAIN_THROMBOCYTOPENIA_CAT",
                                   "IDS_REPORT_EXPLAIN_THROMBOCYTOPENIA_OTHER",  null, true) ,
                                new ReportExplainInfoNode(),
                                new ReportExplainInfoNode("IDS_ALERT_SCATTER_ABN", "IDS_REPORT_EXPLAIN_WBC_SCATTER_ABN_DOG", "IDS_REPORT_EXPLAIN_WBC_SCATTER_ABN_CAT",
                                   "IDS_REPORT_EXPLAIN_WBC_SCATTER_ABN_OTHER",  null, true),
                                new ReportExplainInfoNode("IDS_ALERT_LYMPHO", "IDS_REPORT_EXPLAIN_LYM_BLASTS_DOG", "IDS_REPORT_EXPLAIN_LYM_BLASTS_CAT",
                                   "IDS_REPORT_EXPLAIN_LYM_BLASTS_OTHER", "IDS_PRINT_LYMPHO", true),
                                new ReportExplainInfoNode("IDS_ALERT_IMM_GRAN", "IDS_REPORT_EXPLAIN_IMM_GRAN_DOG", "IDS_REPORT_EXPLAIN_IMM_GRAN_CAT",
                                    "IDS_REPORT_EXPLAIN_IMM_GRAN_OTHER", "IDS_PRINT_IMM_GRAN", true),
                                new ReportExplainInfoNode("IDS_ALERT_LEFT_SHIFT", "IDS_REPORT_EXPLAIN_BAND_CELL_SUSPECTED_DOG", "IDS_REPORT_EXPLAIN_BAND_CELL_SUSPECTED_CAT",
                                    "IDS_REPORT_EXPLAIN_BAND_CELL_SUSPECTED_OTHER", "IDS_PRINT_LEFT_SHIFT", true),
                                new ReportExplainInfoNode("IDS_ALERT_WBC_LIP_PART", "IDS_REPORT_EXPLAIN_WBC_LIP_PART_DOG", "IDS_REPORT_EXPLAIN_WBC_LIP_PART_CAT",
                                   "IDS_REPORT_EXPLAIN_WBC_LIP_PART_OTHER", "IDS_PRINT_WBC_LIP_PART", true),
                                new ReportExplainInfoNode("IDS_TABLEREVIEW_NRBCS", "IDS_REPORT_EXPLAIN_NRBC_DOG", "IDS_REPORT_EXPLAIN_NRBC_CAT",
                                   "IDS_REPORT_EXPLAIN_NRBC_OTHER", "IDS_PRINT_NRBCS", true),
                                new ReportExplainInfoNode("IDS_ALERT_DIS_ABN_RBC", "IDS_REPORT_EXPLAIN_DIS_ABN_RBC_DOG", "IDS_REPORT_EXPLAIN_DIS_ABN_RBC_CAT",
                                   "IDS_REPORT_EXPLAIN_DIS_ABN_RBC_OTHER", null, true),
                                new ReportExplainInfoNode("IDS_ALERT_SCATTER_ABN_RET", "IDS_REPORT_EXPLAIN_SCATTER_ABN_RET_DOG", "IDS_REPORT_EXPLAIN_SCATTER_ABN_RET_CAT",
                                   "IDS_REPORT_EXPLAIN_SCATTER_ABN_RET_OTHER", null, true),
                                new ReportExplainInfoNode("IDS_ALERT_DIMOPHIC_POPULATION", "IDS_REPORT_EXPLAIN_DIMOPHIC_POPULATION_DOG", "IDS_REPORT_EXPLAIN_DIMOPHIC_POPULATION_CAT",
                                    "IDS_REPORT_EXPLAIN_DIMOPHIC_POPULATION_OTHER", null, true),
                                new ReportExplainInfoNode("IDS_ALERT_SCATTER_ABN_PLT", "IDS_REPORT_EXPLAIN_SCATTER_ABN_PLT_DOG", "IDS_REPORT_EXPLAIN_SCATTER_ABN_PLT_CAT",
                                   "IDS_REPORT_EXPLAIN_SCATTER_ABN_PLT_OTHER", null, true),
                                new ReportExplainInfoNode("IDS_ALERT_PLT_CLUMP", "IDS_REPORT_EXPLAIN_PLT_CLUMP_DOG", "IDS_REPORT_EXPLAIN_PLT_CLUMP_CAT",
                                   "IDS_REPORT_EXPLAIN_PLT_CLUMP_OTHER", "IDS_PRINT_PLT_CLUMP", true)
                    }
                };
            }
        }

        #region KeyValue
        /// <summary>
        /// Index 0 is the instrument type key and index 1 is the key of the node array. Both
        /// converters read these by position.
        /// </summary>
        private static string[] fieldmapParent = new string[] {"type",
                                                "ReportExplains" };
        /// <summary>
        /// Both per-node converters index this array by position, so reordering it changes which
        /// property each stored key is read into and written from.
        /// </summary>
        private static string[] fieldmap = new string[] {"Alarm",
                                                "AlarmPrint",
                                                "ExplainCat",
                                                "ExplainDog",
                                                "ExplainOther",
                                                "IsPrint" };

        #endregion
        /// <summary>
        /// 从已经解析的配置中获取报告解释信息
        /// </summary>
        /// <param name="storeObject"></param>
        /// <returns></returns> 
        public bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            // A null dictionary throws here. A false return is kept for a failed node.
            if (storeObject == null)
            {
                throw new ArgumentNullException("storeObject");
            }

            // Clearing first keeps loaded entries from being appended to earlier or default ones.
            // If a node fails, the method returns early, leaving the list partly filled and the
            // instrument type unchanged.
            LstReportExplain.Clear();
            // Each array element holds one node's own dictionary in EmbedNode, and the elements
            // are read in stored order.
            foreach (var tempSingleElement in storeObject[fieldmapParent[1]].ArrayNode)
            {
                // A fresh node per element means keys missing from that element keep the node's
                // constructor values instead of values from the previous element.
                ReportExplainInfoNode tempReportExplainInfoNode = new ReportExplainInfoNode();
                // The node was created just above, so it is not null. The helper returns false
                // only for a null node.
                if (!ToConfigObject(tempSingleElement.EmbedNode, ref tempReportExplainInfoNode))
                    return false;
                LstReportExplain.Add(tempReportExplainInfoNode);
            }
            // The type is read after the list. For example, a store with type "X" and two array
            // elements leaves InstrumentType "X" and two nodes in the same order.
            instrumentType = storeObject[fieldmapParent[0]].ValueNode;
            return true;
        }
        /// <summary>
        /// 将报告解释信息数据转化为ConfigStoreDictionary类型存储
        /// </summary>
        /// <returns></returns>
        public ConfigStoreDictionary ToStoreObject()
        {
            // The result has two keys: the type as a value node, and the node list as an array
            // node.
            ConfigStoreDictionary cfgItem = new ConfigStoreDictionary();
            cfgItem.Add(fieldmapParent[0], new ConfigNode(instrumentType));
            cfgItem.Add(fieldmapParent[1], new ConfigNode(ConfigNodeStyle.ArrayStyle));
            // Also stores, as ArrayDescribeNode, the dictionary of a parameterless node. It is
            // written even when the list is empty.
            cfgItem[fieldmapParent[1]].ArrayDescribeNode = new ConfigNode(ToStoreObject(new ReportExplainInfoNode()));
            foreach (var tempSingleElement in lstReportExplain)
            {
                // Each entry becomes a ConfigNode wrapping its own dictionary, appended in list
                // order, which ToConfigObject reads back in the same order.
                cfgItem[fieldmapParent[1]].ArrayNode.Add(new ConfigNode(ToStoreObject(tempSingleElement)));
            }
            return cfgItem;
        }
        /// <summary>
        /// Copies into the given node only the properties whose keys are present, leaving the
        /// others as they were. For example, a dictionary holding just Alarm and IsPrint changes
        /// those two properties and no others.
        /// </summary>
        protected static bool ToConfigObject(ConfigStoreDictionary storeObject, ref ReportExplainInfoNode infoNode)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("storeObject");
            }
            // A null node cannot be filled, so the method reports failure instead of throwing.
            if (infoNode == null)
            {
                return false;
            }
            // Each key is checked with Keys.Contains before its value is read, so a dictionary
            // with fewer keys still loads.
            if (storeObject.Keys.Contains(fieldmap[0]))
            {
                infoNode.Alarm = storeObject[fieldmap[0]].ValueNode;
            }
            if (storeObject.Keys.Contains(fieldmap[1]))
            {
                infoNode.AlarmPrint = storeObject[fieldmap[1]].ValueNode;
            }
            if (storeObject.Keys.Contains(fieldmap[2]))
            {
                infoNode.ReportExplainCat = storeObject[fieldmap[2]].ValueNode;
            }
            if (storeObject.Keys.Contains(fieldmap[3]))
            {
                infoNode.ReportExplainDog = storeObject[fieldmap[3]].ValueNode;
            }
            if (storeObject.Keys.Contains(fieldmap[4]))
            {
                infoNode.ReportExplainOther = storeObject[fieldmap[4]].ValueNode;
            }
            if (storeObject.Keys.Contains(fieldmap[5]))
            {
                // IsPrint is stored as text, so it is converted with CfgConverter.To, passing true
                // as the second argument. CfgConverter.ToString in ToStoreObject writes the
                // matching text.
                infoNode.IsPrint = ConfigService.CfgConverter.To(storeObject[fieldmap[5]].ValueNode, true);
            }
            return true;
        }

        /// <summary>
        /// Writes all six keys whatever their values, so a node written here and read by
        /// ToConfigObject gets every property back. Keys are added in fieldmap order.
        /// </summary>
        protected static ConfigStoreDictionary ToStoreObject(ReportExplainInfoNode infoNode)
        {
            ConfigStoreDictionary result = new ConfigStoreDictionary();
            result.Add(fieldmap[0], new ConfigNode(infoNode.Alarm));
            result.Add(fieldmap[1], new ConfigNode(infoNode.AlarmPrint));
            result.Add(fieldmap[2], new ConfigNode(infoNode.ReportExplainCat));
            result.Add(fieldmap[3], new ConfigNode(infoNode.ReportExplainDog));
            result.Add(fieldmap[4], new ConfigNode(infoNode.ReportExplainOther));
            // The boolean is turned into text because every other entry is a value node holding a
            // string.
            result.Add(fieldmap[5], new ConfigNode(ConfigService.CfgConverter.ToString(infoNode.IsPrint)));
            return result;
        }
    }
}
