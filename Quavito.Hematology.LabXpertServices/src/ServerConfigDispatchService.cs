namespace Quavito.Hematology.LabXpertServices
{
    using System.CodeDom.Compiler;
    using System;
    using Quavito.Hematology.Applications;
    using Quavito.Hematology.CommonTypes;


    /// <summary>
    /// 应用程序配置信息服务接口
    /// </summary>
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://dispatch.example/", ConfigurationName="Quavito.Hematology.LabXpertServices.ServerConfigDispatchService")]
    public interface ServerConfigDispatchService
    {
        /// <summary>
        /// 查询与LIS联机是否已经经事务处理是否已经完成
        /// </summary>
        /// <param name="clientID">客户端ID</param>
        /// <returns>联机相关参数</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://dispatch.example/ServerConfigDispatchService/QueryDirectTransmitState", ReplyAction="http://dispatch.example/ServerConfigDispatchService/QueryDirectTransmitStateResponse")]
         TransmitInfo QueryDirectTransmitState(string clientID);

        /// <summary>
        /// 获取是否支持重新连接LIS的配置参数
        /// </summary>
        /// <param name="clientID">客户端ID</param>
        /// <returns>是否支持重新连接LIS,true表示支持,false表示不支持</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://dispatch.example/ServerConfigDispatchService/QueryIsSupportReConnectLIS", ReplyAction="http://dispatch.example/ServerConfigDispatchService/QueryIsSupportReConnectLISResponse")]
         bool QueryIsSupportReConnectLIS(string clientID);

        /// <summary>
        /// 获取是否支持启用CRP仪器机型默认CrP参数配置的配置参数
        /// </summary>
        /// <param name="clientID">客户端ID</param>
        /// <returns>是否支持启用CRP仪器机型默认CrP参数配置,true表示支持,false表示不支持</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://dispatch.example/ServerConfigDispatchService/QueryIsSupportDefaultCrpParam", ReplyAction="http://dispatch.example/ServerConfigDispatchService/QueryIsSupportDefaultCrpParamResponse")]
         bool QueryIsSupportDefaultCrpParam(string clientID); 

        /// <summary>
        /// 是否支持主界面的仪器的状态定时查询
        /// </summary>
        /// <param name="clientID">客户端名称</param>
        /// <returns>定时查询bool</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://dispatch.example/ServerConfigDispatchService/PollDisplayConfig", ReplyAction="http://dispatch.example/ServerConfigDispatchService/PollDisplayConfigResponse")]
         bool PollDisplayConfig(string clientID); 

        /// <summary>
        /// 设置与LIS联机事件处理是否已经完成
        /// </summary>
        /// <param name="clientID">客户端ID</param>
        /// <param name="transmitInfo">联机相关参数</param>
        /// <returns>设置是否成功,true表示设置成功,false表示设置失败</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://dispatch.example/ServerConfigDispatchService/SetsDirectTransmitState", ReplyAction="http://dispatch.example/ServerConfigDispatchService/SetsDirectTransmitStateResponse")]
         bool SetsDirectTransmitState(string clientID, TransmitInfo transmitInfo);


        /// <summary>
        /// 获取样本浏览的时间范围
        /// </summary>
        /// <param name="clientID">客户端ID</param>
        /// <returns>天数</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://dispatch.example/ServerConfigDispatchService/QueryVisitTimeRange", ReplyAction="http://dispatch.example/ServerConfigDispatchService/QueryVisitTimeRangeResponse")]
         int QueryVisitTimeRange(string clientID);

        /// <summary>
        /// 设置样本浏览的时间范围
        /// </summary>
        /// <param name="clientID">客户端ID</param>
        /// <param name="days">天数</param>
        /// <returns>设置参数是否成功，true表示成功，false表示失败</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://dispatch.example/ServerConfigDispatchService/SetVisitTimeRange", ReplyAction="http://dispatch.example/ServerConfigDispatchService/SetVisitTimeRangeResponse")]
         bool SetVisitTimeRange(string clientID, System.Int32 days);

        /// <summary>
        /// 样本是否自动通讯，AUTO-B
        /// </summary>
        /// <param name="clientID">客户端ID</param>
        /// <returns>n/a,manual,auto,auto-h</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://dispatch.example/ServerConfigDispatchService/QuerySampleAutoCommType", ReplyAction="http://dispatch.example/ServerConfigDispatchService/QuerySampleAutoCommTypeResponse")]
         AutoCommType QuerySampleAutoCommType(string clientID);

        /// <summary>
        /// 设置样本是否自动通讯
        /// </summary>
        /// <param name="clientID">客户端ID</param>
        /// <param name="SampleAutoCommType">n/a,manual,auto,auto-h</param>
        /// <returns>true表示成功,false表示失败</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://dispatch.example/ServerConfigDispatchService/SetSampleAutoCommType", ReplyAction="http://dispatch.example/ServerConfigDispatchService/SetSampleAutoCommTypeResponse")]
         bool SetSampleAutoCommType(string clientID, AutoCommType SampleAutoCommType);

        /// <summary>
        /// 查询质控品是否自动通讯
        /// </summary>
        /// <param name="clientID">客户端ID</param>
        /// <returns>是否自动通讯，trrue表示自动，false表示手动</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://dispatch.example/ServerConfigDispatchService/QueryIsAutoCommQC", ReplyAction="http://dispatch.example/ServerConfigDispatchService/QueryIsAutoCommQCResponse")]
         bool QueryIsAutoCommQC(string clientID);

        /// <summary>
        /// 设置质控品是否自动通讯
        /// </summary>
        /// <param name="clientID">客户端ID</param>
        /// <param name="isautoCommQC">是否自动通讯，true表示自动，false表示手动</param>
        /// <returns>true表示成功，false表示失败</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://dispatch.example/ServerConfigDispatchService/SetIsAutoCommQC", ReplyAction="http://dispatch.example/ServerConfigDispatchService/SetIsAutoCommQCResponse")]
         bool SetIsAutoCommQC(string clientID, bool isautoCommQC);

        /// <summary>
        /// 查询谁是最后一个审核人
        /// </summary>
        /// <param name="clientID">客户端ID</param>
        /// <returns>审核人姓名</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://dispatch.example/ServerConfigDispatchService/QueryAutoAuditor", ReplyAction="http://dispatch.example/ServerConfigDispatchService/QueryAutoAuditorResponse")]
         string QueryAutoAuditor(string clientID);

        /// <summary>
        /// 设置谁是最后一个审核人
        /// </summary>
        /// <param name="clientID">客户端ID</param>
        /// <param name="auditor">审核人姓名</param>
        /// <returns>true表示成功,false表示失败</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://dispatch.example/ServerConfigDispatchService/SetAutoAuditor", ReplyAction="http://dispatch.example/ServerConfigDispatchService/SetAutoAuditorResponse")]
         bool SetAutoAuditor(string clientID, string auditor);

        /// <summary>
        /// 查询当前的客户端的使用语言类型
        /// </summary>
        /// <param name="clientID">客户端ID</param>
        /// <returns>客户端语言类型</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://dispatch.example/ServerConfigDispatchService/QueryCurLanguage", ReplyAction="http://dispatch.example/ServerConfigDispatchService/QueryCurLanguageResponse")]
         string QueryCurLanguage(string clientID);


        /// <summary>
        /// 获取Wbc计数器的配置信息
        /// </summary>
        /// <param name="clientID">客户端ID</param>
        /// <returns>Wbc计数器配置信息数据</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/GetWbcCounterConfig", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/GetWbcCounterConfigResponse")]
         UserWbcCounterConfigDTO GetWbcCounterConfig(string clientID);

        /// <summary>
        /// 更新Wbc计数器的配置信息
        /// </summary>
        /// <param name="clientID">客户端ID</param>
        /// <param name="config">Wbc计数器配置信息数据</param>
        /// <returns>是否操作成功，true（操作成功）false（操作失败）</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/UpdateWbcCounterConfig", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/UpdateWbcCounterConfigResponse")]
         bool UpdateWbcCounterConfig(string clientID, UserWbcCounterConfigDTO config);

        /// <summary>
        /// 获取配置信息中的显示列数
        /// </summary>
        /// <param name="clientID">客户端ID</param>
        /// <returns>显示列数</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/GetUserDisplayConfig", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/GetUserDisplayConfigResponse")]
         UserDisplayConfigDTO GetUserDisplayConfig(string clientID);

        /// <summary>
        /// 修改用户配置信息中的显示列数
        /// </summary>
        /// <param name="clientID">客户端ID</param>
        /// <param name="config">显示配置信息</param>
        /// <returns>修改操作结果，true（操作成功）false（操作失败）</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/UpdateUserDisplayConfig", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/UpdateUserDisplayConfigResponse")]
         bool UpdateUserDisplayConfig(string clientID, UserDisplayConfigDTO config);

        /// <summary>
        /// 获取当前的姓名显示配置
        /// </summary>
        /// <param name="clientID">客户端ID</param>
        /// <returns>名字的显示格式，NameFormat</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/GetNameFormatConfig", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/GetNameFormatConfigResponse")]
         NameFormat GetNameFormatConfig(string clientID);


        /// <summary>
        /// 更新姓名的显示格式配置
        /// </summary>
        /// <param name="clientID">客户端ID</param>
        /// <param name="nameFormat">名字格式，NameFormat</param>
        /// <returns>更新结果，true表示成功，false表示失败</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/UpdateDisplayNameFormatConfig", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/UpdateDisplayNameFormatConfigResponse")]
         bool UpdateDisplayNameFormatConfig(string clientID,NameFormat nameFormat);

        /// <summary>
        /// 获取显示的样本等列的显示规范
        /// </summary>
        /// <param name="clientID">客户端ID</param>
        /// <returns>SampleFormattingSpecification 样本的格式规范</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/GetSampleFormattingSpecification", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/GetSampleFormattingSpecificationResponse")]
         SampleFormattingSpecification GetSampleFormattingSpecification(string clientID);


        /// <summary>
        /// 更新样本标示的格式规范
        /// </summary>
        /// <param name="clientID">客户端ID</param>
        /// <param name="specification">SampleFormattingSpecification  样本的格式规范</param>
        /// <returns>true(修改成功) false(修改失败)</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/UpdateSampleFormattingSpecification", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/UpdateSampleFormattingSpecificationResponse")]
         bool UpdateSampleFormattingSpecification(string clientID,SampleFormattingSpecification specification);

        /// <summary>
        /// 获取当前系统的语言环境
        /// </summary>
        /// <param name="clientID">客户端ID</param>
        /// <returns>当前系统的语言环境</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/GetCurrentCultureInfoName", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/GetCurrentCultureInfoNameResponse")]
         string GetCurrentCultureInfoName(string clientID);

        /// <summary>
        /// 获取系统的形态参数设置
        /// </summary>
        /// <param name="clientID">客户端ID</param>
        /// <returns>系统的形态参数设置</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/QueryMorphologyCfg", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/QueryMorphologyCfgResponse")]
         MorphologyConfigDto QueryMorphologyCfg(string clientID);

        /// <summary>
        /// 设置系统的形态参数设置
        /// </summary>
        /// <param name="clientID">客户端ID</param>
        /// <param name="dto">系统的形态参数设置</param>
        /// <returns>设置是否成功</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/SetMorphologyCfg", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/SetMorphologyCfgResponse")]
         bool SetMorphologyCfg(string clientID, MorphologyConfigDto dto);

        /// <summary>
        /// 得到首检间隔时间
        /// </summary>
        /// <param name="clientID">客户端标识</param>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/GetFreshTime", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/GetFreshTimeResponse")]
         TimeSpan GetFreshTime(string clientID);

        /// <summary>
        /// 设置首检间隔时间
        /// </summary>
        /// <param name="clientID">客户端ID</param>
        /// <param name="timeSpan">间隔时间</param>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/SetFreshTime", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/SetFreshTimeResponse")]
         bool SetFreshTime(string clientID, TimeSpan timeSpan);

        /// <summary>
        /// 获取界面快捷配置参数
        /// </summary>
        /// <param name="clientID">客户端ID</param>
        /// <returns>界面快捷设置表头列的设置信息数组</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/GetsShortcutConfig", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/GetsShortcutConfigResponse")]
         ShortcutFieldItemCollection[] GetsShortcutConfig(string clientID);

        /// <summary>
        /// 得到室名称 
        /// </summary>
        /// <param name="clientID">客户端标识</param>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/GetLaboratoryName", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/GetLaboratoryNameResponse")]
         PrintLaboratoryParam GetLaboratoryName(string clientID);

        /// <summary>
        /// 设置室名称
        /// </summary>
        /// <param name="clientID">客户端ID</param>
        /// <param name="name">室名称</param>
        /// <returns>true表示设置成功,false表示设置失败</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/SetLaboratoryName", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/SetLaboratoryNameResponse")]
         bool SetLaboratoryName(string clientID, PrintLaboratoryParam name);

        /// <summary>
        /// 得到LIS医嘱保持时间 
        /// </summary>
        /// <param name="clientID">客户端标识</param>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/GetDaysToKeepLisOrder", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/GetDaysToKeepLisOrderResponse")]
         int GetDaysToKeepLisOrder(string clientID);

        /// <summary>
        /// 设置LIS医嘱保持时间
        /// </summary>
        /// <param name="clientID">客户端ID</param>
        /// <param name="days">医嘱保存时间</param>
        /// <returns>true表示设置成功,false表示设置失败</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/SetDaysToKeepLisOrder", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/SetDaysToKeepLisOrderResponse")]
         bool SetDaysToKeepLisOrder(string clientID, int days);

        /// <summary>
        /// 得到样本查询范围
        /// </summary>
        /// <param name="clientID">客户端标识</param>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/GetSearchSampleRange", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/GetSearchSampleRangeResponse")]
         int GetSearchSampleRange(string clientID);

        /// <summary>
        /// 设置样本查询范围
        /// </summary>
        /// <param name="clientID">客户端ID</param>
        /// <param name="days">样本查询范围</param>
        /// <returns>设置是否成功</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/SetSearchSampleRange", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/SetSearchSampleRangeResponse")]
         bool SetSearchSampleRange(string clientID, int days);
        
        /// <summary>
        /// 设置界面快捷配置参数
        /// </summary>
        /// <param name="clientID">客户端ID</param>
        /// <param name="shortcuts">界面快捷设置表头列的设置信息数组</param>
        /// <returns>设置参数是否成功，true表示成功，false表示失败</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/SetsShortcutConfig", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/SetsShortcutConfigResponse")]
         bool SetsShortcutConfig(string clientID, ShortcutFieldItemCollection[] shortcuts);

        /// <summary>
        /// 记录界面快捷设置日志
        /// </summary>
        /// <param name="clientid">客户端id</param>
        /// <param name="logStr">需要记录的日志信息</param>
        /// <returns>是否操作成功</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/RecordShortcutSetupLog", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/RecordShortcutSetupLogResponse")]
         bool RecordShortcutSetupLog(string clientid, string logStr);

        /// <summary>
        /// 获取界面显示列
        /// </summary>
        /// <param name="clientID">客户端ID</param>
        /// <returns>显示列数组</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/GetDsiplayCols", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/GetDsiplayColsResponse")]
         SampleListCol[] GetDsiplayCols(string clientID);

        /// <summary>
        /// 查询是否支持质控设计里，月质控区分日常/浓度类型。
        /// </summary>
        /// <param name="clientID">客户端名</param>
        /// <returns>当前配置</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/GetDisplayQcMonthType", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/GetDisplayQcMonthTypeResponse")]
         bool GetDisplayQcMonthType(string clientID);

        /// <summary>
        /// 设置是否支持在质控设计里，月质控区分日常/浓度类型
        /// </summary>
        /// <param name="clientID">客户端名</param>
        /// <param name="allow">是否支持的标志</param>
        /// <returns>操作是否成功 true成功</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/UpdateDisplayQcMonthType", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/UpdateDisplayQcMonthTypeResponse")]
         bool UpdateDisplayQcMonthType(string clientID, bool allow);

        /// <summary>
        /// 样本排序
        /// </summary>
        /// <param name="clientID">客户端名称</param>
        /// <returns>是否加急样本优先显示</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/GetSampleOrderSet", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/GetSampleOrderSetResponse")]
         bool GetSampleOrderSet(string clientID);

        /// <summary>
        /// 设置样本排序
        /// </summary>
        /// <param name="clientID">客户端名称</param>
        /// <param name="isUrgencySampleFirst">是否加急样本优先显示</param>
        /// <returns>是否成功</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/UpdateSampleOrderSet", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/UpdateSampleOrderSetResponse")]
         bool UpdateSampleOrderSet(string clientID, bool isUrgencySampleFirst);

        /// <summary>
        /// 部分审核的配置信息
        /// </summary>
        /// <param name="clientID">客户端名称</param>
        /// <returns>是否支持部分审核</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/GetDisplayPartialAudit", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/GetDisplayPartialAuditResponse")]
         bool GetDisplayPartialAudit(string clientID);


        /// <summary>
        /// 部分审核的配置信息
        /// </summary>
        /// <param name="clientID">客户端名称</param>
        /// <param name="isSupport">是否支持部分审核</param>
        /// <returns>是否成功</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/UpdateDisplayPartialAudit", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/UpdateDisplayPartialAuditResponse")]
         bool UpdateDisplayPartialAudit(string clientID, bool isSupport);

        /// <summary>
        /// 设置界面显示列
        /// </summary>
        /// <param name="clientID">客户端ID</param>
        /// <param name="cols">显示列</param>
        /// <returns>设置是否成功，true表示成功，false表示失败</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/UpdateDisplayCols", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/UpdateDisplayColsResponse")]
         bool UpdateDisplayCols(string clientID, System.Collections.Generic.Dictionary<SampleListCol, string> cols);

        
        /// <summary>
        ///  查询参数的所有的单位组配置
        /// </summary>
        /// <param name="clientid">客户端id</param>
        /// <returns>参数的所有单位组</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/GetParamAllUnitSuits", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/GetParamAllUnitSuitsResponse")]
         UnitSuitInfo GetParamAllUnitSuits(string clientid);


        /// <summary>
        /// 获取当前参数的单位组对象组
        /// </summary>
        /// <param name="clientid">客户端id</param>
        /// <returns>参数单位组对象组</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/GetParamDefaultInUnitSuit", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/GetParamDefaultInUnitSuitResponse")]
         UnitSuitInfo GetParamDefaultInUnitSuit(string clientid);


        /// <summary>
        ///  设置参数单位配置
        /// </summary>
        /// <param name="clientid">客户端用户名</param>
        /// <param name="unitSuitInfo">参数与单位对应对象信息</param>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/SetCustomParamUnits", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/SetCustomParamUnitsResponse")]
         bool SetCustomParamUnits(string clientid, UnitSuitInfo unitSuitInfo); 


        /// <summary>
        ///  获取QT结果及CR等结果周期
        /// </summary>
        /// <param name="clientid">客户端id</param>
        /// <returns>结果周期信息</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/GetTATInfo", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/GetTATInfoResponse")]
         TATInfo GetTATInfo(string clientid);

        /// <summary>
        /// 设置QT结果及CR等结果周期
        /// </summary>
        /// <param name="clientid">clientid</param>
        /// <param name="info">info</param>
        /// <returns>true/false</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/SetTATInfo", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/SetTATInfoResponse")]
         bool SetTATInfo(string clientid, TATInfo info);

        /// <summary>
        /// 获得当前参数单位组集合
        /// </summary>
        /// <param name="clientid">客户端</param>
        /// <param name="analyzeModeType">分析模式</param>
        /// <returns>当前参数单位组集合</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/GetCurrentParamUnits", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/GetCurrentParamUnitsResponse")]
         System.Collections.Generic.Dictionary<string, string> GetCurrentParamUnits(string clientid, AnalyzeModeGroup analyzeModeType);

        /// <summary>
        /// 得到所有IVD仪器序列号
        /// </summary>
        /// <param name="clientid">客户端</param>
        /// <returns>所有IVD仪器序列号</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/GetAllIvdSerialNos", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/GetAllIvdSerialNosResponse")]
         System.Collections.Generic.Dictionary<string, string> GetAllIvdSerialNos(string clientid);

        /// <summary>
        /// 所有支持质控设计的仪器序列号
        /// </summary>
        /// <param name="clientid">客户端id</param>
        /// <returns>所有支持质控设计的仪器序列号</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/GetQCSupportSerialNos", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/GetQCSupportSerialNosResponse")]
         System.Collections.Generic.Dictionary<string, string> GetQCSupportSerialNos(string clientid);
        
        /// <summary>
        /// 获得所有试剂类型,0-联合,1-有核细胞
        /// </summary>
        /// <param name="clientid">客户端id</param>
        /// <param name="allSupportReagents">是否为当前系统中配置的所有试剂,即为false,则筛选出来的试剂类型与当前系统中试剂有对应关系</param>
        /// <returns>所有试剂类型</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/GetAllReagentTypes", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/GetAllReagentTypesResponse")]
         ReagentType[] GetAllReagentTypes(string clientid, System.Boolean allSupportReagents);

        /// <summary>
        /// 得到所有报告类型的试剂类型
        /// </summary>
        /// <param name="clientid">客户端id</param>
        /// <param name="isAllSupportReagents">是否为系统中支持的所有试剂,不是则为报告类型支持的试剂类型</param>
        /// <returns>所有报告类型的试剂类型</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/GetAllReagentTypesRelateToReportTypes", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/GetAllReagentTypesRelateToReportTypesResponse")]
         ReagentType[] GetAllReagentTypesRelateToReportTypes(string clientid, bool isAllSupportReagents, ReportType[] reportTypes);

        /// <summary>
        /// 获得前端参数的使用类型
        /// </summary>
        /// <param name="clientid">客户端id</param>
        /// <param name="useTypes">参数的使用类型</param>
        /// <param name="seriesTypes">参数的测试类型</param>
        /// <returns>前端参数的使用类型</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/GetDisplayParams", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/GetDisplayParamsResponse")]
         string[] GetDisplayParams(string clientid, ParamUseType[] useTypes, CellSeriesType[] seriesTypes, ItemType itemType, TestType testType, InstrumentType instrumentType);

        /// <summary>
        /// 获得前端参数的使用类型,包含CRP
        /// </summary>
        /// <param name="clientid">客户端id</param>
        /// <param name="useTypes">参数的使用类型</param>
        /// <param name="seriesTypes">参数的测试类型</param>
        /// <param name="itemType">项目类型</param>
        /// <returns>参数列表</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/GetDisplayParamsIncludeCrp", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/GetDisplayParamsIncludeCrpResponse")]
         string[] GetDisplayParamsIncludeCrp(string clientid, ParamUseType[] useTypes, CellSeriesType[] seriesTypes, ItemType  itemType);

        /// <summary>
        /// 获取自定义参数对应的自动通讯参数
        /// </summary>
        /// <param name="clientid">客户端</param>
        /// <returns>自定义参数对应的自动通讯参数的参数符号数组</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/GetRefRangeDisplayParam", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/GetRefRangeDisplayParamResponse")]
         string[] GetRefRangeDisplayParam(string clientid); 


        /// <summary>
        /// 获取单位组可调控参数
        /// </summary>
        /// <param name="clientid">客户端</param>
        /// <returns>单位组可调控参数对象数组</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/GetUnitSetDisplayParam", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/GetUnitSetDisplayParamResponse")]
         string[] GetUnitSetDisplayParam(string clientid);

        /// <summary>
        /// 得到自定义参数中需要显示的参数
        /// </summary>
        /// <param name="clientId">客户端id</param>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/GetCustomParamDisplayParams", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/GetCustomParamDisplayParamsResponse")]
         string[] GetCustomParamDisplayParams(string clientId);

        /// <summary>
        /// 获取分析规则配置选项
        /// </summary>
        /// <param name="clientid">客户端id</param>
        /// <returns>分析规则配置选项</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/GetRuleOptions", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/GetRuleOptionsResponse")]
         RuleOptions GetRuleOptions(string clientid);

        /// <summary>
        /// 保存分析规则配置选项
        /// </summary>
        /// <param name="clientid">客户端id</param>
        /// <param name="options">分析规则配置选项</param>
        /// <returns>true成功 false 失败</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/SetRuleOptions", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/SetRuleOptionsResponse")]
         bool SetRuleOptions(string clientid, RuleOptions options);

        /// <summary>
        /// 获取样本分析规范
        /// </summary>
        /// <param name="clientid">客户端id</param>
        /// <returns>样本分析规范</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/GetSampleAnalyzeSpecification", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/GetSampleAnalyzeSpecificationResponse")]
        SampleAnalyzeSpecification GetSampleAnalyzeSpecification(string clientid);

        /// <summary>
        /// 设置样本分析规范
        /// </summary>
        /// <param name="clientid">客户端id</param>
        /// <param name="specification">样本分析规范</param>
        /// <returns>true成功 false 失败</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/SetSampleAnalyzeSpecification", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/SetSampleAnalyzeSpecificationResponse")]
        bool SetSampleAnalyzeSpecification(string clientid, SampleAnalyzeSpecification specification);

        /// <summary>
        /// 获取自动生成评论规范
        /// </summary>
        /// <param name="clientid">客户端id</param>
        /// <returns>自动生成评论规范</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/GetAutoCommentSpecification", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/GetAutoCommentSpecificationResponse")]
         AutoCommentSpecification GetAutoCommentSpecification(string clientid);

        /// <summary>
        /// 设置自动生成评论规范
        /// </summary>
        /// <param name="clientid">客户端id</param>
        /// <param name="specification">自动生成评论规范</param>
        /// <returns>true成功 false 失败</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/SetAutoCommentSpecification", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/SetAutoCommentSpecificationResponse")]
        bool SetAutoCommentSpecification(string clientid, AutoCommentSpecification specification);

        /// <summary>
        /// 取得报告发布规范
        /// </summary>
        /// <param name="clientID">客户端ID</param>
        /// <returns>报告发布规范</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/GetReportSpecification", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/GetReportSpecificationResponse")]
        ReportSpecification GetReportSpecification(string clientID);

        /// <summary>
        /// 设置报告发布规范
        /// </summary>
        /// <param name="clientID">客户端ID</param>
        /// <param name="specification">报告发布规范</param>
        /// <returns>true 则成功 false 则失败</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/SetReportSpecification", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/SetReportSpecificationResponse")]
        bool SetReportSpecification(string clientID, ReportSpecification specification);

        /// <summary>
        /// 得到获取部分审核信息参数的基础参数，粒子分析用
        /// </summary>
        /// <param name="clientid">客户端标识</param>
        /// <param name="parameters">系列集合所有参数</param>
        /// <param name="paramModels">系列结合所有参数类型</param>
        /// <param name="reportOrderParams">报告参数顺序集</param>
        /// <returns>集合参数</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/GetPartialAuditGroupParam", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/GetPartialAuditGroupParamResponse")]
         SeriesGroupParam[][] GetPartialAuditGroupParam(string clientid, string[] parameters, ParamModel[] paramModels, string[] reportOrderParams);

        /// <summary>
        /// 得到分析模式
        /// </summary>
        /// <param name="clientid">客户端</param>
        /// <param name="analyzerIds">仪器的序列号</param>
        /// <returns>分析模式</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/GetAnalyzeModeGroup",
            ReplyAction = "http://dispatch.example/ServerConfigDispatchService/GetAnalyzeModeGroupResponse")]
        AnalyzeModeGroup[] GetAnalyzeModeGroup(string clientid, string[] analyzerIds);

        /// <summary>
        /// 得到仪器分组信息
        /// </summary>
        /// <param name="clientid">客户端</param>
        /// <returns>仪器分组信息</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/GetInstrumentGroup",
            ReplyAction = "http://dispatch.example/ServerConfigDispatchService/GetInstrumentGroupResponse")]
        InstrumentClassInfo[] GetInstrumentGroup(string clientid);

        /// <summary>
        /// 获取显示当前数据源系列研究所有CRP参数
        /// </summary>
        /// <param name="clientid">客户端</param>
        /// <returns>当前数据源系列研究所有CRP参数</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/GetCrpSerialResearchParams", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/GetCrpSerialResearchParamsResponse")]
        string[] GetCrpSerialResearchParams(string clientid);

        /// <summary>
        /// 显示系列研究中SAA参数
        /// </summary>
        /// <param name="clientid">客户端</param>
        /// <returns>系列研究中SAA参数</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/GetSaaSerialResearchParams", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/GetSaaSerialResearchParamsResponse")]
        string[] GetSaaSerialResearchParams(string clientid);

        /// <summary>
        /// 显示报告中crp系列参数
        /// </summary>
        /// <param name="clientid">客户端</param>
        /// <returns>crp系列参数</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/GetCrpSerialReportParams", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/GetCrpSerialReportParamsResponse")]
        string[] GetCrpSerialReportParams(string clientid);

        /// <summary>
        /// 查询是否支持检测类型
        /// 用于前台的菜单的控制
        /// </summary>
        /// <param name="clientid">客户端名称</param>
        /// <param name="testType">检测类型</param>
        /// <returns>是否显示</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/IsSupportTestType", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/IsSupportTestTypeResponse")]
        bool IsSupportTestType(string clientid, TestType testType);

        /// <summary>
        /// 获取专用界面中的HbA1c报告参数
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <returns>专用界面的HbA1c报告参数</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/GetHbA1cReportParams",
            ReplyAction = "http://dispatch.example/ServerConfigDispatchService/GetHbA1cReportParamsResponse")]
        string[] GetHbA1cReportParams(string clientid);

        /// <summary>
        /// 获取HbA1c参数配置信息
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <returns>HbA1c参数配置信息</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/GetA1cParamConfig", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/GetA1cParamConfigResponse")]
        A1cParamConfigDTO GetA1cParamConfig(string clientid);

        /// <summary>
        /// 设置HbA1c的参数配置信息
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <param name="configDto">HbA1c参数配置信息</param>
        /// <returns>true（成功），false（失败）</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/SetA1cParamConfig", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/SetA1cParamConfigResponse")]
        bool SetA1cParamConfig(string clientid, A1cParamConfigDTO configDto);

        /// <summary>
        /// 获取HbA1c参数配置信息(模块内部访问)
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <returns>HbA1c参数配置信息</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/GetDefaultA1cParamConfig", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/GetDefaultA1cParamConfigResponse")]
        A1cParamConfigDTO GetDefaultA1cParamConfig(string clientid);

        /// <summary>
        /// 计算HbA1c参数的值
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <param name="srcParamObj">源参数对象</param>
        /// <param name="targetParamObj">目标参数对象</param>
        /// <returns>计算的结果</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/CalculateA1cParameter",
            ReplyAction = "http://dispatch.example/ServerConfigDispatchService/CalculateA1cParameterResponse")]
        double CalculateA1cParameter(string clientid, ParamObject srcParamObj, ParamObject targetParamObj);


        /// <summary>
        /// 专用界面动态的HbA1c显示参数
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <returns>专用界面动态的HbA1c显示参数</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/GetA1CDisplayParameters", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/GetA1CDisplayParametersResponse")]
        string[] GetA1CDisplayParameters(string clientid);


        /// <summary>
        /// 获取自定义参数配置
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <returns>自定义参数配置类</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/GetCustomParamConfig", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/GetCustomParamConfigResponse")]
         UserCustomParamConfigDto GetCustomParamConfig(string clientid);

        /// <summary>
        /// 设置自定义参数配置 
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <param name="configDto">自定义参数配置类</param>
        /// <returns>设置是否成功</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/SetCustomParamConfig", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/SetCustomParamConfigResponse")]
        bool SetCustomParamConfig(string clientid, UserCustomParamConfigDto configDto);

        /// <summary>
        /// 记录自定义参数设置日志
        /// </summary>
        /// <param name="clientid">客户端id</param>
        /// <param name="logStr">需要记录的日志</param>
        /// <returns>操作是否成功</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/RecordCustomParamLog", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/RecordCustomParamLogResponse")]
        bool RecordCustomParamLog(string clientid, string logStr);


        /// <summary>
        /// 检查是否是有效的公式
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <param name="foumula">需要检查的公式表达式</param>
        /// <returns>是否是有效的公式，true表示是有效的公式，false表示无效公式</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/IsCustomFormulaExpressionValid", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/IsCustomFormulaExpressionValidResponse")]
        bool IsCustomFormulaExpressionValid(string clientid, string foumula);


        /// <summary>
        /// 获取巨噬细胞针对WBC最少的计数对象数
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <returns>巨噬细胞针对WBC最少的计数对象数配置信息</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/GetCellaVisionOrderSetup", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/GetCellaVisionOrderSetupResponse")]
        CellaVisionOrderSetupConfigDto GetCellaVisionOrderSetup(string clientid);


        /// <summary>
        /// 取条码打印参数
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <returns>条码打印参数</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/GetBarcodePrintParameter", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/GetBarcodePrintParameterResponse")]
        BarcodePrintParameter GetBarcodePrintParameter(string clientid);


        /// <summary>
        /// 取条码打印参数的默认值
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <returns>条码打印参数的默认值</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/GetBarcodePrintDefaultParameter", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/GetBarcodePrintDefaultParameterResponse")]
        BarcodePrintParameter GetBarcodePrintDefaultParameter(string clientid);


        /// <summary>
        /// 获取巨噬细胞超过WBC最少计数数的默认值
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <returns>巨噬细胞超过WBC最少计数数的默认值</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/GetCellaVisionDefaultWBCCount", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/GetCellaVisionDefaultWBCCountResponse")]
        int GetCellaVisionDefaultWBCCount(string clientid);


        /// <summary>
        /// 设置巨噬细胞针对WBC最少的计数对象数
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <param name="configDto">巨噬细胞针对WBC最少的计数对象数</param>
        /// <returns>true/false</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/SetCellaVisionOrderStup", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/SetCellaVisionOrderStupResponse")]
        bool SetCellaVisionOrderStup(string clientid, CellaVisionOrderSetupConfigDto configDto);


        /// <summary>
        /// 获取（月）质控超控规范
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <returns>质控超控规范</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/GetQCOufOfControlSpecification", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/GetQCOufOfControlSpecificationResponse")]
        QCOufOfControlCfg GetQCOufOfControlSpecification(string clientid);

        /// <summary>
        /// 设置（月）质控超控规范
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <param name="config">质控超控规范</param>
        /// <returns>true/false</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/SetQCOufOfControlSpecification", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/SetQCOufOfControlSpecificationResponse")]
        bool SetQCOufOfControlSpecification(string clientid, QCOufOfControlCfg config);

        /// <summary>
        /// 获取查看样本的范围时间的最大值
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <returns>查看样本的范围时间天数</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/GetMaxDaysToDisplayWorklist", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/GetMaxDaysToDisplayWorklistResponse")]
        int GetMaxDaysToDisplayWorklist(string clientid);

        /// <summary>
        /// 获取查看样本的范围时间的最小值
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <returns>查看样本的范围时间的最小值</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/GetMinDaysToDisplayWorklist", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/GetMinDaysToDisplayWorklistResponse")]
        int GetMinDaysToDisplayWorklist(string clientid);

        /// <summary>
        /// 获取查看样本的范围时间
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <returns>查看样本的范围时间</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/GetDaysToDisplayWorklist", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/GetDaysToDisplayWorklistResponse")]
        int GetDaysToDisplayWorklist(string clientid);

        /// <summary>
        /// 设置查看样本的范围时间
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <param name="days">查看样本的范围时间</param>
        /// <returns>true/false</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/SetDaysToDisplayWorklist", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/SetDaysToDisplayWorklistResponse")]
        bool SetDaysToDisplayWorklist(string clientid, int days);

        /// <summary>
        /// 获取工作列表支持的仪器类型集合
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <returns>支持的仪器类型集合</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://dispatch.example/ServerConfigDispatchService/GetWorklistSupportInstrumentType", ReplyAction = "http://dispatch.example/ServerConfigDispatchService/GetWorklistSupportInstrumentTypeResponse")]
        InstrumentType[] GetWorklistSupportInstrumentType(string clientid);
    }
}
