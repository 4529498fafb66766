/*
 * Declares managed mirrors of native data-transfer structures for QC single-file settings and
 * their acknowledgement, A1c results, chromatograms and device capability, together with the enums
 * and callback signatures shared with the native layer. Private fields carry MarshalAs attributes
 * that fix each binary size, while public properties translate between those raw fields and .NET
 * forms: bool to a CommonValue status, string to a byte buffer through GenericNativeDefine, and
 * short arrays to full-length tables padded with empty entries. Each Empty factory fills every
 * member through these setters, so the nested arrays exist before marshaling. The count fields
 * beside each padded table are independent of it and are set separately. Enum values are part of
 * the same binary contract, so their order and explicit numbers decide what the native side reads.
 */
namespace Quavito.Hematology.Libcommport
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Text;
    using Utility;

    public partial class DataTransNativeMethods : CommportGenericNativeDefine
    {
        public partial struct CmdSetCommonQcLjSingleFile
        {
            /// <summary>
            /// These accessors read and write fields declared in another part of this partial
            /// struct; apart from Useable, the Reserve strings and ChannelsLimitInfo, they pass
            /// values through unchanged.
            /// </summary>
            public BloodMode Bm { get { return bm; } set { bm = value; } }
            public int Total { get { return total; } set { total = value; } }
            public int CurrentNo { get { return currentNo; } set { currentNo = value; } }
            public bool Useable
            {
                // Useable reads true only when the stored value equals COMMONVALUE_YES, so any
                // other stored value reads as false; writing false always stores COMMONVALUE_NO.
                get { return useable == CommonValue.COMMONVALUE_YES; }
                set { useable = value ? CommonValue.COMMONVALUE_YES : CommonValue.COMMONVALUE_NO; }
            }
            public int FileNo { get { return fileNo; } set { fileNo = value; } }
            public QcLevel Level { get { return level; } set { level = value; } }
            public QcType QcType { get { return type; } set { type = value; } }
            public QcSubjectType SubType { get { return subType; } set { subType = value; } }
            /// <summary>
            /// Each Reserve string is turned into a byte buffer by GenericNativeDefine.GetBytes
            /// with CRP_FLAG_COUNT as the size on write, and decoded back through GetString on
            /// read, so callers only ever handle the string form.
            /// </summary>
            public string Reserve1 { get { return GenericNativeDefine.GetString(reserve1); } set { reserve1 = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); } }
            public string Reserve2 { get { return GenericNativeDefine.GetString(reserve2); } set { reserve2 = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); } }
            public string Reserve3 { get { return GenericNativeDefine.GetString(reserve3); } set { reserve3 = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); } }
            public string Reserve4 { get { return GenericNativeDefine.GetString(reserve4); } set { reserve4 = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); } }
            public int ChannelValidCount { get { return channelValidCount; } set { channelValidCount = value; } }
            public CommonQcChannelLimitInfo[] ChannelsLimitInfo
            {
                get { return channelsLimitInfo; } 
                set {
                    // The setter always builds a 10-slot array prefilled with
                    // CommonQcChannelLimitInfo.Empty and copies the caller's entries over the
                    // front; passing 3 entries yields slots 0 to 2 from the caller and 7 Empty
                    // slots after them. Array.Copy throws for a null value or for more than 10
                    // entries. ChannelValidCount is not changed here and must be set on its own.
                    var temp = Enumerable.Range(0, 10).Select(i => CommonQcChannelLimitInfo.Empty).ToArray();
                    Array.Copy(value, temp, value.Length);
                    channelsLimitInfo = temp; 
                }
            }
        }

        /// <summary>
        /// Acknowledgement for a QC single-file set command: a status word, serial number, error
        /// text and four reserved text fields, each text held in a byte buffer whose length is
        /// fixed by its MarshalAs size.
        /// </summary>
        public struct AckSetCommonQcLjSingleFile
        {
            /// <summary>
            /// The status is marshaled as a 4-byte integer holding a CommonValue member.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            CommonValue st;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64, ArraySubType = UnmanagedType.I1)]
            byte[] serialno;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256, ArraySubType = UnmanagedType.I1)]
            byte[] error;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            byte[] reserve1;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            byte[] reserve2;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            byte[] reserve3;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            byte[] reserve4;

            public static DataTransNativeMethods.AckSetCommonQcLjSingleFile Empty
            {
                get
                {
                    // Empty goes through the property setters, so every buffer is produced by
                    // GetBytes from an empty string instead of being left null as in
                    // default(AckSetCommonQcLjSingleFile).
                    return new AckSetCommonQcLjSingleFile {
                        St = false, SerialNo = string.Empty, Error = string.Empty, Reserve1 = string.Empty, Reserve2 = string.Empty, Reserve3 = string.Empty, Reserve4 = string.Empty 
                    };
                }
            }

            /// <summary>
            /// St reads true only for COMMONVALUE_OK; every other status reads false. Writing maps
            /// true to COMMONVALUE_OK and false to COMMONVALUE_FAIL.
            /// </summary>
            public bool St { get { return st == CommonValue.COMMONVALUE_OK; } set { st = value ? CommonValue.COMMONVALUE_OK : CommonValue.COMMONVALUE_FAIL; } }
            public string SerialNo { get { return GenericNativeDefine.GetString(serialno); } set { serialno = GenericNativeDefine.GetBytes(value, 64); } }
            /// <summary>
            /// SerialNo and Error pass 64 and 256 to GetBytes, the same sizes declared for their
            /// buffers above.
            /// </summary>
            public string Error { get { return GenericNativeDefine.GetString(error); } set { error = GenericNativeDefine.GetBytes(value, 256); } }
            public string Reserve1 { get { return GenericNativeDefine.GetString(reserve1); } set { reserve1 = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); } }
            public string Reserve2 { get { return GenericNativeDefine.GetString(reserve2); } set { reserve2 = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); } }
            public string Reserve3 { get { return GenericNativeDefine.GetString(reserve3); } set { reserve3 = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); } }
            public string Reserve4 { get { return GenericNativeDefine.GetString(reserve4); } set { reserve4 = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); } }
        }

        /// <summary>
        /// Parameter block of an A1c result: a count of valid entries followed by a fixed table of
        /// 20 CommonParam slots.
        /// </summary>
        public struct A1cCtrPara
        {
            [MarshalAs(UnmanagedType.I4)]
            int validCount;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20, ArraySubType = UnmanagedType.I1)]
            CommonParam[] param;

            public static A1cCtrPara Empty
            {
                get
                {
                    // Empty passes a zero-length array, so Result ends up as 20 CommonParam.Empty
                    // slots while ValidCount is 0.
                    return new A1cCtrPara { ValidCount = 0, Result = new CommonParam[0] };
                }
            }

            public int ValidCount { get { return validCount; } set { validCount = value; } }
            public CommonParam[] Result
            {
                get { return param; }
                set
                {
                    // The setter replaces the table with 20 CommonParam.Empty slots and copies the
                    // given entries to the front; for example 5 results fill slots 0 to 4 and
                    // leave 15 Empty slots. More than 20 entries or a null value make Array.Copy
                    // throw. ValidCount is independent and is not updated here.
                    param = Enumerable.Repeat(CommonParam.Empty, 20).ToArray();
                    Array.Copy(value, param, value.Length);
                }
            }
        }

        /// <summary>
        /// Chromatogram of an A1c result: axis maxima, up to 500 wave samples and 500 baseline
        /// samples with their valid counts, the total area and up to 50 peak records.
        /// </summary>
        public struct A1cCtrChromato
        {
            [MarshalAs(UnmanagedType.I4)]
            int maxAxisX;
            [MarshalAs(UnmanagedType.I4)]
            int maxAxisY;
            [MarshalAs(UnmanagedType.I4)]
            int validWaveCount;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 500, ArraySubType = UnmanagedType.R4)]
            float[] wave;
            [MarshalAs(UnmanagedType.I4)]
            int validBaseLineCount;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 500, ArraySubType = UnmanagedType.R4)]
            float[] baseLine;
            [MarshalAs(UnmanagedType.R4)]
            float totalArea;
            [MarshalAs(UnmanagedType.I4)]
            int peakCount;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 50, ArraySubType = UnmanagedType.I1)]
            ChromatoGramPeakData[] peaks;
     
            public static A1cCtrChromato Empty
            {
                get
                {
                    return new A1cCtrChromato
                    {
                        MaxAxisX = 0, MaxAxisY = 0, ValidWaveCount = 0, Wave = new float[0], ValidBaseLineCount = 0, BaseLine = new float[0], TotalArea = 0, PeakCount = 0, Peaks = new ChromatoGramPeakData[0]
                    };
                }
            }

            public int MaxAxisX { get { return maxAxisX; } set { maxAxisX = value; } }
            public int MaxAxisY { get { return maxAxisY; } set { maxAxisY = value; } }
            public int ValidWaveCount { get { return validWaveCount; } set { validWaveCount = value; } }
            /// <summary>
            /// Wave and BaseLine setters always allocate 500 zeros and copy the input to the front;
            /// a 120-sample wave gives 120 copied values followed by 380 zeros, and ValidWaveCount
            /// (or ValidBaseLineCount) has to be set to 120 separately, since the setters never
            /// touch the counts. Input longer than 500 or null makes Array.Copy throw.
            /// </summary>
            public float[] Wave { get { return wave; } set { wave = Enumerable.Repeat(0.0f, 500).ToArray(); Array.Copy(value, wave, value.Length); } }
            public int ValidBaseLineCount { get { return validBaseLineCount; } set { validBaseLineCount = value; } }
            public float[] BaseLine { get { return baseLine; } set { baseLine = Enumerable.Repeat(0.0f, 500).ToArray(); Array.Copy(value, baseLine, value.Length); } }
            public float TotalArea { get { return totalArea; } set { totalArea = value; } }
            public int PeakCount { get { return peakCount; } set { peakCount = value; } }
            /// <summary>
            /// Peaks is padded the same way to 50 entries with ChromatoGramPeakData.Empty;
            /// PeakCount is set on its own.
            /// </summary>
            public ChromatoGramPeakData[] Peaks { get { return peaks; } set { peaks = Enumerable.Repeat(ChromatoGramPeakData.Empty, 50).ToArray(); Array.Copy(value, peaks, value.Length); } }
        }

        /// <summary>
        /// One chromatogram peak: its type, retention time, area, area percentage, and start and
        /// end times.
        /// </summary>
        public struct ChromatoGramPeakData
        {
            [MarshalAs(UnmanagedType.I4)]
            ChromatoPeekType type;
            [MarshalAs(UnmanagedType.R4)]
            float rTime;
            [MarshalAs(UnmanagedType.R4)]
            float area;
            [MarshalAs(UnmanagedType.R4)]
            float areaPercent;
            [MarshalAs(UnmanagedType.R4)]
            float startTime;
            [MarshalAs(UnmanagedType.R4)]
            float endTime;

            public static ChromatoGramPeakData Empty
            {
                get
                {
                    // An empty peak is typed CHROMATO_INVALID, which is also the zero value of
                    // ChromatoPeekType, with every time and area at zero.
                    return new ChromatoGramPeakData
                    {
                        Type = ChromatoPeekType.CHROMATO_INVALID, RTime = 0, Area = 0, AreaPercent = 0, StartTime = 0, EndTime = 0
                    };
                }
            }

            public ChromatoPeekType Type { get { return type; } set { type = value; } }
            public float RTime { get { return rTime; } set { rTime = value; } }
            public float Area { get { return area; } set { area = value; } }
            public float AreaPercent { get { return areaPercent; } set { areaPercent = value; } }
            public float StartTime { get { return startTime; } set { startTime = value; } }
            public float EndTime { get { return endTime; } set { endTime = value; } }
        }

        public struct EvtA1cCtr
        {
            /// <summary>
            /// With no explicit layout attribute a C# struct uses sequential layout, so these
            /// nested blocks are marshaled in this declaration order; reordering the fields changes
            /// the binary layout.
            /// </summary>
            CommonCtrInfo info;
            CommonCtrAlert alert;
            A1cCtrPara param;
            A1cCtrChromato chromato;
            CommonCtrReagentInfo reagent;

            public static EvtA1cCtr Empty
            {
                get
                {
                    // Empty builds each nested block from its own Empty so every fixed array
                    // inside is allocated. Reagent is assigned through its field here rather than
                    // its property, to the same effect.
                    return new EvtA1cCtr
                    {
                        Info = CommonCtrInfo.Empty, Alert = CommonCtrAlert.Empty, Param = A1cCtrPara.Empty, Chromato = A1cCtrChromato.Empty, reagent = CommonCtrReagentInfo.Empty
                    };
                }
            }

            public CommonCtrInfo Info { get { return info; } set { info = value; } }
            public CommonCtrAlert Alert { get { return alert; } set { alert = value; } }
            public A1cCtrPara Param { get { return param; } set { param = value; } }
            public A1cCtrChromato Chromato { get { return chromato; } set { chromato = value; } }
            public CommonCtrReagentInfo Reagent { get { return reagent; } set { reagent = value; } }

            public override string ToString()
            {
                // Only the info block is printed, formatted with the current culture; alert,
                // parameter, chromatogram and reagent data are left out of the text.
                return string.Format(CultureInfo.CurrentCulture, "EvtA1cCtr(info={0})", info);
            }
        }

        /// <summary>
        /// Capability report of an A1c device: a 64-byte serial number and a 32-byte buffer holding
        /// the QC analysis modes as text.
        /// </summary>
        public struct EvtA1cIvdCapability
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64, ArraySubType = UnmanagedType.I1)]
            byte[] serialno;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            byte[] qcAnalysisMode;

            public static EvtA1cIvdCapability Empty
            {
                get
                {
                    return new EvtA1cIvdCapability { Serialno = string.Empty, QCAnalyseModes = string.Empty };
                }
            }

            public string Serialno { get { return GenericNativeDefine.GetString(serialno); } set { serialno = GenericNativeDefine.GetBytes(value, 64); } }
            /// <summary>
            /// The modes text is sized by CRP_FLAG_COUNT when written, while the serial number uses
            /// the literal 64.
            /// </summary>
            public string QCAnalyseModes { get { return GenericNativeDefine.GetString(qcAnalysisMode); } set { qcAnalysisMode = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); } }

            public override string ToString()
            {
                return string.Format(CultureInfo.CurrentCulture, "EvtA1cIvdCapability(Serialno={0}, QCAnalyseModes={1}", Serialno, QCAnalyseModes);
            }
        }

        /// <summary>
        /// 报警类型
        /// </summary>
        public enum AbnormalType
        {
            /// <summary>
            /// 无报警信息
            /// </summary>
            ABNORMAL_ALERT_NONE,

            /// <summary>
            /// 上样注横故障
            /// </summary>
            ABNORMAL_ALERT_SYSTEM_ERROR,

            /// <summary>
            /// 吸样不足
            /// </summary>
            ABNORMAL_ALERT_ASPIRATION_LACK,

            /// <summary>
            /// 吸样致命异常
            /// </summary>
            ABNORMAL_ALERT_ASPIRATION_ERROR,

            /// <summary>
            /// 状态告警
            /// </summary>
            ABNORMAL_ALERT_STATUS_LIMIT,

            /// <summary>
            /// WBC 报警
            /// </summary>
            ABNORMAL_ALERT_DIFF_ANALYSIS_ABN,
            /// <summary>
            /// Members without an explicit value take the previous value plus one, counting from 0
            /// at ABNORMAL_ALERT_NONE, so this member is 6; inserting or removing any member above
            /// shifts every later value, and the native side must read the same numbers.
            /// </summary>
            ABNORMAL_ALERT_BASO_ANALYSIS_ABN,
            ABNORMAL_ALERT_NRBC_ANALYSIS_ABN,
            ABNORMAL_ALERT_WNB_ANALYSIS_ABN,
            ABNORMAL_ALERT_RBC_RESIST,
            ABNORMAL_ALERT_WBC_SCATTER_ABNORMAL,
            ABNORMAL_ALERT_NRBC_SCATTER_ABNORMAL,
            ABNORMAL_ALERT_WNB_SCATTER_ABNORMAL,
            ABNORMAL_ALERT_WBC_BLASTS,
            ABNORMAL_ALERT_WBC_LYMPHOBLASTS,
            ABNORMAL_ALERT_WBC_IMMATURE_GRAN,
            ABNORMAL_ALERT_WBC_ATYPICAL_LYMPH,
            ABNORMAL_ALERT_WBC_NRBC,
            ABNORMAL_ALERT_WBC_LEFT_SHIFT,
            ABNORMAL_ALERT_WBC_LIPID_PARTICLES,
            ABNORMAL_ALERT_WBC_NRBC_PRESENT,
            ABNORMAL_ALERT_WBC_FRAGMENTS,
            ABNORMAL_ALERT_WBC_BASOPHILIA,
            ABNORMAL_ALERT_WBC_EOSINOPHILIA,
            ABNORMAL_ALERT_WBC_MONOCYTOSIS,
            ABNORMAL_ALERT_WBC_LYMPHOCYOSIS,
            ABNORMAL_ALERT_WBC_LYMPHOPENIA,
            ABNORMAL_ALERT_WBC_NEUTROPHILIA,
            ABNORMAL_ALERT_WBC_NEUTROPENIA,
            ABNORMAL_ALERT_WBC_LEUKOCYTOSIS,
            ABNORMAL_ALERT_WBC_LEUKOCYTOPENIA,
            ABNORMAL_ALERT_WBC_PANCYTOPENIA,

            /// <summary>
            /// RBC 报警
            /// </summary>
            ABNORMAL_ALERT_RBC_ANALYSIS_ABN,
            ABNORMAL_ALERT_HGB_ANALYSIS_ABN,
            ABNORMAL_ALERT_RET_ANALYSIS_ABN,

            ABNORMAL_ALERT_RBC_CLOG,
            ABNORMAL_ALERT_HGB_INTERFERE,
            ABNORMAL_ALERT_RBC_AGGULUTINATION,
            ABNORMAL_ALERT_RBC_FRAGMENTS,
            ABNORMAL_ALERT_RBC_INFECTED,
            ABNORMAL_ALERT_RBC_DIMORPHIC_POPULATION,
            ABNORMAL_ALERT_RBC_HISTOGRAM_ABN,
            ABNORMAL_ALERT_RET_SCATTER_ABN,
            ABNORMAL_ALERT_RBC_ANISOCYTOSIS,
            ABNORMAL_ALERT_HYPOCHROMIA,
            ABNORMAL_ALERT_IRON_DEFICIENCY,
            ABNORMAL_ALERT_RBC_MACROCYTOSIS,
            ABNORMAL_ALERT_RBC_MICROCYTOSIS,
            ABNORMAL_ALERT_ANEMIA,
            ABNORMAL_ALERT_RBC_ERYTHROCYTOSIS,
            ABNORMAL_ALERT_RETICULOCYTOSIS,
            ABNORMAL_ALERT_RBC_HIGHMCHC,
            ABNORMAL_ALERT_RBC_LOWMCHC,

            /// <summary>
            /// PLT 报警
            /// </summary>
            ABNORMAL_ALERT_PLT_ANALYSIS_ABN,
            ABNORMAL_ALERT_PLTO_ANALYSIS_ABN,
            ABNORMAL_ALERT_PLT_CLUMP,
            ABNORMAL_ALERT_PLT_SCATTER_ABN,
            ABNORMAL_ALERT_PLT_HISTOGRAM_ABN,
            ABNORMAL_ALERT_PLT_THROMBOCYTOSIS,
            ABNORMAL_ALERT_PLT_THROMBOCYTOPENIA,
            ABNORMAL_ALERT_PLT_MACROCYTOSIS,
            ABNORMAL_ALERT_PLT_MICROCYTOSIS,
            /// <summary>
            /// ABNORMAL_ALERT_PLT_GIANT is 62, the end of the run counted from zero; the next
            /// member is pinned at 500, so 63 to 499 carry no name here.
            /// </summary>
            ABNORMAL_ALERT_PLT_GIANT,

            /// <summary>
            /// CRP 报警
            /// </summary>
            ABNORMAL_CRP_ALERT_ABSORBFAIL = 500,
            /// <summary>
            /// These follow the explicit 500: ANALYZEFAIL is 501, HCTINPUT 502, NEEDCALI 503, and
            /// ASPIRATIONABNORMAL below is 504.
            /// </summary>
            ABNORMAL_CRP_ALERT_ANALYZEFAIL,
            ABNORMAL_CRP_ALERT_HCTINPUT,
            ABNORMAL_CRP_ALERT_NEEDCALI,

            /// <summary>
            /// 吸脱头报警信息
            /// </summary>
            ABNORMAL_ALERT_ASPIRATIONABNORMAL,

            /// <summary>
            /// The A1c alerts continue the count, from CHRO_HIGH_AREA at 505 to
            /// HB_VARIANT_SUSPECTED at 521.
            /// </summary>
            ABNORMAL_A1C_CHRO_HIGH_AREA,
            ABNORMAL_A1C_CHRO_LOW_AREA,
            ABNORMAL_A1C_SA1C_PEAK,
            ABNORMAL_A1C_HBA0_PEAK,

            /// <summary>
            /// 色谱峰超过若干个
            /// </summary>
            ABNORMAL_A1C_PEAK_NUM,
            ABNORMAL_A1C_CHRO_ABN,
            ABNORMAL_A1C_SA1C_EARLY,
            ABNORMAL_A1C_SA1C_LATE,
            ABNORMAL_A1C_HBA0_EARLY,
            ABNORMAL_A1C_HBA0_LATE,
            ABNORMAL_A1C_ANALYSIS_ABN,
            ABNORMAL_A1C_SIGNAL_ABN,
            ABNORMAL_A1C_HBE_SUSPECTED,
            ABNORMAL_A1C_HBD_SUSPECTED,
            ABNORMAL_A1C_HBS_DETECTED,
            ABNORMAL_A1C_HBC_DETECTED,
            ABNORMAL_A1C_HB_VARIANT_SUSPECTED,

            /// <summary>
            /// The explicit 522 equals the value the count already reaches here, so it pins this
            /// position; adding a member between 500 and this line would give two names the same
            /// value, which C# accepts without error.
            /// </summary>
            ABNORMAL_CS_ALERT_PROZONE_ABN = 522,

            /// <summary>
            /// Values continue from 522: SAA_ANALYSIS_ABN is 523 and
            /// ABNORMAL_ALERT_BAND_NEU_SUSPECTED at the end is 530.
            /// </summary>
            ABNORMAL_ALERT_SAA_ANALYSIS_ABN,
            ABNORMAL_SCAN_WBC_LOW,
            ABNORMAL_SCAN_ARTIFACT_HIGH,

            /// <summary>
            /// ESR报警
            /// </summary>
            ABNORMAL_ESR_ANALYSIS_ABN,

            /// <summary>
            /// PLTH histogram report whether abnormal
            /// </summary>
            ABNORMAL_PLTH_HIST_ABN,

            /// <summary>
            /// SAA校准告警信息
            /// </summary>
            ABNORMAL_ALERT_SAA_NEEDCALI,

            /// <summary>
            /// 吸样失败，上样针堵塞
            /// </summary>
            ABNORMAL_ALERT_NEEDLE_BLOCK,

            /// <summary>
            /// 疑似杆状核中性粒细胞
            /// </summary>
            ABNORMAL_ALERT_BAND_NEU_SUSPECTED,
        }

        public enum AgeUnit
        {
            /// <summary>
            /// AGEUNIT_NONE is 0, so a zeroed or default value reads as no unit.
            /// </summary>
            AGEUNIT_NONE,
            AGEUNIT_YEAR,
            AGEUNIT_MONTH,
            AGEUNIT_WEEK,
            AGEUNIT_DAY,
            AGEUNIT_HOUR
        }

        public enum BloodMode
        {
            //样本类型
            BLOODMODE_INVALID = -1,
            /// <summary>
            /// Because INVALID is -1, WB is 0 and is what default(BloodMode) or a zero-filled
            /// native field yields; an unset mode therefore reads as whole blood, not as INVALID.
            /// </summary>
            BLOODMODE_WB, //全血
            BLOODMODE_PD, //预稀释
            BLOODMODE_BD, //体液
            BLOODMODE_QC, //质控样本
            BLOODMODE_MICROWB, //微量WB
            BLOODMODE_CAP,
        }

        [Flags]
        public enum CRPFlag
        {
            /// <summary>
            /// Bit flags combine with |, e.g. DISP_DOUBT | DISP_ABOVE_LINE is 3. DISP_NORMAL is
            /// zero and means no bit set, so Enum.HasFlag(DISP_NORMAL) is true for any value; test
            /// for it with equality instead.
            /// </summary>
            DISP_NORMAL = 0,
            DISP_DOUBT = ( 1 << 0 ),
            DISP_ABOVE_LINE = ( 1 << 1 ),
            DISP_UNDER_LINE = ( 1 << 2 ),
            DISP_BEYOUNDSHOW = ( 1 << 3 ),
            DISP_MASK = ( 1 << 4 ),
            DISP_TEMPALARM = ( 1 << 5 ),
            /// <summary>
            /// refer crp data center, this flag identify correct when corresponding "use defalut correct" is Yes
            /// </summary>
            DISP_DEFAULT_CORRECT = ( 1 << 6 ),
        }

        /// <summary>
        /// Callback signatures use the Cdecl convention, and each ref struct parameter is marshaled
        /// from the native struct into the managed type on every call. A delegate instance handed
        /// to native code as a function pointer must stay referenced on the managed side for as
        /// long as native code may call it, otherwise the garbage collector can reclaim it.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void CallbackDataCenterNotifyA1CCtrArrived(IntPtr center, ref EvtA1cCtr ctr);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void CallbackDataCenterNotifyCRPArrived(IntPtr center, ref CtrCRP crp);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void CallbackDataCenterNotifyCRPQCRArrived(IntPtr center, ref EvtQcCrpr qcr);

        /// <summary>
        /// The Common variants receive the event as a raw pointer, so the handler itself decides
        /// how to read the data behind evt, for example with Marshal.PtrToStructure.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void CallbackDataCenterNotifyCommonCtrArrived(IntPtr center, IntPtr evt);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void CallbackDataCenterNotifyCommonQcrArrived(IntPtr center, IntPtr evt);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void CallbackDataCenterNotifyCtrArrived(IntPtr center, ref EvtBloodCtr ctr);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void CallbackDataCenterNotifyQCRArrived(IntPtr center, ref EvtBloodQcr qcr);

        /// <summary>
        /// 数据传输协议通道号
        /// </summary>
        [Flags]
        public enum ChannelType
        {
            /// <summary>
            /// DEFAULT (0) means no channel; CHANNEL1 to CHANNEL4 use bits 0 to 3 and the SAA
            /// channels bits 4 and 5, so CHANNEL1 | SAACHANNEL1 is 0x11.
            /// </summary>
            DEFAULT = 0x00,
            CHANNEL1 = ( 1 << 0 ),
            CHANNEL2 = ( 1 << 1 ),
            CHANNEL3 = ( 1 << 2 ),
            CHANNEL4 = ( 1 << 3 ),
            SAACHANNEL1 = ( 1 << 4 ),
            SAACHANNEL2 = ( 1 << 5 ),
        }

        public enum ChromatoPeekType
        {
            /// <summary>
            /// CHROMATO_INVALID is 0, the same value a cleared or zero-filled peak record carries.
            /// </summary>
            CHROMATO_INVALID,
            CHROMATO_A1A,
            CHROMATO_A1B,
            CHROMATO_F, /*峰表中没有不稳定HbA1c和AGE的数据*/
            CHROMATO_LA1C,
            CHROMATO_SA1C,
            CHROMATO_A0,
            /// <summary>
            /// P00 through P15 are consecutive, 7 to 22, so a numbered peak's value is CHROMATO_P00
            /// plus its index; CHROMATO_D follows at 23.
            /// </summary>
            CHROMATO_P00,
            CHROMATO_P01,
            CHROMATO_P02,
            CHROMATO_P03,
            CHROMATO_P04,
            CHROMATO_P05,
            CHROMATO_P06,
            CHROMATO_P07,
            CHROMATO_P08,
            CHROMATO_P09,
            CHROMATO_P10,
            CHROMATO_P11,
            CHROMATO_P12,
            CHROMATO_P13,
            CHROMATO_P14,
            CHROMATO_P15,
            CHROMATO_D,
            CHROMATO_S,
            CHROMATO_C,
            CHROMATO_VARIANT
        }


        public enum CrpAlertType
        {
            /// <summary>
            /// FLAG_CRP_ALERT_MIN and FLAG_CRP_ALERT_ABSORBFAIL share the value 0; the four alerts
            /// run 0 to 3 in the same order as the ABNORMAL_CRP_ALERT members of AbnormalType,
            /// which run 500 to 503.
            /// </summary>
            FLAG_CRP_ALERT_MIN = 0,
            FLAG_CRP_ALERT_ABSORBFAIL = FLAG_CRP_ALERT_MIN,
            FLAG_CRP_ALERT_ANALYZEFAIL,
            FLAG_CRP_ALERT_HCTINPUT,
            FLAG_CRP_ALERT_NEEDCALI
        }

        [Flags]
        public enum CrpParamFlag
        {
            DEFAULT = 0,
            /// <summary>
            /// DEFAULT means no bit; ABSORBFAIL is 1 and R is 2, so both together are 3.
            /// </summary>
            CRP_PARAM_FLAG_ABSORBFAIL = ( 1 << 0 ),
            CRP_PARAM_FLAG_R = ( 1 << 1 )
        }

        /// <summary>
        /// 数据协议控制消息定义
        /// </summary>
        public enum CtrlName
        {
            /// <summary>
            /// 握手
            /// </summary>
            CTRLNAME_HANDSHAKE,

            /// <summary>
            /// 设置
            /// </summary>
            CTRLNAME_SET,

            /// <summary>
            /// 查询样本信息或结果
            /// </summary>
            CTRLNAME_QUERYWORKLIST,
            /// <summary>
            /// Values are positional: HANDSHAKE 0, SET 1, QUERYWORKLIST 2, ASYNCQUERYWORKLIST 3,
            /// QUERYPARAMRESULT 4; inserting a member shifts every later value.
            /// </summary>
            CTRLNAME_ASYNCQUERYWORKLIST,
            CTRLNAME_QUERYPARAMRESULT
        }

        /// <summary>
        /// 性别
        /// </summary>
        public enum GenderType
        {
            /// <summary>
            /// 无
            /// </summary>
            GENDER_NONE,

            /// <summary>
            /// 男
            /// </summary>
            GENDER_MALE,

            /// <summary>
            /// 女
            /// </summary>
            GENDER_FEMALE,

            /// <summary>
            /// 未知
            /// </summary>
            GENDER_UNKNOWN

        }

        public enum HistoType
        {
            /// <summary>
            /// HISTO_NONE is 0, the value of an unset histogram type.
            /// </summary>
            HISTO_NONE,
            HISTO_WBC,
            HISTO_RBC,
            HISTO_PLT,
            HISTO_EOS
        }

        /// <summary>
        /// ivd qc channel type
        /// </summary>
        /// <remarks>
        /// For binary
        /// </remarks>
        public enum IVDQcChannelType
        {
            /// <summary>
            /// Each member is a distinct bit so channels can be OR-ed together, but without a
            /// [Flags] attribute ToString of a combination such as ChannelType_BloodRoutine |
            /// ChannelType_CRP prints the number 3 rather than the member names.
            /// </summary>
            ChannelType_None = 0,
            ChannelType_BloodRoutine = 1 << 0,
            ChannelType_CRP = 1 << 1,
            ChannelType_BodyFluid = 1 << 2,
            ChannelType_A1c_S = 1 << 3,
            ChannelType_A1c_E = 1 << 4,
            ChannelType_A1c_V = 1 << 5,
        }

        /// <summary>
        /// CRP类型（68/30）
        /// </summary>
        public enum IVDType
        {
            /// <summary>
            /// 30
            /// </summary>
            IVDTYPE_CRP = 0,
            /// <summary>
            /// 68
            /// </summary>
            IVDTYPE_68SERIOUS = 1,
        }
    }
}
