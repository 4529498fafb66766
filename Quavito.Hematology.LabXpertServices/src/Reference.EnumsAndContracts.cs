namespace Quavito.Hematology.LabXpertServices {
    /// <summary>
    /// 评价异常信息
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AbnormalAlert", Namespace="http://analyzer.example/")]
    public enum AbnormalAlert : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Invalid = -1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WbcScatterAbnormal = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WbcfLeukocytosis = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WbcLeukocypenia = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Neutrophilia = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Neutropenia = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Lymphocytosis = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Lymphopenia = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Monocytosis = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Eosinophilia = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Basophilia = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LeftShift = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ImmatureGran = 11,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AtypicalLym = 12,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RbcLyseResist = 13,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Erythrocytosis = 14,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Anisocytosis = 15,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Macrocytosis = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Microcytosis = 17,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Dimorphologic = 18,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Anemia = 19,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Hypochromia = 20,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        HgbInterfere = 21,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Thrombocytosis = 22,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Thrombocytopenia = 23,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PltClump = 24,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DiffChannelError = 25,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Blasts = 26,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RbcChannelError = 27,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RbcAgglutination = 28,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IronDeficiency = 29,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PltChannelError = 30,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BasoChannelError = 31,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RetChannelError = 32,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RetScatterAbnormal = 33,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Reticulocytosis = 34,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RbcHighMCHC = 35,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RbcLowMCHC = 36,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NrbcChannelError = 37,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NrbcScatterAbnormal = 38,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NrbcPresent = 39,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LymphoBlasts = 40,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AbnNrbc = 41,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LipidParticles = 42,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InfectedRbc = 43,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RbcError = 44,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Clog = 45,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        HgbError = 46,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RbcCHError = 47,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RetError = 48,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        HgbCHError = 49,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Fragments = 50,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RbcHist = 51,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PltError = 52,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PltoError = 53,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PltoCHError = 54,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PltHist = 55,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PltScatter = 56,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PltMicro = 57,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PltLarge = 58,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PltGiant = 59,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SystError = 60,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        StatusAbn = 61,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Pancytopenia = 62,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BandNeuSuspected = 63,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AspirationLack = 64,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AspirationError = 65,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CrpAspirationLack = 66,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CrpCHError = 67,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CrpHctInput = 68,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CrpNeedCali = 69,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WnbAnalysisAbn = 70,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WnbScatterAbnormal = 71,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WbcFragments = 72,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AspirationAbnormal = 73,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        A1cChroHighArea = 74,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        A1cChroLowArea = 75,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        A1cSa1cPeak = 76,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        A1cHba0Peak = 77,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        A1cPeakNum = 78,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        A1cChroAbn = 79,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        A1cSa1cEarly = 80,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        A1cSa1cLate = 81,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        A1cHba0Early = 82,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        A1cHba0Late = 83,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        A1cAnalysisAbn = 84,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        A1cSignalAbn = 85,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        A1cHbeSuspected = 86,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        A1cHbdSuspected = 87,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        A1cHbsDetected = 88,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        A1cHbcDetected = 89,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        A1cHbVarSuspected = 90,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SAAProzoneAbn = 91,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SaaCHError = 92,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ScanWbcLow = 93,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ScanArtifactHigh = 94,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EsrAnilysisAbn = 95,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PlthHistAbn = 96,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SaaNeedCali = 97,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NeedleBlock = 98,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AlertCount = 99,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AbnormalAlertType", Namespace="http://hemalab.example/")]
    [System.FlagsAttribute()]
    public enum AbnormalAlertType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Error = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Morphology = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Couting = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Diff = 8,
    }
    
    /// <summary>
    /// 年龄类型
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AgeType", Namespace="http://hemalab.example/")]
    public enum AgeType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Year = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Month = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Week = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Day = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Hour = 5,
    }
    
    /// <summary>
    /// 模式
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AnalyzeModeGroup", Namespace="http://hemalab.example/")]
    public enum AnalyzeModeGroup : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BloodRoutine = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Crp = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Smear = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        A1c = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Scanning = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Saa = 6,
    }
    
    /// <summary>
    /// 仪器管理服务接口
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://labcenter.example/", ConfigurationName="Quavito.Hematology.LabXpertServices.AnalyzerAppManagerDispatchService")]
    public interface AnalyzerAppManagerDispatchService {
        
        /// <summary>
        /// 查询 CellaVision有关的通讯设置
        /// </summary>
        /// <param name="clientid">调用客户端唯一标识</param>
        /// <returns>获取的CellaVision通讯设置</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://labcenter.example/AnalyzerAppManagerDispatchService/GetCellaVisionCommuni" +
            "cationConfig", ReplyAction="http://labcenter.example/AnalyzerAppManagerDispatchService/GetCellaVisionCommuni" +
            "cationConfigResponse")]
        Quavito.Hematology.LabXpertServices.CellaVisionCommunicationSpecification GetCellaVisionCommunicationConfig(string clientid);
        
        /// <summary>
        /// 修改 CellaVision有关的通讯设置
        /// </summary>
        /// <param name="clientid">调用客户端唯一标识</param>
        /// <param name="spec">需要修改的通讯设置</param>
        /// <returns>true 调用成功 false调用失败</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://labcenter.example/AnalyzerAppManagerDispatchService/SetCellaVisionCommunic" +
            "ationConfig", ReplyAction="http://labcenter.example/AnalyzerAppManagerDispatchService/SetCellaVisionCommunic" +
            "ationConfigResponse")]
        bool SetCellaVisionCommunicationConfig(string clientid, Quavito.Hematology.LabXpertServices.CellaVisionCommunicationSpecification spec);
        
        /// <summary>
        /// 获取 默认的仪器协议
        /// </summary>
        /// <param name="clientid">调用客户端唯一标识</param>
        /// <returns>获取的协议字符串</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://labcenter.example/AnalyzerAppManagerDispatchService/GetsDefaultAnalyzerPro" +
            "tocol", ReplyAction="http://labcenter.example/AnalyzerAppManagerDispatchService/GetsDefaultAnalyzerPro" +
            "tocolResponse")]
        string GetsDefaultAnalyzerProtocol(string clientid);
        
        /// <summary>
        /// 查询 联动的仪器或者阅片器
        /// </summary>
        /// <param name="clientid">调用客户端唯一标识</param>
        /// <returns>获取的仪器或者阅片器的集合信息</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://labcenter.example/AnalyzerAppManagerDispatchService/GetAnalyzers", ReplyAction="http://labcenter.example/AnalyzerAppManagerDispatchService/GetAnalyzersResponse" +
            "")]
        Quavito.Hematology.CommonTypes.AnalyzerInfo[] GetAnalyzers(string clientid);
        
        /// <summary>
        /// 修改 联动的仪器或者阅片器设置信息
        /// </summary>
        /// <param name="clientid">调用客户端唯一标识</param>
        /// <param name="list">需要修改的仪器或者阅片器的集合</param>
        /// <param name="isActivelyChanged">是否主动修改</param>
        /// <returns>true 调用成功 false调用失败</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://labcenter.example/AnalyzerAppManagerDispatchService/SetAnalyzers", ReplyAction="http://labcenter.example/AnalyzerAppManagerDispatchService/SetAnalyzersResponse" +
            "")]
        bool SetAnalyzers(string clientid, Quavito.Hematology.CommonTypes.AnalyzerInfo[] list, bool isActivelyChanged);
        
        /// <summary>
        /// 获取 已经被占用的TCP端口
        /// </summary>
        /// <param name="clientid">调用客户端唯一标识</param>
        /// <returns>获取的占用TCP端口集合</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://labcenter.example/AnalyzerAppManagerDispatchService/GetServerOccupiedTCPPor" +
            "t", ReplyAction="http://labcenter.example/AnalyzerAppManagerDispatchService/GetServerOccupiedTCPPor" +
            "tResponse")]
        int[] GetServerOccupiedTCPPort(string clientid);
        
        /// <summary>
        /// 获取 CellaVision通讯端口默认值
        /// </summary>
        /// <param name="clientid">调用客户端唯一标识</param>
        /// <returns>默认端口</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://labcenter.example/AnalyzerAppManagerDispatchService/GetCellaVisionCommuca" +
            "tionDefaultPort", ReplyAction="http://labcenter.example/AnalyzerAppManagerDispatchService/GetCellaVisionCommuca" +
            "tionDefaultPortResponse")]
        int GetCellaVisionCommucationDefaultPort(string clientid);
        
        /// <summary>
        ///查询  已连接的仪器和阅片器
        /// </summary>
        /// <param name="clientid">调用客户端唯一标识</param>
        /// <returns>获取的仪器和和阅片器集合信息</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://labcenter.example/AnalyzerAppManagerDispatchService/SearchAnalyzers", ReplyAction="http://labcenter.example/AnalyzerAppManagerDispatchService/SearchAnalyzersRespons" +
            "e")]
        Quavito.Hematology.CommonTypes.AnalyzerInfo[] SearchAnalyzers(string clientid);
        
        /// <summary>
        /// 查找
        /// </summary>
        /// <param name="clientid">调用客户端唯一标识</param>
        /// <param name="analyzerID">仪器ID</param>
        /// <returns>测试架排序</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://labcenter.example/AnalyzerAppManagerDispatchService/GetRackOrders", ReplyAction="http://labcenter.example/AnalyzerAppManagerDispatchService/GetRackOrdersResponse" +
            "")]
        Quavito.Hematology.CommonTypes.RackOrder[] GetRackOrders(string clientid, string analyzerID);
        
        /// <param name="clientid">调用客户端唯一标识</param>
        /// <returns>操作是否成功</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://labcenter.example/AnalyzerAppManagerDispatchService/UpdateRackOrders", ReplyAction="http://labcenter.example/AnalyzerAppManagerDispatchService/UpdateRackOrdersRespo" +
            "nse")]
        bool UpdateRackOrders(string clientid, string flowLineID, Quavito.Hematology.CommonTypes.RackOrder[] list);
        
        /// <param name="clientid">调用客户端唯一标识</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://labcenter.example/AnalyzerAppManagerDispatchService/GetTubeOrders", ReplyAction="http://labcenter.example/AnalyzerAppManagerDispatchService/GetTubeOrdersRespons" +
            "e")]
        Quavito.Hematology.CommonTypes.TubeOrderData[] GetTubeOrders(string clientid, string analyzerID);
        
        /// <param name="clientid">调用客户端唯一标识</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://labcenter.example/AnalyzerAppManagerDispatchService/AddTubeOrder", ReplyAction="http://labcenter.example/AnalyzerAppManagerDispatchService/AddTubeOrderRespon" +
            "se")]
        Quavito.Hematology.CommonTypes.TubeOrderData AddTubeOrder(string clientid, string analyzerID, Quavito.Hematology.CommonTypes.TubeOrderData order);
        
        /// <param name="clientid">调用客户端唯一标识</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://labcenter.example/AnalyzerAppManagerDispatchService/AddTubeOrders", ReplyAction="http://labcenter.example/AnalyzerAppManagerDispatchService/AddTubeOrdersResp" +
            "onse")]
        bool AddTubeOrders(string clientid, string analyzerID, Quavito.Hematology.CommonTypes.TubeOrderData[] orders);
        
        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="clientid">调用客户端唯一标识</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://labcenter.example/AnalyzerAppManagerDispatchService/UpdateTubeOrder", ReplyAction="http://labcenter.example/AnalyzerAppManagerDispatchService/UpdateTubeOrderRes" +
            "ponse")]
        Quavito.Hematology.CommonTypes.TubeOrderData UpdateTubeOrder(string clientid, string analyzerID, Quavito.Hematology.CommonTypes.TubeOrderData order);
        
        /// <summary>
        /// 重做
        /// </summary>
        /// <param name="clientid">调用客户端唯一标识</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://labcenter.example/AnalyzerAppManagerDispatchService/RedoTubeOrder", ReplyAction="http://labcenter.example/AnalyzerAppManagerDispatchService/RedoTubeOrderRespo" +
            "nse")]
        Quavito.Hematology.CommonTypes.TubeOrderData RedoTubeOrder(string clientid, string analyzerID, Quavito.Hematology.CommonTypes.TubeOrderData order);
        
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="clientid">调用客户端唯一标识</param>
        /// <param name="ids">删除的订单ID列表</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://labcenter.example/AnalyzerAppManagerDispatchService/DeleteTubeOrder", ReplyAction="http://labcenter.example/AnalyzerAppManagerDispatchService/DeleteTubeOrderRes" +
            "ponse")]
        bool DeleteTubeOrder(string clientid, string analyzerID, string[] ids);
        
        /// <summary>
        /// 自动创建样本号
        /// </summary>
        /// <param name="clientid">调用客户端唯一标识</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://labcenter.example/AnalyzerAppManagerDispatchService/AutoCreateTubeOrdersS" +
            "mpleIDs", ReplyAction="http://labcenter.example/AnalyzerAppManagerDispatchService/AutoCreateTubeOrdersS" +
            "mpleIDsResponse")]
        string[] AutoCreateTubeOrdersSmpleIDs(string clientid, string startSampleId, int sampleCount);
        
        /// <summary>
        /// 自动创建样本位置
        /// </summary>
        /// <param name="clientid">调用客户端唯一标识</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://labcenter.example/AnalyzerAppManagerDispatchService/AutoCreateTubeOrdersT" +
            "ubePos", ReplyAction="http://labcenter.example/AnalyzerAppManagerDispatchService/AutoCreateTubeOrdersT" +
            "ubePosResponse")]
        Quavito.Hematology.CommonTypes.TubePosition[] AutoCreateTubeOrdersTubePos(string clientid, System.Nullable<int> rackNo, System.Nullable<int> tubeNo, int sampleCount);
        
        /// <summary>
        /// 获得类型
        /// </summary>
        /// <param name="clientid">调用客户端唯一标识</param>
        /// <returns>支持的RB模式数组</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://labcenter.example/AnalyzerAppManagerDispatchService/GetSupportRBModes", ReplyAction="http://labcenter.example/AnalyzerAppManagerDispatchService/GetSupportRBModesR" +
            "esponse")]
        string[] GetSupportRBModes(string clientid, string analyzerID);
        
        /// <summary>
        /// 获得 模式
        /// </summary>
        /// <param name="clientid">调用客户端唯一标识</param>
        /// <returns>支持的模式数组</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://labcenter.example/AnalyzerAppManagerDispatchService/GetSupportModes", ReplyAction="http://labcenter.example/AnalyzerAppManagerDispatchService/GetSupportModesRespon" +
            "se")]
        string[] GetSupportModes(string clientid, Quavito.Hematology.CommonTypes.InstrumentType instrumentType);
        
        /// <summary>
        /// 获得 模式
        /// </summary>
        /// <param name="clientid">调用客户端唯一标识</param>
        /// <param name="analyzerIds">联动仪器集合</param>
        /// <returns>支持的模式数组</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://labcenter.example/AnalyzerAppManagerDispatchService/GetCustomSampleTabAnaly" +
            "zeModeCollection", ReplyAction="http://labcenter.example/AnalyzerAppManagerDispatchService/GetCustomSampleTabAnaly" +
            "zeModeCollectionResponse")]
        string[] GetCustomSampleTabAnalyzeModeCollection(string clientid, string[] analyzerIds);
        
        /// <summary>
        /// 开启仪器状态主动交互(建立监视器仪器的状态变化服务)
        /// </summary>
        /// <param name="clientid">调用客户端唯一标识</param>
        /// <param name="version">事件发送方的版本号（首次调用传null）</param>
        /// <returns>调用是否成功</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://labcenter.example/AnalyzerAppManagerDispatchService/PollAnalyzerSummary", ReplyAction="http://labcenter.example/AnalyzerAppManagerDispatchService/PollAnalyzerSummaryRespo" +
            "nse")]
        bool PollAnalyzerSummary(string clientid, string version);
        
        /// <summary>
        /// 获取联动组合（仪器模式集合对应）
        /// </summary>
        /// <param name="clientid">调用客户端唯一标识</param>
        /// <returns>联动组合（仪器模式集合对应）</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://labcenter.example/AnalyzerAppManagerDispatchService/GetAnalyzerSummaryMode" +
            "l", ReplyAction="http://labcenter.example/AnalyzerAppManagerDispatchService/GetAnalyzerSummaryMode" +
            "lResponse")]
        Quavito.Hematology.Applications.AnalyzerSummaryModel GetAnalyzerSummaryModel(string clientid);
        
        /// <summary>
        /// 查询未知的IVD项目
        /// </summary>
        /// <param name="clientid">调用客户端唯一标识</param>
        /// <returns>项目名集合</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://labcenter.example/AnalyzerAppManagerDispatchService/PollUnknownIvds", ReplyAction="http://labcenter.example/AnalyzerAppManagerDispatchService/PollUnknownIvdsRespo" +
            "nse")]
        string[] PollUnknownIvds(string clientid);
        
        /// <summary>
        /// 探测支持的仪器
        /// </summary>
        /// <param name="clientid">调用客户端唯一标识</param>
        /// <returns>探测的操作是否成功</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://labcenter.example/AnalyzerAppManagerDispatchService/DetectAndAuthorize", ReplyAction="http://labcenter.example/AnalyzerAppManagerDispatchService/DetectAndAuthorize" +
            "Response")]
        bool DetectAndAuthorize(string clientid);
        
        /// <summary>
        /// 探测仪器类型集合
        /// </summary>
        /// <param name="clientid">调用客户端唯一标识</param>
        /// <param name="alias">探测的仪器别名</param>
        /// <returns>探测的序列号对应的支持的仪器类型集合</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://labcenter.example/AnalyzerAppManagerDispatchService/GetInstrumentTypesBy" +
            "SerialAlias", ReplyAction="http://labcenter.example/AnalyzerAppManagerDispatchService/GetInstrumentTypesBy" +
            "SerialAliasResponse")]
        Quavito.Hematology.CommonTypes.InstrumentType[] GetInstrumentTypesBySerialAlias(string clientid, Quavito.Hematology.LabXpertServices.InstrumentSerialAlias alias);
        
        /// <summary>
        /// 是否为多仪器质控通道
        /// </summary>
        /// <param name="clientid">调用客户端唯一标识</param>
        /// <param name="instrumentType">仪器类型</param>
        /// <returns>true 是   false 否</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://labcenter.example/AnalyzerAppManagerDispatchService/IsMulInstrumentQCCha" +
            "nnel", ReplyAction="http://labcenter.example/AnalyzerAppManagerDispatchService/IsMulInstrumentQCCha" +
            "nnelResponse")]
        bool IsMulInstrumentQCChannel(string clientid, Quavito.Hematology.CommonTypes.InstrumentType instrumentType);
        
        /// <summary>
        /// 获取数据通道默认端口
        /// </summary>
        /// <param name="clientid">调用客户端唯一标识</param>
        /// <returns>数据通道默认端口</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://labcenter.example/AnalyzerAppManagerDispatchService/GetDataChannelDefautP" +
            "ort", ReplyAction="http://labcenter.example/AnalyzerAppManagerDispatchService/GetDataChannelDefautP" +
            "ortResponse")]
        int GetDataChannelDefautPort(string clientid);
        
        /// <summary>
        /// 是否支持建议样本号
        /// </summary>
        /// <param name="clientid">调用客户端唯一标识</param>
        /// <param name="analyzerID">仪器编号</param>
        /// <returns>true 是   false 否</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://labcenter.example/AnalyzerAppManagerDispatchService/IsSupportSuggestedSam" +
            "pleNo", ReplyAction="http://labcenter.example/AnalyzerAppManagerDispatchService/IsSupportSuggestedSam" +
            "pleNoResponse")]
        bool IsSupportSuggestedSampleNo(string clientid, string analyzerID);
        
        /// <summary>
        /// 获得流水线名称
        /// </summary>
        /// <param name="clientid">调用客户端唯一标识</param>
        /// <param name="analyzerID">仪器ID</param>
        /// <returns>流水线名称</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://labcenter.example/AnalyzerAppManagerDispatchService/GetFlowLineNameByAna" +
            "lyzerID", ReplyAction="http://labcenter.example/AnalyzerAppManagerDispatchService/GetFlowLineNameByAna" +
            "lyzerIDResponse")]
        string GetFlowLineNameByAnalyzerID(string clientid, string analyzerID);
        
        /// <summary>
        /// 查询有关的动物种类集合
        /// </summary>
        /// <param name="clientid">调用客户端唯一标识</param>
        /// <param name="instrumentType">仪器类型</param>
        /// <returns>动物种类集合</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://labcenter.example/AnalyzerAppManagerDispatchService/GetAnimalSpeciesByIn" +
            "strumentType", ReplyAction="http://labcenter.example/AnalyzerAppManagerDispatchService/GetAnimalSpeciesByIn" +
            "strumentTypeResponse")]
        System.Collections.Generic.Dictionary<string, int> GetAnimalSpeciesByInstrumentType(string clientid, Quavito.Hematology.CommonTypes.InstrumentType instrumentType);
        
        /// <summary>
        /// 获取版本不一致以后的消息
        /// </summary>
        /// <param name="clientid">调用客户端唯一标识</param>
        /// <returns>版本不一致的消息</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://labcenter.example/AnalyzerAppManagerDispatchService/GetVersionDismatchInfo" +
            "", ReplyAction="http://labcenter.example/AnalyzerAppManagerDispatchService/GetVersionDismatchInfo" +
            "Response")]
        Quavito.Hematology.CoreDomains.ProtocolVersionDismatchRecord GetVersionDismatchInfo(string clientid);
    }
    
    /// <summary>
    /// 通道类型
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AnalyzerChannelType", Namespace="http://hemalab.example/")]
    public enum AnalyzerChannelType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CommportChannel = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LisChannel = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        HemaChannel = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CellaVisionChannel = 3,
    }
    
    /// <summary>
    /// 软件License状态
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AppStatus", Namespace="http://analyzer-station.example/")]
    public enum AppStatus : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LicenceInvalid = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LicenceValid = 1,
    }
    
    /// <summary>
    /// 应用程序管理服务接口
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://labcenter.example/", ConfigurationName="Quavito.Hematology.LabXpertServices.ApplicationDispatchService")]
    public interface ApplicationDispatchService {
        
        /// <summary>
        /// 获取软件的 License状态
        /// </summary>
        /// <returns>状态值</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://labcenter.example/ApplicationDispatchService/GetAppStatus", ReplyAction="http://labcenter.example/ApplicationDispatchService/GetAppStatusResponse")]
        Quavito.Hematology.LabXpertServices.AppStatus GetAppStatus();
        
        /// <summary>
        /// 获取自动修复的损坏数据库
        /// </summary>
        /// <returns>修复的数据库集合</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://labcenter.example/ApplicationDispatchService/GetAutoFixDamagedDataBas" +
            "es", ReplyAction="http://labcenter.example/ApplicationDispatchService/GetAutoFixDamagedDataBas" +
            "esResponse")]
        string[] GetAutoFixDamagedDataBases();
        
        /// <summary>
        /// 获取RAID1 状态信息
        /// </summary>
        /// <returns>RAID1 状态</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://labcenter.example/ApplicationDispatchService/GetRAID1Status", ReplyAction="http://labcenter.example/ApplicationDispatchService/GetRAID1StatusResponse")]
        Quavito.Hematology.Applications.RAID1Status GetRAID1Status();
    }
    
    /// <summary>
    /// 权限code
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AuthCode", Namespace="http://hemalab.example/")]
    public enum AuthCode : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ManualAudit = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unaudit = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SetsServerDirectTransmitState = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SetsVisitRange = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SetsAutoAuditor = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EditRule = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SetAutoComm = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AutoAuditSetup = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LibVersion = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        QcMonthDisplayTypeSetup = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        QcEQCSetup = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SyncQcSet = 11,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PerformanceVerify = 12,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ImportSample = 13,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SetSampleAnlayzeConfig = 14,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RuleDetailShow = 15,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AllowReOrder = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SetLisOrderKeepDays = 17,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EditShortcutCfg = 18,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AllowTinyWholeBloodReexam = 19,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ReportSpecification = 20,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OtherSet = 21,
        
        /// <summary>
        /// 设置初次命中范围
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SetFirstTimeHitRange = 22,
        
        /// <summary>
        /// 所有的细胞形态
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AllSmear = 23,
        
        /// <summary>
        /// 允许使用原始分析模式作为复检
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AllowOriginAnalyseModeReexam = 24,
        
        /// <summary>
        /// 自动生成结论模板权限。
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AutoCommentSetup = 25,
    }
    
    /// <summary>
    /// 自动发送时机
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AutoCommOccasion", Namespace="http://hemalab.example/")]
    public enum AutoCommOccasion : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CommAfterSampleComplete = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CommAfterReportComplete = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CommAtferTestComplete = 2,
    }
    
    /// <summary>
    /// 自动发送类型
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AutoCommType", Namespace="http://hemalab.example/")]
    public enum AutoCommType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AutoCommClosed = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AutoCommWithoutAudit = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AutoCommAfterAudit = 2,
    }
    
    /// <summary>
    /// 自动打印类型
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AutoPrintType", Namespace="http://hemalab.example/")]
    public enum AutoPrintType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SampleArrived = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SampleAudited = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SampleWaitingMicro = 3,
    }
    
    /// <summary>
    /// 血样模式
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BloodMode", Namespace="http://hemalab.example/")]
    public enum BloodMode : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WholeBlood = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Prediluent = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BodyFluid = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TinyWholeBlood = 4,
    }
    
    /// <summary>
    /// 细胞系列类型
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CellSeriesType", Namespace="http://hemalab.example/")]
    public enum CellSeriesType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WBC = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RBC = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PLT = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RET = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NRBC = 5,
    }
    
    /// <summary>
    /// 变化类型
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ChangeType", Namespace="http://hemalab.example/")]
    public enum ChangeType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Increase = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Decrease = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IncreaseOrDecrease = 2,
    }
}
