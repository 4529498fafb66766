using Quavito.Hematology.LabXpertServices;
using System;

namespace LabXpertDmuClient
{
    /// <summary>
    /// 失效panel的查看方式
    /// </summary>
    public enum InvalidPanelViewType
    {
        /// <summary>
        /// 显示所有失效panel
        /// </summary>
        All,
        /// <summary>
        /// 显示被修改的失效panel
        /// </summary>
        Modify,
        /// <summary>
        /// 显示失效历史
        /// </summary>
        History
    }

    /// <summary>
    /// 菜单Item点击的类型,对于ER的报警提示考虑的枚举
    /// </summary>
    public enum ItemClickType
    {
        /// <summary>
        /// 默认点击
        /// </summary>
        DefaultClick,

        /// <summary>
        /// LIS接连异常提示
        /// </summary>
        ExtendClick
    }

    /// <summary>
    /// 仪器响应按钮的状态值
    /// </summary>
    public enum LampState
    {
        /// <summary>
        /// 熄灭
        /// </summary>
        Off = 0,
        /// <summary>
        /// 异常
        /// </summary>
        Error = 1,
        /// <summary>
        /// 开启
        /// </summary>
        On = 2,
        /// <summary>
        /// 拒绝
        /// </summary>
        Busy = 3,
        /// <summary>
        /// 主仪器开启，菜单灭
        /// </summary>
        PartOn = 4
    }

    /// <summary>
    /// 参数类型
    /// </summary>
    public enum ParamType
    {
        /// <summary>
        /// 测试参数
        /// </summary>
        TestParam,
        /// <summary>
        /// 客户参数
        /// </summary>
        CustomParam,
        /// <summary>
        /// 显微参数
        /// </summary>
        MicroCheckParam
    }

    /// <summary>
    /// 日志列表列
    /// </summary>
    public enum LogColumn
    {
        /// <summary>
        /// 日志ID
        /// </summary>
        ID,
        /// <summary>
        /// 日志记录时间
        /// </summary>
        RecordTime,
        /// <summary>
        /// 日志概要
        /// </summary>
        Summary,
        /// <summary>
        /// 日志详细
        /// </summary>
        Detail,
        /// <summary>
        /// 日志操作者
        /// </summary>
        Operator
    }

    /// <summary>
    /// 日志列表中显示的日志类型
    /// </summary>
    public enum LogType
    {
        /// <summary>
        /// 空
        /// </summary>
        None,
        /// <summary>
        /// 参数修改
        /// </summary>
        ParamModify,
        /// <summary>
        /// 其他
        /// </summary>
        Other
    }

    /// <summary>
    /// 参数列表数据类型
    /// </summary>
    public enum ParamDgvColumnType
    {
        /// <summary>
        /// 参数名
        /// </summary>
        ParamName,
        /// <summary>
        /// 参考值
        /// </summary>
        ReferenceValue,
        /// <summary>
        /// 警戒值
        /// </summary>
        LimitOff,
        /// <summary>
        /// 平均值
        /// </summary>
        Mean,
        /// <summary>
        /// 标准差
        /// </summary>
        SD
    }

    /// <summary>
    /// 声音播放标志
    /// </summary>
    [Flags]
    public enum PlaySoundFlags
    {
        /// <summary>
        /// 同步播放
        /// </summary>
        SND_SYNC = 0x0000,
        /// <summary>
        /// 异步播放
        /// </summary>
        SND_ASYNC = 0x0001,
        /// <summary>
        /// 找不到声音时不播放默认声音
        /// </summary>
        SND_NODEFAULT = 0x0002,
        /// <summary>
        /// 循环播放
        /// </summary>
        SND_LOOP = 0x0008,
        /// <summary>
        /// 不打断当前播放的声音
        /// </summary>
        SND_NOSTOP = 0x0010,
        /// <summary>
        /// 设备忙时不等待
        /// </summary>
        SND_NOWAIT = 0x2000,
        /// <summary>
        /// 按文件名播放
        /// </summary>
        SND_FILENAME = 0x20000,
        /// <summary>
        /// 按资源播放
        /// </summary>
        SND_RESOURCE = 0x40004
    }

    /// <summary>
    /// 请求动作类型
    /// </summary>
    [Flags]
    public enum SelectOption
    {
        /// <summary>
        /// 无
        /// </summary>
        None = 0,
        /// <summary>
        /// 当前
        /// </summary>
        Current = 1,

        /// <summary>
        /// 所有
        /// </summary>
        Total = 2,

        /// <summary>
        /// 选择
        /// </summary>
        Choose = 4,

        /// <summary>
        /// 当前所有
        /// </summary>
        CurrentTotal = Current | Total,

        /// <summary>
        /// 所有选择
        /// </summary>
        TotalChoose = Total | Choose,

        /// <summary>
        /// 当前所有选择
        /// </summary>
        All = Current | Total | Choose
    }

    /// <summary>
    /// 请求结果的类型
    /// </summary>
    public enum SelectResult
    {
        /// <summary>
        /// 无
        /// </summary>
        None = 0,
        /// <summary>
        /// 当前
        /// </summary>
        Current = 1,

        /// <summary>
        /// 所有
        /// </summary>
        Total = 2,

        /// <summary>
        /// 选择
        /// </summary>
        Choose = 3
    }

    /// <summary>
    /// 弹框通知子界面的选择类型
    /// </summary>
    public enum SelectType
    {
        /// <summary>
        /// 请求类无枚举
        /// </summary>
        None,
        /// <summary>
        /// 删除
        /// </summary>
        Delete,
        /// <summary>
        /// 打印
        /// </summary>
        Print,
        /// <summary>
        /// 打印预览
        /// </summary>
        Preview,

        /// <summary>
        /// 通讯重传
        /// </summary>
        Communicate,
        /// <summary>
        /// 导出
        /// </summary>
        Export
    }

    /// <summary>
    /// 打印内容类型
    /// </summary>
    public enum PrintContentType
    {
        /// <summary>
        /// 报告
        /// </summary>
        [SupportPrint(true, false, true, true)]
        Report,

        /// <summary>
        /// 自定义参数
        /// </summary>
        [SupportPrint(false, true, false, false)]
        CustomParam,

        /// <summary>
        /// 报告与自定义参数
        /// </summary>
        [SupportPrint(true, true, true, true)]
        All
    }

    /// <summary>
    /// Tag项类型
    /// </summary>
    public enum TagItemType
    {
        /// <summary>
        /// 患者信息
        /// </summary>
        PatientInfo,

        /// <summary>
        /// 报告
        /// </summary>
        Report,

        /// <summary>
        /// 研究
        /// </summary>
        Research,

        /// <summary>
        /// 重复结果
        /// </summary>
        Repeat,

        /// <summary>
        /// 历史趋势
        /// </summary>
        HistoryTrend,

        /// <summary>
        /// 显微镜
        /// </summary>
        MicroCheck,

        /// <summary>
        /// 质量标识
        /// </summary>
        QFlag,

        /// <summary>
        /// 报告列表
        /// </summary>
        ListViewReport,

        /// <summary>
        /// 研究列表
        /// </summary>
        ListViewResearch,

        /// <summary>
        /// 重复列表
        /// </summary>
        ListViewRepeat,

        /// <summary>
        /// 规则记录列表
        /// </summary>
        RuleRecord,

        /// <summary>
        /// 图形
        /// </summary>
        Graph,

        /// <summary>
        /// 显微镜
        /// </summary>
        ListViewMicroCheck,

        /// <summary>
        /// A1cReport
        /// </summary>
        A1cReport,

        /// <summary>
        /// A1cReport
        /// </summary>
        ListViewA1cReport,

        /// <summary>
        /// 血涂片页签
        /// </summary>
        HemaScanningResult,

        /// <summary>
        /// CellaVision页签
        /// </summary>
        CellaVisionScanningResult
    }

    /// <summary>
    /// 标准FloorGate层的管睡觉状态
    /// </summary>
    public enum TubeState
    {
        /// <summary>
        /// 官不可用
        /// </summary>
        Invalid,

        /// <summary>
        /// 管可使用
        /// </summary>
        Available,

        /// <summary>
        /// 吸管飘起来
        /// </summary>
        Float,

        /// <summary>
        /// 吸管下两个点 预处理点亮
        /// </summary>
        Focus,

        /// <summary>
        /// 吸骨穿个点  预处理的两个点灭了
        /// </summary>
        Press
    }

    /// <summary>
    /// 标准FloorGate层RackCacheBlock值的范围
    /// </summary>
    internal enum RackRangeNumberType
    {
        /// <summary>
        /// Which bound of a rack cache block range a number belongs to. None (0) is the default,
        /// meaning neither bound.
        /// </summary>
        None,
        Lower,
        Upper
    }

    /// <summary>
    /// Vm中事件改变的类别
    /// </summary>
    public enum SampleCollectionUpdateType
    {
        /// <summary>
        /// Vm值自由变改
        /// </summary>
        Default,

        /// <summary>
        /// Vm值改变导致界面的样本Page有丢失具体举例：编辑样本鉴定信息需要调到编辑界面一段时间之后通讯样本数改变了会导致该事件
        /// VM发生改变如果当前页码中包含的样本都在VM中弄丢了需要强制刷新
        /// </summary>
        PageMissed,
    }

    /// <summary>
    /// 单独样本
    /// </summary>
    public enum SampleTabCfgState
    {
        /// <summary>
        /// 变更过之后自动一次样本详情自定义
        /// </summary>
        HasAutoCustomized,
        /// <summary>
        /// 未被自动处理
        /// </summary>
        NotAutoCustomized
    }

    /// <summary>
    /// 样本详情单独样本详情保存在本地的数据类型
    /// </summary>
    public enum SampleTabConfigInitalResult
    {
        /// <summary>
        /// 不做任何操作
        /// </summary>
        None,
        /// <summary>
        /// 操作成功
        /// </summary>
        Ok,
        /// <summary>
        /// 操作失败
        /// </summary>
        False,
        /// <summary>
        /// 不需要初始化
        /// </summary>
        NoNeedInital
    }

    /// <summary>
    /// 样本详情类型
    /// </summary>
    public enum SampleViewType
    {
        /// <summary>
        /// 详细样本详情View
        /// </summary>
        DetailedView,
        /// <summary>
        /// 列表视图
        /// </summary>
        ListView
    }

    /// <summary>
    /// 扫描鞥红光Frame的类型
    /// </summary>
    public enum ScanFrameType
    {
        /// <summary>
        /// Wbc and RbcPlt are separate frame types. SelectedWbc is listed as a third type of its
        /// own.
        /// </summary>
        Wbc,
        RbcPlt,
        SelectedWbc
    }

    /// <summary>
    /// 样本列表当中血小板提示框Scatter图列定时器的定时状态
    /// </summary>
    public enum SampleListPlateTabShowState
    {
        /// <summary>
        /// Each state carries its text form, "True", "False" or "Auto". Anything that maps text
        /// back to a state depends on these exact spellings.
        /// </summary>
        [SampleListPlateTabShowStateAttribute(Text = "True")]
        Show, //shown
        [SampleListPlateTabShowStateAttribute(Text = "False")]
        NoShow, //not shown
        [SampleListPlateTabShowStateAttribute(Text = "Auto")]
        Auto, //no hide,auto change
    };

    /// <summary>
    /// 样本结果显示的图片的类型
    /// </summary>
    [Flags]
    public enum SampleResPicType
    {
        /// <summary>
        /// Each picture type is its own bit, so several can be combined with |. None is 0, so
        /// HasFlag(None) is true for every value; test for no pictures with == None.
        /// </summary>
        None = 0x0000,
        /// <summary>
        /// Rbc直方图
        /// </summary>
        HistRbc = 0x0001,
        /// <summary>
        /// PltHist直方图
        /// </summary>
        HistPlt = 0x0002,

        /// <summary>
        /// 细胞分类散点图
        /// </summary>
        ScatterDiff = 0x0004,
        /// <summary>
        /// 嗜碱性散点图
        /// </summary>
        ScatterBaso = 0x0008,
        /// <summary>
        /// 网织红散点图
        /// </summary>
        ScatterRet = 0x0010,
        /// <summary>
        /// 有核红细胞散点图
        /// </summary>
        ScatterNrbc = 0x0020,
        /// <summary>
        /// 血小板散点图
        /// </summary>
        ScatterPltO = 0x0040,
        /// <summary>
        /// 残留延续散点图
        /// </summary>
        ScatterRetExt = 0x0080,
        /// <summary>
        /// 水肿嗜碱性细胞散点图
        /// </summary>
        ScatterWnb = 0x0100,
        /// <summary>
        /// New picture types must take the next free bit (0x0800) so that combined values stay
        /// distinct.
        /// </summary>
        ScatterRbcVhf = 0x0200,
        ScatterRbcSct = 0x0400,
    }

    /// <summary>
    /// Default is 0, so an unset SizeType falls back to Default.
    /// </summary>
    public enum SizeType
    {
        //创建不一样的进度条样式是把进度条背景也重画了所以尺寸相关的到size type中处理
        Default = 0,
        Small
    }

    /// <summary>
    /// 页签变更类型
    /// </summary>
    public enum TabChangedType
    {
        /// <summary>
        /// VisibleAndOrder treats a change in visibility and a change in position as one kind of
        /// change.
        /// </summary>
        TabName,
        VisibleAndOrder,
        Content,
    }

    public enum MenuItemStyle
    {
        Regular,
        Slope,
        Cap,
    }

    /// <summary>
    /// None is 0, so a PrintDataType that has not been set reads as None.
    /// </summary>
    public enum PrintDataType
    {
        None,
        Text,
        Graphics,
        TableHead,
        TableData,
    }

    /// <summary>
    /// This is not a [Flags] enum. Text | Font gives 3, which names no member, so use only one
    /// value at a time.
    /// </summary>
    public enum PropertyFlag
    {
        None,
        Text,
        Font,
    }

    /// <summary>
    /// With no access modifier, this enum is internal to this assembly.
    /// </summary>
    enum MoveStepType
    {
        LeftOneStep,
        LeftTop,
        RightOneStep,
        RightTop,
    }

    /// <summary>
    /// The attributes tie each display type to the QC channels and material levels it covers. None
    /// carries neither attribute. With no access modifier, the enum is internal to this assembly.
    /// </summary>
    enum QCMonthPanelDisplayType
    {
        None,
        /// <summary>
        /// Blood covers both the blood routine and body fluid channels, with the three blood levels.
        /// </summary>
        [SupportQCChannel(InstrumentQCChannelType.BloodRoutine, InstrumentQCChannelType.BodyFluid)]
        [SupportQCLevel(QCMaterialLevel.High, QCMaterialLevel.Middle, QCMaterialLevel.Low)]
        Blood,
        /// <summary>
        /// CRP and A1c each list their two control levels.
        /// </summary>
        [SupportQCChannel(InstrumentQCChannelType.CRP)]
        [SupportQCLevel(QCMaterialLevel.Normal, QCMaterialLevel.Abnormal)]
        CRP,
        /// <summary>
        /// A1c is the only display type that spans three channels.
        /// </summary>
        [SupportQCChannel(InstrumentQCChannelType.A1cS, InstrumentQCChannelType.A1cV, InstrumentQCChannelType.A1cE)]
        [SupportQCLevel(QCMaterialLevel.Crl1, QCMaterialLevel.Crl2)]
        A1c,
    }

    /// <summary>
    /// Members are numbered in this order, from HighOne = 0 to LowTwo = 5. Inserting or reordering
    /// members changes any value that is stored or compared as a number.
    /// </summary>
    enum RangeInfoType
    {
        HighOne,
        HighTwo,
        NormalOne,
        NormalTwo,
        LowOne,
        LowTwo
    }

    /// <summary>
    /// Empty is kept apart from Fail, so an empty sync can be told from a failed one. Empty is 0,
    /// so it is also the default value.
    /// </summary>
    enum SyncQCSetResult
    {
        Empty,
        Fail,
        Success,
    }

    /// <summary>
    /// This is not a [Flags] enum and ParamContain_Common is 0, so it cannot be tested as a bit: x
    /// &amp; ParamContain_Common is always 0. Compare with == instead.
    /// </summary>
    public enum enParamCategoryContain
    {
        //除了RBC参数的类型都包含共有参数的设置
        ParamContain_Common = 0x0000, //设置该参数类型且参数不包含RBC参数  预留不想做设置的参数类型准备用位来做需要的话请添加枚举
        /// <summary>
        /// RBC takes bit 0x0001. Any category meant to combine with it needs its own bit, such as
        /// 0x0002 or 0x0004.
        /// </summary>
        ParamContain_RBC = 0x0001,    // 先预留  一般情况下X代表红细胞参数设置或者非血常规红细胞参数设置 可能包含CP类的参数设置不包含公共参数的设置
    }
}
