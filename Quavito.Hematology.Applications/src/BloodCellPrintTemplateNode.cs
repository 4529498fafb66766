/*
 * Converts blood-cell print template settings between an in-memory map of PrintReportType to
 * PrintTemplateParam and a ConfigStoreDictionary node tree. ToStoreObject writes an InstrumentType
 * value plus one embedded node per report type, named through reportTypeFieldMap, and each
 * embedded node holds six fields keyed by fieldmap. ToConfigObject reads the same layout back.
 * Reading starts from the defaults of PrintReportTypeHelper.InitBloodCellPrintTemplateInfo, so a
 * field absent from the node keeps its default. The static overloads handle one report type's node
 * and serve both directions.
 */
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.ConfigService;
using System;
using System.Linq;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 类 BloodCellPrintTemplateNode 
    /// </summary>
    public class BloodCellPrintTemplateNode
    {
        #region Private Fields

        /// <summary>
        /// 打印模板参数
        /// </summary>
        private Dictionary<PrintReportType, PrintTemplateParam> printTemplateParamInfo = 
                    PrintReportTypeHelper.InitBloodCellPrintTemplateInfo();

        /// <summary>
        /// 仪器类型节点名称
        /// </summary>
        private static string fieldInstrumentType = "InstrumentType";

        /// <summary>
        /// 仪器类型 
        /// </summary>
        private string instrumentType = string.Empty;

        /// <summary>
        /// 打印模板参数节点名称
        /// </summary>
        private static string[] fieldmap = 
        {
            "HasImage",
            "TotalPages",
            "PrintTitle",
            "HasReportExplain",
            "HasHistoryResult",
            "AnalyzerDisplay",
        };

        /// <summary>
        /// 血细胞报告类型与打印模板参数节点的映射关系
        /// </summary>
        private static Dictionary<PrintReportType, string> reportTypeFieldMap = new Dictionary<PrintReportType, string>()
                {
                    {PrintReportType.Blood, "Blood"},
                    {PrintReportType.Body, "Body"},
                    {PrintReportType.A1c,"A1c"},
                };

        #endregion Private Fields

        #region Public Properties

        /// <summary>
        /// Gets or sets the instrument type.
        /// </summary>
        /// <value>
        /// The instrument type.
        /// </value>
        public string InstrumentType
        {
            get
            {
                return this.instrumentType;
            }

            set
            {
                instrumentType = value;
            }
        }

        /// <summary>
        /// Gets or sets the print template param info.
        /// </summary>
        /// <value>
        /// The print template param info.
        /// </value>
        public Dictionary<PrintReportType, PrintTemplateParam> PrintTemplateParamInfo
        {
            get
            {
                return this.printTemplateParamInfo;
            }

            set
            {
                // Replacing the dictionary changes what ToStoreObject writes: it emits one
                // embedded node per key present here, and any key other than Blood, Body and A1c
                // makes the reportTypeFieldMap lookup throw KeyNotFoundException.
                printTemplateParamInfo = value;
            }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// 将打印模版配置节点中的数据转化为当前配置对象。
        /// </summary>
        /// <param name="storeObject">打印模版配置节点。</param>
        /// <returns>操作是否成功。</returns>        
        public bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (null == storeObject)
            {
                throw new ArgumentNullException("storeObject");
            }

            // Reading into a fresh default map rather than into printTemplateParamInfo means a
            // lookup that throws partway through the loop leaves the current template settings
            // untouched.
            Dictionary<PrintReportType, PrintTemplateParam> tmpPrintTemplatePara = PrintReportTypeHelper.InitBloodCellPrintTemplateInfo();
            
            PrintTemplateParam tmpParam;
            foreach(KeyValuePair<PrintReportType, PrintTemplateParam> pair in tmpPrintTemplatePara)
            {
                tmpParam = pair.Value;
                // Each default entry is passed to the static overload together with the embedded
                // node stored under its mapped name, e.g. the Blood entry gets the node under
                // "Blood". The overload overwrites only the fields whose keys that node contains,
                // and its boolean result is not checked here.
                ToConfigObject(storeObject[reportTypeFieldMap[pair.Key]].EmbedNode, ref tmpParam);
            }
            
            // The template map is replaced only after every report type has been read. The
            // instrument type is read after that, so a throwing lookup for it comes after the map
            // has already been replaced.
            printTemplateParamInfo = tmpPrintTemplatePara;
            instrumentType = storeObject[fieldInstrumentType].ValueNode;
            
            return true;
        }

        /// <summary>
        /// 将当前配置对象中的数据转化为需要存储的打印模板配置节点。
        /// </summary>
        /// <returns>存储打印模板数据的配置数据节点。</returns>
        public ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary printTemplateParamNode = new ConfigStoreDictionary();
            // InstrumentType is written first, then one embedded node per dictionary entry in
            // enumeration order; the node names match those ToConfigObject looks up.
            printTemplateParamNode.Add(fieldInstrumentType, new ConfigNode(instrumentType));

            foreach (KeyValuePair<PrintReportType, PrintTemplateParam> pair in printTemplateParamInfo)
            {
                printTemplateParamNode.Add(reportTypeFieldMap[pair.Key], 
                    new ConfigNode(ConfigNodeStyle.EmbedStyle));
                // The embedded node is created empty and then given the six-field dictionary that
                // the static ToStoreObject overload builds for that report type's parameters.
                printTemplateParamNode[reportTypeFieldMap[pair.Key]].EmbedNode
                    = ToStoreObject(pair.Value);
            }

            return printTemplateParamNode;
        }
        #endregion Public Methods

        #region Protected Methods
        
        /// <summary>
        /// 将打印模版配置节点中的数据转化为当前配置对象。
        /// </summary>
        /// <param name="storeObject">打印模版配置节点。</param>
        /// <param name="printTemplateParam">打印模板配置参数。</param>
        /// <returns>操作是否成功。</returns>
        protected static bool ToConfigObject(ConfigStoreDictionary storeObject, ref PrintTemplateParam printTemplateParam )
        {
            if (null == storeObject)
            {
                throw new System.ArgumentNullException("storeObject");
            }

            // A null parameter object yields false without reading anything, whereas a null node
            // throws.
            if (null == printTemplateParam)
            {
                return false;
            }

            // For each converted field, initParam supplies the value a newly constructed
            // PrintTemplateParam has, and that value is passed as the second argument to
            // CfgConverter.To instead of the entry's current value.
            PrintTemplateParam initParam = new PrintTemplateParam();
            // Each field is overwritten only if its key is present, so a node lacking, say,
            // "HasHistoryResult" leaves that field as InitBloodCellPrintTemplateInfo set it.
            if ( storeObject.Keys.Contains(fieldmap[0]))
            {
                printTemplateParam.HasImage =CfgConverter.To(storeObject[fieldmap[0]].ValueNode, initParam.HasImage);
            }
            
            if ( storeObject.Keys.Contains(fieldmap[1]))
            {
                printTemplateParam.TotalPages = CfgConverter.To(storeObject[fieldmap[1]].ValueNode, initParam.TotalPages);
            }
            
            if (storeObject.Keys.Contains(fieldmap[2]))
            {
                // PrintTitle and AnalyzerDisplay are copied as raw strings with no conversion; the
                // other four fields go through CfgConverter.
                printTemplateParam.PrintTitle = storeObject[fieldmap[2]].ValueNode;
            }
            
            if ( storeObject.Keys.Contains(fieldmap[3]))
            {
                printTemplateParam.HasReportExplain = CfgConverter.To(storeObject[fieldmap[3]].ValueNode, initParam.HasReportExplain);
            }
            
            if (storeObject.Keys.Contains(fieldmap[4]))
            {
                printTemplateParam.HasHistoryResult = CfgConverter.To(storeObject[fieldmap[4]].ValueNode, initParam.HasHistoryResult);
            }
            
            if ( storeObject.Keys.Contains(fieldmap[5]))
            {
                printTemplateParam.AnalyzerDisplay = storeObject[fieldmap[5]].ValueNode;
            }

            return true;
        }

        /// <summary>
        /// 将当前配置对象中的数据转化为需要存储的打印模板配置节点。
        /// </summary>
        /// <param name="printTemplateParam">打印模板参数对象。</param>
        /// <returns>存储打印模板数据的配置数据节点。</returns>
        protected static ConfigStoreDictionary ToStoreObject(PrintTemplateParam printTemplateParam)
        {
            ConfigStoreDictionary printTemplateParamNode = new ConfigStoreDictionary();
            // All six fields are written unconditionally in fieldmap order, with
            // CfgConverter.ToString for the non-string ones, so every node produced here passes
            // each key check in the reading overload.
            printTemplateParamNode.Add(fieldmap[0], new ConfigNode(CfgConverter.ToString(printTemplateParam.HasImage)));
            printTemplateParamNode.Add(fieldmap[1], new ConfigNode(CfgConverter.ToString(printTemplateParam.TotalPages)));
            printTemplateParamNode.Add(fieldmap[2], new ConfigNode(printTemplateParam.PrintTitle));
            printTemplateParamNode.Add(fieldmap[3], new ConfigNode(CfgConverter.ToString(printTemplateParam.HasReportExplain)));
            printTemplateParamNode.Add(fieldmap[4], new ConfigNode(CfgConverter.ToString(printTemplateParam.HasHistoryResult)));
            printTemplateParamNode.Add(fieldmap[5], new ConfigNode(printTemplateParam.AnalyzerDisplay));

            return printTemplateParamNode;
        }
        #endregion Protected Methods
    }
}
