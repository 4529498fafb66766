namespace Quavito.Hematology.CommonTypes
{

    /// <summary>
    /// 2.2.3.56 细胞类型枚举
    /// </summary>
    public enum DiffCellType
    {
        /// <summary>
        /// 最小值
        /// </summary>
        MinType = 0,

        /// <summary>
        /// Baso-Ghost
        /// </summary>
        BasoGhost = 0x00,

        /// <summary>
        /// Baso(Wbc)
        /// </summary>
        Baso,

        /// <summary>
        /// MinType and BasoGhost both equal 0, so Baso is 1 and BasoWbc is 2. ToString or a name
        /// lookup on 0 cannot tell MinType from BasoGhost.
        /// </summary>
        BasoWbc,

        /// <summary>
        /// Diff-Ghost
        /// </summary>
        DiffGhost,

        /// <summary>
        /// DIFF 淋巴细胞
        /// </summary>
        DiffLym,

        /// <summary>
        /// DIFF单核细胞
        /// </summary>
        DiffMon,

        /// <summary>
        /// DIFF嗜酸粒细胞
        /// </summary>
        DiffEos,

        /// <summary>
        /// DIFF中性细胞
        /// </summary>
        DiffNeu,

        /// <summary>
        /// DIFF异常淋巴细胞
        /// </summary>
        DiffAly,

        /// <summary>
        /// DIFF大未染细胞比率
        /// </summary>
        DiffImm,

        /// <summary>
        /// RET 红细胞
        /// </summary>
        RetRbc,

        /// <summary>
        /// RET低荧光光反应部分
        /// </summary>
        RetLfr,

        /// <summary>
        /// RET 中荧光光反应部分
        /// </summary>
        RetMfr,

        /// <summary>
        /// RET高荧光反应部分
        /// </summary>
        RetHfr,

        /// <summary>
        /// RET 白细胞
        /// </summary>
        RetWbc,

        /// <summary>
        /// RET 血小板
        /// </summary>
        RetPlt,

        /// <summary>
        /// NRBC
        /// </summary>
        Nrbc,
        /// <summary>
        /// NrbcGhost is 17, counting on from Nrbc = 16.
        /// </summary>
        NrbcGhost,
        /// <summary>
        /// NrbcWbc is 18.
        /// </summary>
        NrbcWbc,

        /// <summary>
        /// 未知的细胞群
        /// </summary>
        Notype,

        /// <summary>
        /// 状态分析图中的高核质比部分
        /// </summary>
        DiffHf,

        /// <summary>
        /// RET 高亮度细胞比率
        /// </summary>
        RetIpf,

        /// <summary>
        /// WNB-GHOST
        /// </summary>
        WnbGhost,

        /// <summary>
        /// WNB-WBC
        /// </summary>
        WnbWbc,

        /// <summary>
        /// WNB-NRBC
        /// </summary>
        WnbNrbc,

        /// <summary>
        /// WnbBaso is 25, after WnbNrbc = 24.
        /// </summary>
        WnbBaso,

        /// <summary>
        /// WnbLym is 26.
        /// </summary>
        WnbLym,

        /// <summary>
        /// RetHipf is 27. Implicit values continue to PltHLPlt = 35, then RetRbcFrag jumps to 100
        /// and leaves 36 to 99 unused. MaxType = 101 stays above every member.
        /// </summary>
        RetHipf,

        /// <summary>
        /// DIFF嗜碱粒细胞
        /// </summary>
        DiffBaso,
        /// <summary>
        /// PLT-H幼稚细胞
        /// </summary>
        PltHLym,
        /// <summary>
        /// PLT-H IPF细胞
        /// </summary>
        PltHIpf,
        /// <summary>
        /// PLT-H LFR细胞
        /// </summary>
        PltHLFr,
        /// <summary>
        /// PLT-H MFR细胞
        /// </summary>
        PltHMFr,
        /// <summary>
        /// PLT-H HFR细胞
        /// </summary>
        PltHHFr,
        /// <summary>
        /// PLT-H 其它细胞
        /// </summary>
        PltHOther,
        /// <summary>
        /// PLT-H 大血小板
        /// </summary>
        PltHLPlt,
        /// <summary>
        /// 红细胞碎片
        /// </summary>
        RetRbcFrag = 100,

        /// <summary>
        /// 最大值
        /// </summary>
        MaxType = 101,
    }

}
