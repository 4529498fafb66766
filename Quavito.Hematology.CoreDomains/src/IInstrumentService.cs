using Quavito.Hematology.CommonTypes;
using System;
using System.Collections.Generic;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// Lookup contract for what each instrument type supports: parameters, alarms, graphs, analysis
    /// modes, QC channels and reagents. Most members take a list or array of instrument types, so
    /// one call can cover a mixed set of analyzers. Each member returns a list, array or dictionary
    /// built for that call. Overloads differ by input: some take instrument types, some take tests
    /// and some take analyzers. Pick the overload that matches the data already in hand, because
    /// they do not share signatures.
    /// </summary>
    public interface IInstrumentService
    {
        /// <summary>
        /// Filters alerts by report type and instrument. The GetAlarms overloads filter by cell
        /// series type or by test instead. Report types come in as an array, while instruments come
        /// in as a list.
        /// </summary>
        List<AbnormalAlert> GetAbnormalAlerts(ReportType[] reportTypes, List<InstrumentType> instruments);

        /// <summary>
        /// 获取提示图标顺序排列后的仪器类型(建议在获取提示图标时调用)
        /// </summary>
        /// <param name="srcInstrumentTypes"></param>
        /// <returns></returns>
        List<InstrumentType> GetOrderedInstrumentTypesByAlerts(List<InstrumentType> srcInstrumentTypes);

        /// <summary>
        /// 获取仿机质控支持的质控品信息
        /// </summary>
        /// <param name="analyzers"></param>
        /// <returns></returns>
        List<IIVD> GetQCSupportIvds(IList<IAnalyzer> analyzers);

        /// <summary>
        /// 获取仿机质控支持的质控品信息
        /// </summary>
        /// <param name="analyzers"></param>
        /// <returns></returns>
        List<QCDetailInstrumentInfo> GetQCSupportInstrumentInfo(List<IAnalyzer> analyzers);

        /// <summary>
        /// 获取参数列表(使用类型,仪器类型)
        /// </summary>
        /// <param name="useTypes"></param>
        /// <param name="instrumentTypes"></param>
        /// <returns></returns>
        List<string> GetParams(List<ParamUseType> useTypes, List<InstrumentType> instrumentTypes, List<CellSeriesType> seriesTypes, ItemType itemType);

        /// <summary>
        /// 获取crp参数
        /// </summary>
        /// <param name="useTypes"></param>
        /// <param name="instrumentTypes"></param>
        /// <returns></returns>
        List<string> GetCrpParams(List<ParamUseType> useTypes, List<InstrumentType> instrumentTypes);

        /// <summary>
        /// 获取saa参数
        /// </summary>
        /// <param name="useTypes"></param>
        /// <param name="instrumentTypes"></param>
        /// <returns></returns>
        List<string> GetSaaParams(List<ParamUseType> useTypes, List<InstrumentType> instrumentTypes);

        /// <summary>
        /// 根据所给的项目获取以参数名表示的参数列表
        /// <para>不经过checkbox类型判断,直接获取显示参数的参数名</para>
        /// </summary>
        /// <param name="tests">所给的项目</param>
        /// <param name="paramUseType">参数使用类型</param>
        /// <returns></returns>
        List<string> GetParams(List<ITest> tests, ParamUseType paramUseType);

        /// <summary>
        /// 获取其他参数
        /// </summary>
        /// <param name="tests"></param>
        /// <returns></returns>
        List<string> GetOtherParams(List<ITest> tests);

        /// <summary>
        /// 获取各设备的支持参数
        /// </summary>
        /// <param name="instruments">设备列表</param>
        /// <returns>设备支持参数</returns>
        List<List<string>> GetSupportParameters(List<InstrumentType> instruments);

        /// <summary>
        /// 获取各设备的所有支持试剂的类型
        /// </summary>
        /// <param name="srcInstrumentTypes">设备列表</param>
        /// <param name="allSupportReagents">是否获取所有试剂 lpf5000专用，lpf2000及以下设备 这个属性无任何影响</param>
        /// <returns>设备支持参数</returns>
        ReagentType[] GetAllSupportReagentTypes(List<InstrumentType> srcInstrumentTypes,bool allSupportReagents);

        /// <summary>
        /// Returns nothing, so a caller cannot tell from this call whether the usage was recorded.
        /// It takes one instrument type and any number of reagent types.
        /// </summary>
        void TrackReagentUsage(InstrumentType insType, List<ReagentType> reagents);

        /// <summary>
        /// 获取单位集参数
        /// </summary>
        /// <param name="instruments"></param>
        /// <returns></returns>
        List<string> GetUnitSetDisplayParams(List<InstrumentType> instruments);

        /// <summary>
        /// 获取自定义参数
        /// </summary>
        /// <param name="instruments"></param>
        /// <returns></returns>
        List<string> GetCustomParamDisplayParams(List<InstrumentType> instruments);

        /// <summary>
        /// 获取参考范围集
        /// </summary>
        /// <param name="instruments"></param>
        /// <returns></returns>
        List<string> GetRefRangeDisplayParams(List<InstrumentType> instruments);

        /// <summary>
        /// 根据仪器类型获取支持的图像
        /// </summary>
        /// <param name="instrumentTypes"></param>
        /// <param name="reportTypes"></param>
        /// <returns></returns>
        List<GraphDataType> GetGraphDataTypes(List<InstrumentType> instrumentTypes, List<ReportType> reportTypes);

        /// <summary>
        /// 获取散点图图像
        /// </summary>
        /// <param name="instrumentTypes"></param>
        /// <param name="reportTypes"></param>
        /// <param name="graphClass"></param>
        /// <returns></returns>
        GraphDataType[] GetGraphDataTypes(List<InstrumentType> instrumentTypes, List<ReportType> reportTypes, List<UserGraphClass> graphClass);

        /// <summary>
        /// 获取用户细胞图列表
        /// </summary>
        /// <param name="itemType"></param>
        /// <param name="instrumentType"></param>
        /// <returns></returns>
        UserGraphType[] GetUserGraphs(ItemType itemType, InstrumentType instrumentType, string mode);

        /// <summary>
        /// 获取报警信息
        /// </summary>
        /// <param name="instrumentTypes"></param>
        /// <returns></returns>
        List<AbnormalAlert> GetAlarms(List<InstrumentType> instrumentTypes,List<CellSeriesType> seriesTypes);

        /// <summary>
        /// 根据项目获取相应的报警信息
        /// </summary>
        /// <param name="tests"></param>
        /// <returns></returns>
        Dictionary<TestType, List<AbnormalAlert>> GetAlarms(List<ITest> tests);

        /// <summary>
        /// 获取项目的报警信息
        /// <para>粒细胞显示原始细胞时，使用suspTitleDescriptionList列表</para>
        /// <para>粒细胞显示已分类细胞时，使用testTitleDescriptionList列表</para>
        /// </summary>
        /// <param name="test"></param>
        /// <returns></returns>
        List<AbnormalAlert> GetAlarms(ITest test, CellSeriesType seriesType);

        /// <summary>
        /// 获取报警
        /// </summary>
        /// <param name="alarm"></param>
        /// <param name="instrumentType"></param>
        /// <param name="cellSeriesType"></param>
        /// <returns></returns>
        List<AbnormalAlert> GetAlarms(AbnormalAlarm alarm, InstrumentType instrumentType, CellSeriesType cellSeriesType = CellSeriesType.None);
            
        /// <summary>
        /// 获取质量标记
        /// </summary>
        /// <param name="tests">项目</param>
        /// <returns></returns>
        List<QFlagValue> GetQFlags(List<ITest> tests);

        /// <summary>
        /// 获取质量标记
        /// </summary>
        /// <param name="flagAlarms"></param>
        /// <param name="instrument"></param>
        /// <returns></returns>
        List<QFlagValue> GetQFlags(AbnormalAlarm flagAlarms, InstrumentType instrument);

        /// <summary>
        /// sample tab page 支持的分析模式列表
        /// </summary>
        List<string> GetAnalyseModes(InstrumentType instrumentType);

        /// <summary>
        /// 获取支持的LJValue质控点的测试类型, LJValue公式需要调用该方法
        /// </summary>
        /// <param name="instrumentType"></param>
        /// <param name="instrumentQCChannelType"></param>
        /// <returns></returns>
        List<string> GetLJQcAnalyseModes(InstrumentType instrumentType, InstrumentQCChannelType instrumentQCChannelType); //升级特殊处理

        /// <summary>
        /// 获取质控图的参数
        /// </summary>
        /// <param name="instrumentType"></param>
        /// <param name="instrumentQCChannelType"></param>
        /// <param name="analyseModes">分析模式</param>
        /// <param name="type"></param>
        /// <param name="dispalysParams">详细的信息,需使用里面的参数集</param>
        /// <returns>
        /// key为通道类型
        /// value为参数
        /// </returns>
        Dictionary<CountChannelType, List<string>> GetQcParams(InstrumentType instrumentType,
            InstrumentQCChannelType instrumentQCChannelType,
            string[] analyseModes,
            QCType type, QCDisplayParamsInfo dispalysParams);

        /// <summary>
        /// 获取CRP系列支持的质控计数通道
        /// </summary>
        /// <param name="instrumentType"></param>
        /// <returns></returns>
        List<CountChannelType> GetCRPSerialSupportQCCountChannel(InstrumentType instrumentType);
        /// <summary>
        /// 获取SAA系列支持的质控计数通道
        /// </summary>
        /// <param name="instrumentType"></param>
        /// <returns></returns>
        List<CountChannelType> GetCSSerialSupportSAAQCCountChannel(InstrumentType instrumentType);
        /// <summary>
        /// 获取指定仪器的所有通道类型(如果该类型仪器在新增质控时不支持DIFF通道类型: 比如CRP系列, CS系列,单位血红蛋白系列,HbA1c 那么返回值不包含DIFF通道)
        /// </summary>
        /// <param name="instrumentType"></param>
        /// <returns></returns>
        List<CountChannelType> GetInstrumentsChannelTypes(InstrumentType instrumentType);

        /// <summary>
        /// 获取当前仪器支持的crp表格项显示参数, 特殊处理部分
        /// </summary>
        /// <param name="instrumentType"></param>
        /// <returns></returns>
        string[] GetCRPSerialSupportCRPReportParams(InstrumentType instrumentType);

        /// <summary>
        /// 获取质控支持的BloodMode
        /// </summary>
        /// <param name="instrumentType"></param>
        /// <param name="instrumentQCChannelType"></param>
        /// <returns></returns>
        Dictionary<SampleMode, List<BloodMode>> GetLJQcCountModes(InstrumentType instrumentType, InstrumentQCChannelType instrumentQCChannelType);

        /// <summary>
        /// 获取当前IVD支持但质控仪器目前不支持的IVD，用于复制质控IVD时，提示这些不支持的IVD
        /// </summary>
        /// <param name="ivd"></param>
        /// <param name="currentCopyIVDQCChannelType"></param>
        /// <param name="currentAnalyseMode"></param>
        /// <param name="analyzers"></param>
        /// <returns></returns>
        List<QCDetailInstrumentInfo> GetLJQcCompatibleIVDs(QCDetailInstrumentInfo ivd, InstrumentQCChannelType currentCopyIVDQCChannelType, string currentAnalyseMode, List<IAnalyzer> analyzers);

        /// <summary>
        /// 获取分析模式列表
        /// </summary>
        /// <param name="analyzers">分析器列表</param>
        /// <param name="analyzeModeGroups">分析模式组,表示一组的分析模式内部不能有重复内容</param>
        /// <returns></returns>
        List<string> GetSupportModes(List<IAnalyzer> analyzers, List<AnalyzeModeGroup> analyzeModeGroups);

        /// <summary>
        /// 获取分析模式列表
        /// </summary>
        /// <param name="instrumentType">分析器类型</param>
        /// <param name="analyzeModeGroups">分析模式组,表示一组的分析模式内部不能有重复内容</param>
        /// <returns></returns>
        List<string> GetSupportModes(InstrumentType instrumentType, List<AnalyzeModeGroup> analyzeModeGroups);

        /// <summary>
        /// 获取SampleTabPage上自定义菜单的分析类型列表
        /// </summary>
        /// <param name="analyzer"></param>
        /// <returns></returns>
        List<string> GetCustomSampleTabAnalyzeModes(IAnalyzer analyzer);

        /// <summary>
        /// 是否存在支持稀释复查的仪器
        /// </summary>
        /// <param name="analyzers"></param>
        /// <returns></returns>
        bool IsSupportDiluteRetest(List<IAnalyzer> analyzers);

        /// <summary>
        /// 获取分析模式组
        /// </summary>
        AnalyzeModeGroup[] GetAnalyzeModeGroup(List<InstrumentType> instruments);

        /// <summary>
        /// 获取仪器类型分类信息
        /// </summary>
        /// <returns></returns>
        List<InstrumentClassInfo> GetInstrumentGroup();
        
        /// <summary>
        /// 获取一致性质控品所用的IVD在存在不兼容的IVD时是使用collectService还是normalCollectVIPService
        /// </summary>
        /// <param name="ivdSet"></param>
        /// <returns></returns>
        ConsistencyIVDType GetConsistencyIVDsCommonType(ConsistencyGroupIVDInfoDto[] ivdSet);

        /// <summary>
        /// Takes an array of instrument types and returns one list of mode strings.
        /// GetAllSystemAnalyseModes and GetAnalyseModes work on a single instrument type instead.
        /// </summary>
        List<string> GetAllAnalyseModes(InstrumentType[] instrumentTypes);

        /// <summary>
        /// Has the same shape as GetCrpParams and GetSaaParams, with use types and instrument types
        /// only. Unlike the general GetParams, it takes no cell series types and no item type.
        /// </summary>
        List<string> GetA1cParams(List<ParamUseType> useTypes, List<InstrumentType> instrumentTypes);

        /// <summary>
        /// 根据包含的test来对参数list进行参数类型的设置
        /// </summary>
        void SetParamUseType<TParam>(List<ITest> tests, List<TParam> parameters, Action<TParam, ParamUseType> setter) where TParam : ParamObject;

        /// <summary>
        /// Returns a list of pairs rather than a dictionary. The pair order is therefore part of
        /// the result, and the type does not stop the same blood mode from appearing in more than
        /// one pair. Each pair links one blood mode to its analysis mode names.
        /// </summary>
        List<KeyValuePair<BloodMode, List<string>>> GetBloodModeAnalyseModeCombine(InstrumentType[] instrumentTypes);

        /// <summary>
        /// Answers for one instrument type at a time. A caller checking several types must call it
        /// once per type.
        /// </summary>
        bool IsSupportBackGroundStatisticInstrumentType(InstrumentType type);

        /// <summary>
        /// Takes a single instrument type, unlike GetAllAnalyseModes, which takes an array.
        /// </summary>
        List<string> GetAllSystemAnalyseModes(InstrumentType instrumentType);
    }
}
