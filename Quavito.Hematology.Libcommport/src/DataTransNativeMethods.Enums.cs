/*
 * Defines the integer-backed enumerations and two pointer-carrying structs of the partial
 * DataTransNativeMethods class, along with extension helpers that copy histogram, graph and
 * scatter data out of those structs into managed arrays and lists. Each helper reads a count or
 * length field, returns an empty result or null when that count, length or pointer shows nothing
 * to read, and otherwise copies with Array.Copy, LINQ or Marshal.Copy. GetDimensions builds
 * CommonScatterDimension values, whose equality compares both type and max. Most enums take
 * implicit values from their position, so inserting or reordering a member renumbers every member
 * after it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;

using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Libcommport
{
    public partial class DataTransNativeMethods : CommportGenericNativeDefine
    {
        /// <summary>
        /// Values are implicit, starting at 0 for INSTRUMENT_INVALID and rising by one per member,
        /// so a member added anywhere but the end shifts the numbers of all later members.
        /// </summary>
        public enum InstrumentType
        {
            INSTRUMENT_INVALID,
            INSTRUMENT_6000,
            INSTRUMENT_6000PLUS,
            INSTRUMENT_6100,
            INSTRUMENT_6100PLUS,
            INSTRUMENT_6200,
            INSTRUMENT_6800PLUS,
            INSTRUMENT_7500,
            INSTRUMENT_7500N,
            INSTRUMENT_7500R,
            INSTRUMENT_7500NR,
            INSTRUMENT_7500CRP,
            INSTRUMENT_7500NCRP,
            INSTRUMENT_7500RCRP,
            INSTRUMENT_7500NRCRP,
            INSTRUMENT_CRP,
            INSTRUMENT_H50,
            INSTRUMEMT_7500BCS,
            INSTRUMENT_7500NCS,
            INSTRUMENT_7500RCS,
            INSTRUMENT_7500NRCS,
            INSTRUMENT_7300BCRP,
            INSTRUMENT_7300NCRP,
            INSTRUMENT_7300RCRP,
            INSTRUMENT_7300NRCRP,
            INSTRUMENT_7300NCS,
            INSTRUMENT_7300NRCS,
            INSTRUMENT_7600NCS,
            INSTRUMENT_7600NRCS,
            //MC-80
            INSTRUMENT_MC80,
            INSTRUMENT_MC82,
            INSTRUMENT_MC100i,
            INSTRUMENT_MC120i,
            /// <summary>
            /// The BC7M members come in blocks of six with the same suffix order (OV, CRP_OV,
            /// CS_OV, AT, CRP_AT, CS_AT), so a member's offset inside its block means the same
            /// thing in every block.
            /// </summary>
            INSTRUMENT_BC7M_INTERNAL_B_OV,
            INSTRUMENT_BC7M_INTERNAL_B_CRP_OV,
            INSTRUMENT_BC7M_INTERNAL_B_CS_OV,
            INSTRUMENT_BC7M_INTERNAL_B_AT,
            INSTRUMENT_BC7M_INTERNAL_B_CRP_AT,
            INSTRUMENT_BC7M_INTERNAL_B_CS_AT,

            INSTRUMENT_BC7M_INTERNAL_S_OV,
            INSTRUMENT_BC7M_INTERNAL_S_CRP_OV,
            INSTRUMENT_BC7M_INTERNAL_S_CS_OV,
            INSTRUMENT_BC7M_INTERNAL_S_AT,
            INSTRUMENT_BC7M_INTERNAL_S_CRP_AT,
            INSTRUMENT_BC7M_INTERNAL_S_CS_AT,

            INSTRUMENT_BC7M_INTERNAL_R_OV,
            INSTRUMENT_BC7M_INTERNAL_R_CRP_OV,
            INSTRUMENT_BC7M_INTERNAL_R_CS_OV,
            INSTRUMENT_BC7M_INTERNAL_R_AT,
            INSTRUMENT_BC7M_INTERNAL_R_CRP_AT,
            INSTRUMENT_BC7M_INTERNAL_R_CS_AT,

            INSTRUMENT_BC7M_INTERNAL_BPLUS_OV,
            INSTRUMENT_BC7M_INTERNAL_BPLUS_CRP_OV,
            INSTRUMENT_BC7M_INTERNAL_BPLUS_CS_OV,
            INSTRUMENT_BC7M_INTERNAL_BPLUS_AT,
            INSTRUMENT_BC7M_INTERNAL_BPLUS_CRP_AT,
            INSTRUMENT_BC7M_INTERNAL_BPLUS_CS_AT,

            INSTRUMENT_BC7M_INTERNATIONAL_B_OV,
            INSTRUMENT_BC7M_INTERNATIONAL_B_CRP_OV,
            INSTRUMENT_BC7M_INTERNATIONAL_B_CS_OV,
            INSTRUMENT_BC7M_INTERNATIONAL_B_AT,
            INSTRUMENT_BC7M_INTERNATIONAL_B_CRP_AT,
            INSTRUMENT_BC7M_INTERNATIONAL_B_CS_AT,

            INSTRUMENT_BC7M_INTERNATIONAL_S_OV,
            INSTRUMENT_BC7M_INTERNATIONAL_S_CRP_OV,
            INSTRUMENT_BC7M_INTERNATIONAL_S_CS_OV,
            INSTRUMENT_BC7M_INTERNATIONAL_S_AT,
            INSTRUMENT_BC7M_INTERNATIONAL_S_CRP_AT,
            INSTRUMENT_BC7M_INTERNATIONAL_S_CS_AT,

            INSTRUMENT_BC7M_INTERNATIONAL_R_OV,
            INSTRUMENT_BC7M_INTERNATIONAL_R_CRP_OV,
            INSTRUMENT_BC7M_INTERNATIONAL_R_CS_OV,
            INSTRUMENT_BC7M_INTERNATIONAL_R_AT,
            INSTRUMENT_BC7M_INTERNATIONAL_R_CRP_AT,
            INSTRUMENT_BC7M_INTERNATIONAL_R_CS_AT,

            INSTRUMENT_BC7M_INTERNATIONAL_BPLUS_OV,
            INSTRUMENT_BC7M_INTERNATIONAL_BPLUS_CRP_OV,
            INSTRUMENT_BC7M_INTERNATIONAL_BPLUS_CS_OV,
            INSTRUMENT_BC7M_INTERNATIONAL_BPLUS_AT,
            INSTRUMENT_BC7M_INTERNATIONAL_BPLUS_CRP_AT,
            INSTRUMENT_BC7M_INTERNATIONAL_BPLUS_CS_AT,
            //BP-200
            INSTRUMENT_CRP_BP200,
            INSTRUMENT_6800PLUS_PLTANALYZEPARAS,
            INSTRUMENT_6800PLUS_INTERREPORTPARAS,
            INSTRUMENT_6800PLUS_PLTANALYZEPARAS_INTERREPORTPARAS,
            INSTRUMENT_BC60R_VET,
            INSTRUMENT_BC5000_VET,
            INSTRUMENT_BC75R_VET
        }

        /// <summary>
        /// No StructLayout attribute is given, but C# structs default to sequential layout, so
        /// fields marshal in declaration order: the ProxyRequest header first, then the int-sized
        /// event type, then nSize and the data pointer.
        /// </summary>
        public struct ProxyEvtNotify
        {
            public ProxyRequest stHeader;
            public ProxyEvtType evtType;
            public int nSize;
            public IntPtr data;
        }

        /// <summary>
        /// Implicit numbering runs from EVT_FIRST at 0 up to EVT_QC_CONTROL_STATUS_NOTIFY at 30.
        /// </summary>
        public enum ProxyEvtType
        {
            EVT_FIRST = 0,
            EVT_NETSTATE_CHANGED,
            EVT_BLOOD_CTR_ARRIVED,
            EVT_BLOOD_QCR_ARRIVED,
            EVT_QUERY_WORKSHEETLIST_REQUEST,
            EVT_QUERY_ASYNCWORKSHEETLIST_REQUEST,
            EVT_QUERY_ASYNCWORKSHEETLIST_RESULT,
            EVT_QUERY_PARAMRESULT_REQUEST,
            EVT_CRP_RESULT_ARRIVED,
            EVT_UPDATE_LJ_QC_SINGALFILE_FILE_REQUEST,
            EVT_CRP_QC_RESULT_ARRIVED,
            EVT_ASMEAR_RESULT_ARRIVED,
            EVT_SAMPLE_STARTCOUNTING_NOTIFY_ARRIVED,
            EVT_CURRENTUNITINFOS_NOTIFY_ARRIVED,
            EVT_CORRECT_CRP_RESULT_REQUEST,
            EVT_SYN_TIME,
            EVT_COMMON_QUERY_PARAMRESULT_REQUEST,
            EVT_CURRENTCOMMONUNITINFOS_NOTIFY_ARRIVED,
            EVT_COMMON_UPDATEQCSET_NOTIFY_ARRIVED,
            EVT_COMMON_QUERY_WORKSHEETLIST_REQUEST,
            EVT_COMMON_SAMPLE_STARTCOUNTING_NOTIFY_ARRIVED,
            EVT_HANDLE_CTR_RESULT,
            EVT_HANDLE_QCR_RESULT,
            EVT_HANDLE_SCAN_RESULT,
            EVT_QUERY_SCANNERINFOS,
            EVT_LINKED_SCANNER,
            EVT_STOP_WBCSNAP,
            EVT_WHITEBALANCE_CHANGED, 
            EVT_A1C_IVD_CAPABILITY,
            EVT_GETOUT_SLIDES,
            EVT_QC_CONTROL_STATUS_NOTIFY,
            /// <summary>
            /// The explicit 39 leaves values 31 to 38 unassigned; the two members after it become
            /// 40 and 41, so EVT_LAST is 41.
            /// </summary>
            EVT_WORKLIST_STATE_CHANGED = 39,
            EVT_COMMON_QUERY_WORKSHEETLIST_MULTI_REQUEST,
            EVT_LAST
        }

        /// <summary>
        /// Holds one pointer and is the first field of ProxyEvtNotify, so every notify struct
        /// begins with this pointer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct ProxyRequest
        {
            public IntPtr pstRequestNext;
        }


        /// <summary>
        /// Every member has an explicit value from 0 to 56, with -1 for invalid, so reordering
        /// members keeps their numbers; a new member needs a value not already used.
        /// </summary>
        public enum ReagentType
        {
            REAGENTTYPE_INVALID = -1,
            REAGENTTYPE_DILUENT_DR = 0,
            REAGENTTYPE_DILUENT_DS = 1,
            REAGENTTYPE_LYSE_LB = 2,
            REAGENTTYPE_LYSE_LD = 3,
            REAGENTTYPE_LYSE_LH = 4,
            REAGENTTYPE_LYSE_LN = 5,
            REAGENTTYPE_DYE_FD = 6,
            REAGENTTYPE_DYE_FN = 7,
            REAGENTTYPE_DYE_FR = 8,
            REAGENTTYPE_CRP_DILUENT_DS = 9,
            REAGENTTYPE_CRP_LYSE_LC = 10,
            REAGENTTYPE_CRP_LATEX = 11,
            REAGENTTYPE_CRP_CLEANWATER = 12,

            REAGENTTYPE_6000_DR = 13,
            REAGENTTYPE_6000_LD = 14,
            REAGENTTYPE_6000_LN = 15,
            REAGENTTYPE_6000_LH = 16,
            REAGENTTYPE_6000_FD = 17,
            REAGENTTYPE_6000_FN = 18,
            REAGENTTYPE_6000_FR = 19,
            REAGENTTYPE_6000_DS = 20,

            REAGENTTYPE_6800PLUS_DR = 21,
            REAGENTTYPE_6800PLUS_LD = 22,
            REAGENTTYPE_6800PLUS_LN = 23,
            REAGENTTYPE_6800PLUS_LH = 24,
            REAGENTTYPE_6800PLUS_FD = 25,
            REAGENTTYPE_6800PLUS_FN = 26,
            REAGENTTYPE_6800PLUS_FR = 27,
            REAGENTTYPE_6800PLUS_DS = 28,
            REAGENTTYPE_7500CRP_LYSE_SF_A_HGB = 29,
            REAGENTTYPE_7500CRP_LYSE_SF_A_BASO = 30,
            REAGENTTYPE_7500CRP_LYSE_SF_A_WNB = 31,
            REAGENTTYPE_7500CRP_LYSE_SF_A_DIFF = 32,
            REAGENTTYPE_7500CRP_LYSE_LC = 33,
            REAGENTTYPE_7500CRP_DYE_SF_A_BASO = 34,
            REAGENTTYPE_7500CRP_DYE_SF_A_WNB = 35,
            REAGENTTYPE_7500CRP_DYE_SF_A_DIFF = 36,
            REAGENTTYPE_7500CRP_DYE_SF_A_RET = 37,
            REAGENTTYPE_7500CRP_DILUENT_SF_A_RET = 38,
            REAGENTTYPE_7500CRP_DILUENT_DS = 39,
            REAGENTTYPE_7500CRP_PROBEWATER = 40,
            REAGENTTYPE_7500CRP_LATEX = 41,
            REAGENTTYPE_6200_DILUENT_DR = 42,
            REAGENTTYPE_6200_LYSE_LD = 43,
            REAGENTTYPE_6200_LYSE_LN = 44,
            REAGENTTYPE_6200_LYSE_LH = 45,
            REAGENTTYPE_6200_DYE_FN = 46,
            REAGENTTYPE_6200_DYE_FR = 47,
            REAGENTTYPE_6200_DYE_FD = 48,
            REAGENTTYPE_6200_LYSE_LB = 49,
            REAGENTTYPE_6200_DYE_FB = 50,

            REAGENTTYPE_6000_LB = 51,
            REAGENTTYPE_6000_FB = 52,
            REAGENTTYPE_HBA_ELA = 53,
            REAGENTTYPE_HBA_ELB = 54,
            REAGENTTYPE_HBA_HWS = 55,
            REAGENTTYPE_SAA_LATEX = 56,
        }

        public enum SampleMode
        {
            SAMPLEMODE_INVALID = -1,
            SAMPLEMODE_MN = 0,
            SAMPLEMODE_AT = 1,
            SAMPLEMODE_CL = 2
        }

        public enum SampleConfigType
        {
            TYPE_V1,
            TYPE_V2,
            TYPE_V3
        }

        /// <summary>
        /// CELL_TYPE_MIN is an alias of CELL_TYPE_BASO_GHOST, both 0, so converting 0 back to a
        /// name can give either one.
        /// </summary>
        public enum ScatterCellType
        {
            CELL_TYPE_MIN = 0,
            CELL_TYPE_BASO_GHOST = 0,
            CELL_TYPE_BASO,
            CELL_TYPE_BASO_WBC,
            CELL_TYPE_DIFF_GHOST,
            CELL_TYPE_DIFF_LYM,
            CELL_TYPE_DIFF_MON,
            CELL_TYPE_DIFF_EOS,
            CELL_TYPE_DIFF_NEU,
            CELL_TYPE_DIFF_ALY,
            CELL_TYPE_DIFF_IMM,
            CELL_TYPE_RET_RBC,
            CELL_TYPE_RET_LFR,
            CELL_TYPE_RET_MFR,
            CELL_TYPE_RET_HFR,
            CELL_TYPE_RET_WBC,
            CELL_TYPE_RET_PLT,
            CELL_TYPE_NRBC,
            CELL_TYPE_NRBC_GHOST,
            CELL_TYPE_NRBC_WBC,
            CELL_TYPE_NOTYPE,
            CELL_TYPE_DIFF_NUC,
            CELL_TYPE_RET_IPF,
            CELL_TYPE_WNB_GHOST,
            CELL_TYPE_WNB_WBC,
            CELL_TYPE_WNB_NRBC,
            CELL_TYPE_WNB_BASO,
            CELL_TYPE_WNB_LYM,
            CELL_TYPE_RET_HIPF,
            CELL_TYPE_DIFF_BASO,
            CELL_TYPE_PLTH_LYM,
            CELL_TYPE_PLTH_IPF,
            CELL_TYPE_PLTH_LFR,
            CELL_TYPE_PLTH_MFR,
            CELL_TYPE_PLTH_HFR,
            CELL_TYPE_PLTH_OTHER,
            CELL_TYPE_PLTH_LPLT,
            /// <summary>
            /// Implicit numbering ends with CELL_TYPE_PLTH_LPLT at 35; this member jumps to 100,
            /// leaving 36 to 99 unused, and MaxType is one above it.
            /// </summary>
            CELL_TYPE_RET_RBC_FRAG = 100,

            MaxType = 101
        }

        /// <summary>
        /// Members are implicit from 0, so DIMENSION_FS is 1 here; GetDimensions casts raw integers
        /// from DimensionSeq into this enum without any range check.
        /// </summary>
        public enum SCATTER_DIMENSION_TYPE
        {
            DIMENSION_IVANLID,
            DIMENSION_FS,
            DIMENSION_FL,
            DIMENSION_SS,
            DIMENSION_FSC_LOG,
            DIMENSION_FL_EXT,
            DIMENSION_CELL_TYPE,
            DIMENSION_FS_PLTO,
            DIMENSION_FL_EXT_PLTO,
            DIMENSION_VOL,
            DIMENSION_HC,
            DIMENSION_FS_GRID,
            DIMENSION_SS_GRID
        }

        /// <summary>
        /// For the same name the numbers differ by one from SCATTER_DIMENSION_TYPE (Dimension_FS is
        /// 0 here, DIMENSION_FS is 1 there), so a plain cast between the two enums lands on a
        /// different name.
        /// </summary>
        public enum ScatterDimensionType
        {
            Dimension_FS = 0,
            Dimension_FL = 1,
            Dimension_SS = 2,
            Dimension_FSC_LOG = 3,
            Dimension_FL_EXT = 4
        }

        /// <summary>
        /// Invalid is -1 and the real items count up from 0, so AlterMax is 16, the number of items
        /// before it.
        /// </summary>
        public enum QFlagItem
        {
            Invalid = -1,
            WbcAlterBlasts,
            WbcAlterLeftShift,
            WbcAlterIg,                 
            WbcAlterAtl,
            WbcAlterLyseResistance,
            WbcAlterNrbc,
            WbcAlterAtlBlasts,
            RbcAlterRbcAggulutination,
            RbcAlterHgbInterference,
            RbcAlterIronDeficiency,
            RbcAlterFragment,
            RbcAlterPltiClumps,
            RbcAlterPltoClumps,
            RbcAlterGiantPlt,
            RbcAlterInfectedrbc,
            wbcAlterLipidparticlesBaso,
            AlterMax,
        }

        public enum ScatterType
        {
            SCATTER_NONE = 0,
            SCATTER_DIFF,
            SCATTER_BASO,
            SCATTER_NRBC,
            SCATTER_RET,
            SCATTER_WNB,
            SCATTER_PLTO,
            SCATTER_ERP
        }

        public enum IvdQueryParamType
        {
            QUERYTYPE_INVALID = -1,
            QUERYTYPE_WBC = 0,
            QUERYTYPE_RBC = 1,
            QUERYTYPE_PLT = 2,
            QUERYTYPE_HCT = 3,
            QUERYTYPE_PCT = 4
        }
        /// <summary>
        /// Values combine bitwise, so Reference | Limit is 3, and None (0) means neither bit is
        /// set.
        /// </summary>
        [Flags]
        public enum RefLimitFlag
        {
            None = 0,
            Reference = 0x01,
            Limit = 0x02,
        }

        public enum QcType
        {
            QCTYPE_LJ = 0,
            QCTYPE_X = 1,
            QCTYPE_XR = 2
        }

        public enum QcLevel
        {
            QCLEVEL_INVALID = -1,
            QCLEVEL_HIGH = 0,
            QCLEVEL_MIDDLE = 1,
            QCLEVEL_LOW = 2,
            QCLEVEL_NORMAL = 3,
            QCLEVEL_ABNORMAL = 4,
            QCLEVEL_CRL1 = 5,
            QCLEVEL_CRL2 = 6
        }

        public enum QcSubjectType
        {
            QCSUBJECTTYPE_QUAVITO_INVALID = -1,
            QCSUBJECTTYPE_QUAVITO_6D = 0,
            QCSUBJECTTYPE_QUAVITO_RET = 1,
            QCSUBJECTTYPE_OTHER_BR60 = 2
        }

        public enum TubeOrderState
        {
            START,
            RUNNING,
            FINISHED,
            ERROR,
            ISSUED
        }

        /// <summary>
        /// This enum and OutOfControlAction both start at 0 with a None member, but they do not
        /// pair by number: value 2 is OutOfControl here and Warning in OutOfControlAction.
        /// </summary>
        public enum OutOfControlStatus
        {
            OutOfControlStatus_None,
            OutOfControlStatus_InControl,
            OutOfControlStatus_OutOfControl,
            OutOfControlStatus_Warning
        }

        public enum OutOfControlAction
        {
            OutOfControlAction_None,
            OutOfControlAction_Normal,
            OutOfControlAction_Warning,
            OutOfControlAction_Stop
        }
    }

    /// <summary>
    /// Extension methods that turn count-and-array or length-and-pointer fields of native structs
    /// into managed arrays and lists, copying only when the count, length or pointer shows there is
    /// data.
    /// </summary>
    public static class DataTransNativeExtension
    {
        #region Common

        /// <summary>
        /// Copies the first ValidLineCount entries of Lines; a count of zero or less gives an empty
        /// array, and a count larger than Lines makes Array.Copy throw ArgumentException. For
        /// example, ValidLineCount 3 with Lines {5, 9, 2, 0, ...} returns {5, 9, 2}.
        /// </summary>
        public static int[] GetValidLines(this DataTransNativeMethods.CommonHistoInfo hist)
        {
            int nCount = hist.ValidLineCount;
            if (nCount <= 0)
            {
                return new int[0];
            }

            var aryLines = new int[nCount];
            Array.Copy(hist.Lines, aryLines, nCount);

            return aryLines;
        }

        /// <summary>
        /// Returns null unless Metalen is exactly 1 and HasData holds; otherwise it copies Len
        /// bytes from the unmanaged Data pointer into a new array, so the result does not depend on
        /// Data staying valid.
        /// </summary>
        public static byte[] ToBytes(this DataTransNativeMethods.CommonCtrGraph graph)
        {
            if (graph.Metalen != 1 || !HasData(graph))
            {
                return null;
            }

            var aryBytes = new byte[graph.Len];
            Marshal.Copy(graph.Data, aryBytes, 0, graph.Len);

            return aryBytes;
        }

        /// <summary>
        /// For each i below ValidDimensionCount, pairs DimensionSeq[i], cast to
        /// SCATTER_DIMENSION_TYPE, with Dimension[i] as its max; a count of zero or less gives an
        /// empty list. With count 2, DimensionSeq {1, 3} and Dimension {1024, 512}, the result is
        /// (DIMENSION_FS, 1024), (DIMENSION_SS, 512).
        /// </summary>
        public static List<CommonScatterDimension> GetDimensions(this DataTransNativeMethods.CommonCtrScatter scatter)
        {
            var lstDims = new List<CommonScatterDimension>();

            for (int i = 0; i < scatter.ValidDimensionCount; i++)
            {
                var dimension = new CommonScatterDimension(
                    (DataTransNativeMethods.SCATTER_DIMENSION_TYPE)scatter.DimensionSeq[i],
                    scatter.Dimension[i]);

                lstDims.Add(dimension);
            }

            return lstDims;
        }

        /// <summary>
        /// Take stops at the end of the array, so a ValidFlagCount larger than Flag returns only
        /// what Flag holds; Cast then unboxes each element as ScatterCellType, which works only if
        /// the elements box as int or ScatterCellType.
        /// </summary>
        public static DataTransNativeMethods.ScatterCellType[] GetValidHiddenFlags(this DataTransNativeMethods.CommonCtrScatterInfo scatter)
        {
            int nCount = scatter.ValidFlagCount;
            if (nCount <= 0)
            {
                return new DataTransNativeMethods.ScatterCellType[0];
            }

            var flags = scatter.Flag.Take(nCount).Cast<DataTransNativeMethods.ScatterCellType>().ToArray();

            return flags;
        }

        #endregion

        #region Non Common

        /// <summary>
        /// Uses the same rule as the common-graph ToBytes: Metalen must be 1 and HasData must hold,
        /// or null is returned.
        /// </summary>
        public static byte[] ToBytes(this DataTransNativeMethods.CtrGraph graph)
        {
            if (graph.Metalen != 1 || !HasData(graph))
            {
                return null;
            }

            var aryBytes = new byte[graph.Len];
            Marshal.Copy(graph.Data, aryBytes, 0, graph.Len);

            return aryBytes;
        }

        /// <summary>
        /// Unlike ToBytes, this does not check Metalen; Len is treated as a byte count and divided
        /// by 4 with truncation, so Len 10 gives 2 ints read from the first 8 bytes, and Len 1 to 3
        /// gives an empty array.
        /// </summary>
        public static int[] GetIntArray(this DataTransNativeMethods.CtrGraph graph)
        {
            if (!HasData(graph))
            {
                return null;
            }

            var aryInts = new int[graph.Len / 4];
            Marshal.Copy(graph.Data, aryInts, 0, aryInts.Length);

            return aryInts;
        }

        /// <summary>
        /// A negative Len or a null Scatter pointer gives null, but Len 0 with a pointer gives an
        /// empty array. Otherwise the byte count is Len times the marshaled size of
        /// AlgoScatterElem; if that size were 12, Len 5 would copy 60 bytes.
        /// </summary>
        public static byte[] GetScatterBytes(this DataTransNativeMethods.AlgoScatterData scatter)
        {
            if (scatter.Len < 0 || scatter.Scatter == IntPtr.Zero)
            {
                return null;
            }

            int nStructSize = scatter.Len * Marshal.SizeOf(
                typeof(DataTransNativeMethods.AlgoScatterElem));

            var aryBytes = new byte[nStructSize];
            Marshal.Copy(scatter.Scatter, aryBytes, 0, nStructSize);

            return aryBytes;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Both HasData overloads need a non-null Data pointer and a positive Len; they are
        /// private, so only this class uses them.
        /// </summary>
        private static bool HasData(this DataTransNativeMethods.CommonCtrGraph graph)
        {
            return graph.Data != IntPtr.Zero && graph.Len > 0;
        }

        private static bool HasData(this DataTransNativeMethods.CtrGraph graph)
        {
            return graph.Data != IntPtr.Zero && graph.Len > 0;
        }

        #endregion
    }

    /// <summary>
    /// Pairs a scatter dimension type with its max value. The parameterless constructor leaves type
    /// at DIMENSION_IVANLID (0) and max at 0.
    /// </summary>
    public class CommonScatterDimension : IEquatable<CommonScatterDimension>
    {
        private DataTransNativeMethods.SCATTER_DIMENSION_TYPE type;
        private int max;

        public CommonScatterDimension()
        {
        }

        public CommonScatterDimension(DataTransNativeMethods.SCATTER_DIMENSION_TYPE srcType, int srcMax)
        {
            type = srcType;
            max = srcMax;
        }

        public DataTransNativeMethods.SCATTER_DIMENSION_TYPE Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }

        public int Max
        {
            get
            {
                return max;
            }
            set
            {
                max = value;
            }
        }

        /// <summary>
        /// Both operators hand off to ObjectHelper.Equals, so their null handling comes from that
        /// helper and not from Equals below.
        /// </summary>
        public static bool operator ==(CommonScatterDimension obj1, CommonScatterDimension obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(CommonScatterDimension obj1, CommonScatterDimension obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        #region IEquatable

        /// <summary>
        /// A null argument returns false; instances with the same type but a different max, such as
        /// (DIMENSION_FS, 256) and (DIMENSION_FS, 512), are not equal.
        /// </summary>
        public bool Equals(CommonScatterDimension other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            return type == other.type &&
                   max == other.max;
        }

        /// <summary>
        /// The as cast turns null or any other type into null, so those cases return false through
        /// the typed Equals.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as CommonScatterDimension);
        }

        /// <summary>
        /// Hashes only the type's numeric value, which stays consistent with Equals because equal
        /// instances share a type; setting Type on an instance held in a hash-based collection
        /// changes its hash.
        /// </summary>
        public override int GetHashCode()
        {
            return (int)type;
        }

        #endregion
    }


    
}
