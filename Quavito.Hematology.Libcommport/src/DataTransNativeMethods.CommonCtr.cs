/*
 * Declares sequential-layout structs that mirror a native shared-memory record: parameter results,
 * alerts, qualitative flags, histograms, scatter plots and reagent entries, all nested inside
 * EvtCommonCtr. Text fields are stored as fixed byte arrays and converted through
 * GenericNativeDefine.GetString and GetBytes. Each collection struct pairs an int count with a
 * fixed-capacity array. Its array setter builds a new array at full capacity, fills it with the
 * element type's Empty value and copies the caller's items to the front. A struct's default value
 * leaves these arrays null, so the static Empty properties are what give every array its declared
 * size.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace Quavito.Hematology.Libcommport
{
    public partial class DataTransNativeMethods : CommportGenericNativeDefine
    {
        #region 共享内存的公共信息结构体 CommonParam CommonCtrParam CommonCtrInfo
        /// <summary>
        /// 共享数据チャンネル的信息共享内存的公共参数结构体 CommonParam
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct CommonParam
        {
            /// <summary>
            /// Eleven 32-byte text buffers are laid out back to back in declaration order.
            /// Sequential layout makes this order the native field order, so reordering, adding or
            /// resizing a field shifts every offset after it.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] param;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] unit;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] flag;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] value;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] referenceValue;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] low;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] high;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] reserver1;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] reserver2;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] reserver3;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] reserver4;

            /// <summary>
            /// 共享内存的公共参数结构体 CommonParam 信息初期化
            /// </summary>
            public static CommonParam Empty
            {
                // Going through the property setters rather than the bare struct constructor
                // matters here: new CommonParam() alone leaves all eleven arrays null, while each
                // setter below replaces its array with the buffer GetBytes returns.
                get
                {
                    return new CommonParam()
                    {
                        ParamName = string.Empty,
                        Unit = string.Empty,
                        Flag = string.Empty,
                        ReportValue = string.Empty,
                        ReferenceValue = string.Empty,
                        Low = string.Empty,
                        High = string.Empty,
                        Reserve1 = string.Empty,
                        Reserve2 = string.Empty,
                        Reserve3 = string.Empty,
                        Reserve4 = string.Empty
                    };
                }
            }

            /// <summary>
            /// 共享内存的公共参数结构体 CommonParam 变数名
            /// </summary>
            public string ParamName
            {
                // Reading decodes the stored bytes with GenericNativeDefine.GetString. Writing
                // replaces the whole array with a new buffer from GetBytes of length
                // CRP_FLAG_COUNT, so the old array is never edited in place. Every string property
                // in this file follows this same pattern.
                get { return GenericNativeDefine.GetString(param); }
                set { param = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// 共享内存的公共参数结构体 CommonParam 単位
            /// </summary>
            public string Unit
            {
                get { return GenericNativeDefine.GetString(unit); }
                set { unit = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// 共享内存的公共参数结构体 CommonParam 警告值
            /// </summary>
            public string Flag
            {
                get { return GenericNativeDefine.GetString(flag); }
                set { flag = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// 共享内存的公共参数结构体 CommonParam 値
            /// </summary>
            public string ReportValue
            {
                // The getter has no implicit parameter, so value here is the private byte array
                // field.
                get { return GenericNativeDefine.GetString(value); }
                // Inside a setter, value is the incoming string, so the field has to be written as
                // this.value. Dropping the this. would assign to the parameter and not compile as
                // intended, since the types differ.
                set { this.value = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// 共享内存的公共参数结构体 CommonParam 参考値
            /// </summary>
            public string ReferenceValue
            {
                get { return GenericNativeDefine.GetString(referenceValue); }
                set { referenceValue = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// 共享内存的公共参数结构体 CommonParam 基准値下限
            /// </summary>
            public string Low
            {
                get { return GenericNativeDefine.GetString(low); }
                set { low = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// 共享内存的公共参数结构体 CommonParam 基准値上限
            /// </summary>
            public string High
            {
                get { return GenericNativeDefine.GetString(high); }
                set { high = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// 共享内存的公共参数结构体 CommonParam 表示旗标
            /// </summary>
            public string Reserve1
            {
                // This buffer also backs CrpFlag below, which stores an enum name here as text.
                get { return GenericNativeDefine.GetString(reserver1); }
                set { reserver1 = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// 共享内存的公共参数结构体 CommonParam 旗标的个数
            /// </summary>
            public string Reserve2
            {
                get { return GenericNativeDefine.GetString(reserver2); }
                set { reserver2 = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// Same conversion as the other text fields, applied to the third reserve buffer.
            /// </summary>
            public string Reserve3
            {
                get { return GenericNativeDefine.GetString(reserver3); }
                set { reserver3 = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// Same conversion as the other text fields, applied to the fourth reserve buffer.
            /// </summary>
            public string Reserve4
            {
                get { return GenericNativeDefine.GetString(reserver4); }
                set { reserver4 = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// Typed view over the Reserve1 text, with no storage of its own. Reading and writing
            /// CrpFlag and Reserve1 therefore changes the same 32 bytes.
            /// </summary>
            public CRPFlag CrpFlag
            {
                get
                {
                    // This local hides the flag byte-array field for the rest of the getter.
                    CRPFlag flag;
                    // Enum.TryParse without an ignoreCase argument matches member names
                    // case-sensitively and also accepts numeric text. For example, "DISP_NORMAL"
                    // parses to that member, and a string of digits parses to that integer value
                    // even if no member has it.
                    if (Enum.TryParse(this.Reserve1, out flag))
                    {
                        return flag;
                    }
                    // Empty text, or text that matches neither a member name nor a number, falls
                    // back to DISP_NORMAL instead of throwing. This means a fresh
                    // CommonParam.Empty reads as DISP_NORMAL.
                    return CRPFlag.DISP_NORMAL;
                }
                // Stores the enum's ToString() form through the Reserve1 setter. A defined member
                // is written as its name, which the getter parses back to the same value.
                set { this.Reserve1 = value.ToString(); }
            }
        }

        /// <summary>
        /// 共享内存的公共参数的集合结构体 CommonCtrParam
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct CommonCtrParam
        {
            /// <summary>
            /// The count is stored independently of the array. Assigning Result does not change it,
            /// so callers must set ValidCount themselves to match the number of real entries.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private int validCount;
            /// <summary>
            /// Holds 120 CommonParam entries inline. The Result setter always rebuilds this as 120
            /// copies of CommonParam.Empty and then copies the given items over the front. For
            /// example, a 3-item array leaves slots 3 to 119 as Empty. More than 120 items makes
            /// Array.Copy throw ArgumentException, and a null array throws at value.Length.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 120, ArraySubType = UnmanagedType.I1)]
            private CommonParam[] param;

            /// <summary>
            /// 共享内存的公共参数的集合结构体 CommonCtrParam 信息初期化
            /// </summary>
            public static CommonCtrParam Empty
            {
                get
                {
                    // A zero-length Result still passes through the padding setter, so Empty ends
                    // up with 120 Empty entries and a count of 0.
                    return new CommonCtrParam() { ValidCount = 0, Result = new CommonParam[0] };
                }
            }

            /// <summary>
            /// 共享内存的公共参数的集合结构体 CommonCtrParam 数据个数
            /// </summary>
            public int ValidCount { get { return validCount; } set { validCount = value; } }

            /// <summary>
            /// 共享内存的公共参数的集合结构体 CommonCtrParam 测定结果
            /// </summary>
            public CommonParam[] Result { get { return param; } set { param = Enumerable.Repeat(CommonParam.Empty, 120).ToArray(); Array.Copy(value, param, value.Length); } }
        }

        /// <summary>
        /// 共享内存的公共提示信息结构体 CommonCtrAlert
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct CommonCtrAlert
        {
            /// <summary>
            /// The count of meaningful alert slots is kept separately from the 120-slot array and
            /// is not updated by the Flags setter.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private int validCount;
            /// <summary>
            /// 120 AbnormalType values, each marshalled as a 4-byte integer. The Flags setter pads
            /// unused slots with ABNORMAL_ALERT_NONE, and it throws when given more than 120 items.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 120, ArraySubType = UnmanagedType.I4)]
            private AbnormalType[] flags;

            /// <summary>
            /// 共享内存的提示信息结构体 CommonCtrAlert 信息初期化
            /// </summary>
            public static CommonCtrAlert Empty
            {
                get
                {
                    // This writes the field directly instead of ValidCount. The effect is the same
                    // because that property is a plain pass-through.
                    return new CommonCtrAlert { validCount = 0, Flags = new AbnormalType[0] };
                }
            }

            /// <summary>
            /// 共享内存的提示信息结构体 CommonCtrAlert 个数
            /// </summary>
            public int ValidCount { get { return validCount; } set { validCount = value; } }

            /// <summary>
            /// 共享内存的提示信息结构体 CommonCtrAlert 综合警报信息
            /// </summary>
            public AbnormalType[] Flags { get { return flags; } set { flags = Enumerable.Repeat(AbnormalType.ABNORMAL_ALERT_NONE, 120).ToArray(); Array.Copy(value, flags, value.Length); } }
        }

        /// <summary>
        /// 共享内存的单个定性警报 CommonQFlag
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct CommonQFlag
        {
            /// <summary>
            /// Layout is five 4-byte integers (the alert type, its state and three thresholds)
            /// followed by two 32-byte text buffers.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private AbnormalType flagType;
            [MarshalAs(UnmanagedType.I4)]
            private int val;
            [MarshalAs(UnmanagedType.I4)]
            private int thresholdLow;
            [MarshalAs(UnmanagedType.I4)]
            private int thresholdHigh;
            [MarshalAs(UnmanagedType.I4)]
            private int threshold;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] reserver1;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] reserver2;

            /// <summary>
            /// 共享内存的单个定性警报 CommonQFlag 信息初期化
            /// </summary>
            public static CommonQFlag Empty
            {
                get
                {
                    // Empty marks the state and both threshold limits as -1 but leaves Threshold
                    // at 0. Code that checks for an unset entry by testing -1 should therefore not
                    // apply that test to Threshold.
                    return new CommonQFlag { FlagType = AbnormalType.ABNORMAL_ALERT_NONE, FlagValue = -1, ThresholdLow = -1, ThresholdHigh = -1, Threshold = 0, Reserve1 = string.Empty, Reserve2 = string.Empty };
                }
            }

            /// <summary>
            /// 共享内存的单个定性警报 CommonQFlag 警报标志
            /// </summary>
            public AbnormalType FlagType { get { return flagType; } set { flagType = value; } }

            /// <summary>
            /// 共享内存的单个定性警报 CommonQFlag 警报状态
            /// </summary>
            public int FlagValue { get { return val; } set { val = value; } }

            /// <summary>
            /// 共享内存的单个定性警报 CommonQFlag 警报阈值低限
            /// </summary>
            public int ThresholdLow { get { return thresholdLow; } set { thresholdLow = value; } }

            /// <summary>
            /// 共享内存的单个定性警报 CommonQFlag 警报阈值高限
            /// </summary>
            public int ThresholdHigh { get { return thresholdHigh; } set { thresholdHigh = value; } }

            /// <summary>
            /// 共享内存的单个定性警报 CommonQFlag 阈值
            /// </summary>
            public int Threshold { get { return threshold; } set { threshold = value; } }

            /// <summary>
            /// 共享内存的单个定性警报 CommonQFlag 预留位
            /// </summary>
            public string Reserve1 { get { return GenericNativeDefine.GetString(reserver1); } set { reserver1 = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); } }

            /// <summary>
            /// 共享内存的单个定性警报 CommonQFlag 预留位
            /// </summary>
            public string Reserve2 { get { return GenericNativeDefine.GetString(reserver2); } set { reserver2 = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); } }
        }

        /// <summary>
        /// 共享内存的公共定性警报集合 CommonCtrQFlag
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct CommonCtrQFlag
        {
            /// <summary>
            /// Count of meaningful qualitative flags, kept separately from the array and not
            /// changed by the Flags setter.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private int validCount;
            /// <summary>
            /// 120 CommonQFlag entries inline. The Flags setter pads the array with
            /// CommonQFlag.Empty, so unused slots carry -1 in FlagValue and both threshold limits.
            /// It throws when given more than 120 items.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 120, ArraySubType = UnmanagedType.I1)]
            private CommonQFlag[] flags;

            /// <summary>
            /// 共享内存的公共定性警报集合 CommonCtrQFlag 信息初期化
            /// </summary>
            public static CommonCtrQFlag Empty
            {
                get
                {
                    // Starting from a zero-length array still yields 120 padded entries, each with
                    // its two reserve buffers already allocated.
                    return new CommonCtrQFlag { ValidCount = 0, Flags = new CommonQFlag[0] };
                }
            }

            /// <summary>
            /// 共享内存的公共定性警报集合 CommonCtrQFlag 个数
            /// </summary>
            public int ValidCount { get { return validCount; } set { validCount = value; } }

            /// <summary>
            /// 共享内存的公共定性警报集合 CommonCtrQFlag 结果
            /// </summary>
            public CommonQFlag[] Flags { get { return flags; } set { flags = Enumerable.Repeat(CommonQFlag.Empty, 120).ToArray(); Array.Copy(value, flags, value.Length); } }
        }

        /// <summary>
        /// 共享内存的公共分布图基本信息 CommonHistoInfo
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct CommonHistoInfo
        {
            /// <summary>
            /// Layout order is: type, total, line count, ten line values, height, width, an
            /// embedded CommonCtrGraph, then two 32-byte reserve buffers.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private HistoType type;
            [MarshalAs(UnmanagedType.I4)]
            private int total;
            [MarshalAs(UnmanagedType.I4)]
            private int validLineCount;
            /// <summary>
            /// Exactly 10 ints. The Lines setter zero-fills this array and copies the given values
            /// to the front, so it throws when given more than 10. ValidLineCount is not derived
            /// from the array and must be set separately.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10, ArraySubType = UnmanagedType.I4)]
            private int[] line;
            [MarshalAs(UnmanagedType.I4)]
            private int unitaryHeight;
            [MarshalAs(UnmanagedType.I4)]
            private int maxWidth;
            /// <summary>
            /// The graph struct is embedded by value, not by reference. Because it ends with an
            /// IntPtr, this struct's size and every later offset depend on whether the process is
            /// 32-bit or 64-bit.
            /// </summary>
            private CommonCtrGraph data;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] reserver1;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] reserver2;

            /// <summary>
            /// 共享内存的公共分布图基本信息 CommonHistoInfo 信息初期化
            /// </summary>
            public static CommonHistoInfo Empty
            {
                get
                {
                    // Every array-backed and text member is assigned here, so the struct leaves
                    // Empty with its 10 line slots, its graph header and both reserve buffers in
                    // place.
                    return new CommonHistoInfo
                    {
                        HistoType = HistoType.HISTO_NONE,
                        Total = 0,
                        ValidLineCount = 0,
                        Lines = new int[0],
                        UnitaryHeight = 0,
                        MaxWidth = 0,
                        Data = CommonCtrGraph.Empty,
                        Reserve1 = string.Empty,
                        Reserve2 = string.Empty
                    };
                }
            }

            /// <summary>
            /// 共享内存的公共分布图基本信息 CommonHistoInfo HISTO类型
            /// </summary>
            public HistoType HistoType { get { return type; } set { type = value; } }

            /// <summary>
            /// 共享内存的公共分布图基本信息 CommonHistoInfo 测试の対象の総数は、用于纵坐标表示
            /// </summary>
            public int Total { get { return total; } set { total = value; } }

            /// <summary>
            /// 共享内存的公共分布图基本信息 CommonHistoInfo 分布图线的个数
            /// </summary>
            public int ValidLineCount { get { return validLineCount; } set { validLineCount = value; } }

            /// <summary>
            /// 共享内存的公共分布图基本信息 CommonHistoInfo 分布图线
            /// </summary>
            public int[] Lines { get { return line; } set { line = Enumerable.Repeat(0, 10).ToArray(); Array.Copy(value, line, value.Length); } }

            /// <summary>
            /// 共享内存的公共分布图基本信息 CommonHistoInfo 1格の高さ
            /// </summary>
            public int UnitaryHeight { get { return unitaryHeight; } set { unitaryHeight = value; } }

            /// <summary>
            /// 共享内存的公共分布图基本信息 CommonHistoInfo 1格の幅
            /// </summary>
            public int MaxWidth { get { return maxWidth; } set { maxWidth = value; } }

            /// <summary>
            /// 共享内存的公共分布图基本信息 CommonHistoInfo 分布图数据
            /// </summary>
            public CommonCtrGraph Data { get { return data; } set { data = value; } }

            /// <summary>
            /// 共享内存的公共分布图基本信息 CommonHistoInfo 备用
            /// </summary>
            public string Reserve1 { get { return GenericNativeDefine.GetString(reserver1); } set { reserver1 = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); } }

            /// <summary>
            /// 共享内存的公共分布图基本信息 CommonHistoInfo 备用
            /// </summary>
            public string Reserve2 { get { return GenericNativeDefine.GetString(reserver2); } set { reserver2 = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); } }
        }

        /// <summary>
        /// 共享内存的公共分布图集合 CommonCtrHisto
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct CommonCtrHisto
        {
            /// <summary>
            /// Count of meaningful histograms, independent of the 10-slot array below.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private int validCount;
            /// <summary>
            /// 10 CommonHistoInfo entries inline. The Histo setter fills every slot with a fresh
            /// CommonHistoInfo.Empty before copying, so the nested arrays in unused slots are sized
            /// too. It throws when given more than 10 items.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10, ArraySubType = UnmanagedType.I1)]
            private CommonHistoInfo[] histo;

            /// <summary>
            /// 共享内存的公共分布图集合 CommonCtrHisto 信息初期化
            /// </summary>
            public static CommonCtrHisto Empty
            {
                get
                {
                    // Builds the full 10-slot padded array even though the count starts at 0.
                    return new CommonCtrHisto { ValidCount = 0, Histo = new CommonHistoInfo[0] };
                }
            }

            /// <summary>
            /// 共享内存的公共分布图集合 CommonCtrHisto 个数
            /// </summary>
            public int ValidCount { get { return validCount; } set { validCount = value; } }

            /// <summary>
            /// 共享内存的公共分布图集合 CommonCtrHisto 分布图
            /// </summary>
            public CommonHistoInfo[] Histo { get { return histo; } set { histo = Enumerable.Repeat(CommonHistoInfo.Empty, 10).ToArray(); Array.Copy(value, histo, value.Length); } }
        }

        /// <summary>
        /// 共享内存的公共分布图信息（基本信息 + 分布图）结构体 CommonCtrGraph
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct CommonCtrGraph
        {
            /// <summary>
            /// Header of a variable-sized graph blob: two byte counts followed by a pointer. Only
            /// the pointer value lives in this struct, not the data it points to.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private int len;
            /// <summary>
            /// A second length stored next to Len. Nothing in this file reads either value, so
            /// their meaning is set by the code that fills Data.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private int metalen;
            /// <summary>
            /// Native pointer to the graph content. Its size follows the process bitness, which
            /// affects the size of every struct that embeds CommonCtrGraph.
            /// </summary>
            private IntPtr data;

            /// <summary>
            /// 共享内存的公共分布图信息（基本信息 + 分布图）结构体 CommonCtrGraph 信息初期化
            /// </summary>
            public static CommonCtrGraph Empty
            {
                get
                {
                    // Empty points at nothing (IntPtr.Zero), with both lengths at 0.
                    return new CommonCtrGraph { Len = 0, Metalen = 0, Data = IntPtr.Zero };
                }
            }

            /// <summary>
            /// 共享内存的公共分布图信息（基本信息 + 分布图）结构体 CommonCtrGraph 图像数据大小
            /// </summary>
            public int Len { get { return len; } set { len = value; } }

            /// <summary>
            /// 共享内存的公共分布图信息（基本信息 + 分布图）结构体 CommonCtrGraph 互换信息数据大小
            /// </summary>
            public int Metalen { get { return metalen; } set { metalen = value; } }

            /// <summary>
            /// 共享内存的公共分布图信息（基本信息 + 分布图）结构体 CommonCtrGraph 数据内容
            /// </summary>
            public IntPtr Data { get { return data; } set { data = value; } }
        }

        /// <summary>
        /// 共享内存的公共散点图 CommonCtrScatter
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct CommonCtrScatter
        {
            /// <summary>
            /// Layout order is: type, dimension count, two 32-int arrays, two 32-byte reserve
            /// buffers, and finally the embedded graph header.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private ScatterType type;
            [MarshalAs(UnmanagedType.I4)]
            private int validDimensionCount;
            /// <summary>
            /// The native layout holds 32 ints. The DimensionSeq setter builds a zero-filled array
            /// of length CRP_FLAG_COUNT, copies the given values to its front, and only then
            /// replaces the field. A failed copy therefore leaves the previous array untouched.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I4)]
            private int[] dimensionSeq;
            /// <summary>
            /// Uses the same padding setter as dimensionSeq. ValidDimensionCount is not derived
            /// from either array and has to be kept in step by the caller.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I4)]
            private int[] dimension;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] reserve1;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] reserve2;
            /// <summary>
            /// The embedded graph comes last here, unlike in CommonHistoInfo where it sits before
            /// the reserve buffers. The two structs do not share offsets.
            /// </summary>
            private CommonCtrGraph data;

            /// <summary>
            /// 共享内存的公共散点图 CommonCtrScatter 信息初期化
            /// </summary>
            public static CommonCtrScatter Empty
            {
                get
                {
                    // Dimensions start as zero-length arrays and are padded by their setters, so
                    // Empty leaves both dimension arrays at CRP_FLAG_COUNT zeros.
                    return new CommonCtrScatter
                    {
                        Type = ScatterType.SCATTER_NONE,
                        ValidDimensionCount = 0,
                        DimensionSeq = new int[0],
                        Dimension = new int[0],
                        Reserve1 = string.Empty,
                        Reserve2 = string.Empty,
                        Data = CommonCtrGraph.Empty
                    };
                }
            }

            /// <summary>
            /// 共享内存的公共散点图 CommonCtrScatter 散布图类型
            /// </summary>
            public ScatterType Type { get { return type; } set { type = value; } }

            /// <summary>
            /// 共享内存的公共散点图 CommonCtrScatter 有效维度个数
            /// </summary>
            public int ValidDimensionCount { get { return validDimensionCount; } set { validDimensionCount = value; } }

            /// <summary>
            /// 共享内存的公共散点图 CommonCtrScatter 散布图坐标
            /// </summary>
            public int[] DimensionSeq { get { return dimensionSeq; } set { int[] temp = Enumerable.Repeat(0, CRP_FLAG_COUNT).ToArray(); Array.Copy(value, temp, value.Length); dimensionSeq = temp; } }

            /// <summary>
            /// 共享内存的公共散点图 CommonCtrScatter 散布图坐标对应的维度值
            /// </summary>
            public int[] Dimension { get { return dimension; } set { int[] temp = Enumerable.Repeat(0, CRP_FLAG_COUNT).ToArray(); Array.Copy(value, temp, value.Length); dimension = temp; } }

            /// <summary>
            /// 共享内存的公共散点图 CommonCtrScatter 备用
            /// </summary>
            public string Reserve1 { get { return GenericNativeDefine.GetString(reserve1); } set { reserve1 = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); } }

            /// <summary>
            /// 共享内存的公共散点图 CommonCtrScatter 备用
            /// </summary>
            public string Reserve2 { get { return GenericNativeDefine.GetString(reserve2); } set { reserve2 = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); } }

            /// <summary>
            /// 共享内存的公共散点图 CommonCtrScatter 散布图数据
            /// </summary>
            public CommonCtrGraph Data { get { return data; } set { data = value; } }
        }

        /// <summary>
        /// 共享内存的公共散点图信息的集合 CommonCtrScatterInfo
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct CommonCtrScatterInfo
        {
            /// <summary>
            /// Two independent counts sit in this struct: ValidCount covers the scatter array and
            /// ValidFlagCount covers the int flag array. Neither setter updates either count.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private int validCount;
            /// <summary>
            /// 20 scatter entries inline, with no ArraySubType, so each element is marshalled by
            /// its own struct layout. The Scatter setter pads with CommonCtrScatter.Empty and swaps
            /// the field only after the copy succeeds, which means more than 20 items leaves the
            /// old array in place and throws.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
            private CommonCtrScatter[] scatter;
            [MarshalAs(UnmanagedType.I4)]
            private int validFlagCount;
            /// <summary>
            /// 128 ints, padded with zeros by the Flag setter. The setter throws if given more than
            /// 128 values.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128, ArraySubType = UnmanagedType.I4)]
            private int[] flag;

            /// <summary>
            /// 共享内存的公共散点图信息的集合 CommonCtrScatterInfo 信息初期化
            /// </summary>
            public static CommonCtrScatterInfo Empty
            {
                get
                {
                    // Both arrays start empty and are padded by their setters, giving 20 Empty
                    // scatters and 128 zero flags.
                    return new CommonCtrScatterInfo { ValidCount = 0, Scatter = new CommonCtrScatter[0], ValidFlagCount = 0, Flag = new int[0] };
                }
            }

            /// <summary>
            /// 共享内存的公共散点图信息的集合 CommonCtrScatterInfo 图个数
            /// </summary>
            public int ValidCount { get { return validCount; } set { validCount = value; } }

            /// <summary>
            /// 共享内存的公共散点图信息的集合 CommonCtrScatterInfo 散点图信息（含散点图结果）
            /// </summary>
            public CommonCtrScatter[] Scatter { get { return scatter; } set { CommonCtrScatter[] scatters = Enumerable.Repeat(CommonCtrScatter.Empty, 20).ToArray(); Array.Copy(value, scatters, value.Length); scatter = scatters; } }

            /// <summary>
            /// 共享内存的公共散点图信息的集合 CommonCtrScatterInfo 个数
            /// </summary>
            public int ValidFlagCount { get { return validFlagCount; } set { validFlagCount = value; } }

            /// <summary>
            /// 共享内存的公共散点图信息的集合 CommonCtrScatterInfo 散点图关联标记
            /// </summary>
            public int[] Flag { get { return flag; } set { int[] temp = Enumerable.Repeat(0, 128).ToArray(); Array.Copy(value, temp, value.Length); flag = temp; } }
        }

        /// <summary>
        /// 共享内存的公共试剂结构体 CommonReagent
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct CommonReagent
        {
            /// <summary>
            /// Layout order is: type, five 32-byte text fields, two 4-byte integers, then two
            /// 32-byte reserve buffers.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private ReagentType reagenttype;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] batchno;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] validdate;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] opendate;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] invaliddate;
            /// <summary>
            /// Backs the Operator property. The property name differs from this field's spelling.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] opearator;
            /// <summary>
            /// Backs Volumn and is stored as a raw integer. No unit is applied in this struct.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private int volumn;
            /// <summary>
            /// Backs Validdays and is stored as a raw integer count.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private int validdays;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] reserver1;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] reserver2;

            /// <summary>
            /// 共享内存的公共试剂结构体 CommonReagent 信息初期化
            /// </summary>
            public static CommonReagent Empty
            {
                get
                {
                    // REAGENTTYPE_DILUENT_DR is the default type here, so an Empty entry cannot be
                    // told apart from a real entry of that type by Reagenttype alone. Callers have
                    // to rely on the collection's ValidCount instead.
                    return new CommonReagent
                    {
                        Reagenttype = ReagentType.REAGENTTYPE_DILUENT_DR,
                        Batchno = string.Empty,
                        Validdate = string.Empty,
                        Opendate = string.Empty,
                        Invaliddate = string.Empty,
                        Operator = string.Empty,
                        Volumn = 0,
                        Validdays = 0,
                        Reserve1 = string.Empty,
                        Reserve2 = string.Empty
                    };
                }
            }

            /// <summary>
            /// 共享内存的公共试剂结构体 CommonReagent 试剂类型值
            /// </summary>
            public ReagentType Reagenttype { get { return reagenttype; } set { reagenttype = value; } }

            /// <summary>
            /// 共享内存的公共试剂结构体 CommonReagent 试闻批号
            /// </summary>
            public string Batchno { get { return GenericNativeDefine.GetString(batchno); } set { batchno = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); } }

            /// <summary>
            /// 共享内存的公共试剂结构体 CommonReagent 试剂效期
            /// </summary>
            public string Validdate { get { return GenericNativeDefine.GetString(validdate); } set { validdate = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); } }

            /// <summary>
            /// 共享内存的公共试剂结构体 CommonReagent 试剂开启日期
            /// </summary>
            public string Opendate { get { return GenericNativeDefine.GetString(opendate); } set { opendate = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); } }

            /// <summary>
            /// 共享内存的公共试剂结构体 CommonReagent 试剂失效日期
            /// </summary>
            public string Invaliddate { get { return GenericNativeDefine.GetString(invaliddate); } set { invaliddate = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); } }

            /// <summary>
            /// 共享内存的公共试剂结构体 CommonReagent 试剂操作者
            /// </summary>
            public string Operator { get { return GenericNativeDefine.GetString(opearator); } set { opearator = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); } }

            /// <summary>
            /// 共享内存的公共试剂结构体 CommonReagent 试剂容量
            /// </summary>
            public int Volumn { get { return volumn; } set { volumn = value; } }

            /// <summary>
            /// 共享内存的公共试剂结构体 CommonReagent 试剂开启后有效期
            /// </summary>
            public int Validdays { get { return validdays; } set { validdays = value; } }

            /// <summary>
            /// 共享内存的公共试剂结构体 CommonReagent 备用
            /// </summary>
            public string Reserve1 { get { return GenericNativeDefine.GetString(reserver1); } set { reserver1 = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); } }

            /// <summary>
            /// 共享内存的公共试剂结构体 CommonReagent 备用
            /// </summary>
            public string Reserve2 { get { return GenericNativeDefine.GetString(reserver2); } set { reserver2 = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); } }
        }

        /// <summary>
        /// 共享内存的公共试剂信息的集合结构体 CommonCtrReagentInfo
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct CommonCtrReagentInfo
        {
            /// <summary>
            /// Count of meaningful reagent entries, kept separately from the 20-slot array below.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private int validCount;
            /// <summary>
            /// 20 CommonReagent entries inline. The Reagents setter pads with CommonReagent.Empty,
            /// so every slot carries allocated text buffers. It throws when given more than 20
            /// items.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20, ArraySubType = UnmanagedType.I1)]
            private CommonReagent[] reagents;

            /// <summary>
            /// 共享内存的公共试剂信息的集合结构体 CommonCtrReagentInfo 信息初期化
            /// </summary>
            public static CommonCtrReagentInfo Empty
            {
                get
                {
                    // A zero-length start still produces all 20 padded reagent slots with the
                    // count at 0.
                    return new CommonCtrReagentInfo { ValidCount = 0, Reagents = new CommonReagent[0] };
                }
            }

            /// <summary>
            /// 共享内存的公共试剂信息的集合结构体 CommonCtrReagentInfo 个数
            /// </summary>
            public int ValidCount { get { return validCount; } set { validCount = value; } }

            /// <summary>
            ///  共享内存的公共试剂信息的集合结构体 CommonCtrReagentInfo 试剂结果
            /// </summary>
            public CommonReagent[] Reagents { get { return reagents; } set { reagents = Enumerable.Repeat(CommonReagent.Empty, 20).ToArray(); Array.Copy(value, reagents, value.Length); } }
        }

        /// <summary>
        /// 共享内存的公共扩展信息（基本信息 + 体参量警报 + 定性警报 + 分布图集 + 散点图集 + 试剂信息 + 病人Meta数据 ）结构体 EvtCommonCtr
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public partial struct EvtCommonCtr
        {
            /// <summary>
            /// These fields are laid out in this exact order as one contiguous native block. Each
            /// sub-struct is embedded by value, so a size change in any of them moves every later
            /// field.
            /// </summary>
            private CommonCtrInfo info;
            /// <summary>
            /// Holds the parameter collection with its 120 padded CommonParam slots.
            /// </summary>
            private CommonCtrParam param;
            /// <summary>
            /// Holds the alert collection with its 120 AbnormalType slots.
            /// </summary>
            private CommonCtrAlert alert;
            /// <summary>
            /// Holds the qualitative flag collection with its 120 CommonQFlag slots.
            /// </summary>
            private CommonCtrQFlag flag;
            /// <summary>
            /// Holds the histogram collection with its 10 slots, each embedding a graph header.
            /// </summary>
            private CommonCtrHisto histo;
            /// <summary>
            /// Holds the scatter collection with its 20 scatter slots and 128 flag ints.
            /// </summary>
            private CommonCtrScatterInfo scatter;
            /// <summary>
            /// Holds the reagent collection with its 20 slots.
            /// </summary>
            private CommonCtrReagentInfo reagent;
            /// <summary>
            /// This 4-byte integer comes between the reagent block and patientInfo. It defaults to
            /// 0 in Empty.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private int patientInfoFlag;
            /// <summary>
            /// Last field, so its size does not affect the offsets of anything before it.
            /// </summary>
            private PatientInfo patientInfo;

            /// <summary>
            /// 共享内存的公共扩展信息（基本信息 + 体参量警报 + 定性警报 + 分布图集 + 散点图集 + 试剂信息 + 病人Meta数据 ）结构体 EvtCommonCtr 信息初期化
            /// </summary>
            public static EvtCommonCtr Empty
            {
                get
                {
                    // Each part is assigned its own Empty value, so every nested fixed-size array
                    // is allocated at its declared length. The result is a fully sized value that
                    // can be filled in and marshalled, which a bare new EvtCommonCtr() is not.
                    return new EvtCommonCtr
                    {
                        Info = CommonCtrInfo.Empty,
                        Param = CommonCtrParam.Empty,
                        Alert = CommonCtrAlert.Empty,
                        Flag = CommonCtrQFlag.Empty,
                        Histo = CommonCtrHisto.Empty,
                        Scatter = CommonCtrScatterInfo.Empty,
                        Reagent = CommonCtrReagentInfo.Empty,
                        PatientInfoFlag = 0,
                        PatientInfo = PatientInfo.Empty
                    };
                }
            }

            /// <summary>
            /// 共享内存的公共扩展信息（基本信息 + 体参量警报 + 定性警报 + 分布图集 + 散点图集 + 试剂信息 + 病人Meta数据 ）结构体 EvtCommonCtr 基本信息
            /// </summary>
            public CommonCtrInfo Info { get { return info; } set { info = value; } }

            /// <summary>
            /// 共享内存的公共扩展信息（基本信息 + 体参量警报 + 定性警报 + 分布图集 + 散点图集 + 试剂信息 + 病人Meta数据 ）结构体 EvtCommonCtr 体参量警报
            /// </summary>
            public CommonCtrParam Param { get { return param; } set { param = value; } }

            /// <summary>
            /// 共享内存的公共扩展信息（基本信息 + 体参量警报 + 定性警报 + 分布图集 + 散点图集 + 试剂信息 + 病人Meta数据 ）结构体 EvtCommonCtr 警报信息
            /// </summary>
            public CommonCtrAlert Alert { get { return alert; } set { alert = value; } }

            /// <summary>
            /// 共享内存的公共扩展信息（基本信息 + 体参量警报 + 定性警报 + 分布图集 + 散点图集 + 试剂信息 + 病人Meta数据 ）结构体 EvtCommonCtr 定性警报
            /// </summary>
            public CommonCtrQFlag Flag { get { return flag; } set { flag = value; } }

            /// <summary>
            /// 共享内存的公共扩展信息（基本信息 + 体参量警报 + 定性警报 + 分布图集 + 散点图集 + 试剂信息 + 病人Meta数据 ）结构体 EvtCommonCtr 直方図
            /// </summary>
            public CommonCtrHisto Histo { get { return histo; } set { histo = value; } }

            /// <summary>
            /// 共享内存的公共扩展信息（基本信息 + 体参量警报 + 定性警报 + 分布图集 + 散点图集 + 试剂信息 + 病人Meta数据 ）结构体 EvtCommonCtr 散点図
            /// </summary>
            public CommonCtrScatterInfo Scatter { get { return scatter; } set { scatter = value; } }

            /// <summary>
            /// 共享内存的公共扩展信息（基本信息 + 体参量警报 + 定性警报 + 分布图集 + 散点图集 + 试剂信息 + 病人Meta数据 ）结构体 EvtCommonCtr 试剂信息
            /// </summary>
            public CommonCtrReagentInfo Reagent { get { return reagent; } set { reagent = value; } }
        }
        #endregion
    }
}
