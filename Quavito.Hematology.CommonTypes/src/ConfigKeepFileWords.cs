namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 配置文件模板名称
    /// </summary>
    public class ConfigKeepFileWords
    {
        /// <summary>
        /// 过滤规则配置
        /// </summary>
        public const string RuleConfigFileName = "RuleConfig.xml";
        /// <summary>
        /// 质控配置
        /// </summary>
        public const string QcConfigFileName = "QcConfig.xml";
        /// <summary>
        /// 药敏配置
        /// </summary>
        public const string MicroConfigFileName = "MicroConfig.xml";
        /// <summary>
        /// 参数显示界别配置
        /// </summary>
        public const string ParamDisplayConfigFileName = "ParamDisplayConfig.xml";
        /// <summary>
        /// 单机通讯协议文件
        /// </summary>
        public const string AnalyzerProtocolConfigFileName = "AnalyzerProtocolCfg.xml";
        /// <summary>
        /// 解释规则文件
        /// </summary>
        public const string ReportExplainConfigFileName = "ReportExplainConfig.xml";
        /// <summary>
        /// 参数结果单位
        /// </summary>
        public const string ParamUnitConfigFileName = "ParamUnitConfig.xml";
        /// <summary>
        /// Lis配置
        /// </summary>
        public const string LisConfigFileName = "LisConfig.xml";
        /// <summary>
        /// 检验师信息
        /// </summary>
        public const string LabConfigFileName = "LabConfig.xml";
        /// <summary>
        /// 报告界面设置文件
        /// </summary>
        public const string ReportConfigFileName = "ReportConfig.xml";
        /// <summary>
        /// 试剂类型
        /// </summary>
        public const string ReagentUsageConfigFileName = "ReagentUsageConfig.xml";
        /// <summary>
        /// 协议配置
        /// </summary>
        public const string LisSetConfigFileName = "LisProtocolConfig.xml";
        /// <summary>
        /// 基础配置
        /// </summary>
        public const string SystemAppConfigFileName = "SystemAppConfig.xml";
        /// <summary>
        /// 糖化血红蛋白参数显示控制
        /// </summary>
        public const string A1cParamConfigFileName = "A1cParamConfig.xml";
        /// <summary>
        /// 自定义参数
        /// </summary>
        public const string CustomParamConfigFileName = "CustomParamConfig.xml";
        /// <summary>
        /// 血涂片计数设置
        /// </summary>
        public const string CellaVisionOrderSetupConfigFileName = "CellaVisionOrderSetupConfig.xml";
        /// <summary>
        /// 用户历史检索记录
        /// </summary>
        public const string UserAdvanceSearchHistoryConfigFileName = "UserAdvanceSearchHistoryConfig.xml";
        /// <summary>
        /// 血涂片通讯匹配配置文件
        /// </summary>
        public const string CellaVisionCommunicationConfigFileName = "CellaVisionCommunicationConfig.xml";
        /// <summary>
        /// 质控超范围报告配置文件
        /// </summary>
        public const string QCOutOfControlSpecificationConfigFileName = "QCOutOfControlSpecificationConfig.xml";

        /// <summary>
        /// 报告打印参数配置
        /// </summary>
        public const string PrintConfigFileName = "PrintConfig.xml";

        /// <summary>
        /// 条码打印参数配置
        /// </summary>
        public const string BarcodePrintParameterConfigFileName = "BarcodePrintParamConfig.xml";

        /// <summary>
        /// 兽用仪器映射信息
        /// </summary>
        public const string InstrumentMapAnimalConfigFileName = "InstrumentMapAnimalConfig.xml";

        /// <summary>
        /// ServerGeneral Config Name
        /// </summary>
        public const string ServerGeneralConfigFileName = "ServerGeneralConfig.xml";
    }
}
