using System;
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;
using System.Xml.Serialization;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// Server-side counterpart of IServerConfigDispatchService, without the client ID and without
    /// WCF attributes. Several members work on entity types where the wire uses DTOs:
    /// UserWbcCounterConfig, MorphologyConfig, UserDisplayConfig, A1cParamConfig,
    /// UserCustomParamConfig and CellaVisionOrderSetupConfig. Some names also differ from the wire
    /// ones, so a change here needs matching edits in the dispatch contract and its conversions.
    /// </summary>
    public interface IServerConfigService
    {
        #region 检测显示相关
        bool PollDisplayConfig();
        /// <summary>
        /// 查询检测单直传设置
        /// </summary>
        /// <returns></returns>
        TransmitInfo QueryDirectTransmitState();
        /// <summary>
        /// 是否支持LIS连接重连
        /// </summary>
        /// <returns></returns>
        bool QueryIsSupportReConnectLIS();

        bool QueryIsSupportDefaultCrpParam();
        /// <summary>
        /// Takes the same TransmitInfo type that QueryDirectTransmitState returns, so no conversion
        /// sits between wire and service for this setting.
        /// </summary>
        bool SetsDirectTransmitState(TransmitInfo transmitInfo);
        /// <summary>
        /// 查询最近及历时样本回查时间
        /// </summary>
        /// <returns></returns>
        int QueryVisitTimeRange();
        /// <summary>
        /// The signature enforces no range, so any int, including zero or a negative value, can
        /// arrive.
        /// </summary>
        bool SetVisitTimeRange(int days);
        /// <summary>
        /// 查询样本自动传输类型
        /// </summary>
        /// <returns></returns>
        AutoCommType QuerySampleAutoCommType();
        /// <summary>
        /// 设置样本自动传输类型
        /// </summary>
        /// <param name="SampleAutoCommType"></param>
        /// <returns></returns>
        bool SetSampleAutoCommType(AutoCommType SampleAutoCommType);
        /// <summary>
        /// 查询是否启用逻控质控数据  用于进行样本和质控排序
        /// </summary>
        /// <returns></returns>
        bool QueryIsAutoCommQC();
        bool SetIsAutoCommQC(bool isautoCommQC);
        /// <summary>
        /// 查询自动复核者
        /// </summary>
        /// <returns></returns>
        string QueryAutoAuditor();
        /// <summary>
        /// 获取客户端当前语言 格式是 zh-CN en-US    XpertAccess可直接切换语言，而不是serverapp
        /// </summary>
        /// <returns></returns>
        string QueryCurLanguage();
        /// <summary>
        /// The auditor name arrives as a plain string from the client. The signature does not
        /// exclude null or empty.
        /// </summary>
        bool SetAutoAuditor(string auditor);
        /// <summary>
        /// 获取WBC直方图计数系数 20150427
        /// </summary>
        /// <returns></returns>
        UserWbcCounterConfig GetWbcCounterConfig();

        /// <summary>
        /// 更新WBC直方图计数系数  20150427
        /// </summary>
        /// <param name="config">WBC直方图计数系数类（数据实体）</param>
        /// <returns></returns>
         bool UpdateWbcCounterConfig(UserWbcCounterConfig config);
        /// <summary>
        /// 获取红细胞形态配置
        /// </summary>
        /// <returns></returns>
        MorphologyConfig QueryMorphologyCfg();
        /// <summary>
        /// 更新红细胞形态配置
        /// </summary>
        /// <returns></returns>
        bool SetMorphologyCfg(MorphologyConfig cfg);
        /// <summary>
        /// 查询检测视图显示参数配置
        /// </summary>
        /// <returns></returns>
        UserDisplayConfig QueryDisplayCfg();
        /// <summary>
        /// 更新检测视图显示参数配置
        /// </summary>
        /// <returns></returns>
        bool SetDisplayCfg(UserDisplayConfig cfg);
        /// <summary>
        /// 获取一个样品最长停留时间
        /// </summary>
        /// <returns></returns>
        TimeSpan GetFreshTime();
        /// <summary>
        /// 设置一个样本最长停留时间
        /// </summary>
        /// <returns></returns>
        bool SetFreshTime(TimeSpan timeSpan);
        /// <summary>
        /// 获取实验室名称
        /// </summary>
        /// <returns></returns>
        PrintLaboratoryParam GetLaboratoryName();
        /// <summary>
        /// 设置实验室名称
        /// </summary>
        /// <param name="name">实验室名称</param>
        /// <returns></returns>
        bool SetLaboratoryName(PrintLaboratoryParam name);
        /// <summary>
        /// 获取LIS工作列表更新参数
        /// </summary>
        /// <returns></returns>
        int GetDaysToKeepLisOrder();
        /// <summary>
        /// 设置LIS工作列表更新参数
        /// </summary>
        /// <returns></returns>
        bool SetDaysToKeepLisOrder(int days);
        int GetSearchSampleRange();
        /// <summary>
        /// As with SetVisitTimeRange, the contract puts no bound on this int.
        /// </summary>
        bool SetSearchSampleRange(int days);
        /// <summary>
        /// 获取快捷配置
        /// </summary>
        /// <returns></returns>
        List<ShortcutFieldItemCollection> GetsShortcutConfig();
        /// <summary>
        /// 设置快捷配置
        /// </summary>
        /// <returns></returns>
        bool SetsShortcutConfig(IList<ShortcutFieldItemCollection> shortcuts);
        /// <summary>
        /// Shortcut log text is free text from the client, with no limit in the signature.
        /// </summary>
        bool RecordShortcutSetupLog(string logStr);
        /// <summary>
        /// This is called GetDsiplayCols on the wire, so a text search on one spelling misses the
        /// other.
        /// </summary>
        List<SampleListCol> GetDisplayCols();
        bool GetDisplayQcMonthType();
        bool UpdateDisplayQcMonthType(bool allow);
        bool GetSampleOrderSet();
        bool UpdateSampleOrderSet(bool isUrgencySampleFirst);
        bool GetDisplayPartialAudit();
        bool UpdateDisplayPartialAudit(bool isSupport);
        bool UpdateDisplayCols(Dictionary<SampleListCol, string> cols);
        #endregion



        /// <summary>
        /// 获取当前所有单位  
        /// </summary>
        /// <returns></returns>
        UnitSuitInfo GetAllUnitSuits();
        /// <summary>
        /// 获取当前使用的单位 20160510 
        /// </summary>
        /// <param name="analyzeModeType"></param>
        /// <returns></returns>
        Dictionary<string, string> GetCurrentUnits(AnalyzeModeGroup analyzeModeType);
        /// <summary>
        /// 获取缺省UnitSuit项
        /// </summary>
        /// <returns></returns>
        UnitSuitInfo GetDefaultInUnitSuit();
        /// <summary>
        /// 设置单位
        /// </summary>
        /// <param name="unitSuitInfo"></param>
        /// <returns></returns>
        bool SetCustomUnits(UnitSuitInfo unitSuitInfo);

        /// <summary>
        /// 返回TAT报警提示
        /// </summary>
        /// <returns></returns>
        TATInfo GetTATInfo();

        /// <summary>
        /// 设置TAT报警提示
        /// </summary>
        /// <returns></returns>
        bool SetTATInfo(TATInfo info);

        /// <summary>
        /// 获取既是IVD又是靶机的serialno
        /// </summary>
        /// <returns></returns>
        Dictionary<string, string> GetQCSupportSerialNos();

        /// <summary>
        /// 获取所有IVD serialno
        /// </summary>
        /// <returns></returns>
        Dictionary<string, string> GetAllIvdSerialNos();

        /// <summary>
        /// Returns an array while the next method returns a List; both map to the same wire
        /// collection.
        /// </summary>
        ReagentType[] GetAllReagentTypes(bool allSupportReagents);

        List<ReagentType> GetAllReagentTypesRelateToReportTypes(bool isAllSupportReagents, List<ReportType> reportTypes);

        /// <summary>
        /// 获取所有参数
        /// </summary>
        /// <returns></returns>
        List<string> GetDisplayParams(List<ParamUseType> useTypes, List<CellSeriesType> seriesTypes, ItemType itemType, TestType testType,InstrumentType instrumentType);

        /// <summary>
        /// Has no TestType or InstrumentType arguments, so unlike GetDisplayParams its result
        /// cannot be narrowed by either.
        /// </summary>
        List<string> GetDisplayParamsIncludeCrp(List<ParamUseType> useTypes, List<CellSeriesType> seriesTypes, ItemType itemType);

        /// <summary>
        /// 获取用于参考范围设置的参数。
        /// 返回数据，按照仪器类型小到大先后排列返回。
        /// </summary>
        /// <returns></returns>
        List<string> GetRefRangeDisplayParam();

        List<string> GetUnitSetDisplayParam();

        List<string> GetCustomParamDisplayParams();

        /// <summary>
        /// 获取规则选项
        /// </summary>
        /// <returns></returns>
        RuleOptions GetRuleOptions();

        /// <summary>
        /// 更新规则选项
        /// </summary>
        /// <param name="options">规则选项</param>
        /// <returns></returns>
        bool SetRuleOptions(RuleOptions options);

        /// <summary>
        /// 获取检测单分析规则
        /// </summary>
        /// <returns></returns>
        SampleAnalyzeSpecification GetSampleAnalyzeSpecification();

        /// <summary>
        /// 设置检测单分析规则
        /// </summary>
        /// <returns></returns>
        bool SetSampleAnalyzeSpecification(SampleAnalyzeSpecification specification);

        /// <summary>
        /// 获取血象提示
        /// </summary>
        /// <returns></returns>
        AutoCommentSpecification GetAutoCommentSpecification();
        /// <summary>
        /// 设置血象提示
        /// </summary>
        /// <returns></returns>
        bool SetAutoCommentSpecification(AutoCommentSpecification specification);

        /// <summary>
        /// 获取报告设置
        /// </summary>
        /// <returns></returns>
        ReportSpecification GetReportSpecification();
        /// <summary>
        /// 设置报告设置
        /// </summary>
        /// <returns></returns>
        bool SetReportSpecification(ReportSpecification specification);

        /// <summary>
        /// 获取结果部分审核参数分组
        /// </summary>
        /// <returns></returns>
        List<List<SeriesGroupParam>> GetPartialAuditGroupParam(List<string> parameters,List<ParamModel> paramModels, string[] reportOrderParams);

        /// <summary>
        /// 获取仪器模式组
        /// </summary>
        /// <returns></returns>
        AnalyzeModeGroup[] GetAnalyzeModeGroup(List<string> analyzerIds);

        /// <summary>
        /// 获取仪器类型 
        /// </summary>
        /// <returns></returns>
        List<InstrumentClassInfo> GetInstrumentGroup();

        /// <summary>
        /// 获取姓名显示排序方式
        /// </summary>
        /// <returns></returns>
        NameFormat GetDisplayNameFormat();

        /// <summary>
        /// 更新显示名显示排序方式
        /// </summary>
        /// <returns></returns>
        bool UpdateDisplayNameFormat(NameFormat nameFormat);

        /// <summary>
        /// 获取检测单命名规则
        /// </summary>
        /// <returns></returns>
        SampleFormattingSpecification GetSampleFormattingSpecification();

        /// <summary>
        /// 更新检测单命名规则
        /// </summary>
        /// <returns></returns>
        bool UpdateSampleFormattingSpecification(SampleFormattingSpecification specification);

        /// <summary>
        /// 获取服务端当前显示一般语言
        /// </summary>
        /// <returns></returns>
        string GetCurrentCultureInfoName();


        List<string> GetCrpSerialResearchParams();

        List<string> GetSaaSerialResearchParams();

        /// <summary>
        /// 获取CRP报告参数，返回值：CRP,CRPL1,CRKL2
        /// </summary>
        /// <returns></returns>
        List<string> GetCrpSerialReportParams();

        /// <summary>
        /// 判断是否支持TestType
        /// </summary>
        /// <param name="testType"></param>
        /// <returns>true表示支持</returns>
        bool IsSupportTestType(TestType testType);

        /// <summary>
        /// 获取HbA1c报表参数
        /// </summary>
        /// <returns></returns>
        List<string> GetHbA1cReportParams();

        /// <summary>
        /// 获取HbA1c参数设置
        /// </summary>
        /// <returns></returns>
        A1cParamConfigDTO GetA1cParamConfig();

        /// <summary>
        /// Returns only a double. Whatever the calculation does to the ParamObject arguments is not
        /// reported back to a remote caller.
        /// </summary>
        double CalculateA1cParameter(ParamObject srcParamObj, ParamObject targetParamObj);

        /// <summary>
        /// 设置HbA1c参数
        /// </summary>
        /// <returns></returns>
        bool SetA1cParamConfig(A1cParamConfig config);

        /// <summary>
        /// Returns A1cParamConfigDTO while SetA1cParamConfig here takes A1cParamConfig. Passing the
        /// default back needs a conversion first.
        /// </summary>
        A1cParamConfigDTO GetDefaultA1cParamConfig();

        List<string> GetA1CDisplayParameters();

        /// <summary>
        /// 判断自定义公式是否合法
        /// </summary>
        /// <param name="formula"></param>
        /// <returns></returns>
        bool IsCustomFormulaExpressionValid(string formula);

        /// <summary>
        /// 获取自定义参数配置
        /// </summary>
        /// <returns></returns>
        UserCustomParamConfigDto GetCustomParamConfig();

        /// <summary>
        /// 设置自定义参数配置
        /// </summary>
        /// <param name="config"></param>
        /// <returns></returns>
        bool SetCustomParamConfig(UserCustomParamConfig config);

        /// <summary>
        /// Log text is taken as the client sent it, with no length or content limit in the
        /// signature.
        /// </summary>
        bool RecordCustomParamLog(string logStr);

        /// <summary>
        /// Returns the DTO, but SetCellaVisionOrderStup takes CellaVisionOrderSetupConfig. A value
        /// read here needs conversion before it can be written back.
        /// </summary>
        CellaVisionOrderSetupConfigDto GetCellaVisionOrderSetup();

        BarcodePrintParameter GetBarcodePrintParameter();

        BarcodePrintParameter GetBarcodePrintDefaultParameter();

        /// <summary>
        /// The default WBC count is a plain int, and the contract sets no lower or upper bound on
        /// it.
        /// </summary>
        int GetCellaVisionDefaultWBCCount();

        bool SetCellaVisionOrderStup(CellaVisionOrderSetupConfig config);

        /// <summary>
        /// The same QCOufOfControlCfg type is used in and out, both here and on the wire, so
        /// editing that type changes both.
        /// </summary>
        QCOufOfControlCfg GetQCOufOfControlSpecification();

        bool SetQCOufOfControlSpecification(QCOufOfControlCfg cfg);

        /// <summary>
        /// 获取工作列表最大保留天数
        /// </summary>
        /// <returns></returns>
        int GetMaxDaysToDisplayWorklist();

        /// <summary>
        /// 获取工作列表最小保留天数
        /// </summary>
        /// <returns></returns>
        int GetMinDaysToDisplayWorklist();

        /// <summary>
        /// 获取工作列表保留天数
        /// </summary>
        /// <returns></returns>
        int GetDaysToDisplayWorklist();

        /// <summary>
        /// 设置工作列表保留天数
        /// </summary>
        /// <returns></returns>
        bool SetDaysToDisplayWorklist(int days);

        List<InstrumentType> GetWorklistSupportInstrumentType();
    }
}
