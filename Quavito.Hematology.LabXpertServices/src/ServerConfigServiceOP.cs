/*
 * Client-side access to server configuration: each public method forwards one read or write to the
 * remote configuration dispatch service through the connection held by the ClientServiceOP given
 * to the constructor. Every call goes through ConnectionInternal.Call, which is handed the static
 * CreateClient factory, a selector for the matching service operation, any arguments, and a value
 * supplied as its default result. Setters supply false as that default. Getters supply null, zero,
 * an empty string or collection, or a hand-built object. The only local state is the barcode print
 * parameter, which InitBarcodePrintParameter fills and CurBarcodePrintParameter reads through the
 * base class GetEntry.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.LabXpertServices
{
    /// <summary>
    /// 服务端Config操作服务
    /// </summary>
    public class ServerConfigServiceOP : ServiceOPBase
    {
        #region Parameter

        /// <summary>
        /// Client service whose ConnectionInternal carries every remote call made here. It is set
        /// once in the constructor, which rejects null.
        /// </summary>
        private ClientServiceOP clientService;
        /// <summary>
        /// Barcode print settings loaded from the server. Only InitBarcodePrintParameter assigns
        /// it, and CurBarcodePrintParameter reads it through GetEntry.
        /// </summary>
        private BarcodePrintParameter barcodePrintParameter;

        #endregion

        #region Constructor

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="srcClientService">客户端服务的引用</param>
        public ServerConfigServiceOP(ClientServiceOP srcClientService)
        {
            // Rejecting null here lets every method below dereference
            // clientService.ConnectionInternal without its own check. Without this check, the
            // failure would show up later as a NullReferenceException inside whichever call ran
            // first.
            if (srcClientService == null)
            {
                throw new ArgumentNullException("srcClientService");
            }

            this.clientService = srcClientService;
        }

        #endregion

        #region Property
        /// <summary>
        /// 获取当前条码打印参数
        /// </summary>
        public BarcodePrintParameter CurBarcodePrintParameter
        {
            get 
            {
                // GetEntry is given a reader for the field and InitBarcodePrintParameter as the
                // routine that fills it. No other code in this class writes the field, so when the
                // initializer runs is decided by GetEntry, not here.
                return base.GetEntry(()=>this.barcodePrintParameter,()=>this.InitBarcodePrintParameter());
            }
        }
        #endregion
        /// <summary>
        /// 获取直接传输状态
        /// </summary>
        /// <returns></returns>
        public TransmitInfo QueryDirectTransmitState()
        {
            // With no argument to send, Call takes two type arguments: the client type, then the
            // result type. Here default(TransmitInfo) is supplied as the default result.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, TransmitInfo>(
                CreateClient, c => c.QueryDirectTransmitState,
                default(TransmitInfo)
                );
        }

        /// <summary>
        /// 查询是否支持重连LIS
        /// </summary>
        /// <returns></returns>
        public bool QueryIsSupportReConnectLIS()
        {
            // Same shape as the query above, with false supplied as the default result.
            // QueryIsSupportDefaultCrpParam below repeats this shape for another operation.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, bool>(
                CreateClient, c => c.QueryIsSupportReConnectLIS,
                false
                );
        }

        /// <summary>
        /// 查询是否支持defalt crpParam
        /// </summary>
        /// <returns></returns>
        public bool QueryIsSupportDefaultCrpParam()
        {
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, bool>(
                CreateClient, c => c.QueryIsSupportDefaultCrpParam,
                false
                );
        }

        /// <summary>
        /// 设定直接传输状态
        /// </summary>
        /// <param name="transmitInfo">传输参数</param>
        /// <returns>false:failed  true:succeed</returns>
        public bool SetsDirectTransmitState(TransmitInfo transmitInfo)
        {
            // With one argument, the type list becomes client, argument type, result type. The
            // argument sits between the selector and the default result in the call. The
            // transmitInfo value is forwarded unchanged, including null.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, TransmitInfo, bool>(
                CreateClient, c => c.SetsDirectTransmitState,
                transmitInfo,
                false
                );
        }

        /// <summary>
        /// 查询样本重复测量的时间区间
        /// </summary>
        /// <returns></returns>
        public int QueryVisitTimeRange()
        {
            // 0 is supplied as the default result for the repeat-measurement time range.
            // SetVisitTimeRange below writes the same value.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, int>(
                CreateClient, c => c.QueryVisitTimeRange,
                0
                );
        }

        /// <summary>
        /// 设定样本自动传输模式
        /// </summary>
        /// <param name="SampleAutoCommType"></param>
        /// <returns></returns>
        public bool SetSampleAutoCommType(AutoCommType SampleAutoCommType)
        {
            // No validation of the mode happens here. The AutoCommType is passed straight to the
            // SetSampleAutoCommType operation, with false as the default result.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, AutoCommType, bool>(
                CreateClient, c => c.SetSampleAutoCommType,
                SampleAutoCommType, 
                false
                );
        }

        /// <summary>
        /// 查询样本自动传输模式 
        /// </summary>
        /// <returns></returns>
        public AutoCommType QuerySampleAutoCommType()
        {
            // AutoCommType.AutoCommClosed is the default result. This getter reads what
            // SetSampleAutoCommType above writes.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, AutoCommType>(
                CreateClient, c => c.QuerySampleAutoCommType,
                AutoCommType.AutoCommClosed
                );
        }

        /// <summary>
        /// 查询是否自动传输QC
        /// </summary>
        /// <returns></returns>
        public bool QueryIsAutoCommQC()
        {
            // Unlike most boolean queries in this class, the default result here is true.
            // SetIsAutoCommQC below still supplies false for its own default.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, bool>(
                CreateClient, c => c.QueryIsAutoCommQC,
                true
                );
        }

        /// <summary>
        /// 设置是否自动传输QC
        /// </summary>
        /// <param name="isautoCommQC">布尔值</param>
        /// <returns></returns>
        public bool SetIsAutoCommQC(bool isautoCommQC)
        {
            // Both the argument and the result are bool. If isautoCommQC and false were swapped,
            // the code would still compile and send the wrong value, so the argument must stay
            // before the default result.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, bool, bool>(
                CreateClient, c => c.SetIsAutoCommQC,
                isautoCommQC,
                false
                );
        }

        /// <summary>
        /// 设定样本重复测量的的时间区间
        /// </summary>
        /// <param name="days"></param>
        /// <returns></returns>
        public bool SetVisitTimeRange(int days)
        {
            // days is forwarded without any range check. Zero or negative values reach the service
            // as given.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, int, bool>(
                CreateClient, c => c.SetVisitTimeRange,
                days, 
                false
                );
        }

        /// <summary>
        /// 查询自动审核者
        /// </summary>
        /// <returns></returns>
        public string QueryAutoAuditor()
        {
            // string.Empty, not null, is the default result for both string queries here. The same
            // holds for QueryCurLanguage below.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, string>(
                CreateClient, c => c.QueryAutoAuditor,
                string.Empty
                );
        }

        /// <summary>
        /// 查询当前语言
        /// </summary>
        /// <returns></returns>
        public string QueryCurLanguage()
        {
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, string>(
                CreateClient, c => c.QueryCurLanguage,
                string.Empty
                );
        }

        /// <summary>
        /// 设定自动审核者
        /// </summary>
        /// <param name="auditor"></param>
        /// <returns></returns>
        public bool SetAutoAuditor(string auditor)
        {
            // auditor is sent exactly as given, including null or empty, and false is the default
            // result.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, string, bool>(
                CreateClient, c => c.SetAutoAuditor,
                auditor, 
                false
                );
        }

        /// <summary>
        /// 获取WBC显示项设置
        /// </summary>
        /// <returns>用户的WBC显示项信息</returns>
        public UserWbcCounterConfigDTO GetWbcCounterConfig()
        {
            // Named arguments make each role explicit: creator builds the client, accessor picks
            // the operation, and defaultResult is the default value. The positional calls
            // elsewhere in this class pass the same values in the same order.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, UserWbcCounterConfigDTO>(
                creator: CreateClient,
                accessor: c => c.GetWbcCounterConfig,
                defaultResult: default(UserWbcCounterConfigDTO)
            );
        }

        /// <summary>
        /// 更新WBC显示项设置
        /// </summary>
        /// <param name="config">用户WBC显示项信息</param>
        /// <returns>成功返回true，否则返回false</returns>
        public bool UpdateWbcCounterConfig(UserWbcCounterConfigDTO config)
        {
            // extraParam is the name Call gives to the single argument it forwards. Here it
            // carries the WBC display configuration, and false is the default result.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, UserWbcCounterConfigDTO, bool>(
                creator: CreateClient,
                accessor: c => c.UpdateWbcCounterConfig,
                extraParam: config,
                defaultResult: false
            );
        }

        /// <summary>
        /// 获取用户的显示项设置（异常数排序、柱状图显示、异常数范围提示等）
        /// </summary>
        /// <returns>用户的显示项设置</returns>
        public UserDisplayConfigDTO GetUserDisplayConfig()
        {
            // Same pattern as the WBC pair above, but for the general user display configuration.
            // The default result is default(UserDisplayConfigDTO).
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, UserDisplayConfigDTO>(
                creator: CreateClient,
                accessor: c => c.GetUserDisplayConfig,
                defaultResult: default(UserDisplayConfigDTO)
                );
        }

        /// <summary>
        /// 更新用户的显示项设置（异常数排序、柱状图显示、异常数范围提示等）
        /// </summary>
        /// <param name="config">用户的显示项设置</param>
        /// <returns>成功返回True，失败返回false</returns>
        public bool UpdateUserDisplayConfig(UserDisplayConfigDTO config)
        {
            // The config is forwarded unchanged through extraParam, with false as the default
            // result.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, UserDisplayConfigDTO, bool>(
                creator: CreateClient,
                accessor: c => c.UpdateUserDisplayConfig,
                extraParam: config,
                defaultResult: false
            );
        }

        /// <summary>
        /// 查询形态学设置配置；0原始，1：WBC，2RBC，3PLT
        /// </summary>
        /// <returns>所有配置值</returns>
        public MorphologyConfigDto QueryMorphologyCfg()
        {
            // null is supplied as the default result, so callers must be ready to receive no
            // MorphologyConfigDto.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, MorphologyConfigDto>(
                CreateClient, c=>c.QueryMorphologyCfg, null
                );
        }

        /// <summary>
        /// 设置形态学设置配置；0原始，1：WBC，2RBC，3PLT
        /// </summary>
        /// <param name="dto">所有配置值</param>
        /// <returns>true:保存配置成功；false:保存配置失败</returns>
        public bool SetMorphologyCfg(MorphologyConfigDto dto)
        {
            // dto is forwarded unchanged. false is both the documented failure value and the
            // default result.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, MorphologyConfigDto, bool>(
                CreateClient, c=>c.SetMorphologyCfg, dto, false
                );
            
        }

        /// <summary>
        /// The default result is new TimeSpan(8, 0, 0): eight hours, zero minutes, zero seconds.
        /// Because TimeSpan is a value type, each call gets its own value.
        /// </summary>
        public TimeSpan GetFreshTime()
        {
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, TimeSpan>(
                CreateClient, c => c.GetFreshTime, new TimeSpan(8, 0, 0));
 
        }

        /// <summary>
        /// timeSpan is sent as given, with false as the default result.
        /// </summary>
        public bool SetFreshTime(TimeSpan timeSpan)
        {
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, TimeSpan, bool>
                (CreateClient, c => c.SetFreshTime, timeSpan, false);
 
        }
        /// <summary>
        /// 获取分析快捷键的配置
        /// </summary>
        /// <returns>快捷键配置</returns>
        public ShortcutFieldItemCollection[] GetsShortcutsConfig()
        {

            // The public name GetsShortcutsConfig maps to the service operation
            // GetsShortcutConfig, which has no plural s. The default result is null, not an empty
            // array.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, ShortcutFieldItemCollection[]>(
                CreateClient, c => c.GetsShortcutConfig, null);
 
        }

        public bool SetsShortcutsConfig(ShortcutFieldItemCollection[] shortcuts)
        {
            // The setter also targets the singular operation name, SetsShortcutConfig. The whole
            // array is forwarded unchanged.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, ShortcutFieldItemCollection[],bool>(
                CreateClient, c => c.SetsShortcutConfig,shortcuts,false);
 
        }

        public bool RecordShortcutSetupLog(string logStr)
        {
            // Sends a caller-built log string for shortcut setup and returns a bool, with false as
            // the default result. RecordCustomParamLog further down follows the same pattern.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, string, bool>(
                CreateClient, c => c.RecordShortcutSetupLog, logStr, false);
        }
        /// <summary>
        /// 获取实验室名称
        /// </summary>
        /// <returns>实验室名称</returns>
        public PrintLaboratoryParam GetLaboratoryName()
        { 
            // A freshly constructed PrintLaboratoryParam is the default result. Arguments are
            // evaluated before Call runs, so this object is created on every call, even when the
            // service answers.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, PrintLaboratoryParam>(
               CreateClient, c => c.GetLaboratoryName,
               new PrintLaboratoryParam()
               );
        }

        /// <summary>
        /// 设置实验室名称
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool SetLaboratoryName(PrintLaboratoryParam name)
        {
            // name is forwarded unchanged, with false as the default result.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, PrintLaboratoryParam, bool>(
                CreateClient, c => c.SetLaboratoryName,
                name, 
                false
                );
        }

        /// <summary>
        /// 获取display的col选项
        /// </summary>
        /// <returns></returns>
        public SampleListCol[] GetDisplayCols()
        {
            // Forwards to the service operation spelled GetDsiplayCols. null is the default
            // result.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, SampleListCol[]>(
                CreateClient, c => c.GetDsiplayCols,
                null
                );
        }

        public int GetDaysToKeepLisOrder()
        {
            // The default result is 1, not 0, for the LIS order retention days.
            // GetSearchSampleRange below uses the same default.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, int>(
                CreateClient, c => c.GetDaysToKeepLisOrder,
                1
                );
        }

        public bool SetDaysToKeepLisOrder(int days)
        {
            // days is not range-checked before it is sent.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, int, bool>(
                CreateClient, c => c.SetDaysToKeepLisOrder,
                days,
                false
                );
        }

        public int GetSearchSampleRange()
        {
            // Same default of 1 as GetDaysToKeepLisOrder above.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, int>(
                CreateClient, c => c.GetSearchSampleRange,
                1
                );
        }

        public bool SetSearchSampleRange(int days)
        {
            // days is forwarded unchanged, with false as the default result.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, int, bool>(
                CreateClient, c => c.SetSearchSampleRange,
                days,
                false
                );
        }

        public bool PollDisplayConfig()
        {
            // Takes no argument and returns a bool, with false as the default result. Nothing in
            // this class acts on the result.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, bool>(
                CreateClient, c => c.PollDisplayConfig,
                false
                );
        }

        public bool UpdateDisplayCols(Dictionary<SampleListCol, string> cols)
        {
            // The dictionary maps each SampleListCol to a string and is sent whole. An empty
            // dictionary is sent as well.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, Dictionary<SampleListCol, string>, bool>(
                CreateClient, c => c.UpdateDisplayCols,
                cols,
                false
                );
        }

        public bool GetDisplayQcMonthType()
        {
            // Despite the name, this returns a bool. UpdateDisplayQcMonthType below sends the same
            // kind of bool.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, bool>(
                CreateClient, c => c.GetDisplayQcMonthType,
                false
                );
        }

        public bool UpdateDisplayQcMonthType(bool allow)
        {
            // Both the argument and the result are bool, so the order of allow and the false
            // default matters, just as in SetIsAutoCommQC.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, bool, bool>(
                CreateClient, c => c.UpdateDisplayQcMonthType,
                allow,
                false
                );
        }

        public bool GetSampleOrderSet()
        {
            // The default result is true, like QueryIsAutoCommQC. This getter reads what
            // UpdateSampleOrderSet below sends as isUrgencySampleFirst.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, bool>(
                CreateClient, c => c.GetSampleOrderSet,
                true
                );
        }

        public bool UpdateSampleOrderSet(bool isUrgencySampleFirst)
        {
            // Sends isUrgencySampleFirst unchanged, with false as the default result.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, bool, bool>(
                CreateClient, c => c.UpdateSampleOrderSet,
                isUrgencySampleFirst,
                false
                );
        }

        public NameFormat GetDisplayNameFormat()
        {
            // Maps to the service operation GetNameFormatConfig, with NameFormat.Default as the
            // default result. The matching setter calls UpdateDisplayNameFormatConfig.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, NameFormat>(
                CreateClient, c => c.GetNameFormatConfig,
                 NameFormat.Default
                );
        }

        public bool UpdateDisplayNameFormat(NameFormat nameFormat)
        {
            // Sends the NameFormat unchanged, with false as the default result.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, NameFormat, bool>(
                CreateClient, c => c.UpdateDisplayNameFormatConfig,
                nameFormat,
                false
                );
        }

        public string GetCurrentCultureInfoName()
        {
            // Differs from QueryCurLanguage above only in the operation it names. Both supply
            // string.Empty as the default result.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, string>(
                CreateClient, c => c.GetCurrentCultureInfoName,
                string.Empty
                );
        }

        public bool GetDisplayPartialAudit()
        {
            // Reads a bool with a false default. UpdateDisplayPartialAudit below writes it.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, bool>(
                CreateClient, c => c.GetDisplayPartialAudit,
                false
                );
        }

        public SampleFormattingSpecification GetSampleFormattingSpecification()
        {
            // The default result is a new specification with only ParamHighFlagText "H" and
            // ParamLowFlagText "L" set. The object initializer runs before Call on every call.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, SampleFormattingSpecification>(
                CreateClient, c => c.GetSampleFormattingSpecification,
                new SampleFormattingSpecification { ParamHighFlagText = "H", ParamLowFlagText = "L" }
                );
        }
        public bool UpdateSampleFormattingSpecification(SampleFormattingSpecification specification)
        {
            // specification is forwarded unchanged, with false as the default result.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, SampleFormattingSpecification, bool>(
                CreateClient, c => c.UpdateSampleFormattingSpecification,
                specification,
                false
                );
        }

        public bool UpdateDisplayPartialAudit(bool isSupport)
        {
            // isSupport is the bool argument and false the bool default; they must stay in this
            // order.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, bool, bool>(
                CreateClient, c => c.UpdateDisplayPartialAudit,
                 isSupport,
                false
                );
        }

        public TATInfo GetTATInfo()
        {
            // The default result is a TATInfo with WarningRange 25, AlarmRange 30, and both
            // UseCollectTime and UseSignTime set to true. It is built before each call.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, TATInfo>(
                CreateClient, c => c.GetTATInfo,
                new TATInfo { WarningRange = 25, AlarmRange = 30, UseCollectTime = true, UseSignTime = true }
                );
        }

        public bool SetTATInfo(TATInfo info)
        {
            // info is forwarded unchanged, with false as the default result.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, TATInfo, bool>(
                CreateClient, c => c.SetTATInfo,
                info,
                false
                );

        }
        public UnitSuitInfo GetParamAllUnitSuits()
        {
            // Both unit-suit getters supply a new, empty UnitSuitInfo as the default result, so
            // callers get an object rather than null in that case.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, UnitSuitInfo>(
                CreateClient, c => c.GetParamAllUnitSuits, new UnitSuitInfo());
        }
        public UnitSuitInfo GetParamDefaultInUnitSuit()
        {
            // Same default as GetParamAllUnitSuits, but for a different service operation.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, UnitSuitInfo>(
                CreateClient, c => c.GetParamDefaultInUnitSuit, new UnitSuitInfo());
        }

        public bool SetCustomParamUnits(UnitSuitInfo unitSuitInfo)
        {
            // unitSuitInfo is forwarded unchanged, with false as the default result.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, UnitSuitInfo,bool>(
                CreateClient, c => c.SetCustomParamUnits, unitSuitInfo,false);
 
        }
        public Dictionary<string, string> GetCurrentParamUnits(AnalyzeModeGroup analyzeModeType)
        {
           // The argument type AnalyzeModeGroup comes before the result type in the type list. A
           // new, empty dictionary is the default result, so callers get a mutable dictionary
           // rather than null.
           return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, AnalyzeModeGroup, Dictionary<string, string>>(
               CreateClient, c => c.GetCurrentParamUnits, analyzeModeType,
               new Dictionary<string, string>()
               );
 
        }

        public Dictionary<string, string> GetQCSupportSerialNos()
        {
            // A new, empty dictionary is the default result. GetAllIvdSerialNos below does the
            // same.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, Dictionary<string, string>>(
               CreateClient, c => c.GetQCSupportSerialNos, new Dictionary<string, string>());
        }

        public Dictionary<string, string> GetAllIvdSerialNos()
        {
            // Same shape as GetQCSupportSerialNos, for a different service operation.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, Dictionary<string, string>>(
              CreateClient, c => c.GetAllIvdSerialNos, new Dictionary<string, string>());
        }
       /// <param name="allSupportReagents">不根据ReportType Reagent不可见的也要取出</param>
       /// <returns></returns>
        public ReagentType[] GetAllReagentTypes(bool allSupportReagents)
        {
            // The bool argument comes before the ReagentType[] result in both the type list and
            // the call. null is the default result.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, bool, ReagentType[]>(
                CreateClient, c => c.GetAllReagentTypes, allSupportReagents, null);
        }

        public ReagentType[] GetAllReagentTypesRelateToReportTypes(bool isAllSupportReagents, ReportType[] reportTypes)
        {
            // With two arguments, the type list is client, bool, ReportType[], then the result.
            // reportTypes is forwarded as given, including null.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, bool, ReportType[], ReagentType[]>(
                CreateClient, c => c.GetAllReagentTypesRelateToReportTypes,
                isAllSupportReagents, reportTypes, null
                );
        }

        public string[] GetDisplayParams(ParamUseType[] useTypes, CellSeriesType[] seriesTypes, ItemType itemType, TestType testType = TestType.BloodRoutine, InstrumentType instrumentType = InstrumentType.None)
        {
            // All five arguments are forwarded in their declared order. If callers omit testType
            // and instrumentType, BloodRoutine and None are compiled into the calling code, so
            // changing these defaults reaches callers only when they are rebuilt.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, ParamUseType[], CellSeriesType[], ItemType, TestType, InstrumentType, string[]>
                (CreateClient, s => s.GetDisplayParams, useTypes, seriesTypes, itemType, testType, instrumentType, null);
        }
        public string[] GetDisplayParamsIncludeCrp(ParamUseType[] useTypes, CellSeriesType[] seriesTypes, ItemType itemType)
        {
            // Like GetDisplayParams but without testType or instrumentType, routed to
            // GetDisplayParamsIncludeCrp. null is the default result.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, ParamUseType[], CellSeriesType[], ItemType, string[]>
                (CreateClient, s => s.GetDisplayParamsIncludeCrp, useTypes, seriesTypes, itemType, null);
        }

        public string[] GetRefRangeDisplayParam()
        {
            // Takes no argument and supplies null as the default result. The two parameter-list
            // queries below follow the same shape.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, string[]>(
                CreateClient, s => s.GetRefRangeDisplayParam, null);
        }

        public string[] GetUnitSetDisplayParam()
        {
            // Same shape as GetRefRangeDisplayParam, for the unit-setting parameter list.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, string[]>(
                CreateClient, s => s.GetUnitSetDisplayParam, null);
        }

        public string[] GetCustomParamDisplayParams()
        {
            // Same shape, for the custom-parameter display list.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, string[]>(
                CreateClient, s => s.GetCustomParamDisplayParams, null);
        }

        public RuleOptions GetRuleOptions()
        {
            // null is the default result, so callers must handle missing RuleOptions.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, RuleOptions>(
                CreateClient, s => s.GetRuleOptions, null);
        }

        public bool SetRuleOptions(RuleOptions options)
        {
            // options is forwarded unchanged, with false as the default result.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, RuleOptions, bool>(
                CreateClient, s => s.SetRuleOptions, options, false);
        }

        public SampleAnalyzeSpecification GetSampleAnalyzeSpecification()
        {
            // Each specification getter from here to GetReportSpecification supplies null as the
            // default result. Each setter supplies false.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, SampleAnalyzeSpecification>(
                CreateClient, s => s.GetSampleAnalyzeSpecification, null);
        }

        public bool SetSampleAnalyzeSpecification(SampleAnalyzeSpecification specification)
        {
            // specification is forwarded unchanged to SetSampleAnalyzeSpecification.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, SampleAnalyzeSpecification, bool>(
                CreateClient, s => s.SetSampleAnalyzeSpecification, specification, false);
        }

        public AutoCommentSpecification GetAutoCommentSpecification()
        {
            // Same pattern as the sample analyze specification, for auto comments.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, AutoCommentSpecification>(
                CreateClient, s => s.GetAutoCommentSpecification, null);
        }

        public bool SetAutoCommentSpecification(AutoCommentSpecification specification)
        {
            // specification is forwarded unchanged to SetAutoCommentSpecification.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, AutoCommentSpecification, bool>(
                CreateClient, s => s.SetAutoCommentSpecification, specification, false);
        }
        public ReportSpecification GetReportSpecification()
        {
            // Same pattern, for the report specification.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, ReportSpecification>(
                CreateClient, s => s.GetReportSpecification, null);
        }

        public bool SetReportSpecification(ReportSpecification specification)
        {
            // specification is forwarded unchanged to SetReportSpecification.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, ReportSpecification, bool>(
                CreateClient, s => s.SetReportSpecification, specification, false);
        }

        public SeriesGroupParam[][] GetPartialAuditGroupParam(string[] parameters, ParamModel[] paramModels, string[] reportOrderParams)
        {
            // Three arguments are forwarded unchanged. The result is a jagged array of
            // SeriesGroupParam, with null as the default result.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, string[], ParamModel[], string[], SeriesGroupParam[][]>(
                CreateClient, s => s.GetPartialAuditGroupParam, parameters, paramModels, reportOrderParams, null);
        }

        public AnalyzeModeGroup[] GetAnalyzeModeGroup(string[] analyzerIds)
        {
            // analyzerIds is forwarded as given. null is the default result.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, string[], AnalyzeModeGroup[]>(
                CreateClient, s => s.GetAnalyzeModeGroup, analyzerIds, null);
        }

        public InstrumentClassInfo[] GetInstrumentGroup()
        {
            // No argument is sent, and null is the default result.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, InstrumentClassInfo[]>(
              CreateClient, s => s.GetInstrumentGroup, null);
        }
        /// <summary>
        /// 获取科研参数
        /// </summary>
        /// <returns></returns>
        public string[] GetCrpSerialResearchParams()
        {
            // No argument is sent, and null is the default result. The SAA and CRP report variants
            // below use the same shape.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, string[]>(
                CreateClient, c => c.GetCrpSerialResearchParams, null);
        }
        /// <summary>
        /// 获取科研参数
        /// </summary>
        /// <returns></returns>
        public string[] GetSaaSerialResearchParams()
        {
            // Same shape as GetCrpSerialResearchParams, for a different service operation.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, string[]>(
                CreateClient, c => c.GetSaaSerialResearchParams, null);
        }
        /// <summary>
        /// 获取crp科研显示参数
        /// </summary>
        /// <returns></returns>
        public string[] GetCrpSerialReportParams()
        {
            // Same shape, for the CRP report parameters.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, string[]>(
                CreateClient, c => c.GetCrpSerialReportParams, null);
        }

        public bool IsSupportTestType(TestType testType)
        {
            // The TestType is sent and false is the default result. A false result therefore has
            // the same value as that default.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, TestType, bool>(
                CreateClient, c => c.IsSupportTestType, testType, false);
        }
		
        public string[] GetHbA1cReportParams()
        {
            // No argument is sent, and null is the default result.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, string[]>(
                CreateClient, c => c.GetHbA1cReportParams, null);
        }

       #region A1C
        public A1cParamConfigDTO GetA1cParamConfig()
        {
            // null is the default result. GetDefaultA1cParamConfig below follows the same shape.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, A1cParamConfigDTO>(
                CreateClient, c => c.GetA1cParamConfig, null);
        }

        public double CalculateA1cParameter(ParamObject srcParamObj,ParamObject targetParamObj)
        {
            // Both ParamObject arguments go to the service operation, and no arithmetic happens in
            // this class. The int literal 0 is converted to 0.0 to serve as the double default
            // result.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, ParamObject, ParamObject, double>(
                CreateClient, c => c.CalculateA1cParameter, srcParamObj, targetParamObj, 0);
        }
        public bool SetA1cParamConfig(A1cParamConfigDTO configDto)
        {
            // configDto is forwarded unchanged, with false as the default result.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, A1cParamConfigDTO, bool>(
                CreateClient, c => c.SetA1cParamConfig, configDto, false);
        }

        public A1cParamConfigDTO GetDefaultA1cParamConfig()
        {
            // Reads the default A1c configuration, as opposed to the stored one read by
            // GetA1cParamConfig.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, A1cParamConfigDTO>(
               CreateClient, c => c.GetDefaultA1cParamConfig, null);
        }

        public string[] GetA1CDisplayParameters()
        {
            // No argument is sent, and null is the default result.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, string[]>(
                CreateClient, c => c.GetA1CDisplayParameters, null);
        }
        #endregion

        #region CustomParameter

        public UserCustomParamConfigDto GetCustomParamConfig()
        {
            // null is the default result for the custom parameter configuration.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, UserCustomParamConfigDto>(
                CreateClient, c => c.GetCustomParamConfig, null);
        }

        public bool SetCustomParamConfig(UserCustomParamConfigDto configDto)
        {
            // configDto is forwarded unchanged, with false as the default result.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, UserCustomParamConfigDto, bool>(
                CreateClient, c => c.SetCustomParamConfig, configDto, false);
        }

        public bool IsCustomFormulaExpressionValid(string formula)
        {
            // The formula string is checked remotely, not here. false is the default result, the
            // same value as a verdict of invalid.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, string, bool>(
                CreateClient, c => c.IsCustomFormulaExpressionValid, formula, false);
        }

        public bool RecordCustomParamLog(string logStr)
        {
            // Sends a caller-built log string, matching RecordShortcutSetupLog above.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, string, bool>(
                CreateClient, c => c.RecordCustomParamLog, logStr, false);
        }

        #endregion

        #region CellaVisionOrderStup
        public CellaVisionOrderSetupConfigDto GetCellaVisionOrderSetup()
        {
            // null is the default result for the order setup.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, CellaVisionOrderSetupConfigDto>(
                CreateClient, c => c.GetCellaVisionOrderSetup, null);
        }

        public int GetCellaVisionDefaultWBCCount()
        {

            // 100 is supplied as the default result for the WBC count.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, int>(
               CreateClient, c => c.GetCellaVisionDefaultWBCCount, 100);

        }

        public bool SetCellaVisionOrderStup(CellaVisionOrderSetupConfigDto configDto)
        {
            // Both this method and the service operation are spelled SetCellaVisionOrderStup.
            // configDto is forwarded unchanged.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, CellaVisionOrderSetupConfigDto, bool>(
                CreateClient, c => c.SetCellaVisionOrderStup, configDto, false);

        }
        #endregion

        #region QCOufOfControlSpecification

        public QCOufOfControlCfg GetQCOufOfControlSpecification()
        {
            // Both this method and the operation use the spelling QCOufOfControl. null is the
            // default result.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, QCOufOfControlCfg>(
                CreateClient, c => c.GetQCOufOfControlSpecification, null);
        }

        public bool SetQCOufOfControlSpecification(QCOufOfControlCfg cfg)
        {
            // cfg is forwarded unchanged, with false as the default result.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, QCOufOfControlCfg, bool>(
                CreateClient, c => c.SetQCOufOfControlSpecification, cfg, false);
        }
        #endregion

        #region LocalWorkListCfg
        public int GetMaxDaysToDisplayWorklist()
        {
            // All three worklist day queries supply 0 as the default result. Nothing here checks
            // that the current value lies between the minimum and the maximum.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, int>(
                CreateClient, c => c.GetMaxDaysToDisplayWorklist, 0
                );
        }

        public int GetMinDaysToDisplayWorklist()
        {
            // Same shape as GetMaxDaysToDisplayWorklist, for the minimum.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, int>(
                CreateClient, c => c.GetMinDaysToDisplayWorklist, 0
                );
        }

        public int GetDaysToDisplayWorklist()
        {
            // Same shape, for the current number of days.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, int>(
                CreateClient, c => c.GetDaysToDisplayWorklist, 0
                );
        }

        public bool SetDaysToDisplayWorklist(int days)
        {
            // days is sent without comparing it to the minimum or maximum queried above.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, int, bool>(
                CreateClient, c => c.SetDaysToDisplayWorklist, days, false
                );
        }

        public InstrumentType[] GetWorklistSupportInstrumentType()
        {
            // The default result is a new, zero-length InstrumentType array, so callers can
            // iterate it without a null check.
            return this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, InstrumentType[]>(
                CreateClient, c => c.GetWorklistSupportInstrumentType, new InstrumentType[0]
                );
        }
        #endregion
        #region Private Function

        /// <summary>
        /// 创建configDispatch的客户端
        /// </summary>
        /// <returns></returns>
        private static ServerConfigDispatchServiceClient CreateClient()
        {
            // A new binding and a new client are built each time Call invokes this factory,
            // because the static method keeps no instance.
            BasicHttpBindingExt httpBinding = new BasicHttpBindingExt();
            // 26214400 bytes is 25 × 1024 × 1024, that is 25 MiB, and sets the maximum size of a
            // message the client will receive.
            httpBinding.MaxReceivedMessageSize = 26214400;
            // The address is a template with {0} and {1} placeholders. It is passed with the
            // ServiceClientConfig read from ConfigProvider to ServiceModelHelper.CreateEndPoint.
            // AddBehavior, typed on ServerConfigDispatchService, attaches
            // DataContractSerializerServiceOptBehavior.Instance, and its result is cast back to
            // the client type.
            var client = (ServerConfigDispatchServiceClient)new ServerConfigDispatchServiceClient(httpBinding, ServiceModelHelper.CreateEndPoint(ConfigProvider.ReadConfig<ServiceClientConfig>(), "http://{0}:{1}/LabxpertServices/ServerConfigDispatchService"))
                            .AddBehavior<ServerConfigDispatchService>(DataContractSerializerServiceOptBehavior.Instance);
            return client;
        }

        /// <summary>
        /// Loads the barcode print settings in two steps. It reads the stored parameter first, and
        /// queries the service's default parameter only when the first step yields null.
        /// </summary>
        private void InitBarcodePrintParameter()
        {
            BarcodePrintParameter parameter = this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, BarcodePrintParameter>(
                CreateClient, c => c.GetBarcodePrintParameter,
                default(BarcodePrintParameter)
                );

            // A non-null stored parameter is kept, and the default query is skipped.
            if (parameter != null)
            {
                this.barcodePrintParameter = parameter;
                return;
            }
            // This second query supplies a new BarcodePrintParameter as its default result, unlike
            // the default(BarcodePrintParameter) used by the first query.
            var varParam = this.clientService.ConnectionInternal.Call<ServerConfigDispatchServiceClient, BarcodePrintParameter>(
                CreateClient, c => c.GetBarcodePrintDefaultParameter,
                new BarcodePrintParameter()
                );
            // Whatever the second query returns is assigned as is, without a null check.
            this.barcodePrintParameter = varParam;
        }
        #endregion
    }
}
