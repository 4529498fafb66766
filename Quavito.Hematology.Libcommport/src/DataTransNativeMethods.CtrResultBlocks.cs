/*
 * Defines the managed mirrors of the blood count result blocks that pass to and from native code,
 * plus helpers for acknowledgements and for the worklist query extra field. Every struct is
 * sequential. Text fields are fixed-size byte arrays converted through GetString and GetBytes in
 * their properties, so each SizeConst must match the size the setter writes and the native layout.
 * Each block has an Empty value that allocates its buffers and sets marker values; the report and
 * research blocks get theirs from AllEmpty, which sets each CtrParam field by reflection.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace Quavito.Hematology.Libcommport
{
    /// <summary>
    /// Blood count result blocks embedded by EvtBloodCtr and QcrPara, and the single parameter of
    /// a query reply. Field order is the native memory order.
    /// </summary>
    public partial class DataTransNativeMethods : CommportGenericNativeDefine
    {
        /// <summary>
        /// Length of the 32-byte text buffers set through GetBytes.
        /// </summary>
        public const int CRP_FLAG_COUNT = 32;

        /// <summary>
        /// Length of the CRP alarm vector and of the short analyze mode buffers.
        /// </summary>
        public const int MAX_ALARM_VECTOR_LENGTH = 16;

        /// <summary>
        /// Separator of the extra values a worklist query carries in one text field.
        /// </summary>
        public const string QUERY_WORKSHEET_EXTRA_SEPERATOR = "+";

        /// <summary>
        /// Extra value of a worklist query asked by tube position, when the tube has no readable
        /// barcode.
        /// </summary>
        public const string QUERY_WORKSHEET_BY_TUBEPOSITION = "TUBEPOS";

        /// <summary>
        /// Builds a success acknowledgement that carries the given serial number back; CtrlName is
        /// stored as its int value.
        /// </summary>
        public static AckCommon CreateAckOk(CtrlName ctrlName, string serialNo)
        {
            return new AckCommon { CtrlName = (int)ctrlName, St = CommonValue.COMMONVALUE_OK, SerialNo = serialNo };
        }

        /// <summary>
        /// Same as CreateAckOk except that St is COMMONVALUE_FAIL.
        /// </summary>
        public static AckCommon CreateAckFail(CtrlName ctrlName, string serialNo)
        {
            return new AckCommon { CtrlName = (int)ctrlName, St = CommonValue.COMMONVALUE_FAIL, SerialNo = serialNo };
        }

        /// <summary>
        /// Null gives false. Otherwise Contains compares whole elements, so {"1", "TUBEPOS"} gives
        /// true but {"TUBEPOS2"} gives false.
        /// </summary>
        public static bool IsQueryWorkSheetByTubePosition(string[] extra1)
        {
            return extra1 != null && extra1.Contains(QUERY_WORKSHEET_BY_TUBEPOSITION);
        }

        public static string[] SplitQueryWorkSheetExtra(string extra)
        {
            // Null or empty text gives an empty array rather than one empty element. Other text is
            // split on "+" with empty parts kept, so "A++B" gives {"A", "", "B"}.
            return string.IsNullOrEmpty(extra) ? new string[0] : extra.Split(new[] { QUERY_WORKSHEET_EXTRA_SEPERATOR }, StringSplitOptions.None);
        }

        public static string JoinQueryWorkSheetExtra(params string[] extra)
        {
            // JoinQueryWorkSheetExtra("A", "TUBEPOS") gives "A+TUBEPOS". A value must not itself
            // contain "+" if it is to come back as one element from SplitQueryWorkSheetExtra.
            return string.Join(QUERY_WORKSHEET_EXTRA_SEPERATOR, extra);
        }

        /// <summary>
        /// One result parameter: value, limits, unit, flag text ('R', '&amp;', '@') and hide flag.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct CtrParam
        {
            [MarshalAs(UnmanagedType.R4)]
            float val;
            [MarshalAs(UnmanagedType.R4)]
            float high;
            [MarshalAs(UnmanagedType.R4)]
            float low;
            /// <summary>
            /// The buffer is 32 bytes, and the Unit setter writes GetBytes(value, CRP_FLAG_COUNT),
            /// so that constant must stay equal to this SizeConst.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            byte[] unit;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            byte[] flag;
            /// <summary>
            /// The enum is marshalled as a 4-byte int.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            CommonValue hideflag;

            /// <summary>
            /// -100001 is the "value does not exist" mark, so an empty parameter is not reported.
            /// </summary>
            public static CtrParam Empty
            {
                // Unit and Flag are set so that both buffers exist; in a default CtrParam they are
                // null.
                get { return new CtrParam { Val = -100001, Unit = string.Empty, Flag = string.Empty, Hideflag = CommonValue.COMMONVALUE_NO }; }
            }

            public float Val { get { return val; } set { val = value; } }
            public float High { get { return high; } set { high = value; } }
            public float Low { get { return low; } set { low = value; } }
            /// <summary>
            /// The setter replaces the whole buffer, tying its size to CRP_FLAG_COUNT.
            /// </summary>
            public string Unit { get { return GetString(unit); } set { unit = GetBytes(value, CRP_FLAG_COUNT); } }
            public string Flag { get { return GetString(flag); } set { flag = GetBytes(value, CRP_FLAG_COUNT); } }
            public CommonValue Hideflag { get { return hideflag; } set { hideflag = value; } }
        }

        /// <summary>
        /// One parameter of a query or correction reply.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct QueryCtrParam
        {
            [MarshalAs(UnmanagedType.I4)]
            IvdQueryParamType paramType;
            [MarshalAs(UnmanagedType.R4)]
            float val;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            byte[] unit;
            /// <summary>
            /// Unlike CtrParam, the flag here is an enum held as a 4-byte int rather than as text.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            CrpParamFlag flag;

            public static QueryCtrParam Empty
            {
                // Only ParamType and Unit are set; Val and Flag keep their zero defaults.
                get { return new QueryCtrParam { ParamType = IvdQueryParamType.QUERYTYPE_INVALID, Unit = string.Empty }; }
            }

            public IvdQueryParamType ParamType { get { return paramType; } set { paramType = value; } }
            public float Val { get { return val; } set { val = value; } }
            public string Unit { get { return GetString(unit); } set { unit = GetBytes(value, CRP_FLAG_COUNT); } }
            public CrpParamFlag Flag { get { return flag; } set { flag = value; } }
        }

        /// <summary>
        /// Sample and analysis information of a blood count result.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct CtrInfo
        {
            /// <summary>
            /// The buffer is 64 bytes, matching the literal 64 that the Serialno setter passes to
            /// GetBytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            byte[] serialno;
            [MarshalAs(UnmanagedType.I4)]
            Int32 innerID;
            /// <summary>
            /// Both this SizeConst and the SampleId setter use MAX_SAMPLEID_STR_LENGTH, so one
            /// constant controls both.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_SAMPLEID_STR_LENGTH)]
            byte[] sampleId;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            byte[] tester;
            /// <summary>
            /// The buffer is 32 bytes; the AnalyzeMode setter sizes it with CRP_FLAG_COUNT, which
            /// is 32.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            byte[] analyzeMode;
            /// <summary>
            /// The buffer is 128 bytes, matching the literal 128 in the ReferenceGropup setter.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
            byte[] referenceGropup;
            [MarshalAs(UnmanagedType.I4)]
            SampleItemType sampleItemType;
            [MarshalAs(UnmanagedType.I4)]
            SampleConfigType sampleConfigType;
            [MarshalAs(UnmanagedType.I4)]
            SampleMode sm;
            [MarshalAs(UnmanagedType.I4)]
            BloodMode bm;
            /// <summary>
            /// TubePosition and NativeDateTime are nested structs laid out inline, with no
            /// MarshalAs attribute.
            /// </summary>
            TubePosition position;
            NativeDateTime analyzeDateTime;
            [MarshalAs(UnmanagedType.I4)]
            CommonValue reagentdueflag;
            [MarshalAs(UnmanagedType.I4)]
            CommonValue hasTempAlarm;

            public static CtrInfo Empty
            {
                get
                {
                    // Allocates every text buffer, marks the sample and blood modes as invalid and
                    // clears both flags. InnerID, SampleItemType and SampleConfigType keep their
                    // zero defaults.
                    return new CtrInfo
                    {
                        Serialno = string.Empty, SampleId = string.Empty, Tester = string.Empty,
                        AnalyzeMode = string.Empty, ReferenceGropup = string.Empty,
                        Sm = SampleMode.SAMPLEMODE_INVALID, Bm = BloodMode.BLOODMODE_INVALID,
                        Position = TubePosition.Empty, AnalyzeDateTime = NativeDateTime.Empty,
                        Reagentdueflag = CommonValue.COMMONVALUE_NO, HasTempAlarm = CommonValue.COMMONVALUE_NO
                    };
                }
            }

            public string Serialno { get { return GetString(serialno); } set { serialno = GetBytes(value, 64); } }
            public Int32 InnerID { get { return innerID; } set { innerID = value; } }
            public string SampleId { get { return GetString(sampleId); } set { sampleId = GetBytes(value, MAX_SAMPLEID_STR_LENGTH); } }
            /// <summary>
            /// Tester is written with CRP_FLAG_COUNT, which is 32, matching its 32-byte buffer.
            /// </summary>
            public string Tester { get { return GetString(tester); } set { tester = GetBytes(value, CRP_FLAG_COUNT); } }
            public string AnalyzeMode { get { return GetString(analyzeMode); } set { analyzeMode = GetBytes(value, CRP_FLAG_COUNT); } }
            public string ReferenceGropup { get { return GetString(referenceGropup); } set { referenceGropup = GetBytes(value, 128); } }
            public SampleItemType SampleItemType { get { return sampleItemType; } set { sampleItemType = value; } }
            public SampleConfigType SampleConfigType { get { return sampleConfigType; } set { sampleConfigType = value; } }
            public SampleMode Sm { get { return sm; } set { sm = value; } }
            public BloodMode Bm { get { return bm; } set { bm = value; } }
            public TubePosition Position { get { return position; } set { position = value; } }
            public NativeDateTime AnalyzeDateTime { get { return analyzeDateTime; } set { analyzeDateTime = value; } }
            public CommonValue Reagentdueflag { get { return reagentdueflag; } set { reagentdueflag = value; } }
            public CommonValue HasTempAlarm { get { return hasTempAlarm; } set { hasTempAlarm = value; } }
        }

        /// <summary>
        /// Report parameters. The field names are the native names ParaNameWords maps, read by
        /// reflection.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct CtrReportpara
        {
            /// <summary>
            /// Declaration order is the native field order. Each CtrParam is laid out inline, so
            /// adding, removing or reordering a field shifts every later one. The fields are public
            /// so that GetFields in AllEmpty finds them.
            /// </summary>
            public CtrParam wbc, bas, basper, neu, neuper, eos, eosper, lym, lymper, mon, monper;
            public CtrParam retper, ret, irf, lfr, mfr, hfr;
            public CtrParam rbc, hgb, mcv, mch, mchc, rdwcv, rdwsd, hct, nrbc, nrbcper;
            public CtrParam plt, mpv, pdw, pct, plcr, plcc, imgcount, imgper, ipf, rhe;

            /// <summary>
            /// Empty is a property rather than a field, so AllEmpty leaves it alone and sets only
            /// the CtrParam fields.
            /// </summary>
            public static CtrReportpara Empty { get { return AllEmpty<CtrReportpara>(); } }
        }

        /// <summary>
        /// Research parameters, named as ParaNameWords maps them.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct CtrResearchpara
        {
            /// <summary>
            /// rhe appears in this block as well as in CtrReportpara; each block holds its own
            /// copy.
            /// </summary>
            public CtrParam plti, wbcd, ig, igper, hfc, hfcper, wbcb, wbcr, rbco, plto, wbcn, pdwsd;
            public CtrParam inr, inrper, micro, microper, macro, macroper, mrv, rhe;

            public static CtrResearchpara Empty { get { return AllEmpty<CtrResearchpara>(); } }
        }

        /// <summary>
        /// Internal parameters; no caller reads them.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct CtrInternalpara
        {
            /// <summary>
            /// No accessor reads this buffer; it only fills the block's 32 native bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            byte[] reserve;

            /// <summary>
            /// Allocates the 32 zero bytes explicitly, because a default instance leaves the array
            /// null.
            /// </summary>
            public static CtrInternalpara Empty { get { return new CtrInternalpara { reserve = new byte[32] }; } }
        }

        /// <summary>
        /// Alerts of a blood count result and its Q-flags (a graph of 4-byte ints).
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct CtrAlert
        {
            /// <summary>
            /// Number of meaningful entries at the front of flags. The Flags setter does not change
            /// it, so it must be set separately.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            int validCount;
            /// <summary>
            /// Each AbnormalType is marshalled as a 4-byte int within a fixed block of
            /// MAX_COMM_ALERT_COUNT entries.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_COMM_ALERT_COUNT, ArraySubType = UnmanagedType.I4)]
            AbnormalType[] flags;
            CtrGraph qflags;

            public static CtrAlert Empty
            {
                get { return new CtrAlert { validCount = 0, flags = new AbnormalType[MAX_COMM_ALERT_COUNT], qflags = CtrGraph.Empty }; }
            }

            public int ValidCount { get { return validCount; } set { validCount = value; } }
            /// <summary>
            /// The setter starts from MAX_COMM_ALERT_COUNT slots of ABNORMAL_ALERT_NONE and copies
            /// the given array over the front, so with 3 flags, slots 3 onward stay NONE. The field
            /// is replaced before the copy, so if the copy throws on a null or too-long array, the
            /// old flags are already gone.
            /// </summary>
            public AbnormalType[] Flags { get { return flags; } set { flags = Enumerable.Repeat(AbnormalType.ABNORMAL_ALERT_NONE, MAX_COMM_ALERT_COUNT).ToArray(); Array.Copy(value, flags, value.Length); } }
            public CtrGraph Qflags { get { return qflags; } set { qflags = value; } }
        }

        /// <summary>
        /// A histogram or flag block held in native memory: Len bytes at Data, Metalen bytes per
        /// element.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct CtrGraph
        {
            /// <summary>
            /// A total byte count rather than an element count. The number of elements is Len /
            /// Metalen, so Len 1024 with Metalen 4 gives 256 elements.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            int len;
            [MarshalAs(UnmanagedType.I4)]
            int metalen;
            /// <summary>
            /// Only the address is copied with the struct. The memory behind it is neither
            /// allocated nor freed here, so it must stay alive while Data is read.
            /// </summary>
            IntPtr data;

            /// <summary>
            /// Zero lengths with a null pointer describe a block with no data.
            /// </summary>
            public static CtrGraph Empty { get { return new CtrGraph { Len = 0, Metalen = 0, Data = IntPtr.Zero }; } }

            public int Len { get { return len; } set { len = value; } }
            public int Metalen { get { return metalen; } set { metalen = value; } }
            public IntPtr Data { get { return data; } set { data = value; } }
        }

        /// <summary>
        /// Returns a T whose public CtrParam fields all hold CtrParam.Empty. Fields of any other
        /// type keep their default values.
        /// </summary>
        static T AllEmpty<T>() where T : struct
        {
            // T is boxed into an object so that FieldInfo.SetValue changes this one copy. SetValue
            // on an unboxed struct would change only a temporary box, and the changes would be
            // lost.
            object paras = new T();
            // GetFields() returns only public fields, so a CtrParam field that is not public would
            // keep its default.
            foreach (var field in typeof(T).GetFields().Where(f => f.FieldType == typeof(CtrParam)))
            {
                field.SetValue(paras, CtrParam.Empty);
            }
            // Unboxing returns the copy whose fields were set above.
            return (T)paras;
        }
    }
}
