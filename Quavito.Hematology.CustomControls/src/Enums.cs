/*
 * Enumerations used across the hematology graph controls: cell classes per measurement channel,
 * selection and dialog key states, histogram and data set kinds, scatter dimensions, QC point
 * status, graph and parameter layouts, and chromatogram peaks. Several enums set explicit or
 * repeated values, so a member's number often differs from its position. Any code that stores,
 * indexes or switches on these numbers depends on the values worked out below.
 */
using System;

namespace Quavito.Hematology.CustomControls
{
    #region 血细胞类型
    /// <summary>
    /// 血细胞类型
    /// </summary>
    public enum CellType
    {
        /// <summary>
        /// MinType, declared first without a value, is 0, the same value as BasoGhost, so the two
        /// compare equal and cannot be told apart after a cast.
        /// </summary>
        MinType,              //细胞类型下限
        BasoGhost = 0,        //副核+Ghost 01
        Baso,                 //嗜碱细胞
        BasoWbc,              //嗜碱WBC
        DiffGhost,            //副核+ghost 03
        DiffLym,              //淋巴细胞
        DiffMon,              //单核细胞
        DiffEos,              //嗜酸性粒细胞
        DiffNeu,              //中性粒细胞
        DiffAly,              //不规则淋巴细胞
        DiffImm,              //未成熟粒细胞IG(MG/Meta/Myelocytes)
        RetRbc,               //RET直方图RBC
        RetLfr,               //LFR网织红
        RetMfr,               //MFR网织红
        RetHfr,               //HFR网织红
        RetWbc,               //RET直方图WBC
        RetPlt,               //PLT
        /// <summary>
        /// Explicit values break the run here: NrbcGhost is 17 and NrbcWbc is 18, then Nrbc goes
        /// back to 16, the slot left after RetPlt's 15. Notype at 19 restarts the counting, so
        /// DiffHf is 20 and PltHLPlt ends at 35.
        /// </summary>
        NrbcGhost = 17,       //NRBC-ghost
        NrbcWbc = 18,
        Nrbc = 16,            //NRBC
        Notype = 19,
        DiffHf,               //调整直方图粒细胞
        RetIpf,               //IPF
        WnbGhost,             //白细胞与有核红细胞二维散点图 Ghost
        WnbWbc,               //白细胞与有核红细胞二维散点图 大部分WBC
        WnbNrbc,              //白细胞与有核红细胞二维散点图 NRBC
        WnbBaso,              //白细胞与有核红细胞二维散点图 Baso
        WnbLym,               //白细胞与有核红细胞二维散点图 Lym
        RetHipf,              //RET直方图HiProPlateletFraction
        DiffBaso,             //CBC+Diff模块的Baso
    	PltHLym,				//Plto模块Lym
    	PltHIpf,				//Plto模块IPF
    	PltHLFr,				//Plto模块Ret低值区
    	PltHMFr,				//Plto模块Ret中值区
    	PltHHFr,				//Plto模块Ret高值区
    	PltHOther,				//Plto模块其他区域
    	PltHLPlt,			    //Plto模块Plt
        /// <summary>
        /// RetRbcFrag jumps to 100, leaving 36 to 99 unnamed, and MaxType follows as 101.
        /// </summary>
        RetRbcFrag = 100,     //Fragment
        MaxType               //细胞类型上限          
    }
    #endregion

    public enum SelectedStatus
    {
        /// <summary>
        /// Selected is first, so a default or zeroed value reads as Selected rather than
        /// NoSelected.
        /// </summary>
        Selected,
        NoSelected,
        Indeterminate
    }

    public enum DialogKeyType
    {
        Left,
        Right,
        Home,
        End,
    }

    public enum HistType
    {
        None,
        Wbc,
        Rbc,
        Plt
    }

    public enum DataName
    {
        None,
        Baso,
        Diff,
        Ret,
        Nrbc,
        PltO,
        RetExt,
        Wnb,
        RbcVhf,
        RbcSct,
    }

    /// <summary>
    /// 维度类型（2D对应原点，3D对应坐标轴）
    /// </summary>
    public enum DimensionType
    {
        /// <summary>
        /// Invalid is -1, so a zeroed value is Fsc; members after Ssc count on from 2, giving
        /// FscLog 3 through SsGrid 11.
        /// </summary>
        Invalid = -1,          // 无效
        Fsc = 0,               // 标准X轴，FSC
        Fl = 1,                // 标准Y轴，FL
        Ssc = 2,               // 标准Z轴，SSC
        FscLog,                // X轴，FSC（对数）
        FlExt,                 // Y轴，Ext
        CellType,              // Z轴，Cell Type
        FsPlto,                // 标准X轴，FS-Plto
        FlExtPlto,             // 标准Y轴，FL-Ext-Plto
        Vol,                   // Volume
        Hc,                    // HC
        FsGrid,                // X轴，FSC（坐标对应的数组下标）
        SsGrid,                // Y轴，SSC（坐标对应的数组下标）
    }

    /// <summary>
    /// 坐标线
    /// </summary>
    public enum CoordinateLineType
    {
        X,
        Y,
        Z,
    }

    /// <summary>
    /// 质控点状态
    /// </summary>
    public enum QCPointStatus               
    {
        /// <summary>
        /// Invalid is 0, so a status that was never set reads as invalid.
        /// </summary>
        Invalid,                   //无效质控点
        InControl,                 //质控控制
        LoseControl,               //失控
        Warning,                   //警告
    }

    public enum MultipleFactor
    {
        None,
        Three,
        Eight,
    }

    public enum SingleQCDataType
    {
        SpanMonth,
        Month,
    }


    public enum ConsistencyGraphCtrlComputeResultSectionRangeType
    {
        None,
        OK,
        OutOfSection
    }

    public enum PointFlag
    {
        Normal,//正常质控点
        Warning,//超出警告线的质控点
        Abnormal,//计算偏移或是超出质控线的质控点
    }
  
    public enum GraphStyle
    {
        CommonStyle,
        BC5000Vet_Style
    }

    public enum ParaSeqVer
    {
        BC6800ParaV1,                          //BC6800 ParaV2 Conpatiable
        BC6800ParaV2,
        BC6800ParaV3,
        BCCommomPara,
        /// <summary>
        /// These three aliases all equal BCCommomPara, which is 3, so a switch can hold only one
        /// case for them; H50ParaV1 counts on from them to 4.
        /// </summary>
        BC6000ParaV1 = BCCommomPara,              //BC6000 ParaV1
        BC6800PlusParaV1 = BCCommomPara,          //BC6800Plus ParaV1
        BC7500ParaV1 = BCCommomPara,              //BC7500 ParaV1
        H50ParaV1
    }

    public enum OrbColorFamily
    {
        OrbBlue,
        OrbGold,
        OrbRed,
        OrbGreen,
    }

    public enum PointStyle
    {
        None,
        Dot,
        Square,
    }

    public enum ScrollType
    {
        Horizontal,
        Vertical,
    }

    #region ChromatoGraphType PeakType

    public enum ChromatoGraphPeakType
    {
        /// <summary>
        /// Invalid is fixed at 0, so an unset peak reads as invalid; the rest count up, with A1a as
        /// 1, P00 as 7, P15 as 22 and Variant as 26.
        /// </summary>
        Invalid = 0,
        A1a,
        A1b,
        F,
        La1c,
        Sa1c,
        A0,
        P00,
        P01,
        P02,
        P03,
        P04,
        P05,
        P06,
        P07,
        P08,
        P09,
        P10,
        P11,
        P12,
        P13,
        P14,
        P15,
        D,
        S,
        C,
        Variant,
    }
    #endregion
}
