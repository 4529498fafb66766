/*
 * Gathers the constants, enums and marshalable structs that the communication port layer shares
 * with a native library: buffer sizes, status codes, device types, tube positions, analyze-mode
 * strings and parameter names tagged with [Param]. Each struct keeps its text in fixed-size byte
 * arrays marked ByValArray, so the marshaller lays the text out inline. Each also exposes that
 * text as a string property that converts through GetString and GetBytes, using a length equal to
 * the field's SizeConst. The static Empty members give filled-in starting values, since a default
 * struct leaves those arrays null. During type initialization a reflection helper reads this
 * type's static attributes into the dictionary behind AllParameters, and two helpers split and
 * join '+'-separated analyze-mode lists.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Libcommport
{
    /// <summary>
    /// Holds definitions only, and the protected constructor means instances exist only as part of
    /// a derived class. Nested structs call GetString and GetBytes unqualified, and a nested type
    /// can do that only with static members, so both are static members of this class or of its
    /// base GenericNativeDefine.
    /// </summary>
    public class CommportGenericNativeDefine : GenericNativeDefine
    {
        /// <summary>
        /// Byte sizes for text buffers. A struct field that uses one of these sizes as SizeConst
        /// must pass the same number to GetBytes in its setter, so that the managed array length
        /// matches what the marshaller expects.
        /// </summary>
        public const int MAX_ANALYZE_MODE_STR_LENGTH = 16;
        public const int MAX_IDENTIFIER_STR_LENGTH = 40;

        #region base info

        /// <summary>
        /// MAX_PROTOCOL_STR_LENGTH sizes Hostbaseinfo.hostversion, both in its SizeConst and in the
        /// GetBytes call of its setter, so changing it keeps the two in step.
        /// </summary>
        public const int MAX_PROTOCOL_STR_LENGTH = 32;
        public const int MAX_HOSTSERIALNO_STR_LENGTH = 64;

        #endregion

        #region sample

        public const int MAX_SAMPLEID_STR_LENGTH = 128;

        /// <summary>
        /// Six plain ints marshalled in declaration order. No range checks are made, so month 0 or
        /// hour 99 are held and printed exactly as given.
        /// </summary>
        public struct NativeDateTime : IEquatable<NativeDateTime>
        {
            public int year;
            public int month;
            public int day;
            public int hour;
            public int minute;
            public int second;
            /// <summary>
            /// Empty is all zeros, which is the same value as default(NativeDateTime), so
            /// Empty.Equals(default(NativeDateTime)) returns true.
            /// </summary>
            public static NativeDateTime Empty
            {
                get
                {
                    return new NativeDateTime
                    {
                        year = 0,
                        month = 0,
                        day = 0,
                        hour = 0,
                        minute = 0,
                        second = 0
                    };
                }
            }
            /// <summary>
            /// Both operators delegate to ObjectHelper.Equals rather than to the Equals method
            /// below. != is the exact negation of the same call, so the pair cannot disagree with
            /// each other.
            /// </summary>
            public static bool operator ==(NativeDateTime obj1, NativeDateTime obj2)
            {
                return ObjectHelper.Equals(obj1, obj2);
            }

            public static bool operator !=(NativeDateTime obj1, NativeDateTime obj2)
            {
                return !ObjectHelper.Equals(obj1, obj2);
            }

            /// <summary>
            /// Value equality over all six fields, so a single differing second makes two values
            /// unequal.
            /// </summary>
            public bool Equals(NativeDateTime other)
            {
                return year == other.year
                       && month == other.month
                       && day == other.day
                       && hour == other.hour
                       && minute == other.minute
                       && second == other.second;
            }

            public override bool Equals(object obj)
            {
                return obj is NativeDateTime && Equals((NativeDateTime) obj);
            }

            /// <summary>
            /// Hashing only the year stays consistent with Equals, because equal values share their
            /// year. The cost is that every time within one year lands in the same bucket.
            /// </summary>
            public override int GetHashCode()
            {
                // ReSharper disable NonReadonlyFieldInGetHashCode
                return year;
                // ReSharper restore NonReadonlyFieldInGetHashCode
            }

            /// <summary>
            /// Uses the current culture and no zero padding. Year 3, month 4, day 5, hour 6, minute
            /// 7 and second 8 print as 3-4-5 6:7:8, so this text is for display and not a
            /// fixed-width form to parse back.
            /// </summary>
            public override string ToString()
            {
                return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}-{1}-{2} {3}:{4}:{5}",
                                     year, month, day, hour, minute, second);
            }
        }

        public const int MAX_TUBE_OPTINFO_STRLENGTH = 256;

        #endregion

        #region analyze result

        public const int MAX_PARAM_COUNT = 80;
        public const int Query_PARAM_MAX_COUNT = 10;
        public const int MAX_COMM_PARAM_COUNT = 120;
        public const int MAX_COMM_ALERT_COUNT = 120;
        public const int MAX_COMM_HISTO_COUNT = 10;
        public const int MAX_COMM_SCATTER_COUNT = 20;
        public const int MAX_COMM_SCATTER_FLAG_COUNT = 128;
        public const int MAX_COMM_REAGENT_COUNT = 20;
        public const int MAX_COMM_HISTO_LINE_COUNT = 10;

        public const int MAX_COMM_SCATTER_ELEMENT_COUNT = 32;
        public const int MAX_COMM_SCATTER_DIMENSION_COUNT = 32;

        public const int MAX_CHANNEL_COUNT = 10;

        /// <summary>
        /// Record laid out sequentially as an int, a 4-byte status, then 64 inline bytes of serial
        /// number. The field order is the native layout, so reordering or inserting fields shifts
        /// every later offset.
        /// </summary>
        public struct AckCommon
        {
            /// <summary>
            /// ctrlName stays a raw int, and nothing in this struct maps it to names.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)] private int ctrlName;
            /// <summary>
            /// Pins the enum to a 4-byte integer on the native side.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)] private CommonValue st;

            /// <summary>
            /// The literal 64 here and the one in the SerialNo setter must change together. A
            /// managed array shorter than SizeConst makes the marshaller throw when the struct is
            /// marshalled.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            private byte[] serialNo;

            /// <summary>
            /// Empty sets St to COMMONVALUE_FAIL, which is 1. By contrast, default(AckCommon)
            /// leaves st at 0, which is COMMONVALUE_OK, and serialNo null. Starting from Empty
            /// makes an unset record read as a failure with its serial buffer built by GetBytes.
            /// </summary>
            public static AckCommon Empty
            {
                get
                {
                    return new AckCommon
                    {
                        CtrlName = 0,
                        St = CommonValue.COMMONVALUE_FAIL,
                        SerialNo = string.Empty
                    };
                }
            }

            public int CtrlName
            {
                get { return ctrlName; }
                set { ctrlName = value; }
            }

            public CommonValue St
            {
                get { return st; }
                set { st = value; }
            }

            /// <summary>
            /// Every read decodes the buffer again through GetString. Every write allocates a new
            /// array through GetBytes with the same 64 as SizeConst, and on default(AckCommon) the
            /// getter sees a null array.
            /// </summary>
            public string SerialNo
            {
                get { return GetString(serialNo); }
                set { serialNo = GetBytes(value, 64); }
            }

            public override string ToString()
            {
                return String.Format(CultureInfo.CurrentCulture, "AckCommon(CtrlName={0}, St={1}, SerialNo={2})",
                                     CtrlName, St, SerialNo);
            }
        }

        /// <summary>
        /// Status, a protocol-sized version buffer and the device type, in that order. NetStateEvt
        /// embeds this struct inline, so its size and field order are also part of that struct's
        /// layout.
        /// </summary>
        public struct Hostbaseinfo
        {
            [MarshalAs(UnmanagedType.I4)] private CommonValue st;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_PROTOCOL_STR_LENGTH,
                ArraySubType = UnmanagedType.I1)]
            private byte[] hostversion;

            /// <summary>
            /// Marshalled as 4 bytes, matching the explicit int values assigned in IvdType.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)] private IvdType ivdType;

            /// <summary>
            /// Empty marks the info as failed and the type as NONE. default(Hostbaseinfo) would
            /// instead read as COMMONVALUE_OK, with a null version buffer.
            /// </summary>
            public static Hostbaseinfo Empty
            {
                get
                {
                    return new Hostbaseinfo
                    {
                        St = CommonValue.COMMONVALUE_FAIL,
                        Hostversion = string.Empty,
                        ivdType = IvdType.NONE
                    };
                }
            }

            public CommonValue St
            {
                get { return st; }
                set { st = value; }
            }

            /// <summary>
            /// Uses MAX_PROTOCOL_STR_LENGTH, as the SizeConst above does, so the setter's array
            /// length and the marshalled size always agree.
            /// </summary>
            public string Hostversion
            {
                get { return GetString(hostversion); }
                set { hostversion = GetBytes(value, MAX_PROTOCOL_STR_LENGTH); }
            }

            public IvdType IvdType
            {
                get { return ivdType; }
                set { ivdType = value; }
            }

            public override string ToString()
            {
                return
                    String.Format(
                        CultureInfo.CurrentCulture,
                        "HostbaseInfo(St={0}, Hostversion={1},IvdType is={2})",
                        St, Hostversion, IvdType);
            }
        }

        /// <summary>
        /// A single 32-byte inline text buffer. Its size appears as a literal in both the attribute
        /// and the setter, so both must be edited together.
        /// </summary>
        public struct LibVersion
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32,
                ArraySubType = UnmanagedType.I1)]
            private byte[] version;

            /// <summary>
            /// Empty fills the buffer through the setter, which default(LibVersion) does not do.
            /// </summary>
            public static LibVersion Empty
            {
                get
                {
                    return new LibVersion
                    {
                        Version = string.Empty
                    };
                }
            }

            public string Version
            {
                get { return GetString(version); }
                set { version = GetBytes(value, 32); }
            }

            public override string ToString()
            {
                return String.Format(CultureInfo.CurrentCulture, "LibVersion(Version={0})", Version);
            }
        }

        /// <summary>
        /// Shared four-state status where OK is 0 and FAIL is 1, so a zero-filled native field
        /// reads as OK, not FAIL.
        /// </summary>
        public enum CommonValue
        {
            COMMONVALUE_OK = 0,
            COMMONVALUE_FAIL = 1,
            COMMONVALUE_YES = 2,
            COMMONVALUE_NO = 3
        }

        /// <summary>
        /// NET_DISCONNECT and NET_DISMATCH take 1 and 2 by position. Inserting a member in the
        /// middle renumbers everything after it and breaks agreement with the native numbers.
        /// </summary>
        public enum NetState
        {
            NET_CONNECT = 0,
            NET_DISCONNECT,
            NET_DISMATCH,
        }

        /// <summary>
        /// Same rule as NetState: EQUAL is 0 and the others follow by position, so only append.
        /// UNSYNC and UNDEFINED are never sent by the native library; they stand for a channel with
        /// no handle and take negative values so they cannot meet a native one.
        /// </summary>
        public enum VersionStatus
        {
            EQUAL = 0,
            HIGH,
            LOW,
            UNSYNC = -1,
            UNDEFINED = -2,
        }

        /// <summary>
        /// Numbers are explicit and marshalled as 4-byte ints, so each name stays tied to its value
        /// whatever the declaration order. A new device type needs a value that is not already
        /// taken.
        /// </summary>
        public enum IvdType
        {
            NONE = 0,
            DMU = 1,
            CRP = 2,
            SMEAR = 3,
            COMMON_BLOOD = 4,
            MCUPROXY = 5,
            COMMON_BLOOD_BC6000 = 6, //BC-6000适配器
            COMMON_BLOOD_BC75_SERIAL = 7, //BC-7502/BC-7503/BC-7504
            SCANNING = 8, //扫片
            URINE = 9, //尿液
            HBA = 10, //HBA模块
            COMMON_BLOOD_BC700_SERIAL = 11, //配套BC-750系列的动物模式
            CR30 = 12, //C-R-30平台
            BP200 = 13,//正备
            VET_BLOOD_BC6000 = 14, //动物模式BC6000适配器
            VET_BLOOD_BC7500 = 15, //动物模式BC7500适配器
        }

        /// <summary>
        /// Cdecl callback type that native code invokes with its handle and a reference to an
        /// IvdSerialno, which is marshalled in and out. A delegate instance passed to native code
        /// must stay referenced from managed code for as long as the library may call it, or the
        /// garbage collector can reclaim it.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate int CallbackConfirmIvdSerialno(IntPtr handle, ref IvdSerialno ivdSerialno);

        /// <summary>
        /// Event record holding net state, version status, a 64-byte serial, a 32-byte version,
        /// then a whole Hostbaseinfo inline. With sequential layout each field's offset depends on
        /// everything before it, including the nested struct's size.
        /// </summary>
        public struct NetStateEvt
        {
            //网络状态
            [MarshalAs(UnmanagedType.I4)] private NetState netState;
            /// <summary>
            /// Carried as a 4-byte int, so the negative UNSYNC and UNDEFINED values fit without
            /// change.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)] private VersionStatus versionStatus;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64,
                ArraySubType = UnmanagedType.I1)]
            private byte[] serialno;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32,
                ArraySubType = UnmanagedType.I1)]
            private byte[] version;

            /// <summary>
            /// Held by value, so Baseinfo returns a copy. To change one of its fields, modify a
            /// local copy and assign the whole struct back through the setter.
            /// </summary>
            private Hostbaseinfo baseinfo;

            /// <summary>
            /// Empty starts disconnected, with EQUAL version status and Hostbaseinfo.Empty, so the
            /// nested buffers are filled as well. default(NetStateEvt) would read as NET_CONNECT,
            /// the zero value.
            /// </summary>
            public static NetStateEvt Empty
            {
                get
                {
                    return new NetStateEvt
                    {
                        NetState = NetState.NET_DISCONNECT,
                        Serialno = string.Empty,
                        Version = string.Empty,
                        baseinfo = Hostbaseinfo.Empty,
                        versionStatus = VersionStatus.EQUAL,
                    };
                }
            }

            public NetState NetState
            {
                get { return netState; }
                set { netState = value; }
            }

            public VersionStatus VersionStatus
            {
                get { return versionStatus; }
                set { versionStatus = value; }
            }

            public string Serialno
            {
                get { return GetString(serialno); }
                set { serialno = GetBytes(value, 64); }
            }

            public string Version
            {
                get { return GetString(version); }
                set { version = GetBytes(value, 32); }
            }

            public Hostbaseinfo Baseinfo
            {
                get { return baseinfo; }
                set { baseinfo = value; }
            }

            public override string ToString()
            {
                return String.Format(CultureInfo.CurrentCulture,
                                     "NetStateEvt(NetState={0}, Serialno={1}, Version={2}, Baseinfo={3}, VersionStatus is {4})",
                                     NetState, Serialno, Version, Baseinfo, VersionStatus);
            }
        }

        /// <summary>
        /// Three 64-byte inline buffers, with the serial first and two reserve fields after it. The
        /// reserve fields hold their place in the native layout, so removing them would shrink the
        /// record the callback receives.
        /// </summary>
        public struct IvdSerialno
        {
            // Serialno of ivd 设备ID
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64,
                ArraySubType = UnmanagedType.I1)]
            private byte[] serialno;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64,
                ArraySubType = UnmanagedType.I1)]
            private byte[] reserve1;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64,
                ArraySubType = UnmanagedType.I1)]
            private byte[] reserve2;

            /// <summary>
            /// Empty fills all three buffers through their setters, unlike default(IvdSerialno),
            /// whose arrays are null.
            /// </summary>
            public static IvdSerialno Empty
            {
                get
                {
                    return new IvdSerialno
                    {
                        Serialno = string.Empty,
                        Reserve1 = string.Empty,
                        Reserve2 = string.Empty,
                    };
                }
            }

            public string Serialno
            {
                get { return GetString(serialno); }
                set { serialno = GetBytes(value, 64); }
            }

            public string Reserve1
            {
                get { return GetString(reserve1); }
                set { reserve1 = GetBytes(value, 64); }
            }

            public string Reserve2
            {
                get { return GetString(reserve2); }
                set { reserve2 = GetBytes(value, 64); }
            }

            public override string ToString()
            {
                return String.Format(CultureInfo.CurrentCulture,
                                     "IvdSerialno(Serialno={0}, Reserve1={1}, Reserve2={2}", Serialno, Reserve1,
                                     Reserve2);
            }
        }

        #endregion

        #region Error via callback

        public const int MAX_ERROR_STR_LENGTH = 256;

        /// <summary>
        /// Mirrors the C names: EXIT_SUCCESS is 0 and EXIT_FAILURE takes 1 by position.
        /// </summary>
        public enum ExitValue
        {
            EXIT_SUCCESS = 0,
            EXIT_FAILURE,
        }

        #endregion

        #region TubePosition reader

        /// <summary>
        /// Position record made of a 32-byte shelf code, the shelf and tube numbers, then a rack
        /// identifier of MAX_RACK_IDENTIFIER_LENGTH bytes. That constant is declared further down
        /// the class, which a const allows.
        /// </summary>
        public struct TubePosition : IEquatable<TubePosition>
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] shelfCode;

            [MarshalAs(UnmanagedType.I4)] private int shelfno;

            [MarshalAs(UnmanagedType.I4)] private int tubeno;

            /// <summary>
            /// MAX_RACK_IDENTIFIER_LENGTH appears here, in the RackIdentifier setter and in
            /// CommonTubePosition.carrierIdentifier. Changing it alters the native layout of both
            /// records.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_RACK_IDENTIFIER_LENGTH,
                ArraySubType = UnmanagedType.I1)]
            private byte[] rackIdentifier;

            /// <summary>
            /// Empty uses INVALID_CARRIERID and INVALID_TUBEID, both -1, so an unset position is
            /// distinct from any real number. default(TubePosition) would hold 0 for both numbers
            /// and null buffers.
            /// </summary>
            public static TubePosition Empty
            {
                get
                {
                    return new TubePosition
                               {
                                   ShelfCode = string.Empty,
                                   Shelfno = INVALID_CARRIERID,
                                   Tubeno = INVALID_TUBEID,
                                   RackIdentifier = string.Empty
                               };
                }
            }

            public string ShelfCode
            {
                get { return GetString(shelfCode); }
                set { shelfCode = GetBytes(value, 32); }
            }

            public int Shelfno
            {
                get { return shelfno; }
                set { shelfno = value; }
            }

            public int Tubeno
            {
                get { return tubeno; }
                set { tubeno = value; }
            }

            public string RackIdentifier
            {
                get { return GetString(rackIdentifier); }
                set { rackIdentifier = GetBytes(value, MAX_RACK_IDENTIFIER_LENGTH); }
            }

            /// <summary>
            /// Both operators go through ObjectHelper.Equals, and != always negates that same call.
            /// </summary>
            public static bool operator ==(TubePosition obj1, TubePosition obj2)
            {
                return ObjectHelper.Equals(obj1, obj2);
            }

            public static bool operator !=(TubePosition obj1, TubePosition obj2)
            {
                return !ObjectHelper.Equals(obj1, obj2);
            }

            /// <summary>
            /// Compares the raw buffers with SequenceEqual, so two positions are equal only if the
            /// whole arrays match, including any bytes after the text. Both sides need non-null
            /// buffers, as Empty or the setters provide. SequenceEqual throws ArgumentNullException
            /// on a null array, which is what default(TubePosition) holds.
            /// </summary>
            public bool Equals(TubePosition other)
            {
                return shelfCode.SequenceEqual(other.shelfCode)
                       && shelfno == other.shelfno
                       && tubeno == other.tubeno
                       && rackIdentifier.SequenceEqual(other.rackIdentifier);
            }

            public override bool Equals(object obj)
            {
                return obj is TubePosition && Equals((TubePosition) obj);
            }

            /// <summary>
            /// The tube number alone is the hash. This is consistent with Equals because equal
            /// positions share it, but positions that differ only by shelf or rack collide.
            /// </summary>
            public override int GetHashCode()
            {
                // ReSharper disable NonReadonlyFieldInGetHashCode
                return tubeno;
                // ReSharper restore NonReadonlyFieldInGetHashCode
            }

            public override string ToString()
            {
                return String.Format(CultureInfo.CurrentCulture,
                                     "TubePosition(ShelfCode={0}, Shelfno={1}, Tubeno={2},RackIdentifier = {3})",
                                     ShelfCode, Shelfno, Tubeno, RackIdentifier);
            }
        }


        #endregion

        /// <summary>
        /// Item kind where NONE is 0, so a zero-filled native field reads as no valid type.
        /// </summary>
        public enum SampleItemType
        {
            /// <summary>
            /// 无效值
            /// </summary>
            SAMPLE_ITEM_TYPE_NONE = 0,
            /// <summary>
            /// 血常规检测项目
            /// </summary>
            SAMPLE_ITEM_TYPE_BLOOD = 1,
            /// <summary>
            /// 体液检测项目
            /// </summary>
            SAMPLE_ITEM_TYPE_BODYFLUID = 2,
        }

        /// <summary>
        /// Wider position record: carrier and tube numbers first, then the carrier identifier, a
        /// 32-byte carrier code and four 32-byte reserve buffers. The integers come before the text
        /// here, unlike TubePosition, so the two records are not interchangeable in native memory.
        /// </summary>
        public struct CommonTubePosition : IEquatable<CommonTubePosition>
        {
            [MarshalAs(UnmanagedType.I4)] private int carrierNo;
            [MarshalAs(UnmanagedType.I4)] private int tubeNo;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_RACK_IDENTIFIER_LENGTH,
                ArraySubType = UnmanagedType.I1)]
            private byte[] carrierIdentifier;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32,
                ArraySubType = UnmanagedType.I1)]
            private byte[] carrierCode;

            /// <summary>
            /// The four reserve buffers keep their slots in the native layout. They take part in
            /// Equals and ToString like the other fields.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] reserve1;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] reserve2;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] reserve3;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] reserve4;

            /// <summary>
            /// Same -1 values as TubePosition.Empty, with every text buffer filled through its
            /// setter.
            /// </summary>
            public static CommonTubePosition Empty
            {
                get
                {
                    return new CommonTubePosition
                    {
                        CarrierNo = INVALID_CARRIERID,
                        TubeNo = INVALID_TUBEID,
                        CarrierIdentifier = string.Empty,
                        CarrierCode = string.Empty,
                        Reserve1 = string.Empty,
                        Reserve2 = string.Empty,
                        Reserve3 = string.Empty,
                        Reserve4 = string.Empty
                    };
                }
            }

            public int CarrierNo
            {
                get { return carrierNo; }
                set { carrierNo = value; }
            }

            public int TubeNo
            {
                get { return tubeNo; }
                set { tubeNo = value; }
            }

            public string CarrierIdentifier
            {
                get { return GetString(carrierIdentifier); }
                set { carrierIdentifier = GetBytes(value, MAX_RACK_IDENTIFIER_LENGTH); }
            }

            public string CarrierCode
            {
                get { return GetString(carrierCode); }
                set { carrierCode = GetBytes(value, 32); }
            }

            public string Reserve1
            {
                get { return GetString(reserve1); }
                set { reserve1 = GetBytes(value, 32); }
            }

            public string Reserve2
            {
                get { return GetString(reserve2); }
                set { reserve2 = GetBytes(value, 32); }
            }

            public string Reserve3
            {
                get { return GetString(reserve3); }
                set { reserve3 = GetBytes(value, 32); }
            }

            public string Reserve4
            {
                get { return GetString(reserve4); }
                set { reserve4 = GetBytes(value, 32); }
            }

            public static bool operator ==(CommonTubePosition obj1, CommonTubePosition obj2)
            {
                return ObjectHelper.Equals(obj1, obj2);
            }

            public static bool operator !=(CommonTubePosition obj1, CommonTubePosition obj2)
            {
                return !ObjectHelper.Equals(obj1, obj2);
            }

            /// <summary>
            /// Compares through the string properties, so each buffer is decoded by GetString
            /// before comparing. This differs from TubePosition, which compares raw bytes, and here
            /// buffers that decode to the same string count as equal. The comparison stops at the
            /// first mismatch, checking the integers first.
            /// </summary>
            public bool Equals(CommonTubePosition other)
            {
                return CarrierNo == other.CarrierNo
                       && TubeNo == other.TubeNo
                       && CarrierIdentifier == other.CarrierIdentifier
                       && CarrierCode == other.CarrierCode
                       && Reserve1 == other.Reserve1
                       && Reserve2 == other.Reserve2
                       && Reserve3 == other.Reserve3
                       && Reserve4 == other.Reserve4;
            }

            public override bool Equals(object obj)
            {
                return obj is CommonTubePosition && Equals((CommonTubePosition) obj);
            }

            /// <summary>
            /// Hashes on TubeNo only, which is consistent with Equals. Every position sharing a
            /// tube number collides.
            /// </summary>
            public override int GetHashCode()
            {
                // ReSharper disable NonReadonlyFieldInGetHashCode
                return TubeNo;
                // ReSharper restore NonReadonlyFieldInGetHashCode
            }

            public override string ToString()
            {
                return String.Format(CultureInfo.CurrentCulture,
                                     "CommonTubePoisition(CarrierNo={0}, TubeNo={1}, CarrierIdentifier={2}, CarrierCode={3}, Reserve1={4}, Reserve2={5}, Reserve3={6}, Reserve4={7})",
                                     CarrierNo, TubeNo, CarrierIdentifier, CarrierCode, Reserve1, Reserve2, Reserve3,
                                     Reserve4);
            }
        }

        #region observation info

        public const int MEASUREINFO_MAX_STR_LENGTH = 64;
        /// <summary>
        /// Same '+' character as ANALYZEMODE_SEPERATOR.
        /// </summary>
        public const string MEASUREINFO_SEPERATOR = "+";

        public const string MEASUREINFO_EMPTY = "";
        public const string MEASUREINFO_DIL = "DIL";
        public const string MEASUREINFO_MUL = "MUL";

        #endregion

        #region analyze info

        public const int ANALYZEMODE_MAX_STR_LENGTH = 32;
        /// <summary>
        /// SplitAnalyzeMode splits on only the first character of this string, while
        /// JoinAnalyzeMode joins with the whole string. It must stay a single character for a split
        /// and a join to round-trip.
        /// </summary>
        public const string ANALYZEMODE_SEPERATOR = "+";

        public const string ANALYZEMODE_EMPTY = "";
        public const string ANALYZEMODE_C = "C";
        public const string ANALYZEMODE_CD = "CD";
        public const string ANALYZEMODE_CR = "CR";
        public const string ANALYZEMODE_CN = "CN";
        public const string ANALYZEMODE_CDR = "CDR";
        public const string ANALYZEMODE_CDN = "CDN";
        public const string ANALYZEMODE_CDNR = "CDNR";
        public const string ANALYZEMODE_R = "R";
        public const string ANALYZEMODE_CRP = "CRP";
        public const string ANALYZEMODE_SM = "SM";
        public const string ANALYZEMODE_SMST = "SMST";
        /// <summary>
        /// R8X, CR8X and CDR8X are whole tokens. SplitAnalyzeMode breaks text only at '+', so it
        /// never splits them into letters.
        /// </summary>
        public const string ANALYZEMODE_R8X = "R8X";
        public const string ANALYZEMODE_CR8X = "CR8X";
        public const string ANALYZEMODE_CDR8X = "CDR8X";
        public const string ANALYZEMODE_A1C = "A1C";
        /// <summary>
        /// These use an underscore rather than the '+' separator, so each stays one token when
        /// split.
        /// </summary>
        public const string A1C_MODE_S = "A1C_S";
        public const string A1C_MODE_E = "A1C_E";
        public const string A1C_MODE_V = "A1C_V";
        public const string ANALYZEMODE_SAA = "SAA";
        public const string ANALYZEMODE_SAAD = "SAAD";

        #endregion

        #region sample emergency info

        /// <summary>
        /// SAMPLE_EMERGENCY_ROUTINE is mixed case while STAT and ASAP are upper case. Ordinary
        /// string equality is case-sensitive, so the exact spelling matters when matching.
        /// </summary>
        public const string SAMPLE_EMERGENCY_NONE = "";
        public const string SAMPLE_EMERGENCY_STAT = "STAT";
        public const string SAMPLE_EMERGENCY_ASAP = "ASAP";
        public const string SAMPLE_EMERGENCY_ROUTINE = "Routine";

        #endregion

        #region ScatterAnalyze info

        /// <summary>
        /// Single-letter codes that are matched as exact, case-sensitive strings.
        /// </summary>
        public const string SCATTERANALYZEINFO_DIFF_3X = "A";
        public const string SCATTERANALYZEINFO_PLT_O_8X = "B";

        #endregion

        #region 薄膜专有参数

        #region RBC_VHF_COORDINATE_IN_HC

        /// <summary>
        /// 血细胞体积-血红蛋白浓度图左侧坐标: 59%
        /// </summary>
        public const Byte RBC_VHF_COORDINATE_HC_LEFT = 59;
        /// <summary>
        /// 血细胞体积-血红蛋白浓度图右侧坐标: 87%
        /// </summary>
        public const Byte RBC_VHF_COORDINATE_HC_RIGHT = 87;

        /// <summary>
        /// 血细胞体积-血红蛋白浓度图底部坐标: 33%
        /// </summary>
        public const Byte RBC_VHF_COORDINATE_VOL_Bottom = 33;
        /// <summary>
        /// 血细胞体积-血红蛋白浓度图顶部坐标: 67%
        /// </summary>
        public const Byte RBC_VHF_COORDINATE_VOL_TOP = 67;

        /// <summary>
        /// 布局网格
        /// </summary>
        private static readonly List<Byte[]> rbcSctGrid = new List<Byte[]>
                                                              {
                                                                  new byte[]
                                                                      {25, 5, 25, 5, 26, 6, 26, 9, 26, 10, 27, 12, 27, 14, 27, 16, 28, 19, 28, 20, 28, 22, 28, 24, 29, 27, 29, 28, 29, 30, 29, 33, 29, 35, 30, 37, 30, 38, 30, 40, 30, 44, 31, 46, 31, 47, 31, 48, 31, 51, 31, 54, 32, 56, 32, 58, 32, 59, 32, 60, 32, 63, 33, 66, 33, 69, 33, 70, 33, 72, 33, 73, 33, 75, 33, 77, 33, 77, 34, 83, 34, 87, 34, 89},
                                                                  new byte[]
                                                                      {27, 8, 27, 8, 28, 10, 29, 14, 29, 16, 30, 19, 31, 22, 31, 24, 32, 29, 32, 30, 33, 33, 34, 37, 34, 40, 34, 42, 35, 45, 36, 49, 36, 52, 37, 54, 37, 56, 38, 60, 38, 63, 39, 65, 39, 67, 39, 69, 40, 72, 41, 75, 41, 78, 41, 79, 42, 81, 42, 83, 43, 86, 43, 89, 44, 91, 44, 93, 44, 94, 45, 96, 45, 98, 46, 101, 46, 101, 47, 106, 47, 109, 48, 113},
                                                                  new byte[]
                                                                      {30, 12, 30, 12, 32, 15, 33, 19, 34, 22, 36, 27, 36, 29, 38, 33, 39, 37, 40, 40, 41, 44, 42, 48, 43, 51, 44, 53, 45, 57, 47, 61, 47, 63, 48, 66, 49, 68, 51, 72, 52, 75, 52, 77, 53, 79, 54, 81, 55, 84, 57, 86, 57, 88, 58, 89, 59, 91, 60, 93, 61, 95, 62, 97, 63, 98, 64, 100, 65, 101, 66, 102, 67, 104, 68, 106, 68, 106, 70, 109, 71, 111, 73, 114},
                                                                  new byte[]
                                                                      {35, 15, 35, 15, 37, 19, 39, 24, 41, 28, 44, 33, 45, 36, 48, 40, 50, 44, 51, 46, 53, 50, 56, 54, 57, 56, 59, 59, 61, 62, 63, 65, 65, 67, 66, 69, 68, 72, 71, 74, 72, 76, 74, 78, 76, 79, 78, 81, 80, 83, 82, 84, 83, 85, 85, 86, 87, 87, 89, 88, 91, 88, 93, 89, 94, 90, 96, 90, 97, 91, 99, 91, 101, 92, 104, 93, 104, 93, 107, 93, 110, 94, 114, 96},
                                                                  new byte[]
                                                                      {41, 19, 41, 19, 44, 23, 48, 28, 51, 32, 55, 37, 58, 40, 62, 44, 65, 47, 67, 49, 71, 52, 75, 55, 77, 56, 80, 59, 84, 61, 87, 62, 90, 64, 92, 65, 96, 66, 100, 67, 102, 68, 105, 69, 108, 69, 112, 70, 115, 70, 118, 70, 121, 71, 123, 71, 127, 71, 127, 71, 127, 70, 127, 70, 127, 70, 127, 70, 127, 70, 127, 70, 127, 69, 127, 69, 127, 69, 127, 69, 127, 69, 127, 69},
                                                                  new byte[]
                                                                      {49, 21, 49, 21, 54, 26, 59, 30, 64, 34, 70, 38, 74, 41, 80, 44, 85, 46, 89, 47, 95, 49, 100, 51, 104, 51, 109, 52, 114, 53, 119, 53, 123, 54, 127, 54, 127, 54, 127, 54, 127, 54, 127, 53, 127, 53, 127, 53, 127, 52, 127, 52, 127, 52, 127, 51, 127, 51, 127, 50, 127, 50, 127, 49, 127, 49, 127, 48, 127, 48, 127, 48, 127, 47, 127, 47, 127, 47, 127, 47, 127, 47, 127, 48},
                                                                  new byte[]
                                                                      {58, 22, 58, 22, 66, 27, 73, 30, 81, 33, 89, 36, 95, 38, 103, 40, 110, 41, 117, 42, 125, 42, 127, 42, 127, 42, 127, 42, 127, 42, 127, 42, 127, 42, 127, 42, 127, 42, 127, 42, 127, 42, 127, 42, 127, 42, 127, 42, 127, 42, 127, 42, 127, 42, 127, 42, 127, 42, 127, 42, 127, 42, 127, 42, 127, 42, 127, 42, 127, 42, 127, 42, 127, 42, 127, 42, 127, 42, 127, 42, 127, 42, 127, 42},
                                                                  new byte[]
                                                                      {25, 5, 25, 5, 26, 6, 27, 7, 27, 8, 28, 9, 29, 11, 30, 12, 32, 13, 33, 14, 35, 15, 37, 17, 39, 18, 41, 19, 43, 19, 46, 20, 49, 21, 52, 22, 55, 22, 58, 22},
                                                                  new byte[]
                                                                      {28, 20, 28, 20, 29, 23, 31, 27, 32, 30, 34, 34, 37, 37, 40, 40, 43, 42, 47, 45, 51, 46, 56, 48, 61, 49, 67, 49, 74, 49, 81, 48, 89, 47, 98, 46, 107, 44, 117, 42},
                                                                  new byte[]
                                                                      {30, 37, 30, 37, 32, 43, 34, 48, 37, 54, 40, 58, 44, 62, 48, 66, 53, 68, 59, 69, 66, 69, 74, 69, 83, 67, 92, 65, 103, 62, 115, 58, 127, 54, 127, 49, 127, 45, 127, 42},
                                                                  new byte[]
                                                                      {31, 54, 31, 54, 34, 61, 37, 69, 41, 75, 45, 80, 50, 84, 57, 86, 64, 87, 72, 86, 82, 84, 93, 80, 105, 76, 118, 70, 127, 64, 127, 58, 127, 52, 127, 46, 127, 42, 127, 42},
                                                                  new byte[]
                                                                      {33, 70, 33, 70, 36, 79, 40, 87, 44, 93, 50, 97, 56, 99, 64, 100, 73, 98, 84, 95, 96, 90, 110, 84, 125, 77, 127, 70, 127, 62, 127, 55, 127, 48, 127, 43, 127, 42, 127, 42},
                                                                  new byte[]
                                                                      {34, 89, 34, 89, 38, 99, 42, 107, 48, 113, 55, 116, 63, 116, 73, 114, 84, 110, 98, 103, 114, 96, 127, 87, 127, 78, 127, 69, 127, 61, 127, 53, 127, 48, 127, 43, 127, 42, 127, 42}
                                                              };

        /// <summary>
        /// Returns a new List on each call, so adding or removing rows does not touch the static
        /// table. The byte arrays inside are shared, though, so writing into one changes it for
        /// every later caller. The rows differ in length, so readers must use each array's own
        /// Length.
        /// </summary>
        public static List<Byte[]> RbcSctGrid
        {
            get { return new List<Byte[]>(rbcSctGrid); }
        }

        #endregion //RBC_VHF_COORDINATE_IN_HC

        #endregion

        #region qc 结果定义

        /// <summary>
        /// 计算质控结果类型的 质控文件数
        /// </summary>
        public const int MAX_CALCULATE_QC_FILE_COUNT = 6;
        public const int MAX_QC_IVD_CHANNEL_COUNT = 8;

        #endregion
        
        #region a1c 测量结果定义
        public const int MAX_A1C_PEAK_COUNT = 50;
        public const int MAX_A1C_WAVE_COUNT = 500;
        public const int MAX_A1C_PARAM_COUNT = 20;
        #endregion

        /// <summary>
        /// Integer forms of true and false for native int fields: True is 1 and False is 0.
        /// </summary>
        public const int True = 1;
        public const int False = 0;

        /// <summary>
        /// Sizes the identifier buffers of TubePosition and CommonTubePosition, in both their
        /// SizeConst and their setters.
        /// </summary>
        public const int MAX_RACK_IDENTIFIER_LENGTH = 40;
        public const int MAX_CODE_GUID_LENGTH = 40;
        /// <summary>
        /// -1 marks "no carrier" or "no tube" in both Empty positions, so -1 cannot also name a
        /// real carrier or tube.
        /// </summary>
        public const int INVALID_CARRIERID = -1;
        public const int INVALID_TUBEID = -1;

        #region 参数定义

        /// <summary>
        /// Each value is a lowercase parameter key. The dictionary behind AllParameters is built by
        /// ReadStaticAttributes with ParamAttribute as its attribute type, so the [Param] mark
        /// matters to that dictionary.
        /// </summary>
        [Param] public const string PARAM_WBC = "wbc";
        [Param] public const string PARAM_BASCOUNT = "bascount";
        [Param] public const string PARAM_BASPERCENT = "baspercent";
        [Param] public const string PARAM_NEUCOUNT = "neucount";
        [Param] public const string PARAM_NEUPERCENT = "neupercent";
        [Param] public const string PARAM_EOSCOUNT = "eoscount";
        [Param] public const string PARAM_EOSPERCENT = "eospercent";
        [Param] public const string PARAM_LYMCOUNT = "lymcount";
        [Param] public const string PARAM_LYMPERCENT = "lympercent";
        [Param] public const string PARAM_MONCOUNT = "moncount";
        [Param] public const string PARAM_MONPERCENT = "monpercent";
        [Param] public const string PARAM_RETPERCENT = "retpercent";
        [Param] public const string PARAM_RETCOUNT = "retcount";
        [Param] public const string PARAM_RHE = "rhe";
        [Param] public const string PARAM_IRF = "irf";
        [Param] public const string PARAM_LFR = "lfr";
        [Param] public const string PARAM_MFR = "mfr";
        [Param] public const string PARAM_HFR = "hfr";
        [Param] public const string PARAM_RBC = "rbc";
        [Param] public const string PARAM_HGB = "hgb";
        [Param] public const string PARAM_MCV = "mcv";
        [Param] public const string PARAM_MCH = "mch";
        [Param] public const string PARAM_MCHC = "mchc";
        [Param] public const string PARAM_RDWCV = "rdwcv";
        [Param] public const string PARAM_RDWSD = "rdwsd";
        [Param] public const string PARAM_HCT = "hct";
        [Param] public const string PARAM_NRBCCOUNT = "nrbccount";
        [Param] public const string PARAM_NRBCPERCENT = "nrbcpercent";
        [Param] public const string PARAM_PLT = "plt";
        [Param] public const string PARAM_MPV = "mpv";
        [Param] public const string PARAM_PDW = "pdw";
        [Param] public const string PARAM_PCT = "pct";
        [Param] public const string PARAM_PLCR = "plcr";
        [Param] public const string PARAM_PLCC = "plcc";
        [Param] public const string PARAM_IPF = "ipf";
        [Param] public const string PARAM_HFCCOUNT = "hfccount";
        [Param] public const string PARAM_HFCPERCENT = "hfcpercent";
        [Param] public const string PARAM_RBCO = "rbco";
        [Param] public const string PARAM_PLTO = "plto";
        [Param] public const string PARAM_PLTI = "plti";
        [Param] public const string PARAM_WBCO = "wbco";
        [Param] public const string PARAM_WBCD = "wbcd";
        [Param] public const string PARAM_TNCD = "tncd";
        [Param] public const string PARAM_IMECOUNT = "imecount";
        [Param] public const string PARAM_IMEPERCENT = "imepercent";
        [Param] public const string PARAM_HNRPERCENT = "hnrpercent";
        [Param] public const string PARAM_LNRPERCENT = "lnrpercent";
        [Param] public const string PARAM_NLR = "nlr";
        [Param] public const string PARAM_PLR = "plr";
        [Param] public const string PARAM_WBCN = "wbcn";
        [Param] public const string PARAM_TNCN = "tncn";
        [Param] public const string PARAM_INR = "inr";
        [Param] public const string PARAM_INRPER = "inrper";
        [Param] public const string PARAM_MICRO = "micro";
        [Param] public const string PARAM_MICROPER = "microper";
        [Param] public const string PARAM_MACRO = "macro";
        [Param] public const string PARAM_MACROPER = "macroper";
        [Param] public const string PARAM_RPI = "rpi";
        [Param] public const string PARAM_HIPF = "hipf";
        [Param] public const string PARAM_IPFCOUNT = "ipfcount";
        [Param] public const string PARAM_MRV = "mrv";
        [Param] public const string PARAM_PDWSD = "pdwsd";
        [Param] public const string PARAM_TNCB = "tncb";
        [Param] public const string PARAM_WBCBF = "wbcbf";
        [Param] public const string PARAM_MNCOUNT = "mncount";
        [Param] public const string PARAM_MNPER = "mnper";
        [Param] public const string PARAM_PMNCOUNT = "pmncount";
        [Param] public const string PARAM_PMNPER = "pmnper";
        [Param] public const string PARAM_RBCBF = "rbcbf";
        [Param] public const string PARAM_EOSBFCOUNT = "eosbfcount";
        [Param] public const string PARAM_EOSBFPER = "eosbfper";
        [Param] public const string PARAM_NEUBF = "neubf";
        [Param] public const string PARAM_NEUBFPER = "neubfper";
        [Param] public const string PARAM_LYBF = "lybf";
        [Param] public const string PARAM_LYBFPER = "lybfper";
        [Param] public const string PARAM_MOBF = "mobf";
        [Param] public const string PARAM_MOBFPER = "mobfper";
        [Param] public const string PARAM_HFBF = "hfbf";
        [Param] public const string PARAM_HFBFPER = "hfbfper";
        [Param] public const string PARAM_RBCBFR = "rbcbfr";
        [Param] public const string PARAM_CRP = "crp";
        [Param] public const string PARAM_HSCRP = "hscrp";

        [Param] public const string PARAM_CONCRP = "concrp";

        //new crp structures
        [Param] public const string PARAM_DEFAULTCRP = "defaultcrp";
        [Param] public const string PARAM_RAWCRP = "rawcrp";
        [Param] public const string PARAM_IGCOUNT = "igcount";
        [Param] public const string PARAM_IGPERCENT = "igpercent";
        [Param] public const string PARAM_WBCB = "wbcb";
        [Param] public const string PARAM_WBCR = "wbcr";
        [Param] public const string PARAM_TNCBF = "tncbf";

        //frc
        [Param] public const string PARAM_FRCCOUNT = "frccount";
        [Param] public const string PARAM_FRCPER = "frcper";
        [Param] public const string PARAM_NEUX = "neux";
        [Param] public const string PARAM_NEUY = "neuy";
        [Param] public const string PARAM_NEUZ = "neuz";
        [Param] public const string PARAM_LYMX = "lymx";
        [Param] public const string PARAM_LYMY = "lymy";
        [Param] public const string PARAM_LYMZ = "lymz";
        [Param] public const string PARAM_MONX = "monx";
        [Param] public const string PARAM_MONY = "mony";
        [Param] public const string PARAM_MONZ = "monz";

        [Param] public const string PARAM_SRBC = "srbc";
        [Param] public const string PARAM_LRBC = "lrbc";

        [Param] public const string PARAM_SMCV = "smcv";
        [Param] public const string PARAM_LMCV = "lmcv";

        [Param] public const string PARAM_MCHR = "mchr";

        [Param] public const string PARAM_HDW = "hdw";

        [Param] public const string PARAM_MPC = "mpc";
        [Param] public const string PARAM_HYPERPER = "hyperper";
        [Param] public const string PARAM_HYPOPER = "hypoper";
        [Param] public const string PARAM_MPM = "mpm";

        [Param] public const string PARAM_HBA1CPER = "hba1cper";
        [Param] public const string PARAM_HBA1CMONOS = "hba1cmonos";
        [Param] public const string PARAM_HBA1CIFCC = "hba1cifcc";
        [Param] public const string PARAM_HBF = "hbf";
        [Param] public const string PARAM_HBA1 = "hba1";
        [Param] public const string PARAM_EAG = "eag";


        [Param] public const string PARAM_SAA = "saa";
        [Param] public const string PARAM_SAACRP = "saacrp";

        #endregion

        #region property

        /// <summary>
        /// Builds a new array from the dictionary's keys on every read, so a caller can change it
        /// without affecting others. The order follows Dictionary enumeration, which is not a
        /// documented declaration order.
        /// </summary>
        public static string[] AllParameters
        {
            get
            {
                return paramAttributes.Keys.ToArray();
            }
        }
        #endregion

        #region method

        /// <summary>
        /// Protected and empty, because the class carries only static members and nested types.
        /// </summary>
        protected CommportGenericNativeDefine()
        {
        }

        #endregion
        #region help method

        /// <summary>
        /// Static readonly field filled during type initialization from this type's static
        /// attributes. An exception inside the helper would surface as a
        /// TypeInitializationException on first access to a static field or property of the class.
        /// </summary>
        private static readonly Dictionary<String, ParamAttribute> paramAttributes =
            ReflectionHelper.ReadStaticAttributes
                <String, ParamAttribute>
                (typeof (CommportGenericNativeDefine));

        /// <summary>
        /// Splits on '+', trims each piece, then drops empties and repeats, so "C+ CD ++C" gives C
        /// and CD. The comparison is case-sensitive, so "cd" and "CD" both stay. A null mode throws
        /// NullReferenceException at Split. The result is an array typed as IList, so Add or Remove
        /// on it throws NotSupportedException.
        /// </summary>
        public static IList<String> SplitAnalyzeMode(String mode)
        {
            // Uses the char overload of Split, building a one-element char array from the
            // separator's first character.
            String[] modes = mode.Split(new[] {ANALYZEMODE_SEPERATOR[0]});
            return modes.Select(m => m.Trim()).Where(m => !String.IsNullOrEmpty(m)).Distinct().ToArray();
        }

        /// <summary>
        /// Reverse of SplitAnalyzeMode: it trims entries, drops blank and repeated ones, then joins
        /// with '+'. For " CD", "R", "", "CD" it gives "CD+R", and an empty list gives an empty
        /// string. A null list throws, and so does a null element, from m.Trim().
        /// </summary>
        public static String JoinAnalyzeMode(IList<String> modes)
        {
            return String.Join(ANALYZEMODE_SEPERATOR, modes.Select(m => m.Trim()).Where(m => !String.IsNullOrEmpty(m))
                                                          .Distinct());
        }

        #endregion
    }
}
