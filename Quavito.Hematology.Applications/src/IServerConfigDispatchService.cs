/*
 * Defines the WCF contract through which clients read and change server-side settings, from
 * display, transmission and unit settings to reagents, parameters, rules, reports and worklist
 * retention. Many settings come as a Get or Query operation paired with a Set or Update operation
 * that takes the same type and returns a bool. Every operation takes the client id as its first
 * string argument, while the methods of IServerConfigService take no such id. Several operations
 * here exchange DTO types where IServerConfigService uses entity types, and some names differ too,
 * so the two interfaces do not match signature for signature.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Quavito.Hematology.CommonTypes;
using System.Xml.Serialization;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// The wire name of the contract comes from this attribute, not from the interface name.
    /// Renaming the interface leaves clients working, but changing Name or Namespace breaks them.
    /// Operation names and parameter names also appear in the messages, so renaming a method or a
    /// parameter changes what clients must send.
    /// </summary>
    [ServiceContract(Name = "ServerConfigDispatchService", Namespace = "http://dispatch.example/")]
    public interface IServerConfigDispatchService
    {
        /// <summary>
        /// 查询检测单直传设置
        /// </summary>
        [OperationContract]
        TransmitInfo QueryDirectTransmitState(string clientID);
        /// <summary>
        /// 是否支持LIS连接重连
        /// </summary>
        /// <param name="clientID"></param>
        /// <returns></returns>
        [OperationContract]
        bool QueryIsSupportReConnectLIS(string clientID);

        /// <summary>
        /// 是否支持默认CRP参数
        /// </summary>
        /// <param name="clientID"></param>
        /// <returns></returns>
        [OperationContract]
        bool QueryIsSupportDefaultCrpParam(string clientID);

        /// <summary>
        /// 锁表，用于判断服务器显示配置有更改
        /// </summary>
        /// <param name="clientID"></param>
        /// <returns></returns>
        [OperationContract]
        bool PollDisplayConfig(string clientID);
        /// <summary>
        /// 设置检测单直传
        /// </summary>
        /// <param name="transmitInfo">检测单配置</param>
        /// <returns></returns>
        [OperationContract]
        bool SetsDirectTransmitState(string clientID, TransmitInfo transmitInfo);
        /// <summary>
        /// 查询最近及历时样本回查时间
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        int QueryVisitTimeRange(string clientID);
        /// <summary>
        /// Stores the day count that QueryVisitTimeRange reads back. This contract sets no bounds
        /// on days, so zero or negative values reach the service as sent.
        /// </summary>
        [OperationContract]
        bool SetVisitTimeRange(string clientID, int days);
        /// <summary>
        /// 查询样本自动传输类型
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        AutoCommType QuerySampleAutoCommType(string clientID);
        /// <summary>
        /// Write side of QuerySampleAutoCommType; the bool reply is the only result the client
        /// sees.
        /// </summary>
        [OperationContract]
        bool SetSampleAutoCommType(string clientID, AutoCommType SampleAutoCommType);
        /// <summary>
        /// 查询是否自动上传逻控质控
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        bool QueryIsAutoCommQC(string clientID);
        /// <summary>
        /// Write side of the flag that QueryIsAutoCommQC reads.
        /// </summary>
        [OperationContract]
        bool SetIsAutoCommQC(string clientID, bool isautoCommQC);
        /// <summary>
        /// 查询自动审核者
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        string QueryAutoAuditor(string clientID);
        /// <summary>
        /// Stores the auditor name that QueryAutoAuditor returns; the contract itself does not
        /// reject a null or empty string.
        /// </summary>
        [OperationContract]
        bool SetAutoAuditor(string clientID, string auditor);
        /// <summary>
        /// 获取客户端当前显示一般语言
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        string QueryCurLanguage(string clientID);

        /// <summary>
        /// 获取WBC直方图计数系数 20150427
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        UserWbcCounterConfigDTO GetWbcCounterConfig(string clientID);

        /// <summary>
        /// 更新WBC直方图计数系数 20150427
        /// </summary>
        /// <param name="config">WBC直方图计数系数类（数据实体）</param>
        /// <returns></returns>
        [OperationContract]
        bool UpdateWbcCounterConfig(string clientID, UserWbcCounterConfigDTO config);

        /// <summary>
        /// 获取用户显示参数配置(检测视图用)
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        UserDisplayConfigDTO GetUserDisplayConfig(string clientID);
        /// <summary>
        /// 更新用户显示参数配置(检测视图用)
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        bool UpdateUserDisplayConfig(string clientID, UserDisplayConfigDTO config);

        /// <summary>
        /// 获取姓名排序方式
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        NameFormat GetNameFormatConfig(string clientID);
        /// <summary>
        /// 更新姓名显示排序方式
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        bool UpdateDisplayNameFormatConfig(string clientID, NameFormat nameFormat);

        /// <summary>
        /// 获取检测单命名规则
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        SampleFormattingSpecification GetSampleFormattingSpecification(string clientID);
        /// <summary>
        /// 设置检测单命名规则
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        bool UpdateSampleFormattingSpecification(string clientID, SampleFormattingSpecification specification);

        /// <summary>
        /// 获取服务端当前显示一般语言
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        string GetCurrentCultureInfoName(string clientID);

        /// <summary>
        /// 查询红细胞形态配置
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        MorphologyConfigDto QueryMorphologyCfg(string clientID);
        /// <summary>
        /// Takes MorphologyConfigDto, while IServerConfigService.SetMorphologyCfg takes
        /// MorphologyConfig, so the two SetMorphologyCfg signatures differ in their argument type.
        /// </summary>
        [OperationContract]
        bool SetMorphologyCfg(string clientID, MorphologyConfigDto dto);

        #region 一个样本最长停留时间

        /// <summary>
        /// 获取一个样本最长停留时间
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        TimeSpan GetFreshTime(string clientID);

        /// <summary>
        /// 设置样本的最长停留时间
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        bool SetFreshTime(string clientID, TimeSpan timeSpan);

        #endregion

        #region 快捷配置

        /// <summary>
        /// 获取快捷配置
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        List<ShortcutFieldItemCollection> GetsShortcutConfig(string clientID);

        #endregion
        /// <summary>
        /// 获取实验室名称
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        PrintLaboratoryParam GetLaboratoryName(string clientID);
        /// <summary>
        /// 设置实验室名称
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        bool SetLaboratoryName(string clientID, PrintLaboratoryParam name);
        /// <summary>
        /// 获取LIS工作列表更新参数
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        int GetDaysToKeepLisOrder(string clientID);
        /// <summary>
        /// 设置LIS工作列表更新参数
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        bool SetDaysToKeepLisOrder(string clientID, int days);
        /// <summary>
        /// Reads the search range in days; SetSearchSampleRange writes the same int.
        /// </summary>
        [OperationContract]
        int GetSearchSampleRange(string clientID);
        /// <summary>
        /// Nothing in the contract limits days, so any check on the range happens on the service
        /// side.
        /// </summary>
        [OperationContract]
        bool SetSearchSampleRange(string clientID, int days);

        /// <summary>
        /// 设置快捷配置
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        bool SetsShortcutConfig(string clientID, List<ShortcutFieldItemCollection> shortcuts);

        /// <summary>
        /// No operation here is marked one-way, so this call is request-reply like the rest, and
        /// the client waits for the bool even when it only sends a log line.
        /// </summary>
        [OperationContract]
        bool RecordShortcutSetupLog(string clientid, string logStr);

        /// <summary>
        /// Corresponds to IServerConfigService.GetDisplayCols, but clients must call it by the name
        /// spelled here, because that name is the operation name on the wire.
        /// </summary>
        [OperationContract]
        List<SampleListCol> GetDsiplayCols(string clientID);

        /// <summary>
        /// Returns the QC month display flag, which UpdateDisplayQcMonthType writes.
        /// </summary>
        [OperationContract]
        bool GetDisplayQcMonthType(string clientID);
        [OperationContract]
        bool UpdateDisplayQcMonthType(string clientID, bool allow);
        /// <summary>
        /// Reads the flag that UpdateSampleOrderSet writes; the name of that method's parameter
        /// ties true to putting urgent samples first.
        /// </summary>
        [OperationContract]
        bool GetSampleOrderSet(string clientID);
        [OperationContract]
        bool UpdateSampleOrderSet(string clientID, bool isUrgencySampleFirst);
        /// <summary>
        /// Reads the partial-audit switch that UpdateDisplayPartialAudit writes.
        /// GetPartialAuditGroupParam supplies the parameter groups used when partial audit is on.
        /// </summary>
        [OperationContract]
        bool GetDisplayPartialAudit(string clientID);
        [OperationContract]
        bool UpdateDisplayPartialAudit(string clientID, bool isSupport);        
        /// <summary>
        /// The dictionary is keyed by column, so each SampleListCol can appear only once. The
        /// string values have no counterpart in GetDsiplayCols, which returns only a list of
        /// columns.
        /// </summary>
        [OperationContract]
        bool UpdateDisplayCols(string clientID, Dictionary<SampleListCol, string> cols);
        /// <summary>
        /// 获取当前仪器所有单位
        /// </summary>
        [OperationContract]
        UnitSuitInfo GetParamAllUnitSuits(string clientid);
        /// <summary>
        /// 获取当前使用的单位 20160510 
        /// </summary>
        /// <param name="clientid"></param>
        /// <returns></returns>
        [OperationContract]
        UnitSuitInfo GetParamDefaultInUnitSuit(string clientid);
        /// <summary>
        /// Named SetCustomUnits in IServerConfigService. It takes the same UnitSuitInfo type that
        /// GetParamAllUnitSuits and GetParamDefaultInUnitSuit return.
        /// </summary>
        [OperationContract]
        bool SetCustomParamUnits(string clientid, UnitSuitInfo unitSuitInfo);
        /// <summary>
        /// 新增TAT报警提示
        /// </summary>
        /// <param name="clientid"></param>
        /// <returns></returns>
        [OperationContract]
        TATInfo GetTATInfo(string clientid);

        /// <summary>
        /// Write side of GetTATInfo, using the same TATInfo type.
        /// </summary>
        [OperationContract]
        bool SetTATInfo(string clientid, TATInfo info);


        /// <summary>
        /// Returns a string-to-string dictionary for one AnalyzeModeGroup, the element type of the
        /// array that GetAnalyzeModeGroup returns. Named GetCurrentUnits in IServerConfigService.
        /// </summary>
        [OperationContract]
         Dictionary<string, string> GetCurrentParamUnits(string clientid, AnalyzeModeGroup analyzeModeType);
        /// <summary>
        /// 获取所有IVD serialno
        /// </summary>
        /// <param name="clientid"></param>
        /// <returns></returns>
        [OperationContract]
        Dictionary<string, string> GetAllIvdSerialNos(string clientid);

        /// <summary>
        /// 获取支持QC IVD serialno
        /// </summary>
        /// <param name="clientid"></param>
        /// <returns></returns>
        [OperationContract]
        Dictionary<string, string> GetQCSupportSerialNos(string clientid);

        /// <summary>
        /// Returns an array, unlike the List returned by GetAllReagentTypesRelateToReportTypes;
        /// allSupportReagents is its only filter argument.
        /// </summary>
        [OperationContract]
        ReagentType[] GetAllReagentTypes(string clientid, bool allSupportReagents);

        /// <summary>
        /// 获取所有参数
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        List<ReagentType> GetAllReagentTypesRelateToReportTypes(string clientid, bool isAllSupportReagents, List<ReportType> reportTypes);

        /// <summary>
        /// Filters by two lists, useTypes and seriesTypes, and by three single values: itemType,
        /// testType and instrumentType.
        /// </summary>
        [OperationContract]
        List<string> GetDisplayParams(string clientid, List<ParamUseType> useTypes, List<CellSeriesType> seriesTypes, ItemType itemType, TestType testType, InstrumentType instrumentType);

        /// <summary>
        /// Takes the same first three filters as GetDisplayParams, but no TestType or
        /// InstrumentType.
        /// </summary>
        [OperationContract]
        List<string> GetDisplayParamsIncludeCrp(string clientid, List<ParamUseType> useTypes, List<CellSeriesType> seriesTypes, ItemType itemType);

        /// <summary>
        /// 获取用于参考范围设置的参数。
        /// 返回数据，按照仪器类型小到大先后排列返回。
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        List<string> GetRefRangeDisplayParam(string clientid);

        /// <summary>
        /// Like GetRefRangeDisplayParam, it takes only the client id and returns a list of strings.
        /// </summary>
        [OperationContract]
        List<string> GetUnitSetDisplayParam(string clientid);

        /// <summary>
        /// The parameter is spelled clientId here. Parameter names appear in the message and XML is
        /// case-sensitive, so clients must keep this exact casing.
        /// </summary>
        [OperationContract]
        List<string> GetCustomParamDisplayParams(string clientId);

        /// <summary>
        /// 获取规则选项
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        RuleOptions GetRuleOptions(string clientid);

        /// <summary>
        /// 更新规则选项
        /// </summary>
        /// <param name="options">规则选项</param>
        /// <returns></returns>
        [OperationContract]
        bool SetRuleOptions(string clientid, RuleOptions options);

        /// <summary>
        /// 获取检测单分析规则  
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        SampleAnalyzeSpecification GetSampleAnalyzeSpecification(string clientid);

        /// <summary>
        /// 设置检测单分析规则
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        bool SetSampleAnalyzeSpecification(string clientid, SampleAnalyzeSpecification specification);

        /// <summary>
        /// 获取血象提示
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        AutoCommentSpecification GetAutoCommentSpecification(string clientid);
        /// <summary>
        /// 设置血象提示
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        bool SetAutoCommentSpecification(string clientid, AutoCommentSpecification specification);

        /// <summary>
        /// 获取报告设置
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        ReportSpecification GetReportSpecification(string clientID);

        /// <summary>
        /// 设置报告设置
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        bool SetReportSpecification(string clientID, ReportSpecification specification);

        /// <summary>
        /// 获取结果部分审核参数分组  
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        List<List<SeriesGroupParam>> GetPartialAuditGroupParam(string clientid, List<string> parameters, List<ParamModel> paramModels, string[] reportOrderParams);

        /// <summary>
        /// 获取仪器模式组
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        AnalyzeModeGroup[] GetAnalyzeModeGroup(string clientid, List<string> analyzerIds);

        /// <summary>
        /// 获取仪器类型   
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        List<InstrumentClassInfo> GetInstrumentGroup(string clientid);


        /// <summary>
        /// The CRP research list and the CRP report list come from separate operations: this one
        /// and GetCrpSerialReportParams.
        /// </summary>
        [OperationContract]
        List<string> GetCrpSerialResearchParams(string clientid);

        /// <summary>
        /// SAA counterpart of GetCrpSerialResearchParams, with the same shape.
        /// </summary>
        [OperationContract]
        List<string> GetSaaSerialResearchParams(string clientid);

        /// <summary>
        /// 获取CRP报告参数，返回值：CRP,CRPL1,CRKL2
        /// </summary>
        /// <param name="clientid"></param>
        /// <returns></returns>
        [OperationContract]
        List<string> GetCrpSerialReportParams(string clientid);

        /// <summary>
        /// 判断是否支持TestType
        /// </summary>
        /// <param name="testType"></param>
        /// <returns>true表示支持</returns>
        [OperationContract]
        bool IsSupportTestType(string clientid, TestType testType);


        /// <summary>
        /// 获取HbA1c报表参数
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        List<string> GetHbA1cReportParams(string clientid);

        /// <summary>
        /// 获取HbA1c参数设置
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        A1cParamConfigDTO GetA1cParamConfig(string clientid);

        /// <summary>
        /// 设置HbA1c参数
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        bool SetA1cParamConfig(string clientid, A1cParamConfigDTO configDto);

        /// <summary>
        /// Returns the same DTO type as GetA1cParamConfig, so its result can be passed straight to
        /// SetA1cParamConfig.
        /// </summary>
        [OperationContract]
        A1cParamConfigDTO GetDefaultA1cParamConfig(string clientid);

        /// <summary>
        /// Takes the source ParamObject first and the target second, and returns the result as a
        /// double.
        /// </summary>
        [OperationContract]
        double CalculateA1cParameter(string clientid, ParamObject srcParamObj, ParamObject targetParamObj);

        /// <summary>
        /// Returns a list of strings, in the same form as GetHbA1cReportParams.
        /// </summary>
        [OperationContract]
        List<string> GetA1CDisplayParameters(string clientid);

        /// <summary>
        /// Returns UserCustomParamConfigDto, the type SetCustomParamConfig takes here;
        /// IServerConfigService.SetCustomParamConfig takes UserCustomParamConfig instead.
        /// </summary>
        [OperationContract]
        UserCustomParamConfigDto GetCustomParamConfig(string clientid);

        /// <summary>
        /// Accepts the DTO that GetCustomParamConfig returns, so a client can read a config, change
        /// it and write it back without any other type.
        /// </summary>
        [OperationContract]
        bool SetCustomParamConfig(string clientid, UserCustomParamConfigDto configDto);

        /// <summary>
        /// Sends one free-form log string and returns a bool, the same as RecordShortcutSetupLog.
        /// </summary>
        [OperationContract]
        bool RecordCustomParamLog(string clientid, string logStr);

        /// <summary>
        /// The server checks a single formula string and answers with a bool.
        /// </summary>
        [OperationContract]
        bool IsCustomFormulaExpressionValid(string clientid, string foumula);

        /// <summary>
        /// Returns the DTO that SetCellaVisionOrderStup here takes back. The matching
        /// IServerConfigService setter takes CellaVisionOrderSetupConfig instead.
        /// </summary>
        [OperationContract]
        CellaVisionOrderSetupConfigDto GetCellaVisionOrderSetup(string clientid);

        /// <summary>
        /// Returns the current barcode print settings. GetBarcodePrintDefaultParameter returns the
        /// same type, and no operation in this contract sets either one.
        /// </summary>
        [OperationContract]
        BarcodePrintParameter GetBarcodePrintParameter(string clientid);

        [OperationContract]
        BarcodePrintParameter GetBarcodePrintDefaultParameter(string clientid);

        /// <summary>
        /// Returns an int; no operation in this contract sets it.
        /// </summary>
        [OperationContract]
        int GetCellaVisionDefaultWBCCount(string clientid);

        /// <summary>
        /// Takes the DTO that GetCellaVisionOrderSetup returns.
        /// </summary>
        [OperationContract]
        bool SetCellaVisionOrderStup(string clientid, CellaVisionOrderSetupConfigDto configDto);

        /// <summary>
        /// Uses QCOufOfControlCfg directly for both get and set, with no DTO; IServerConfigService
        /// uses the same type.
        /// </summary>
        [OperationContract]
        QCOufOfControlCfg GetQCOufOfControlSpecification(string clientid);

        [OperationContract]
        bool SetQCOufOfControlSpecification(string clientid, QCOufOfControlCfg config);

        /// <summary>
        /// 获取工作列表最大保留天数
        /// </summary>
        /// <param name="clientid"></param>
        /// <returns></returns>
        [OperationContract]
        int GetMaxDaysToDisplayWorklist(string clientid);

        /// <summary>
        /// 获取工作列表最小保留天数
        /// </summary>
        /// <param name="clientid"></param>
        /// <returns></returns>
        [OperationContract]
        int GetMinDaysToDisplayWorklist(string clientid);

        /// <summary>
        /// 获取工作列表保留天数
        /// </summary>
        /// <param name="clientid"></param>
        /// <returns></returns>
        [OperationContract]
        int GetDaysToDisplayWorklist(string clientid);

        /// <summary>
        /// 设置工作列表保留天数
        /// </summary>
        /// <param name="clientid"></param>
        /// <returns></returns>
        [OperationContract]
        bool SetDaysToDisplayWorklist(string clientid, int days);

        /// <summary>
        /// 获取工作列表支持的仪器类型
        /// </summary>
        /// <param name="clientid"></param>
        /// <returns></returns>
        [OperationContract]
        List<InstrumentType> GetWorklistSupportInstrumentType(string clientid);
    } 
}
