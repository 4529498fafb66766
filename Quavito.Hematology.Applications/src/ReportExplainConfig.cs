/*
 * Keeps report explanation entries per instrument type in a dictionary keyed by
 * ReportExplainInfo.InstrumentType. It is prefilled for the keys System and BC60R_VET, each with
 * 30 empty ReportExplainInfoNode lines. The constructor passes the instance to
 * ConfigKeeper.GetConfigData once those defaults exist. ToConfigObject rebuilds the dictionary
 * from the array stored under fieldmap[0], and ToStoreObject writes all values back under that
 * same key.
 */
namespace Quavito.Hematology.Applications
{
    using System.Collections.Generic;
    using Quavito.Hematology.CommonTypes;
    using Quavito.Hematology.ConfigService;

    /// <summary>
    /// 检测项目注释配置
    /// </summary>
    public class ReportExplainConfig : BaseConfigDataWithFile
    {
        /// <summary>
        /// 配置模板名称
        /// </summary>
        public const string ConfigTemplateName = "ReportExplainContent";

        /// <summary>
        /// 项目注释行数
        /// </summary>
        private const int explainCount = 30;

        /// <summary>
        /// Field initializers run before the constructor body, so both default entries already
        /// exist when ConfigKeeper.GetConfigData receives this.
        /// </summary>
        private Dictionary<string, ReportExplainInfo> reportExplainInfo = InitReportExplainInfo();

        /// <summary>
        ///  检测项目注释信息集合
        /// </summary>
        public Dictionary<string, ReportExplainInfo> ReportExplainInfo
        {
            get
            {
                return reportExplainInfo;
            }
            set
            {
                // The setter replaces the whole dictionary, defaults included, with whatever is
                // assigned.
                reportExplainInfo = value;
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public ReportExplainConfig()
            : base("ReportExplainContent", "ReportExplainConfig.xml")
        {
            // The base receives the literal ReportExplainContent, which matches
            // ConfigTemplateName, so the two must be kept in step if either changes.
            ConfigKeeper.GetConfigData(ConfigFileType, this);
        }

        /// <summary>
        /// 映射配置对象
        /// </summary>
        /// <param name="storeObject">待映射的节点</param>
        /// <returns>true:成功; false:失败</returns>
        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (null == storeObject)
            {
                throw new System.ArgumentNullException("storeObject");
            }

            // Clearing first discards the defaults, so after a successful read only the stored
            // instrument types remain. A false return leaves just the entries read before the
            // failing node.
            reportExplainInfo.Clear();
            foreach (ConfigNode node in storeObject[fieldmap[0]].ArrayNode)
            {
                ReportExplainInfo info = new ReportExplainInfo();
                if (!info.ToConfigObject(node.EmbedNode))
                {
                    return false;
                }
                else
                {
                    // Dictionary.Add throws ArgumentException, rather than returning false, if two
                    // stored nodes share an InstrumentType.
                    reportExplainInfo.Add(info.InstrumentType, info);
                }
            }

            return true;
        }

        /// <summary>
        /// 转换成存储对象
        /// </summary>
        /// <returns>对象字典</returns>
        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary storeObject = new ConfigStoreDictionary();

            // 存储对象
            storeObject.Add(fieldmap[0], new ConfigNode(ConfigNodeStyle.ArrayStyle));
            // The describe node comes from a blank ReportExplainInfo, and the entries are written
            // in the dictionary's enumeration order.
            storeObject[fieldmap[0]].ArrayDescribeNode = new ConfigNode(new ReportExplainInfo().ToStoreObject());
            foreach (ReportExplainInfo info in reportExplainInfo.Values)
            {
                storeObject[fieldmap[0]].ArrayNode.Add(new ConfigNode(info.ToStoreObject()));
            }

            return storeObject;
        }

        /// <summary>
        /// 初始化检测项目注释信息集合
        /// </summary>
        internal static Dictionary<string, ReportExplainInfo> InitReportExplainInfo()
        {
            Dictionary<string, ReportExplainInfo> report = new Dictionary<string, ReportExplainInfo>();

            string[] instumentType = new string[] { "System", "BC60R_VET" };

            foreach (string insType in instumentType)
            {
                report[insType] = new ReportExplainInfo();
                report[insType].InstrumentType = insType;

                // explainCount fixes each default entry at 30 lines, giving 60 nodes across both
                // instrument types.
                for (int count = 0; count < explainCount; count++)
                {
                    report[insType].LstReportExplain.Add(new ReportExplainInfoNode());
                }
            }

            return report;
        }

        /// <summary>
        /// 配置项列
        /// </summary>
        private static string[] fieldmap = new string[]
        {            
            "Users"
        };
    }
}
