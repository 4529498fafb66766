/*
 * Bridges managed code and the native comm_trans.dll. It declares the Cdecl entry points, the
 * sequential structures passed to and from them by reference, and helpers that turn fixed-size,
 * zero-terminated byte buffers into strings and back. Each struct keeps its text as byte arrays
 * whose marshalled length is fixed by a SizeConst constant, and its string properties go through
 * GetString and GetBytes so callers see plain strings. Most structs offer an Empty property that
 * allocates arrays of the declared length and presets the int fields before a native call writes
 * real values. The unmanaged-memory helpers log failures and rethrow them.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Data;
using Quavito.Hematology.Logger;
using System.Globalization;

namespace Quavito.Hematology.HostClient
{
    /// <summary>
    /// The class has only static members and a private constructor, so it is never instantiated. It
    /// serves as a container for the imports, layouts and conversions.
    /// </summary>
    [CLSCompliant(true)]
    public sealed class HostNativeMethods
    {
        /// <summary>
        /// Create for translate object to dll's parameter and return value.
        /// </summary>
        private HostNativeMethods()
        {

        }    

        /// <summary>
        /// Sentinel written into int fields by the Empty properties of AckCommon, EvtCmdResult and
        /// EvtGeneralHostRequest. It keeps an unfilled struct from being mistaken for a zero
        /// result.
        /// </summary>
        public const Int32 InvalidEmpty = -100000;//error code ivaild

        #region

        /// <summary>
        /// These lengths serve as the SizeConst of the ByValArray fields below and as the size
        /// passed to GetBytes. Changing one changes the marshalled struct layout, which must match
        /// the native side byte for byte.
        /// </summary>
        public const int MaxProtocolStrLength = 32;
        public const int MaxHostSerialNoLength = 64;
        public const int Max64Length = 64;
        public const int MaxContentLen = 512;
        /// <summary>
        /// Fourteen digits, year through second, with no separators. It is always formatted and
        /// parsed with the invariant culture, so the machine's locale does not affect it.
        /// </summary>
        private const string TimeFmt = "yyyyMMddHHmmss";//interface need

        #endregion //协议规定的字符串长度

        #region 1. import from EXE's C interface

        /// <summary>
        /// dll file
        /// </summary>
        private const string DllName = "comm_trans.dll";
        
        /// <summary>
        /// 不允许改变次序
        /// </summary>
        #region Commands

        #region GeneralControl
        //special DllName for ANSI CHAR in C.exe
        [DllImport(DllName, EntryPoint = "CommInitializeDefaulttrace", 
            CharSet = CharSet.Ansi,
            CallingConvention = CallingConvention.Cdecl,
            BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern int CommportInitializeDefaultTrace(string traceFilePath);
        /// <summary>
        /// Both trace imports marshal strings as ANSI. With BestFitMapping off and
        /// ThrowOnUnmappableChar on, a path character that the ANSI code page cannot hold raises an
        /// exception instead of being swapped for a similar character.
        /// </summary>
        [DllImport(DllName, EntryPoint = "CommUninitializeDefaulttrace", 
            CharSet = CharSet.Ansi,
            CallingConvention = CallingConvention.Cdecl,
            BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern int CommportUninitializeDefaultTrace();

        /// <summary>
        /// Maps the native int to bool: any nonzero return gives true and 0 gives false. traceName
        /// reaches the native side as an ANSI zero-terminated string.
        /// </summary>
        public static bool InitializeDefaultTrace(string traceName)
        {
            return !(0 == CommportInitializeDefaultTrace(traceName));
        }

        /// <summary>
        /// Same mapping as InitializeDefaultTrace: true for any nonzero native return.
        /// </summary>
        public static bool UninitializeDefaultTrace()
        {
            return !(0 == CommportUninitializeDefaultTrace());
        }

        #region General transfer control
        /// <summary>
        /// ip is marshalled as an ANSI zero-terminated string. The int result is returned unchanged
        /// to callers, with no mapping to bool.
        /// </summary>
        [DllImport(DllName, EntryPoint = "WorkClientOpen", 
            CharSet = CharSet.Ansi,
            CallingConvention = CallingConvention.Cdecl)]
        internal static extern int ProxyStart(string ip);
        [DllImport(DllName, EntryPoint = "WorkClientClose",
            CharSet = CharSet.Ansi,
            CallingConvention = CallingConvention.Cdecl)]
        internal static extern void ProxyClose();
        /// <summary>
        /// Takes an address in the same ANSI form as ProxyStart and returns the raw native result.
        /// </summary>
        [DllImport(DllName, EntryPoint = "ClientModifyAddress", 
            CharSet = CharSet.Ansi,
            CallingConvention = CallingConvention.Cdecl)]
        internal static extern int ProxyModifyAddress(string ip);
        #endregion

        #region Event
        [DllImport(DllName, EntryPoint = "ClientWakeHostEvt", 
            CharSet = CharSet.Ansi,
            CallingConvention = CallingConvention.Cdecl)]
        internal static extern void ProxyWakeUpReqGet();
        /// <summary>
        /// Returns a raw native pointer that ProxyReleaseEvtReq accepts back as a handle. Nothing
        /// here reads or copies the memory behind it.
        /// </summary>
        [DllImport(DllName, EntryPoint = "ClientGetHostNotify", 
            CharSet = CharSet.Ansi,
            CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr ProxyGetEvtReq();
        [DllImport(DllName, EntryPoint = "ClientReleaseHostEvtNotify", 
            CharSet = CharSet.Ansi,
            CallingConvention = CallingConvention.Cdecl)]
        internal static extern void  ProxyReleaseEvtReq(IntPtr evthandle);
        #endregion

        #region ACK
        /// <summary>
        /// Both structs are passed by reference, so native code reads cmd and writes info in place.
        /// info's arrays must already have their SizeConst lengths for marshalling, which
        /// HostInfo.Empty provides.
        /// </summary>
        [DllImport(DllName, EntryPoint = "ClientGetHostInfo", 
            CharSet = CharSet.Ansi,
            CallingConvention = CallingConvention.Cdecl)]
        internal  static extern int GetHostBaseInfo(ref CmdGeneralCtrl cmd, ref HostInfo info);
        #endregion
        #region
        /// <summary>
        /// cmd is read by the native side and ack is written back in place. ack's errMsg must be a
        /// 512-byte array, as AckCommon.Empty creates.
        /// </summary>
        [DllImport(DllName, EntryPoint = "ClientChangeSample",
            CharSet = CharSet.Ansi,
        CallingConvention = CallingConvention.Cdecl)]
        internal static extern int ClientChangeSample(ref CmdNextSample cmd, ref AckCommon ack);

        /// <summary>
        /// Same pattern as ClientChangeSample, with the command carrying only a sample id.
        /// </summary>
        [DllImport(DllName, EntryPoint = "ClientChangeSampleNo",
            CharSet = CharSet.Ansi,
            CallingConvention = CallingConvention.Cdecl)]
        internal static extern int ClientChangeSampleNo(ref CmdNextSampleNo cmd, ref AckCommon ack);
        #endregion

        #endregion //GeneralControl

        #region Spcify
        #endregion
        #endregion //Commands

        #endregion  //DLL method
                
        #region  2. processing for dll's method and data           
        
        #region Common  

        #region Normal transalte funciton
        /// <summary>
        /// Numeric codes with fixed values. In this file only Ok (0) is used, as HostInfo's success
        /// status.
        /// </summary>
        internal enum CommonValue
        {
            Ok = 0,//dll define no using
            Fail = 1,
            Yes = 2,
            No = 3
        }

        /// <summary>  
        /// Transalte dll string to C# string with ANSI CHAR or UTF16.   
        /// </summary>  
        /// <param name="src">source bytes</param>  
        /// <returns>translated string</returns>  
        public static string GetString(byte[] src)
        {
            // A null array is treated like an empty buffer. Getters on a struct whose arrays were
            // never allocated therefore return an empty string instead of throwing.
            if (null == src)
            {
                return string.Empty;
            }

            Encoding encoding = Encoding.UTF8;

            // Decodes as UTF-8 up to, but not including, the first zero byte, or the whole array
            // if there is none. Example: {0x41, 0x42, 0x00, 0x43} gives "AB", while an array
            // starting with 0 gives an empty string.
            int firstNullIndex = Array.IndexOf<byte>(src, 0);
            int bytesCount = ((firstNullIndex < 0) ? src.Length : firstNullIndex);
            if (bytesCount <= 0)
            {
                return string.Empty;
            }
            return encoding.GetString(src, 0, bytesCount);

        }

        /// <summary>  
        /// Transalte C# string to dll string with ANSI CHAR or UTF16.   
        /// </summary>  
        /// <param name="src">source string</param>  
        /// <returns>translated bytes</returns> 
        public static void GetBytes(string src, ref byte[] dst, int size)
        {
            // A null string is written as an all-zero buffer.
            if (null == src)
            {
                src = string.Empty;
            }

            // A null buffer is allocated at size. This lets property setters work on a struct
            // created with default instead of Empty.
            if (dst == null)
            {
                dst = new byte[size];
            }
            // A supplied buffer must be exactly size bytes, matching the SizeConst it will be
            // marshalled with. Any other length raises an exception.
            if (dst.Length != size)
            {
                throw new ArgumentNullException("dst");
            }

            Encoding encoding = Encoding.UTF8;
            // Clearing first makes every byte after the encoded text zero, so shorter text ends
            // with a terminator for GetString and the native side. Example: "AB" into 4 bytes
            // gives 41 42 00 00. Text whose UTF-8 form is longer than size bytes makes the encoder
            // throw.
            Array.Clear(dst, 0, dst.Length);
            encoding.GetBytes(
                src, 0, src.Length,
                dst, 0);

        }

        /// <summary>
        /// Writes into a slice of a larger buffer instead of a whole field. dst must exist, and
        /// startIndex plus size must lie inside it.
        /// </summary>
        public static void GetBytes(string src, byte[] dst, int startIndex, int size, bool fillBlank)
        {
            if (null == src)
            {
                src = string.Empty;
            }

            if (dst == null)
            {
                throw new ArgumentNullException("dst");
            }            

            Encoding encoding = Encoding.UTF8;
            // Only the slice is cleared; bytes outside startIndex to startIndex+size-1 keep their
            // values.
            Array.Clear(dst, startIndex, size);
            // len is the number of UTF-8 bytes written. It marks where the padding starts.
            int len = encoding.GetBytes(
                src, 0, src.Length,
                dst, startIndex);
            if (! fillBlank)
            {
                return;
            }
            // With fillBlank, the rest of the slice gets carriage returns instead of zeros.
            // Example: "AB" with size 5 gives 41 42 0D 0D 0D. If len already equals size, the loop
            // adds nothing.
            for (int i = len; i < size;i++ )
            {
                dst[startIndex+i] = (byte)'\r';
            }
        }

        #endregion

        #region For ANSI CHAR (X86) to UTF16

        /// <summary>  
        /// Transalte dll string to C# string with ANSI CHAR or UTF16.   
        /// </summary>  
        /// <param name="src">source bytes</param>  
        /// <returns>translated string</returns>  
        public static string GetMbsString(byte[] src)
        {
            if (null == src)
            {
                return string.Empty;
            }

            // Same zero-terminated parsing as GetString, but decoded with Encoding.Default, the
            // platform's default encoding, instead of UTF-8.
            Encoding encoding = Encoding.Default;

            int firstNullIndex = Array.IndexOf<byte>(src, 0);
            int bytesCount = ((firstNullIndex < 0) ? src.Length : firstNullIndex);
            if (bytesCount <= 0)
            {
                return string.Empty;
            }
            return encoding.GetString(src, 0, bytesCount);

        }

        /// <summary>  
        /// Transalte C# string to dll string with ANSI CHAR or UTF16.   
        /// </summary>  
        /// <param name="src">source string</param>  
        /// <returns>translated bytes</returns> 
        public static void GetMbsBytes(string src, ref byte[] dst, int size)
        {
            if (null == src)
            {
                src = string.Empty;
            }

            if (dst == null)
            {
                dst = new byte[size];
            }
            if (dst.Length != size)
            {
                throw new ArgumentNullException("dst");
            }

            // Same buffer rules as the UTF-8 GetBytes. Because the bytes come from
            // Encoding.Default, a character can take a different number of bytes than in UTF-8, so
            // the size limit is reached at a different text length.
            Encoding encoding = Encoding.Default;
            Array.Clear(dst, 0, dst.Length);

            encoding.GetBytes(
                src, 0, src.Length,
                dst, 0);
        }
        #endregion //For ANSI

        #region For time
        /// <summary>  
        /// Transalte C# time to string.   
        /// </summary>  
        /// <param name="datetime">source datetime</param>  
        /// <returns>target string</returns> 
        public static string GetTimeString(DateTime datetime)
        {
            // The empty-time sentinel becomes an empty string, so writing it with GetBytes
            // produces an all-zero buffer.
            if (datetime == ConstEmpty.TimeEmpty)
            {
                return string.Empty;
            }
            return datetime.ToString(TimeFmt, DateTimeFormatInfo.InvariantInfo);
        }

        /// <summary>  
        ///  Transalte time to C# time.  
        /// </summary>  
        /// <param name="src">source string</param>  
        /// <returns>target datetime</returns>
        public static DateTime GetDateTime(byte[] src)
        {
            // Reads the buffer up to its first zero as UTF-8, then trims whitespace before the
            // exact parse.
            string value = GetString(src);
            if (string.IsNullOrEmpty(value))
            {
                return ConstEmpty.TimeEmpty;
            }
            value = value.Trim();
            DateTime retdate = ConstEmpty.TimeEmpty;
            // Text that fails the exact TimeFmt parse yields the sentinel rather than an
            // exception, just as an empty buffer does. This includes text with separators or a
            // wrong digit count.
            if (! DateTime.TryParseExact(value,TimeFmt,DateTimeFormatInfo.InvariantInfo,DateTimeStyles.None, out retdate))
            {
                return ConstEmpty.TimeEmpty;
            }
            return retdate;
        }

        /// <summary>  
        /// Transalte C# time to string.   
        /// </summary>  
        /// <param name="datetime">source datetime</param>  
        /// <returns>target string</returns> 
        public static void GetBytes(DateTime datetime, ref byte[] dst, int size)
        {
            // Formats with GetTimeString, then writes like the string GetBytes. size must be at
            // least 14 to hold a real time.
            GetBytes(GetTimeString(datetime), ref dst, size);
        }
        #endregion //For time

        #endregion

        #region  For all noemal struct      
        
        /// <summary>
        /// Copies the native memory at handle into a new managed T, marshalling ByValArray fields
        /// into fresh arrays. A failure is logged and rethrown with its original stack.
        /// </summary>
        public static T PtrToStruct<T>(IntPtr handle) where T : struct
        {
            try
            {
                return (T)Marshal.PtrToStructure(handle, typeof(T));
            }
            catch (Exception err)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(err);
                throw;
            }
        }

        /// <summary>
        /// Allocates unmanaged memory of T's marshalled size without writing anything to it. Only
        /// the struct's type matters here. The caller owns the block and must pass it to
        /// ReleasePtrForStruct.
        /// </summary>
        public static IntPtr CreatePtrForStruct<T>(ref T srcStruct) where T : struct
        {
            try
            {
                Int32 size = Marshal.SizeOf(srcStruct);
                return Marshal.AllocHGlobal(size);
            }
            catch (Exception err)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(err);
                throw;
            }
        }

        public static void StructureToPtr<T>(IntPtr handle, ref T srcStruct) where T:struct
        {
            try
            {
                // Writes srcStruct into the block at handle using its marshalled layout. Passing
                // true tells the marshaller to free data already marshalled at handle before
                // overwriting it.
                Marshal.StructureToPtr(srcStruct, handle, true);
            }
            catch (Exception err)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(err);
                throw;
            }
        }

        /// <summary>
        /// Frees a block returned by CreatePtrForStruct; handle must not be used afterwards.
        /// </summary>
        public static void ReleasePtrForStruct(IntPtr handle)
        {
            try
            {
                Marshal.FreeHGlobal(handle);
            }
            catch (Exception err)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(err);
                throw;
            }
        }
        #endregion

        #region For Host
        #region Control

        /// <summary>
        /// One key buffer shared by every GetCtrlName call and overwritten each time. Slot 0 holds
        /// the enum's type name and slot 1 its integer value.
        /// </summary>
        static readonly object[] MapKeys = new object[2];
        /// <summary>
        /// Built once during static initialization. Its primary key is (KeyType, Key), so Rows.Find
        /// can take MapKeys directly.
        /// </summary>
        static readonly DataTable MapTable = InitMapTable();

        /// <summary>
        /// Values 1 to 3 are written into the ctrlname field of the command structs and read back
        /// by AckCommon.ToString and EvtCmdResult.Ctrl.
        /// </summary>
        internal enum CtrlName
        {
            GetHostInfo = 1,
            ChangeNextSampleNo = 2,
            ChangeNextSample = 3
        }

        internal static CtrlName GetCtrlName(GeneralCmdType cmdtype)
        {
            // The key pairs the enum's type name with its value, matching the rows InitMapTable
            // adds under typeof(GeneralCmdType).Name. Example: GeneralCmdType.GetHostInfo finds
            // the single row and returns CtrlName.GetHostInfo (1). For any other value, Find
            // returns null and reading the Value column throws.
            MapKeys[0] = cmdtype.GetType().Name;
            MapKeys[1] = (Int32)cmdtype;
            DataRow  row = MapTable.Rows.Find(MapKeys);
            return (CtrlName)row[ValueClm];
        }

        /// <summary>
        /// Builds three non-null columns. On any failure, the partly built table is disposed and
        /// the exception rethrown, surfacing from the static initializer as a type initialization
        /// failure.
        /// </summary>
        static DataTable InitMapTable()
        {
            DataTable defTable = new DataTable();
            try
            {
                // The invariant locale keeps key comparison independent of the machine's culture.
                defTable.Locale = CultureInfo.InvariantCulture;

                defTable.Columns.Add(TypeClm, typeof(string));
                defTable.Columns.Add(KeyClm, typeof(Int32));
                defTable.Columns.Add(ValueClm, typeof(Int32));

                defTable.Columns[TypeClm].AllowDBNull = false;
                defTable.Columns[KeyClm].AllowDBNull = false;
                defTable.Columns[ValueClm].AllowDBNull = false;

                defTable.PrimaryKey = new DataColumn[] 
                { defTable.Columns[TypeClm], defTable.Columns[KeyClm]};
              

                string typeName = typeof(GeneralCmdType).Name;
                // Only GeneralCmdType.GetHostInfo is mapped, to CtrlName.GetHostInfo.
                defTable.Rows.Add(new object[]{typeName,(Int32)GeneralCmdType.GetHostInfo,(Int32)CtrlName.GetHostInfo});

                return defTable;
            }
            catch (Exception )
            {
                defTable.Dispose();                
                throw;
            }
            
        }
        
        #region General
        /// <summary>
        /// Column names used both to build MapTable and to read its Value column. Being const, they
        /// are available even though they are declared after the static fields that use them.
        /// </summary>
        const string TypeClm = "KeyType";
        const string KeyClm = "Key";
        const string ValueClm = "Value";
       
        #endregion
        #endregion

        #region Proxy Request
        /// <summary>
        /// 请求队列的节后缀
        /// 
        /// 注意
        /// 可以随意增加字段，但不能以Ptr后缀命名，因为会认为是指针类型；不能改变原始字段
        /// </summary>
        public struct ProxyRequest 
        {
            /// <summary>
            /// The only field, so a struct that starts with a ProxyRequest has this pointer at
            /// offset 0. Any field added here shifts every later field of ProxyEvtRequest.
            /// </summary>
            IntPtr pstNext;

            public IntPtr Next
            {
                get
                {
                    return pstNext;
                }
            }
        }

        #region Proxy Event
        /// <summary>
        /// The explicit 5 leaves 2 to 4 unnamed. The values run EvtFirst = 0, EvtNetStateChanged =
        /// 1, EvtCommCmdFinished = 5, then 6, 7, 8 and EvtLast = 9. A native value from 2 to 4
        /// still casts, just to an unnamed member.
        /// </summary>
        internal enum ProxyEvtType
        {
            EvtFirst,
            EvtNetStateChanged,
            EvtCommCmdFinished = 5,
            EvtNextSampleChanged,
            EvtGeneralEventNotify,
            LastHandledSampleChanged,
            EvtLast
        }

        //Host Event Notify
        /// <summary>
        /// Event from proxy to ui node.
        /// 
        /// Additional restirct for size.
        /// 
        /// evtType --事件类型 4 -- 4 
        /// length-- 
        /// data --
        /// </summary>
        public struct ProxyEvtRequest
        {
            /// <summary>
            /// In order, the layout is the header pointer, evtType and length as 4-byte ints, then
            /// the payload pointer. Sequential struct layout keeps this order, which must match the
            /// native event node.
            /// </summary>
            ProxyRequest header;
            
            [MarshalAs(UnmanagedType.I4)]
            Int32 evtType;  //类型

            [MarshalAs(UnmanagedType.I4)]
            Int32 length;    //长度

            /// <summary>
            /// Points to native payload memory. This struct only exposes it with Length and neither
            /// copies nor frees it.
            /// </summary>
            IntPtr data;   //数据指针

            public Int32 Length
            {
                get
                {
                    return length;
                }
            }

            public IntPtr DataPtr
            {
                get
                {
                    return data;
                }
            }

            /// <summary>
            /// Casts the raw int with no range check.
            /// </summary>
            internal ProxyEvtType EvtType
            {
                get
                {
                    return (ProxyEvtType)evtType;
                }
            }
        }
        #endregion 
        #endregion //Proxy Request
        

        #region General
        #region Send command result
        /// <summary>
        /// Send to host. ack -->cmd
        /// </summary>
        public struct AckCommon
        {
            /// <summary>
            /// Field order and the 512-byte errMsg together define the layout the native side
            /// writes through the ack parameter.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            Int32 ctrlname;
            [MarshalAs(UnmanagedType.I4)]
            Int32 errorCode;
            [MarshalAs(UnmanagedType.I4)]
            Int32 time;//for SWProto only
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MaxContentLen)]
            byte[] errMsg;//for SWProto only
            public Int32 ErrorCode
            {
                get
                {
                    return errorCode;
                }
                set
                {
                    errorCode = value;
                }
            }

            /// <summary>
            /// True only for error code 0. An Empty instance holds InvalidEmpty, so it reports
            /// false until native code writes a result.
            /// </summary>
            public bool IsOk
            {
                get
                {
                    return (0 == errorCode);
                }
            }

            public Int32 TimeLength
            {
                get 
                {
                    return time;
                }
            }

            /// <summary>
            /// Text passes through GetString and GetBytes with MaxContentLen. The setter fails if
            /// the UTF-8 form is longer than 512 bytes.
            /// </summary>
            public string ErrMsg
            {
                get 
                {
                    return GetString(errMsg);
                }
                set 
                {
                    GetBytes(value, ref errMsg, MaxContentLen);
                }
            }



            public static AckCommon Empty
            {
                get
                {
                    // Assigns every field so the struct is definitely assigned without a
                    // constructor. errMsg gets its exact SizeConst length, which marshalling by
                    // ref requires.
                    AckCommon temp;
                    temp.ctrlname = InvalidEmpty;
                    temp.errorCode = InvalidEmpty;
                    temp.time = InvalidEmpty;
                    temp.errMsg= new byte[MaxContentLen];
                    return temp;
                }
            }

            public override string ToString()
            {
                // ctrlname is cast to CtrlName, so an undefined value such as InvalidEmpty prints
                // as its number.
                return string.Format("ACK is {0}, ErrorCode is {1}", 
                    (CtrlName)ctrlname, errorCode);
            }
        }

        #endregion

        #region Control (From host )
        /// <summary>
        /// Send from host.  cmd --> ack
        /// </summary>
        public struct CmdGeneralCtrl
        {
            /// <summary>
            /// The only field, a 4-byte int set through Ctrl.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            Int32 ctrlname;

            internal CtrlName Ctrl
            {
                set
                {
                    ctrlname = (Int32)value;
                }
            }

            /// <summary>
            /// 版本检查
            /// </summary>
            public static CmdGeneralCtrl Empty
            {
                get
                {
                    CmdGeneralCtrl temp;
                    // Empty defaults to GetHostInfo (1).
                    temp.ctrlname = (Int32)CtrlName.GetHostInfo;
                    return temp;
                }
            }
        }
        #endregion //检查

        #region AnalyzerInfo

        /// <summary>
        /// Send to host; Ack -->Cmd
        /// </summary>
        public struct HostInfo
        {
            /// <summary>
            /// The layout is a status int, 64-byte serial, 64-byte name, 64-byte version, a flag
            /// int, then a 512-byte model field.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            Int32 errcode;//0 = HOST_INFO_OK;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MaxHostSerialNoLength)]
            byte[] serialno;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = Max64Length)]
            byte[] name;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = Max64Length)]
            byte[] appver;
            [MarshalAs(UnmanagedType.I4)]
            Int32 canAutoQuery;//> 0 -- can(1) ; 0 cann't(0)
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MaxContentLen)]
            byte[] optsAnalyzeModel; //! should be ascii code

            public static HostInfo Empty
            {
                get
                {
                    HostInfo temp;
                    // Starts as Ok, with auto query allowed and zeroed text buffers.
                    temp.errcode = (Int32)CommonValue.Ok;
                    temp.serialno = new byte[MaxHostSerialNoLength];
                    temp.name = new byte[Max64Length];
                    temp.appver = new byte[Max64Length];
                    temp.canAutoQuery = 1;
                    temp.optsAnalyzeModel = new byte[MaxContentLen];
                    return temp;
                }
            }

            public bool IsOk
            {
                get
                {
                    // Compares with CommonValue.Ok, which is 0.
                    return (errcode == (Int32)CommonValue.Ok);
                }
            }

            public string SerialNo
            {
                set
                {
                    GetBytes(value, ref serialno, MaxHostSerialNoLength);
                }

                get
                {
                    return GetString(serialno);
                }
            }

            public string Name
            {
                set
                {
                    GetBytes(value, ref name, Max64Length);
                }
                get
                {
                    return GetString(name);
                }
            }

            public string Versions
            {
                set
                {
                    GetBytes(value, ref appver, Max64Length);
                }
                get
                {
                    return GetString(appver);
                }
            }

            public bool CanAutoQuery
            {
                set
                {
                    // The setter stores 1 or 0. On read, any nonzero value from the native side
                    // counts as true.
                    canAutoQuery = value ? 1 : 0;
                }
                get
                {
                    return (canAutoQuery != 0);
                }
            }

            public string OptsAnalyzeModel
            {
                set
                {
                    GetBytes(value, ref optsAnalyzeModel, MaxContentLen);
                }
                get
                {
                    return GetString(optsAnalyzeModel);
                }
            }

            /// <summary>
            /// Text fields are copied through getters and setters, so each is decoded and
            /// re-encoded as UTF-8 up to its first zero byte rather than copied byte for byte. The
            /// target's arrays must be null or already the right length. errcode and canAutoQuery
            /// are copied raw.
            /// </summary>
            public void CopyTo(ref HostInfo target)
            {
                target.errcode = errcode;
                target.SerialNo = SerialNo;
                target.Name = Name;
                target.Versions = Versions;
                target.canAutoQuery = canAutoQuery;
                target.OptsAnalyzeModel = OptsAnalyzeModel;               
            }
        }
        #endregion
        #endregion //Basic Control

        #region ChangeSantpleNo command
        //Id create by Host in this scene
        public const Int32 MaxSampleIdStrLength = 128;

        /// <summary>
        /// Send from Host
        /// </summary>
        public struct CmdNextSampleNo
        {
            /// <summary>
            /// The layout is the command int followed by a 128-byte sample id.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            Int32 ctrlname;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MaxSampleIdStrLength)]
            byte[] sampleId;

            internal CtrlName Ctrl
            {
                set
                {
                    ctrlname = (Int32)value;
                }
            }

            /// <summary>
            /// SampleNo must be ascii code
            /// </summary>
            public string SampleId
            {
                get
                {
                    return GetString(sampleId);
                }
                set
                {
                    GetBytes(value, ref sampleId, MaxSampleIdStrLength);
                }
            }

            public static CmdNextSampleNo Empty
            {
                get
                {
                    CmdNextSampleNo cmd;
                    // Empty presets the command to ChangeNextSampleNo (2).
                    cmd.ctrlname = (Int32)CtrlName.ChangeNextSampleNo;
                    cmd.sampleId = new byte[MaxSampleIdStrLength];
                    return cmd;
                }
            }
        }
        #endregion//end of SampleNO
        #region ChangeSample command

        /// <summary>
        /// Send from Host
        /// </summary>
        public struct CmdNextSample
        {
            /// <summary>
            /// The layout is a command int, a 128-byte sample id and a 128-byte model; both text
            /// fields use MaxSampleIdStrLength.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            Int32 ctrlname;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MaxSampleIdStrLength)]
            byte[] sampleId;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MaxSampleIdStrLength)]
            byte[] analyzeModel;

            internal CtrlName Ctrl
            {
                set
                {
                    ctrlname = (Int32)value;
                }
            }

            /// <summary>
            /// SampleNo must be ascii code, should be 0 if useless
            /// </summary>
            public string SampleId
            {
                get
                {
                    return GetString(sampleId);
                }
                set
                {
                    GetBytes(value, ref sampleId, MaxSampleIdStrLength);
                }
            }

            /// <summary>
            /// analyzeModel be ascii code, it means WBC or RETIC
            /// </summary>
            public string AnalyzeModel
            {
                get
                {
                    return GetString(analyzeModel);
                }
                set
                {
                    GetBytes(value, ref analyzeModel, MaxSampleIdStrLength);
                }
            }

            public static CmdNextSample Empty
            {
                get
                {
                    CmdNextSample cmd;
                    // Empty presets the command to ChangeNextSample (3).
                    cmd.ctrlname = (Int32)CtrlName.ChangeNextSample;
                    cmd.sampleId = new byte[MaxSampleIdStrLength];
                    cmd.analyzeModel = new byte[MaxSampleIdStrLength];
                    return cmd;
                }
            }
        }
        #endregion//////end of changing sample command

        #region Event
        /// <summary>
        /// Common library information
        /// For Communication protocol version check
        /// </summary>
        public struct CommLibInfo
        {
            //success
            [MarshalAs(UnmanagedType.I4)]
            Int32 st;//0 成功, 其它 发生异常
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MaxProtocolStrLength)]
            byte[] libversion;
            [MarshalAs(UnmanagedType.I4)]
            Int32 ivdType;//IVD类型 -1为使用默认

            public static CommLibInfo Empty
            {
                get
                {
                    CommLibInfo temp;
                    // Empty starts both ints at -1, so Result and IvdType read -1 until written.
                    temp.st = -1;//failure
                    temp.libversion = new byte[MaxProtocolStrLength];
                    temp.ivdType = -1;
                    return temp;
                }
            }

            internal Int32 Result
            {
                get
                {
                    return st;
                }
                set
                {
                    st = value;
                }
            }

            public string LibVer
            {
                get
                {
                    return GetString(libversion);
                }
                set
                {
                    GetBytes(value, ref libversion, MaxProtocolStrLength);
                }
            }

            public Int32 IvdType
            {
                get
                {
                    return ivdType;
                }
                set
                {
                    ivdType = value;
                }
            }
           
        }

        /// <summary>
        /// 网络状态变化
        /// </summary>
        public struct EvtNetState
        {
            /// <summary>
            /// The layout is two ints, a 64-byte serial, a 32-byte version, then the whole
            /// CommLibInfo inline (int, 32-byte text, int).
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            Int32 netState;

            [MarshalAs(UnmanagedType.I4)]
            Int32 versionState;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MaxHostSerialNoLength)]
            byte[] serialno;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MaxProtocolStrLength)]
            byte[] version;
            CommLibInfo libinfo;

            public static EvtNetState Empty
            {
                get
                {
                    EvtNetState temp;
                    // Empty starts disconnected, with versionState 0 and an Empty library record.
                    temp.netState = (Int32)NetStateType.Disconnect;
                    temp.versionState = 0;
                    temp.serialno = new byte[MaxHostSerialNoLength];
                    temp.version = new byte[MaxProtocolStrLength];
                    temp.libinfo = CommLibInfo.Empty;
                    return temp;
                }
            }

            public string SerialNo
            {
                get
                {
                    return GetString(serialno);
                }
            }

            public string Version
            {
                get
                {
                    return GetString(version);
                }
            }

            public Int32 VerState
            {
                get
                {
                    return versionState;
                }
            }

            public NetStateType NetState
            {
                get
                {
                    return (NetStateType)netState;
                }
            }

            public CommLibInfo LibInfo
            {
                get
                {
                    return libinfo;
                }
            }

            /// <summary>
            /// Serial and version bytes are copied raw with Array.Copy for the target's length.
            /// Both target arrays must therefore exist, and this instance's arrays must be at least
            /// as long. libinfo instead goes through its properties, re-encoding LibVer as UTF-8.
            /// </summary>
            public void CopyTo(ref EvtNetState target)
            {
                target.netState = netState;
                target.versionState = versionState;
                Array.Copy(serialno, target.serialno, target.serialno.Length);
                Array.Copy(version, target.version, target.version.Length);
                // libinfo is a field, not a property, so these setters change target's own copy in
                // place.
                target.libinfo.Result = libinfo.Result;
                target.libinfo.LibVer = libinfo.LibVer;
                target.libinfo.IvdType = libinfo.IvdType;
            }
        }

        /// <summary>
        /// 命令执行结果
        /// </summary>
        public struct EvtCmdResult
        {
            /// <summary>
            /// The layout is a command int, an error int and a 512-byte message.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            Int32 ctrlname;
            [MarshalAs(UnmanagedType.I4)]
            Int32 errCode;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MaxContentLen)]
            byte[] errMsg;

            public static EvtCmdResult Empty
            {
                get
                {
                    EvtCmdResult temp;
                    // InvalidEmpty keeps IsSuccess false until native code writes errCode.
                    temp.ctrlname = InvalidEmpty;
                    temp.errCode = InvalidEmpty;
                    temp.errMsg = new byte[MaxContentLen];
                    return temp;
                }
            }

            internal CtrlName Ctrl
            {
                get
                {
                    return (CtrlName)ctrlname;
                }
            }

            public Int32 ErrorCode
            {
                get
                {
                    return errCode;
                }
                // Writable only within this assembly.
                internal set
                {
                    errCode = value;
                }
            }

            public string ErrMsg
            {
                get
                {
                    return GetString(errMsg);
                }
                set
                {
                    GetBytes(value, ref errMsg, MaxContentLen);
                }
            }

            public bool IsSuccess
            {
                get 
                {
                    return errCode == 0;
                }
            }
        }

        public struct EvtGeneralHostRequest
        {
            /// <summary>
            /// A single int, which Empty sets to InvalidEmpty.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            Int32 eventId;

            public static EvtGeneralHostRequest Empty
            {
                get
                {
                    EvtGeneralHostRequest temp;
                    temp.eventId = InvalidEmpty;
                    return temp;
                }
            }

            public Int32 EventId
            {
                get
                {
                    return eventId;
                }
            }
        }

        public struct EvtNextSample
        {
            /// <summary>
            /// Same two 128-byte fields as CmdNextSample, without the leading command int.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MaxSampleIdStrLength)]
            byte[] sampleId;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MaxSampleIdStrLength)]
            byte[] analyzeModel;
            

            public static EvtNextSample Empty
            {
                get
                {
                    EvtNextSample temp;                   
                    temp.sampleId = new byte[MaxSampleIdStrLength];
                    temp.analyzeModel = new byte[MaxSampleIdStrLength];
                    return temp;
                }
            }

            public string SampleId
            {
                get
                {
                    return GetString(sampleId);
                }
                set
                {
                    GetBytes(value, ref sampleId, MaxSampleIdStrLength);
                }
            }

            public string AnalyzeModel
            {
                get
                {
                    return GetString(analyzeModel);
                }
                set
                {
                    GetBytes(value, ref analyzeModel, MaxSampleIdStrLength);
                }
            }
        }

        /// <summary>
        /// 上位机的用户数据为AnalyzerData
        /// </summary>
        public struct EvtHandledSample
        {
            /// <summary>
            /// The layout is two 128-byte text fields, both read and written as UTF-8 through
            /// GetString and GetBytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MaxSampleIdStrLength)]
            byte[] sampleId;//only sampleId
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MaxSampleIdStrLength)]
            byte[] otherExt;

            public static EvtHandledSample Empty
            {
                get
                {
                    EvtHandledSample temp;
                    temp.sampleId = new byte[MaxSampleIdStrLength];
                    temp.otherExt = new byte[MaxSampleIdStrLength];                    
                    return temp;
                }
            }

            public string SampleId
            {
                get
                {
                    return GetString(sampleId);
                }
                set
                {
                    GetBytes(value, ref sampleId, MaxSampleIdStrLength);
                }
            }

            public string OtherExt
            {
                get
                {
                    return GetString(otherExt);
                }
                set
                {
                    GetBytes(value, ref otherExt, MaxSampleIdStrLength);
                }
            }
        }
        #endregion
        #endregion

        #endregion
    }
}
